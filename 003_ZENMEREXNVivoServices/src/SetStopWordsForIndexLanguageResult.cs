/*
 * Holds the result of setting stop words for the index language, which carries only the shared
 * status fields read in FromIntPtr. AsStruct allocates a fresh HGlobal block holding a new struct,
 * and the caller must pass that pointer to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class SetStopWordsForIndexLanguageResult : ResultBase
    {

        public SetStopWordsForIndexLanguageResult() : base() { }
        /// <summary>
        /// The pointer is only read, never freed, so ownership stays with the caller.
        /// </summary>
        public SetStopWordsForIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvSetStopWordsForIndexLanguageResultStruct resultStruct = (nvSetStopWordsForIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSetStopWordsForIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvSetStopWordsForIndexLanguageResultStruct resultStruct = new nvSetStopWordsForIndexLanguageResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// This FreeHGlobal matches the single AllocHGlobal in AsStruct.
        /// </summary>
        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
