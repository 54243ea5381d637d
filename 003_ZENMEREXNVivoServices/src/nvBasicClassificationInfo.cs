/*
 * Sequential native record with a classification's id and name, plus a raw pointer to its
 * attributes that the reader must dereference manually.
 */
using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBasicClassificationInfo
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBasicClassificationInfo
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string classificationId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        public IntPtr attributes;
    }
}
