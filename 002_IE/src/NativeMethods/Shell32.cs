namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;

    public static class Shell32
    {
        //FOLDERID_LocalAppDataLow: the low integrity folder that IE in protected mode may write to.
        private static readonly Guid FOLDERID_LOCAL_APP_DATA_LOW = new Guid("A520A1A4-1780-4FF6-BD18-167343C5AF16");

        //Retrieves the full path of a known folder identified by the folder's KNOWNFOLDERID.
        [DllImport("shell32.dll")]
        private static extern int SHGetKnownFolderPath(
            [In] ref Guid rfid,
            uint dwFlags,
            IntPtr hToken,
            out IntPtr ppszPath);

        //Returns the LocalLow folder of the current user, e.g. %USERPROFILE%\AppData\LocalLow, or null.
        public static string GetLocalLowPath()
        {
            IntPtr pathPointer;
            Guid folderId = FOLDERID_LOCAL_APP_DATA_LOW;
            int result = SHGetKnownFolderPath(ref folderId, 0, IntPtr.Zero, out pathPointer);
            try
            {
                return result == 0 ? Marshal.PtrToStringUni(pathPointer) : null;
            }
            finally
            {
                if (pathPointer != IntPtr.Zero)
                {
                    Marshal.FreeCoTaskMem(pathPointer);
                }
            }
        }
    }
}
