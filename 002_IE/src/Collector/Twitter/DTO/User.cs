using Newtonsoft.Json;
using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;
using Newtonsoft.Json;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
	/// <summary>
	/// Coordinate is excluded from JSON, so deserialization never fills it and it stays null unless
	/// set after parsing. BuildDataSet writes an empty GeoCode cell when it is null. Users built
	/// from a mention carry only ScreenName and Name, so their counts are zero.
	/// </summary>
	[JsonObject]
	public class User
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
		/// Gets or sets Location.
		/// </summary>
		[JsonProperty("location")]
		public string Location { get; set; }
		/// <summary>
		/// Gets or sets Url.
		/// </summary>
		[JsonProperty("url")]
		public string Url { get; set; }
		/// <summary>
		/// Gets or sets Description.
		/// </summary>
		[JsonProperty("description")]
		public string Description { get; set; }
		/// <summary>
		/// Gets or sets StatusesCount.
		/// </summary>
		[JsonProperty("statuses_count")]
		public int StatusesCount { get; set; }
		/// <summary>
		/// Gets or sets FollowersCount.
		/// </summary>
		[JsonProperty("followers_count")]
		public int FollowersCount { get; set; }
		/// <summary>
		/// Gets or sets FriendsCount.
		/// </summary>
		[JsonProperty("friends_count")]
		public int FriendsCount { get; set; }

		/// <summary>
		/// Whether the user has a blue check mark by their name
		/// </summary>
		[JsonProperty("verified")]
		public bool Verified { get; set; }
		/// <summary>
		/// Gets or sets Coordinate.
		/// </summary>
		[JsonIgnore]
		public GeoName Coordinate { get; set; }
	}
}
