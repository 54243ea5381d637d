/*
 * Converts the current-project-size result between an unmanaged struct and a managed object.
 * FromIntPtr always copies the status fields but copies the size only on success; AsStruct writes
 * the size into newly allocated HGlobal memory, released later by ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetCurrentProjectSizeResult : ResultBase
    {
        /// <summary>
        /// Unsigned 64-bit, so the value ranges from 0 to 18,446,744,073,709,551,615 and is never
        /// negative.
        /// </summary>
        public UInt64 currentProjectSize { get; set; }

        public GetCurrentProjectSizeResult() : base() { }
        public GetCurrentProjectSizeResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetCurrentProjectSizeResultStruct resultStruct = (nvGetCurrentProjectSizeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetCurrentProjectSizeResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // When the check fails, currentProjectSize keeps its prior value, 0 on a fresh object,
            // which cannot be told apart from a real size of 0 without checking Successful.
            if (Successful)
            {

                this.currentProjectSize = resultStruct.currentProjectSize;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetCurrentProjectSizeResultStruct resultStruct = new nvGetCurrentProjectSizeResultStruct();

            resultStruct.currentProjectSize = this.currentProjectSize;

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
