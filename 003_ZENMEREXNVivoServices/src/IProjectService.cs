/*
 * Declares project-wide operations that ISlayerProject inherits, so they are reached on the object
 * IStackServices.OpenProject returns. Each operation is a pair of overloads returning the same
 * Task-wrapped result type, and the second overload appends a CancellationToken and an
 * IProgress<int>. Inputs are scalars, string ids, lists, a few DTOs and an untyped
 * optionalArguments dictionary. Results come back only through per-operation result types. Several
 * members carry Obsolete attributes, which give callers compiler warnings but not errors.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public interface IProjectService
    {
        /// <summary>
        /// count is a signed int, so the contract itself does not rule out zero or negative
        /// requests; how those are handled is left to the implementer.
        /// </summary>
        Task<GetGuidsResult> GetGuidsAsync(int count);
        Task<GetGuidsResult> GetGuidsAsync(int count, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetResourceURLResult> GetResourceURLAsync();
        Task<GetResourceURLResult> GetResourceURLAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The Obsolete attributes on these identifier and title getters set no error flag, so
        /// existing calls still compile and only produce a warning carrying this message.
        /// </summary>
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        Task<GetProjectIdentifierResult> GetProjectIdentifierAsync();
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        Task<GetProjectIdentifierResult> GetProjectIdentifierAsync(CancellationToken cancellationToken, IProgress<int> progress);
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        Task<GetProjectTitleResult> GetProjectTitleAsync();
        [Obsolete("Please use the 'nvGetProjectProperties()' function instead of this call.")]
        Task<GetProjectTitleResult> GetProjectTitleAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetProjectPropertiesResult> GetProjectPropertiesAsync();
        Task<GetProjectPropertiesResult> GetProjectPropertiesAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// SetProjectPropertiesAsync takes one whole ProjectPropertiesDto rather than individual
        /// fields, alongside the matching getter just above.
        /// </summary>
        Task<SetProjectPropertiesResult> SetProjectPropertiesAsync(ProjectPropertiesDto projectProperties);
        Task<SetProjectPropertiesResult> SetProjectPropertiesAsync(ProjectPropertiesDto projectProperties, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Export names its target by string id and the output format by a mimeType string.
        /// Format-specific options travel in optionalArguments, whose keys and value types the
        /// interface leaves open.
        /// </summary>
        Task<ExportResult> ExportAsync(string id, string mimeType, Dictionary<string,object> optionalArguments);
        Task<ExportResult> ExportAsync(string id, string mimeType, Dictionary<string,object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetSupportedExportFormatsForSourceResult> GetSupportedExportFormatsForSourceAsync(string id);
        Task<GetSupportedExportFormatsForSourceResult> GetSupportedExportFormatsForSourceAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// One deleteLinkedMemo flag applies to the whole list of ids, so a single call cannot
        /// delete linked memos for some objects and keep them for others; callers who need both
        /// must split the list across calls.
        /// </summary>
        Task<DeleteResult> DeleteAsync(List<string> businessObjectIds, bool deleteLinkedMemo);
        Task<DeleteResult> DeleteAsync(List<string> businessObjectIds, bool deleteLinkedMemo, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The size getters take no input beyond cancellation and progress, and any figures come
        /// back in their own result types.
        /// </summary>
        Task<GetMaxProjectSizeResult> GetMaxProjectSizeAsync();
        Task<GetMaxProjectSizeResult> GetMaxProjectSizeAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetMaxItemSizeResult> GetMaxItemSizeAsync();
        Task<GetMaxItemSizeResult> GetMaxItemSizeAsync(CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetCurrentProjectSizeResult> GetCurrentProjectSizeAsync();
        Task<GetCurrentProjectSizeResult> GetCurrentProjectSizeAsync(CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// The set, reset, read and read-default stop-word calls all take the language as a plain
        /// int, as do the index-language getter and setter, so no enum checks the value at compile
        /// time.
        /// </summary>
        Task<SetStopWordsForIndexLanguageResult> SetStopWordsForIndexLanguageAsync(List<string> stopWords, int language);
        Task<SetStopWordsForIndexLanguageResult> SetStopWordsForIndexLanguageAsync(List<string> stopWords, int language, CancellationToken cancellationToken, IProgress<int> progress);
        Task<ResetStopWordsForIndexLanguageResult> ResetStopWordsForIndexLanguageAsync(int language);
        /// <summary>
        /// System.Threading.CancellationToken written out in full is the same type the using
        /// directive imports, so these overloads have the same shape as the rest.
        /// </summary>
        Task<ResetStopWordsForIndexLanguageResult> ResetStopWordsForIndexLanguageAsync(int language, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetStopWordsForIndexLanguageResult> GetStopWordsForIndexLanguageAsync(int language);
        Task<GetStopWordsForIndexLanguageResult> GetStopWordsForIndexLanguageAsync(int language, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetDefaultStopWordsForIndexLanguageResult> GetDefaultStopWordsForIndexLanguageAsync(int language);
        Task<GetDefaultStopWordsForIndexLanguageResult> GetDefaultStopWordsForIndexLanguageAsync(int language, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetIndexLanguageResult> GetIndexLanguageAsync();
        Task<GetIndexLanguageResult> GetIndexLanguageAsync(System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
        Task<SetIndexLanguageResult> SetIndexLanguageAsync(int language);
        Task<SetIndexLanguageResult> SetIndexLanguageAsync(int language, System.Threading.CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetAbsolutePathToObjectResult> GetAbsolutePathToObjectAsync(string id);
        Task<GetAbsolutePathToObjectResult> GetAbsolutePathToObjectAsync(string id, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// UpdateGeneralPropertiesAsync names its target with a BusinessObjectIdDto, whereas
        /// GetAbsolutePathToObjectAsync just above takes a plain string id.
        /// </summary>
        Task<UpdateGeneralPropertiesResult> UpdateGeneralPropertiesAsync(BusinessObjectIdDto id, bool absoluteName, Dictionary<string, object> optionalArguments);
        Task<UpdateGeneralPropertiesResult> UpdateGeneralPropertiesAsync(BusinessObjectIdDto id, bool absoluteName, Dictionary<string, object> optionalArguments, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
