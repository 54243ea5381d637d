/*
 * Declares query operations that ISlayerProject inherits, each as a plain overload plus one adding
 * a CancellationToken and an IProgress<int>. Stored queries are addressed by string id. Ad hoc
 * queries travel as a QueryExtendedPropertiesDto, the same type UpdateQueryExtendedPropertiesAsync
 * accepts, so one DTO shape serves editing a stored query and running or storing an unsaved one.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace ZENMEREX.NVivo.Services
{
    public interface IQueryService
    {
        /// <summary>
        /// The caller supplies the new query's string id itself, together with a QueryPropertiesDto
        /// and the absoluteName flag.
        /// </summary>
        Task<CreateQueryResult> CreateQueryAsync(string newQueryId, QueryPropertiesDto queryInfo, bool absoluteName);
        Task<CreateQueryResult> CreateQueryAsync(string newQueryId, QueryPropertiesDto queryInfo, bool absoluteName, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetQueryExtendedPropertiesResult> GetQueryExtendedPropertiesAsync(string queryId);
        Task<GetQueryExtendedPropertiesResult> GetQueryExtendedPropertiesAsync(string queryId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<GetQuerySaveSettingsResult> GetQuerySaveSettingsAsync(string queryId);
        Task<GetQuerySaveSettingsResult> GetQuerySaveSettingsAsync(string queryId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<UpdateQueryExtendedPropertiesResult> UpdateQueryExtendedPropertiesAsync(string queryId, QueryExtendedPropertiesDto queryExtendedProperties);
        Task<UpdateQueryExtendedPropertiesResult> UpdateQueryExtendedPropertiesAsync(string queryId, QueryExtendedPropertiesDto queryExtendedProperties, CancellationToken cancellationToken, IProgress<int> progress);
        Task<RunQueryResult> RunQueryAsync(string queryId);
        Task<RunQueryResult> RunQueryAsync(string queryId, CancellationToken cancellationToken, IProgress<int> progress);
        Task<RunAdHocQueryResult> RunAdHocQueryAsync(QueryExtendedPropertiesDto adhocQuery);
        Task<RunAdHocQueryResult> RunAdHocQueryAsync(QueryExtendedPropertiesDto adhocQuery, CancellationToken cancellationToken, IProgress<int> progress);
        /// <summary>
        /// Both store operations take a resultNodeId string and a QuerySaveSettingsDto; they differ
        /// only in whether the query is named by id or passed whole as a DTO.
        /// </summary>
        Task<StoreExistingQueryResultResult> StoreExistingQueryResultAsync(string queryId, string resultNodeId, QuerySaveSettingsDto saveSettings);
        Task<StoreExistingQueryResultResult> StoreExistingQueryResultAsync(string queryId, string resultNodeId, QuerySaveSettingsDto saveSettings, CancellationToken cancellationToken, IProgress<int> progress);
        Task<StoreAdHocQueryResultResult> StoreAdHocQueryResultAsync(QueryExtendedPropertiesDto adhocQuery, string resultNodeId, QuerySaveSettingsDto saveSettings);
        Task<StoreAdHocQueryResultResult> StoreAdHocQueryResultAsync(QueryExtendedPropertiesDto adhocQuery, string resultNodeId, QuerySaveSettingsDto saveSettings, CancellationToken cancellationToken, IProgress<int> progress);
    }
}
