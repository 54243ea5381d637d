using ZENMEREX.NCapture.IE.Extension.Collector.Facebook;

namespace ZENMEREX.NCapture.IE.Extension.Collector.Twitter
{
    /// <summary>
    /// Retries the requests Twitter failed to serve for a while (server errors), as the Facebook condition does;
    /// rate limits and OAuth errors are handled by the caller.
    /// </summary>
    public class TwitterRetryResultCondition : FacebookRetryResultCondition
    {
    }
}
