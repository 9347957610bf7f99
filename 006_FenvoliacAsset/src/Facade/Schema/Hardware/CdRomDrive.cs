using System;
using System.Xml.Serialization;
using System.Management;
using Fenvolia.cAsset.Facade;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// CdRomDrive.
	/// </summary>
	[AssetClass(Caption="CDROM Drive", Description="")]
	[Serializable]
	public class CdRomDrive : AssetBase
	{
		/// <summary>The Capabilities array property</summary>
		internal ushort[] _capabilities;

		/// <summary>The Drive property</summary>
		internal string _drive = string.Empty;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		public CdRomDrive()
		{
		}

		/// <summary>Gets The Capabilities property value.</summary>
		/// <value>Represents the capabilities of the media access device</value>
		[AssetPropertyAttribute(Caption="Capabilities", Description="Represents the capabilities of the media access device", Type=typeof(ushort[]), Values=new string[] {"Unknown", "Other", "Sequential Access", "Random Access", "Supports Writing", "Encryption", "Compression", "Supports Removable Media", "Manual Cleaning", "Automatic Cleaning", "SMART Notification", "Supports Dual-sided Media", "Predismount Eject Not Required"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty Capabilities
		{
			// Values without ValueMap, so each code indexes Values: 3 shows "Random Access" and 7
			// shows "Supports Removable Media". Codes past the list are dropped, and if none map,
			// the raw codes are listed. _capabilities must be non-null.
			get { return new AssetProperty(this.GetType(), "Capabilities", this._capabilities); }
		}

		/// <summary>Gets The Drive property value.</summary>
		/// <value>Drive letter of the CD-ROM drive.</value>
		[AssetPropertyAttribute(Caption="Drive", Description="Drive letter of the CD-ROM drive.", Type=typeof(string))]
		public AssetProperty Drive
		{
			// Each getter builds a new AssetProperty, so changes to its Caption or Description are
			// not kept.
			get { return new AssetProperty(this.GetType(), "Drive", this._drive); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Manufacturer of the Windows CD-ROM drive.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Manufacturer of the Windows CD-ROM drive.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			// The name string must equal the C# property name, since the attribute is found by
			// reflection on that name.
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Name of the CD-ROM drive.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Name of the CD-ROM drive.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}
	}

	/// <summary>
	/// CdRomDrive collection.
	/// </summary>
	[Serializable]
	public class CdRomDriveCollection : System.Collections.CollectionBase
	{
		public CdRomDriveCollection()
		{
		}
		public CdRomDriveCollection(CdRomDrive instance)
		{
			this.Add(instance);
		}
		/// <summary>
		/// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
		/// </summary>
		public virtual void Add(CdRomDrive obj)
		{
			this.List.Add(obj);
		}

		public virtual CdRomDrive this[int index]
		{
			get
			{
				// Casts on read; an item that is not a CdRomDrive, added through IList, throws
				// InvalidCastException here.
				return (CdRomDrive)this.List[index];
			}
		}
	}
}
