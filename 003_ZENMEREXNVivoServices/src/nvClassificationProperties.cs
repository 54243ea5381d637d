/*
 * Sequential native record for a classification's name, description and bibliographical id, all as
 * LPWStr strings.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvClassificationProperties
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvClassificationProperties
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string description;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string bibliographicalId;
    }
}
