/*
 * A raw pointer and element count, stepped through by marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnGroupArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnGroupArray
    {
        public IntPtr array;
        public int count;
    }
}
