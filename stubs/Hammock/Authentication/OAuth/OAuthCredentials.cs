// Stands in for the Hammock library: OAuth 1.0a credentials, signing a request with HMAC-SHA1
// into its Authorization header (RFC 5849).
namespace Hammock.Authentication.OAuth
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;

	/// <summary>
	/// The consumer and token of one OAuth 1.0a step; a <see cref="RestClient"/> holding them signs each request.
	/// </summary>
	public class OAuthCredentials : IWebCredentials
	{
		private const string UNRESERVED = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789-._~";

		private static readonly RandomNumberGenerator myRandom = RandomNumberGenerator.Create();

		public OAuthType Type { get; set; }

		public OAuthSignatureMethod SignatureMethod { get; set; }

		public OAuthParameterHandling ParameterHandling { get; set; }

		public string ConsumerKey { get; set; }

		public string ConsumerSecret { get; set; }

		public string Token { get; set; }

		public string TokenSecret { get; set; }

		public string CallbackUrl { get; set; }

		public string Verifier { get; set; }

		/// <summary>
		/// Builds the Authorization header value for a request of the given method to the given URL (query included).
		/// </summary>
		internal string GetAuthorizationHeader(string aMethod, Uri aUrl)
		{
			var oauthParameters = new List<KeyValuePair<string, string>>
			{
				Pair("oauth_consumer_key", ConsumerKey ?? string.Empty),
				Pair("oauth_nonce", CreateNonce()),
				Pair("oauth_signature_method", "HMAC-SHA1"),
				Pair("oauth_timestamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds).ToString(CultureInfo.InvariantCulture)),
				Pair("oauth_version", "1.0")
			};
			if (Type == OAuthType.RequestToken)
			{
				oauthParameters.Add(Pair("oauth_callback", string.IsNullOrEmpty(CallbackUrl) ? "oob" : CallbackUrl));
			}
			if (Type != OAuthType.RequestToken && !string.IsNullOrEmpty(Token))
			{
				oauthParameters.Add(Pair("oauth_token", Token));
			}
			if (Type == OAuthType.AccessToken && !string.IsNullOrEmpty(Verifier))
			{
				oauthParameters.Add(Pair("oauth_verifier", Verifier));
			}

			string signature = Sign(aMethod, aUrl, oauthParameters);
			oauthParameters.Add(Pair("oauth_signature", signature));
			return "OAuth " + string.Join(", ", oauthParameters.Select(p => Encode(p.Key) + "=\"" + Encode(p.Value) + "\""));
		}

		/// <summary>
		/// The HMAC-SHA1 signature of the request: its method, base URL and every query and OAuth parameter,
		/// keyed by the consumer secret and the token secret.
		/// </summary>
		private string Sign(string aMethod, Uri aUrl, IEnumerable<KeyValuePair<string, string>> anOAuthParameters)
		{
			var parameters = new List<KeyValuePair<string, string>>(anOAuthParameters);
			string query = aUrl.Query.TrimStart('?');
			foreach (string item in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
			{
				int equals = item.IndexOf('=');
				string name = equals < 0 ? item : item.Substring(0, equals);
				string value = equals < 0 ? string.Empty : item.Substring(equals + 1);
				parameters.Add(Pair(Decode(name), Decode(value)));
			}

			string normalised = string.Join("&", parameters
				.Select(p => Pair(Encode(p.Key), Encode(p.Value)))
				.OrderBy(p => p.Key, StringComparer.Ordinal)
				.ThenBy(p => p.Value, StringComparer.Ordinal)
				.Select(p => p.Key + "=" + p.Value));

			string baseUrl = aUrl.Scheme.ToLowerInvariant() + "://" + aUrl.Host.ToLowerInvariant()
				+ (aUrl.IsDefaultPort ? string.Empty : ":" + aUrl.Port.ToString(CultureInfo.InvariantCulture))
				+ aUrl.AbsolutePath;
			string signatureBase = aMethod.ToUpperInvariant() + "&" + Encode(baseUrl) + "&" + Encode(normalised);
			string key = Encode(ConsumerSecret ?? string.Empty) + "&" + Encode(Type == OAuthType.RequestToken ? string.Empty : TokenSecret ?? string.Empty);

			using (var hmac = new HMACSHA1(Encoding.ASCII.GetBytes(key)))
			{
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(signatureBase)));
			}
		}

		/// <summary>
		/// RFC 3986 percent-encoding of the UTF-8 bytes, as OAuth 1.0a requires.
		/// </summary>
		internal static string Encode(string aValue)
		{
			var encoded = new StringBuilder();
			foreach (byte b in Encoding.UTF8.GetBytes(aValue ?? string.Empty))
			{
				if (UNRESERVED.IndexOf((char)b) >= 0)
				{
					encoded.Append((char)b);
				}
				else
				{
					encoded.Append('%').Append(b.ToString("X2", CultureInfo.InvariantCulture));
				}
			}
			return encoded.ToString();
		}

		private static string Decode(string aValue)
		{
			return Uri.UnescapeDataString(aValue.Replace('+', ' '));
		}

		private static string CreateNonce()
		{
			var bytes = new byte[16];
			lock (myRandom)
			{
				myRandom.GetBytes(bytes);
			}
			return string.Concat(bytes.Select(b => b.ToString("x2", CultureInfo.InvariantCulture)));
		}

		private static KeyValuePair<string, string> Pair(string aKey, string aValue)
		{
			return new KeyValuePair<string, string>(aKey, aValue);
		}
	}
}
