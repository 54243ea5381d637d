/*
 * Carries the status-only result of removing subscriptions between a native struct and this
 * object. FromIntPtr reads the five shared result fields. AsStruct allocates a default-valued
 * struct in unmanaged memory, and the pointer it returns must be given to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class UnsubscribeFromSubscriptionsResult : ResultBase
    {

        public UnsubscribeFromSubscriptionsResult()
        {
        }

        public UnsubscribeFromSubscriptionsResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            // PtrToStructure copies the native data, and ownership of structPtr stays with the
            // caller.
            nvUnsubscribeFromSubscriptionsResultStruct theStruct = (nvUnsubscribeFromSubscriptionsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvUnsubscribeFromSubscriptionsResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
        }

        internal override sealed IntPtr AsStruct()
        {
            // None of this object's fields reach the struct, so the native copy has only default
            // values.
            nvUnsubscribeFromSubscriptionsResultStruct theStruct = new nvUnsubscribeFromSubscriptionsResultStruct();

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
