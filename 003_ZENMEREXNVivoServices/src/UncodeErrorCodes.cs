/*
 * Result codes for removing coding from a range. Unlike its sibling enums, this one puts FAILED at
 * 2 and the invalid business object at 3.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UncodeErrorCodes
    /// </summary>
    public enum UncodeErrorCodes
    {
        UNCODE_OK = 0,
        UNCODE_ERROR_RANGE_INVALID = 1,
        UNCODE_ERROR_FAILED = 2,
        UNCODE_ERROR_INVALID_BUSINESS_OBJECT = 3,
    }
}
