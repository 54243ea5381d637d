/*
 * Sequential native record that groups values of one column under a label between a start value
 * and an end value, all given as strings.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnGroup
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnGroup
    {
        public int columnIndex;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string groupLabel;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string startValue;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string endValue;
    }
}
