/*
 * A raw pointer and element count, stepped through by marshalled element size, count times.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationLayoutItemArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationLayoutItemArray
    {
        public IntPtr array;
        public int count;
    }
}
