namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;

    //Defines a mechanism for retrieving a service object; the browser's site implements it to hand out the browser.
    [ComImport]
    [Guid("6D5140C1-7436-11CE-8034-00AA006009FA")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IServiceProvider
    {
        //Creates or accesses the specified service and returns an interface pointer to the specified interface for the service.
        void QueryService(
            [In] ref Guid guidService,
            [In] ref Guid riid,
            [MarshalAs(UnmanagedType.Interface)] out object ppvObject);
    }
}
