/*
 * Maps a hashtag's JSON "text" field; ToString returns that text unchanged, null included.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using Newtonsoft.Json;

    [JsonObject]
    public class Hashtag
    {
        [JsonProperty("text")]
        public string Text { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
