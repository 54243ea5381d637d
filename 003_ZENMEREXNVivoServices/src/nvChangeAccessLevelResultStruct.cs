/*
 * Sequential result block for changing an access level. The common fields are followed by the
 * updated level as a plain int, so reading it as UserAccessLevel requires an explicit cast.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvChangeAccessLevelResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvChangeAccessLevelResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
        public int updatedAccessLevel;
    }
}
