/*
 * Describes a Facebook user, page or group as read from JSON, and works out which of these it is.
 * Hometown and location stay untyped because their JSON shape can vary. Coordinate is excluded
 * from JSON and is only set in code.
 */
using System;
using Newtonsoft.Json;
using ZENMEREX.NCapture.IE.Extension.Core;
using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines a facebook object.
    /// </summary>
    [JsonObject]
    public class FacebookObject
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("username")]
        public string Username { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("birthday")]
        public string Birthday { get; set; }

        [JsonProperty("relationship_status")]
        public string RelationshipStatus { get; set; }
        
        [JsonProperty("religion")]
        public string Religion { get; set; }

        /// <summary>
        /// Kept as object because the value may be a JSON object or a plain value;
        /// FacebookDataConverter.ToString turns a JObject into a one-line Location string and
        /// anything else into its text.
        /// </summary>
        [JsonProperty("hometown")]
        public object Hometown { get; set; }

        [JsonProperty("location")]
        public object Location { get; set; }

        [JsonProperty("category")]
        public string Category { get; set; }

        [JsonProperty("fan_count")]
        public int FanCount { get; set; }

        [JsonIgnore]
        public GeoName Coordinate { get; set; }

        /// <summary>
        /// Gets the FacebookObject as a Facebook Object type.
        /// </summary>
        public FacebookObjectType GetObjectType()
        {
            // Type is parsed into the enum ignoring case. A null Type, or a name that matches no
            // member, makes Enum.Parse throw; the catch turns that into Unspecified.
            FacebookObjectType type = FacebookObjectType.Unspecified;

            if (Type != null)
            {
                try
                {
                    type = (FacebookObjectType) Enum.Parse(typeof (FacebookObjectType), Type, true);
                }
                catch
                {
                    type = FacebookObjectType.Unspecified;
                }

            }

            // With no usable type, the fields decide: a gender marks a user, a category marks a
            // page, and anything else falls back to a group. For example, Type null, Gender empty
            // and Category "Community" gives Page.
            if (type == FacebookObjectType.Unspecified)
            {
                if (!string.IsNullOrEmpty(Gender))
                {
                    type = FacebookObjectType.User;
                }
                else if (!string.IsNullOrEmpty(Category))
                {
                    type = FacebookObjectType.Page;
                }
                else
                {
                    // Guess group!
                    type = FacebookObjectType.Group;
                }
            }

            return type;
        }
    }
}
