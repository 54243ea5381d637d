using System;
using System.Globalization;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
	/// <summary>
	/// Turns Twitter's data into the forms of the dataset.
	/// </summary>
	public static class TwitterDataConverter
	{
		/// <summary>
		/// Twitter's date format, e.g. "Wed Aug 27 13:08:45 +0000 2008".
		/// </summary>
		private const string TWITTER_DATE_FORMAT = "ddd MMM dd HH:mm:ss zzz yyyy";

		/// <summary>
		/// Converts a Twitter date to the UTC date format, e.g. "2008-08-27 13:08:45Z".
		/// </summary>
		/// <returns>The date, or null when it isn't a Twitter date.</returns>
		public static string ToDateTime(string aDateTime)
		{
			DateTime converted;
			// AdjustToUniversal applies the offset, so "u", which doesn't convert, prints UTC;
			// InvariantCulture keeps English day and month names. Null input also gives null.
			if (DateTime.TryParseExact(aDateTime, TWITTER_DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out converted))
			{
				return converted.ToString("u");
			}

			return null;
		}
	}
}
