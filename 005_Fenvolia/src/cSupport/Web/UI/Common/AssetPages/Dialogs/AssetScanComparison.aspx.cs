using System;
using System.Collections.Specialized;
using System.Linq;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Telerik.Web.UI;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.Common.userControls;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.Framework.UI.WebControls;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Common.AssetPages.Dialogs
{
    /// <summary>
    /// Dialog page that either walks the user through picking two scans (A, then B) for a new
    /// comparison or shows a saved comparison. Save, delete and print are reached through the
    /// header menu.
    /// </summary>
    public class AssetScanComparison : LicensedPageBase
    {
        #region Members 

        private const string SelectFirstScan = "Select First Scan for Comparison";
        private const string SelectSecondScan = "Select Second Scan for Comparison";
        /// <summary>
        /// ViewState key under which the per-page session key is kept.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Key of the comparison inside this page's own session dictionary, not inside Session
        /// itself.
        /// </summary>
        private const string ScanComparisonSessionKey = "ScanComparisonSessionKey";
        private ListDictionary _sessionItems = null;
        private ScanComparison _currentScanComparison = null;
        private DynamicScan _dynamicScan = null;
        private string _incidentNumber = null;
        private List<Guid> _assetGuids = null;

        #endregion

        #region Protected Members

        protected System.Web.UI.HtmlControls.HtmlForm Form_AssetScanComparison;
        protected System.Web.UI.ScriptManager uxScriptManager;
        protected System.Web.UI.WebControls.Button uxButton_Save;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_SaveAndClose;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ComparisonName;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ScanAID;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ScanBID;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ScanAIsInventoryScan;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_ScanBIsInventoryScan;
        protected System.Web.UI.WebControls.Button uxButton_Delete;
        protected AjaxControlToolkit.ConfirmButtonExtender uxConfirmButtonExtender_Delete;
        protected System.Web.UI.WebControls.PlaceHolder uxPanel_AssetComparision;
        protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu_HeaderMenu;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Help;
        protected Fenvolia.cAsset.Web.UI.WebControls.Asset uxAsset_Comparison;
        protected System.Web.UI.WebControls.Panel uxPanel_ScanSelection;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Help1;
        protected System.Web.UI.WebControls.Label uxLabel_SelectScanText;
        protected Fenvolia.Common.userControls.AssetScanSelect uxScanSelect;

        #endregion

        #region Properties

        #region UI Elements

        /// <summary>
        /// The session key for the page.
        /// </summary>
        private string SessionKey
        {
            // A GUID is created on first access and then travels in view state, so it stays the
            // same across postbacks of one page instance. Two comparison windows in one session
            // therefore get separate session dictionaries and do not overwrite each other's
            // comparison.
            get
            {

                // Get our session identifier from our view state, creating one if it doesn't exist.
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid newIdentifier = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, newIdentifier.ToString());
                }

                // Return our session key.
                return ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// A session dictionary to store item in.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                // Cached for the rest of the request, so Session is looked up at most once per
                // request.
                if (_sessionItems == null)
                {
                    // Create the session items dictionary if it doesn't exist and add it to session.
                    if (Session[SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    }
                    else
                    {
                        // Anything else stored under this key is replaced by an empty dictionary.
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                    }
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// The current scan comparison in use.
        /// </summary>
        private ScanComparison CurrentScanComparison
        {
            // Only the first (non-postback) request builds the comparison. Every postback must
            // find it in session, because the scan selection postbacks change this same object
            // step by step.
            get
            {
                // If it is null, then we need to figure out what to do with it.
                if (_currentScanComparison == null)
                {
                    // This is the first time through, load the scan comparison id from the query string.
                    if (!this.Page.IsPostBack)
                    {
                        // Load the scan comparison data
                        ScanComparisonLoadSpan loadSpan = new ScanComparisonLoadSpan(true);

                        // If no scan comparison id is sent load one.
                        if (Request.QueryString["ID"] != null)
                        {
                            // A non-numeric ID makes int.Parse throw, so the page fails instead of
                            // silently starting a new comparison.
                            _currentScanComparison = new ScanComparison(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            _currentScanComparison = new ScanComparison();
                        }

                        // Store in session.
                        SessionItems[ScanComparisonSessionKey] = _currentScanComparison;
                    }

                    // load it from session.
                    else if (SessionItems[ScanComparisonSessionKey] is ScanComparison)
                    {
                        _currentScanComparison = SessionItems[ScanComparisonSessionKey] as ScanComparison;
                    }

                        // something terrible has happened, redirect to the session expired page.
                    else
                    {
                        // Reached on a postback once the session no longer holds the comparison,
                        // for example after session expiry. Passing true ends the response, so the
                        // null field below is never returned to a caller.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + System.Web.HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }


                return _currentScanComparison;

            }

        }

        /// <summary>
        /// The cached value for InventoryScanIdentifier.
        /// </summary>
        private int? _inventoryScanIdentifier = null;

        /// <summary>
        /// The inventory scan identifiier attached to this comparison.  Zero if not attached to an inventory scan.
        /// </summary>
        public int InventoryScanIdentifier
        {
            // Cached in a nullable field so the query string is parsed once. Absent or empty gives
            // 0, and a non-numeric value makes int.Parse throw.
            get
            {
                // See if we have not cached this value yet.
                if (_inventoryScanIdentifier == null)
                {
                    // See if we have an inventory scan identifier specified in the query string.
                    if (!String.IsNullOrEmpty(Request.QueryString["inventoryScanID"]))
                    {
                        // Set the cached value.
                        _inventoryScanIdentifier = int.Parse(Request.QueryString["inventoryScanID"]);
                    }
                        // Couldn't find it in the query string, so no inventory identifier is attached.  We will indicate this with a 0.
                    else
                    {
                        // Set the cached value.
                        _inventoryScanIdentifier = 0;
                    }
                }

                // Return our cached value.
                return _inventoryScanIdentifier ?? 0;
            }
        }


        /// <summary>
        /// The dynamic scan attached to this asset.
        /// </summary>
        public DynamicScan DynamicScan
        {
            // Never returns null. When no dynamicScanID is given, a new, unsaved scan is returned,
            // and callers test IsNew to tell the two cases apart.
            get
            {
                // See if we have not created this value yet.
                if (_dynamicScan == null)
                {
                    // See if we have an dynamic scan specified in the query string.
                    if (!String.IsNullOrEmpty(Request.QueryString["dynamicScanID"]))
                    {
                        // Load up the dynamic scan.
                        DynamicScanLoadSpan span = new DynamicScanLoadSpan(true);
                        _dynamicScan = new DynamicScan(int.Parse(Request.QueryString["dynamicScanID"]), span);
                    }

                        // Didn't find it in the query string, so we will create a new one.
                    else
                    {
                        _dynamicScan = new DynamicScan();
                    }

                }

                // Return our cached value.
                return _dynamicScan;
            }
        }

        /// <summary>
        /// The incident number to this scan is attached to (if any).
        /// </summary>
        public string IncidentNumber
        {
            // Returns null when the parameter is absent or empty. Null is also the not-yet-read
            // marker, so in that case the query string is read again on each access.
            get
            {
                // See if we have not cached this value yet.
                if (_incidentNumber == null)
                {
                    // See if we have an incident number specified in the query string.
                    if (!String.IsNullOrEmpty(Request.QueryString["incidentNumber"]))
                    {
                        _incidentNumber = Request.QueryString["incidentNumber"];
                    }
                }

                // Return our cached value.
                return _incidentNumber;
            }
        }

        /// <summary>
        /// The list of asset Guids valid for this comparison.
        /// </summary>
        public List<Guid> AssetGuids
        {
            // Null, not an empty list, when assetGUIDs is absent.
            get
            {
                if (_assetGuids == null)
                {
                    if (!String.IsNullOrEmpty(Request.QueryString["assetGUIDs"]))
                    {
                        // Convert to a list of guids.
                        _assetGuids = new List<Guid>();
                        // Comma-separated list. Empty entries are dropped, so "g1,,g2," yields two
                        // GUIDs.
                        string[] splitGuids = Request.QueryString["assetGUIDs"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string guid in splitGuids)
                        {
                            // A malformed entry makes the Guid constructor throw a
                            // FormatException.
                            _assetGuids.Add(new Guid(guid));
                        }
                    }
                }

                // The same list instance is handed out on every access, so adding to it (as
                // LoadNewScanComparison does) changes what later readers see.
                return _assetGuids;
            }
        }

        /// <summary>
        /// Indicates to the page whether it should be listening for a ScanA selection.
        /// </summary>
        public bool ListenForScanASelect
        {
            // Kept in view state because the selection handler must be attached again on every
            // postback. A missing entry reads as false.
            get { return ViewState["ListenForScanASelect"] != null && (bool)ViewState["ListenForScanASelect"]; }
            set { ViewState["ListenForScanASelect"] = value; }
        }

        /// <summary>
        /// Indicates to the page whether it should be listening for a ScanB selection.
        /// </summary>
        public bool ListenForScanBSelect
        {
            get { return ViewState["ListenForScanBSelect"] != null && (bool)ViewState["ListenForScanBSelect"]; }
            set { ViewState["ListenForScanBSelect"] = value; }
        }

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// The page load event.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // See if we are not posting back.
            if (!this.IsPostBack)
            {
                // Figure out which page we should show (selection or comparison).
                if (CurrentScanComparison.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
                {
                    // A new comparison requires the create role and a saved one requires the view
                    // role. Any other combination redirects away.
                    LoadNewScanComparison();
                }
                else if (!CurrentScanComparison.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_View))
                {
                    LoadExistingScanComparision();
                }
                else
                {
                    DenyPermission();
                }

            }
            else if (ListenForScanASelect)
            {
                // Page_Load runs before control postback events are raised, so attaching here lets
                // the ScanSelected event raised later in this same request reach the handler. Only
                // one of the two flags is expected to be set at a time, and A takes precedence.
                uxScanSelect.ScanSelected += ScanASelected;
            }
            else if (ListenForScanBSelect)
            {
                uxScanSelect.ScanSelected += ScanBSelected;
            }

            // Set the help visibility on the page.
            uxDiv_Help.Visible = uxDiv_Help1.Visible = !SysConfig.License.IsAssetManagementOnly;

            // Rebuilt on every request because the menu is cleared first and its items depend on
            // IsNew and the user's roles.
            this.InitMenuBar();

        }

        /// <summary>
        /// Loads the scan selection page for a new scan comparison.
        /// </summary>
        private void LoadNewScanComparison()
        {
            // See if we have an inventory scan id.
            if (InventoryScanIdentifier > 0)
            {
                // Load it up as the first asset (scan a).
                this.LoadInventoryScan(InventoryScanIdentifier, true);

                // Pass the inventory scan id to our scan selection.
                uxScanSelect.InventoryScanIdentifier = InventoryScanIdentifier;

                // Listen for the scan b selection.
                this.ListenForScanBSelect = true;
                // An inventory scan ID takes precedence over a dynamic scan. Either one preloads
                // scan A, so the user only picks scan B.
                uxLabel_SelectScanText.Text = SelectSecondScan;

            }


            // See if we have a dynamic scan loaded.
            else if (!DynamicScan.IsNew)
            {
                // Load it up as the first asset (scan a).
                this.LoadDynamicScan(DynamicScan, true);

                // Pass the dynamic scan id to our scan selection.
                uxScanSelect.DynamicScanIdentifier = DynamicScan.Identifier;

                // Listen for the scan b selection.
                this.ListenForScanBSelect = true;
                // Reached only when no inventory scan ID was given.
                uxLabel_SelectScanText.Text = SelectSecondScan;

            }
                // Neither are set, so the user will select the scans.
            else
            {

                // Listen for the scan a selection.
                this.ListenForScanASelect = true;
                // Nothing was preloaded, so selection starts with scan A and ScanASelected will
                // then switch the page to B.
                uxLabel_SelectScanText.Text = SelectFirstScan;

            }


            // See if the dynamic scan has an attached incident number.
            if (!DynamicScan.IsNew && !String.IsNullOrEmpty(DynamicScan.AttachedIncidentNumber))
            {
                // Set our scan selection to show it.
                uxScanSelect.IncidentNumber = DynamicScan.AttachedIncidentNumber;
            }
            else
            {
                // Set our scan selection to show it.
                uxScanSelect.IncidentNumber = IncidentNumber;
            }

            // Set the asset guids on the scan selection.
            uxScanSelect.AssetGuids = AssetGuids;

            // See if we are attached to an asset.
            if (!DynamicScan.IsNew && DynamicScan.AttachedAssetGuid != Guid.Empty)
            {
                // See if it's in the list of valid guids.
                if (!uxScanSelect.AssetGuids.Contains(DynamicScan.AttachedAssetGuid))
                {
                    // Not in the valid asset guids list, so we should expand the list.
                    uxScanSelect.AssetGuids.Add(DynamicScan.AttachedAssetGuid);
                }
            }


            // Display the selection.
            uxPanel_AssetComparision.Visible = false;
            // The selection panel and the comparison panel are never shown together.
            uxPanel_ScanSelection.Visible = true;
        }

        /// <summary>
        /// Loads an existing scan comparison.
        /// </summary>
        private void LoadExistingScanComparision()
        {
            // Bind our data to the comparison asset.
            uxAsset_Comparison.ScanComparisonCreateDate = CurrentScanComparison.CreatedDate;
            // Mirrors BindScanComparison, except that the create date is set before the title.
            uxAsset_Comparison.ScanComparisonTitle = CurrentScanComparison.Title;
            uxAsset_Comparison.AssetATitle = CurrentScanComparison.AssetATitle;
            uxAsset_Comparison.AssetAScanDate = CurrentScanComparison.AssetAScanDate;
            uxAsset_Comparison.AssetA = CurrentScanComparison.AssetA;
            uxAsset_Comparison.AssetBTitle = CurrentScanComparison.AssetBTitle;
            uxAsset_Comparison.AssetBScanDate = CurrentScanComparison.AssetBScanDate;
            uxAsset_Comparison.AssetB = CurrentScanComparison.AssetB;

            // Call Data Bind because this is the first time we are loading the control.
            uxAsset_Comparison.DataBind();

            // Display the selection.
            uxPanel_AssetComparision.Visible = true;
            // A saved comparison goes straight to the comparison view with no scan selection.
            uxPanel_ScanSelection.Visible = false;
        }

        /// <summary>
        /// Loads an inventory scan.
        /// </summary>
        /// <param name="identifier">The identifier of the inventory scan.</param>
        /// <param name="loadAssetA">True if we are loading this scan into asset A, false to load it into asset B.</param>
        private void LoadInventoryScan(int identifier, bool loadAssetA)
        {
            // Get the historical scan data.
            InventoryScanHistory inventoryScan;

            // The proxy is disposed as soon as the scan is fetched. Only the returned object is
            // used afterwards.
            using (InventoryScanProxyService proxy = new InventoryScanProxyService())
            {
                inventoryScan = proxy.GetHistoricalScan(identifier);
            }

            // A missing scan throws, carrying the identifier in AdditionalInformation, rather than
            // leaving that side of the comparison empty.
            if (inventoryScan != null)
            {
                // Figure out where we should load this scan.
                if (loadAssetA)
                {
                    CurrentScanComparison.AssetA = inventoryScan.Asset;
                    CurrentScanComparison.AssetAScanDate = inventoryScan.ScanDate;
                    CurrentScanComparison.AssetATitle = "Inventory Scan";
                    // The hidden fields carry each side's scan ID and whether it is an inventory
                    // scan, so the page's client side has them.
                    uxHiddenField_ScanAID.Value = inventoryScan.Identifier.ToString();
                    uxHiddenField_ScanAIsInventoryScan.Value = bool.TrueString;
                }
                else
                {
                    CurrentScanComparison.AssetB = inventoryScan.Asset;
                    CurrentScanComparison.AssetBScanDate = inventoryScan.ScanDate;
                    CurrentScanComparison.AssetBTitle = "Inventory Scan";
                    uxHiddenField_ScanBID.Value = inventoryScan.Identifier.ToString();
                    uxHiddenField_ScanBIsInventoryScan.Value = bool.TrueString;
                }

            }

                // Unable to find the scan data.  Throw a FenvoliaException.
            else
            {
                FenvoliaException exception = new FenvoliaException("Unable to find scan data for inventory scan.");
                exception.AdditionalInformation.Add("InventoryScanIdentifier", identifier.ToString());
                throw exception;
            }


        }

        /// <summary>
        /// Loads a dynamic scan.
        /// </summary>
        /// <param name="dynamicScan">The dynamic scan to load.</param>
        /// <param name="loadAssetA">True if we are loading this scan into asset A, false to load it into asset B.</param>
        private void LoadDynamicScan(DynamicScan dynamicScan, bool loadAssetA)
        {
            // Figure out where we are loading this scan.
            if (loadAssetA)
            {
                // Load into asset A.
                CurrentScanComparison.AssetA = dynamicScan.AssetData;
                // Unlike an inventory scan, the side's title comes from the dynamic scan itself.
                CurrentScanComparison.AssetAScanDate = dynamicScan.ScanDate;
                CurrentScanComparison.AssetATitle = dynamicScan.Title;
                uxHiddenField_ScanAID.Value = dynamicScan.Identifier.ToString();
                // Marks this side as not an inventory scan.
                uxHiddenField_ScanAIsInventoryScan.Value = bool.FalseString;
            }
            else
            {
                // Load into asset B.
                CurrentScanComparison.AssetB = dynamicScan.AssetData;
                CurrentScanComparison.AssetBScanDate = dynamicScan.ScanDate;
                CurrentScanComparison.AssetBTitle = dynamicScan.Title;
                uxHiddenField_ScanBID.Value = dynamicScan.Identifier.ToString();
                uxHiddenField_ScanBIsInventoryScan.Value = bool.FalseString;
            }
        }

        /// <summary>
        /// Event handler called when scan A has been selected.
        /// </summary>
        /// <param name="sender">Reference to the object that fired this event.</param>
        /// <param name="e">AssetScanSelectEventArgs.</param>
        public void ScanASelected(object sender, AssetScanSelectEventArgs e)
        {
            // First see if it's an inventory scan.
            if (e.IsInventoryScan)
            {
                // The flag from the selection event decides which loader is used.
                LoadInventoryScan(e.SelectedScanIdentifier, true);
            }

                // Nah, it's a dynamic scan.
            else
            {
                // A dynamic scan is loaded by its identifier here rather than taken from the query
                // string.
                LoadDynamicScan(new DynamicScan(e.SelectedScanIdentifier, new DynamicScanLoadSpan(true)), true);
            }

            // Stop listening for scan a.
            this.ListenForScanASelect = false;

            // Start listening for scan b.
            this.ListenForScanBSelect = true;
            // Switches the view state flags, so the next postback attaches ScanBSelected instead
            // of ScanASelected.
            uxLabel_SelectScanText.Text = SelectSecondScan;
        }

        /// <summary>
        /// Event handler called when scan B has been selected.
        /// </summary>
        /// <param name="sender">Reference to the object that fired this event.</param>
        /// <param name="e">AssetScanSelectEventArgs.</param>
        public void ScanBSelected(object sender, AssetScanSelectEventArgs e)
        {
            // Stop listening for it.
            this.ListenForScanBSelect = false;

            // First see if it's an inventory scan.
            if (e.IsInventoryScan)
            {
                // The B flag was cleared first, so once B is chosen later postbacks attach no
                // selection handler.
                LoadInventoryScan(e.SelectedScanIdentifier, false);
            }

                // Nah, it's a dynamic scan.
            else
            {
                LoadDynamicScan(new DynamicScan(e.SelectedScanIdentifier, new DynamicScanLoadSpan(true)), false);
            }

            // Set our created date when the title binds to datetime.now.
            CurrentScanComparison.CreatedDate = System.DateTime.Now;

            // Bind data.
            this.BindScanComparison();

            // Hide the scan selection.
            uxPanel_AssetComparision.Visible = true;
            // Both scans are now loaded, so the comparison replaces the selection panel. It is not
            // saved until the user chooses Save.
            uxPanel_ScanSelection.Visible = false;

        }

        /// <summary>
        /// Binds the scan comparison data.
        /// </summary>
        private void BindScanComparison()
        {
            // Bind our data to the comparison asset.
            uxAsset_Comparison.ScanComparisonTitle = CurrentScanComparison.Title;
            // The create date was set by ScanBSelected before this call, so an unsaved comparison
            // still shows a date.
            uxAsset_Comparison.ScanComparisonCreateDate = CurrentScanComparison.CreatedDate;
            uxAsset_Comparison.AssetATitle = CurrentScanComparison.AssetATitle;
            uxAsset_Comparison.AssetAScanDate = CurrentScanComparison.AssetAScanDate;
            uxAsset_Comparison.AssetA = CurrentScanComparison.AssetA;
            uxAsset_Comparison.AssetBTitle = CurrentScanComparison.AssetBTitle;
            uxAsset_Comparison.AssetBScanDate = CurrentScanComparison.AssetBScanDate;
            uxAsset_Comparison.AssetB = CurrentScanComparison.AssetB;

            // Call Data Bind because this is the first time we are loading the control.
            uxAsset_Comparison.DataBind();
        }

        #region Menu Initalization

        /// <summary>
        /// Initalizes the page's menu bar
        /// </summary>
        private void InitMenuBar()
        {
            // Clearing first prevents duplicate items when the menu is built a second time in one
            // request, as Save does after saving.
            uxRadMenu_HeaderMenu.Items.Clear();
            this.InitSelectionMenu();

            // "New Comparison" is offered whenever the user may create comparisons, whether or not
            // the current one is saved.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                uxRadMenu_HeaderMenu.Items.Add(new FenvoliaRadMenuItem
                    (
                        "New Comparison", "javascript:openNewComparison()", true
                    )
                );
            }

        }

        /// <summary>
        /// Creates the "Selection" menu for the page.
        /// </summary>
        private void InitSelectionMenu()
        {
            // Each item is given the client ID of the menu.
            string radMenuClientControlID = uxRadMenu_HeaderMenu.ClientID;

            // Create Selection Menu
            FenvoliaRadMenuItem selectionMenu = new FenvoliaRadMenuItem("Selection");

            // Save
            if (CurrentScanComparison.IsNew)
            {
                // Save items appear only while the comparison is unsaved. After a save, IsNew
                // turns false and they give way to Delete and Print All.
                selectionMenu.Items.Add(new FenvoliaRadMenuItem
                    (
                        "Save",
                        "javascript:saveComparison(false)",
                        "Selection",
                        radMenuClientControlID
                    )
                );

                selectionMenu.Items.Add(new FenvoliaRadMenuItem
                    (
                        "Save and Close",
                        "javascript:saveComparison(true)",
                        "Selection",
                        radMenuClientControlID
                    )
                );
            }

            // Delete
            if (!CurrentScanComparison.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
            {
                // Delete needs both a saved comparison and the delete role.
                selectionMenu.Items.Add(new FenvoliaRadMenuItem
                (
                    "Delete",
                    "javascript:deleteComparison()",
                    "Selection",
                    radMenuClientControlID
                ));
            }

            // Print
            if (!CurrentScanComparison.IsNew)
            {
                // Print All passes the comparison identifier, so it is offered only once the
                // comparison has one.
                selectionMenu.Items.Add(new FenvoliaRadMenuItem
                    (
                        "Print All...",
                        String.Format("javascript:doPrint({0})", CurrentScanComparison.Identifier),
                        "Selection",
                        radMenuClientControlID
                    )
                );
            }

            // Print Selected
            selectionMenu.Items.Add(new FenvoliaRadMenuItem
                    (
                        "Print Selected...",
                        String.Format("javascript:PrintSelected($('#{0}_ContentCollection')[0])", uxAsset_Comparison.ID),
                        "Selection",
                        radMenuClientControlID
                    )
                );

            // Separator
            FenvoliaRadMenuItem separator = new FenvoliaRadMenuItem();
            // Separates Close Window from the other actions.
            separator.IsSeparator = true;
            selectionMenu.Items.Add(separator);

            // Close
            selectionMenu.Items.Add(new FenvoliaRadMenuItem
            (
                "Close Window",
                "javascript:window.close()",
                "Selection",
                radMenuClientControlID
            ));

            // Add Selection Menu to Main Menu
            uxRadMenu_HeaderMenu.Items.Add(selectionMenu);
        }
        #endregion

        /// <summary>
        /// "Save" button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // The role is checked again on the server, as for delete.
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
            {
                return;
            }

            // Set name of the scan comparison
            CurrentScanComparison.Title = uxHiddenField_ComparisonName.Value;

            // Set the creator of the scan comparison
            CurrentScanComparison.Creator = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            // Save
            ScanComparisonService.Save(CurrentScanComparison);

            // See if this was a save and close
            if (bool.Parse(uxHiddenField_SaveAndClose.Value))
            {
                // Close the window.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
            }
            else
            {
                // This is a save, so bind data (because we may have new identifiers for assets)
                BindScanComparison();

                // Re-init the menu bar (because we have a new Identifier)
                InitMenuBar();
            }
        }

        /// <summary>
        /// "Delete" button click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            // The role is checked again on the server. A postback to this handler is not prevented
            // merely by the menu item being absent. Without the role, nothing is deleted and the
            // window stays open.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan_Delete))
            {
                // Delete the comparison.
                ScanComparisonService.Delete(CurrentScanComparison);

                // Close the window.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
            }
        }


        /// <summary>
        /// Shows the Permission Denied page if the current user doesn't have the required permission
        /// </summary>
        private void DenyPermission()
        {
            // Redirect the user to the Permission Denied page
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        #endregion
    }
}
