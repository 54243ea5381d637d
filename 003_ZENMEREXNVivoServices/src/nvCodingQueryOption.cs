/*
 * Sequential native wrapper holding one raw pointer to the coding query criteria, which is read by
 * hand.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingQueryOption
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingQueryOption
    {
        public IntPtr codingQueryCriteria;
    }
}
