/*
 * Sequential native settings for where auto-coding places its output: an integer location type,
 * the id of an existing root, and a name for a root to create.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvAutoCodeLocationSetting
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvAutoCodeLocationSetting
    {
        public int locationType;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string existingRootLocationId;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string tobeCreatedRootLocationName;
    }
}
