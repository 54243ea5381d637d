// Stands in for the Hammock library: the client contract the NCapture add-on's service proxies call.
namespace Hammock
{
	/// <summary>
	/// Sends a <see cref="RestRequest"/> and hands back its <see cref="RestResponse"/>.
	/// </summary>
	public interface IRestClient
	{
		RestResponse Request(RestRequest aRequest);
	}
}
