/*
 * A raw pointer and element count, walked manually by marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingNodesIdArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingNodesIdArray
    {
        public IntPtr array;
        public int count;
    }
}
