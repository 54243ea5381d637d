/*
 * Sequential native sort key made of an integer column index and a one-byte ascending flag.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvColumnSort
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvColumnSort
    {
        public int columnIndex;

        [MarshalAsAttribute(UnmanagedType.U1)]
        public bool ascending;
    }
}
