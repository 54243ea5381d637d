/*
 * Result codes for starting a document conversion, where zero means success and one means it
 * failed.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// StartDocumentConversionErrorCodes
    /// </summary>
    public enum StartDocumentConversionErrorCodes
    {
        STARTDOCUMENTCONVERSION_OK = 0,
        STARTDOCUMENTCONVERSION_ERROR_FAILED = 1,
    }
}
