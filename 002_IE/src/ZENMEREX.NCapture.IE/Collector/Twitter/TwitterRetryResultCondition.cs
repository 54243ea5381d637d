using System;
using System.Net;
using Hammock.Retries;
using Hammock.Web;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// Retries the requests Twitter failed to serve for a while (server errors); rate limits and OAuth errors are handled by the caller.
    /// </summary>
    public class TwitterRetryResultCondition : RetryResultCondition
    {
        public override Predicate<WebQueryResult> RetryIf
        {
            get
            {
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
                            return false;
                    }
                };
            }
        }
    }
}
