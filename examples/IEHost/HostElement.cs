// Stands in for Internet Explorer's element objects (mshtml): one element of a HostDocument.
namespace ZENMEREX.NCapture.IEHost
{
	using HtmlAgilityPack;
	using mshtml;

	public class HostElement : IHTMLElement, IHTMLElement2, IHTMLDOMNode, IHTMLScriptElement
	{
		/// <summary>
		/// The size of the window this host lays the page out in; it has no layout engine to measure the page.
		/// </summary>
		public const int WINDOW_WIDTH = 1024;

		public const int WINDOW_HEIGHT = 768;

		private readonly HostDocument aDocument;
		private readonly HtmlNode aNode;

		public HostElement(HostDocument aDocument, HtmlNode aNode)
		{
			this.aDocument = aDocument;
			this.aNode = aNode;
		}

		public string tagName
		{
			get { return aNode.Name.ToUpperInvariant(); }
		}

		public IHTMLElement parentElement
		{
			get { return aDocument.Wrap(aNode.ParentNode); }
		}

		public string innerHTML
		{
			get { return aNode.InnerHtml; }
			set { aNode.InnerHtml = value; }
		}

		public string innerText
		{
			get { return HtmlEntity.DeEntitize(aNode.InnerText); }
			set { aNode.InnerHtml = HtmlEntity.Entitize(value); }
		}

		public string outerHTML
		{
			get { return aNode.OuterHtml; }
			set { aNode.ParentNode.ReplaceChild(HtmlNode.CreateNode(value), aNode); }
		}

		public int scrollHeight
		{
			get { return WINDOW_HEIGHT; }
		}

		public int scrollWidth
		{
			get { return WINDOW_WIDTH; }
		}

		public string src
		{
			get { return aNode.GetAttributeValue("src", string.Empty); }
			set { aNode.SetAttributeValue("src", value); }
		}

		/// <summary>
		/// A script's text is kept as it is, not parsed as HTML.
		/// </summary>
		public string text
		{
			get { return aNode.InnerHtml; }
			set
			{
				aNode.RemoveAllChildren();
				aNode.AppendChild(aNode.OwnerDocument.CreateTextNode(value));
			}
		}

		public string type
		{
			get { return aNode.GetAttributeValue("type", string.Empty); }
			set { aNode.SetAttributeValue("type", value); }
		}

		public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
		{
			aNode.AppendChild(((HostElement)newChild).aNode);
			return newChild;
		}
	}
}
