using System;

namespace Fenvolia.cAsset.Facade.Schema.Hardware
{
	/// <summary>
	/// NetworkAdapterConfiguration. Maps the WMI class Win32_NetworkAdapterConfiguration; the scanner fills the fields and the data proxies
	/// and the asset web control read the properties.
	/// </summary>
	[AssetClass(Caption="Network Adapter Configuration", Description="Represents the attributes and behaviors of a network adapter.")]
	[Serializable]
	public class NetworkAdapterConfiguration : AssetBase
	{
		/// <summary>The DefaultIpGateway property</summary>
		internal string[] _defaultIpGateway;

		/// <summary>The Description property</summary>
		internal string _description = string.Empty;

		/// <summary>The DhcpEnabled property</summary>
		internal bool _dhcpEnabled;

		/// <summary>The DhcpLeaseExpires property</summary>
		internal DateTime _dhcpLeaseExpires = DateTime.MinValue;

		/// <summary>The DhcpLeaseObtained property</summary>
		internal DateTime _dhcpLeaseObtained = DateTime.MinValue;

		/// <summary>The DhcpServer property</summary>
		internal string _dhcpServer = string.Empty;

		/// <summary>The DnsDomain property</summary>
		internal string _dnsDomain = string.Empty;

		/// <summary>The DnsEnabledForWinsResolution property</summary>
		internal bool _dnsEnabledForWinsResolution;

		/// <summary>The DnsHostName property</summary>
		internal string _dnsHostName = string.Empty;

		/// <summary>The DnsServerSearchOrder property</summary>
		internal string[] _dnsServerSearchOrder;

		/// <summary>The FullDnsRegistrationEnabled property</summary>
		internal bool _fullDnsRegistrationEnabled;

		/// <summary>The GatewayCostMetric property</summary>
		internal ushort[] _gatewayCostMetric;

		/// <summary>The IpAddress property</summary>
		internal string[] _ipAddress;

		/// <summary>The IpConnectionMetric property</summary>
		internal ushort _ipConnectionMetric;

		/// <summary>The IpEnabled property</summary>
		internal bool _ipEnabled;

		/// <summary>The IpFilterSecurityEnabled property</summary>
		internal bool _ipFilterSecurityEnabled;

		/// <summary>The IpSecPermitIpProtocols property</summary>
		internal string[] _ipSecPermitIpProtocols;

		/// <summary>The IpSecPermitTcpPorts property</summary>
		internal string[] _ipSecPermitTcpPorts;

		/// <summary>The IpSecPermitUdpPorts property</summary>
		internal string[] _ipSecPermitUdpPorts;

		/// <summary>The IpSubnet property</summary>
		internal string[] _ipSubnet;

		/// <summary>The IpUseZeroBroadcast property</summary>
		internal bool _ipUseZeroBroadcast;

		/// <summary>The ServiceName property</summary>
		internal string _serviceName = string.Empty;

		/// <summary>The WinsEnableLmHostsLookup property</summary>
		internal bool _winsEnableLmHostsLookup;

		/// <summary>The WinsHostLookupFile property</summary>
		internal string _winsHostLookupFile = string.Empty;

		/// <summary>The WinsPrimaryServer property</summary>
		internal string _winsPrimaryServer = string.Empty;

		/// <summary>The WinsScopeId property</summary>
		internal string _winsScopeId = string.Empty;

		/// <summary>The WinsSecondaryServer property</summary>
		internal string _winsSecondaryServer = string.Empty;

		public NetworkAdapterConfiguration()
		{
		}

		/// <summary>Gets The DefaultIpGateway property value.</summary>
		/// <value>IP addresses of default gateways that the computer system uses.</value>
		[AssetPropertyAttribute(Caption="Default IP Gateway", Description="IP addresses of default gateways that the computer system uses.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty DefaultIpGateway
		{
			get { return new AssetProperty(this.GetType(), "DefaultIpGateway", this._defaultIpGateway); }
		}

		/// <summary>Gets The Description property value.</summary>
		/// <value>Description of the network adapter configuration.</value>
		[AssetPropertyAttribute(Caption="Description", Description="Description of the network adapter configuration.", Type=typeof(string))]
		public AssetProperty Description
		{
			get { return new AssetProperty(this.GetType(), "Description", this._description); }
		}

		/// <summary>Gets The DhcpEnabled property value.</summary>
		/// <value>Indicates whether the DHCP server automatically assigns an IP address to the computer system when establishing a network connection.</value>
		[AssetPropertyAttribute(Caption="DHCP Enabled", Description="Indicates whether the DHCP server automatically assigns an IP address to the computer system when establishing a network connection.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty DhcpEnabled
		{
			get { return new AssetProperty(this.GetType(), "DhcpEnabled", this._dhcpEnabled); }
		}

		/// <summary>Gets The DhcpLeaseExpires property value.</summary>
		/// <value>Expiration date and time for a leased IP address that was assigned to the computer by the DHCP server.</value>
		[AssetPropertyAttribute(Caption="DHCP Lease Expires", Description="Expiration date and time for a leased IP address that was assigned to the computer by the DHCP server.", Type=typeof(DateTime))]
		public AssetProperty DhcpLeaseExpires
		{
			get { return new AssetProperty(this.GetType(), "DhcpLeaseExpires", this._dhcpLeaseExpires); }
		}

		/// <summary>Gets The DhcpLeaseObtained property value.</summary>
		/// <value>Date and time the lease was obtained for the IP address assigned to the computer by the DHCP server.</value>
		[AssetPropertyAttribute(Caption="DHCP Lease Obtained", Description="Date and time the lease was obtained for the IP address assigned to the computer by the DHCP server.", Type=typeof(DateTime))]
		public AssetProperty DhcpLeaseObtained
		{
			get { return new AssetProperty(this.GetType(), "DhcpLeaseObtained", this._dhcpLeaseObtained); }
		}

		/// <summary>Gets The DhcpServer property value.</summary>
		/// <value>IP address of the DHCP server.</value>
		[AssetPropertyAttribute(Caption="DHCP Server", Description="IP address of the DHCP server.", Type=typeof(string))]
		public AssetProperty DhcpServer
		{
			get { return new AssetProperty(this.GetType(), "DhcpServer", this._dhcpServer); }
		}

		/// <summary>Gets The DnsDomain property value.</summary>
		/// <value>Organization name followed by a period and an extension that indicates the type of organization.</value>
		[AssetPropertyAttribute(Caption="DNS Domain", Description="Organization name followed by a period and an extension that indicates the type of organization.", Type=typeof(string))]
		public AssetProperty DnsDomain
		{
			get { return new AssetProperty(this.GetType(), "DnsDomain", this._dnsDomain); }
		}

		/// <summary>Gets The DnsEnabledForWinsResolution property value.</summary>
		/// <value>Indicates whether the Domain Name System (DNS) is enabled for name resolution over WINS resolution.</value>
		[AssetPropertyAttribute(Caption="DNS Enabled For WINS Resolution", Description="Indicates whether the Domain Name System (DNS) is enabled for name resolution over WINS resolution.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty DnsEnabledForWinsResolution
		{
			get { return new AssetProperty(this.GetType(), "DnsEnabledForWinsResolution", this._dnsEnabledForWinsResolution); }
		}

		/// <summary>Gets The DnsHostName property value.</summary>
		/// <value>Host name used to identify the local computer for authentication by some utilities.</value>
		[AssetPropertyAttribute(Caption="DNS Host Name", Description="Host name used to identify the local computer for authentication by some utilities.", Type=typeof(string))]
		public AssetProperty DnsHostName
		{
			get { return new AssetProperty(this.GetType(), "DnsHostName", this._dnsHostName); }
		}

		/// <summary>Gets The DnsServerSearchOrder property value.</summary>
		/// <value>Server IP addresses to be used in querying for DNS servers.</value>
		[AssetPropertyAttribute(Caption="DNS Server Search Order", Description="Server IP addresses to be used in querying for DNS servers.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty DnsServerSearchOrder
		{
			get { return new AssetProperty(this.GetType(), "DnsServerSearchOrder", this._dnsServerSearchOrder); }
		}

		/// <summary>Gets The FullDnsRegistrationEnabled property value.</summary>
		/// <value>Indicates whether the IP addresses for this connection are registered in DNS under the computer's full DNS name.</value>
		[AssetPropertyAttribute(Caption="Full DNS Registration Enabled", Description="Indicates whether the IP addresses for this connection are registered in DNS under the computer's full DNS name.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty FullDnsRegistrationEnabled
		{
			get { return new AssetProperty(this.GetType(), "FullDnsRegistrationEnabled", this._fullDnsRegistrationEnabled); }
		}

		/// <summary>Gets The GatewayCostMetric property value.</summary>
		/// <value>Integer cost metric values, from 1 to 9999, used to calculate the fastest and most reliable routes.</value>
		[AssetPropertyAttribute(Caption="Gateway Cost Metric", Description="Integer cost metric values, from 1 to 9999, used to calculate the fastest and most reliable routes.", Type=typeof(ushort[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty GatewayCostMetric
		{
			get { return new AssetProperty(this.GetType(), "GatewayCostMetric", this._gatewayCostMetric); }
		}

		/// <summary>Gets The IpAddress property value.</summary>
		/// <value>IP addresses associated with the current network adapter.</value>
		[AssetPropertyAttribute(Caption="IP Address", Description="IP addresses associated with the current network adapter.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty IpAddress
		{
			get { return new AssetProperty(this.GetType(), "IpAddress", this._ipAddress); }
		}

		/// <summary>Gets The IpConnectionMetric property value.</summary>
		/// <value>Cost of using the configured routes for this adapter.</value>
		[AssetPropertyAttribute(Caption="IP Connection Metric", Description="Cost of using the configured routes for this adapter.", Type=typeof(ushort))]
		[AssetPersistence(PersistAsType.NativeAndString)]
		public AssetProperty IpConnectionMetric
		{
			get { return new AssetProperty(this.GetType(), "IpConnectionMetric", this._ipConnectionMetric); }
		}

		/// <summary>Gets The IpEnabled property value.</summary>
		/// <value>Indicates whether TCP/IP is bound and enabled on this network adapter.</value>
		[AssetPropertyAttribute(Caption="IP Enabled", Description="Indicates whether TCP/IP is bound and enabled on this network adapter.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty IpEnabled
		{
			get { return new AssetProperty(this.GetType(), "IpEnabled", this._ipEnabled); }
		}

		/// <summary>Gets The IpFilterSecurityEnabled property value.</summary>
		/// <value>Indicates whether IP port security is enabled globally across all IP-bound network adapters.</value>
		[AssetPropertyAttribute(Caption="IP Filter Security Enabled", Description="Indicates whether IP port security is enabled globally across all IP-bound network adapters.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty IpFilterSecurityEnabled
		{
			get { return new AssetProperty(this.GetType(), "IpFilterSecurityEnabled", this._ipFilterSecurityEnabled); }
		}

		/// <summary>Gets The IpSecPermitIpProtocols property value.</summary>
		/// <value>Protocols allowed to run over the IP.</value>
		[AssetPropertyAttribute(Caption="IPSec Permit IP Protocols", Description="Protocols allowed to run over the IP.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty IpSecPermitIpProtocols
		{
			get { return new AssetProperty(this.GetType(), "IpSecPermitIpProtocols", this._ipSecPermitIpProtocols); }
		}

		/// <summary>Gets The IpSecPermitTcpPorts property value.</summary>
		/// <value>Ports that will be granted access permission for TCP.</value>
		[AssetPropertyAttribute(Caption="IPSec Permit TCP Ports", Description="Ports that will be granted access permission for TCP.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty IpSecPermitTcpPorts
		{
			get { return new AssetProperty(this.GetType(), "IpSecPermitTcpPorts", this._ipSecPermitTcpPorts); }
		}

		/// <summary>Gets The IpSecPermitUdpPorts property value.</summary>
		/// <value>Ports that will be granted User Datagram Protocol (UDP) access permission.</value>
		[AssetPropertyAttribute(Caption="IPSec Permit UDP Ports", Description="Ports that will be granted User Datagram Protocol (UDP) access permission.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty IpSecPermitUdpPorts
		{
			get { return new AssetProperty(this.GetType(), "IpSecPermitUdpPorts", this._ipSecPermitUdpPorts); }
		}

		/// <summary>Gets The IpSubnet property value.</summary>
		/// <value>Subnet masks associated with the current network adapter.</value>
		[AssetPropertyAttribute(Caption="IP Subnet", Description="Subnet masks associated with the current network adapter.", Type=typeof(string[]))]
		[AssetPersistence(PersistAsType.NativeAndStringArray)]
		public AssetProperty IpSubnet
		{
			get { return new AssetProperty(this.GetType(), "IpSubnet", this._ipSubnet); }
		}

		/// <summary>Gets The IpUseZeroBroadcast property value.</summary>
		/// <value>Indicates whether IP zero broadcast is used.</value>
		[AssetPropertyAttribute(Caption="IP Use Zero Broadcast", Description="Indicates whether IP zero broadcast is used.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty IpUseZeroBroadcast
		{
			get { return new AssetProperty(this.GetType(), "IpUseZeroBroadcast", this._ipUseZeroBroadcast); }
		}

		/// <summary>Gets The ServiceName property value.</summary>
		/// <value>Service name of the network adapter.</value>
		[AssetPropertyAttribute(Caption="Service Name", Description="Service name of the network adapter.", Type=typeof(string))]
		public AssetProperty ServiceName
		{
			get { return new AssetProperty(this.GetType(), "ServiceName", this._serviceName); }
		}

		/// <summary>Gets The WinsEnableLmHostsLookup property value.</summary>
		/// <value>Indicates whether local lookup files are used.</value>
		[AssetPropertyAttribute(Caption="WINS Enable LMHosts Lookup", Description="Indicates whether local lookup files are used.", Type=typeof(bool), Values=new string[] {"True", "False"}, ValueMap=new string[] {"Yes", "No"})]
		public AssetProperty WinsEnableLmHostsLookup
		{
			get { return new AssetProperty(this.GetType(), "WinsEnableLmHostsLookup", this._winsEnableLmHostsLookup); }
		}

		/// <summary>Gets The WinsHostLookupFile property value.</summary>
		/// <value>Path to a WINS lookup file on the local system.</value>
		[AssetPropertyAttribute(Caption="WINS Host Lookup File", Description="Path to a WINS lookup file on the local system.", Type=typeof(string))]
		public AssetProperty WinsHostLookupFile
		{
			get { return new AssetProperty(this.GetType(), "WinsHostLookupFile", this._winsHostLookupFile); }
		}

		/// <summary>Gets The WinsPrimaryServer property value.</summary>
		/// <value>IP address for the primary WINS server.</value>
		[AssetPropertyAttribute(Caption="WINS Primary Server", Description="IP address for the primary WINS server.", Type=typeof(string))]
		public AssetProperty WinsPrimaryServer
		{
			get { return new AssetProperty(this.GetType(), "WinsPrimaryServer", this._winsPrimaryServer); }
		}

		/// <summary>Gets The WinsScopeId property value.</summary>
		/// <value>Value appended to the end of the NetBIOS name that isolates a group of computer systems communicating with only each other.</value>
		[AssetPropertyAttribute(Caption="WINS Scope ID", Description="Value appended to the end of the NetBIOS name that isolates a group of computer systems communicating with only each other.", Type=typeof(string))]
		public AssetProperty WinsScopeId
		{
			get { return new AssetProperty(this.GetType(), "WinsScopeId", this._winsScopeId); }
		}

		/// <summary>Gets The WinsSecondaryServer property value.</summary>
		/// <value>IP address for the secondary WINS server.</value>
		[AssetPropertyAttribute(Caption="WINS Secondary Server", Description="IP address for the secondary WINS server.", Type=typeof(string))]
		public AssetProperty WinsSecondaryServer
		{
			get { return new AssetProperty(this.GetType(), "WinsSecondaryServer", this._winsSecondaryServer); }
		}
	}
}
