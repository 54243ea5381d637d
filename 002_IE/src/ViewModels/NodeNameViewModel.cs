/*
 * Holds one node name typed by the user and reports whether it is valid through IDataErrorInfo,
 * while the owning ICodeAtNodesViewModel does the actual checking. Each change to NodeName is
 * stored, announced through PropertyChanged, and then handed to the owner: first to
 * FilterPreviouslyUsedNodeNamesCollection with the new text, then to
 * InvokeQueryDeleteCommandCanExecuteChangedMethod. The indexer and Error turn the owner's
 * ValidateNodeName result into a resource message, or into null when there is no error.
 */
namespace ZENMEREX.NCapture.IE.Extension.ViewModels
{
    using System.Collections.Generic;
    using System.ComponentModel;

    using ZENMEREX.NCapture.IE.Extension.Properties;

    /// <summary>
    /// One node name typed in the "code at nodes" boxes; validates itself through its owner.
    /// </summary>
    public class NodeNameViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        #region fields

        private readonly ICodeAtNodesViewModel myOwner;

        private string myNodeName = string.Empty;

        #endregion fields

        #region constructors

        public NodeNameViewModel(ICodeAtNodesViewModel anOwner, IEnumerable<string> aPreviouslyUsedNodeNames)
        {
            myOwner = anOwner;
            PreviouslyUsedNodeNames = aPreviouslyUsedNodeNames;
        }

        #endregion constructors

        #region properties

        public event PropertyChangedEventHandler PropertyChanged;

        public string NodeName
        {
            get
            {
                return myNodeName;
            }

            set
            {
                // Null becomes an empty string, so the getter and both owner calls below never see
                // null.
                myNodeName = value ?? string.Empty;
                // The event fires after the new value is stored and before the owner is told, so
                // listeners that read NodeName get the new text.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NodeName"));
                myOwner.FilterPreviouslyUsedNodeNamesCollection(myNodeName);
                myOwner.InvokeQueryDeleteCommandCanExecuteChangedMethod();
            }
        }

        /// <summary>
        /// Gets the previously used node names that start like the name being typed.
        /// </summary>
        public IEnumerable<string> PreviouslyUsedNodeNames { get; private set; }

        public string Error
        {
            // The object's overall error is the NodeName error, so it is null whenever the name
            // passes validation.
            get { return this["NodeName"]; }
        }

        public string this[string aPropertyName]
        {
            get
            {
                // Only NodeName is validated; any other property name, including an empty one,
                // reads as having no error.
                if (aPropertyName != "NodeName")
                {
                    return null;
                }

                // The owner judges this whole instance, not just its text; results other than
                // InvalidName and DuplicateName give null, which IDataErrorInfo treats as no
                // error.
                switch (myOwner.ValidateNodeName(this))
                {
                    case NodeNameValidationResultEnum.InvalidName:
                        return Resources.CodeAtNode_InvalidHierarchicalName;
                    case NodeNameValidationResultEnum.DuplicateName:
                        return Resources.CodeAtNode_DuplicateHierarchicalName;
                    default:
                        return null;
                }
            }
        }

        #endregion properties
    }
}
