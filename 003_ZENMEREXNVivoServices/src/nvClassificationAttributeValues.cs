/*
 * Sequential native record whose classification id and attribute value ids are both raw pointers,
 * so neither is marshalled as a string automatically.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationAttributeValues
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationAttributeValues
    {
        public IntPtr classificationId;

        public IntPtr attributeValueIds;
    }
}
