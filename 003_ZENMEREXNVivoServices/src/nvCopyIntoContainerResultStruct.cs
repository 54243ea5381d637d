/*
 * Sequential result block for copying into a container. It carries the common fields plus a raw
 * pointer to the name and owner of each copied object.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCopyIntoContainerResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCopyIntoContainerResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
        public IntPtr copiedBusinessObjectsNameAndOwner;
    }
}
