/*
 * Result codes for subscribing to a single object: zero is success, and each error names the input
 * that was rejected.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// SubscribeToObjectErrorCodes
    /// </summary>
    public enum SubscribeToObjectErrorCodes
    {
        SUBSCRIBETOOBJECT_OK = 0,
        /// <summary>
        /// Sits at 100, apart from the codes 1 and 2, so any check that expects a small contiguous
        /// range of values must still include it.
        /// </summary>
        SUBSCRIBETOOBJECT_ERROR_OBJECTGUID_UUID = 100,
        SUBSCRIBETOOBJECT_ERROR_UNKNOWN_OBJECT = 1,
        SUBSCRIBETOOBJECT_ERROR_UNKNOWN_FLAGS = 2,
    }
}
