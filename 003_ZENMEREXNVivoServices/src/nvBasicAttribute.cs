/*
 * Sequential native record for a basic attribute: its id, name, order number, and a raw pointer to
 * its values, which is read by hand.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBasicAttribute
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBasicAttribute
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        public int orderId;
        public IntPtr attributeValues;
    }
}
