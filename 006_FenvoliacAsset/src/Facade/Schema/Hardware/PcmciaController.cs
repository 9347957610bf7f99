using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// PcmciaController. Maps the WMI class Win32_PCMCIAController; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="PCMCIA Controller", Description="Manages the capabilities of a Personal Computer Memory Card Interface Adapter (PCMCIA) controller device.")]
	[Serializable]
	public class PcmciaController : AssetBase
	{
		/// <summary>The Manufacturer property</summary>
		internal string _manufacturer = string.Empty;

		/// <summary>The Name property</summary>
		internal string _name = string.Empty;

		public PcmciaController()
		{
		}

		/// <summary>Gets The Manufacturer property value.</summary>
		/// <value>Name of the PCMCIA controller manufacturer.</value>
		[AssetPropertyAttribute(Caption="Manufacturer", Description="Name of the PCMCIA controller manufacturer.", Type=typeof(string))]
		public AssetProperty Manufacturer
		{
			get { return new AssetProperty(this.GetType(), "Manufacturer", this._manufacturer); }
		}

		/// <summary>Gets The Name property value.</summary>
		/// <value>Label by which the PCMCIA controller is known.</value>
		[AssetPropertyAttribute(Caption="Name", Description="Label by which the PCMCIA controller is known.", Type=typeof(string))]
		public AssetProperty Name
		{
			get { return new AssetProperty(this.GetType(), "Name", this._name); }
		}
	}

	/// <summary>
	/// PcmciaController collection.
	/// </summary>
	[Serializable]
	public class PcmciaControllerCollection : System.Collections.CollectionBase
	{
		public PcmciaControllerCollection()
		{
		}
		public PcmciaControllerCollection(PcmciaController instance)
		{
			this.Add(instance);
		}
		public virtual void Add(PcmciaController obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		public virtual PcmciaController this[int index]
		{
			get
			{
				return (PcmciaController)this.List[index];
			}
		}
	}
}
