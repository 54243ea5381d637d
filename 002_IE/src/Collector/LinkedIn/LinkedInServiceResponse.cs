namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net;

    using ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn.DTO;
    using ZENMEREX.NCapture.IE.Extension.ExtensionMethods;

    /// <summary>
    ///     Encapsulates the output from LinkedIn Service Proxy.
    /// </summary>
    public class LinkedInServiceResponse
    {
        /// <summary>
        /// The defaults describe a successful response with no results, so callers that set only
        /// some properties still get a consistent object.
        /// </summary>
        public LinkedInServiceResponse()
        {
            StatusCode = HttpStatusCode.OK;
            GroupDiscussions = new List<Post>();
            // -1 is the sentinel for no further discussions, so a fresh response reports no next
            // page until a caller sets an index.
            NextStartIndex = -1;
        }

        /// <summary>
        ///     Gets/Sets the group details. Indicates whether the group exists, name, description and whether the user is
        ///     allowed access to the group or not.
        /// </summary>
        public Group GroupDetails
        {
            // The constructor does not set this, so it stays null unless assigned.
            get;
            set;
        }

        /// <summary>
        ///     Gets/Sets a paged list of group discussions.
        /// </summary>
        public List<Post> GroupDiscussions
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets/Sets the start index of the next set of group discussions. Returns -1 if no further group discussions are
        ///     found.
        /// </summary>
        public int NextStartIndex
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets/Sets the status code.
        /// </summary>
        public HttpStatusCode StatusCode
        {
            get;
            set;
        }

        /// <summary>
        ///     Gets/Sets the inner exception which either resulted from HTTP response from LinkedIn or while parsing the HTTP
        ///     response to the data model.
        /// </summary>
        public Exception InnerException
        {
            get;
            set;
        }
    }
}
