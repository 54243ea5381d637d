using System;

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    /// <summary>
    /// Holds a web resource
    /// </summary>
    public class DataPackageResource
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="aUri">The uri the resource has</param>
        /// <param name="aFriendlyName">The name of the resource</param>
        /// <param name="aContentArray">The binary content of the resource.</param>
        /// <param name="aType">The type of the resource. See <see cref="WebResourceType"/></param>
        /// <param name="aLocalPath">The local path of the resource.</param>
        public DataPackageResource(Uri aUri, string aFriendlyName, byte[] aContentArray, WebResourceType aType, string aLocalPath=null)
        {
            Uri = aUri;
            FriendlyName = aFriendlyName;
            // The array is kept by reference, so later changes to the caller's array show through
            // Content.
            Content = aContentArray;
            Type = aType;
            // Null when the argument is omitted. No other argument is checked either, so null Uri
            // or content is stored as given.
            LocalPath = aLocalPath;
        }

        /// <summary>
        /// The uri the resource has
        /// </summary>
        public Uri Uri { get; set; }

        /// <summary>
        /// The name of the resource
        /// </summary>
        public String FriendlyName { get; set; }

        /// <summary>
        /// The binary content of the resource.
        /// </summary>
        public byte[] Content { get; set; }

        /// <summary>
        /// The type of the resource.
        /// </summary>
        public WebResourceType Type { get; set; }

        /// <summary>
        /// Original request URI. Maps the local file to the page BASE tag.
        /// </summary>
        public string LocalPath { get; set; }
    }
}
