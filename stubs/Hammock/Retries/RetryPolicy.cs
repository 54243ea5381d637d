// Stands in for the Hammock library: how often, and on which outcomes, a RestClient repeats a request.
namespace Hammock.Retries
{
	using System.Collections.Generic;
	using System.Linq;
	using System.Net;
	using Hammock.Web;

	/// <summary>
	/// Repeats a request up to <see cref="RetryCount"/> more times while one of its conditions holds.
	/// </summary>
	public class RetryPolicy
	{
		private readonly List<IRetryCondition> myConditions = new List<IRetryCondition>();

		public int RetryCount { get; set; }

		public void RetryOn(params IRetryCondition[] someConditions)
		{
			myConditions.AddRange(someConditions);
		}

		internal bool ShouldRetry(WebQueryResult aResult)
		{
			var failure = aResult.Exception as WebException;
			return myConditions.Any(condition =>
			{
				var resultCondition = condition as RetryResultCondition;
				if (resultCondition != null)
				{
					return aResult.ResponseHttpStatusCode != 0 && resultCondition.RetryIf(aResult);
				}
				if (failure == null)
				{
					return false;
				}
				if (condition is Timeout)
				{
					return failure.Status == WebExceptionStatus.Timeout;
				}
				if (condition is ConnectionClosed)
				{
					return failure.Status == WebExceptionStatus.ConnectionClosed || failure.Status == WebExceptionStatus.KeepAliveFailure;
				}
				if (condition is NetworkError)
				{
					return failure.Status == WebExceptionStatus.ConnectFailure || failure.Status == WebExceptionStatus.NameResolutionFailure
						|| failure.Status == WebExceptionStatus.SendFailure || failure.Status == WebExceptionStatus.ReceiveFailure;
				}
				return false;
			});
		}
	}
}
