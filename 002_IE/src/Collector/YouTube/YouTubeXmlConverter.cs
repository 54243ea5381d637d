/*
 * Turns XML responses, an entry element or a feed of entries, into Video, Comment, List<Comment>
 * or User objects, reading forward only with XmlReader. DeserializeObject picks a converter by the
 * requested type. Each converter checks the root element's name, steps into its children and loops
 * while the reader stands on an element, handing each known child to a helper or skipping it.
 * Every helper is entered with the reader on its element's start tag and leaves it on the next
 * sibling's content node, so the calling loop sees the next child or the parent's end tag. Missing
 * or unparsable values leave the target field as it was.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using ZENMEREX.NCapture.IE.Extension.Collector.YouTube.DTO;

namespace ZENMEREX.NCapture.IE.Extension.Collector.YouTube
{
	public static class YouTubeXmlConverter
	{
		private const string YOUTUBE_ID_VIDEO_MARKER = "video:"; // marker for data type
		private const string YOUTUBE_ID_COMMENT_MARKER = "comment:"; // marker for data type


		/// <summary>
		/// Any type other than the four handled ones yields null, so callers must check the result
		/// and cast it to the type they asked for. A reader built by XmlReader.Create with default
		/// settings leaves the stream open, so the caller still owns and disposes aResponseXml.
		/// </summary>
		public static object DeserializeObject(Stream aResponseXml, Type anObjectType)
		{
			object deserializedObject = null;

			if (anObjectType == typeof (Video))
			{
				deserializedObject = XmlToVideo(aResponseXml);
			}
			else if (anObjectType == typeof (List<Comment>))
			{
				deserializedObject = XmlToCommentList(aResponseXml);
			}
			else if (anObjectType == typeof (Comment))
			{
				deserializedObject = XmlToComment(aResponseXml);
			}
			else if (anObjectType == typeof(User))
			{
				deserializedObject = XmlToUser(aResponseXml);
			}

			return deserializedObject;
		}

		#region XML to Object converters

		/// <summary>
		/// A root other than entry yields an unpopulated Video. The loop ends on the entry's end
		/// tag, which is not an element, so no ReadEndElement is needed before the reader is
		/// disposed.
		/// </summary>
		private static Video XmlToVideo(Stream aResponseXml)
		{
			Video video = new Video();
			using (XmlReader xmlReader = XmlReader.Create(aResponseXml))
			{
				xmlReader.MoveToContent(); // bypass document type node etc.
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "entry")
				{
					xmlReader.ReadStartElement(); // move to next element level
					xmlReader.MoveToContent();
					while (xmlReader.NodeType == XmlNodeType.Element)
					{
						switch (xmlReader.Name)
						{
							case "id":
								video.Id = GetVideoId(xmlReader.ReadElementContentAsString());
								xmlReader.MoveToContent();
								break;
							case "published":
								video.Published = ParseDateTimeValue(xmlReader.ReadElementContentAsString());
								xmlReader.MoveToContent();
								break;
							case "updated":
								video.Updated = ParseDateTimeValue(xmlReader.ReadElementContentAsString());
								xmlReader.MoveToContent();
								break;
							case "title":
								video.Title = xmlReader.ReadElementContentAsString();
								xmlReader.MoveToContent();
								break;
							case "author":
								video.AuthorId = ParseAuthorElementForId(xmlReader);
								break;
							case "yt:accessControl":
								ParseAccessControlElement(xmlReader, video);
								// Returning here disposes the reader, and every field that would
								// come from later children stays unset.
								if (!video.CanEmbed) return video; // exit parsing because video should not be collected
								break;
							case "gd:comments":
								ParseCommentsElement(xmlReader, video);
								break;
							case "media:group":
								ParseMediaGroupElement(xmlReader, video);
								break;
							case "yt:statistics":
								ParseYtStatisticsElement(xmlReader, video);
								break;
							case "yt:rating":
								ParseYtRatingElement(xmlReader, video);
								break;
							default:
								xmlReader.Skip(); // bypass node
								xmlReader.MoveToContent();
								break;
						}
					}
				}
			}
			return video;
		}

		/// <summary>
		/// A root other than feed gives an empty list. Each entry child becomes one Comment, in
		/// document order, and all other children are skipped.
		/// </summary>
		private static List<Comment> XmlToCommentList(Stream aResponseXml)
		{
			List<Comment> commentList = new List<Comment>();
			using (XmlReader xmlReader = XmlReader.Create(aResponseXml))
			{
				xmlReader.MoveToContent(); // bypass document type node etc.
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "feed")
				{
					xmlReader.ReadStartElement(); // move to next element level
					xmlReader.MoveToContent();
					while (xmlReader.NodeType == XmlNodeType.Element)
					{
						switch (xmlReader.Name)
						{
							case "entry":
								commentList.Add(ParseCommentEntryElement(xmlReader));
								break;
							default:
								xmlReader.Skip(); // bypass node
								xmlReader.MoveToContent();
								break;
						}
					}
				}
			}
			return commentList;
		}

		/// <summary>
		/// The root entry itself is parsed as the comment, so the result is never null: a root with
		/// another name gives a new, empty Comment.
		/// </summary>
		private static Comment XmlToComment(Stream aResponseXml)
		{
			Comment comment = null;
			using (XmlReader xmlReader = XmlReader.Create(aResponseXml))
			{
				xmlReader.MoveToContent(); // bypass document type node etc.
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "entry")
				{
					comment = ParseCommentEntryElement(xmlReader);
				}
			}
			return comment ?? new Comment();
		}

		private static User XmlToUser(Stream aResponseXml)
		{
			User user = new User();
			using (XmlReader xmlReader = XmlReader.Create(aResponseXml))
			{
				xmlReader.MoveToContent(); // bypass document type node etc.
				if (xmlReader.NodeType == XmlNodeType.Element && xmlReader.Name == "entry")
				{
					xmlReader.ReadStartElement(); // move to next element level
					xmlReader.MoveToContent();
					while (xmlReader.NodeType == XmlNodeType.Element)
					{
						switch (xmlReader.Name)
						{
							case "yt:location":
								user.Location = xmlReader.ReadElementContentAsString();
								xmlReader.MoveToContent();
								break;
							case "yt:username":
								// MoveToContent brings the reader back from the attribute to the
								// element. Without that step, ReadElementContentAsString could not
								// read the username text. If there is no display attribute, Name
								// stays unset.
								if (xmlReader.MoveToAttribute("display"))
								{
									user.Name = xmlReader.Value;
									xmlReader.MoveToContent();
								}
								user.Username = xmlReader.ReadElementContentAsString();
								xmlReader.MoveToContent();
								break;
							default:
								xmlReader.Skip(); // bypass node
								xmlReader.MoveToContent();
								break;
						}
					}
				}
			}
			return user;
		}

		#endregion

		#region Methods to parse YouTube's video Xml elements

		/// <summary>
		/// Both attributes are read from the same element before Skip, which only works because
		/// MoveToContent returns the reader from each attribute to its owner element.
		/// </summary>
		private static void ParseYtRatingElement(XmlReader anXmlReader, Video aVideo)
		{
			if (anXmlReader.MoveToAttribute("numDislikes"))
			{
				int numDislikes = 0;
				// TryParse uses the current culture and NumberStyles.Integer, so surrounding
				// whitespace and a sign are accepted. A value outside Int32 range, such as
				// "3000000000", fails and leaves the count unchanged.
				if (Int32.TryParse(anXmlReader.Value, NumberStyles.Integer, null, out numDislikes))
				{
					aVideo.NumberOfDislikes = numDislikes;
				}
				anXmlReader.MoveToContent();
			}
			if (anXmlReader.MoveToAttribute("numLikes"))
			{
				int numLikes = 0;
				if (Int32.TryParse(anXmlReader.Value, NumberStyles.Integer, null, out numLikes))
				{
					aVideo.NumberOfLikes = numLikes;
				}
				anXmlReader.MoveToContent();
			}
			anXmlReader.Skip(); // bypass rating node
			anXmlReader.MoveToContent();
		}

		/// <summary>
		/// Only viewCount is read. Any other attribute on the statistics element is ignored.
		/// </summary>
		private static void ParseYtStatisticsElement(XmlReader anXmlReader, Video aVideo)
		{
			if (anXmlReader.MoveToAttribute("viewCount"))
			{
				int viewCount = 0;
				if (Int32.TryParse(anXmlReader.Value, NumberStyles.Integer, null, out viewCount))
				{
					aVideo.NumberOfViews = viewCount;
				}
				anXmlReader.MoveToContent();
			}
			anXmlReader.Skip(); // bypass statistics node
			anXmlReader.MoveToContent();
		}

		/// <summary>
		/// Children other than category, description, thumbnail and duration are skipped. If an
		/// element repeats, the last one wins; a thumbnail only counts when its yt:name is
		/// "default".
		/// </summary>
		private static void ParseMediaGroupElement(XmlReader anXmlReader, Video aVideo)
		{
			anXmlReader.ReadStartElement(); // move to next element level
			anXmlReader.MoveToContent();
			while (anXmlReader.NodeType == XmlNodeType.Element)
			{
				switch (anXmlReader.Name)
				{
					case "media:category":
						if (anXmlReader.MoveToAttribute("label"))
						{
							aVideo.Category = anXmlReader.Value;
							anXmlReader.MoveToContent();
						}
						anXmlReader.Skip(); // bypass category node
						anXmlReader.MoveToContent();
						break;
					case "media:description":
						aVideo.Content = anXmlReader.ReadElementContentAsString();
						anXmlReader.MoveToContent();
						break;
					case "media:thumbnail":
						// MoveToContent returns the reader from yt:name to the thumbnail element,
						// so the url attribute can then be looked up on it.
						if (anXmlReader.MoveToAttribute("yt:name") && anXmlReader.Value == "default")
						{
							anXmlReader.MoveToContent();
							if (anXmlReader.MoveToAttribute("url"))
							{
								aVideo.ThumbnailUrl = anXmlReader.Value;
								anXmlReader.MoveToContent();
							}
						}
						anXmlReader.Skip(); // bypass thumbnail node
						anXmlReader.MoveToContent();
						break;
					case "yt:duration":
						// Duration is kept as whole seconds from the seconds attribute. The
						// element's text is not read.
						if (anXmlReader.MoveToAttribute("seconds"))
						{
							int duration;
							if (Int32.TryParse(anXmlReader.Value, NumberStyles.Integer, null, out duration))
							{
								aVideo.Duration = duration;
							}
							anXmlReader.MoveToContent();
						}
						anXmlReader.Skip(); // bypass duration node
						anXmlReader.MoveToContent();
						break;
					default:
						anXmlReader.Skip(); // bypass node
						anXmlReader.MoveToContent();
						break;
				}
			}
			anXmlReader.ReadEndElement(); // move up from media:group element
			anXmlReader.MoveToContent();
		}

		/// <summary>
		/// Only a feedLink whose rel matches the comments URI exactly supplies NumberOfComments,
		/// taken from its countHint attribute. Any other feedLink or child is skipped.
		/// </summary>
		private static void ParseCommentsElement(XmlReader anXmlReader, Video aVideo)
		{
			anXmlReader.ReadStartElement(); // move to next element level
			anXmlReader.MoveToContent();
			while (anXmlReader.NodeType == XmlNodeType.Element)
			{
				switch (anXmlReader.Name)
				{
					case "gd:feedLink":
						if (anXmlReader.MoveToAttribute("rel") && anXmlReader.Value == "http://gdata.youtube.com/schemas/2007#comments")
						{
							anXmlReader.MoveToContent();
							if (anXmlReader.MoveToAttribute("countHint"))
							{
								int numberOfComments;
								if (Int32.TryParse(anXmlReader.Value, NumberStyles.Integer, null, out numberOfComments))
								{
									aVideo.NumberOfComments = numberOfComments;
								}
								anXmlReader.MoveToContent();
							}
						}
						anXmlReader.Skip(); // bypass feedLink node
						anXmlReader.MoveToContent();
						break;
					default:
						anXmlReader.Skip(); // bypass node
						anXmlReader.MoveToContent();
						break;
				}
			}
			anXmlReader.ReadEndElement(); // move up from gd:comments element
			anXmlReader.MoveToContent();
		}

		/// <summary>
		/// This can only set CanEmbed to false, never to true. A missing permission attribute, or
		/// an accessControl for another action, leaves the flag unchanged.
		/// </summary>
		private static void ParseAccessControlElement(XmlReader anXmlReader, Video aVideo)
		{
			// find access control setting for embed action
			if (anXmlReader.MoveToAttribute("action") && anXmlReader.Value == "embed")
			{
				anXmlReader.MoveToContent();
				if (anXmlReader.MoveToAttribute("permission"))
				{
					if (anXmlReader.Value != "allowed")
					{
						aVideo.CanEmbed = false;
					}
					anXmlReader.MoveToContent();
				}
			}
			anXmlReader.Skip(); // bypass accessControl node
			anXmlReader.MoveToContent();
		}

		/// <summary>
		/// Shared by video and comment parsing. It returns String.Empty when no yt:userId child
		/// exists and the last value when there are several. It always consumes the whole author
		/// element.
		/// </summary>
		private static string ParseAuthorElementForId(XmlReader anXmlReader)
		{
			string authorId = String.Empty;

			anXmlReader.ReadStartElement(); // move to next element level
			anXmlReader.MoveToContent();

			while (anXmlReader.NodeType == XmlNodeType.Element)
			{
				switch (anXmlReader.Name)
				{
					case "yt:userId":
						authorId = anXmlReader.ReadElementContentAsString();
						anXmlReader.MoveToContent();
						break;
					default:
						anXmlReader.Skip(); // bypass node
						anXmlReader.MoveToContent();
						break;
				}
			}

			anXmlReader.ReadEndElement(); // move up from author element
			anXmlReader.MoveToContent();

			return authorId;
		}

		#endregion


		#region Private helper methods

		/// <summary>
		/// Only a marker found after position 0 is cut off. For "feed:video:abc123" the marker
		/// starts at 5, so the substring from 11 is "abc123". An id that starts with "video:", or
		/// has no marker, is returned whole.
		/// </summary>
		private static string GetVideoId(string anId)
		{
			int markerIndex = anId.IndexOf(YOUTUBE_ID_VIDEO_MARKER, StringComparison.Ordinal);
			if (markerIndex > 0)
			{
				return anId.Substring(markerIndex + YOUTUBE_ID_VIDEO_MARKER.Length);
			}
			return anId;
		}

		/// <summary>
		/// Same rule as GetVideoId, using the first "comment:" found after position 0.
		/// </summary>
		private static string GetCommentId(string anId)
		{
			int markerIndex = anId.IndexOf(YOUTUBE_ID_COMMENT_MARKER, StringComparison.Ordinal);
			if (markerIndex > 0)
			{
				return anId.Substring(markerIndex + YOUTUBE_ID_COMMENT_MARKER.Length);
			}
			return anId;
		}

		/// <summary>
		/// AssumeUniversal treats a time without an offset as UTC, and ToUniversalTime makes the
		/// result UTC either way. Empty or unparsable text gives DateTime.MinValue and never
		/// throws.
		/// </summary>
		private static DateTime ParseDateTimeValue(string aValue)
		{
			DateTime dt;
			if (DateTime.TryParse(aValue, null, DateTimeStyles.AssumeUniversal, out dt))
			{
				return dt.ToUniversalTime();
			}
			return DateTime.MinValue;
		}

		/// <summary>
		/// Expects the reader on an entry start tag and leaves it past the entry's end tag. This
		/// lets XmlToCommentList call it repeatedly in one loop.
		/// </summary>
		private static Comment ParseCommentEntryElement(XmlReader anXmlReader)
		{
			Comment currentComment = new Comment();
			anXmlReader.ReadStartElement(); // move to next element level
			anXmlReader.MoveToContent();

			while (anXmlReader.NodeType == XmlNodeType.Element)
			{
				switch (anXmlReader.Name)
				{
					case "id":
						currentComment.Id = GetCommentId(anXmlReader.ReadElementContentAsString());
						anXmlReader.MoveToContent();
						break;
					case "published":
						currentComment.Published = ParseDateTimeValue(anXmlReader.ReadElementContentAsString());
						anXmlReader.MoveToContent();
						break;
					case "updated":
						currentComment.Updated = ParseDateTimeValue(anXmlReader.ReadElementContentAsString());
						anXmlReader.MoveToContent();
						break;
					case "content":
						currentComment.Content = anXmlReader.ReadElementContentAsString();
						anXmlReader.MoveToContent();
						break;
					case "link":
						// Contains matches any rel that includes "#in-reply-to", so no full URI
						// has to match. Other links are only skipped.
						if (anXmlReader.MoveToAttribute("rel") && anXmlReader.Value.Contains("#in-reply-to"))
						{
							anXmlReader.MoveToContent();
							if (anXmlReader.MoveToAttribute("href"))
							{
								var url = anXmlReader.Value;
								// ReplyTo is the last path segment without any query. For
								// "a/b/c123?x=1" the last '/' is at 3 and '?' at 8, so
								// Substring(4, 4) gives "c123". With no '?' the segment runs to
								// the end.
								int index = url.LastIndexOf('/');
								if (index != -1)
								{
									int index2 = url.IndexOf('?');
									if (index2 == -1)
										index2 = url.Length;
									var start = index + 1;
									currentComment.ReplyTo = url.Substring(start, index2 - start);
								}
								anXmlReader.MoveToContent();
							}
						}
						anXmlReader.Skip(); // bypass "reply to" or any other link node
						anXmlReader.MoveToContent();
						break;
					case "author":
						// The author element is consumed by the helper, which also advances the
						// reader. That is why this case needs no Skip or MoveToContent of its own.
						currentComment.AuthorId = ParseAuthorElementForId(anXmlReader);
						break;
					default:
						anXmlReader.Skip(); // bypass node
						anXmlReader.MoveToContent();
						break;
				}
			}

			// This must balance the ReadStartElement above. It moves the reader past the entry's
			// end tag, so the caller's loop sees the next sibling entry.
			anXmlReader.ReadEndElement(); // move up from entry element
			anXmlReader.MoveToContent();

			return currentComment;
		}

		#endregion
	}
}
