namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;

    public static class WinInetTools
    {
        private const int ERROR_INSUFFICIENT_BUFFER = 122;

        //The leading members of INTERNET_CACHE_ENTRY_INFO, up to the local file name.
        [StructLayout(LayoutKind.Sequential)]
        private struct INTERNET_CACHE_ENTRY_INFO
        {
            public uint dwStructSize;
            public IntPtr lpszSourceUrlName;
            public IntPtr lpszLocalFileName;
        }

        //Retrieves information about a cache entry.
        [DllImport("wininet.dll", CharSet = CharSet.Unicode, EntryPoint = "GetUrlCacheEntryInfoW", SetLastError = true)]
        private static extern bool GetUrlCacheEntryInfo(
            string lpszUrlName,
            IntPtr lpCacheEntryInfo,
            ref int lpdwCacheEntryInfoBufferSize);

        //Returns the path of the file the browser cached for the url, or an empty string when it isn't cached.
        public static string GetCacheFilePathByUrl(string aUrl)
        {
            int bufferSize = 0;
            if (GetUrlCacheEntryInfo(aUrl, IntPtr.Zero, ref bufferSize) || Marshal.GetLastWin32Error() != ERROR_INSUFFICIENT_BUFFER || bufferSize <= 0)
            {
                return string.Empty;
            }

            IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
            try
            {
                if (!GetUrlCacheEntryInfo(aUrl, buffer, ref bufferSize))
                {
                    return string.Empty;
                }

                var entry = (INTERNET_CACHE_ENTRY_INFO)Marshal.PtrToStructure(buffer, typeof(INTERNET_CACHE_ENTRY_INFO));
                return Marshal.PtrToStringUni(entry.lpszLocalFileName) ?? string.Empty;
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
        }
    }
}
