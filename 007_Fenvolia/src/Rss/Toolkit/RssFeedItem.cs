/*
 * Holds one RSS item and can fill itself from an item XmlNode by reading the link, title,
 * dc:creator, description and pubDate children. Each read has its own try block, so a missing
 * child (the indexer returns null, then InnerText throws) or bad text blanks only that field:
 * strings become empty and the date becomes DateTime.MinValue. Description is cut from the cleaned
 * LongDescription, so that step must run first.
 */
using System;
using System.Xml;

namespace Fenvolia.Rss.Toolkit
{
	/// <summary>
	/// Used to encapsulate the data associated with a Really Simple Syndication XML News Feed.
	/// </summary>
	public class RssFeedItem
	{
		public string Link
		{
			get { return _link; }
			set { _link = value; }
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string Author
		{
			get { return _author; }
			set { _author = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public DateTime PublicationDate
		{
			get { return _publicationDate; }
			set { _publicationDate = value; }
		}

		public string DateTimeZone
		{
			get { return _dateTimeZone; }
			set { _dateTimeZone = value; }
		}

		public string LongDescription
		{
			get { return this.longDescription; }
			set { this.longDescription = value; }
		}


		private string _link;
		private string _title;
		private string _author;
		private string _description;
		private DateTime _publicationDate;
		private string _dateTimeZone;
		private string longDescription;


		public RssFeedItem()
		{
		}

		public RssFeedItem( XmlNode item )
		{

			//Add our link values
			try
			{
				Link = item["link"].InnerText;
			}
			catch
			{
				Link = string.Empty;
			}

			//Add our title
			try
			{
				Title = item["title"].InnerText;
			}
			catch
			{
				Title = string.Empty;
			}

			//Add our author names
			try
			{
				Author = item["dc:creator"].InnerText;
			}
			catch
			{
				Author = string.Empty;
			}

			// Add our long description
			try
			{
				// Markup is stripped in stages: paragraph tags go, line breaks become spaces, and
				// then the lazy pattern drops any other tag, even one that spans lines.
				LongDescription = item["description"].InnerText.Trim().Replace("<p>", "").Replace("</p>", "");
				LongDescription = LongDescription.Replace("<br>", " ");
				System.Text.RegularExpressions.Regex rgx = new System.Text.RegularExpressions.Regex("<(.|\\n)+?>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				LongDescription = rgx.Replace(LongDescription, "");
				// Undoes one level of escaping on numeric entities, e.g. "&amp;#39;" becomes
				// "&#39;".
				System.Text.RegularExpressions.Regex rgx2 = new System.Text.RegularExpressions.Regex("&amp;#", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
				LongDescription = rgx2.Replace(LongDescription, "&#");
				LongDescription = LongDescription.Replace("&amp;nbsp;", " ");
				LongDescription = LongDescription.Replace("&nbsp;", " ");
			}
			catch
			{
				LongDescription = string.Empty;
			}

			//Add our description
			try
			{
				// Text over 80 characters keeps its first 80 plus "...", so 120 characters become
				// 83.
				Description = LongDescription.Length <= 80 ? LongDescription : string.Format("{0}...", LongDescription.Substring(0, 80));
			}
			catch
			{
				Description = string.Empty;
			}

			try
			{
				// Did we add our Publication date properly?
				string publicationDate = item["pubDate"].InnerText;
				string[] temp = publicationDate.Split( " ".ToCharArray() );

				DateTimeZone = string.Empty;
				// A last token ending in 'T', such as GMT, is moved into DateTimeZone and cut from
				// the text before parsing, while an offset like +0000 is left for DateTime.Parse.
				// An empty pubDate makes this indexing throw, which lands in the catch.
				if( temp[temp.Length-1][temp[temp.Length-1].Length-1] == Convert.ToChar("T") )
				{
					publicationDate = publicationDate.Replace( temp[temp.Length-1], "" );
					DateTimeZone = temp[temp.Length-1];
				}

				PublicationDate = DateTime.Parse( publicationDate );
			}
			catch
			{
				PublicationDate = DateTime.MinValue;
			}
		}
	}
}
