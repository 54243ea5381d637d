/*
 * A raw pointer with a count of elements, read manually by marshalled element size, count times.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectNameAndOwnerArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectNameAndOwnerArray
    {
        public IntPtr array;
        public int count;
    }
}
