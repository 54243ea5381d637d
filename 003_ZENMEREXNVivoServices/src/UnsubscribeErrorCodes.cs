/*
 * Result codes for removing a subscription, where zero is success and one means the subscription
 * was not found.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UnsubscribeErrorCodes
    /// </summary>
    public enum UnsubscribeErrorCodes
    {
        UNSUBSCRIBE_OK = 0,
        UNSUBSCRIBE_ERROR_NOTFOUND = 1,
    }
}
