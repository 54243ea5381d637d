/*
 * A raw pointer and element count, walked manually by marshalled element size, count times.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectArray
    {
        public IntPtr array;
        public int count;
    }
}
