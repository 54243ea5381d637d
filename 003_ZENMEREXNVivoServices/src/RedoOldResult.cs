/*
 * Carries the status fields of a redo call, which has no outputs, between a native struct and this
 * object. FromIntPtr reads ErrorCode, Cancelled, Undoable, RequestId and RevisionId. AsStruct
 * allocates a default struct, and ReleaseStruct frees it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class RedoOldResult : ResultBase
    {

        public RedoOldResult()
        {
        }

        public RedoOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // The struct is copied out by value, and the caller keeps ownership of structPtr.
            nvRedoOldResultStruct theStruct = (nvRedoOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvRedoOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvRedoOldResultStruct theStruct = new nvRedoOldResultStruct();

            // AllocHGlobal memory is not collected by the runtime, so this pointer must reach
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
