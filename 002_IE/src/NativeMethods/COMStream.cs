namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;


    /// <summary>
    /// Both functions return an HRESULT, where zero means success. When aDeleteOnReleaseFlag is
    /// false, the last Release leaves the HGLOBAL allocated, and the caller must free it.
    /// </summary>
    public static class ComStream
    {
        //Creates a stream object that uses an HGLOBAL memory handle to store the stream contents.
        //This object is the OLE-provided implementation of the IStream interface.
        [DllImport("OLE32.DLL")]
        public static extern int CreateStreamOnHGlobal(
            IntPtr aHGlobalPointer, //Contains the global memory handle, which is a handle that was allocated by using the GMEM_MOVEABLE flag, of the movable memory block which is to contain the stream object.
            bool aDeleteOnReleaseFlag, //Indicates whether the last Release call on the stream object should free the memory handle.
            out IStream aPOutStm //Receives the interface pointer to the new stream object.
            );

        //Retrieves a global memory handle to the memory underlying a stream object.
        [DllImport("OLE32.DLL")]
        public static extern int GetHGlobalFromStream(IStream aPstm, ref IntPtr aHGlobalPointer);
    }
}
