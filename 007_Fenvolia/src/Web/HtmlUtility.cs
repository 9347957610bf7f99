using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;

namespace Fenvolia.Web
{
	/// <summary>
	/// Helpers for text that travels inside HTML: mail bodies built from templates, rich-text
	/// fields shown as plain text, and values handed to web-service clients as XML.
	/// </summary>
	public static class HtmlUtility
	{
		#region Fields

		/// <summary>
		/// A start, end or empty tag, a comment or a declaration: "&lt;" followed by a letter, "/",
		/// "!" or "?", up to the next "&gt;". A lone "&lt;" as in "a &lt; b" is not a tag.
		/// </summary>
		private static readonly Regex TagExpression = new Regex(@"<[a-zA-Z/!?][^>]*>", RegexOptions.Compiled);

		/// <summary>
		/// Script and style blocks, whose content is never text.
		/// </summary>
		private static readonly Regex ScriptStyleExpression = new Regex(@"<(script|style)\b[^>]*>.*?</\1\s*>", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

		/// <summary>
		/// Numeric character references, decimal ("&amp;#11;") or hexadecimal ("&amp;#x0B;").
		/// </summary>
		private static readonly Regex CharacterReferenceExpression = new Regex(@"&#(?:[xX]([0-9a-fA-F]+)|([0-9]+));", RegexOptions.Compiled);

		#endregion

		#region Escaping

		/// <summary>
		/// Makes text safe to place in an HTML mail body or page whatever its character set: every
		/// character outside ASCII becomes a numeric character reference ("é" becomes "&amp;#233;").
		/// Markup and entities already in the text are kept, so a link or a rendered table can be
		/// escaped as well as plain text, and escaping twice changes nothing. A null text is
		/// returned as null.
		/// </summary>
		/// <param name="text">The text or HTML fragment.</param>
		/// <returns>The text with only ASCII characters.</returns>
		public static string EscapeString(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			StringBuilder escaped = null;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c < 128)
				{
					if (escaped != null)
					{
						escaped.Append(c);
					}
					continue;
				}

				if (escaped == null)
				{
					escaped = new StringBuilder(text.Length + 16);
					escaped.Append(text, 0, i);
				}

				int codePoint = c;
				// A surrogate pair is one character and takes one reference.
				if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
				{
					codePoint = char.ConvertToUtf32(c, text[i + 1]);
					i++;
				}
				escaped.Append("&#").Append(codePoint).Append(';');
			}

			return escaped == null ? text : escaped.ToString();
		}

		/// <summary>
		/// As <see cref="EscapeString"/>, but a null text gives an empty string.
		/// </summary>
		/// <param name="text">The text or HTML fragment.</param>
		/// <returns>The escaped text, never null.</returns>
		public static string EscapeStringEmpty(string text)
		{
			return text == null ? string.Empty : EscapeString(text);
		}

		#endregion

		#region Removing HTML

		/// <summary>
		/// Turns HTML into plain text: script and style blocks and all tags are removed, and
		/// entities are decoded ("&lt;b&gt;Tom &amp;amp; Jerry&lt;/b&gt;" becomes "Tom &amp; Jerry").
		/// A null text gives an empty string.
		/// </summary>
		/// <param name="text">The HTML.</param>
		/// <param name="server">The server utility that decodes the entities.</param>
		/// <returns>The plain text.</returns>
		public static string RemoveHtmlFromText(string text, HttpServerUtility server)
		{
			string stripped = RemoveHtmlFromTextLeaveEncoded(text);
			if (stripped.Length == 0)
			{
				return stripped;
			}
			return server != null ? server.HtmlDecode(stripped) : HttpUtility.HtmlDecode(stripped);
		}

		/// <summary>
		/// Shows an HTML mail body (a plain-text mail is kept with &lt;br&gt; for its line breaks) as
		/// its text by line: line breaks and paragraph ends become "&lt;br /&gt;", the text is encoded,
		/// and none of the body's markup, a script included, is kept
		/// ("Hello,&lt;br&gt;the &lt;b&gt;printer&lt;/b&gt;" becomes "Hello,&lt;br /&gt;the printer").
		/// </summary>
		/// <param name="html">The mail body.</param>
		/// <param name="server">The server utility that decodes the entities.</param>
		/// <returns>The encoded text, its lines separated by "&lt;br /&gt;".</returns>
		public static string HtmlToTextByLine(string html, HttpServerUtility server)
		{
			string lines = Regex.Replace(Regex.Replace(html, @"\s+", " "), @"<br\s*/?>|</p>", "\n", RegexOptions.IgnoreCase);
			return HttpUtility.HtmlEncode(RemoveHtmlFromText(lines, server)).Replace("\n", "<br />");
		}

		/// <summary>
		/// Removes script and style blocks and all tags but leaves entities as they are, so the
		/// result can still be written into a page as HTML ("&lt;b&gt;a &amp;lt; b&lt;/b&gt;"
		/// becomes "a &amp;lt; b"). A null text gives an empty string.
		/// </summary>
		/// <param name="text">The HTML.</param>
		/// <returns>The text without markup, still encoded.</returns>
		public static string RemoveHtmlFromTextLeaveEncoded(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}

			string stripped = ScriptStyleExpression.Replace(text, string.Empty);
			return TagExpression.Replace(stripped, string.Empty);
		}

		/// <summary>
		/// Tells whether text holds HTML markup, also when the markup is entity-encoded
		/// ("&amp;lt;script&amp;gt;" counts): the text is decoded once and then searched for a tag.
		/// Pages use it to leave out values that would inject markup. A null or empty text has none.
		/// </summary>
		/// <param name="text">The text to test.</param>
		/// <param name="server">The server utility that decodes the entities.</param>
		/// <returns><c>true</c> when the text holds a tag.</returns>
		public static bool TextHasHtml(string text, HttpServerUtility server)
		{
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}

			string decoded = server != null ? server.HtmlDecode(text) : HttpUtility.HtmlDecode(text);
			return TagExpression.IsMatch(text) || TagExpression.IsMatch(decoded);
		}

		#endregion

		#region XML

		/// <summary>
		/// Removes the characters that XML 1.0 does not allow, so that a value can be serialized
		/// by a web service: control characters other than tab, line feed and carriage return,
		/// unpaired surrogates and U+FFFE and U+FFFF, both as characters and as numeric character
		/// references ("&amp;#x0B;", "&amp;#11;"). A null text is returned as null.
		/// </summary>
		/// <param name="text">The text.</param>
		/// <returns>The text holding only characters valid in XML.</returns>
		public static string RemoveInvalidHexValues(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			string withoutReferences = CharacterReferenceExpression.Replace(text, delegate(Match match)
			{
				long codePoint;
				bool parsed = match.Groups[1].Success
					? long.TryParse(match.Groups[1].Value, System.Globalization.NumberStyles.HexNumber, null, out codePoint)
					: long.TryParse(match.Groups[2].Value, out codePoint);
				return parsed && IsValidXmlCodePoint(codePoint) ? match.Value : string.Empty;
			});

			StringBuilder valid = new StringBuilder(withoutReferences.Length);
			for (int i = 0; i < withoutReferences.Length; i++)
			{
				char c = withoutReferences[i];
				if (char.IsHighSurrogate(c))
				{
					if (i + 1 < withoutReferences.Length && char.IsLowSurrogate(withoutReferences[i + 1]))
					{
						valid.Append(c).Append(withoutReferences[i + 1]);
						i++;
					}
					continue;
				}
				if (char.IsLowSurrogate(c))
				{
					continue;
				}
				if (IsValidXmlCodePoint(c))
				{
					valid.Append(c);
				}
			}
			return valid.ToString();
		}

		/// <summary>
		/// The Char production of XML 1.0: #x9 | #xA | #xD | [#x20-#xD7FF] | [#xE000-#xFFFD] |
		/// [#x10000-#x10FFFF].
		/// </summary>
		private static bool IsValidXmlCodePoint(long codePoint)
		{
			return codePoint == 0x9 || codePoint == 0xA || codePoint == 0xD
				|| (codePoint >= 0x20 && codePoint <= 0xD7FF)
				|| (codePoint >= 0xE000 && codePoint <= 0xFFFD)
				|| (codePoint >= 0x10000 && codePoint <= 0x10FFFF);
		}

		#endregion
	}
}
