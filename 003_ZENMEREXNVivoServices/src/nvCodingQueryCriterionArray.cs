/*
 * A raw pointer and element count, stepped through by marshalled element size, count times.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingQueryCriterionArray
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingQueryCriterionArray
    {
        public IntPtr array;
        public int count;
    }
}
