/*
 * Wraps the result of resetting stop words, which carries only the shared status fields, and
 * converts it between an unmanaged struct and this object. AsStruct returns new HGlobal memory
 * that ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class ResetStopWordsForIndexLanguageResult : ResultBase
    {

        public ResetStopWordsForIndexLanguageResult() : base() { }
        /// <summary>
        /// Reads the struct at structPtr without taking ownership, so the caller still frees it.
        /// </summary>
        public ResetStopWordsForIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvResetStopWordsForIndexLanguageResultStruct resultStruct = (nvResetStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvResetStopWordsForIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvResetStopWordsForIndexLanguageResultStruct resultStruct = new nvResetStopWordsForIndexLanguageResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Hides the inherited static ReleaseStruct, so the call must go through this type; one
        /// FreeHGlobal matches AsStruct's allocation.
        /// </summary>
        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
