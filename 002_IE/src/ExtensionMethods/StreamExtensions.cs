namespace ZENMEREX.NCapture.IE.Extension.ExtensionMethods
{
    using System.IO;
    using System.Text;

    public static class StreamExtensions
    {
        /// <summary>
        /// Reads the rest of the stream as text in the system's default encoding, unless a byte order mark names another; the stream stays open.
        /// </summary>
        public static string AsDefaultEncodingString(this Stream aStream)
        {
            using (var reader = new StreamReader(aStream, Encoding.Default, true, 1024, true))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
