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

		private readonly HostDocument myDocument;
		private readonly HtmlNode myNode;

		public HostElement(HostDocument aDocument, HtmlNode aNode)
		{
			myDocument = aDocument;
			myNode = aNode;
		}

		public IHTMLElement parentElement
		{
			get { return myDocument.Wrap(myNode.ParentNode); }
		}

		public string innerHTML
		{
			get { return myNode.InnerHtml; }
			set { myNode.InnerHtml = value; }
		}

		public int scrollHeight
		{
			get { return WINDOW_HEIGHT; }
		}

		public int scrollWidth
		{
			get { return WINDOW_WIDTH; }
		}

		/// <summary>
		/// A script's text is kept as it is, not parsed as HTML.
		/// </summary>
		public string text
		{
			set
			{
				myNode.RemoveAllChildren();
				myNode.AppendChild(myNode.OwnerDocument.CreateTextNode(value));
			}
		}

		public IHTMLDOMNode appendChild(IHTMLDOMNode newChild)
		{
			myNode.AppendChild(((HostElement)newChild).myNode);
			return newChild;
		}
	}
}
