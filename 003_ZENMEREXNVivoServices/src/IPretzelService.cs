using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace ZENMEREX.NVivo.Services
{
    #region Interface

    /// <summary>
    /// Defines methods to query the NVivo repository using the Pretzel query language. 
    /// </summary>
    public interface IPretzelService
    {
        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        Task<PredicateQueryResult> PredicateQueryAsync(Int32 type, List<String> keys, String predicate);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        Task<PredicateQueryResult> PredicateQueryAsync(Int32 type, List<String> keys, String predicate, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns GUID of an item identified by given type and parameters
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        Task<PredicateQuerySoloResult> PredicateQuerySoloAsync(Int32 type, List<String> keys, String predicate);

        /// <summary>
        /// Returns GUID of an item identified by given type and parameters
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        Task<PredicateQuerySoloResult> PredicateQuerySoloAsync(Int32 type, List<String> keys, String predicate, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="start">The index of the first item to return in the list.</param>
        /// <param name="count">The maximum number of items to return in the list.</param>
        Task<PredicateQueryRangeResult> PredicateQueryRangeAsync(Int32 type, List<String> keys, String predicate, Int32 start, Int32 count);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="start">The index of the first item to return in the list.</param>
        /// <param name="count">The maximum number of items to return in the list.</param>
        Task<PredicateQueryRangeResult> PredicateQueryRangeAsync(Int32 type, List<String> keys, String predicate, Int32 start, Int32 count, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate and sorted using the orderBy args provided.
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="sortBy">
        /// <![CDATA[
        /// Collection of orderby commands to sort results. Order of commands indicate priority of sorting.
        /// TypePath contains a period-delimited set of RelationIdentifiers such as ConnectionInfo.Name to identify the property that is to be considered.
        /// ]]>
        /// </param>
        Task<PredicateQuerySortedResult> PredicateQuerySortedAsync(Int32 type, List<String> keys, String predicate, List<OrderByDto> sortBy);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate and sorted using the orderBy args provided.
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="sortBy">
        /// <![CDATA[
        /// Collection of orderby commands to sort results. Order of commands indicate priority of sorting.
        /// TypePath contains a period-delimited set of RelationIdentifiers such as ConnectionInfo.Name to identify the property that is to be considered.
        /// ]]>
        /// </param>
        Task<PredicateQuerySortedResult> PredicateQuerySortedAsync(Int32 type, List<String> keys, String predicate, List<OrderByDto> sortBy, CancellationToken cancellationToken, IProgress<Int32> progress);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate and sorted using the orderBy args provided.
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="start">The index of the first item to return in the list.</param>
        /// <param name="count">The maximum number of items to return in the list.</param>
        /// <param name="sortBy">
        /// <![CDATA[
        /// Collection of orderby commands to sort results. Order of commands indicate priority of sorting.
        /// TypePath contains a period-delimited set of RelationIdentifiers such as ConnectionInfo.Name to identify the property that is to be considered.
        /// ]]>
        /// </param>
        Task<PredicateQueryRangeSortedResult> PredicateQueryRangeSortedAsync(Int32 type, List<String> keys, String predicate, Int32 start, Int32 count, List<OrderByDto> sortBy);

        /// <summary>
        /// Returns a list of ids of a given type which matches a given predicate and sorted using the orderBy args provided.
        /// </summary>
        /// <param name="type">One of the NativeObjectType or ClassObjectType types</param>
        /// <param name="keys"><![CDATA[Collection of string GUIDs representing the search parameters. Example: { "VALUE(?testScope)" }]]></param>
        /// <param name="predicate"><![CDATA[A string representing the Pretzel filter. Example of a scope search: "?testScope IN Cases"]]></param>
        /// <param name="start">The index of the first item to return in the list.</param>
        /// <param name="count">The maximum number of items to return in the list.</param>
        /// <param name="sortBy">
        /// <![CDATA[
        /// Collection of orderby commands to sort results. Order of commands indicate priority of sorting.
        /// TypePath contains a period-delimited set of RelationIdentifiers such as ConnectionInfo.Name to identify the property that is to be considered.
        /// ]]>
        /// </param>
        Task<PredicateQueryRangeSortedResult> PredicateQueryRangeSortedAsync(Int32 type, List<String> keys, String predicate, Int32 start, Int32 count, List<OrderByDto> sortBy, CancellationToken cancellationToken, IProgress<Int32> progress);
    }
    #endregion
}
