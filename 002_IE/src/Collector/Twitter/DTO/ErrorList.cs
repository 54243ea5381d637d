namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// Encapsulates the errors returned from the Twitter Search API.
    /// </summary>
    [JsonObject]
    public class ErrorList
    {
        /// <summary>
        /// Json.NET leaves this null when the payload has no errors property.
        /// </summary>
        [JsonProperty(@"errors")]
        public List<Error> Errors
        {
            get;
            set;
        }

        [JsonObject]
        public class Error
        {
            /// <summary>
            /// Gets/Sets the error message detailing what has gone wrong.
            /// </summary>
            [JsonProperty(@"message")]
            public string Message
            {
                get;
                set;
            }

            /// <summary>
            /// Json.NET leaves this at 0 when the JSON omits the code.
            /// </summary>
            [JsonProperty(@"code")]
            public int Code
            {
                get;
                set;
            }
        }
    }
}
