using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to perform CRUD operations in the NVivo repository on Nodes. 
    /// </summary>
    public interface INodeService
    {
        /// <summary>
        /// Creates a new Node. If classification info for the node is supplied, the Node is created directly in the
        /// classified location.
        /// </summary>
        Task<CreateNodeResult> CreateNodeAsync(NodeDto nodeInfo, Boolean absoluteName, ClassificationAttributeValuesDto nodeClassification, List<BusinessObjectIdDto> fromItemIds, Dictionary<String, Object> optionalArguments);

        /// <summary>
        /// Creates a new Node. If classification info for the node is supplied, the Node is created directly in the
        /// classified location.
        /// </summary>
        Task<CreateNodeResult> CreateNodeAsync(NodeDto nodeInfo, Boolean absoluteName, ClassificationAttributeValuesDto nodeClassification, List<BusinessObjectIdDto> fromItemIds, Dictionary<String, Object> optionalArguments, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Generates nodes from sources. The nodes generated are displayed in the Nodes in factoryset folder.
        /// The sources must have ContentType External/Native/Memo else will be ignored.The name of the new nodes are the names of their associated sources.
        /// </summary>
        /// <param name="sourceIds">The Ids of the sources to be used to generate nodes.</param>
        /// <param name="classificationId">The classification id for the new nodes.</param>
        /// <param name="locationId">The location of the new nodes.</param>
        /// <returns>Result of the operation</returns>
        Task<CreateNodesFromSourcesResult> CreateNodesFromSourcesAsync(List<string> sourceIds, string classificationId, String locationId);

        /// <summary>
        /// Generates nodes from sources. The nodes generated are displayed in the Nodes in factoryset folder.
        /// The sources must have ContentType External/Native/Memo else will be ignored.The name of the new nodes are the names of their associated sources.
        /// </summary>
        /// <param name="sourceIds">The Ids of the sources to be used to generate nodes.</param>
        /// <param name="classificationId">The classification id for the new nodes.</param>
        /// <param name="locationId">The location of the new nodes.</param>
        /// <returns>Result of the operation</returns>
        Task<CreateNodesFromSourcesResult> CreateNodesFromSourcesAsync(List<string> sourceIds, string classificationId, String locationId, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets a node's properties.
        /// </summary>
        Task<GetNodePropertiesResult> GetNodePropertiesAsync(String nodeId);

        /// <summary>
        /// Gets a node's properties.
        /// </summary>
        Task<GetNodePropertiesResult> GetNodePropertiesAsync(String nodeId, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the properties for multiple nodes.
        /// </summary>
        Task<GetMultipleNodePropertiesResult> GetMultipleNodePropertiesAsync(List<String> nodeIds);

        /// <summary>
        /// Gets the properties for multiple nodes.
        /// </summary>
        Task<GetMultipleNodePropertiesResult> GetMultipleNodePropertiesAsync(List<String> nodeIds, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Fetches the content referenced by Nodes.
        /// </summary>
        [Obsolete("Please use the 'FetchNodeReferencesPlainTextContent', instead of this call.")]
        
        Task<FetchNodeReferencesContentResult> FetchNodeReferencesContentAsync(List<ReferenceContextDto> references);

        /// <summary>
        /// Fetches the content referenced by Nodes.
        /// </summary>
        [Obsolete("Please use the 'FetchNodeReferencesPlainTextContent', instead of this call.")]
        Task<FetchNodeReferencesContentResult> FetchNodeReferencesContentAsync(List<ReferenceContextDto> references, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Fetches the content referenced by Nodes.
        /// </summary>
        Task<FetchNodeReferencesPlainTextContentResult> FetchNodeReferencesPlainTextContentAsync(List<ReferenceContextDto> references);

        /// <summary>
        /// Fetches the content referenced by Nodes.
        /// </summary>
        Task<FetchNodeReferencesPlainTextContentResult> FetchNodeReferencesPlainTextContentAsync(List<ReferenceContextDto> references, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Updates a Node's properties.
        /// </summary>
        Task<UpdateNodePropertiesResult> UpdateNodePropertiesAsync(String nodeId, NodeDto nodeProperties);

        /// <summary>
        /// Updates a Node's properties.
        /// </summary>
        Task<UpdateNodePropertiesResult> UpdateNodePropertiesAsync(String nodeId, NodeDto nodeProperties, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Gets the items linked to the Node using the memo summary relationship
        /// types.
        /// </summary>
        Task<GetNodeSummaryItemsResult> GetNodeSummaryItemsAsync(String nodeID);

        /// <summary>
        /// Gets the items linked to the Node using the memo summary relationship
        /// types.
        /// </summary>
        Task<GetNodeSummaryItemsResult> GetNodeSummaryItemsAsync(String nodeID, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Codes content onto existing Nodes.
        /// </summary>
        Task<CodeOnExistingNodesResult> CodeOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<SourceRangesDto> sourceRanges);

        /// <summary>
        /// Codes content onto existing Nodes.
        /// </summary>
        Task<CodeOnExistingNodesResult> CodeOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<SourceRangesDto> sourceRanges, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Codes content onto a new Node.
        /// </summary>
        Task<CodeOnNewNodeResult> CodeOnNewNodeAsync(NodeDto nodeInfo, List<SourceRangesDeprecatedDto> sourceRanges, Boolean absoluteName, ItemClassificationDto nodeClassification);

        /// <summary>
        /// Codes content onto a new Node.
        /// </summary>
        Task<CodeOnNewNodeResult> CodeOnNewNodeAsync(NodeDto nodeInfo, List<SourceRangesDeprecatedDto> sourceRanges, Boolean absoluteName, ItemClassificationDto nodeClassification, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Uncodes content off Nodes.
        /// </summary>
        Task<UncodeResult> UncodeAsync(List<String> nodeIds, List<SourceRangesDeprecatedDto> sourceRanges);

        /// <summary>
        /// Uncodes content off Nodes.
        /// </summary>
        Task<UncodeResult> UncodeAsync(List<String> nodeIds, List<SourceRangesDeprecatedDto> sourceRanges, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Codes an entire Source onto existing Nodes.
        /// </summary>
        Task<CodeEntireOnExistingNodesResult> CodeEntireOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<BusinessObjectIdDto> sourceIds);

        /// <summary>
        /// Codes an entire Source onto existing Nodes.
        /// </summary>
        Task<CodeEntireOnExistingNodesResult> CodeEntireOnExistingNodesAsync(List<BusinessObjectIdDto> nodeIds, List<BusinessObjectIdDto> sourceIds, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Codes an entire source onto a new Node.
        /// </summary>
        Task<CodeEntireOnNewNodeResult> CodeEntireOnNewNodeAsync(NodeDto nodeInfo, List<String> sourceIds, ItemClassificationDto nodeClassification, Boolean absoluteName);

        /// <summary>
        /// Codes an entire source onto a new Node.
        /// </summary>
        Task<CodeEntireOnNewNodeResult> CodeEntireOnNewNodeAsync(NodeDto nodeInfo, List<String> sourceIds, ItemClassificationDto nodeClassification, Boolean absoluteName, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Uncodes an entire source off Nodes.
        /// </summary>
        Task<UncodeEntireResult> UncodeEntireAsync(List<String> nodeIds, List<String> sourceIds);

        /// <summary>
        /// Uncodes an entire source off Nodes.
        /// </summary>
        Task<UncodeEntireResult> UncodeEntireAsync(List<String> nodeIds, List<String> sourceIds, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Spreads coding around a Node by the given amount.
        /// </summary>
        Task<SpreadCodingResult> SpreadCodingAsync(String nodeId, List<String> nodeReferenceIds, Int32 contextType, Int32 spreadCount);

        /// <summary>
        /// Spreads coding around a Node by the given amount.
        /// </summary>
        Task<SpreadCodingResult> SpreadCodingAsync(String nodeId, List<String> nodeReferenceIds, Int32 contextType, Int32 spreadCount, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Codes Datasets by collecting together the textual contents of columns that have identical values in other columns.
        /// The resulting text blocks are coded to new Nodes depending on the parameters passed in, and each column is treated
        /// as a separate treatment by the autocode engine.
        /// </summary>
        Task<AutoCodeDatasetsByColumnsResult> AutoCodeDatasetsByColumnsAsync(List<string> datasetIds, List<String> columnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, AutoCodeLocationSettingDto location, Boolean isAggregateCoding);

        /// <summary>
        /// Codes Datasets by collecting together the textual contents of columns that have identical values in other columns.
        /// The resulting text blocks are coded to new Nodes depending on the parameters passed in, and each column is treated
        /// as a separate treatment by the autocode engine.
        /// </summary>
        Task<AutoCodeDatasetsByColumnsResult> AutoCodeDatasetsByColumnsAsync(List<string> datasetIds, List<String> columnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, AutoCodeLocationSettingDto location, Boolean isAggregateCoding, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// System determines the classifying columns based on the nonempty value column passed into the function,
        /// and then codes the textual contents of the cells under each treatment identified by codeableColumnDisplayNames.
        /// The resulting text blocks are coded to a new node(s) in a hierarchy depending on passed in parameters.
        /// </summary>
        Task<AutoCodeDatasetsByRowResult> AutoCodeDatasetsByRowAsync(List<string> datasetIds, List<String> codeableColumnDisplayNames, List<String> classifyingColumnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, List<ColumnGroupDto> classifyingColumnGroupOptions, AutoCodeLocationSettingDto location, Boolean isAggregateCoding);

        /// <summary>
        /// System determines the classifying columns based on the nonempty value column passed into the function,
        /// and then codes the textual contents of the cells under each treatment identified by codeableColumnDisplayNames.
        /// The resulting text blocks are coded to a new node(s) in a hierarchy depending on passed in parameters.
        /// </summary>
        Task<AutoCodeDatasetsByRowResult> AutoCodeDatasetsByRowAsync(List<string> datasetIds, List<String> codeableColumnDisplayNames, List<String> classifyingColumnDisplayNames, List<DatasetAutoCodeColumnFilterDto> columnFilters, List<ColumnGroupDto> classifyingColumnGroupOptions, AutoCodeLocationSettingDto location, Boolean isAggregateCoding, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Finds all Nodes that are coded by a Source.
        /// </summary>
        Task<FindNodesCodingSourceResult> FindNodesCodingSourceAsync(String sourceId, List<String> nodeIds, Boolean includeTempNodes);

        /// <summary>
        /// Finds all Nodes that are coded by a Source.
        /// </summary>
        Task<FindNodesCodingSourceResult> FindNodesCodingSourceAsync(String sourceId, List<String> nodeIds, Boolean includeTempNodes, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// 'Old way' of finding which nodes are coding a certain region of a source.
        /// In Natives, regions are character ranges.
        /// In Audio/Video, the starting character range is coded to AudioTimingCode/VideoTimingCode text contents,
        /// and so they will match a selection that begins at the same timing code.
        /// In SourceBlocks regions are list of block ids.
        /// </summary>
        Task<FindNodesCodingSourceRangesResult> FindNodesCodingSourceRangesAsync(List<SourceRangesDeprecatedDto> sourceRanges);

        /// <summary>
        /// 'Old way' of finding which nodes are coding a certain region of a source.
        /// In Natives, regions are character ranges.
        /// In Audio/Video, the starting character range is coded to AudioTimingCode/VideoTimingCode text contents,
        /// and so they will match a selection that begins at the same timing code.
        /// In SourceBlocks regions are list of block ids.
        /// </summary>
        Task<FindNodesCodingSourceRangesResult> FindNodesCodingSourceRangesAsync(List<SourceRangesDeprecatedDto> sourceRanges, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Finds which Nodes are coded by the given set of Sources.
        /// </summary>
        Task<FindNodesCodingSourcesResult> FindNodesCodingSourcesAsync(List<String> sourceIds);

        /// <summary>
        /// Finds which Nodes are coded by the given set of Sources.
        /// </summary>
        Task<FindNodesCodingSourcesResult> FindNodesCodingSourcesAsync(List<String> sourceIds, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Looks up the id of a Node by its name within the folder identified by parentFolderId.
        /// Unlike the folder lookups it is not marked Obsolete. Both arguments are plain strings
        /// rather than BusinessObjectIdDto values.
        /// </summary>
        Task<FindNodeIdByNameResult> FindNodeIdByNameAsync(string nodeName, string parentFolderId);

        /// <summary>
        /// Same lookup as the overload above, plus a token to cancel the call and a sink for Int32
        /// progress reports. As with every such pair on these services, change both signatures
        /// together.
        /// </summary>
        Task<FindNodeIdByNameResult> FindNodeIdByNameAsync(string nodeName, string parentFolderId, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Finds if a given Source is coded-entirely by the given Node(s).
        /// </summary>
        Task<HasCodeEntireResult> HasCodeEntireAsync(String sourceId, List<String> nodeIds);

        /// <summary>
        /// Finds if a given Source is coded-entirely by the given Node(s).
        /// </summary>
        Task<HasCodeEntireResult> HasCodeEntireAsync(String sourceId, List<String> nodeIds, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Get the node's counts of its direct reference count, child node count and text search counts.
        /// </summary>
        Task<GetNodeRelatedCountsResult> GetNodeRelatedCountsAsync(String nodeId);

        /// <summary>
        /// Get the node's counts of its direct reference count, child node count and text search counts.
        /// </summary>
        Task<GetNodeRelatedCountsResult> GetNodeRelatedCountsAsync(String nodeId, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Merges input nodes into destination node. The final merged node retains the children, as well as its contextual data.
        /// </summary>
        Task<MergeNodesResult> MergeNodesAsync(List<String> nodeIds, String destinationNodeId, Int32 flags, Boolean deleteMergedNodes);

        /// <summary>
        /// Merges input nodes into destination node. The final merged node retains the children, as well as its contextual data.
        /// </summary>
        Task<MergeNodesResult> MergeNodesAsync(List<String> nodeIds, String destinationNodeId, Int32 flags, Boolean deleteMergedNodes, CancellationToken cancellationToken, IProgress<Int32> progress);

    }
    #endregion
}
