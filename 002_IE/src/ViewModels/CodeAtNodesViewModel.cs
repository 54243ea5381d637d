/*
 * Keeps the node name boxes of a capture with one empty box at the end, and checks each name for
 * forbidden characters and repeats. As the user types, stored names from the settings service that
 * start with the typed text refill one suggestion collection, which every box shares. The entered
 * names are added to the stored names, skipping those already there in any case, and then saved.
 */
namespace ZENMEREX.NCapture.IE.Extension.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.Linq;

    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;

    /// <summary>
    /// The nodes the captured source is coded at, with the node names used before offered while typing.
    /// </summary>
    public class CodeAtNodesViewModel : ICodeAtNodesViewModel
    {
        #region constants

        private static readonly char[] INVALID_NODE_NAME_CHARACTERS = { '?', '|', '<', '>', '"', '\\' };

        #endregion constants

        #region fields

        private readonly ISettingsService mySettingsService;

        #endregion fields

        #region constructors

        public CodeAtNodesViewModel(ISettingsService aSettingsService)
        {
            mySettingsService = aSettingsService;
            PreviouslyUsedNodeNames = new ObservableCollection<string>();
            Nodes = new ObservableCollection<NodeNameViewModel> { new NodeNameViewModel(this, PreviouslyUsedNodeNames) };
        }

        #endregion constructors

        #region properties

        public ObservableCollection<NodeNameViewModel> Nodes { get; private set; }

        /// <summary>
        /// Gets the previously used node names that start like the name being typed.
        /// </summary>
        public ObservableCollection<string> PreviouslyUsedNodeNames { get; private set; }

        #endregion properties

        #region public methods

        public NodeNameValidationResultEnum ValidateNodeName(NodeNameViewModel aNodeNameViewModel)
        {
            string nodeName = aNodeNameViewModel.NodeName;
            // An empty box is valid, so the trailing empty box doesn't block CanExport.
            if (nodeName.Length == 0)
            {
                return NodeNameValidationResultEnum.Valid;
            }

            if (nodeName.IndexOfAny(INVALID_NODE_NAME_CHARACTERS) >= 0)
            {
                return NodeNameValidationResultEnum.InvalidName;
            }

            // A name of only spaces counts as a duplicate. So does a name equal to another box's
            // name after trimming and ignoring case: " Trees" and "trees" clash. The reference
            // check skips the box being validated.
            if (nodeName.Trim().Length == 0 || Nodes.Any(n => n != aNodeNameViewModel && string.Equals(n.NodeName.Trim(), nodeName.Trim(), StringComparison.OrdinalIgnoreCase)))
            {
                return NodeNameValidationResultEnum.DuplicateName;
            }

            return NodeNameValidationResultEnum.Valid;
        }

        public void FilterPreviouslyUsedNodeNamesCollection(string aNodeName)
        {
            // Cleared in place, because every box holds this same collection instance.
            PreviouslyUsedNodeNames.Clear();
            if (string.IsNullOrEmpty(aNodeName))
            {
                return;
            }

            // A stored name identical to the typed text is left out: "Tr" offers "Trees", but
            // "Trees" doesn't offer itself. The prefix match ignores case, while the exclusion is
            // exact.
            foreach (string nodeName in mySettingsService.PreviouslyEnteredNodeNames.Where(n => n.StartsWith(aNodeName, StringComparison.OrdinalIgnoreCase) && n != aNodeName))
            {
                PreviouslyUsedNodeNames.Add(nodeName);
            }
        }

        /// <summary>
        /// The boxes that can be deleted changed: keeps one empty box at the end to type the next node in.
        /// </summary>
        public void InvokeQueryDeleteCommandCanExecuteChangedMethod()
        {
            // Walks backwards from the second-to-last box, so removals don't shift indexes still
            // to visit and the last box stays even when empty. For example, "A", "", "B", ""
            // becomes "A", "B", "".
            for (int i = Nodes.Count - 2; i >= 0; i--)
            {
                if (Nodes[i].NodeName.Length == 0)
                {
                    Nodes.RemoveAt(i);
                }
            }

            if (Nodes.Count == 0 || Nodes[Nodes.Count - 1].NodeName.Length > 0)
            {
                Nodes.Add(new NodeNameViewModel(this, PreviouslyUsedNodeNames));
            }
        }

        public bool CanExport()
        {
            return Nodes.All(n => ValidateNodeName(n) == NodeNameValidationResultEnum.Valid);
        }

        public void SavePreviouslyUsedNodeNames()
        {
            foreach (string nodeName in Nodes.Select(n => n.NodeName.Trim()).Where(n => n.Length > 0))
            {
                if (!mySettingsService.PreviouslyEnteredNodeNames.Contains(nodeName, StringComparer.OrdinalIgnoreCase))
                {
                    mySettingsService.PreviouslyEnteredNodeNames.Add(nodeName);
                }
            }

            mySettingsService.Save();
        }

        #endregion public methods
    }
}
