/*
 * Sequential result block for auto-coding datasets by column. After the common fields it returns
 * the root location id as a string and the leaf node ids as a raw pointer.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAutoCodeDatasetsByColumnsResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAutoCodeDatasetsByColumnsResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string rootLocationId;

        /// <summary>
        /// A raw pointer that must be dereferenced manually, because the marshaller converts
        /// nothing behind it.
        /// </summary>
        public IntPtr leafNodeIds;
    }
}
