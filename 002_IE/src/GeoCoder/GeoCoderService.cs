namespace ZENMEREX.NCapture.IE.Extension.GeoCoder
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Net;

    using Newtonsoft.Json;

    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.Interfaces;

    /// <summary>
    /// Looks place names up at the geocoding web service: GET &lt;url&gt;?q=&lt;place name&gt; answers
    /// {"name", "latitude", "longitude"}, or 404 for a place it doesn't know.
    /// </summary>
    public class GeoCoderService : IGeoCoderService
    {
        public const string DEFAULT_GEOCODER_URL = "https://geocoder.example/geocode";

        private readonly string myServiceUrl;

        public GeoCoderService()
        {
            myServiceUrl = Environment.GetEnvironmentVariable("GEOCODER_URL") ?? DEFAULT_GEOCODER_URL;
        }

        /// <summary>
        /// Geocodes each distinct place name, one request each, until the user cancels.
        /// </summary>
        /// <returns>The coordinates by the name as given; places the geocoder doesn't know are left out.</returns>
        public Dictionary<string, GeoName> GeoCodeLocations(IEnumerable<string> aLocations, INotificationToken aNotificationToken)
        {
            var geoNames = new Dictionary<string, GeoName>();
            foreach (string location in aLocations)
            {
                if (aNotificationToken != null && aNotificationToken.CancellationPending)
                {
                    break;
                }

                if (string.IsNullOrWhiteSpace(location) || geoNames.ContainsKey(location))
                {
                    continue;
                }

                GeoName geoName = GeoCode(location);
                if (geoName != null)
                {
                    geoNames.Add(location, geoName);
                }
            }

            return geoNames;
        }

        private GeoName GeoCode(string aLocation)
        {
            var request = WebRequest.Create(myServiceUrl + "?q=" + Uri.EscapeDataString(aLocation.Trim()));
            try
            {
                using (WebResponse response = request.GetResponse())
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    return JsonConvert.DeserializeObject<GeoName>(reader.ReadToEnd());
                }
            }
            catch (WebException ex)
            {
                if (ex.Response != null)
                {
                    ex.Response.Close();
                }

                // an unknown place, or no geocoder: the place stays without coordinates
                return null;
            }
        }
    }
}
