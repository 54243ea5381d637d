using System;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Threading;
using System.Threading.Tasks;
using ZENMEREX.NVivo.Services;

namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : ISlayerProject, IClassificationService, IContainerService, IFolderService, IFrameworkMatrixService, ILoggingService, INodeService, IPermissionsService, IPretzelService, IProjectService, IQueryService, IShortcutService, ISourceService, ISubscriptionService, ITestService, ITransactionService, IUndoService, IServiceEvents, IDisposable
    {
        /// <summary>
        /// Full form of ImportStreamAsExternalLinkAsync. ulong and long here are the same types as
        /// UInt64 and Int64 in the shorter overload, so the two signatures line up.
        /// </summary>
        public Task<ImportStreamAsExternalLinkResult> ImportStreamAsExternalLinkAsync(string sourcePath, string name, BusinessObjectIdDto owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The disposal check precedes owner.AsStruct, so a disposed instance throws without
            // allocating the owner struct.
            ThrowIfDisposed();
            string tempsourcePath = sourcePath;
            string tempname = name;
            IntPtr tempowner = owner.AsStruct();
            // As in ImportStreamAsync, the three int values and the three trailing strings cannot
            // be told apart by the compiler. Their order in the native call must follow
            // nvImportStreamAsExternalLink_Async.
            int temptype = type;
            int tempduration = duration;
            ulong tempsize = size;
            long tempchecksum = checksum;
            int tempcurrentTime = currentTime;
            string tempcompoundRegion = compoundRegion;
            string temphiddenTranscriptProperties = hiddenTranscriptProperties;
            string tempwaveformUrl = waveformUrl;
            // These method-group conversions build the same delegates that new
            // InternalStartCallback(...) builds in the other files. The locals let one instance of
            // each go both to ScheduleRequest and into the native call.
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<ImportStreamAsExternalLinkResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<ImportStreamAsExternalLinkResult>;
            
            // The block-bodied lambda is the work ScheduleRequest runs. It reads _projectId when
            // invoked and forwards the userData it is given.
            var task = ScheduleRequest<ImportStreamAsExternalLinkResult>(userData =>
            {
                nvImportStreamAsExternalLink_Async(_projectId, tempsourcePath, tempname, tempowner, temptype, tempduration, tempsize, tempchecksum, tempcurrentTime, tempcompoundRegion, temphiddenTranscriptProperties, tempwaveformUrl, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // owner is the only native struct this method creates, so it is the only release.
            BusinessObjectIdDto.ReleaseStruct(tempowner);
            
            return task;
        }

        /// <summary>
        /// <para>Queues a call to Slayer.ImportDataset that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.ImportDataset has returned. If the return code was successful the ImportDatasetResult will have been set with any results.</para>
        /// <para>See also Slayer.ImportDataset.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<ImportDatasetResult> ImportDatasetAsync(string url, string name, BusinessObjectIdDto owner, int dataSourceType, List<ImportDatasetColumnDto> columnList, Dictionary<string, object> optionalArguments)
        {
            // Convenience overload. The column list and dictionary are forwarded unchanged.
            return ImportDatasetAsync(url, name, owner, dataSourceType, columnList, optionalArguments, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Queues a call to Slayer.ImportDataset that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.ImportDataset has returned. If the return code was successful the ImportDatasetResult will have been set with any results.</para>
        /// <para>See also Slayer.ImportDataset.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<ImportDatasetResult> ImportDatasetAsync(string url, string name, BusinessObjectIdDto owner, int dataSourceType, List<ImportDatasetColumnDto> columnList, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempurl = url;
            string tempname = name;
            // owner and columnList are the two inputs turned into native memory. Each is released
            // once after scheduling.
            IntPtr tempowner = owner.AsStruct();
            // dataSourceType is passed as a raw int. No range check is done here, so whatever the
            // caller supplies reaches the native call.
            int tempdataSourceType = dataSourceType;
            // The dataset-column list uses its own converter. It must be released through
            // Conversions.ReleaseImportDatasetColumnArray, which pairs with this call.
            IntPtr tempcolumnList = Conversions.ImportDatasetColumnArrayFromImportDatasetColumnList(columnList);
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            // The result type used in ExecuteCompletion, ExecuteProgressUpdate and ScheduleRequest
            // must stay the same, here ImportDatasetResult.
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<ImportDatasetResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<ImportDatasetResult>;
            
            var task = ScheduleRequest<ImportDatasetResult>(userData =>
            {
                nvImportDataset_Async(_projectId, tempurl, tempname, tempowner, tempdataSourceType, tempcolumnList, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // The release order does not matter between these two pointers, but each must be
            // released exactly once.
            BusinessObjectIdDto.ReleaseStruct(tempowner);
            Conversions.ReleaseImportDatasetColumnArray(tempcolumnList);
            
            return task;
        }

        /// <summary>
        /// <para>Gets extended PDF properties for a PDF source. This should match the extended properties in the NVivo client 
        /// if the PDF source is not in edit mode.</para>
        /// <para>Queues a call to Slayer.GetPDFExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetPDFExtendedProperties has returned. If the return code was successful the GetPDFExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetPDFExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetPDFExtendedPropertiesResult> GetPDFExtendedPropertiesAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return GetPDFExtendedPropertiesAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets extended PDF properties for a PDF source. This should match the extended properties in the NVivo client 
        /// if the PDF source is not in edit mode.</para>
        /// <para>Queues a call to Slayer.GetPDFExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetPDFExtendedProperties has returned. If the return code was successful the GetPDFExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetPDFExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetPDFExtendedPropertiesResult> GetPDFExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The id is a plain string, so this request allocates no native memory and has nothing
            // to release.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetPDFExtendedPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetPDFExtendedPropertiesResult>;
            
            var task = ScheduleRequest<GetPDFExtendedPropertiesResult>(userData =>
            {
                // Only the project id and the source id reach the native call, together with the
                // three callbacks and userData.
                nvGetPDFExtendedProperties_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Gets extended Document properties for a Document source. This should match the extended properties in the NVivo client 
        /// if the Document source is not in edit mode.</para>
        /// <para>Queues a call to Slayer.GetDocumentExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDocumentExtendedProperties has returned. If the return code was successful the GetDocumentExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDocumentExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDocumentExtendedPropertiesResult> GetDocumentExtendedPropertiesAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return GetDocumentExtendedPropertiesAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets extended Document properties for a Document source. This should match the extended properties in the NVivo client 
        /// if the Document source is not in edit mode.</para>
        /// <para>Queues a call to Slayer.GetDocumentExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDocumentExtendedProperties has returned. If the return code was successful the GetDocumentExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDocumentExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDocumentExtendedPropertiesResult> GetDocumentExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Same shape as GetPDFExtendedPropertiesAsync: one string id and no native allocation.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetDocumentExtendedPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetDocumentExtendedPropertiesResult>;
            
            var task = ScheduleRequest<GetDocumentExtendedPropertiesResult>(userData =>
            {
                nvGetDocumentExtendedProperties_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Gets extended stream properties for a stream source. The source does not need to be in edit mode for this to work</para>
        /// <para>Queues a call to Slayer.GetStreamExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetStreamExtendedProperties has returned. If the return code was successful the GetStreamExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetStreamExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetStreamExtendedPropertiesResult> GetStreamExtendedPropertiesAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return GetStreamExtendedPropertiesAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets extended stream properties for a stream source. The source does not need to be in edit mode for this to work</para>
        /// <para>Queues a call to Slayer.GetStreamExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetStreamExtendedProperties has returned. If the return code was successful the GetStreamExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetStreamExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetStreamExtendedPropertiesResult> GetStreamExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Only the id string is forwarded. Nothing here checks whether the source is a stream
            // source.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetStreamExtendedPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetStreamExtendedPropertiesResult>;
            
            var task = ScheduleRequest<GetStreamExtendedPropertiesResult>(userData =>
            {
                nvGetStreamExtendedProperties_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Gets the extended properties for a dataset.</para>
        /// <para>Queues a call to Slayer.GetDatasetExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDatasetExtendedProperties has returned. If the return code was successful the GetDatasetExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDatasetExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDatasetExtendedPropertiesResult> GetDatasetExtendedPropertiesAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return GetDatasetExtendedPropertiesAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets the extended properties for a dataset.</para>
        /// <para>Queues a call to Slayer.GetDatasetExtendedProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDatasetExtendedProperties has returned. If the return code was successful the GetDatasetExtendedPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDatasetExtendedProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDatasetExtendedPropertiesResult> GetDatasetExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The dataset id is passed as a string, so nothing is released after scheduling.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetDatasetExtendedPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetDatasetExtendedPropertiesResult>;
            
            var task = ScheduleRequest<GetDatasetExtendedPropertiesResult>(userData =>
            {
                nvGetDatasetExtendedProperties_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Gets a page of data from the data source after sorting and filtering have been applied.</para>
        /// <para>Queues a call to Slayer.GetDatasetPage that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDatasetPage has returned. If the return code was successful the GetDatasetPageResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDatasetPage.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDatasetPageResult> GetDatasetPageAsync(string id, int rowsPerPage, int pageNumber, List<int> visibleColumnIndexes, List<ColumnSortDto> columnSorts, List<ColumnFilterDto> columnFilters)
        {
            // Convenience overload. All paging, sort and filter inputs are forwarded unchanged.
            return GetDatasetPageAsync(id, rowsPerPage, pageNumber, visibleColumnIndexes, columnSorts, columnFilters, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets a page of data from the data source after sorting and filtering have been applied.</para>
        /// <para>Queues a call to Slayer.GetDatasetPage that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetDatasetPage has returned. If the return code was successful the GetDatasetPageResult will have been set with any results.</para>
        /// <para>See also Slayer.GetDatasetPage.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetDatasetPageResult> GetDatasetPageAsync(string id, int rowsPerPage, int pageNumber, List<int> visibleColumnIndexes, List<ColumnSortDto> columnSorts, List<ColumnFilterDto> columnFilters, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempid = id;
            // rowsPerPage and pageNumber are copied as given. Zero or negative values are not
            // rejected here and reach the native call unchanged.
            int temprowsPerPage = rowsPerPage;
            int temppageNumber = pageNumber;
            // Three lists become native arrays, each through its own converter: column indexes as
            // an Int32 array, sorts and filters as their DTO arrays.
            IntPtr tempvisibleColumnIndexes = Conversions.Int32ArrayFromInt32List(visibleColumnIndexes);
            IntPtr tempcolumnSorts = Conversions.ColumnSortArrayFromColumnSortList(columnSorts);
            IntPtr tempcolumnFilters = Conversions.ColumnFilterArrayFromColumnFilterList(columnFilters);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetDatasetPageResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetDatasetPageResult>;
            
            var task = ScheduleRequest<GetDatasetPageResult>(userData =>
            {
                // rowsPerPage and pageNumber are both int, so swapping them compiles. Their order
                // must match nvGetDatasetPage_Async.
                nvGetDatasetPage_Async(_projectId, tempid, temprowsPerPage, temppageNumber, tempvisibleColumnIndexes, tempcolumnSorts, tempcolumnFilters, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // These three releases mirror the three conversions above, one for one. A new list
            // parameter needs both a conversion and a matching release.
            Conversions.ReleaseInt32Array(tempvisibleColumnIndexes);
            Conversions.ReleaseColumnSortArray(tempcolumnSorts);
            Conversions.ReleaseColumnFilterArray(tempcolumnFilters);
            
            return task;
        }

        /// <summary>
        /// <para>Updates a dataset column settings.</para>
        /// <para>Queues a call to Slayer.UpdateDatasetColumnSettings that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateDatasetColumnSettings has returned. If the return code was successful the UpdateDatasetColumnSettingsResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateDatasetColumnSettings.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateDatasetColumnSettingsResult> UpdateDatasetColumnSettingsAsync(string id, DatasetColumnSettingDto datasetColumnSetting, Dictionary<string, object> optionalArguments)
        {
            // Convenience overload. The setting and the dictionary are forwarded unchanged.
            return UpdateDatasetColumnSettingsAsync(id, datasetColumnSetting, optionalArguments, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Updates a dataset column settings.</para>
        /// <para>Queues a call to Slayer.UpdateDatasetColumnSettings that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateDatasetColumnSettings has returned. If the return code was successful the UpdateDatasetColumnSettingsResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateDatasetColumnSettings.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateDatasetColumnSettingsResult> UpdateDatasetColumnSettingsAsync(string id, DatasetColumnSettingDto datasetColumnSetting, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempid = id;
            // The column setting is the only DTO marshalled. It is released through
            // DatasetColumnSettingDto.ReleaseStruct after scheduling.
            IntPtr tempdatasetColumnSetting = datasetColumnSetting.AsStruct();
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<UpdateDatasetColumnSettingsResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<UpdateDatasetColumnSettingsResult>;
            
            var task = ScheduleRequest<UpdateDatasetColumnSettingsResult>(userData =>
            {
                nvUpdateDatasetColumnSettings_Async(_projectId, tempid, tempdatasetColumnSetting, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            DatasetColumnSettingDto.ReleaseStruct(tempdatasetColumnSetting);
            
            return task;
        }

        /// <summary>
        /// <para>Fetches data from NVivo. If there is no data cached locally, NVivo will contact the server. Slayer notifies the progress updates to update the progress bar.</para>
        /// <para>Queues a call to Slayer.FetchData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FetchData has returned. If the return code was successful the FetchDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FetchData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FetchDataResult> FetchDataAsync(string id)
        {
            // Convenience overload. It passes no progress sink, so any progress the native side
            // reports is not observed by this caller.
            return FetchDataAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Fetches data from NVivo. If there is no data cached locally, NVivo will contact the server. Slayer notifies the progress updates to update the progress bar.</para>
        /// <para>Queues a call to Slayer.FetchData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FetchData has returned. If the return code was successful the FetchDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FetchData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FetchDataResult> FetchDataAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Only the id string is forwarded. The progress sink given here goes to
            // ScheduleRequest together with updateCallback.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<FetchDataResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<FetchDataResult>;
            
            var task = ScheduleRequest<FetchDataResult>(userData =>
            {
                nvFetchData_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Fetches waveform data from NVivo. If there is no data cached locally, NVivo will contact the server. Slayer notifies the progress updates to update the progress bar.</para>
        /// <para>Queues a call to Slayer.FetchWaveformData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FetchWaveformData has returned. If the return code was successful the FetchWaveformDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FetchWaveformData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FetchWaveformDataResult> FetchWaveformDataAsync(string id)
        {
            // Convenience overload. Like FetchDataAsync, it passes no progress sink.
            return FetchWaveformDataAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Fetches waveform data from NVivo. If there is no data cached locally, NVivo will contact the server. Slayer notifies the progress updates to update the progress bar.</para>
        /// <para>Queues a call to Slayer.FetchWaveformData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FetchWaveformData has returned. If the return code was successful the FetchWaveformDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FetchWaveformData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FetchWaveformDataResult> FetchWaveformDataAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // Same shape as FetchDataAsync with a different native entry point and result type. No
            // native memory is allocated.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<FetchWaveformDataResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<FetchWaveformDataResult>;
            
            var task = ScheduleRequest<FetchWaveformDataResult>(userData =>
            {
                nvFetchWaveformData_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Queues a call to Slayer.FinishedFetchingData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FinishedFetchingData has returned. If the return code was successful the FinishedFetchingDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FinishedFetchingData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FinishedFetchingDataResult> FinishedFetchingDataAsync(string url)
        {
            // Convenience overload with no token and no progress sink.
            return FinishedFetchingDataAsync(url, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Queues a call to Slayer.FinishedFetchingData that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.FinishedFetchingData has returned. If the return code was successful the FinishedFetchingDataResult will have been set with any results.</para>
        /// <para>See also Slayer.FinishedFetchingData.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<FinishedFetchingDataResult> FinishedFetchingDataAsync(string url, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // This request is keyed by url rather than by an id, and the url is passed through as
            // a string.
            ThrowIfDisposed();
            string tempurl = url;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<FinishedFetchingDataResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<FinishedFetchingDataResult>;
            
            var task = ScheduleRequest<FinishedFetchingDataResult>(userData =>
            {
                nvFinishedFetchingData_Async(_projectId, tempurl, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Enters edit mode on the specified source.</para>
        /// <para>Queues a call to Slayer.EnterEditMode that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.EnterEditMode has returned. If the return code was successful the EnterEditModeResult will have been set with any results.</para>
        /// <para>See also Slayer.EnterEditMode.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<EnterEditModeResult> EnterEditModeAsync(string id, Dictionary<string, object> optionalArguments)
        {
            // Convenience overload. The dictionary is forwarded unchanged.
            return EnterEditModeAsync(id, optionalArguments, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Enters edit mode on the specified source.</para>
        /// <para>Queues a call to Slayer.EnterEditMode that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.EnterEditMode has returned. If the return code was successful the EnterEditModeResult will have been set with any results.</para>
        /// <para>See also Slayer.EnterEditMode.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<EnterEditModeResult> EnterEditModeAsync(string id, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            string tempid = id;
            // The optional-arguments dictionary is the only input converted to native form. id
            // stays a managed string.
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<EnterEditModeResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<EnterEditModeResult>;
            
            var task = ScheduleRequest<EnterEditModeResult>(userData =>
            {
                nvEnterEditMode_Async(_projectId, tempid, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Leave edit mode on the specified source.</para>
        /// <para>Queues a call to Slayer.LeaveEditMode that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.LeaveEditMode has returned. If the return code was successful the LeaveEditModeResult will have been set with any results.</para>
        /// <para>See also Slayer.LeaveEditMode.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<LeaveEditModeResult> LeaveEditModeAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return LeaveEditModeAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Leave edit mode on the specified source.</para>
        /// <para>Queues a call to Slayer.LeaveEditMode that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.LeaveEditMode has returned. If the return code was successful the LeaveEditModeResult will have been set with any results.</para>
        /// <para>See also Slayer.LeaveEditMode.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<LeaveEditModeResult> LeaveEditModeAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // LeaveEditModeAsync takes only the id and no optional arguments. The native call
            // receives nothing else from the caller.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<LeaveEditModeResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<LeaveEditModeResult>;
            
            var task = ScheduleRequest<LeaveEditModeResult>(userData =>
            {
                nvLeaveEditMode_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Gets the source with the given guid.</para>
        /// <para>Queues a call to Slayer.GetSource that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetSource has returned. If the return code was successful the GetSourceResult will have been set with any results.</para>
        /// <para>See also Slayer.GetSource.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetSourceResult> GetSourceAsync(string guid)
        {
            // Convenience overload with no token and no progress sink.
            return GetSourceAsync(guid, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Gets the source with the given guid.</para>
        /// <para>Queues a call to Slayer.GetSource that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetSource has returned. If the return code was successful the GetSourceResult will have been set with any results.</para>
        /// <para>See also Slayer.GetSource.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetSourceResult> GetSourceAsync(string guid, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // The guid is passed as a string with no format check here. Any string, including an
            // empty one, reaches the native call as given.
            string tempguid = guid;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetSourceResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetSourceResult>;
            
            var task = ScheduleRequest<GetSourceResult>(userData =>
            {
                nvGetSource_Async(_projectId, tempguid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Returns the properties of the given Source, used to populate its properties dialog on the client.</para>
        /// <para>Queues a call to Slayer.GetSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetSourceProperties has returned. If the return code was successful the GetSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetSourcePropertiesResult> GetSourcePropertiesAsync(string documentId)
        {
            // Convenience overload with no token and no progress sink.
            return GetSourcePropertiesAsync(documentId, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Returns the properties of the given Source, used to populate its properties dialog on the client.</para>
        /// <para>Queues a call to Slayer.GetSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetSourceProperties has returned. If the return code was successful the GetSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetSourcePropertiesResult> GetSourcePropertiesAsync(string documentId, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // documentId is forwarded as a string. Nothing here checks its form.
            ThrowIfDisposed();
            string tempdocumentId = documentId;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetSourcePropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetSourcePropertiesResult>;
            
            var task = ScheduleRequest<GetSourcePropertiesResult>(userData =>
            {
                nvGetSourceProperties_Async(_projectId, tempdocumentId, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>Returns the properties of the documents specified.</para>
        /// <para>Queues a call to Slayer.GetMultipleSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetMultipleSourceProperties has returned. If the return code was successful the GetMultipleSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetMultipleSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetMultipleSourcePropertiesResult> GetMultipleSourcePropertiesAsync(List<string> documentIds)
        {
            // Convenience overload. The list is forwarded unchanged.
            return GetMultipleSourcePropertiesAsync(documentIds, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Returns the properties of the documents specified.</para>
        /// <para>Queues a call to Slayer.GetMultipleSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetMultipleSourceProperties has returned. If the return code was successful the GetMultipleSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetMultipleSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetMultipleSourcePropertiesResult> GetMultipleSourcePropertiesAsync(List<string> documentIds, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // The id list is converted to a native string array. This is the same conversion and
            // release pair that CreateShortcutsAsync uses.
            IntPtr tempdocumentIds = Conversions.StringArrayFromStringList(documentIds);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetMultipleSourcePropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetMultipleSourcePropertiesResult>;
            
            var task = ScheduleRequest<GetMultipleSourcePropertiesResult>(userData =>
            {
                nvGetMultipleSourceProperties_Async(_projectId, tempdocumentIds, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // This releases the array created above, once, after ScheduleRequest returns.
            Conversions.ReleaseStringArray(tempdocumentIds);
            
            return task;
        }

        /// <summary>
        /// <para>Updates a stream source with the given propeties. StreamSource properties are not persisted until LeaveEditMode is called with the save action.</para>
        /// <para>Queues a call to Slayer.UpdateStreamSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateStreamSourceProperties has returned. If the return code was successful the UpdateStreamSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateStreamSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateStreamSourcePropertiesResult> UpdateStreamSourcePropertiesAsync(BusinessObjectIdDto id, Dictionary<string, object> optionalArguments)
        {
            // Convenience overload. The id and dictionary are forwarded unchanged.
            return UpdateStreamSourcePropertiesAsync(id, optionalArguments, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Updates a stream source with the given propeties. StreamSource properties are not persisted until LeaveEditMode is called with the save action.</para>
        /// <para>Queues a call to Slayer.UpdateStreamSourceProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateStreamSourceProperties has returned. If the return code was successful the UpdateStreamSourcePropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateStreamSourceProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateStreamSourcePropertiesResult> UpdateStreamSourcePropertiesAsync(BusinessObjectIdDto id, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Here the id is a BusinessObjectIdDto marshalled into a struct, not a plain string as
            // in the getters. It must be released through BusinessObjectIdDto.ReleaseStruct.
            IntPtr tempid = id.AsStruct();
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<UpdateStreamSourcePropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<UpdateStreamSourcePropertiesResult>;
            
            var task = ScheduleRequest<UpdateStreamSourcePropertiesResult>(userData =>
            {
                nvUpdateStreamSourceProperties_Async(_projectId, tempid, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            BusinessObjectIdDto.ReleaseStruct(tempid);
            
            return task;
        }

        /// <summary>
        /// <para>Changes whether a NVivoSource will be embedded or linked. When changing from embedded to linked the file being embedded should also be specified.</para>
        /// <para>Queues a call to Slayer.LinkOrEmbedStreamSource that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.LinkOrEmbedStreamSource has returned. If the return code was successful the LinkOrEmbedStreamSourceResult will have been set with any results.</para>
        /// <para>See also Slayer.LinkOrEmbedStreamSource.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<LinkOrEmbedStreamSourceResult> LinkOrEmbedStreamSourceAsync(BusinessObjectIdDto id, bool embedded, string filePath, Dictionary<string, object> optionalArguments)
        {
            // Convenience overload. All four inputs are forwarded unchanged.
            return LinkOrEmbedStreamSourceAsync(id, embedded, filePath, optionalArguments, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>Changes whether a NVivoSource will be embedded or linked. When changing from embedded to linked the file being embedded should also be specified.</para>
        /// <para>Queues a call to Slayer.LinkOrEmbedStreamSource that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.LinkOrEmbedStreamSource has returned. If the return code was successful the LinkOrEmbedStreamSourceResult will have been set with any results.</para>
        /// <para>See also Slayer.LinkOrEmbedStreamSource.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<LinkOrEmbedStreamSourceResult> LinkOrEmbedStreamSourceAsync(BusinessObjectIdDto id, bool embedded, string filePath, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            IntPtr tempid = id.AsStruct();
            // embedded and filePath are both passed on whatever their values. Nothing here checks
            // which combination of the two is supplied.
            bool tempembedded = embedded;
            string tempfilePath = filePath;
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<LinkOrEmbedStreamSourceResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<LinkOrEmbedStreamSourceResult>;
            
            var task = ScheduleRequest<LinkOrEmbedStreamSourceResult>(userData =>
            {
                nvLinkOrEmbedStreamSource_Async(_projectId, tempid, tempembedded, tempfilePath, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // The id struct is the only DTO allocation here and is released once.
            BusinessObjectIdDto.ReleaseStruct(tempid);
            
            return task;
        }

        /// <summary>
        /// <para>This function used to retrieve all the specific details of an external source.</para>
        /// <para>Queues a call to Slayer.GetExternalProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetExternalProperties has returned. If the return code was successful the GetExternalPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetExternalProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetExternalPropertiesResult> GetExternalPropertiesAsync(string id)
        {
            // Convenience overload with no token and no progress sink.
            return GetExternalPropertiesAsync(id, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>This function used to retrieve all the specific details of an external source.</para>
        /// <para>Queues a call to Slayer.GetExternalProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.GetExternalProperties has returned. If the return code was successful the GetExternalPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.GetExternalProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<GetExternalPropertiesResult> GetExternalPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress)
        {
            // The external source id is a plain string, so nothing is allocated or released.
            ThrowIfDisposed();
            string tempid = id;
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<GetExternalPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<GetExternalPropertiesResult>;
            
            var task = ScheduleRequest<GetExternalPropertiesResult>(userData =>
            {
                nvGetExternalProperties_Async(_projectId, tempid, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            return task;
        }

        /// <summary>
        /// <para>This function used to update specific details of an external source.</para>
        /// <para>Queues a call to Slayer.UpdateExternalProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateExternalProperties has returned. If the return code was successful the UpdateExternalPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateExternalProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateExternalPropertiesResult> UpdateExternalPropertiesAsync(BusinessObjectIdDto id, ExternalPropertiesDto externalProperties)
        {
            // Convenience overload with no token and no progress sink.
            return UpdateExternalPropertiesAsync(id, externalProperties, CancellationToken.None, null);
        }
        
        /// <summary>
        /// <para>This function used to update specific details of an external source.</para>
        /// <para>Queues a call to Slayer.UpdateExternalProperties that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.UpdateExternalProperties has returned. If the return code was successful the UpdateExternalPropertiesResult will have been set with any results.</para>
        /// <para>See also Slayer.UpdateExternalProperties.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<UpdateExternalPropertiesResult> UpdateExternalPropertiesAsync(BusinessObjectIdDto id, ExternalPropertiesDto externalProperties, CancellationToken cancellationToken, IProgress<int> progress)
        {
            ThrowIfDisposed();
            // Two native structs are created here: the id and the external properties. Each goes
            // back through its own DTO type's ReleaseStruct below.
            IntPtr tempid = id.AsStruct();
            IntPtr tempexternalProperties = externalProperties.AsStruct();
            InternalStartCallback startCallback = this.ExecuteStartCallback;
            InternalCompletionCallback completionCallback = this.ExecuteCompletion<UpdateExternalPropertiesResult>;
            InternalUpdateCallback updateCallback = this.ExecuteProgressUpdate<UpdateExternalPropertiesResult>;
            
            var task = ScheduleRequest<UpdateExternalPropertiesResult>(userData =>
            {
                // tempid and tempexternalProperties are both IntPtr. Their order must match
                // nvUpdateExternalProperties_Async, because swapping them compiles.
                nvUpdateExternalProperties_Async(_projectId, tempid, tempexternalProperties, startCallback, updateCallback, completionCallback, userData);
                return;
            }, completionCallback, updateCallback, cancellationToken, progress).Task;

            // The structs are released in the order they were created, each exactly once.
            BusinessObjectIdDto.ReleaseStruct(tempid);
            ExternalPropertiesDto.ReleaseStruct(tempexternalProperties);
            
            return task;
        }

        /// <summary>
        /// <para>Links a memo to a NVivo business object.</para>
        /// <para>Queues a call to Slayer.LinkMemo that actually initiates the operation.</para>
        /// <para>The task will complete after the call to Slayer.LinkMemo has returned. If the return code was successful the LinkMemoResult will have been set with any results.</para>
        /// <para>See also Slayer.LinkMemo.</para>
        /// <para>If called on a thread with no registered callbacks then this will throw an exception.</para>
        /// </summary>
        public Task<LinkMemoResult> LinkMemoAsync(BusinessObjectIdDto businessObjectId, BusinessObjectIdDto memoId)
        {
            // businessObjectId and memoId share one type, so swapping them compiles. The order
            // must be kept when forwarding.
            return LinkMemoAsync(businessObjectId, memoId, CancellationToken.None, null);
        }
    }
}
