/*
 * Holds one entry of an inventory scan history: its own identifier, the scan it belongs to, when
 * it ran, the machine name and the scanned Asset. Each property is a plain field wrapper without
 * checks.
 */
using System;
using Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy
{
	public class InventoryScanHistory
	{
		private Int32 _identifier;
		private Int32 _inventoryScanIdentifier;
		private DateTime _scanDate;
		private Asset _asset;
		private String _machineName;
		
		public Int32 Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		public Int32 InventoryScanIdentifier
		{
			get { return _inventoryScanIdentifier; }
			set { _inventoryScanIdentifier = value; }
		}

		public DateTime ScanDate
		{
			get { return _scanDate; }
			set { _scanDate = value; }
		}

		public String Title
		{
			// Title is fixed text shared by every entry and has no setter.
			get { return "Inventory Scan"; }
		}

		public String MachineName
		{
			get { return _machineName; }
			set { _machineName = value; }
		}

		public Asset Asset
		{
			get { return _asset; }
			set { _asset = value; }
		}
	}
}
