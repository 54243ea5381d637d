/*
 * Transfers the stop word list for the index language between an unmanaged struct and a managed
 * List. The status fields are always copied, and the words only on success via Conversions.
 * AsStruct builds an unmanaged string array plus an HGlobal block, and ReleaseStruct undoes both,
 * inner array first.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetStopWordsForIndexLanguageResult : ResultBase
    {
        public List<string> stopWords { get; set; }

        public GetStopWordsForIndexLanguageResult() : base() { }
        public GetStopWordsForIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetStopWordsForIndexLanguageResultStruct resultStruct = (nvGetStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetStopWordsForIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // On failure stopWords stays null for a new instance rather than becoming an empty
            // list.
            if (Successful)
            {

                this.stopWords = Conversions.ListFromStringArray(resultStruct.stopWords);
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetStopWordsForIndexLanguageResultStruct resultStruct = new nvGetStopWordsForIndexLanguageResultStruct();

            // Conversions allocates the array here, and the returned pointer is the only handle
            // through which ReleaseStruct can later find it.
            resultStruct.stopWords = Conversions.StringArrayFromStringList(this.stopWords);

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {
            nvGetStopWordsForIndexLanguageResultStruct resultStruct = (nvGetStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetStopWordsForIndexLanguageResultStruct));

            
            Conversions.ReleaseStringArray(resultStruct.stopWords);
            
            // Freed last, after the nested array, because the array pointer was read from this
            // block.
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
