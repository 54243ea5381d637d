/*
 * Sequential result block for creating an attribute. After the common error, cancel, request,
 * revision and undo fields, it returns the new attribute's id and name as LPWStr strings.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCreateAttributeResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateAttributeResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeName;
    }
}
