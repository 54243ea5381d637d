/*
 * Result codes for subscribing to an event type, where zero is success and one marks an
 * unrecognised subscription type.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscribeToEventTypeErrorCodes
    /// </summary>
    public enum SubscribeToEventTypeErrorCodes
    {
        SUBSCRIBETOEVENTTYPE_OK = 0,
        SUBSCRIBETOEVENTTYPE_ERROR_UNKNOWN_SUBSCRIPTION_TYPE = 1,
    }
}
