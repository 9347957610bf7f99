using System;
using System.Collections;
using System.Management;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.InteropServices;
using System.IO;

using Fenvolia.Exceptions;
using Fenvolia.Net.SNMP;
using Fenvolia.cAsset.Facade.Schema.Hardware;
using Fenvolia.cAsset.Facade.Schema.OperatingSystem;
using Fenvolia.cAsset.Facade.Schema.Software;
using Fenvolia.cAsset.Utilities;

namespace Fenvolia.cAsset.Facade.Schema
{
	/// <summary>
	/// Scans one host through WMI and holds the results in a private AssetData. Only that object is
	/// serialized.
	/// </summary>
	public class Asset
	{
		#region Members-------------------------------------------------------------------

		/// <summary>
		/// Raised synchronously on the scanning thread before each area, and for some areas before
		/// each item.
		/// </summary>
		public event StatusEventHandler StatusChange;
		/// <summary>
		/// Set only by the four-argument constructor. An Asset built through Deserialize has no
		/// scope.
		/// </summary>
		private ManagementScope scope;
		private AssetData assetData;
		private string snmpCommunityString;

		#endregion


		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Asset class.
		/// </summary>
		/// <param name="host">
		/// Name or IP address of host for which the reources managed by this instance will be retrieved.
		/// </param>
		/// <param name="wmiUsername">
		/// Username that has permission to remotely view WMI information about the specified resource.
		/// </param>
		/// <param name="wmiPassword">
		/// Password for the username used to view WMI information about the specified resource.
		/// </param>
		/// <param name="snmpCommunityString">
		/// SNMP Read Community string used to obtain basic asset information if the specified host does not respond
		/// to WMI queries.
		///	</param>
		public Asset(string host, string wmiUsername, string wmiPassword, string snmpCommunityString)
		{
			// initialize WMI, are we connecting to our local machine?
			// we use a blank username, password when we need to access local machine given WMIs quirkiness.
			ConnectionOptions conn = new ConnectionOptions();
			// Local WMI connections refuse explicit credentials, so both are cleared for the local
			// host.
			bool local = IpUtilities.IsLocalHost(host);
			conn.Username = (local) ? null : wmiUsername;
			conn.Password = (local) ? null : wmiPassword;

			// create WMI connection scope to host.
			scope = new ManagementScope("\\\\" + host + "\\root\\cimv2", conn);

			// set snmp community string. If blank, older default value for public is used	
			this.snmpCommunityString = (snmpCommunityString == null || snmpCommunityString.Length <= 0) ? "public" : snmpCommunityString;

			// intialize asset data container.
			assetData = new AssetData();
			// The host is also the SNMP target and appears in every error message.
			assetData.host = host;
		}

		/// <summary>
		/// Initializes a new instance of the Asset class.
		/// </summary>
		public Asset()
		{
			// intialize asset data container.
			assetData = new AssetData();
		}
		#endregion


		#region Public Methods ------------------------------------------------------------
		/// <summary>
		/// This method scans the WMI asset and populates this class with the collected information.
		/// </summary>
		public void Fill(AssetType assetTypes)
		{
			// The requested selection is recorded before scanning begins, and ContainsAssetType
			// later reads it. The SNMP fallback overwrites it with SNMP_SUMMARY.
			assetData.assetTypes = assetTypes;
			// check to see if we can collect asset data using WMI

			try
			{
				// get the key for this asset.
				assetData.key = this.GetKey();

				// get asset information.
				if (((assetTypes & AssetType.ALL) > 0)
					|| ((assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
					|| ((assetTypes & AssetType.BIOS) > 0))
				{
					assetData.biosCollection = this.GetBiosCollection(); 
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
					|| ((assetTypes & AssetType.COMPUTER_SYSTEM) > 0))
				{
					assetData.computerSystem = this.GetComputerSystemProperties();
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
					|| ((assetTypes & AssetType.NETWORK_ADAPTERS) > 0))
				{
					assetData.networkAdapters = this.GetNetworkAdapters();
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
					|| ((assetTypes & AssetType.PROCESSORS) > 0))
				{
					assetData.processors = this.GetProcessors();
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
					|| ((assetTypes & AssetType.OPERATING_SYSTEM) > 0))
				{
					assetData.operatingSystem = this.GetOperatingSystem();
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.INFRARED_DEVICES) > 0)) 
				{
					assetData.infraredDevices = this.GetInfraredDevices();
				}
			
				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.IDE_CONTROLLERS) > 0))
				{
					assetData.ideControllers = this.GetIDEControllers();
				}

				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.FLOPPY_CONTROLLERS) > 0))
				{
					assetData.floppyControllers = this.GetFloppyControllers();
				}
			
				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.FLOPPY_DRIVES) > 0))
				{
					assetData.floppyDrives = this.GetFloppyDrives();
				}
			
				if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.PORT_CONNECTORS) > 0))
				{
					assetData.portConnectors = this.GetPortConnectors();
				}

                if (((assetTypes & AssetType.ALL) > 0)
	                || ((assetTypes & AssetType.PARALLEL_PORTS) > 0))
                {
                    assetData.parallelPorts = this.GetParallelPorts();
                }

                if (((assetTypes & AssetType.ALL) > 0)
                    || ((assetTypes & AssetType.SERIAL_PORTS) > 0))
                {
                    assetData.serialPorts = this.GetSerialPorts();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.MODEMS) > 0))
                {
                    assetData.modems = this.GetModems();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.SYSTEM_SLOTS) > 0))
                {
                    assetData.systemSlots = this.GetSystemSlots();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.DESKTOP_MONITORS) > 0))
                {
                    assetData.desktopMonitors = this.GetDesktopMonitors();
                }

                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.VIDEO_CONTROLLERS) > 0))
                {
                    assetData.videoControllers = this.GetVideoControllers();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.CDROM_DRIVES) > 0))
                {
                    assetData.cdRomDrives = this.GetCdRomDrives();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.PCMCIA_CONTROLLERS) > 0))
                {
                    assetData.pcmciaControllers = this.GetPcmciaControllers();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.POINTING_DEVICES ) > 0))
                {
                    assetData.pointingDevices = this.GetPointingDevices();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.KEYBOARDS) > 0))
                {
                    assetData.keyboards = this.GetKeyboards();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.PHYSICAL_MEMORY_DEVICES) > 0))
                {
                    assetData.physicalMemoryDevices = this.GetPhysicalMemoryCollection();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.DISK_DRIVES) > 0))
                {
                    assetData.diskDrives = this.GetDiskDriveProperties();
                }
			
                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.LOGICAL_DRIVES) > 0))
                {
                    assetData.logicalDrives = this.GetLogicalDriveProperties();
                }

                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.PROCESSES) > 0))
                {
                    assetData.processes = this.GetProcesses();
                }

                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.BASE_SERVICES) > 0))
                {
                    assetData.baseServices = this.GetBaseServices();
                }

                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.SOFTWARE_TITLES) > 0))
                {
                    assetData.softwareTitles = this.GetSoftwareTitles();
                }

                if (((assetTypes & AssetType.ALL) > 0) 
					|| ((assetTypes & AssetType.HOT_FIXES) > 0))
                {
                    assetData.hotFixes = this.GetHotFixes();
                }
			}
			catch (Exception ex)
			{
				// inform the user that we're on to plan B by raising the SnmpQuerying event and filling in downlevel Asset data
				OnStatusChange(new StatusEventArgs("Unable to reach " + this.Host + " using WMI. Trying to contact the host using SNMP."));
				// From here on ContainsAssetType reports only the SNMP summary, whatever was
				// requested.
				assetData.assetTypes = AssetType.SNMP_SUMMARY;

				try
				{
					// sysName is required. If it is empty, or any SNMP call fails, the catch below
					// throws "Unable to scan host" with the original WMI exception as its inner
					// exception. The SNMP error itself is not carried.
					string name = this.GetSnmpName();

					// throw exception if sysname is null or empty.
					if (name == null || name.Length <= 0)
						throw new Exception("The SNMP property 'sysName' is not configured for this host.");

					// set key from sysname
					assetData.key = (name == string.Empty) ? this.Host : name;
					assetData.name = name;
					assetData.contact = this.GetSnmpContact();
					assetData.description = this.GetSnmpDescription();
					assetData.location = this.GetSnmpLocation();
					assetData.upTime = this.GetSnmpUpTime();	
				}
				catch
				{
					throw new Exception("Unable to scan host.", ex);
				}

			}
		}
		#endregion
		#region Private Methods ------------------------------------------------
		/// <summary>
		/// General method for submitting SNMP query operations for an active instance of the Asset class.
		///	</summary>
		/// <returns>
		/// The string of the contents fo the requested SNMP field contained on the remote host.
		/// </returns>
		private string PerformSnmpQuery(SnmpQuery query)
		{
			OnStatusChange(new StatusEventArgs("Retrieving " + query.Label + "."));

			// create SNMP packet to send
			SnmpPacket packetOut = new SnmpPacket();
			SnmpPacket packetIn;

			try
			{
				// create SNMP socket
				using (SnmpSocket socket = new SnmpSocket())
				{
				
					// populate packet passed to sockets via UDP
					packetOut.PacketType = query.RequestType;
					packetOut.CommunityString = this.snmpCommunityString;
					packetOut.OID = query.Oid;

					packetIn = socket.SendTo(assetData.host, packetOut);
				}
			}
			catch (Exception ex)
			{
				throw new Exception(assetData.host + " not responding to SNMP query.", ex);
			}
			return Convert.ToString(packetIn.Value);
		}
		/// <summary>
		///	SNMP property variables.
		/// </summary>
		private string GetSnmpDescription()
		{
			// The five SNMP getters read the standard MIB-II system group: sysDescr, sysName,
			// sysLocation, sysContact and sysUpTime.
			SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.1.0", Label = "Description"};
			return this.PerformSnmpQuery(query);
		}
		/// <summary>
		///	SNMP property variables.
		/// </summary>
		private string GetSnmpName()
		{
			SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.5.0", Label = "Name" };
			return this.PerformSnmpQuery(query);
		}
		/// <summary>
		///	SNMP property variables.
		/// </summary>
		private string GetSnmpLocation()
		{
			SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.6.0", Label = "Location" };
			return this.PerformSnmpQuery(query);
		}
		/// <summary>
		///	SNMP property variables.
		///	</summary>
		private string GetSnmpContact()
		{
			SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.4.0", Label = "Contact" };
			return this.PerformSnmpQuery(query);
		}
		/// <summary>
		///	SNMP property variables.
		///	</summary>
		private string GetSnmpUpTime()
		{
			SnmpQuery query = new SnmpQuery { Oid = "1.3.6.1.2.1.1.3.0", Label = "UpTime" };
			return this.PerformSnmpQuery(query);
		}
		/// <summary>
		///	Connects WMI management scope for this class instance.
		///	</summary>
		/// <param name="scope">
		/// WMI ManagementScope to connect and inspect for unauthorized access.
		///	</param>
		private void ConnectWmiScope(ManagementScope scope)
		{
			try
			{
				this.scope.Connect();
			}
			catch (COMException ex)
			{
				// Only this COM error code is reported as the host not answering WMI. Every other
				// COM code is reported with its numeric value.
				if (ex.ErrorCode == -2147023174)
					throw new AssetException("The specified Host Address: " + scope.Path.Server + " is not responding to WMI queries.", ex);
				else
					throw new FenvoliaException("COM Exception resulting from connection attempt for the specified Host Address: " + scope.Path.Server + ". Error Code: " + ex.ErrorCode.ToString(), ex);
			}
			catch( SEHException ex )
			{
				throw new FenvoliaException("Structured Exception Handler Exception occured resulting from connection attempt for the specified Host Address: " + scope.Path.Server + "." + ex.ErrorCode.ToString(), ex);
			}
			catch( ExternalException ex )
			{
				throw new FenvoliaException("External Exception resulting from connection attempt for the specified Host Address: " + scope.Path.Server + "." + ex.ErrorCode.ToString(), ex);
			}
			catch (Exception ex)
			{
				throw new AssetException("The specified User Name/Password was denied access to Host the specified Host Address: " + scope.Path.Server + ".", ex);
			}
		}
		/// <summary>
		/// Connects the scope on first use, then runs one WQL query against root\cimv2. Failures
		/// raised inside Get are wrapped in AssetException with the query text and server. Errors
		/// that surface only while a caller enumerates the returned collection are raised in that
		/// caller's loop instead.
		/// </summary>
		private ManagementObjectCollection PerformWmiQuery(string wql)
		{
			// is the WMI connection established?
			if (! scope.IsConnected)
			{
				this.ConnectWmiScope(this.scope);
			}

			// perform WMI query
			try
			{
				using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(this.scope, new ObjectQuery(wql)))
				{
					return searcher.Get();
				}

			}
			catch (UnauthorizedAccessException ex)
			{
				throw new AssetException("Unauthorized Access Exception resulting from query: " + wql  + " for the specified Host Address: " + this.scope.Path.Server + ".", ex);
			}
			catch (COMException ex)
			{
				throw new AssetException("COM Exception resulting from query: " + wql + " for the specified Host Address: " + this.scope.Path.Server + ".", ex);
			}
			catch (Exception ex)
			{
				throw new AssetException("Unknown Exception resulting from query: " + wql + " for the specified Host Address: " + this.scope.Path.Server + ".", ex);
			}
		}
		/// <summary>
		/// Concatenates individual keys into one aggregate key.
		/// </summary>
		/// <returns>
		/// Returns string containing one combined key.
		/// </returns>
		private string GetKey()
		{
            // collect computername
            string[] computeNameKeys = this.GetKeyComputerName();

			// throw exception because key can't be created from type of data we were able to collect.
			if (computeNameKeys.Length < 1)
			{
				throw new FenvoliaException("Unable to obtain key for the specified host: " + this.Host);
			}

			// build final key or aggregate key.
			string keyCollection = string.Empty;

			if (computeNameKeys.Length > 0)
			{
				foreach (string key in computeNameKeys)
				{
					keyCollection += key;
				}
				assetData.key = keyCollection;
			}
			return keyCollection;
		}
		/// <summary>
		/// Returns the computer name for use in creating a Key for this asset object.
		/// </summary>
		/// <returns>
		/// Returns a collection of key objects.
		/// </returns>
		private string[] GetKeyComputerName()
		{
			ArrayList aggregateKey = new ArrayList();
            ManagementObjectCollection collection = this.PerformWmiQuery("Select Name, Domain from Win32_ComputerSystem");
			string name;
			string domain;

			try
			{
				foreach (ManagementObject o in collection)
				{
					name = WmiUtilities.ConvertToString(o, "Name");
					domain = WmiUtilities.ConvertToString(o, "Domain");
					if (name != string.Empty && name.Length > 0 && domain != string.Empty && domain.Length > 0)
						aggregateKey.Add(name + "." + domain);
					else
						aggregateKey.Add(name);
					break;
				}
				return (string[])aggregateKey.ToArray(typeof(string));
			}
			catch
			{
				return new string[] {};
			}
		}
		/// <summary>
		///	This method collects the asset information about Infrared devices on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private InfraredDeviceCollection GetInfraredDevices()
		{
			OnStatusChange(new StatusEventArgs("Retrieving infrared device information."));

			// container for class instances
			InfraredDeviceCollection devices = new InfraredDeviceCollection();

			InfraredDevice device;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT Description, Manufacturer, Name, protocolSupported, Status FROM Win32_InfraredDevice");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				device = new InfraredDevice();
					
				device._description = WmiUtilities.ConvertToString(o, "Description");
				device._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				device._name = WmiUtilities.ConvertToString(o, "Name");
				// WMI property names are case-insensitive, so the lowercase "protocolSupported"
				// reads the same property.
				device._protocolSupported = WmiUtilities.ConvertToUShort(o, "protocolSupported");
				device._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				devices.Add(device);
			} 

			return devices;
		}
		/// <summary>
		///	This method collects the asset information about IDE controllers on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private IDEControllerCollection GetIDEControllers()
		{
			OnStatusChange(new StatusEventArgs("Retrieving IDE controller information."));
			
			// container for class instances
			IDEControllerCollection controllers = new IDEControllerCollection();

			IDEController controller;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_IDEController");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				controller = new IDEController();

				controller._description = WmiUtilities.ConvertToString(o, "Description");
				controller._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				controller._name = WmiUtilities.ConvertToString(o, "Name");
				controller._protocolSupported = WmiUtilities.ConvertToUShort(o, "protocolSupported");
				controller._status = WmiUtilities.ConvertToString(o, "Status");
						
				// add to collection
				controllers.Add(controller);
			} 

			return controllers;
		}
		/// <summary>
		///	This method collects the asset information about floppy drives on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private FloppyDriveCollection GetFloppyDrives()
		{
			OnStatusChange(new StatusEventArgs("Retrieving floppy drive information."));

			// container for class instances
			FloppyDriveCollection drives = new FloppyDriveCollection();

			FloppyDrive drive;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_FloppyDrive");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				drive = new FloppyDrive();

				drive._description = WmiUtilities.ConvertToString(o, "Description");
				drive._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				drive._name = WmiUtilities.ConvertToString(o, "Name");
				drive._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				drives.Add(drive);
			} 

			return drives;
		}
		/// <summary>
		///	This method collects the asset information about floppy controllers on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private FloppyControllerCollection GetFloppyControllers()
		{
			OnStatusChange(new StatusEventArgs("Retrieving floppy drive controller information."));

			// container for class instances
			FloppyControllerCollection controllers = new FloppyControllerCollection();

			FloppyController controller;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_FloppyController");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				controller = new FloppyController();

				controller._description = WmiUtilities.ConvertToString(o, "Description");
				controller._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				controller._name = WmiUtilities.ConvertToString(o, "Name");
				controller._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				controllers.Add(controller);
			} 

			return controllers;
		}
		/// <summary>
		///	This method collects the asset information about port connectors on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private PortConnectorCollection GetPortConnectors()
		{
			OnStatusChange(new StatusEventArgs("Retrieving port controller information."));

			// container for class instances
			PortConnectorCollection connectors = new PortConnectorCollection();

			PortConnector connector;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_PortConnector");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				connector = new PortConnector();

				// ConnectorType is an array property, so it is read with the array converter.
				connector._connectorType = WmiUtilities.ConvertToUShortArray(o, "ConnectorType");
				connector._externalReferenceDesignator = WmiUtilities.ConvertToString(o, "ExternalReferenceDesignator");
				connector._portType = WmiUtilities.ConvertToUShort(o, "PortType");

				// add to collection
				connectors.Add(connector);
			} 

			return connectors;
		}
		/// <summary>
		///	This method collects the asset information about operating system processes running on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private ProcessCollection GetProcesses()
		{
			OnStatusChange(new StatusEventArgs("Retrieving running process information."));
			
			// container for class instances
			ProcessCollection processes = new ProcessCollection();

			Process process;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_Process");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				process = new Process();

				process._commandLine = WmiUtilities.ConvertToString(o, "CommandLine");
				process._creationDate = WmiUtilities.ConvertToDateTime(o, "CreationDate");
				process._description = WmiUtilities.ConvertToString(o, "Description");
				process._executablePath = WmiUtilities.ConvertToString(o, "ExecutablePath");
				process._handle = WmiUtilities.ConvertToString(o, "Handle");
				process._handleCount = WmiUtilities.ConvertToUInt(o, "HandleCount");
				// KernelModeTime counts in units of 100 nanoseconds.
				process._kernelModeTime = WmiUtilities.ConvertToULong(o, "KernelModeTime");
				process._name = WmiUtilities.ConvertToString(o, "Name");
				process._otherOperationCount = WmiUtilities.ConvertToULong(o, "OtherOperationCount");
				process._otherTransferCount = WmiUtilities.ConvertToULong(o, "OtherTransferCount");
				process._pageFaults = WmiUtilities.ConvertToUInt(o, "PageFaults");
				process._priority = WmiUtilities.ConvertToUInt(o, "Priority");
				process._processId = WmiUtilities.ConvertToUInt(o, "ProcessId");
				process._readOperationCount = WmiUtilities.ConvertToULong(o, "ReadOperationCount");
				process._readTransferCount = WmiUtilities.ConvertToULong(o, "ReadTransferCount");
				process._threadCount = WmiUtilities.ConvertToUInt(o, "ThreadCount");
				process._workingSetSize = WmiUtilities.ConvertToULong(o, "WorkingSetSize");
				process._writeOperationCount = WmiUtilities.ConvertToULong(o, "WriteOperationCount");
				process._writeTransferCount = WmiUtilities.ConvertToULong(o, "WriteTransferCount");

				// add to collection
				processes.Add(process);
			} 

			return processes;
		}
		/// <summary>
		///	This method collects the asset information about parallel ports on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private ParallelPortCollection GetParallelPorts()
		{
			OnStatusChange(new StatusEventArgs("Retrieving parallel port information."));
			
			// container for class instances
			ParallelPortCollection ports = new ParallelPortCollection();

			ParallelPort port;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_ParallelPort");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				port = new ParallelPort();

				port._description = WmiUtilities.ConvertToString(o, "Description");
				port._deviceID = WmiUtilities.ConvertToString(o, "DeviceID");
				port._name = WmiUtilities.ConvertToString(o, "Name");
				port._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				ports.Add(port);
			} 

			return ports;
		}
		/// <summary>
		///	This method collects the asset information about serial ports on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private SerialPortCollection GetSerialPorts()
		{
			OnStatusChange(new StatusEventArgs("Retrieving serial port information."));
			
			// container for class instances
			SerialPortCollection ports = new SerialPortCollection();

			SerialPort port;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_SerialPort");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				port = new SerialPort();

				port._description = WmiUtilities.ConvertToString(o, "Description");
				port._deviceID = WmiUtilities.ConvertToString(o, "DeviceID");
				port._name = WmiUtilities.ConvertToString(o, "Name");
				port._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				ports.Add(port);
			} 

			return ports;
		}
		/// <summary>
		///	This method collects the asset information about modems on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private ModemCollection GetModems()
		{
			OnStatusChange(new StatusEventArgs("Retrieving modem information."));
			
			// container for class instances
			ModemCollection modems = new ModemCollection();

			Modem modem;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_POTSModem");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				modem = new Modem();

				modem._attachedTo = WmiUtilities.ConvertToString(o, "AttachedTo");
				modem._description = WmiUtilities.ConvertToString(o, "Description");
				modem._deviceType = WmiUtilities.ConvertToString(o, "DeviceType");
				modem._driverDate = WmiUtilities.ConvertToDateTime(o, "DriverDate");
				modem._model = WmiUtilities.ConvertToString(o, "Model");
				modem._name = WmiUtilities.ConvertToString(o, "Name");
				modem._providerName = WmiUtilities.ConvertToString(o, "ProviderName");
				modem._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				modems.Add(modem);
			} 

			return modems;
		}
		/// <summary>
		///	This method collects the asset information about system slots on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private SystemSlotCollection GetSystemSlots()
		{
			OnStatusChange(new StatusEventArgs("Retrieving system slot information."));
			
			// container for class instances
			SystemSlotCollection slots = new SystemSlotCollection();

			SystemSlot slot = default(SystemSlot);
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_SystemSlot");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				slot = new SystemSlot();

				slot._currentUsage = WmiUtilities.ConvertToUShort(o, "CurrentUsage");
				slot._maxDataWidth = WmiUtilities.ConvertToUShort(o, "MaxDataWidth");
				slot._number = WmiUtilities.ConvertToUShort(o, "Number");
				slot._slotDesignation = WmiUtilities.ConvertToString(o, "SlotDesignation");
				slot._status = WmiUtilities.ConvertToString(o, "Status");
				slot._supportsHotPlug = WmiUtilities.ConvertToBool(o, "SupportsHotPlug");
				slot._tag = WmiUtilities.ConvertToString(o, "Tag");
				
				// add to collection
				slots.Add(slot);
			} 

			return slots;
		}
		/// <summary>
		///	This method collects the asset information about monitors on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private DesktopMonitorCollection GetDesktopMonitors()
		{
			OnStatusChange(new StatusEventArgs("Retrieving monitor information."));
			
			// container for class instances
			DesktopMonitorCollection monitors = new DesktopMonitorCollection();

			DesktopMonitor monitor;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_DesktopMonitor");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				monitor = new DesktopMonitor();

				monitor._description = WmiUtilities.ConvertToString(o, "Description");
				monitor._monitorManufacturer = WmiUtilities.ConvertToString(o, "MonitorManufacturer");
				monitor._monitorType = WmiUtilities.ConvertToString(o, "MonitorType");
				monitor._pixelsPerXLogicalInch = WmiUtilities.ConvertToUInt(o, "PixelsPerXLogicalInch");
				monitor._pixelsPerYLogicalInch = WmiUtilities.ConvertToUInt(o, "PixelsPerYLogicalInch");
				monitor._screenHeight = WmiUtilities.ConvertToUInt(o, "ScreenHeight");
				monitor._screenWidth = WmiUtilities.ConvertToUInt(o, "ScreenWidth");
				monitor._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				monitors.Add(monitor);
			} 

			return monitors;
		}
		/// <summary>
		///	This method collects the asset information about video controllers on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private VideoControllerCollection GetVideoControllers()
		{
			OnStatusChange(new StatusEventArgs("Retrieving video controller information."));
			
			// container for class instances
			VideoControllerCollection controllers = new VideoControllerCollection();

			VideoController controller;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_VideoController");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				controller = new VideoController();

				controller._adapterRAM = WmiUtilities.ConvertToUInt(o, "AdapterRAM");
				controller._currentBitsPerPixel = WmiUtilities.ConvertToUInt(o, "CurrentBitsPerPixel");
				controller._currentHorizontalResolution = WmiUtilities.ConvertToUInt(o, "CurrentHorizontalResolution");
				// Colour counts overflow 32 bits at full depth. 32 bits per pixel gives 4294967296
				// colours.
				controller._currentNumberOfColors = WmiUtilities.ConvertToULong(o, "CurrentNumberOfColors");
				controller._currentRefreshRate = WmiUtilities.ConvertToUInt(o, "CurrentRefreshRate");
				controller._currentVerticalResolution = WmiUtilities.ConvertToUInt(o, "CurrentVerticalResolution");
				controller._description = WmiUtilities.ConvertToString(o, "Description");
				controller._driverDate = WmiUtilities.ConvertToDateTime(o, "DriverDate");
				controller._driverSpecificPens = WmiUtilities.ConvertToUShort(o, "DriverSpecificPens");
				controller._driverVersion = WmiUtilities.ConvertToString(o, "DriverVersion");
				controller._installedDisplayDrivers = WmiUtilities.ConvertToString(o, "InstalledDisplayDrivers");

				controller._maxRefreshRate = WmiUtilities.ConvertToUInt(o, "MaxRefreshRate");
				controller._minRefreshRate = WmiUtilities.ConvertToUInt(o, "MinRefreshRate");
				controller._name = WmiUtilities.ConvertToString(o, "Name");
				controller._status = WmiUtilities.ConvertToString(o, "Status");
				controller._videoArchitecture = WmiUtilities.ConvertToUShort(o, "VideoArchitecture");
				controller._videoMemoryType = WmiUtilities.ConvertToUShort(o, "VideoMemoryType");
				controller._videoModeDescription = WmiUtilities.ConvertToString(o, "VideoModeDescription");
				controller._videoProcessor = WmiUtilities.ConvertToString(o, "VideoProcessor");
				
				// add to collection
				controllers.Add(controller);
			}

			return controllers;
		}
		/// <summary>
		///	This method collects the asset information about CDROM drives on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private CdRomDriveCollection GetCdRomDrives()
		{
			OnStatusChange(new StatusEventArgs("Retrieving CD-ROM drive information."));
			
			// container for class instances
			CdRomDriveCollection cdRomDrives = new CdRomDriveCollection();
			CdRomDrive cdRom;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_CDROMDrive");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				cdRom = new CdRomDrive();

				cdRom._capabilities = WmiUtilities.ConvertToUShortArray(o, "Capabilities");
				cdRom._drive = WmiUtilities.ConvertToString(o, "Drive");
				cdRom._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				cdRom._name = WmiUtilities.ConvertToString(o, "Name");

				// add to collection
				cdRomDrives.Add(cdRom);
			} 

			return cdRomDrives;
		}
		/// <summary>
		///	This method collects the asset information about BIOS items on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private BiosCollection GetBiosCollection()
		{
			OnStatusChange(new StatusEventArgs("Retrieving BIOS information."));
			
			// container for class instances
			BiosCollection bioses = new BiosCollection();

			Bios bios;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_BIOS");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				bios = new Bios();
						
				bios._biosVersion = WmiUtilities.ConvertToStringArray(o, "BIOSVersion");
				bios._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				bios._name = WmiUtilities.ConvertToString(o, "Name");
				bios._primaryBIOS = WmiUtilities.ConvertToBool(o, "PrimaryBIOS");
				bios._releaseDate = WmiUtilities.ConvertToDateTime(o, "ReleaseDate");
				bios._serialNumber = WmiUtilities.ConvertToString(o, "SerialNumber");
				bios._smBIOSBIOSVersion = WmiUtilities.ConvertToString(o, "SMBIOSBIOSVersion");
				bios._smBIOSMajorVersion = WmiUtilities.ConvertToUShort(o, "SMBIOSMajorVersion");
				bios._smBIOSMinorVersion = WmiUtilities.ConvertToUShort(o, "SMBIOSMinorVersion");
				bios._smBIOSPresent = WmiUtilities.ConvertToBool(o, "SMBIOSPresent");
				bios._status = WmiUtilities.ConvertToString(o, "Status");
				bios._version = WmiUtilities.ConvertToString(o, "Version");

				// add to collection
				bioses.Add(bios);
			}

			return bioses;
		}
		/// <summary>
		///	This method collects asset information about operating system services.
		/// </summary>
		/// <returns>
		/// This method returns a collection of software data objects.
		///	</returns>
        private BaseServiceCollection GetBaseServices()
        {
			// The same StatusEventArgs instance is raised once up front and again for each service
			// with StatusDetail replaced. A handler that keeps the argument will see it change.
			StatusEventArgs e = new StatusEventArgs("Retrieving base service information.");
			OnStatusChange(e);

            // container for class instances
			BaseServiceCollection services = new BaseServiceCollection();

            BaseService service;
            // Win32_BaseService also lists kernel and file-system drivers. Filtering on these
            // three ServiceType values keeps only services that run in a process.
            ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_BaseService WHERE ServiceType = 'Own Process' OR ServiceType = 'Share Process' OR ServiceType = 'Interactive Process'");
			
			foreach (ManagementObject mo in collection)
            {
                // construct an instance of the class
                service = new BaseService();
                service._acceptPause = WmiUtilities.ConvertToBool(mo, "AcceptPause");
                service._acceptStop = WmiUtilities.ConvertToBool(mo, "AcceptStop");
                service._description = WmiUtilities.ConvertToString(mo, "Description");
                service._desktopInteract = WmiUtilities.ConvertToBool(mo, "DesktopInteract");
                service._displayName = WmiUtilities.ConvertToString(mo, "DisplayName");
				e.StatusDetail = service._displayName;
				OnStatusChange(e);
                service._pathName = WmiUtilities.ConvertToString(mo, "PathName");
                service._processID = WmiUtilities.ConvertToUInt(mo, "ProcessID");
                service._serviceType = WmiUtilities.ConvertToString(mo, "ServiceType");
                service._started = WmiUtilities.ConvertToBool(mo, "Started");
                service._startMode = WmiUtilities.ConvertToString(mo, "StartMode");
                service._startName = WmiUtilities.ConvertToString(mo, "StartName");
                service._state = WmiUtilities.ConvertToString(mo, "State");
                service._status = WmiUtilities.ConvertToString(mo, "Status");
					
				// add to container
				services.Add(service);
			}

			return services;
		}
		/// <summary>
		///	This method collects the asset information about PCMCIA controllers on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private PcmciaControllerCollection GetPcmciaControllers()
		{
			OnStatusChange(new StatusEventArgs("Retrieving PCMCIA controller information."));
			
			// container for class instances
			PcmciaControllerCollection controllers = new PcmciaControllerCollection();

			PcmciaController controller;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_PCMCIAController");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				controller = new PcmciaController();

				controller._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				controller._name = WmiUtilities.ConvertToString(o, "Name");

				// add to collection
				controllers.Add(controller);
			} 

			return controllers;
		}
		/// <summary>
		///	This method collects the asset information about pointing devices on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private PointingDeviceCollection GetPointingDevices()
		{
			OnStatusChange(new StatusEventArgs("Retrieving pointing device information."));

			// container for class instances
			PointingDeviceCollection devices = new PointingDeviceCollection();

			PointingDevice device;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_PointingDevice");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				device = new PointingDevice();

				device._description = WmiUtilities.ConvertToString(o, "Description");
				device._deviceInterface = WmiUtilities.ConvertToUShort(o, "DeviceInterface");
				device._hardwareType = WmiUtilities.ConvertToString(o, "HardwareType");
				device._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				device._name = WmiUtilities.ConvertToString(o, "Name");
				// NumberOfButtons is an 8-bit value, so a byte holds it.
				device._numberOfButtons = WmiUtilities.ConvertToByte(o, "NumberOfButtons");
				device._pnpDeviceID = WmiUtilities.ConvertToString(o, "PNPDeviceID");
				device._pointingType = WmiUtilities.ConvertToUShort(o, "PointingType");
				device._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				devices.Add(device);
			} 

			return devices;
		}
		/// <summary>
		///	This method collects the asset information about keyboards on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private KeyboardCollection GetKeyboards()
		{
			OnStatusChange(new StatusEventArgs("Retrieving keyboard information."));

			// container for class instances
			KeyboardCollection keyboards = new KeyboardCollection();

			Keyboard keyboard;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_Keyboard");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				keyboard = new Keyboard();

				keyboard._description = WmiUtilities.ConvertToString(o, "Description");
				keyboard._name = WmiUtilities.ConvertToString(o, "Name");
				keyboard._pnpDeviceID = WmiUtilities.ConvertToString(o, "PNPDeviceID");
				keyboard._status = WmiUtilities.ConvertToString(o, "Status");

				// add to collection
				keyboards.Add(keyboard);
			} 

			return keyboards;
		}
		/// <summary>
		///	This method collects the asset information about physical memory on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private PhysicalMemoryCollection GetPhysicalMemoryCollection()
		{
			OnStatusChange(new StatusEventArgs("Retrieving physical memory information."));
			
			// container for class instances
			PhysicalMemoryCollection memories = new PhysicalMemoryCollection();

			PhysicalMemory memory;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_PhysicalMemory");
			
			foreach (ManagementObject o in collection)
			{
				// construct the class
				memory = new PhysicalMemory();

				// assign members values
				memory._bankLabel = WmiUtilities.ConvertToString(o, "BankLabel");
				// Capacity is in bytes and needs 64 bits. One 8 GiB module is 8589934592, which is
				// past the uint maximum of 4294967295.
				memory._capacity = WmiUtilities.ConvertToULong(o, "Capacity");
				memory._dataWidth = WmiUtilities.ConvertToUShort(o, "DataWidth");
				memory._deviceLocator = WmiUtilities.ConvertToString(o, "DeviceLocator");
				memory._formFactor = WmiUtilities.ConvertToUShort(o, "FormFactor");
				memory._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				memory._memoryType = WmiUtilities.ConvertToUShort(o, "MemoryType");
				memory._model = WmiUtilities.ConvertToString(o, "Model");
				memory._positionInRow = WmiUtilities.ConvertToUInt(o, "PositionInRow");
				memory._totalWidth = WmiUtilities.ConvertToUShort(o, "TotalWidth");
				memory._typeDetail = WmiUtilities.ConvertToUShort(o, "TypeDetail");

				// add to collection
				memories.Add(memory);
			} 

			return memories;
		}
		/// <summary>
		///	This method collects the asset information about the computer system on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a hardware data object.
		///	</returns>
		private ComputerSystem GetComputerSystemProperties()
		{
			OnStatusChange(new StatusEventArgs("Retrieving system information."));
			
			// container for class instances
			ComputerSystem system = new ComputerSystem();

			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_ComputerSystem");
			
			// There is no break, so if WMI returns several rows each overwrites the same object
			// and the last one wins. With no rows, a ComputerSystem with default field values is
			// returned.
			foreach (ManagementObject o in collection)
			{
				// construct the class
				system._bootROMSupported = WmiUtilities.ConvertToBool(o, "BootROMSupported");
				system._bootupState = WmiUtilities.ConvertToString(o, "BootupState");
				// CurrentTimeZone is an offset in minutes from UTC and can be negative, e.g. -300,
				// hence the signed short.
				system._currentTimeZone = WmiUtilities.ConvertToShort(o, "CurrentTimeZone");
				system._daylightInEffect = WmiUtilities.ConvertToBool(o, "DaylightInEffect");
				system._description = WmiUtilities.ConvertToString(o, "Description");
				system._domain = WmiUtilities.ConvertToString(o, "Domain");
				system._domainRole = WmiUtilities.ConvertToUShort(o, "DomainRole");
				system._enableDaylightSavingsTime = WmiUtilities.ConvertToBool(o, "EnableDaylightSavingsTime");
				system._infraredSupported = WmiUtilities.ConvertToBool(o, "InfraredSupported");
				system._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				system._model = WmiUtilities.ConvertToString(o, "Model");
				system._name = WmiUtilities.ConvertToString(o, "Name");
				system._networkServerModeEnabled = WmiUtilities.ConvertToBool(o, "NetworkServerModeEnabled");
				system._numberOfProcessors = WmiUtilities.ConvertToUInt(o, "NumberOfProcessors");
				system._oemLogoBitmap = WmiUtilities.ConvertToByteArray(o, "OEMLogoBitmap");
				system._oemStringArray = WmiUtilities.ConvertToStringArray(o, "OEMStringArray");
				system._partOfDomain = WmiUtilities.ConvertToBool(o, "PartOfDomain");
				system._primaryOwnerName = WmiUtilities.ConvertToString(o, "PrimaryOwnerName");
				system._roles = WmiUtilities.ConvertToStringArray(o, "Roles");
				system._status = WmiUtilities.ConvertToString(o, "Status");
				system._supportContactDescription = WmiUtilities.ConvertToStringArray(o, "SupportContactDescription");
				system._systemStartupDelay = WmiUtilities.ConvertToUShort(o, "SystemStartupDelay");
				system._systemStartupOptions = WmiUtilities.ConvertToStringArray(o, "SystemStartupOptions");
				system._systemStartupSetting = WmiUtilities.ConvertToByte(o, "SystemStartupSetting");
				system._systemType = WmiUtilities.ConvertToString(o, "SystemType");
				system._thermalState = WmiUtilities.ConvertToUShort(o, "ThermalState");
				system._totalPhysicalMemory = WmiUtilities.ConvertToULong(o, "TotalPhysicalMemory");
				system._userName = WmiUtilities.ConvertToString(o, "UserName");
				system._wakeUpType = WmiUtilities.ConvertToUShort(o, "WakeUpType");
				system._workgroup = WmiUtilities.ConvertToString(o, "Workgroup");
			} 

			return system;
		}
		/// <summary>
		/// Escapes a value for use inside a quoted WQL string literal.
		/// </summary>
		private static string EscapeWql(string value)
		{
			// Backslashes are doubled before quotes are escaped, so the backslash added in front
			// of a quote is not itself doubled. Example: a\b'c becomes a\\b\'c.
			return value.Replace("\\", "\\\\").Replace("'", "\\'");
		}
		/// <summary>
		///	This method collects the data file information about this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of file data objects.
		///	</returns>
		private DataFileCollection GetDataFiles(string[] drives, string[] extensions)
		{
			string extensionPredicate = "";
			string drivePredicate = "";

			foreach (string eachExtension in extensions)
			{
				if (extensionPredicate.Length != 0)
					extensionPredicate += " OR";
				
				extensionPredicate += " Extension='" + EscapeWql(eachExtension.ToUpper()) + "'";
			}
			
			if (extensionPredicate.Length > 0)
				extensionPredicate = "(" + extensionPredicate.Trim() + ")";

			foreach (string eachDrive in drives)
			{
				if (drivePredicate.Length != 0)
					drivePredicate += " OR";
				
				drivePredicate += " Drive='" + EscapeWql(eachDrive.ToUpper()) + "'";
			}

			if (drivePredicate.Length > 0)
				drivePredicate = "(" + drivePredicate.Trim() + ")";

			string wql = "SELECT * FROM CIM_DATAFILE";
			
			if (extensionPredicate.Length > 0 || drivePredicate.Length > 0)
				wql += " WHERE ";
	
			if (drivePredicate.Length > 0)
				wql += drivePredicate;

			// AND appears only when both lists contributed a predicate. A single non-empty list
			// stands alone after WHERE.
			if (drivePredicate.Length > 0 && extensionPredicate.Length > 0)
				wql += " AND ";

			if (extensionPredicate.Length > 0)
				wql += extensionPredicate;

			// container for class instances
			DataFileCollection dataFiles = new DataFileCollection();

			DataFile dataFile;
			ManagementObjectCollection collection = this.PerformWmiQuery(wql);

			foreach (ManagementObject o in collection)
			{
				// construct class for insertion into container.
				dataFile = new DataFile();

				dataFile._creationDate  = WmiUtilities.ConvertToDateTime(o, "CreationDate");
				dataFile._description = WmiUtilities.ConvertToString(o, "Description");
				dataFile._drive = WmiUtilities.ConvertToString(o, "Drive");
				dataFile._eightDotThreeFileName = WmiUtilities.ConvertToString(o, "EightDotThreeFileName");
				dataFile._extension = WmiUtilities.ConvertToString(o, "Extension");
				dataFile._fileName = WmiUtilities.ConvertToString(o, "FileName");
				dataFile._fileSize = WmiUtilities.ConvertToULong(o, "FileSize");
				dataFile._fileType = WmiUtilities.ConvertToString(o, "FileType");
				dataFile._hidden = WmiUtilities.ConvertToBool(o, "Hidden");
				dataFile._installDate = WmiUtilities.ConvertToDateTime(o, "InstallDate");
				dataFile._lastAccessed = WmiUtilities.ConvertToDateTime(o, "LastAccessed");
				dataFile._lastModified = WmiUtilities.ConvertToDateTime(o, "LastModified");
				dataFile._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
				dataFile._name = WmiUtilities.ConvertToString(o, "Name");
				dataFile._path = WmiUtilities.ConvertToString(o, "Path");
				dataFile._system = WmiUtilities.ConvertToBool(o, "System");
				dataFile._version = WmiUtilities.ConvertToString(o, "Version");
				
				// add to collection
				dataFiles.Add(dataFile);
			}

			return dataFiles;
		}
		/// <summary>
		///	This method collects the asset information about network adapters on this asset.
		///	This method returns a collection of hardware data objects.
		/// </summary>
		private NetworkAdapterCollection GetNetworkAdapters()
		{

			// As in GetBaseServices, one StatusEventArgs is reused and re-raised per adapter with
			// a new StatusDetail.
			StatusEventArgs e = new StatusEventArgs("Retrieving network adapter information.");
			OnStatusChange(e);

			// container for class instances
			NetworkAdapterCollection adapters = new NetworkAdapterCollection();
			NetworkAdapter adapter;
			NetworkAdapterConfiguration adapterConfiguration;

			// Windows OS
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_NetworkAdapter WHERE MACAddress IS NOT NULL AND Manufacturer != 'Microsoft'");

			if (collection != null && collection.Count > 0)
			{				
				foreach (ManagementObject o in collection)
				{
					// construct the class
					adapter = new NetworkAdapter();

					adapter._autoSense = WmiUtilities.ConvertToBool(o, "AutoSense");
					adapter._availability = WmiUtilities.ConvertToUShort(o, "Availability");
					adapter._configManagerErrorCode = WmiUtilities.ConvertToUInt(o, "ConfigManagerErrorCode");
					adapter._description = WmiUtilities.ConvertToString(o, "Description");
					adapter._macAddress = WmiUtilities.ConvertToString(o, "MacAddress");
					adapter._manufacturer = WmiUtilities.ConvertToString(o, "Manufacturer");
					adapter._maxSpeed = WmiUtilities.ConvertToULong(o, "MaxSpeed");
					adapter._name = WmiUtilities.ConvertToString(o, "Name");
					e.StatusDetail = adapter._name;
					OnStatusChange(e);
					adapter._netConnectionID = WmiUtilities.ConvertToString(o, "NetConnectionID");
					adapter._netConnectionStatus = WmiUtilities.ConvertToUShort(o, "NetConnectionStatus");
					adapter._productName = WmiUtilities.ConvertToString(o, "ProductName");
					adapter._powerManagementCapabilities = WmiUtilities.ConvertToUShort(o, "PowerManagementCapabilities");
					adapter._speed = WmiUtilities.ConvertToULong(o, "Speed");
					adapter._type = WmiUtilities.ConvertToString(o, "Type");

					// query for the network adapter configuration associated with this adapter
					ManagementObjectCollection adapterConfigCollection = o.GetRelated("Win32_NetworkAdapterConfiguration");

					foreach (ManagementObject ao in adapterConfigCollection)
					{
						// construct the class
						adapterConfiguration = new NetworkAdapterConfiguration();						
						adapterConfiguration._defaultIpGateway = WmiUtilities.ConvertToStringArray(ao, "DefaultIPGateway");
						adapterConfiguration._description = WmiUtilities.ConvertToString(ao, "Description");
						adapterConfiguration._dhcpEnabled  = WmiUtilities.ConvertToBool(ao, "DHCPEnabled");
						adapterConfiguration._dhcpLeaseExpires = WmiUtilities.ConvertToDateTime(ao, "DHCPLeaseExpires");
						adapterConfiguration._dhcpLeaseObtained = WmiUtilities.ConvertToDateTime(ao, "DHCPLeaseObtained");
						adapterConfiguration._dhcpServer = WmiUtilities.ConvertToString(ao, "DHCPServer");
						adapterConfiguration._dnsDomain = WmiUtilities.ConvertToString(ao, "DNSDomain");
						adapterConfiguration._dnsEnabledForWinsResolution = WmiUtilities.ConvertToBool(ao, "DNSEnabledForWINSResolution");
						adapterConfiguration._dnsHostName = WmiUtilities.ConvertToString(ao, "DNSHostName");
						adapterConfiguration._dnsServerSearchOrder = WmiUtilities.ConvertToStringArray(ao, "DNSServerSearchOrder");
						adapterConfiguration._fullDnsRegistrationEnabled = WmiUtilities.ConvertToBool(ao, "FullDNSRegistrationEnabled");
						adapterConfiguration._gatewayCostMetric = WmiUtilities.ConvertToUShortArray(ao, "GatewayCostMetric");
						adapterConfiguration._ipAddress = WmiUtilities.ConvertToStringArray(ao, "IPAddress");
						adapterConfiguration._ipConnectionMetric = WmiUtilities.ConvertToUShort(ao, "IPConnectionMetric");
						adapterConfiguration._ipEnabled = WmiUtilities.ConvertToBool(ao, "IPEnabled");
						adapterConfiguration._ipFilterSecurityEnabled = WmiUtilities.ConvertToBool(ao, "IPFilterSecurityEnabled");
						adapterConfiguration._ipSecPermitIpProtocols = WmiUtilities.ConvertToStringArray(ao, "IPSecPermitIPProtocols");
						adapterConfiguration._ipSecPermitTcpPorts = WmiUtilities.ConvertToStringArray(ao, "IPSecPermitTCPPorts");
						adapterConfiguration._ipSecPermitUdpPorts = WmiUtilities.ConvertToStringArray(ao, "IPSecPermitUDPPorts");
						adapterConfiguration._ipSubnet = WmiUtilities.ConvertToStringArray(ao, "IPSubnet");
						adapterConfiguration._ipUseZeroBroadcast = WmiUtilities.ConvertToBool(ao, "IPUseZeroBroadcast");
						adapterConfiguration._serviceName = WmiUtilities.ConvertToString(ao, "ServiceName");
						adapterConfiguration._winsEnableLmHostsLookup = WmiUtilities.ConvertToBool(ao, "WINSEnableLMHostsLookup");
						adapterConfiguration._winsHostLookupFile = WmiUtilities.ConvertToString(ao, "WINSHostLookupFile");
						adapterConfiguration._winsPrimaryServer = WmiUtilities.ConvertToString(ao, "WINSPrimaryServer");
						adapterConfiguration._winsScopeId = WmiUtilities.ConvertToString(ao, "WINSScopeID");
						adapterConfiguration._winsSecondaryServer = WmiUtilities.ConvertToString(ao, "WINSSecondaryServer");

						// assign the populated configuration class to this instance of the network adapter
						adapter.Configuration = adapterConfiguration;
					} 

					// add to collection
                    adapters.Add(adapter);
				} 
			}

			// windows 95 and 98
			else
			{
				// registry strings to query
				string server = "localhost";
				string netSubKeyName = @"System\CurrentControlSet\Services\Class\Net";
				string netCardEntry, netCardProvider, netCardDescription;

				// if the management scope could not be defined
                if (this.scope == null)
                    return adapters;

				// if the scope isn't connected, connect scope.
                if (!this.scope.IsConnected)
                {
                    this.ConnectWmiScope(this.scope);
                }

				// clone the management scope of the asset			
                ManagementScope wmi = this.scope.Clone();
						
				// set path correctly.
                wmi.Path.NamespacePath = @"\root\default";

				// get reference to the registry provider
                ManagementPath wmiNetRegPath = new ManagementPath("StdRegProv");

				// get reference to the registry class
                ManagementClass wmiNetReg = new ManagementClass(wmi, wmiNetRegPath, null);

				// set up registry step one
                ManagementBaseObject wmiKeyEnumParams = wmiNetReg.GetMethodParameters("EnumKey");					
                wmiKeyEnumParams.SetPropertyValue("hDefKey", 0x80000002);
                wmiKeyEnumParams.SetPropertyValue("sSubKeyName", netSubKeyName);

				// final result of the registry query
				ManagementBaseObject wmiEnumResults = null;

				// invokes the registry query.
                try
                {
                    wmiEnumResults = wmiNetReg.InvokeMethod("EnumKey", wmiKeyEnumParams, null);
                }
                catch
                {
                    wmiEnumResults = null;
                }

				// if WMI was unable to successfully execute the query				
                if (wmiEnumResults == null)
                    return adapters;

				// WMI was able to successfully execute the query get the results
                object objPropValue = wmiEnumResults.GetPropertyValue("sNames");
				
				// if no information was returned by WMI
                if (objPropValue == null)
                    return adapters;

				// switch out the object value for our strongly typed string array
                string[] rgNetAdapters = (string[])objPropValue;

				// if no information was returned by WMI
                if (rgNetAdapters.Length < 1)
                    return adapters;

				// query each netcard card entry to get the name, model number
                foreach (string aNetAdapterKey in rgNetAdapters)
                {
					// pull out the card description from the registry
                    netCardDescription = this.GetRegistryEntryStringValue(server, 0x80000002, netSubKeyName + @"\" + aNetAdapterKey, "DriverDesc", wmiNetReg);
					
					// dont process dialup adapters
					if (netCardDescription.ToLower() == "dial-up adapter")
						continue;

                    // construct the class, fill it, and add it to the collection
					// new up the class
					adapter = new NetworkAdapter();

					// get the provider name from the registry
					netCardProvider = this.GetRegistryEntryStringValue(server, 0x80000002, netSubKeyName + @"\" + aNetAdapterKey, "ProviderName", wmiNetReg);

                    if (netCardProvider == null || netCardProvider.Length <= 0)
						continue;

					// populate the adapter class with information we were able to obtain via the registry
					adapter._description = netCardDescription;
					adapter._name = netCardDescription;
					adapter._manufacturer = netCardProvider;
					adapter._productName = netCardProvider;
					adapter._macAddress = String.Empty;

						adapter._description = netCardDescription;
						adapter._macAddress = String.Empty;
						adapter._manufacturer = netCardProvider;
						adapter._name = netCardDescription;
						e.StatusDetail = netCardDescription;
						OnStatusChange(e);
						adapter._netConnectionID = String.Empty;
						adapter._productName = netCardDescription;
						adapter._type = String.Empty;
						// The placeholder configuration fills list fields with a one-element array
						// holding an empty string, and the metric with a single zero. Consumers
						// therefore see Length 1, not 0. Dates are DateTime.MinValue.
						adapterConfiguration = new NetworkAdapterConfiguration();
						adapterConfiguration._defaultIpGateway = new string[]{String.Empty};
						adapterConfiguration._description = netCardDescription;
						adapterConfiguration._dhcpEnabled = false;
						adapterConfiguration._dhcpLeaseExpires = DateTime.MinValue;
						adapterConfiguration._dhcpLeaseObtained = DateTime.MinValue;
						adapterConfiguration._dhcpServer = String.Empty;
						adapterConfiguration._dnsDomain = String.Empty;
						adapterConfiguration._dnsEnabledForWinsResolution = false;
						adapterConfiguration._dnsHostName = String.Empty;
						adapterConfiguration._dnsServerSearchOrder = new string[]{String.Empty};
						adapterConfiguration._fullDnsRegistrationEnabled = false;
						adapterConfiguration._gatewayCostMetric = new UInt16[]{Convert.ToUInt16(0)};
						adapterConfiguration._ipAddress = new string[]{String.Empty};
						adapterConfiguration._ipConnectionMetric = Convert.ToUInt16(0);
						adapterConfiguration._ipEnabled = false;
						adapterConfiguration._ipFilterSecurityEnabled = false;
						adapterConfiguration._ipSecPermitIpProtocols = new string[]{String.Empty};
						adapterConfiguration._ipSecPermitTcpPorts = new string[]{String.Empty};
						adapterConfiguration._ipSecPermitUdpPorts = new string[]{String.Empty};
						adapterConfiguration._ipSubnet = new string[]{String.Empty};
						adapterConfiguration._ipUseZeroBroadcast = false;
						adapterConfiguration._serviceName = String.Empty;
						adapterConfiguration._winsEnableLmHostsLookup = false;
						adapterConfiguration._winsHostLookupFile = String.Empty;
						adapterConfiguration._winsPrimaryServer = String.Empty;
						adapterConfiguration._winsScopeId = String.Empty;
						adapterConfiguration._winsSecondaryServer = String.Empty;

						// assign the populated configuration class to this instance of the network adapter
						adapter.Configuration = adapterConfiguration;

						// add to collection
						adapters.Add(adapter);
				}
			}

			return adapters;
		}
		/// <summary>
		///	This method collects the asset information about processors on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private ProcessorCollection GetProcessors()
		{
			OnStatusChange(new StatusEventArgs("Retrieving processor information."));
			
			// container for instances of class
			ProcessorCollection processors = new ProcessorCollection();

			Processor processor;
			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_Processor");
			
			foreach (ManagementObject reader in collection)
			{
				// construct the class
				processor = new Processor();

				processor._addressWidth = WmiUtilities.ConvertToUShort(reader, "AddressWidth");
				processor._architecture = WmiUtilities.ConvertToUShort(reader, "Architecture");
				processor._availability = WmiUtilities.ConvertToUShort(reader, "Availability");
				processor._caption = WmiUtilities.ConvertToString(reader, "Caption");
				processor._cpuStatus = WmiUtilities.ConvertToUShort(reader, "CpuStatus");
				processor._currentClockSpeed = WmiUtilities.ConvertToUInt(reader, "CurrentClockSpeed");
				processor._currentVoltage = WmiUtilities.ConvertToUShort(reader, "CurrentVoltage");
				processor._dataWidth = WmiUtilities.ConvertToUShort(reader, "DataWidth");
				processor._description = WmiUtilities.ConvertToString(reader, "Description");
				processor._extClock = WmiUtilities.ConvertToUInt(reader, "ExtClock");
				processor._family = WmiUtilities.ConvertToUShort(reader, "Family");
				processor._l2CacheSize = WmiUtilities.ConvertToUInt(reader, "L2CacheSize");
				processor._l2CacheSpeed = WmiUtilities.ConvertToUInt(reader, "L2CacheSpeed");
				processor._level = WmiUtilities.ConvertToUShort(reader, "Level");
				processor._loadPercentage = WmiUtilities.ConvertToUShort(reader, "LoadPercentage");
				processor._manufacturer = WmiUtilities.ConvertToString(reader, "Manufacturer");
				processor._maxClockSpeed = WmiUtilities.ConvertToUInt(reader, "MaxClockSpeed");
				processor._name = WmiUtilities.ConvertToString(reader, "Name");
				processor._otherFamilyDescription = WmiUtilities.ConvertToString(reader, "OtherFamilyDescription");
				processor._processorId = WmiUtilities.ConvertToString(reader, "ProcessorId");
				processor._processorType = WmiUtilities.ConvertToUShort(reader, "ProcessorType");
				processor._revision = WmiUtilities.ConvertToUShort(reader, "Revision");
				processor._role = WmiUtilities.ConvertToString(reader, "Role");
				processor._socketDesignation = WmiUtilities.ConvertToString(reader, "SocketDesignation");
				processor._status = WmiUtilities.ConvertToString(reader, "Status");
				processor._statusInfo = WmiUtilities.ConvertToUShort(reader, "StatusInfo");
				processor._stepping = WmiUtilities.ConvertToString(reader, "Stepping");
				processor._upgradeMethod = WmiUtilities.ConvertToUShort(reader, "UpgradeMethod");
				processor._version = WmiUtilities.ConvertToString(reader, "Version");

				// add to collection
				processors.Add(processor);
			}

			return processors;
		}
		/// <summary>
		///	This method collects the asset information about disk drives on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private DiskDriveCollection GetDiskDriveProperties()
		{
			OnStatusChange(new StatusEventArgs("Retrieving disk drive properties."));
			
			// container for class instances
			DiskDriveCollection collection = new DiskDriveCollection();
					
			DiskDrive drive;
			DiskPartition part;
			
			ManagementObjectCollection driveCollection = this.PerformWmiQuery("SELECT * FROM Win32_DiskDrive");
			ManagementObjectCollection partitionCollection;
			
			foreach (ManagementObject oDrive in driveCollection)
			{
				// construct the class
				drive = new DiskDrive();

				drive._bytesPerSector = WmiUtilities.ConvertToUInt(oDrive, "BytesPerSector");
				drive._interfaceType = WmiUtilities.ConvertToString(oDrive, "InterfaceType");
				drive._manufacturer = WmiUtilities.ConvertToString(oDrive, "Manufacturer");
				drive._model = WmiUtilities.ConvertToString(oDrive, "Model");
				drive._sectorsPerTrack = WmiUtilities.ConvertToUInt(oDrive, "SectorsPerTrack");
				drive._status = WmiUtilities.ConvertToString(oDrive, "Status");
				drive._totalCylinders = WmiUtilities.ConvertToUInt(oDrive, "TotalCylinders");
				drive._totalHeads = WmiUtilities.ConvertToUInt(oDrive, "TotalHeads");
				drive._totalSectors = WmiUtilities.ConvertToULong(oDrive, "TotalSectors");
				drive._totalTracks = WmiUtilities.ConvertToULong (oDrive, "TotalTracks");
				drive._tracksPerCylinder = WmiUtilities.ConvertToUInt(oDrive, "TracksPerCylinder");
				// Partitions are fetched per drive through GetRelated, which costs one extra WMI
				// round trip per physical disk.
				partitionCollection = oDrive.GetRelated("Win32_DiskPartition");

				foreach (ManagementObject oPart in partitionCollection)
				{
					// construct the class
					part = new DiskPartition();

					part._blockSize = WmiUtilities.ConvertToULong(oPart, "BlockSize");
					part._bootable = WmiUtilities.ConvertToBool(oPart, "Bootable");
					part._bootPartition = WmiUtilities.ConvertToBool(oPart, "BootPartition");
					part._name = WmiUtilities.ConvertToString(oPart, "Name");
					part._numberOfBlocks = WmiUtilities.ConvertToULong(oPart, "NumberOfBlocks");
					part._primaryPartition = WmiUtilities.ConvertToBool(oPart, "PrimaryPartition");
					part._size = WmiUtilities.ConvertToULong(oPart, "Size");
					part._type = WmiUtilities.ConvertToString(oPart, "Type");

					// assign partition to drive
					drive.Partitions.Add(part);
				}

				// add to collection
				collection.Add(drive);
			}
			return collection;
		}
		/// <summary>
		///	This method collects the asset information about logical drives on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of hardware data objects.
		/// </returns>
		private LogicalDriveCollection GetLogicalDriveProperties()
		{
			OnStatusChange(new StatusEventArgs("Retrieving logical drive properties."));
			
			// container for class instances
			LogicalDriveCollection collection = new LogicalDriveCollection();

			LogicalDrive drive;
			ManagementObjectCollection driveCollection = this.PerformWmiQuery("SELECT * FROM Win32_LogicalDisk");
			
			foreach (ManagementObject o in driveCollection)
			{
				// construct the class
				drive = new LogicalDrive();

				drive._compressed = WmiUtilities.ConvertToBool(o, "Compressed");
				drive._description = WmiUtilities.ConvertToString(o, "Description");
				drive._fileSystem = WmiUtilities.ConvertToString(o, "FileSystem");
				drive._freeSpace = WmiUtilities.ConvertToULong(o, "FreeSpace");
				drive._mediaType = WmiUtilities.ConvertToUInt(o, "MediaType");
				drive._name = WmiUtilities.ConvertToString(o, "Name");
				drive._size = WmiUtilities.ConvertToULong(o, "Size");
				drive._supportsFileBasedCompression = WmiUtilities.ConvertToBool(o, "SupportsFileBasedCompression");
				drive._volumeDirty = WmiUtilities.ConvertToBool(o, "VolumeDirty");
				drive._volumeName = WmiUtilities.ConvertToString(o, "VolumeName");
				drive._volumeSerialNumber = WmiUtilities.ConvertToString(o, "VolumeSerialNumber");

				// add to collection
				collection.Add(drive);
			}
			return collection;
		}
		/// <summary>
		/// Collects registry information about software titles present on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of software data objects. Returns an empty collection if no inventory data is available.
		/// </returns>
		private SoftwareTitleCollection GetSoftwareTitles()
		{
			// test for x64
			bool is64OS = false;
			
			// Any failure of this query, or an OSArchitecture value that does not start with "64",
			// leaves is64OS false, so only one registry pass runs.
			try
			{
				// check x64 operating system 
				ManagementObjectCollection c = this.PerformWmiQuery("SELECT OSArchitecture FROM Win32_OperatingSystem");
				if (c != null)
				{
					foreach (ManagementObject m in c)
					{
						// Only the first operating-system row is read. "64-bit" gives true;
						// "32-bit" gives false.
						is64OS = WmiUtilities.ConvertToString(m, "OSArchitecture").StartsWith("64");
						break;
					}
				}
			}
			catch
			{
			}
			
			// The first pass passes true, which pins the provider to its 32-bit registry view. The
			// second pass runs only when the OS reports 64-bit and leaves the provider's default
			// view. Its titles are merged in through AddDistinct.
			SoftwareTitleCollection software = GetSoftwareTitles(true);

			// if this is a 64 bit OS
			if (is64OS)
			{
				// on a 64 bit operating system we need to get both the 64 and the 32 bit installed titles
				SoftwareTitleCollection ss32 = GetSoftwareTitles(false);

				// add any 32 bit titles to our 64 bit title collection.
				foreach (SoftwareTitle s in ss32)
				{
					// AddDistinct is used to eliminate any duplicates
					software.AddDistinct(s);
				}
			}

			return software;
		}
        /// <summary>
        /// Collects registry information about software titles present on this asset.
        /// </summary>
        /// <returns>
        /// This method returns a collection of software data objects. Returns an empty collection if no inventory data is available.
        /// </returns>
		private SoftwareTitleCollection GetSoftwareTitles(bool force32bitRegistryHive)
		{
			StatusEventArgs e = new StatusEventArgs("Retrieving software title details.");
			OnStatusChange(e);

			// container for class instances
			SoftwareTitleCollection titles = new SoftwareTitleCollection();

			// registry query parameters
			string server = "localhost";
			// Read from HKEY_LOCAL_MACHINE through the StdRegProv provider in root\default.
			string subKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
	
			// if the management scope could not be defined
			if (this.scope == null)
				return titles;

			// if the scope isn't connected, connect scope.
			if (!this.scope.IsConnected)
				this.ConnectWmiScope(this.scope);
	
			// clone the management scope of the asset			
			ManagementScope wmi = this.scope.Clone();

			// for 64 bit OS's
			if (force32bitRegistryHive)
			{
				// if this is a 64bit OS ensure the 64bit wow32 hive is queried explicitly
				ManagementNamedValueCollection context = new ManagementNamedValueCollection();
				// These context values make StdRegProv answer from the 32-bit registry view and
				// require that architecture. They are set on the clone only, so the cimv2 scope
				// used by other queries keeps its options.
				context.Add("__ProviderArchitecture", 32);
				context.Add("__RequiredArchitecture", true);
				wmi.Options.Context = context;
			}

			// set path correctly.
			wmi.Path.NamespacePath = @"\root\default";

			// get reference to the registry provider
			ManagementPath wmiNetRegPath = new ManagementPath("StdRegProv");

			// get reference to the registry class
			ManagementClass wmiNetReg = new ManagementClass(wmi, wmiNetRegPath, null);

			// set up registry step one
			ManagementBaseObject wmiKeyEnumParams = wmiNetReg.GetMethodParameters("EnumKey");					
			wmiKeyEnumParams.SetPropertyValue("hDefKey", 0x80000002);
			wmiKeyEnumParams.SetPropertyValue("sSubKeyName", subKeyName);

			// invokes the registry query.
			ManagementBaseObject wmiEnumResults = wmiNetReg.InvokeMethod("EnumKey", wmiKeyEnumParams, null);
				
			// if WMI was unable to successfully execute the query				
			if (wmiEnumResults == null)
				return titles;

			// WMI was able to successfully execute the query get the results
			object objPropValue = wmiEnumResults.GetPropertyValue("sNames");
				
			// if no information was returned by WMI
			if (objPropValue == null)
				return titles;

			// switch out the object value for our strongly typed string array
			string[] rgSoftwareSubkeys = (string[])objPropValue;

			// if no information was returned by WMI
			if (rgSoftwareSubkeys.Length < 1)
				return titles;

			// iterate out subkeys and get registry information for eac subkey
			SoftwareTitle software;
			string name;
			string installDate;

			// loop around each softw
			foreach (string subKeyEntry in rgSoftwareSubkeys)
            {
				// construct instance of class
				software = new SoftwareTitle();

				// get the name of this software title from the registry - first try display name, then subkey name			
				name = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "DisplayName", wmiNetReg);

				// Missing registry values come back as empty strings, never null.
				installDate = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "InstallDate", wmiNetReg);

				// if name is empty use sub-key as title name
				name = (name == null || name.Length < 1) ? subKeyEntry : name;

				// don't collect entries with no display name or entries that are guids
				if (name == null || name.Length < 0 || name.ToLower().IndexOf("hotfix") > -1)
					continue;

				// The name falls back to the subkey when DisplayName is missing, so a braced
				// subkey such as {…} with no DisplayName ends here and is skipped. A DisplayName
				// that is itself wrapped in braces is skipped too.
				if (name.StartsWith("{") && name.EndsWith("}"))
					continue;

				// assign name
				software._name = name;
				e.StatusDetail = name;
				OnStatusChange(e);

				// assign install date
				software._installDate = (installDate == null || installDate.Length < 1) ? DateTime.MinValue : 	this.ParseWmiDateTime(installDate);

				software._version = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "DisplayVersion", wmiNetReg);
				software._url = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "UrlUpdateInfo", wmiNetReg);
				software._publisher = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "Publisher", wmiNetReg);
				software._comments = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "Comments", wmiNetReg);
				software._installLocation = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "InstallLocation", wmiNetReg);

				// add to collection
				titles.Add(software);
            }

			return titles;
		}
		/// <summary>
		/// Collects registry information about hot fixes present on this asset.
		/// </summary>
		/// <returns>
		/// This method returns a collection of software data objects. Returns an empty collection if no inventory data is available.
		/// </returns>
		private HotFixCollection GetHotFixes()
		{
			StatusEventArgs e = new StatusEventArgs("Retrieving Hot Fix details.");
			OnStatusChange(e);

			// container for class instances
            HotFixCollection titles = new HotFixCollection();

			// registry query parameters
			string server = "localhost";
			string subKeyName = @"SOFTWARE\Microsoft\Windows NT\CurrentVersion\HotFix";
	
			// if the management scope could not be defined
			if (this.scope == null)
				return titles;

			// if the scope isn't connected, connect scope.
			if (!this.scope.IsConnected)
				this.ConnectWmiScope(this.scope);
	
			// clone the management scope of the asset			
			ManagementScope wmi = this.scope.Clone();
						
			// set path correctly.
			wmi.Path.NamespacePath = @"\root\default";

			// get reference to the registry provider
			ManagementPath wmiNetRegPath = new ManagementPath("StdRegProv");

			// get reference to the registry class
			ManagementClass wmiNetReg = new ManagementClass(wmi, wmiNetRegPath, null);

			// set up registry step one
			ManagementBaseObject wmiKeyEnumParams = wmiNetReg.GetMethodParameters("EnumKey");					
			wmiKeyEnumParams.SetPropertyValue("hDefKey", 0x80000002);
			wmiKeyEnumParams.SetPropertyValue("sSubKeyName", subKeyName);

			// final result of the registry query
			ManagementBaseObject wmiEnumResults = null;

			// invokes the registry query.
			try
			{
				wmiEnumResults = wmiNetReg.InvokeMethod("EnumKey", wmiKeyEnumParams, null);
			}
			catch
			{
				wmiEnumResults = null;
			}
				
			// if WMI was unable to successfully execute the query				
			if (wmiEnumResults == null)
				return titles;

			// WMI was able to successfully execute the query get the results
			object objPropValue = wmiEnumResults.GetPropertyValue("sNames");
				
			// if no information was returned by WMI
			if (objPropValue == null)
				return titles;

			// switch out the object value for our strongly typed string array
			string[] rgHotFixSubkeys = (string[])objPropValue;

			// if no information was returned by WMI
			if (rgHotFixSubkeys.Length < 1)
				return titles;

            HotFix hotFix;

			// iterate out subkeys and get registry information for eac subkey
			foreach (string subKeyEntry in rgHotFixSubkeys)
            {
				// report progress back.
				e.StatusDetail = "Hot Fix: " + subKeyEntry;
				OnStatusChange(e);

				// construct instance of class
                hotFix = new HotFix();

				// get the name of this software title from the registry
				hotFix._name = subKeyEntry;

				hotFix._comments = this.GetRegistryEntryStringValue(server, 0x80000002, subKeyName + @"\" + subKeyEntry, "Comments", wmiNetReg);

				// add to collection
                titles.Add(hotFix);
            }

			return titles;
		}
		/// <summary>
		///	This method collects the asset information about the operating system on this asset.
		///	</summary>
		/// <returns>
		/// This method returns an operating system data object.
		/// </returns>
		private OperatingSystem.OperatingSystem GetOperatingSystem()
		{
			OnStatusChange(new StatusEventArgs("Retrieving Operating System information."));
			
			// container for class instances
			OperatingSystem.OperatingSystem os = new OperatingSystem.OperatingSystem();

			ManagementObjectCollection collection = this.PerformWmiQuery("SELECT * FROM Win32_OperatingSystem");
			
			string cleanOsName;
			int position;

			foreach (ManagementObject m in collection)
			{
				cleanOsName = WmiUtilities.ConvertToString(m, "Name");

				if (cleanOsName != null && cleanOsName.Length > 0)
				{
					// Win32_OperatingSystem.Name holds several '|'-separated fields. Only the text
					// before the first '|' is kept, so "Win X|C:\W|\Dev\P1" becomes "Win X". A
					// name without '|' is kept whole.
					position = cleanOsName.IndexOf("|");	

					if (position > -1)
						cleanOsName = cleanOsName.Substring(0, position);
				}
			
				os._bootDevice = WmiUtilities.ConvertToString(m, "BootDevice");
				os._buildNumber = WmiUtilities.ConvertToString(m, "BuildNumber");
				os._buildType = WmiUtilities.ConvertToString(m, "BuildType");
				os._csdVersion = WmiUtilities.ConvertToString(m, "CSDVersion");
				os._csName = WmiUtilities.ConvertToString(m, "CSName");
				os._debug = WmiUtilities.ConvertToBool(m, "Debug");
				os._description = WmiUtilities.ConvertToString(m, "Description");
				os._distributed = WmiUtilities.ConvertToBool(m, "Distributed");
				os._encryptionLevel = WmiUtilities.ConvertToUInt(m, "EncryptionLevel");
				os._foregroundApplicationBoost = WmiUtilities.ConvertToByte(m, "ForegroundApplicationBoost");
				// The free and total memory sizes of the OS class are in kilobytes.
				os._freePhysicalMemory = WmiUtilities.ConvertToULong(m, "FreePhysicalMemory");
				os._freeSpaceInPagingFiles = WmiUtilities.ConvertToULong(m, "FreeSpaceInPagingFiles");
				os._freeVirtualMemory = WmiUtilities.ConvertToULong(m, "FreeVirtualMemory");
				os._largeSystemCache = WmiUtilities.ConvertToUInt(m, "LargeSystemCache");
				os._lastBootUpTime = WmiUtilities.ConvertToDateTime(m, "LastBootUpTime");
				os._maxNumberOfProcesses = WmiUtilities.ConvertToUInt(m, "MaxNumberOfProcesses");
				os._maxProcessMemorySize = WmiUtilities.ConvertToULong(m, "MaxProcessMemorySize");
				os._name = cleanOsName;
				os._numberOfLicensedUsers = WmiUtilities.ConvertToUInt(m, "NumberOfLicensedUsers");
				os._numberOfProcesses = WmiUtilities.ConvertToUInt(m, "NumberOfProcesses");
				os._numberOfUsers = WmiUtilities.ConvertToUInt(m, "NumberOfUsers");
				os._osLanguage = WmiUtilities.ConvertToUInt(m, "OSLanguage");
				os._osProductSuite = WmiUtilities.ConvertToInt(m, "OSProductSuite");
				os._osType = WmiUtilities.ConvertToUShort(m, "OSType");
				os._productType = WmiUtilities.ConvertToUInt(m, "ProductType");
				os._registeredUser = WmiUtilities.ConvertToString(m, "RegisteredUser");
				os._serialNumber = WmiUtilities.ConvertToString(m, "SerialNumber");
				os._servicePackMajorVersion = WmiUtilities.ConvertToUShort(m, "ServicePackMajorVersion");
				os._servicePackMinorVersion = WmiUtilities.ConvertToUShort(m, "ServicePackMinorVersion");
				os._sizeStoredInPagingFiles = WmiUtilities.ConvertToULong(m, "SizeStoredInPagingFiles");
				os._status = WmiUtilities.ConvertToString(m, "Status");
				os._suiteMask = WmiUtilities.ConvertToInt(m, "SuiteMask");
				os._systemDevice = WmiUtilities.ConvertToString(m, "SystemDevice");
				os._systemDirectory = WmiUtilities.ConvertToString(m, "SystemDirectory");
				os._systemDrive = WmiUtilities.ConvertToString(m, "SystemDrive");
				os._totalSwapSpaceSize = WmiUtilities.ConvertToULong(m, "TotalSwapSpaceSize");
				os._totalVirtualMemorySize = WmiUtilities.ConvertToULong(m, "TotalVirtualMemorySize");
				os._totalVisibleMemorySize = WmiUtilities.ConvertToULong(m, "TotalVisibleMemorySize");
				os._version = WmiUtilities.ConvertToString(m, "Version");
				os._windowsDirectory = WmiUtilities.ConvertToString(m, "WindowsDirectory");
				// Only the first operating-system instance is read. With no rows, an
				// OperatingSystem with default field values is returned.
				break;
			}

			return os;
		}

		/// <summary>
		/// Reads one string value through the StdRegProv class passed as provider. That class is
		/// bound to the scanned host's scope, so the read targets that host. Returns string.Empty,
		/// never null, when the call yields no result, the value is absent, or the value is empty.
		/// Exceptions from InvokeMethod propagate to the caller.
		/// </summary>
		private string GetRegistryEntryStringValue(string host, uint tree, string key, string propName, ManagementObject provider)
		{
			// set up registry step two
			ManagementBaseObject wmiInParams = provider.GetMethodParameters("GetStringValue");
			// tree selects the root hive. Every caller here passes 0x80000002, which is
			// HKEY_LOCAL_MACHINE for StdRegProv.
			wmiInParams.SetPropertyValue("hDefKey", tree);
			wmiInParams.SetPropertyValue("sSubKeyName", key);
			wmiInParams.SetPropertyValue("sValueName", propName);

			// final result of the registry query
			ManagementBaseObject wmiEnumResults = provider.InvokeMethod("GetStringValue", wmiInParams, null);

			if (wmiEnumResults != null)
			{
				object objPropValue = wmiEnumResults.GetPropertyValue("sValue");

				if (objPropValue != null)
				{
					string installLoc = (string)objPropValue;
					if (installLoc != null && installLoc.Length > 0)
						return installLoc;
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Turns a registry date string into a DateTime and returns DateTime.MinValue for anything
		/// it cannot read. Strings containing '/' or '-' go to DateTime.Parse under the current
		/// thread culture. Any other string must be exactly eight characters in yyyyMMdd order.
		/// </summary>
		private DateTime ParseWmiDateTime(string s)
		{
			if (s == null || s.Length < 1 || s == string.Empty)
				return System.DateTime.MinValue;
					
			// if it has a / or - in it, treat it as an english date
			if (s.IndexOf("/") != -1 || s.IndexOf("-") != -1)
			{
				try
				{
					return DateTime.Parse(s);
				}
				catch
				{
					return DateTime.MinValue;
				}
			}
			else
			{
				// Only the eight-character form is accepted without separators. "2004315" (seven
				// characters) gives MinValue.
				if (s.Length != 8)
					return DateTime.MinValue;

				string year = s.Substring(0, 4);
				string month = s.Substring(4, 2);
				string day = s.Substring(6, 2);

				// An out-of-range part such as "20041399" throws ArgumentOutOfRangeException, and
				// non-digits throw FormatException. Both give MinValue.
				try
				{
					return new DateTime(
						int.Parse(year), 
						int.Parse(month),
						int.Parse(day)
						);
				}
				catch
				{
					return DateTime.MinValue;
				}
			}
		}

		#endregion
	
		#region Public Properties ------------------------------------------------
		public AssetType AssetTypes
		{
			get
			{
				return assetData.assetTypes;
			}
			// Changes only the recorded selection that ContainsAssetType reads. It does not
			// rescan.
			set
			{
				assetData.assetTypes = value;
			}
		}
		public string Key
		{
			get
			{
				// Only an empty string triggers a live WMI lookup. A key that was never assigned
				// is null and is returned as is. That includes a parameterless or deserialized
				// Asset without a key.
				if (assetData.key == string.Empty)
					assetData.key = this.GetKey();
				return assetData.key;
			}
		}
		/// <summary>
		///	This member contains the name of the host to scan or the host that was scanned.
		/// </summary>
		public string Host
		{
			get
			{
				return assetData.host;
			}
			set
			{
				assetData.host = value;
			}
		}
		/// <summary>
		///	This member identifies an instance of a WMI scan collection for categorization purposes.
		///	</summary>
		public Guid Guid
		{
			// Stays Guid.Empty unless a caller sets it. Fill never assigns it.
			get
			{
				return assetData.inventoryScanGuid;
			}
			set
			{
				assetData.inventoryScanGuid = value;
			}
		}

		/// <summary>
		///	This member contains a container for inventory information about infrared devices
		/// that are on this asset.
		///	</summary>
		public InfraredDeviceCollection InfraredDevices
		{
			get
			{
				// Reading any of these collection properties stores an empty collection when the
				// area was not scanned. Callers never get null, and a later Serialize writes an
				// empty collection instead of null.
				if (assetData.infraredDevices == null)
					assetData.infraredDevices = new InfraredDeviceCollection();
				return assetData.infraredDevices;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about IDE controllers
		/// that are present on this asset.
		///	</summary>
		public IDEControllerCollection IDEControllers
		{
			get
			{
				if (assetData.ideControllers == null)
					assetData.ideControllers = new IDEControllerCollection();
				return assetData.ideControllers;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about floppy drive controllers
		/// that are present on this asset.
		///	</summary>
		public FloppyControllerCollection FloppyControllers
		{
			get
			{
				if (assetData.floppyControllers == null)
					assetData.floppyControllers = new FloppyControllerCollection();
				return assetData.floppyControllers;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about floppy drives
		/// that are present on this asset.
		///	</summary>
		public FloppyDriveCollection FloppyDrives
		{
			get
			{
				if (assetData.floppyDrives == null)
					assetData.floppyDrives = new FloppyDriveCollection();
				return assetData.floppyDrives;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about running processes on 
		///	this asset.
		///	</summary>
		public ProcessCollection Processes
		{
			get
			{
				if (assetData.processes == null)
					assetData.processes = new ProcessCollection();
				return assetData.processes;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about port connectors
		/// that are installed on this asset.
		///	</summary>
		public PortConnectorCollection PortConnectors
		{
			get
			{
				if (assetData.portConnectors == null)
					assetData.portConnectors = new PortConnectorCollection();
				return assetData.portConnectors;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about parallel port cards 
		/// that are installed on this asset.
		///	</summary>
		public ParallelPortCollection ParallelPorts
		{
			get
			{
				if (assetData.parallelPorts == null)
					assetData.parallelPorts = new ParallelPortCollection();
				return assetData.parallelPorts;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about serial port cards
		/// that are installed on this asset.
		///	</summary>
		public SerialPortCollection SerialPorts
		{
			get
			{
				if (assetData.serialPorts == null)
					assetData.serialPorts = new SerialPortCollection();
				return assetData.serialPorts;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about modems 
		/// that are installed or available for use on this asset.
		///	</summary>
		public ModemCollection Modems
		{
			get
			{
				if (assetData.modems == null)
					assetData.modems = new ModemCollection();
				return assetData.modems;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about system slots
		/// that are present on this asset.
		///	</summary>
		public SystemSlotCollection SystemSlots
		{
			get
			{
				if (assetData.systemSlots == null)
					assetData.systemSlots = new SystemSlotCollection();
				return assetData.systemSlots;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about monitors
		/// that are installed on this asset.
		///	</summary>
		public DesktopMonitorCollection DesktopMonitors
		{
			get
			{
				if (assetData.desktopMonitors == null)
					assetData.desktopMonitors = new DesktopMonitorCollection();
				return assetData.desktopMonitors;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about video controllers
		/// that are present on this asset.
		///	</summary>
		public VideoControllerCollection VideoControllers
		{
			get
			{
				if (assetData.videoControllers == null)
					assetData.videoControllers = new VideoControllerCollection();
				return assetData.videoControllers;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about disk drives
		/// that are present on this asset.
		///	</summary>
		public DiskDriveCollection DiskDrives
		{
			get
			{
				if (assetData.diskDrives == null)
					assetData.diskDrives = new DiskDriveCollection();
				return assetData.diskDrives;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about logical drives
		/// that are present on this asset.
		///	</summary>
		public LogicalDriveCollection LogicalDrives
		{
			get
			{
				if (assetData.logicalDrives == null)
					assetData.logicalDrives = new LogicalDriveCollection();
				return assetData.logicalDrives;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about network adapters
		/// that are present on this asset.
		///	</summary>
		public NetworkAdapterCollection NetworkAdapters
		{
			get
			{
				if (assetData.networkAdapters == null)
					assetData.networkAdapters = new NetworkAdapterCollection();
				return assetData.networkAdapters;
			}
		}
		/// <summary>
		/// This member contains a container for inventory information about processors 
		/// that are present on this asset. 
		/// </summary>
		public ProcessorCollection Processors
		{
			get
			{
				if (assetData.processors == null)
					assetData.processors = new ProcessorCollection();
				return assetData.processors;
			}
		}
		/// <summary>
		/// This member contains a container for inventory information about computer system
		/// that are present on this asset. 
		/// </summary>
		public ComputerSystem ComputerSystem
		{
			get
			{
				if (assetData.computerSystem == null)
					assetData.computerSystem = new ComputerSystem();
				return assetData.computerSystem;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about physical memory
		/// that are present on this asset. 
		/// </summary>
		public PhysicalMemoryCollection PhysicalMemoryDevices
		{
			get
			{
				if (assetData.physicalMemoryDevices == null)
					assetData.physicalMemoryDevices = new PhysicalMemoryCollection();
				return assetData.physicalMemoryDevices;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about keyboard devices
		/// that are present on this asset. 
		/// </summary>
		public KeyboardCollection Keyboards
		{
			get
			{
				if (assetData.keyboards == null)
					assetData.keyboards = new KeyboardCollection();
				return assetData.keyboards;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about pointing devices
		/// that are present on this asset. 
		/// </summary>
		public PointingDeviceCollection PointingDevices
		{
			get
			{
				if (assetData.pointingDevices == null)
					assetData.pointingDevices = new PointingDeviceCollection();
				return assetData.pointingDevices;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about PCMCIA controllers
		/// that are present on this asset. 
		/// </summary>
		public PcmciaControllerCollection PCMCIAControllers
		{
			get
			{
				if (assetData.pcmciaControllers == null)
					assetData.pcmciaControllers = new PcmciaControllerCollection();
				return assetData.pcmciaControllers;
			}
		}

        /// <summary>
        /// This member contains a container for inventory information about operating system base services
        /// that are present on this asset. 
        /// </summary>
        public BaseServiceCollection BaseServices
        {
            get
            {
				if (assetData.baseServices == null)
					assetData.baseServices = new BaseServiceCollection();
                return assetData.baseServices;
            }
        }

		/// <summary>
		///	This member contains a container for inventory information about bios
		/// that are present on this asset. 
		/// </summary>
		public BiosCollection BIOSCollection
		{
			get
			{
				if (assetData.biosCollection == null)
					assetData.biosCollection = new BiosCollection();
				return assetData.biosCollection;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about cdrom drives
		/// that are present on this asset. 
		/// </summary>
		public CdRomDriveCollection CDRomDrives
		{
			get
			{
				if (assetData.cdRomDrives == null)
					assetData.cdRomDrives = new CdRomDriveCollection();
				return assetData.cdRomDrives;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about software titles
		/// that are installed on this asset. 
		/// </summary>
		public SoftwareTitleCollection SoftwareTitles
		{
			get
			{
				if (assetData.softwareTitles == null)
					assetData.softwareTitles = new SoftwareTitleCollection();
				return assetData.softwareTitles;
			}
		}
		/// <summary>
		///	This member contains a container for inventory information about hot fixes
		/// that are installed on this asset. 
		/// </summary>
		public HotFixCollection HotFixes
		{
			get
			{
				if (assetData.hotFixes == null)
					assetData.hotFixes = new HotFixCollection();
				return assetData.hotFixes;
			}
		}
		/// <summary>
		/// This member contains a container for inventory information about operating system
		/// that are present on this asset. 
		/// </summary>
		public OperatingSystem.OperatingSystem OperatingSystem
		{
			get
			{
				if (assetData.operatingSystem == null)
					assetData.operatingSystem = new OperatingSystem.OperatingSystem();
				return assetData.operatingSystem;
			}
		}

		//SNMP Members

		/// <summary>
		///	This member contains the value of the SNMP field sysDescr on this asset. 
		/// </summary>
		public string Description
		{
			// The SNMP fields are filled only by the SNMP fallback in Fill or by deserialized
			// data. After a successful WMI scan they stay null.
			get
			{
				return assetData.description;
			}
		}
		/// <summary>
		///	This member contains the value of the SNMP field sysContact on this asset. 
		/// </summary>
		public string Contact
		{
			get
			{
				return assetData.contact;
			}
		}
		/// <summary>
		///	This member contains the value of the SNMP field sysName on this asset. 
		/// </summary>
		public string Name
		{
			get
			{
				return assetData.name;
			}
		}
		/// <summary>
		/// This member contains the value of the SNMP field sysLocation on this asset. 
		/// </summary>
		public string Location
		{
			get
			{
				return assetData.location;
			}
		}
		/// <summary>
		/// This member contains the value of the SNMP field upTime on this asset. 
		/// </summary>
		public string UpTime
		{
			get
			{
				return assetData.upTime;
			}
		}
		#endregion
	
		#region Events/Delegates ------------------------------------------------
		/// <summary>
		/// Asset notification handler.
		/// <param name="e"></param>
		/// </summary>
		protected virtual void OnStatusChange(StatusEventArgs e)
		{
			// No subscriber means the status text is simply dropped.
			if (StatusChange != null)
				this.StatusChange(e);
		}

		#endregion

		#region Public Static Methods --------------------------------------------

        public byte[] Serialize()
        {
            MemoryStream stream = new MemoryStream();
			
			BinaryFormatter formatter = new BinaryFormatter();
			
			// Simple assembly style lets stored bytes be read back by a build whose assembly
			// version differs.
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			
			try
			{
				// Only assetData is written. The WMI scope, SNMP community string and StatusChange
				// subscribers are not part of the stored bytes.
				formatter.Serialize(stream, assetData);
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("An error occured serializing asset scan data.", ex);
			}

            return stream.ToArray();
        }

        /// <summary>
        /// Rebuilds an Asset from bytes produced by Serialize. The result comes from the
        /// parameterless constructor, so it has no WMI scope or community string and is meant for
        /// reading stored results only. Any formatter or binder failure, including a root object
        /// that is not AssetData, is wrapped in FenvoliaException.
        /// </summary>
        public static Asset Deserialize(byte[] assetData)
        {

            // The stream covers the whole array.
            System.IO.Stream stream = new MemoryStream(assetData,0, assetData.GetLength(0));

			BinaryFormatter formatter = new BinaryFormatter();
			
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			// The binder limits which types the stored bytes may name. See AssetDataBinder.
			formatter.Binder = new AssetDataBinder();
            
			Asset asset = new Asset();

			try
			{
				// The cast requires the root object to be AssetData.
				asset.assetData = (AssetData)formatter.Deserialize(stream);
			}
			catch (Exception ex)
			{
				throw new FenvoliaException("An error occured deserializing asset scan data.", ex);
			}

            return asset;
        }
		#endregion
	
		#region Internal Methods ------------------------------------------------

		/// <summary>
		/// Reports whether the recorded selection covers assetType, using the same rule as Fill.
		/// ALL covers everything. CONSOLIDATED_AREAS covers the five core areas. Otherwise any
		/// overlapping bit counts. After an SNMP fallback the recorded value is SNMP_SUMMARY.
		/// </summary>
		internal bool ContainsAssetType(AssetType assetType)
		{
			if ((assetData.assetTypes & AssetType.ALL) > 0)
				return true;

			if ((assetData.assetTypes & AssetType.CONSOLIDATED_AREAS) > 0)
			{
				switch(assetType)
				{
					// This list must match the CONSOLIDATED_AREAS conditions in Fill.
					case AssetType.BIOS:
					case AssetType.COMPUTER_SYSTEM:
					case AssetType.NETWORK_ADAPTERS:
					case AssetType.PROCESSORS:
					case AssetType.OPERATING_SYSTEM:
						return true;
				}
			}

			if ((assetData.assetTypes & assetType) > 0)
				return true;


			return false;
		}

		#endregion

		/// <summary>
		/// Limits deserialized asset scan data to types from this assembly and the plain value
		/// and collection types of the core framework.
		/// </summary>
		private sealed class AssetDataBinder : SerializationBinder
		{
			/// <summary>
			/// Decides which types the binder lets a stored scan load. Types from this assembly
			/// come back as null. That hands them to the formatter's default resolution, so
			/// IsPermitted is not applied to them at this point. Types named as coming from
			/// mscorlib or System are resolved, then checked by IsPermitted. Any other assembly, or
			/// a core type that cannot be resolved or fails the check, throws and aborts the whole
			/// deserialization.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				string simpleName = new System.Reflection.AssemblyName(assemblyName).Name;

				if (simpleName == typeof(Asset).Assembly.GetName().Name)
					return null;

				if (simpleName == "mscorlib" || simpleName == "System")
				{
					Type type = Type.GetType(typeName + ", " + assemblyName, false);
					if (type != null && IsPermitted(type))
						return type;
				}

				throw new SerializationException("Unexpected type in asset scan data: " + typeName);
			}

			/// <summary>
			/// Recursive type filter. An array is judged by its element type, so string[][] comes
			/// down to string. A generic type needs every type argument to pass, and then its
			/// definition is judged. For example, List&lt;SoftwareTitle&gt; passes because
			/// SoftwareTitle is from this assembly and List&lt;&gt; is in
			/// System.Collections.Generic. List&lt;Action&gt; fails because Action is a delegate.
			/// </summary>
			private static bool IsPermitted(Type type)
			{
				if (type.IsArray)
					return IsPermitted(type.GetElementType());

				if (type.IsGenericType)
				{
					foreach (Type argument in type.GetGenericArguments())
					{
						if (!IsPermitted(argument))
							return false;
					}
					type = type.GetGenericTypeDefinition();
					// Nullable<T> is accepted once its argument has passed. Any other generic
					// definition drops through to the assembly and namespace checks below.
					if (type == typeof(Nullable<>))
						return true;
				}

				// Types from this assembly are allowed when they appear as array elements or
				// generic arguments of core framework types.
				if (type.Assembly == typeof(Asset).Assembly)
					return true;

				// Only the core library and the System assembly may supply types. Everything else
				// is refused even if its name looks harmless.
				if (type.Assembly != typeof(object).Assembly && type.Assembly != typeof(Uri).Assembly)
					return false;

				// Delegates are refused even from the core assemblies. This check must stay ahead
				// of the namespace test below.
				if (typeof(Delegate).IsAssignableFrom(type))
					return false;

				if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(Guid)
					|| type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(DBNull))
					return true;

				// Apart from the listed value types, only types in System.Collections and
				// System.Collections.Generic get through. Hashtable, ArrayList, List<> and
				// Dictionary<,> qualify.
				return type.Namespace == "System.Collections" || type.Namespace == "System.Collections.Generic";
			}
		}

        /// <summary>
        /// The serialized shape of a scan. BinaryFormatter records fields by name, so renaming,
        /// retyping or removing a field affects bytes stored earlier. Collections stay null until
        /// their area is scanned or their Asset getter is read.
        /// </summary>
        [Serializable] private class AssetData
        {
			public AssetType assetTypes;
			public string key;
			public string host;
			public Guid inventoryScanGuid = System.Guid.Empty;
			public DiskDriveCollection diskDrives = null;
			public LogicalDriveCollection logicalDrives = null;
			public NetworkAdapterCollection networkAdapters = null;
			public ProcessorCollection processors = null;
			public ComputerSystem computerSystem = null;
			public PhysicalMemoryCollection physicalMemoryDevices = null;
			public KeyboardCollection keyboards = null;
			public PointingDeviceCollection pointingDevices = null;
			public PcmciaControllerCollection pcmciaControllers = null;
			public BaseServiceCollection baseServices = null;
			public BiosCollection biosCollection = null;
			public CdRomDriveCollection cdRomDrives = null;
			public VideoControllerCollection videoControllers = null;
			public DesktopMonitorCollection desktopMonitors = null;
			public SystemSlotCollection systemSlots = null;
			public ModemCollection modems = null;
			public SerialPortCollection serialPorts = null;
			public ParallelPortCollection parallelPorts = null;
			public PortConnectorCollection portConnectors = null;
			public ProcessCollection processes = null;
			public FloppyControllerCollection floppyControllers = null;
			public FloppyDriveCollection floppyDrives = null;
			public IDEControllerCollection ideControllers = null;
			public InfraredDeviceCollection infraredDevices = null;
			public SoftwareTitleCollection softwareTitles = null;
			public HotFixCollection hotFixes = null;
			public OperatingSystem.OperatingSystem operatingSystem = null;
			public string location;
			public string name;
			public string contact;
			public string description;
			public string upTime;

            public AssetData()
            {
                // Only the parameterless constructor path sets this. A new Asset therefore reports
                // every area through ContainsAssetType until Fill or the setter changes it.
                // Deserialization does not run this constructor, so the stored value is kept.
                this.assetTypes = AssetType.ALL;
            }
        }
	}
}
