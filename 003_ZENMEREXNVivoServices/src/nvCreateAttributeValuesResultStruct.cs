/*
 * Sequential result block for creating attribute values. It carries the common fields plus a raw
 * pointer to the new value ids, which is dereferenced by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCreateAttributeValuesResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateAttributeValuesResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;
        public IntPtr attributeValueIds;
    }
}
