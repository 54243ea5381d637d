using System;

namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// This service allows the management of project classifications.
    /// </summary>
    public interface IClassificationService
    {
        /// <summary>
        /// Creates project classification and registers it with the specified ID.
        /// Creates the classification with the supplied project classification properties. Sets the classification’s modified date to the current date-time. For more information see <see cref="ItemGeneralPropertiesDto"/>.
        /// Registers the classification with the specified newClassificationId, which must not have already been used by a classification.
        /// If the absoluteName argument is set to true, the name of the classification will be used verbatim with no further escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the classification name.
        /// Otherwise, the classification name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns an assigned classification hierarchy name along with input ID if successful.
        /// </summary>
        /// <param name="newClassificationId">classification ID</param>
        /// <param name="classificationInfo">general properties</param>
        /// <param name="absoluteName">absolute flag</param>
        /// <returns><see cref="CreateClassificationResult"/></returns>
        System.Threading.Tasks.Task<CreateClassificationResult> CreateClassificationAsync(string newClassificationId, ItemGeneralPropertiesDto classificationInfo, bool absoluteName);

        /// <summary>
        /// Creates project classification and registers it with the specified ID.
        /// Creates the classification with the supplied project classification properties. Sets the classification’s modified date to the current date-time. For more information see <see cref="ItemGeneralPropertiesDto"/>.
        /// Registers the classification with the specified newClassificationId, which must not have already been used by a classification.
        /// If the absoluteName argument is set to true, the name of the classification will be used verbatim with no further escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the classification name.
        /// Otherwise, the classification name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns an assigned classification hierarchy name along with input ID if successful.
        /// </summary>
        /// <param name="newClassificationId">classification ID</param>
        /// <param name="classificationInfo">general properties</param>
        /// <param name="absoluteName">absolute flag</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="CreateClassificationResult"/></returns>
        System.Threading.Tasks.Task<CreateClassificationResult> CreateClassificationAsync(string newClassificationId, ItemGeneralPropertiesDto classificationInfo, bool absoluteName, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Merges classifications in project.
        /// Merges the specified classifications (excluding case classifications) into the classification with the given destinationClassificationId. The specified classifications must be of the same type (node or source).
        /// If the appendAttributes argument is true and the attribute exists in the list but not in the destination, the attribute properties and value is appended to the destination. If the append attribute value argument is true and the value exists in the list but not in the destination, the attribute value is appended to the destination.
        /// The reassignClassifications argument controls precedence in cases where the items have different assigned values for the same attribute. If the value is true, the source classification’s value will take precedence. The current values will be unassigned. If reassignClassifications argument is false, any previously assigned values remain.
        /// If the deleteSourceClassification argument is true then any source classifications are unassigned from their items and deleted from the project. Otherwise the destination classification will contain the assigned attributes and values from the source, and any duplicate values that have been assigned the same attributes between the source (child) and destination (parent) remain unassigned in the merge. Classification GUIDs are not merged so within a single project two items could have assignments to the same classification but have different classification GUIDs. Merged classifications will not have their own case node.
        /// This function will also fail if attempting a merge with a source classification that is part of a structure tree. If in this circumstance consider calling the RemoveClassification function specifying true for the reassignItem argument which will have the effect that all descendents and their item assignments will be transferred onto the parent.
        /// Returns an assigned classification hierarchy name for successful merges.
        /// Supported operations: Open for read & edit essentially.
        /// </summary>
        /// <param name="sourceClassificationIds">list of classification IDs to merge</param>
        /// <param name="destinationClassificationId">classification ID to merge into</param>
        /// <param name="appendAttributes">for appending destination attributes</param>
        /// <param name="appendAttributeValues">for appending destination attribute values</param>
        /// <param name="reassignClassifications">for reassigning classifications</param>
        /// <param name="deleteSourceClassifications">for deletnig source classifications</param>
        /// <returns><see cref="MergeClassificationsResult"/></returns>
        System.Threading.Tasks.Task<MergeClassificationsResult> MergeClassificationsAsync(System.Collections.Generic.List<string> sourceClassificationIds, string destinationClassificationId, bool appendAttributes, bool appendAttributeValues, bool reassignClassifications, bool deleteSourceClassifications);

        /// <summary>
        /// Merges classifications in project.
        /// Merges the specified classifications (excluding case classifications) into the classification with the given destinationClassificationId. The specified classifications must be of the same type (node or source).
        /// If the appendAttributes argument is true and the attribute exists in the list but not in the destination, the attribute properties and value is appended to the destination. If the append attribute value argument is true and the value exists in the list but not in the destination, the attribute value is appended to the destination.
        /// The reassignClassifications argument controls precedence in cases where the items have different assigned values for the same attribute. If the value is true, the source classification’s value will take precedence. The current values will be unassigned. If reassignClassifications argument is false, any previously assigned values remain.
        /// If the deleteSourceClassification argument is true then any source classifications are unassigned from their items and deleted from the project. Otherwise the destination classification will contain the assigned attributes and values from the source, and any duplicate values that have been assigned the same attributes between the source (child) and destination (parent) remain unassigned in the merge. Classification GUIDs are not merged so within a single project two items could have assignments to the same classification but have different classification GUIDs. Merged classifications will not have their own case node.
        /// This function will also fail if attempting a merge with a source classification that is part of a structure tree. If in this circumstance consider calling the RemoveClassification function specifying true for the reassignItem argument which will have the effect that all descendents and their item assignments will be transferred onto the parent.
        /// Returns an assigned classification hierarchy name for successful merges.
        /// Supported operations: Open for read & edit essentially.
        /// </summary>
        /// <param name="sourceClassificationIds">list of classification IDs to merge</param>
        /// <param name="destinationClassificationId">classification ID to merge into</param>
        /// <param name="appendAttributes">for appending destination attributes</param>
        /// <param name="appendAttributeValues">for appending destination attribute values</param>
        /// <param name="reassignClassifications">for reassigning classifications</param>
        /// <param name="deleteSourceClassifications">for deletnig source classifications</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="MergeClassificationsResult"/></returns>
        System.Threading.Tasks.Task<MergeClassificationsResult> MergeClassificationsAsync(System.Collections.Generic.List<string> sourceClassificationIds, string destinationClassificationId, bool appendAttributes, bool appendAttributeValues, bool reassignClassifications, bool deleteSourceClassifications, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Updates properties of a project classification.
        /// Change the name and description on a classification. Sets the classification’s modified date to the current date-time.
        /// If the name in a child classification is changed then the hierarchy names for all descendent children will be updated.
        /// This call will fail if the classification name is changed to an empty string or to one whose parent already contains a sibling with that same name.
        /// If the absoluteName argument is set to true argument, the name of the classification will be used verbatim with no names being appended to any existing relative path and escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the classification name.
        /// If the absolute argument is True, any forward slash characters in the new name will not be escaped with a backslash character. Omit or set it to False if a non-hierarchical name with a forward slash character is required.
        /// Otherwise the classification name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns a new classification hierarchy name along with the old name.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="classificationProperties">classification properties</param>
        /// <returns><see cref="UpdateClassificationPropertiesResult"/></returns>
        System.Threading.Tasks.Task<UpdateClassificationPropertiesResult> UpdateClassificationPropertiesAsync(string classificationId, ClassificationPropertiesDto classificationProperties);

        /// <summary>
        /// Updates properties of a project classification.
        /// Change the name and description on a classification. Sets the classification’s modified date to the current date-time.
        /// If the name in a child classification is changed then the hierarchy names for all descendent children will be updated.
        /// This call will fail if the classification name is changed to an empty string or to one whose parent already contains a sibling with that same name.
        /// If the absoluteName argument is set to true argument, the name of the classification will be used verbatim with no names being appended to any existing relative path and escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the classification name.
        /// If the absolute argument is True, any forward slash characters in the new name will not be escaped with a backslash character. Omit or set it to False if a non-hierarchical name with a forward slash character is required.
        /// Otherwise the classification name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns a new classification hierarchy name along with the old name.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="classificationProperties">classification properties</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="UpdateClassificationPropertiesResult"/></returns>
        System.Threading.Tasks.Task<UpdateClassificationPropertiesResult> UpdateClassificationPropertiesAsync(string classificationId, ClassificationPropertiesDto classificationProperties, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Gets project classification properties.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <returns><see cref="GetClassificationPropertiesResult"/></returns>
        System.Threading.Tasks.Task<GetClassificationPropertiesResult> GetClassificationPropertiesAsync(string classificationId);

        /// <summary>
        /// Gets project classification properties.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="GetClassificationPropertiesResult"/></returns>
        System.Threading.Tasks.Task<GetClassificationPropertiesResult> GetClassificationPropertiesAsync(string classificationId, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Creates a classification attribute.
        /// Attributes to classifications is analagous to properties to objects, and similarly they are the basis for comparison between items in different classifications. One attribute is always assigned to one classification.
        /// If the absoluteName argument is set to true argument, the name of the attribute will be used verbatim with no names being appended to any existing relative path and escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the attribute name.
        /// Otherwise, the attribute name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns an assigned ID (although not necessary for continued terms of use as creation of attributes on a classification is done sequentially).
        /// </summary>
        /// <param name="newAttributeId">new attribute ID</param>
        /// <param name="attributeInfo">value properties</param>
        /// <param name="absoluteName">absolute flag</param>
        /// <returns><see cref="CreateAttributeResult"/></returns>
        System.Threading.Tasks.Task<CreateAttributeResult> CreateAttributeAsync(string newAttributeId, AttributeDto attributeInfo, bool absoluteName);

        /// <summary>
        /// Creates a classification attribute.
        /// Attributes to classifications is analagous to properties to objects, and similarly they are the basis for comparison between items in different classifications. One attribute is always assigned to one classification.
        /// If the absoluteName argument is set to true argument, the name of the attribute will be used verbatim with no names being appended to any existing relative path and escaping characters added by provider. Note, however, that an unescaped path can lead to disambiguation issues for other APIs that receive paths. Use this argument only if you are certain that you wish to use an absolute path for the attribute name.
        /// Otherwise, the attribute name will be appended to any existing relative path and forward slashes within the name escaped with a single backslash character. To ensure an existing literal backslash in the name manifests as a double backslash, any existing backslash characters in the path will also be escaped.
        /// Returns an assigned ID (although not necessary for continued terms of use as creation of attributes on a classification is done sequentially).
        /// </summary>
        /// <param name="newAttributeId">new attribute ID</param>
        /// <param name="attributeInfo">value properties</param>
        /// <param name="absoluteName">absolute flag</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="CreateAttributeResult"/></returns>
        System.Threading.Tasks.Task<CreateAttributeResult> CreateAttributeAsync(string newAttributeId, AttributeDto attributeInfo, bool absoluteName, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Update classification attribute properties.
        /// You can set the name and description of any classification attribute. Sets the classification’s modified date to the current date-time.
        /// It is also possible to change the type of the attribute although this will not change any existing assigned values.
        /// If changing the type, this call may fail unless the related attribute values are numeric (when changing from a textual to numeric type), false (when changing from numeric to textual type), or empty.
        /// If the name in an attribute is changed then the paths for the children will be updated.
        /// This call will fail if the attribute name is changed to an empty string or to one that already exists as a sibling.
        /// Returns a new attribute hierarchy name along with the old name.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <param name="attributeProperties">attribute properties</param>
        /// <param name="replacementAttributeValue">primary child attribute value for default max value</param>
        /// <param name="updateAssignedDefaultValue">replace old default values</param>
        /// <returns><see cref=" UpdateAttributePropertiesResult" /></returns>
        System.Threading.Tasks.Task<UpdateAttributePropertiesResult> UpdateAttributePropertiesAsync(string attributeId, AttributeDto attributeProperties, string replacementAttributeValue, bool updateAssignedDefaultValue);

        /// <summary>
        /// Update classification attribute properties.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <param name="attributeProperties">attribute properties</param>
        /// <param name="replacementAttributeValue">primary child attribute value for default max value</param>
        /// <param name="updateAssignedDefaultValue">replace old default values</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="UpdateAttributePropertiesResult" /></returns>
        System.Threading.Tasks.Task<UpdateAttributePropertiesResult> UpdateAttributePropertiesAsync(string attributeId, AttributeDto attributeProperties, string replacementAttributeValue, bool updateAssignedDefaultValue, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Creates attribute values.
        /// Creates values for the given attributes.
        /// If attempting to create numeric values on an textual attribute then the call will throw an InvalidArgument exception. It is however possible to create textual values on a numeric attribute and values will be auto signed for those that cannot be cast as a number.
        /// Returns an array of created valued value IDs.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <param name="attributeValues">attribute values</param>
        /// <returns><see cref="CreateAttributeValuesResult"/></returns>
        System.Threading.Tasks.Task<CreateAttributeValuesResult> CreateAttributeValuesAsync(string attributeId, System.Collections.Generic.List<AttributeValueDto> attributeValues);

        /// <summary>
        /// Creates attribute values.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <param name="attributeValues">attribute values</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="CreateAttributeValuesResult"/></returns>
        System.Threading.Tasks.Task<CreateAttributeValuesResult> CreateAttributeValuesAsync(string attributeId, System.Collections.Generic.List<AttributeValueDto> attributeValues, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Gets classification attribute properties.
        /// Gets the attribute properties and child attribute values for the given attributeId.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <returns><see cref="GetAttributePropertiesResult"/></returns>
        System.Threading.Tasks.Task<GetAttributePropertiesResult> GetAttributePropertiesAsync(string attributeId);

        /// <summary>
        /// Gets classification attribute properties.
        /// Gets the attribute properties and child attribute values for the given attributeId.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="attributeId">attribute ID</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="GetAttributePropertiesResult"/></returns>
        System.Threading.Tasks.Task<GetAttributePropertiesResult> GetAttributePropertiesAsync(string attributeId, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Classifies items.
        /// Classifies the given items with a classification. In the Nodes case creating a project source classification upon saving out the service will ensure that the item reference list is cleared.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="itemIds">list of item IDs</param>
        /// <returns><see cref="AssignClassificationResult"/></returns>
        System.Threading.Tasks.Task<AssignClassificationResult> AssignClassificationAsync(string classificationId, System.Collections.Generic.List<string> itemIds);

        /// <summary>
        /// Classifies items.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="itemIds">list of item IDs</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="AssignClassificationResult"/></returns>
        System.Threading.Tasks.Task<AssignClassificationResult> AssignClassificationAsync(string classificationId, System.Collections.Generic.List<string> itemIds, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Updates classification attribute values.
        /// This call sets the attribute value assigned to the given item given a list of attribute value Ids. If only one value of each attribute is allowed, the previous value will be replaced.
        /// There may be additional attributes in the classification to which no value is assigned (on entry). These attributes is not affected by this function if no list item is found. If resetUnspecified is true, on the other hand, any of those attributes will be unassigned.
        /// If attributeValueIds is empty then all assigned values will be unassigned if resetUnspecified is true. If resetUnspecified is false then no action will be taken.
        /// Finally, if a list item does not have a parent, then those attributes that were otherwise unspecified will not be set at all, regardless of the resetUnspecified flag.
        /// </summary>
        /// <param name="itemId">item ID</param>
        /// <param name="attributeValueIds">list of attribute value IDs</param>
        /// <param name="resetUnspecified">should unspecified values be reset</param>
        /// <returns><see cref="SetAssignedAttributeValuesResult" /></returns>
        System.Threading.Tasks.Task<SetAssignedAttributeValuesResult> SetAssignedAttributeValuesAsync(string itemId, System.Collections.Generic.List<string> attributeValueIds, bool resetUnspecified);

        /// <summary>
        /// Updates classification attribute values.
        /// This call sets the attribute value assigned to the given item given a list of attribute value Ids. If only one value of each attribute is allowed, the previous value will be replaced.
        /// There may be additional attributes in the classification to which no value is assigned (on entry). These attributes is not affected by this function if no list item is found. If resetUnspecified is true, on the other hand, any of those attributes will be unassigned.
        /// If attributeValueIds is empty then all assigned values will be unassigned if resetUnspecified is true. If resetUnspecified is false then no action will be taken.
        /// Finally, if a list item does not have a parent, then those attributes that were otherwise unspecified will not be set at all, regardless of the resetUnspecified flag.
        /// </summary>
        /// <param name="itemId">item ID</param>
        /// <param name="attributeValueIds">list of attribute value IDs</param>
        /// <param name="resetUnspecified">should unspecified values be reset</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="SetAssignedAttributeValuesResult" /></returns>
        System.Threading.Tasks.Task<SetAssignedAttributeValuesResult> SetAssignedAttributeValuesAsync(string itemId, System.Collections.Generic.List<string> attributeValueIds, bool resetUnspecified, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Unclassifies items.
        /// Removes assignments on the given items with a classification.
        /// </summary>
        /// <param name="itemIds">list of item IDs</param>
        /// <returns><see cref="UnassignClassificationResult"/></returns>
        System.Threading.Tasks.Task<UnassignClassificationResult> UnassignClassificationAsync(System.Collections.Generic.List<string> itemIds);

        /// <summary>
        /// Unclassifies items.
        /// Removes assignments on the given items with a classification.
        /// </summary>
        /// <param name="itemIds">list of item IDs</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="UnassignClassificationResult"/></returns>
        System.Threading.Tasks.Task<UnassignClassificationResult> UnassignClassificationAsync(System.Collections.Generic.List<string> itemIds, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Reorders classification attributes.
        /// Reorders the display of attributes in a classification.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="attributeIds">list of attribute IDs</param>
        /// <returns><see cref="ReorderAttributesForClassificationResult"/></returns>
        System.Threading.Tasks.Task<ReorderAttributesForClassificationResult> ReorderAttributesForClassificationAsync(string classificationId, System.Collections.Generic.List<string> attributeIds);

        /// <summary>
        /// Reorders classification attributes.
        /// Reorders the display of attributes in a classification.
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="attributeIds">list of attribute IDs</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="ReorderAttributesForClassificationResult"/></returns>
        System.Threading.Tasks.Task<ReorderAttributesForClassificationResult> ReorderAttributesForClassificationAsync(string classificationId, System.Collections.Generic.List<string> attributeIds, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Determines by id whether an attribute value is assigned to any items.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="attributeValueId">attribute value ID</param>
        /// <returns><see cref="IsAttributeValueInUseResult"/></returns>
        System.Threading.Tasks.Task<IsAttributeValueInUseResult> IsAttributeValueInUseAsync(string attributeValueId);

        /// <summary>
        /// Determines by id whether an attribute value is assigned to any items.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="attributeValueId">attribute value ID</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="IsAttributeValueInUseResult"/></returns>
        System.Threading.Tasks.Task<IsAttributeValueInUseResult> IsAttributeValueInUseAsync(string attributeValueId, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Creates data source files (*.xml) to archive classification matrices.
        /// If the justSummary property is set to false, a data source file will be created with all the item properties and attribute values. Otherwise, if the justSummary property is set to true, the data that is created will display the attribute values summary that is displayed in the grid.
        /// To archive a cross tab matrix with the justSummary property set to true, the dependent classification id should be specified and either the showAggregateAsCategory or crosstabPropertyMatrix property should be set to false.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="classificationIds">list of classification Ids to export to matirx</param>
        /// <param name="options">export properties</param>
        /// <returns><see cref="ExportClassificationMatrixResult"/></returns>
        System.Threading.Tasks.Task<ExportClassificationMatrixResult> ExportClassificationMatrixAsync(System.Collections.Generic.List<string> classificationIds, ExportClassificationMatrixOptionsDto options);

        /// <summary>
        /// Creates data source files (*.xml) to archive classification matrices.
        /// If the justSummary property is set to false, a data source file will be created with all the item properties and attribute values. Otherwise, if the justSummary property is set to true, the data that is created will display the attribute values summary that is displayed in the grid.
        /// To archive a cross tab matrix with the justSummary property set to true, the dependent classification id should be specified and either the showAggregateAsCategory or crosstabPropertyMatrix property should be set to false.
        /// Supported operations: Open for read & edit.
        /// </summary>
        /// <param name="classificationIds">list of classification Ids to export to matirx</param>
        /// <param name="options">export properties</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="ExportClassificationMatrixResult"/></returns>
        System.Threading.Tasks.Task<ExportClassificationMatrixResult> ExportClassificationMatrixAsync(System.Collections.Generic.List<string> classificationIds, ExportClassificationMatrixOptionsDto options, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Gets a layout of a case (classification).
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <returns><see cref="GetClassificationLayoutResult"/></returns>
        System.Threading.Tasks.Task<GetClassificationLayoutResult> GetClassificationLayoutAsync(string classificationId);

        /// <summary>
        /// Gets a layout of a case (classification).
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="GetClassificationLayoutResult"/></returns>
        System.Threading.Tasks.Task<GetClassificationLayoutResult> GetClassificationLayoutAsync(string classificationId, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Updates a layout of a case (classification).
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="classificationLayout"><see cref="ClassificationLayoutDto"/></param>
        /// <returns><see cref="UpdateClassificationLayoutResult"/></returns>
        System.Threading.Tasks.Task<UpdateClassificationLayoutResult> UpdateClassificationLayoutAsync(string classificationId, ClassificationLayoutDto classificationLayout);

        /// <summary>
        /// Updates a layout of a case (classification).
        /// </summary>
        /// <param name="classificationId">classification ID</param>
        /// <param name="classificationLayout"><see cref="ClassificationLayoutDto"/></param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="UpdateClassificationLayoutResult"/></returns>
        System.Threading.Tasks.Task<UpdateClassificationLayoutResult> UpdateClassificationLayoutAsync(string classificationId, ClassificationLayoutDto classificationLayout, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);

        /// <summary>
        /// Imports project classifications informaion from excel file or SPSS portable file(.por) or comma-separated value(.csv) file or a tab-delimited(.txt) file into a project.
        /// This call imports case nodes, case attributes, case attribute values and classifies them. If a case node’s hierarchy paths are valid and exists in the project, the new case node to be imported and which share the same hierarchy paths will be merged into one.
        /// If the case attributes in the file are invalid and types are not either text, numeric or datetime, the call will throw an InvalidArgument exception.
        /// A new attribute type, datetime, is being introduced to NVivo. If a text attribute already exists in the project with a matching name, the call will only create and classify the attribute on a case with the datetime value if the values are valid and can be casted into a datetime type. Otherwise, the call will throw an InvalidArgument exception.
        /// If the case attribute value type is textual and the existing case attribute is numeric and there is no existing attribute value exactly match, then a new attribute value is created. If the case attribute value combined with that of the associated trailing digits matches an NVivo numeric attribute value, then the attribute value is merged to an NVivo numeric value. If not, then a textual attribute will be created and associated with the case along with other existing numeric attribute values.
        /// For more information on the format of the imported file, please read the user guide.
        /// </summary>
        /// <param name="classificationMatrixUrl">The absolute path or file URI of the file to open. Absolute paths, file URI strings must be encoded properly using URI percent escaping.</param>
        /// <param name="importFileType"><see cref="ImportClassificationMatrixFileType"/></param>
        /// <param name="importOptions"><see cref="ImportClassificationMatrixOptionsDto"/></param>
        /// <returns><see cref="ImportClassificationMatrixResult"/></returns>
        System.Threading.Tasks.Task<ImportClassificationMatrixResult> ImportClassificationMatrixAsync(string classificationMatrixUrl, int importFileType, ImportClassificationMatrixOptionsDto importOptions);

        /// <summary>
        /// Imports project classifications informaion from excel file or SPSS portable file(.por) or comma-separated value(.csv) file or a tab-delimited(.txt) file into a project.
        /// This call imports case nodes, case attributes, case attribute values and classifies them. If a case node’s hierarchy paths are valid and exists in the project, the new case node to be imported and which share the same hierarchy paths will be merged into one.
        /// If the case attributes in the file are invalid and types are not either text, numeric or datetime, the call will throw an InvalidArgument exception.
        /// A new attribute type, datetime, is being introduced to NVivo. If a text attribute already exists in the project with a matching name, the call will only create and classify the attribute on a case with the datetime value if the values are valid and can be casted into a datetime type. Otherwise, the call will throw an InvalidArgument exception.
        /// If the case attribute value type is textual and the existing case attribute is numeric and there is no existing attribute value exactly match, then a new attribute value is created. If the case attribute value combined with that of the associated trailing digits matches an NVivo numeric attribute value, then the attribute value is merged to an NVivo numeric value. If not, then a textual attribute will be created and associated with the case along with other existing numeric attribute values.
        /// For more information on the format of the imported file, please read the user guide.
        /// </summary>
        /// <param name="classificationMatrixUrl">The absolute path or file URI of the file to open. Absolute paths, file URI strings must be encoded properly using URI percent escaping.</param>
        /// <param name="importFileType"><see cref="ImportClassificationMatrixFileType"/></param>
        /// <param name="importOptions"><see cref="ImportClassificationMatrixOptionsDto"/></param>
        /// <param name="cancellationToken">for optional cancellation</param>
        /// <param name="progress">for optional progress report (0-100)</param>
        /// <returns><see cref="ImportClassificationMatrixResult"/></returns>
        System.Threading.Tasks.Task<ImportClassificationMatrixResult> ImportClassificationMatrixAsync(string classificationMatrixUrl, int importFileType, ImportClassificationMatrixOptionsDto importOptions, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
    }
}
