namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    //Defines constants that are used in the BINDINFO structure to indicate which HTTP verb to use and to provide the POST data length and POST data.
    [System.Flags]
    public enum BINDVERB : uint
    {
        // HTTP GET
        BINDVERB_GET = 0,
        /// <summary>
        /// The values match the native BINDVERB constants and must not be renumbered.
        /// </summary>
        BINDVERB_POST = 1,
        BINDVERB_PUT = 2,
        BINDVERB_CUSTOM = 3,
    }
}
