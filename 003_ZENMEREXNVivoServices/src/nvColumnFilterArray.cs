/*
 * A raw pointer and element count, walked manually by marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnFilterArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnFilterArray
    {
        public IntPtr array;
        public int count;
    }
}
