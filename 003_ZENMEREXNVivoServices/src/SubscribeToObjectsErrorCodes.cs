/*
 * Result codes for subscribing to several objects: zero is success, one is an unknown object, and
 * two is unknown flags.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscribeToObjectsErrorCodes
    /// </summary>
    public enum SubscribeToObjectsErrorCodes
    {
        SUBSCRIBETOOBJECTS_OK = 0,
        SUBSCRIBETOOBJECTS_ERROR_UNKNOWN_OBJECT = 1,
        SUBSCRIBETOOBJECTS_ERROR_UNKNOWN_FLAGS = 2,
    }
}
