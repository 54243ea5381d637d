/*
 * Sequential native record for a business object's general properties: identifier, name,
 * description, creator, modifier, and two 64-bit date values. Unlike the full business object
 * record, it has no type, owner or context pointer.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectGeneralProperty
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectGeneralProperty
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string identifier;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string createdBy;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string modifiedBy;

        /// <summary>
        /// These are raw 64-bit integers with no conversion applied by marshalling, so their units
        /// are whatever the native side uses.
        /// </summary>
        public long createdDate;
        public long modifiedDate;
    }
}
