using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines the album full picture.
    /// </summary>
    [JsonObject]
    public class AlbumImage
    {
        /// <summary>
        /// Maps the "full_picture" field; null when the response omits it.
        /// </summary>
        [JsonProperty("full_picture")]
        public string FullPicture { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
