/*
 * Sequential native record for how a classification grid is displayed. It holds the header width,
 * one-byte flags for showing ids, transposing and user ordering, an integer name source, the
 * sorted column and direction, and raw pointers to the row and column items. Each U1 flag takes
 * one byte, so the integers that follow depend on native padding, and the field order must not
 * change.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationLayout
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationLayout
    {
        public int recordHeaderWidth;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool showRowIds;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool showColumnIds;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool transposed;

        public int nameSource;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool rowsUserOrdered;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool columnsUserOrdered;

        /// <summary>
        /// An integer column index, paired with the direction flag that follows it, and no range is
        /// enforced here.
        /// </summary>
        public int sortedColumnIndex;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool sortedColumnAscending;

        public IntPtr rows;
        public IntPtr columns;
    }
}
