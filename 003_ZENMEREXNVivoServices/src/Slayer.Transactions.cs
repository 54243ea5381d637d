/*
 * Exposes the project's save and pending-transaction queries as tasks. Each operation binds start,
 * progress and completion delegates to the shared ExecuteStartCallback, ExecuteProgressUpdate<T>
 * and ExecuteCompletion<T> handlers. It then wraps the matching native nv*_Async call in a work
 * action and returns the Task of what ScheduleRequest<T> gives back. Each parameterless overload
 * forwards CancellationToken.None and a null progress reporter. Every operation calls
 * ThrowIfDisposed first and passes the shared _projectId field to the native call.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : ITransactionService
    {
        public Task<SaveResult> SaveAsync()
        {
            // Forwards with no cancellation and no progress reporting; every parameterless
            // overload in this class works the same way.
            return SaveAsync(CancellationToken.None, null);
        }
        public Task<SaveResult> SaveAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Runs before anything is built or scheduled; the method is not async, so whatever it
            // throws surfaces from this call itself rather than through the returned task.
            ThrowIfDisposed();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            // Bound to the same type argument as ScheduleRequest<SaveResult> below and the update
            // handler beside it; in every method here the three must agree.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<SaveResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SaveResult>);
            // The IntPtr is the argument work is invoked with; the lambda passes it through
            // unchanged as the native call's last argument, next to the three callbacks.
            Action<IntPtr> work = (userData) => nvSave_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
            // ScheduleRequest receives the completion and update delegates directly as well as
            // through work; the start delegate reaches the native side only through the lambda's
            // capture.
            var result = ScheduleRequest<SaveResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<SaveOldResult> SaveOldAsync()
        {
            return SaveOldAsync(CancellationToken.None, null);
        }
        public Task<SaveOldResult> SaveOldAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<SaveOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SaveOldResult>);
            // Same shape as SaveAsync; only the native entry point and the result type differ.
            Action<IntPtr> work = (userData) => nvSaveOld_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<SaveOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<RevertToLastSavePointOldResult> RevertToLastSavePointOldAsync()
        {
            return RevertToLastSavePointOldAsync(CancellationToken.None, null);
        }
        public Task<RevertToLastSavePointOldResult> RevertToLastSavePointOldAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<RevertToLastSavePointOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RevertToLastSavePointOldResult>);
            // Takes no arguments beyond the project handle and the callbacks, like the save calls
            // above.
            Action<IntPtr> work = (userData) => nvRevertToLastSavePointOld_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<RevertToLastSavePointOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<AreTransactionsPendingOldResult> AreTransactionsPendingOldAsync()
        {
            return AreTransactionsPendingOldAsync(CancellationToken.None, null);
        }
        public Task<AreTransactionsPendingOldResult> AreTransactionsPendingOldAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<AreTransactionsPendingOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<AreTransactionsPendingOldResult>);
            // A query follows the same scheduling path as a save; its answer arrives only through
            // the completion handler typed to AreTransactionsPendingOldResult.
            Action<IntPtr> work = (userData) => nvAreTransactionsPendingOld_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<AreTransactionsPendingOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
    }
}
