/*
 * Sequential result block for assigning a classification, carrying only the common error, cancel,
 * request, revision and undo fields, in that fixed order.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAssignClassificationResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAssignClassificationResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
    }
}
