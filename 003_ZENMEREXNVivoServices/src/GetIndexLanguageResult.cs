/*
 * Converts the result of reading the index language between an unmanaged struct and this managed
 * object. FromIntPtr fills the status fields and, on success, the integer language value; AsStruct
 * copies that value into a new HGlobal block that ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetIndexLanguageResult : ResultBase
    {
        /// <summary>
        /// Passed through unchanged as a plain int; no mapping to named languages happens here.
        /// </summary>
        public int indexLanguage { get; set; }

        public GetIndexLanguageResult() : base() { }
        public GetIndexLanguageResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetIndexLanguageResultStruct resultStruct = (nvGetIndexLanguageResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetIndexLanguageResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // On failure indexLanguage keeps its previous value, 0 for a new instance.
            if (Successful)
            {
                this.indexLanguage = resultStruct.indexLanguage;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetIndexLanguageResultStruct resultStruct = new nvGetIndexLanguageResultStruct();

            resultStruct.indexLanguage = this.indexLanguage;

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
