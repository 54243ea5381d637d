/*
 * Moves the status fields of an undo call, which has no outputs, between a native struct and this
 * object. FromIntPtr copies them in. AsStruct writes a default struct to unmanaged memory that
 * ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UndoResult : ResultBase
    {

        public UndoResult()
        {
        }

        public UndoResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // structPtr is only read here, so the caller remains responsible for freeing it.
            nvUndoResultStruct theStruct = (nvUndoResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUndoResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvUndoResultStruct theStruct = new nvUndoResultStruct();

            // The block is sized from the marshaled struct and stays allocated until
            // ReleaseStruct.
            IntPtr structPtr = Marshal.AllocHGlobal(Marshal.SizeOf(theStruct));
            Marshal.StructureToPtr(theStruct, structPtr, false);
            return structPtr;
        }

        internal static void ReleaseStruct(IntPtr structPtr)
        {
            Marshal.FreeHGlobal(structPtr);
        }
    }
}
