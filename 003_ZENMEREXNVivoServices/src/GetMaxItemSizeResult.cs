/*
 * Carries the maximum item size result across the interop boundary. The status fields are always
 * copied and the size only on success, and the reverse conversion puts the size into freshly
 * allocated HGlobal memory that ReleaseStruct frees with a single FreeHGlobal.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class GetMaxItemSizeResult : ResultBase
    {
        public UInt64 maxItemSize { get; set; }

        public GetMaxItemSizeResult() : base() { }
        /// <summary>
        /// Reads from structPtr only; freeing that memory stays with the caller.
        /// </summary>
        public GetMaxItemSizeResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvGetMaxItemSizeResultStruct resultStruct = (nvGetMaxItemSizeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvGetMaxItemSizeResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

            // A failed result leaves maxItemSize at its prior value, so a new instance reports 0.
            if (Successful)
            {

                this.maxItemSize = resultStruct.maxItemSize;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvGetMaxItemSizeResultStruct resultStruct = new nvGetMaxItemSizeResultStruct();

            // Only the size is set here; the returned pointer must later go to ReleaseStruct.
            resultStruct.maxItemSize = this.maxItemSize;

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
