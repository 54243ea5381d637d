/*
 * Sequential result block for creating a folder. After the common fields it returns the new
 * folder's guid and name, both LPWStr strings that become null if the native pointer is null.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCreateFolderResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateFolderResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;
    }
}
