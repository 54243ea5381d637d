/*
 * Sequential minimal native record for an object, holding only its identifier string and integer
 * type.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvBusinessObjectLite
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvBusinessObjectLite
    {
        [MarshalAs(UnmanagedType.LPWStr)]
        public string identifier;

        public int type;
    }
}
