using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// Called by slayer.dll when it starts a request, with the request's identifier (used to cancel it).
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void InternalStartCallback(
        IntPtr userData,
        ulong requestId);

    /// <summary>
    /// Called by slayer.dll while a request runs, with its progress in percent.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void InternalUpdateCallback(
        IntPtr userData,
        int progress);

    /// <summary>
    /// Called by slayer.dll once when a request has finished, with a pointer to the request's result struct.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal delegate void InternalCompletionCallback(
        IntPtr userData,
        IntPtr result);
}
