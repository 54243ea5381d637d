/*
 * Tells Hammock's retry policy which completed HTTP responses to retry. The predicate casts the
 * numeric response status to HttpStatusCode and returns true only for 500, 502, 503 and 504.
 */
namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    #region

    using System;
    using System.Net;

    using Hammock.Retries;
    using Hammock.Web;

    #endregion

    public class LinkedInRetryResultCondition : RetryResultCondition
    {
        #region Public Properties

        public override Predicate<WebQueryResult> RetryIf
        {
            get
            {
                return x =>
                    {
                        // A 404 or 401, for example, falls to the default branch and is not
                        // retried. CreateClient in LinkedInServiceProxy registers this condition
                        // alongside the connection, network and timeout retries.
                        switch ((HttpStatusCode)x.ResponseHttpStatusCode)
                        {
                            case HttpStatusCode.InternalServerError:
                            case HttpStatusCode.BadGateway:
                            case HttpStatusCode.ServiceUnavailable:
                            case HttpStatusCode.GatewayTimeout:
                                {
                                    return true;
                                }

                            default:
                                {
                                    return false;
                                }
                        }
                    };
            }
        }

        #endregion
    }
}
