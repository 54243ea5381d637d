/*
 * Sequential native record for an operator between coding search items. It holds an integer
 * operator type, a raw pointer to reach options, and four one-byte flags for what is retrieved and
 * whether text and non-text content are compared.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCodingSearchOperator
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCodingSearchOperator
    {
        public int codingSearchOperatorType;

        public IntPtr reachOptions;

        /// <summary>
        /// U1 makes each of these four flags one byte, and dropping it would make them four-byte
        /// BOOLs and break the layout.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool retrieveFirstItem;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool retrieveSecondItem;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool retrieveTextBetweenItems;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool compareTextNonText;
    }
}
