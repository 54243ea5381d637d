/*
 * Sequential result block for argument validation, carrying only the common fields: error code,
 * cancel flag, request and revision ids, and undo flag.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvArgumentValidationsResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvArgumentValidationsResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
    }
}
