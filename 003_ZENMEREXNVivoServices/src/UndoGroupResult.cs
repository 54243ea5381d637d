/*
 * Carries the status-only result of a group undo call between a native struct and this object.
 * FromIntPtr copies ErrorCode, Cancelled, Undoable, RequestId and RevisionId. AsStruct returns a
 * freshly allocated default struct, and ReleaseStruct frees it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UndoGroupResult : ResultBase
    {

        public UndoGroupResult()
        {
        }

        public UndoGroupResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // PtrToStructure reads the native layout into a managed value without freeing
            // structPtr.
            nvUndoGroupResultStruct theStruct = (nvUndoGroupResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUndoGroupResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvUndoGroupResultStruct theStruct = new nvUndoGroupResultStruct();

            // The caller owns this AllocHGlobal block until it passes the pointer to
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
