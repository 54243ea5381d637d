/*
 * A raw pointer with an element count, walked manually by marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnSortArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnSortArray
    {
        public IntPtr array;
        public int count;
    }
}
