/*
 * Managed layouts of the native BINDINFO and SECURITY_ATTRIBUTES structures, laid out sequentially
 * so the fields keep the native order for marshalling.
 */
namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    //Contains additional information on the requested binding operation (IBindStatusCallback::GetBindInfo).
    [StructLayout(LayoutKind.Sequential)]
    public struct BINDINFO
    {
        public uint cbSize;
        public IntPtr szExtraInfo;
        public STGMEDIUM stgmedData;
        public uint grfBindInfoF;
        /// <summary>
        /// The verb is marshalled as a four-byte unsigned value, matching the native DWORD.
        /// </summary>
        [MarshalAs(UnmanagedType.U4)]
        public BINDVERB dwBindVerb;
        public IntPtr szCustomVerb;
        public uint cbstgmedData;
        public uint dwOptions;
        public uint dwOptionsFlags;
        public uint dwCodePage;
        public SECURITY_ATTRIBUTES securityAttributes;
        public Guid iid;
        public IntPtr pUnk;
        public uint dwReserved;
    }

    //The security descriptor of a BINDINFO.
    [StructLayout(LayoutKind.Sequential)]
    public struct SECURITY_ATTRIBUTES
    {
        public uint nLength;
        public IntPtr lpSecurityDescriptor;
        public int bInheritHandle;
    }
}
