// Stands in for the Hammock library: the credentials a RestClient signs its requests with.
namespace Hammock.Authentication
{
	/// <summary>
	/// Credentials set on a <see cref="RestClient"/>.
	/// </summary>
	public interface IWebCredentials
	{
	}
}
