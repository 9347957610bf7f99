using System;

namespace Fenvolia.Net.SNMP
{
	/// <summary>
	/// One SNMP read the asset scanner makes when a host does not answer WMI: the object
	/// identifier to read, a label for the status messages, and the request type.
	/// </summary>
	public class SnmpQuery
	{
		private string oid = string.Empty;
		private string label = string.Empty;
		private SnmpPacketType requestType = SnmpPacketType.GetRequest;

		/// <summary>
		/// Dotted object identifier, for example 1.3.6.1.2.1.1.5.0 for sysName.
		/// </summary>
		public string Oid
		{
			get { return this.oid; }
			set { this.oid = value; }
		}

		/// <summary>
		/// Name shown in the "Retrieving ..." status message.
		/// </summary>
		public string Label
		{
			get { return this.label; }
			set { this.label = value; }
		}

		/// <summary>
		/// A plain GetRequest unless set otherwise.
		/// </summary>
		public SnmpPacketType RequestType
		{
			get { return this.requestType; }
			set { this.requestType = value; }
		}
	}
}
