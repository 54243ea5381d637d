/*
 * Holds the message, type and code of an error reported by Facebook.
 */
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Details of an error returned by Facebook.
    /// </summary>
    [JsonObject]
    public class ErrorDetail
    {
        /// <summary>
        /// All three start as empty strings, so a detail whose JSON lacks a key reads as empty
        /// rather than null.
        /// </summary>
        public ErrorDetail()
        {
            Message = string.Empty;
            Type = string.Empty;
            Code = string.Empty;
        }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }
    }
}
