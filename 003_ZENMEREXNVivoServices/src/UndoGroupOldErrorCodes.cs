/*
 * Result codes for the older group undo, where zero is success and one is failure.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UndoGroupOldErrorCodes
    /// </summary>
    public enum UndoGroupOldErrorCodes
    {
        UNDOGROUPOLD_OK = 0,
        UNDOGROUPOLD_ERROR_FAILED = 1,
    }
}
