/*
 * Moves a list of default stop words between managed code and an unmanaged struct. FromIntPtr
 * copies the status fields and, on success, turns the struct's string array into a List via
 * Conversions. AsStruct builds the array from the list, and ReleaseStruct frees that nested array
 * before the outer block.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetDefaultStopWordsForIndexLanguageResult : ResultBase
    {
        public List<string> stopWords { get; set; }

        public GetDefaultStopWordsForIndexLanguageResult() : base() { }
        public GetDefaultStopWordsForIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetDefaultStopWordsForIndexLanguageResultStruct resultStruct = (nvGetDefaultStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDefaultStopWordsForIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            if (Successful)
            {

                // stopWords is left unset when the result is not successful, so check Successful
                // before reading it.
                this.stopWords = Conversions.ListFromStringArray(resultStruct.stopWords);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetDefaultStopWordsForIndexLanguageResultStruct resultStruct = new nvGetDefaultStopWordsForIndexLanguageResultStruct();

            // Conversions creates the nested array here, and it is reachable only through the
            // returned block until ReleaseStruct frees it.
            resultStruct.stopWords = Conversions.StringArrayFromStringList(this.stopWords);

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            // The struct is read back first because the array pointer lives inside the block;
            // freeing the block first would lose it.
            nvGetDefaultStopWordsForIndexLanguageResultStruct resultStruct = (nvGetDefaultStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetDefaultStopWordsForIndexLanguageResultStruct));

            
            Conversions.ReleaseStringArray(resultStruct.stopWords);
            
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
