/*
 * Result codes for removing coding from an entire item, with zero, one and two meaning success,
 * failure and an invalid business object.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UncodeEntireErrorCodes
    /// </summary>
    public enum UncodeEntireErrorCodes
    {
        UNCODEENTIRE_OK = 0,
        UNCODEENTIRE_ERROR_FAILED = 1,
        UNCODEENTIRE_ERROR_INVALID_BUSINESS_OBJECT = 2,
    }
}
