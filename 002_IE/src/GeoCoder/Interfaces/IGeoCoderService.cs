/*
 * Looks up a batch of location strings with a notification token and returns GeoName results in a
 * string-keyed dictionary.
 */
namespace ZENMEREX.NCapture.IE.Extension.GeoCoder.Interfaces
{
    using System.Collections.Generic;

    using Core.Interfaces;
    using DTO;

    using Properties;

    public interface IGeoCoderService
    {
        Dictionary<string, GeoName> GeoCodeLocations(IEnumerable<string> aLocations, INotificationToken aNotificationToken);
    }
}
