/*
 * A raw element pointer plus a count. The element type is not stated here, so readers must step by
 * the correct marshalled size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAssignedClassificationArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAssignedClassificationArray
    {
        public IntPtr array;
        public int count;
    }
}
