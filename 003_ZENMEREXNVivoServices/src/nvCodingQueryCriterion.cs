/*
 * Sequential native record for one criterion of a coding query. It holds a raw operator pointer,
 * counts of left and right parentheses, a one-byte NOT flag, and a raw pointer to the search item.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingQueryCriterion
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingQueryCriterion
    {
        public IntPtr codingSearchOperator;
        public int leftParenthesesCount;
        public int rightParenthesesCount;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool notIndicator;

        public IntPtr codingSearchItem;
    }
}
