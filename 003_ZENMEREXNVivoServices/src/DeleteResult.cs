/*
 * Maps a delete operation's result struct, which carries only the shared status fields, to and
 * from a managed object; AsStruct allocates unmanaged memory that this class's ReleaseStruct must
 * free.
 */
using System;
using System.Runtime.InteropServices;
namespace ZENMEREX.NVivo.Services
{
    public class DeleteResult : ResultBase
    {

        public DeleteResult() : base() { }
        /// <summary>
        /// Reads the struct at structPtr without freeing it, so that memory stays the caller's to
        /// release.
        /// </summary>
        public DeleteResult(IntPtr structPtr) : base() { FromIntPtr(structPtr); }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvDeleteResultStruct resultStruct = (nvDeleteResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvDeleteResultStruct));
            
            this.ErrorCode = resultStruct.ErrorCode;
            this.Cancelled = resultStruct.Cancelled;
            this.Undoable = resultStruct.Undoable;
            this.RequestId = resultStruct.RequestId;
            this.RevisionId = resultStruct.RevisionId;

        }

        internal override sealed IntPtr AsStruct()
        {
            nvDeleteResultStruct resultStruct = new nvDeleteResultStruct();

            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(resultStruct));
            Marshal.StructureToPtr(resultStruct, structPtr, false);
            return structPtr;
        }

        /// <summary>
        /// Static methods do not dispatch virtually: this hides the inherited ReleaseStruct and
        /// runs only when called through DeleteResult.
        /// </summary>
        internal static new void ReleaseStruct(IntPtr structPtr)
        {             
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
