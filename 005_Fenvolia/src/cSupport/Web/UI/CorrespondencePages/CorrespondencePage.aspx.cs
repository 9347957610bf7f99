/*
 * Composes, previews, shows and resends outbound correspondence for an incident, problem, change,
 * purchase, service contract, configuration item or customer, either for one record named in the
 * query string or for a set of selected records. On the first request Page_Load picks LoadPreview,
 * LoadExisting or LoadNew from hidden flags and the query string; on every request Init_Menus
 * rebuilds the Selection and Include menus, whose items call client script with a tag string.
 * Hidden inputs carry state between postbacks: the attachment guid, the preview, resend and
 * initial-load flags, the selected identifiers, and the stashed subject and body. btnSend_Click
 * writes and flushes a status page, builds a Correspondence from the form with GetCorrespondence,
 * and sends it through CorrespondenceService for one record or for each selected record. It then
 * writes script that either closes the window or shows an error panel inside that status page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using System.Collections;
using Telerik.Web.UI;

using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Services.Exceptions;
using fenvolia = Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Web.UI.Common.userControls;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Exceptions;
using Fenvolia.Web;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.CorrespondencePages
{
    /// <summary>
    /// Page behind the correspondence window. SelectedIdentifiers and Module are not declared here
    /// and come from ActionPageBase; whenever SelectedIdentifiers is not null, loading, previewing,
    /// menus and sending work from the module and identifier list instead of the single record key
    /// in the query string.
    /// </summary>
    public class CorrespondencePage : ActionPageBase
    {
        #region Protected Attributes

        /// <summary>
        /// Must always hold a value bool.Parse accepts, because every read of it is parsed. True
        /// sends Page_Load to LoadPreview, drops the Include menu unless a resend is running, and
        /// makes a successful send also close the window that opened this one.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsPreview;
        /// <summary>
        /// Parsed on every request. While it holds true, Page_Load runs the one-time load and then
        /// sets it to bool.FalseString, so later postbacks keep the posted control state instead of
        /// loading again.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsInitialLoad;
        /// <summary>
        /// Filled from the posted form field of the same name when the page opens for selected
        /// records, so the value travels with this page's own postbacks.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtModule;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;

        protected System.Web.UI.HtmlControls.HtmlInputButton btnCancel;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnSend;
        /// <summary>
        /// Parsed in Init_Menus, LoadExisting and through them on every request. True turns a
        /// stored correspondence into an editable copy with a fresh attachment guid instead of the
        /// read-only view.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsResend;

        /// <summary>
        /// These seven identifier fields are filled only by LoadExisting from the loaded
        /// correspondence; Init_Menus offers the Resend item when any of them is not empty.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIncidentId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtProblemId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtPurchaseId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtChangeId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtServiceContractId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtConfigurationItemId;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtCustomerId;
        /// <summary>
        /// Carries the editor HTML between requests. LoadPreview copies it into the editor, and
        /// SendForSelectedIdentifiers writes the composed body into it and restores every
        /// per-record copy's body from it.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtgwieMailBody;
        /// <summary>
        /// Holds the subject between requests; LoadPreview and SendForSelectedIdentifiers write it,
        /// and each per-record copy takes its subject from here.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHiddenSubject;

        protected System.Web.UI.WebControls.Label lblFrom;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.Button btnTo;
        protected System.Web.UI.WebControls.TextBox txtTo;
        protected System.Web.UI.WebControls.Label lblTime;
        protected System.Web.UI.WebControls.Button btnCC;
        protected System.Web.UI.WebControls.TextBox txtCC;
        protected System.Web.UI.WebControls.TextBox txtCCPreview;
        protected System.Web.UI.WebControls.Label lblPriority;
        protected System.Web.UI.WebControls.Button btnBCC;
        protected System.Web.UI.WebControls.TextBox txtBCC;
        protected System.Web.UI.HtmlControls.HtmlAnchor lnkPreview;
        protected System.Web.UI.WebControls.TextBox txtSubject;
        protected System.Web.UI.WebControls.Label lblSubject;
        /// <summary>
        /// The selected item's text, not its value, becomes the From address in GetCorrespondence.
        /// Items built from an incident's email account carry the text that the send paths test to
        /// choose that account.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList drdFrom;
        protected System.Web.UI.WebControls.Label lblDateValue;
        protected System.Web.UI.WebControls.Label lblTimeValue;
        /// <summary>
        /// Its src points at the attachments page for the guid in txtEmailGuid. LoadNew and
        /// InitFields set it; LoadPreview, LoadTemplate and InitFields(false) make it read-only
        /// through ReadOnly=True.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl ifraAttachments;
        protected System.Web.UI.WebControls.TextBox txtMailBody;
        protected System.Web.UI.WebControls.DropDownList drdPriority;
        /// <summary>
        /// Checked is passed to every GetPreview and Send call. Page_Load sets its visibility after
        /// the load methods have run, since LoadTemplate and LoadBlank make it visible.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox chkCCOthersToNotify;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtDataSource;
        /// <summary>
        /// Guid string that ties uploaded and copied attachments to this email. GetCorrespondence
        /// and LoadTemplate parse it with new Guid, so it must hold a guid before any preview,
        /// template load or send.
        /// </summary>
        protected HtmlInputHidden txtEmailGuid;
        protected FenvoliaRadMenu menuBar;
        protected FENVOLIAEditor gwieMailBody;
        /// <summary>
        /// Shown only for selected records whose template has a To value. The text beside it is
        /// handed to Send as an extra recipient only inside the multi-record branch of
        /// SendForSelectedIdentifiers, and only while the box is visible and checked.
        /// </summary>
        protected CheckBox chkSendToFromTemplate;
        protected TextBox txtSendToFromTemplate;
        protected Label lblAlsoSendTo;
        protected ImageButton uxImageButton_SubjectSpellCheck;
        /// <summary>
        /// Receives a copy of the template body when the template does not allow editing and the
        /// editor is disabled.
        /// </summary>
        protected HiddenField uxHiddenField_gwieMailBody;

        #endregion

        #region Private Attributes

        /// <summary>
        /// Client ID of menuBar, stored by Init_Menus before any item is built and handed to every
        /// menu item constructor.
        /// </summary>
        private string _menuClientID;
        /// <summary>
        /// Name of the top-level menu being built; each item constructor receives it, so it must be
        /// set before children are added.
        /// </summary>
        private string _currentMenuName;

        #endregion

        #region Properties

        public string MenuClientID
        {
            get { return _menuClientID; }
            set { _menuClientID = value; }
        }

        /// <summary>
        /// Set by InitSelectionMenu, InitIncludeMenu and the Resend step. The Include helpers read
        /// it instead of taking a parameter, so every item they add carries Include because
        /// InitIncludeMenu sets it before calling them.
        /// </summary>
        public string CurrentMenuName
        {
            get { return _currentMenuName; }
            set { _currentMenuName = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Turns off client caching, records the ID query value, runs the one-time load on the
        /// first request only, and rebuilds the menus on every request. Example: ID=42 with preview
        /// false runs LoadExisting; no ID and preview false runs LoadNew; preview true runs
        /// LoadPreview whatever the ID.
        /// </summary>
        private void Page_Load(object sender, System.EventArgs e)
        {
            this.Context.Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

            // Read on every request; an empty value means a new message, and Init_Menus and
            // InitSelectionMenu use it to pick the view or compose items.
            txtID.Value = Request.QueryString["ID"];

            if (bool.Parse(txtIsInitialLoad.Value))
            {
                // Set before the load runs, so any later postback of this form skips loading and
                // keeps what the user typed.
                txtIsInitialLoad.Value = bool.FalseString;

                if (SelectedIdentifiers != null)
                {
                    // Copies the posted selection and module into this page's own hidden fields so
                    // they are posted again with the next submit.
                    txtSelectedIdentifiers.Value = Request.Form["txtSelectedIdentifiers"];
                    txtModule.Value = Request.Form["txtModule"];
                }
                // Preview is tested before the ID, so previewing a stored correspondence still
                // goes through LoadPreview.
                if (bool.Parse(txtIsPreview.Value))
                {
                    LoadPreview();
                }
                else if (txtID.Value != string.Empty)
                {
                    LoadExisting();
                }
                else
                {
                    LoadNew();
                }
            }

            // Runs on every request and after the load methods, because the menus depend on
            // txtSubject.Enabled, the preview and resend flags and the identifier fields those
            // methods set.
            Init_Menus();

            // Duplicating logic for Correspondence.LoadNew().  This method may be run later than the LoadNew() so it disables the Checkbox if there is a ServiceContarct present.
            bool isServiceContractPresent = (SelectedIdentifiers != null && Module == QueryEngineModule.ServiceContract) || Request.QueryString["ServiceContractID"] != null;

            // Example: with OthersToNotifyEnabled true and an incident selection the box stays
            // visible; with ServiceContractID=7 in the query string it is hidden even after
            // LoadTemplate made it visible.
            chkCCOthersToNotify.Visible = SysConfig.Global.OthersToNotifyEnabled && !isServiceContractPresent;
        }

        #endregion

        /// <summary>
        /// Wires the Load and send handlers before base.OnInit, so Page_Load is attached by the
        /// time the page raises Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    
            this.btnSend.ServerClick += new EventHandler(btnSend_Click);
            this.Load += new EventHandler(Page_Load);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds menuBar from nothing: Selection always, Include only while composing or
        /// resending, and a Resend item only for a stored correspondence linked to a record that is
        /// not already being resent.
        /// </summary>
        private void Init_Menus()
        {
            // Store off the client ID of the menu because
            // we reference it so much in callback javascript.
            MenuClientID = this.menuBar.ClientID;

            // Clear Items collection because RadMenu control
            // remembers its items across postbacks.
            this.menuBar.Items.Clear();

            // Create menus.
            this.InitSelectionMenu();

            // Include appears when the subject is editable and this is not a preview, or whenever
            // a resend is running. The read-only view and a template without AllowEdit both
            // disable txtSubject, so neither gets Include.
            if ((this.txtSubject.Enabled && !bool.Parse(txtIsPreview.Value)) || bool.Parse(txtIsResend.Value))
            {
                this.InitIncludeMenu();
            }

            // Resend is offered only for a stored correspondence that is not already being resent
            // and for which LoadExisting saved at least one linked record identifier.
            if (txtID.Value != string.Empty)
            {
                if (bool.Parse(txtIsResend.Value) == false)
                {
                    if (txtIncidentId.Value != string.Empty || txtProblemId.Value != string.Empty || txtChangeId.Value != string.Empty ||
                        txtPurchaseId.Value != string.Empty || txtServiceContractId.Value != string.Empty || txtConfigurationItemId.Value != string.Empty ||
                        txtCustomerId.Value != string.Empty)
                    {
                        CurrentMenuName = "Resend";

                        // Added as another top-level item after Selection and, when built,
                        // Include, so its index depends on whether Include exists.
                        this.menuBar.Items.Add(new FenvoliaRadMenuItem(CurrentMenuName, "javascript:resend();", CurrentMenuName, this.MenuClientID));
                    }
                }
            }
        }

        /// <summary>
        /// Adds Selection as menuBar.Items[0]; InitIncludeMenu relies on that slot when it reaches
        /// Include as Items[1]. Stored messages get Print and a plain window.close, previews get
        /// only the plain close, and new messages get Preview and the cSupport close helper.
        /// </summary>
        private void InitSelectionMenu()
        {
            CurrentMenuName = "Selection";
            this.menuBar.Items.Add(new FenvoliaRadMenuItem(CurrentMenuName));

            if (txtID.Value != string.Empty)
                this.menuBar.Items[0].Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:doPrint();", CurrentMenuName, this.MenuClientID));

            // The two Close Window variants differ only in their script: stored messages and
            // previews call window.close directly, a new message goes through
            // cSupport.doCloseWindow.
            if (txtID.Value != string.Empty || bool.Parse(txtIsPreview.Value))
                this.menuBar.Items[0].Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:window.close();", CurrentMenuName, this.MenuClientID));
            else
            {
                this.menuBar.Items[0].Items.Add(new FenvoliaRadMenuItem("Preview...", "javascript:OpenPreview();", CurrentMenuName, this.MenuClientID));
            this.menuBar.Items[0].Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", CurrentMenuName, this.MenuClientID));
        }
        }

        /// <summary>
        /// Builds Include as menuBar.Items[1], so it must run after InitSelectionMenu. After
        /// Current Date and a separator it adds the entries of exactly one record type, tested in
        /// the order incident, problem, purchase, change, service contract, configuration item,
        /// customer; the first match wins.
        /// </summary>
        private void InitIncludeMenu()
        {
            CurrentMenuName = "Include";
         
            this.menuBar.Items.Add(new FenvoliaRadMenuItem(CurrentMenuName));
           
            this.menuBar.Items[1].Items.Add(new FenvoliaRadMenuItem("Current Date", "javascript:handleTagSelection('Current Date');", CurrentMenuName, this.MenuClientID));
            this.menuBar.Items[1].Items.Add(new FenvoliaRadMenuSeparatorItem());

            // Each record type matches either a non-empty query key or a selection whose Module is
            // that type; customer is the one exception and matches only through CustomerID.
            if ((Request.QueryString["IncidentID"] != null && Request.QueryString["IncidentID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.Incident))
            {
                this.CreateIncludeIncidentMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["ProblemID"] != null && Request.QueryString["ProblemID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.Problem))
            {
                this.CreateIncludeProblemMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["PurchaseID"] != null && Request.QueryString["PurchaseID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.Purchase))
            {
                this.CreateIncludePurchaseMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["ChangeID"] != null && Request.QueryString["ChangeID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.Change))
            {
                this.CreateIncludeChangeMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["ServiceContractID"] != null && Request.QueryString["ServiceContractID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.ServiceContract))
            {
                this.CreateIncludeServiceContractMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["ConfigurationItemID"] != null && Request.QueryString["ConfigurationItemID"] != string.Empty)
                || (SelectedIdentifiers != null && Module == QueryEngineModule.ConfigurationItems))
            {
                this.CreateIncludeConfigurationItemMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem);
            }
            else if ((Request.QueryString["CustomerID"] != null && Request.QueryString["CustomerID"] != string.Empty))
            {
                // This branch is reached only when IncidentID is absent or empty, so
                // CreateIncludeCustomerMenu, which checks IncidentID for entityString Incident,
                // adds First and Last Name without Customer Name and adds no work-history entries
                // here.
                this.CreateIncludeCustomerMenu(this.menuBar.Items[1] as FenvoliaRadMenuItem, SysConfig.Incident.CustWorkHistory.Enabled, "Incident");
            }
        }


        /// <summary>
        /// Appends the customer tag entries to the given item, either Include itself or a nested
        /// Customer item. entityString picks the query key that unlocks the extra entries: Incident
        /// gives IncidentID and Change gives ChangeID. The work-history pair needs both
        /// includeCustWorkHistory and a non-blank value for that key, while Customer Name needs
        /// only the key.
        /// </summary>
        private void CreateIncludeCustomerMenu(FenvoliaRadMenuItem miInclude, bool includeCustWorkHistory, string entityString)
        {
            // Build the string to use for the ID query string parameter using the entity string supplied.
            string idEntityParameter = string.Format(@"{0}ID", entityString);

            // Add submenus to the Include submenu.
            miInclude.Items.Add(new FenvoliaRadMenuItem("Comments", "javascript:handleTagSelection('Comments');", CurrentMenuName, this.MenuClientID));
            // The fixed customer entries are added in alphabetical order of their labels, with the
            // optional ones slotted in between.
            miInclude.Items.Add(new FenvoliaRadMenuItem("Company", "javascript:handleTagSelection('Company');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Customer ID", "javascript:handleTagSelection('Customer ID');", CurrentMenuName, this.MenuClientID));
            // Customer custom fields follow the incident custom-field switch, not a
            // customer-specific one.
            if (SysConfig.Incident.CustomFields.Enabled)
            {
                this.CreateIncludeCustomerCustomFieldMenu(miInclude);
            }

            // Example: entityString Change with ChangeID=12 and the switch on adds both
            // work-history entries; a missing ChangeID, or one made only of spaces, adds neither.
            if (includeCustWorkHistory && Request.QueryString[idEntityParameter] != null && Request.QueryString[idEntityParameter].ToString().Trim().Length > 0 && !Request.QueryString[idEntityParameter].ToString().Trim().Equals(string.Empty))
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("Customer Work History", "javascript:handleTagSelection('Customer Work History');", CurrentMenuName, this.MenuClientID));
                miInclude.Items.Add(new FenvoliaRadMenuItem("Customer Work History latest entry", "javascript:handleTagSelection('Customer Work History latest entry');", CurrentMenuName, this.MenuClientID));
            }


            miInclude.Items.Add(new FenvoliaRadMenuItem("Department", "javascript:handleTagSelection('Department');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Email", "javascript:handleTagSelection('Email');", CurrentMenuName, this.MenuClientID));
            
            // Both branches add First and Last Name; only a non-blank record key adds Customer
            // Name after them.
            if (Request.QueryString[idEntityParameter] != null && Request.QueryString[idEntityParameter].ToString().Trim().Length > 0 && !Request.QueryString[idEntityParameter].ToString().Trim().Equals(string.Empty))
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("First Name", "javascript:handleTagSelection('First Name');", CurrentMenuName, this.MenuClientID));
                miInclude.Items.Add(new FenvoliaRadMenuItem("Last Name", "javascript:handleTagSelection('Last Name');", CurrentMenuName, this.MenuClientID));
                miInclude.Items.Add(new FenvoliaRadMenuItem("Customer Name", "javascript:handleTagSelection('Customer Name');", CurrentMenuName, this.MenuClientID));
            }
            else
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("First Name", "javascript:handleTagSelection('First Name');", CurrentMenuName, this.MenuClientID));
                miInclude.Items.Add(new FenvoliaRadMenuItem("Last Name", "javascript:handleTagSelection('Last Name');", CurrentMenuName, this.MenuClientID));
            }
            
            miInclude.Items.Add(new FenvoliaRadMenuItem("Location", "javascript:handleTagSelection('Location');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Manager", "javascript:handleTagSelection('Manager');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Phone", "javascript:handleTagSelection('Phone');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Custom SLA", "javascript:handleTagSelection('Custom SLA');", CurrentMenuName, this.MenuClientID));
            miInclude.Items.Add(new FenvoliaRadMenuItem("Title", "javascript:handleTagSelection('Title');", CurrentMenuName, this.MenuClientID));
        }

        /// <summary>
        /// Fills Include for an incident: URL entries gated by the mobile and EUD switches,
        /// incident custom fields, asset details, the Details submenu, and a nested Customer
        /// submenu when a CustomerID is given.
        /// </summary>
        private void CreateIncludeIncidentMenu(FenvoliaRadMenuItem miInclude)
        {
            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Incident", "javascript:handleTagSelection('URL to Desktop Incident');", CurrentMenuName, this.MenuClientID));

            // The mobile and EUD URL entries appear only while their global switches are on; the
            // desktop URL entry is always present.
            if (SysConfig.Global.MobileDesktopEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Mobile Desktop Incident", "javascript:handleTagSelection('URL to Mobile Desktop Incident');", CurrentMenuName, this.MenuClientID));
            }

            if (SysConfig.Global.EUDEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to EUD Incident", "javascript:handleTagSelection('URL to EUD Incident');", CurrentMenuName, this.MenuClientID));
            }

            if (SysConfig.Incident.CustomFields.Enabled)
            {
                // Custom fields need a non-blank IncidentID because
                // CreateIncludeIncidentCustomFieldMenu parses that value; an incident reached only
                // through a selection gets no custom-field entries.
                if (Request.QueryString["IncidentID"] != null && Request.QueryString["IncidentID"].ToString().Trim().Length > 0 && !Request.QueryString["IncidentID"].ToString().Trim().Equals(string.Empty))
                {
                    this.CreateIncludeIncidentCustomFieldMenu(miInclude);
                }
            }

            // Test the SysConfig asset is enabled.
            if (SysConfig.Asset.Enabled)
            {
                this.CreateIncludeIncidentAssetMenu(miInclude);
            }

            // Details follows the custom-field and asset entries, so its position in Include moves
            // with those switches.
            this.CreateIncludeIncidentDetailsMenu(miInclude);
            
            // Customer entries go into their own Customer item beside Details rather than at the
            // top level, and use the incident work-history switch with the IncidentID key.
            if (Request.QueryString["CustomerID"] != null && Request.QueryString["CustomerID"].ToString().Trim().Length > 0 && !Request.QueryString["CustomerID"].ToString().Trim().Equals(string.Empty))
            {
                FenvoliaRadMenuItem miCustomer = new FenvoliaRadMenuItem("Customer");

                this.CreateIncludeCustomerMenu(miCustomer, SysConfig.Incident.CustWorkHistory.Enabled, "Incident");

                miInclude.Items.Add(miCustomer);
            }
        }

        /// <summary>
        /// Builds the problem entries: URLs, asset details and custom fields at the top of Include,
        /// then a Details submenu. Tag arguments carry a Problem prefix where the bare label is
        /// shared with other record types, so Assignee sends Problem Assignee while Long
        /// Description and Root Cause go without one.
        /// </summary>
        private void CreateIncludeProblemMenu(FenvoliaRadMenuItem miInclude)
        {
            FenvoliaRadMenuItem miProblem = new FenvoliaRadMenuItem("Problem");

            // The string passed to handleTagSelection, not the display text, is what the client
            // script receives for the chosen item.
            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Problem", "javascript:handleTagSelection('URL to Desktop Problem');", CurrentMenuName, this.MenuClientID));

            if (SysConfig.Global.EUDEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to EUD Problem", "javascript:handleTagSelection('URL to EUD Problem');", CurrentMenuName, this.MenuClientID));
            }

            // Test the sys config asset is enabled.
            if (SysConfig.Asset.Enabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("Assets Details", "javascript:handleTagSelection('Problem Assets Details');", CurrentMenuName, this.MenuClientID));
            }
            
            // Test sys config custom fields enabled.
            if (SysConfig.Problem.UseCustomFields)
            {
                // The custom-field section is added whether or not any labelled rows were found,
                // so it may show as an empty item.
                FenvoliaRadMenuItem miCustomFields = this.GetProblemCustomFieldsSection();
                // Add custom fields section item.
                miInclude.Items.Add(miCustomFields);
            }

            // Details section
            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");

            

            // Get the custom number config settings.
            ProblemCustomNumberConfig customNumberConfig = ProblemCustomNumberConfigService.Get(1, new ProblemCustomNumberConfigLoadSpan(true));
            // The Alt Problem Number entry appears only while the problem custom-number
            // configuration is enabled; that configuration is read on every menu build.
            if (customNumberConfig.Enable)
            {
                // Alt Problem Number
                miDetails.Items.Add(new FenvoliaRadMenuItem("Alt Problem Number", "javascript:handleTagSelection('Alt Problem Number');", CurrentMenuName, this.MenuClientID));
            }

            // Assignee
            miDetails.Items.Add(new FenvoliaRadMenuItem("Assignee", "javascript:handleTagSelection('Problem Assignee');", CurrentMenuName, this.MenuClientID));
            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Problem Audit History');", CurrentMenuName, this.MenuClientID));

            // Add categories item if categories are enabled.
            if (SysConfig.Incident.Categories.Enabled)
            {
                // Category
                miDetails.Items.Add(new FenvoliaRadMenuItem("Category", "javascript:handleTagSelection('Problem Category');", CurrentMenuName, this.MenuClientID));
            }

            // Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Problem Correspondence History');", CurrentMenuName, this.MenuClientID));
            // Date Closed
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Closed", "javascript:handleTagSelection('Problem Date Closed');", CurrentMenuName, this.MenuClientID));
            // Date Opened
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Opened", "javascript:handleTagSelection('Problem Date Opened');", CurrentMenuName, this.MenuClientID));
            // Group
            miDetails.Items.Add(new FenvoliaRadMenuItem("Group", "javascript:handleTagSelection('Problem Group');", CurrentMenuName, this.MenuClientID));
            // Impact
            miDetails.Items.Add(new FenvoliaRadMenuItem("Impact", "javascript:handleTagSelection('Problem Impact');", CurrentMenuName, this.MenuClientID));
            // Long Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Long Description", "javascript:handleTagSelection('Long Description');", CurrentMenuName, this.MenuClientID));
            // Priority
            miDetails.Items.Add(new FenvoliaRadMenuItem("Priority", "javascript:handleTagSelection('Problem Priority');", CurrentMenuName, this.MenuClientID));
            // Problem Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Problem Number", "javascript:handleTagSelection('Problem Number');", CurrentMenuName, this.MenuClientID));
            // Resolution
            miDetails.Items.Add(new FenvoliaRadMenuItem("Resolution", "javascript:handleTagSelection('Problem Resolution');", CurrentMenuName, this.MenuClientID));
            // Root Cause
            miDetails.Items.Add(new FenvoliaRadMenuItem("Root Cause", "javascript:handleTagSelection('Root Cause');", CurrentMenuName, this.MenuClientID));
            // Short Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Short Description", "javascript:handleTagSelection('Short Description');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Problem Status');", CurrentMenuName, this.MenuClientID));
            // Total Time Worked
            miDetails.Items.Add(new FenvoliaRadMenuItem("Total Time Worked", "javascript:handleTagSelection('Problem Total Time Worked');", CurrentMenuName, this.MenuClientID));
            // Urgency
            miDetails.Items.Add(new FenvoliaRadMenuItem("Urgency", "javascript:handleTagSelection('Problem Urgency');", CurrentMenuName, this.MenuClientID));
            // Work History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Work History", "javascript:handleTagSelection('Problem Work History');", CurrentMenuName, this.MenuClientID));
            // Workaround
            miDetails.Items.Add(new FenvoliaRadMenuItem("Workaround", "javascript:handleTagSelection('Workaround');", CurrentMenuName, this.MenuClientID));
            
            // Add the section to the menu.
            miInclude.Items.Add(miDetails);
        }

        /// <summary>
        /// Loads the problem named by the ProblemID query value and turns each row of the first
        /// result table with a non-null LABEL into one entry; the tag argument is Problem Custom
        /// Field followed by the label. Rows with a null LABEL are skipped, so the section can end
        /// up with no entries.
        /// </summary>
        private FenvoliaRadMenuItem GetProblemCustomFieldsSection()
        {
            FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

            DataSet dataSet = ProblemService.GetCustomFieldsForProblem(new Problem(int.Parse(Request.QueryString["ProblemID"])));

            // Only the first table of the returned DataSet is read.
            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                if (!dataRow.IsNull("LABEL"))
                {
                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataRow["LABEL"].ToString(), "javascript:handleTagSelection('Problem Custom Field " + dataRow["LABEL"].ToString() + "');", CurrentMenuName, this.MenuClientID));
                }
            }

            return miCustomFields;
        }

        /// <summary>
        /// Builds the purchase entries: URLs, asset details and custom fields at the top of
        /// Include, then Details. The customer work-history pair here depends only on the
        /// purchasing switch, with no check of the query string, and no nested Customer submenu is
        /// added.
        /// </summary>
        private void CreateIncludePurchaseMenu(FenvoliaRadMenuItem miInclude)
        {
            FenvoliaRadMenuItem miPurchase = new FenvoliaRadMenuItem("Purchase");

            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Purchase", "javascript:handleTagSelection('URL to Desktop Purchase');", CurrentMenuName, this.MenuClientID));

            //UrlToEUD
            if (SysConfig.Global.EUDEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to EUD Purchase", "javascript:handleTagSelection('URL to EUD Purchase');", CurrentMenuName, this.MenuClientID));
            }

            // Test the sys config asset is enabled.
            if (SysConfig.Asset.Enabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("Assets Details", "javascript:handleTagSelection('Purchase Assets Details');", CurrentMenuName, this.MenuClientID));
            }

            // Test sys config custom fields enabled.
            if (SysConfig.Purchasing.UseCustomFields)
            {
                FenvoliaRadMenuItem miCustomFields = this.GetPurchaseCustomFieldsSection();
                // Add custom fields section item.
                miInclude.Items.Add(miCustomFields);
            }

            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");


            // Test the custom number config settings.
            PurchaseCustomNumberConfig customNumberConfig = PurchaseCustomNumberConfigService.Get(1, new PurchaseCustomNumberConfigLoadSpan(true));
            // Alt Purchase Number is listed only while the purchase custom-number configuration is
            // enabled.
            if (customNumberConfig.Enable)
            {
                // Alt Purchase Number
                miDetails.Items.Add(new FenvoliaRadMenuItem("Alt Purchase Number", "javascript:handleTagSelection('Alt Purchase Number');", CurrentMenuName, this.MenuClientID));
            }

            // Approval History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Approval History", "javascript:handleTagSelection('Purchase Approval History');", CurrentMenuName, this.MenuClientID));
            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Purchase Audit History');", CurrentMenuName, this.MenuClientID));
            // Author
            miDetails.Items.Add(new FenvoliaRadMenuItem("Author", "javascript:handleTagSelection('Purchase Author');", CurrentMenuName, this.MenuClientID));
            // Bill To
            miDetails.Items.Add(new FenvoliaRadMenuItem("Bill To", "javascript:handleTagSelection('Bill To');", CurrentMenuName, this.MenuClientID));
            // Comments
            miDetails.Items.Add(new FenvoliaRadMenuItem("Comments", "javascript:handleTagSelection('Purchase Comments');", CurrentMenuName, this.MenuClientID));
            // Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Purchase Correspondence History');", CurrentMenuName, this.MenuClientID));


            // Test the sys config customer work history is enabled.
            if (SysConfig.Purchasing.IncludeCustomerWorkHistory)
            {
                // Customer Work History
                miDetails.Items.Add(new FenvoliaRadMenuItem("Customer Work History", "javascript:handleTagSelection('Customer Work History');", CurrentMenuName, this.MenuClientID));
                // Customer Work History latest entry
                miDetails.Items.Add(new FenvoliaRadMenuItem("Customer Work History latest entry", "javascript:handleTagSelection('Customer Work History latest entry');", CurrentMenuName, this.MenuClientID));
            }

            // Date Created
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Created", "javascript:handleTagSelection('Purchase Date Created');", CurrentMenuName, this.MenuClientID));
            // Line Items
            miDetails.Items.Add(new FenvoliaRadMenuItem("Line Items", "javascript:handleTagSelection('Purchase Line Items');", CurrentMenuName, this.MenuClientID));
            // Purchase Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Purchase Number", "javascript:handleTagSelection('Purchase Number');", CurrentMenuName, this.MenuClientID));
            // Purchase Request Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Purchase Request Number", "javascript:handleTagSelection('Purchase Request Number');", CurrentMenuName, this.MenuClientID));
            // Recipient
            miDetails.Items.Add(new FenvoliaRadMenuItem("Recipient", "javascript:handleTagSelection('Recipient');", CurrentMenuName, this.MenuClientID));
            // Requested By
            miDetails.Items.Add(new FenvoliaRadMenuItem("Requested By", "javascript:handleTagSelection('Requested By');", CurrentMenuName, this.MenuClientID));
            // Short Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Short Description", "javascript:handleTagSelection('Purchase Short Description');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Purchase Status');", CurrentMenuName, this.MenuClientID));
            // Vendors
            miDetails.Items.Add(new FenvoliaRadMenuItem("Vendors", "javascript:handleTagSelection('Vendors');", CurrentMenuName, this.MenuClientID));
            // Work History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Work History", "javascript:handleTagSelection('Purchase Work History');", CurrentMenuName, this.MenuClientID));

            // Details is attached last, after the URL, asset and custom-field entries.
            miInclude.Items.Add(miDetails);
        }

        /// <summary>
        /// Same pattern as the problem section, reading the purchase from the PurchaseID query
        /// value and prefixing each tag with Purchase Custom Field; rows with a null LABEL are
        /// skipped.
        /// </summary>
        private FenvoliaRadMenuItem GetPurchaseCustomFieldsSection()
        {
            FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

            DataSet dataSet = PurchaseService.GetCustomFieldsForPurchase(new Purchase(int.Parse(Request.QueryString["PurchaseID"])));

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                if (!dataRow.IsNull("LABEL"))
                {
                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataRow["LABEL"].ToString(), "javascript:handleTagSelection('Purchase Custom Field " + dataRow["LABEL"].ToString() + "');", CurrentMenuName, this.MenuClientID));
                }
            }

            return miCustomFields;
        }

        /// <summary>
        /// Builds the service contract entries. Unlike the problem, purchase and change menus,
        /// Assets Details goes inside Details here, and there is no nested Customer submenu.
        /// </summary>
        private void CreateIncludeServiceContractMenu(FenvoliaRadMenuItem miInclude)
        {
            FenvoliaRadMenuItem miServiceContract = new FenvoliaRadMenuItem("Service Contract");
            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Service Contract", "javascript:handleTagSelection('URL to Desktop Service Contract');", CurrentMenuName, this.MenuClientID));

            //UrlToEUDSC
            if (SysConfig.Global.EUDEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to EUD Service Contract", "javascript:handleTagSelection('URL to EUD Service Contract');", CurrentMenuName, this.MenuClientID));
            }

            // Test the sys config custom fields are enabled.
            if (SysConfig.ServiceContract.UseCustomFields)
            {
                // Added whenever the service-contract custom-field switch is on, even if no
                // labelled rows come back.
                FenvoliaRadMenuItem miCustomFields = this.GetServiceContractCustomFieldsSection();
                // Add custom fields section item.
                miInclude.Items.Add(miCustomFields);
            }

            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");

            // Get the custom number config settings.
            ServiceContractCustomNumberConfig customNumberConfig;
            customNumberConfig = ServiceContractCustomNumberConfigService.Get(1, new ServiceContractCustomNumberConfigLoadSpan(true));
            // The Alt Service Contract Number entry follows the service-contract custom-number
            // configuration, read on every build.
            if (customNumberConfig.Enable)
            {
                // Alt Service Contract Number
                miDetails.Items.Add(new FenvoliaRadMenuItem("Alt Service Contract Number", "javascript:handleTagSelection('Alt Service Contract Number');", CurrentMenuName, this.MenuClientID));
            }

            // Test the sys config asset is enabled
            if (SysConfig.Asset.Enabled)
            {
                miDetails.Items.Add(new FenvoliaRadMenuItem("Assets Details", "javascript:handleTagSelection('Service Contract Assets Details');", CurrentMenuName, this.MenuClientID));
            }

            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Service Contract Audit History');", CurrentMenuName, this.MenuClientID));
            // Author
            miDetails.Items.Add(new FenvoliaRadMenuItem("Author", "javascript:handleTagSelection('Service Contract Author');", CurrentMenuName, this.MenuClientID));
            // Comments
            miDetails.Items.Add(new FenvoliaRadMenuItem("Comments", "javascript:handleTagSelection('Service Contracts Comments');", CurrentMenuName, this.MenuClientID));
            // Companies
            miDetails.Items.Add(new FenvoliaRadMenuItem("Companies", "javascript:handleTagSelection('Service Contract Companies');", CurrentMenuName, this.MenuClientID));
            // Contract ID
            miDetails.Items.Add(new FenvoliaRadMenuItem("Contract ID", "javascript:handleTagSelection('Service Contract ID');", CurrentMenuName, this.MenuClientID));
            // Contract Name
            miDetails.Items.Add(new FenvoliaRadMenuItem("Contract Name", "javascript:handleTagSelection('Service Contract Name');", CurrentMenuName, this.MenuClientID));
            // Contract Type
            miDetails.Items.Add(new FenvoliaRadMenuItem("Contract Type", "javascript:handleTagSelection('Service Contract Type');", CurrentMenuName, this.MenuClientID));
            //Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Service Contract Correspondence History');", CurrentMenuName, this.MenuClientID));
            // Customers
            miDetails.Items.Add(new FenvoliaRadMenuItem("Customers", "javascript:handleTagSelection('Service Contract Customers');", CurrentMenuName, this.MenuClientID));
            // Date Created
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Created", "javascript:handleTagSelection('Service Contract Date Created');", CurrentMenuName, this.MenuClientID));
            // Date Expired
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Expired", "javascript:handleTagSelection('Service Contract Date Expired');", CurrentMenuName, this.MenuClientID));
            // Duration Count
            miDetails.Items.Add(new FenvoliaRadMenuItem("Duration Count", "javascript:handleTagSelection('Service Contract Duration Count');", CurrentMenuName, this.MenuClientID));
            // Duration Count Type
            miDetails.Items.Add(new FenvoliaRadMenuItem("Duration Count Type", "javascript:handleTagSelection('Service Contract Duration Count Type');", CurrentMenuName, this.MenuClientID));
            // Duration End
            miDetails.Items.Add(new FenvoliaRadMenuItem("Duration End", "javascript:handleTagSelection('Service Contract Duration End');", CurrentMenuName, this.MenuClientID));
            // Duration Start
            miDetails.Items.Add(new FenvoliaRadMenuItem("Duration Start", "javascript:handleTagSelection('Service Contract Duration Start');", CurrentMenuName, this.MenuClientID));
            // Service Contract Expiration Reminder Enabled
            miDetails.Items.Add(new FenvoliaRadMenuItem("Expiration Reminder Enabled", "javascript:handleTagSelection('Service Contract Expiration Reminder Enabled');", CurrentMenuName, this.MenuClientID));
            // External Contacts
            miDetails.Items.Add(new FenvoliaRadMenuItem("External Contacts", "javascript:handleTagSelection('Service Contract External Contacts');", CurrentMenuName, this.MenuClientID));
            // Internal Contacts
            miDetails.Items.Add(new FenvoliaRadMenuItem("Internal Contacts", "javascript:handleTagSelection('Service Contract Internal Contacts');", CurrentMenuName, this.MenuClientID));
            //Service Contract Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Number", "javascript:handleTagSelection('Service Contract Number');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Service Contract Status');", CurrentMenuName, this.MenuClientID));

            // Details is attached after the URL and custom-field entries.
            miInclude.Items.Add(miDetails);
        }

        /// <summary>
        /// Reads the contract from the ServiceContractID query value and prefixes each tag with
        /// Service Contract Custom Field; rows with a null LABEL are skipped.
        /// </summary>
        private FenvoliaRadMenuItem GetServiceContractCustomFieldsSection()
        {
            FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

            DataSet dataSet = ServiceContractService.GetCustomFieldsForServiceContract(new ServiceContract(int.Parse(Request.QueryString["ServiceContractID"])));

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                if (!dataRow.IsNull("LABEL"))
                {
                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataRow["LABEL"].ToString(), "javascript:handleTagSelection('Service Contract Custom Field " + dataRow["LABEL"].ToString() + "');", CurrentMenuName, this.MenuClientID));
                }
            }

            return miCustomFields;
        }

        /// <summary>
        /// Builds the configuration item entries. Custom fields are always fetched, with no switch,
        /// and added only when at least one exists; there is no EUD URL and no alternate-number
        /// entry.
        /// </summary>
        private void CreateIncludeConfigurationItemMenu(FenvoliaRadMenuItem miInclude)
        {
            FenvoliaRadMenuItem miConfigurationItem = new FenvoliaRadMenuItem("ConfigurationItem");

            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Configuration Item", "javascript:handleTagSelection('URL to Desktop Configuration Item');", CurrentMenuName, this.MenuClientID));
            
            // Create the custom fields section for the configuration item.
            FenvoliaRadMenuItem miCustomFields = this.GetConfigurationItemCustomFieldsSection();
            // Add custom fields section item.
            if (miCustomFields.Items.Count > 0)
            {
                // An empty section is left out so Include shows no empty Custom Fields item.
                miInclude.Items.Add(miCustomFields);
            }

            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");

            // Associated Item
            miDetails.Items.Add(new FenvoliaRadMenuItem("Associated Item", "javascript:handleTagSelection('Configuration Item Associated Item');", CurrentMenuName, this.MenuClientID));
            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Configuration Item Audit History');", CurrentMenuName, this.MenuClientID));
            // Comments
            miDetails.Items.Add(new FenvoliaRadMenuItem("Comments", "javascript:handleTagSelection('Configuration Item Comments');", CurrentMenuName, this.MenuClientID));
            // Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Configuration Item Correspondence History');", CurrentMenuName, this.MenuClientID));
            // Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Description", "javascript:handleTagSelection('Configuration Item Description');", CurrentMenuName, this.MenuClientID));
            // Hours of Operation
            miDetails.Items.Add(new FenvoliaRadMenuItem("Hours of Operation", "javascript:handleTagSelection('Configuration Item Hours of Operation');", CurrentMenuName, this.MenuClientID));
            // Lease
            miDetails.Items.Add(new FenvoliaRadMenuItem("Lease", "javascript:handleTagSelection('Configuration Item Lease');", CurrentMenuName, this.MenuClientID));
            // Location
            miDetails.Items.Add(new FenvoliaRadMenuItem("Location", "javascript:handleTagSelection('Configuration Item Location');", CurrentMenuName, this.MenuClientID));
            // Maintenance
            miDetails.Items.Add(new FenvoliaRadMenuItem("Maintenance", "javascript:handleTagSelection('Configuration Item Maintenance');", CurrentMenuName, this.MenuClientID));
            // Name
            miDetails.Items.Add(new FenvoliaRadMenuItem("Name", "javascript:handleTagSelection('Configuration Item Name');", CurrentMenuName, this.MenuClientID));
            // Owner
            miDetails.Items.Add(new FenvoliaRadMenuItem("Owner", "javascript:handleTagSelection('Configuration Item Owner');", CurrentMenuName, this.MenuClientID));
            // Source
            miDetails.Items.Add(new FenvoliaRadMenuItem("Source", "javascript:handleTagSelection('Configuration Item Source');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Configuration Item Status');", CurrentMenuName, this.MenuClientID));
            // Type
            miDetails.Items.Add(new FenvoliaRadMenuItem("Type", "javascript:handleTagSelection('Configuration Item Type');", CurrentMenuName, this.MenuClientID));
            // Vendor
            miDetails.Items.Add(new FenvoliaRadMenuItem("Vendor", "javascript:handleTagSelection('Configuration Item Vendor');", CurrentMenuName, this.MenuClientID));
            // Warranty
            miDetails.Items.Add(new FenvoliaRadMenuItem("Warranty", "javascript:handleTagSelection('Configuration Item Warranty');", CurrentMenuName, this.MenuClientID));
            // Work History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Work History", "javascript:handleTagSelection('Configuration Item Work History');", CurrentMenuName, this.MenuClientID));

            miInclude.Items.Add(miDetails);
        }

        /// <summary>
        /// Lists the custom fields defined for the configuration-item collection as a whole, so it
        /// needs no record identifier. Up to 20 fields go straight under Custom Fields; more than
        /// 20 are split into submenus of 15, the last one holding the remainder.
        /// </summary>
        private FenvoliaRadMenuItem GetConfigurationItemCustomFieldsSection()
        {
            // The number of custom fields to include on each section.
            int numberOfCustomFieldsOnSection = 15;
            // The number of custom fields to include on any additional sections.
            int additionCustomFieldsOnSection = 15;
            // The counter used to count how many fields have been displayed.
            int i = 0;
            // The number of total custom fields for a config item.
            int maxCustomFieldsBeforeHavingSections = 20;
            // String to store the custom field label.
            string fixCustomFieldLabel = "";
            
            // Add submenus to the Include submenu.
            FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

            // The proxy is disposed when the using block ends, after all entries have been built
            // from the DataSet.
            using (fenvolia.CustomFieldProxyService customFieldsProxy = new fenvolia.CustomFieldProxyService())
            {
                DataSet dataSetCustomFields = customFieldsProxy.GetCustomFieldsInCollectionForDisplay(fenvolia.CustomCollectionType.CONFIGURATION_ITEMS);

                int numCustomFieldRows = dataSetCustomFields.Tables[0].Rows.Count;

                // Sectioning starts above 20 rows; exactly 20 is still listed flat.
                if (numCustomFieldRows > maxCustomFieldsBeforeHavingSections) // If the amount of custom fields is greater than a certain amount
                {
                    FenvoliaRadMenuItem miSubMenu;
                    while (i < numCustomFieldRows)
                    {
                        // The title shows the first field number, one-based, and the current upper
                        // bound. Example with 40 rows: Fields 1...15, Fields 16...30, Fields
                        // 31...40.
                        miSubMenu = new FenvoliaRadMenuItem("Fields " + ((i+1).ToString()) + "..." + numberOfCustomFieldsOnSection.ToString()); // Create a new menu item that specifies the beginning field and the field that is ending

                        // Add the number of field menu items that specified by the string, or to the end of the custom field rows.
                        for (; i < numberOfCustomFieldsOnSection; i++) // For every custom field on the section
                        {
                            // Get a custom field label.
                            fixCustomFieldLabel = (string) dataSetCustomFields.Tables[0].Rows[i]["LABEL"];
                            
                            // Replace all single quotes for javascript code building with top correspondence templates.
                            if (fixCustomFieldLabel.Contains("'"))
                            {
                                // Each single quote becomes \' so the label cannot end the
                                // single-quoted handleTagSelection argument early; the display
                                // text keeps the original label. Example: O'Neil becomes O\'Neil
                                // only inside the script.
                                fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                            }

                            // Add a new menu item to the sub menu.
                            miSubMenu.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[i]["LABEL"].ToString(), "javascript:handleTagSelection('Configuration Item Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                        }

                        // Raises the upper bound by 15 but caps it at the row count, so the next
                        // inner loop stops at the last row. Example with 40 rows: after the first
                        // section i is 15 and the bound becomes 30; after the second, 45 is capped
                        // to 40; after the third, i equals 40 and the while loop ends.
                        numberOfCustomFieldsOnSection = ((numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) < numCustomFieldRows) ? (numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) : numCustomFieldRows;
                        miCustomFields.Items.Add(miSubMenu);
                    }
                }
                else // If the amount of custom fields is less than a certain amount
                {
                    // For all the custom fields, just display all the custom fields.
                    for (int cfs = 0; cfs < numCustomFieldRows; cfs++)
                    {
                        // Get a custom field label.
                        fixCustomFieldLabel = (string)dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"];

                        // Replace all single quotes for javascript code building with top correspondence templates.
                        if (fixCustomFieldLabel.Contains("'"))
                        {
                            // Same quote escaping as the sectioned path, applied to each row when
                            // 20 or fewer fields are listed.
                            fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                        }

                        miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"].ToString(), "javascript:handleTagSelection('Configuration Item Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                    }
                }
            }

            return miCustomFields;
        }

        /// <summary>
        /// Builds the change entries: URLs, asset details and custom fields at the top, then a
        /// Details submenu holding a nested Important Dates submenu, and finally a Customer submenu
        /// when a CustomerID is given.
        /// </summary>
        private void CreateIncludeChangeMenu(FenvoliaRadMenuItem miInclude)
        {
            miInclude.Items.Add(new FenvoliaRadMenuItem("URL to Desktop Change", "javascript:handleTagSelection('URL to Desktop Change');", CurrentMenuName, this.MenuClientID));

            //UrlToEUD
            if (SysConfig.Global.EUDEnabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("URL to EUD Change", "javascript:handleTagSelection('URL to EUD Change');", CurrentMenuName, this.MenuClientID));
            }

            // Test the sys config asset is enabled.
            if (SysConfig.Asset.Enabled)
            {
                miInclude.Items.Add(new FenvoliaRadMenuItem("Assets Details", "javascript:handleTagSelection('Change Assets Details');", CurrentMenuName, this.MenuClientID));
            }

            // Test sys config custom fields enabled.
            if (SysConfig.Change.UseCustomFields)
            {
                FenvoliaRadMenuItem miCustomFields = this.GetChangeCustomFieldsSection();
                // Add custom fields section item.
                miInclude.Items.Add(miCustomFields);
            }

            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");
            
            // Alt Change Number appears only while the change custom-number configuration is
            // enabled.
            ChangeCustomNumberConfig customNumberConfig = ChangeCustomNumberConfigService.Get(1, new ChangeCustomNumberConfigLoadSpan(true));
            if (customNumberConfig.Enable)
            {
                // Alt Change Number
                miDetails.Items.Add(new FenvoliaRadMenuItem("Alt Change Number", "javascript:handleTagSelection('Alt Change Number');", CurrentMenuName, this.MenuClientID));
            }

            // Approval History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Approval History", "javascript:handleTagSelection('Change Approval History');", CurrentMenuName, this.MenuClientID));
            // Assignee
            miDetails.Items.Add(new FenvoliaRadMenuItem("Assignee", "javascript:handleTagSelection('Change Assignee');", CurrentMenuName, this.MenuClientID));
            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Change Audit History');", CurrentMenuName, this.MenuClientID));
            // Auth Date
            miDetails.Items.Add(new FenvoliaRadMenuItem("Authorization Date", "javascript:handleTagSelection('Change Authorization Date');", CurrentMenuName, this.MenuClientID));

            // Test SysConfig categories are enabled.
            if (SysConfig.Incident.Categories.Enabled)
            {
                //Display the Category Submenu if Enabled
                miDetails.Items.Add(new FenvoliaRadMenuItem("Category", "javascript:handleTagSelection('Change Category');", CurrentMenuName, this.MenuClientID));
            }

            // Change Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Change Number", "javascript:handleTagSelection('Change Number');", CurrentMenuName, this.MenuClientID));
            // Change Number and Change Type are always listed; Category before them follows the
            // incident category switch.
            miDetails.Items.Add(new FenvoliaRadMenuItem("Change Type", "javascript:handleTagSelection('Change Type');", CurrentMenuName, this.MenuClientID));
            // Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Change Correspondence History');", CurrentMenuName, this.MenuClientID));

            // Test the sys config customer work history is enabled.
            if (SysConfig.Change.IncludeCustomerWorkHistory)
            {
                // With a CustomerID present, the work-history pair is left out of Details because
                // the Customer submenu built at the end adds it there, through
                // CreateIncludeCustomerMenu with the same switch, when ChangeID is also present.
                if (Request.QueryString["CustomerID"] == null || Request.QueryString["CustomerID"].ToString().Trim().Length == 0 || Request.QueryString["CustomerID"].ToString().Trim().Equals(string.Empty))
                {
                    // Customer Work History
                    miDetails.Items.Add(new FenvoliaRadMenuItem("Customer Work History", "javascript:handleTagSelection('Customer Work History');", CurrentMenuName, this.MenuClientID));

                    // Customer Work History latest entry
                    miDetails.Items.Add(new FenvoliaRadMenuItem("Customer Work History latest entry", "javascript:handleTagSelection('Customer Work History latest entry');", CurrentMenuName, this.MenuClientID));
                }
            }

            // Date Closed
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Closed", "javascript:handleTagSelection('Change Date Closed');", CurrentMenuName, this.MenuClientID));
            // Date Opened
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Opened", "javascript:handleTagSelection('Change Date Opened');", CurrentMenuName, this.MenuClientID));
            // Group
            miDetails.Items.Add(new FenvoliaRadMenuItem("Group", "javascript:handleTagSelection('Change Group');", CurrentMenuName, this.MenuClientID));
            // Impact
            miDetails.Items.Add(new FenvoliaRadMenuItem("Impact", "javascript:handleTagSelection('Change Impact');", CurrentMenuName, this.MenuClientID));


            // Important Dates becomes a submenu of Details. Due Date is added to Details directly,
            // and the submenu itself is appended after Due Date.
            FenvoliaRadMenuItem miImportantDates = new FenvoliaRadMenuItem("Important Dates");

            // Actual Implementation Date
            miImportantDates.Items.Add(new FenvoliaRadMenuItem("Actual Implementation Date", "javascript:handleTagSelection('Change Actual Implementation Date');", CurrentMenuName, this.MenuClientID));

            // Due Date
            miDetails.Items.Add(new FenvoliaRadMenuItem("Due Date", "javascript:handleTagSelection('Due Date');", CurrentMenuName, this.MenuClientID));

            // Review Date
            miImportantDates.Items.Add(new FenvoliaRadMenuItem("Review Date", "javascript:handleTagSelection('Change Review Date');", CurrentMenuName, this.MenuClientID));

            // Scheduled Implementation Date
            miImportantDates.Items.Add(new FenvoliaRadMenuItem("Scheduled Implementation Date", "javascript:handleTagSelection('Scheduled Implementation Date');", CurrentMenuName, this.MenuClientID));

            // Attached between Due Date and Description, so the nested dates sit in the middle of
            // the Details list.
            miDetails.Items.Add(miImportantDates);

            // Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Description", "javascript:handleTagSelection('Change Description');", CurrentMenuName, this.MenuClientID));
            // Priority
            miDetails.Items.Add(new FenvoliaRadMenuItem("Priority", "javascript:handleTagSelection('Change Priority');", CurrentMenuName, this.MenuClientID));
            // Reason
            miDetails.Items.Add(new FenvoliaRadMenuItem("Reason", "javascript:handleTagSelection('Change Reason');", CurrentMenuName, this.MenuClientID));
            // Results
            miDetails.Items.Add(new FenvoliaRadMenuItem("Results", "javascript:handleTagSelection('Change Results');", CurrentMenuName, this.MenuClientID));

            // Test the sys config service contract is enabled.
            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithChanges)
            {
                // Service Contract
                miDetails.Items.Add(new FenvoliaRadMenuItem("Service Contract", "javascript:handleTagSelection('Change Service Contract');", CurrentMenuName, this.MenuClientID));
            }

            // SLA
            miDetails.Items.Add(new FenvoliaRadMenuItem("SLA History", "javascript:handleTagSelection('Change SLA History');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Change Status');", CurrentMenuName, this.MenuClientID));
            // Total Time Worked
            miDetails.Items.Add(new FenvoliaRadMenuItem("Total Time Worked", "javascript:handleTagSelection('Change Total Time Worked');", CurrentMenuName, this.MenuClientID));
            // Urgency
            miDetails.Items.Add(new FenvoliaRadMenuItem("Urgency", "javascript:handleTagSelection('Change Urgency');", CurrentMenuName, this.MenuClientID));
            // Work History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Work History", "javascript:handleTagSelection('Change Work History');", CurrentMenuName, this.MenuClientID));

            // Details is attached before the Customer item, so Customer is the last entry of
            // Include.
            miInclude.Items.Add(miDetails);

            if (Request.QueryString["CustomerID"] != null && Request.QueryString["CustomerID"].ToString().Trim().Length > 0 && !Request.QueryString["CustomerID"].ToString().Trim().Equals(string.Empty))
            {
                FenvoliaRadMenuItem miCustomer = new FenvoliaRadMenuItem("Customer");

                // Passing Change makes CreateIncludeCustomerMenu check ChangeID for the
                // work-history and Customer Name entries.
                this.CreateIncludeCustomerMenu(miCustomer, SysConfig.Change.IncludeCustomerWorkHistory, "Change");

                miInclude.Items.Add(miCustomer);
            }
        }

        /// <summary>
        /// Reads the change from the ChangeID query value and prefixes each tag with Change Custom
        /// Field; rows with a null LABEL are skipped.
        /// </summary>
        private FenvoliaRadMenuItem GetChangeCustomFieldsSection()
        {
            FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

            DataSet dataSet = ChangeService.GetCustomFieldsForChange(new Change(int.Parse(Request.QueryString["ChangeID"])));

            foreach (DataRow dataRow in dataSet.Tables[0].Rows)
            {
                if (!dataRow.IsNull("LABEL"))
                {
                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataRow["LABEL"].ToString(), "javascript:handleTagSelection('Change Custom Field " + dataRow["LABEL"].ToString() + "');", CurrentMenuName, this.MenuClientID));
                }
            }

            return miCustomFields;
        }

        /// <summary>
        /// Adds one Asset Details entry whose tag argument carries no Incident prefix.
        /// </summary>
        private void CreateIncludeIncidentAssetMenu(FenvoliaRadMenuItem miInclude)
        {
            // Create a hardware menu item.
            miInclude.Items.Add(new FenvoliaRadMenuItem("Asset Details", "javascript:handleTagSelection('Asset Details');", CurrentMenuName, this.MenuClientID));
        }

        /// <summary>
        /// Adds the custom fields defined for the customer collection, using the same layout as the
        /// configuration item section: up to 20 fields flat, more than 20 in submenus of 15. The
        /// flat path leaves the item out when there are no fields; the sectioned path always has
        /// entries.
        /// </summary>
        private void CreateIncludeCustomerCustomFieldMenu(FenvoliaRadMenuItem miInclude)
        {
            // The number of custom fields to include on each section.
            int numberOfCustomFieldsOnSection = 15;
            // The number of custom fields to include on any additional sections.
            int additionCustomFieldsOnSection = 15;
            // The counter used to count how many fields have been displayed.
            int i = 0;
            // The number of total custom fields for a customer.
            int maxCustomFieldsBeforeHavingSections = 20;
            // String to store the custom field label.
            string fixCustomFieldLabel = "";

            fenvolia.CustomFieldProxyService customFieldProxyService = new fenvolia.CustomFieldProxyService();

            // get the custom fields linked with a customer
            DataSet dataSetCustomFields = customFieldProxyService.GetCustomFieldsInCollectionForDisplay(fenvolia.CustomCollectionType.CUSTOMERS);

            // get the number of rows in the custom fields
            int numCustomFieldRows = dataSetCustomFields.Tables[0].Rows.Count;

            // Above 20 rows the fields are split into sections; the titles and bounds follow the
            // same trace as the configuration item version, for example 25 rows give Fields 1...15
            // and Fields 16...25.
            if (numCustomFieldRows > maxCustomFieldsBeforeHavingSections) // If the amount of custom fields is greater than a certain amount
            {
                // Add the custom field group menu.
                FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");
                FenvoliaRadMenuItem miSubMenu;
                while (i < numCustomFieldRows)
                {
                    miSubMenu = new FenvoliaRadMenuItem("Fields " + ((i + 1).ToString()) + "..." + numberOfCustomFieldsOnSection.ToString()); // Create a new menu item that specifies the beginning field and the field that is ending

                    // Add the number of field menu items that specified by the string, or to the end of the custom field rows.
                    for (; i < numberOfCustomFieldsOnSection; i++) // For every custom field on the section
                    {
                        // Get a custom field label.
                        fixCustomFieldLabel = (string)dataSetCustomFields.Tables[0].Rows[i]["LABEL"];

                        // Replace all single quotes for javascript code building with top correspondence templates.
                        if (fixCustomFieldLabel.Contains("'"))
                        {
                            fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                        }

                        // Add a new menu item to the sub menu.
                        miSubMenu.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[i]["LABEL"].ToString(), "javascript:handleTagSelection('Customer Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                    }

                    // Caps the next upper bound at the row count, so the last section holds
                    // whatever is left.
                    numberOfCustomFieldsOnSection = ((numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) < numCustomFieldRows) ? (numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) : numCustomFieldRows;
                    miCustomFields.Items.Add(miSubMenu);
                }

                // Add custom fields submenu to the Customer submenu.
                miInclude.Items.Add(miCustomFields);
            }
            else // If the amount of custom fields is less than a certain amount
            {
                // Add the custom field group menu.
                FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Custom Fields");

                // For all the custom fields, just display all the custom fields.
                for (int cfs = 0; cfs < numCustomFieldRows; cfs++)
                {
                    // Get a custom field label.
                    fixCustomFieldLabel = (string)dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"];

                    // Replace all single quotes for javascript code building with top correspondence templates.
                    if (fixCustomFieldLabel.Contains("'"))
                    {
                        // Escapes single quotes for the script argument, as in the sectioned loop
                        // above.
                        fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                    }

                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"].ToString(), "javascript:handleTagSelection('Customer Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                }

                // Add custom fields submenu to the Customer submenu.
                if (miCustomFields.Items.Count > 0)
                {
                    // An empty section is not added.
                    miInclude.Items.Add(miCustomFields);
                }
                
            }
        }

        /// <summary>
        /// Adds the custom fields of the one incident named by the IncidentID query value, under an
        /// Incident Custom Fields item. It uses the same 20-field threshold and 15-field sections
        /// as the other custom-field builders, and the caller only invokes it when IncidentID is
        /// non-blank.
        /// </summary>
        private void CreateIncludeIncidentCustomFieldMenu(FenvoliaRadMenuItem miInclude)
        {
            // The number of custom fields to include on each section.
            int numberOfCustomFieldsOnSection = 15;
            // The number of custom fields to include on any additional sections.
            int additionCustomFieldsOnSection = 15;
            // The counter used to count how many fields have been displayed.
            int i = 0;
            // The number of total custom fields for an incident.
            int maxCustomFieldsBeforeHavingSections = 20;
            // String to store the custom field label.
            string fixCustomFieldLabel = "";

            fenvolia.IncidentProxyService incidentProxyService = new fenvolia.IncidentProxyService();

            //Get the custom fields linked with a incident
            DataSet dataSetCustomFields = incidentProxyService.GetCustomFieldsForIncident(int.Parse(Request.QueryString["IncidentID"].ToString()));

            // get the number of rows in the custom fields
            int numCustomFieldRows = dataSetCustomFields.Tables[0].Rows.Count;

            // Above 20 fields the section title becomes a parent of submenus named Fields 1...15,
            // Fields 16...30 and so on.
            if (numCustomFieldRows > maxCustomFieldsBeforeHavingSections) // If the amount of custom fields is greater than a certain amount
            {
                // Add the custom field group menu.
                FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Incident Custom Fields");
                FenvoliaRadMenuItem miSubMenu;
                while (i < numCustomFieldRows)
                {
                    miSubMenu = new FenvoliaRadMenuItem("Fields " + ((i + 1).ToString()) + "..." + numberOfCustomFieldsOnSection.ToString()); // Create a new menu item that specifies the beginning field and the field that is ending

                    // Add the number of field menu items that specified by the string, or to the end of the custom field rows.
                    for (; i < numberOfCustomFieldsOnSection; i++) // For every custom field on the section
                    {
                        // Get a custom field label.
                        fixCustomFieldLabel = (string)dataSetCustomFields.Tables[0].Rows[i]["LABEL"];

                        // Replace all single quotes for javascript code building with top correspondence templates.
                        if (fixCustomFieldLabel.Contains("'"))
                        {
                            fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                        }

                        // Add a new menu item to the sub menu.
                        miSubMenu.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[i]["LABEL"].ToString(), "javascript:handleTagSelection('Incident Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                    }

                    // Caps the next bound at the row count; for 22 fields the second submenu is
                    // Fields 16...22.
                    numberOfCustomFieldsOnSection = ((numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) < numCustomFieldRows) ? (numberOfCustomFieldsOnSection + additionCustomFieldsOnSection) : numCustomFieldRows;
                    miCustomFields.Items.Add(miSubMenu);
                }

                // Add custom fields submenu to the Incident submenu.
                miInclude.Items.Add(miCustomFields);
            }
            else // If the amount of custom fields is less than a certain amount
            {
                // For all the custom fields, just display all the custom fields.
                FenvoliaRadMenuItem miCustomFields = new FenvoliaRadMenuItem("Incident Custom Fields");

                for (int cfs = 0; cfs < numCustomFieldRows; cfs++)
                {
                    // Get a custom field label.
                    fixCustomFieldLabel = (string)dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"];

                    // Replace all single quotes for javascript code building with top correspondence templates.
                    if (fixCustomFieldLabel.Contains("'"))
                    {
                        fixCustomFieldLabel = fixCustomFieldLabel.Replace("'", "\\'");
                    }

                    miCustomFields.Items.Add(new FenvoliaRadMenuItem(dataSetCustomFields.Tables[0].Rows[cfs]["LABEL"].ToString(), "javascript:handleTagSelection('Incident Custom Field " + fixCustomFieldLabel + "');", CurrentMenuName, this.MenuClientID));
                }

                // Add custom fields submenu to the Incident submenu.
                if (miCustomFields.Items.Count > 0)
                {
                    // The section is added only when at least one field was found.
                    miInclude.Items.Add(miCustomFields);
                }

            }
        }

        // Method to consolidate logic of displaying the Ticket Details area of an email template from three different pages
        private void CreateIncludeIncidentDetailsMenu(FenvoliaRadMenuItem miInclude)
        {

            //Get the custom number config siwtch to show the users the Sequence ID for the incident (This Sequence ID is not the actual Incident ID)
            IncidentCustomNumberConfig customNumberConfig = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

            // Details section
            FenvoliaRadMenuItem miDetails = new FenvoliaRadMenuItem("Details");

            // Only show the Incident Sequence ID when the field is enabled and populated
            if (customNumberConfig.Enable)
            {
                // Alt Ticket Number
                miDetails.Items.Add(new FenvoliaRadMenuItem("Alt Ticket Number", "javascript:handleTagSelection('Alt Ticket Number');", CurrentMenuName, this.MenuClientID));
            }

            // Assignee
            miDetails.Items.Add(new FenvoliaRadMenuItem("Assignee", "javascript:handleTagSelection('Assignee');", CurrentMenuName, this.MenuClientID));

            // Audit History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Audit History", "javascript:handleTagSelection('Audit History');", CurrentMenuName, this.MenuClientID));
            // Correspondence History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Correspondence History", "javascript:handleTagSelection('Correspondence History');", CurrentMenuName, this.MenuClientID));
            // Date Closed
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Closed", "javascript:handleTagSelection('Date Closed');", CurrentMenuName, this.MenuClientID));
            // Date Opened
            miDetails.Items.Add(new FenvoliaRadMenuItem("Date Opened", "javascript:handleTagSelection('Date Opened');", CurrentMenuName, this.MenuClientID));
            // Group
            miDetails.Items.Add(new FenvoliaRadMenuItem("Group", "javascript:handleTagSelection('Group');", CurrentMenuName, this.MenuClientID));
            // Issue Description
            miDetails.Items.Add(new FenvoliaRadMenuItem("Issue Description", "javascript:handleTagSelection('Issue description');", CurrentMenuName, this.MenuClientID));
            // Issue Resolution
            miDetails.Items.Add(new FenvoliaRadMenuItem("Issue Resolution", "javascript:handleTagSelection('Issue resolution');", CurrentMenuName, this.MenuClientID));
            // Next Escalation
            miDetails.Items.Add(new FenvoliaRadMenuItem("Next Escalation", "javascript:handleTagSelection('Next Escalation');", CurrentMenuName, this.MenuClientID));
            // Priority
            miDetails.Items.Add(new FenvoliaRadMenuItem("Priority", "javascript:handleTagSelection('Priority');", CurrentMenuName, this.MenuClientID));
            // Service Contract
            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
            {
                // Needs both the global service-contract switch and the incident link switch; when
                // added it sits after Priority.
                miDetails.Items.Add(new FenvoliaRadMenuItem("Service Contract", "javascript:handleTagSelection('Incident Service Contract');", CurrentMenuName, this.MenuClientID));
            }
            // SLA History
            miDetails.Items.Add(new FenvoliaRadMenuItem("SLA History", "javascript:handleTagSelection('SLA History');", CurrentMenuName, this.MenuClientID));
            // Status
            miDetails.Items.Add(new FenvoliaRadMenuItem("Status", "javascript:handleTagSelection('Status');", CurrentMenuName, this.MenuClientID));

            // Ticket Number
            miDetails.Items.Add(new FenvoliaRadMenuItem("Ticket Number", "javascript:handleTagSelection('Ticket Number');", CurrentMenuName, this.MenuClientID));

            // Total Time Worked
            miDetails.Items.Add(new FenvoliaRadMenuItem("Total Time Worked", "javascript:handleTagSelection('Total Time Worked');", CurrentMenuName, this.MenuClientID));
            // Work History
            miDetails.Items.Add(new FenvoliaRadMenuItem("Work History", "javascript:handleTagSelection('Work History');", CurrentMenuName, this.MenuClientID));

            // Urgency
            if (SysConfig.Incident.Features.MappingEnabled)
            {
                // The optional entries are inserted at fixed positions, highest index first, so
                // each insert does not shift the lower targets still to come. Counted against the
                // base list without Alt Ticket Number and Service Contract: 14 puts Urgency before
                // Work History, 11 puts Short Description before Status, 6 puts Impact before
                // Issue Description, 4 puts Followup Date before Date Opened, 2 puts Category
                // before Correspondence History and 0 puts Approval History first. Alt Ticket
                // Number shifts every target by one place, and Service Contract shifts those above
                // Priority.
                miDetails.Items.Insert(14, new FenvoliaRadMenuItem("Urgency", "javascript:handleTagSelection('Urgency');", CurrentMenuName, this.MenuClientID));
            }
            // Short Description
            if (SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                // Short Description follows its own feature switch.
                miDetails.Items.Insert(11, new FenvoliaRadMenuItem("Short Description", "javascript:handleTagSelection('Short Description');", CurrentMenuName, this.MenuClientID));
            }
            // Impact
            if (SysConfig.Incident.Features.MappingEnabled)
            {
                // Impact and Urgency both follow the mapping switch, so they appear together.
                miDetails.Items.Insert(6, new FenvoliaRadMenuItem("Impact", "javascript:handleTagSelection('Impact');", CurrentMenuName, this.MenuClientID));
            }
            // FollowupDate
            if (SysConfig.Incident.Followup.Enabled)
            {
                // Followup Date follows the incident follow-up switch.
                miDetails.Items.Insert(4, new FenvoliaRadMenuItem("Followup Date", "javascript:handleTagSelection('Followup Date');", CurrentMenuName, this.MenuClientID));
            }
            //Display the Category Submenu if Enabled
            if (SysConfig.Incident.Categories.Enabled)
            {
                miDetails.Items.Insert(2, new FenvoliaRadMenuItem("Category", "javascript:handleTagSelection('Category');", CurrentMenuName, this.MenuClientID));
            }

            //  Display the Approval History Submenu if Enabled
            if (SysConfig.Incident.Approvals.Enabled)
            {
                // Inserted last at index 0, so Approval History is always the first entry when
                // enabled.
                miDetails.Items.Insert(0, new FenvoliaRadMenuItem("Approval History", "javascript:handleTagSelection('Approval History');", CurrentMenuName, this.MenuClientID));
            }

            // Add the details details entry to the incident details menu.
            miInclude.Items.Add(miDetails);
        }

        /// <summary>
        /// Renders a read-only preview of what would be sent. It copies the posted body and
        /// subject, builds a Correspondence from the form, asks CorrespondenceService.GetPreview
        /// for the result against one record, shows its subject, body and CC, and then disables or
        /// hides every input.
        /// </summary>
        private void LoadPreview()
        {
            // The editor is refilled from the hidden body field before GetCorrespondence reads the
            // editor, so the preview is built from the posted body.
            gwieMailBody.Html = txtgwieMailBody.Value;
            txtHiddenSubject.Value = txtSubject.Text;

            Fenvolia.cSupport.Entities.Correspondence correspondence = this.GetCorrespondence();

            // With selected records only the first identifier is previewed, so a preview for many
            // records shows the result for the first one.
            if (SelectedIdentifiers != null)
            {
                // Module is compared as an int against the QueryEngineModule values; a module not
                // listed leaves the form's correspondence unchanged.
                switch ((int)Module)
                {
                    case QueryEngineModule.Incident:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new Incident(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.Problem:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new Problem(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.Change:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new Change(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.Purchase:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new Purchase(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.ServiceContract:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new ServiceContract(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.ConfigurationItems:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new ConfigurationItem(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                    case QueryEngineModule.Customer:
                        correspondence = CorrespondenceService.GetPreview(correspondence, new Customer(int.Parse(SelectedIdentifiers[0])), chkCCOthersToNotify.Checked);
                        break;
                }
            }
            else
            {
                // Query keys are tried in the order incident, problem, change, purchase, service
                // contract, configuration item, customer; when none is present the correspondence
                // built from the form is shown unchanged.
                if (Request.QueryString["IncidentID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new Incident(int.Parse(Request.QueryString["IncidentID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["ProblemID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new Problem(int.Parse(Request.QueryString["ProblemID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["ChangeID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new Change(int.Parse(Request.QueryString["ChangeID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["PurchaseID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new Purchase(int.Parse(Request.QueryString["PurchaseID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["ServiceContractID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new ServiceContract(int.Parse(Request.QueryString["ServiceContractID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["ConfigurationItemID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new ConfigurationItem(int.Parse(Request.QueryString["ConfigurationItemID"].ToString())), chkCCOthersToNotify.Checked);
                }
                else if (Request.QueryString["CustomerID"] != null)
                {
                    correspondence = CorrespondenceService.GetPreview(correspondence, new Customer(int.Parse(Request.QueryString["CustomerID"].ToString())), chkCCOthersToNotify.Checked);
                }
            }

            // Subject, body and CC shown below come from the correspondence returned by
            // GetPreview, not from the form.
            string emailBodyText = correspondence.Body;

            txtSubject.Text = correspondence.Subject;
            gwieMailBody.Html = emailBodyText;
            gwieMailBody.Height = Unit.Pixel(251);
            gwieMailBody.Width = Unit.Percentage(98);
            // From this line on every input is disabled or hidden so the preview cannot be edited.
            drdFrom.Enabled = false;
            txtTo.Enabled = false;
            // The editable CC box is hidden with CSS rather than Visible=false, so it still
            // renders and posts its value, while the disabled txtCCPreview shows the CC returned
            // by GetPreview.
            txtCC.Style[HtmlTextWriterStyle.Display] = "none";
            txtCCPreview.Visible = true;
            txtCCPreview.Enabled = false;
            txtCCPreview.Text = correspondence.Cc;
            txtBCC.Enabled = false;
            btnTo.Enabled = false;
            btnCC.Enabled = false;
            btnBCC.Enabled = false;
            drdPriority.Enabled = false;
            lnkPreview.Visible = false;
            txtSubject.Enabled = false;
            txtSendToFromTemplate.Enabled = false;
            chkSendToFromTemplate.Visible = false;

            // The template recipient box is cleared when its checkbox was not ticked, so it shows
            // only a recipient that was chosen.
            if (!chkSendToFromTemplate.Checked)
            {
                txtSendToFromTemplate.Text = string.Empty;
            }

            // The Also Send To label is hidden only when the To box is visible, has text and no
            // stored incident identifier is set; in every other case it is shown.
            if ((txtTo.Visible == true) && (string.IsNullOrEmpty(txtTo.Text) == false) && String.IsNullOrEmpty(txtIncidentId.Value))
            {
                lblAlsoSendTo.Visible = false;
            }
            else
            {
                lblAlsoSendTo.Visible = true;
            }

            uxImageButton_SubjectSpellCheck.Visible = false;

            gwieMailBody.Enabled = false;
            chkCCOthersToNotify.Enabled = false;

            // The IndexOf check keeps repeated previews from adding ReadOnly=True to the frame URL
            // more than once.
            if (ifraAttachments.Attributes["src"].IndexOf(@"ReadOnly=True") == -1)
            {
                ifraAttachments.Attributes["src"] += @"&ReadOnly=True";
            }
        }

        /// <summary>
        /// Prepares a new message. It creates the attachment guid and frame URL, stamps the current
        /// date and time, decides the To field from the query string and the template's two
        /// recipient flags, fills the priority list, and then hands over to LoadTemplate or
        /// LoadBlank.
        /// </summary>
        protected void LoadNew()
        {
            // Create a new Guid for the email attachments.
            txtEmailGuid.Value = Guid.NewGuid().ToString();
            // Builds the attachments frame URL from the application path, the numeric attachment
            // type and the new guid. TrimEnd removes a trailing slash, so a root application path
            // of / yields a URL starting with /Common.
            ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + @"/Common/Pages/Attachments.aspx?AttachmentType=" + (int)AttachmentTypes.Correspondence + @"&Guid=" + txtEmailGuid.Value;

            // Initialize some date and time fields.
            lblDateValue.Text = DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortDate);
            lblTimeValue.Text = DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortTime);

            bool templateSpecified = false,
                doesNotIncludeCustomerWhoReportedTicket = false,
                toProvidedInTemplate = false;

            Fenvolia.cSupport.Entities.CorrespondenceTemplate template = null;

            string templateIDString = Request.QueryString["TemplateID"];
            // Any TemplateID value, even one that does not parse, counts as a template; int.Parse
            // below then decides.
            if (templateIDString != null)
            {
                templateSpecified = true;
                // Setting up a load span for the Correspondence Template entity
                CorrespondenceTemplateLoadSpan loadSpan = new CorrespondenceTemplateLoadSpan(false);
                // Only the two flags needed for the To field are loaded here; LoadTemplate loads
                // the full template again later.
                loadSpan.IncludeCustomerFromTicket.Load = true;
                loadSpan.To.Load = true;
                template = CorrespondenceTemplateService.Get(int.Parse(templateIDString), loadSpan);

                if (template.IncludeCustomerFromTicket == false)
                {
                    doesNotIncludeCustomerWhoReportedTicket = true;
                }
                if (string.IsNullOrEmpty(template.To) == false)
                {
                    toProvidedInTemplate = true;
                }
            }

            // Selected records have no single To, so the To controls are hidden and
            // GetCorrespondence leaves To unset; a template To is shown disabled beside its
            // checkbox instead.
            if (SelectedIdentifiers != null)
            {
                btnTo.Visible = false;
                txtTo.Visible = false;
                if (toProvidedInTemplate == true)
                {
                    chkSendToFromTemplate.Visible = true;
                    txtSendToFromTemplate.Visible = true;
                    txtSendToFromTemplate.Text = template.To;
                    txtSendToFromTemplate.Enabled = false;
                }
            }else if(Request.QueryString["RepEmail"] != null)
            {
                // A RepEmail query value fills To and wins over every record-based rule below.
                txtTo.Text = Request.QueryString["RepEmail"].ToString();
            }
            else if(Request.QueryString["ProblemID"] != null) 
            {
                // Not populating the To field for problem notifications, as we will compare against all
                // passed in urgencies and present reps in list when needed.
            }
            else if (Request.QueryString["PurchaseID"] != null)
            {
                // A purchase fills To with the customer email only when the template does not
                // exclude the reporting customer and a CustomerID is given.
                if (doesNotIncludeCustomerWhoReportedTicket == false)
                {
                    if (Request.QueryString["CustomerID"] != null)
                    {
                        txtTo.Text = GetCustomersEmail();  //populate To field with customer email address
                    }
                }
            }
            else if ((Request.QueryString["ServiceContractID"] != null)||(Request.QueryString["ConfigurationItemID"] != null))
            {
                // Not populating the To field for Service Contract or Configuration Item notifications, as we will compare against all
                // passed in impact and present reps in list when needed.
                // We also do not do anything for the Incident if the msg is set to send to the customer in the template.
            }
            else if (Request.QueryString["ChangeID"] != null)
            {
                Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(false);
                loadSpan.Customer.EmailAddress.Load = true;
                // Loads only the change's customer email address; To stays empty when the loaded
                // customer reports IsNew or the template excludes the reporting customer.
                Fenvolia.cSupport.Entities.Change change = Fenvolia.cSupport.Services.ChangeService.Get(int.Parse(Request.QueryString["ChangeID"]), loadSpan);
                if (doesNotIncludeCustomerWhoReportedTicket == false)
                {
                    if (change.Customer.IsNew == false)
                    {
                        txtTo.Text = change.Customer.EmailAddress;  //populate To field with customer email address
                    }
                }
            }
            else //looks like this might be for the Incident record.
            {
                // This fallback covers incident and customer windows, and GetCustomersEmail reads
                // the customer from the CustomerID query value.
                if(doesNotIncludeCustomerWhoReportedTicket == false) //do some sending to conditional logic to see if we should send to the customer for the ticket that is being processed or the representative associated with the ticket.
                {
                    txtTo.Text = GetCustomersEmail();  //populate To field with customer email address
                }                
            }

            // Priorities must exist before LoadTemplate or LoadBlank, because both select one by
            // value.
            PopulatePriority();

           if(templateSpecified)
           {
               // Parsed again from the same query value; LoadTemplate reloads the template with
               // every property.
               LoadTemplate(int.Parse(templateIDString));
           }
            else
            {
                LoadBlank();
            }
        }

        // Use a CoreCorrespondenceData object to load all fields for correspondence
        private void LoadTemplate(int templateIdentifier)
        {
            // Loads the whole template and applies it to the form: attachments, From, To, CC, BCC,
            // subject, body, priority and the others-to-notify option. An editable template also
            // offers the default From entries and appends the rep's signature; a locked one
            // disables subject, priority, body, the others-to-notify box and the attachment list.
            CorrespondenceTemplateLoadSpan loadSpan = new CorrespondenceTemplateLoadSpan(true); 
            CorrespondenceTemplate template = CorrespondenceTemplateService.Get(templateIdentifier, loadSpan);
            Fenvolia.cSupport.Entities.Correspondence correspondence = new Fenvolia.cSupport.Entities.Correspondence();
            correspondence.Guid = new Guid(txtEmailGuid.Value);
            // Copies the template's attachments under the guid LoadNew created, so they show in
            // the attachments frame and go out with this message.
            CorrespondenceAttachmentCollectionService.CopyCorrespondenceTemplateAttachments(template, correspondence);

            // Set Drd From based on Correspondence Template
            if (template.From != string.Empty)
            {
                // A template From is the only choice and is locked; otherwise the defaults are
                // offered and the list stays selectable.
                drdFrom.Items.Add(template.From);
                drdFrom.Enabled = false;
            }
            else
            {
                // Populate Drd From with defaults
                this.HandlePopulatingDefaultFromAddresses();
                drdFrom.Enabled = true;
            }

            // Set To based on Correspondence Template
            if (!string.IsNullOrEmpty(template.To))
            {
                // A template To is added to whatever LoadNew already put in To. Example: To
                // holding A and template To B gives A, B; an empty To just takes B.
                if (string.IsNullOrEmpty(txtTo.Text))
                {
                    txtTo.Text = template.To;
                }
                else
                {
                    txtTo.Text += ", " + template.To;
                }
            }

            // Set CC based on Correspondence Template
            txtCC.Text = template.Cc;

            // Set BCC based on Correspondence Template
            txtBCC.Text = template.Bcc;

            // Set Subject based on Correspondence Template
            txtSubject.Text = template.Subject;

            // Set TextBox based on Correspondence Template
            gwieMailBody.Html = template.Body;

            // Set Priority Drd based on Correspondence Template
            drdPriority.SelectedValue = template.Priority.ToString();

            // Made visible here; Page_Load later decides the final visibility from the global
            // switch and any service contract.
            chkCCOthersToNotify.Visible = true;

            bool isServiceContractPresent = (SelectedIdentifiers != null && Module == QueryEngineModule.ServiceContract) || Request.QueryString["ServiceContractID"] != null;

            // The template's choice is used unless a service contract is involved, in which case
            // the box is always unchecked.
            chkCCOthersToNotify.Checked = template.CcOthersToNotify && !isServiceContractPresent;

            if (template.AllowEdit)
            {
                // Initialize from and to
                if (drdFrom.Items.Count == 1)
                {
                    // A count of one means the list holds only the locked template From, so an
                    // editable template adds the defaults after it and unlocks the list; when
                    // defaults were loaded instead, the count is two or more and nothing is added.
                    HandlePopulatingDefaultFromAddresses();
                    drdFrom.Enabled = true;
                }

                //add in the signature block if there is one......
                string signatureBlock = GetSignatureBlock();

                // An empty signature adds nothing; otherwise it follows the template body after
                // two line breaks.
                if (signatureBlock.Length > 0)
                {
                    gwieMailBody.Html = gwieMailBody.Html + "<br /><br />" + signatureBlock;
                }
            }
            else
            {
                // A template without AllowEdit locks subject, priority and body, copies the body
                // into the hidden field, and makes attachments read-only.
                txtSubject.Enabled = false;
                drdPriority.Enabled = false;
                this.uxHiddenField_gwieMailBody.Value = this.gwieMailBody.Html;
                gwieMailBody.Enabled = false;
                // Have to set the control to visible to prevent an error. We can't actually click on the control becuase the control is invisible due to CSS
                uxImageButton_SubjectSpellCheck.Visible = true;
                // LoadNew set a fresh src just before this call, so ReadOnly=True is added once.
                ifraAttachments.Attributes["src"] += @"&ReadOnly=True";
                
                chkCCOthersToNotify.Enabled = false;
            }
        }

        /// <summary>
        /// Prepares an empty message: default From entries, Normal priority, and the rep's
        /// signature after three line breaks. It must run after PopulatePriority, because selecting
        /// by value needs the Normal item to exist.
        /// </summary>
        protected void LoadBlank()
        {
            this.HandlePopulatingDefaultFromAddresses();
            // The value is the byte form of Normal as text, the same form PopulatePriority uses
            // for item values.
            drdPriority.SelectedValue = ((byte)EmailPriority.Normal).ToString();
            
            chkCCOthersToNotify.Visible = true;

            string signatureBlock = GetSignatureBlock();

            if (signatureBlock.Length > 0)
            {
                gwieMailBody.Html = gwieMailBody.Html + "<br /><br /><br />" + signatureBlock;
            }

        }

        /// <summary>
        /// Shows a stored correspondence read-only, or, when txtIsResend is true, turns it into an
        /// editable copy with new attachments, the current date and fresh From and priority lists.
        /// </summary>
        protected void LoadExisting()
        {
            if (txtID.Value != string.Empty && bool.Parse(txtIsResend.Value) == false)
            {
                // Permission is checked before anything is loaded; a denial redirects and ends the
                // response.
                ValidateRepPermission();
                Fenvolia.cSupport.Entities.Correspondence correspondence = null;
                try
                {
                    correspondence = CorrespondenceService.Get(int.Parse(txtID.Value), new CorrespondenceLoadSpan(true));
                }
                catch (EntryNotFoundException eventArgs)
                {
                    // Log the exception
                    ExceptionManager.Publish(new FenvoliaException("Unable to get the specified Correspondence", eventArgs) { AdditionalInformation = { { "IsPostBack", Page.IsPostBack.ToString() }, { "Correspondence Identifier", this.txtID.Value } } });

                    // The true argument ends the response, so the lines below never run with a
                    // null correspondence.
                    Response.Redirect(@"~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                }

                // The From list receives only the stored sender; InitFields(false) below disables
                // it.
                drdFrom.Items.Add(correspondence.From);
                
                DateTime sent = correspondence.Sent;

                lblDateValue.Text = DateFormatter.FormatDate(sent, DateFormat.ShortDate);
                lblTimeValue.Text = DateFormatter.FormatDate(sent, DateFormat.ShortTime);

                // These identifier fields are what Init_Menus checks to offer Resend.
                txtIncidentId.Value = correspondence.Incident.Identifier.ToString();
                txtProblemId.Value = correspondence.Problem.Identifier.ToString();
                txtChangeId.Value = correspondence.Change.Identifier.ToString();
                txtPurchaseId.Value = correspondence.Purchase.Identifier.ToString();
                txtServiceContractId.Value = correspondence.ServiceContract.Identifier.ToString();
                txtCustomerId.Value = correspondence.Customer.Identifier.ToString();
                txtConfigurationItemId.Value = correspondence.ConfigurationItem.Identifier.ToString();

                // Added as a plain string, so the item's text and value are both the priority
                // label; the resend branch below depends on this when it matches the old selection
                // by text.
                drdPriority.Items.Add(EmailService.GetPriorityLabel(correspondence.Priority));

                // Fills To, CC and BCC from the stored recipients rather than from the
                // correspondence's own fields.
                this.LoadRecipientFields();

                txtSubject.Text = correspondence.Subject;
                // The stored body is HTML-decoded before it goes into the editor.
                gwieMailBody.Html = HttpUtility.HtmlDecode(correspondence.Body);
                txtEmailGuid.Value = correspondence.Guid.ToString();

                // false disables every input, hides Send and Cancel, and points the attachments
                // frame at the stored guid in read-only mode.
                this.InitFields(false);
            }
            else if (txtID.Value != string.Empty && bool.Parse(txtIsResend.Value) == true)
            {
                // On resend the list still holds the single label from the read-only load, so
                // SelectedValue is that label; after the full list is rebuilt, the same priority
                // is found by its display text. Example: an old Normal message rebuilds Low,
                // Normal, High and reselects Normal.
                string strPriority = drdPriority.SelectedValue;
                drdPriority.Items.Clear();
                this.PopulatePriority();
                drdPriority.Items.FindByText(strPriority).Selected = true;

                // From is replaced by the defaults for the current record instead of the stored
                // sender.
                drdFrom.Items.Clear();
                this.HandlePopulatingDefaultFromAddresses();

                // Initialize some date and time fields.
                lblDateValue.Text = DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortDate);
                lblTimeValue.Text = DateFormatter.FormatDate(DateTime.Now, DateFormat.ShortTime);

                // The new guid must be set before CopyAttachments, which saves the copies under
                // it, and before InitFields builds the frame URL from it.
                txtEmailGuid.Value = Guid.NewGuid().ToString();
                CopyAttachments();

                this.InitFields(true);

                // Every record key is checked for a non-empty value; only when all are missing is
                // the others-to-notify option cleared and disabled.
                if (string.IsNullOrEmpty(Request.QueryString["IncidentID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["CustomerID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["ChangeID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["ProblemID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["PurchaseID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["ConfigurationItemID"]) &&
                    string.IsNullOrEmpty(Request.QueryString["ServiceContractID"]))
                {
                    chkCCOthersToNotify.Enabled = false;
                    chkCCOthersToNotify.Checked = false;
                }
            }
            else
            {
                // Any other case closes the window through a startup script.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseWindow", "window.close();");
            }
        }

        /// <summary>
        /// Switches the form between the read-only view (false) and the editable resend (true).
        /// Besides toggling the inputs and buttons it rebuilds the attachments frame URL from
        /// txtEmailGuid, adding ReadOnly=True only for the view.
        /// </summary>
        private void InitFields(bool enabled)
        {
            txtTo.Enabled = enabled;
            txtCC.Enabled = enabled;
            txtBCC.Enabled = enabled;
            drdFrom.Enabled = enabled;
            drdPriority.Enabled = enabled;
            txtSubject.Enabled = enabled;
            gwieMailBody.Enabled = enabled;
            uxImageButton_SubjectSpellCheck.Visible = enabled;
            
            if (!enabled)
            {
                ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + @"/Common/Pages/Attachments.aspx?AttachmentType=" + (int)AttachmentTypes.Correspondence + @"&Guid=" + txtEmailGuid.Value + @"&ReadOnly=True";
            }
            else
            {
                ifraAttachments.Attributes["src"] = Request.ApplicationPath.TrimEnd('/') + @"/Common/Pages/Attachments.aspx?AttachmentType=" + (int)AttachmentTypes.Correspondence + @"&Guid=" + txtEmailGuid.Value;
            }

            // Preview, Send and Cancel are shown only when the form is editable.
            lnkPreview.Visible = enabled;
            btnSend.Visible = enabled;
            btnCancel.Visible = enabled;
            btnTo.Enabled = enabled;
            btnCC.Enabled = enabled;
            btnBCC.Enabled = enabled;
        }

        /// <summary>
        /// Duplicates every attachment of the correspondence named by txtID under the guid now in
        /// txtEmailGuid, copying file data, name, size and type into new records that are saved one
        /// by one.
        /// </summary>
        private void CopyAttachments()
        {
            CorrespondenceLoadSpan cls = new CorrespondenceLoadSpan(false);
            cls.Guid.Load = true;
            cls.Attachments.Load = true;
            // LoadAllProperties brings in the file data, which each copy needs.
            cls.Attachments.LoadAllProperties();

            Fenvolia.cSupport.Entities.Correspondence copyFromCorrespondence = CorrespondenceService.Get(int.Parse(txtID.Value), cls);

            foreach (CorrespondenceAttachment ca in copyFromCorrespondence.Attachments)
            {
                CorrespondenceAttachment copyToCorrespondenceAtt = new CorrespondenceAttachment();
                // Each copy points at the new guid, so the original correspondence keeps its own
                // attachments.
                copyToCorrespondenceAtt.CorrespondenceGuid = new Guid(txtEmailGuid.Value);
                copyToCorrespondenceAtt.FileData = ca.FileData;
                copyToCorrespondenceAtt.FileName = ca.FileName;
                copyToCorrespondenceAtt.FileSize = ca.FileSize;
                copyToCorrespondenceAtt.FileType = ca.FileType;
                    CorrespondenceAttachmentService.Save(copyToCorrespondenceAtt);
            }
        }

        /// <summary>
        /// Loads the stored recipients and sorts them into To, CC and BCC by type, each address
        /// followed by a comma and space; recipients of any other type are ignored.
        /// </summary>
        private void LoadRecipientFields()
        {
            CorrespondenceRecipientCollection RecipientColl = new CorrespondenceRecipientCollection();
            CorrespondenceRecipientLoadSpan RecipientLS = new CorrespondenceRecipientLoadSpan(true);

            RecipientColl = CorrespondenceRecipientCollectionService.Get(new Entities.Correspondence(int.Parse(txtID.Value)), RecipientLS);

            foreach (CorrespondenceRecipient recipient in RecipientColl)
            {
                switch ((int)recipient.Type)
                {
                    case EmailRecipientType.To:
                        txtTo.Text += recipient.Recipient + ", ";
                        break;
                    case EmailRecipientType.Cc:
                        txtCC.Text += recipient.Recipient + ", ";
                        break;
                    case EmailRecipientType.Bcc:
                        txtBCC.Text += recipient.Recipient + ", ";
                        break;
                }
            }
            // Cuts the trailing comma and space left by the loop. Example: "A, B, " becomes "A,
            // B"; an empty box is left alone.
            if (txtTo.Text.Length > 0)
                txtTo.Text = txtTo.Text.Substring(0, txtTo.Text.Length - 2);
            if (txtCC.Text.Length > 0)
                txtCC.Text = txtCC.Text.Substring(0, txtCC.Text.Length - 2);
            if (txtBCC.Text.Length > 0)
                txtBCC.Text = txtBCC.Text.Substring(0, txtBCC.Text.Length - 2);
        }

        /// <summary>
        /// Adds Low, Normal and High in that order, each with its display label as text and its
        /// byte value as the item value; LoadTemplate, LoadBlank and GetCorrespondence all work
        /// with those values.
        /// </summary>
        private void PopulatePriority()
        {
            drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.Low), ((byte)EmailPriority.Low).ToString()));
            drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.Normal), ((byte)EmailPriority.Normal).ToString()));
            drdPriority.Items.Add(new ListItem(EmailService.GetPriorityLabel((byte)EmailPriority.High), ((byte)EmailPriority.High).ToString()));

        }

        /// <summary>
        /// Chooses the From entries. A single incident, from the query string or a one-item
        /// incident selection, puts its email account first when that account has a reply-to
        /// address. Several selected incidents get that account only if all of them share the same
        /// non-empty reply-to address. Every other case gets the two plain defaults.
        /// </summary>
        private void HandlePopulatingDefaultFromAddresses()
        {
            string urlIncidentID = Request.QueryString["IncidentID"];
            // IncidentID must parse to a positive integer for this branch; zero falls through to
            // the selection test.
            if (!string.IsNullOrEmpty(urlIncidentID) && int.Parse(urlIncidentID) > 0) // Single incident
            {
                Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                loadSpan.EmailServerAccount.Name.Load = true;
                loadSpan.EmailServerAccount.OutboundReplyToAddress.Load = true;
                Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(urlIncidentID), loadSpan);

                if (!string.IsNullOrEmpty(incident.EmailServerAccount.OutboundReplyToAddress))
                {
                    this.PopulateDefaultFromAddresses(incident.EmailServerAccount);
                }
                else
                {
                    this.PopulateDefaultFromAddresses();
                }
            }
            else if (SelectedIdentifiers != null && Module == QueryEngineModule.Incident)
            {
                // A one-item incident selection is treated exactly like a single incident from the
                // query string.
                if (SelectedIdentifiers.Length == 1) // Single incident
                {
                    Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                    loadSpan.EmailServerAccount.Name.Load = true;
                    loadSpan.EmailServerAccount.OutboundReplyToAddress.Load = true;
                    Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(SelectedIdentifiers[0]), loadSpan);

                    if (!string.IsNullOrEmpty(incident.EmailServerAccount.OutboundReplyToAddress))
                    {
                        this.PopulateDefaultFromAddresses(incident.EmailServerAccount);
                    }
                    else
                    {
                        this.PopulateDefaultFromAddresses();
                    }
                }
                else // Multiple incidents
                {
                    string systemValue = "";
                    string prevValue = "";
                    int counter = 0;
                    bool isSame = true;

                    // Compare all the incident
                    foreach (string selectedID in SelectedIdentifiers)
                    {
                        Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                        loadSpan.EmailServerAccount.Name.Load = true;
                        loadSpan.EmailServerAccount.OutboundReplyToAddress.Load = true;
                        Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(selectedID), loadSpan);

                        systemValue = incident.EmailServerAccount.OutboundReplyToAddress;

                        // counter skips the comparison for the first incident, and the loop stops
                        // at the first address that differs. Example: reply-to addresses A, A, B
                        // set isSame false on the third incident; A, A, A keep it true.
                        if (counter != 0 && systemValue != prevValue)
                        {
                            isSame = false;
                            break;
                        }

                        counter++;
                        prevValue = systemValue;
                    }


                    // push firstincident EmailServerAccount
                    if (isSame && systemValue != "")
                    {
                        // The first selected incident is loaded again to supply the shared
                        // account.
                        Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                        loadSpan.EmailServerAccount.Name.Load = true;
                        loadSpan.EmailServerAccount.OutboundReplyToAddress.Load = true;
                        Fenvolia.cSupport.Entities.Incident firstIncident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(SelectedIdentifiers[0]), loadSpan);
                        this.PopulateDefaultFromAddresses(firstIncident.EmailServerAccount);
                    }
                    else
                    {
                        this.PopulateDefaultFromAddresses();
                    }
                }
            }
            else
            {
                this.PopulateDefaultFromAddresses();
            }
        }

        /// <summary>
        /// Offers the system default reply-to address and then the current rep's own email, both
        /// without suffixes.
        /// </summary>
        private void PopulateDefaultFromAddresses()
        {
            // Populate Drd From with defaults
            drdFrom.Items.Add(SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress);
            // The proxy is disposed as soon as the rep email has been read.
            using (fenvolia.RepProxyService service = new fenvolia.RepProxyService())
            {
                drdFrom.Items.Add(service.GetRepEmail(fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier));
            }
        }

        private void PopulateDefaultFromAddresses(EmailServerAccount emailAccount)
        {
            // The "(Email Account: " text is what btnSend_Click and SendForSelectedIdentifiers
            // look for with Contains to send through the incident's own account. Example: reply-to
            // R and account name N give the entry R (Email Account: N).
            string emailServerAccount = emailAccount.OutboundReplyToAddress + " (Email Account: " + emailAccount.Name + ")";
            drdFrom.Items.Add(emailServerAccount);

            // The default outbound address is listed second with a (Default Outbound) suffix, then
            // the rep's email third.
            string defaultOutboundEmailAccount = SysConfig.Global.DefaultOutboundEmailAccount.OutboundReplyToAddress + " (Default Outbound)";
            drdFrom.Items.Add(defaultOutboundEmailAccount);

            using (fenvolia.RepProxyService service = new fenvolia.RepProxyService())
            {
                drdFrom.Items.Add(service.GetRepEmail(fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier));
            }
        }

        /// <summary>
        /// Sends the message and answers with a standalone status page instead of the form. It
        /// writes and flushes that page, builds the correspondence, sends it for the selected
        /// records or for the one record key found in the query string, and then writes a close
        /// script or an error panel before ending the response.
        /// </summary>
        private void btnSend_Click(object sender, System.EventArgs e)
        {
            // Written and flushed first so the status page shows while sending runs; DisplayError
            // later writes into its displayArea cell.
            RenderStatus();

            Fenvolia.cSupport.Entities.Correspondence correspondence = this.GetCorrespondence();

            try
            {
                // Selected records are handled by SendForSelectedIdentifiers; otherwise the first
                // non-empty record key in the query string decides the send.
                if (SelectedIdentifiers != null)
                {
                    this.SendForSelectedIdentifiers(correspondence);
                }
                else
                {

                    if (Request.QueryString["IncidentID"] != null && !string.IsNullOrEmpty(Request.QueryString["IncidentID"]))
                    {
                        //check if email account
                        string strFrom = drdFrom.SelectedValue;
                        // Only an entry built from an incident's email account contains this text,
                        // so choosing it sends through that account.
                        bool blnEmailAccount = strFrom.Contains("Email Account");
                        if (blnEmailAccount)
                        {
                            // we have single incident
                            string urlIncidentID = Request.QueryString["IncidentID"];
                            if (!string.IsNullOrEmpty(urlIncidentID) && int.Parse(urlIncidentID) > 0)
                            {
                                Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                                // The account is loaded with all properties because sending needs
                                // more than the name and reply-to loaded for the From list.
                                loadSpan.EmailServerAccount.LoadAllProperties();
                                Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(urlIncidentID), loadSpan);

                                CorrespondenceService.Send(correspondence, new Incident(int.Parse(Request.QueryString["IncidentID"].ToString())), chkCCOthersToNotify.Checked, incident.EmailServerAccount);
                            }
                            else
                            {
                                CorrespondenceService.Send(correspondence, new Incident(int.Parse(Request.QueryString["IncidentID"].ToString())), chkCCOthersToNotify.Checked);
                            }
                        }
                        else
                        {
                            CorrespondenceService.Send(correspondence, new Incident(int.Parse(Request.QueryString["IncidentID"].ToString())), chkCCOthersToNotify.Checked);
                        }
                    }
                    else if (Request.QueryString["ProblemID"] != null && !string.IsNullOrEmpty(Request.QueryString["ProblemID"]))
                    {
                        CorrespondenceService.Send(correspondence, new Problem(int.Parse(Request.QueryString["ProblemID"].ToString())), chkCCOthersToNotify.Checked);
                    }
                    else if (Request.QueryString["PurchaseID"] != null && !string.IsNullOrEmpty(Request.QueryString["PurchaseID"]))
                    {
                        CorrespondenceService.Send(correspondence, new Purchase(int.Parse(Request.QueryString["PurchaseID"].ToString())), chkCCOthersToNotify.Checked);
                    }
                    else if (Request.QueryString["ChangeID"] != null && !string.IsNullOrEmpty(Request.QueryString["ChangeID"]))
                    {
                        CorrespondenceService.Send(correspondence, new Change(int.Parse(Request.QueryString["ChangeID"].ToString())), chkCCOthersToNotify.Checked);
                    }
                    else if (Request.QueryString["ServiceContractID"] != null && !string.IsNullOrEmpty(Request.QueryString["ServiceContractID"]))
                    {
                        CorrespondenceService.Send(correspondence, new ServiceContract(int.Parse(Request.QueryString["ServiceContractID"].ToString())), chkCCOthersToNotify.Checked);
                    }
                    else if (Request.QueryString["ConfigurationItemID"] != null && !string.IsNullOrEmpty(Request.QueryString["ConfigurationItemID"]))
                    {
                        CorrespondenceService.Send(correspondence, new ConfigurationItem(int.Parse(Request.QueryString["ConfigurationItemID"].ToString())), chkCCOthersToNotify.Checked);
                    }
                    else if (Request.QueryString["CustomerID"] != null && !string.IsNullOrEmpty(Request.QueryString["CustomerID"]))
                    {
                        CorrespondenceService.Send(correspondence, new Customer(int.Parse(Request.QueryString["CustomerID"].ToString())), chkCCOthersToNotify.Checked);
                    }

                }

                // A send started from the preview window also closes the window that opened it.
                if (bool.Parse(txtIsPreview.Value))
                {
                    Response.Write(@"<SCRIPT type=""text/javascript"" LANGUAGE=JavaScript>window.opener.close();</SCRIPT>");
                }

                // On success the status window closes itself; this line is reached only when no
                // exception was thrown.
                Response.Write(@"<SCRIPT type=""text/javascript"" LANGUAGE=JavaScript>window.close();</SCRIPT>");
            }
            catch (SendCorrespondenceException error)
            {
                // Only exceptions that wrap an inner error are logged here; the message is shown
                // either way.
                if (error.InnerException != null)
                {
                    ExceptionManager.Publish(error);
                }

                string innerHtml = @"Correspondence was unable to be sent:<br /><br />" + error.Message +
                    "<br /><br />Details are listed in the c.Support event log in the Configuration module.";

                this.DisplayError(innerHtml);
            }
            catch (Exception error)
            {
                // Log the exception
                ExceptionManager.Publish(error);

                // Any other failure is logged and shown with a generic message instead of its own
                // text.
                const string innerHtml = @"An error occured.<br /><br />" +
                    "Details are listed in the c.Support event log in the Configuration module.";

                this.DisplayError(innerHtml);
            }

            // Ends the response after the status page and the close or error script, so the form's
            // own markup is not rendered after them.
            Response.End();
        }

        /// <summary>
        /// Builds an outbound Correspondence from the current form: priority, attachment guid, From
        /// text, recipients, subject, body and the current rep as sender. The recipient collection
        /// starts empty.
        /// </summary>
        private Fenvolia.cSupport.Entities.Correspondence GetCorrespondence()
        {
            Fenvolia.cSupport.Entities.Correspondence correspondence = new Fenvolia.cSupport.Entities.Correspondence();
            // byte.Parse needs the selected priority's value to be the number PopulatePriority
            // stores.
            correspondence.Priority = byte.Parse(drdPriority.SelectedValue);

			correspondence.Guid = new Guid(txtEmailGuid.Value);
			correspondence.Type = CorrespondenceType.Outbound;
            
            // The selected item's text is used, so an email-account entry keeps its suffix in
            // From.
            correspondence.From = drdFrom.SelectedItem.Text;
            
            correspondence.Recipients = new CorrespondenceRecipientCollection();

            // To is set only when its box is visible, so sends for selected records leave To
            // unset.
            if (txtTo.Visible == true)
                correspondence.To = txtTo.Text;

            correspondence.Cc = txtCC.Text;
            correspondence.Bcc = txtBCC.Text;
            correspondence.Subject = txtSubject.Text;
            correspondence.Body = gwieMailBody.Html;

            // The sender is recorded as the current support representative.
            correspondence.SupportRepresentative = new SupportRepresentative(fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier);

            return correspondence;
        }

        /// <summary>
        /// Sends one correspondence to every selected record. For more than one record each send
        /// uses a fresh copy with To cleared, the stashed subject and body restored and attachments
        /// copied; per-record failures are logged and collected, and one combined exception is
        /// thrown at the end.
        /// </summary>
        private void SendForSelectedIdentifiers(Fenvolia.cSupport.Entities.Correspondence correspondence)
        {
            StringBuilder messages = new StringBuilder();
            Guid guid = correspondence.Guid;

            string toSendToCoT = "";

            // Outside a preview the composed subject and body are stashed in hidden fields so
            // every copy can start from them.
            if (bool.Parse(txtIsPreview.Value) == false)
            {
                txtHiddenSubject.Value = txtSubject.Text;
                txtgwieMailBody.Value = gwieMailBody.Html;
            }

            foreach (string identifier in SelectedIdentifiers)
            {
                try
                {
                    // Copies are made only for more than one record; a single record is sent with
                    // the object built by GetCorrespondence.
                    if (SelectedIdentifiers.Length > 1)
                    {
                        Fenvolia.cSupport.Entities.Correspondence newCorrespondence = new Fenvolia.cSupport.Entities.Correspondence();
                        newCorrespondence.Guid = guid;

                        // Each record gets its own copy, and the To, subject and body set below
                        // replace whatever that copy carried over.
                        correspondence = CorrespondenceService.Copy(correspondence);

                        correspondence.To = string.Empty;
                        correspondence.Subject = txtHiddenSubject.Value;
                        correspondence.Body = txtgwieMailBody.Value;

                        // newCorrespondence holds only the original guid, standing for the
                        // attachments uploaded with this message, which are copied onto the new
                        // copy.
                        CorrespondenceAttachmentCollectionService.CopyCorrespondenceAttachments(newCorrespondence, correspondence);
                        
                        // toSendToCoT is set only in this multi-record branch, and only while the
                        // template recipient checkbox is visible and checked.
                        if (chkSendToFromTemplate.Visible && chkSendToFromTemplate.Checked)
                        {
                            toSendToCoT = txtSendToFromTemplate.Text;
                        }

                        txtSendToFromTemplate.Enabled = false;
                    }

                    // Module picks the record type built from each identifier; every type passes
                    // the same others-to-notify flag and template recipient.
                    switch ((int)Module)
                        {
                            case QueryEngineModule.Incident:

                                //choose the Email account
                                string strFrom = drdFrom.SelectedValue;
                                // Choosing an email-account entry makes each incident send through
                                // its own account, loaded per record.
                                bool blnEmailAccount = strFrom.Contains("Email Account");
                                if (blnEmailAccount)
                                {
                                    Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan = new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false);
                                    loadSpan.EmailServerAccount.LoadAllProperties();
                                    Fenvolia.cSupport.Entities.Incident incident = Fenvolia.cSupport.Services.IncidentService.Get(int.Parse(identifier), loadSpan);

                                    CorrespondenceService.Send(correspondence, new Incident(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT, incident.EmailServerAccount);
                                }
                                else
                                {
                                    CorrespondenceService.Send(correspondence, new Incident(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);
                                }

                                break;

                            case QueryEngineModule.Problem:
                                CorrespondenceService.Send(
                                    correspondence, new Problem(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;

                            case QueryEngineModule.Purchase:
                                CorrespondenceService.Send(
                                    correspondence, new Purchase(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;

                            case QueryEngineModule.ServiceContract:
                                CorrespondenceService.Send(
                                    correspondence, new ServiceContract(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;

                            case QueryEngineModule.ConfigurationItems:
                                CorrespondenceService.Send(
                                    correspondence, new ConfigurationItem(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;

                            case QueryEngineModule.Change:
                                CorrespondenceService.Send(correspondence, new Change(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;


                            case QueryEngineModule.Customer:
                                CorrespondenceService.Send(correspondence, new Customer(int.Parse(identifier)), chkCCOthersToNotify.Checked, toSendToCoT);

                                break;
                            case QueryEngineModule.DesktopContent:
                                
                                break;
                        }
                    }
                catch (SendCorrespondenceException error)
                {
                    // Save off the message from this particular incident
                    // so the correct information is sent back to client code
                    // to be displayed to the user.
                    messages.Append(error.Message + "<br />");
                    // Each failure is logged and its message collected, and the loop moves on to
                    // the next record.
                    ExceptionManager.Publish(error);
                }
            }

            // Example: two failed records give both messages, each followed by <br />, as one
            // message that btnSend_Click shows in its error panel.
            if (messages.Length > 0)
            {
                // Throw a new exception so the print processing logic is skipped.
                throw new SendCorrespondenceException(messages.ToString());
            }
        }

        /// <summary>
        /// Redirects to the permission-denied page unless the current rep may edit the record this
        /// stored correspondence belongs to. The record type is found through the incident, problem
        /// and change lookups and then the query string, and each type has its own role rules.
        /// </summary>
        private void ValidateRepPermission()
        {
            fenvolia.RepProxyService service = new fenvolia.RepProxyService();
            DataSet ds;
            ArrayList repGroups = new ArrayList();
            int repLocation = -1;
            int assignee, author, group, location;
            int incidentLocation = -1;

            try
            {
                // The incident, problem and change lookups are tried in turn for this
                // correspondence; the first that returns a row decides the type.
                ds = service.GetRepInfoForIncidentEmail(int.Parse(txtID.Value));
                bool isProblem = false, isChange = false, isPurchase = false, isServiceContract = false, isConfigurationItem = false;
                if (ds.Tables[0].Rows.Count < 1)
                {
                    ds = service.GetRepInfoForProblemEmail(int.Parse(txtID.Value));
                    if (ds.Tables[0].Rows.Count < 1)
                    {
                        ds = service.GetRepInfoForChangeEmail(int.Parse(txtID.Value));
                        if (ds.Tables[0].Rows.Count < 1)
                        {
                            // When none of the three returns a row, the query string decides
                            // between purchase, service contract and configuration item; with none
                            // of those keys the customer rule at the end applies.
                            if (Request.QueryString["PurchaseID"] != null)
                            {
                                isPurchase = true;
                            }
                            else if (Request.QueryString["ServiceContractID"] != null)
                            {
                                isServiceContract = true;
                            }
                            else if (Request.QueryString["ConfigurationItemID"] != null)
                            {
                                isConfigurationItem = true;
                            }
                        }
                        else
                        {
                            isChange = true;
                        }
                    }
                    else
                    {
                        isProblem = true;
                    }
                }

                if (ds.Tables[0].Rows.Count > 0)
                {
                    // Each field falls back to 0 when the cast fails, for example on a database
                    // null.
                    try { assignee = (int)ds.Tables[0].Rows[0]["ID_ASSIGNEE"]; }
                    catch { assignee = 0; }

                    try { author = (int)ds.Tables[0].Rows[0]["ID_AUTHOR"]; }
                    catch { author = 0; }

                    try { group = (int)ds.Tables[0].Rows[0]["ID_GROUP"]; }
                    catch { group = 0; }

                    // A null location keeps incidentLocation at -1, which the location rules below
                    // treat as unknown.
                    if (!(ds.Tables[0].Rows[0]["ID_LOCATION"] is DBNull))
                    {
                        try { incidentLocation = (int)ds.Tables[0].Rows[0]["ID_LOCATION"]; }
                        catch { incidentLocation = 0; }
                    }

                    // Table 0 lists the rep's groups and table 1 holds the rep's location.
                    ds = service.GetRepGroupsAndLocationByID(fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier);

                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            repGroups.Add((int)dr["ID"]);
                        }
                    }

                    if (ds.Tables[1].Rows.Count > 0)
                    {
                        if (!(ds.Tables[1].Rows[0]["ID_LOCATION"] is DBNull))
                        {
                            try { repLocation = (int)ds.Tables[1].Rows[0]["ID_LOCATION"]; }
                            catch { repLocation = 0; }
                        }
                    }

                    // Rows found by the incident lookup use the incident roles, and the rep passes
                    // with any one rule. Example: a rep with only the location role passes when
                    // both locations are known and equal, say 5 and 5, and is denied when either
                    // is -1.
                    if (!(isProblem || isChange))
                    {
                        if (!(fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Assigned) && assignee == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Authored) && author == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Groups) && repGroups.Contains(group)) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Location) && incidentLocation != -1 && repLocation != -1 && (incidentLocation == repLocation))))
                        {
                            DenyPermission();
                        }
                    }
                    else if (isProblem)
                    {
                        // Problems use the same five rules with the problem roles, including the
                        // location comparison.
                        if (!(fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_All) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Assigned) && assignee == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Authored) && author == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Groups) && repGroups.Contains(group)) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Edit_My_Location) && incidentLocation != -1 && repLocation != -1 && (incidentLocation == repLocation))))
                        {
                            DenyPermission();
                        }
                    }
                    else if (isChange)
                    {
                        // Changes use the same five rules with the change roles.
                        if (!(fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_All) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Assigned) && assignee == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Authored) && author == fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Groups) && repGroups.Contains(group)) ||
                            (fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Edit_My_Location) && incidentLocation != -1 && repLocation != -1 && (incidentLocation == repLocation))))
                        {
                            DenyPermission();
                        }
                    }
                }
                else if (isPurchase)
                {
                    // Entered when the rep lacks either purchasing role; the purchase is then
                    // loaded and checked against the role for its kind. Example: a rep with
                    // Purchasing_Edit_Orders only may open a purchase order but is denied for a
                    // request.
                    if ((!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Orders)) || !fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Requests))
                    {
                        int purchaseId = int.Parse(Request.QueryString["PurchaseID"]);
                        PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
                        loadSpan.IsPendingApproval.Load = true;
                        loadSpan.ApprovalState.Load = true;

                        Purchase purchase = PurchaseService.Get(purchaseId, loadSpan);

                        if ((!purchase.IsRequest && !fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Orders)) || (purchase.IsRequest && !fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Requests)))
                        {
                            DenyPermission();
                        }
                    }
                }
                else if (isServiceContract)
                {
                    // Without View_All the rep needs View_Active and the contract must have Active
                    // status; with neither role the rep is denied.
                    if (!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_All))
                    {
                        if (!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_All) &&
                            fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_Active))
                        {
                            int serviceContractId = int.Parse(Request.QueryString["ServiceContractID"]);
                            ServiceContractLoadSpan loadSpan = new ServiceContractLoadSpan(false);
                            loadSpan.Status.Type.Load = true;

                            ServiceContract serviceContract = ServiceContractService.Get(serviceContractId, loadSpan);

                            if (serviceContract.Status.Type != ServiceContractStatusTypes.Active)
                            {
                                DenyPermission();
                            }
                        }
                        else if (!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_All) &&
                            !fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_View_Active))
                        {
                            DenyPermission();
                        }
                    }
                }
                else if (isConfigurationItem)
                {
                    // Configuration item correspondence needs the configuration item edit role.
                    if (!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Edit))
                    {
                        DenyPermission();
                    }
                }
                else if (!fenvolia.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Edit))
                {
                    // Any correspondence not matched above is treated as customer correspondence
                    // and needs Customer_Edit.
                    DenyPermission();
                }
            }
            finally
            {
                // Disposed in finally, so the proxy is released even when DenyPermission
                // redirects.
                service.Dispose();
            }
        }

        /// <summary>
        /// Redirects to the permission-denied page and ends the response, so no code after the call
        /// runs.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect(@"~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Returns the current rep's signature from the stored preferences, or an empty string when
        /// the rep has none; callers append it only when its length is above zero.
        /// </summary>
        private string GetSignatureBlock()
        {
            int repId = fenvolia.CurrentRepProxyService.SupportRepresentative.Identifier;
            using (fenvolia.RepProxyService repService = new fenvolia.RepProxyService())
            {
                SupportRepresentativePreferences preferences = repService.GetPreferencesForRep(repId);
                if (preferences != null)
                {
                    return preferences.SignatureBlock;
                }

                return "";
            }
        }

        /// <summary>
        /// Looks up the customer named by the CustomerID query value and returns the EMAIL column
        /// of the first row of the CUSTOMERS table.
        /// </summary>
        private string GetCustomersEmail()
        {
            string strCustomerID = Request.QueryString["CustomerID"];

            DataSet ds = new fenvolia.CustomerProxyService().GetCustomerByID(strCustomerID);
            DataRow dr = ds.Tables["CUSTOMERS"].Rows[0];
            return dr["EMAIL"].ToString();
        }

        /// <summary>
        /// Method to render the status html for the close dialog event after email has been sent.
        /// </summary>
        private void RenderStatus()
        {
            // Writes a complete standalone HTML page ahead of anything else in the response. The
            // jQuery include and the displayArea and messageDetail ids are what DisplayError needs
            // later, and the relative ../Common paths resolve against this page's folder.
            Response.Write("<html>\n");
            Response.Write("   <head>\n");
            Response.Write("\t<script type=\"text/javascript\" src=\"../Common/script/jquery-1.3.2.min.js\"></script>\n");
            Response.Write("   </head>\n");
            Response.Write("   <body class=\"clsDialog\"\n");
            Response.Write("\t\tstyle=\"margin-bottom: 10px; margin-top: 10px; overflow: hidden; filter: progid:DXImageTransform.Microsoft.Gradient(GradientType=0, StartColorStr='#9CB8D2', EndColorStr='#F1F3F5');\">\n");
            Response.Write("      <table cellpadding=\"10\" style=\"width: 100%; height: 100%; border: 0;\">\n");
            Response.Write("         <tr style=\"height: 100%; width: 100%;\" align=\"center\">\n");
            Response.Write("            <td width=\"100%\" height=\"100%\" valign=\"middle\">\n");
            Response.Write("               <table border=\"0\" cellpadding=\"20\" cellspacing=\"2\">\n");
            Response.Write("                  <tr>\n");
            // displayArea is the cell DisplayError replaces with its error panel.
            Response.Write("                     <td id=\"displayArea\">\n");
            Response.Write("                        <table style=\"width: 375px; height: 1px; border: 0;\" valigh=\"middle\">\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%;\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" style=\"white-space: nowrap;\">\n");
            Response.Write("                                 &nbsp;<span style=\"font-family: tahoma; font-size:11px; font-weight:bold;\">Sending Correspondence</span>&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%;\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" style=\"white-space: nowrap;\">\n");
            Response.Write("                                 &nbsp;<img src=\"../Common/image/imgProgressBar.gif\">&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                           <tr style=\"height: 100%; width: 100%;\" align=\"center\">\n");
            Response.Write("                              <td width=\"100%\" height=\"100%\" valign=\"middle\" style=\"white-space: nowrap;\">\n");
            Response.Write("                                &nbsp;<span style=\"font-family: tahoma; font-size:10px; font-weight:normal;\" id=\"messageDetail\"></span>&nbsp;\n");
            Response.Write("                              </td>\n");
            Response.Write("                           </tr>\n");
            Response.Write("                        </table>\n");
            Response.Write("                     </td>\n");
            Response.Write("                  </tr>\n");
            Response.Write("               </table>\n");
            Response.Write("            </td>\n");
            Response.Write("         </tr>\n");
            Response.Write("      </table>\n");
            Response.Write("   </body>\n");
            Response.Write("</html>\n");
            // Make sure the start of the response stream is sent back to client before continuing.
            this.Context.Response.Flush();
        }

        /// <summary>
        /// Appends a script that replaces the contents of displayArea with an error panel holding
        /// innerHTML and a Close button. Everything between html(' and '); is one single-quoted
        /// JavaScript string, which is why all markup written here uses double quotes.
        /// </summary>
        private void DisplayError(string innerHTML)
        {
            Response.Write("\n<script type=\"text/javascript\" language=\"Javascript\">\n $('#displayArea').html('");
            Response.Write("<table class=\"clsBorderPane\" style=\"height: 500px; width: 300px; border: 0;\" cellpadding=\"10\" cellspacing=\"0\">");
            Response.Write("<tr valign=\"center\" align=\"middle\" style=\"height: 1%;\"><td bgcolor=\"#6699CC\" align=\"middle\" valign=\"center\">");
            Response.Write("<span style=\"color:White; font-family: tahoma; font-size:11px; font-weight:bold;\">Error");
            Response.Write("</span>&nbsp;</td></tr><tr bgcolor=\"white\" style=\"height: 98%; width: 100%;\">");
            Response.Write("<td class=\"clsHeader\" width=\"100%\" height=\"100%\" valign=\"middle\"><span id=\"messageDetail\" style=\"font-family: tahoma; font-size:11px;\">");
            // The message is written into the middle of that string literal without changes.
            Response.Write(innerHTML);
            Response.Write("</span></td></tr><tr bgcolor=\"white\" valign=\"center\" align=\"middle\" style=\"height: 1%;\"><td class=\"clsHeader\" align=\"middle\" valign=\"center\">");
            Response.Write("<input class=\"sysButton\" onclick=\"window.close();\" type=\"button\" value=\"Close\">");
            Response.Write("</td></tr></table>');\n</script>");
            // Flushed so the error panel reaches the browser before btnSend_Click ends the
            // response.
            Response.Flush();
        }

        #endregion
    }
}
