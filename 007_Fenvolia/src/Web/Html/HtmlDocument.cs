using System;
using System.Text.RegularExpressions;
using System.Web;

namespace Fenvolia.Web.Html
{
	/// <summary>
	/// An HTML document as text, such as the body of a received mail.
	/// </summary>
	public class HtmlDocument
	{
		#region Fields

		/// <summary>
		/// Parts that carry no text: the head, scripts, styles and comments.
		/// </summary>
		private static readonly Regex NonTextExpression = new Regex(@"<(head|script|style|title)\b[^>]*>.*?</\1\s*>|<!--.*?-->", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline);

		/// <summary>
		/// Line break tags: each one ends a line, so two give an empty line.
		/// </summary>
		private static readonly Regex LineBreakExpression = new Regex(@"<br\s*/?>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Start and end tags of blocks (paragraphs, divisions, headings, lists, list items,
		/// tables and their rows): a block starts on a line of its own, however many block tags
		/// stand between two texts.
		/// </summary>
		private static readonly Regex BlockExpression = new Regex(@"</?(p|div|li|ul|ol|tr|table|thead|tbody|tfoot|h[1-6]|blockquote|pre|hr|center|address|dl|dt|dd)\b[^>]*>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// A run of block boundaries with only blanks between them, marked by
		/// <see cref="BlockMark"/>.
		/// </summary>
		private static readonly Regex BlockRunExpression = new Regex(@"[ \t]*\u0001(?:[ \t\u0001]*\u0001)?[ \t]*", RegexOptions.Compiled);

		/// <summary>
		/// Marks a block boundary until the runs of them are merged into one line end.
		/// </summary>
		private const char BlockMark = '\u0001';

		/// <summary>
		/// Tags that separate values on one line: the ends of table cells.
		/// </summary>
		private static readonly Regex CellBreakExpression = new Regex(@"</t[dh]\s*>", RegexOptions.Compiled | RegexOptions.IgnoreCase);

		/// <summary>
		/// Any other tag.
		/// </summary>
		private static readonly Regex TagExpression = new Regex(@"<[a-zA-Z/!?][^>]*>", RegexOptions.Compiled);

		/// <summary>
		/// Runs of spaces and tabs; HTML shows each run as one space.
		/// </summary>
		private static readonly Regex SpaceExpression = new Regex(@"[ \t\f\u00A0]+", RegexOptions.Compiled);

		#endregion

		#region Static Methods

		/// <summary>
		/// Turns HTML into the text a reader sees: the head, scripts, styles and comments are
		/// dropped, each line break tag ends a line, blocks (paragraphs, divisions, list items,
		/// table rows ...) start on a line of their own, table cells are separated by a tab,
		/// other tags are removed and entities decoded. White space inside a line collapses as a
		/// browser shows it. Line ends are written as <see cref="Environment.NewLine"/>. A null
		/// or empty text gives an empty string. For example "&lt;div&gt;Hello&lt;/div&gt;&lt;div&gt;World&lt;br&gt;&lt;br&gt;Bye&lt;/div&gt;"
		/// gives "Hello", "World", "" and "Bye" on four lines.
		/// </summary>
		/// <param name="html">The HTML text.</param>
		/// <returns>The plain text.</returns>
		public static string ConvertHtmlToPlainText(string html)
		{
			if (string.IsNullOrEmpty(html))
			{
				return string.Empty;
			}

			string text = NonTextExpression.Replace(html, string.Empty);
			// Line ends in the source are white space in HTML.
			text = text.Replace("\r\n", " ").Replace('\r', ' ').Replace('\n', ' ');
			text = LineBreakExpression.Replace(text, "\n");
			text = CellBreakExpression.Replace(text, "\t");
			text = BlockExpression.Replace(text, BlockMark.ToString());
			text = BlockRunExpression.Replace(text, "\n");
			text = TagExpression.Replace(text, string.Empty);
			text = HttpUtility.HtmlDecode(text);

			string[] lines = text.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				// Cell separators stay; only runs of other blanks collapse.
				string[] cells = line.Split('\t');
				for (int j = 0; j < cells.Length; j++)
				{
					cells[j] = SpaceExpression.Replace(cells[j], " ").Trim();
				}
				lines[i] = string.Join("\t", cells).Trim('\t');
			}

			text = string.Join("\n", lines).Trim('\n');
			return text.Replace("\n", Environment.NewLine);
		}

		#endregion
	}
}
