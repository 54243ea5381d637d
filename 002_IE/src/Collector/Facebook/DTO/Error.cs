/*
 * Wraps the object that an error response nests under the "error" key, so Json.NET can deserialize
 * it.
 */
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Error object 
    /// </summary>
    [JsonObject]
    public class Error
    {
        [JsonProperty("error")]
        public ErrorDetail ErrorDetail { get; set; }
    }
}
