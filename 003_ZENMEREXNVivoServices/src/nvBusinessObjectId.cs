/*
 * Sequential native pairing of an object's guid string with an unsigned 64-bit rid.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectId
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectId
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;

        public ulong rid;
    }
}
