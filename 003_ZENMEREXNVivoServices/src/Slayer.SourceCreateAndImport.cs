/*
 * Creates and imports sources (documents, video, audio, memos, external items, PDFs and streams)
 * and updates documents, each through a native asynchronous call. Each full overload checks
 * disposal, converts DTOs, lists and dictionaries to native pointers, builds the start, update and
 * completion delegates, and passes a work action taking userData to ScheduleRequest, whose Task it
 * returns. Pointers from AsStruct and the list conversions are handed to their release functions
 * after ScheduleRequest returns. Each short overload forwards to its full overload with
 * CancellationToken.None and a null progress reporter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;
namespace ZENMEREX.NVivo.Services
{
    public partial class Slayer : ISourceService
    {
        /// <summary>
        /// Forwards to the full overload with CancellationToken.None and null progress;
        /// optionalArguments is passed on unchanged.
        /// </summary>
        public Task<CreateDocumentResult> CreateDocumentAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments)
        {
            return CreateDocumentAsync(generalProperties, data, absoluteName, classification, optionalArguments, CancellationToken.None, null);
        }
        public Task<CreateDocumentResult> CreateDocumentAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            // The three DTO conversions here each match a ReleaseStruct call after scheduling,
            // made in the same order.
            IntPtr tempgeneralProperties = generalProperties.AsStruct();
            IntPtr tempdata = data.AsStruct();
            bool tempabsoluteName = absoluteName;
            IntPtr tempclassification = classification.AsStruct();
            // The optional-argument dictionary is converted by Conversions rather than by a DTO
            // method and goes to the native call as one more pointer.
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateDocumentResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateDocumentResult>);
            // absoluteName is a plain bool copied into a local and passed through as-is, and
            // _projectId is read when the work runs.
            Action<IntPtr> work = (userData) => nvCreateDocument_Async(_projectId, tempgeneralProperties, tempdata, tempabsoluteName, tempclassification, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateDocumentResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Runs after ScheduleRequest has returned, releasing the general-properties, data and
            // classification structs created above.
            GeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
            DataSourceDto.ReleaseStruct(tempdata);
            ClassificationAttributeValuesDto.ReleaseStruct(tempclassification);
            return result;
        }
        public Task<CreateVideoResult> CreateVideoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification)
        {
            return CreateVideoAsync(generalProperties, data, absoluteName, classification, CancellationToken.None, null);
        }
        /// <summary>
        /// Same argument shape as CreateDocumentAsync except for the missing optional-argument
        /// dictionary; only the native entry point and result type differ.
        /// </summary>
        public Task<CreateVideoResult> CreateVideoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            IntPtr tempgeneralProperties = generalProperties.AsStruct();
            IntPtr tempdata = data.AsStruct();
            bool tempabsoluteName = absoluteName;
            IntPtr tempclassification = classification.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateVideoResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateVideoResult>);
            Action<IntPtr> work = (userData) => nvCreateVideo_Async(_projectId, tempgeneralProperties, tempdata, tempabsoluteName, tempclassification, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateVideoResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            GeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
            DataSourceDto.ReleaseStruct(tempdata);
            ClassificationAttributeValuesDto.ReleaseStruct(tempclassification);
            return result;
        }
        public Task<CreateAudioResult> CreateAudioAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification)
        {
            return CreateAudioAsync(generalProperties, data, absoluteName, classification, CancellationToken.None, null);
        }
        /// <summary>
        /// Mirrors CreateVideoAsync argument for argument, differing only in the native call and
        /// the result type.
        /// </summary>
        public Task<CreateAudioResult> CreateAudioAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            IntPtr tempgeneralProperties = generalProperties.AsStruct();
            IntPtr tempdata = data.AsStruct();
            bool tempabsoluteName = absoluteName;
            IntPtr tempclassification = classification.AsStruct();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateAudioResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateAudioResult>);
            Action<IntPtr> work = (userData) => nvCreateAudio_Async(_projectId, tempgeneralProperties, tempdata, tempabsoluteName, tempclassification, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateAudioResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            GeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
            DataSourceDto.ReleaseStruct(tempdata);
            ClassificationAttributeValuesDto.ReleaseStruct(tempclassification);
            return result;
        }
        public Task<CreateMemoResult> CreateMemoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments)
        {
            return CreateMemoAsync(generalProperties, data, absoluteName, classification, optionalArguments, CancellationToken.None, null);
        }
        /// <summary>
        /// Takes the same arguments as CreateDocumentAsync, including the optional-argument
        /// dictionary, and differs only in the native call and the result type.
        /// </summary>
        public Task<CreateMemoResult> CreateMemoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            IntPtr tempgeneralProperties = generalProperties.AsStruct();
            IntPtr tempdata = data.AsStruct();
            bool tempabsoluteName = absoluteName;
            IntPtr tempclassification = classification.AsStruct();
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateMemoResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateMemoResult>);
            Action<IntPtr> work = (userData) => nvCreateMemo_Async(_projectId, tempgeneralProperties, tempdata, tempabsoluteName, tempclassification, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateMemoResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            GeneralPropertiesDto.ReleaseStruct(tempgeneralProperties);
            DataSourceDto.ReleaseStruct(tempdata);
            ClassificationAttributeValuesDto.ReleaseStruct(tempclassification);
            return result;
        }
        public Task<CreateExternalResult> CreateExternalAsync(ExternalPropertiesDto externalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments)
        {
            return CreateExternalAsync(externalProperties, data, absoluteName, classification, optionalArguments, CancellationToken.None, null);
        }
        /// <summary>
        /// Like CreateDocumentAsync, but the first argument is an ExternalPropertiesDto, so it is
        /// converted and released through that type's own AsStruct and ReleaseStruct.
        /// </summary>
        public Task<CreateExternalResult> CreateExternalAsync(ExternalPropertiesDto externalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string, Object> optionalArguments, CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            IntPtr tempexternalProperties = externalProperties.AsStruct();
            IntPtr tempdata = data.AsStruct();
            bool tempabsoluteName = absoluteName;
            IntPtr tempclassification = classification.AsStruct();
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<CreateExternalResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<CreateExternalResult>);
            Action<IntPtr> work = (userData) => nvCreateExternal_Async(_projectId, tempexternalProperties, tempdata, tempabsoluteName, tempclassification, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<CreateExternalResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // ExternalPropertiesDto.ReleaseStruct must match the type that created the pointer on
            // the first conversion line; using GeneralPropertiesDto here would pair the wrong
            // release with it.
            ExternalPropertiesDto.ReleaseStruct(tempexternalProperties);
            DataSourceDto.ReleaseStruct(tempdata);
            ClassificationAttributeValuesDto.ReleaseStruct(tempclassification);
            return result;
        }
        public Task<ImportFileRequestResult> ImportFileRequestAsync()
        {
            return ImportFileRequestAsync(CancellationToken.None,null);
        }
        /// <summary>
        /// Takes no input apart from the token and progress reporter, so the native call receives
        /// only the project id and the callbacks, and nothing needs to be released.
        /// </summary>
        public Task<ImportFileRequestResult> ImportFileRequestAsync(CancellationToken cancellationToken, IProgress<int>progress)
        {
            ThrowIfDisposed();
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ImportFileRequestResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ImportFileRequestResult>);
            Action<IntPtr> work = (userData) => nvImportFileRequest_Async(_projectId, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<ImportFileRequestResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            return result;
        }

        public Task<UpdateDocumentResult> UpdateDocumentAsync(string url, BusinessObjectIdDto id, DocumentPropertiesDto properties, List<ReferenceRangeIdDto> referencesUpdated, List<ReferenceRangeDto> referencesInserted, List<string> referencesDeleted, Dictionary<string, Object> optionalArguments) 
        {
            return UpdateDocumentAsync(url, id, properties, referencesUpdated, referencesInserted, referencesDeleted, optionalArguments, CancellationToken.None, null);
        }
        /// <summary>
        /// Updates an existing document addressed by url and an id DTO, together with separate
        /// lists of updated, inserted and deleted reference ranges.
        /// </summary>
        public Task<UpdateDocumentResult> UpdateDocumentAsync(string url, BusinessObjectIdDto id, DocumentPropertiesDto properties, List<ReferenceRangeIdDto> referencesUpdated, List<ReferenceRangeDto> referencesInserted, List<string> referencesDeleted, Dictionary<string, Object> optionalArguments, CancellationToken cancellationToken, IProgress<int>progress) 
        {
            ThrowIfDisposed();
            string tempurl = url;
            IntPtr tempid = id.AsStruct();
            IntPtr tempproperties = properties.AsStruct();
            // Each list has its own converter, and each resulting pointer needs the matching
            // release function below: the updated list carries range ids, the inserted list
            // carries full ranges, and the deleted list carries plain id strings.
            IntPtr tempreferencesUpdated = Conversions.ReferenceRangeIdArrayFromReferenceRangeIdList(referencesUpdated);
            IntPtr tempreferencesInserted = Conversions.ReferenceRangeArrayFromReferenceRangeList(referencesInserted);
            IntPtr tempreferencesDeleted = Conversions.StringArrayFromStringList(referencesDeleted);
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<UpdateDocumentResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<UpdateDocumentResult>);
            Action<IntPtr> work = (userData) => nvUpdateDocument_Async(_projectId, tempurl, tempid, tempproperties, tempreferencesUpdated, tempreferencesInserted, tempreferencesDeleted, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<UpdateDocumentResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Releases the id and properties structs, then the three reference arrays, in creation
            // order, each through the function that matches its converter.
            BusinessObjectIdDto.ReleaseStruct(tempid);
            DocumentPropertiesDto.ReleaseStruct(tempproperties);
            Conversions.ReleaseReferenceRangeIdArray(tempreferencesUpdated);
            Conversions.ReleaseReferenceRangeArray(tempreferencesInserted);
            Conversions.ReleaseStringArray(tempreferencesDeleted);
            return result;
        }

        public Task<ImportPDFResult> ImportPDFAsync(string url, string name, BusinessObjectIdDto owner, Int64 checksum, string password) 
        {
            return ImportPDFAsync(url, name, owner, checksum, password, CancellationToken.None, null);
        }
        /// <summary>
        /// Only the owner id needs a native struct; url, name and password stay managed strings,
        /// and the Int64 checksum is copied by value.
        /// </summary>
        public Task<ImportPDFResult> ImportPDFAsync(string url, string name, BusinessObjectIdDto owner, Int64 checksum, string password, CancellationToken cancellationToken, IProgress<int>progress) 
        {
            ThrowIfDisposed();
            string tempurl = url;
            string tempname = name;
            IntPtr tempowner = owner.AsStruct();
            Int64 tempchecksum = checksum;
            string temppassword = password;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ImportPDFResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ImportPDFResult>);
            Action<IntPtr> work = (userData) => nvImportPDF_Async(_projectId, tempurl, tempname, tempowner, tempchecksum, temppassword, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<ImportPDFResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // The only release here, because owner is the only argument converted to a native
            // pointer.
            BusinessObjectIdDto.ReleaseStruct(tempowner);
            return result;
        }

        public Task<ImportDocumentResult> ImportDocumentAsync(string url, string name, BusinessObjectIdDto owner, DocumentPropertiesDto properties, Dictionary<string, Object> optionalArguments) 
        {
            return ImportDocumentAsync(url, name, owner, properties, optionalArguments, CancellationToken.None, null);
        }
        /// <summary>
        /// Imports a document from url under the given name and owner, with document properties and
        /// optional arguments.
        /// </summary>
        public Task<ImportDocumentResult> ImportDocumentAsync(string url, string name, BusinessObjectIdDto owner, DocumentPropertiesDto properties, Dictionary<string, Object> optionalArguments, CancellationToken cancellationToken, IProgress<int>progress) 
        {
            ThrowIfDisposed();
            string tempurl = url;
            string tempname = name;
            IntPtr tempowner = owner.AsStruct();
            IntPtr tempproperties = properties.AsStruct();
            IntPtr temp_optionalArguments = Conversions.DictionaryToCStruct(optionalArguments);
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ImportDocumentResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ImportDocumentResult>);
            Action<IntPtr> work = (userData) => nvImportDocument_Async(_projectId, tempurl, tempname, tempowner, tempproperties, temp_optionalArguments, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<ImportDocumentResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Releases the owner and properties structs; url and name were never converted, so
            // they have nothing to release.
            BusinessObjectIdDto.ReleaseStruct(tempowner);
            DocumentPropertiesDto.ReleaseStruct(tempproperties);
            return result;
        }

        public Task<ImportStreamResult> ImportStreamAsync(string url, string name, BusinessObjectIdDto owner, int type, int duration, UInt64 size, Int64 checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl) 
        {
            return ImportStreamAsync(url, name, owner, type, duration, size, checksum, currentTime, compoundRegion, hiddenTranscriptProperties, waveformUrl, CancellationToken.None, null);
        }
        /// <summary>
        /// All scalar and string arguments are copied into locals that the work lambda captures,
        /// and owner is the only one converted to a native pointer.
        /// </summary>
        public Task<ImportStreamResult> ImportStreamAsync(string url, string name, BusinessObjectIdDto owner, int type, int duration, UInt64 size, Int64 checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, CancellationToken cancellationToken, IProgress<int>progress) 
        {
            ThrowIfDisposed();
            string tempurl = url;
            string tempname = name;
            IntPtr tempowner = owner.AsStruct();
            int temptype = type;
            int tempduration = duration;
            UInt64 tempsize = size;
            Int64 tempchecksum = checksum;
            int tempcurrentTime = currentTime;
            string tempcompoundRegion = compoundRegion;
            string temphiddenTranscriptProperties = hiddenTranscriptProperties;
            string tempwaveformUrl = waveformUrl;
            InternalStartCallback startCallback = new InternalStartCallback(ExecuteStartCallback);
            InternalCompletionCallback completionCallback = new InternalCompletionCallback(ExecuteCompletion<ImportStreamResult>);
            InternalUpdateCallback updateCallback = new InternalUpdateCallback(ExecuteProgressUpdate<ImportStreamResult>);
            Action<IntPtr> work = (userData) => nvImportStream_Async(_projectId, tempurl, tempname, tempowner, temptype, tempduration, tempsize, tempchecksum, tempcurrentTime, tempcompoundRegion, temphiddenTranscriptProperties, tempwaveformUrl, startCallback, updateCallback, completionCallback, userData);
            var result = ScheduleRequest<ImportStreamResult>(work, completionCallback, updateCallback, cancellationToken, progress).Task;
            // Matches the single AsStruct call on owner; the other ten arguments need no release.
            BusinessObjectIdDto.ReleaseStruct(tempowner);
            return result;
        }

        /// <summary>
        /// Takes the same stream metadata as ImportStreamAsync but a sourcePath instead of a url,
        /// and forwards with CancellationToken.None and a null progress reporter.
        /// </summary>
        public Task<ImportStreamAsExternalLinkResult> ImportStreamAsExternalLinkAsync(string sourcePath, string name, BusinessObjectIdDto owner, int type, int duration, UInt64 size, Int64 checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl) 
        {
            return ImportStreamAsExternalLinkAsync(sourcePath, name, owner, type, duration, size, checksum, currentTime, compoundRegion, hiddenTranscriptProperties, waveformUrl, CancellationToken.None, null);
        }
    }
}
