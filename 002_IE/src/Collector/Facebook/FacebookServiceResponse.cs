using System;
using System.Collections.Generic;
using System.Net;
using ZENMEREX.NCapture.IE.Extension.Collector.Facebook.DTO;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    /// <summary>
    /// The outcome of a call to the Facebook Graph API: what it answered, or its status and error.
    /// </summary>
    public class FacebookServiceResponse
    {
        /// <summary>
        /// Starts as a success (OK) with an empty, non-null post list, so Posts can be read without
        /// a null check until a call records a failure.
        /// </summary>
        public FacebookServiceResponse()
        {
            StatusCode = HttpStatusCode.OK;
            Posts = new List<Post>();
        }

        public HttpStatusCode StatusCode { get; set; }

        public Exception InnerException { get; set; }

        public ErrorDetail ErrorDetail { get; set; }

        public FacebookObject FacebookObject { get; set; }

        public PageInfo pageInfo { get; set; }

        public LoggedInUser loggedInUser { get; set; }

        public List<Post> Posts { get; set; }

        public string NextPageUrl { get; set; }
    }
}
