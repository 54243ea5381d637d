/*
 * Groups small Json.NET shapes used to find out who posted: page info with a metadata type, a list
 * of groups, a location, the logged-in user, and poster type info that holds a field list per kind
 * of poster. Location is the only one with logic, and it formats itself as a single line of text.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO
{
    /// <summary>
    /// Defines the metadata
    /// </summary>
    [JsonObject]
    public class MetaData
    {
        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Defines the page information
    /// </summary>
    [JsonObject]
    public class PageInfo
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("metadata")]
        public MetaData Metadata { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Defines a list Group info
    /// </summary>
    [JsonObject]
    public class GroupList
    {
        /// <summary>
        /// The entries under the data key; the lowercase member names bind through their
        /// attributes.
        /// </summary>
        [JsonProperty("data")]
        public List<GroupInfo> listGroup { get; set; }
    }

    /// <summary>
    /// Defines the group information
    /// </summary>
    [JsonObject]
    public class GroupInfo
    {
        [JsonProperty("id")]
        public string groupId { get; set; }
        [JsonProperty("name")]
        public string groupName { get; set; }
    }

    /// <summary>
    /// Defines the Location.
    /// </summary>
    [JsonObject]
    public class Location
    {
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("street")]
        public string Street { get; set; }
        [JsonProperty("city")]
        public string City { get; set; }
        [JsonProperty("country")]
        public string Country { get; set; }
        [JsonProperty("zip")]
        public string Zip { get; set; }

        /// <summary>
        /// The default format names all four parts in street, city, country, zip order.
        /// </summary>
        public override string ToString()
        {
            return ToString("street,city,country,zip");
        }

        /// <summary>
        /// A non-empty name wins and is returned alone. Otherwise each comma-separated token in
        /// format appends its part if that part is set, and unknown tokens are skipped. Tokens must
        /// match exactly, so a space after a comma stops a match. For example, City "Paris" and
        /// Country "France" with no street or zip gives "Paris, France " with a trailing space. If
        /// every part is empty, the result is an empty string.
        /// </summary>
        public string ToString(string format)
        {
            string ret;
            if (!string.IsNullOrEmpty(Name))
            {
                ret = Name;
            }
            else
            {
                ret = string.Empty;
                string[] sections = format.Split(',');
                foreach (var section in sections)
                {
                    switch (section)
                    {
                        case "street":
                            if (!string.IsNullOrEmpty(Street))
                            {
                                ret += Street + ", ";
                            }
                            break;
                        case "city":
                            if (!string.IsNullOrEmpty(City))
                            {
                                ret += City + ", ";
                            }
                            break;
                        case "country":
                            if (!string.IsNullOrEmpty(Country))
                            {
                                ret += Country + " ";
                            }
                            break;
                        case "zip":
                            if (!string.IsNullOrEmpty(Zip))
                            {
                                ret += Zip;
                            }
                            break;
                    }
                }
            }

            return ret;
        }
    }

    /// <summary>
    /// Defines the player using the Facebook API.
    /// </summary>
    [JsonObject]
    public class LoggedInUser
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// Defines the poster type returned by Facebook.
    /// </summary>
    [JsonObject]
    public class PosterTypeInfo
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("metadata")]
        public MetaData PosterType { get; set; }
        /// <summary>
        /// The fields requested for a user poster. They map onto FacebookObject properties such as
        /// gender, which GetObjectType uses to recognise a user.
        /// </summary>
        public static string UserJsonFields
        {
            get
            {
                string json = "name,gender,birthday,relationship_status,religion,hometown,location";

                return json;
            }
        }

        /// <summary>
        /// Page fields include category and fan_count; category is what lets GetObjectType infer a
        /// page.
        /// </summary>
        public static string PageJsonFields
        {
            get
            {
                string json = "name,username,birthday,hometown,location,category,fan_count";

                return json;
            }
        }

        /// <summary>
        /// For any other kind of poster, only the name is requested.
        /// </summary>
        public static string OtherJsonFields
        {
            get
            {
                string json = "name";

                return json;
            }
        }
    }
}
