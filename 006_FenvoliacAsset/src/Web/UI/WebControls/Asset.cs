/*
 * Builds a tabbed web view of one scanned computer asset, or of two scans side by side once AssetB
 * is set. The page fills in AssetA (and optionally AssetB), the titles and the dates, then calls
 * DataBind. DataBind throws if AssetA is null, adds a Summary tab first and then one tab per
 * hardware or software category in a fixed order. Each Bind method checks that the asset carries
 * that category and builds its view through a per-asset Get...DataView helper. Views are either
 * label/value lists or column tables; in comparison mode the two per-asset views are wrapped in a
 * VerticalDataCompareView. The shared AddDataViewRow overloads drop rows whose two values match
 * unless told otherwise, so several comparison tabs list only what changed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.ComponentModel;
using System.Drawing;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cAsset.Web.UI.WebControls
{
  /// <summary>
  /// Renders the computer asset
  /// </summary>
	[DefaultProperty("Title"), 
    ToolboxData("<{0}:Asset runat=server></{0}:Asset>")]
	public class Asset : Fenvolia.Web.UI.WebControls.VerticalTabStrip
	{
    /// <summary>
    /// Starts empty. AssetATitle turns both empty and null into "Untitled", so the title rows and
    /// the per-scan headers in comparison tabs always have text.
    /// </summary>
    private string _assetATitleText = "";
    private string _assetBTitleText = "";
    /// <summary>
    /// Both assets start null. AssetA must be set before DataBind. AssetB stays null for a
    /// single-scan view, and any non-null value switches every tab into comparison mode.
    /// </summary>
    private Fenvolia.cAsset.Facade.Schema.Asset _assetA = null;
    private Fenvolia.cAsset.Facade.Schema.Asset _assetB = null;
    /// <summary>
    /// Unset dates keep the DateTime default, the first instant of year 1, and that value is
    /// printed as it stands in the summary rows.
    /// </summary>
    private DateTime _assetAScanDate = new DateTime();
    private DateTime _assetBScanDate = new DateTime();

    /// <summary>
    /// Title and creation date of the comparison itself. Only the comparison summary reads them.
    /// </summary>
    private string _ScanComparisonTitle = "";
    private DateTime _scanComparisonCreateDate = new DateTime();

    /// <summary>
    /// The asset object to display Scan A or asset difference
    /// </summary>
    public Fenvolia.cAsset.Facade.Schema.Asset AssetA
    {
      // Stored as given. DataBind rejects a null value, and every Bind method reads this asset
      // without checking for null.
      get { return _assetA; }
      set { _assetA = value; }
    }

    /// <summary>
    /// The computer title name
    /// </summary>
    public string AssetATitle
    {
      get
      {
        // Null and empty both fall back to "Untitled", so a blank title never reaches the Summary
        // tab or the per-scan headers of comparison tabs.
        if (!string.IsNullOrEmpty(_assetATitleText))
          return _assetATitleText;
        else
          return "Untitled";
      }
      set { _assetATitleText = value; }
    }

    /// <summary>
    /// The date of the scan
    /// </summary>
    public DateTime AssetAScanDate
    {
      // Printed through DateTime.ToString(), so its format follows the current culture.
      get { return _assetAScanDate; }
      set { _assetAScanDate = value; }
    }

    /// <summary>
    /// The asset object to display Scan B
    /// </summary>
    public Fenvolia.cAsset.Facade.Schema.Asset AssetB
    {
      // Setting this to a non-null asset is the only thing that turns on comparison mode. There is
      // no separate flag.
      get { return _assetB; }
      set { _assetB = value; }
    }

    /// <summary>
    /// The computer title name
    /// </summary>
    public string AssetBTitle
    {
      get
      {
        // Same fallback as AssetATitle. In comparison tabs this text heads the second scan's view
        // and the second value column of the summary.
        if (!string.IsNullOrEmpty(_assetBTitleText))
          return _assetBTitleText;
        else
          return "Untitled";
      }
      set { _assetBTitleText = value; }
    }

    /// <summary>
    /// The date of the scan
    /// </summary>
    public DateTime AssetBScanDate
    {
      // Shown only in the comparison summary, next to AssetAScanDate.
      get { return _assetBScanDate; }
      set { _assetBScanDate = value; }
    }

    /// <summary>
    /// The scan comparison title
    /// </summary>
    public string ScanComparisonTitle 
    {
      get
      {
        // Only the comparison summary reads this, and it HTML-encodes the text before wrapping it
        // in bold tags.
        if (!string.IsNullOrEmpty(_ScanComparisonTitle))
          return _ScanComparisonTitle;
        else
          return "Untitled";
      }
      set { _ScanComparisonTitle = value; }
    }

    /// <summary>
    /// The date the scan comparison was created
    /// </summary>
    public DateTime ScanComparisonCreateDate
    {
      // Shown only in the comparison summary, formatted by the current culture.
      get { return _scanComparisonCreateDate; }
      set { _scanComparisonCreateDate = value; }
    }

    /// <summary>
    /// Returns true if the asset difference is being displayed
    /// </summary>
    public bool IsScanComparison
    {
      // Worked out on every read rather than stored, so it always follows the current value of
      // AssetB.
      get { return AssetB != null; }
    }

    /// <summary>
    /// Data binds to the specified asset
    /// </summary>
    public override void DataBind()
    {
      // AssetA is required in both modes. Failing here gives a clear error before any Bind method
      // dereferences it.
      if (AssetA == null)
        throw new FenvoliaException("Asset A cannot be null");

      // The Summary tab is added before every other tab, so it is always first. The comparison
      // variant reads AssetB, which IsScanComparison has just shown to be non-null.
      if (IsScanComparison)
        BindScanDifferenceSummary();
      else
        BindScanSummary();

      // Each call adds at most one tab, so this order is the tab order. A method adds nothing when
      // AssetA lacks its category. In comparison mode it also adds nothing when AssetB lacks the
      // category or when both lists are empty.
      BindComputerSystem();
      BindOperatingSystem();
      BindProcesses();
      BindBaseServices();
      BindLogicalDrives();
      BindSoftwareTitles();
      BindHotFixes();
      BindNetworkAdapters();
      BindModems();
      BindParallelPorts();
      BindSerialPorts();
      BindPortConnectors();
      BindDesktopMonitors();
      BindKeyboards();
      BindPointingDevices();
      BindInfraredDevices();
      BindDiskDrives();
      BindCDROMDrives();
      BindFloppyDrives();
      BindProcessors();
      BindPhysicalMemory();
      BindBIOS();
      BindSystemSlots();
      BindIDEControllers();
      BindFloppyControllers();
      BindVideoControllers();
      BindPCMCIAControllers();

      // Called last, after every tab has been added to Tabs, so the base class's binding runs over
      // the full set of tabs.
      base.DataBind();
    }

    /// <summary>
    /// Single-scan summary: a label/value list with the scan's title and date, then short excerpts
    /// from the computer system, operating system, processors, BIOS and network adapters. Each
    /// block appears only when AssetA carries that category.
    /// </summary>
    private void BindScanSummary()
    {
      // The same text names the view header and the tab added at the end.
      string caption = "Summary";
      HorizontalDataView dataView = new HorizontalDataView();
      // The view header shows only when PrintableDisplay is true. Otherwise the tab label alone
      // names the section.
      dataView.HeaderEnabled = PrintableDisplay;
      dataView.HeaderText = caption;

      // Two-argument rows use the HorizontalDataView overload, which turns an empty label or value
      // into "&nbsp;" so blank cells still render. The spacer row below relies on that.
      AddDataViewRow(dataView, "Title:", AssetATitle);
      AddDataViewRow(dataView, "Scan Date:", AssetAScanDate.ToString());
      AddDataViewRow(dataView, String.Empty, String.Empty);

      // AssetTypes is compared for equality with SNMP_SUMMARY, so only an asset of exactly that
      // type gets the device block. Any other asset falls to default and is checked category by
      // category with ContainsAssetType.
      switch (AssetA.AssetTypes)
      {
        case Fenvolia.cAsset.Facade.Schema.AssetType.SNMP_SUMMARY:
          // A heading row: the label carries the section name and the value cell renders as
          // "&nbsp;".
          AddDataViewRow(dataView, "DEVICE INFORMATION", string.Empty);
          AddDataViewRow(dataView, "Name:", AssetA.Name);
          AddDataViewRow(dataView, "Description:", AssetA.Description);
          AddDataViewRow(dataView, "Location:", AssetA.Location);
          AddDataViewRow(dataView, "Contact:", AssetA.Contact);
          break;
        // Several of the blocks below can appear together. Each one is independent and is skipped
        // when its category is missing.
        default :
          if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM))
          {
            // Each field is an object with its own Caption, so labels follow the schema rather
            // than fixed text. A colon is appended to each one.
            Fenvolia.cAsset.Facade.Schema.OperatingSystem.ComputerSystem cs =
              AssetA.ComputerSystem;
            AddDataViewRow(dataView, "COMPUTER SYSTEM", string.Empty);
            AddDataViewRow(dataView, cs.Description.Caption + ":", cs.Description.ToString());
            AddDataViewRow(dataView, cs.Domain.Caption + ":", cs.Domain.ToString());
            AddDataViewRow(dataView, cs.DomainRole.Caption + ":", cs.DomainRole.ToString());
            AddDataViewRow(dataView, cs.Manufacturer.Caption + ":", cs.Manufacturer.ToString());
            AddDataViewRow(dataView, cs.Name.Caption + ":", cs.Name.ToString());
            AddDataViewRow(dataView, cs.Model.Caption + ":", cs.Model.ToString());
            AddDataViewRow(dataView, cs.NumberOfProcessors.Caption + ":", cs.NumberOfProcessors.ToString());
            AddDataViewRow(dataView, cs.PrimaryOwnerName.Caption + ":", cs.PrimaryOwnerName.ToString());
            AddDataViewRow(dataView, cs.Status.Caption + ":", cs.Status.ToString());
            // Total physical memory is shown through the field's own ToString, not formatted into
            // units by GetDisplayValueFromBytes.
            AddDataViewRow(dataView, cs.TotalPhysicalMemory.Caption + ":", cs.TotalPhysicalMemory.ToString());
          }

          if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM))
          {
            // A blank row separates this block from the computer-system block above, or from the
            // date rows when that block was skipped.
            AddDataViewRow(dataView, string.Empty, string.Empty);
            AddDataViewRow(dataView, "OPERATING SYSTEM", string.Empty);
            Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem os =
              AssetA.OperatingSystem;
            AddDataViewRow(dataView, os.Name.Caption + ":", os.Name.ToString());
            // Version and service-pack text are joined with one space into a single row.
            AddDataViewRow(dataView, os.Version.Caption + ":", os.Version.ToString() + " " + os.CSDVersion.ToString());
            AddDataViewRow(dataView, os.SerialNumber.Caption + ":", os.SerialNumber.ToString());
            // Last boot time is shown through the field's ToString as the schema formats it.
            AddDataViewRow(dataView, os.LastBootUpTime.Caption + ":", os.LastBootUpTime.ToString());
          }

          if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSORS))
          {
            // Heading numbers are 1-based. With two processors the headings read PROCESSOR 1 and
            // PROCESSOR 2, and each has a blank spacer row before it.
            for (int i = 0; i < AssetA.Processors.Count; i++)
            {
              Fenvolia.cAsset.Facade.Schema.Hardware.Processor p = AssetA.Processors[i];
              // The spacer comes before every processor, including the first, so a blank row
              // always separates the processors from the block above.
              AddDataViewRow(dataView, string.Empty, String.Empty);
              AddDataViewRow(dataView, "PROCESSOR " + (i + 1).ToString(), string.Empty);
              AddDataViewRow(dataView, p.Manufacturer.Caption + ":", p.Manufacturer.ToString());
              AddDataViewRow(dataView, p.Name.Caption + ":", p.Name.ToString());
            }
          }

          if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BIOS))
          {
            // BIOS blocks carry no number, so every entry is headed just "BIOS".
            foreach (Fenvolia.cAsset.Facade.Schema.Hardware.Bios bios in AssetA.BIOSCollection)
            {
              AddDataViewRow(dataView, String.Empty, String.Empty);
              AddDataViewRow(dataView, "BIOS", string.Empty);
              AddDataViewRow(dataView, bios.Manufacturer.Caption + ":", bios.Manufacturer.ToString());
              AddDataViewRow(dataView, bios.Name.Caption + ":", bios.Name.ToString());
              AddDataViewRow(dataView, bios.Version.Caption + ":", bios.Version.ToString());
              AddDataViewRow(dataView, bios.ReleaseDate.Caption + ":", bios.ReleaseDate.ToString());
            }
          }

          if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.NETWORK_ADAPTERS))
          {
            // For each adapter only the MAC address, connection status and the DNS and IP fields
            // of its Configuration are shown. The Network Adapter tab holds the full list.
            for (int i = 0; i < AssetA.NetworkAdapters.Count; i++)
            {
              Fenvolia.cAsset.Facade.Schema.Hardware.NetworkAdapter na = AssetA.NetworkAdapters[i];
              AddDataViewRow(dataView, string.Empty, String.Empty);
              // 1-based numbering as for processors: the first adapter is headed NETWORK ADAPTER
              // 1.
              AddDataViewRow(dataView, "NETWORK ADAPTER " + (i + 1).ToString(), string.Empty);
              AddDataViewRow(dataView, na.MacAddress.Caption + ":", na.MacAddress.ToString());
              AddDataViewRow(dataView, na.NetConnectionStatus.Caption + ":", na.NetConnectionStatus.ToString());
              AddDataViewRow(dataView, na.Configuration.DnsHostName.Caption + ":", na.Configuration.DnsHostName.ToString());
              AddDataViewRow(dataView, na.Configuration.DnsDomain.Caption + ":", na.Configuration.DnsDomain.ToString());
              AddDataViewRow(dataView, na.Configuration.IpAddress.Caption + ":", na.Configuration.IpAddress.ToString());
              AddDataViewRow(dataView, na.Configuration.IpSubnet.Caption + ":", na.Configuration.IpSubnet.ToString());
            }
          }
          // The default branch ends here. An asset that carries none of these five categories
          // shows only the title and date rows.
          break;
      }

      // The finished view becomes the Summary tab. DataBind calls this first, so it is always the
      // first tab.
      Tabs.Add(caption, dataView);
    }

    /// <summary>
    /// Comparison summary: a header block with the comparison title and date and both scans' titles
    /// and dates, then field rows and count rows for each category that both assets carry. Most
    /// rows appear only when the two values differ, so this tab mostly lists what changed between
    /// the scans.
    /// </summary>
    private void BindScanDifferenceSummary()
    {
      string caption = "Summary";
      HorizontalDataView dataView = new HorizontalDataView();
      // Same header rule as the single summary: shown only for printable output.
      dataView.HeaderEnabled = PrintableDisplay;
      dataView.HeaderText = caption;

      // Titles are HTML-encoded before being wrapped in bold tags, so characters such as < or & in
      // a title show as text instead of changing the markup. Passing String.Empty rather than null
      // for the unused columns still adds cells, so the row has four cells like the count rows
      // further down. The final true keeps the row whatever the values.
      AddDataViewRow(dataView, "Scan Comparison Title:", string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(ScanComparisonTitle)), string.Empty, string.Empty, true);
      // Forced with true. The date appears once in the first value column, and the other two cells
      // render blank.
      AddDataViewRow(dataView, "Date Created:", ScanComparisonCreateDate.ToString(), String.Empty, string.Empty, true);
      // A spacer: every value is empty, so without the true flag the row would count as equal and
      // be dropped.
      AddDataViewRow(dataView, String.Empty, String.Empty, String.Empty, string.Empty, true);
      // The two scan titles share one row, one per value column, which sets up the A/B column
      // order used by every row below.
      AddDataViewRow(dataView, "Scan Title:", string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetATitle)), string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetBTitle)), string.Empty, true);
      // Both scan dates go through DateTime.ToString, so their format follows the current culture.
      AddDataViewRow(dataView, "Scan Date:", AssetAScanDate.ToString(), AssetBScanDate.ToString(), string.Empty, true);
      AddDataViewRow(dataView, String.Empty, String.Empty, String.Empty, string.Empty, true);

      // Both assets must be exactly SNMP_SUMMARY for the device rows. If only one is, the else
      // branch runs and compares only the categories both carry.
      if (AssetA.AssetTypes == Fenvolia.cAsset.Facade.Schema.AssetType.SNMP_SUMMARY &&
        AssetB.AssetTypes == Fenvolia.cAsset.Facade.Schema.AssetType.SNMP_SUMMARY)
      {
        // The three-string overload passes no flag, so each row appears only when the two values
        // differ. Identical names or locations produce no row.
        AddDataViewRow(dataView, "Name:", AssetA.Name, AssetB.Name);
        AddDataViewRow(dataView, "Description:", AssetA.Description, AssetB.Description);
        AddDataViewRow(dataView, "Location:", AssetA.Location, AssetB.Location);
        AddDataViewRow(dataView, "Contact:", AssetA.Contact, AssetB.Contact);
      }
      else 
      {
        // Both assets must carry the category. If either lacks it, the block is skipped instead of
        // showing one side.
        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM))
        {
          // asset1 and asset2 are the ComputerSystem records of AssetA and AssetB respectively.
          Fenvolia.cAsset.Facade.Schema.OperatingSystem.ComputerSystem asset1 = 
            AssetA.ComputerSystem;
          Fenvolia.cAsset.Facade.Schema.OperatingSystem.ComputerSystem asset2 =
            AssetB.ComputerSystem;

          // The heading is forced with true, so it appears even when every field below matches and
          // is dropped.
          AddDataViewRow(dataView, "COMPUTER SYSTEM", String.Empty, String.Empty, String.Empty, true);
          // Rows without the true flag are dropped when the values match. Domain, Name and
          // PrimaryOwnerName pass true and always appear. String.Empty as the last value adds an
          // empty cell under the Difference column.
          AddDataViewRow(dataView, asset1.Description.Caption + ":", asset1.Description.ToString(), asset2.Description.ToString(), String.Empty);
          AddDataViewRow(dataView, asset1.Domain.Caption + ":", asset1.Domain.ToString(), asset2.Domain.ToString(), string.Empty, true);
          AddDataViewRow(dataView, asset1.DomainRole.Caption + ":", asset1.DomainRole.ToString(), asset2.DomainRole.ToString(), string.Empty);
          AddDataViewRow(dataView, asset1.Manufacturer.Caption + ":", asset1.Manufacturer.ToString(), asset2.Manufacturer.ToString(), string.Empty);
          AddDataViewRow(dataView, asset1.Name.Caption + ":", asset1.Name.ToString(), asset2.Name.ToString(), string.Empty, true);
          AddDataViewRow(dataView, asset1.Model.Caption + ":", asset1.Model.ToString(), asset2.Model.ToString(), string.Empty);
          AddDataViewRow(dataView, asset1.NumberOfProcessors.Caption + ":", asset1.NumberOfProcessors.ToString(), asset2.NumberOfProcessors.ToString(), string.Empty);
          AddDataViewRow(dataView, asset1.PrimaryOwnerName.Caption + ":", asset1.PrimaryOwnerName.ToString(), asset2.PrimaryOwnerName.ToString(), string.Empty, true);
          AddDataViewRow(dataView, asset1.Status.Caption + ":", asset1.Status.ToString(), asset2.Status.ToString(), string.Empty);
          AddDataViewRow(dataView, asset1.TotalPhysicalMemory.Caption + ":", asset1.TotalPhysicalMemory.ToString(), asset2.TotalPhysicalMemory.ToString(), string.Empty);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM))
        {
          Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem os1 =
            AssetA.OperatingSystem;
          Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem os2 =
            AssetB.OperatingSystem;

          // The operating-system block is added only when at least one of these four shown values
          // differs. The test builds the same version-plus-service-pack text the row shows, so a
          // change in either part counts.
          if (os1.Name.ToString() != os2.Name.ToString() ||
            (os1.Version.ToString() + " " + os1.CSDVersion.ToString()) != (os2.Version.ToString() + " " + os2.CSDVersion.ToString()) ||
            os1.SerialNumber.ToString() != os2.SerialNumber.ToString() ||
            os1.LastBootUpTime.ToString() != os2.LastBootUpTime.ToString())
          {
            // A blank spacer is forced in so the block starts apart from the computer-system rows.
            AddDataViewRow(dataView, String.Empty, String.Empty, String.Empty, String.Empty, true);
            AddDataViewRow(dataView, "OPERATING SYSTEM", String.Empty, String.Empty, String.Empty, true);
            // Inside the block each row is still filtered by the overload, so only the fields that
            // differ are listed under the heading.
            AddDataViewRow(dataView, os1.Name.Caption + ":", os1.Name.ToString(), os2.Name.ToString(), String.Empty);
            AddDataViewRow(dataView, os1.Version.Caption + ":", os1.Version.ToString() + " " + os1.CSDVersion.ToString(), os2.Version.ToString() + " " + os2.CSDVersion.ToString(), string.Empty);
            AddDataViewRow(dataView, os1.SerialNumber.Caption + ":", os1.SerialNumber.ToString(), os2.SerialNumber.ToString(), string.Empty);
            AddDataViewRow(dataView, os1.LastBootUpTime.Caption + ":", os1.LastBootUpTime.ToString(), os2.LastBootUpTime.ToString(), string.Empty);
          }
        }

        // The spacer and column-heading rows below are forced in, so they appear even when no
        // count row follows.
        AddDataViewRow(dataView, String.Empty, String.Empty, String.Empty, String.Empty, true);
        // Column headings for the count section: a blank label cell, then each scan title in bold,
        // then Difference.
        AddDataViewRow(dataView, string.Empty, string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetATitle)), string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetBTitle)), "<b>Difference</b>", true);

        // From here on each category adds count rows only when both assets carry it, and each
        // count row appears only when the two counts differ.
        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSES))
        {
          // The int overload converts both counts to ulong and adds a row only when they differ,
          // with the absolute gap in the last column. Example: 42 and 45 processes give the row 42
          // | 45 | 3; 42 and 42 give no row.
          AddDataViewRow(dataView, "Number of Processes:", AssetA.Processes.Count, AssetB.Processes.Count);
          // The ulong overload with true formats all three values as byte sizes. Example: totals
          // of 1,572,864 and 2,097,152 bytes show as 1.5 MB | 2 MB | 512 KB.
          AddDataViewRow(dataView, "Processes Total Working Set Size:", GetProcessesTotalWorkingSetSize(AssetA), GetProcessesTotalWorkingSetSize(AssetB), true);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BASE_SERVICES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BASE_SERVICES))
        {
          // The services total is compared first. The three status tallies below come from one
          // GetServicesCounts call per asset.
          AddDataViewRow(dataView, "Number of Services:", AssetA.BaseServices.Count, AssetB.BaseServices.Count);

          int asset1Running, asset1Disabled, asset1AutoStart, asset2Running, asset2Disabled, asset2AutoStart;
          // Each call fills three out values for one asset. A is counted first and B second,
          // matching the column order.
          GetServicesCounts(AssetA, out asset1Running, out asset1Disabled, out asset1AutoStart);
          GetServicesCounts(AssetB, out asset2Running, out asset2Disabled, out asset2AutoStart);

          // Each tally row appears only when the two scans differ for that tally.
          AddDataViewRow(dataView, "Number of Running Services:", asset1Running, asset2Running);
          AddDataViewRow(dataView, "Number of Disabled Services:", asset1Disabled, asset2Disabled);
          AddDataViewRow(dataView, "Number of Auto Start Services:", asset1AutoStart, asset2AutoStart);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.LOGICAL_DRIVES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.LOGICAL_DRIVES))
        {
          // Only fixed hard disk media enters the size and free-space totals, so removable drives
          // change the drive count but not these two rows.
          AddDataViewRow(dataView, "Number of Logical Drives:", AssetA.LogicalDrives.Count, AssetB.LogicalDrives.Count);
          AddDataViewRow(dataView, "Logical Drives Total Fixed Hard Disk Size:", GetLogicalDrivesTotalFixedSize(AssetA), GetLogicalDrivesTotalFixedSize(AssetB), true);
          AddDataViewRow(dataView, "Logical Drives Total Fixed Hard Disk Free Space:", GetLogicalDrivesTotalFixedFreeSpace(AssetA), GetLogicalDrivesTotalFixedFreeSpace(AssetB), true);
        }
        
        // The remaining categories each add a single count row. They follow the same rule: both
        // assets must carry the category and the counts must differ.
        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SOFTWARE_TITLES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SOFTWARE_TITLES))
        {
          AddDataViewRow(dataView, "Number of Software Titles:", AssetA.SoftwareTitles.Count, AssetB.SoftwareTitles.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.HOT_FIXES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.HOT_FIXES))
        {
          AddDataViewRow(dataView, "Number of Hot Fixes:", AssetA.HotFixes.Count, AssetB.HotFixes.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.NETWORK_ADAPTERS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.NETWORK_ADAPTERS))
        {
          // Only the number of adapters is compared here. Per-adapter settings are compared in the
          // Network Adapters tab.
          AddDataViewRow(dataView, "Number of Network Adapters:", AssetA.NetworkAdapters.Count, AssetB.NetworkAdapters.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.MODEMS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.MODEMS))
        {
          AddDataViewRow(dataView, "Number of Modems:", AssetA.Modems.Count, AssetB.Modems.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PARALLEL_PORTS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PARALLEL_PORTS))
        {
          AddDataViewRow(dataView, "Number of Parallel Ports:", AssetA.ParallelPorts.Count, AssetB.ParallelPorts.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SERIAL_PORTS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SERIAL_PORTS))
        {
          AddDataViewRow(dataView, "Number of Serial Ports:", AssetA.SerialPorts.Count, AssetB.SerialPorts.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PORT_CONNECTORS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PORT_CONNECTORS))
        {
          AddDataViewRow(dataView, "Number of Port Connections:", AssetA.PortConnectors.Count, AssetB.PortConnectors.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DESKTOP_MONITORS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DESKTOP_MONITORS))
        {
          AddDataViewRow(dataView, "Number of Desktop Monitors:", AssetA.DesktopMonitors.Count, AssetB.DesktopMonitors.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.KEYBOARDS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.KEYBOARDS))
        {
          AddDataViewRow(dataView, "Number of Keyboards:", AssetA.Keyboards.Count, AssetB.Keyboards.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.POINTING_DEVICES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.POINTING_DEVICES))
        {
          AddDataViewRow(dataView, "Number of Pointing Devices:", AssetA.PointingDevices.Count, AssetB.PointingDevices.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.INFRARED_DEVICES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.INFRARED_DEVICES))
        {
          AddDataViewRow(dataView, "Number of Infrared Devices:", AssetA.InfraredDevices.Count, AssetB.InfraredDevices.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DISK_DRIVES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DISK_DRIVES))
        {
          AddDataViewRow(dataView, "Number of Disk Drives:", AssetA.DiskDrives.Count, AssetB.DiskDrives.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.CDROM_DRIVES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.CDROM_DRIVES))
        {
          // The count comes from the CDRomDrives collection; the label keeps its own spelling.
          AddDataViewRow(dataView, "Number of CD-Rom Drives:", AssetA.CDRomDrives.Count, AssetB.CDRomDrives.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_DRIVES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_DRIVES))
        {
          AddDataViewRow(dataView, "Number of Floppy Drives:", AssetA.FloppyDrives.Count, AssetB.FloppyDrives.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSORS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSORS))
        {
          // This compares the number of processor records, not the NumberOfProcessors field shown
          // in the computer-system block.
          AddDataViewRow(dataView, "Number of Processors:", AssetA.Processors.Count, AssetB.Processors.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PHYSICAL_MEMORY_DEVICES) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PHYSICAL_MEMORY_DEVICES))
        {
          // Device count and total capacity are compared separately, so a change of module size
          // alone still shows in the capacity row.
          AddDataViewRow(dataView, "Number of Memory Devices:", AssetA.PhysicalMemoryDevices.Count, AssetB.PhysicalMemoryDevices.Count);
          // Capacities are summed per asset by GetTotalMemoryCapacity and shown in binary units
          // with the gap in the last column.
          AddDataViewRow(dataView, "Memory Devices Total Capacity:", GetTotalMemoryCapacity(AssetA), GetTotalMemoryCapacity(AssetB), true);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BIOS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BIOS))
        {
          // The count comes from BIOSCollection.
          AddDataViewRow(dataView, "Number of System BIOs:", AssetA.BIOSCollection.Count, AssetB.BIOSCollection.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SYSTEM_SLOTS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SYSTEM_SLOTS))
        {
           // System slots are compared only by count here. The System Slots tab lists each slot.
           AddDataViewRow(dataView, "Number of System Slots:", AssetA.SystemSlots.Count, AssetB.SystemSlots.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.IDE_CONTROLLERS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.IDE_CONTROLLERS))
        {
          AddDataViewRow(dataView, "Number of IDE Controllers:", AssetA.IDEControllers.Count, AssetB.IDEControllers.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_CONTROLLERS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_CONTROLLERS))
        {
          AddDataViewRow(dataView, "Number of Floppy Controllers:", AssetA.FloppyControllers.Count, AssetB.FloppyControllers.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.VIDEO_CONTROLLERS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.VIDEO_CONTROLLERS))
        {
          AddDataViewRow(dataView, "Number of Video Controllers:", AssetA.VideoControllers.Count, AssetB.VideoControllers.Count);
        }

        if (AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PCMCIA_CONTROLLERS) &&
          AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PCMCIA_CONTROLLERS))
        {
          // Last count row. The tab order elsewhere ends with PCMCIA controllers as well.
          AddDataViewRow(dataView, "Number of PCMCIA Controllers:", AssetA.PCMCIAControllers.Count, AssetB.PCMCIAControllers.Count);
        }
      }

      // Always added in comparison mode, even when no row below the header block differs, so the
      // comparison always has a Summary tab.
      Tabs.Add(caption, dataView);
    }

    /// <summary>
    /// Computer System tab: one label/value row per field of AssetA's ComputerSystem, with AssetB's
    /// value in a second column in comparison mode. Labels here are fixed text rather than field
    /// captions.
    /// </summary>
    private void BindComputerSystem()
    {
      // Returns without a tab when AssetA lacks the category, or when comparing and AssetB lacks
      // it. The same guard opens the Operating System tab.
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM) ||
        (IsScanComparison && !AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.COMPUTER_SYSTEM)))
        return;

      string caption = "Computer System";
      HorizontalDataView dataView = new HorizontalDataView();
      // The header shows only for printable output, as on the Summary tab.
      dataView.HeaderEnabled = PrintableDisplay;
      dataView.HeaderText = caption;

      Fenvolia.cAsset.Facade.Schema.OperatingSystem.ComputerSystem asset1 =
        this.AssetA.ComputerSystem;
      // asset2 stays null in single mode. Every use below sits behind an IsScanComparison check,
      // so it is only dereferenced when comparing.
      Fenvolia.cAsset.Facade.Schema.OperatingSystem.ComputerSystem asset2 =
        this.IsScanComparison ? this.AssetB.ComputerSystem : null;

      // These two header rows are forced in with true. The row-count test at the end relies on
      // exactly these two rows.
      if (IsScanComparison)
      {
        AddDataViewRow(dataView, "Scan Title:", string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetATitle)), string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetBTitle)), true);
        // The spacer's second value is non-null, so it gets a cell in the second column too; its
        // first, empty value becomes "&nbsp;".
        AddDataViewRow(dataView, String.Empty, String.Empty, "&nbsp", true);
      }

      // In single mode the second value is null, so the overload adds a two-cell row every time.
      // In comparison mode it adds a three-cell row only when the two strings differ.
      AddDataViewRow(dataView, "Boot ROM Supported:", asset1.BootROMSupported.ToString(), IsScanComparison ? asset2.BootROMSupported.ToString() : null);
      AddDataViewRow(dataView, "Bootup State:", asset1.BootupState.ToString(), IsScanComparison ? asset2.BootupState.ToString() : null);
      AddDataViewRow(dataView, "Current Time Zone:", asset1.CurrentTimeZone.ToString(), IsScanComparison ? asset2.CurrentTimeZone.ToString() : null);
      AddDataViewRow(dataView, "Daylight In Effect:", asset1.DaylightInEffect.ToString(), IsScanComparison ? asset2.DaylightInEffect.ToString() : null);
      AddDataViewRow(dataView, "Description:", asset1.Description.ToString(), IsScanComparison ? asset2.Description.ToString() : null);
      AddDataViewRow(dataView, "Domain:", asset1.Domain.ToString(), IsScanComparison ? asset2.Domain.ToString() : null);
      AddDataViewRow(dataView, "Domain Role:", asset1.DomainRole.ToString(), IsScanComparison ? asset2.DomainRole.ToString() : null);
      AddDataViewRow(dataView, "Daylight Savings Time Enabled:", asset1.EnableDaylightSavingsTime.ToString(), IsScanComparison ? asset2.EnableDaylightSavingsTime.ToString() : null);
      AddDataViewRow(dataView, "Infrared Supported:", asset1.InfraredSupported.ToString(), IsScanComparison ? asset2.InfraredSupported.ToString() : null);
      AddDataViewRow(dataView, "Manufacturer:", asset1.Manufacturer.ToString(), IsScanComparison ? asset2.Manufacturer.ToString() : null);
      AddDataViewRow(dataView, "Model:", asset1.Model.ToString(), IsScanComparison ? asset2.Model.ToString() : null);
      AddDataViewRow(dataView, "Name:", asset1.Name.ToString(), IsScanComparison ? asset2.Name.ToString() : null);
      AddDataViewRow(dataView, "Network Server Mode Enabled:", asset1.NetworkServerModeEnabled.ToString(), IsScanComparison ? asset2.NetworkServerModeEnabled.ToString() : null);
      AddDataViewRow(dataView, "Number Of Processors:", asset1.NumberOfProcessors.ToString(), IsScanComparison ? asset2.NumberOfProcessors.ToString() : null);
      AddDataViewRow(dataView, "Part Of Domain:", asset1.PartOfDomain.ToString(), IsScanComparison ? asset2.PartOfDomain.ToString() : null);
      AddDataViewRow(dataView, "Primary Owner Name:", asset1.PrimaryOwnerName.ToString(), IsScanComparison ? asset2.PrimaryOwnerName.ToString() : null);
      AddDataViewRow(dataView, "Roles:", asset1.Roles.ToString(), IsScanComparison ? asset2.Roles.ToString() : null);
      AddDataViewRow(dataView, "Status:", asset1.Status.ToString(), IsScanComparison ? asset2.Status.ToString() : null);
      AddDataViewRow(dataView, "Support Contact:", asset1.SupportContactDescription.ToString(), IsScanComparison ? asset2.SupportContactDescription.ToString() : null);
      AddDataViewRow(dataView, "System Startup Delay:", asset1.SystemStartupDelay.ToString(), IsScanComparison ? asset2.SystemStartupDelay.ToString() : null);
      AddDataViewRow(dataView, "System Startup Options:", asset1.SystemStartupOptions.ToString(), IsScanComparison ? asset2.SystemStartupOptions.ToString() : null);
      AddDataViewRow(dataView, "System Startup Setting:", asset1.SystemStartupSetting.ToString(), IsScanComparison ? asset2.SystemStartupSetting.ToString() : null);
      AddDataViewRow(dataView, "System Type:", asset1.SystemType.ToString(), IsScanComparison ? asset2.SystemType.ToString() : null);
      AddDataViewRow(dataView, "Thermal State:", asset1.ThermalState.ToString(), IsScanComparison ? asset2.ThermalState.ToString() : null);
      // Total physical memory appears here as the field's text, not converted to KB/MB/GB.
      AddDataViewRow(dataView, "Total Physical Memory:", asset1.TotalPhysicalMemory.ToString(), IsScanComparison ? asset2.TotalPhysicalMemory.ToString() : null);
      AddDataViewRow(dataView, "User Name:", asset1.UserName.ToString(), IsScanComparison ? asset2.UserName.ToString() : null);
      AddDataViewRow(dataView, "Wake Up Type:", asset1.WakeUpType.ToString(), IsScanComparison ? asset2.WakeUpType.ToString() : null);
      AddDataViewRow(dataView, "Workgroup:", asset1.Workgroup.ToString(), IsScanComparison ? asset2.Workgroup.ToString() : null);

      // When comparing, a count of two means only the two header rows went in and every field
      // matched, so no tab is added. Example: two scans of an unchanged machine produce no
      // Computer System tab at all.
      if (IsScanComparison && dataView.Rows.Count == 2)
        return;

      // Reached in single mode always, and in comparison mode only when at least one field
      // differs.
      Tabs.Add(caption, dataView);
    }

    /// <summary>
    /// Operating System tab: the same layout and filtering as the Computer System tab, but labels
    /// come from each field's Caption plus a colon.
    /// </summary>
    private void BindOperatingSystem()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM) ||
        (IsScanComparison && !AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.OPERATING_SYSTEM)))
        return;

      string caption = "Operating System";
      HorizontalDataView dataView = new HorizontalDataView();
      dataView.HeaderEnabled = PrintableDisplay;
      dataView.HeaderText = caption;

      Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem asset1 = this.AssetA.OperatingSystem;
      // Null outside comparison mode. Like the Computer System tab, every dereference of asset2
      // below is guarded by IsScanComparison.
      Fenvolia.cAsset.Facade.Schema.OperatingSystem.OperatingSystem asset2 = this.IsScanComparison ? this.AssetB.OperatingSystem : null;

      if (IsScanComparison)
      {
        // Forced header rows again. Their count, two, is what the check at the end tests.
        AddDataViewRow(dataView, "Scan Title:", string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetATitle)), string.Format("<b>{0}</b>", HttpUtility.HtmlEncode(AssetBTitle)), true);
        AddDataViewRow(dataView, String.Empty, String.Empty, "&nbsp", true);
      }

      // In comparison mode a field whose text is the same on both scans yields no row, so only
      // changed settings are listed.
      AddDataViewRow(dataView, asset1.BootDevice.Caption + ":", asset1.BootDevice.ToString(), IsScanComparison ? asset2.BootDevice.ToString() : null);
      AddDataViewRow(dataView, asset1.BuildNumber.Caption + ":", asset1.BuildNumber.ToString(), IsScanComparison ? asset2.BuildNumber.ToString() : null);
      AddDataViewRow(dataView, asset1.BuildType.Caption + ":", asset1.BuildType.ToString(), IsScanComparison ? asset2.BuildType.ToString() : null);
      AddDataViewRow(dataView, asset1.CSDVersion.Caption + ":", asset1.CSDVersion.ToString(), IsScanComparison ? asset2.CSDVersion.ToString() : null);
      AddDataViewRow(dataView, asset1.CSName.Caption + ":", asset1.CSName.ToString(), IsScanComparison ? asset2.CSName.ToString() : null);
      AddDataViewRow(dataView, asset1.Debug.Caption + ":", asset1.Debug.ToString(), IsScanComparison ? asset2.Debug.ToString() : null);
      AddDataViewRow(dataView, asset1.Description.Caption + ":", asset1.Description.ToString(), IsScanComparison ? asset2.Description.ToString() : null);
      AddDataViewRow(dataView, asset1.Distributed.Caption + ":", asset1.Distributed.ToString(), IsScanComparison ? asset2.Distributed.ToString() : null);
      AddDataViewRow(dataView, asset1.EncryptionLevel.Caption + ":", asset1.EncryptionLevel.ToString(), IsScanComparison ? asset2.EncryptionLevel.ToString() : null);
      AddDataViewRow(dataView, asset1.ForegroundApplicationBoost.Caption + ":", asset1.ForegroundApplicationBoost.ToString(), IsScanComparison ? asset2.ForegroundApplicationBoost.ToString() : null);
      AddDataViewRow(dataView, asset1.FreePhysicalMemory.Caption + ":", asset1.FreePhysicalMemory.ToString(), IsScanComparison ? asset2.FreePhysicalMemory.ToString() : null);
      AddDataViewRow(dataView, asset1.FreeSpaceInPagingFiles.Caption + ":", asset1.FreeSpaceInPagingFiles.ToString(), IsScanComparison ? asset2.FreeSpaceInPagingFiles.ToString() : null);
      AddDataViewRow(dataView, asset1.FreeVirtualMemory.Caption + ":", asset1.FreeVirtualMemory.ToString(), IsScanComparison ? asset2.FreeVirtualMemory.ToString() : null);
      AddDataViewRow(dataView, asset1.LargeSystemCache.Caption + ":", asset1.LargeSystemCache.ToString(), IsScanComparison ? asset2.LargeSystemCache.ToString() : null);
      // Last boot time usually differs between scans, so in comparison mode this row is the one
      // most likely to keep the tab from being empty.
      AddDataViewRow(dataView, asset1.LastBootUpTime.Caption + ":", asset1.LastBootUpTime.ToString(), IsScanComparison ? asset2.LastBootUpTime.ToString() : null);
      AddDataViewRow(dataView, asset1.MaxNumberOfProcesses.Caption + ":", asset1.MaxNumberOfProcesses.ToString(), IsScanComparison ? asset2.MaxNumberOfProcesses.ToString() : null);
      AddDataViewRow(dataView, asset1.MaxProcessMemorySize.Caption + ":", asset1.MaxProcessMemorySize.ToString(), IsScanComparison ? asset2.MaxProcessMemorySize.ToString() : null);
      AddDataViewRow(dataView, asset1.Name.Caption + ":", asset1.Name.ToString(), IsScanComparison ? asset2.Name.ToString() : null);
      AddDataViewRow(dataView, asset1.NumberOfLicensedUsers.Caption + ":", asset1.NumberOfLicensedUsers.ToString(), IsScanComparison ? asset2.NumberOfLicensedUsers.ToString() : null);
      AddDataViewRow(dataView, asset1.NumberOfProcesses.Caption + ":", asset1.NumberOfProcesses.ToString(), IsScanComparison ? asset2.NumberOfProcesses.ToString() : null);
      AddDataViewRow(dataView, asset1.NumberOfUsers.Caption + ":", asset1.NumberOfUsers.ToString(), IsScanComparison ? asset2.NumberOfUsers.ToString() : null);
      AddDataViewRow(dataView, asset1.OSLanguage.Caption + ":", asset1.OSLanguage.ToString(), IsScanComparison ? asset2.OSLanguage.ToString() : null);
      AddDataViewRow(dataView, asset1.OSProductSuite.Caption + ":", asset1.OSProductSuite.ToString(), IsScanComparison ? asset2.OSProductSuite.ToString() : null);
      AddDataViewRow(dataView, asset1.OSType.Caption + ":", asset1.OSType.ToString(), IsScanComparison ? asset2.OSType.ToString() : null);
      AddDataViewRow(dataView, asset1.ProductType.Caption + ":", asset1.ProductType.ToString(), IsScanComparison ? asset2.ProductType.ToString() : null);
      AddDataViewRow(dataView, asset1.RegisteredUser.Caption + ":", asset1.RegisteredUser.ToString(), IsScanComparison ? asset2.RegisteredUser.ToString() : null);
      AddDataViewRow(dataView, asset1.SerialNumber.Caption + ":", asset1.SerialNumber.ToString(), IsScanComparison ? asset2.SerialNumber.ToString() : null);
      AddDataViewRow(dataView, asset1.ServicePackMajorVersion.Caption + ":", asset1.ServicePackMajorVersion.ToString(), IsScanComparison ? asset2.ServicePackMajorVersion.ToString() : null);
      AddDataViewRow(dataView, asset1.ServicePackMinorVersion.Caption + ":", asset1.ServicePackMinorVersion.ToString(), IsScanComparison ? asset2.ServicePackMinorVersion.ToString() : null);
      AddDataViewRow(dataView, asset1.SizeStoredInPagingFiles.Caption + ":", asset1.SizeStoredInPagingFiles.ToString(), IsScanComparison ? asset2.SizeStoredInPagingFiles.ToString() : null);
      AddDataViewRow(dataView, asset1.Status.Caption + ":", asset1.Status.ToString(), IsScanComparison ? asset2.Status.ToString() : null);
      AddDataViewRow(dataView, asset1.SuiteMask.Caption + ":", asset1.SuiteMask.ToString(), IsScanComparison ? asset2.SuiteMask.ToString() : null);
      AddDataViewRow(dataView, asset1.SystemDevice.Caption + ":", asset1.SystemDevice.ToString(), IsScanComparison ? asset2.SystemDevice.ToString() : null);
      AddDataViewRow(dataView, asset1.SystemDirectory.Caption + ":", asset1.SystemDirectory.ToString(), IsScanComparison ? asset2.SystemDirectory.ToString() : null);
      AddDataViewRow(dataView, asset1.SystemDrive.Caption + ":", asset1.SystemDrive.ToString(), IsScanComparison ? asset2.SystemDrive.ToString() : null);
      AddDataViewRow(dataView, asset1.TotalSwapSpaceSize.Caption + ":", asset1.TotalSwapSpaceSize.ToString(), IsScanComparison ? asset2.TotalSwapSpaceSize.ToString() : null);
      AddDataViewRow(dataView, asset1.TotalVirtualMemorySize.Caption + ":", asset1.TotalVirtualMemorySize.ToString(), IsScanComparison ? asset2.TotalVirtualMemorySize.ToString() : null);
      AddDataViewRow(dataView, asset1.TotalVisibleMemorySize.Caption + ":", asset1.TotalVisibleMemorySize.ToString(), IsScanComparison ? asset2.TotalVisibleMemorySize.ToString() : null);
      AddDataViewRow(dataView, asset1.Version.Caption + ":", asset1.Version.ToString(), IsScanComparison ? asset2.Version.ToString() : null);
      AddDataViewRow(dataView, asset1.WindowsDirectory.Caption + ":", asset1.WindowsDirectory.ToString(), IsScanComparison ? asset2.WindowsDirectory.ToString() : null);

      // Same rule as the Computer System tab: two rows means only the headers went in, so the tab
      // is omitted.
      if (IsScanComparison && dataView.Rows.Count == 2)
        return;

      Tabs.Add(caption, dataView);
    }

    /// <summary>
    /// Processes tab: a process table with the count and total working set above it, or both scans'
    /// tables side by side when comparing.
    /// </summary>
    private void BindProcesses()
    {
      // In comparison mode the guard also skips the tab when both lists are empty, so empty
      // against empty shows nothing. One empty side still shows both tables.
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSES) ||
        (AssetA.Processes.Count == 0 && AssetB.Processes.Count == 0))))
        return;

      string caption = "Processes";

      // In single mode an empty list gets a placeholder literal instead of an empty table.
      // Comparison mode never reaches this branch, because both-empty was filtered above.
      if (AssetA.Processes.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        // The leading "&nbsp;" gives the message a small indent in the rendered tab.
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      // The view is set up first as the stand-alone tab. In comparison mode its header is then
      // replaced with the scan title.
      VerticalDataView dataView1 = GetProcessDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        // The compare view carries the section header, and each inner view always shows a header
        // naming its scan, so the two tables can be told apart.
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        // AssetB's table is built the same way and added second, so A is always before B.
        VerticalDataView dataView3 = GetProcessDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's process view: two summary rows, then a four-column table with one row per
    /// process. Cells take each field's Text without HTML encoding.
    /// </summary>
    private VerticalDataView GetProcessDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();
      AddDataViewRow(dataView, "Number of Processes:", asset.Processes.Count.ToString());
      // The total is formatted into binary units. Example: 268,435,456 bytes shows as 256 MB.
      AddDataViewRow(dataView, "Total Working Set Size:", GetDisplayValueFromBytes(GetProcessesTotalWorkingSetSize(asset)));
      dataView.AddColumn("Name");
      dataView.AddColumn("Priority");
      dataView.AddColumn("Working Set Size");
      dataView.AddColumn("Thread Count");

      foreach (Fenvolia.cAsset.Facade.Schema.Software.Process process in asset.Processes)
      {
        // Each AddRow is followed by one AddData per column, and the keys repeat the column names
        // added above.
        dataView.AddRow();
        dataView.AddData("Name", process.Name.Text);
        dataView.AddData("Priority", process.Priority.Text);
        dataView.AddData("Working Set Size", process.WorkingSetSize.Text);
        dataView.AddData("Thread Count", process.ThreadCount.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Sums every process's working set, casting each Value to ulong. An asset with no processes
    /// totals 0. Example: processes of 10, 20 and 30 MB total 62,914,560 bytes, shown as 60 MB.
    /// </summary>
    private ulong GetProcessesTotalWorkingSetSize(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      ulong value = 0;

      foreach (Fenvolia.cAsset.Facade.Schema.Software.Process process in 
        asset.Processes)
      {
        value += (ulong)process.WorkingSetSize.Value;
      }

      return value;
    }

    /// <summary>
    /// Services tab: the same flow as Processes, with a table of display name, status and start
    /// mode.
    /// </summary>
    private void BindBaseServices()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BASE_SERVICES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BASE_SERVICES) ||
        (AssetA.BaseServices.Count == 0 && AssetB.BaseServices.Count == 0))))
        return;

      string caption = "Services";
  
      // A single scan with no services gets a placeholder literal.
      if (AssetA.BaseServices.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetBaseServicesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        // When comparing, both service tables go side by side under the section header, each
        // headed by its scan title.
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetBaseServicesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Runs GetServicesCounts once, then puts four summary rows above the services table.
    /// </summary>
    private VerticalDataView GetBaseServicesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();

      // services receives the running count from the first out parameter.
      int services, disabled, autoStart;
      GetServicesCounts(asset, out services, out disabled, out autoStart);
      AddDataViewRow(dataView, "Number of Services:", asset.BaseServices.Count.ToString());
      AddDataViewRow(dataView, "Number Running:", services.ToString());
      AddDataViewRow(dataView, "Number Disabled:", disabled.ToString());
      AddDataViewRow(dataView, "Number of Auto Start:", autoStart.ToString());
      dataView.AddColumn("Name");
      dataView.AddColumn("Status");
      dataView.AddColumn("Startup Type");

      foreach (Fenvolia.cAsset.Facade.Schema.Software.BaseService baseService in
        asset.BaseServices)
      {
        dataView.AddRow();
        // Names come from DisplayName, not from the Name field that the other tables use.
        dataView.AddData("Name", baseService.DisplayName.Text);
        dataView.AddData("Status", baseService.Status.Text);
        dataView.AddData("Startup Type", baseService.StartMode.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Counts by exact, case-sensitive text after trimming: Status "Running", StartMode "Disabled"
    /// and StartMode "Auto". A service can count as both running and auto start, so the tallies
    /// need not add up to the total. Example: Running/Auto, Stopped/Disabled and Running/Manual
    /// give running 2, disabled 1 and auto start 1.
    /// </summary>
    private void GetServicesCounts(Fenvolia.cAsset.Facade.Schema.Asset asset, out int running, out int disabled, out int autoStart)
    {
      // The out values must be set before the loop, so an asset with no services reports three
      // zeros.
      running = 0;
      disabled = 0;
      autoStart = 0;

      foreach (Fenvolia.cAsset.Facade.Schema.Software.BaseService baseService in
        asset.BaseServices)
      {
        if (baseService.Status.Text.Trim() == "Running") running += 1;
        if (baseService.StartMode.Text.Trim() == "Disabled") disabled += 1;
        if (baseService.StartMode.Text.Trim() == "Auto") autoStart += 1;
      }
    }

    /// <summary>
    /// Logical Drives tab: label/value blocks, one per drive, with fixed-disk totals at the top,
    /// rather than a table.
    /// </summary>
    private void BindLogicalDrives()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.LOGICAL_DRIVES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.LOGICAL_DRIVES) ||
        (AssetA.LogicalDrives.Count == 0 && AssetB.LogicalDrives.Count == 0))))
        return;

      // Plural when comparing or when there is more than one drive. One drive, or none, gives the
      // singular, so an empty single scan shows "No Logical Drive found."
      string caption = (IsScanComparison || AssetA.LogicalDrives.Count > 1)
        ? "Logical Drives"
        : "Logical Drive";

      if (AssetA.LogicalDrives.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      // A horizontal view, so the compare view below holds two label/value lists rather than two
      // tables.
      HorizontalDataView dataView1 = GetLogicalDrivesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetLogicalDrivesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's drive list. The count row appears when comparing or when there are
    /// several drives. The two totals and a spacer always appear.
    /// </summary>
    private HorizontalDataView GetLogicalDrivesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.LogicalDrives.Count > 1)
        AddDataViewRow(dataView, "Number of Logical Drives:", asset.LogicalDrives.Count.ToString());

      // Both totals cover only fixed hard disk media and are shown in binary units.
      AddDataViewRow(dataView, "Total Fixed Hard Disk Size:", GetDisplayValueFromBytes(GetLogicalDrivesTotalFixedSize(asset)));
      AddDataViewRow(dataView, "Total Fixed Hard Disk Free Space:", GetDisplayValueFromBytes(GetLogicalDrivesTotalFixedFreeSpace(asset)));
      AddDataViewRow(dataView, String.Empty, string.Empty);

      for (int i = 0; i < asset.LogicalDrives.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.LogicalDrive ld = asset.LogicalDrives[i];

        // Two blank rows separate consecutive drives. The first drive needs none because the
        // spacer above already follows the totals.
        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // Numbered headings (1-based) appear only when there are several drives. A lone drive's
        // fields follow the totals directly.
        if (asset.LogicalDrives.Count > 1)
          AddDataViewRow(dataView, "Logical Drive " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Compressed:", ld.Compressed.ToString());
        AddDataViewRow(dataView, "Description:", ld.Description.ToString());
        AddDataViewRow(dataView, "File System:", ld.FileSystem.ToString());
        // Per-drive free space and size are shown through the fields' ToString, not formatted into
        // units like the totals above.
        AddDataViewRow(dataView, "Free Space:", ld.FreeSpace.ToString());
        AddDataViewRow(dataView, "Media Type:", ld.MediaType.ToString());
        AddDataViewRow(dataView, "Name:", ld.Name.ToString());
        AddDataViewRow(dataView, "Size:", ld.Size.ToString());
        AddDataViewRow(dataView, "Supports File Based Compression:", ld.SupportsFileBasedCompression.ToString());
        AddDataViewRow(dataView, "Volume Dirty:", ld.VolumeDirty.ToString());
        AddDataViewRow(dataView, "Volume Name:", ld.VolumeName.ToString());
        AddDataViewRow(dataView, "Volume Serial Number:", ld.VolumeSerialNumber.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Adds Size only for drives whose MediaType text, trimmed, equals "Fixed hard disk media"
    /// exactly; other media types are left out. Example: a fixed drive plus a removable drive gives
    /// the fixed drive's size alone.
    /// </summary>
    private ulong GetLogicalDrivesTotalFixedSize(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      ulong value = 0;

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.LogicalDrive ld in
        asset.LogicalDrives)
      {
        if (ld.MediaType.ToString().Trim() == "Fixed hard disk media")
          value += (ulong)ld.Size.Value;
      }

      return value;
    }

    /// <summary>
    /// Same filter as the size total, summing FreeSpace instead, so both totals cover the same
    /// drives.
    /// </summary>
    private ulong GetLogicalDrivesTotalFixedFreeSpace(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      ulong value = 0;

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.LogicalDrive ld in
        asset.LogicalDrives)
      {
        if (ld.MediaType.ToString().Trim() == "Fixed hard disk media")
          value += (ulong)ld.FreeSpace.Value;
      }

      return value;
    }
      
    /// <summary>
    /// Software Titles tab: the same flow as Processes. The table shows name, publisher and
    /// version.
    /// </summary>
    private void BindSoftwareTitles()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SOFTWARE_TITLES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SOFTWARE_TITLES) ||
        (AssetA.SoftwareTitles.Count == 0 && AssetB.SoftwareTitles.Count == 0))))
        return;

      string caption = "Software Titles";

      // A single scan with no titles gets a placeholder instead of an empty table.
      if (AssetA.SoftwareTitles.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetSoftwareTitlesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetSoftwareTitlesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Publisher and version are HTML-encoded here. The name is encoded too, either directly or
    /// inside GetLinkHtml.
    /// </summary>
    private VerticalDataView GetSoftwareTitlesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();
      // The count row is always added, in both modes.
      AddDataViewRow(dataView, "Number of Software Titles:", asset.SoftwareTitles.Count.ToString());
      dataView.AddColumn("Name");
      dataView.AddColumn("Publisher");
      dataView.AddColumn("Version");

      foreach (Fenvolia.cAsset.Facade.Schema.Software.SoftwareTitle st in asset.SoftwareTitles)
      {
        dataView.AddRow();

        string rowValue;

        // Printable output gets plain encoded names. The normal display turns a name into a link
        // when the title's Url passes GetLinkHtml's checks.
        if (PrintableDisplay)
          dataView.AddData("Name", HttpUtility.HtmlEncode(st.Name.Text));
        else
        {
          rowValue = GetLinkHtml(st.Url.Text, st.Name.Text);

          dataView.AddData("Name", rowValue);
        }

        dataView.AddData("Publisher", HttpUtility.HtmlEncode(st.Publisher.Text));
        dataView.AddData("Version", HttpUtility.HtmlEncode(st.Version.Text));
      }

      return dataView;
    }

    /// <summary>
    /// Hot Fixes tab: the same flow as Processes, listing name and comments.
    /// </summary>
    private void BindHotFixes()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.HOT_FIXES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.HOT_FIXES) ||
        (AssetA.HotFixes.Count == 0 && AssetB.HotFixes.Count == 0))))
        return;

      string caption = "Hot Fixes";

      if (AssetA.HotFixes.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetHotFixesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetHotFixesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    private VerticalDataView GetHotFixesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();
      // The count row always comes first, whatever the mode.
      AddDataViewRow(dataView, "Number of Hot Fixes:", asset.HotFixes.Count.ToString());
      dataView.AddColumn("Name");
      dataView.AddColumn("Comments");

      foreach (Fenvolia.cAsset.Facade.Schema.Software.HotFix hf in asset.HotFixes)
      {
        // Names always go through GetLinkHtml, in printable mode too, so a hot fix with a usable
        // Url is a link either way.
        string rowValue = GetLinkHtml(hf.Url.Text, hf.Name.Text);

        dataView.AddRow();
        dataView.AddData("Name", rowValue);
        // Comments are HTML-encoded so their text shows as typed.
        dataView.AddData("Comments", HttpUtility.HtmlEncode(hf.Comments.Text));
      }

      return dataView;
    }

    /// <summary>
    /// Returns the HTML-encoded text, wrapped in a link that opens in a new window only when url is
    /// usable. It falls back to plain text for an empty url, for an absolute url whose scheme is
    /// not http or https, and for a string that does not parse as absolute but contains a colon.
    /// </summary>
    private string GetLinkHtml(string url, string text)
    {
      string encodedText = HttpUtility.HtmlEncode(text);

      if (string.IsNullOrEmpty(url))
        return encodedText;

      Uri uri;
      bool linkable = Uri.TryCreate(url, UriKind.Absolute, out uri)
        ? (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
        : url.IndexOf(':') < 0;

      if (!linkable)
        return encodedText;

      // The url is attribute-encoded because it sits inside a quoted href; the link text was
      // encoded above.
      return "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\" target=\"_blank\">" + encodedText + "</a>";
    }

    /// <summary>
    /// Network Adapters tab: one label/value block per adapter, covering the adapter and its IP
    /// configuration.
    /// </summary>
    private void BindNetworkAdapters()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.NETWORK_ADAPTERS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.NETWORK_ADAPTERS) ||
        (AssetA.NetworkAdapters.Count == 0 && AssetB.NetworkAdapters.Count == 0))))
        return;

      // Plural when comparing or when there are several adapters, as for drives.
      string caption = (IsScanComparison || AssetA.NetworkAdapters.Count > 1)
        ? "Network Adapters"
        : "Network Adapter";

      // A single scan without adapters shows "No Network Adapter found."
      if (AssetA.NetworkAdapters.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetNetworkAdaptersDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetNetworkAdaptersDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's adapter list. There are no totals here, so the count row and its spacer
    /// appear only when comparing or when there are several adapters.
    /// </summary>
    private HorizontalDataView GetNetworkAdaptersDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.NetworkAdapters.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Network Adapters:", asset.NetworkAdapters.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.NetworkAdapters.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.NetworkAdapter na =
          asset.NetworkAdapters[i];

        // Two blank rows go between consecutive adapters, none before the first.
        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.NetworkAdapters.Count > 1)
          AddDataViewRow(dataView, "Network Adapter " + (i + 1).ToString(), string.Empty);

        // Adapter fields use Text; the Configuration fields further down mostly use ToString.
        AddDataViewRow(dataView, na.AutoSense.Caption + ":", na.AutoSense.Text);
        AddDataViewRow(dataView, na.Availability.Caption + ":", na.Availability.Text);
        AddDataViewRow(dataView, na.ConfigManagerErrorCode.Caption + ":", na.ConfigManagerErrorCode.Text);
        AddDataViewRow(dataView, na.PowerManagementCapabilities.Caption + ":", na.PowerManagementCapabilities.Text);
        AddDataViewRow(dataView, na.Name.Caption + ":", na.Name.Text);
        AddDataViewRow(dataView, na.Manufacturer.Caption + ":", na.Manufacturer.Text);
        AddDataViewRow(dataView, na.Speed.Caption + ":", na.Speed.Text);
        AddDataViewRow(dataView, na.MaxSpeed.Caption + ":", na.MaxSpeed.Text);
        AddDataViewRow(dataView, na.MacAddress.Caption + ":", na.MacAddress.Text);
        AddDataViewRow(dataView, na.NetConnectionID.Caption + ":", na.NetConnectionID.Text);
        AddDataViewRow(dataView, na.NetConnectionStatus.Caption + ":", na.NetConnectionStatus.Text);
        AddDataViewRow(dataView, na.Type.Caption + ":", na.Type.Text);
        AddDataViewRow(dataView, na.Configuration.Description.Caption + ":", na.Configuration.Description.ToString());
        // Multi-valued settings are cast to Array and joined with <BR>, one value per line. The
        // cast and the join both expect a non-null array.
        AddDataViewRow(dataView, na.Configuration.DefaultIpGateway.Caption + ":", StringArrayToString((Array)na.Configuration.DefaultIpGateway.Value, "<BR>"));
        AddDataViewRow(dataView, na.Configuration.DhcpEnabled.Caption + ":", na.Configuration.DhcpEnabled.ToString());
        AddDataViewRow(dataView, na.Configuration.DhcpLeaseExpires.Caption + ":", na.Configuration.DhcpLeaseExpires.ToString());
        AddDataViewRow(dataView, na.Configuration.DhcpLeaseObtained.Caption + ":", na.Configuration.DhcpLeaseObtained.ToString());
        AddDataViewRow(dataView, na.Configuration.DhcpServer.Caption + ":", na.Configuration.DhcpServer.ToString());
        AddDataViewRow(dataView, na.Configuration.DnsDomain.Caption + ":", na.Configuration.DnsDomain.ToString());
        AddDataViewRow(dataView, na.Configuration.DnsEnabledForWinsResolution.Caption + ":", na.Configuration.DnsEnabledForWinsResolution.ToString());
        AddDataViewRow(dataView, na.Configuration.DnsHostName.Caption + ":", na.Configuration.DnsHostName.ToString());
        AddDataViewRow(dataView, na.Configuration.DnsServerSearchOrder.Caption + ":", StringArrayToString((Array)na.Configuration.DnsServerSearchOrder.Value, "<BR>"));
        AddDataViewRow(dataView, na.Configuration.FullDnsRegistrationEnabled.Caption + ":", na.Configuration.FullDnsRegistrationEnabled.ToString());
        AddDataViewRow(dataView, na.Configuration.GatewayCostMetric.Caption + ":", StringArrayToString((Array)na.Configuration.GatewayCostMetric.Value, "<BR>"));
        AddDataViewRow(dataView, na.Configuration.IpAddress.Caption + ":", StringArrayToString((Array)na.Configuration.IpAddress.Value, "<BR>"));
        AddDataViewRow(dataView, na.Configuration.IpConnectionMetric.Caption + ":", na.Configuration.IpConnectionMetric.ToString());
        AddDataViewRow(dataView, na.Configuration.IpEnabled.Caption + ":", na.Configuration.IpEnabled.ToString());
        AddDataViewRow(dataView, na.Configuration.IpFilterSecurityEnabled.Caption + ":", na.Configuration.IpFilterSecurityEnabled.ToString());
        AddDataViewRow(dataView, na.Configuration.IpSecPermitIpProtocols.Caption + ":", StringArrayToString((Array)na.Configuration.IpSecPermitIpProtocols.Value, "<BR>"));
        // Permitted ports are joined on one line with " : " instead. Example: 80 and 443 give "80
        // : 443".
        AddDataViewRow(dataView, na.Configuration.IpSecPermitTcpPorts.Caption + ":", StringArrayToString((Array)na.Configuration.IpSecPermitTcpPorts.Value, " : "));
        AddDataViewRow(dataView, na.Configuration.IpSecPermitUdpPorts.Caption + ":", StringArrayToString((Array)na.Configuration.IpSecPermitUdpPorts.Value, " : "));
        AddDataViewRow(dataView, na.Configuration.IpSubnet.Caption + ":", StringArrayToString((Array)na.Configuration.IpSubnet.Value, "<BR>"));
        AddDataViewRow(dataView, na.Configuration.IpUseZeroBroadcast.Caption + ":", na.Configuration.IpUseZeroBroadcast.ToString());
        AddDataViewRow(dataView, na.Configuration.ServiceName.Caption + ":", na.Configuration.ServiceName.ToString());
        AddDataViewRow(dataView, na.Configuration.WinsEnableLmHostsLookup.Caption + ":", na.Configuration.WinsEnableLmHostsLookup.ToString());
        AddDataViewRow(dataView, na.Configuration.WinsHostLookupFile.Caption + ":", na.Configuration.WinsHostLookupFile.ToString());
        AddDataViewRow(dataView, na.Configuration.WinsPrimaryServer.Caption + ":", na.Configuration.WinsPrimaryServer.ToString());
        AddDataViewRow(dataView, na.Configuration.WinsScopeId.Caption + ":", na.Configuration.WinsScopeId.ToString());
        AddDataViewRow(dataView, na.Configuration.WinsSecondaryServer.Caption + ":", na.Configuration.WinsSecondaryServer.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Modems tab: the same flow as Network Adapters, with fixed labels.
    /// </summary>
    private void BindModems()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.MODEMS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.MODEMS) ||
        (AssetA.Modems.Count == 0 && AssetB.Modems.Count == 0))))
        return;

      // Plural when comparing or when there are several modems.
      string caption = (IsScanComparison || AssetA.Modems.Count > 1)
        ? "Modems"
        : "Modem";

      if (AssetA.Modems.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetModemsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetModemsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// The count row and its spacer come first only when comparing or when there are several
    /// modems.
    /// </summary>
    private HorizontalDataView GetModemsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.Modems.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Modems:", asset.Modems.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.Modems.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.Modem m = asset.Modems[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered 1-based heading appears only when there are several modems.
        if (asset.Modems.Count > 1)
          AddDataViewRow(dataView, "Modem " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Attached To:", m.AttachedTo.ToString());
        AddDataViewRow(dataView, "Description:", m.Description.ToString());
        AddDataViewRow(dataView, "Device Type:", m.DeviceType.ToString());
        AddDataViewRow(dataView, "Driver Date:", m.DriverDate.ToString());
        AddDataViewRow(dataView, "Model:", m.Model.ToString());
        AddDataViewRow(dataView, "Name:", m.Name.ToString());
        AddDataViewRow(dataView, "Provider Name:", m.ProviderName.ToString());
        AddDataViewRow(dataView, "Status:", m.Status.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Parallel Ports tab: a table whose caption stays plural even for a single port.
    /// </summary>
    private void BindParallelPorts()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PARALLEL_PORTS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PARALLEL_PORTS) ||
        (AssetA.ParallelPorts.Count == 0 && AssetB.ParallelPorts.Count == 0))))
        return;

      string caption = "Parallel Ports";

      // A single scan with no ports shows "No Parallel Ports found."
      if (AssetA.ParallelPorts.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetParallelPortsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetParallelPortsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's port table with four fixed-name columns.
    /// </summary>
    private VerticalDataView GetParallelPortsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();

      // The count row appears only when comparing or when there are several ports.
      if (IsScanComparison || asset.ParallelPorts.Count > 1)
        AddDataViewRow(dataView, "Number of Parallel Ports:", asset.ParallelPorts.Count.ToString());

      dataView.AddColumn("Description");
      dataView.AddColumn("DeviceID");
      dataView.AddColumn("Name");
      dataView.AddColumn("Status");

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.ParallelPort pp in asset.ParallelPorts)
      {
        dataView.AddRow();
        // Cells take each field's Text without HTML encoding.
        dataView.AddData("Description", pp.Description.Text);
        dataView.AddData("DeviceID", pp.DeviceID.Text);
        dataView.AddData("Name", pp.Name.Text);
        dataView.AddData("Status", pp.Status.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Serial Ports tab: the same flow and columns as Parallel Ports.
    /// </summary>
    private void BindSerialPorts()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SERIAL_PORTS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SERIAL_PORTS) ||
        (AssetA.SerialPorts.Count == 0 && AssetB.SerialPorts.Count == 0))))
        return;

      string caption = "Serial Ports";

      // Placeholder for a single scan with no serial ports.
      if (AssetA.SerialPorts.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetSerialPortsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetSerialPortsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Same layout as the parallel-port table: an optional count row and four columns.
    /// </summary>
    private VerticalDataView GetSerialPortsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();

      // The count row appears when comparing or when there are several ports.
      if (IsScanComparison || asset.SerialPorts.Count > 1)
        AddDataViewRow(dataView, "Number of Serial Ports:", asset.SerialPorts.Count.ToString());

      dataView.AddColumn("Description");
      dataView.AddColumn("DeviceID");
      dataView.AddColumn("Name");
      dataView.AddColumn("Status");

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.SerialPort sp in asset.SerialPorts)
      {
        dataView.AddRow();
        dataView.AddData("Description", sp.Description.Text); ;
        dataView.AddData("DeviceID", sp.DeviceID.Text);
        dataView.AddData("Name", sp.Name.Text);
        dataView.AddData("Status", sp.Status.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Port connectors are shown under the caption "Port Connections", which also makes up the
    /// empty-list message.
    /// </summary>
    private void BindPortConnectors()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PORT_CONNECTORS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PORT_CONNECTORS) ||
        (AssetA.PortConnectors.Count == 0 && AssetB.PortConnectors.Count == 0))))
        return;

      string caption = "Port Connections";

      if (AssetA.PortConnectors.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      // A table view, so the compare view holds two tables.
      VerticalDataView dataView1 = GetPortConnectorsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetPortConnectorsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Three columns: designation, connector type and port type.
    /// </summary>
    private VerticalDataView GetPortConnectorsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();

      // The count row appears when comparing or when there are several connectors.
      if (IsScanComparison || asset.PortConnectors.Count > 1)
        AddDataViewRow(dataView, "Number of Port Connections:", asset.PortConnectors.Count.ToString());

      dataView.AddColumn("Designation");
      dataView.AddColumn("Connector Type");
      dataView.AddColumn("Port Type");

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.PortConnector pc in asset.PortConnectors)
      {
        dataView.AddRow();
        // The Designation column shows each connector's ExternalReferenceDesignator.
        dataView.AddData("Designation", pc.ExternalReferenceDesignator.Text);
        dataView.AddData("Connector Type", pc.ConnectorType.Text);
        dataView.AddData("Port Type", pc.PortType.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Desktop Monitors tab: label/value blocks per monitor.
    /// </summary>
    private void BindDesktopMonitors()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DESKTOP_MONITORS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DESKTOP_MONITORS) ||
        (AssetA.DesktopMonitors.Count == 0 && AssetB.DesktopMonitors.Count == 0))))
        return;

      // Plural when comparing or when there are several monitors.
      string caption = (IsScanComparison || AssetA.DesktopMonitors.Count > 1)
        ? "Desktop Monitors"
        : "Desktop Monitor";

      if (AssetA.DesktopMonitors.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetDesktopMonitorsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetDesktopMonitorsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's monitor list. The count row and spacer appear only when comparing or when
    /// there are several monitors.
    /// </summary>
    private HorizontalDataView GetDesktopMonitorsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.DesktopMonitors.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Desktop Monitors:", asset.DesktopMonitors.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.DesktopMonitors.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.DesktopMonitor dm = asset.DesktopMonitors[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.DesktopMonitors.Count > 1)
          AddDataViewRow(dataView, "Desktop Monitor " + (i + 1).ToString(), string.Empty);

        // Labels come from the field captions and values from Text.
        AddDataViewRow(dataView, dm.Description.Caption + ":", dm.Description.Text);
        AddDataViewRow(dataView, dm.MonitorManufacturer.Caption + ":", dm.MonitorManufacturer.Text);
        AddDataViewRow(dataView, dm.MonitorType.Caption + ":", dm.MonitorType.Text);
        AddDataViewRow(dataView, dm.PixelsPerXLogicalInch.Caption + ":", dm.PixelsPerXLogicalInch.Text);
        AddDataViewRow(dataView, dm.PixelsPerYLogicalInch.Caption + ":", dm.PixelsPerYLogicalInch.Text);
        AddDataViewRow(dataView, dm.ScreenHeight.Caption + ":", dm.ScreenHeight.Text);
        AddDataViewRow(dataView, dm.ScreenWidth.Caption + ":", dm.ScreenWidth.Text);
        AddDataViewRow(dataView, dm.Status.Caption + ":", dm.Status.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Keyboards tab: label/value blocks per keyboard.
    /// </summary>
    private void BindKeyboards()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.KEYBOARDS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.KEYBOARDS) ||
        (AssetA.Keyboards.Count == 0 && AssetB.Keyboards.Count == 0))))
        return;

      // Plural when comparing or when there are several keyboards.
      string caption = (IsScanComparison || AssetA.Keyboards.Count > 1)
        ? "Keyboards"
        : "Keyboard";

      if (AssetA.Keyboards.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetKeyboardsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetKeyboardsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's keyboard list with fixed labels.
    /// </summary>
    private HorizontalDataView GetKeyboardsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.Keyboards.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Keyboards:", asset.Keyboards.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.Keyboards.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.Keyboard kb = asset.Keyboards[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several keyboards.
        if (asset.Keyboards.Count > 1)
          AddDataViewRow(dataView, "Keyboard " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Description:", kb.Description.ToString());
        AddDataViewRow(dataView, "Name:", kb.Name.Text);
        AddDataViewRow(dataView, "PNP Device ID:", kb.PNPDeviceID.ToString());
        AddDataViewRow(dataView, "Status:", kb.Status.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Pointing Devices tab: label/value blocks per device.
    /// </summary>
    private void BindPointingDevices()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.POINTING_DEVICES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.POINTING_DEVICES) ||
        (AssetA.PointingDevices.Count == 0 && AssetB.PointingDevices.Count == 0))))
        return;

      // Plural when comparing or when there are several devices.
      string caption = (IsScanComparison || AssetA.PointingDevices.Count > 1)
        ? "Pointing Devices"
        : "Pointing Device";

      if (AssetA.PointingDevices.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetPointingDevicesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetPointingDevicesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's pointing-device list with fixed labels.
    /// </summary>
    private HorizontalDataView GetPointingDevicesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.PointingDevices.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Pointing Devices:", asset.PointingDevices.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.PointingDevices.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.PointingDevice pd =
          asset.PointingDevices[i];

        // Two blank rows are added before every device after the first.
        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.PointingDevices.Count > 1)
          AddDataViewRow(dataView, "Pointing Device " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Description:", pd.Description.ToString());
        AddDataViewRow(dataView, "DeviceInterface:", pd.DeviceInterface.ToString());
        AddDataViewRow(dataView, "HardwareType:", pd.HardwareType.ToString());
        AddDataViewRow(dataView, "Manufacturer:", pd.Manufacturer.ToString());
        AddDataViewRow(dataView, "Name:", pd.Name.ToString());
        AddDataViewRow(dataView, "NumberOfButtons:", pd.NumberOfButtons.ToString());
        AddDataViewRow(dataView, "PNPDeviceID:", pd.PNPDeviceID.ToString());
        AddDataViewRow(dataView, "PointingType:", pd.PointingType.ToString());
        AddDataViewRow(dataView, "Status:", pd.Status.ToString());
        // Each device block also ends with a blank row, on top of the two spacers added before the
        // next device.
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      return dataView;
    }

    /// <summary>
    /// Infrared Devices tab: label/value blocks per device.
    /// </summary>
    private void BindInfraredDevices()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.INFRARED_DEVICES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.INFRARED_DEVICES) ||
        (AssetA.InfraredDevices.Count == 0 && AssetB.InfraredDevices.Count == 0))))
        return;

      // Plural when comparing or when there are several devices.
      string caption = (IsScanComparison || AssetA.InfraredDevices.Count > 1)
        ? "Infrared Devices"
        : "Infrared Device";

      if (AssetA.InfraredDevices.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetInfraredDevicesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetInfraredDevicesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's infrared-device list with fixed labels.
    /// </summary>
    private HorizontalDataView GetInfraredDevicesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.InfraredDevices.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Infrared Devices:", asset.InfraredDevices.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.InfraredDevices.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.InfraredDevice id = 
          asset.InfraredDevices[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several devices.
        if (asset.InfraredDevices.Count > 1)
          AddDataViewRow(dataView, "Infrared Device " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Description:", id.Description.Text);
        AddDataViewRow(dataView, "Manufacturer:", id.Manufacturer.Text);
        AddDataViewRow(dataView, "Name:", id.Name.ToString());
        AddDataViewRow(dataView, "Protocol Supported:", id.ProtocolSupported.Text);
        AddDataViewRow(dataView, "Protocol Supported Name:", id.ProtocolSupported.Text);
        AddDataViewRow(dataView, "Status:", id.Status.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Disk Drives tab: label/value blocks per drive, each followed by its partitions.
    /// </summary>
    private void BindDiskDrives()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DISK_DRIVES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.DISK_DRIVES) ||
        (AssetA.DiskDrives.Count == 0 && AssetB.DiskDrives.Count == 0))))
        return;

      // Plural when comparing or when there are several drives.
      string caption = (IsScanComparison || AssetA.DiskDrives.Count > 1)
        ? "Disk Drives"
        : "Disk Drive";

      if (AssetA.DiskDrives.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetDiskDrivesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetDiskDrivesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's disk list. The count row and spacer appear only when comparing or when
    /// there are several drives.
    /// </summary>
    private HorizontalDataView GetDiskDrivesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.DiskDrives.Count > 1)
      {
        AddDataViewRow(dataView, "Number of DiskDrives:", asset.DiskDrives.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.DiskDrives.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.DiskDrive dd = 
          asset.DiskDrives[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // The drive heading appears only when there are several drives, but partition headings
        // below always name the drive.
        if (asset.DiskDrives.Count > 1)
          AddDataViewRow(dataView, "Disk Drive " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Bytes Per Sector:", dd.BytesPerSector.ToString());
        AddDataViewRow(dataView, "Interface Type:", dd.InterfaceType.ToString());
        AddDataViewRow(dataView, "Manufacturer:", dd.Manufacturer.ToString());
        AddDataViewRow(dataView, "Model:", dd.Model.ToString());
        AddDataViewRow(dataView, "Status:", dd.Status.ToString());
        AddDataViewRow(dataView, "Total Cylinders:", dd.TotalCylinders.ToString());
        AddDataViewRow(dataView, "PTotal Heads:", dd.TotalHeads.ToString());
        AddDataViewRow(dataView, "Total Sectors:", dd.TotalSectors.ToString());
        AddDataViewRow(dataView, "Total Tracks:", dd.TotalTracks.ToString());
        AddDataViewRow(dataView, "Tracks Per Cylinder:", dd.TracksPerCylinder.ToString());

        // Each partition follows its drive as a sub-block with a blank row and a two-part heading;
        // a drive without partitions gets none. Example: the second partition of the first drive
        // is headed "Disk Drive 1 Partition 2".
        for (int j = 0; j < dd.Partitions.Count; j++)
        {
          Fenvolia.cAsset.Facade.Schema.Hardware.DiskPartition p =
            dd.Partitions[j];

          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, "Disk Drive " + (i + 1).ToString() + " Partition " + (j + 1).ToString(), string.Empty);

          AddDataViewRow(dataView, "Block Size:", p.BlockSize.ToString());
          AddDataViewRow(dataView, "Bootable:", p.Bootable.ToString());
          AddDataViewRow(dataView, "Boot Partition:", p.BootPartition.ToString());
          AddDataViewRow(dataView, "Name:", p.Name.ToString());
          AddDataViewRow(dataView, "Number Of Blocks:", p.NumberOfBlocks.ToString());
          AddDataViewRow(dataView, "Primary Partition:", p.PrimaryPartition.ToString());
          AddDataViewRow(dataView, "Size:", p.Size.ToString());
          AddDataViewRow(dataView, "Type:", p.Type.ToString());
        }
      }

      return dataView;
    }

    /// <summary>
    /// CD-ROM Drives tab: label/value blocks per drive.
    /// </summary>
    private void BindCDROMDrives()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.CDROM_DRIVES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.CDROM_DRIVES) ||
        (AssetA.CDRomDrives.Count == 0 && AssetB.CDRomDrives.Count == 0))))
        return;

      // Plural when comparing or when there are several drives.
      string caption = (IsScanComparison || AssetA.CDRomDrives.Count > 1)
        ? "CD-ROM Drives"
        : "CD-ROM Drive";

      if (AssetA.CDRomDrives.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetCDRomDrivesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetCDRomDrivesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }
        
    /// <summary>
    /// Builds one asset's CD-ROM list. The count row and spacer appear only when comparing or when
    /// there are several drives.
    /// </summary>
    private HorizontalDataView GetCDRomDrivesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.CDRomDrives.Count > 1)
      {
        AddDataViewRow(dataView, "Number of CD-Rom Drives:", asset.CDRomDrives.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.CDRomDrives.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.CdRomDrive cd = asset.CDRomDrives[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.CDRomDrives.Count > 1)
          AddDataViewRow(dataView, "CD-ROM Drive " + (i + 1).ToString(), string.Empty);

        // Labels come from the field captions and values from Text.
        AddDataViewRow(dataView, cd.Capabilities.Caption + ":", cd.Capabilities.Text);
        AddDataViewRow(dataView, cd.Drive.Caption + ":", cd.Drive.Text);
        AddDataViewRow(dataView, cd.Manufacturer.Caption + ":", cd.Manufacturer.Text);
        AddDataViewRow(dataView, cd.Name.Caption + ":", cd.Name.Text);
      }

      return dataView;
    }

    /// <summary>
    /// Floppy Drives tab: label/value blocks per drive.
    /// </summary>
    private void BindFloppyDrives()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_DRIVES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_DRIVES) ||
        (AssetA.FloppyDrives.Count == 0 && AssetB.FloppyDrives.Count == 0))))
        return;

      // Plural when comparing or when there are several drives.
      string caption = (IsScanComparison || AssetA.FloppyDrives.Count > 1)
        ? "Floppy Drives"
        : "Floppy Drive";

      if (AssetA.FloppyDrives.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetFloppyDrivesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetFloppyDrivesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's floppy-drive list with fixed labels.
    /// </summary>
    private HorizontalDataView GetFloppyDrivesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.FloppyDrives.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Floppy Drives:", asset.FloppyDrives.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.FloppyDrives.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.FloppyDrive fd =
          asset.FloppyDrives[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several drives.
        if (asset.FloppyDrives.Count > 1)
          AddDataViewRow(dataView, "Floppy Drive " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Description:", fd.Description.ToString());
        AddDataViewRow(dataView, "Manufacturer:", fd.Manufacturer.ToString());
        AddDataViewRow(dataView, "Name:", fd.Name.ToString());
        AddDataViewRow(dataView, "Status:", fd.Status.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Processors tab: label/value blocks per processor record.
    /// </summary>
    private void BindProcessors()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSORS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PROCESSORS) ||
        (AssetA.Processors.Count == 0 && AssetB.Processors.Count == 0))))
        return;

      // Plural when comparing or when there are several processors.
      string caption = (IsScanComparison || AssetA.Processors.Count > 1)
        ? "Processors"
        : "Processor";

      if (AssetA.Processors.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetProcessorsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetProcessorsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's processor list. Labels come from field captions. Values use Text for
    /// string fields and ToString for the others.
    /// </summary>
    private HorizontalDataView GetProcessorsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.Processors.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Processors:", asset.Processors.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.Processors.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.Processor proc = 
          asset.Processors[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered 1-based heading appears only when there are several processors.
        if (asset.Processors.Count > 1)
          AddDataViewRow(dataView, "Processor " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, proc.AddressWidth.Caption + ":", proc.AddressWidth.ToString());
        AddDataViewRow(dataView, proc.Architecture.Caption + ":", proc.Architecture.ToString());
        AddDataViewRow(dataView, proc.Availability.Caption + ":", proc.Availability.ToString());
        AddDataViewRow(dataView, proc.Caption.Caption + ":", proc.Caption.Text);
        AddDataViewRow(dataView, proc.CpuStatus.Caption + ":", proc.CpuStatus.ToString());
        AddDataViewRow(dataView, proc.CurrentClockSpeed.Caption + ":", proc.CurrentClockSpeed.ToString());
        AddDataViewRow(dataView, proc.DataWidth.Caption + ":", proc.DataWidth.ToString());
        AddDataViewRow(dataView, proc.Description.Caption + ":", proc.Description.Text);
        AddDataViewRow(dataView, proc.ExtClock.Caption + ":", proc.ExtClock.ToString());
        AddDataViewRow(dataView, proc.Family.Caption + ":", proc.Family.ToString());
        AddDataViewRow(dataView, proc.L2CacheSize.Caption + ":", proc.L2CacheSize.ToString());
        AddDataViewRow(dataView, proc.L2CacheSpeed.Caption + ":", proc.L2CacheSpeed.ToString());
        AddDataViewRow(dataView, proc.Level.Caption + ":", proc.Level.ToString());
        AddDataViewRow(dataView, proc.LoadPercentage.Caption + ":", proc.LoadPercentage.ToString());
        AddDataViewRow(dataView, proc.Manufacturer.Caption + ":", proc.Manufacturer.Text);
        AddDataViewRow(dataView, proc.MaxClockSpeed.Caption + ":", proc.MaxClockSpeed.ToString());
        AddDataViewRow(dataView, proc.Name.Caption + ":", proc.Name.Text);
        AddDataViewRow(dataView, proc.OtherFamilyDescription.Caption + ":", proc.OtherFamilyDescription.Text);
        AddDataViewRow(dataView, proc.ProcessorId.Caption + ":", proc.ProcessorId.Text);
        AddDataViewRow(dataView, proc.ProcessorType.Caption + ":", proc.ProcessorType.ToString());
        AddDataViewRow(dataView, proc.Revision.Caption + ":", proc.Revision.ToString());
        AddDataViewRow(dataView, proc.Role.Caption + ":", proc.Role.Text);
        AddDataViewRow(dataView, proc.SocketDesignation.Caption + ":", proc.SocketDesignation.Text);
        AddDataViewRow(dataView, proc.Status.Caption + ":", proc.Status.Text);
        AddDataViewRow(dataView, proc.StatusInfo.Caption + ":", proc.StatusInfo.Text);
        AddDataViewRow(dataView, proc.Stepping.Caption + ":", proc.Stepping.Text);
        AddDataViewRow(dataView, proc.UpgradeMethod.Caption + ":", proc.UpgradeMethod.Text);
        AddDataViewRow(dataView, proc.Version.Caption + ":", proc.Version.Text);
        // Each processor block ends with a blank row, in addition to the two spacers added before
        // the next processor.
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      return dataView;
    }

    /// <summary>
    /// Memory Devices tab: label/value blocks per memory module, with a capacity total at the top.
    /// </summary>
    private void BindPhysicalMemory()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PHYSICAL_MEMORY_DEVICES) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PHYSICAL_MEMORY_DEVICES) ||
        (AssetA.PhysicalMemoryDevices.Count == 0 && AssetB.PhysicalMemoryDevices.Count == 0))))
        return;

      // Plural when comparing or when there are several devices.
      string caption = (IsScanComparison || AssetA.PhysicalMemoryDevices.Count > 1)
        ? "Memory Devices"
        : "Memory Device";

      if (AssetA.PhysicalMemoryDevices.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetPhysicalMemoryDevicesDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetPhysicalMemoryDevicesDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's memory list. The count row is optional, but the total-capacity row and a
    /// spacer always appear.
    /// </summary>
    private HorizontalDataView GetPhysicalMemoryDevicesDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.PhysicalMemoryDevices.Count > 1)
        AddDataViewRow(dataView, "Number of Memory Devices:", asset.PhysicalMemoryDevices.Count.ToString());

      // The capacity total is formatted into binary units; per-module capacities below are shown
      // as raw field text.
      AddDataViewRow(dataView, "Total Memory Capacity:", GetDisplayValueFromBytes(GetTotalMemoryCapacity(asset)));
      AddDataViewRow(dataView, String.Empty, String.Empty);

      for (int i = 0; i < asset.PhysicalMemoryDevices.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.PhysicalMemory pm =
          asset.PhysicalMemoryDevices[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several modules.
        if (asset.PhysicalMemoryDevices.Count > 1)
          AddDataViewRow(dataView, "Memory Device " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Bank Label:", pm.BankLabel.ToString());
        AddDataViewRow(dataView, "Capacity:", pm.Capacity.ToString());
        AddDataViewRow(dataView, "Data Width:", pm.DataWidth.ToString());
        AddDataViewRow(dataView, "Device Locator:", pm.DeviceLocator.ToString());
        AddDataViewRow(dataView, "Form Factor:", pm.FormFactor.ToString());
        AddDataViewRow(dataView, "Manufacturer:", pm.Manufacturer.ToString());
        AddDataViewRow(dataView, "Model:", pm.Model.ToString());
        AddDataViewRow(dataView, "Position In Row:", pm.PositionInRow.ToString());
        AddDataViewRow(dataView, "Total Width:", pm.TotalWidth.ToString());
        AddDataViewRow(dataView, "Type Detail:", pm.TypeDetail.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Sums Capacity over all memory devices as ulong. Example: two devices of 4,294,967,296 bytes
    /// total 8,589,934,592 bytes, shown as 8 GB.
    /// </summary>
    private ulong GetTotalMemoryCapacity(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      ulong value = 0;

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.PhysicalMemory pm in
        asset.PhysicalMemoryDevices)
      {
        value += (ulong)pm.Capacity.Value;
      }

      return value;
    }

    /// <summary>
    /// System BIOS tab: label/value blocks per BIOS entry.
    /// </summary>
    private void BindBIOS()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BIOS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.BIOS) ||
        (AssetA.BIOSCollection.Count == 0 && AssetB.BIOSCollection.Count == 0))))
        return;

      // Plural ("System BIOSs") when comparing or when there are several entries.
      string caption = (IsScanComparison || AssetA.BIOSCollection.Count > 1)
        ? "System BIOSs"
        : "System BIOS";

      if (AssetA.BIOSCollection.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetBIOSCollectionDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;
        
        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetBIOSCollectionDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's BIOS list. Labels come from captions and most values from Text.
    /// </summary>
    private HorizontalDataView GetBIOSCollectionDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.BIOSCollection.Count > 1)
      {
        AddDataViewRow(dataView, "Number of System BIOSs:", asset.BIOSCollection.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.BIOSCollection.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.Bios bios = asset.BIOSCollection[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several entries.
        if (asset.BIOSCollection.Count > 1)
          AddDataViewRow(dataView, "System BIOS " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, bios.BIOSVersion.Caption + ":", bios.BIOSVersion.Text);
        AddDataViewRow(dataView, bios.Manufacturer.Caption + ":", bios.Manufacturer.Text);
        AddDataViewRow(dataView, bios.Name.Caption + ":", bios.Name.Text);
        AddDataViewRow(dataView, bios.PrimaryBIOS.Caption + ":", bios.PrimaryBIOS.Text);
        // The release date is shown through ToString, while the other fields use Text.
        AddDataViewRow(dataView, bios.ReleaseDate.Caption + ":", bios.ReleaseDate.ToString());
        AddDataViewRow(dataView, bios.SerialNumber.Caption + ":", bios.SerialNumber.Text);
        AddDataViewRow(dataView, bios.SMBIOSBIOSVersion.Caption + ":", bios.SMBIOSBIOSVersion.Text);
        AddDataViewRow(dataView, bios.SMBIOSMajorVersion.Caption + ":", bios.SMBIOSMajorVersion.Text);
        AddDataViewRow(dataView, bios.SMBIOSMinorVersion.Caption + ":", bios.SMBIOSMinorVersion.Text);
        AddDataViewRow(dataView, bios.SMBIOSPresent.Caption + ":", bios.SMBIOSPresent.Text);
        AddDataViewRow(dataView, bios.Status.Caption + ":", bios.Status.Text);
        AddDataViewRow(dataView, bios.Version.Caption + ":", bios.Version.Text);
      }

      return dataView;
    }

    /// <summary>
    /// System Slots tab: a table whose caption stays plural even for a single slot.
    /// </summary>
    private void BindSystemSlots()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SYSTEM_SLOTS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.SYSTEM_SLOTS) ||
        (AssetA.SystemSlots.Count == 0 && AssetB.SystemSlots.Count == 0))))
        return;

      string caption = "System Slots";

      // A single scan with no slots shows "No System Slots found."
      if (AssetA.SystemSlots.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      VerticalDataView dataView1 = GetSystemSlotsDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        VerticalDataView dataView3 = GetSystemSlotsDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's slot table with seven columns.
    /// </summary>
    private VerticalDataView GetSystemSlotsDataView(Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      VerticalDataView dataView = CreateVerticalDataViewInstance();

      // The count row appears when comparing or when there are several slots.
      if (IsScanComparison || asset.SystemSlots.Count > 1)
        AddDataViewRow(dataView, "Number of System Slots:", asset.SystemSlots.Count.ToString());

      dataView.AddColumn("Current Usage");
      dataView.AddColumn("Max Data Width");
      dataView.AddColumn("Number");
      dataView.AddColumn("Slot Designation");
      dataView.AddColumn("Status");
      dataView.AddColumn("Supports Hot Plug");
      dataView.AddColumn("Tag");

      foreach (Fenvolia.cAsset.Facade.Schema.Hardware.SystemSlot ss in asset.SystemSlots)
      {
        dataView.AddRow();
        // Cells here are keyed by each field's Caption instead of a literal, so each caption has
        // to match a column name added above for the cell to line up.
        dataView.AddData(ss.CurrentUsage.Caption, ss.CurrentUsage.ToString());
        dataView.AddData(ss.MaxDataWidth.Caption, ss.MaxDataWidth.ToString());
        dataView.AddData(ss.Number.Caption, ss.Number.ToString());
        dataView.AddData(ss.SlotDesignation.Caption, ss.SlotDesignation.ToString());
        dataView.AddData(ss.Status.Caption, ss.Status.ToString());
        dataView.AddData(ss.SupportsHotPlug.Caption, ss.SupportsHotPlug.ToString());
        dataView.AddData(ss.Tag.Caption, ss.Tag.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// IDE Controllers tab: label/value blocks per controller.
    /// </summary>
    private void BindIDEControllers()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.IDE_CONTROLLERS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.IDE_CONTROLLERS) ||
        (AssetA.IDEControllers.Count == 0 && AssetB.IDEControllers.Count == 0))))
        return;

      // Plural when comparing or when there are several controllers.
      string caption = (IsScanComparison || AssetA.IDEControllers.Count > 1)
        ? "IDE Controllers"
        : "IDE Controller";

      if (AssetA.IDEControllers.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetIDEControllersDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetIDEControllersDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's IDE controller list with fixed labels.
    /// </summary>
    private HorizontalDataView GetIDEControllersDataView(
      Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.IDEControllers.Count > 1)
      {
        AddDataViewRow(dataView, "Number of IDE Controllers:", asset.IDEControllers.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.IDEControllers.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.IDEController ide = asset.IDEControllers[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several controllers.
        if (asset.IDEControllers.Count > 1)
          AddDataViewRow(dataView, "IDE Controller " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Name:", ide.Name.ToString());
        AddDataViewRow(dataView, "Protocol Supported:", ide.ProtocolSupported.ToString());
        AddDataViewRow(dataView, "ProtocolSupportedName:", ide.ProtocolSupported.ToString());
        AddDataViewRow(dataView, "Status:", ide.Status.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Floppy Controllers tab: label/value blocks per controller.
    /// </summary>
    private void BindFloppyControllers()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_CONTROLLERS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.FLOPPY_CONTROLLERS) ||
        (AssetA.FloppyControllers.Count == 0 && AssetB.FloppyControllers.Count == 0))))
        return;

      // Plural when comparing or when there are several controllers.
      string caption = (IsScanComparison || AssetA.FloppyControllers.Count > 1)
        ? "Floppy Controllers"
        : "Floppy Controller";

      if (AssetA.FloppyControllers.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetFloppyControllersDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetFloppyControllersDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's floppy-controller list with fixed labels.
    /// </summary>
    private HorizontalDataView GetFloppyControllersDataView(
      Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.FloppyControllers.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Floppy Controllers:", asset.FloppyControllers.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.FloppyControllers.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.FloppyController fc =
          asset.FloppyControllers[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        // A numbered heading appears only when there are several controllers.
        if (asset.FloppyControllers.Count > 1)
          AddDataViewRow(dataView, "Floppy Controller " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Description:", fc.Description.ToString());
        AddDataViewRow(dataView, "Manufacturer:", fc.Manufacturer.ToString());
        AddDataViewRow(dataView, "Name:", fc.Name.ToString());
        AddDataViewRow(dataView, "Status:", fc.Status.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Video Controllers tab: label/value blocks per controller.
    /// </summary>
    private void BindVideoControllers()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.VIDEO_CONTROLLERS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.VIDEO_CONTROLLERS) ||
        (AssetA.VideoControllers.Count == 0 && AssetB.VideoControllers.Count == 0))))
        return;

      // Plural when comparing or when there are several controllers.
      string caption = (IsScanComparison || AssetA.VideoControllers.Count > 1)
        ? "Video Controllers"
        : "Video Controller";

      if (AssetA.VideoControllers.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetVideoControllersDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetVideoControllersDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's video-controller list with fixed labels and ToString values.
    /// </summary>
    private HorizontalDataView GetVideoControllersDataView(
      Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.VideoControllers.Count > 1)
      {
        AddDataViewRow(dataView, "Number of Video Controllers:", asset.VideoControllers.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.VideoControllers.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.VideoController vc = asset.VideoControllers[i];

        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.VideoControllers.Count > 1)
          AddDataViewRow(dataView, "Video Controller " + (i + 1).ToString(), string.Empty);

        // Adapter RAM is shown as the field's text, not formatted into binary units.
        AddDataViewRow(dataView, "Adapter RAM:", vc.AdapterRAM.ToString());
        AddDataViewRow(dataView, "Current Bits Per Pixel:", vc.CurrentBitsPerPixel.ToString());
        AddDataViewRow(dataView, "Current Horizontal Resolution:", vc.CurrentHorizontalResolution.ToString());
        AddDataViewRow(dataView, "Current Number Of Colors:", vc.CurrentNumberOfColors.ToString());
        AddDataViewRow(dataView, "Current Refresh Rate:", vc.CurrentRefreshRate.ToString());
        AddDataViewRow(dataView, "Current Vertical Resolution:", vc.CurrentVerticalResolution.ToString());
        AddDataViewRow(dataView, "Description:", vc.Description.ToString());
        AddDataViewRow(dataView, "Driver Date:", vc.DriverDate.ToString());
        AddDataViewRow(dataView, "Driver Specific Pens:", vc.DriverSpecificPens.ToString());
        AddDataViewRow(dataView, "Driver Version:", vc.DriverVersion.ToString());
        AddDataViewRow(dataView, "Installed Display Drivers:", vc.InstalledDisplayDrivers.ToString());
        AddDataViewRow(dataView, "Max Refresh Rate:", vc.MaxRefreshRate.ToString());
        AddDataViewRow(dataView, "Min Refresh Rate:", vc.MinRefreshRate.ToString());
        AddDataViewRow(dataView, "Name:", vc.Name.ToString());
        AddDataViewRow(dataView, "Status:", vc.Status.ToString());
        AddDataViewRow(dataView, "Video Architecture:", vc.VideoArchitecture.ToString());
        AddDataViewRow(dataView, "Video Memory Type:", vc.VideoMemoryType.ToString());
        AddDataViewRow(dataView, "Video Mode Description:", vc.VideoModeDescription.ToString());
        AddDataViewRow(dataView, "Video Processor:", vc.VideoProcessor.ToString());
        // Each controller block ends with a blank row, in addition to the spacers added before the
        // next one.
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      return dataView;
    }

    /// <summary>
    /// PCMCIA Controllers tab: label/value blocks per controller. It is the last tab DataBind adds.
    /// </summary>
    private void BindPCMCIAControllers()
    {
      if (!AssetA.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PCMCIA_CONTROLLERS) ||
        (IsScanComparison && (!AssetB.ContainsAssetType(Fenvolia.cAsset.Facade.Schema.AssetType.PCMCIA_CONTROLLERS) ||
        (AssetA.PCMCIAControllers.Count == 0 && AssetB.PCMCIAControllers.Count == 0))))
        return;

      // Plural when comparing or when there are several controllers.
      string caption = (IsScanComparison || AssetA.PCMCIAControllers.Count > 1)
        ? "PCMCIA Controllers"
        : "PCMCIA Controller";

      if (AssetA.PCMCIAControllers.Count == 0 && !IsScanComparison)
      {
        Literal l = new Literal();
        l.Text = "&nbsp;No " + caption + " found.";
        Tabs.Add(caption, l);
        return;
      }

      HorizontalDataView dataView1 = GetPCMCIAControllersDataView(AssetA);
      dataView1.HeaderEnabled = PrintableDisplay;
      dataView1.HeaderText = caption;

      if (IsScanComparison)
      {
        VerticalDataCompareView dataView2 = new VerticalDataCompareView();
        dataView2.HeaderEnabled = PrintableDisplay;
        dataView2.HeaderText = caption;

        dataView1.HeaderEnabled = true;
        dataView1.HeaderText = this.AssetATitle;
        dataView2.Items.Add(dataView1);
        HorizontalDataView dataView3 = GetPCMCIAControllersDataView(AssetB);
        dataView3.HeaderEnabled = true;
        dataView3.HeaderText = this.AssetBTitle;
        dataView2.Items.Add(dataView3);

        Tabs.Add(caption, dataView2);
      }
      else
        Tabs.Add(caption, dataView1);
    }

    /// <summary>
    /// Builds one asset's PCMCIA list, showing only manufacturer and name.
    /// </summary>
    private HorizontalDataView GetPCMCIAControllersDataView(
      Fenvolia.cAsset.Facade.Schema.Asset asset)
    {
      HorizontalDataView dataView = new HorizontalDataView();

      if (IsScanComparison || asset.PCMCIAControllers.Count > 1)
      {
        AddDataViewRow(dataView, "Number of PCMCIA Controllers:", asset.PCMCIAControllers.Count.ToString());
        AddDataViewRow(dataView, String.Empty, String.Empty);
      }

      for (int i = 0; i < asset.PCMCIAControllers.Count; i++)
      {
        Fenvolia.cAsset.Facade.Schema.Hardware.PcmciaController pc = 
          asset.PCMCIAControllers[i];

        // Here one blank row goes between consecutive controllers.
        if (i > 0)
        {
          AddDataViewRow(dataView, String.Empty, String.Empty);
        }

        if (asset.PCMCIAControllers.Count > 1)
          AddDataViewRow(dataView, "PCMCIA Controller " + (i + 1).ToString(), string.Empty);

        AddDataViewRow(dataView, "Manufacturer:", pc.Manufacturer.ToString());
        AddDataViewRow(dataView, "Name:", pc.Name.ToString());
      }

      return dataView;
    }

    /// <summary>
    /// Every table view is created here so they share the label colors: white text on the HTML
    /// color #6699cc. Horizontal views are created directly and keep their own defaults.
    /// </summary>
    private VerticalDataView CreateVerticalDataViewInstance()
    {
      VerticalDataView dv = new VerticalDataView();

      dv.LabelForeColor = System.Drawing.Color.White;
      dv.LabelBackColor = ColorTranslator.FromHtml("#6699cc");

      return dv;
    }

    private void AddDataViewRow(VerticalDataView dataView, string label, 
      string value)
    {
      // Adds one two-cell row: label, then value.
      DataViewRow row = new DataViewRow();

      // Only an exactly empty label becomes "&nbsp;"; a null label is passed on unchanged.
      DataViewItem item = new DataViewItem(DataViewItem.DataType.Label, 
        (label != string.Empty) ? label : "&nbsp;");
      row.Items.Add(item);

      // Null and empty values both become "&nbsp;", so the value cell always has content.
      item = new DataViewItem(DataViewItem.DataType.Data, 
        (string.IsNullOrEmpty(value)) ? "&nbsp;" : value);
      row.Items.Add(item);
      dataView.Rows.Add(row);
    }
    
    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value)
    {
      // Same two-cell row as the table-view overload, for label/value lists. It always adds the
      // row, with no comparison.
      DataViewRow row = new DataViewRow();

      // An empty label becomes "&nbsp;" so spacer and heading rows keep their height.
      DataViewItem item = new DataViewItem(
        DataViewItem.DataType.Label, 
        (label != string.Empty) ? label : "&nbsp;");
      row.Items.Add(item);

      item = new DataViewItem(
        DataViewItem.DataType.Data, 
        (string.IsNullOrEmpty(value)) ? "&nbsp;" : value);
      row.Items.Add(item);
      dataView.Rows.Add(row);
    }

    /// <summary>
    /// Comparison row without a difference column. It forwards with the flag off, so equal values
    /// drop the row. A null value2 means single mode, and the row is then always added.
    /// </summary>
    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value1, string value2)
    {
      AddDataViewRow(dataView, label, value1, value2, false);
    }

    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value1, string value2, bool addRowWhenValuesAreEqual)
    {
      // The null third value means no difference cell is added.
      AddDataViewRow(dataView, label, value1, value2, null, addRowWhenValuesAreEqual);
    }

    /// <summary>
    /// Counts are widened to ulong so they share the gap logic of the byte-size overload, and are
    /// shown as plain numbers rather than sizes.
    /// </summary>
    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      int value1, int value2)
    {
      AddDataViewRow(dataView, label, (ulong)value1, (ulong)value2, false);
    }

    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      ulong value1, ulong value2, bool isBytes)
    {
      // Nothing is added when the values are equal, whatever isBytes says. Otherwise the last
      // column holds the absolute gap from GetDifference.
      if (value1 != value2)
      {
        // With isBytes all three numbers are formatted by GetDisplayValueFromBytes. Example:
        // 3,221,225,472 and 2,147,483,648 give 3 GB | 2 GB | 1 GB.
        if (isBytes)
          AddDataViewRow(dataView, label, 
            GetDisplayValueFromBytes(value1), 
            GetDisplayValueFromBytes(value2),
            GetDisplayValueFromBytes(GetDifference(value1, value2)), false);
        else
          AddDataViewRow(dataView, label, 
            value1.ToString(), 
            value2.ToString(),
            GetDifference(value1, value2).ToString(), false);
      }
    }

    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value1, string value2, string value3)
    {
      // Forwards with the flag off, so equal first and second values drop the row.
      AddDataViewRow(dataView, label, value1, value2, value3, false);
    }
      
    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value1, string value2, string value3, bool addRowWhenValuesAreEqual)
    {
      // The unit argument is passed as null here.
      AddDataViewRow(dataView, label, value1, value2, value3, null, addRowWhenValuesAreEqual);
    }

    /// <summary>
    /// Every multi-value row ends up here. A null value2 marks single mode. With a non-null value2,
    /// equal first and second values skip the row unless addRowWhenValuesAreEqual is true. value3
    /// is never part of the equality test.
    /// </summary>
    private void AddDataViewRow(HorizontalDataView dataView, string label, 
      string value1, string value2, string value3, string unitDisplay, 
      bool addRowWhenValuesAreEqual)
    {
      if (value2 != null) // comparing
      {
        // String equality is exact and case-sensitive. Example: "Domain", "A", "A" with the flag
        // off adds nothing; "A", "B" adds [Domain | A | B].
        if (value1 == value2 && !addRowWhenValuesAreEqual)
          return;
      }

      DataViewRow row = new DataViewRow();

      // As in the two-value overloads, only an exactly empty label becomes "&nbsp;".
      DataViewItem item = new DataViewItem(
        DataViewItem.DataType.Label, 
        (label != string.Empty) ? label : "&nbsp;");
      row.Items.Add(item);

      // A null value adds no cell at all, which is how single-mode rows end up with two cells. An
      // empty value adds a "&nbsp;" cell so the column still renders.
      if (value1 != null)
      {
        // When unitDisplay is set it follows the value after one space, e.g. "512" and "MB" give
        // "512 MB". Empty values take no unit.
        item = new DataViewItem(DataViewItem.DataType.Data,
          (value1 != string.Empty) ? 
            (unitDisplay == null) ? value1 : string.Format("{0} {1}", value1, unitDisplay) : 
            "&nbsp;");
        row.Items.Add(item);
      }

      if (value2 != null)
      {
        item = new DataViewItem(DataViewItem.DataType.Data,
          (value2 != string.Empty) ? 
            (unitDisplay == null) ? value2 : string.Format("{0} {1}", value2, unitDisplay) : 
            "&nbsp;");
        row.Items.Add(item);
      }

      // The third value fills the Difference column in the summary. It is null in the per-tab
      // comparison rows, which have only two value columns.
      if (value3 != null)
      {
        item = new DataViewItem(DataViewItem.DataType.Data,
          (value3 != string.Empty) ? 
            (unitDisplay == null) ? value3 : string.Format("{0} {1}", value3, unitDisplay) : 
            "&nbsp;");
        row.Items.Add(item);
      }

      dataView.Rows.Add(row);
    }
 
    /// <summary>
    /// Absolute difference without going below zero in unsigned arithmetic: 5 and 3 give 2, and so
    /// do 3 and 5.
    /// </summary>
    private ulong GetDifference(ulong valueA, ulong valueB)
    {
      return (valueA > valueB) ? valueA - valueB : valueB - valueA;
    }

    /// <summary>
    /// Picks the largest binary unit (powers of 1024) that the value reaches and rounds to one
    /// decimal, halves away from zero. Example: 1,610,612,736 is at least 1024^3 = 1,073,741,824,
    /// so it shows as "1.5 GB"; 1,536 shows as "1.5 KB"; 1,000 stays "1000 bytes". The number's
    /// text follows the current culture.
    /// </summary>
    private string GetDisplayValueFromBytes(ulong bytes)
    {
      string display = null;

      // Math.Pow returns a double, but powers of 1024 up to the fourth are exact in a double, so
      // the ulong casts give exact thresholds. The division is also done in double before
      // rounding.
      if (bytes >= ((ulong)Math.Pow(1024, 4)))
        display = string.Format("{0} {1}", 
          Math.Round(bytes / (Math.Pow(1024, 4)), 1, MidpointRounding.AwayFromZero).ToString(), 
          "TB");
      else if (bytes >= ((ulong)Math.Pow(1024, 3)))
        display = string.Format("{0} {1}",
          Math.Round(bytes / (Math.Pow(1024, 3)), 1, MidpointRounding.AwayFromZero).ToString(), 
          "GB");
      else if (bytes >= ((ulong)Math.Pow(1024, 2)))
        display = string.Format("{0} {1}",
          Math.Round(bytes / (Math.Pow(1024, 2)), 1, MidpointRounding.AwayFromZero).ToString(), 
          "MB");
      else if (bytes >= ((ulong)Math.Pow(1024, 1)))
        display = string.Format("{0} {1}",
          Math.Round(bytes / (Math.Pow(1024, 1)), 1, MidpointRounding.AwayFromZero).ToString(), 
          "KB");
      else
        display = string.Format("{0} {1}", bytes.ToString(), "bytes");

      // Never null: every branch assigns a string, so zero gives "0 bytes".
      return display;
    }

    private string StringArrayToString(Array array)
    {
      // Joins with a comma by calling the two-argument form.
      return StringArrayToString(array, ",");
    }

    /// <summary>
    /// Appends each element's ToString plus the delimiter, then removes the one trailing delimiter.
    /// Example: {"a","b"} with "&lt;BR&gt;" gives "a&lt;BR&gt;b". An empty array gives an empty
    /// string, which the row helpers show as "&amp;nbsp;".
    /// </summary>
    private string StringArrayToString(Array array, string delimiter)
    {
      string text = string.Empty;

      // The array and every element must be non-null, because foreach and ToString are applied to
      // them directly.
      foreach (object o in array)
      {
        text += o.ToString() + delimiter;
      }

      // The EndsWith test holds whenever text is non-empty, since each element adds the delimiter
      // last. The Length test keeps an empty result from being cut.
      if (text.Length > 0 && text.EndsWith(delimiter.ToString()))
        text = text.Substring(0, text.Length - delimiter.Length);

      return text;
    }
 }
}
