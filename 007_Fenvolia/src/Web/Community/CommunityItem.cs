/*
 * Describes one blog or forum link, built either from a feeds XML element's attributes or from a
 * type, a name and a Guid.
 */
using System;
using System.Xml;

namespace Fenvolia.Web.Community
{
	public class CommunityItem
	{
		private CommunityItemType itemType;
		private bool isDefault;
		private string name = string.Empty;
		private string url = string.Empty;
		private string rssUrl = string.Empty;
		private Guid guid = Guid.Empty;


		public CommunityItem( XmlNode node )
		{
			// The element name is compared to "blog" case-insensitively, and any other name counts
			// as a forum.
			ItemType = ( node.Name.ToLower() == "blog" ? CommunityItemType.Blog : CommunityItemType.Forum );
			Name = node.Attributes[ "Name" ].Value;
			Url = node.Attributes[ "Url" ].Value;
			RssUrl = node.Attributes[ "RssUrl" ].Value;
			ItemGuid = new Guid( node.Attributes[ "Guid" ].Value );
			// Each attribute is required: a missing one throws NullReferenceException, and the
			// Guid constructor or bool.Parse throws on bad text.
			IsDefault = bool.Parse( node.Attributes[ "IsDefault" ].Value );
		}

		/// <summary>
		/// Url and RssUrl keep their empty-string defaults, and IsDefault stays false.
		/// </summary>
		public CommunityItem( CommunityItemType itemType, string name, Guid itemGuid )
		{
			ItemType = itemType;
			Name = name;
			ItemGuid = itemGuid;
		}


		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Url
		{
			get { return url; }
			set { url = value; }
		}

		public string RssUrl
		{
			get { return rssUrl; }
			set { rssUrl = value; }
		}

		public Guid ItemGuid
		{
			get { return guid; }
			set { guid = value; }
		}

		public CommunityItemType ItemType
		{
			get { return itemType; }
			set { itemType = value; }
		}

		public bool IsDefault
		{
			get { return isDefault; }
			set { isDefault = value; }
		}
	}
}
