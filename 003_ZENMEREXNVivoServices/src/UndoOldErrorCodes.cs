/*
 * Result codes for the older undo call, where zero is success and one is failure.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UndoOldErrorCodes
    /// </summary>
    public enum UndoOldErrorCodes
    {
        UNDOOLD_OK = 0,
        UNDOOLD_ERROR_FAILED = 1,
    }
}
