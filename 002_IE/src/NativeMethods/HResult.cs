namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    //COM result codes returned to the browser.
    public static class HResult
    {
        //Unspecified failure.
        public const int E_FAIL = unchecked((int)0x80004005);
    }
}
