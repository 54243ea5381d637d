/*
 * A raw pointer with an element count. The reader must know the element type and step through the
 * pointer by that type's marshalled size, count times.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAssignedAttributeValueArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAssignedAttributeValueArray
    {
        public IntPtr array;
        public int count;
    }
}
