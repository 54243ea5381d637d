/*
 * Sequential native record describing an attribute: a properties pointer, an integer data type,
 * the number of decimal places, a bibliographical id, and a pointer to its values.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAttribute
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAttribute
    {
        public IntPtr properties;
        public int dataType;
        public int numberOfDecimalPlaces;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string bibliographicalId;

        public IntPtr attributeValues;
    }
}
