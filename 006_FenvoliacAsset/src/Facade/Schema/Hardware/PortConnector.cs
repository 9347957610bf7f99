/*
 * Describes one physical port through three internal fields: its connector kinds, its function and
 * its external designator. Code in the same assembly fills those fields. Each public property
 * hands out a new AssetProperty built on every read from the runtime type, the property's name and
 * the field's current value. Attributes on the properties carry captions, descriptions, value-name
 * lists and a persistence mode. PortConnectorCollection wraps CollectionBase so that a set of
 * these records can be added one at a time and read back by position as PortConnector.
 */
using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// PortConnector. Maps the WMI class Win32_PortConnector; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Port Connector", Description="Represents physical connection ports, such as DB-25 pin male, Centronics, or PS/2.")]
	[Serializable]
	public class PortConnector : AssetBase
	{
		/// <summary>The ConnectorType property</summary>
		internal ushort[] _connectorType;

		/// <summary>The ExternalReferenceDesignator property</summary>
		internal string _externalReferenceDesignator = string.Empty;

		/// <summary>The PortType property</summary>
		internal ushort _portType;

		/// <summary>
		/// Leaves _connectorType null, since that field has no initializer, while
		/// _externalReferenceDesignator starts as string.Empty and _portType as zero.
		/// </summary>
		public PortConnector()
		{
		}

		/// <summary>Gets The ConnectorType property value.</summary>
		/// <value>Physical attributes of the connector used by this port.</value>
		[AssetPropertyAttribute(Caption="Connector Type", Description="Physical attributes of the connector used by this port.", Type=typeof(ushort[]), Values=new string[] {"Unknown", "Other", "Male", "Female", "Shielded", "Unshielded", "SCSI (A) High-Density (50 pins)", "SCSI (A) Low-Density (50 pins)", "SCSI (P) High-Density (68 pins)", "SCSI SCA-I (80 pins)", "SCSI SCA-II (80 pins)", "SCSI Fibre Channel (DB-9, Copper)", "SCSI Fibre Channel (Fibre)", "SCSI Fibre Channel SCA-II (40 pins)", "SCSI Fibre Channel SCA-II (20 pins)", "SCSI Fibre Channel BNC", "ATA 3-1/2 Inch (40 pins)", "ATA 2-1/2 Inch (44 pins)", "ATA-2", "ATA-3", "ATA/66", "DB-9", "DB-15", "DB-25", "DB-36", "RS-232C", "RS-422", "RS-423", "RS-485", "RS-449", "V.35", "X.21", "IEEE-488", "AUI", "UTP Category 3", "UTP Category 4", "UTP Category 5", "BNC", "RJ11", "RJ45", "Fiber MIC", "Apple AUI", "Apple GeoPort", "PCI", "ISA", "EISA", "VESA", "PCMCIA", "PCMCIA Type I", "PCMCIA Type II", "PCMCIA Type III", "ZV Port", "CardBus", "USB", "IEEE 1394", "HIPPI", "HSSDC (6 pins)", "GBIC", "DIN", "Mini-DIN", "Micro-DIN", "PS/2", "Infrared", "HP-HIL", "Access.bus", "NuBus", "Centronics", "Mini-Centronics", "Mini-Centronics Type-14", "Mini-Centronics Type-20", "Mini-Centronics Type-26", "Bus Mouse", "ADB", "AGP", "VME Bus", "VME64", "Proprietary", "Proprietary Processor Card Slot", "Proprietary Memory Card Slot", "Proprietary I/O Riser Slot", "PCI-66MHZ", "AGP2X", "AGP4X", "PC-98", "PC-98-Hireso", "PC-H98", "PC-98Note", "PC-98Full", "SSA SCSI", "Circular", "On Board IDE Connector", "On Board Floppy Connector", "9 Pin Dual Inline", "25 Pin Dual Inline", "50 Pin Dual Inline", "68 Pin Dual Inline", "On Board Sound Connector", "Mini-jack", "PCI-X", "Sbus IEEE 1396-1993 32 bit", "Sbus IEEE 1396-1993 64 bit", "MCA", "GIO", "XIO", "HIO", "NGIO", "PMC", "MTRJ", "VF-45", "Future I/O", "SC", "SG", "Electrical", "Optical", "Ribbon", "GLM", "1x9", "Mini SG", "LC", "HSSC", "VHDCI Shielded (68 pins)", "InfiniBand"})]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty ConnectorType
		{
			// Passes the array reference itself, which stays null until the field is filled. The
			// NativeAndStringArray mode matches the ushort[] field, where PortType uses
			// NativeAndString and ExternalReferenceDesignator has no persistence attribute.
			get { return new AssetProperty(this.GetType(), "ConnectorType", this._connectorType); }
		}

		/// <summary>Gets The ExternalReferenceDesignator property value.</summary>
		/// <value>External reference designator of the port.</value>
		[AssetPropertyAttribute(Caption="External Reference Designator", Description="External reference designator of the port.", Type=typeof(string))]
		public AssetProperty ExternalReferenceDesignator
		{
			// Because a fresh AssetProperty is built on each read, a later change to the field
			// shows up on the next read. The string literal repeats the property name, so renaming
			// one means renaming the other.
			get { return new AssetProperty(this.GetType(), "ExternalReferenceDesignator", this._externalReferenceDesignator); }
		}

		/// <summary>Gets The PortType property value.</summary>
		/// <value>Function of the port.</value>
		[AssetPropertyAttribute(Caption="Port Type", Description="Function of the port.", Type=typeof(ushort), Values=new string[] {"None", "Parallel Port XT/AT Compatible", "Parallel Port PS/2", "Parallel Port ECP", "Parallel Port EPP", "Parallel Port ECP/EPP", "Serial Port XT/AT Compatible", "Serial Port 16450 Compatible", "Serial Port 16550 Compatible", "Serial Port 16550A Compatible", "SCSI Port", "MIDI Port", "Joy Stick Port", "Keyboard Port", "Mouse Port", "SSA SCSI", "USB", "FireWire (IEEE P1394)", "PCMCIA Type I", "PCMCIA Type II", "PCMCIA Type III", "CardBus", "Access Bus Port", "SCSI II", "SCSI Wide", "PC-98", "PC-98-Hireso", "PC-H98", "Video Port", "Audio Port", "Modem Port", "Network Port", "8251 Compatible", "8251 FIFO Compatible"})]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty PortType
		{
			// The ushort is boxed, so the AssetProperty holds a copy of the value at the moment of
			// the read. PortType carries one value where ConnectorType carries a list.
			get { return new AssetProperty(this.GetType(), "PortType", this._portType); }
		}
	}

	/// <summary>
	/// PortConnector collection.
	/// </summary>
	[Serializable]
	public class PortConnectorCollection : System.Collections.CollectionBase
	{
		public PortConnectorCollection()
		{
		}
		/// <summary>
		/// Gives a collection that already holds one item, added through the same Add as any later
		/// item.
		/// </summary>
		public PortConnectorCollection(PortConnector instance)
		{
			this.Add(instance);
		}
		/// <summary>
		/// Virtual, so a derived collection can change how items are accepted.
		/// </summary>
		public virtual void Add(PortConnector obj)
		{
			// Duplicates are kept; CollectionBase rejects a null item with ArgumentNullException.
			this.List.Add(obj);
		}

		/// <summary>
		/// There is no typed setter. An index outside 0 to Count - 1 makes List throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		public virtual PortConnector this[int index]
		{
			get
			{
				// The cast relies on items having come in through the typed Add, which takes only
				// PortConnector.
				return (PortConnector)this.List[index];
			}
		}
	}
}
