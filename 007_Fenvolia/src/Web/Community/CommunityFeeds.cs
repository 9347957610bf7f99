/*
 * Loads blog and forum links from CommunityFeeds.xml under the site's Desktop/Data folder into two
 * lists, and looks items up in those lists, checking blogs before forums. Outside an HTTP request
 * the path stays empty and both lists stay empty. In evaluation mode only one default entry is
 * kept: the first default blog or, failing that, the first default forum.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;

namespace Fenvolia.Web.Community
{
	public class CommunityFeeds
	{
		private List<Fenvolia.Web.Community.CommunityItem> communityBlogs = new List<Fenvolia.Web.Community.CommunityItem>();

		private List<Fenvolia.Web.Community.CommunityItem> communityForums = new List<Fenvolia.Web.Community.CommunityItem>();


		public CommunityFeeds()
		{
			string feedsFile = string.Empty;

			if( HttpContext.Current != null )
			{
				feedsFile = HttpContext.Current.Server.MapPath( "~/Desktop/Data/CommunityFeeds.xml" );
			}

			InitializeCommunityFeeds( feedsFile );
		}


		public CommunityFeeds( bool isEval )
		{
			string feedsFile = string.Empty;

			if( HttpContext.Current != null )
			{
				feedsFile = HttpContext.Current.Server.MapPath( "~/Desktop/Data/CommunityFeeds.xml" );
			}

			InitializeCommunityFeeds( feedsFile, isEval );
		}

		private void InitializeCommunityFeeds( string path )
		{
			InitializeCommunityFeeds( path, false );
		}

		private void InitializeCommunityFeeds( string path, bool isEval )
		{
			if( string.IsNullOrEmpty( path ) ) return;

			XmlDocument xmldoc = new XmlDocument();
			// With no resolver set, the loader fetches no external DTDs or entities.
			xmldoc.XmlResolver = null;
			// A missing file, malformed XML or an entry lacking a required attribute throws out of
			// the constructor.
			xmldoc.Load( path );

			CommunityItem item = null;

			if( ! isEval )
			{
				// add blogs to list
				foreach( XmlNode result in xmldoc.GetElementsByTagName( "Blog" ) )
				{
					CommunityBlogs.Add( new CommunityItem( result ) );
				}

				// add forums to list
				foreach( XmlNode result in xmldoc.GetElementsByTagName( "Forum" ) )
				{
					CommunityForums.Add( new CommunityItem( result ) );
				}
			}
			else
			{
				item = null;

				// look for default blog
				foreach( XmlNode result in xmldoc.GetElementsByTagName( "Blog" ) )
				{
					item = new CommunityItem( result );
					if( item.IsDefault )
					{
						CommunityBlogs.Add( item );
						break;
					}
				}

				// item is null only when there are no Blog elements. Otherwise it holds the last
				// blog read, so forums are searched only if no blog was marked default.
				if( item == null || !item.IsDefault )
				{
					// look for default forum
					foreach( XmlNode result in xmldoc.GetElementsByTagName( "Forum" ) )
					{
						item = new CommunityItem( result );
						if( item.IsDefault )
						{
							// A second CommunityItem is built from the same node here, rather than
							// reusing the one just tested.
							CommunityForums.Add( new CommunityItem( result ) );
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the first item whose Guid matches, or null if neither list holds it.
		/// </summary>
		public CommunityItem GetItemByGuid( Guid itemGuid )
		{
			CommunityItem commItem = null;
			foreach( CommunityItem item in CommunityBlogs )
			{
				if( item.ItemGuid == itemGuid )
				{
					commItem = item;
					break;
				}
			}

			if( commItem == null )
			{
				foreach( CommunityItem item in CommunityForums )
				{
					if( item.ItemGuid == itemGuid )
					{
						commItem = item;
						break;
					}
				}
			}
			return commItem;
		}

		public CommunityItem GetDefaultItem()
		{
			CommunityItem commItem = null;
			foreach( CommunityItem item in CommunityBlogs )
			{
				if( item.IsDefault )
				{
					commItem = item;
					break;
				}
			}

			if( commItem == null )
			{
				foreach( CommunityItem item in CommunityForums )
				{
					if( item.IsDefault )
					{
						commItem = item;
						break;
					}
				}
			}
			return commItem;
		}

		public List<CommunityItem> CommunityBlogs
		{
			get { return communityBlogs; }
			// The setters swap in whole lists, and a null list makes the lookups above throw.
			set { communityBlogs = value; }
		}

		public List<CommunityItem> CommunityForums
		{
			get { return communityForums; }
			set { communityForums = value; }
		}
	}
}
