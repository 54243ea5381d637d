namespace ZENMEREX.NCapture.IE.Extension.Collector.WebPage
{
    /// <summary>
    /// Handles html elements a captured page can't hold: plug-in content and frames, whose content isn't in the document,
    /// are removed as the scripts are.
    /// </summary>
    public class UnsupportedProcessor : ScriptProcessor
    {
        /// <summary>
        /// Passes an XPath union so the base class removes object, embed, applet, iframe and frame
        /// nodes the same way it removes scripts.
        /// </summary>
        public UnsupportedProcessor()
            : base("//object | //embed | //applet | //iframe | //frame")
        {
        }
    }
}
