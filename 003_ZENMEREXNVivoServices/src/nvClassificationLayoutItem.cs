/*
 * Sequential native record for one row or column in a layout: its guid, order number, a one-byte
 * hidden flag, and an integer size.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationLayoutItem
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationLayoutItem
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;

        public int orderId;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool hidden;

        public int size;
    }
}
