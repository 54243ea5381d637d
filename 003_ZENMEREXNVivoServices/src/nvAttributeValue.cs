/*
 * Sequential native record for one attribute value: its id, text, description and order, two
 * one-byte flags, and an integer action code. Strings are LPWStr, so a null native pointer comes
 * back as null.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAttributeValue
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAttributeValue
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValueId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValue;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;

        public int orderId;

        /// <summary>
        /// U1 makes this bool a single byte, unlike the plain bools in the result structs, which
        /// marshal as four bytes. Removing the attribute would shift every later field.
        /// </summary>
        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool isSystemDefined;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool isDefault;

        public int action;
    }
}
