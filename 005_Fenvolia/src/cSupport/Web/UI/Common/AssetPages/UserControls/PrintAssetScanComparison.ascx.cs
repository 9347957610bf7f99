using System;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.UserControls
{
	/// <summary>
	/// This control prints a comparison of two asset scans.
	/// </summary>
	public class PrintAssetScanComparison : PrintControl
	{
		/// <summary>
		/// The title literal.
		/// </summary>
		protected System.Web.UI.WebControls.Literal uxLiteral_Title;

		/// <summary>
		/// The asset comparison control.
		/// </summary>
		protected cAsset.Web.UI.WebControls.Asset uxAsset_Comparison;

		/// <summary>Handles the page_load event of the control.</summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Make sure the user is allowed to be on this page.
			if ((ScanAIsInventoryScan || !CurrentScanComparison.IsNew) && !CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Scan))
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx");
			else if (!ScanAIsInventoryScan && CurrentScanComparison.IsNew && !CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Asset_Scan))
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx");

			// If its a new one, populate the data for it
			if (CurrentScanComparison.IsNew)
			{
				// Only a new comparison gets a creation time here, in server local time; a saved
				// one keeps the date it was loaded with.
				CurrentScanComparison.CreatedDate = DateTime.Now;

				// Load in A side data
				if (ScanAIsInventoryScan)
					LoadInventoryScan(ScanAIdentifier, true);
				else
					LoadDynamicScan(ScanAIdentifier, true);

				// Load in B side data
				if (ScanBIsInventoryScan)
					LoadInventoryScan(ScanBIdentifier, false);
				else
					LoadDynamicScan(ScanBIdentifier, false);
			}

			// Both new and saved comparisons reach binding, so a saved one shows whatever its load
			// span brought back.
			BindScanComparison();
		}

		/// <summary>
		/// Private member.
		/// </summary>
		private ScanComparison _currentScanComparison;

		/// <summary>
		/// Gets the current scan comparison.
		/// </summary>
		/// <value>The current scan comparison.</value>
		private ScanComparison CurrentScanComparison
		{
			get
			{
				// Built once and then cached on this control, so the A and B data loaded in
				// Page_Load land on the same object that BindScanComparison reads. int.Parse
				// throws on a null or non-numeric SourceEntryIdentifier.
				if (_currentScanComparison == null)
				{
					// Create the load span we will need to load into scan comparison.
					ScanComparisonLoadSpan loadSpan = new ScanComparisonLoadSpan(true);

					// See if we should load an existing scan comparison based on the passed id
					int scanComparisonId = int.Parse(SourceEntryIdentifier);

					// An id of zero or less gives a fresh, empty comparison with no lookup.
					if (scanComparisonId > 0)
						_currentScanComparison = ScanComparisonService.Get(scanComparisonId, loadSpan);
					else
						_currentScanComparison = new ScanComparison();
				}

				// Every caller in this request shares this one instance.
				return _currentScanComparison;
			}
		}

		/// <summary>
		/// Private member.
		/// </summary>
		private int? _scanAIdentifier = null;

		/// <summary>
		/// Gets the scan A identifier.
		/// </summary>
		/// <value>The scan A identifier.</value>
		public int ScanAIdentifier
		{
			get
			{
				// Lazy load the value based on url
				if (!_scanAIdentifier.HasValue)
				{
					// A missing or empty aID gives 0, but a value that is not an integer throws a
					// FormatException.
					if (!string.IsNullOrEmpty(Request.QueryString["aID"]))
						_scanAIdentifier = int.Parse(Request.QueryString["aID"]);
					else
						_scanAIdentifier = 0;
				}

				return _scanAIdentifier ?? 0;
			}
		}

		/// <summary>
		/// Private member.
		/// </summary>
		private int? _scanBIdentifier = null;

		/// <summary>
		/// Gets the scan B identifier.
		/// </summary>
		/// <value>The scan B identifier.</value>
		public int ScanBIdentifier
		{
			get
			{
				// Lazy load the value based on url
				if (!_scanBIdentifier.HasValue)
				{
					// Same rule as aID: missing or empty gives 0, and a non-integer throws.
					if (!string.IsNullOrEmpty(Request.QueryString["bID"]))
						_scanBIdentifier = int.Parse(Request.QueryString["bID"]);
					else
						_scanBIdentifier = 0;
				}

				return _scanBIdentifier ?? 0;
			}
		}

		/// <summary>
		/// Private member.
		/// </summary>
		private bool? _scanAIsInventoryScan = null;

		/// <summary>
		/// Gets a value indicating whether [scan A is inventory scan].
		/// </summary>
		/// <value><c>true</c> if [scan A is inventory scan]; otherwise, <c>false</c>.</value>
		public bool ScanAIsInventoryScan
		{
			get
			{
				// Lazy load the value based on url
				if (!_scanAIsInventoryScan.HasValue)
				{
					// A missing flag means side A is an on-demand scan. bool.Parse accepts only
					// "true" or "false" in any letter case and throws on anything else.
					if (!string.IsNullOrEmpty(Request.QueryString["aIsInventory"]))
						_scanAIsInventoryScan = bool.Parse(Request.QueryString["aIsInventory"]);
					else
						_scanAIsInventoryScan = false;
				}

				return _scanAIsInventoryScan ?? false;
			}
		}

		/// <summary>
		/// Private member.
		/// </summary>
		private bool? _scanBIsInventoryScan = null;

		/// <summary>
		/// Gets a value indicating whether [scan B is inventory scan].
		/// </summary>
		/// <value><c>true</c> if [scan B is inventory scan]; otherwise, <c>false</c>.</value>
		public bool ScanBIsInventoryScan
		{
			get
			{
				// Lazy load the value based on url
				if (!_scanBIsInventoryScan.HasValue)
				{
					// A missing flag means side B is an on-demand scan; other text besides true or
					// false throws.
					if (!string.IsNullOrEmpty(Request.QueryString["bIsInventory"]))
						_scanBIsInventoryScan = bool.Parse(Request.QueryString["bIsInventory"]);
					else
						_scanBIsInventoryScan = false;
				}

				return _scanBIsInventoryScan ?? false;
			}
		}
		/// <summary>
		/// Loads the inventory scan.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadAssetA">if set to <c>true</c> [load asset A].</param>
		private void LoadInventoryScan(int identifier, bool loadAssetA)
		{
			// Get headers and data with no load spans
			cAsset.Data.Proxy.InventoryScanHistory inventoryScan;
			// The proxy service is disposed right after this single fetch. Only the returned scan
			// is used after that.
			using (var scervice = new cAsset.Data.Proxy.InventoryScanProxyService())
			    inventoryScan = scervice.GetHistoricalScan(identifier);

			// Bind the data appropriately
			if (inventoryScan != null)
			{
				// Inventory sides always get the fixed title "Inventory Scan", while on-demand
				// sides use the scan's own title.
				if (loadAssetA)
				{
					CurrentScanComparison.AssetA = inventoryScan.Asset;
					CurrentScanComparison.AssetAScanDate = inventoryScan.ScanDate;
					CurrentScanComparison.AssetATitle = "Inventory Scan";
				}
				else
				{
					CurrentScanComparison.AssetB = inventoryScan.Asset;
					CurrentScanComparison.AssetBScanDate = inventoryScan.ScanDate;
					CurrentScanComparison.AssetBTitle = "Inventory Scan";
				}
			}
			else
				throw new FenvoliaException("Unable to find scan data for inventory scan.") { AdditionalInformation = { { "InventoryScanIdentifier", identifier.ToString() } } };
		}

		/// <summary>
		/// Loads the dynamic scan.
		/// </summary>
		/// <param name="identifier">The identifier.</param>
		/// <param name="loadAssetA">if set to <c>true</c> [load asset A].</param>
		private void LoadDynamicScan(int identifier, bool loadAssetA)
		{
			// Load in the title, scan date, and asset
			DynamicScanLoadSpan loadSpan = new DynamicScanLoadSpan();
			// Each flag matches a field copied onto the comparison below.
			loadSpan.Title.Load = true;
			loadSpan.ScanDate.Load = true;
			loadSpan.AssetData.Load = true;

			// Get the scan
			var dynamicScan = DynamicScanService.Get(identifier, loadSpan);
			if (loadAssetA)
			{
				CurrentScanComparison.AssetA = dynamicScan.AssetData;
				CurrentScanComparison.AssetAScanDate = dynamicScan.ScanDate;
				CurrentScanComparison.AssetATitle = dynamicScan.Title;
			}
			else
			{
				CurrentScanComparison.AssetB = dynamicScan.AssetData;
				CurrentScanComparison.AssetBScanDate = dynamicScan.ScanDate;
				CurrentScanComparison.AssetBTitle = dynamicScan.Title;
			}
		}

		/// <summary>
		/// Binds the header and info objects to the fields.
		/// </summary>
		private void BindScanComparison()
		{
			// Bind the header data.
			if (string.IsNullOrEmpty(CurrentScanComparison.Title))
				uxLiteral_Title.Visible = false;
			else
				uxLiteral_Title.Text = Server.HtmlEncode(CurrentScanComparison.Title);

			// Bind asset data.
			uxAsset_Comparison.ScanComparisonTitle = CurrentScanComparison.Title;
			// For a saved comparison this is the stored creation date, not the time of this
			// request.
			uxAsset_Comparison.ScanComparisonCreateDate = CurrentScanComparison.CreatedDate;

			uxAsset_Comparison.AssetATitle = CurrentScanComparison.AssetATitle;
			uxAsset_Comparison.AssetAScanDate = CurrentScanComparison.AssetAScanDate;
			uxAsset_Comparison.AssetA = CurrentScanComparison.AssetA;

			uxAsset_Comparison.AssetBTitle = CurrentScanComparison.AssetBTitle;
			uxAsset_Comparison.AssetBScanDate = CurrentScanComparison.AssetBScanDate;
			uxAsset_Comparison.AssetB = CurrentScanComparison.AssetB;

			// Bind this data into the UI.
			uxAsset_Comparison.DataBind();
		}
	}
}
