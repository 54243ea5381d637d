// Stands in for the NCapture web service: applicationinfo/{guid} (the add-on's keys for a social service, checked
// against the NCapture-S signature and sent encrypted with its token) and findproductupdate/{product}/{version}/{language}.
namespace WebServices
{
	using System;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using Newtonsoft.Json.Linq;

	public class NCaptureService
	{
		private const string SIGNATURE_HEADER = "NCapture-S";
		private const string CLIENT_IDENTIFIER_HEADER = "NCapture-ClientId";
		private const int UPDATE_NONE = 0;
		private const int UPDATE_AVAILABLE = 1;

		private static readonly byte[] SIGNATURE_KEY = new byte[32];
		private static readonly byte[] PASSWORD_SALT = new byte[8];

		private readonly ServiceData myData;

		public NCaptureService(ServiceData aData)
		{
			myData = aData;
		}

		public void Handle(ServiceCall aCall)
		{
			var path = aCall.Segments;
			if (path.Count == 2 && path[0].Equals("applicationinfo", StringComparison.OrdinalIgnoreCase))
			{
				ApplicationInfo(aCall, path[1]);
			}
			else if (path.Count == 4 && path[0].Equals("findproductupdate", StringComparison.OrdinalIgnoreCase))
			{
				FindProductUpdate(aCall, path[1], path[2], path[3]);
			}
			else if (path.Count == 3 && path[0].Equals("download", StringComparison.OrdinalIgnoreCase))
			{
				aCall.Text(200, string.Format("{0} {1}: download page", path[1], path[2]));
			}
			else
			{
				aCall.Text(404, "Unknown NCapture service call");
			}
		}

		private void ApplicationInfo(ServiceCall aCall, string aServiceId)
		{
			Guid clientId, serviceId;
			if (!Guid.TryParse(aCall.Header(CLIENT_IDENTIFIER_HEADER) ?? string.Empty, out clientId) || clientId == Guid.Empty)
			{
				aCall.Text(400, "Missing or invalid " + CLIENT_IDENTIFIER_HEADER);
				return;
			}

			// The signature is "0197" + token + "452" encrypted with the all-zero key; the token then encrypts the answer.
			string signature = Decrypt(aCall.Header(SIGNATURE_HEADER), SIGNATURE_KEY);
			string token = signature != null && signature.StartsWith("0197") && signature.EndsWith("452") ? signature.Substring(4, signature.Length - 7) : null;
			if (string.IsNullOrEmpty(token) || !token.All(char.IsDigit))
			{
				aCall.Text(403, "Invalid " + SIGNATURE_HEADER + " signature");
				return;
			}

			JObject application = Guid.TryParse(aServiceId, out serviceId)
				? myData.NCapture["applications"].Children<JObject>().FirstOrDefault(a => Guid.Parse((string)a["guid"]) == serviceId)
				: null;
			if (application == null)
			{
				aCall.Text(404, "Unknown service " + aServiceId);
				return;
			}

			byte[] key = new PasswordDeriveBytes(token, PASSWORD_SALT).GetBytes(32);
			aCall.Json(200, new JObject
			{
				{ "ServiceName", application["serviceName"] },
				{ "Token", Encrypt((string)application["token"], key) },
				{ "TokenSecret", Encrypt((string)application["tokenSecret"], key) },
				{ "ExpiryUtc", DateTime.UtcNow.AddHours((double)application["validHours"]) }
			});
		}

		private void FindProductUpdate(ServiceCall aCall, string aProductId, string aVersion, string aLanguageId)
		{
			JObject product = myData.NCapture["products"].Children<JObject>().FirstOrDefault(p => string.Equals((string)p["productId"], aProductId, StringComparison.OrdinalIgnoreCase));
			Version version;
			if (product == null || !Version.TryParse(aVersion, out version))
			{
				aCall.Text(404, "Unknown product or version");
				return;
			}

			var latest = Version.Parse((string)product["latestVersion"]);
			bool newer = latest > version;
			JToken descriptions = product["description"];
			aCall.Json(200, new JObject
			{
				{ "ResponseId", newer ? UPDATE_AVAILABLE : UPDATE_NONE },
				{ "VersionId", newer ? latest.ToString() : aVersion },
				{ "Description", newer ? (descriptions[aLanguageId] ?? descriptions["en"]) : string.Empty },
				{ "URL", newer ? string.Format("{0}/download/{1}/{2}", aCall.Base, product["productId"], latest) : string.Empty }
			});
		}

		private static string Encrypt(string aText, byte[] aKey)
		{
			using (var cipher = new RijndaelManaged { Key = aKey, Mode = CipherMode.ECB })
			{
				byte[] plain = Encoding.Unicode.GetBytes(aText);
				return Convert.ToBase64String(cipher.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
			}
		}

		private static string Decrypt(string aBase64, byte[] aKey)
		{
			try
			{
				using (var cipher = new RijndaelManaged { Key = aKey, Mode = CipherMode.ECB })
				{
					byte[] encrypted = Convert.FromBase64String(aBase64);
					return Encoding.Unicode.GetString(cipher.CreateDecryptor().TransformFinalBlock(encrypted, 0, encrypted.Length));
				}
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
