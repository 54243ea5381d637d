/*
 * A tweet's "entities" object, deserialized into mention and hashtag lists; a list stays null when
 * its key is absent.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using System.Collections.Generic;
    using Newtonsoft.Json;

    [JsonObject]
    public class TweetEntity
    {
        [JsonProperty("user_mentions")]
        public List<UserMention> UserMentions { get; set; }

        [JsonProperty("hashtags")]
        public List<Hashtag> Hashtags { get; set; }
    }
}
