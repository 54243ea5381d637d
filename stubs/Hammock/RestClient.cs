// Stands in for the Hammock library: the REST client, sending GET requests over HttpWebRequest,
// signing them with the OAuth credentials set on it and retrying them as its retry policy says.
namespace Hammock
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Net;
	using System.Text;
	using Hammock.Authentication;
	using Hammock.Authentication.OAuth;
	using Hammock.Retries;
	using Hammock.Web;

	/// <summary>
	/// Sends requests to <see cref="Authority"/>/<see cref="VersionPath"/>/<see cref="Path"/>/request path.
	/// </summary>
	public class RestClient : IRestClient
	{
		private readonly List<KeyValuePair<string, string>> myHeaders = new List<KeyValuePair<string, string>>();

		public string Authority { get; set; }

		public string VersionPath { get; set; }

		public string Path { get; set; }

		public IWebCredentials Credentials { get; set; }

		public RetryPolicy RetryPolicy { get; set; }

		public TimeSpan? Timeout { get; set; }

		public string UserAgent { get; set; }

		public void AddHeader(string aName, string aValue)
		{
			myHeaders.Add(new KeyValuePair<string, string>(aName, aValue));
		}

		public RestResponse Request(RestRequest aRequest)
		{
			Uri url = BuildUrl(aRequest);
			int attempts = 1 + (RetryPolicy != null ? Math.Max(0, RetryPolicy.RetryCount) : 0);
			RestResponse response = null;
			for (int attempt = 1; attempt <= attempts; attempt++)
			{
				WebQueryResult result;
				response = Send(url, out result);
				if (attempt == attempts || RetryPolicy == null || !RetryPolicy.ShouldRetry(result))
				{
					break;
				}
			}
			return response;
		}

		private Uri BuildUrl(RestRequest aRequest)
		{
			var url = new StringBuilder(Authority ?? string.Empty);
			foreach (string part in new[] { VersionPath, Path, aRequest.Path })
			{
				if (string.IsNullOrEmpty(part))
				{
					continue;
				}
				while (url.Length > 0 && url[url.Length - 1] == '/')
				{
					url.Length--;
				}
				url.Append('/').Append(part.TrimStart('/'));
			}
			string separator = url.ToString().Contains("?") ? "&" : "?";
			foreach (KeyValuePair<string, string> parameter in aRequest.Parameters)
			{
				url.Append(separator).Append(OAuthCredentials.Encode(parameter.Key)).Append('=').Append(OAuthCredentials.Encode(parameter.Value));
				separator = "&";
			}
			return new Uri(url.ToString());
		}

		private RestResponse Send(Uri aUrl, out WebQueryResult aResult)
		{
			var response = new RestResponse { Content = string.Empty };
			aResult = new WebQueryResult();
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(aUrl);
				// In this stub every request goes out as GET, whatever the RestRequest asks for,
				// and its parameters always go into the query string; Hammock sends the request's
				// own method, for example a POST with its body.
				request.Method = "GET";
				if (Timeout.HasValue)
				{
					request.Timeout = (int)Timeout.Value.TotalMilliseconds;
				}
				if (UserAgent != null)
				{
					request.UserAgent = UserAgent;
				}
				foreach (KeyValuePair<string, string> header in myHeaders)
				{
					request.Headers[header.Key] = header.Value;
				}
				var oauth = Credentials as OAuthCredentials;
				if (oauth != null)
				{
					request.Headers[HttpRequestHeader.Authorization] = oauth.GetAuthorizationHeader(request.Method, aUrl);
				}

				HttpWebResponse webResponse;
				try
				{
					webResponse = (HttpWebResponse)request.GetResponse();
				}
				catch (WebException ex)
				{
					webResponse = ex.Response as HttpWebResponse;
					if (webResponse == null)
					{
						throw;
					}
				}
				using (webResponse)
				{
					response.StatusCode = webResponse.StatusCode;
					aResult.ResponseHttpStatusCode = (int)webResponse.StatusCode;
					response.Content = ReadContent(webResponse);
				}
			}
			catch (WebException ex)
			{
				response.InnerException = ex;
				aResult.Exception = ex;
			}
			catch (IOException ex)
			{
				response.InnerException = ex;
				aResult.Exception = ex;
			}
			return response;
		}

		private static string ReadContent(HttpWebResponse aResponse)
		{
			Encoding encoding = Encoding.UTF8;
			string contentType = aResponse.ContentType ?? string.Empty;
			int charsetIndex = contentType.IndexOf("charset=", StringComparison.OrdinalIgnoreCase);
			if (charsetIndex >= 0)
			{
				try
				{
					encoding = Encoding.GetEncoding(contentType.Substring(charsetIndex + 8).Split(';')[0].Trim().Trim('"'));
				}
				catch (ArgumentException)
				{
				}
			}
			using (Stream stream = aResponse.GetResponseStream())
			using (var reader = new StreamReader(stream, encoding))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
