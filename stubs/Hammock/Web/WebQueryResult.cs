// Stands in for the Hammock library: what one attempt of a request gave, as retry conditions see it.
namespace Hammock.Web
{
	using System;

	/// <summary>
	/// The outcome of one attempt: the HTTP status received (0 when none was), or the failure that stopped it.
	/// </summary>
	public class WebQueryResult
	{
		public int ResponseHttpStatusCode { get; internal set; }

		internal Exception Exception { get; set; }
	}
}
