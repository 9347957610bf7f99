/*
 * Abstract field-only base for a service catalog entry. It holds name and description, header and
 * footer text with their titles, a link, a position, an associated cost starting at zero, and
 * required and radio-button flags. It also links to its catalog, a configuration item, an image
 * and a thumbnail.
 */
#region

using System.Xml.Serialization;
using Fenvolia.cSupport.WebServices.Entities;
using Fenvolia.cSupport.WebServices.Entities.Collections;

#endregion

namespace Fenvolia.cSupport.WebServices.Entities.Generated
{
	public abstract class ServiceCatalogEntryBase
	{
		public int Identifier;

		public string Name;

		public bool Required;

		public bool IsRadioButton;

		public string Description;

		public string HeaderTitle;

		public string Header;

		public string FooterTitle;

		public string Footer;

		public string Link;

		public int Position;

		public decimal AssociatedCost = (decimal) 0.0;

		public ServiceCatalog ServiceCatalog;

		/// <summary>
		/// Parent and Children link entries into a tree and are plain fields set independently.
		/// GroupsWithAccess holds the groups attached to the entry.
		/// </summary>
		public ServiceCatalogEntry Parent;

		public ConfigurationItem ConfigurationItem;

		public ServiceCatalogEntryImage ServiceCatalogEntryImage;

		public ServiceCatalogEntryImage ServiceCatalogEntryThumbnail;

		public ServiceCatalogEntryCollection Children;

		public GroupCollection GroupsWithAccess;
	}
}
