/*
 * Maps one comment from the Facebook JSON onto properties through Json.NET attributes. The nested
 * comments property reuses the paged list type with Comment itself, so replies can be read as a
 * tree of any depth, each level with its own paging.
 */
using System.Linq;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines the facebook comments.
    /// </summary>
    [JsonObject]
    public class Comment
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("from")]
        public FacebookObject FromUser { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("created_time")]
        public string CreatedTime { get; set; }

        [JsonProperty("like_count")]
        public int LikeCount { get; set; }

        [JsonProperty("comments")]
        public ObjectList<Comment> Comments { get; set; }
    }
}
