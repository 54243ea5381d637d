/*
 * Sequential result block for coding a whole item on existing nodes, with only the common error,
 * cancel, request, revision and undo fields.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodeEntireOnExistingNodesResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodeEntireOnExistingNodesResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
    }
}
