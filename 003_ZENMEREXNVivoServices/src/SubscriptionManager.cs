using System;
using System.Collections.Generic;

namespace ZENMEREX.NVivo.Services
{
	/// <summary>
	/// Routes the subscription events that slayer.dll raises for a project to the subscriber of that project,
	/// by the key each subscription was given when it was made.
	/// </summary>
	internal class SubscriptionManager
	{
		private readonly object _lock = new object();
		private readonly HashSet<string> _subscriptionKeys = new HashSet<string>();
		private readonly SubscriptionCallback _subscriber;

		/// <param name="subscriber">Receives the events of the project's subscriptions (the callback given to OpenProject); may be null.</param>
		public SubscriptionManager(SubscriptionCallback subscriber)
		{
			_subscriber = subscriber;
			// Built once, so Callback always gives the same delegate, held here while slayer.dll
			// may call it.
			Callback = OnSubscriptionEvent;
		}

		/// <summary>
		/// The callback to hand to slayer.dll for the project; it lives as long as this manager.
		/// </summary>
		public SubscriptionCallback Callback { get; private set; }

		/// <summary>
		/// Takes note of the key of a subscription that has been made.
		/// </summary>
		public void Track(ResultBase result)
		{
			string subscriptionKey = null;
			// Only these five result types carry a key; any other result, or a null key, leaves
			// the set unchanged.
			if (result is SubscribeToObjectResult)
			{
				subscriptionKey = ((SubscribeToObjectResult)result).subscriptionKey;
			}
			else if (result is SubscribeToObjectsResult)
			{
				subscriptionKey = ((SubscribeToObjectsResult)result).subscriptionKey;
			}
			else if (result is SubscribeToObjectTypeResult)
			{
				subscriptionKey = ((SubscribeToObjectTypeResult)result).subscriptionKey;
			}
			else if (result is SubscribeToObjectTypesResult)
			{
				subscriptionKey = ((SubscribeToObjectTypesResult)result).subscriptionKey;
			}
			else if (result is SubscribeToEventTypeResult)
			{
				subscriptionKey = ((SubscribeToEventTypeResult)result).subscriptionKey;
			}

			if (subscriptionKey == null)
			{
				return;
			}

			lock (_lock)
			{
				// Adding a key already tracked changes nothing; keys are never removed.
				_subscriptionKeys.Add(subscriptionKey);
			}
		}

		private void OnSubscriptionEvent(string key, string objectGuid, int objectTypeId, int flags, long requestIdentifier, Guid stackIdentifier)
		{
			lock (_lock)
			{
				// Events with a null or untracked key are dropped without reaching the subscriber.
				if (key == null || !_subscriptionKeys.Contains(key))
				{
					return;
				}
			}

			// The subscriber runs after the lock is released, so it does not hold up Track.
			if (_subscriber != null)
			{
				_subscriber(key, objectGuid, objectTypeId, flags, requestIdentifier, stackIdentifier);
			}
		}
	}
}
