/*
 * Json.NET shapes for a search response: a data list of entries with name, privacy and id, plus a
 * lite object that carries only a name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    [JsonObject]
    public class FacebookObjectLite
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// Returns the name, so a lite object shows as its name wherever it is turned into text,
        /// such as a post's recipient list.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }

    [JsonObject]
    public class FacebookSearchObject
    {
        [JsonProperty("data")]
        public List<FacebookSearchData> Data { get; set; }
    }

    [JsonObject]
    public class FacebookSearchData
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("privacy")]
        public string Privacy { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }
}
