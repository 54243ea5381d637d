// Stands in for Internet Explorer's style sheet collection (mshtml) of a HostDocument.
namespace ZENMEREX.NCapture.IEHost
{
	using System.Collections.Generic;
	using System.Linq;
	using HtmlAgilityPack;
	using mshtml;

	public class HostStyleSheets : IHTMLStyleSheetsCollection
	{
		private readonly List<HostStyleSheet> myStyleSheets;

		public HostStyleSheets(IEnumerable<HostStyleSheet> aStyleSheets)
		{
			myStyleSheets = aStyleSheets.ToList();
		}

		public int length
		{
			get { return myStyleSheets.Count; }
		}

		public object item(ref object pvarIndex)
		{
			return pvarIndex is int && (int)pvarIndex < myStyleSheets.Count ? myStyleSheets[(int)pvarIndex] : null;
		}
	}

	/// <summary>
	/// A &lt;style&gt; element (its rules are its text) or a &lt;link rel="stylesheet"&gt; (its rules stay at its address).
	/// </summary>
	public class HostStyleSheet : IHTMLStyleSheet
	{
		private readonly HtmlNode myNode;

		public HostStyleSheet(HtmlNode aNode)
		{
			myNode = aNode;
		}

		public string href
		{
			get { return myNode.Name == "link" ? myNode.GetAttributeValue("href", string.Empty) : null; }
		}

		public string cssText
		{
			get { return myNode.Name == "style" ? myNode.InnerHtml : string.Empty; }
			set { myNode.InnerHtml = value; }
		}
	}
}
