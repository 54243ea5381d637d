namespace ZENMEREX.NCapture.IE.Extension.ViewModels
{
    /// <summary>
    /// The data context of the collector control's "code at nodes" panel.
    /// </summary>
    public class CodeAtNodesViewModelExtension
    {
        public CodeAtNodesViewModelExtension(CodeAtNodesViewModel aCodeAtNodesViewModel)
        {
            CodeAtNodesViewModel = aCodeAtNodesViewModel;
        }

        public CodeAtNodesViewModel CodeAtNodesViewModel { get; private set; }
    }
}
