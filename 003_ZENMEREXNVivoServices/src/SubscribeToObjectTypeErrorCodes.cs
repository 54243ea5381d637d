/*
 * Result codes for subscribing to one object type: zero is success, one is an unknown type, and
 * two is unknown flags.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscribeToObjectTypeErrorCodes
    /// </summary>
    public enum SubscribeToObjectTypeErrorCodes
    {
        SUBSCRIBETOOBJECTTYPE_OK = 0,
        SUBSCRIBETOOBJECTTYPE_ERROR_UNKNOWN_OBJECT_TYPE = 1,
        SUBSCRIBETOOBJECTTYPE_ERROR_UNKNOWN_FLAGS = 2,
    }
}
