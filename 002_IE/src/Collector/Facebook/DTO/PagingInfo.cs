using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines the paging information of a list.
    /// </summary>
    [JsonObject]
    public class PagingInfo
    {
        /// <summary>
        /// Maps "next"; null when the field is absent.
        /// </summary>
        [JsonProperty("next")]
        public string Next { get; set; }
    }
}
