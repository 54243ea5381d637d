using Newtonsoft.Json;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
	/// <summary>
	/// Mentions that PopulateTwitterEntities extracts from tweet text carry only ScreenName, so
	/// Name stays null for them.
	/// </summary>
	[JsonObject]
	public class UserMention
	{
		/// <summary>
		/// Gets or sets ScreenName.
		/// </summary>
		[JsonProperty("screen_name")]
		public string ScreenName { get; set; }
		/// <summary>
		/// Gets or sets Name.
		/// </summary>
		[JsonProperty("name")]
		public string Name { get; set; }
		/// <summary>
		/// Returns the string representation of the twitter user mention, which is the twitter screen name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns null when ScreenName was never set.
			return ScreenName;
		}
	}
}
