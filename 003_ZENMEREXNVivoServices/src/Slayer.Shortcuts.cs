/*
 * Adds shortcut creation to the same service class: a list of object ids and a target folder id
 * are converted for a native asynchronous call, which is scheduled through ScheduleRequest like
 * the other operations, and the method returns that request's Task.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : IShortcutService
    {
        public Task<CreateShortcutsResult> CreateShortcutsAsync(List<string> businessObjectIds, string folderId)
        {
            return CreateShortcutsAsync(businessObjectIds, folderId, CancellationToken.None,null);
        }
        public Task<CreateShortcutsResult> CreateShortcutsAsync(List<string> businessObjectIds, string folderId, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            // The managed list becomes one native string array pointer, which is handed to
            // ReleaseStringArray once ScheduleRequest returns.
            IntPtr tempbusinessObjectIds = Conversions.StringArrayFromStringList(businessObjectIds);
            string tempfolderId = folderId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateShortcutsResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateShortcutsResult>);
            Action<IntPtr> work = (userData) => nvCreateShortcuts_Async(_projectId, tempbusinessObjectIds, tempfolderId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateShortcutsResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Pairs with the StringArrayFromStringList call above; folderId stays a managed string
            // and needs no release.
            Conversions.ReleaseStringArray(tempbusinessObjectIds);
            return result;
        }
    }
}
