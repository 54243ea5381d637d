// Stands in for the Hammock library: the conditions a RetryPolicy retries on.
namespace Hammock.Retries
{
	using System;
	using Hammock.Web;

	/// <summary>
	/// A reason to repeat a request.
	/// </summary>
	public interface IRetryCondition
	{
	}

	/// <summary>
	/// Retries when the connection was closed before the answer arrived.
	/// </summary>
	public class ConnectionClosed : IRetryCondition
	{
	}

	/// <summary>
	/// Retries when the server could not be reached or the exchange failed on the network.
	/// </summary>
	public class NetworkError : IRetryCondition
	{
	}

	/// <summary>
	/// Retries when the request timed out.
	/// </summary>
	public class Timeout : IRetryCondition
	{
	}

	/// <summary>
	/// Retries when <see cref="RetryIf"/> holds for the answer received; subclasses say which answers.
	/// </summary>
	public class RetryResultCondition : IRetryCondition
	{
		public virtual Predicate<WebQueryResult> RetryIf
		{
			get { return aResult => false; }
		}
	}
}
