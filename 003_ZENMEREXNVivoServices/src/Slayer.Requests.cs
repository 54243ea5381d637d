using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
	public partial class Slayer
	{
		/// <summary>
		/// Wraps a project that slayer.dll has opened.
		/// </summary>
		/// <param name="projectId">The engine's handle of the open project, passed to every call.</param>
		/// <param name="stackIdentifier">Identifies the stack the project was opened on.</param>
		/// <param name="subscriptionManager">Routes the engine's subscription events of this project.</param>
		internal Slayer(IntPtr projectId, Guid stackIdentifier, SubscriptionManager subscriptionManager)
		{
			_projectId = projectId;
			_stackIdentifier = stackIdentifier;
			_subscriptionManager = subscriptionManager;
		}

		/// <summary>
		/// Raised after each service method has completed.
		/// </summary>
		public event ServiceMethodCompleteEventHandler ServiceMethodCompletedEvent
		{
			add { _serviceMethodComplete += value; }
			remove { _serviceMethodComplete -= value; }
		}

		/// <summary>
		/// Flushes and closes the project. Further calls throw <see cref="ObjectDisposedException"/>.
		/// </summary>
		public void Close()
		{
			if (_isDisposed)
			{
				return;
			}

			// Set before the native calls, so a repeated Close or Dispose returns at once and new
			// requests throw even if flushing or closing throws.
			_isDisposed = true;
			ProjectCommands_Flush(_projectId);
			ProjectCommands_CloseProject(_projectId);
		}

		/// <summary>
		/// Closes the project.
		/// </summary>
		public void Dispose()
		{
			Close();
		}

		private void ThrowIfDisposed()
		{
			if (_isDisposed)
			{
				throw new ObjectDisposedException(GetType().FullName);
			}
		}

		/// <summary>
		/// Runs the native call with a user data that identifies the request to the callbacks.
		/// The call is made on this thread, since the callers free their marshalled inputs as soon as this returns.
		/// The callbacks are kept alive until the completion callback has been called.
		/// </summary>
		private TaskCompletionSource<T> ScheduleRequest<T>(Action<IntPtr> request, InternalCompletionCallback completionCallback, InternalUpdateCallback updateCallback, CancellationToken cancellationToken, IProgress<int> progress) where T : ResultBase, new()
		{
			var pending = new PendingRequest<T>(request, completionCallback, updateCallback, cancellationToken, progress);
			// An already cancelled token completes the task as canceled, without a handle or an
			// engine call.
			if (cancellationToken.IsCancellationRequested)
			{
				pending.Completion.SetCanceled();
				return pending.Completion;
			}

			// The handle keeps the pending request reachable while only the engine holds its
			// pointer. Finish decides whether the catch below or ExecuteCompletion frees it.
			GCHandle handle = GCHandle.Alloc(pending);
			try
			{
				request(GCHandle.ToIntPtr(handle));
			}
			catch (Exception e)
			{
				// The completion callback may have fired before the throw. Only the first path
				// through Finish frees the handle and completes the task.
				if (pending.Finish())
				{
					handle.Free();
					pending.Completion.TrySetException(e);
				}
			}

			return pending.Completion;
		}

		private void ExecuteStartCallback(IntPtr userData, ulong requestId)
		{
			var pending = (PendingRequest)GCHandle.FromIntPtr(userData).Target;
			// Cancelling only asks the engine to stop. The task still ends through the completion
			// callback.
			pending.Started(() => nvCancelRequest(_projectId, requestId));
		}

		private void ExecuteProgressUpdate<T>(IntPtr userData, int progress) where T : ResultBase, new()
		{
			var pending = (PendingRequest)GCHandle.FromIntPtr(userData).Target;
			if (pending.Progress != null)
			{
				pending.Progress.Report(progress);
			}
		}

		private void ExecuteCompletion<T>(IntPtr userData, IntPtr result) where T : ResultBase, new()
		{
			GCHandle handle = GCHandle.FromIntPtr(userData);
			var pending = (PendingRequest<T>)handle.Target;
			// False when the catch in ScheduleRequest already finished the request and freed the
			// handle.
			if (!pending.Finish())
			{
				return;
			}
			handle.Free();

			T theResult = new T();
			// A result that cannot be read faults the task, and is then neither tracked nor passed
			// to the event.
			try
			{
				theResult.FromIntPtr(result);
			}
			catch (Exception e)
			{
				pending.Completion.TrySetException(e);
				return;
			}

			// Tracked before the task completes, so an awaiter of the result finds its
			// subscriptions in place.
			if (_subscriptionManager != null)
			{
				_subscriptionManager.Track(theResult);
			}
			pending.Completion.TrySetResult(theResult);

			// Copied so a handler removed on another thread between the check and the call cannot
			// leave a null delegate.
			ServiceMethodCompleteEventHandler handler = _serviceMethodComplete;
			if (handler != null)
			{
				handler(this, theResult);
			}
		}

		/// <summary>
		/// A request between its native call and its completion.
		/// </summary>
		private abstract class PendingRequest
		{
			private readonly object _lock = new object();
			private readonly CancellationToken _cancellationToken;
			private CancellationTokenRegistration _registration;
			private bool _finished;

			protected PendingRequest(CancellationToken cancellationToken, IProgress<int> progress)
			{
				_cancellationToken = cancellationToken;
				Progress = progress;
			}

			public IProgress<int> Progress { get; private set; }

			/// <summary>
			/// Called with the request id once the engine has started the request; from then on, cancelling the token cancels the request.
			/// </summary>
			public void Started(Action cancel)
			{
				lock (_lock)
				{
					// A token that can never be cancelled, or a request already finished, needs no
					// registration.
					if (_finished || !_cancellationToken.CanBeCanceled)
					{
						return;
					}
				}

				// Outside the lock, because Register runs cancel at once on an already cancelled
				// token, and that native call may lead to completion.
				CancellationTokenRegistration registration = _cancellationToken.Register(cancel);
				lock (_lock)
				{
					if (!_finished)
					{
						_registration = registration;
						return;
					}
				}
				// Finish ran in between and saw no registration, so this one must be disposed
				// here.
				registration.Dispose();
			}

			/// <summary>
			/// Marks the request finished; true for the first caller only.
			/// </summary>
			public bool Finish()
			{
				CancellationTokenRegistration registration;
				lock (_lock)
				{
					if (_finished)
					{
						return false;
					}
					_finished = true;
					registration = _registration;
				}
				// Outside the lock. If Started never registered, this is a default registration
				// and disposing it does nothing.
				registration.Dispose();
				return true;
			}
		}

		private sealed class PendingRequest<T> : PendingRequest where T : ResultBase, new()
		{
			// Held so that the delegates handed to slayer.dll live until the request completes.
			private readonly Action<IntPtr> _request;
			private readonly InternalCompletionCallback _completionCallback;
			private readonly InternalUpdateCallback _updateCallback;

			public PendingRequest(Action<IntPtr> request, InternalCompletionCallback completionCallback, InternalUpdateCallback updateCallback, CancellationToken cancellationToken, IProgress<int> progress)
				: base(cancellationToken, progress)
			{
				_request = request;
				_completionCallback = completionCallback;
				_updateCallback = updateCallback;
				// Continuations are queued rather than run on the thread that completes the task,
				// which for normal completions is the engine's callback thread.
				Completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
			}

			public TaskCompletionSource<T> Completion { get; private set; }
		}
	}
}
