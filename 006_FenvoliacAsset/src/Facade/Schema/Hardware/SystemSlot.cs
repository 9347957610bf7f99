using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// SystemSlot. Maps the WMI class Win32_SystemSlot; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="System Slot", Description="Represents physical connection points, including ports, motherboard slots and peripherals, and proprietary connection points.")]
	[Serializable]
	public class SystemSlot : AssetBase
	{
		/// <summary>The CurrentUsage property</summary>
		internal ushort _currentUsage;

		/// <summary>The MaxDataWidth property</summary>
		internal ushort _maxDataWidth;

		/// <summary>The Number property</summary>
		internal ushort _number;

		/// <summary>The SlotDesignation property</summary>
		internal string _slotDesignation = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		/// <summary>The SupportsHotPlug property</summary>
		internal bool _supportsHotPlug;

		/// <summary>The Tag property</summary>
		internal string _tag = string.Empty;

		public SystemSlot()
		{
		}

		/// <summary>Gets The CurrentUsage property value.</summary>
		/// <value>Indicates whether the slot is currently in use and available.</value>
		[AssetPropertyAttribute(Caption="Current Usage", Description="Indicates whether the slot is currently in use and available.", Type=typeof(ushort), Values=new string[] {"Reserved", "Other", "Unknown", "Available", "In Use"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty CurrentUsage
		{
			get { return new AssetProperty(this.GetType(), "CurrentUsage", this._currentUsage); }
		}

		/// <summary>Gets The MaxDataWidth property value.</summary>
		/// <value>Maximum bus width of adapter cards that can be inserted into this slot.</value>
		[AssetPropertyAttribute(Caption="Max Data Width", Description="Maximum bus width of adapter cards that can be inserted into this slot.", Type=typeof(ushort), Units=AssetPropertyUnitType.Bits, Values=new string[] {"8", "16", "32", "64", "128"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty MaxDataWidth
		{
			get { return new AssetProperty(this.GetType(), "MaxDataWidth", this._maxDataWidth); }
		}

		/// <summary>Gets The Number property value.</summary>
		/// <value>Number of the physical slot.</value>
		[AssetPropertyAttribute(Caption="Number", Description="Number of the physical slot.", Type=typeof(ushort))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty Number
		{
			get { return new AssetProperty(this.GetType(), "Number", this._number); }
		}

		/// <summary>Gets The SlotDesignation property value.</summary>
		/// <value>Designation of the slot on the motherboard.</value>
		[AssetPropertyAttribute(Caption="Slot Designation", Description="Designation of the slot on the motherboard.", Type=typeof(string))]
		public AssetProperty SlotDesignation
		{
			get { return new AssetProperty(this.GetType(), "SlotDesignation", this._slotDesignation); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}

		/// <summary>Gets The SupportsHotPlug property value.</summary>
		/// <value>Indicates whether a card can be inserted into or removed from the slot while the computer is running.</value>
		[AssetPropertyAttribute(Caption="Supports Hot Plug", Description="Indicates whether a card can be inserted into or removed from the slot while the computer is running.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty SupportsHotPlug
		{
			get { return new AssetProperty(this.GetType(), "SupportsHotPlug", this._supportsHotPlug); }
		}

		/// <summary>Gets The Tag property value.</summary>
		/// <value>Unique identifier of the system slot on the computer.</value>
		[AssetPropertyAttribute(Caption="Tag", Description="Unique identifier of the system slot on the computer.", Type=typeof(string))]
		public AssetProperty Tag
		{
			get { return new AssetProperty(this.GetType(), "Tag", this._tag); }
		}
	}

	/// <summary>
	/// SystemSlot collection.
	/// </summary>
	[Serializable]
	public class SystemSlotCollection : System.Collections.CollectionBase
	{
		public SystemSlotCollection()
		{
		}
		public SystemSlotCollection(SystemSlot instance)
		{
			this.Add(instance);
		}
		public virtual void Add(SystemSlot obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual SystemSlot this[int index]
		{
			get
			{
				return (SystemSlot)this.List[index];
			}
		}
	}
}
