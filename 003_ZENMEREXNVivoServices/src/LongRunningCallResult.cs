/*
 * Converts the status-only result of a long-running call between its native struct and this
 * object. FromIntPtr copies ErrorCode, Cancelled, Undoable, RequestId and RevisionId in. AsStruct
 * allocates unmanaged memory for a new struct that ReleaseStruct later frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class LongRunningCallResult : ResultBase
    {

        public LongRunningCallResult()
        {
        }

        public LongRunningCallResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // The copy is made by value, and structPtr is neither changed nor freed here.
            nvLongRunningCallResultStruct theStruct = (nvLongRunningCallResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvLongRunningCallResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // No property of this object is copied in, so the native struct holds only default
            // values.
            nvLongRunningCallResultStruct theStruct = new nvLongRunningCallResultStruct();

            // The pointer returned below is owned by the caller until ReleaseStruct frees it.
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
