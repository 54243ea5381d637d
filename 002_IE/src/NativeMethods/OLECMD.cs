namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    //This describes the control flows that can be used for the command.
    public struct OLECMD
    {
        /// <summary>
        /// The field order and types must match the native OLECMD structure for marshalling.
        /// </summary>
        public uint cmdID;
        public uint cmdf;
    }
}
