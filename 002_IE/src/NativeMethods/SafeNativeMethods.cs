namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// UrlMkGetSessionOption returns an HRESULT. Because CharSet is Ansi, the buffer receives ANSI
    /// text and the lengths count bytes.
    /// </summary>
    public static class UrlMon
    {
        //Retrieves options for the current URL moniker session.
        [DllImport(@"urlmon.dll", CharSet = CharSet.Ansi)]
        public static extern int UrlMkGetSessionOption(
            int dwOption, //The session option to retrieve.
            StringBuilder pBuffer, //A pointer to a buffer that contains the returned value if the call succeeds. If this parameter is NULL,the return value is S_OK and pdwBufferLength contains the size, in bytes, of the requested value to be retrieved.
            int dwBufferLength, //The length of the buffer. If dwBufferLength is too small, the required buffer size is reported in pdwBufferLength.
            ref int pdwBufferLength,
            int dwReserved //Reserved for future use.
            );

        /// <summary>
        /// Because PreserveSig is false, a failing HRESULT is thrown as an exception instead of
        /// being returned. dwReserved must be zero.
        /// </summary>
        [DllImport(@"urlmon.dll", CharSet = CharSet.Auto, SetLastError = true, PreserveSig = false)]
        public static extern void URLDownloadToFile(
            [MarshalAs(UnmanagedType.IUnknown)]object pAxCaller,
            [MarshalAs(UnmanagedType.LPWStr)] string szURL,
            [MarshalAs(UnmanagedType.LPWStr)] string szFileName,
            [MarshalAs(UnmanagedType.U4)] uint dwReserved,
            [MarshalAs(UnmanagedType.Interface)] IBindStatusCallback lpfnCB);

        //obtained from http://www.pinvoke.net/ (the website used by P/Invoke.NET)
        #region URLMON Session Options
        // from urlmon.h
        public const int URLMON_OPTION_USERAGENT = 0x10000001;
        /// <summary>
        /// These option identifiers mirror the native values and must not be changed.
        /// </summary>
        public const int URLMON_OPTION_USERAGENT_REFRESH = 0x10000002;

        public const int URLMON_OPTION_URL_ENCODING = 0x10000004;
        #endregion URLMON Session Options
    }
}
