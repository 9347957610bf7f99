/*
 * Shows one scan in a dialog: either a historical inventory scan picked by inventoryScanID, or a
 * dynamic scan picked by dynamicScanID. For a dynamic scan, the current representative can save
 * it, attach it to an incident, problem or change and/or an asset, detach it, or delete it. On the
 * first request the query string supplies the scan, the work item type and number, and a
 * comma-separated list of asset GUIDs. The number and GUIDs are copied into hidden inputs, so
 * Page_Load can rebuild them on each postback before the button handlers run. Each handler checks
 * roles and per-work-item edit rights, calls the scan and history services and registers client
 * script for the opener window, then rebinds the asset control and rebuilds the menu with
 * InitMenuBar, whose items follow the same checks.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Data;
using Telerik.Web.UI;
using System.Text;

using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Data.Access;
using mivaTix.Framework.Web;

using gAsset = Fenvolia.cAsset;
using gAssetData = Fenvolia.cAsset.Data;
using gSupport = Fenvolia.cSupport;
using gSupportData = Fenvolia.cSupport.Data;
using gSupportEnts = Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    public partial class AssetScanResults : LicensedPageBase
    {
        /// <summary>
        /// Cache for CurrentInventoryScan. It stays null when inventoryScanID is absent or the
        /// service returns null, so in those cases every read of the property runs its lookup
        /// again.
        /// </summary>
        private gAssetData.Proxy.InventoryScanHistory _currentInventoryScan;
        /// <summary>
        /// Cache for CurrentDynamicScan, filled on first read. The page object lives for one
        /// request, so on a postback the scan is loaded again from dynamicScanID. In-memory changes
        /// a handler makes, such as the attached number or asset GUID, last only until the response
        /// is rendered.
        /// </summary>
        private gSupportEnts.DynamicScan _currentDynamicScan;
        /// <summary>
        /// Number of the incident, problem or change to attach. On the first request it comes from
        /// the incidentNumber query value; on postbacks it comes from the hidden txtWorkItemNumber
        /// that carries it across.
        /// </summary>
        private string _workItemNumberToAttach;
        /// <summary>
        /// GUIDs of the candidate assets, parsed from the assetGUID query value on the first
        /// request and from the hidden txtAssetGUID on postbacks. InitMenuBar uses its count to
        /// choose between per-asset submenus, a single asset item and the asset picker.
        /// </summary>
        private List<Guid> _assetGuidsToAttach;

        /// <summary>
        /// Gets the work item
        /// </summary>
        /// <returns>The work item</returns>
        public gSupportEnts.IWorkItem WorkItem
        {
            get
            {
                // With no workItemType in the query string (a scan opened from the scans list), the
                // work item is an incident, as the permission checks take it. int.Parse throws
                // FormatException when the value is not numeric.
                if (this.Request.QueryString["workItemType"] != null)
                    switch (int.Parse(this.Request.QueryString["workItemType"]))
                    {
                        // Each call returns a new, empty entity. It is only used for its type and
                        // its EntityName, never for its data. A number that matches no case
                        // gives null.
                        case gSupportEnts.EntityTypes.Incident:
                            return new gSupportEnts.Incident();
                        case gSupportEnts.EntityTypes.Problem:
                            return new gSupportEnts.Problem();
                        case gSupportEnts.EntityTypes.Change:
                            return new gSupportEnts.Change();
                        default:
                            return null;
                    }
                else
                    return new gSupportEnts.Incident();
            }
        }

        /// <summary>
        /// Gets the type of the work item.
        /// </summary>
        /// <value>The type of the work item.</value>
        public gSupportEnts.EntityTypes WorkItemType
        {
            get
            {
                // WorkItem builds a fresh instance on every read, so each branch here re-reads the
                // query string. The result depends only on workItemType. For example, a
                // workItemType equal to (int)EntityTypes.Problem gives Problem, a missing value
                // gives Incident, and an unmatched value gives Unknown.
                if (this.WorkItem != null)
                    if (this.WorkItem is gSupportEnts.Incident)
                        return gSupportEnts.EntityTypes.Incident;
                    else if (this.WorkItem is gSupportEnts.Problem)
                        return gSupportEnts.EntityTypes.Problem;
                    else if (this.WorkItem is gSupportEnts.Change)
                        return gSupportEnts.EntityTypes.Change;
                    else
                        return gSupportEnts.EntityTypes.Unknown;
                else
                    return gSupportEnts.EntityTypes.Unknown;
            }
        }

        /// <summary>
        /// The button handlers are wired here, before base.OnInit, so they are attached well before
        /// ASP.NET raises ServerClick for a postback. That happens after Page_Load has rebuilt the
        /// per-request state.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        #region Code Behind property methods
        /// <summary>
        /// Subscribes the four hidden HTML buttons to their handlers. Without these lines a button
        /// postback would run Page_Load only, and no save, attach, detach or delete would happen.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnSaveDynamicScan.ServerClick += new System.EventHandler(this.btnSaveDynamicScan_ServerClick);
            this.btnAttach.ServerClick += new System.EventHandler(this.btnAttach_ServerClick);
            this.btnDetach.ServerClick += new System.EventHandler(this.btnDetach_ServerClick);
            this.btnDelete.ServerClick += new System.EventHandler(this.btnDelete_ServerClick);

        }

        /// <summary>
        /// Gets the current Asset Inventory Scan
        /// </summary>
        /// <returns>Asset Inventory Scan</returns>
        private gAssetData.Proxy.InventoryScanHistory CurrentInventoryScan
        {
            // Loads the historical scan at most once per request when a scan is found. int.Parse
            // throws FormatException for a non-numeric inventoryScanID. As a side effect, the
            // scan's identifier is written into the hidden txtInventoryScanIdentifier, so it
            // appears in the rendered page.
            get
            {
                if (_currentInventoryScan == null)
                {
                    if (this.Request.QueryString["inventoryScanID"] != null)
                    {
                        // The proxy service is disposed as soon as the scan has been fetched; the
                        // returned object is kept in the field.
                        using (gAssetData.Proxy.InventoryScanProxyService service = new gAssetData.Proxy.InventoryScanProxyService())
                        {
                            _currentInventoryScan = service.GetHistoricalScan(int.Parse(this.Request.QueryString["inventoryScanID"]));
                            // Only a scan that was found fills the hidden identifier; a null
                            // result leaves the input as it was.
                            if (_currentInventoryScan != null)
                                this.txtInventoryScanIdentifier.Value = _currentInventoryScan.Identifier.ToString();
                        }
                    }
                    else
                        _currentInventoryScan = null;
                }
                return _currentInventoryScan;
            }
        }

        /// <summary>
        /// Gets or sets the current Asset Dynamic Scan
        /// </summary>
        /// <returns>Asset dynamic scan</returns>
        private gSupportEnts.DynamicScan CurrentDynamicScan
        {
            // Loads the dynamic scan on first read in a request. With dynamicScanID present, the
            // saved scan is loaded with a DynamicScanLoadSpan built with true, and its identifier
            // is copied to the hidden txtDynamicScanIdentifier; a non-numeric value throws
            // FormatException. Without it, an empty DynamicScan is created, which Page_Load and
            // InitMenuBar examine through IsNew, AttachedIncidentNumber and AttachedAssetGuid.
            get
            {
                if (_currentDynamicScan == null)
                {
                    //Loadspans
                    var dynamicScanLoadSpan = new gSupportEnts.LoadSpans.DynamicScanLoadSpan(true);

                    if (this.Request.QueryString["dynamicScanID"] != null)
                    {
                        _currentDynamicScan = new gSupportEnts.DynamicScan(int.Parse(this.Request.QueryString["dynamicScanID"]), dynamicScanLoadSpan);
                        this.txtDynamicScanIdentifier.Value = _currentDynamicScan.Identifier.ToString();
                    }
                    else
                        _currentDynamicScan = new gSupportEnts.DynamicScan();
                }
                return _currentDynamicScan;
            }
            // Replaces the cached scan for the rest of the request; the next read returns this
            // instance instead of loading again.
            set
            {
                _currentDynamicScan = value;
            }
        }

        /// <summary>
        /// Gets or sets the incident number to attach.
        /// </summary>
        /// <value>The incident number to attach.</value>
        public string WorkItemNumberToAttach
        {
            // Never returns null: a missing value becomes string.Empty. InitMenuBar tests it with
            // IsNullOrEmpty, and btnAttach_ServerClick compares it with string.Empty before
            // writing history.
            get
            {
                if (_workItemNumberToAttach == null)
                    _workItemNumberToAttach = string.Empty;
                return _workItemNumberToAttach;
            }
            set { _workItemNumberToAttach = value; }
        }

        /// <summary>
        /// Gets or sets the asset GUIDs to attach.
        /// </summary>
        /// <value>The asset GUIDs to attach.</value>
        public List<Guid> AssetGuidsToAttach
        {
            // Creates the list on first read, so callers can Add and check Count without a null
            // test. An empty list means no asset was offered, and InitMenuBar then shows the
            // "Attach to Asset..." picker instead.
            get
            {
                if (_assetGuidsToAttach == null)
                    _assetGuidsToAttach = new List<Guid>();
                return _assetGuidsToAttach;
            }
            set { _assetGuidsToAttach = value; }
        }
        #endregion
        #region Page event methods
        /// <summary>
        /// Runs before the button handlers. On a postback it only restores the asset GUIDs and work
        /// item number from the hidden inputs, because fields start empty in each request. On the
        /// first request it checks the role, binds the scan and builds the menu.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            #region PostBack
            if (this.Page.IsPostBack)
            {
                // new Guid throws FormatException for a malformed entry. Empty entries are
                // dropped, so "g1,,g2" gives two GUIDs.
                if (this.txtAssetGUID.Value != string.Empty)
                {
                    foreach (string guid in this.txtAssetGUID.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                        this.AssetGuidsToAttach.Add(new Guid(guid));
                }

                // Copies back the number that the first request stored in txtWorkItemNumber, so
                // the handlers and permission checks see the same work item number.
                this.WorkItemNumberToAttach = this.txtWorkItemNumber.Value;
            }
            #endregion
            #region !PostBack
            else
            {
                // Both clauses require the lack of the Asset_Scan role, and their other conditions
                // are complements of each other. So any user without Asset_Scan is redirected
                // here, whichever scan kind is shown. DenyPermission ends the response, so nothing
                // below runs for them.
                if ((this.CurrentInventoryScan == null &&  this.CurrentDynamicScan.IsNew && !Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan)) ||
                    ((this.CurrentInventoryScan != null || !this.CurrentDynamicScan.IsNew) && !Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan)))
                    this.DenyPermission();

                // An inventory scan is read-only: its title, date and asset are shown, the attach
                // and delete buttons are hidden, and no dynamic scan is bound.
                if(this.CurrentInventoryScan != null)
                {
                    this.assetControl.AssetATitle = this.CurrentInventoryScan.Title;
                    this.assetControl.AssetAScanDate = this.CurrentInventoryScan.ScanDate;
                    this.assetControl.AssetA = this.CurrentInventoryScan.Asset;
                    this.assetControl.DataBind();
                    // Hide these buttons because the Attach / Delete will never happen
                    // for an Inventory Scan
                    this.btnAttach.Visible = false;
                    this.btnDelete.Visible = false;
                }
                else
                {
                    // The GUID list is kept in the hidden txtAssetGUID so the postback branch can
                    // parse it again. Example: assetGUID "g1,g2" puts two GUIDs in
                    // AssetGuidsToAttach, and InitMenuBar then offers one submenu entry per asset.
                    if (this.Request.QueryString["assetGUID"] != null &&
                        this.Request.QueryString["assetGUID"] != string.Empty)
                    {
                        this.txtAssetGUID.Value = this.Request.QueryString["assetGUID"];
                        foreach (string guid in this.txtAssetGUID.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                            this.AssetGuidsToAttach.Add(new Guid(guid));
                    }

                    // The number is only taken when workItemType is missing or names an Incident,
                    // Problem or Change. Otherwise WorkItem is null and the number is ignored.
                    if (this.Request.QueryString["incidentNumber"] != null && this.WorkItem != null)
                    {
                        // The number goes into the hidden txtWorkItemNumber for postbacks, and the
                        // type's enum name, such as Problem, goes into uxHidden_WorkItemType.
                        this.WorkItemNumberToAttach = this.Request.QueryString["incidentNumber"];
                        this.txtWorkItemNumber.Value = this.WorkItemNumberToAttach;
                        this.uxHidden_WorkItemType.Value = this.WorkItemType.ToString();
                    }

                    // For a dynamic scan the asset control shows the scan's own title, date and
                    // data.
                    BindDynamicScan();
                }
                // Built for both scan kinds; InitMenuBar itself leaves out the scan actions when
                // an inventory scan is shown.
                InitMenuBar();
            }
            #endregion
        }

        #region InitMenuBar
        /// <summary>
        /// Initializes the menu bar.
        /// </summary>
        private void InitMenuBar()
        {
            // Clearing first lets the handlers call this method again after an action without
            // duplicating items. Each call rebuilds the whole menu from the current scan state.
            this.uxRadMenu.Items.Clear();
            string group = "Selection";
            string id = this.uxRadMenu.ClientID;

            //// Create the Selection menu
            FenvoliaRadMenuItem newSelectionItem = new FenvoliaRadMenuItem(group);

            // For an inventory scan, only the print and close items and the New menu are added.
            if (this.CurrentInventoryScan == null)
            {
                // hasPermission means the rep may edit the relevant work item, and a number the
                // scan is already attached to takes precedence over the number offered for
                // attaching. The type always comes from workItemType; any WorkItem that is neither
                // Problem nor Change, null included, gets the incident check. With no number at
                // all it stays false.
                bool hasPermission = false;

                if (!string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber))
                {
                    if (this.WorkItem is gSupportEnts.Problem)
                        hasPermission = HasProblemPermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Problem_Editor);
                    else if (this.WorkItem is gSupportEnts.Change)
                        hasPermission = HasChangePermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Change_Editor);
                    else
                        hasPermission = HasIncidentPermisson(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Incident_Editor);
                }
                else if (!string.IsNullOrEmpty(this.WorkItemNumberToAttach))
                {
                    if (this.WorkItem is gSupportEnts.Problem)
                        hasPermission = HasProblemPermission(WorkItemNumberToAttach, AccessRoleTypes.Problem_Editor);
                    else if (this.WorkItem is gSupportEnts.Change)
                        hasPermission = HasChangePermission(WorkItemNumberToAttach, AccessRoleTypes.Change_Editor);
                    else
                        hasPermission = HasIncidentPermisson(WorkItemNumberToAttach, AccessRoleTypes.Incident_Editor);
                }

                // Asset_Edit decides every asset attach and detach item. In the delete check, it
                // also decides whether a scan attached to an asset may be deleted.
                bool canSave = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit);

                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
                {
                    // Save items appear only while PendingDeletion is set.
                    // btnSaveDynamicScan_ServerClick and btnAttach_ServerClick clear it, so after
                    // a save these items disappear from the rebuilt menu. As the labels show, the
                    // bool passed to saveDynamicScan separates plain save from save-and-close.
                    if (this.CurrentDynamicScan.PendingDeletion)
                    {
                        newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:saveDynamicScan(false)", group, id));
                        newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Save and Close Window", "javascript:saveDynamicScan(true)", group, id));
                    }

                    // Starts empty so the Count tests below work when no assets are loaded.
                    gSupportEnts.Collections.AssetCollection assetsToAttachTo = new gSupportEnts.Collections.AssetCollection();

                    // Assets are loaded only when an asset item could be offered: the rep holds
                    // Asset_Edit, the scan has no asset yet, and GUIDs were given. The load span
                    // fetches just Name and Guid, the two values the menu items use.
                    if (canSave && this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty && this.AssetGuidsToAttach.Count > 0)
                    {
                        gSupportEnts.LoadSpans.AssetLoadSpan loadSpan = new gSupportEnts.LoadSpans.AssetLoadSpan(false);
                        loadSpan.Name.Load = true;
                        loadSpan.Guid.Load = true;
                        assetsToAttachTo = gSupport.Services.AssetCollectionService.Get(this.AssetGuidsToAttach.ToArray(), loadSpan);
                    }

                    // The branches go from widest to narrowest: both targets, then asset only,
                    // then work item only, then the asset picker when no GUIDs were given.
                    // Example: one GUID, an incident number the rep may edit, nothing attached and
                    // Asset_Edit held give an Attach menu with "to {EntityName}", "to Asset" and
                    // "to {EntityName} and Asset".
                    if (hasPermission && !string.IsNullOrEmpty(this.WorkItemNumberToAttach) && string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber) &&
                        canSave && this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty && this.AssetGuidsToAttach.Count > 0)
                    {
                        FenvoliaRadMenuItem attachToMenu = new FenvoliaRadMenuItem("Attach");
                        // With several assets, each choice that involves an asset becomes a
                        // submenu listing the assets by name, and the chosen asset's GUID is
                        // passed in the script call. As the labels show, the first flag of
                        // attachScan selects the asset and the second the work item.
                        if (assetsToAttachTo.Count > 1)
                        {
                            FenvoliaRadMenuItem attachToWorkItemAndMultipleAssetMenus = new FenvoliaRadMenuItem(string.Format("to {0} and Asset", this.WorkItem.EntityName));
                            FenvoliaRadMenuItem attachToAssetMenu = new FenvoliaRadMenuItem("to Asset");

                            foreach (gSupportEnts.Asset asset in assetsToAttachTo)
                            {
                                attachToAssetMenu.Items.Add(new FenvoliaRadMenuItem(asset.Name, "javascript:attachScan(true,false,'" + asset.Guid.ToString() + "')", group, id));
                                attachToWorkItemAndMultipleAssetMenus.Items.Add(new FenvoliaRadMenuItem(asset.Name, "javascript:attachScan(true,true,'" + asset.Guid.ToString() + "')", group, id));
                            }

                            attachToMenu.Items.Add(new FenvoliaRadMenuItem(string.Format("to {0}", this.WorkItem.EntityName), "javascript:attachScan(false, true,'')", group, id));
                            attachToMenu.Items.Add(attachToAssetMenu);
                            attachToMenu.Items.Add(attachToWorkItemAndMultipleAssetMenus);
                            newSelectionItem.Items.Add(attachToMenu);
                        }
                        else
                        {
                            // With a single asset, the asset items use the GUID of the first
                            // loaded asset.
                            attachToMenu.Items.Add(new FenvoliaRadMenuItem(string.Format("to {0}", this.WorkItem.EntityName), "javascript:attachScan(false, true,'')", group, id));
                            attachToMenu.Items.Add(new FenvoliaRadMenuItem("to Asset", "javascript:attachScan(true,false,'" + assetsToAttachTo[0].Guid.ToString() + "')", group, id));
                            attachToMenu.Items.Add(new FenvoliaRadMenuItem(string.Format("to {0} and Asset", this.WorkItem.EntityName), "javascript:attachScan(true,true,'" + assetsToAttachTo[0].Guid.ToString() + "')", group, id));

                            newSelectionItem.Items.Add(attachToMenu);
                        }
                    }
                    else if (canSave && this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty && this.AssetGuidsToAttach.Count > 0)
                    {
                        if (assetsToAttachTo.Count > 1)
                        {
                            FenvoliaRadMenuItem attachToMultipleAssetMenus = new FenvoliaRadMenuItem("Attach to Asset");
                            foreach (gSupportEnts.Asset asset in assetsToAttachTo)
                                attachToMultipleAssetMenus.Items.Add(new FenvoliaRadMenuItem(asset.Name, "javascript:attachScan(true,false,'" + asset.Guid.ToString() + "')", group, id));

                            newSelectionItem.Items.Add(attachToMultipleAssetMenus);
                        }
                        else
                            newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Attach to Asset", "javascript:attachScan(true,false,'" + this.AssetGuidsToAttach[0].ToString() + "')", group, id));
                    }
                    else if (hasPermission && !string.IsNullOrEmpty(this.WorkItemNumberToAttach) && string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber))
                        newSelectionItem.Items.Add(new FenvoliaRadMenuItem(string.Format("Attach to {0}", this.WorkItem.EntityName), "javascript:attachScan(false, true,'')", group, id));
                    else if (canSave && this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty && this.AssetGuidsToAttach.Count == 0)
                        newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Attach to Asset...", "javascript:findAssetToAttach();", group, id));
                }

                // Detach items mirror the attach ones. A combined menu appears when the scan is
                // attached both to a work item the rep may edit and to an asset while the rep
                // holds Asset_Edit. Otherwise a single item is added for whichever side is
                // allowed. The third flag of detachScan is false in every item here.
                if (hasPermission && !string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber) &&
                    (canSave && this.CurrentDynamicScan.AttachedAssetGuid != Guid.Empty ))
                {
                    FenvoliaRadMenuItem detachFromMenu = new FenvoliaRadMenuItem("Detach");
                    detachFromMenu.Items.Add(new FenvoliaRadMenuItem(string.Format("from {0}", this.WorkItem.EntityName), "javascript:detachScan(false, true, false)", group, id));
                    detachFromMenu.Items.Add(new FenvoliaRadMenuItem("from Asset", "javascript:detachScan(true, false, false)", group, id));
                    detachFromMenu.Items.Add(new FenvoliaRadMenuItem(string.Format("from {0} and Asset", this.WorkItem.EntityName), "javascript:detachScan(true, true, false)", group, id));
                    newSelectionItem.Items.Add(detachFromMenu);
                }
                else if (canSave && this.CurrentDynamicScan.AttachedAssetGuid != Guid.Empty)
                    newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Detach from Asset", "javascript:detachScan(true, false, false)", group, id));
                else if (hasPermission && !string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber))
                    newSelectionItem.Items.Add(new FenvoliaRadMenuItem(string.Format("Detach from {0}", this.WorkItem.EntityName), "javascript:detachScan(false, true, false)", group, id));

                //Check for permission to delete
                if (!this.CurrentDynamicScan.PendingDeletion && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
                {
                    //If the scan is not attached to an Incident or if it is attached to an Incident and the user has premission to the incident
                    if (string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber) || hasPermission)
                    //And if the scan is not attached to an Asset or if it is attached to an Asset and the user has permission to Detach
                    if (this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty || canSave)
                        newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:deleteScan()", group, id));
                }
            }

            // These items are added for every scan, inventory scans included.
            newSelectionItem.Items.Add(new FenvoliaRadMenuSeparatorItem());
            newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Print All...", "javascript:doPrint()", group, id));
            // The selection to print is found in the element whose id is the asset control's ID
            // followed by "_ContentCollection".
            newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Print Selected...", "javascript:PrintSelected($('#" + this.assetControl.ID + "_ContentCollection')[0])", group, id));
            newSelectionItem.Items.Add(new FenvoliaRadMenuSeparatorItem());
            newSelectionItem.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:self.close()", group, id));

            this.uxRadMenu.Items.Add(newSelectionItem);

            //// Create the New menu
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {

                // The New menu is added only for reps with Asset_Scan; it opens the scan selector
                // window or runs the comparison script.
                FenvoliaRadMenuItem newItem = new FenvoliaRadMenuItem("New");

                newItem.Items.Add(new FenvoliaRadMenuItem("Scan...", "javascript:window.open('AssetScanSelector.aspx');", "New", id));
                newItem.Items.Add(new FenvoliaRadMenuItem("Scan Comparison...", "javascript:compareScan();", "New", id));
                this.uxRadMenu.Items.Add(newItem);
            }

        }
        #endregion

        #region BindDynamicScan
        /// <summary>
        /// Binds the dynamic scan.
        /// </summary>
        private void BindDynamicScan()
        {
            // Pushes the dynamic scan into the asset control and rebinds it. Handlers call it
            // after their changes, so the rendered page uses this request's scan object.
            this.assetControl.AssetATitle = this.CurrentDynamicScan.Title;
            this.assetControl.AssetAScanDate = this.CurrentDynamicScan.ScanDate;
            this.assetControl.AssetA = this.CurrentDynamicScan.AssetData;
            this.assetControl.DataBind();
        }
        #endregion
        #endregion
        #region Code Behind events
        /// <summary>
        /// Handles the ServerClick event of the btnSaveDynamicScan control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnSaveDynamicScan_ServerClick(object sender, EventArgs e)
        {
            // Without Asset_Scan the click does nothing: nothing is saved and the menu is not
            // rebuilt.
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                // Clearing PendingDeletion keeps the scan: InitMenuBar stops offering Save and may
                // now offer Delete, which requires the flag to be clear. The title comes from the
                // hidden txtTitle.
                this.CurrentDynamicScan.PendingDeletion = false;
                this.CurrentDynamicScan.Title = this.txtTitle.Value;
                gSupport.Services.DynamicScanService.Save(this.CurrentDynamicScan);
                BindDynamicScan();
                InitMenuBar();

                // bool.Parse accepts "true" or "false" in any case and throws FormatException for
                // anything else, an empty value included. When true, a startup script closes the
                // window after the page renders.
                if (bool.Parse(this.txtSaveAndClose.Value))
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "saveAndClose", "<script language=\"Javascript\">window.close();</script>");
            }
        }

        /// <summary>
        /// Handles the ServerClick event of the btnAttach control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnAttach_ServerClick(object sender, EventArgs e)
        {
            // The request's choices arrive in hidden inputs: whether to attach to the asset,
            // whether to attach to the work item, and which asset GUID to use.
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                bool criteriaMet = false;
                bool attachToAsset = false;
                bool attachToWorkItem = false;

                Guid attachToAssetGuid = Guid.Empty;
                // A parse failure stops the remaining parses and leaves their defaults. Example:
                // both flags "true" with an empty txtAssetGuidToAttach keeps both flags true and
                // the GUID at Guid.Empty. An invalid first flag leaves both flags false, so no
                // attach branch runs and the error alert is shown.
                try
                {
                    attachToAsset = bool.Parse(this.txtAttachToAsset.Value);
                    attachToWorkItem = bool.Parse(this.txtAttachToIncident.Value);
                    attachToAssetGuid = new Guid(this.txtAssetGuidToAttach.Value);
                }
                catch { }

                // Attaching to an asset needs Asset_Edit, as in InitMenuBar.
                bool canAttachToAsset = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit);
                bool hasPermission = false;
                // Unlike InitMenuBar, a WorkItem that matches none of the three types leaves
                // hasPermission false. Only WorkItemNumberToAttach is checked, not a number the
                // scan is already attached to.
                if (attachToWorkItem && !string.IsNullOrEmpty(this.WorkItemNumberToAttach))
                {
                    if (this.WorkItem is gSupportEnts.Problem)
                        hasPermission = HasProblemPermission(WorkItemNumberToAttach, AccessRoleTypes.Problem_Editor);
                    else if (this.WorkItem is gSupportEnts.Change)
                        hasPermission = HasChangePermission(WorkItemNumberToAttach, AccessRoleTypes.Change_Editor);
                    else if (this.WorkItem is gSupportEnts.Incident)
                        hasPermission = HasIncidentPermisson(WorkItemNumberToAttach, AccessRoleTypes.Incident_Editor);
                }
                // Each requested target must be allowed on its own. Example: attaching to both the
                // asset and the work item, with Asset_Edit but no edit right on the work item,
                // gives false, so nothing is attached and criteriaMet stays false.
                bool attachAllowed = (!attachToAsset || canAttachToAsset) && (!attachToWorkItem || hasPermission);

                // The save, the attach call and the history entry share one transaction. It is
                // committed even when the attach was refused, so the saved scan stays.
                TransactionManager.BeginTransaction();
                try
                {
                    // Saving first stores the scan with PendingDeletion cleared, so a scan being
                    // attached is kept.
                    this.CurrentDynamicScan.PendingDeletion = false;
                    gSupport.Services.DynamicScanService.Save(this.CurrentDynamicScan);
                    string incidentNumberAttachText = string.Empty;

                    // Each branch calls the AttachScan overload for its targets and records the
                    // new attachment on the in-memory scan, so the menu rebuilt at the end offers
                    // detach items. criteriaMet holds the service's result.
                    using (gSupportData.Proxy.DynamicAssetScanProxyService service = new gSupportData.Proxy.DynamicAssetScanProxyService())
                    {
                        if (attachAllowed && attachToAsset && attachToWorkItem)
                        {
                            // The text completes the history sentence, giving "... was attached to
                            // the {EntityName} and Asset."
                            incidentNumberAttachText = string.Format("{0} and Asset.", this.WorkItem.EntityName);

                            criteriaMet = service.AttachScan(this.CurrentDynamicScan.Identifier,
                                this.txtTitle.Value,
                                attachToAssetGuid,
                                this.WorkItemNumberToAttach,
                                this.WorkItemType
                            );

                            this.CurrentDynamicScan.AttachedIncidentNumber = this.WorkItemNumberToAttach;
                            this.CurrentDynamicScan.AttachedAssetGuid = attachToAssetGuid;
                        }
                        else if (attachAllowed && attachToAsset)
                        {
                            incidentNumberAttachText = "Asset.";
                            // The asset-only overload is called with EntityTypes.Unknown, since no
                            // work item is involved.
                            criteriaMet = service.AttachScan(this.CurrentDynamicScan.Identifier, this.txtTitle.Value, attachToAssetGuid, gSupportEnts.EntityTypes.Unknown);
                            this.CurrentDynamicScan.AttachedAssetGuid = attachToAssetGuid;
                        }
                        else if (attachAllowed && attachToWorkItem)
                        {
                            incidentNumberAttachText = string.Format("{0}.", this.WorkItem.EntityName);
                            criteriaMet = service.AttachScan(this.CurrentDynamicScan.Identifier, this.txtTitle.Value, this.WorkItemNumberToAttach, this.WorkItemType);
                            this.CurrentDynamicScan.AttachedIncidentNumber = this.WorkItemNumberToAttach;
                        }
                    }

                    // On failure only an alert is registered; the transaction is still committed
                    // below.
                    if (criteriaMet)
                    {
                        // A history entry is written whenever a work item number is known, even
                        // for an asset-only attach. In that case the entry ends "was attached to
                        // the Asset." and goes to that work item.
                        if (this.WorkItemNumberToAttach != string.Empty && this.WorkItem != null)
                        {
                            // Example entry: "Scan of {MachineName} on {ScanDate} - Titled:
                            // {Title}", a line break, then "was attached to the " followed by the
                            // text chosen above.
                            StringBuilder scanAttatchedHistoryText = new StringBuilder("Scan of ");
                            scanAttatchedHistoryText.Append(this.CurrentDynamicScan.MachineName);
                            scanAttatchedHistoryText.Append(" on ");
                            scanAttatchedHistoryText.Append(this.CurrentDynamicScan.ScanDate.ToString());
                            scanAttatchedHistoryText.Append(" - Titled: ");
                            scanAttatchedHistoryText.Append(this.CurrentDynamicScan.Title);
                            scanAttatchedHistoryText.Append("\r\nwas attached to the ");
                            scanAttatchedHistoryText.Append(incidentNumberAttachText);

                            // Incidents are logged through the history proxy as an IncidentAudit
                            // row carrying the rep's identifier. Problems and changes are logged
                            // through their audit entity services, with the rep as Owner.
                            if (this.WorkItem is gSupportEnts.Incident)
                            {
                                gSupportData.Proxy.HistoryEntryData data = new gSupportData.Proxy.HistoryEntryData();
                                data.DateCreated = DateTime.Now;
                                data.IncidentNumber = this.WorkItemNumberToAttach;
                                data.RepID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
                                data.Entry = scanAttatchedHistoryText.ToString();
                                using (gSupportData.Proxy.HistoryProxyService history = new gSupportData.Proxy.HistoryProxyService())
                                    history.SaveEntryToHistory(gSupportData.Proxy.HistoryTypes.IncidentAudit, data);
                            }
                            else if (this.WorkItem is gSupportEnts.Problem)
                            {
                                gSupportEnts.ProblemAuditHistory hist = new gSupportEnts.ProblemAuditHistory();
                                hist.CreatedDate = DateTime.Now;
                                hist.ProblemNumber = this.WorkItemNumberToAttach;
                                hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                                hist.Entry = scanAttatchedHistoryText.ToString();
                                gSupport.Services.ProblemAuditHistoryService.Save(hist);
                            }
                            else if (this.WorkItem is gSupportEnts.Change)
                            {
                                gSupportEnts.ChangeAuditHistory hist = new gSupportEnts.ChangeAuditHistory();
                                hist.CreatedDate = System.DateTime.Now;
                                hist.ChangeNumber = this.WorkItemNumberToAttach;
                                hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                                hist.Entry = scanAttatchedHistoryText.ToString();
                                gSupport.Services.ChangeAuditHistoryService.Save(hist);
                            }
                        }

                        // Reload the parent
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshParent", "<script language=\"Javascript\">if(typeof(window.opener.ReloadPage) != 'undefined')window.opener.ReloadPage();</script>");
                    }
                    else
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorAttatchingScan", "<script language=\"Javascript\">alert('There was an error attaching the scan.');</script>");

                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // Any exception rolls back the save, the attach and the history together and
                    // is rethrown, so the page errors instead of showing the alert.
                    if (TransactionManager.InTransaction)
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    throw;
                }
            }
            else
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorAttatchingScan", "<script language=\"Javascript\">alert('The Asset Scan permission is required to attach the scan.');</script>");

            // Runs in both outcomes, so the dialog shows the scan and a menu that matches its new
            // attachment state.
            BindDynamicScan();
            InitMenuBar();
        }

        /// <summary>
        /// Handles the ServerClick event of the btnDetach control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDetach_ServerClick(object sender, EventArgs e)
        {
            // Flags come from the hidden txtDetachFromAsset and txtDetachFromIncident. The work
            // item right is checked against the number the scan is attached to, with the type
            // taken from workItemType.
            bool criteriaMet = false;
            bool detachFromAsset = false;
            bool detachFromIncident = false;
            bool hasPermission = false;
            // A parse failure leaves the later values at false, so nothing is detached, but the
            // opener is still reloaded below.
            try
            {
                detachFromAsset = bool.Parse(this.txtDetachFromAsset.Value);
                detachFromIncident = bool.Parse(this.txtDetachFromIncident.Value);

                if (detachFromIncident)
                {
                    if (this.WorkItem is gSupportEnts.Incident)
                        hasPermission = HasIncidentPermisson(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Incident_Editor);
                    else if (this.WorkItem is gSupportEnts.Problem)
                        hasPermission = HasProblemPermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Problem_Editor);
                    else if (this.WorkItem is gSupportEnts.Change)
                        hasPermission = HasChangePermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Change_Editor);
                }
            }
            catch { }

            string incidentNumberAttachText = string.Empty;
            string incidentNumberToDetach = string.Empty;
            using (gSupportData.Proxy.DynamicAssetScanProxyService service = new gSupportData.Proxy.DynamicAssetScanProxyService())
            {
                // Branches go from both sides down to one side. Example: both flags set with
                // Asset_Edit but no right on the work item fails the first branch, and the second
                // detaches only the asset. Both flags with the right but without Asset_Edit fall
                // to the third branch, which detaches only the work item.
                if (detachFromAsset && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit) &&
                   detachFromIncident != false && hasPermission)
                {
                    // These calls and the history entry below run without a transaction, and
                    // criteriaMet is set true whenever a branch runs.
                    service.DetachScan(this.CurrentDynamicScan.Identifier,
                        this.CurrentDynamicScan.AttachedAssetGuid,
                        this.CurrentDynamicScan.AttachedIncidentNumber,
                        this.WorkItemType
                    );

                    incidentNumberAttachText = string.Format("{0} and Asset.", this.WorkItem.EntityName);
                    criteriaMet = true;
                    // The number is captured before it is cleared, because the history entry below
                    // needs it.
                    incidentNumberToDetach = this.CurrentDynamicScan.AttachedIncidentNumber;
                    this.CurrentDynamicScan.AttachedIncidentNumber = string.Empty;
                    this.CurrentDynamicScan.AttachedAssetGuid = Guid.Empty;
                }
                else if (detachFromAsset && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
                {
                    service.DetachScan(this.CurrentDynamicScan.Identifier, this.CurrentDynamicScan.AttachedAssetGuid);
                    incidentNumberAttachText = "Asset.";
                    criteriaMet = true;
                    // An asset-only detach leaves incidentNumberToDetach empty, so no history
                    // entry is written for it.
                    this.CurrentDynamicScan.AttachedAssetGuid = Guid.Empty;
                }
                else if (detachFromIncident)
                    if (hasPermission)
                    {
                        service.DetachScan(this.CurrentDynamicScan.Identifier, this.CurrentDynamicScan.AttachedIncidentNumber, this.WorkItemType);
                        incidentNumberAttachText = string.Format("{0}.", this.WorkItem.EntityName);
                        criteriaMet = true;
                        incidentNumberToDetach = this.CurrentDynamicScan.AttachedIncidentNumber;
                        this.CurrentDynamicScan.AttachedIncidentNumber = string.Empty;
                    }
            }

            // History is written only when a work item was detached, to that work item. The entry
            // ends "was detached from the {EntityName} and Asset." or "was detached from the
            // {EntityName}."
            if (criteriaMet && !string.IsNullOrEmpty(incidentNumberToDetach))
            {
                StringBuilder scanDetachedHistoryText = new StringBuilder("Scan of ");
                scanDetachedHistoryText.Append(this.CurrentDynamicScan.MachineName);
                scanDetachedHistoryText.Append(" on ");
                scanDetachedHistoryText.Append(this.CurrentDynamicScan.ScanDate.ToString());
                scanDetachedHistoryText.Append(" - Titled: ");
                scanDetachedHistoryText.Append(this.CurrentDynamicScan.Title);
                scanDetachedHistoryText.Append("\r\nwas detached from the ");
                scanDetachedHistoryText.Append(incidentNumberAttachText);


                if (this.WorkItem is gSupportEnts.Incident)
                {
                    gSupportData.Proxy.HistoryEntryData data = new gSupportData.Proxy.HistoryEntryData();
                    data.DateCreated = DateTime.Now;
                    data.IncidentNumber = incidentNumberToDetach;
                    data.RepID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
                    data.Entry = scanDetachedHistoryText.ToString();
                    using (gSupportData.Proxy.HistoryProxyService history = new gSupportData.Proxy.HistoryProxyService())
                        history.SaveEntryToHistory(gSupportData.Proxy.HistoryTypes.IncidentAudit, data);
                }
                else if (this.WorkItem is gSupportEnts.Problem)
                {
                    gSupportEnts.ProblemAuditHistory hist = new gSupportEnts.ProblemAuditHistory();
                    hist.CreatedDate = DateTime.Now;
                    hist.ProblemNumber = incidentNumberToDetach;
                    hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                    hist.Entry = scanDetachedHistoryText.ToString();
                    gSupport.Services.ProblemAuditHistoryService.Save(hist);
                }
                else if (this.WorkItem is gSupportEnts.Change)
                {
                    gSupportEnts.ChangeAuditHistory hist = new gSupportEnts.ChangeAuditHistory();
                    hist.CreatedDate = System.DateTime.Now;
                    hist.ChangeNumber = incidentNumberToDetach;
                    hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                    hist.Entry = scanDetachedHistoryText.ToString();
                    gSupport.Services.ChangeAuditHistoryService.Save(hist);
                }
            }

            // Registered in every outcome, so the opener reloads.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshParent", "<script language=\"Javascript\">if(typeof(window.opener.ReloadPage) != 'undefined')window.opener.ReloadPage();</script>");

            // Rebinding and rebuilding the menu reflect the cleared attachment fields.
            BindDynamicScan();
            InitMenuBar();
        }

        /// <summary>
        /// Handles the ServerClick event of the btnDelete control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnDelete_ServerClick(object sender, EventArgs e)
        {
            // The checks of InitMenuBar's Delete: a scan attached to a work item needs the right to
            // edit that work item, one attached to an asset the attach/detach role.
            bool hasPermission = string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber);
            if (!hasPermission)
            {
                if (this.WorkItem is gSupportEnts.Problem)
                    hasPermission = HasProblemPermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Problem_Editor);
                else if (this.WorkItem is gSupportEnts.Change)
                    hasPermission = HasChangePermission(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Change_Editor);
                else
                    hasPermission = HasIncidentPermisson(CurrentDynamicScan.AttachedIncidentNumber, AccessRoleTypes.Incident_Editor);
            }

            // Delete needs four things: a scan no longer pending deletion, the Asset_Scan_Delete
            // role, the work item right computed above, and Asset_Edit when an asset is attached.
            // Otherwise nothing is deleted.
            if (!this.CurrentDynamicScan.PendingDeletion && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete) && hasPermission &&
                (this.CurrentDynamicScan.AttachedAssetGuid == Guid.Empty || Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit)))
            {
                // The history entry and the delete run in one transaction; on failure both roll
                // back and the exception is rethrown.
                TransactionManager.BeginTransaction();
                try
                {
                    // A scan attached to a work item leaves a detach entry in that work item's
                    // history before it is deleted.
                    if (!string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber))
                    {
                        StringBuilder scanDetachedHistoryText = new StringBuilder("Scan of ");
                        scanDetachedHistoryText.Append(this.CurrentDynamicScan.MachineName);
                        scanDetachedHistoryText.Append(" on ");
                        scanDetachedHistoryText.Append(this.CurrentDynamicScan.ScanDate.ToString());
                        scanDetachedHistoryText.Append(" - Titled: ");
                        scanDetachedHistoryText.Append(this.CurrentDynamicScan.Title);
                        scanDetachedHistoryText.Append("\r\nwas detached from the ");
                        // Inside this block the number is always set, so the asset GUID alone
                        // picks the ending. For example, the entry reads "was detached from the
                        // {EntityName} and Asset." when an asset is attached too.
                        if (!string.IsNullOrEmpty(this.CurrentDynamicScan.AttachedIncidentNumber) &&
                            this.CurrentDynamicScan.AttachedAssetGuid != Guid.Empty)
                            scanDetachedHistoryText.AppendFormat("{0} and Asset.", this.WorkItem.EntityName);
                        else
                            scanDetachedHistoryText.AppendFormat("{0}.", this.WorkItem.EntityName);

                        // Routed by type as in btnAttach_ServerClick; a null WorkItem writes no
                        // entry.
                        if (this.WorkItem is gSupportEnts.Incident)
                        {
                            gSupportData.Proxy.HistoryEntryData data = new gSupportData.Proxy.HistoryEntryData();
                            data.DateCreated = DateTime.Now;
                            data.IncidentNumber = CurrentDynamicScan.AttachedIncidentNumber;
                            data.RepID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
                            data.Entry = scanDetachedHistoryText.ToString();
                            using (gSupportData.Proxy.HistoryProxyService history = new gSupportData.Proxy.HistoryProxyService())
                                history.SaveEntryToHistory(gSupportData.Proxy.HistoryTypes.IncidentAudit, data);
                        }
                        else if (this.WorkItem is gSupportEnts.Problem)
                        {
                            gSupportEnts.ProblemAuditHistory hist = new gSupportEnts.ProblemAuditHistory();
                            hist.CreatedDate = DateTime.Now;
                            hist.ProblemNumber = CurrentDynamicScan.AttachedIncidentNumber;
                            hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                            hist.Entry = scanDetachedHistoryText.ToString();
                            gSupport.Services.ProblemAuditHistoryService.Save(hist);
                        }
                        else if (this.WorkItem is gSupportEnts.Change)
                        {
                            gSupportEnts.ChangeAuditHistory hist = new gSupportEnts.ChangeAuditHistory();
                            hist.CreatedDate = DateTime.Now;
                            hist.ChangeNumber = CurrentDynamicScan.AttachedIncidentNumber;
                            hist.Owner = new gSupportEnts.SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
                            hist.Entry = scanDetachedHistoryText.ToString();
                            gSupport.Services.ChangeAuditHistoryService.Save(hist);
                        }
                    }
                    gSupport.Services.DynamicScanService.Delete(this.CurrentDynamicScan);
                    TransactionManager.ActiveTransaction.Commit();
                }
                catch (Exception ex)
                {
                    if (TransactionManager.InTransaction)
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    throw;
                }
            }

            // Rebuilds the menu from this request's scan object, also after it was deleted.
            InitMenuBar();

            // Registered whether or not the delete ran, so in both cases the opener reloads and
            // the dialog closes.
            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshParent", "<script language=\"Javascript\">if(typeof(window.opener.ReloadPage) != 'undefined'){window.opener.ReloadPage();}window.close();</script>");

        }
        #endregion
        #region Misc methods
        /// <summary>
        /// Redirect with endResponse true stops the request, so the rest of the caller's code does
        /// not run.
        /// </summary>
        private void DenyPermission()
        {
            this.Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Evaluates the incident permission.
        /// </summary>
        /// <param name="incidentNumber">The incident number.</param>
        /// <param name="permission">The permission.</param>
        private bool HasIncidentPermisson(string incidentNumber, AccessRoleTypes permission)
        {
            // Looks the incident up by number. When found, the INCIDENTS table of the dataset
            // supplies the author, assignee, group and location read below.
            DataSet incidentData = null;
            int incidentID;

            using (gSupport.Data.Proxy.IncidentProxyService service = new gSupport.Data.Proxy.IncidentProxyService())
                if ((incidentID = service.GetIncidentIdForNumber(incidentNumber)) != -1)
                    incidentData = service.GetIncidentByID(incidentID);

            // A lookup result of -1 skips the rules: only the Incident_Create_New role decides, so
            // a rep who may create incidents gets true for such a number.
            if (incidentID == -1)
                return Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New);

            // Typical AccessRole members
            int identifier = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
            // The rep's location identifier is compared with the incident's below; -1 on either
            // side disables the location rule.
            int locationID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Location.Identifier;

            // Parse all special details from the dataset
            DataRow firstRow = incidentData.Tables["INCIDENTS"].Rows[0];
            // ConvertToInt32 turns unparsable text, including the empty string that DBNull gives
            // from ToString, into 0.
            int authorID = this.ConvertToInt32(firstRow["ID_AUTHOR"].ToString());
            int assigneeID = this.ConvertToInt32(firstRow["ID_ASSIGNEE"].ToString());
            int incidentGroup = this.ConvertToInt32(firstRow["ID_GROUP"].ToString());
            // -1 marks a missing location, so the location rule below cannot match it.
            int incidentLocation = -1;
            if (!(firstRow["ID_LOCATION"] is DBNull))
                incidentLocation = this.ConvertToInt32(firstRow["ID_LOCATION"].ToString());

            // For Incident_Editor any single rule grants edit: edit all, assigned to the rep,
            // authored by the rep, in one of the rep's groups, or in the rep's location. Group
            // membership is tested by Contains with a new Group built from the identifier.
            if (permission == AccessRoleTypes.Incident_Editor)
            {
                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(incidentGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Location) && incidentLocation != -1 && locationID != -1 && incidentLocation == locationID))
                    return true;
                return false;
            }
            else if (permission == AccessRoleTypes.Incident_Editor)
            {
                // Status is closed, can't edit audit
                gSupportEnts.LoadSpans.IncidentStatusLoadSpan incidentStatusLS = new gSupportEnts.LoadSpans.IncidentStatusLoadSpan(false);
                incidentStatusLS.Type.Load = true;
                gSupportEnts.IncidentStatus status = gSupport.Services.IncidentStatusService.Get((int)firstRow["ID_STATUS"], incidentStatusLS);
                if (status.Type == gSupportEnts.IncidentStatusTypes.Closed)
                    return false;

                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(incidentGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Location) && incidentLocation != -1 && locationID != -1 && incidentLocation == locationID))
                    return true;
                return false;
            }
            // Any other permission value yields false.
            return false;
        }

        /// <summary>
        /// Evaluates the problem permission.
        /// </summary>
        /// <param name="problemNumber">The problem number.</param>
        /// <param name="permission">The permission.</param>
        private bool HasProblemPermission(string problemNumber, AccessRoleTypes permission)
        {
            // Load the problem with its special details
            gSupportEnts.LoadSpans.ProblemLoadSpan ls = new gSupportEnts.LoadSpans.ProblemLoadSpan();
            // The load span fetches the assignee with its location, the group, the author and the
            // status type, which the rules below read.
            ls.Assignee.Load = true;
            ls.Assignee.Location.Load = true;
            ls.Group.Load = true;
            ls.Author.Load = true;
            ls.Status.Type.Load = true;
            gSupportEnts.Problem problem = gSupport.Services.ProblemService.Get(problemNumber, ls);

            // An unsaved problem from Get skips the rules, and only the Problem_Create_New role
            // decides.
            if (problem.IsNew)
                return Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New);

            // Typical AccessRole members
            int identifier = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
            int locationID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Location.Identifier;

            int authorID = problem.Author.Identifier;
            int assigneeID = problem.Assignee.Identifier;
            int problemGroup = problem.Group.Identifier;
            // The location rule uses the location of the problem's assignee; identifier 0 on
            // either side disables the rule.
            int orgLocation = problem.Assignee.Location.Identifier;

            // As for incidents, one of five roles combined with its matching condition grants
            // edit. Example: a rep with Problem_Edit_My_Assigned who is the assignee gets true;
            // the same rep on another assignee's problem gets false unless another rule applies.
            if (permission == AccessRoleTypes.Problem_Editor)
            {
                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(problemGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Location) && orgLocation != 0 && locationID != 0 && orgLocation == locationID))
                    return true;
                return false;
            }
            else if (permission == AccessRoleTypes.Problem_Editor)
            {
                // Status is closed, can't edit audit
                if (problem.Status.Type == gSupportEnts.ProblemStatusTypes.Closed)
                    return false;

                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(problemGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Location) && orgLocation != 0 && locationID != 0 && orgLocation == locationID))
                    return true;
                return false;
            }
            // Any other permission value yields false.
            return false;
        }

        /// <summary>
        /// Evaluates the change permission.
        /// </summary>
        /// <param name="changeNumber">The change number.</param>
        /// <param name="permission">The permission.</param>
        private bool HasChangePermission(string changeNumber, AccessRoleTypes permission)
        {
            // Load the change with its special details
            gSupportEnts.LoadSpans.ChangeLoadSpan ls = new gSupportEnts.LoadSpans.ChangeLoadSpan();
            // Same loading and rules as HasProblemPermission, applied to a change found by its
            // number.
            ls.Assignee.Load = true;
            ls.Assignee.Location.Load = true;
            ls.Group.Load = true;
            ls.Author.Load = true;
            ls.Status.Type.Load = true;
            gSupportEnts.Change change = gSupport.Services.ChangeService.Get(changeNumber, ls);

            // An unsaved change from Get skips the rules, and only the Change_Create_New role
            // decides.
            if (change.IsNew)
                return Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New);

            // Typical AccessRole members
            int identifier = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;
            int locationID = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Location.Identifier;

            int authorID = change.Author.Identifier;
            int assigneeID = change.Assignee.Identifier;
            int changeGroup = change.Group.Identifier;
            // As for problems, the location rule uses the assignee's location, and 0 on either
            // side disables it.
            int orgLocation = change.Assignee.Location.Identifier;

            // Any one of the five Change_Edit roles with its matching condition grants edit.
            if (permission == AccessRoleTypes.Change_Editor)
            {
                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(changeGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Location) && orgLocation != 0 && locationID != 0 && orgLocation == locationID))
                    return true;
                return false;
            }
            else if (permission == AccessRoleTypes.Change_Editor)
            {
                // Status is closed, can't edit audit
                if (change.Status.Type == gSupportEnts.ChangeStatusTypes.Closed)
                    return false;

                if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Assigned) && assigneeID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Authored) && authorID == identifier) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Groups) && Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(new gSupportEnts.Group(changeGroup))) ||
                    (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Location) && orgLocation != 0 && locationID != 0 && orgLocation == locationID))
                    return true;
                return false;
            }
            // Any other permission value yields false.
            return false;
        }

        /// <summary>
        /// Converts to int32.
        /// </summary>
        /// <param name="stringValue">The string value.</param>
        private int ConvertToInt32(string stringValue)
        {
            // "42" gives 42, while "", "abc", a value beyond the int range, or null all give 0,
            // because every exception is caught.
            try
            {
                return int.Parse(stringValue);
            }
            catch
            {
                return 0;
            }
        }
        #endregion
        /// <summary>
        /// Attaches the scan to an asset chosen through the hidden
        /// uxHiddenField_AssetIdentifierToAttach, which holds the asset's integer identifier. Both
        /// Asset_Scan and Asset_Edit are required; otherwise an alert is registered.
        /// </summary>
        protected void uxHiddenField_AssetIdentifierToAttach_ValueChanged(object sender, EventArgs e)
        {
            if (Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan) &&
                Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
            {
                try
                {
                    // Only the Guid is loaded, since the attach call needs nothing else from the
                    // asset.
                    gSupportEnts.LoadSpans.AssetLoadSpan loadSpan = new gSupportEnts.LoadSpans.AssetLoadSpan(false);
                    loadSpan.Guid.Load = true;
                    // int.Parse throws for a non-numeric value; the catch below rethrows it.
                    gSupportEnts.Asset asset = gSupport.Services.AssetService.Get(int.Parse(this.uxHiddenField_AssetIdentifierToAttach.Value), loadSpan);

                    using (gSupportData.Proxy.DynamicAssetScanProxyService service = new gSupportData.Proxy.DynamicAssetScanProxyService())
                    {
                        // Uses the asset-only overload with EntityTypes.Unknown and the scan's
                        // stored title; a false result only registers an alert.
                        if (!service.AttachScan(this.CurrentDynamicScan.Identifier,
                           this.CurrentDynamicScan.Title,
                           asset.Guid,
                           gSupportEnts.EntityTypes.Unknown
                           ))
                            this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorAttatchingScan", "<script language=\"Javascript\">alert('There was an error attaching the scan.');</script>");
                    }

                    // Set after the call whatever its result, so the rebuilt menu offers detaching
                    // from the asset.
                    this.CurrentDynamicScan.AttachedAssetGuid = asset.Guid;
                }
                catch (Exception ex)
                {
                    // No transaction is begun in this method, so the rollback only affects one
                    // that is already active; the exception is always rethrown.
                    if (TransactionManager.InTransaction)
                        TransactionManager.ActiveTransaction.Rollback(ex);
                    throw;
                }
            }
            else
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "errorAttatchingScan", "<script language=\"Javascript\">alert('The Asset Scan permission is required to attach the scan.');</script>");

            // As in the other handlers, the control is rebound and the menu rebuilt to show the
            // new attachment state.
            BindDynamicScan();
            InitMenuBar();
        }
    }
}
