/*
 * Result codes for undo, where zero is success, one is failure and two is a revision id that was
 * not accepted.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UndoErrorCodes
    /// </summary>
    public enum UndoErrorCodes
    {
        UNDO_OK = 0,
        UNDO_ERROR_FAILED = 1,
        UNDO_ERROR_REVISION_ID_INVALID = 2,
    }
}
