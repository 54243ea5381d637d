/*
 * A raw pointer and element count, to be walked element by element using the marshalled size of
 * the element type.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBasicAttributeArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBasicAttributeArray
    {
        public IntPtr array;
        public int count;
    }
}
