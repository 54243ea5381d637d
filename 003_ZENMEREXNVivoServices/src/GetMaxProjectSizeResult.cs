/*
 * Converts the maximum project size result between an unmanaged struct and managed properties.
 * FromIntPtr copies the shared status fields, then the size if Successful; AsStruct allocates an
 * HGlobal block holding the size, and the caller hands that pointer back to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetMaxProjectSizeResult : ResultBase
    {
        /// <summary>
        /// Unsigned 64-bit, so it can hold any value from 0 to 18,446,744,073,709,551,615.
        /// </summary>
        public UInt64 maxProjectSize { get; set; }

        public GetMaxProjectSizeResult() : base() { }
        public GetMaxProjectSizeResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetMaxProjectSizeResultStruct resultStruct = (nvGetMaxProjectSizeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMaxProjectSizeResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            if (Successful)
            {

                this.maxProjectSize = resultStruct.maxProjectSize;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetMaxProjectSizeResultStruct resultStruct = new nvGetMaxProjectSizeResultStruct();

            resultStruct.maxProjectSize = this.maxProjectSize;

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            // fDeleteOld is false because the freshly allocated block has nothing to clean up
            // first.
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
