using System.ComponentModel;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Post attachment
    /// <remarks> https://developers.facebook.com/docs/graph-api/reference/v7.0/post/attachments </remarks>
    /// </summary>
    [JsonObject]
    public class Attachment
    {
        /// <summary>
        /// Title of the attachment
        /// </summary>
        [JsonProperty("title")]
        public string Title { get; set; }

        /// <summary>
        /// This contains the ID of Facebook Page if the URL is a Page post
        /// as is Story attachment, the Story ID and media type story
        /// </summary>
        [JsonProperty("target")]
        public Target Target { get; set; }

        /// <summary>
        /// The type of media
        /// </summary>
        [DefaultValue("status")]
        [JsonProperty("media_type")]
        public string MediaType { get; set; }

        /// <summary>
        /// Maps the "unshimmed_url" field; Json.NET leaves it null when the field is absent.
        /// </summary>
        [JsonProperty("unshimmed_url")]
        public string UrlUnshimmed { get; set; }

        /// <summary>
        /// Attached image source image with width, height and URL 
        /// </summary>
        [JsonProperty("media")]
        public Media SourceLink { get; set; }
        public Attachment()
        {
        }

    }

    /// <summary>
    /// Holds only the target id; any other target fields in the JSON are dropped.
    /// </summary>
    public class Target
    {
        /// <summary>
        /// The lower-case name matches the JSON key "id" directly, so no JsonProperty attribute is
        /// needed.
        /// </summary>
        public string id { get; set; }
    }

    /// <summary>
    /// Only "source" is mapped, so width and height in the JSON are discarded.
    /// </summary>
    public class Media
    {
        public string source { get; set; }
    }
}
