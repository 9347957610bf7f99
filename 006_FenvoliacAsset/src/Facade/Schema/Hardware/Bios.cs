using System;
using System.Xml.Serialization;
using Fenvolia.cAsset.Facade;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// Bios.
	/// </summary>
	[AssetClass(Caption="BIOS", Description="Represents the basic input/output services (BIOS) that are installed on a computer.")]
	[Serializable]
	public class Bios : AssetBase
	{
		/// <summary>The Version array property</summary>
		internal string[] _biosVersion;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The PrimaryBIOS property</summary>
		internal bool _primaryBIOS = true;

		/// <summary>The ReleaseDate property</summary>
		internal DateTime _releaseDate = DateTime.MinValue;

		/// <summary>The SerialNumber property</summary>
		internal string _serialNumber = string.Empty;

		/// <summary>The SMBIOSBIOSVersion property</summary>
		internal string _smBIOSBIOSVersion = string.Empty;

		/// <summary>The SMBIOSMajorVersion property</summary>
		internal ushort _smBIOSMajorVersion;

		/// <summary>The SMBIOSMinorVersion property</summary>
		internal ushort _smBIOSMinorVersion;

		/// <summary>The SMBIOSPresent property</summary>
		internal bool _smBIOSPresent;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		/// <summary>The Version property</summary>
		internal string _version = string.Empty;

		public Bios()
		{
		}

		/// <summary>Gets The Version property value.</summary>
		/// <value>Version of the BIOS.</value>
		[AssetPropertyAttribute(Caption="Version", Description="Version of the BIOS.", Type=typeof(string[]))]
		public AssetProperty BIOSVersion
		{
			// _biosVersion must be set before this getter runs, because AssetProperty reads the
			// runtime type of the value.
			get { return new AssetProperty(this.GetType(), "BIOSVersion", this._biosVersion); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>The manufacturer the the BIOS.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="The manufacturer the the BIOS.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			// Each getter builds a new AssetProperty, so setting Caption or Description on the
			// result is not kept by this object.
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>BIOS name.</value>
		[AssetPropertyAttribute(Caption="Name", Description="BIOS name.", Type=typeof(string))]
		public AssetProperty Name
		{
			// The name string must equal the C# property name. The attribute is found by
			// reflection on it, and a mismatch leaves caption and maps empty.
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The PrimaryBIOS property value.</summary>
		/// <value>Specifies if this is the primary BIOS of the computer system.</value>
		[AssetPropertyAttribute(Caption="Primary BIOS", Description="Specifies if this is the primary BIOS of the computer system.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty PrimaryBIOS
		{
			// The bool is shown through the map: its text "True" or "False" is looked up in
			// Values, and the ValueMap entry at that index is shown.
			get { return new AssetProperty(this.GetType(), "PrimaryBIOS", this._primaryBIOS); }
		}

		/// <summary>Gets The ReleaseDate property value.</summary>
		/// <value>Release date of the Windows BIOS.</value>
		[AssetPropertyAttribute(Caption="Release Date", Description="Release date of the Windows BIOS.", Type=typeof(DateTime))]
		public AssetProperty ReleaseDate
		{
			// The DateTime.MinValue default is passed on like any other date, so an unset date
			// does not display as empty.
			get { return new AssetProperty(this.GetType(), "ReleaseDate", this._releaseDate); }
		}

		/// <summary>Gets The SerialNumber property value.</summary>
		/// <value>Assigned serial number of the bios element.</value>
		[AssetPropertyAttribute(Caption="Serial Number", Description="Assigned serial number of the bios element.", Type=typeof(string))]
		public AssetProperty SerialNumber
		{
			get { return new AssetProperty(this.GetType(), "SerialNumber", this._serialNumber); }
		}

		/// <summary>Gets The SMBIOSBIOSVersion property value.</summary>
		/// <value>BIOS version as reported by SMBIOS.</value>
		[AssetPropertyAttribute(Caption="SMBIOS Version", Description="BIOS version as reported by SMBIOS.", Type=typeof(string))]
		public AssetProperty SMBIOSBIOSVersion
		{
			get { return new AssetProperty(this.GetType(), "SMBIOSBIOSVersion", this._smBIOSBIOSVersion); }
		}

		/// <summary>Gets The SMBIOSMajorVersion property value.</summary>
		/// <value>Major SMBIOS version number</value>
		[AssetPropertyAttribute(Caption="SMBIOS Major Version", Description="Major SMBIOS version number", Type=typeof(string))]
		public AssetProperty SMBIOSMajorVersion
		{
			get { return new AssetProperty(this.GetType(), "SMBIOSMajorVersion", this._smBIOSMajorVersion); }
		}

		/// <summary>Gets The SMBIOSMinorVersion property value.</summary>
		/// <value>Minor SMBIOS version number.</value>
		[AssetPropertyAttribute(Caption="SMBIOS Minor Version", Description="Minor SMBIOS version number.", Type=typeof(ushort))]
		public AssetProperty SMBIOSMinorVersion
		{
			get { return new AssetProperty(this.GetType(), "SMBIOSMinorVersion", this._smBIOSMinorVersion); }
		}

		/// <summary>Gets The SMBIOSPresent property value.</summary>
		/// <value>Specifies if the SMBIOS is available on this computer system</value>
		[AssetPropertyAttribute(Caption="SMBIOS Present", Description="Specifies if the SMBIOS is available on this computer system", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty SMBIOSPresent
		{
			get { return new AssetProperty(this.GetType(), "SMBIOSPresent", this._smBIOSPresent); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Various operational and non-operational statuses can be defined. Operational statuses include: OK, Degraded, and Pred Fail (an element, such as a SMART-enabled hard drive, may be functioning properly but predicting a failure in the near future). Non-operational statuses include: Error, Starting, Stopping, and Service. The latter, Service, could apply during mirror-resilvering of a disk, reload of a user permissions list, or other administrative work. Not all such work is online, yet the managed element is neither OK nor in one of the other states.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}

		/// <summary>Gets The Version property value.</summary>
		/// <value>Version of the BIOS. This string is created by the BIOS manufacturer.</value>
		[AssetPropertyAttribute(Caption="Version", Description="Version of the BIOS. This string is created by the BIOS manufacturer.", Type=typeof(string))]
		public AssetProperty Version
		{
			get { return new AssetProperty(this.GetType(), "Version", this._version); }
		}

		/// <summary>
		/// Joins each trimmed version string with a space, then adds " - " and the short release
		/// date in the current culture, so {"A ", "B"} gives "A B - " followed by the date.
		/// _biosVersion and its entries must be non-null.
		/// </summary>
		public override string ToString()
		{
			string str = "";
			foreach (string s in this._biosVersion)
				 str = str + s.Trim() + " ";
			str = str + "- " + this._releaseDate.ToShortDateString();
			return str;
		}
	}

	/// <summary>
	/// Bios collection.
	/// </summary>
	[Serializable]
	public class BiosCollection : System.Collections.CollectionBase
	{
		public BiosCollection()
		{
		}
		public BiosCollection(Bios instance)
		{
			this.Add(instance);
		}
		/// <summary>
		/// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
		/// </summary>
		public virtual void Add(Bios obj)
		{
			this.List.Add(obj);
		}

		/// <summary>
		/// Shows only the first BIOS flagged primary. Returns an empty string when none is flagged
		/// or the collection is empty.
		/// </summary>
		public override string ToString()
		{
			string s = "";
			foreach (Bios bios in this)
			{
				// Reads the internal flag directly, so no display mapping is applied here.
				if(bios._primaryBIOS)
				{
					s = bios.ToString();
					break;
				}
			}
			return s;
		}

		public virtual Bios this[int index]
		{
			get
			{
				// Casts on read; an item that is not a Bios, added through the IList interface,
				// throws InvalidCastException here.
				return (Bios)this.List[index];
			}
		}
	}
}
