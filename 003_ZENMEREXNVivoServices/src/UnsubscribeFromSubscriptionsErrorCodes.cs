/*
 * Result codes for removing subscriptions from an object, where zero is success and one means the
 * object is unknown.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UnsubscribeFromSubscriptionsErrorCodes
    /// </summary>
    public enum UnsubscribeFromSubscriptionsErrorCodes
    {
        UNSUBSCRIBEFROMSUBSCRIPTIONS_OK = 0,
        UNSUBSCRIBEFROMSUBSCRIPTIONS_ERROR_UNKNOWN_OBJECT = 1,
    }
}
