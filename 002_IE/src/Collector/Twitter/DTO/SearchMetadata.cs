namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using Newtonsoft.Json;

    /// <summary>
    /// Meta data for retrieving further search results from a query.
    /// </summary>
    [JsonObject]
    public class SearchMetadata
    {
        /// <summary>
        /// Gets/Sets the parameter to append to the query to retrieve the next set of results. If
        /// this value is not available, further results for the query cannot be retrieved.
        /// </summary>
        [JsonProperty(@"next_results")]
        public string NextResults
        {
            // Json.NET leaves this null when next_results is absent, so check for null before
            // building the next query.
            get;
            set;
        }
    }
}
