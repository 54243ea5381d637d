/*
 * Sequential native record for a business object. It holds the identifier, name, integer type,
 * creator and modifier, creation and modification dates as 64-bit integers, an owner id, and a raw
 * context pointer. Field order must match the native layout exactly.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObject
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObject
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string identifier;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        public int type;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string createdBy;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string modifiedBy;

        /// <summary>
        /// Both dates are plain 64-bit integers, and the marshaller does no date conversion, so any
        /// interpretation happens elsewhere.
        /// </summary>
        public long createdDate;
        public long modifiedDate;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string ownerId;

        public IntPtr contextInfo;
    }
}
