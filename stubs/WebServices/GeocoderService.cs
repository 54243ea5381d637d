// Stands in for a geocoding web service (the add-on names none): GET geocode?q=<place name> answers
// {"name", "latitude", "longitude"} from the gazetteer data file, or 404 for a place it doesn't know.
namespace WebServices
{
	using System;
	using System.Linq;
	using System.Text.RegularExpressions;
	using Newtonsoft.Json.Linq;

	public class GeocoderService
	{
		private readonly ServiceData myData;

		public GeocoderService(ServiceData aData)
		{
			myData = aData;
		}

		public void Handle(ServiceCall aCall)
		{
			string query = Normalise(aCall.Query["q"]);
			if (aCall.Segments.Count != 0 || query.Length == 0)
			{
				aCall.Json(400, new JObject { { "error", "geocode?q=<place name> expected" } });
				return;
			}

			// A place answers to its name, to "name, country" and to each of its other names.
			JObject place = myData.Gazetteer["places"].Children<JObject>().FirstOrDefault(p =>
				Normalise((string)p["name"]) == query
				|| Normalise(p["name"] + ", " + p["country"]) == query
				|| p["otherNames"] != null && p["otherNames"].Any(n => Normalise((string)n) == query));
			if (place == null)
			{
				aCall.Json(404, new JObject { { "error", "Unknown place" }, { "query", aCall.Query["q"] } });
				return;
			}

			aCall.Json(200, new JObject
			{
				{ "name", place["name"] + ", " + place["country"] },
				{ "latitude", place["latitude"] },
				{ "longitude", place["longitude"] }
			});
		}

		/// <summary>
		/// Lower case, single spaces, no spaces or punctuation at the ends ("London, United Kingdom " and "london,united kingdom" match).
		/// </summary>
		private static string Normalise(string aName)
		{
			string spaced = Regex.Replace((aName ?? string.Empty).ToLowerInvariant(), @"\s*,\s*", ", ");
			return Regex.Replace(spaced, @"\s+", " ").Trim(' ', ',', '.', ';');
		}
	}
}
