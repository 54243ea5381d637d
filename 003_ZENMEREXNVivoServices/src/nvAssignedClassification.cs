/*
 * Sequential native record for a classification assigned to an item, holding its id, its name, and
 * a pointer to its attribute values.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAssignedClassification
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAssignedClassification
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        /// <summary>
        /// This is an unmarshalled pointer, so it must be read by hand, for example with
        /// Marshal.PtrToStructure.
        /// </summary>
        public IntPtr attributeValues;
    }
}
