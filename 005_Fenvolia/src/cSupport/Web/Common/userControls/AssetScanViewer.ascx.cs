/*
 * Lists the asset scans for one work item (an incident, problem or change) and for the PC assets
 * attached to it, and binds them to a grid. Setting AssetContainer checks the container type,
 * writes its entity type and number into hidden fields, and then assigns CurrentAssets. The
 * CurrentAssets setter saves the asset identifiers in view state and calls InitUI. InitUI sets
 * whether the new-scan link shows, fills the hidden asset fields through LoadAssetInfo and then
 * calls LoadScans, which reads those hidden fields rather than the container, so the fields must
 * be filled first. On postback, CurrentAssets rebuilds the assets from the saved identifiers, and
 * the radio list and reload button rebuild the grid through InitUI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

using Fenvolia.Data.Access;
using Proxy = Fenvolia.cSupport.Data.Proxy;
using System.Data;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.Common.userControls
{
    public partial class AssetScanViewer : System.Web.UI.UserControl
    {
        /// <summary>
        /// Backing delegate for AssetScanViewerReloaded; it is null while no handler is subscribed.
        /// </summary>
        private EventHandler cc;

        /// <summary>
        /// Cache of the loaded assets for the current request; it stays null until the getter or
        /// setter fills it.
        /// </summary>
        private AssetCollection _currentAssets = null;
        /// <summary>
        /// Asset identifiers kept in ViewState["CurrentAssets"], so the collection can be rebuilt
        /// on a later postback.
        /// </summary>
        private List<Int32> _currentAssetsList = null;
        private IAssetContainer _assetContainer;
        /// <summary>
        /// Load span used only when the getter reloads assets from view state; InitLoadSpan sets
        /// its flags before each use.
        /// </summary>
        private AssetLoadSpan loadSpan = new AssetLoadSpan(false);
        
        # region MEMBERS ##################################################################################

        /// <summary>
        /// Add and remove use a compare-exchange loop so that two threads subscribing at once
        /// cannot lose a handler. Each pass reads the current delegate and builds a new one, and it
        /// swaps only if the field still holds the value it read. Otherwise it retries with the
        /// value it found.
        /// </summary>
        public event EventHandler AssetScanViewerReloaded
        {
            add
            {
                EventHandler handler2;
                EventHandler oldHandler = cc;
                do
                {
                    handler2 = oldHandler;
                    // Delegate.Combine returns the other operand when one side is null, so the
                    // first subscriber works while cc is still null.
                    EventHandler newHandler = (EventHandler)Delegate.Combine(handler2, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref cc, newHandler, handler2);
                }
                while (oldHandler != handler2);
            }
            remove
            {
                EventHandler handler2;
                EventHandler oldHandler = cc;
                do
                {
                    handler2 = oldHandler;
                    // Delegate.Remove returns null once the last handler is removed, so cc returns
                    // to null and OnAssetScanViewerReloaded skips the call.
                    EventHandler newHandler = (EventHandler)Delegate.Remove(handler2, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref cc, newHandler, handler2);
                }
                while (oldHandler != handler2);
            }
        }

        /// <summary>
        /// Calls the subscribed handlers with this control as sender, and does nothing when none
        /// are subscribed.
        /// </summary>
        protected void OnAssetScanViewerReloaded(EventArgs e)
        {
            if (cc != null)
                cc(this, e);
        }

        /// <summary>
        /// Gets/Sets the current assets that the viewer is using
        /// </summary>
        public AssetCollection CurrentAssets
        {
            get
            {
                // The view state is read at most once per request; later calls return the cached
                // collection.
                if (_currentAssets == null)
                {
                    // __viewState Assets stored as array of Int32
                    if (this.Page.IsPostBack &&
                        ViewState["CurrentAssets"] is List<Int32> &&
                        (ViewState["CurrentAssets"] as List<Int32>).Count > 0)
                    {

                        // Requests the Guid, type, PC flag and inventory ID that LoadAssetInfo
                        // later reads from each asset.
                        InitLoadSpan(loadSpan);

                        _currentAssets = AssetCollectionService.Get((ViewState["CurrentAssets"] as List<Int32>).ToArray(),loadSpan,AssetContainer, false);

                    }

                    // __null asset ViewState value.
                    if (_currentAssets == null)
                    {
                        // Used when the request is not a postback, when view state holds no list
                        // or an empty list, or when the service returned null. Writing the empty
                        // list back means the next postback finds a list with zero entries and
                        // lands here again.
                        _currentAssets = new AssetCollection();
                        _currentAssetsList = new List<int>();

                        ViewState["CurrentAssets"] = _currentAssetsList;
                    }
                }

                return _currentAssets;
            }

            set
            {
                _currentAssets = value;
                _currentAssetsList = new List<int>();

                // The value must not be null, because a foreach over null throws
                // NullReferenceException.
                foreach (Asset a in _currentAssets)
                {
                    // Sets on each asset's own load span the same flags that the postback reload
                    // uses.
                    InitLoadSpan(a.LoadSpan);
                    _currentAssetsList.Add(a.Identifier);
                }

                // Only the identifiers survive the postback; the getter fetches the assets again
                // from the service.
                ViewState["CurrentAssets"] = _currentAssetsList;
                // Rebuilds the display at once. When this runs through the AssetContainer setter,
                // the hidden work-item fields have already been written.
                InitUI();
            }
        }

        public IAssetContainer AssetContainer
        {
            get
            {
                return _assetContainer;
            }
            set
            {
                // The value is stored before it is checked, so an unsupported container stays
                // assigned even though the exception below is thrown.
                _assetContainer = value;

                // __verify that we want to handle this asset container
                if (_assetContainer is IWorkItem &&
                    (_assetContainer is Fenvolia.cSupport.Entities.Change || _assetContainer is Fenvolia.cSupport.Entities.Incident || _assetContainer is Fenvolia.cSupport.Entities.Problem))
                {
                    IWorkItem wi = _assetContainer as IWorkItem;

                    // The entity type is stored as an integer string so that WorkItemType can
                    // rebuild it on requests where AssetContainer is not set.
                    uxHiddenField_ContainerType.Value = ((int)wi.EntityType).ToString();
                    uxHiddenField_WorkItemNumber.Value = wi.Number;

                }else{
                    // Argument {1} puts a line break between the message and the type name.
                    throw new NotSupportedException(
                        String.Format("The supplied container is not supported.{1}Supplied Container Type: {0}",
                         _assetContainer.GetType().ToString(), Environment.NewLine));
                }


                // Set The Assets this control should display
                CurrentAssets = _assetContainer.Assets;
            }
        }

        /// <summary>
        /// Uses the live container's type when one is set and falls back to the hidden field
        /// otherwise. For example, a hidden value of "2" yields (EntityTypes)2 whether or not that
        /// value is defined. A non-numeric value makes Int32.Parse throw. With neither source set,
        /// the result is Unknown.
        /// </summary>
        private EntityTypes WorkItemType
        {
            get
            {
                int containerType;

                if (AssetContainer != null)
                {
                    if (AssetContainer is Incident)
                        return EntityTypes.Incident;
                    else if (AssetContainer is Problem)
                        return EntityTypes.Problem;
                    else if (AssetContainer is Change)
                        return EntityTypes.Change;
                    else
                        return EntityTypes.Unknown;

                }
                else if (!String.IsNullOrEmpty(uxHiddenField_ContainerType.Value))
                {
                    containerType = Int32.Parse(uxHiddenField_ContainerType.Value);
                    return (EntityTypes)containerType;
                }
                return EntityTypes.Unknown;
            }
        }

        #endregion

        # region EVENTS ###################################################################################

        /// <summary>
        /// Needs a ScriptManager on the page, because ScriptManager.GetCurrent returns null without
        /// one. The script is registered only while the control is visible.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // __Add the Client-Side JS to the script manager.
            if (this.Visible)
                ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("AssetScanViewer.ascx.js")));
        }

        /// <summary>
        /// When the control is hidden, the whole body is skipped, so the grid and the hidden fields
        /// keep their earlier values.
        /// </summary>
        private void InitUI()
        {
            if (this.Visible)
            {
                // The role check sets the starting visibility, and the status rules below can only
                // hide the link, never show it.
                this.uxHyperLink_NewScan.Visible = Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan);

                // Do not allow new scans on closed or pending approval work items
                if (AssetContainer is Fenvolia.cSupport.Entities.Incident)
                {
                    Fenvolia.cSupport.Entities.Incident incident = AssetContainer as Fenvolia.cSupport.Entities.Incident;

                    if(incident.Status.Type == IncidentStatusTypes.Closed || incident.IsPendingApproval)
                        this.uxHyperLink_NewScan.Visible = false;
                }
                else if (AssetContainer is Fenvolia.cSupport.Entities.Problem)
                {
                    Fenvolia.cSupport.Entities.Problem problem = AssetContainer as Fenvolia.cSupport.Entities.Problem;

                    if(problem.Status.Type == ProblemStatusTypes.Closed)
                        this.uxHyperLink_NewScan.Visible = false;
                }
                else if (AssetContainer is Fenvolia.cSupport.Entities.Change)
                {
                    Fenvolia.cSupport.Entities.Change change = AssetContainer as Fenvolia.cSupport.Entities.Change;

                    if (change.Status.Type == ChangeStatusTypes.Closed || change.IsPendingApproval)
                        this.uxHyperLink_NewScan.Visible = false;
                }

                // get workitem machine info
                if (Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_View))
                    LoadAssetInfo();
                else
                    uxHiddenField_AssetGuids.Value = uxHiddenField_AssetTypeIds.Value = uxHiddenField_InventoryAssetID.Value = String.Empty;

                // populate the data grid
                LoadScans();
            }
        }

        /// <summary>
        /// Builds three comma-separated lists in the same order, with one entry per asset that has
        /// a non-empty Guid and a PC type. For example, two such assets give "g1,g2", "t1,t2" and
        /// "i1,i2". firstElem becomes true after the first entry, so a comma goes before every
        /// later one.
        /// </summary>
        private void LoadAssetInfo()
        {
            string assetGuids = String.Empty;
            string assetTypes = String.Empty;
            string invAssetIDs = String.Empty;

            bool firstElem = false;

            if (CurrentAssets.Count > 0)
            {
                foreach (Asset aTemp in CurrentAssets)
                {
                    // Skipped assets are left out of all three lists, so positions stay aligned
                    // across them.
                    if (aTemp.Guid != Guid.Empty && aTemp.Type.IsPcAsset)
                    {
                        if (firstElem)
                        {
                            assetGuids += ",";
                            assetTypes += ",";
                            invAssetIDs += ",";

                        }else{
                            firstElem = true;
                        }

                        assetGuids += aTemp.Guid.ToString();
                        assetTypes += aTemp.Type.Identifier.ToString();
                        invAssetIDs += aTemp.InventoryAssetID.ToString();
                    }
                }
            }

            uxHiddenField_AssetGuids.Value = assetGuids;
            uxHiddenField_AssetTypeIds.Value = assetTypes;
            uxHiddenField_InventoryAssetID.Value = invAssetIDs;
        }

        /// <summary>
        /// Fills a six-column table and binds it. A radio value of "1" adds only the latest scan
        /// from each source; any other value adds every scan.
        /// </summary>
        private void LoadScans()
        {
            DataSet ds = new DataSet();
            DataSet dsScans = new DataSet();
            dsScans.Tables.Add("MostRecentScans");
            DataTable dt = dsScans.Tables["MostRecentScans"];

            dt.Columns.Add(new DataColumn("ID", typeof(string)));
            dt.Columns.Add(new DataColumn("REP_NAME", typeof(string)));
            dt.Columns.Add(new DataColumn("DT_SCAN", typeof(DateTime)));
            dt.Columns.Add(new DataColumn("TITLE", typeof(string)));
            dt.Columns.Add(new DataColumn("MACHINE_NAME", typeof(string)));
            dt.Columns.Add(new DataColumn("IS_DYNAMIC", typeof(bool)));

            DataRow dr;
            // IDs of the work-item scans, used to skip the same scans when they come back again
            // through asset lookups.
            List<int> implicitScans = new List<int>();

            // In this mode, one row comes from the work-item scans, at most one from each asset
            // Guid, and one from each inventory ID that has history.
            if (uxRadioButtonList_DisplayType.SelectedValue == "1")
            {
                // MOST RECENT RESULTS ONLY
                using (Proxy.DynamicAssetScanProxyService dsProxy = new Proxy.DynamicAssetScanProxyService())
                {
                    ds = dsProxy.GetScansForWorkItem(uxHiddenField_WorkItemNumber.Value, WorkItemType);

                    if (DataAccessHelper.DataSetContainsRows(ds))
                    {
                        // The last row of the first returned table is treated as the most recent
                        // scan.
                        DataRow drTemp = ds.Tables[0].Rows[ds.Tables[0].Rows.Count-1];

                        dr = dt.NewRow();
                        dr["ID"] = drTemp["ID"];

                        // Store this ID as we dont want to duplicate results which are gethered explicitely and implicitly
                        implicitScans.Add((int)drTemp["ID"]);

                        dr["REP_NAME"] = drTemp["REP_NAME"];
                        dr["DT_SCAN"] = drTemp["DT_SCAN"];
                        dr["TITLE"] = drTemp["TITLE"];
                        dr["MACHINE_NAME"] = drTemp["MACHINE_NAME"];
                        dr["IS_DYNAMIC"] = true;
                        dt.Rows.Add(dr);
                    }
                }

                // GET IMPLICIT BASED ON ASSETS
                if (!String.IsNullOrEmpty(uxHiddenField_AssetGuids.Value))
                {
                    // RemoveEmptyEntries drops empty pieces, but a malformed entry still makes new
                    // Guid throw FormatException.
                    foreach (string assetEntry in uxHiddenField_AssetGuids.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {

                        using (Proxy.DynamicAssetScanProxyService dsProxy = new cSupport.Data.Proxy.DynamicAssetScanProxyService())
                        {
                            ds = dsProxy.GetScansForAsset(new Guid(assetEntry));

                            if (DataAccessHelper.DataSetContainsRows(ds))
                            {
                                DataRow drTemp = ds.Tables[0].Rows[ds.Tables[0].Rows.Count - 1];

                                // The ID is compared only with the work-item scan IDs; scans added
                                // for different assets are not checked against each other.
                                if (!implicitScans.Contains((int)drTemp["ID"]))
                                {
                                    dr = dt.NewRow();
                                    dr["ID"] = drTemp["ID"];
                                    dr["REP_NAME"] = drTemp["REP_NAME"];
                                    dr["DT_SCAN"] = drTemp["DT_SCAN"];
                                    dr["TITLE"] = drTemp["TITLE"];
                                    dr["MACHINE_NAME"] = drTemp["MACHINE_NAME"];
                                    dr["IS_DYNAMIC"] = true;
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }

                // Inventory rows are not checked for duplicates. This mode takes the first history
                // entry, while dynamic scans take the last row.
                if (!String.IsNullOrEmpty(uxHiddenField_InventoryAssetID.Value))
                {
                    foreach (string iai in uxHiddenField_InventoryAssetID.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var inventoryAssetId = Int32.Parse(iai);

                        using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService isProxy = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
                        {
                            var isHistoryCol = isProxy.GetHistoryForScan(inventoryAssetId);
                            if (isHistoryCol.Count > 0)
                            {
                                dr = dt.NewRow();
                                dr["ID"] = isHistoryCol[0].Identifier;
                                dr["DT_SCAN"] = isHistoryCol[0].ScanDate;
                                // The fixed rep name and title, together with IS_DYNAMIC set to
                                // false, mark rows that come from the inventory service rather
                                // than dynamic scans.
                                dr["REP_NAME"] = "System";
                                dr["MACHINE_NAME"] = isProxy.GetMachineNameForScan(inventoryAssetId);
                                dr["TITLE"] = "Inventory Scan";
                                dr["IS_DYNAMIC"] = false;
                                dt.Rows.Add(dr);
                            }
                        }
                    }
                }

            }else{

                // GET ALL SCANS FOR WORK ITEM
                // WORK ITEM IMPLICIT
                using (Proxy.DynamicAssetScanProxyService dsProxy = new Proxy.DynamicAssetScanProxyService())
                {
                    // Every work-item scan is added, and each ID is recorded so the asset loop
                    // below can skip it.
                    ds = dsProxy.GetScansForWorkItem(uxHiddenField_WorkItemNumber.Value, WorkItemType);

                    if (DataAccessHelper.DataSetContainsRows(ds))
                    {
                        foreach (DataRow drTemp in ds.Tables[0].Rows)
                        {
                            dr = dt.NewRow();
                            dr["ID"] = drTemp["ID"];
                            implicitScans.Add((int)drTemp["ID"]);
                            dr["REP_NAME"] = drTemp["REP_NAME"];
                            dr["DT_SCAN"] = drTemp["DT_SCAN"];
                            dr["TITLE"] = drTemp["TITLE"];
                            dr["MACHINE_NAME"] = drTemp["MACHINE_NAME"];
                            dr["IS_DYNAMIC"] = true;
                            dt.Rows.Add(dr);
                        }
                    }
                }

                // ASSET IMPLICIT
                foreach (string assetEntry in uxHiddenField_AssetGuids.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    using (Proxy.DynamicAssetScanProxyService dsProxy = new Proxy.DynamicAssetScanProxyService())
                    {
                        ds = dsProxy.GetScansForAsset(new Guid(assetEntry));

                        if (DataAccessHelper.DataSetContainsRows(ds))
                        {
                            foreach (DataRow drTemp in ds.Tables[0].Rows)
                            {
                                if (!implicitScans.Contains((int)drTemp["ID"]))
                                {
                                    dr = dt.NewRow();
                                    dr["ID"] = drTemp["ID"];
                                    dr["REP_NAME"] = drTemp["REP_NAME"];
                                    dr["DT_SCAN"] = drTemp["DT_SCAN"];
                                    dr["TITLE"] = drTemp["TITLE"];
                                    dr["MACHINE_NAME"] = drTemp["MACHINE_NAME"];
                                    dr["IS_DYNAMIC"] = true;
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }

                if (!String.IsNullOrEmpty(uxHiddenField_InventoryAssetID.Value))
                {
                    foreach (string iai in uxHiddenField_InventoryAssetID.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        var inventoryAssetId = Int32.Parse(iai);

                        using (Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService isProxy = new Fenvolia.cAsset.Data.Proxy.InventoryScanProxyService())
                        {


                            var isHistoryCol = isProxy.GetHistoryForScan(inventoryAssetId);
                            if (isHistoryCol.Count > 0)
                            {
                                // The machine name is fetched once for each inventory ID and
                                // reused for all of its history rows.
                                var machineName = isProxy.GetMachineNameForScan(inventoryAssetId);

                                foreach (var history in isHistoryCol)
                                {
                                    dr = dt.NewRow();
                                    dr["ID"] = history.Identifier;
                                    dr["DT_SCAN"] = history.ScanDate;
                                    dr["REP_NAME"] = "System";
                                    dr["MACHINE_NAME"] = machineName;
                                    dr["TITLE"] = "Inventory Scan";
                                    dr["IS_DYNAMIC"] = false;
                                    dt.Rows.Add(dr);
                                }
                            }
                        }
                    }
                }
            }

            // Bind DataGrid
            dgScans.DataSource = dsScans;
            // Binding a DataSet without a DataMember shows its first table, which here is
            // MostRecentScans.
            dgScans.DataBind();
        }

        #endregion

        # region CONTROL EVENTS ############################################################################

        /// <summary>
        /// Switching the display mode rebuilds the whole UI, and LoadScans reads the new selection.
        /// </summary>
        protected void uxRadioButtonList_DisplayType_SelectedIndexChanged(object sender, EventArgs e)
        {
            InitUI();
        }

        // __refresh the display
        protected void uxButton_Reload_Click(object sender, EventArgs e)
        {
            // When AssetContainer has not been set in this request, WorkItemType falls back to the
            // hidden container type, and the new-scan status rules are skipped.
            InitUI();
        }

        #endregion

        # region HELPERS ##################################################################################

        /// <summary>
        /// Changes the span passed in, setting load flags on exactly the members that LoadAssetInfo
        /// reads: the Guid, the type, the type's IsPcAsset and the inventory ID.
        /// </summary>
        private void InitLoadSpan(AssetLoadSpan assetLoadSpan)
        {
            assetLoadSpan.Guid.Load = true;
            assetLoadSpan.Type.Load = true;
            assetLoadSpan.InventoryAssetID.Load = true;
            assetLoadSpan.Type.IsPcAsset.Load = true;

        }

        #endregion
    }
}
