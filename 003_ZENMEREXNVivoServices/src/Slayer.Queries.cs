/*
 * Exposes the project's query operations (reading save settings, updating extended properties,
 * running stored or ad-hoc queries, and storing query results) as Task-returning methods over
 * native asynchronous calls. Every full overload follows the same sequence: check disposal,
 * convert managed arguments to native pointers, build start, update and completion delegates, wrap
 * the native call in an action that takes a userData pointer, and hand that action to
 * ScheduleRequest together with the cancellation token and progress reporter. The Task comes from
 * ScheduleRequest's return value, and pointers made by AsStruct are passed to ReleaseStruct after
 * ScheduleRequest returns.
 */
using System;
using System.Threading.Tasks;
using System.Threading;
namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : IQueryService
    {
        /// <summary>
        /// Takes the cancellation token and progress reporter directly; no shorter overload of this
        /// method appears alongside it here.
        /// </summary>
        public Task<GetQuerySaveSettingsResult> GetQuerySaveSettingsAsync(string queryId, CancellationToken cancellationToken, IProgress<int>progress)
        {
            // Runs before any conversion or scheduling, so a disposed instance throws without
            // creating delegates or queuing work.
            ThrowIfDisposed();
            string tempqueryId = queryId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetQuerySaveSettingsResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetQuerySaveSettingsResult>);
            // The lambda reads the _projectId field when ScheduleRequest invokes it, not when this
            // line runs, and passes through the userData pointer it receives alongside the three
            // callbacks.
            Action<IntPtr> work = (userData) => nvGetQuerySaveSettings_Async(_projectId, tempqueryId, startCallback, updateCallback, completionCallback, userData);
            // The completion and update delegates go both into the native call and into
            // ScheduleRequest, while the start delegate reaches only the native call through the
            // lambda.
            var result = ScheduleRequest<GetQuerySaveSettingsResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        /// <summary>
        /// Convenience overload that forwards with CancellationToken.None and a null progress
        /// reporter.
        /// </summary>
        public Task<UpdateQueryExtendedPropertiesResult> UpdateQueryExtendedPropertiesAsync(string queryId, QueryExtendedPropertiesDto queryExtendedProperties)
        {
            return UpdateQueryExtendedPropertiesAsync(queryId, queryExtendedProperties, CancellationToken.None, null);
        }
        public Task<UpdateQueryExtendedPropertiesResult> UpdateQueryExtendedPropertiesAsync(string queryId, QueryExtendedPropertiesDto queryExtendedProperties, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            string tempqueryId = queryId;
            // AsStruct turns the DTO into a native pointer; this pointer is paired with the
            // ReleaseStruct call after scheduling.
            IntPtr tempqueryExtendedProperties = queryExtendedProperties.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateQueryExtendedPropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateQueryExtendedPropertiesResult>);
            Action<IntPtr> work = (userData) => nvUpdateQueryExtendedProperties_Async(_projectId, tempqueryId, tempqueryExtendedProperties, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UpdateQueryExtendedPropertiesResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Called only after ScheduleRequest has returned, so the pointer stays valid at least
            // until the work has been handed over.
            QueryExtendedPropertiesDto.ReleaseStruct(tempqueryExtendedProperties);
            return result;
        }
        public Task<RunQueryResult> RunQueryAsync(string queryId)
        {
            return RunQueryAsync(queryId, CancellationToken.None, null);
        }
        /// <summary>
        /// Runs a stored query identified by its id, unlike RunAdHocQueryAsync, which sends a full
        /// property DTO and no id.
        /// </summary>
        public Task<RunQueryResult> RunQueryAsync(string queryId, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            string tempqueryId = queryId;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<RunQueryResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RunQueryResult>);
            Action<IntPtr> work = (userData) => nvRunQuery_Async(_projectId, tempqueryId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<RunQueryResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }
        public Task<RunAdHocQueryResult> RunAdHocQueryAsync(QueryExtendedPropertiesDto adhocQuery)
        {
            return RunAdHocQueryAsync(adhocQuery, CancellationToken.None, null);
        }
        public Task<RunAdHocQueryResult> RunAdHocQueryAsync(QueryExtendedPropertiesDto adhocQuery, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            // The ad-hoc query has no id, so its whole definition is converted to a native struct
            // and passed as the only argument besides the project id.
            IntPtr tempadhocQuery = adhocQuery.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<RunAdHocQueryResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<RunAdHocQueryResult>);
            Action<IntPtr> work = (userData) => nvRunAdHocQuery_Async(_projectId, tempadhocQuery, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<RunAdHocQueryResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            QueryExtendedPropertiesDto.ReleaseStruct(tempadhocQuery);
            return result;
        }
        public Task<StoreExistingQueryResultResult> StoreExistingQueryResultAsync(string queryId, string resultNodeId, QuerySaveSettingsDto saveSettings)
        {
            return StoreExistingQueryResultAsync(queryId, resultNodeId, saveSettings, CancellationToken.None, null);
        }
        public Task<StoreExistingQueryResultResult> StoreExistingQueryResultAsync(string queryId, string resultNodeId, QuerySaveSettingsDto saveSettings, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            string tempqueryId = queryId;
            string tempresultNodeId = resultNodeId;
            // resultNodeId stays a managed string like queryId, and only the save settings need a
            // native struct and a matching release.
            IntPtr tempsaveSettings = saveSettings.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<StoreExistingQueryResultResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<StoreExistingQueryResultResult>);
            Action<IntPtr> work = (userData) => nvStoreExistingQueryResult_Async(_projectId, tempqueryId, tempresultNodeId, tempsaveSettings, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<StoreExistingQueryResultResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            QuerySaveSettingsDto.ReleaseStruct(tempsaveSettings);
            return result;
        }
        public Task<StoreAdHocQueryResultResult> StoreAdHocQueryResultAsync(QueryExtendedPropertiesDto adhocQuery, string resultNodeId, QuerySaveSettingsDto saveSettings)
        {
            return StoreAdHocQueryResultAsync(adhocQuery, resultNodeId, saveSettings, CancellationToken.None, null);
        }
        public Task<StoreAdHocQueryResultResult> StoreAdHocQueryResultAsync(QueryExtendedPropertiesDto adhocQuery, string resultNodeId, QuerySaveSettingsDto saveSettings, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            // Two native structs are created here, the query definition and the save settings, and
            // each is released separately after scheduling.
            IntPtr tempadhocQuery = adhocQuery.AsStruct();
            string tempresultNodeId = resultNodeId;
            IntPtr tempsaveSettings = saveSettings.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<StoreAdHocQueryResultResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<StoreAdHocQueryResultResult>);
            Action<IntPtr> work = (userData) => nvStoreAdHocQueryResult_Async(_projectId, tempadhocQuery, tempresultNodeId, tempsaveSettings, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<StoreAdHocQueryResultResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Released in the same order the structs were created; each DTO type has its own
            // ReleaseStruct.
            QueryExtendedPropertiesDto.ReleaseStruct(tempadhocQuery);
            QuerySaveSettingsDto.ReleaseStruct(tempsaveSettings);
            return result;
        }
    }
}
