namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// Encapsulates the result of a search query
    /// </summary>
    [JsonObject]
    public class SearchResult
    {
        /// <summary>
        /// Gets/Sets the search results. Each status represents a tweet object.
        /// </summary>
        [JsonProperty(@"statuses")]
        public List<Status> Statuses
        {
            // This is null, not empty, when the response has no statuses property, so guard before
            // iterating.
            get;
            set;
        }

        /// <summary>
        /// Gets/Sets the search meta data which can be used to form the next query.
        /// </summary>
        [JsonProperty(@"search_metadata")]
        public SearchMetadata SearchMetadata
        {
            // This is also null when search_metadata is absent, so check it before reading
            // NextResults.
            get;
            set;
        }
    }
}
