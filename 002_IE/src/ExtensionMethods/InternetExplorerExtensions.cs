/*
 * Copies the source of the browser's current document into a managed stream. The document saves
 * itself into a COM stream over global memory, which is then read back from its start into a byte
 * array.
 */
namespace ZENMEREX.NCapture.IE.Extension.ExtensionMethods
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using SHDocVw;
    using ZENMEREX.NCapture.IE.Extension.NativeMethods;

    public static class InternetExplorerExtensions
    {
        private const int S_OK = 0;

        private const int STATFLAG_NONAME = 1;

        /// <summary>
        /// The source of the browser's document, saved through its IPersistStreamInit; null when the document can't be saved.
        /// </summary>
        public static Stream GetContentStream(this InternetExplorer aBrowser)
        {
            var persistStream = aBrowser.Document as IPersistStreamInit;
            if (persistStream == null)
            {
                return null;
            }

            IStream comStream;
            // fDeleteOnRelease true makes the release in the finally block also free the global
            // memory.
            if (ComStream.CreateStreamOnHGlobal(IntPtr.Zero, true, out comStream) != S_OK)
            {
                return null;
            }

            try
            {
                if (persistStream.Save(comStream, false) != S_OK)
                {
                    return null;
                }

                System.Runtime.InteropServices.ComTypes.STATSTG statistics;
                // STATFLAG_NONAME asks only for the size, not the name. Save leaves the position
                // at the end, so the stream is rewound before it is read.
                comStream.Stat(out statistics, STATFLAG_NONAME);
                comStream.Seek(0, 0, IntPtr.Zero);

                var content = new byte[statistics.cbSize];
                comStream.Read(content, content.Length, IntPtr.Zero);

                return new MemoryStream(content);
            }
            finally
            {
                Marshal.ReleaseComObject(comStream);
            }
        }
    }
}
