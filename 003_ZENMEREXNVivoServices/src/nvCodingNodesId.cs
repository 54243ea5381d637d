/*
 * Sequential native record for a coding node: a raw node id pointer, a name string, a raw pointer
 * to reference ranges, and a one-byte temporary flag.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingNodesId
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingNodesId
    {
        public IntPtr nodeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string nodeName;

        public IntPtr referenceRanges;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool isTemporary;
    }
}
