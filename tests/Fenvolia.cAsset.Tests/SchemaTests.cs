/*
 * Checks how hardware, software and operating system schema objects turn raw scanned values into
 * display text, and how a whole scanned asset round-trips through its byte form. Raw values are
 * written straight into private fields with Scanned.Fill in place of a live scan, then read back
 * through each property's Caption, Text and Value. The code-mapping tests show that a single
 * unmapped code shows as its number, while an unmapped entry in a list is left out. The last test
 * needs a reachable SQL Server: it drops and recreates a scratch database, then builds a one-table
 * schema in it to check decimal precision.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;
using Fenvolia.cAsset.Facade.Schema;
using Fenvolia.cAsset.Facade.Schema.Hardware;
using Fenvolia.cAsset.Facade.Schema.Software;
using Fenvolia.cAsset.Utilities;
using Fenvolia.Exceptions;
using OS = Fenvolia.cAsset.Facade.Schema.OperatingSystem;

namespace Fenvolia.cAsset.Tests
{
	public class SchemaTests
	{
		[Fact]
		public void AMemoryModuleIsDescribedThroughItsPropertyAttributes()
		{
			// Capacity is given in bytes: 8589934592 is 8 × 1024³, which the text shows as 8 GB.
			PhysicalMemory memory = Scanned.Fill(new PhysicalMemory(),
				"_bankLabel", "BANK 0",
				"_capacity", 8589934592UL,
				"_memoryType", (ushort)24,
				"_formFactor", (ushort)8,
				"_typeDetail", 128);

			Assert.Equal("Capacity", memory.Capacity.Caption);
			Assert.Equal("8 GB", memory.Capacity.Text);
			Assert.Equal(8589934592UL, memory.Capacity.Value);
			Assert.Equal("DDR3", memory.MemoryType.Text);
			Assert.Equal("DIMM", memory.FormFactor.Text);
			Assert.Equal("Synchronous", memory.TypeDetail.Text);
			Assert.Equal("BANK 0", memory.BankLabel.Text);
		}

		[Fact]
		public void CodesWithoutAMappingShowTheRawNumber()
		{
			// Code 5 has a mapping and shows its name; 99 has none, so its text is just the
			// number.
			VideoController video = Scanned.Fill(new VideoController(), "_videoArchitecture", (ushort)5, "_videoMemoryType", (ushort)99);

			Assert.Equal("VGA", video.VideoArchitecture.Text);
			Assert.Equal("99", video.VideoMemoryType.Text);
		}

		[Fact]
		public void ArrayAndBitMappedPropertiesListEachEntry()
		{
			// The connector list holds three codes and the last has no mapping, so it is dropped
			// rather than shown raw as a single code would be.
			PortConnector port = Scanned.Fill(new PortConnector(), "_connectorType", new ushort[] { 21, 39, 500 }, "_portType", (ushort)16);
			// 0x110 sets two bits, 0x10 and 0x100, and each set bit adds one entry to the text,
			// joined by an HTML line break.
			OS.OperatingSystem os = Scanned.Fill(new OS.OperatingSystem(), "_suiteMask", 0x110, "_productType", 3U);

			// Entries past the list are left out.
			Assert.Equal("DB-9<br>RJ45", port.ConnectorType.Text);
			Assert.Equal("USB", port.PortType.Text);
			Assert.Equal("Terminal Services<br>Single User", os.SuiteMask.Text);
			Assert.Equal("Server", os.ProductType.Text);
		}

		[Fact]
		public void UnitsScaleSizesAndSuffixSpeeds()
		{
			// 1610612736 bytes is 1.5 × 1024³, shown with its fraction as 1.5 GB, and a true bool
			// shows as Yes.
			LogicalDrive drive = Scanned.Fill(new LogicalDrive(), "_size", 1610612736UL, "_mediaType", 12U, "_compressed", true);
			// The clock speed only gets a unit suffix, while the cache size of 2048 is taken as
			// kilobytes and scaled to 2 MB.
			Processor cpu = Scanned.Fill(new Processor(), "_maxClockSpeed", 3400U, "_l2CacheSize", 2048U, "_architecture", (ushort)9);
			// Free memory is also counted in kilobytes: 2048 becomes 2 MB.
			OS.OperatingSystem os = Scanned.Fill(new OS.OperatingSystem(), "_freePhysicalMemory", 2048UL);

			Assert.Equal("1.5 GB", drive.Size.Text);
			Assert.Equal("Fixed hard disk media", drive.MediaType.Text);
			Assert.Equal("Yes", drive.Compressed.Text);
			Assert.Equal("3400 MHz", cpu.MaxClockSpeed.Text);
			Assert.Equal("2 MB", cpu.L2CacheSize.Text);
			Assert.Equal("x64", cpu.Architecture.Text);
			Assert.Equal("2 MB", os.FreePhysicalMemory.Text);
		}

		[Fact]
		public void AStoredScanIsReadBackWithItsHardwareAndServices()
		{
			Asset scanned = new Asset();
			scanned.Host = "pc-07";
			// The AssetTypes flags mark which areas were scanned, and the round trip must return
			// the same flags.
			scanned.AssetTypes = AssetType.VIDEO_CONTROLLERS | AssetType.NETWORK_ADAPTERS | AssetType.BASE_SERVICES | AssetType.DISK_DRIVES;
			scanned.VideoControllers.Add(Scanned.Fill(new VideoController(), "_name", "Display", "_adapterRAM", 268435456U, "_driverDate", new DateTime(2020, 2, 3)));
			NetworkAdapter adapter = Scanned.Fill(new NetworkAdapter(), "_macAddress", "00:11:22:33:44:55", "_netConnectionStatus", (ushort)2);
			// The configuration hangs off the adapter, so it has to be written and read as part of
			// its parent.
			adapter.Configuration = Scanned.Fill(new NetworkAdapterConfiguration(), "_ipAddress", new string[] { "10.1.2.3" }, "_dnsHostName", "pc-07");
			scanned.NetworkAdapters.Add(adapter);
			scanned.BaseServices.Add(Scanned.Fill(new BaseService(), "_displayName", "Print Spooler", "_started", true));
			DiskDrive disk = new DiskDrive();
			// A partition inside a disk checks that nested lists survive too; 1073741824 bytes is
			// 1024³, shown as 1 GB.
			disk.Partitions.Add(Scanned.Fill(new DiskPartition(), "_size", 1073741824UL, "_bootable", true));
			scanned.DiskDrives.Add(disk);

			// An instance Serialize and the static Deserialize make the round trip.
			Asset loaded = Asset.Deserialize(scanned.Serialize());

			Assert.Equal("pc-07", loaded.Host);
			Assert.Equal(scanned.AssetTypes, loaded.AssetTypes);
			Assert.Equal("256 MB", loaded.VideoControllers[0].AdapterRAM.Text);
			Assert.Equal(new DateTime(2020, 2, 3), loaded.VideoControllers[0].DriverDate.Value);
			Assert.Equal("Connected", loaded.NetworkAdapters[0].NetConnectionStatus.Text);
			Assert.Equal("10.1.2.3", loaded.NetworkAdapters[0].Configuration.IpAddress.Text);
			Assert.Equal("pc-07", loaded.NetworkAdapters[0].Configuration.DnsHostName.Text);
			Assert.Equal("Print Spooler", loaded.BaseServices[0].DisplayName.Text);
			Assert.Equal("Yes", loaded.BaseServices[0].Started.Text);
			Assert.Equal("1 GB", loaded.DiskDrives[0].Partitions[0].Size.Text);
			// Areas that were not scanned come back empty, not null.
			Assert.Equal(0, loaded.Modems.Count);
		}

		[Fact]
		public void BytesThatAreNoScanAreRefused()
		{
			// Four arbitrary bytes are not a stored scan, and Deserialize raises the library
			// exception rather than returning a partial asset.
			Assert.Throws<FenvoliaException>(() => Asset.Deserialize(new byte[] { 1, 2, 3, 4 }));
		}

		[Fact]
		public void ADecimalColumnAddedToTheSchemaKeepsItsFraction()
		{
			// The string ends with an empty catalog name, so each connection below appends the
			// database it opens: master first, then the scratch one.
			const string Server = "Data Source=127.0.0.1,1433;User ID=sa;Password=StandIn!2024;Pooling=false;Initial Catalog=";
			DataSet schema = new DataSet();
			DataTable table = schema.Tables.Add("CLOCK_SPEEDS");
			table.Columns.Add("ID", typeof(int));
			table.Columns.Add("SPEED", typeof(decimal));
			using (SqlConnection master = new SqlConnection(Server + "master"))
			using (SqlCommand command = master.CreateCommand())
			{
				master.Open();
				// Any database left from an earlier run is dropped first, so the schema is always
				// created in an empty one.
				command.CommandText = "IF DB_ID('cAssetSchema') IS NOT NULL DROP DATABASE [cAssetSchema]; CREATE DATABASE [cAssetSchema]";
				command.ExecuteNonQuery();
			}

			// CreateSchema is handed an unopened connection to the new database together with the
			// in-memory table definition.
			SqlUtilities.CreateSchema(new SqlConnection(Server + "cAssetSchema"), schema);

			using (SqlConnection connection = new SqlConnection(Server + "cAssetSchema"))
			using (SqlCommand command = connection.CreateCommand())
			{
				connection.Open();
				// A SQL decimal column with no scale would round 2.75 to 3, so reading back 2.75
				// shows that the created column kept a scale.
				command.CommandText = "INSERT INTO [CLOCK_SPEEDS] ([ID], [SPEED]) VALUES (1, 2.75); SELECT [SPEED] FROM [CLOCK_SPEEDS]";
				Assert.Equal(2.75m, (decimal)command.ExecuteScalar());
			}
		}
	}
}
