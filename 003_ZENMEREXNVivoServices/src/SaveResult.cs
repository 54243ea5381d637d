/*
 * Carries the status fields of a save call, which has no outputs, between its native struct and
 * this object. FromIntPtr reads the five shared fields. AsStruct allocates a default-valued
 * struct, and ReleaseStruct frees it.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class SaveResult : ResultBase
    {

        public SaveResult()
        {
        }

        public SaveResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // structPtr is only read, so freeing it stays with the caller.
            nvSaveResultStruct theStruct = (nvSaveResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSaveResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvSaveResultStruct theStruct = new nvSaveResultStruct();

            // The allocation matches the struct's marshaled size, and the caller owns the block
            // until ReleaseStruct.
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
