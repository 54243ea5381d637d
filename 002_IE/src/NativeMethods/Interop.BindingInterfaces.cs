namespace ZENMEREX.NCapture.IE.Extension.NativeMethods
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;

    using ComTypes = System.Runtime.InteropServices.ComTypes;

    /*
     * Interfaces supporting custom IBinding and moniker implementations.
     * 
     * http://msdn.microsoft.com/workshop/networking/moniker/overview/appendix_a.asp
     *
     */


    //This interface provides notification from an asynchronous binding operation. The methods provided are callback methods.
    //The client application implements this interface to provide numerous services, most notably to provide notification of progress, on an asynchronous binding operation. 
    /*
    The following describes the expected calling sequence for IBindStatusCallback.
    When a binding operation is initiated, IBindStatusCallback::OnStartBinding is called to allow the caller to return a pointer to an instance of IBinding through which the binding can be aborted or suspended. 
    IBindStatusCallback::GetPriority is used to determine a thread's priority relative to other threads with outstanding operations.

    IBindStatusCallback::OnLowResource is called to indicate the system is running low on a particular resource. IBindStatusCallback::GetBindInfo is called after instantiating a protocol to provide it with information about the binding operation.

    Most notifications are delivered through IBindStatusCallback::OnProgress. Each notification includes a BINDSTATUS code that describes the reason for the call.
    As data becomes available, the protocol calls IBindStatusCallback::OnDataAvailable to deliver it. There can be multiple calls to OnDataAvailable for any given download.
    IBindStatusCallback::OnStopBinding is called to indicate success, failure or user abort. This method is always called as the last entry point of an IBindStatusCallback implementation.*/
    #region IBindStatusCallback
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79EAC9C1-BAF9-11CE-8C82-00AA004BA90B")]
    public interface IBindStatusCallback
    {
        //OnStartBinding provides the IBinding pointer that is to be used to control the binding operation, and should be stored by the implementation for later use.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnStartBinding(
            [In] uint dwReserved,
            [In, MarshalAs(UnmanagedType.Interface)] IBinding pib);

        //Retrieves the priority at which the asynchronous task should run.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriority(out int pnPriority);

        //Called by objects performing asynchronous operations when the operation is running out of available resources.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnLowResource([In] uint reserved);

        //Receives information about the progress of the transmitting task including the current amount of data transmitted and the amount of data expected to be available.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnProgress(
            [In] uint ulProgress,
            [In] uint ulProgressMax,
            [In] BINDSTATUS ulStatusCode,
            [In, MarshalAs(UnmanagedType.LPWStr)] string szStatusText);

        //Provides information about the completion of an asynchronous operation.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnStopBinding(
            [In, MarshalAs(UnmanagedType.Error)] uint hresult,
            [In, MarshalAs(UnmanagedType.LPWStr)] string szError);

        //Provides information about how the bind operation should be handled.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBindInfo(
            [Out] out BINDF grfBINDF,
    [In, Out] ref BINDINFO pbindinfo);

        //Provides data to the client as it becomes available during asynchronous bind operations.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnDataAvailable(
            [In] uint grfBSCF,
            [In] uint dwSize,
            [In] ref FORMATETC pFormatetc,
            [In] ref STGMEDIUM pStgmed);

        //Passes the requested object interface pointer to the client.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void OnObjectAvailable(
            [In] ref Guid riid,
            [In, MarshalAs(UnmanagedType.IUnknown)] object punk);
    }
    #endregion



    //Enables monikers to abort, suspend, and resume the downloading of data and to gather general information about the binding operation.
    #region IBinding
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("79EAC9C0-BAF9-11CE-8C82-00AA004BA90B")]
    public interface IBinding
    {
        //Aborts an asynchronous URL moniker operation such as downloading.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Abort();

        //Suspends an asynchronous URL moniker operation such as downloading.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Suspend();

        //Resumes a suspended asynchronous URL moniker operation such as downloading.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void Resume();

        //Sets the priority at which the asynchronous task should run.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void SetPriority([In] int nPriority);

        //Retrieves the priority for the asynchronous operation, which should be one of the THREAD_PRIORITY_ flags described in the Windows SDK.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetPriority(out int pnPriority);

        //Returns status from an asynchronous binding operation.
        [MethodImpl(MethodImplOptions.InternalCall)]
        void GetBindResult(
            out Guid pclsidProtocol,
            out uint pdwResult,
            [MarshalAs(UnmanagedType.LPWStr)] out string pszResult,
            [In, Out] ref uint dwReserved);
    }
    #endregion



    #region IObjectWithSite
    //Supports a common mechanism that allows components to obtain a pointer to their site object (the client that is hosting them) so that they can call methods on that object.
    [ComVisible(true)]
    [Guid("FC4801A3-2BA9-11CF-A229-00AA003D7352")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IObjectWithSite
    {
        //Provides the object with a pointer to the IUnknown interface of the site that is managing the object. If NULL is passed in, the object should release all references to the previously set site object.
        [PreserveSig]
        int SetSite(
            //Pointer to the IUnknown interface on the site that is passing itself to the object.
            [MarshalAs(UnmanagedType.IUnknown)] object aPUnkSite);

        //Retrieves the last site set through IObjectWithSite::SetSite.
        [PreserveSig]
        int GetSite(
                    ref System.Guid aGuid,
            //Location that receives the address of the IUnknown pointer of the last site passed into IObjectWithSite::SetSite.
                    out System.IntPtr aPpvSite);
    }
    #endregion


    #region IOleCommandTarget
    //Enables objects and their container to dispatch commands to each other.
    //By using this interface, containers and objects can dispatch commands like cut, copy, zoom, and print without understanding what the commands do.
    [ComImport]
    [ComVisible(true)]
    [Guid("B722BCCB-4E68-101B-A2BC-00AA00404770")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IOleCommandTarget
    {
        //Determines if the object has a command set and whether each command is supported, unsupported, enabled, or disabled.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int QueryStatus(

                        //Pointer to a unique command group identifier (GUID), or NULL to specify the standard group.
                        [In] IntPtr aPguidCmdGroup,
                        [In, MarshalAs(UnmanagedType.U4)] uint aCCmds, //Number of command structures in the array pointed to by prgCmds.
                        [In, Out, MarshalAs(UnmanagedType.Struct)] ref OLECMD aPrgCmds,
                        //Pointer to an OLECMD structure in which to return the name and status information of a single requested command.
                        [In, Out] IntPtr aPCmdText
                        //Pointer to an OLECMDTEXT structure in which to return name and/or status information of a single requested command. Specify NULL for this parameter if you do not need this information.
            );

        //Executes the specified command or displays help for the command.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int Exec(

                            //A pointer to a command group identifier (GUID).
                            [In] IntPtr aPguidCmdGroup,
            //The identifier of the command to be executed.
                            [In, MarshalAs(UnmanagedType.U4)] uint aNCmdID,
            //Options for executing the command.
                            [In, MarshalAs(UnmanagedType.U4)] uint aNCmdexecopt,
            //Pointer to a VARIANTARG structure containing input arguments. Specify NULL for this parameter if there are no input arguments.
                            [In] IntPtr aPvaIn,
            //Pointer to a VARIANTARG structure to receive command output. Specify NULL for this parameter if no output is desired.
                            [In, Out] IntPtr aPvaOut);
    }
    #endregion



    #region IPersistStreamInit
    //Enables objects to be initialized from, or saved to, a stream object. It also enables an object to determine whether it has changed since the last save operation.
    [ComImport]
    [ComVisible(true)]
    [Guid("7FD52380-4E07-101B-AE2D-08002B2EC713")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPersistStreamInit
    {
        //Retrieves the class identifier (CLSID) of an object.
        void GetClassID(
                        //Pointer to the variable that receives the class identifier.
                        [In, Out] ref Guid pClassID);

        //Checks an object for changes since the last save operation.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int IsDirty();

        //Initializes an object from the stream where it was saved previously.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int Load(
                 //Pointer to the IStream interface from which the object is to be loaded
                 [In, MarshalAs(UnmanagedType.Interface)] ComTypes.IStream aPStm);

        //Saves an object to the specified stream.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int Save(
                 //Pointer to the stream object into which the object is to be saved.
                 [In, MarshalAs(UnmanagedType.Interface)] ComTypes.IStream aPStm,
        //Specifies whether the save operation should clear the object's dirty flag.
                 [In, MarshalAs(UnmanagedType.Bool)] bool aClearDirtyFlag);

        //Retrieves the size of the stream needed to save the object.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int GetSizeMax(
                       [Out] out long aPcbSize);

        //Initializes an object to a default state.
        [PreserveSig]
        [return: MarshalAs(UnmanagedType.I4)]
        int InitNew();
    }
    #endregion
}
