/*
 * A raw pointer plus element count, stepped through by the element's marshalled size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectLiteArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectLiteArray
    {
        public IntPtr array;
        public int count;
    }
}
