/*
 * Drives a web form that creates or edits one software license, its list of software titles and
 * its e-mail notification settings. On the first request the license is loaded, or created empty,
 * and parked in session under a key unique to this page instance. Every postback takes it back
 * from there and copies the form fields onto it before any handler runs. Titles are added either
 * by picking rows from a session-cached list of distinct inventory-scan titles, which two object
 * data sources filter and sort through the static select methods, or by typing them in with a
 * wildcard-aware duplicate check. Saving recomputes the actual quantity, persists the license, and
 * then either closes the window or refreshes history, menus and permissions in place.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Specialized;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services.AgentServices;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.Collections;
using Fenvolia.Web;
using AjaxControlToolkit;
using Telerik.Web.UI;
using mivaTix.Framework.Web;
using Fenvolia.Exceptions;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;
using MatchingType = Fenvolia.cSupport.Entities.MatchingType;

namespace Fenvolia.cSupport.Web.UI.AssetPages
{
	public class SoftwareLicensePage : BanneredPageBase
	{
        /// <summary>
        /// Cookie value name under which the add-title selection handler records a mode value.
        /// </summary>
        private const string MODE = "Mode";
        /// <summary>
        /// Cookie value names for the last chosen search type and search column; Page_Load reads
        /// them back and the search button writes them.
        /// </summary>
        private const string SEARCH_TYPE = "ScanedSoftwareTitleSearchType";
        private const string SEARCH_COLUMN = "ScanedSoftwareTitleSearchColumn";
        /// <summary>
        /// Name of the cookie holding the search settings; it is rewritten with a thirty-day expiry
        /// each time a setting is stored.
        /// </summary>
        private const string SearchSettingsCookieName = "ScanedSoftwareTitleSearchSettings";
        /// <summary>
        /// ViewState key holding the per-page GUID that SessionKey hands out.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Key inside SessionItems for the trimmed list of distinct scanned titles.
        /// </summary>
        private const string ScanedSoftwareSessionKey = "ScanedSoftwareTitlesKey";
        /// <summary>
        /// Key inside SessionItems for the license being edited; postbacks rebuild the license from
        /// this entry rather than from storage, so it must survive between requests.
        /// </summary>
        private const string CurrentSoftwareLicenseKey = "CurrentSoftwareLicense";

		#region Web Form Designer generated code

        protected HtmlGenericControl uxToolbar_Save;
        protected HtmlGenericControl uxToolbar_SaveAndClose;
        protected HtmlGenericControl uxToolbar_Print;
        protected HtmlGenericControl uxToolbar_NewLicense;
        protected FenvoliaRadMenu uxRadMenu;
        protected ImageButton uxImageButton_NotifBodySpellCheck;
        protected ImageButton uxImageButton_NotifSubjectSpellCheck;
        protected HtmlGenericControl uxDiv_ActualQuantity;
        /// <summary>
        /// Per-request cache of the session dictionary; null until SessionItems is first read.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache of the scanned-title list, filled from session or from the inventory
        /// service on first use.
        /// </summary>
        private List<InventoryScanSoftwareTitle> _scanedSoftwareTitles;
        /// <summary>
        /// Per-request cache of the edited license; keeping it here makes the form-to-entity copy
        /// in CurrentSoftwareLicense happen only once per request.
        /// </summary>
        private SoftwareLicense _currentSoftwareLicense;
        /// <summary>
        /// Backing value for IsReadOnly; ViewState holds the lasting copy.
        /// </summary>
        private bool _isReadOnly;
        protected HtmlForm uxForm_SoftwareLicense;
        protected ScriptManager uxScriptManager;
        protected ValidationSummary uxValidationSummary;
        protected ValidationSummary ValidationSummary1;
        protected HiddenField uxHiddenField_SoftwareLicenseIdentifier;
        protected Button uxButton_Save;
        protected HiddenField uxHiddenField_SaveAndClose;
        protected Button uxButton_Delete;
        protected ConfirmButtonExtender uxConfirmButtonExtender_Delete;
        protected UpdatePanel updatePanel_MenuAndToolbar;
        protected HtmlGenericControl uxToolbar_Help;
        protected UpdatePanel uxUpdatePanel_Details;
        protected Label uxLabel_Name;
        protected TextBox uxTextBox_Name;
        protected RequiredFieldValidator uxRequiredFieldValidator_Name;
        protected Label uxLabel_Description;
        protected ImageButton uxImageButton_DescriptionSpellCheck;
        protected RadSpell uxRadSpell_Description;
        protected TextBox uxTextBox_Description;
        protected Label uxLabel_Condition;
        protected DropDownList uxDropDownList_Condition;
        protected Label uxLabel_Quantity;
        protected TextBox uxTextBox_Quantity;
        protected FilteredTextBoxExtender uxFilteredTextBoxExtender_Quantity;
        protected RequiredFieldValidator uxRequiredFieldValidator_Quantity;
        protected Label uxLabel_ActualQuantity;
        protected Literal uxLiteral_ActualQuantity;
        protected Literal uxLiteral_LastEvalDate;
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageView_SoftwareTitles;
        protected UpdatePanel uxUpdatePanel_SoftwareTitles;
        protected PlaceHolder uxPlaceHodlder_SoftwareTitles;
        protected Panel uxPanel_SoftwareTitleButtons;
        protected LinkButton uxLinkButton_ShowSoftwareTitles;
        protected LinkButton uxLinkButton_RemoveSoftwareTitles;
        protected FenvoliaGridView uxGridView_SoftwareTitles;
        protected ObjectDataSource uxObjectDataSource_SoftwareTitles;
        protected PlaceHolder uxPlaceHolder_AddSoftwareTitles;
        protected RadioButtonList uxRadioButtonList_AddTitleSelectionType;
        protected Panel uxPanel_EditSoftwareTitle;
        protected PlaceHolder uxPlaceHolder_InventoryScanSoftwareTitles;
        protected Panel uxPanel_SoftwareTitleSearch;
        protected DropDownList uxDropDownList_SoftwareTitleSearchColumn;
        protected DropDownList uxDropDownList_SoftwareTitleSearchType;
        protected TextBox uxTextBox_SoftwareTitleSearch;
        protected Button uxButton_SoftwareTitleSearch;
        protected Button uxButton_SoftwareTitleShowAll;
        protected HtmlGenericControl uxDiv_GridViewWrapper;
        protected FenvoliaGridView uxGridView_ScanedSoftwareTitles;
        protected ObjectDataSource uxObjectDataSource_ScanedSoftwareTitle;
        protected PlaceHolder uxPlaceHolder_NewSoftwareTitle;
        protected Label uxLabel_SoftwareTitle;
        protected TextBox uxTextBox_SoftwareTitle;
        protected RequiredFieldValidator uxRequiredFieldValidator_SoftwareTitle;
        protected Label uxLabel_SoftwarePublisher;
        protected TextBox uxTextBox_SoftwarePublisher;
        protected Label uxLabel_SoftwareVersion;
        protected TextBox uxTextBox_SoftwareVersion;
        protected Panel uxPanel_AddSoftwareTitlesButtons;
        protected Button uxButton_AddSoftwareTitle;
        protected Button uxButton_UpdateSoftwareTitle;
        protected Button uxButton_CancelAddSoftwareTitle;
        protected RadPageView uxPageView_History;
        protected HistoryViewer uxHistoryViewer;
        protected RadPageView uxPageView_ProfileNotification;
        protected UpdatePanel sdf;
        protected Label uxLabel_NotificationEnabled;
        protected RadioButtonList uxRadioButtonList_NotificationEnabled;
        protected LinkButton uxLinkButton_NotificationTo;
        protected TextBox uxTextBox_NotificationTo;
        protected RequiredFieldValidator uxRequiredFieldValidator_NofificationTo;
        protected LinkButton uxLinkButton_NotificationCc;
        protected TextBox uxTextBox_NotificationCc;
        protected LinkButton uxLinkButton_NotificationBcc;
        protected TextBox uxTextBox_NotificationBcc;
        protected Label uxLabel_NotificationPriority;
        protected RadioButtonList uxRadioButtonList_NotificationPriority;
        protected Label uxLabel_NotificationSubject;
        protected TextBox uxTextBox_NotificationSubject;
        protected RadSpell uxRadSpell_NotifSubject;
        protected RequiredFieldValidator uxRequiredFieldValidator_NotificationSubject;
        protected Label uxLabel_NotificationBody;
        protected RadSpell uxRadSpell_NotifBody;
        protected TextBox uxTextBox_NotificationBody;
        protected RadPageView uxPageView_Comments;
        protected TextBox uxTextBox_Comments;
        protected RadCodeBlock uxRadCodeBlock_JavascriptVariables;

        /// <summary>
        /// Gives each page instance its own GUID, created on the first read and kept in ViewState,
        /// so it stays the same across postbacks of that instance while a second window opened on
        /// this page gets a different one. This keeps two open license windows in one session from
        /// sharing the license or the title list they park in session.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // The is-string test also covers a missing entry, since null is not a string.
                if (!(ViewState[SESSION_KEY] is string))
                {
                    Guid g = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, g.ToString());
                }
                return ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// Dictionary stored in session under SessionKey that holds everything this page instance
        /// keeps between requests. It is created and stored on first use, so callers never see
        /// null. If session state is lost, a fresh empty dictionary replaces it, and that empty
        /// dictionary is how CurrentSoftwareLicense detects an expired session.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    if (Session[SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    }
                    else
                    {
                        _sessionItems = new ListDictionary();
                        Session[SessionKey] = _sessionItems;
                    }
                }
                return _sessionItems;
            }
        }

        // NOTE: We are using a List and not entities.  If this looses performace we will need to
        // add it in the services and make it a caching entity
        private List<InventoryScanSoftwareTitle> ScanedSoftwareTitles
        {
            // Looks in the session dictionary first and calls the inventory scan service only when
            // nothing is cached there, so the service is hit once per page instance rather than on
            // every search or sort.
            get
            {
                if (_scanedSoftwareTitles == null)
                {
                    _scanedSoftwareTitles = SessionItems[ScanedSoftwareSessionKey] as List<InventoryScanSoftwareTitle>;
                    if (_scanedSoftwareTitles == null)
                    {
                        // The using block disposes the service proxy as soon as the list has been
                        // fetched.
                        using (InventoryScanProxyService iScanSVC = new InventoryScanProxyService())
                        {
                            _scanedSoftwareTitles = iScanSVC.GetDistinctInventoryScanSoftware();

                            // Trim all of the strings
                            _scanedSoftwareTitles.ForEach(delegate(InventoryScanSoftwareTitle title)
                            {
                                // Trimming here lets searches, the pre-selection in
                                // SelectScanedSoftwareTitles and the titles copied into the
                                // license line up with manual input, which AddNewSoftwareTitle
                                // also trims; for example, a scanned title of "Editor " then
                                // equals a typed "Editor".
                                title.Title = title.Title.Trim();
                                title.Publisher = title.Publisher.Trim();
                                title.Version = title.Version.Trim();
                            });

                            // Stored in session so later postbacks reuse the trimmed list without
                            // calling the service again.
                            SessionItems[ScanedSoftwareSessionKey] = _scanedSoftwareTitles;
                        }
                    }
                }

                return _scanedSoftwareTitles;
            }
        }


        /// <summary>
        /// The license under edit. On the first request it is built from the ID query value or
        /// created empty, then parked in session. On postbacks it is taken back from session and
        /// the current form values are copied onto it, so every handler sees the user's latest
        /// edits without a reload from storage. Later reads in the same request reuse the cached
        /// instance.
        /// </summary>
        private SoftwareLicense CurrentSoftwareLicense
        {
            get
            {
                if (_currentSoftwareLicense == null)
                {
                    if (!Page.IsPostBack)
                    {
                        // The load span asks for the license's software titles with all their
                        // properties, because the titles grid and the duplicate checks work on
                        // that collection while it lives in session.
                        SoftwareLicenseLoadSpan loadSpan = new SoftwareLicenseLoadSpan(true);
                        loadSpan.SoftwareTitles.LoadAllProperties();

                        if (Request.QueryString["ID"] != null)
                        {
                            // An ID that is not an integer makes Int32.Parse throw a
                            // FormatException.
                            _currentSoftwareLicense = SoftwareLicenseService.Get(Int32.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            // Without an ID the page starts a new, empty license with identifier 0
                            // and the same load span.
                            _currentSoftwareLicense = new SoftwareLicense(0, loadSpan);

                        }
                        // Later postbacks depend on this session entry; nothing reloads the
                        // license from storage after this point.
                        SessionItems[CurrentSoftwareLicenseKey] = _currentSoftwareLicense;
                    }
                    else
                    {
                        // A missing entry means session state was lost, for example through
                        // expiry, while the page stayed open.
                        if (SessionItems[CurrentSoftwareLicenseKey] is SoftwareLicense)
                        {
                            _currentSoftwareLicense = SessionItems[CurrentSoftwareLicenseKey] as SoftwareLicense;
                        }
                        else
                        {

                            // Redirect with endResponse true ends the request here, so the form
                            // copying below runs only when the license came from session. The
                            // current path and query are URL-encoded and passed along so the error
                            // page can point back to this page.
                            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                        }

                        // Form values are copied before any event handler runs, because Page_Load
                        // and the click handlers reach the license only through this property.
                        _currentSoftwareLicense.Name = uxTextBox_Name.Text;
                        _currentSoftwareLicense.Description = uxTextBox_Description.Text;
                        _currentSoftwareLicense.Comments = uxTextBox_Comments.Text;
                        // Condition is the drop-down value parsed as an integer and cast to
                        // MatchingType; a non-integer value would throw.
                        _currentSoftwareLicense.Condition = (MatchingType)Int32.Parse(uxDropDownList_Condition.SelectedValue);

                        // TryParse leaves quantity at 0 for empty or non-numeric text, so both ""
                        // and "12a" are stored as 0.
                        Int32 quantity = 0;
                        Int32.TryParse(uxTextBox_Quantity.Text, out quantity);
                        _currentSoftwareLicense.Quantity = quantity;

                        // Notifications count as enabled only when the enabled radio list's
                        // selected value is "0".
                        _currentSoftwareLicense.NotificationEnabled = uxRadioButtonList_NotificationEnabled.SelectedValue == "0";
                        _currentSoftwareLicense.NotificationToAddresses = uxTextBox_NotificationTo.Text;
                        _currentSoftwareLicense.NotificationBccAddresses = uxTextBox_NotificationBcc.Text;
                        _currentSoftwareLicense.NotificationCcAddresses = uxTextBox_NotificationCc.Text;
                        // Priority is parsed from the radio list value and cast to EmailPriority.
                        _currentSoftwareLicense.NofificationPriority = (EmailPriority)Int32.Parse(uxRadioButtonList_NotificationPriority.SelectedValue);
                        _currentSoftwareLicense.NotificationSubject = uxTextBox_NotificationSubject.Text;
                        _currentSoftwareLicense.NotificationBody = uxTextBox_NotificationBody.Text;
                    }
                }
                return _currentSoftwareLicense;
            }
        }

        /// <summary>
        /// Kept in ViewState so that on postbacks the grid's RowCreated handler still knows whether
        /// to show plain labels instead of select links. The setter writes both the field and
        /// ViewState in one assignment.
        /// </summary>
        public bool IsReadOnly
        {
            set
            {
                ViewState["PageIsReadOnly"] = _isReadOnly = value;
            }
            get
            {
                // When ViewState has no entry the field's default of false is returned, so the
                // page stays editable unless the flag was set on this or an earlier request of the
                // same page instance.
                if (ViewState["PageIsReadOnly"] != null)
                {
                    _isReadOnly = (bool)ViewState["PageIsReadOnly"];
                }
                return _isReadOnly;
            }
        }

		#endregion

        #region Events

        #region Form Event Handlers

        /// <summary>
        /// Only the first request loads data and applies permissions; on postbacks ViewState
        /// carries the control state. The menus are rebuilt on every request because InitMenus
        /// clears and refills them.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The help toolbar item is hidden when the installation is licensed for asset
                // management only.
                this.uxToolbar_Help.Visible = !SysConfig.License.IsAssetManagementOnly;

                // This is the first read of CurrentSoftwareLicense on the request, so it loads or
                // creates the license and parks it in session before anything else touches it.
                uxHiddenField_SoftwareLicenseIdentifier.Value = CurrentSoftwareLicense.Identifier.ToString();

                // Attempt to get user settings
                try
                {
                    // Restores the last search column and type from the settings cookie.
                    HttpCookie settingsData = Request.Cookies[SearchSettingsCookieName];
                    if (settingsData != null)
                    {
                        string column = settingsData.Values[SEARCH_COLUMN];
                        string type = settingsData.Values[SEARCH_TYPE];

                        if (column != null)
                        {
                            uxDropDownList_SoftwareTitleSearchColumn.ClearSelection();
                            // A cookie value that is no longer in the list makes FindByValue
                            // return null. The resulting exception lands in the catch below, which
                            // logs it and lets the page continue loading.
                            uxDropDownList_SoftwareTitleSearchColumn.Items.FindByValue(column).Selected = true;
                        }

                        if (type != null)
                        {
                            uxDropDownList_SoftwareTitleSearchType.ClearSelection();
                            uxDropDownList_SoftwareTitleSearchType.Items.FindByValue(type).Selected = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Cookie problems are only logged with the exception text; they never stop the
                    // page from loading.
                    NameValueCollection additional = new NameValueCollection();
                    additional.Add("Exception:", ex.ToString());
                    LoggingManager.Publish(
                        String.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName),
                        additional);
                }

                // Check to see if we are adding or updating
                if (!CurrentSoftwareLicense.IsNew)
                {
                    // Check permission
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_View))
                        DenyPermission();

                    // Enable the UI
                    uxPageView_History.Visible = true;
                    // The second tab is shown together with the history page view; both stay
                    // hidden while the license is new.
                    uxRadTabStrip.Tabs[1].Visible = true;

                    // Values are loaded before SetUIReadOnly because LoadValues re-runs the
                    // notification toggle, which re-enables the notification controls. Applying
                    // read-only afterwards keeps those controls locked.
                    LoadValues();

                    // Users without edit rights get a locked form; the view check above has
                    // already redirected anyone who lacks view rights.
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Edit))
                        SetUIReadOnly();

                }
                else
                {
                    // Check permission
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New))
                        DenyPermission();

                    // More UI
                    uxPageView_History.Visible = false;
                    // A new license hides the history tab; creating one requires the create
                    // permission checked just above.
                    uxRadTabStrip.Tabs[1].Visible = false;
                }
            }

            // Normal Code //

            // Init the menus
            InitMenus();
        }

        /// <summary>
        /// Locks every editable control and records the read-only state in ViewState, so that on
        /// later postbacks the title rows render as labels. It also hides the title button panel
        /// and the spell-check buttons.
        /// </summary>
        private void SetUIReadOnly()
        {
            IsReadOnly = true;

            // Software Title
            uxTextBox_Name.ReadOnly = true;
            uxTextBox_Description.ReadOnly = true;
            uxImageButton_DescriptionSpellCheck.Visible = false;
            uxTextBox_Comments.ReadOnly = true;
            uxDropDownList_Condition.Enabled = false;
            uxTextBox_Quantity.ReadOnly = true;

            // Software Titles
            uxPanel_SoftwareTitleButtons.Visible = false;

            // Notificaitons
            uxRadioButtonList_NotificationEnabled.Enabled = false;
            uxLinkButton_NotificationTo.Enabled = false;
            uxTextBox_NotificationTo.ReadOnly = true;
            uxLinkButton_NotificationCc.Enabled = false;
            uxTextBox_NotificationCc.ReadOnly = true;
            uxLinkButton_NotificationBcc.Enabled = false;
            uxTextBox_NotificationBcc.ReadOnly = true;
            uxRadioButtonList_NotificationPriority.Enabled = false;
            uxTextBox_NotificationSubject.ReadOnly = true;
            uxImageButton_NotifSubjectSpellCheck.Visible = false;
            uxTextBox_NotificationBody.Enabled = false;
            uxImageButton_NotifBodySpellCheck.Visible = false;
        }

        /// <summary>
        /// Copies the stored license into the form on the first request only. On postbacks the form
        /// keeps these values, and CurrentSoftwareLicense copies them back onto the entity.
        /// </summary>
        private void LoadValues()
        {
            // Software Title Profile
            uxTextBox_Name.Text = CurrentSoftwareLicense.Name;
            uxTextBox_Description.Text = CurrentSoftwareLicense.Description;
            uxTextBox_Comments.Text = CurrentSoftwareLicense.Comments;
            // Drop-down and radio selections are matched by the enum's integer value as text; if
            // no item has that value, FindByValue returns null and the current selection is left
            // as it is.
            ListItem li = uxDropDownList_Condition.Items.FindByValue(((int)CurrentSoftwareLicense.Condition).ToString());
            if (li != null)
            {
                uxDropDownList_Condition.ClearSelection();
                li.Selected = true;
            }
            uxTextBox_Quantity.Text = CurrentSoftwareLicense.Quantity.ToString();
            UpdateAcutalQuantity();

            // Notifications...

            // Enable notifications?
            uxRadioButtonList_NotificationEnabled.ClearSelection();
            // Index 0 means enabled and index 1 disabled, which matches the toggle handler's
            // SelectedIndex == 0 test.
            if (CurrentSoftwareLicense.NotificationEnabled)
            {
                uxRadioButtonList_NotificationEnabled.SelectedIndex = 0;
            } 
            else 
            {
                uxRadioButtonList_NotificationEnabled.SelectedIndex = 1;
            }
            // Manually call this so the notification email controls will be set correctly
            uxRadioButtonList_NotificationEnabled_SelectedIndexChanged(uxRadioButtonList_NotificationEnabled, null);

            // To
            uxTextBox_NotificationTo.Text = CurrentSoftwareLicense.NotificationToAddresses;

            // Cc
            uxTextBox_NotificationCc.Text = CurrentSoftwareLicense.NotificationCcAddresses;

            // Bcc
            uxTextBox_NotificationBcc.Text = CurrentSoftwareLicense.NotificationBccAddresses;

            // Priority
            li = uxRadioButtonList_NotificationPriority.Items.FindByValue(((int)CurrentSoftwareLicense.NofificationPriority).ToString());
            if (li != null)
            {
                uxRadioButtonList_NotificationPriority.ClearSelection();
                li.Selected = true;
            }

            // Subject
            uxTextBox_NotificationSubject.Text = CurrentSoftwareLicense.NotificationSubject;

            // Body
            uxTextBox_NotificationBody.Text = CurrentSoftwareLicense.NotificationBody;

            // Audit history is loaded last; it needs only the license identifier.
            LoadAuditHistory();
        }

        /// <summary>
        /// Points the history viewer at this license's audit entries and loads them. It is also
        /// called after a save, so new entries appear without reopening the window.
        /// </summary>
        private void LoadAuditHistory()
        {
            // Audit History
            uxHistoryViewer.EntityIdentifier = CurrentSoftwareLicense.Identifier;
            uxHistoryViewer.EntityType = SupportedHistoryEntities.SoftwareLicense;
            uxHistoryViewer.HistoryType = HistoryTypes.Audit;
            uxHistoryViewer.LoadHistory();
        }


        /// <summary>
        /// Redirect with endResponse true stops the request, so nothing after a DenyPermission call
        /// runs.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        #region Menus
        /// <summary>
        /// Clearing first matters because this runs on every request and again after a save;
        /// without the clear, each call would append a second copy of the menus.
        /// </summary>
        private void InitMenus()
        {
            uxRadMenu.Items.Clear();

            InitSelectionMenu();
            InitNewMenu();
        }

        /// <summary>
        /// Builds the Selection menu, whose entries run client script functions; each toolbar item
        /// is shown only alongside the menu entry it mirrors.
        /// </summary>
        private void InitSelectionMenu()
        {
            string groupingText = "Selection";
            string clientID = uxRadMenu.ClientID;

            FenvoliaRadMenuItem selectionMenu = new FenvoliaRadMenuItem(groupingText);

            // Only allow a save if we are allowed to Add / Edit or New
            if (CurrentSoftwareLicense.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Edit))
            {
                // The save entries pass 'false' or 'true' to handleSubmit; on the server, a value
                // of "true" in uxHiddenField_SaveAndClose makes the save close the window.
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:handleSubmit('false')", groupingText, clientID));
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close Window", "javascript:handleSubmit('true')", groupingText, clientID));
                uxToolbar_Save.Visible = true;
                uxToolbar_SaveAndClose.Visible = true;
            }

            // Only allow if not new
            if (!CurrentSoftwareLicense.IsNew)
            {
                // Delete and Print are offered only for a stored license. Delete also needs the
                // delete permission, while Print is available to anyone who can view the page.
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Delete))
                    selectionMenu.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:handleDelete()", groupingText, clientID));
                selectionMenu.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:doPrint()", groupingText, clientID));
                uxToolbar_Print.Visible = true;
            }

            selectionMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
            // Close Window is always added, so the Selection menu is never empty.
            selectionMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow()", groupingText, clientID));

            uxRadMenu.Items.Add(selectionMenu);
        }

        /// <summary>
        /// The New menu is added only when it has an item, which happens only for users allowed to
        /// create licenses.
        /// </summary>
        private void InitNewMenu()
        {
            string groupingText = "New";
            string clientID = uxRadMenu.ClientID;

            FenvoliaRadMenuItem newMenu = new FenvoliaRadMenuItem(groupingText);

            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New))
            {
                newMenu.Items.Add(new FenvoliaRadMenuItem("Software License Profile", "javascript:openNewSoftwareLicense()", groupingText, clientID));
                uxToolbar_NewLicense.Visible = true;
            }

            if (newMenu.Items.Count > 0)
            {
                uxRadMenu.Items.Add(newMenu);
            }
        }
        #endregion //Menus

        /// <summary>
        /// Enables or disables every notification control from the enabled list, validators
        /// included; index 0 turns them all on. Disabling the To and Subject validators lets a
        /// license with notifications off pass Page.IsValid with those boxes empty. LoadValues
        /// calls this handler directly with null arguments, which it never reads.
        /// </summary>
        protected void uxRadioButtonList_NotificationEnabled_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = (uxRadioButtonList_NotificationEnabled.SelectedIndex == 0);

            // "To", "Cc", or "Bcc"
            uxLinkButton_NotificationTo.Enabled = enabled;
            uxRequiredFieldValidator_NofificationTo.Enabled = enabled;
            uxLinkButton_NotificationCc.Enabled = enabled;
            uxLinkButton_NotificationBcc.Enabled = enabled;
            uxLabel_NotificationPriority.Enabled = enabled;
            uxLabel_NotificationSubject.Enabled = enabled;
            uxLabel_NotificationBody.Enabled = enabled;

            uxTextBox_NotificationTo.Enabled = enabled;
            uxTextBox_NotificationCc.Enabled = enabled;
            uxTextBox_NotificationBcc.Enabled = enabled;
            uxRadioButtonList_NotificationPriority.Enabled = enabled;
            uxTextBox_NotificationSubject.Enabled = enabled;
            uxTextBox_NotificationBody.Enabled = enabled;
            uxRequiredFieldValidator_NotificationSubject.Enabled = enabled;

            uxImageButton_NotifSubjectSpellCheck.Visible = enabled;
            uxImageButton_NotifBodySpellCheck.Visible = enabled;
        }

        /// <summary>
        /// Shows the actual-quantity block with the license's counted quantity and its last
        /// evaluation date in short date form. It only reads values already on the entity and
        /// computes nothing.
        /// </summary>
        private void UpdateAcutalQuantity()
        {
            uxDiv_ActualQuantity.Visible = true;
            uxLiteral_ActualQuantity.Text = CurrentSoftwareLicense.AcualQuantity.ToString();
            uxLiteral_LastEvalDate.Text = DateFormatter.FormatDate(CurrentSoftwareLicense.LastEvaluationDate, DateFormat.ShortDate);
        }

        /// <summary>
        /// Deletes the license through the service, then closes the window with a client script
        /// registered on the response.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            SoftwareLicenseService.Delete(CurrentSoftwareLicense);
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
        }

        /// <summary>
        /// Runs only when the validators pass. It then checks that the license has at least one
        /// title, recomputes the actual quantity and saves. UpdateActualQuantity runs before Save,
        /// so whatever it sets on the license is saved with it.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            if (Page.IsValid)
            {
                try
                {
                    // Titles live only on the session copy until this point, so an empty list is
                    // rejected with an alert and nothing is saved.
                    if (CurrentSoftwareLicense.SoftwareTitles.Count == 0)
                    {
                        ScriptManager.RegisterStartupScript(this, this.GetType(), "ValidateSoftwareTitles", "alert('At least one software title is required.')", true);
                        return;
                    }

                    LicenseManagementService licManagementSVC = new LicenseManagementService();
                    licManagementSVC.UpdateActualQuantity(CurrentSoftwareLicense);

                    SoftwareLicenseService.Save(CurrentSoftwareLicense);

                    // "true" closes the window after saving; any other value keeps the window open
                    // and refreshes it.
                    if (uxHiddenField_SaveAndClose.Value == "true")
                    {
                        // Close the window
						ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "Close", "window.close();", true);
                    }
                    else
                    {
                        // Just save and remain open

                        uxHiddenField_SoftwareLicenseIdentifier.Value = CurrentSoftwareLicense.Identifier.ToString();
                        // Rebinding refreshes the title grid from the session copy that was just
                        // saved. The identifier field above is set after Save, so it carries
                        // whatever identifier the save left on the entity.
                        uxGridView_SoftwareTitles.DataBind();

                        // Enable the UI
                        uxPageView_History.Visible = true;
                        // After the first save of a new license, the history tab and the
                        // actual-quantity block appear, just as they do for an existing license on
                        // first load.
                        uxRadTabStrip.Tabs[1].Visible = true;
                        UpdateAcutalQuantity();
                        LoadAuditHistory();

                        // Menus are rebuilt because the IsNew and permission tests in InitMenus
                        // may now produce different entries, such as Delete and Print.
                        InitMenus();

                        // If they can't edit then set everything to ReadOnly
                        if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Edit))
                            SetUIReadOnly();
                    }
                }
                catch (DuplicateEntryException dupEx)
                {
                    // The duplicate name from the exception is JavaScript-string-encoded so that
                    // quotes in it cannot break the alert script; a missing Name parameter becomes
                    // an empty string through Convert.ToString.
                    ScriptManager.RegisterStartupScript(this, this.GetType(), "DuplicateEntryException",
                        String.Format("alert('A software license with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(dupEx.Parameters.Get("Name")))), true);
                }
            }
        }
        #endregion

        #region Software Titles

        #region Events
        // Actions
        protected void uxLinkButton_ShowSoftwareTitles_Click(object sender, EventArgs e)
        {
            // Swaps the title list for the add panel and resets that panel to add mode: the
            // selection list is shown and the edit panel and update button are hidden. It also
            // clears the manual entry boxes and resets the search text to "*" before rebinding, so
            // the scanned grid opens showing every title.
            uxPlaceHodlder_SoftwareTitles.Visible = false;
            uxPlaceHolder_AddSoftwareTitles.Visible = true;
            // Called with nulls to apply the current add-type selection to the placeholders and to
            // store the cookie; the handler ignores its arguments.
            uxRadioButtonList_AddTitleSelectionType_SelectedIndexChanged(null, null);

            uxTextBox_SoftwareTitle.Text = String.Empty;
            uxTextBox_SoftwarePublisher.Text = String.Empty;
            uxTextBox_SoftwareVersion.Text = String.Empty;

            uxRadioButtonList_AddTitleSelectionType.Visible = true;
            uxPanel_EditSoftwareTitle.Visible = false;
            uxButton_AddSoftwareTitle.Visible = true;
            uxButton_UpdateSoftwareTitle.Visible = false;

            ResetSearchString();

            uxGridView_ScanedSoftwareTitles.DataBind();
        }

        /// <summary>
        /// Removes all of the selected titles
        /// </summary>
        protected void uxLinkButton_RemoveSoftwareTitles_Click(object sender, EventArgs e)
        {
            // Indexes are collected from the last title down, so the list is in descending order
            // and each RemoveAt leaves the indexes still waiting for removal unchanged. For
            // example, with five titles and rows 1 and 3 selected, removeTitles is [3, 1];
            // removing index 3 first keeps index 1 pointing at the same title.
            List<int> removeTitles = new List<int>();

            // Find the items to remove
            for (int i = CurrentSoftwareLicense.SoftwareTitles.Count - 1; i >= 0; i--)
            {
                // A title counts as selected when its DataKey, as text, is among the row
                // selector's selected values.
                if (uxGridView_SoftwareTitles.RowSelector.SelectedValues.Contains(CurrentSoftwareLicense.SoftwareTitles[i].DataKey.ToString()))
                {
                    removeTitles.Add(i);
                }
            }

            // Remove them
            removeTitles.ForEach(delegate(int index)
            {
                CurrentSoftwareLicense.SoftwareTitles.RemoveAt(index);
            });

            // Selections are cleared so the removed keys are not carried into the next binding.
            uxGridView_SoftwareTitles.RowSelector.ClearSelectedRows(uxGridView_SoftwareTitles);
            uxGridView_SoftwareTitles.DataBind();
        }

        /// <summary>
        /// Stores a cookie value, then shows the scanned-title picker for index 0 or the manual
        /// entry form for any other index.
        /// </summary>
        protected void uxRadioButtonList_AddTitleSelectionType_SelectedIndexChanged(object sender, EventArgs e)
        {
            HttpCookie settingsData = Request.Cookies[SearchSettingsCookieName];
            if (settingsData == null)
            {
                // Cookie doesn't exist yet so make it
                settingsData = new HttpCookie(SearchSettingsCookieName);
            }
            settingsData.Values.Set(MODE, uxRadioButtonList_NotificationEnabled.SelectedValue);
            // Setting Expires to now plus thirty days makes the cookie persistent, and each write
            // pushes the date forward again.
            settingsData.Expires = DateTime.Now + new System.TimeSpan(30, 0, 0, 0);
            // Adding to Response.Cookies sends the updated cookie, which replaces the browser's
            // copy with the same name.
            Response.Cookies.Add(settingsData);

            if (uxRadioButtonList_AddTitleSelectionType.SelectedIndex == 0)
            {
                uxPlaceHolder_InventoryScanSoftwareTitles.Visible = true;
                uxPlaceHolder_NewSoftwareTitle.Visible = false;
            }
            else
            {
                uxPlaceHolder_InventoryScanSoftwareTitles.Visible = false;
                uxPlaceHolder_NewSoftwareTitle.Visible = true;
            }
        }

        // Page Handlers
        protected void uxGridView_SoftwareTitles_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Opens a title for editing. It finds the title by its Guid DataKey in the session
            // copy, then shows the manual entry form in edit mode and fills it. The add-type list
            // is hidden so the user cannot switch to the scanned picker while editing.
            if (uxGridView_SoftwareTitles.SelectedIndex != -1)
            {
                // SelectedValue is the row's data key cast to Guid;
                // uxButton_UpdateSoftwareTitle_Click reads the same value to find the title it
                // replaces.
                Guid tempId = (Guid)uxGridView_SoftwareTitles.SelectedValue;
                SoftwareTitle title = CurrentSoftwareLicense.SoftwareTitles.Find(delegate(SoftwareTitle titleToFind)
                {
                    return titleToFind.DataKey == tempId;
                });

                uxPlaceHodlder_SoftwareTitles.Visible = false;
                uxPlaceHolder_AddSoftwareTitles.Visible = true;

                uxPlaceHolder_InventoryScanSoftwareTitles.Visible = false;
                uxPlaceHolder_NewSoftwareTitle.Visible = true;
                uxRadioButtonList_AddTitleSelectionType.Visible = false;
                uxPanel_EditSoftwareTitle.Visible = true;

                uxButton_AddSoftwareTitle.Visible = false;
                uxButton_UpdateSoftwareTitle.Visible = true;

                uxTextBox_SoftwareTitle.Text = title.Title;
                uxTextBox_SoftwarePublisher.Text = title.Publisher;
                uxTextBox_SoftwareVersion.Text = title.Version;
            }
        }

        /// <summary>
        /// Runs for every row the grid creates, both on binding and on postback rebuilds. When the
        /// page is read-only it swaps the clickable title link for a plain label, so read-only
        /// users cannot open a title for editing.
        /// </summary>
        protected void uxGridView_SoftwareTitles_RowCreated(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                Label label = e.Row.FindControl("uxLabel_TitleItemTemplate") as Label;
                LinkButton linkButton = e.Row.FindControl("uxLinkButton_TitleItemTemplate_SelectCommand") as LinkButton;

                if (IsReadOnly)
                {
                    label.Visible = true;
                    linkButton.Visible = false;
                }
                else
                {
                    linkButton.Visible = true;
                    label.Visible = false;
                }
            }
        }

        /// <summary>
        /// Hands the session copy's title collection to the data source as the softwareTitles
        /// argument of SelectSoftwareTitles, which is static and so cannot reach the page itself.
        /// </summary>
        protected void uxObjectDataSource_SoftwareTitles_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("softwareTitles", CurrentSoftwareLicense.SoftwareTitles);
        }

        /// <summary>
        /// Static select method for the title grid's data source. It sorts the collection in place
        /// and returns the same instance, so sorting the grid also reorders the license's own list.
        /// </summary>
        public static SoftwareTitleCollection SelectSoftwareTitles(SoftwareTitleCollection softwareTitles, string sortExpression)
        {
            softwareTitles.Sort(sortExpression);
            return softwareTitles;
        }

        #region Adding New Title
        /// <summary>
        /// Adds titles either from the scanned grid's checked rows (index 0) or from the manual
        /// form. Each scanned pick becomes a new SoftwareTitle that copies title, publisher and
        /// version, and scanned picks skip the duplicate check that manual entries go through.
        /// </summary>
        protected void uxButton_AddSoftwareTitle_Click(object sender, EventArgs e)
        {
            InventoryScanSoftwareTitle softwareScan = null;
            SoftwareTitle softwareTitle = null;

            if (uxRadioButtonList_AddTitleSelectionType.SelectedIndex == 0)
            {
                foreach (string value in uxGridView_ScanedSoftwareTitles.RowSelector.SelectedValues)
                {
                    softwareScan = ScanedSoftwareTitles.Find(delegate(InventoryScanSoftwareTitle title)
                    {
                        // Rows are matched by the scanned title's Identifier as text, the same
                        // value that the pre-selection in SelectScanedSoftwareTitles adds.
                        return title.Identifier.ToString() == value;
                    });

                    softwareTitle = new SoftwareTitle();
                    softwareTitle.Title = softwareScan.Title;
                    softwareTitle.Publisher = softwareScan.Publisher;
                    softwareTitle.Version = softwareScan.Version;
                    CurrentSoftwareLicense.SoftwareTitles.Add(softwareTitle);
                }
            }
            else
            {
                // A duplicate leaves the add panel open so the user can correct the entry.
                if (!AddNewSoftwareTitle())
                    return;
            }

            // On success the checked scanned rows are cleared and the view returns to the title
            // list, rebound to show the additions.
            uxGridView_ScanedSoftwareTitles.RowSelector.ClearSelectedRows(uxGridView_ScanedSoftwareTitles);
            uxPlaceHodlder_SoftwareTitles.Visible = true;
            uxPlaceHolder_AddSoftwareTitles.Visible = false;

            uxGridView_SoftwareTitles.DataBind();
        }

        /// <summary>
        /// Replaces the title selected in the grid. The old title is removed first so it is not
        /// reported as a duplicate of its own edited values, and it is added back if the new values
        /// clash with another title.
        /// </summary>
        protected void uxButton_UpdateSoftwareTitle_Click(object sender, EventArgs e)
        {
            Guid tempId = (Guid)uxGridView_SoftwareTitles.SelectedValue;
            SoftwareTitle oldTitle = CurrentSoftwareLicense.SoftwareTitles.Find(delegate(SoftwareTitle titleToFind)
            {
                return titleToFind.DataKey == tempId;
            });
            CurrentSoftwareLicense.SoftwareTitles.Remove(oldTitle);

            if (AddNewSoftwareTitle())
            {
                uxPlaceHodlder_SoftwareTitles.Visible = true;
                uxPlaceHolder_AddSoftwareTitles.Visible = false;

                uxGridView_SoftwareTitles.SelectedIndex = -1;
                uxGridView_SoftwareTitles.DataBind();
            }
            else
            {
                // The restored title goes to the end of the collection, not back to its old
                // position.
                CurrentSoftwareLicense.SoftwareTitles.Add(oldTitle);
            }
        }

        /// <summary>
        /// Builds a title from the trimmed manual fields and adds it unless an existing title
        /// matches. Titles must match ignoring case; publisher and version each match when they are
        /// equal ignoring case or when either side is "*". For example, an existing Editor / * /
        /// 2.0 blocks a new Editor / Pub / 2.0 but not Editor / Pub / 3.0. On a match it registers
        /// an alert and returns false.
        /// </summary>
        private bool AddNewSoftwareTitle()
        {
            SoftwareTitle softwareTitle = new SoftwareTitle();
            softwareTitle.Title = uxTextBox_SoftwareTitle.Text.Trim();
            softwareTitle.Publisher = uxTextBox_SoftwarePublisher.Text.Trim();
            softwareTitle.Version = uxTextBox_SoftwareVersion.Text.Trim();

            SoftwareTitle duplicate = CurrentSoftwareLicense.SoftwareTitles.Find(delegate(SoftwareTitle titleToFind)
            {
                if (titleToFind.Title.Equals(softwareTitle.Title, StringComparison.CurrentCultureIgnoreCase))
                {
                    if (titleToFind.Publisher.Equals("*") || softwareTitle.Publisher.Equals("*") || titleToFind.Publisher.Equals(softwareTitle.Publisher, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (titleToFind.Version.Equals("*") || softwareTitle.Version.Equals("*") || titleToFind.Version.Equals(softwareTitle.Version, StringComparison.CurrentCultureIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
                return false;
            });

            if (duplicate == null)
            {
                CurrentSoftwareLicense.SoftwareTitles.Add(softwareTitle);
                return true;
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "ValidateAddNewTitle", "alert('A software title with matching title, publisher, and version fields already exists in the Software Titles list.')", true);
                return false;
            }
        }


        /// <summary>
        /// Leaves add or edit mode without changing the license; clearing the grid selection ends
        /// any edit in progress.
        /// </summary>
        protected void uxButton_CancelAddSoftwareTitle_Click(object sender, EventArgs e)
        {
            uxPlaceHodlder_SoftwareTitles.Visible = true;
            uxPlaceHolder_AddSoftwareTitles.Visible = false;
            uxGridView_SoftwareTitles.SelectedIndex = -1;
        }
        #endregion
        #endregion

        #region Pick Software Titles

        #region Events
        /// <summary>
        /// Shows every scanned title by resetting the search text to "*" and asking the data source
        /// to select again.
        /// </summary>
        protected void uxButton_SoftwareTitleShowAll_Click(object sender, EventArgs e)
        {
            ResetSearchString();
            uxObjectDataSource_ScanedSoftwareTitle.Select();
        }

        /// <summary>
        /// Stores the chosen column and type in the settings cookie for thirty days, so the next
        /// first load restores them, then reselects the scanned grid.
        /// </summary>
        protected void uxButton_SoftwareTitleSearch_Click(object sender, EventArgs e)
        {
            HttpCookie settingsData = Request.Cookies[SearchSettingsCookieName];
            if (settingsData == null)
            {
                // Cookie doesn't exist yet so make it
                settingsData = new HttpCookie(SearchSettingsCookieName);
            }
            settingsData.Values.Set(SEARCH_COLUMN, uxDropDownList_SoftwareTitleSearchColumn.SelectedValue);
            settingsData.Values.Set(SEARCH_TYPE, uxDropDownList_SoftwareTitleSearchType.SelectedValue);
            settingsData.Expires = DateTime.Now + new System.TimeSpan(30, 0, 0, 0);
            Response.Cookies.Add(settingsData);

            uxObjectDataSource_ScanedSoftwareTitle.Select();
        }


        /// <summary>
        /// Passes the page itself to the static select method, which needs the page's cached
        /// scanned titles, its current license and the grid's row selector.
        /// </summary>
        protected void uxObjectDataSource_ScanedSoftwareTitle_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("softwareLicensePage", this);
        }

        /// <summary>
        /// Select method behind the scanned-title grid. A null search text yields an empty list,
        /// "*" yields the whole cached list, and any other text a case-insensitive match on the
        /// chosen column. Rows whose titles are already on the license are then pre-checked, and
        /// the result is sorted by the grid's sort expression.
        /// </summary>
        public static List<InventoryScanSoftwareTitle> SelectScanedSoftwareTitles(SoftwareLicensePage softwareLicensePage, string sortExpression,
            string searchColumn, string searchType, string searchText)
        {
            List<InventoryScanSoftwareTitle> titles = null;

            if (searchText != null)
            {
                // "*" returns the session-cached list itself, not a copy, so the sort below
                // reorders that cached list.
                if (searchText.Trim() == "*")
                {
                    titles = softwareLicensePage.ScanedSoftwareTitles;
                }
                else
                {
                    // Both sides are lowercased and trimmed, so a title search for " EDIT" with
                    // Contains matches "Text Editor".
                    searchText = searchText.ToLower().Trim();
                    // The column must be title, publisher or version once lowercased; any other
                    // value matches nothing.
                    searchColumn = searchColumn.ToLower().Trim();

                    titles = softwareLicensePage.ScanedSoftwareTitles.FindAll(delegate(InventoryScanSoftwareTitle title)
                    {
                        // The search type is parsed from text to an integer and compared with the
                        // MatchingType cases; a type outside those cases matches nothing.
                        switch ((int)(MatchingType)Int32.Parse(searchType))
                        {
                            case MatchingType.Contains:
                                if ((searchColumn == "title" && title.Title.ToLower().Contains(searchText))
                                    || (searchColumn == "publisher" && title.Publisher.ToLower().Contains(searchText))
                                    || (searchColumn == "version" && title.Version.ToLower().Contains(searchText)))
                                    return true;
                                break;
                            case MatchingType.StartsWith:
                                if ((searchColumn == "title" && title.Title.ToLower().StartsWith(searchText))
                                    || (searchColumn == "publisher" && title.Publisher.ToLower().StartsWith(searchText))
                                    || (searchColumn == "version" && title.Version.ToLower().StartsWith(searchText)))
                                    return true;
                                break;
                            case MatchingType.EndsWith:
                                if ((searchColumn == "title" && title.Title.ToLower().EndsWith(searchText))
                                    || (searchColumn == "publisher" && title.Publisher.ToLower().EndsWith(searchText))
                                    || (searchColumn == "version" && title.Version.ToLower().EndsWith(searchText)))
                                    return true;
                                break;
                            case MatchingType.Is:
                                if ((searchColumn == "title" && title.Title.ToLower().Equals(searchText))
                                    || (searchColumn == "publisher" && title.Publisher.ToLower().Equals(searchText))
                                    || (searchColumn == "version" && title.Version.ToLower().Equals(searchText)))
                                    return true;
                                break;
                        }

                        return false;
                    });
                }
            }
            else
            {
                titles = new List<InventoryScanSoftwareTitle>();
            }

            // Select the correct rows
            softwareLicensePage.uxGridView_ScanedSoftwareTitles.RowSelector.PreSelectedValues.Clear();

            // Pre-selection is rebuilt on every select. A scanned row is checked when some license
            // title has the same title ignoring case, with that license title's publisher and
            // version each either equal ignoring case or "*". Here the wildcard counts only on the
            // license side, unlike the two-sided check in AddNewSoftwareTitle.
            titles.ForEach(delegate(InventoryScanSoftwareTitle scanTitle)
            {
                foreach (SoftwareTitle title in softwareLicensePage.CurrentSoftwareLicense.SoftwareTitles)
                {
                    if (title.Title.Equals(scanTitle.Title, StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (title.Publisher.Equals("*") || title.Publisher.Equals(scanTitle.Publisher, StringComparison.CurrentCultureIgnoreCase))
                        {
                            if (title.Version.Equals("*") || title.Version.Equals(scanTitle.Version, StringComparison.CurrentCultureIgnoreCase))
                            {
                                softwareLicensePage.uxGridView_ScanedSoftwareTitles.RowSelector.PreSelectedValues.Add(scanTitle.Identifier.ToString());
                            }
                        }
                    }
                }
            });


            // The sort expression is a property name, optionally followed by " DESC"; for example,
            // "Publisher DESC" sorts by Publisher descending and "Version" sorts ascending. An
            // empty expression keeps the list's current order.
            if (sortExpression != String.Empty)
            {
                GenericComparer<InventoryScanSoftwareTitle>.SortDirection sortDir = GenericComparer<InventoryScanSoftwareTitle>.SortDirection.Ascending;
                if (sortExpression.Contains(" DESC"))
                    sortDir = GenericComparer<InventoryScanSoftwareTitle>.SortDirection.Descending;

                string[] pieces = sortExpression.Split(' ');
                string sortProperty = pieces[0];

                titles.Sort(new GenericComparer<InventoryScanSoftwareTitle>(sortDir, sortProperty));
            }

            return titles;
        }
        #endregion
        /// <summary>
        /// "*" is the search text that SelectScanedSoftwareTitles treats as show-all.
        /// </summary>
        private void ResetSearchString()
        {
            uxTextBox_SoftwareTitleSearch.Text = "*";
        }
        #endregion
        #endregion
        #endregion


    }
}
