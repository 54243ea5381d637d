/*
 * A raw pointer with a count of elements, stepped through manually by marshalled element size,
 * where a count of zero means there are none to read.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBasicClassificationInfoArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBasicClassificationInfoArray
    {
        public IntPtr array;
        public int count;
    }
}
