/*
 * Lets node-name entries check a name and get Valid, InvalidName or DuplicateName back. It also
 * filters the earlier node names by a given name and re-raises the delete command's can-execute
 * check.
 */
namespace ZENMEREX.NCapture.IE.Extension.ViewModels
{
    using System.Runtime.CompilerServices;

    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.GeoCoder.DTO;

    public interface ICodeAtNodesViewModel
    {
        NodeNameValidationResultEnum  ValidateNodeName(NodeNameViewModel aNodeNameViewModel);

        void FilterPreviouslyUsedNodeNamesCollection(string aNodeName);

        void InvokeQueryDeleteCommandCanExecuteChangedMethod();
    }
}
