/*
 * Holds the result of an authentication attempt as a success flag and an optional final URL, both
 * set once in the constructor.
 */
#region

using System;

#endregion

namespace ZENMEREX.NCapture.IE.Extension.Core
{
    public class AuthenticationResponse
    {
        public AuthenticationResponse(bool aIsSuccessful, Uri aFinalUrl = null)
        {
            FinalUrl = aFinalUrl;
            Success = aIsSuccessful;
        }

        public Uri FinalUrl { get; private set; }
        public bool Success { get; private set; }
    }
}
