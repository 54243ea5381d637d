/*
 * Declares subscription operations that ISlayerProject inherits, each as a plain overload plus one
 * adding a CancellationToken and an IProgress<int>. Subscriptions are created by object guid
 * string, by int object type id, singly or in lists, or by int event type. They are removed by
 * ulong subscription id, singly or in a list.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public interface ISubscriptionService
    {
        /// <summary>
        /// flags is a plain int shared by the object and object-type calls, so no enum checks its
        /// values at compile time.
        /// </summary>
        Task<SubscribeToObjectResult> SubscribeToObjectAsync(string objectGuid, int flags);
        Task<SubscribeToObjectResult> SubscribeToObjectAsync(string objectGuid, int flags, CancellationToken cancellationToken, IProgress<int> progress);
        Task<SubscribeToObjectTypeResult> SubscribeToObjectTypeAsync(int objectTypeID, int flags);
        Task<SubscribeToObjectTypeResult> SubscribeToObjectTypeAsync(int objectTypeID, int flags, CancellationToken cancellationToken, IProgress<int> progress);
        Task<SubscribeToObjectsResult> SubscribeToObjectsAsync(List<string> objectGuids, int flags);
        Task<SubscribeToObjectsResult> SubscribeToObjectsAsync(List<string> objectGuids, int flags, CancellationToken cancellationToken, IProgress<int> progress);
        Task<SubscribeToObjectTypesResult> SubscribeToObjectTypesAsync(List<int> objectTypeIDs, int flags);
        Task<SubscribeToObjectTypesResult> SubscribeToObjectTypesAsync(List<int> objectTypeIDs, int flags, CancellationToken cancellationToken, IProgress<int> progress);
        Task<SubscribeToEventTypeResult> SubscribeToEventTypeAsync(int eventType);
        Task<SubscribeToEventTypeResult> SubscribeToEventTypeAsync(int eventType, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Removal uses ulong ids, a different type from the string guids and int ids used to
        /// subscribe.
        /// </summary>
        Task<UnsubscribeResult> UnsubscribeAsync(ulong subscriptionID);
        Task<UnsubscribeResult> UnsubscribeAsync(ulong subscriptionID, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UnsubscribeFromSubscriptionsResult> UnsubscribeFromSubscriptionsAsync(List<ulong> subscriptionIds);
        Task<UnsubscribeFromSubscriptionsResult> UnsubscribeFromSubscriptionsAsync(List<ulong> subscriptionIds, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
