/*
 * Carries the status fields of a group undo call, which has no outputs, between a native struct
 * and this object. FromIntPtr reads the five shared fields from the pointer. AsStruct writes a
 * default struct into unmanaged memory, which must later go to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UndoGroupOldResult : ResultBase
    {

        public UndoGroupOldResult()
        {
        }

        public UndoGroupOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // The copy is by value; structPtr stays allocated and belongs to the caller.
            nvUndoGroupOldResultStruct theStruct = (nvUndoGroupOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUndoGroupOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // None of this object's values are assigned, so the struct holds only default values.
            nvUndoGroupOldResultStruct theStruct = new nvUndoGroupOldResultStruct();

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
