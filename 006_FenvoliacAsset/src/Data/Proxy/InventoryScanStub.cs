/*
 * Carries a short summary of one inventory scan. It holds the identifier, a Guid, the scan key,
 * and the machine's computer name, owner, user, model, manufacturer and serial number. Each
 * property reads and writes its backing field directly, with no validation.
 */
using System;

namespace Fenvolia.cAsset.Data.Proxy
{
	public class InventoryScanStub
	{
		private Int32 _identifier;
		private String _scanKey;
		private String _computerName;
		private String _primaryOwnerName;
		private String _userName;
		private String _model;
		private String _manufacturer;
		private String _serialNumber;
		private Guid _guid;
		
		/// <summary>
		/// Identifier starts at 0 and the string properties start as null until a caller sets them.
		/// </summary>
		public Int32 Identifier
		{
			get { return _identifier; }
			set { _identifier = value; }
		}

		public Guid Guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		public String ScanKey
		{
			get { return _scanKey; }
			set { _scanKey = value; }
		}

		public String ComputerName
		{
			get { return _computerName; }
			set { _computerName = value; }
		}

		public String PrimaryOwnerName
		{
			get { return _primaryOwnerName; }
			set { _primaryOwnerName = value; }
		}

		public String UserName
		{
			get { return _userName; }
			set { _userName = value; }
		}

		public String Model
		{
			get { return _model; }
			set { _model = value; }
		}

		public String Manufacturer
		{
			get { return _manufacturer; }
			set { _manufacturer = value; }
		}

		public String SerialNumber
		{
			get { return _serialNumber; }
			set { _serialNumber = value; }
		}
	}
}
