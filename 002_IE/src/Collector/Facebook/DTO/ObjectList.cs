using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines a paged list of objects returned by Facebook.
    /// </summary>
    [JsonObject]
    public class ObjectList<T>
    {
        [JsonProperty("data")]
        public List<T> Data { get; set; }

        /// <summary>
        /// Stays 0 when the response has no count field.
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        /// <summary>
        /// Null when the response has no paging block.
        /// </summary>
        [JsonProperty("paging")]
        public PagingInfo Paging { get; set; }
    }
}
