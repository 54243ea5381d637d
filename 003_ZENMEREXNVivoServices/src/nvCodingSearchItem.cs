/*
 * Sequential native record for one item in a coding search. It has an integer item type, node and
 * attribute ids, an integer comparison operator, and operand attribute, value-id and value
 * strings. Which fields are filled in depends on the item type, interpreted natively.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingSearchItem
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingSearchItem
    {
        public int codingSearchItemType;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string nodeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeId;

        public int comparisonOperator;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string operandAttributeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string operandAttributeValueId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string operandValue;

        /// <summary>
        /// A raw pointer, not marshalled, so the reader must dereference it manually.
        /// </summary>
        public IntPtr userCriteriaIds;
    }
}
