using System;
using System.Threading;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace ZENMEREX.NVivo.Services {
    public partial class Slayer : ISlayerProject, Services.IClassificationService, Services.IContainerService, Services.IFolderService, Services.IFrameworkMatrixService, Services.ILoggingService, Services.INodeService, Services.IPermissionsService, Services.IPretzelService, Services.IProjectService, Services.IQueryService, Services.IShortcutService, Services.ISourceService, Services.ISubscriptionService, Services.ITestService, Services.ITransactionService, Services.IUndoService, Services.IServiceEvents, IDisposable {
        /// <summary>
        /// Returns predicate filtered, sorted and paged classifications, sets, nodes, sources, and/or memos.
        /// </summary>
        /// <param name="type">
        /// Object class to query (STUDY, FOLDER, MEMO, CLASSIFICATION, NODE_SET, NODE).
        /// </param>
        /// <param name="keys">
        /// If a root node is not specified the query will return all nodes of a given type (for example, query all nodes of type "source") 
        /// using an empty List .  Otherwise the query will only return nodes under the referenced root node.  Multiple root nodes may be specified.
        /// </param>
        /// <param name="predicate">
        /// Valid predicate that uses fields exposed in the object corresponding to the type. 
        /// If nodeParentGuid specified the predicate will be performed on the child nodes of the case node.
        /// </param>
        /// <param name="start">
        /// Start at result offset.
        /// </param>
        /// <param name="count">
        /// Number of results to return (0 to -1 for all).
        /// </param>
        /// <param name="sortBy">
        /// Properties to sort by in order of priority.
        /// </param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>
        /// Results containing the nodes that fit the query or cases.
        /// </returns>
        public System.Threading.Tasks.Task<PredicateQueryRangeSortedResult> PredicateQueryRangeSortedAsync(int type, List<string> keys, string predicate, int start, int count, List<OrderByDto> sortBy, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check runs before any conversion. A disposed instance therefore never allocates
            // the native key and sort arrays, and the Release calls below have nothing to free.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'type'
            int temptype = type;
            
            // input var 'keys'
            IntPtr tempkeys = ZENMEREX.NVivo.Services.Conversions.StringArrayFromStringList(keys);
            
            // input var 'predicate'
            string temppredicate = predicate;
            
            // input var 'start'
            int tempstart = start;
            
            // input var 'count'
            int tempcount = count;
            
            // input var 'sortBy'
            IntPtr tempsortBy = ZENMEREX.NVivo.Services.Conversions.OrderByArrayFromOrderByList(sortBy);

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // The type argument of ExecuteCompletion and ExecuteProgressUpdate must be the same
            // result type given to ScheduleRequest below. If the result type of this call changes,
            // all three must change together.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<PredicateQueryRangeSortedResult>);
            // This delegate goes both into the native call and into ScheduleRequest, so both sides
            // receive the single instance created here. Building a new delegate at either site
            // would give them different objects.
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<PredicateQueryRangeSortedResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<PredicateQueryRangeSortedResult>((userData) => nvPredicateQueryRangeSorted_Async(_projectId, temptype, tempkeys, temppredicate, tempstart, tempcount, tempsortBy, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'keys'
            Conversions.ReleaseStringArray(tempkeys);
            
            // Nested Free parameters from type 'sortBy'
            Conversions.ReleaseOrderByArray(tempsortBy);
            
            // The Release calls above must stay below ScheduleRequest. The lambda captures
            // tempkeys and tempsortBy as raw pointers, and freeing them before scheduling would
            // hand the native call memory that has already been released. The caller's lists are
            // not read again after the two conversions, so the caller may change them once this
            // returns.
            return task;
        }

        /// <summary>
        /// Function to get a list of globally unique identifiers.
        /// </summary>
        /// <remarks>Not thread safe since it does not increment transaction counts.</remarks>
        /// <param name="count">number of GUIDs to generate (not less than 1)</param>
        /// <returns>Returns list of GUIDs.</returns>

        public System.Threading.Tasks.Task<GetGuidsResult> GetGuidsAsync(int count) {
            // The convenience overload passes CancellationToken.None and a null progress. The task
            // cannot be cancelled through this path, and no progress object receives updates.
            return GetGuidsAsync(count, CancellationToken.None, null);
        }

        /// <summary>
        /// Function to get a list of globally unique identifiers.
        /// </summary>
        /// <remarks>Not thread safe since it does not increment transaction counts.</remarks>
        /// <param name="count">number of GUIDs to generate (not less than 1)</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns list of GUIDs.</returns>
        public System.Threading.Tasks.Task<GetGuidsResult> GetGuidsAsync(int count, CancellationToken cancellationToken, IProgress<int> progress) {
            // count is forwarded with no range check in this method, so a value below 1 reaches
            // nvGetGuids_Async unchanged.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'count'
            int tempcount = count;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // _projectId is read inside the lambda, so the native call gets whatever the field
            // holds when ScheduleRequest runs the lambda. It is not a value frozen here the way
            // tempcount is.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetGuidsResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetGuidsResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetGuidsResult>((userData) => nvGetGuids_Async(_projectId, tempcount, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // An int argument allocates no native memory, so unlike the list-taking methods there
            // is nothing to release before returning.
            return task;
        }

        /// <summary>
        /// Function to get the URL path to resources within the project's archive.
        /// </summary>
        /// <remarks>Archive must be open.</remarks>
        /// <returns>Returns the URL.</returns>

        public System.Threading.Tasks.Task<GetResourceURLResult> GetResourceURLAsync() {
            // Passes no cancellation token and no progress object; use the longer overload when
            // either is needed.
            return GetResourceURLAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Function to get the URL path to resources within the project's archive.
        /// </summary>
        /// <remarks>Archive must be open.</remarks>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns the URL.</returns>
        public System.Threading.Tasks.Task<GetResourceURLResult> GetResourceURLAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // This takes no inputs besides the project id, so there is no copy step; the disposal
            // check is the only guard before scheduling.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetResourceURLResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetResourceURLResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetResourceURLResult>((userData) => nvGetResourceURL_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            // Nothing was marshalled, so the task can be returned without any release step.
            return task;
        }

        /// <summary>
        /// Function to get the project identifier.
        /// </summary>
        /// <returns>Returns the project identifier.</returns>
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        public System.Threading.Tasks.Task<GetProjectIdentifierResult> GetProjectIdentifierAsync() {
            // C# does not warn about a use of an obsolete member from inside another obsolete
            // member, so this forwarding call compiles cleanly. If the attribute is removed from
            // only one of the two overloads, the warning reappears here.
            return GetProjectIdentifierAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Function to get the project identifier.
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns the project identifier.</returns>
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        public System.Threading.Tasks.Task<GetProjectIdentifierResult> GetProjectIdentifierAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // Although marked obsolete, this still schedules its own native request through
            // nvGetProjectIdentifier_Async. Nothing here routes it through the project properties
            // call.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetProjectIdentifierResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetProjectIdentifierResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetProjectIdentifierResult>((userData) => nvGetProjectIdentifier_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Function to get the project title.
        /// </summary>
        /// <returns>Returns the project title.</returns>
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        public System.Threading.Tasks.Task<GetProjectTitleResult> GetProjectTitleAsync() {
            // Both title overloads carry the same Obsolete attribute, which keeps this forwarding
            // call free of compiler warnings. Keep the two attributes in step.
            return GetProjectTitleAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Function to get the project title.
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns the project title.</returns>
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        public System.Threading.Tasks.Task<GetProjectTitleResult> GetProjectTitleAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // Still wired to nvGetProjectTitle_Async directly; the Obsolete attribute changes only
            // compiler diagnostics for callers, not what this method does.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetProjectTitleResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetProjectTitleResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetProjectTitleResult>((userData) => nvGetProjectTitle_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Function to get the project properties.
        /// </summary>
        /// <remarks>File must be open.</remarks>
        /// <returns>Returns the structure containing this project's properties.</returns>

        public System.Threading.Tasks.Task<GetProjectPropertiesResult> GetProjectPropertiesAsync() {
            // Same as the longer overload, but with CancellationToken.None and a null progress.
            return GetProjectPropertiesAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Function to get the project properties.
        /// </summary>
        /// <remarks>File must be open.</remarks>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns the structure containing this project's properties.</returns>
        public System.Threading.Tasks.Task<GetProjectPropertiesResult> GetProjectPropertiesAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // No caller inputs, so the only guard before scheduling is the disposal check.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetProjectPropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetProjectPropertiesResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetProjectPropertiesResult>((userData) => nvGetProjectProperties_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            return task;
        }

        /// <summary>
        /// Function to set the project properties.
        /// </summary>
        /// <remarks>Archive must be open.</remarks>
        /// <param name="projectProperties">Structure to update.</param>
        /// <returns>Returns error or success.</returns>

        public System.Threading.Tasks.Task<SetProjectPropertiesResult> SetProjectPropertiesAsync(ProjectPropertiesDto projectProperties) {
            // Forwards with CancellationToken.None and a null progress, so the set operation runs
            // to completion unless the native side fails.
            return SetProjectPropertiesAsync(projectProperties, CancellationToken.None, null);
        }

        /// <summary>
        /// Function to set the project properties.
        /// </summary>
        /// <remarks>Archive must be open.</remarks>
        /// <param name="projectProperties">Structure to update.</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>Returns error or success.</returns>
        public System.Threading.Tasks.Task<SetProjectPropertiesResult> SetProjectPropertiesAsync(ProjectPropertiesDto projectProperties, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before AsStruct, so a disposed instance never creates the native
            // struct that ReleaseStruct frees further down.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'projectProperties'
            IntPtr tempprojectProperties = projectProperties.AsStruct();

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // SetProjectPropertiesResult is the type ScheduleRequest uses below; these two
            // delegates must name the same type.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<SetProjectPropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<SetProjectPropertiesResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<SetProjectPropertiesResult>((userData) => nvSetProjectProperties_Async(_projectId, tempprojectProperties, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'projectProperties'
            ProjectPropertiesDto.ReleaseStruct(tempprojectProperties);
            
            // ReleaseStruct must stay after ScheduleRequest. The lambda hands
            // tempprojectProperties to native code as a raw pointer, so freeing it any earlier
            // would pass released memory to nvSetProjectProperties_Async.
            return task;
        }

        /// <summary>
        /// exports the specified source with the optional arguments
        /// </summary>
        /// <param name="id">unique id of source to export</param>
        /// <param name="mimeType">format (MIME type) to export the source as</param>
        /// <param name="outputDir">the directory to export the source to, if not specified will use the default export directory</param>
        /// <param name="exportFilename">the filename to use when exporting the file</param>
        /// <param name="exportFilenameConflict">how to handle a filename conflict (see NVIVO_EXPORT_FILENAME_CONFLICT in NVivoStandardExportOptions.h)</param>
        /// <param name="startAt">For Nvivo documents, the slide index (1 based) that the output documents should be blocked to ("by slide" placement type)</param>
        /// <param name="maxLength">For Nvivo documents, the number of slides that should be placed in each document ("by slide" placement type)</param>
        /// <returns>list of files created</returns>

        public System.Threading.Tasks.Task<ExportResult> ExportAsync(string id, string mimeType, Dictionary<string, object> optionalArguments) {
            // outputDir, exportFilename, exportFilenameConflict, startAt and maxLength in the
            // summary are not separate parameters in this signature. The only way to pass them
            // here is through optionalArguments.
            return ExportAsync(id, mimeType, optionalArguments, CancellationToken.None, null);
        }

        /// <summary>
        /// exports the specified source with the optional arguments
        /// </summary>
        /// <param name="id">unique id of source to export</param>
        /// <param name="mimeType">format (MIME type) to export the source as</param>
        /// <param name="outputDir">the directory to export the source to, if not specified will use the default export directory</param>
        /// <param name="exportFilename">the filename to use when exporting the file</param>
        /// <param name="exportFilenameConflict">how to handle a filename conflict (see NVIVO_EXPORT_FILENAME_CONFLICT in NVivoStandardExportOptions.h)</param>
        /// <param name="startAt">For Nvivo documents, the slide index (1 based) that the output documents should be blocked to ("by slide" placement type)</param>
        /// <param name="maxLength">For Nvivo documents, the number of slides that should be placed in each document ("by slide" placement type)</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>list of files created</returns>
        public System.Threading.Tasks.Task<ExportResult> ExportAsync(string id, string mimeType, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before DictionaryToCStruct, so a disposed instance never marshals
            // the optional arguments dictionary.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'id'
            string tempid = id;
            
            // input var 'mimeType'
            string tempmimeType = mimeType;
            
            // input var 'optionalArguments'
            IntPtr temp_optionalArguments = ZENMEREX.NVivo.Services.Conversions.DictionaryToCStruct(optionalArguments);

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // ExportResult must match in ExecuteCompletion, ExecuteProgressUpdate and
            // ScheduleRequest.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<ExportResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<ExportResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<ExportResult>((userData) => nvExport_Async(_projectId, tempid, tempmimeType, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            return task;
        }

        /// <summary>
        /// gets a list of formats a source can be exported as
        /// </summary>
        /// <param name="id">unique id of a source</param>
        /// <returns>list of source export formats</returns>

        public System.Threading.Tasks.Task<GetSupportedExportFormatsForSourceResult> GetSupportedExportFormatsForSourceAsync(string id) {
            // Forwards with no cancellation and no progress reporting.
            return GetSupportedExportFormatsForSourceAsync(id, CancellationToken.None, null);
        }

        /// <summary>
        /// gets a list of formats a source can be exported as
        /// </summary>
        /// <param name="id">unique id of a source</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>list of source export formats</returns>
        public System.Threading.Tasks.Task<GetSupportedExportFormatsForSourceResult> GetSupportedExportFormatsForSourceAsync(string id, CancellationToken cancellationToken, IProgress<int> progress) {
            // .NET strings are immutable, so keeping the reference in tempid is enough to fix the
            // value the lambda later passes to native code.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'id'
            string tempid = id;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetSupportedExportFormatsForSourceResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetSupportedExportFormatsForSourceResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetSupportedExportFormatsForSourceResult>((userData) => nvGetSupportedExportFormatsForSource_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            return task;
        }

        /// <summary>
        /// Moves the selected objects to the trash. 
        /// </summary>
        /// <param name="businessObjectIds">vector of ids of the business objects to delete</param>
        /// <param name="deleteLinkedMemo">if true any linked memos will be deleted along with their linked business objects</param>
        /// <returns>list of BusinessObjectsDeleted</returns>

        public System.Threading.Tasks.Task<DeleteResult> DeleteAsync(List<string> businessObjectIds, bool deleteLinkedMemo) {
            // Delegates with CancellationToken.None and a null progress, so a delete started here
            // cannot be cancelled from managed code.
            return DeleteAsync(businessObjectIds, deleteLinkedMemo, CancellationToken.None, null);
        }

        /// <summary>
        /// Moves the selected objects to the trash. 
        /// </summary>
        /// <param name="businessObjectIds">vector of ids of the business objects to delete</param>
        /// <param name="deleteLinkedMemo">if true any linked memos will be deleted along with their linked business objects</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>list of BusinessObjectsDeleted</returns>
        public System.Threading.Tasks.Task<DeleteResult> DeleteAsync(List<string> businessObjectIds, bool deleteLinkedMemo, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before StringArrayFromStringList, so a disposed instance allocates
            // no native id array.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'businessObjectIds'
            IntPtr tempbusinessObjectIds = ZENMEREX.NVivo.Services.Conversions.StringArrayFromStringList(businessObjectIds);
            
            // input var 'deleteLinkedMemo'
            bool tempdeleteLinkedMemo = deleteLinkedMemo;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // DeleteResult must match the ScheduleRequest type argument below.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<DeleteResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<DeleteResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<DeleteResult>((userData) => nvDelete_Async(_projectId, tempbusinessObjectIds, tempdeleteLinkedMemo, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'businessObjectIds'
            Conversions.ReleaseStringArray(tempbusinessObjectIds);
            
            // The string array is released only after ScheduleRequest has been given the lambda
            // that uses it. tempdeleteLinkedMemo is a plain bool copied by value, so it needs no
            // release.
            return task;
        }

        /// <summary>
        /// Returns maximum project size (in megabytes)
        /// </summary>
        /// <returns></returns>

        public System.Threading.Tasks.Task<GetMaxProjectSizeResult> GetMaxProjectSizeAsync() {
            // Forwards with CancellationToken.None and no progress object.
            return GetMaxProjectSizeAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Returns maximum project size (in megabytes)
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<GetMaxProjectSizeResult> GetMaxProjectSizeAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // No caller inputs, so the only guard before scheduling is the disposal check.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetMaxProjectSizeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetMaxProjectSizeResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetMaxProjectSizeResult>((userData) => nvGetMaxProjectSize_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Returns maximum item size (in megabytes)
        /// </summary>
        /// <returns></returns>

        public System.Threading.Tasks.Task<GetMaxItemSizeResult> GetMaxItemSizeAsync() {
            // Forwards with CancellationToken.None and no progress object.
            return GetMaxItemSizeAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Returns maximum item size (in megabytes)
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<GetMaxItemSizeResult> GetMaxItemSizeAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // No caller inputs, so the only guard before scheduling is the disposal check.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetMaxItemSizeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetMaxItemSizeResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetMaxItemSizeResult>((userData) => nvGetMaxItemSize_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Returns current project size (in megabytes)
        /// </summary>
        /// <returns></returns>

        public System.Threading.Tasks.Task<GetCurrentProjectSizeResult> GetCurrentProjectSizeAsync() {
            // Forwards with CancellationToken.None and no progress object.
            return GetCurrentProjectSizeAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Returns current project size (in megabytes)
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns></returns>
        public System.Threading.Tasks.Task<GetCurrentProjectSizeResult> GetCurrentProjectSizeAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // No caller inputs, so the only guard before scheduling is the disposal check.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetCurrentProjectSizeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetCurrentProjectSizeResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetCurrentProjectSizeResult>((userData) => nvGetCurrentProjectSize_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Sets the provided list of stop words to be used during search operations for the specified language.
        /// </summary>
        /// <param name="stopWords">list of words that need to be used for search</param>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <returns>error or success.</returns>

        public System.Threading.Tasks.Task<SetStopWordsForIndexLanguageResult> SetStopWordsForIndexLanguageAsync(List<string> stopWords, int language) {
            // Forwards with no cancellation token and no progress reporting.
            return SetStopWordsForIndexLanguageAsync(stopWords, language, CancellationToken.None, null);
        }

        /// <summary>
        /// Sets the provided list of stop words to be used during search operations for the specified language.
        /// </summary>
        /// <param name="stopWords">list of words that need to be used for search</param>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>error or success.</returns>
        public System.Threading.Tasks.Task<SetStopWordsForIndexLanguageResult> SetStopWordsForIndexLanguageAsync(List<string> stopWords, int language, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before the stop word list is converted, so nothing native exists
            // yet if it throws.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'stopWords'
            IntPtr tempstopWords = ZENMEREX.NVivo.Services.Conversions.StringArrayFromStringList(stopWords);
            
            // input var 'language'
            int templanguage = language;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // The result type here must equal the one ScheduleRequest uses below.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<SetStopWordsForIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<SetStopWordsForIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<SetStopWordsForIndexLanguageResult>((userData) => nvSetStopWordsForIndexLanguage_Async(_projectId, tempstopWords, templanguage, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'stopWords'
            Conversions.ReleaseStringArray(tempstopWords);
            
            // The stop word array is freed only after scheduling, since the lambda passes
            // tempstopWords to native code as a pointer. The int language needs no release.
            return task;
        }

        /// <summary>
        /// Resets user stop words for a language to original stop words list.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <returns>error or success.</returns>

        public System.Threading.Tasks.Task<ResetStopWordsForIndexLanguageResult> ResetStopWordsForIndexLanguageAsync(int language) {
            // Forwards with no cancellation token and no progress reporting.
            return ResetStopWordsForIndexLanguageAsync(language, CancellationToken.None, null);
        }

        /// <summary>
        /// Resets user stop words for a language to original stop words list.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>error or success.</returns>
        public System.Threading.Tasks.Task<ResetStopWordsForIndexLanguageResult> ResetStopWordsForIndexLanguageAsync(int language, CancellationToken cancellationToken, IProgress<int> progress) {
            // language is forwarded as a raw int with no check against the language enum named in
            // the summary.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'language'
            int templanguage = language;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<ResetStopWordsForIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<ResetStopWordsForIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<ResetStopWordsForIndexLanguageResult>((userData) => nvResetStopWordsForIndexLanguage_Async(_projectId, templanguage, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Only an int was passed, so no release step precedes the return.
            return task;
        }

        /// <summary>
        /// Retrives stop words used in search for the specified language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <returns>a vector holding stop words as strings</returns>

        public System.Threading.Tasks.Task<GetStopWordsForIndexLanguageResult> GetStopWordsForIndexLanguageAsync(int language) {
            // Forwards with no cancellation token and no progress reporting.
            return GetStopWordsForIndexLanguageAsync(language, CancellationToken.None, null);
        }

        /// <summary>
        /// Retrives stop words used in search for the specified language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>a vector holding stop words as strings</returns>
        public System.Threading.Tasks.Task<GetStopWordsForIndexLanguageResult> GetStopWordsForIndexLanguageAsync(int language, CancellationToken cancellationToken, IProgress<int> progress) {
            // language is passed through unchecked, as in the other stop word calls.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'language'
            int templanguage = language;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetStopWordsForIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetStopWordsForIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetStopWordsForIndexLanguageResult>((userData) => nvGetStopWordsForIndexLanguage_Async(_projectId, templanguage, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Only an int was passed, so no release step precedes the return.
            return task;
        }

        /// <summary>
        /// Retrives original stop words list for specified language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <returns>a vector holding original stop words as strings</returns>

        public System.Threading.Tasks.Task<GetDefaultStopWordsForIndexLanguageResult> GetDefaultStopWordsForIndexLanguageAsync(int language) {
            // Forwards with no cancellation token and no progress reporting.
            return GetDefaultStopWordsForIndexLanguageAsync(language, CancellationToken.None, null);
        }

        /// <summary>
        /// Retrives original stop words list for specified language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>a vector holding original stop words as strings</returns>
        public System.Threading.Tasks.Task<GetDefaultStopWordsForIndexLanguageResult> GetDefaultStopWordsForIndexLanguageAsync(int language, CancellationToken cancellationToken, IProgress<int> progress) {
            // language is passed through unchecked, as in the other stop word calls.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'language'
            int templanguage = language;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetDefaultStopWordsForIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetDefaultStopWordsForIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetDefaultStopWordsForIndexLanguageResult>((userData) => nvGetDefaultStopWordsForIndexLanguage_Async(_projectId, templanguage, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Only an int was passed, so no release step precedes the return.
            return task;
        }

        /// <summary>
        /// Retrieves the current default project language.
        /// </summary>
        /// <returns>language</returns>

        public System.Threading.Tasks.Task<GetIndexLanguageResult> GetIndexLanguageAsync() {
            // Forwards with no cancellation token and no progress reporting.
            return GetIndexLanguageAsync(CancellationToken.None, null);
        }

        /// <summary>
        /// Retrieves the current default project language.
        /// </summary>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>language</returns>
        public System.Threading.Tasks.Task<GetIndexLanguageResult> GetIndexLanguageAsync(CancellationToken cancellationToken, IProgress<int> progress) {
            // No caller inputs, so the only guard before scheduling is the disposal check.
            ThrowIfDisposed();
         
            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetIndexLanguageResult>((userData) => nvGetIndexLanguage_Async(_projectId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            

            return task;
        }

        /// <summary>
        /// Reset the current default project language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <returns>error or success.</returns>

        public System.Threading.Tasks.Task<SetIndexLanguageResult> SetIndexLanguageAsync(int language) {
            // Forwards with no cancellation token and no progress reporting.
            return SetIndexLanguageAsync(language, CancellationToken.None, null);
        }

        /// <summary>
        /// Reset the current default project language.
        /// </summary>
        /// <param name="language">language id from NvIndexSearch_Language enum</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>error or success.</returns>
        public System.Threading.Tasks.Task<SetIndexLanguageResult> SetIndexLanguageAsync(int language, CancellationToken cancellationToken, IProgress<int> progress) {
            // The new language value is forwarded as a raw int with no validation in this layer.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'language'
            int templanguage = language;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<SetIndexLanguageResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<SetIndexLanguageResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<SetIndexLanguageResult>((userData) => nvSetIndexLanguage_Async(_projectId, templanguage, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Only an int was passed, so no release step precedes the return.
            return task;
        }

        /// <summary>
        /// Returns the absolute path to the specified object
        /// </summary>
        /// <param name="id">id for an object (source, node, queries etc) to get its absolute path</param>
        /// <returns>absolute path for the given object</returns>

        public System.Threading.Tasks.Task<GetAbsolutePathToObjectResult> GetAbsolutePathToObjectAsync(string id) {
            // Forwards with no cancellation token and no progress reporting.
            return GetAbsolutePathToObjectAsync(id, CancellationToken.None, null);
        }

        /// <summary>
        /// Returns the absolute path to the specified object
        /// </summary>
        /// <param name="id">id for an object (source, node, queries etc) to get its absolute path</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>absolute path for the given object</returns>
        public System.Threading.Tasks.Task<GetAbsolutePathToObjectResult> GetAbsolutePathToObjectAsync(string id, CancellationToken cancellationToken, IProgress<int> progress) {
            // tempid holds the same immutable string reference as id; no native memory is
            // allocated for it, so there is nothing to release before returning.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'id'
            string tempid = id;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetAbsolutePathToObjectResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetAbsolutePathToObjectResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetAbsolutePathToObjectResult>((userData) => nvGetAbsolutePathToObject_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            return task;
        }

        /// <summary>
        /// Updates general properties of object with the provided id.  The only properties that the client can update are the Object Name (user-entered name
        /// of an organizational object, such as a query, folder, set, node, or result) and the Internal Name (the internal_name column of the XML database
        /// XML-parse process, and is the name an object will show as in the XML graph for external applications).
        /// </summary>
        /// <param name="id">id of the object to update</param>
        /// <param name="absoluteName">calculates the absolute name of node in NameInfo structure</param>
        /// <param name="optionalArguments">is an attribute map with NObject base attributes
        ///   objectname - display name of the object
        ///   internalname - internal name of the object
        ///   isreadonly - read only object (true/false)
        ///   nodecolor - node color
        /// </param>
        /// <returns>structure containing the id, display name and internal name of object or the relevant error.</returns>

        public System.Threading.Tasks.Task<UpdateGeneralPropertiesResult> UpdateGeneralPropertiesAsync(BusinessObjectIdDto id, bool absoluteName, Dictionary<string, object> optionalArguments) {
            // Per the summary, the keys the native side reads from optionalArguments are
            // objectname, internalname, isreadonly and nodecolor. They are passed through
            // unchanged, with no filtering in this layer.
            return UpdateGeneralPropertiesAsync(id, absoluteName, optionalArguments, CancellationToken.None, null);
        }

        /// <summary>
        /// Updates general properties of object with the provided id.  The only properties that the client can update are the Object Name (user-entered name
        /// of an organizational object, such as a query, folder, set, node, or result) and the Internal Name (the internal_name column of the XML database
        /// XML-parse process, and is the name an object will show as in the XML graph for external applications).
        /// </summary>
        /// <param name="id">id of the object to update</param>
        /// <param name="absoluteName">calculates the absolute name of node in NameInfo structure</param>
        /// <param name="optionalArguments">is an attribute map with NObject base attributes
        ///   objectname - display name of the object
        ///   internalname - internal name of the object
        ///   isreadonly - read only object (true/false)
        ///   nodecolor - node color
        /// </param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>structure containing the id, display name and internal name of object or the relevant error.</returns>
        public System.Threading.Tasks.Task<UpdateGeneralPropertiesResult> UpdateGeneralPropertiesAsync(BusinessObjectIdDto id, bool absoluteName, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before both conversions, so no native id struct or dictionary is
            // built for a disposed instance.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'id'
            IntPtr tempid = id.AsStruct();
            
            // input var 'absoluteName'
            bool tempabsoluteName = absoluteName;
            
            // input var 'optionalArguments'
            IntPtr temp_optionalArguments = ZENMEREX.NVivo.Services.Conversions.DictionaryToCStruct(optionalArguments);

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // UpdateGeneralPropertiesResult here must match ScheduleRequest's type argument below.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<UpdateGeneralPropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<UpdateGeneralPropertiesResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<UpdateGeneralPropertiesResult>((userData) => nvUpdateGeneralProperties_Async(_projectId, tempid, tempabsoluteName, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'id'
            BusinessObjectIdDto.ReleaseStruct(tempid);
            
            // Only the id struct is released here, and only after ScheduleRequest, because the
            // lambda passes tempid to native code as a raw pointer.
            return task;
        }

        /// <summary>
        /// Creates a new query with the provided query properties
        /// </summary>
        /// <param name="newQueryId">id for the new query</param>
        /// <param name="queryInfo">properties of the new query</param>
        /// <param name="absoluteName">calculate the absolute name of query in NameInfo structure</param>
        /// <returns>unique id of newly created query</returns>

        public System.Threading.Tasks.Task<CreateQueryResult> CreateQueryAsync(string newQueryId, QueryPropertiesDto queryInfo, bool absoluteName) {
            // Forwards with CancellationToken.None and a null progress.
            return CreateQueryAsync(newQueryId, queryInfo, absoluteName, CancellationToken.None, null);
        }

        /// <summary>
        /// Creates a new query with the provided query properties
        /// </summary>
        /// <param name="newQueryId">id for the new query</param>
        /// <param name="queryInfo">properties of the new query</param>
        /// <param name="absoluteName">calculate the absolute name of query in NameInfo structure</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>unique id of newly created query</returns>
        public System.Threading.Tasks.Task<CreateQueryResult> CreateQueryAsync(string newQueryId, QueryPropertiesDto queryInfo, bool absoluteName, CancellationToken cancellationToken, IProgress<int> progress) {
            // This check comes before queryInfo.AsStruct, so a disposed instance never allocates
            // the query struct.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'newQueryId'
            string tempnewQueryId = newQueryId;
            
            // input var 'queryInfo'
            IntPtr tempqueryInfo = queryInfo.AsStruct();
            
            // input var 'absoluteName'
            bool tempabsoluteName = absoluteName;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            // CreateQueryResult must be the same type in ExecuteCompletion, ExecuteProgressUpdate
            // and ScheduleRequest.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<CreateQueryResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<CreateQueryResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<CreateQueryResult>((userData) => nvCreateQuery_Async(_projectId, tempnewQueryId, tempqueryInfo, tempabsoluteName, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            // Nested Free parameters from type 'queryInfo'
            QueryPropertiesDto.ReleaseStruct(tempqueryInfo);
            
            // The query struct is freed after ScheduleRequest, because the lambda passes
            // tempqueryInfo as a pointer. newQueryId and absoluteName are managed values and need
            // no release.
            return task;
        }

        /// <summary>
        /// Returns the extendedproperties (json) for a given query
        /// </summary>
        /// <param name="queryId">id of query</param>
        /// <returns>the query extended properties (as json) for the given query (empty for newly created queries)</returns>

        public System.Threading.Tasks.Task<GetQueryExtendedPropertiesResult> GetQueryExtendedPropertiesAsync(string queryId) {
            // Forwards with CancellationToken.None and a null progress.
            return GetQueryExtendedPropertiesAsync(queryId, CancellationToken.None, null);
        }

        /// <summary>
        /// Returns the extendedproperties (json) for a given query
        /// </summary>
        /// <param name="queryId">id of query</param>
        /// <param name="cancellationToken">A token that can be use to cancel the task.</param>
        /// <param name="progress">Progress percentage returned during the operation. Set to < 0 to disable progress reporting.</param>
        /// <returns>the query extended properties (as json) for the given query (empty for newly created queries)</returns>
        public System.Threading.Tasks.Task<GetQueryExtendedPropertiesResult> GetQueryExtendedPropertiesAsync(string queryId, CancellationToken cancellationToken, IProgress<int> progress) {
            // queryId is a managed string captured by the lambda; no release call is needed for
            // it.
            ThrowIfDisposed();

            // Take a local copy of all parameters to the call in case the caller decides to reuse them before
            // the request has actually been initiated by the async task.
         
            // input var 'queryId'
            string tempqueryId = queryId;

            // Create a callback that will be triggered when the operation has completed. This
            // is a resource that lives for the lifetime of the operation. This guarantees that the
            // operation cannot complete before the callback has been initialised.
            
            // Define a delegate type that can be passed into the native code layer as the completion
            // callback.
            InternalStartCallback startCallback = new InternalStartCallback(this.ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(this.ExecuteCompletion<GetQueryExtendedPropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(this.ExecuteProgressUpdate<GetQueryExtendedPropertiesResult>);

            // Schedule the task to be run against the native call. Pass the completion callback along
            // with it and let the call invoke that once the operation has been completed.
            // This call returns immediately.
            var task = this.ScheduleRequest<GetQueryExtendedPropertiesResult>((userData) => nvGetQueryExtendedProperties_Async(_projectId, tempqueryId, startCallback, updateCallback, completionCallback, userData), completionCallback, updateCallback, cancellationToken, progress).Task;
            
            return task;
        }

        /// <summary>
        /// returns the querySaveSettings (json) for a given query
        /// </summary>
        /// <param name="queryId">id of query</param>
        /// <returns>the query saveSettings (as json) for the given query (empty for newly created queries)</returns>

        public System.Threading.Tasks.Task<GetQuerySaveSettingsResult> GetQuerySaveSettingsAsync(string queryId) {
            // Forwards with CancellationToken.None and a null progress, like the other short
            // overloads.
            return GetQuerySaveSettingsAsync(queryId, CancellationToken.None, null);
        }
    }
}
