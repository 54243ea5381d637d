/*
 * Sequential result block for creating a classification. After the common fields it returns the
 * new classification's id and name as LPWStr strings, each null if the native pointer is null.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCreateClassificationResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateClassificationResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationName;
    }
}
