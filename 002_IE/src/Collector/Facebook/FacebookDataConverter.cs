using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// The Facebook data converter provides a set of operations to turn Facebook json data into usable CAQDAS data.
    /// </summary>
    public static class FacebookDataConverter
    {
        /// <summary>
        /// Converts dates to UTC date format.
        /// </summary>
        /// <example>"2011-07-05 12:34:56Z"</example>
        /// <param name="aBirthday">Date time as returned by the Facebook API.</param>
        /// <returns></returns>
        public static string ToDate(string aBirthday)
        {
            // Converts MM/dd/yyyy to UTC date format
            DateTime converted;
            // Accepts only the exact MM/dd/yyyy form. Partial dates such as "07/05" or "2011"
            // return null.
            if (DateTime.TryParseExact(aBirthday, "MM/dd/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out converted))
            {
                // With no offset in the input, nothing is converted and "u" just appends Z. For
                // example, "07/05/2011" gives "2011-07-05 00:00:00Z".
                return converted.ToString("u");
            }
            
            return null;
        }

        /// <summary>
        /// Converts dates to UTC date format.
        /// </summary>
        /// <example>"2011-07-05 12:34:56Z"</example>
        /// <param name="aDateTime">Date time as returned by the Facebook API.</param>
        /// <returns></returns>
        public static string ToDateTime(string aDateTime)
        {
            // Converts 2011-07-05T14:55:37+0000 to UTC date format
            DateTime converted;
            // An offset in the input is converted to UTC. For example, "2011-07-05T14:55:37+01:00"
            // gives "2011-07-05 13:55:37Z". Input that cannot be parsed returns null.
            if (DateTime.TryParse(aDateTime, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out converted))
            {
                return converted.ToString("u");
            }

            return null;
        }

        /// <summary>
        /// Turns a Facebook field that may be a JSON object or a plain value into text. Null input
        /// returns null.
        /// </summary>
        public static string ToString(object value)
        {
            string ret = null;

            if (value != null)
            {
                // A JSON object is read as a Location. Its Name wins, otherwise the street, city,
                // country, zip order is used.
                if (value is JObject)
                {
                    Location location = (Location)JsonConvert.DeserializeObject(value.ToString(), typeof (Location));
                    ret = location.ToString();
                }
                else
                {
                    ret = value.ToString();
                }
            }

            return ret;
        }
    }
}
