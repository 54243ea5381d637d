/*
 * Lists the three outcomes of node-name validation. Valid is zero, so it is the default value.
 */
namespace ZENMEREX.NCapture.IE.Extension.ViewModels
{
    public enum NodeNameValidationResultEnum
    {
        Valid,
        InvalidName,
        DuplicateName
    }
}
