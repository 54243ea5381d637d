/*
 * Sequential result block for the older pending-transactions query: error code, cancel flag,
 * request and revision ids, undo flag, and whether transactions are pending.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAreTransactionsPendingOldResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAreTransactionsPendingOldResultStruct
    {
        public int ErrorCode;
        /// <summary>
        /// With no MarshalAs attribute, this bool marshals as a four-byte BOOL, which shifts where
        /// RequestId falls in the native layout.
        /// </summary>
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
        public bool pendingTransactions;
    }
}
