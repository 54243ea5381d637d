// Stands in for the Hammock library: a request path and its query parameters.
namespace Hammock
{
	using System.Collections.Generic;

	/// <summary>
	/// One request: a path below the client's authority and the parameters sent with it.
	/// </summary>
	public class RestRequest
	{
		private readonly List<KeyValuePair<string, string>> myParameters = new List<KeyValuePair<string, string>>();

		public string Path { get; set; }

		public void AddParameter(string aName, string aValue)
		{
			myParameters.Add(new KeyValuePair<string, string>(aName, aValue));
		}

		internal IList<KeyValuePair<string, string>> Parameters
		{
			get { return myParameters; }
		}
	}
}
