// Stands in for the Hammock library: the outcome of a request (status and body, or the transport failure).
namespace Hammock
{
	using System;
	using System.Net;

	/// <summary>
	/// The answer to a <see cref="RestRequest"/>. A non-success status is reported here, not thrown;
	/// a request that got no answer at all carries the failure in <see cref="InnerException"/>.
	/// </summary>
	public class RestResponse : IDisposable
	{
		public HttpStatusCode StatusCode { get; internal set; }

		public string Content { get; internal set; }

		public Exception InnerException { get; internal set; }

		public void Dispose()
		{
			// The body is read whole when the response arrives, so nothing stays open.
		}
	}
}
