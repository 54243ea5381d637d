/*
 * Marshals the reply of a subscription to specific objects between a native struct and this
 * object. The reply carries a subscriptionID number and a subscriptionKey string. FromIntPtr
 * copies the shared status fields and then, on success, both outputs. AsStruct places the outputs
 * in fresh unmanaged memory that ReleaseStruct frees.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class SubscribeToObjectsResult : ResultBase
    {
        #region Output Parameters

        public UInt64 subscriptionID { get; set; }

        public String subscriptionKey { get; set; }

        #endregion

        public SubscribeToObjectsResult()
        {
        }

        public SubscribeToObjectsResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvSubscribeToObjectsResultStruct theStruct = (nvSubscribeToObjectsResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvSubscribeToObjectsResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            // Skipped for a failed reply, so a new instance keeps subscriptionID 0 and a null
            // subscriptionKey.
            if (Successful)
            {
                subscriptionID = theStruct.subscriptionID;
                subscriptionKey = theStruct.subscriptionKey;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvSubscribeToObjectsResultStruct theStruct = new nvSubscribeToObjectsResultStruct();

            // Only the outputs reach the struct; its status fields stay at default values.
            theStruct.subscriptionID = subscriptionID;
            theStruct.subscriptionKey = subscriptionKey;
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
