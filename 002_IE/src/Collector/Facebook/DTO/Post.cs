/*
 * Holds one post as returned by the Graph API, with its attachments, recipients, comments and like
 * total. Json.NET fills the properties through attributes, and JsonFields gives the matching field
 * list to request. Photo is excluded from JSON and is only set in code.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// The post object to hold the content of a post.
    /// <remarks> https://developers.facebook.com/docs/graph-api/reference/v7.0/post </remarks>
    /// </summary>
    [JsonObject]
    public class Post
    {
        private int myLikeCount;
        
        [JsonProperty("attachments")]
        public ObjectList<Attachment> Attachments { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
        
        [JsonProperty("from")]
        public FacebookObject FromUser { get; set; }

        [JsonProperty("to")]
        public ObjectList<FacebookObjectLite> ToUsers { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("description")]
        public string LinkDescription { get; set; }

        [JsonProperty("source")]
        public string Source { get; set; }

        /// <summary>
        /// ObjectCreationHandling.Replace makes Json.NET assign a new value through this setter
        /// instead of populating the one the getter returns. The setter reparses the value's text
        /// and keeps only summary.total_count as an int, so the getter yields that count rather
        /// than the likes object. If there is no summary, the previous count, zero by default,
        /// stays.
        /// </summary>
        [JsonProperty("likes", ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public object Likes
        {
            get { return myLikeCount; }
            set
            {
                var jObj = JsonConvert.DeserializeObject<JObject>(value.ToString());
                var summaryObj = jObj["summary"];
                if (summaryObj != null)
                {
                    myLikeCount = Extensions.Value<int>(summaryObj["total_count"]);
                }
            }
        }

        [JsonProperty("comments")]
        public ObjectList<Comment> Comments { get; set; }

        /// <summary>
        /// True only when a comments list was read and holds at least one entry.
        /// </summary>
        public bool HasComments
        {
            get { return Comments != null && Comments.Data != null && Comments.Data.Count > 0; }
        }

        [JsonProperty("created_time")]
        public string CreatedTime { get; set; }

        [JsonProperty("updated_time")]
        public string UpdatedTime { get; set; }

        [JsonIgnore]
        public Photo Photo { get; set; }

        public static string JsonFields
        {
            get
            {
                // likes.summary(true) requests the summary that the Likes setter reads; the braces
                // choose subfields of attachments and of their media and target.
                string json = "from,to,message,attachments{unshimmed_url,title,description,media{source}, target{id}, media_type},likes.summary(true),comments,updated_time,created_time";

                return json;
            }
        }
    }
}
