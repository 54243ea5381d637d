using System;
using System.Runtime.InteropServices;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscriptionCallback
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void SubscriptionCallback(
        string key,
        string objectGuid,
        int objectTypeId,
        int flags,
        long requestIdentifier,
        Guid stackIdentifier);
}
