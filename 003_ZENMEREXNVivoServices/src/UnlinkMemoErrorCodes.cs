/*
 * Result codes for unlinking a memo: zero is success, and the others mean failure, no linked memo,
 * or an invalid business object.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UnlinkMemoErrorCodes
    /// </summary>
    public enum UnlinkMemoErrorCodes
    {
        UNLINKMEMO_OK = 0,
        UNLINKMEMO_ERROR_FAILED = 1,
        UNLINKMEMO_ERROR_NO_LINKED_MEMO = 2,
        UNLINKMEMO_ERROR_INVALID_BUSINESSOBJECT = 3,
    }
}
