// Stands in for Internet Explorer's document (mshtml): the page's HTML parsed into a tree that the add-on reads
// and changes through the mshtml interfaces. Scripts are not run: this host has no script engine.
namespace ZENMEREX.NCapture.IEHost
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using HtmlAgilityPack;
	using mshtml;

	public class HostDocument : IHTMLDocument2, IHTMLDocument3, IHTMLWindow2
	{
		private readonly HtmlDocument myDocument = new HtmlDocument();
		/// <summary>
		/// One HostElement per HtmlNode, so looking up the same node twice gives the same wrapper
		/// object; entries are only added, so the map grows with every node wrapped.
		/// </summary>
		private readonly Dictionary<HtmlNode, HostElement> myElements = new Dictionary<HtmlNode, HostElement>();

		public HostDocument(string aFile)
		{
			myDocument.Load(aFile);
		}

		public IHTMLElement body
		{
			// Null when the page has no body element, because Wrap turns a missing node into null.
			get { return Wrap(myDocument.DocumentNode.SelectSingleNode("//body")); }
		}

		public string title
		{
			get
			{
				HtmlNode aTitle = myDocument.DocumentNode.SelectSingleNode("//title");
				// Entities are decoded and surrounding whitespace trimmed; a page without a title
				// gives an empty string, not null.
				return aTitle != null ? HtmlEntity.DeEntitize(aTitle.InnerText).Trim() : string.Empty;
			}
		}

		public IHTMLWindow2 parentWindow
		{
			// The document also serves as its own window, so parentWindow returns this same
			// object.
			get { return this; }
		}

		public IHTMLStyleSheetsCollection styleSheets
		{
			// Each read builds a new collection from the current tree in document order, so sheets
			// added later are included; unlike elements, these wrappers are not cached.
			get { return new HostStyleSheets(myDocument.DocumentNode.Descendants().Where(IsStyleSheet).Select(n => new HostStyleSheet(n))); }
		}

		public IHTMLElement createElement(string eTag)
		{
			// The new element is not yet in the tree until it is appended, but Wrap already caches
			// its wrapper.
			return Wrap(myDocument.CreateElement(eTag));
		}

		public IHTMLStyleSheet createStyleSheet(string bstrHref = "", int lIndex = -1)
		{
			// Both arguments are ignored: the sheet is always an empty style element added at the
			// end of head, or of the document root when there is no head.
			HtmlNode aStyle = myDocument.CreateElement("style");
			HtmlNode aHead = myDocument.DocumentNode.SelectSingleNode("//head") ?? myDocument.DocumentNode;
			aHead.AppendChild(aStyle);
			return new HostStyleSheet(aStyle);
		}

		public IHTMLElement getElementById(string v)
		{
			// Null when no element has that id.
			return Wrap(myDocument.GetElementbyId(v));
		}

		/// <summary>
		/// No script engine here: the script is not run.
		/// </summary>
		public object execScript(string code, string language = "JScript")
		{
			return null;
		}

		internal HostElement Wrap(HtmlNode aNode)
		{
			// Text, comment and document nodes give null, so walking parentElement up from the
			// html element ends at null.
			if (aNode == null || aNode.NodeType != HtmlNodeType.Element)
			{
				return null;
			}

			HostElement anElement;
			if (!myElements.TryGetValue(aNode, out anElement))
			{
				anElement = new HostElement(this, aNode);
				myElements.Add(aNode, anElement);
			}

			return anElement;
		}

		private static bool IsStyleSheet(HtmlNode aNode)
		{
			return aNode.Name == "style" || (aNode.Name == "link" && string.Equals(aNode.GetAttributeValue("rel", string.Empty), "stylesheet", StringComparison.OrdinalIgnoreCase));
		}
	}
}
