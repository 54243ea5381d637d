/*
 * Copies the reply to a pending-transactions query between a native struct and this object.
 * FromIntPtr, which the IntPtr constructor also runs, fills the shared result fields and, on
 * success, pendingTransactions. AsStruct builds the reverse copy in unmanaged memory, which the
 * caller must later pass to ReleaseStruct.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    public class AreTransactionsPendingOldResult : ResultBase
    {
        #region Output Parameters

        public bool pendingTransactions { get; set; }

        #endregion

        public AreTransactionsPendingOldResult()
        {
        }

        public AreTransactionsPendingOldResult(IntPtr structPtr)
        {
            FromIntPtr(structPtr);
        }

        internal override sealed void FromIntPtr(IntPtr structPtr)
        {
            nvAreTransactionsPendingOldResultStruct theStruct = (nvAreTransactionsPendingOldResultStruct)Marshal.PtrToStructure(structPtr, typeof(nvAreTransactionsPendingOldResultStruct));

            ErrorCode = theStruct.ErrorCode;
            Cancelled = theStruct.Cancelled;
            Undoable = theStruct.Undoable;
            RequestId = theStruct.RequestId;
            RevisionId = theStruct.RevisionId;
            // The shared fields are set first, so this check judges this reply. On failure
            // pendingTransactions keeps its earlier value, which is false on a new instance.
            if (Successful)
            {
                pendingTransactions = theStruct.pendingTransactions;
            }
        }

        internal override sealed IntPtr AsStruct()
        {
            nvAreTransactionsPendingOldResultStruct theStruct = new nvAreTransactionsPendingOldResultStruct();

            // Only the output value is written; the struct's shared status fields keep their
            // default values.
            theStruct.pendingTransactions = pendingTransactions;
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
