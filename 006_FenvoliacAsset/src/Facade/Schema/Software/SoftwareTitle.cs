/*
 * Describes one installed software title as an asset, with name, version, link, publisher,
 * comments, install date and location. The values live in internal fields that only code in the
 * same assembly can write. Each read-only property wraps the current value in a new AssetProperty
 * tagged with the runtime type and the property name. Attributes declare each value's type and
 * native persistence.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema.Software
{
	[Serializable]
	[AssetClass(Caption = "Software Title", Description = "")]
	public class SoftwareTitle : AssetBase
	{
		internal string _name = string.Empty;
		internal string _version = string.Empty;
		/// <summary>
		/// Unlike HotFix.Url, this link is stored as given and is not derived from the name.
		/// </summary>
		internal string _url = string.Empty;
		internal string _publisher = string.Empty;
		internal string _comments = string.Empty;
		/// <summary>
		/// Stays DateTime.MinValue unless filled in, so an unset date reads as MinValue.
		/// </summary>
		internal DateTime _installDate = DateTime.MinValue;
		internal string _installLocation = string.Empty;
		
		/// <summary>
		/// Stores information about a software title installed on a computer.
		/// </summary>
		public SoftwareTitle()
		{}

		#region Properties

		/// <summary>
		/// SoftwareTitleCollection.AddDistinct compares this property's Text to skip titles already
		/// in the list.
		/// </summary>
		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Name
		{
			get { return new AssetProperty(GetType(), "Name", _name); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Version
		{
			get { return new AssetProperty(GetType(), "Version", _version); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Url
		{
			get { return new AssetProperty(GetType(), "Url", _url); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Publisher
		{
			get { return new AssetProperty(GetType(), "Publisher", _publisher); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty Comments
		{
			get { return new AssetProperty(GetType(), "Comments", _comments); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(DateTime))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty InstallDate
		{
			get { return new AssetProperty(GetType(), "InstallDate", _installDate); }
		}

		[AssetProperty(Caption = "", Description = "", Type = typeof(string))]
		[AssetPersistence(PersistAsType.Native)]
		public AssetProperty InstallLocation
		{
			get { return new AssetProperty(GetType(), "InstallLocation", _installLocation); }
		}

		#endregion
	}
}
