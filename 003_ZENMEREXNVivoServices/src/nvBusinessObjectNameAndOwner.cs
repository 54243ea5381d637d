/*
 * Sequential native record holding an object's identifier, name and owner as LPWStr strings, each
 * null if the native pointer is null.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectNameAndOwner
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectNameAndOwner
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string identifier;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string name;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string owner;
    }
}
