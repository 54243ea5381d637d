/*
 * Result codes for updating a document, plus the key for its optional encoding argument. The codes
 * cover a missing document, an unsupported type or bad URL, failures when updating, deleting or
 * inserting node references, and a failed ODT conversion. The optional argument is named by a
 * constant string, so code that fills or reads the arguments shares one spelling.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UpdateDocumentErrorCodes
    /// </summary>
    public enum UpdateDocumentErrorCodes
    {
        UPDATEDOCUMENT_OK = 0,
        UPDATEDOCUMENT_ERROR_FAILED = 1,
        UPDATEDOCUMENT_ERROR_NO_SUCH_DOCUMENT = 2,
        UPDATEDOCUMENT_ERROR_UNSUPPORTED_TYPE = 3,
        UPDATEDOCUMENT_ERROR_INVALID_URL = 3,
        UPDATEDOCUMENT_ERROR_NODE_REFERENCE_UPDATE_FAILED = 4,
        UPDATEDOCUMENT_ERROR_NODE_REFERENCE_DELETE_FAILED = 5,
        UPDATEDOCUMENT_ERROR_NODE_REFERENCE_INSERT_FAILED = 6,
        UPDATEDOCUMENT_ERROR_ODT_CONVERSION_FAILED = 7,
    }

    /// <summary>
    /// UpdateDocumentOptionalArguments
    /// </summary>
    public struct UpdateDocumentOptionalArguments
    {
        /// <summary>
        /// The string value is the key that gets matched, not the field name, so its exact spelling
        /// and lower case must stay unchanged.
        /// </summary>
        public const string ENCODING = "encoding";
    }
}
