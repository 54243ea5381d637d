/*
 * Sequential result block for creating audio, carrying the common fields followed by the new
 * item's guid as a string.
 */
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// nvCreateAudioResultStruct
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct nvCreateAudioResultStruct
    {
        public int ErrorCode;
        public bool Cancelled;
        public ulong RequestId;
        public ulong RevisionId;
        public bool Undoable;

        [MarshalAs(UnmanagedType.LPWStr)]
        public string guid;
    }
}
