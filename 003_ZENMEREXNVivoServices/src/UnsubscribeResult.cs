/*
 * Carries the status-only result of an unsubscribe call between a native struct and this object.
 * FromIntPtr copies the shared fields in. AsStruct returns fresh unmanaged memory holding a
 * default struct, to be freed by ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UnsubscribeResult : ResultBase
    {

        public UnsubscribeResult()
        {
        }

        public UnsubscribeResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // The struct is read by value, and structPtr is left for its owner to free.
            nvUnsubscribeResultStruct theStruct = (nvUnsubscribeResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUnsubscribeResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            nvUnsubscribeResultStruct theStruct = new nvUnsubscribeResultStruct();

            // AllocHGlobal memory must be released through ReleaseStruct once the native side has
            // used it.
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
