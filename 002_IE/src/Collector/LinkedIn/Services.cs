namespace ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn
{
    using System.Web;
    using System.Windows.Forms;

    using ExtensionMethods;

    using ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn.DTO;
    using ZENMEREX.NCapture.IE.Extension.Collector.LinkedIn.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Core;
    using ZENMEREX.NCapture.IE.Extension.Core.Interfaces;
    using ZENMEREX.NCapture.IE.Extension.Properties;
}
