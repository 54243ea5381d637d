/*
 * Declares source-level operations that ISlayerProject inherits, so a project opened through
 * IStackServices.OpenProject exposes them directly. Each operation comes as two overloads
 * returning the same Task-wrapped result type; the longer one appends a CancellationToken and an
 * IProgress<int>. Objects are addressed in two ways: some calls take a plain string id, guid or
 * url, others a BusinessObjectIdDto, so callers must supply whichever form each call declares.
 * Extra settings travel in Dictionary<string,object> optionalArguments, whose keys and value types
 * the contract leaves open. Several members are marked Obsolete with warning-only severity.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public interface ISourceService
    {
        /// <summary>
        /// CreateDocumentAsync and CreateMemoAsync share one parameter list: general properties,
        /// the data payload, the absoluteName flag, classification attribute values and an
        /// optionalArguments dictionary.
        /// </summary>
        Task<CreateDocumentResult> CreateDocumentAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments);
        Task<CreateDocumentResult> CreateDocumentAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Video and audio creation take the same first four parameters as document creation but no
        /// optionalArguments dictionary, so extra settings cannot be passed through these calls.
        /// </summary>
        Task<CreateVideoResult> CreateVideoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification);
        Task<CreateVideoResult> CreateVideoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, CancellationToken cancellationToken, IProgress<int> progress);
        Task<CreateAudioResult> CreateAudioAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification);
        Task<CreateAudioResult> CreateAudioAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, CancellationToken cancellationToken, IProgress<int> progress);
        Task<CreateMemoResult> CreateMemoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments);
        Task<CreateMemoResult> CreateMemoAsync(GeneralPropertiesDto generalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// External items take an ExternalPropertiesDto in place of GeneralPropertiesDto.
        /// UpdateExternalPropertiesAsync accepts the same ExternalPropertiesDto type, so one value
        /// shape serves both creation and update.
        /// </summary>
        Task<CreateExternalResult> CreateExternalAsync(ExternalPropertiesDto externalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments);
        Task<CreateExternalResult> CreateExternalAsync(ExternalPropertiesDto externalProperties, DataSourceDto data, bool absoluteName, ClassificationAttributeValuesDto classification, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// This is the only non-obsolete source operation that takes no arguments, so everything it
        /// yields comes back solely in ImportFileRequestResult.
        /// </summary>
        Task<ImportFileRequestResult> ImportFileRequestAsync();
        Task<ImportFileRequestResult> ImportFileRequestAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// UpdateDocumentAsync splits reference changes into three lists: updates as
        /// ReferenceRangeIdDto, insertions as ReferenceRangeDto and deletions as plain string ids.
        /// The url and the BusinessObjectIdDto are separate parameters, so content location and
        /// object identity are passed independently.
        /// </summary>
        Task<UpdateDocumentResult> UpdateDocumentAsync(string url, BusinessObjectIdDto id, DocumentPropertiesDto properties, List<ReferenceRangeIdDto> referencesUpdated, List<ReferenceRangeDto> referencesInserted, List<string> referencesDeleted, Dictionary<string,object> optionalArguments);
        Task<UpdateDocumentResult> UpdateDocumentAsync(string url, BusinessObjectIdDto id, DocumentPropertiesDto properties, List<ReferenceRangeIdDto> referencesUpdated, List<ReferenceRangeDto> referencesInserted, List<string> referencesDeleted, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// ImportPDFAsync is the only import here that carries a password string. Its checksum is a
        /// signed long, the same type ImportStreamAsync and ImportStreamAsExternalLinkAsync use.
        /// </summary>
        Task<ImportPDFResult> ImportPDFAsync(string url, string name, BusinessObjectIdDto owner, long checksum, string password);
        Task<ImportPDFResult> ImportPDFAsync(string url, string name, BusinessObjectIdDto owner, long checksum, string password, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Document import takes DocumentPropertiesDto, the same type UpdateDocumentAsync accepts,
        /// and an owner given as a BusinessObjectIdDto rather than a string.
        /// </summary>
        Task<ImportDocumentResult> ImportDocumentAsync(string url, string name, BusinessObjectIdDto owner, DocumentPropertiesDto properties, Dictionary<string,object> optionalArguments);
        Task<ImportDocumentResult> ImportDocumentAsync(string url, string name, BusinessObjectIdDto owner, DocumentPropertiesDto properties, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// ImportStreamAsync passes media details as separate scalars: type, duration and
        /// currentTime as int, size as unsigned ulong and checksum as signed long, followed by
        /// three strings. Because size is ulong, a negative size cannot be expressed.
        /// </summary>
        Task<ImportStreamResult> ImportStreamAsync(string url, string name, BusinessObjectIdDto owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl);
        Task<ImportStreamResult> ImportStreamAsync(string url, string name, BusinessObjectIdDto owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// This has the same signature as ImportStreamAsync except that the first parameter is
        /// named sourcePath instead of url. Every other parameter keeps its type and position, so a
        /// caller can switch between the two by changing the method and that first value.
        /// </summary>
        Task<ImportStreamAsExternalLinkResult> ImportStreamAsExternalLinkAsync(string sourcePath, string name, BusinessObjectIdDto owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl);
        Task<ImportStreamAsExternalLinkResult> ImportStreamAsExternalLinkAsync(string sourcePath, string name, BusinessObjectIdDto owner, int type, int duration, ulong size, long checksum, int currentTime, string compoundRegion, string hiddenTranscriptProperties, string waveformUrl, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Dataset import adds an int dataSourceType and a List&lt;ImportDatasetColumnDto&gt;. A
        /// List keeps insertion order, so the columns reach the implementer in the order the caller
        /// built them.
        /// </summary>
        Task<ImportDatasetResult> ImportDatasetAsync(string url, string name, BusinessObjectIdDto owner, int dataSourceType, List<ImportDatasetColumnDto> columnList, Dictionary<string,object> optionalArguments);
        Task<ImportDatasetResult> ImportDatasetAsync(string url, string name, BusinessObjectIdDto owner, int dataSourceType, List<ImportDatasetColumnDto> columnList, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The extended-property getters for PDF, document, stream and dataset sources each take
        /// only a string id and differ in result type, so the caller picks the getter whose result
        /// type fits the source.
        /// </summary>
        Task<GetPDFExtendedPropertiesResult> GetPDFExtendedPropertiesAsync(string id);
        Task<GetPDFExtendedPropertiesResult> GetPDFExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetDocumentExtendedPropertiesResult> GetDocumentExtendedPropertiesAsync(string id);
        Task<GetDocumentExtendedPropertiesResult> GetDocumentExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetStreamExtendedPropertiesResult> GetStreamExtendedPropertiesAsync(string id);
        Task<GetStreamExtendedPropertiesResult> GetStreamExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetDatasetExtendedPropertiesResult> GetDatasetExtendedPropertiesAsync(string id);
        Task<GetDatasetExtendedPropertiesResult> GetDatasetExtendedPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// GetDatasetPageAsync pages with rowsPerPage and pageNumber, both signed ints. For
        /// example, rowsPerPage 50 with pageNumber 3 asks for one 50-row window, but whether pages
        /// count from zero or one is not fixed by this signature. Columns are chosen by int index,
        /// and sorts and filters arrive as separate lists.
        /// </summary>
        Task<GetDatasetPageResult> GetDatasetPageAsync(string id, int rowsPerPage, int pageNumber, List<int> visibleColumnIndexes, List<ColumnSortDto> columnSorts, List<ColumnFilterDto> columnFilters);
        Task<GetDatasetPageResult> GetDatasetPageAsync(string id, int rowsPerPage, int pageNumber, List<int> visibleColumnIndexes, List<ColumnSortDto> columnSorts, List<ColumnFilterDto> columnFilters, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Column settings are changed one DatasetColumnSettingDto per call, not through a list,
        /// with optionalArguments for anything beyond it.
        /// </summary>
        Task<UpdateDatasetColumnSettingsResult> UpdateDatasetColumnSettingsAsync(string id, DatasetColumnSettingDto datasetColumnSetting, Dictionary<string,object> optionalArguments);
        Task<UpdateDatasetColumnSettingsResult> UpdateDatasetColumnSettingsAsync(string id, DatasetColumnSettingDto datasetColumnSetting, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// FetchDataAsync and FetchWaveformDataAsync take a string id, while
        /// FinishedFetchingDataAsync below declares a url parameter instead of an id.
        /// </summary>
        Task<FetchDataResult> FetchDataAsync(string id);
        Task<FetchDataResult> FetchDataAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        Task<FetchWaveformDataResult> FetchWaveformDataAsync(string id);
        Task<FetchWaveformDataResult> FetchWaveformDataAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        Task<FinishedFetchingDataResult> FinishedFetchingDataAsync(string url);
        Task<FinishedFetchingDataResult> FinishedFetchingDataAsync(string url, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// EnterEditModeAsync accepts optionalArguments but LeaveEditModeAsync takes only the id,
        /// so any options can be supplied on entry only.
        /// </summary>
        Task<EnterEditModeResult> EnterEditModeAsync(string id, Dictionary<string,object> optionalArguments);
        Task<EnterEditModeResult> EnterEditModeAsync(string id, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        Task<LeaveEditModeResult> LeaveEditModeAsync(string id);
        Task<LeaveEditModeResult> LeaveEditModeAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// GetSourceAsync names its string parameter guid and GetSourcePropertiesAsync names it
        /// documentId. GetMultipleSourcePropertiesAsync takes a List&lt;string&gt; of such ids to
        /// cover several sources in one call.
        /// </summary>
        Task<GetSourceResult> GetSourceAsync(string guid);
        Task<GetSourceResult> GetSourceAsync(string guid, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetSourcePropertiesResult> GetSourcePropertiesAsync(string documentId);
        Task<GetSourcePropertiesResult> GetSourcePropertiesAsync(string documentId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetMultipleSourcePropertiesResult> GetMultipleSourcePropertiesAsync(List<string> documentIds);
        Task<GetMultipleSourcePropertiesResult> GetMultipleSourcePropertiesAsync(List<string> documentIds, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Stream property updates carry every change in optionalArguments; unlike
        /// UpdateExternalPropertiesAsync, this call has no typed properties DTO.
        /// </summary>
        Task<UpdateStreamSourcePropertiesResult> UpdateStreamSourcePropertiesAsync(BusinessObjectIdDto id, Dictionary<string,object> optionalArguments);
        Task<UpdateStreamSourcePropertiesResult> UpdateStreamSourcePropertiesAsync(BusinessObjectIdDto id, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// One bool, embedded, distinguishes the two modes within a single method, and filePath is
        /// required whatever value that bool has.
        /// </summary>
        Task<LinkOrEmbedStreamSourceResult> LinkOrEmbedStreamSourceAsync(BusinessObjectIdDto id, bool embedded, string filePath, Dictionary<string,object> optionalArguments);
        Task<LinkOrEmbedStreamSourceResult> LinkOrEmbedStreamSourceAsync(BusinessObjectIdDto id, bool embedded, string filePath, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetExternalPropertiesResult> GetExternalPropertiesAsync(string id);
        Task<GetExternalPropertiesResult> GetExternalPropertiesAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// This names the external item by BusinessObjectIdDto, whereas GetExternalPropertiesAsync
        /// just above takes a string id.
        /// </summary>
        Task<UpdateExternalPropertiesResult> UpdateExternalPropertiesAsync(BusinessObjectIdDto id, ExternalPropertiesDto externalProperties);
        Task<UpdateExternalPropertiesResult> UpdateExternalPropertiesAsync(BusinessObjectIdDto id, ExternalPropertiesDto externalProperties, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// LinkMemoAsync takes both ends as BusinessObjectIdDto, but UnlinkMemoAsync takes only the
        /// business object, so unlinking does not name the memo.
        /// </summary>
        Task<LinkMemoResult> LinkMemoAsync(BusinessObjectIdDto businessObjectId, BusinessObjectIdDto memoId);
        Task<LinkMemoResult> LinkMemoAsync(BusinessObjectIdDto businessObjectId, BusinessObjectIdDto memoId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UnlinkMemoResult> UnlinkMemoAsync(BusinessObjectIdDto businessObjectId);
        Task<UnlinkMemoResult> UnlinkMemoAsync(BusinessObjectIdDto businessObjectId, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// These Obsolete attributes set no error flag, so callers still compile and only see a
        /// warning with this message. Unlike LinkMemoAsync, these lookups take plain string ids.
        /// </summary>
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<FindLinkedMemoResult> FindLinkedMemoAsync(string businessObjectId);
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<FindLinkedMemoResult> FindLinkedMemoAsync(string businessObjectId, CancellationToken cancellationToken, IProgress<int> progress);
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<FindLinkedBusinessObjectResult> FindLinkedBusinessObjectAsync(string memoId);
        [Obsolete("Please use a Pretzel query instead of this call.")]
        Task<FindLinkedBusinessObjectResult> FindLinkedBusinessObjectAsync(string memoId, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The conversion members are warning-only Obsolete too. StartDocumentConversionAsync takes
        /// no arguments, PerformDocumentConversionAsync takes a source url, mime type and options,
        /// and EndDocumentConversionAsync takes three url strings.
        /// </summary>
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")] 
        Task<StartDocumentConversionResult> StartDocumentConversionAsync();
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
        Task<StartDocumentConversionResult> StartDocumentConversionAsync(CancellationToken cancellationToken, IProgress<int> progress);
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
        Task<PerformDocumentConversionResult> PerformDocumentConversionAsync(string sourceURL, string mimeType, Dictionary<string,object> optionalArguments);
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
        Task<PerformDocumentConversionResult> PerformDocumentConversionAsync(string sourceURL, string mimeType, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// source_url, document_url and plaintext_url are the only snake_case parameter names in
        /// this interface; all three are plain strings, so their order alone tells them apart.
        /// </summary>
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
        Task<EndDocumentConversionResult> EndDocumentConversionAsync(string source_url, string document_url, string plaintext_url);
        [Obsolete("This was previously being used as part of the project converted, but we believe that this call is no longer required.  Please let the Slayer team know if you're using this call.")]
        Task<EndDocumentConversionResult> EndDocumentConversionAsync(string source_url, string document_url, string plaintext_url, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// stripWhitespace is a plain bool with no default value, so callers must state it on every
        /// call.
        /// </summary>
        Task<GetPlainTextResult> GetPlainTextAsync(string id, bool stripWhitespace);
        Task<GetPlainTextResult> GetPlainTextAsync(string id, bool stripWhitespace, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
