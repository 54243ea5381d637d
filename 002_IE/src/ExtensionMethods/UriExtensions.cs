namespace ZENMEREX.NCapture.IE.Extension.ExtensionMethods
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;

    public static class UriExtensions
    {
        /// <summary>
        /// The segments of the url's path, the query kept on the last one (or standing alone after a closing '/'):
        /// "/groups/name/?ref=br" gives "groups", "name", "?ref=br"; "/user?sk=wall" gives "user?sk=wall".
        /// </summary>
        public static List<string> GetUrlElements(this Uri aUri)
        {
            var elements = aUri.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).ToList();

            if (!string.IsNullOrEmpty(aUri.Query))
            {
                if (elements.Count == 0 || aUri.AbsolutePath.EndsWith("/", StringComparison.Ordinal))
                {
                    elements.Add(aUri.Query);
                }
                else
                {
                    elements[elements.Count - 1] += aUri.Query;
                }
            }

            return elements;
        }

        /// <summary>
        /// The absolute uri of a (possibly relative and html encoded) reference found in the page at aLocation;
        /// aLocation itself for an empty reference; null for a reference that can't be fetched (e.g. javascript:).
        /// </summary>
        public static Uri GetAbsoluteUri(this Uri aLocation, string aRawUri)
        {
            if (string.IsNullOrEmpty(aRawUri))
            {
                return aLocation;
            }

            var reference = HttpUtility.HtmlDecode(aRawUri).Trim();

            Uri absoluteUri;
            // A reference starting with '/' is relative to the page's host or scheme, never a local file.
            if (reference.StartsWith("/", StringComparison.Ordinal) || !Uri.TryCreate(reference, UriKind.Absolute, out absoluteUri))
            {
                if (aLocation == null || !Uri.TryCreate(aLocation, reference, out absoluteUri))
                {
                    return null;
                }
            }

            return absoluteUri.Scheme == Uri.UriSchemeHttp || absoluteUri.Scheme == Uri.UriSchemeHttps || absoluteUri.Scheme == Uri.UriSchemeFile
                ? absoluteUri
                : null;
        }
    }
}
