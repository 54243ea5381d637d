/*
 * Exposes undo and redo of project changes as tasks, using the same pattern as the transaction
 * operations. Each operation builds delegates on the shared start, progress and completion
 * handlers, wraps one native nv*_Async call in a work action, and returns the Task of
 * ScheduleRequest<T>. UndoAsync and UndoGroupAsync address changes by ulong revision id, while the
 * Old variants take string transaction ids. Only the Old side has redo operations. The group
 * variants marshal their List into a native array before scheduling and release that array as soon
 * as ScheduleRequest has returned. Parameterless overloads forward CancellationToken.None and a
 * null progress reporter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : IUndoService
    {
        public Task<UndoResult> UndoAsync(ulong revisionId)
        {
            return UndoAsync(revisionId, CancellationToken.None, null);
        }
        public Task<UndoResult> UndoAsync(ulong revisionId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // The lambda captures this local, which holds the same value as revisionId; neither is
            // changed afterwards in this method.
            ulong temprevisionId = revisionId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UndoResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UndoResult>);
            // The revision id goes to the native call between the project handle and the
            // callbacks; the order of arguments is the same across the undo entry points.
            Action<IntPtr> work = (userData) => nvUndo_Async(_projectId, temprevisionId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UndoResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<UndoGroupResult> UndoGroupAsync(List<ulong> revisionIds)
        {
            return UndoGroupAsync(revisionIds, CancellationToken.None, null);
        }
        public Task<UndoGroupResult> UndoGroupAsync(List<ulong> revisionIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Converts the list into a native array of ulong values; the work lambda captures the
            // pointer, not the list, and hands it to nvUndoGroup_Async.
            IntPtr temprevisionIds = Conversions.UInt64ArrayFromUInt64List(revisionIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UndoGroupResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UndoGroupResult>);
            Action<IntPtr> work = (userData) => nvUndoGroup_Async(_projectId, temprevisionIds, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UndoGroupResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Freed once ScheduleRequest<UndoGroupResult> has returned and before the task goes
            // back to the caller; moving this above that call would free the array before work is
            // even handed over.
            Conversions.ReleaseUInt64Array(temprevisionIds);
            return result;
        }
        public Task<UndoOldResult> UndoOldAsync(string transactionId)
        {
            return UndoOldAsync(transactionId, CancellationToken.None, null);
        }
        public Task<UndoOldResult> UndoOldAsync(string transactionId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Captured by the lambda in place of the parameter; the string is passed to the native
            // call as it is.
            string temptransactionId = transactionId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UndoOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UndoOldResult>);
            Action<IntPtr> work = (userData) => nvUndoOld_Async(_projectId, temptransactionId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UndoOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<UndoGroupOldResult> UndoGroupOldAsync(List<string> transactionIds)
        {
            return UndoGroupOldAsync(transactionIds, CancellationToken.None, null);
        }
        public Task<UndoGroupOldResult> UndoGroupOldAsync(List<string> transactionIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Converts the transaction ids into a native string array that the lambda captures by
            // pointer, in the same way the ulong array is captured in UndoGroupAsync.
            IntPtr temptransactionIds = Conversions.StringArrayFromStringList(transactionIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UndoGroupOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UndoGroupOldResult>);
            Action<IntPtr> work = (userData) => nvUndoGroupOld_Async(_projectId, temptransactionIds, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UndoGroupOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Paired with StringArrayFromStringList above and placed after scheduling for the same
            // reason as the release in UndoGroupAsync.
            Conversions.ReleaseStringArray(temptransactionIds);
            return result;
        }
        public Task<RedoOldResult> RedoOldAsync(string transactionId)
        {
            return RedoOldAsync(transactionId, CancellationToken.None, null);
        }
        public Task<RedoOldResult> RedoOldAsync(string transactionId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temptransactionId = transactionId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<RedoOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RedoOldResult>);
            // Mirrors UndoOldAsync with nvRedoOld_Async as the entry point and RedoOldResult as
            // the completion type.
            Action<IntPtr> work = (userData) => nvRedoOld_Async(_projectId, temptransactionId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<RedoOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<RedoGroupOldResult> RedoGroupOldAsync(List<string> transactionIds)
        {
            return RedoGroupOldAsync(transactionIds, CancellationToken.None, null);
        }
        public Task<RedoGroupOldResult> RedoGroupOldAsync(List<string> transactionIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Same conversion as UndoGroupOldAsync; each group call creates and frees its own
            // array.
            IntPtr temptransactionIds = Conversions.StringArrayFromStringList(transactionIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<RedoGroupOldResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RedoGroupOldResult>);
            Action<IntPtr> work = (userData) => nvRedoGroupOld_Async(_projectId, temptransactionIds, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<RedoGroupOldResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Released after ScheduleRequest<RedoGroupOldResult> has returned, matching the
            // conversion above.
            Conversions.ReleaseStringArray(temptransactionIds);
            return result;
        }
    }
}
