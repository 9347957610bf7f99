using System;
using System.Linq;
using System.Reflection;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cAsset.Facade.Schema;
using Asset = Fenvolia.cAsset.Facade.Schema.Asset;
using Fenvolia.cAsset.Framework.Scanners;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Scans and saved views that go in and come back as the code hands them, through the calls
	/// that the program makes: a scan's GUID and its serialized form, a view's serialized query and a
	/// portal component's second parameter.
	/// </summary>
	public class ScanAndViewRoundTripTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public ScanAndViewRoundTripTests(AgentDatabase db)
		{
			this.db = db;
			Assert.True(db.Manager.LoadConfiguration());
		}

		// A workstation as the WMI scanner leaves it: its key, its computer system (fields set by
		// name, as Asset.Get... sets them; WMI is not here) and the scan's GUID.
		private static Asset Workstation(string name)
		{
			Asset asset = new Asset();
			asset.Host = name;
			asset.Guid = Guid.NewGuid();
			Set(typeof(Asset).GetField("assetData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(asset), "key", name);
			asset.AssetTypes = Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM | Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM;
			Set(asset.ComputerSystem, "_name", name, "_oemStringArray", new string[0], "_roles", new[] { "LM_Workstation" },
				"_supportContactDescription", new string[0], "_systemStartupOptions", new string[0]);
			return asset;
		}

		private static void Set(object item, params object[] fieldsAndValues)
		{
			for (int i = 0; i < fieldsAndValues.Length; i += 2)
			{
				item.GetType().GetField((string)fieldsAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(item, fieldsAndValues[i + 1]);
			}
		}

		[Fact]
		public void A_scan_written_by_the_scanners_writer_is_in_cAsset_with_its_guid()
		{
			Asset asset = Workstation("WS-SCAN-01");
			Set(asset.OperatingSystem, "_serialNumber", "OS-SERIAL-01", "_lastBootUpTime", DateTime.Today);

			ScanWriter.Write(asset);

			using (InventoryScanProxyService proxy = new InventoryScanProxyService())
			{
				// The scan in the list as the asset pages show it: its key, machine name and operating system's serial.
				InventoryScanStub stub = proxy.GetFilteredScans(new string[0]).Cast<InventoryScanStub>().Single(s => s.Guid == asset.Guid);
				Assert.Equal(new[] { "WS-SCAN-01", "WS-SCAN-01", "OS-SERIAL-01" }, new[] { stub.ScanKey, stub.ComputerName, stub.SerialNumber });
				// The stored scan, as the asset scan results page reads it.
				InventoryScanHistory stored = proxy.GetHistoricalScan(proxy.GetHistoryForScan(stub.Identifier).Single().Identifier);
				Assert.Equal(asset.Guid, stored.Asset.Guid);
				Assert.Equal("WS-SCAN-01", stored.Asset.ComputerSystem.Name.Text);
			}
		}

		[Fact]
		public void A_scan_saved_as_the_asset_page_saves_it_reads_back()
		{
			Asset asset = Workstation("WS-SCAN-02");
			int rep = Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'"));

			int id;
			using (DynamicAssetScanProxyService proxy = new DynamicAssetScanProxyService())
			{
				id = proxy.SaveScan(asset, DateTime.Now, rep);
			}

			DynamicScan scan = DynamicScanService.Get(id, new DynamicScanLoadSpan(true));
			Assert.Equal("WS-SCAN-02", scan.AssetData.Host);
			Assert.Equal(asset.Guid, scan.AssetData.Guid);
		}

		[Fact]
		public void A_saved_view_and_a_portal_components_parameter_read_back_as_they_were_handed()
		{
			string serialized = "<Query BaseView=\"vwIncidents\"><Filter Column=\"STATUS\" Condition=\"Is\">Open</Filter></Query>" + new string(' ', 5000) + ".";
			Query view = new Query();
			view.ViewName = "vwIncidents";
			view.BaseViewName = "vwIncidents";
			view.DisplayName = "Open incidents";
			view.ModifiedDate = DateTime.Now;
			view.Module = QueryEngineModule.Incidents;
			view.Query = serialized;
			QueryService.Save(view);
			// Disabled as QueryPicker does it, which writes only the flag and the date.
			Query picked = new Query(view.Identifier);
			picked.Enabled = false;
			picked.ModifiedDate = DateTime.Now;
			QueryService.Save(picked, false);

			Query read = QueryService.Get(view.Identifier, new QueryLoadSpan(true));
			Assert.Equal(serialized, read.Query);
			Assert.False(read.Enabled);

			int rep = Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'"));
			PortalComponent component = new PortalComponent();
			component.SupportRepresentative = new SupportRepresentative(rep);
			component.Type = PortalComponentType.QueryViewer;
			component.Name = "Open incidents";
			component.Parameter_1 = view.Identifier.ToString();
			component.Parameter_2 = serialized;
			PortalComponentService.Save(component);
			Assert.Equal(serialized, PortalComponentService.Get(component.Identifier, new PortalComponentLoadSpan(true)).Parameter_2);
		}

		[Fact]
		public void A_conditional_join_written_and_rebuilt_keeps_its_condition()
		{
			// A custom field's join as the query designer makes it.
			QueryJoin join = new QueryJoin { ChildAlias = "t3", ChildTable = "INCIDENT_CUSTOM_FIELDS", ChildRelationalIdentifier = "ID_INCIDENT", ParentRelationalIdentifier = "ID", Type = QueryJoin.JoinType.LeftOuter, ConditionalField = "ID_FIELD", ConditionalValue = "7" };

			QueryJoin rebuilt = QueryJoin.RebuildJoin(join.ToString());

			Assert.Equal("ID_FIELD", rebuilt.ConditionalField);
			Assert.Equal("7", rebuilt.ConditionalValue);
		}

		/// <summary>
		/// A dock saved with its width list's value (the configuration's "{0:N2}" of 48, parsed as
		/// ReportViewer saves it) reads back as that value, which the dock's address hands to the list.
		/// </summary>
		[Fact]
		public void A_docks_width_reads_back_as_its_width_lists_value()
		{
			int rep = Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'"));
			PortalComponent component = new PortalComponent();
			component.SupportRepresentative = new SupportRepresentative(rep);
			component.Type = PortalComponentType.ReportViewer;
			component.Name = "Report Viewer";
			component.Width = decimal.Parse(String.Format("{0:N2}", new decimal(48.0)), System.Globalization.NumberStyles.AllowDecimalPoint);
			PortalComponentService.Save(component);
			Assert.Equal("48.00", PortalComponentService.Get(component.Identifier, new PortalComponentLoadSpan(true)).Width.ToString());
		}
	}
}
