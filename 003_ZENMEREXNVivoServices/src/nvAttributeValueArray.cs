/*
 * A pointer and an element count for a block of contiguous native elements, which must be walked
 * manually by the marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAttributeValueArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAttributeValueArray
    {
        public IntPtr array;
        public int count;
    }
}
