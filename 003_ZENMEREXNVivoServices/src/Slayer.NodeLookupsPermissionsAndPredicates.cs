/*
 * Exposes project operations of a native library as Task-returning methods on the partial Slayer
 * class: node lookups and merging, coding checks, user role and profile, read and write passwords
 * and their hints, and predicate queries. Each full overload calls ThrowIfDisposed, turns any List
 * argument into a native array through Conversions, and builds start, progress-update and
 * completion delegates typed to its result. It then gives ScheduleRequest a lambda that calls the
 * matching nv*_Async function with the shared _projectId, its arguments, those delegates and the
 * userData that ScheduleRequest supplies. Callers await the Task taken from what ScheduleRequest
 * returns, and native arrays are freed as soon as ScheduleRequest comes back. Each shorter
 * overload forwards with CancellationToken.None and a null progress reporter.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

#pragma warning disable CS0168, CS0169

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer
    {
        /// <summary>
        /// Finds the nodes coding the given source ranges. It has no shorter overload here, so
        /// callers always pass a token and a progress reporter, which may be None and null. The
        /// native array type comes from the deprecated source-range DTO conversion, not the plain
        /// string-array one.
        /// </summary>
        public Task<FindNodesCodingSourceRangesResult> FindNodesCodingSourceRangesAsync(List<SourceRangesDeprecatedDto> sourceRanges, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Runs before any native memory is allocated, so a disposed instance throws without
            // leaving a buffer to free.
            ThrowIfDisposed();
            // Builds a native copy of the range list. It must exist before scheduling because the
            // lambda below captures this pointer, not the managed list.
            global::System.IntPtr tempsourceRanges = Conversions.SourceRangesArrayDeprecatedFromSourceRangesDeprecatedList(sourceRanges);

            // The three delegates are created once and the same instances go to both
            // ScheduleRequest and the native call. ScheduleRequest therefore sees exactly the
            // callbacks the native side will invoke.
            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            // The generic argument decides which result type ExecuteCompletion produces, so it has
            // to match the ScheduleRequest type argument on the same method.
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<FindNodesCodingSourceRangesResult>);
            // Typed like the completion delegate, so progress updates are routed to the request
            // scheduled with the same result type.
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FindNodesCodingSourceRangesResult>);
            // ScheduleRequest runs the lambda with its own userData, which lets the native
            // completion and update callbacks find this request. Only the Task of the returned
            // object goes back to the caller.
            var _task = this.ScheduleRequest<FindNodesCodingSourceRangesResult>((userData) => nvFindNodesCodingSourceRanges_Async(_projectId, tempsourceRanges, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Runs right after ScheduleRequest returns, without waiting for the task. The native
            // array lives only for the scheduling call, and this order must stay the same if steps
            // are added.
            Conversions.ReleaseSourceRangesArrayDeprecated(tempsourceRanges);
            return _task;
        }

        /// <summary>
        /// Convenience overload with no cancellation and no progress reporting.
        /// </summary>
        public Task<FindNodesCodingSourcesResult> FindNodesCodingSourcesAsync(List<string> sourceIds)
        {
            return FindNodesCodingSourcesAsync(sourceIds, CancellationToken.None, null);
        }

        /// <summary>
        /// Finds the nodes that code the given sources, identified by source id strings.
        /// </summary>
        public Task<FindNodesCodingSourcesResult> FindNodesCodingSourcesAsync(List<string> sourceIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // The id list becomes a native string array. Strings that are not in a list, as in
            // other methods, are passed without conversion.
            global::System.IntPtr tempsourceIds = Conversions.StringArrayFromStringList(sourceIds);

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<FindNodesCodingSourcesResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FindNodesCodingSourcesResult>);
            // Same scheduling pattern as the other methods, with the native string array in place
            // of the managed list.
            var _task = this.ScheduleRequest<FindNodesCodingSourcesResult>((userData) => nvFindNodesCodingSources_Async(_projectId, tempsourceIds, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Freed right after scheduling, like every array built by Conversions here, and not
            // when the task finishes.
            Conversions.ReleaseStringArray(tempsourceIds);
            return _task;
        }

        /// <summary>
        /// Convenience overload that forwards both names unchanged, with no cancellation and no
        /// progress.
        /// </summary>
        public Task<FindNodeIdByNameResult> FindNodeIdByNameAsync(string nodeName, string parentFolderId)
        {
            return FindNodeIdByNameAsync(nodeName, parentFolderId, CancellationToken.None, null);
        }

        /// <summary>
        /// Looks up a node id from a name and a parent folder id. No list argument is involved, so
        /// nothing is allocated that needs freeing.
        /// </summary>
        public Task<FindNodeIdByNameResult> FindNodeIdByNameAsync(string nodeName, string parentFolderId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Copied into locals that the lambda captures. These copies behave the same as
            // capturing the parameters directly, because neither is reassigned.
            string tempnodeName = nodeName;
            string tempparentFolderId = parentFolderId;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<FindNodeIdByNameResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FindNodeIdByNameResult>);
            // The task is returned directly, since no Conversions buffer has to be released after
            // scheduling.
            var _task = this.ScheduleRequest<FindNodeIdByNameResult>((userData) => nvFindNodeIdByName_Async(_projectId, tempnodeName, tempparentFolderId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for the coding check with no cancellation or progress.
        /// </summary>
        public Task<HasCodeEntireResult> HasCodeEntireAsync(string sourceId, List<string> nodeIds)
        {
            return HasCodeEntireAsync(sourceId, nodeIds, CancellationToken.None, null);
        }

        /// <summary>
        /// Checks whether a source has coding for the listed nodes. The single source id stays a
        /// string, while the node id list is marshalled.
        /// </summary>
        public Task<HasCodeEntireResult> HasCodeEntireAsync(string sourceId, List<string> nodeIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempsourceId = sourceId;
            // For example, three node ids become one native array that is passed with the source
            // id and freed once scheduling returns.
            global::System.IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<HasCodeEntireResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<HasCodeEntireResult>);
            // The native call receives the source id string and the node array pointer together
            // with the shared project id.
            var _task = this.ScheduleRequest<HasCodeEntireResult>((userData) => nvHasCodeEntire_Async(_projectId, tempsourceId, tempnodeIds, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempnodeIds);
            return _task;
        }

        /// <summary>
        /// Convenience overload for the related counts of one node.
        /// </summary>
        public Task<GetNodeRelatedCountsResult> GetNodeRelatedCountsAsync(string nodeId)
        {
            return GetNodeRelatedCountsAsync(nodeId, CancellationToken.None, null);
        }

        /// <summary>
        /// Gets counts related to a single node id. Only strings are passed, so no Conversions
        /// cleanup is needed.
        /// </summary>
        public Task<GetNodeRelatedCountsResult> GetNodeRelatedCountsAsync(string nodeId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempnodeId = nodeId;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetNodeRelatedCountsResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetNodeRelatedCountsResult>);
            var _task = this.ScheduleRequest<GetNodeRelatedCountsResult>((userData) => nvGetNodeRelatedCounts_Async(_projectId, tempnodeId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload that keeps flags and the deletion choice and drops cancellation and
        /// progress.
        /// </summary>
        public Task<MergeNodesResult> MergeNodesAsync(List<string> nodeIds, string destinationNodeId, int flags, bool deleteMergedNodes)
        {
            return MergeNodesAsync(nodeIds, destinationNodeId, flags, deleteMergedNodes, CancellationToken.None, null);
        }

        /// <summary>
        /// Merges the listed nodes into a destination node. The flags and deleteMergedNodes values
        /// are passed through unchanged; any meaning they carry is decided on the native side.
        /// </summary>
        public Task<MergeNodesResult> MergeNodesAsync(List<string> nodeIds, string destinationNodeId, int flags, bool deleteMergedNodes, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // The source node ids are the only list argument, so this is the only buffer released
            // below.
            global::System.IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);
            string tempdestinationNodeId = destinationNodeId;
            // The int and bool are copied by value into captured locals. Changing the parameters
            // later would not affect the scheduled call.
            int tempflags = flags;
            bool tempdeleteMergedNodes = deleteMergedNodes;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<MergeNodesResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<MergeNodesResult>);
            // The argument order sent to the native function is node array, destination id, flags,
            // delete choice, then the three callbacks and userData.
            var _task = this.ScheduleRequest<MergeNodesResult>((userData) => nvMergeNodes_Async(_projectId, tempnodeIds, tempdestinationNodeId, tempflags, tempdeleteMergedNodes, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Releases only the node id array; the destination id was never marshalled.
            Conversions.ReleaseStringArray(tempnodeIds);
            return _task;
        }

        /// <summary>
        /// Convenience overload that asks for the current user's role level with no extra
        /// arguments.
        /// </summary>
        public Task<GetUserRoleLevelResult> GetUserRoleLevelAsync()
        {
            return GetUserRoleLevelAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Passes only the project id and the callbacks, so the request differs from the others
        /// only by its result type.
        /// </summary>
        public Task<GetUserRoleLevelResult> GetUserRoleLevelAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetUserRoleLevelResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetUserRoleLevelResult>);
            // The lambda captures nothing but _projectId and the delegates, because there are no
            // inputs.
            var _task = this.ScheduleRequest<GetUserRoleLevelResult>((userData) => nvGetUserRoleLevel_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for updating the user's name and initials.
        /// </summary>
        public Task<SetUserProfileResult> SetUserProfileAsync(string userName, string userInitials)
        {
            return SetUserProfileAsync(userName, userInitials, CancellationToken.None, null);
        }

        /// <summary>
        /// Sends the user name and initials as two separate strings to the native profile setter.
        /// </summary>
        public Task<SetUserProfileResult> SetUserProfileAsync(string userName, string userInitials, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempuserName = userName;
            string tempuserInitials = userInitials;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetUserProfileResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetUserProfileResult>);
            var _task = this.ScheduleRequest<SetUserProfileResult>((userData) => nvSetUserProfile_Async(_projectId, tempuserName, tempuserInitials, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for reading the password specifications.
        /// </summary>
        public Task<GetPasswordSpecificationsResult> GetPasswordSpecificationsAsync()
        {
            return GetPasswordSpecificationsAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Takes no input apart from the project id and returns the specifications through
        /// GetPasswordSpecificationsResult.
        /// </summary>
        public Task<GetPasswordSpecificationsResult> GetPasswordSpecificationsAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetPasswordSpecificationsResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetPasswordSpecificationsResult>);
            var _task = this.ScheduleRequest<GetPasswordSpecificationsResult>((userData) => nvGetPasswordSpecifications_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for changing the access level with a password.
        /// </summary>
        public Task<ChangeAccessLevelResult> ChangeAccessLevelAsync(string password)
        {
            return ChangeAccessLevelAsync(password, CancellationToken.None, null);
        }

        /// <summary>
        /// The password string is captured by the lambda and passed as given, with no conversion or
        /// checks in this method.
        /// </summary>
        public Task<ChangeAccessLevelResult> ChangeAccessLevelAsync(string password, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temppassword = password;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<ChangeAccessLevelResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ChangeAccessLevelResult>);
            var _task = this.ScheduleRequest<ChangeAccessLevelResult>((userData) => nvChangeAccessLevel_Async(_projectId, temppassword, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload that sets the read password together with its hint.
        /// </summary>
        public Task<SetReadPasswordResult> SetReadPasswordAsync(string password, string hint)
        {
            return SetReadPasswordAsync(password, hint, CancellationToken.None, null);
        }

        /// <summary>
        /// The password and hint go to the native setter as two strings in that order.
        /// </summary>
        public Task<SetReadPasswordResult> SetReadPasswordAsync(string password, string hint, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temppassword = password;
            string temphint = hint;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetReadPasswordResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetReadPasswordResult>);
            var _task = this.ScheduleRequest<SetReadPasswordResult>((userData) => nvSetReadPassword_Async(_projectId, temppassword, temphint, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload that sets the write password together with its hint.
        /// </summary>
        public Task<SetWritePasswordResult> SetWritePasswordAsync(string password, string hint)
        {
            return SetWritePasswordAsync(password, hint, CancellationToken.None, null);
        }

        /// <summary>
        /// Same shape as SetReadPasswordAsync, but scheduled through nvSetWritePassword_Async with
        /// its own result type.
        /// </summary>
        public Task<SetWritePasswordResult> SetWritePasswordAsync(string password, string hint, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temppassword = password;
            string temphint = hint;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetWritePasswordResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetWritePasswordResult>);
            var _task = this.ScheduleRequest<SetWritePasswordResult>((userData) => nvSetWritePassword_Async(_projectId, temppassword, temphint, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload that changes only the read password hint.
        /// </summary>
        public Task<SetReadPasswordHintResult> SetReadPasswordHintAsync(string hint)
        {
            return SetReadPasswordHintAsync(hint, CancellationToken.None, null);
        }

        /// <summary>
        /// Passes only the hint string; the password itself is not part of this call.
        /// </summary>
        public Task<SetReadPasswordHintResult> SetReadPasswordHintAsync(string hint, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temphint = hint;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetReadPasswordHintResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetReadPasswordHintResult>);
            var _task = this.ScheduleRequest<SetReadPasswordHintResult>((userData) => nvSetReadPasswordHint_Async(_projectId, temphint, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload that changes only the write password hint.
        /// </summary>
        public Task<SetWritePasswordHintResult> SetWritePasswordHintAsync(string hint)
        {
            return SetWritePasswordHintAsync(hint, CancellationToken.None, null);
        }

        /// <summary>
        /// Write-side counterpart of SetReadPasswordHintAsync, using its own native function and
        /// result type.
        /// </summary>
        public Task<SetWritePasswordHintResult> SetWritePasswordHintAsync(string hint, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temphint = hint;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetWritePasswordHintResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetWritePasswordHintResult>);
            var _task = this.ScheduleRequest<SetWritePasswordHintResult>((userData) => nvSetWritePasswordHint_Async(_projectId, temphint, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for dropping the access level.
        /// </summary>
        public Task<DropAccessLevelResult> DropAccessLevelAsync()
        {
            return DropAccessLevelAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Takes no inputs; the project id alone identifies what the native call acts on.
        /// </summary>
        public Task<DropAccessLevelResult> DropAccessLevelAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<DropAccessLevelResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<DropAccessLevelResult>);
            var _task = this.ScheduleRequest<DropAccessLevelResult>((userData) => nvDropAccessLevel_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for reading the write password hint.
        /// </summary>
        public Task<GetWritePasswordHintResult> GetWritePasswordHintAsync()
        {
            return GetWritePasswordHintAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// The hint comes back through GetWritePasswordHintResult once the completion callback
        /// runs.
        /// </summary>
        public Task<GetWritePasswordHintResult> GetWritePasswordHintAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetWritePasswordHintResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetWritePasswordHintResult>);
            var _task = this.ScheduleRequest<GetWritePasswordHintResult>((userData) => nvGetWritePasswordHint_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for reading the read password hint.
        /// </summary>
        public Task<GetReadPasswordHintResult> GetReadPasswordHintAsync()
        {
            return GetReadPasswordHintAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Read-side counterpart of GetWritePasswordHintAsync.
        /// </summary>
        public Task<GetReadPasswordHintResult> GetReadPasswordHintAsync(CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetReadPasswordHintResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetReadPasswordHintResult>);
            var _task = this.ScheduleRequest<GetReadPasswordHintResult>((userData) => nvGetReadPasswordHint_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for comparing a password with the write password.
        /// </summary>
        public Task<MatchesWritePasswordResult> MatchesWritePasswordAsync(string password)
        {
            return MatchesWritePasswordAsync(password, CancellationToken.None, null);
        }

        /// <summary>
        /// The comparison happens in the native call; this method only schedules it and hands back
        /// the task.
        /// </summary>
        public Task<MatchesWritePasswordResult> MatchesWritePasswordAsync(string password, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temppassword = password;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<MatchesWritePasswordResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<MatchesWritePasswordResult>);
            var _task = this.ScheduleRequest<MatchesWritePasswordResult>((userData) => nvMatchesWritePassword_Async(_projectId, temppassword, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for comparing a password with the read password.
        /// </summary>
        public Task<MatchesReadPasswordResult> MatchesReadPasswordAsync(string password)
        {
            return MatchesReadPasswordAsync(password, CancellationToken.None, null);
        }

        /// <summary>
        /// Read-side counterpart of MatchesWritePasswordAsync, with its own result type.
        /// </summary>
        public Task<MatchesReadPasswordResult> MatchesReadPasswordAsync(string password, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string temppassword = password;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<MatchesReadPasswordResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<MatchesReadPasswordResult>);
            var _task = this.ScheduleRequest<MatchesReadPasswordResult>((userData) => nvMatchesReadPassword_Async(_projectId, temppassword, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            return _task;
        }

        /// <summary>
        /// Convenience overload for a predicate query with no cancellation or progress.
        /// </summary>
        public Task<PredicateQueryResult> PredicateQueryAsync(int type, List<string> keys, string predicate)
        {
            return PredicateQueryAsync(type, keys, predicate, CancellationToken.None, null);
        }

        /// <summary>
        /// Runs a predicate query. The int type, the key list and the predicate string are passed
        /// through; only the keys need a native array.
        /// </summary>
        public Task<PredicateQueryResult> PredicateQueryAsync(int type, List<string> keys, string predicate, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            int temptype = type;
            // Keys become a native string array. This step is the same in every predicate query
            // variant in this file.
            global::System.IntPtr tempkeys = Conversions.StringArrayFromStringList(keys);
            string temppredicate = predicate;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<PredicateQueryResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<PredicateQueryResult>);
            // The native argument order is type, keys, predicate, then the callbacks and userData.
            var _task = this.ScheduleRequest<PredicateQueryResult>((userData) => nvPredicateQuery_Async(_projectId, temptype, tempkeys, temppredicate, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempkeys);
            return _task;
        }

        /// <summary>
        /// Convenience overload for the solo form of the predicate query.
        /// </summary>
        public Task<PredicateQuerySoloResult> PredicateQuerySoloAsync(int type, List<string> keys, string predicate)
        {
            return PredicateQuerySoloAsync(type, keys, predicate, CancellationToken.None, null);
        }

        /// <summary>
        /// Takes the same inputs as PredicateQueryAsync but is scheduled through
        /// nvPredicateQuerySolo_Async and returns PredicateQuerySoloResult.
        /// </summary>
        public Task<PredicateQuerySoloResult> PredicateQuerySoloAsync(int type, List<string> keys, string predicate, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            int temptype = type;
            global::System.IntPtr tempkeys = Conversions.StringArrayFromStringList(keys);
            string temppredicate = predicate;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<PredicateQuerySoloResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<PredicateQuerySoloResult>);
            var _task = this.ScheduleRequest<PredicateQuerySoloResult>((userData) => nvPredicateQuerySolo_Async(_projectId, temptype, tempkeys, temppredicate, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempkeys);
            return _task;
        }

        /// <summary>
        /// Convenience overload for a ranged predicate query.
        /// </summary>
        public Task<PredicateQueryRangeResult> PredicateQueryRangeAsync(int type, List<string> keys, string predicate, int start, int count)
        {
            return PredicateQueryRangeAsync(type, keys, predicate, start, count, CancellationToken.None, null);
        }

        /// <summary>
        /// Adds start and count to the predicate query. Neither value is range-checked here, so a
        /// negative or oversized value reaches the native call unchanged.
        /// </summary>
        public Task<PredicateQueryRangeResult> PredicateQueryRangeAsync(int type, List<string> keys, string predicate, int start, int count, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            int temptype = type;
            global::System.IntPtr tempkeys = Conversions.StringArrayFromStringList(keys);
            string temppredicate = predicate;
            // With start 20 and count 10, both ints are captured as given and sent after the
            // predicate string in the native call.
            int tempstart = start;
            int tempcount = count;

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<PredicateQueryRangeResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<PredicateQueryRangeResult>);
            // The native argument order is type, keys, predicate, start, count, then the callbacks
            // and userData.
            var _task = this.ScheduleRequest<PredicateQueryRangeResult>((userData) => nvPredicateQueryRange_Async(_projectId, temptype, tempkeys, temppredicate, tempstart, tempcount, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempkeys);
            return _task;
        }

        /// <summary>
        /// Convenience overload for a sorted predicate query.
        /// </summary>
        public Task<PredicateQuerySortedResult> PredicateQuerySortedAsync(int type, List<string> keys, string predicate, List<OrderByDto> sortBy)
        {
            return PredicateQuerySortedAsync(type, keys, predicate, sortBy, CancellationToken.None, null);
        }

        /// <summary>
        /// Sorted query that marshals two lists: the keys as a string array and the sort order as
        /// an order-by array.
        /// </summary>
        public Task<PredicateQuerySortedResult> PredicateQuerySortedAsync(int type, List<string> keys, string predicate, List<OrderByDto> sortBy, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            int temptype = type;
            global::System.IntPtr tempkeys = Conversions.StringArrayFromStringList(keys);
            string temppredicate = predicate;
            // The sort list gets its own native array from the order-by conversion. That array is
            // released separately from the keys array.
            global::System.IntPtr tempsortBy = Conversions.OrderByArrayFromOrderByList(sortBy);

            var startCallback = new InternalStartCallback(ExecuteStartCallback);
            var completionCallback = new InternalCompletionCallback(ExecuteCompletion<PredicateQuerySortedResult>);
            var updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<PredicateQuerySortedResult>);
            var _task = this.ScheduleRequest<PredicateQuerySortedResult>((userData) => nvPredicateQuerySorted_Async(_projectId, temptype, tempkeys, temppredicate, tempsortBy, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempkeys);
            // Both buffers are freed after scheduling, keys first and then the sort array. Each
            // one has to be released with its own matching Conversions release method.
            Conversions.ReleaseOrderByArray(tempsortBy);
            return _task;
        }

        /// <summary>
        /// Convenience overload for a ranged and sorted predicate query; it forwards every argument
        /// with CancellationToken.None and a null progress reporter.
        /// </summary>
        public Task<PredicateQueryRangeSortedResult> PredicateQueryRangeSortedAsync(int type, List<string> keys, string predicate, int start, int count, List<OrderByDto> sortBy)
        {
            return PredicateQueryRangeSortedAsync(type, keys, predicate, start, count, sortBy, CancellationToken.None, null);
        }
    }
}
