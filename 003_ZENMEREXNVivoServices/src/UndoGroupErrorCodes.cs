/*
 * Result codes for undoing a group, where zero is success and one is failure.
 */
namespace ZENMEREX.NVivo.Services
{
    /// <summary>
    /// UndoGroupErrorCodes
    /// </summary>
    public enum UndoGroupErrorCodes
    {
        UNDOGROUP_OK = 0,
        UNDOGROUP_ERROR_FAILED = 1,
    }
}
