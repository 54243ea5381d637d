using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines the details about a Facebook Photo, includes the source and id.
    /// </summary>
    [JsonObject]
    public class Photo
    {
        [JsonProperty("id")]
        public string Id { get; set; }
        [JsonProperty("source")]
        public string Source { get; set; }
        /// <summary>
        /// Set locally. It is never read from or written to JSON.
        /// </summary>
        [JsonIgnore]
        public string LocalPath { get; set; }
        /// <summary>
        /// Requests only "source"; id is not listed here.
        /// </summary>
        public static string JsonFields
        {
            get
            {
                string json = "source";
                return json;
            }
        }
    }
}
