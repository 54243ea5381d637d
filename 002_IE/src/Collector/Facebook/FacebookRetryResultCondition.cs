/*
 * Tells the Hammock retry machinery which Facebook responses are worth retrying.
 */
using System;
using System.Net;
using Hammock.Retries;
using Hammock.Web;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Facebook
{
    public class FacebookRetryResultCondition : RetryResultCondition
    {
        public override Predicate<WebQueryResult> RetryIf
        {
            get
            {
                // Only the server-side status codes 500, 502, 503 and 504 return true. Client
                // errors such as 400 or 401, and any success code, are not retried.
                return x =>
                {
                    var code = (HttpStatusCode)(x.ResponseHttpStatusCode);
                    switch (code)
                    {
                        case HttpStatusCode.InternalServerError:
                        case HttpStatusCode.BadGateway:
                        case HttpStatusCode.ServiceUnavailable:
                        case HttpStatusCode.GatewayTimeout:
                            return true;
                        default:
                            // OAuth exceptions should be handled specifically elsewhere.
                            return false;
                    }
                };
            }

        }
    }
}
