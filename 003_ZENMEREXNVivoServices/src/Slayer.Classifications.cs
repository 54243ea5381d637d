using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
  public partial class Slayer : ISlayerProject, IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService, ILoggingService, INodeService, IPermissionsService, IPretzelService, IProjectService, IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService, ITransactionService, IUndoService, IServiceEvents, IDisposable
  {
    /// <summary>Creates a new classification in the project.</summary>
    public Task<CreateClassificationResult> CreateClassificationAsync(string newClassificationId, ItemGeneralPropertiesDto classificationInfo, bool absoluteName)
    {
      // Forwards to the full overload with CancellationToken.None and a null progress, so the
      // returned task cannot be cancelled through this call and no progress sink is supplied.
      return CreateClassificationAsync(newClassificationId, classificationInfo, absoluteName, CancellationToken.None, null);
    }

    /// <summary>Creates a new classification in the project.</summary>
    public Task<CreateClassificationResult> CreateClassificationAsync(string newClassificationId, ItemGeneralPropertiesDto classificationInfo, bool absoluteName, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes before classificationInfo is converted to unmanaged memory, so a call on
      // a disposed instance throws without allocating anything that would need releasing.
      ThrowIfDisposed();
      string tempnewClassificationId = newClassificationId;
      // AsStruct yields an unmanaged copy owned by this method. It is released below with
      // ItemGeneralPropertiesDto.ReleaseStruct, the release that matches this type.
      IntPtr tempclassificationInfo = classificationInfo.AsStruct();
      bool tempabsoluteName = absoluteName;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      // The same completion and update delegate instances go both to ScheduleRequest and, through
      // the lambda, to the native call, so the scheduler and the native side refer to one pair of
      // objects.
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateClassificationResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateClassificationResult>);
      // ScheduleRequest decides when the lambda runs and supplies userData. The lambda forwards
      // userData unchanged as the last native argument.
      Task<CreateClassificationResult> result = ScheduleRequest<CreateClassificationResult>(
        (IntPtr userData) => {
          // The temp values are locals fixed at call time, but _projectId is a field read through
          // this when the lambda runs, so the project id sent is whatever the field holds at that
          // moment.
          nvCreateClassification_Async(_projectId, tempnewClassificationId, tempclassificationInfo, tempabsoluteName, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The copy is freed once ScheduleRequest has returned and before the task is handed back, so
      // the pointer given to the native call must not be read after that point. Keep this release
      // after scheduling; moving it earlier would pass a freed pointer.
      ItemGeneralPropertiesDto.ReleaseStruct(tempclassificationInfo);
      return result;
    }

    /// <summary>Merges one or more source classifications into a destination classification.</summary>
    /// <remarks><para>Once the merge operation is complete, unless deleteSourceClassifications is true, the source
    /// classifications will no longer have any children or assignments and the children will now be child classifications of
    /// the destination classification.</para> <para>If deleteSourceClassifications is true all the source classifications will be deleted
    /// and only the destination classification will remain.</para></remarks>
    public Task<MergeClassificationsResult> MergeClassificationsAsync(List<string> sourceClassificationIds, string destinationClassificationId, bool appendAttributes, bool appendAttributeValues, bool reassignClassifications, bool deleteSourceClassifications)
    {
      // Forwards with the same defaults as the other short overloads: no cancellation and no
      // progress.
      return MergeClassificationsAsync(sourceClassificationIds, destinationClassificationId, appendAttributes, appendAttributeValues, reassignClassifications, deleteSourceClassifications, CancellationToken.None, null);
    }

    /// <summary>Merges one or more source classifications into a destination classification.</summary>
    /// <remarks><para>Once the merge operation is complete, unless deleteSourceClassifications is true, the source
    /// classifications will no longer have any children or assignments and the children will now be child classifications of
    /// the destination classification.</para> <para>If deleteSourceClassifications is true all the source classifications will be deleted
    /// and only the destination classification will remain.</para></remarks>
    public Task<MergeClassificationsResult> MergeClassificationsAsync(List<string> sourceClassificationIds, string destinationClassificationId, bool appendAttributes, bool appendAttributeValues, bool reassignClassifications, bool deleteSourceClassifications, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the id list is converted, so a disposed instance leaves no
      // unmanaged string array behind.
      ThrowIfDisposed();
      // All source ids go into one unmanaged array. It is freed with
      // Conversions.ReleaseStringArray after scheduling.
      IntPtr tempsourceClassificationIds = Conversions.StringArrayFromStringList(sourceClassificationIds);
      string tempdestinationClassificationId = destinationClassificationId;
      bool tempappendAttributes = appendAttributes;
      bool tempappendAttributeValues = appendAttributeValues;
      bool tempreassignClassifications = reassignClassifications;
      bool tempdeleteSourceClassifications = deleteSourceClassifications;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<MergeClassificationsResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<MergeClassificationsResult>);
      Task<MergeClassificationsResult> result = ScheduleRequest<MergeClassificationsResult>(
        (IntPtr userData) => {
          // The four flags are forwarded as given. This method does not check how they combine;
          // only the native merge interprets them.
          nvMergeClassifications_Async(_projectId, tempsourceClassificationIds, tempdestinationClassificationId, tempappendAttributes, tempappendAttributeValues, tempreassignClassifications, tempdeleteSourceClassifications, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The same ordering rule as the struct release in CreateClassificationAsync applies here:
      // free after ScheduleRequest, never before.
      Conversions.ReleaseStringArray(tempsourceClassificationIds);
      return result;
    }

    /// <summary>Updates the project database with updated properties for a given classification.</summary>
    public Task<UpdateClassificationPropertiesResult> UpdateClassificationPropertiesAsync(string classificationId, ClassificationPropertiesDto classificationProperties)
    {
      // Forwards with no cancellation and no progress.
      return UpdateClassificationPropertiesAsync(classificationId, classificationProperties, CancellationToken.None, null);
    }

    /// <summary>Updates the project database with updated properties for a given classification.</summary>
    public Task<UpdateClassificationPropertiesResult> UpdateClassificationPropertiesAsync(string classificationId, ClassificationPropertiesDto classificationProperties, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes first so that no properties struct is allocated for a disposed instance.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      // The unmanaged copy must be released with ClassificationPropertiesDto.ReleaseStruct.
      // Release methods of other DTO types are not interchangeable with it.
      IntPtr tempclassificationProperties = classificationProperties.AsStruct();
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateClassificationPropertiesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateClassificationPropertiesResult>);
      Task<UpdateClassificationPropertiesResult> result = ScheduleRequest<UpdateClassificationPropertiesResult>(
        (IntPtr userData) => {
          nvUpdateClassificationProperties_Async(_projectId, tempclassificationId, tempclassificationProperties, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The copy is freed only after the request is scheduled, and exactly once per AsStruct
      // above.
      ClassificationPropertiesDto.ReleaseStruct(tempclassificationProperties);
      return result;
    }

    /// <summary>Gets the properties of a given classification from the project database.</summary>
    public Task<GetClassificationPropertiesResult> GetClassificationPropertiesAsync(string classificationId)
    {
      // Forwards with no cancellation and no progress.
      return GetClassificationPropertiesAsync(classificationId, CancellationToken.None, null);
    }

    /// <summary>Gets the properties of a given classification from the project database.</summary>
    public Task<GetClassificationPropertiesResult> GetClassificationPropertiesAsync(string classificationId, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // Only the id string and the delegates cross to native code, so nothing is allocated here
      // and nothing has to be released before returning.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetClassificationPropertiesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetClassificationPropertiesResult>);
      Task<GetClassificationPropertiesResult> result = ScheduleRequest<GetClassificationPropertiesResult>(
        (IntPtr userData) => {
          // The result type given to ExecuteCompletion above must match the task type, or the
          // completion would be built for a different result.
          nvGetClassificationProperties_Async(_projectId, tempclassificationId, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      return result;
    }

    /// <summary>Creates a new attribute in the project.</summary>
    public Task<CreateAttributeResult> CreateAttributeAsync(string newAttributeId, AttributeDto attributeInfo, bool absoluteName)
    {
      // Forwards with no cancellation and no progress.
      return CreateAttributeAsync(newAttributeId, attributeInfo, absoluteName, CancellationToken.None, null);
    }

    /// <summary>Creates a new attribute in the project.</summary>
    public Task<CreateAttributeResult> CreateAttributeAsync(string newAttributeId, AttributeDto attributeInfo, bool absoluteName, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before attributeInfo is converted, so a disposed instance allocates
      // nothing.
      ThrowIfDisposed();
      string tempnewAttributeId = newAttributeId;
      // The unmanaged copy of the attribute definition pairs with AttributeDto.ReleaseStruct
      // further down.
      IntPtr tempattributeInfo = attributeInfo.AsStruct();
      bool tempabsoluteName = absoluteName;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateAttributeResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateAttributeResult>);
      Task<CreateAttributeResult> result = ScheduleRequest<CreateAttributeResult>(
        (IntPtr userData) => {
          nvCreateAttribute_Async(_projectId, tempnewAttributeId, tempattributeInfo, tempabsoluteName, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The copy is freed after scheduling, and there is one release for the one AsStruct call.
      AttributeDto.ReleaseStruct(tempattributeInfo);
      return result;
    }

    /// <summary>Updates the project database with updated properties for a given attribute.</summary>
    /// <remarks>The replacementAttributeValue param is used to change an existing attribute to use a different attribute type.  This param is ignored unless
    /// both the old attribute type and new attribute type are numeric.  Use the empty string if you don't want to change the default attribute value when
    /// switching between attribute types</remarks>
    public Task<UpdateAttributePropertiesResult> UpdateAttributePropertiesAsync(string attributeId, AttributeDto attributeProperties, string replacementAttributeValue, bool updateAssignedDefaultValue)
    {
      // Forwards with no cancellation and no progress.
      return UpdateAttributePropertiesAsync(attributeId, attributeProperties, replacementAttributeValue, updateAssignedDefaultValue, CancellationToken.None, null);
    }

    /// <summary>Updates the project database with updated properties for a given attribute.</summary>
    /// <remarks>The replacementAttributeValue param is used to change an existing attribute to use a different attribute type.  This param is ignored unless
    /// both the old attribute type and new attribute type are numeric.  Use the empty string if you don't want to change the default attribute value when
    /// switching between attribute types</remarks>
    public Task<UpdateAttributePropertiesResult> UpdateAttributePropertiesAsync(string attributeId, AttributeDto attributeProperties, string replacementAttributeValue, bool updateAssignedDefaultValue, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes before the AttributeDto conversion, so disposal is detected with nothing
      // to clean up.
      ThrowIfDisposed();
      string tempattributeId = attributeId;
      // AttributeDto is the same type used for creation, so it is released with
      // AttributeDto.ReleaseStruct as well.
      IntPtr tempattributeProperties = attributeProperties.AsStruct();
      // The value is forwarded whether or not it applies. This method does not look at the old or
      // new attribute type.
      string tempreplacementAttributeValue = replacementAttributeValue;
      bool tempupdateAssignedDefaultValue = updateAssignedDefaultValue;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateAttributePropertiesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateAttributePropertiesResult>);
      Task<UpdateAttributePropertiesResult> result = ScheduleRequest<UpdateAttributePropertiesResult>(
        (IntPtr userData) => {
          nvUpdateAttributeProperties_Async(_projectId, tempattributeId, tempattributeProperties, tempreplacementAttributeValue, tempupdateAssignedDefaultValue, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The copy is freed after ScheduleRequest returns and before the task is returned.
      AttributeDto.ReleaseStruct(tempattributeProperties);
      return result;
    }

    /// <summary>Creates new attribute values in the project.</summary>
    public Task<CreateAttributeValuesResult> CreateAttributeValuesAsync(string attributeId, List<AttributeValueDto> attributeValues)
    {
      // Forwards with no cancellation and no progress.
      return CreateAttributeValuesAsync(attributeId, attributeValues, CancellationToken.None, null);
    }

    /// <summary>Creates new attribute values in the project.</summary>
    public Task<CreateAttributeValuesResult> CreateAttributeValuesAsync(string attributeId, List<AttributeValueDto> attributeValues, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the value list is converted into unmanaged memory.
      ThrowIfDisposed();
      string tempattributeId = attributeId;
      // The whole list becomes one unmanaged array of attribute values. It must be freed with
      // ReleaseAttributeValueArray; the string-array release does not match this layout.
      IntPtr tempattributeValues = Conversions.AttributeValueArrayFromAttributeValueList(attributeValues);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateAttributeValuesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateAttributeValuesResult>);
      Task<CreateAttributeValuesResult> result = ScheduleRequest<CreateAttributeValuesResult>(
        (IntPtr userData) => {
          nvCreateAttributeValues_Async(_projectId, tempattributeId, tempattributeValues, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling, mirroring the single conversion above.
      Conversions.ReleaseAttributeValueArray(tempattributeValues);
      return result;
    }

    /// <summary>Get the attribute properties.</summary>
    public Task<GetAttributePropertiesResult> GetAttributePropertiesAsync(string attributeId)
    {
      // Forwards with no cancellation and no progress.
      return GetAttributePropertiesAsync(attributeId, CancellationToken.None, null);
    }

    /// <summary>Get the attribute properties.</summary>
    public Task<GetAttributePropertiesResult> GetAttributePropertiesAsync(string attributeId, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // Only a string id is passed, so no unmanaged buffer is created or released in this method.
      ThrowIfDisposed();
      string tempattributeId = attributeId;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetAttributePropertiesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetAttributePropertiesResult>);
      Task<GetAttributePropertiesResult> result = ScheduleRequest<GetAttributePropertiesResult>(
        (IntPtr userData) => {
          nvGetAttributeProperties_Async(_projectId, tempattributeId, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      return result;
    }

    /// <summary>Assign a classification to a item.</summary>
    /// <remarks><para>The items must be of the same global type, i.e. all cases, sources, or
    /// nodes.</para> <para>If a classification is already assigned then the call will replace it with the given classification.</para>
    /// <para>If more than one classification has already been assigned then the return code of the API should be checked to verify
    /// whether the call was successful.</para></remarks>
    public Task<AssignClassificationResult> AssignClassificationAsync(string classificationId, List<string> itemIds)
    {
      // Forwards with no cancellation and no progress.
      return AssignClassificationAsync(classificationId, itemIds, CancellationToken.None, null);
    }

    /// <summary>Assign a classification to a item.</summary>
    /// <remarks><para>The items must be of the same global type, i.e. all cases, sources, or
    /// nodes.</para> <para>If a classification is already assigned then the call will replace it with the given classification.</para>
    /// <para>If more than one classification has already been assigned then the return code of the API should be checked to verify
    /// whether the call was successful.</para></remarks>
    public Task<AssignClassificationResult> AssignClassificationAsync(string classificationId, List<string> itemIds, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes before the item id list is converted.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      // The item ids are sent as one unmanaged string array. The mixed-type rule in the remarks is
      // not checked here; the list is passed as given.
      IntPtr tempitemIds = Conversions.StringArrayFromStringList(itemIds);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<AssignClassificationResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<AssignClassificationResult>);
      Task<AssignClassificationResult> result = ScheduleRequest<AssignClassificationResult>(
        (IntPtr userData) => {
          nvAssignClassification_Async(_projectId, tempclassificationId, tempitemIds, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling with the matching string-array release.
      Conversions.ReleaseStringArray(tempitemIds);
      return result;
    }

    /// <summary>Set the attribute values assigned to an itemId.</summary>
    /// <remarks><para>If resetUnspecified is true, all attribute values that are not in the list of attributeValueIds and are assigned to the case will
    /// be set to unspecified; otherwise, unspecified attribute values will be ignored.</para> <para>It returns a list of unassignedAttributeValueIds which
    /// includes normalized ids of the attribute values is that was missing and and reset to unspecified value.</para>
    /// <para>If an error is returned, some of the attribute values may have been assigned. If the database is supposed to be in an
    /// undoable state, it is assumed that the command will be undone.</para></remarks>
    public Task<SetAssignedAttributeValuesResult> SetAssignedAttributeValuesAsync(string itemId, List<string> attributeValueIds, bool resetUnspecified)
    {
      // Forwards with no cancellation and no progress.
      return SetAssignedAttributeValuesAsync(itemId, attributeValueIds, resetUnspecified, CancellationToken.None, null);
    }

    /// <summary>Set the attribute values assigned to an itemId.</summary>
    /// <remarks><para>If resetUnspecified is true, all attribute values that are not in the list of attributeValueIds and are assigned to the case will
    /// be set to unspecified; otherwise, unspecified attribute values will be ignored.</para> <para>It returns a list of unassignedAttributeValueIds which
    /// includes normalized ids of the attribute values is that was missing and and reset to unspecified value.</para>
    /// <para>If an error is returned, some of the attribute values may have been assigned. If the database is supposed to be in an
    /// undoable state, it is assumed that the command will be undone.</para></remarks>
    public Task<SetAssignedAttributeValuesResult> SetAssignedAttributeValuesAsync(string itemId, List<string> attributeValueIds, bool resetUnspecified, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the attribute value ids are converted.
      ThrowIfDisposed();
      string tempitemId = itemId;
      // The ids are passed in list order as one unmanaged string array. Which assigned values
      // count as unspecified is decided by the native call, not here.
      IntPtr tempattributeValueIds = Conversions.StringArrayFromStringList(attributeValueIds);
      // The flag is forwarded as given. When it is false, values missing from the list are left
      // untouched, as the remarks describe.
      bool tempresetUnspecified = resetUnspecified;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<SetAssignedAttributeValuesResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<SetAssignedAttributeValuesResult>);
      Task<SetAssignedAttributeValuesResult> result = ScheduleRequest<SetAssignedAttributeValuesResult>(
        (IntPtr userData) => {
          nvSetAssignedAttributeValues_Async(_projectId, tempitemId, tempattributeValueIds, tempresetUnspecified, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling.
      Conversions.ReleaseStringArray(tempattributeValueIds);
      return result;
    }

    /// <summary>Removes any assigned classification from the items</summary>
    /// <remarks><para>The items must be of the same global type, i.e. all cases, sources, or
    /// nodes.</para></remarks>
    public Task<UnassignClassificationResult> UnassignClassificationAsync(List<string> itemIds)
    {
      // Forwards with no cancellation and no progress.
      return UnassignClassificationAsync(itemIds, CancellationToken.None, null);
    }

    /// <summary>Removes any assigned classification from the items</summary>
    /// <remarks><para>The items must be of the same global type, i.e. all cases, sources, or
    /// nodes.</para></remarks>
    public Task<UnassignClassificationResult> UnassignClassificationAsync(List<string> itemIds, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes before the item id list is converted.
      ThrowIfDisposed();
      // There is no classification id here; only the items are sent, as one unmanaged string
      // array.
      IntPtr tempitemIds = Conversions.StringArrayFromStringList(itemIds);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UnassignClassificationResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UnassignClassificationResult>);
      Task<UnassignClassificationResult> result = ScheduleRequest<UnassignClassificationResult>(
        (IntPtr userData) => {
          nvUnassignClassification_Async(_projectId, tempitemIds, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling.
      Conversions.ReleaseStringArray(tempitemIds);
      return result;
    }

    /// <summary>Update the display order of attributes to match the provided sort order for a given classification.</summary>
    /// <remarks>All child attributes of the classification must be included in the list. - If one or more attribute assignments cannot be updated,
    /// an error is returned and the corresponding item is indicated in the Result parameter.  If an error is returned, some attribute sort orders may
    /// have been reordered.</remarks>
    public Task<ReorderAttributesForClassificationResult> ReorderAttributesForClassificationAsync(string classificationId, List<string> attributeIds)
    {
      // Forwards with no cancellation and no progress.
      return ReorderAttributesForClassificationAsync(classificationId, attributeIds, CancellationToken.None, null);
    }

    /// <summary>Update the display order of attributes to match the provided sort order for a given classification.</summary>
    /// <remarks>All child attributes of the classification must be included in the list. - If one or more attribute assignments cannot be updated,
    /// an error is returned and the corresponding item is indicated in the Result parameter.  If an error is returned, some attribute sort orders may
    /// have been reordered.</remarks>
    public Task<ReorderAttributesForClassificationResult> ReorderAttributesForClassificationAsync(string classificationId, List<string> attributeIds, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the attribute id list is converted.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      // List order is the sort order sent to the native call. This method does not check that
      // every child attribute of the classification is present.
      IntPtr tempattributeIds = Conversions.StringArrayFromStringList(attributeIds);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ReorderAttributesForClassificationResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ReorderAttributesForClassificationResult>);
      Task<ReorderAttributesForClassificationResult> result = ScheduleRequest<ReorderAttributesForClassificationResult>(
        (IntPtr userData) => {
          nvReorderAttributesForClassification_Async(_projectId, tempclassificationId, tempattributeIds, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling.
      Conversions.ReleaseStringArray(tempattributeIds);
      return result;
    }

    /// <summary>Determines if an attribute has any numeric value ranges that contain the value.</summary>
    /// <remarks><para>Return Value Information:</para> <para>result.IsInUse - true if the attribute value id is used in a value
    /// range with a different attribute, or false if it is not.</para></remarks>
    public Task<IsAttributeValueInUseResult> IsAttributeValueInUseAsync(string attributeValueId)
    {
      // Forwards with no cancellation and no progress.
      return IsAttributeValueInUseAsync(attributeValueId, CancellationToken.None, null);
    }

    /// <summary>Determines if an attribute has any numeric value ranges that contain the value.</summary>
    /// <remarks><para>Return Value Information:</para> <para>result.IsInUse - true if the attribute value id is used in a value
    /// range with a different attribute, or false if it is not.</para></remarks>
    public Task<IsAttributeValueInUseResult> IsAttributeValueInUseAsync(string attributeValueId, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // Only a string id is passed, so there is nothing to release after scheduling.
      ThrowIfDisposed();
      string tempattributeValueId = attributeValueId;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<IsAttributeValueInUseResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<IsAttributeValueInUseResult>);
      Task<IsAttributeValueInUseResult> result = ScheduleRequest<IsAttributeValueInUseResult>(
        (IntPtr userData) => {
          nvIsAttributeValueInUse_Async(_projectId, tempattributeValueId, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      return result;
    }

    /// <summary>Exports the given classifications in a format which can be viewed by Microsoft Office.</summary>
    /// <remarks>The export options control the generated output, including which attributes are exported, how rows and columns
    /// (i.e. data series) are arranged, etc.</remarks>
    public Task<ExportClassificationMatrixResult> ExportClassificationMatrixAsync(List<string> classificationIds, ExportClassificationMatrixOptionsDto options)
    {
      // Forwards with no cancellation and no progress.
      return ExportClassificationMatrixAsync(classificationIds, options, CancellationToken.None, null);
    }

    /// <summary>Exports the given classifications in a format which can be viewed by Microsoft Office.</summary>
    /// <remarks>The export options control the generated output, including which attributes are exported, how rows and columns
    /// (i.e. data series) are arranged, etc.</remarks>
    public Task<ExportClassificationMatrixResult> ExportClassificationMatrixAsync(List<string> classificationIds, ExportClassificationMatrixOptionsDto options, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check comes before either of the two conversions below, so a disposed instance
      // allocates neither buffer.
      ThrowIfDisposed();
      // This method makes two separate unmanaged allocations. Each has its own release further
      // down.
      IntPtr tempclassificationIds = Conversions.StringArrayFromStringList(classificationIds);
      // The options struct uses ExportClassificationMatrixOptionsDto's own release. The
      // string-array release is not used for it.
      IntPtr tempoptions = options.AsStruct();
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ExportClassificationMatrixResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ExportClassificationMatrixResult>);
      Task<ExportClassificationMatrixResult> result = ScheduleRequest<ExportClassificationMatrixResult>(
        (IntPtr userData) => {
          nvExportClassificationMatrix_Async(_projectId, tempclassificationIds, tempoptions, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // Both buffers are freed only after scheduling. Each allocation above has exactly one
      // release here.
      Conversions.ReleaseStringArray(tempclassificationIds);
      ExportClassificationMatrixOptionsDto.ReleaseStruct(tempoptions);
      return result;
    }

    /// <summary>Gets the layout for the given classification.</summary>
    public Task<GetClassificationLayoutResult> GetClassificationLayoutAsync(string classificationId)
    {
      // Forwards with no cancellation and no progress.
      return GetClassificationLayoutAsync(classificationId, CancellationToken.None, null);
    }

    /// <summary>Gets the layout for the given classification.</summary>
    public Task<GetClassificationLayoutResult> GetClassificationLayoutAsync(string classificationId, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // Only a string id is passed, so nothing needs releasing.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetClassificationLayoutResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetClassificationLayoutResult>);
      Task<GetClassificationLayoutResult> result = ScheduleRequest<GetClassificationLayoutResult>(
        (IntPtr userData) => {
          nvGetClassificationLayout_Async(_projectId, tempclassificationId, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      return result;
    }

    /// <summary>Update the classification layout and persist the changes to the database.</summary>
    public Task<UpdateClassificationLayoutResult> UpdateClassificationLayoutAsync(string classificationId, ClassificationLayoutDto classificationLayout)
    {
      // Forwards with no cancellation and no progress.
      return UpdateClassificationLayoutAsync(classificationId, classificationLayout, CancellationToken.None, null);
    }

    /// <summary>Update the classification layout and persist the changes to the database.</summary>
    public Task<UpdateClassificationLayoutResult> UpdateClassificationLayoutAsync(string classificationId, ClassificationLayoutDto classificationLayout, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the layout is converted to unmanaged memory.
      ThrowIfDisposed();
      string tempclassificationId = classificationId;
      // The layout copy pairs with ClassificationLayoutDto.ReleaseStruct below.
      IntPtr tempclassificationLayout = classificationLayout.AsStruct();
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateClassificationLayoutResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateClassificationLayoutResult>);
      Task<UpdateClassificationLayoutResult> result = ScheduleRequest<UpdateClassificationLayoutResult>(
        (IntPtr userData) => {
          nvUpdateClassificationLayout_Async(_projectId, tempclassificationId, tempclassificationLayout, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The layout copy is freed after scheduling.
      ClassificationLayoutDto.ReleaseStruct(tempclassificationLayout);
      return result;
    }

    /// <summary>Import a Microsoft Excel spreadsheet (.XLS or .XLSX) that contains a classification matrix.</summary>
    /// <remarks><para>The importOptions must be stored in .XML file format.</para> <para>NOTE: The .XML file not part of the XLSX specification. Thus, any .XLSX file created
    /// will never have been altered by NVivo and will store its own settings regarding the classification matrices within. Additional XML files must be created by NVivo to
    /// import .XLSX files into a project. In this case the NVivo executable will generate the .XML file and store the data in a temporary location. The stored options are then
    /// passed to the Slayer API.</para></remarks>
    public Task<ImportClassificationMatrixResult> ImportClassificationMatrixAsync(string classificationMatrixUrl, int importFileType, ImportClassificationMatrixOptionsDto importOptions)
    {
      // Forwards with no cancellation and no progress.
      return ImportClassificationMatrixAsync(classificationMatrixUrl, importFileType, importOptions, CancellationToken.None, null);
    }

    /// <summary>Import a Microsoft Excel spreadsheet (.XLS or .XLSX) that contains a classification matrix.</summary>
    /// <remarks><para>The importOptions must be stored in .XML file format.</para> <para>NOTE: The .XML file not part of the XLSX specification. Thus, any .XLSX file created
    /// will never have been altered by NVivo and will store its own settings regarding the classification matrices within. Additional XML files must be created by NVivo to
    /// import .XLSX files into a project. In this case the NVivo executable will generate the .XML file and store the data in a temporary location. The stored options are then
    /// passed to the Slayer API.</para></remarks>
    public Task<ImportClassificationMatrixResult> ImportClassificationMatrixAsync(string classificationMatrixUrl, int importFileType, ImportClassificationMatrixOptionsDto importOptions, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the import options are converted.
      ThrowIfDisposed();
      string tempclassificationMatrixUrl = classificationMatrixUrl;
      // The file type is forwarded as a raw int with no range check in this method.
      int tempimportFileType = importFileType;
      // Of the three inputs, only the options become an unmanaged struct. The url string and the
      // int need no release.
      IntPtr tempimportOptions = importOptions.AsStruct();
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ImportClassificationMatrixResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ImportClassificationMatrixResult>);
      Task<ImportClassificationMatrixResult> result = ScheduleRequest<ImportClassificationMatrixResult>(
        (IntPtr userData) => {
          nvImportClassificationMatrix_Async(_projectId, tempclassificationMatrixUrl, tempimportFileType, tempimportOptions, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The options copy is freed after scheduling with its matching release.
      ImportClassificationMatrixOptionsDto.ReleaseStruct(tempimportOptions);
      return result;
    }

    /// <summary>Moves business objects (cases, sources, or nodes) into a container.</summary>
    public Task<MoveIntoContainerResult> MoveIntoContainerAsync(string containerId, List<string> businessObjectIds)
    {
      // Forwards with no cancellation and no progress.
      return MoveIntoContainerAsync(containerId, businessObjectIds, CancellationToken.None, null);
    }

    /// <summary>Moves business objects (cases, sources, or nodes) into a container.</summary>
    public Task<MoveIntoContainerResult> MoveIntoContainerAsync(string containerId, List<string> businessObjectIds, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the object id list is converted.
      ThrowIfDisposed();
      string tempcontainerId = containerId;
      // The ids are sent as one unmanaged string array. Move and Copy build their arguments the
      // same way and differ only in the native call.
      IntPtr tempbusinessObjectIds = Conversions.StringArrayFromStringList(businessObjectIds);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<MoveIntoContainerResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<MoveIntoContainerResult>);
      Task<MoveIntoContainerResult> result = ScheduleRequest<MoveIntoContainerResult>(
        (IntPtr userData) => {
          nvMoveIntoContainer_Async(_projectId, tempcontainerId, tempbusinessObjectIds, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling.
      Conversions.ReleaseStringArray(tempbusinessObjectIds);
      return result;
    }

    /// <summary>Copies business objects (cases, sources, or nodes) into a container.</summary>
    public Task<CopyIntoContainerResult> CopyIntoContainerAsync(string containerId, List<string> businessObjectIds)
    {
      // Forwards with no cancellation and no progress.
      return CopyIntoContainerAsync(containerId, businessObjectIds, CancellationToken.None, null);
    }

    /// <summary>Copies business objects (cases, sources, or nodes) into a container.</summary>
    public Task<CopyIntoContainerResult> CopyIntoContainerAsync(string containerId, List<string> businessObjectIds, CancellationToken cancellationToken, IProgress<int> progress)
    {
      // This check runs before the object id list is converted.
      ThrowIfDisposed();
      string tempcontainerId = containerId;
      // The ids are sent as one unmanaged string array, built the same way as in
      // MoveIntoContainerAsync.
      IntPtr tempbusinessObjectIds = Conversions.StringArrayFromStringList(businessObjectIds);
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CopyIntoContainerResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CopyIntoContainerResult>);
      Task<CopyIntoContainerResult> result = ScheduleRequest<CopyIntoContainerResult>(
        (IntPtr userData) => {
          nvCopyIntoContainer_Async(_projectId, tempcontainerId, tempbusinessObjectIds, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      // The array is freed after scheduling.
      Conversions.ReleaseStringArray(tempbusinessObjectIds);
      return result;
    }

    /// <summary>Gets all of the folders from the project.</summary>
    [Obsolete("Please use a Pretzel query instead of this call.")]
    public Task<GetAllFoldersResult> GetAllFoldersAsync()
    {
      // Forwards with no cancellation and no progress. Both overloads carry the Obsolete
      // attribute.
      return GetAllFoldersAsync(CancellationToken.None, null);
    }

    /// <summary>Gets all of the folders from the project.</summary>
    [Obsolete("Please use a Pretzel query instead of this call.")]
    public Task<GetAllFoldersResult> GetAllFoldersAsync(CancellationToken cancellationToken, IProgress<int> progress)
    {
      // No arguments are taken apart from the project id, so nothing is converted before
      // scheduling or released after it.
      ThrowIfDisposed();
      InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
      InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<GetAllFoldersResult>);
      InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<GetAllFoldersResult>);
      Task<GetAllFoldersResult> result = ScheduleRequest<GetAllFoldersResult>(
        (IntPtr userData) => {
          nvGetAllFolders_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
        }
      , completionCallback, updateCallback, cancellationToken, progress).Task;
      return result;
    }
  }
}
