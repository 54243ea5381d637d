/*
 * Exposes node and coding operations as Task-returning methods, each wrapping one native nv*_Async
 * function for the current project. Every full overload runs the same sequence: check disposal,
 * turn managed arguments into native pointers with Conversions or a DTO's AsStruct, and create
 * start, update and completion delegates typed to the result. It then hands ScheduleRequest a
 * lambda that calls the native function with _projectId, those pointers, the delegates and a
 * user_data value. Native allocations are released once ScheduleRequest returns, in the order they
 * were made, before the Task is returned. Short overloads only forward with
 * CancellationToken.None.
 */
namespace ZENMEREX.NVivo.Services {
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Security;
    using System.Threading;
    using System.Threading.Tasks;

    public partial class Slayer {
        
        #region NODES
        /// <summary>
        /// Takes a single node id and needs no native conversion, because the string is passed
        /// straight through. No Release call follows scheduling, unlike the list-taking methods
        /// below. The cancellation token and optional progress reporter go to ScheduleRequest, not
        /// to the native function.
        /// </summary>
        public Task<GetNodePropertiesResult> GetNodePropertiesAsync(string nodeId, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            // The disposal check comes before any delegate or native allocation, so a call on a
            // disposed instance throws without leaving anything to release.
            ThrowIfDisposed();
            // The lambda below captures this local rather than the parameter. The value handed to
            // the native call is the one seen when this method ran.
            string tempnodeId = nodeId;
            // The start delegate is passed only to the native function, whereas the completion and
            // update delegates are also given to ScheduleRequest.
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            // ExecuteCompletion is closed over the result type here, so the completion path for
            // this request produces a GetNodePropertiesResult, matching the type argument of
            // ScheduleRequest.
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetNodePropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetNodePropertiesResult>);
            
            // The lambda takes user_data from whoever invokes it and forwards it unchanged as the
            // last native argument. Because the lambda reads _projectId through this when it runs,
            // a change to _projectId between this call and the invocation would be seen by the
            // native call.
            var task = ScheduleRequest<GetNodePropertiesResult>((user_data) => nvGetNodeProperties_Async(_projectId, tempnodeId, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            return task;
        }

        /// <summary>
        /// Has no optional parameters, so a call with just a list binds here rather than to the
        /// next overload. C# prefers the candidate that needs no defaulted arguments. The call then
        /// forwards with no cancellation and no progress reporter.
        /// </summary>
        public Task<GetMultipleNodePropertiesResult> GetMultipleNodePropertiesAsync(List<string> nodeIds) {
            return GetMultipleNodePropertiesAsync(nodeIds, CancellationToken.None);
        }

        /// <summary>
        /// Same scheduling path as GetNodePropertiesAsync, but the id list is first converted into
        /// a native string array.
        /// </summary>
        public Task<GetMultipleNodePropertiesResult> GetMultipleNodePropertiesAsync(List<string> nodeIds, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            // Produces the native string array that the lambda captures by its IntPtr value.
            IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetMultipleNodePropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetMultipleNodePropertiesResult>);
            
            var task = ScheduleRequest<GetMultipleNodePropertiesResult>((user_data) => nvGetMultipleNodeProperties_Async(_projectId, tempnodeIds, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Released as soon as ScheduleRequest has returned, before the caller receives the
            // Task, not when the Task completes.
            Conversions.ReleaseStringArray(tempnodeIds);
            return task;
        }

        /// <summary>
        /// Marked obsolete, so callers get a compiler warning that points them to the plain-text
        /// variant. Calls between the two obsolete overloads raise no warning, since they sit in an
        /// obsolete context.
        /// </summary>
        [Obsolete("Please use the 'FetchNodeReferencesPlainTextContent', instead of this call.")]
        public Task<FetchNodeReferencesContentResult> FetchNodeReferencesContentAsync(List<ReferenceContextDto> references) {
            return FetchNodeReferencesContentAsync(references, CancellationToken.None);
        }

        /// <summary>
        /// Uses the same reference-context conversion and release pair as
        /// FetchNodeReferencesPlainTextContentAsync. The two differ only in the native function and
        /// the result type.
        /// </summary>
        [Obsolete("Please use the 'FetchNodeReferencesPlainTextContent', instead of this call.")]
        public Task<FetchNodeReferencesContentResult> FetchNodeReferencesContentAsync(List<ReferenceContextDto> references, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            // Converts the list of ReferenceContextDto into one native array, which the lambda
            // receives as a single pointer.
            IntPtr tempreferences = Conversions.ReferenceContextArrayFromReferenceContextList(references);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<FetchNodeReferencesContentResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FetchNodeReferencesContentResult>);
            
            var task = ScheduleRequest<FetchNodeReferencesContentResult>((user_data) => nvFetchNodeReferencesContent_Async(_projectId, tempreferences, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Paired with the conversion above. Each Conversions ...From... call in this file has
            // a matching Release... call after scheduling.
            Conversions.ReleaseReferenceContextArray(tempreferences);
            return task;
        }

        /// <summary>
        /// Forwards to the full overload with CancellationToken.None and the default null progress
        /// reporter.
        /// </summary>
        public Task<FetchNodeReferencesPlainTextContentResult> FetchNodeReferencesPlainTextContentAsync(List<ReferenceContextDto> references) {
            return FetchNodeReferencesPlainTextContentAsync(references, CancellationToken.None);
        }

        /// <summary>
        /// This is the replacement the obsolete FetchNodeReferencesContentAsync points to. Its body
        /// matches that method step for step except for nvFetchNodeReferencesPlainTextContent_Async
        /// and the result type.
        /// </summary>
        public Task<FetchNodeReferencesPlainTextContentResult> FetchNodeReferencesPlainTextContentAsync(List<ReferenceContextDto> references, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempreferences = Conversions.ReferenceContextArrayFromReferenceContextList(references);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<FetchNodeReferencesPlainTextContentResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FetchNodeReferencesPlainTextContentResult>);
            
            var task = ScheduleRequest<FetchNodeReferencesPlainTextContentResult>((user_data) => nvFetchNodeReferencesPlainTextContent_Async(_projectId, tempreferences, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseReferenceContextArray(tempreferences);
            return task;
        }

        /// <summary>
        /// Forwards the node id and new properties with no cancellation.
        /// </summary>
        public Task<UpdateNodePropertiesResult> UpdateNodePropertiesAsync(string nodeId, NodeDto nodeProperties) {
            return UpdateNodePropertiesAsync(nodeId, nodeProperties, CancellationToken.None);
        }

        /// <summary>
        /// Mixes a plain string id with a DTO converted to a native struct. Only the struct needs
        /// releasing afterwards.
        /// </summary>
        public Task<UpdateNodePropertiesResult> UpdateNodePropertiesAsync(string nodeId, NodeDto nodeProperties, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            string tempnodeId = nodeId;
            // AsStruct is called on the instance, and NodeDto.ReleaseStruct below is the matching
            // static release for the pointer it returns.
            IntPtr tempnodeProperties = nodeProperties.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateNodePropertiesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateNodePropertiesResult>);
            
            var task = ScheduleRequest<UpdateNodePropertiesResult>((user_data) => nvUpdateNodeProperties_Async(_projectId, tempnodeId, tempnodeProperties, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            // The node id string needs no release; only the struct pointer made by AsStruct is
            // handed back.
            NodeDto.ReleaseStruct(tempnodeProperties);
            return task;
        }

        /// <summary>
        /// The parameter is spelled nodeID here, unlike nodeId elsewhere; it forwards unchanged.
        /// </summary>
        public Task<GetNodeSummaryItemsResult> GetNodeSummaryItemsAsync(string nodeID) {
            return GetNodeSummaryItemsAsync(nodeID, CancellationToken.None);
        }

        /// <summary>
        /// Structurally identical to GetNodePropertiesAsync: one string argument, no native
        /// allocation and nothing to release.
        /// </summary>
        public Task<GetNodeSummaryItemsResult> GetNodeSummaryItemsAsync(string nodeID, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            string tempnodeID = nodeID;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetNodeSummaryItemsResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetNodeSummaryItemsResult>);
            
            var task = ScheduleRequest<GetNodeSummaryItemsResult>((user_data) => nvGetNodeSummaryItems_Async(_projectId, tempnodeID, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            return task;
        }

        /// <summary>
        /// Takes node ids as BusinessObjectIdDto rather than plain strings and forwards them with
        /// no cancellation.
        /// </summary>
        public Task<CodeOnExistingNodesResult> CodeOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<SourceRangesDto> sourceRanges) {
            return CodeOnExistingNodesAsync(nodeIds, sourceRanges, CancellationToken.None);
        }

        /// <summary>
        /// Two independent native arrays are built, one for node ids and one for source ranges, and
        /// the native call receives both.
        /// </summary>
        public Task<CodeOnExistingNodesResult> CodeOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<SourceRangesDto> sourceRanges, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            // Allocated before the source ranges array and released before it too, keeping release
            // order equal to allocation order.
            IntPtr tempnodeIds = Conversions.BusinessObjectIdArrayFromBusinessObjectIdList(nodeIds);
            IntPtr tempsourceRanges = Conversions.SourceRangesArrayFromSourceRangesList(sourceRanges);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CodeOnExistingNodesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CodeOnExistingNodesResult>);
            
            var task = ScheduleRequest<CodeOnExistingNodesResult>((user_data) => nvCodeOnExistingNodes_Async(_projectId, tempnodeIds, tempsourceRanges, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            // Both arrays are released after scheduling, each through the Release function that
            // matches its own conversion.
            Conversions.ReleaseBusinessObjectIdArray(tempnodeIds);
            Conversions.ReleaseSourceRangesArray(tempsourceRanges);
            return task;
        }

        /// <summary>
        /// The parameter order here is absoluteName before nodeClassification, the reverse of
        /// CodeEntireOnNewNodeAsync, so positional callers must follow each signature.
        /// </summary>
        public Task<CodeOnNewNodeResult> CodeOnNewNodeAsync(NodeDto nodeInfo, List<SourceRangesDeprecatedDto> sourceRanges, bool absoluteName, ItemClassificationDto nodeClassification) {
            return CodeOnNewNodeAsync(nodeInfo, sourceRanges, absoluteName, nodeClassification, CancellationToken.None);
        }

        /// <summary>
        /// Builds three native allocations (node struct, deprecated source range array,
        /// classification struct) plus a copied bool, then schedules nvCodeOnNewNode_Async.
        /// </summary>
        public Task<CodeOnNewNodeResult> CodeOnNewNodeAsync(NodeDto nodeInfo, List<SourceRangesDeprecatedDto> sourceRanges, bool absoluteName, ItemClassificationDto nodeClassification, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempnodeInfo = nodeInfo.AsStruct();
            // Uses the deprecated source range DTO and its own conversion, distinct from the
            // SourceRangesArrayFromSourceRangesList path in CodeOnExistingNodesAsync.
            IntPtr tempsourceRanges = Conversions.SourceRangesArrayDeprecatedFromSourceRangesDeprecatedList(sourceRanges);
            bool tempabsoluteName = absoluteName;
            // The classification DTO becomes a second struct pointer, released through
            // ItemClassificationDto.ReleaseStruct below.
            IntPtr tempnodeClassification = nodeClassification.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CodeOnNewNodeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CodeOnNewNodeResult>);
            
            // Native argument order is project, node struct, ranges, absoluteName flag,
            // classification, then the three callbacks and user_data.
            var task = ScheduleRequest<CodeOnNewNodeResult>((user_data) => nvCodeOnNewNode_Async(_projectId, tempnodeInfo, tempsourceRanges, tempabsoluteName, tempnodeClassification, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            // The three releases follow allocation order, node, ranges, then classification, each
            // through its type's own release function.
            NodeDto.ReleaseStruct(tempnodeInfo);
            Conversions.ReleaseSourceRangesArrayDeprecated(tempsourceRanges);
            ItemClassificationDto.ReleaseStruct(tempnodeClassification);
            return task;
        }

        /// <summary>
        /// Removes coding using string node ids and deprecated source ranges, forwarding with no
        /// cancellation.
        /// </summary>
        public Task<UncodeResult> UncodeAsync(List<string> nodeIds, List<SourceRangesDeprecatedDto> sourceRanges) {
            return UncodeAsync(nodeIds, sourceRanges, CancellationToken.None);
        }

        /// <summary>
        /// Same two-array pattern as CodeOnExistingNodesAsync, but node ids are plain strings and
        /// ranges use the deprecated conversion.
        /// </summary>
        public Task<UncodeResult> UncodeAsync(List<string> nodeIds, List<SourceRangesDeprecatedDto> sourceRanges, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);
            IntPtr tempsourceRanges = Conversions.SourceRangesArrayDeprecatedFromSourceRangesDeprecatedList(sourceRanges);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UncodeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UncodeResult>);
            
            // Scheduling is the same as elsewhere. The two arrays captured by the lambda are freed
            // right after this line returns.
            var task = ScheduleRequest<UncodeResult>((user_data) => nvUncode_Async(_projectId, tempnodeIds, tempsourceRanges, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempnodeIds);
            Conversions.ReleaseSourceRangesArrayDeprecated(tempsourceRanges);
            return task;
        }

        /// <summary>
        /// Both parameters are BusinessObjectIdDto lists, one for nodes and one for whole sources.
        /// </summary>
        public Task<CodeEntireOnExistingNodesResult> CodeEntireOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<BusinessObjectIdDto> sourceIds) {
            return CodeEntireOnExistingNodesAsync(nodeIds, sourceIds, CancellationToken.None);
        }

        /// <summary>
        /// Converts both id lists with the same BusinessObjectId conversion, then releases each
        /// with the matching release call.
        /// </summary>
        public Task<CodeEntireOnExistingNodesResult> CodeEntireOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<BusinessObjectIdDto> sourceIds, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempnodeIds = Conversions.BusinessObjectIdArrayFromBusinessObjectIdList(nodeIds);
            IntPtr tempsourceIds = Conversions.BusinessObjectIdArrayFromBusinessObjectIdList(sourceIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CodeEntireOnExistingNodesResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CodeEntireOnExistingNodesResult>);
            
            // The native function gets node ids before source ids, the same order as the
            // parameters.
            var task = ScheduleRequest<CodeEntireOnExistingNodesResult>((user_data) => nvCodeEntireOnExistingNodes_Async(_projectId, tempnodeIds, tempsourceIds, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseBusinessObjectIdArray(tempnodeIds);
            Conversions.ReleaseBusinessObjectIdArray(tempsourceIds);
            return task;
        }

        /// <summary>
        /// Forwards to the full overload; here classification comes before absoluteName.
        /// </summary>
        public Task<CodeEntireOnNewNodeResult> CodeEntireOnNewNodeAsync(NodeDto nodeInfo, List<string> sourceIds, ItemClassificationDto nodeClassification, bool absoluteName) {
            return CodeEntireOnNewNodeAsync(nodeInfo, sourceIds, nodeClassification, absoluteName, CancellationToken.None);
        }

        /// <summary>
        /// Mirrors CodeOnNewNodeAsync for whole sources, so source ids are a plain string array
        /// instead of range DTOs.
        /// </summary>
        public Task<CodeEntireOnNewNodeResult> CodeEntireOnNewNodeAsync(NodeDto nodeInfo, List<string> sourceIds, ItemClassificationDto nodeClassification, bool absoluteName, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempnodeInfo = nodeInfo.AsStruct();
            IntPtr tempsourceIds = Conversions.StringArrayFromStringList(sourceIds);
            IntPtr tempnodeClassification = nodeClassification.AsStruct();
            bool tempabsoluteName = absoluteName;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CodeEntireOnNewNodeResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CodeEntireOnNewNodeResult>);
            
            // Native argument order follows the parameter order: node struct, source ids,
            // classification, then the absoluteName flag.
            var task = ScheduleRequest<CodeEntireOnNewNodeResult>((user_data) => nvCodeEntireOnNewNode_Async(_projectId, tempnodeInfo, tempsourceIds, tempnodeClassification, tempabsoluteName, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            NodeDto.ReleaseStruct(tempnodeInfo);
            Conversions.ReleaseStringArray(tempsourceIds);
            ItemClassificationDto.ReleaseStruct(tempnodeClassification);
            return task;
        }

        /// <summary>
        /// Takes both node and source ids as plain strings and forwards with no cancellation.
        /// </summary>
        public Task<UncodeEntireResult> UncodeEntireAsync(List<string> nodeIds, List<string> sourceIds) {
            return UncodeEntireAsync(nodeIds, sourceIds, CancellationToken.None);
        }

        /// <summary>
        /// Builds two native string arrays with the same conversion and frees both after
        /// scheduling, node ids first.
        /// </summary>
        public Task<UncodeEntireResult> UncodeEntireAsync(List<string> nodeIds, List<string> sourceIds, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);
            IntPtr tempsourceIds = Conversions.StringArrayFromStringList(sourceIds);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UncodeEntireResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UncodeEntireResult>);
            
            // The lambda captures both pointers; they are released right after ScheduleRequest
            // returns.
            var task = ScheduleRequest<UncodeEntireResult>((user_data) => nvUncodeEntire_Async(_projectId, tempnodeIds, tempsourceIds, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempnodeIds);
            Conversions.ReleaseStringArray(tempsourceIds);
            return task;
        }

        /// <summary>
        /// contextType and spreadCount are plain ints forwarded without checks, so any value,
        /// including zero or negative, reaches the native call.
        /// </summary>
        public Task<SpreadCodingResult> SpreadCodingAsync(string nodeId, List<string> nodeReferenceIds, int contextType, int spreadCount) {
            return SpreadCodingAsync(nodeId, nodeReferenceIds, contextType, spreadCount, CancellationToken.None);
        }

        /// <summary>
        /// Only the reference id list needs native conversion; the node id string and the two ints
        /// are copied into locals for the lambda.
        /// </summary>
        public Task<SpreadCodingResult> SpreadCodingAsync(string nodeId, List<string> nodeReferenceIds, int contextType, int spreadCount, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            string tempnodeId = nodeId;
            IntPtr tempnodeReferenceIds = Conversions.StringArrayFromStringList(nodeReferenceIds);
            int tempcontextType = contextType;
            int tempspreadCount = spreadCount;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<SpreadCodingResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SpreadCodingResult>);
            
            // The native call receives the values in parameter order: node id, reference array,
            // contextType, spreadCount.
            var task = ScheduleRequest<SpreadCodingResult>((user_data) => nvSpreadCoding_Async(_projectId, tempnodeId, tempnodeReferenceIds, tempcontextType, tempspreadCount, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempnodeReferenceIds);
            return task;
        }

        /// <summary>
        /// Forwards all five arguments with no cancellation and no progress reporter.
        /// </summary>
        public Task<AutoCodeDatasetsByColumnsResult> AutoCodeDatasetsByColumnsAsync(List<string> datasetIds, List<string> columnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, AutoCodeLocationSettingDto location, bool isAggregateCoding) {
            return AutoCodeDatasetsByColumnsAsync(datasetIds, columnDisplayNames, columnFilters, location, isAggregateCoding, CancellationToken.None);
        }

        /// <summary>
        /// Three list conversions and one struct conversion run before scheduling, and four
        /// matching releases run after it.
        /// </summary>
        public Task<AutoCodeDatasetsByColumnsResult> AutoCodeDatasetsByColumnsAsync(List<string> datasetIds, List<string> columnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, AutoCodeLocationSettingDto location, bool isAggregateCoding, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempdatasetIds = Conversions.StringArrayFromStringList(datasetIds);
            IntPtr tempcolumnDisplayNames = Conversions.StringArrayFromStringList(columnDisplayNames);
            // Column filters use their own array conversion and release pair, separate from the
            // string arrays for ids and names.
            IntPtr tempcolumnFilters = Conversions.DatasetAutoCodeColumnFilterArrayFromDatasetAutoCodeColumnFilterList(columnFilters);
            IntPtr templocation = location.AsStruct();
            bool tempisAggregateCoding = isAggregateCoding;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<AutoCodeDatasetsByColumnsResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<AutoCodeDatasetsByColumnsResult>);
            
            // isAggregateCoding is copied into a local and passed by value, so it needs no
            // release.
            var task = ScheduleRequest<AutoCodeDatasetsByColumnsResult>((user_data) => nvAutoCodeDatasetsByColumns_Async(_projectId, tempdatasetIds, tempcolumnDisplayNames, tempcolumnFilters, templocation, tempisAggregateCoding, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempdatasetIds);
            Conversions.ReleaseStringArray(tempcolumnDisplayNames);
            Conversions.ReleaseDatasetAutoCodeColumnFilterArray(tempcolumnFilters);
            AutoCodeLocationSettingDto.ReleaseStruct(templocation);
            return task;
        }

        /// <summary>
        /// The widest signature in this file: three string lists, two DTO lists, a location DTO and
        /// a flag, forwarded with no cancellation.
        /// </summary>
        public Task<AutoCodeDatasetsByRowResult> AutoCodeDatasetsByRowAsync(List<string> datasetIds, List<string> codeableColumnDisplayNames, List<string> classifyingColumnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, List<ColumnGroupDto> classifyingColumnGroupOptions, AutoCodeLocationSettingDto location, bool isAggregateCoding) {
            return AutoCodeDatasetsByRowAsync(datasetIds, codeableColumnDisplayNames, classifyingColumnDisplayNames, columnFilters, classifyingColumnGroupOptions, location, isAggregateCoding, CancellationToken.None);
        }

        /// <summary>
        /// Allocates five native arrays and one struct before scheduling, then releases all six in
        /// allocation order.
        /// </summary>
        public Task<AutoCodeDatasetsByRowResult> AutoCodeDatasetsByRowAsync(List<string> datasetIds, List<string> codeableColumnDisplayNames, List<string> classifyingColumnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, List<ColumnGroupDto> classifyingColumnGroupOptions, AutoCodeLocationSettingDto location, bool isAggregateCoding, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            IntPtr tempdatasetIds = Conversions.StringArrayFromStringList(datasetIds);
            IntPtr tempcodeableColumnDisplayNames = Conversions.StringArrayFromStringList(codeableColumnDisplayNames);
            IntPtr tempclassifyingColumnDisplayNames = Conversions.StringArrayFromStringList(classifyingColumnDisplayNames);
            IntPtr tempcolumnFilters = Conversions.DatasetAutoCodeColumnFilterArrayFromDatasetAutoCodeColumnFilterList(columnFilters);
            // Column group options get their own array conversion, freed below with
            // ReleaseColumnGroupArray.
            IntPtr tempclassifyingColumnGroupOptions = Conversions.ColumnGroupArrayFromColumnGroupList(classifyingColumnGroupOptions);
            IntPtr templocation = location.AsStruct();
            bool tempisAggregateCoding = isAggregateCoding;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<AutoCodeDatasetsByRowResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<AutoCodeDatasetsByRowResult>);
            
            // The lambda passes arguments to the native function in the same order as this
            // method's parameters, after _projectId.
            var task = ScheduleRequest<AutoCodeDatasetsByRowResult>((user_data) => nvAutoCodeDatasetsByRow_Async(_projectId, tempdatasetIds, tempcodeableColumnDisplayNames, tempclassifyingColumnDisplayNames, tempcolumnFilters, tempclassifyingColumnGroupOptions, templocation, tempisAggregateCoding, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempdatasetIds);
            Conversions.ReleaseStringArray(tempcodeableColumnDisplayNames);
            Conversions.ReleaseStringArray(tempclassifyingColumnDisplayNames);
            Conversions.ReleaseDatasetAutoCodeColumnFilterArray(tempcolumnFilters);
            Conversions.ReleaseColumnGroupArray(tempclassifyingColumnGroupOptions);
            AutoCodeLocationSettingDto.ReleaseStruct(templocation);
            return task;
        }

        /// <summary>
        /// Forwards the source id, node id list and flag with no cancellation.
        /// </summary>
        public Task<FindNodesCodingSourceResult> FindNodesCodingSourceAsync(string sourceId, List<string> nodeIds, bool includeTempNodes) {
            return FindNodesCodingSourceAsync(sourceId, nodeIds, includeTempNodes, CancellationToken.None);
        }

        /// <summary>
        /// Only the node id list is converted; the source id string and includeTempNodes flag are
        /// copied into locals captured by the lambda.
        /// </summary>
        public Task<FindNodesCodingSourceResult> FindNodesCodingSourceAsync(string sourceId, List<string> nodeIds, bool includeTempNodes, CancellationToken cancellationToken = default(CancellationToken), IProgress<int> progress = null) {
            ThrowIfDisposed();
            string tempsourceId = sourceId;
            IntPtr tempnodeIds = Conversions.StringArrayFromStringList(nodeIds);
            bool tempincludeTempNodes = includeTempNodes;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<FindNodesCodingSourceResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<FindNodesCodingSourceResult>);
            
            // The native string array is freed right after scheduling; the string and bool need no
            // release.
            var task = ScheduleRequest<FindNodesCodingSourceResult>((user_data) => nvFindNodesCodingSource_Async(_projectId, tempsourceId, tempnodeIds, tempincludeTempNodes, startCallback, updateCallback, completionCallback, user_data), completionCallback, updateCallback, cancellationToken, progress).Task;
            Conversions.ReleaseStringArray(tempnodeIds);
            return task;
        }

        /// <summary>
        /// Forwards with no cancellation token and an explicit null progress reporter.
        /// </summary>
        public Task<FindNodesCodingSourceRangesResult> FindNodesCodingSourceRangesAsync(List<SourceRangesDeprecatedDto> sourceRanges) {
            return FindNodesCodingSourceRangesAsync(sourceRanges, CancellationToken.None, null);
        }

        #endregion

    }
}
