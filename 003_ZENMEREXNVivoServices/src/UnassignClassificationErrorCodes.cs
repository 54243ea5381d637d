/*
 * Result codes for removing a classification: zero is success, one is a general failure, and two
 * is an invalid business object.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UnassignClassificationErrorCodes
    /// </summary>
    public enum UnassignClassificationErrorCodes
    {
        UNASSIGNCLASSIFICATION_OK = 0,
        UNASSIGNCLASSIFICATION_ERROR_FAILED = 1,
        UNASSIGNCLASSIFICATION_ERROR_INVALID_BUSINESS_OBJECT = 2,
    }
}
