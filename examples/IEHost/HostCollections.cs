// Stands in for Internet Explorer's element and style sheet collections (mshtml) of a HostDocument.
namespace ZENMEREX.NCapture.IEHost
{
	using System.Collections.Generic;
	using System.Linq;
	using HtmlAgilityPack;
	using mshtml;

	public class HostElementCollection : IHTMLElementCollection
	{
		private readonly List<HostElement> anElements;

		public HostElementCollection(IEnumerable<HostElement> anElements)
		{
			this.anElements = anElements.ToList();
		}

		public int length
		{
			get { return anElements.Count; }
			set { anElements.RemoveRange(value, anElements.Count - value); }
		}

		public object item(object name, object index)
		{
			if (name is int)
			{
				int aPosition = (int)name;
				return aPosition >= 0 && aPosition < anElements.Count ? anElements[aPosition] : null;
			}

			return null;
		}
	}

	public class HostStyleSheets : IHTMLStyleSheetsCollection
	{
		private readonly List<HostStyleSheet> aStyleSheets;

		public HostStyleSheets(IEnumerable<HostStyleSheet> aStyleSheets)
		{
			this.aStyleSheets = aStyleSheets.ToList();
		}

		public int length
		{
			get { return aStyleSheets.Count; }
		}

		public object item(ref object pvarIndex)
		{
			return pvarIndex is int && (int)pvarIndex < aStyleSheets.Count ? aStyleSheets[(int)pvarIndex] : null;
		}
	}

	/// <summary>
	/// A &lt;style&gt; element (its rules are its text) or a &lt;link rel="stylesheet"&gt; (its rules stay at its address).
	/// </summary>
	public class HostStyleSheet : IHTMLStyleSheet
	{
		private readonly HtmlNode aNode;

		public HostStyleSheet(HtmlNode aNode)
		{
			this.aNode = aNode;
		}

		public bool disabled
		{
			get { return aNode.Attributes.Contains("disabled"); }
			set
			{
				if (value)
				{
					aNode.SetAttributeValue("disabled", "disabled");
				}
				else
				{
					aNode.Attributes.Remove("disabled");
				}
			}
		}

		public string href
		{
			get { return aNode.Name == "link" ? aNode.GetAttributeValue("href", string.Empty) : null; }
			set { aNode.SetAttributeValue("href", value); }
		}

		public string cssText
		{
			get { return aNode.Name == "style" ? aNode.InnerHtml : string.Empty; }
			set { aNode.InnerHtml = value; }
		}
	}
}
