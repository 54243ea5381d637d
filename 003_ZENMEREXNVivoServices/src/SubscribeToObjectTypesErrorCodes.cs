/*
 * Result codes for subscribing to several object types, with the same 0, 1 and 2 meanings as the
 * single-type codes.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscribeToObjectTypesErrorCodes
    /// </summary>
    public enum SubscribeToObjectTypesErrorCodes
    {
        SUBSCRIBETOOBJECTTYPES_OK = 0,
        SUBSCRIBETOOBJECTTYPES_ERROR_UNKNOWN_OBJECT_TYPE = 1,
        SUBSCRIBETOOBJECTTYPES_ERROR_UNKNOWN_FLAGS = 2,
    }
}
