using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// FloppyController. Maps the WMI class Win32_FloppyController; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Floppy Controller", Description="Represents the capabilities and management capacity of a floppy disk drive controller.")]
	[Serializable]
	public class FloppyController : AssetBase
	{
		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		/// <summary>The Status property</summary>
		internal string _status = string.Empty;

		public FloppyController()
		{
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the floppy drive controller.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the floppy drive controller.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Name of the floppy drive controller manufacturer.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the floppy drive controller manufacturer.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the floppy drive controller is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the floppy drive controller is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}

		/// <summary>Gets The Status property value.</summary>
		/// <value>Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.</value>
		[AssetPropertyAttribute(Caption="Status", Description="Current status of the object. Operational statuses include: OK, Degraded, and Pred Fail. Non-operational statuses include: Error, Starting, Stopping, and Service.", Type=typeof(string))]
		public AssetProperty Status
		{
			get { return new AssetProperty(this.GetType(), "Status", this._status); }
		}
	}

	/// <summary>
	/// FloppyController collection.
	/// </summary>
	[Serializable]
	public class FloppyControllerCollection : System.Collections.CollectionBase
	{
		public FloppyControllerCollection()
		{
		}
		public FloppyControllerCollection(FloppyController instance)
		{
			this.Add(instance);
		}
		public virtual void Add(FloppyController obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual FloppyController this[int index]
		{
			get
			{
				return (FloppyController)this.List[index];
			}
		}
	}
}
