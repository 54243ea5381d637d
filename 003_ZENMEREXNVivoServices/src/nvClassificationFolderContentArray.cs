/*
 * A raw pointer and element count, walked manually by marshalled element size.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationFolderContentArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationFolderContentArray
    {
        public IntPtr array;
        public int count;
    }
}
