/*
 * Sequential native record for one attribute value assigned to an item. It holds the attribute's
 * id, name and order, and the chosen value's id and text. Field order must match the native layout
 * exactly.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAssignedAttributeValue
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAssignedAttributeValue
    {
        /// <summary>
        /// LPWStr marshals each string as a pointer to a null-terminated UTF-16 string, and a null
        /// pointer becomes a null string.
        /// </summary>
        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeName;

        public int attributeOrderId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValueId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string attributeValue;
    }
}
