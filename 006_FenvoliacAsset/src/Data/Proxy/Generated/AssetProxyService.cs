/*
 * Stores one asset and everything collected about it through a chain of stored procedure calls.
 * Insert first writes the asset row with INSERT_ASSET and reads the new identifier from the
 * procedure's return value. It then passes that identifier to one proxy per child set, covering
 * asset types, hardware devices, services, software, hot fixes and the operating system, and each
 * proxy is created and disposed around its own call. Command parameters live on the inherited das
 * object, so they are cleared after each execute before the next command is built. An exception
 * anywhere in the chain turns the result into -1.
 */
using System;
using System.Data;
using Fenvolia.Data.Access;
using cAssetSchema = Fenvolia.cAsset.Facade.Schema;

namespace Fenvolia.cAsset.Data.Proxy.Generated
{
	/// <summary>
	/// This class represents a Proxy class for the ASSET table in ASP_ASSET database.
	/// </summary>
	internal class AssetProxyService :
		DataProxyService
	{
		#region constructor(s)

		public AssetProxyService()
			: base()
		{ }

		#endregion

		/// <summary>
		/// Returns one of three things: the positive identifier of the new asset row, the
		/// non-positive value the procedure returned when it created no row, or -1 when any step
		/// throws. For example, a return of 57 is written with the asset types and then handed to
		/// every child proxy. A return of 0 comes straight back with nothing else written.
		/// </summary>
		public int Insert(cAssetSchema.Asset item)
		{
			int newIdentifier = 0;

			try
			{
				das.AddParameter("@KEY_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Key);
				das.AddParameter("@HOST_STRING", ParameterDirection.Input, ParameterType.String, 4000, item.Host);
				das.AddParameter("@GUID", ParameterDirection.Input, ParameterType.Guid, 16, item.Guid);
				// Name, Contact, Location and Description send DBNull when null or empty, so an
				// empty string is stored as a database null. Key and Host are passed as given.
				das.AddParameter("@NAME", ParameterDirection.Input, ParameterType.String, 255, string.IsNullOrEmpty(item.Name) ? (object)DBNull.Value : (object)item.Name);
				das.AddParameter("@CONTACT", ParameterDirection.Input, ParameterType.String, 255, string.IsNullOrEmpty(item.Contact) ? (object)DBNull.Value : (object)item.Contact);
				das.AddParameter("@LOCATION", ParameterDirection.Input, ParameterType.String, 255, string.IsNullOrEmpty(item.Location) ? (object)DBNull.Value : (object)item.Location);
				das.AddParameter("@DESCRIPTION", ParameterDirection.Input, ParameterType.String, -1, string.IsNullOrEmpty(item.Description) ? (object)DBNull.Value : (object)item.Description);
				das.AddParameter("@return", ParameterDirection.ReturnValue, ParameterType.Integer, 4);

				das.Execute(CommandType.StoredProcedure, "INSERT_ASSET");
				// The identifier is taken from the ReturnValue parameter added last, not from a
				// result set.
				das.GetParameterValue("@return", out newIdentifier);
				das.ClearParameters();

				// A non-positive identifier stops here, so no child rows are written without a
				// parent asset identifier.
				if (newIdentifier <= 0) return newIdentifier;

				using (var assetTypes = new AssetTypeProxyService())
					assetTypes.Insert(newIdentifier, item.AssetTypes);

				// Only when the asset types equal SNMP_SUMMARY exactly are the type rows the last
				// thing written; every hardware and software set below is then skipped.
				if (item.AssetTypes == cAssetSchema.AssetType.SNMP_SUMMARY)
					return newIdentifier;

				// Each child set is written in turn under the new identifier. The per-item proxies
				// for base services, BIOS entries and CD-ROM drives catch their own exceptions and
				// return -1, and the collection proxies discard that value. A failed row of theirs
				// therefore never reaches the catch below, and the remaining sets are still
				// written.
				using (var infraredDevices = new InfraredDeviceCollectionProxyService ())
					infraredDevices.Insert(newIdentifier, item.InfraredDevices);

				using (var ideControllers = new IDEControllerCollectionProxyService ())
					ideControllers.Insert(newIdentifier, item.IDEControllers);

				using (var floppyControllers = new FloppyControllerCollectionProxyService ())
					floppyControllers.Insert(newIdentifier, item.FloppyControllers);

				using (var floppyDrives = new FloppyDriveCollectionProxyService ())
					floppyDrives.Insert(newIdentifier, item.FloppyDrives);

				using (var processes = new ProcessCollectionProxyService ())
					processes.Insert(newIdentifier, item.Processes);

				using (var portConnectors = new PortConnectorCollectionProxyService ())
					portConnectors.Insert(newIdentifier, item.PortConnectors);

				using (var parallelPorts = new ParallelPortCollectionProxyService ())
					parallelPorts.Insert(newIdentifier, item.ParallelPorts);

				using (var serialPorts = new SerialPortCollectionProxyService ())
					serialPorts.Insert(newIdentifier, item.SerialPorts);

				using (var modems = new ModemCollectionProxyService ())
					modems.Insert(newIdentifier, item.Modems);

				using (var systemSlots = new SystemSlotCollectionProxyService ())
					systemSlots.Insert(newIdentifier, item.SystemSlots);

				using (var desktopMonitors = new DesktopMonitorCollectionProxyService ())
					desktopMonitors.Insert(newIdentifier, item.DesktopMonitors);

				using (var videoControllers = new VideoControllerCollectionProxyService ())
					videoControllers.Insert(newIdentifier, item.VideoControllers);

				using (var diskDrives = new DiskDriveCollectionProxyService ())
					diskDrives.Insert(newIdentifier, item.DiskDrives);

				using (var logicalDrives = new LogicalDriveCollectionProxyService ())
					logicalDrives.Insert(newIdentifier, item.LogicalDrives);

				using (var networkAdapters = new NetworkAdapterCollectionProxyService ())
					networkAdapters.Insert(newIdentifier, item.NetworkAdapters);

				using (var processors = new ProcessorCollectionProxyService ())
					processors.Insert(newIdentifier, item.Processors);

				using (var computerSystem = new ComputerSystemProxyService ())
					computerSystem.Insert(newIdentifier, item.ComputerSystem);

				using (var physicalMemoryDevices = new PhysicalMemoryCollectionProxyService ())
					physicalMemoryDevices.Insert(newIdentifier, item.PhysicalMemoryDevices);

				using (var keyboards = new KeyboardCollectionProxyService ())
					keyboards.Insert(newIdentifier, item.Keyboards);

				using (var pointingDevices = new PointingDeviceCollectionProxyService ())
					pointingDevices.Insert(newIdentifier, item.PointingDevices);

				using (var pcmciaControllers = new PcmciaControllerCollectionProxyService ())
					pcmciaControllers.Insert(newIdentifier, item.PCMCIAControllers);

				using (var baseServices = new BaseServiceCollectionProxyService ())
					baseServices.Insert(newIdentifier, item.BaseServices);

				using (var biosCollection = new BiosCollectionProxyService ())
					biosCollection.Insert(newIdentifier, item.BIOSCollection);

				using (var cdRomDrives = new CdRomDriveCollectionProxyService ())
					cdRomDrives.Insert(newIdentifier, item.CDRomDrives);

				using (var softwareTitles = new SoftwareTitleCollectionProxyService ())
					softwareTitles.Insert(newIdentifier, item.SoftwareTitles);

				using (var hotFixes = new HotFixCollectionProxyService ())
					hotFixes.Insert(newIdentifier, item.HotFixes);

				using (var operatingSystem = new OperatingSystemProxyService ())
					operatingSystem.Insert(newIdentifier, item.OperatingSystem);

			}
			catch (Exception) { return -1; }
			finally { das.ClearParameters(); }

			// This is reached only after every child set has been written. An exception partway
			// through returns -1 from the catch instead, and this method does nothing to rows
			// written before it.
			return newIdentifier;
		}


	}
}
