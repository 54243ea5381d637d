/*
 * A Newtonsoft.Json-bound tweet record whose attribute names map JSON fields onto properties. A
 * retweet nests the original tweet as another Status, so the shape is recursive.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using Newtonsoft.Json;

    [JsonObject]
    public class Status
    {
        [JsonProperty("id")]
        public long Id { get; set; }

        // https://developer.twitter.com/en/docs/tweets/tweet-updates
        [JsonProperty("full_text")]
        public string Text { get; set; }

        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }

        /// <summary>
        /// Bound as a string, so the numeric count is kept as text rather than parsed.
        /// </summary>
        [JsonProperty("retweet_count")]
        public string RetweetCount { get; set; }

        [JsonProperty("retweeted_status")]
        public Status RetweetedStatus { get; set; }

        [JsonProperty("entities")]
        public TweetEntity Entities { get; set; }

        [JsonProperty("user")]
        public User User { get; set; }

        [JsonProperty("from_user")]
        public string FromUser { get; set; }
    }
}
