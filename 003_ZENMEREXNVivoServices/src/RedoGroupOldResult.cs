/*
 * Carries the status fields of a group redo call, which has no outputs, between a native struct
 * and this object. FromIntPtr reads the five shared fields. AsStruct writes a default struct into
 * unmanaged memory that only ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class RedoGroupOldResult : ResultBase
    {

        public RedoGroupOldResult()
        {
        }

        public RedoGroupOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // PtrToStructure copies the native data, so later changes at structPtr do not affect
            // this object.
            nvRedoGroupOldResultStruct theStruct = (nvRedoGroupOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvRedoGroupOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // No field of this object reaches the struct, so the native copy holds only default
            // values.
            nvRedoGroupOldResultStruct theStruct = new nvRedoGroupOldResultStruct();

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
