/*
 * Holds the accumulated result of a Twitter fetch. It starts as OK with an empty status list, and
 * Request overwrites the code, the exception and the parsed error list when a call fails.
 */
using System;
using System.Collections.Generic;
using System.Net;
using ZENMEREX.NCapture.IE.Extension.Collector.Twitter.DTO;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    public class TwitterServiceResponse
    {
        public TwitterServiceResponse()
        {
            StatusCode = HttpStatusCode.OK;
            Statuses = new List<Status>();
        }

        public List<Status> Statuses { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public Exception InnerException { get; set; }

        public ErrorList RestError { get; set; }
    }
}
