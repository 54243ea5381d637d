namespace ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO
{
    using System.Globalization;

    /// <summary>
    /// The coordinates the geocoder found for a place name.
    /// </summary>
    public class GeoName
    {
        public double Latitude { get; set; }

        public double Longitude { get; set; }

        /// <summary>
        /// The coordinates as the datasets hold them, e.g. "-33.86785, 151.20732".
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}, {1}", Latitude, Longitude);
        }
    }
}
