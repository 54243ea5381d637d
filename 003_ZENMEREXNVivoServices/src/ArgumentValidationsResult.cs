/*
 * Moves the common result fields of an argument-validation call out of a native struct, and has no
 * output parameters of its own. FromIntPtr reads the five shared fields from the pointer. AsStruct
 * writes a fresh struct into memory from AllocHGlobal, and ReleaseStruct frees that block.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class ArgumentValidationsResult : ResultBase
    {

        public ArgumentValidationsResult()
        {
        }

        public ArgumentValidationsResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // PtrToStructure copies the data into a managed value and leaves structPtr allocated,
            // so whoever passed it still owns it.
            nvArgumentValidationsResultStruct theStruct = (nvArgumentValidationsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvArgumentValidationsResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvArgumentValidationsResultStruct theStruct = new nvArgumentValidationsResultStruct();

            // The block comes from AllocHGlobal, so it must go through ReleaseStruct when the
            // native side is done.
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
