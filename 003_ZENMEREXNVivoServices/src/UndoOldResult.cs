/*
 * Carries the status fields of an undo call, which has no outputs, between a native struct and
 * this object. FromIntPtr reads the five shared fields. AsStruct allocates a default-valued
 * struct, and ReleaseStruct frees it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UndoOldResult : ResultBase
    {

        public UndoOldResult()
        {
        }

        public UndoOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // The struct is copied out by value, so structPtr may be freed by its owner
            // afterwards.
            nvUndoOldResultStruct theStruct = (nvUndoOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUndoOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvUndoOldResultStruct theStruct = new nvUndoOldResultStruct();

            // This memory is outside the garbage collector and is freed only by ReleaseStruct.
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
