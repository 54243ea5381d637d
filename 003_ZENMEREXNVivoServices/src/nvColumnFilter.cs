/*
 * Sequential native filter on one column, with up to two comparisons. Each comparison has an
 * integer operator, a flag for comparing against a column, and a value string, and a final flag
 * decides whether matching rows are hidden.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnFilter
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnFilter
    {
        public int columnIndex;
        public int operator1;

        /// <summary>
        /// When this flag is set, compareValue1 is probably read as a column reference rather than
        /// a literal, but the meaning is decided natively, so it is not assumed here.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool compareToColumn1;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string compareValue1;

        public int operator2;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool compareToColumn2;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string compareValue2;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool hideRows;
    }
}
