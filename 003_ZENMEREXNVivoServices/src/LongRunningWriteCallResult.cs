/*
 * Converts the status-only result of a long-running write call between a native struct and this
 * object. Reading copies the five shared result fields from the pointer. Writing places a
 * default-valued struct in memory from AllocHGlobal, and that memory stays allocated until
 * ReleaseStruct runs.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class LongRunningWriteCallResult : ResultBase
    {

        public LongRunningWriteCallResult()
        {
        }

        public LongRunningWriteCallResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // structPtr must point to a valid nvLongRunningWriteCallResultStruct; it is read here
            // and not released.
            nvLongRunningWriteCallResultStruct theStruct = (nvLongRunningWriteCallResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvLongRunningWriteCallResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // None of this object's fields are assigned, so the struct written below holds default
            // values.
            nvLongRunningWriteCallResultStruct theStruct = new nvLongRunningWriteCallResultStruct();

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
