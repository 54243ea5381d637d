/*
 * Sequential result block for coding on existing nodes, holding only the common error, cancel,
 * request, revision and undo fields.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodeOnExistingNodesResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodeOnExistingNodesResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
    }
}
