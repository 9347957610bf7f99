namespace Fenvolia.Desktop.TabbedPages.Configuration.Purchasing {
    using System;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Collections.Specialized;
    using System.Xml.Serialization;
    using Telerik.Web.UI;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI;
    using Fenvolia.cSupport.Web.UI.WebControls;
    using Fenvolia.cSupport.Data.Proxy.Config;
    using Fenvolia.Exceptions;

    /// <summary>
    /// This page is used for creating and editing PurchaseTemplate objects.
    /// </summary>
    public partial class PurchaseTemplates : LicensedPageBase {
        /// <summary>
        /// The new modifier hides the base class member of this name. The value is used only as the
        /// ViewState key that holds this instance's session key.
        /// </summary>
        private new const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        protected Fenvolia.cSupport.Web.UI.WebControls.PurchaseStatusDropDownList uxStatusList_DefaultStatus;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_Comments;
        protected HtmlGenericControl ifraAttachments;
        protected HtmlInputHidden txtTemplateGuid;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_Header;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor uxEditor_Footer;
        protected Telerik.Web.UI.RadPageView uxPageViewFormat;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        private ListDictionary _sessionItems;
        private PurchaseTemplate _currentPurchaseTemplate;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewBasics;
        protected UpdatePanel updatePanel_MainContent;
        protected Label uxLabel_Name;
        protected TextBox uxTextBox_Name;
        protected ImageButton uxImageButton_NameSpellCheck;
        protected RadSpell uxRadSpell_Name;
        protected Label uxLabel_DefaultStatus;
        protected Label uxLabel_AvailableToReps;
        protected RadioButtonList uxRadioButtonList_AvailableToReps;
        protected Label uxLabel_AvailableToEndUsers;
        protected RadioButtonList uxRadioButtonList_AvailableToEndUsers;
        protected Label uxLabel_AppendText;
        protected RadioButtonList uxRadioButtonList_AppendText;
        protected Label uxLabel_ShortDescription;
        protected TextBox uxTextBox_ShortDescription;
        protected ImageButton uxImageButton_ShortDescriptionSpellCheck;
        protected RadSpell uxRadSpell_ShortDescription;
        protected Label uxLabel_ApprovalCycle;
        protected DropDownList uxDropDownList_ApprovalCycle;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterSelect uxCostCenterSelect;
        protected LinkButton uxLinkButton_Recipient;
        protected Label uxLabel_Recipient;
        protected LinkButton uxLinkButton_RequestedBy;
        protected Label uxLabel_ReqeustedBy;
        protected LinkButton uxLinkButton_BillTo;
        protected Label uxLabel_BillTo;
        protected System.Web.UI.WebControls.ImageButton imgSpellComments;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.TemplateProductViewer uxTemplateProductViewer;
        protected System.Web.UI.WebControls.ImageButton ImageButton2;
        protected System.Web.UI.WebControls.ImageButton ImageButton3;
        protected RadPageView uxPageViewAttachments;
        protected Panel uxPanel_Buttons;
        protected Button uxButton_Save;
        protected Button uxButton_Delete;
        protected Button uxButton_Cancel;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
        protected HiddenField uxHiddenField_CostCenterId;
        protected HiddenField uxHiddenField_JobFunctionId;
        protected HiddenField uxHiddenField_CustomerRequestedById;
        protected HiddenField uxHiddenField_CustomerRequestedByCompanyId;
        protected HiddenField uxHiddenField_RepRequestedById;
        protected HiddenField uxHiddenField_CustomerRecipientId;
        protected HiddenField uxHiddenField_CustomerRecipientCompanyId;
        protected HiddenField uxHiddenField_RepRecipientId;
        protected HiddenField uxHiddenField_CustomerBillToId;
        protected HiddenField uxHiddenField_CustomerBillToCompanyId;
        protected HiddenField uxHiddenField_RepBillToId;
        protected System.Web.UI.WebControls.Button uxButton_RemoveRecipient;
        protected System.Web.UI.WebControls.Button uxButton_RemoveRequestedBy;
        protected System.Web.UI.WebControls.Button uxButton_RemoveBillTo;

        /// <summary>
        /// A session key for uses when storing data specific to this
        /// specific instance of this page (used w/ the <see cref="SessionItems"/>
        /// property.
        /// </summary>
        private string SessionKey {
            // The key is created on first read and kept in ViewState, so each open copy of this
            // page gets its own GUID and keeps it across its postbacks. Two browser tabs editing
            // templates therefore never share session state.
            get {
                // if the SESSION_KEY is absent, add it
                if (!(this.ViewState[PurchaseTemplates.SESSION_KEY] is string)) {
                    // creating a unique session key
                    Guid key = Guid.NewGuid();

                    // adding a key to the view state
                    ViewState.Add(
                        key: PurchaseTemplates.SESSION_KEY,
                        value: key.ToString());
                }

                // get the SESSION_KEY from the view state and return it
                return ViewState[PurchaseTemplates.SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// A dictionary containing session objects for this instance of this page
        /// </summary>
        private ListDictionary SessionItems {
            get {
                // The dictionary is cached for the rest of the request. If the session has
                // expired, an empty dictionary takes its place, and CurrentPurchaseTemplate then
                // redirects to the session-expired page.
                if (this._sessionItems == null) {
                    // getting an instance of the dictionary from session state
                    // using the session key unique to this page
                    if (this.Session[this.SessionKey] is ListDictionary) {
                        this._sessionItems = this.Session[this.SessionKey] as ListDictionary;
                    }
                    else {
                        // creating an instance of the dictionary and populating it in 
                        // session state using a unique key
                        this.Session[this.SessionKey] = this._sessionItems = new ListDictionary();
                    }
                }

                return this._sessionItems;
            }
        }

        /// <summary>
        /// The current <see cref="Entities.PurchaseTemplate"/> being viewed by this page.
        /// Gets or sets the current PurchaseTemplate 
        /// </summary>
        private PurchaseTemplate CurrentPurchaseTemplate {
            get {
                if (this._currentPurchaseTemplate == null) {
                    // On the first request the template is loaded from the database, or a new one
                    // is created. On postbacks it comes only from session state, so edits build up
                    // on the same object until Save.
                    if (!this.Page.IsPostBack) {
                        // retrieving the entity from the database
                        if (this.Request.QueryString["ID"] != null) {
                            PurchaseTemplateLoadSpan loadSpan = new PurchaseTemplateLoadSpan(true);

                            //PurchaseStatus
                            loadSpan.DefaultStatus.Type.Load = true;
                            loadSpan.DefaultStatus.Label.Load = true;

                            //PurchaseTemplate
                            loadSpan.AvailableToCustomers.Load = true;
                            loadSpan.AvailableToReps.Load = true;
                            loadSpan.Comments.Load = true;
                            loadSpan.Name.Load = true;
                            loadSpan.ShortDescription.Load = true;

                            //CostCenterLoadSpan
                            loadSpan.CostCenter.Name.Load = true;

                            //JobFunction
                            loadSpan.JobFunction.Name.Load = true;

                            //CustomerBillTo.DisplayName - Customer
                            loadSpan.CustomerBillTo.DisplayName.Load = true;

                            //CustomerRecipient
                            loadSpan.CustomerRecipient.DisplayName.Load = true;

                            //CustomerRequestedBy
                            loadSpan.CustomerRequestedBy.DisplayName.Load = true;

                            //CustomerBillToCompany -Company
                            loadSpan.CustomerBillToCompany.Load = true;

                            //CustomerRecipientCompany - Company
                            loadSpan.CustomerRecipientCompany.Load = true;

                            //CustomerRecipientCompany - CostCenter and JobFunction
                            loadSpan.CustomerRecipientCompany.CostCenter.Name.Load = true;
                            loadSpan.CustomerRecipientCompany.JobFunction.Name.Load = true;

                            //CustomerRequestedByCompany - Company
                            loadSpan.CustomerRequestedByCompany.Load = true;

                            //RepBillTo.DisplayName - SupportRepresentative
                            loadSpan.RepBillTo.DisplayName.Load = true;

                            //RepRecipient - SupportRepresentative
                            loadSpan.RepRecipient.DisplayName.Load = true;

                            //RepRequestedBy - SupportRepresentative
                            loadSpan.RepRequestedBy.DisplayName.Load = true;

                            //ApprovalCycle - ApprovalCycle
                            if (SysConfig.Incident.Approvals.Enabled) {
                                // The approval cycle name is loaded only when approvals are
                                // enabled, matching the only place that reads it in
                                // LoadFieldValues.
                                loadSpan.ApprovalCycle.Name.Load = true;
                            }

                            // getting the PurchaseTemplateData from the service-layer
                            this._currentPurchaseTemplate = PurchaseTemplateService.Get(
                                identifier: int.Parse(this.Request.QueryString["ID"]),
                                loadSpan: loadSpan);
                        }
                        else {
                            // creating a new PurchaseTemplate entity
                            this._currentPurchaseTemplate = new PurchaseTemplate();

                            // Load Span
                            this._currentPurchaseTemplate.LoadSpan.CostCenter.Name.Load = true;
                            // The cost center and job function names are flagged so they can be
                            // shown in the cost center selector.
                            this._currentPurchaseTemplate.LoadSpan.JobFunction.Name.Load = true;
                        }

                        // adding a new entity to the session
                        this.SessionItems["CurrentPurchaseTemplate"] = this._currentPurchaseTemplate;
                    }
                    else {
                        // getting the entity from the session
                        if (this.SessionItems["CurrentPurchaseTemplate"] is PurchaseTemplate) {
                            this._currentPurchaseTemplate = this.SessionItems["CurrentPurchaseTemplate"] as PurchaseTemplate;
                        }
                        else {
                            // The redirect uses endResponse true, which ends the request with a
                            // ThreadAbortException. The getter therefore never returns null to its
                            // callers on this path.
                            this.Response.Redirect(
                                url: "~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(this.Request.Url.PathAndQuery),
                                endResponse: true);
                        }
                    }
                }

                return this._currentPurchaseTemplate;
            }
            set {
                this._currentPurchaseTemplate = value;
                // The setter writes through to session so the next postback picks up the replaced
                // entity.
                this.SessionItems["CurrentPurchaseTemplate"] = this._currentPurchaseTemplate;
            }
        }

        /// <summary>
        /// The event handler invoked when this page is loaded at the server.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e) {
            if (!Page.IsPostBack) {
                // This selects the system default status first. For existing templates,
                // LoadFieldValues then replaces it with the template's own status, so the order of
                // these calls matters.
                this.LoadCustomStatuses();

                // loading the approval cycles if enabled
                if (SysConfig.Incident.Approvals.Enabled) {
                    // The cycles must be bound before LoadFieldValues runs, because it selects the
                    // template's cycle by value in this list.
                    this.LoadApprovalCycles();
                }
                
                if (!this.CurrentPurchaseTemplate.IsNew) {
                    this.LoadFieldValues();
                    this.uxButton_Delete.Visible = true;
                }
                else {
                    if (!SysConfig.Global.EUDEnabled) {
                        uxPageViewFormat.Visible = false;
                        // Tab index 2 must stay paired with uxPageViewFormat in the markup.
                        // Otherwise a different tab is hidden.
                        uxRadTabStrip.Tabs[2].Visible = false; // Using index based removal -- BAD - method from Telerik, not FENVOLIA's code, cannot be altered.
                    }
                }

                /* For Attachments Tab */
                if (String.IsNullOrEmpty(this.txtTemplateGuid.Value)) {
                    // Existing templates already had this value set from their stored GUID by
                    // LoadFieldValues above. Only new templates get a fresh GUID, so attachments
                    // can be uploaded before the first save. Save writes the GUID onto the
                    // template.
                    this.txtTemplateGuid.Value = Guid.NewGuid().ToString();
                }

                Int32 attachmentType = (int)Fenvolia.cSupport.Web.AttachmentTypes.PurchaseTemplate;
                // The attachments page links files to the template through this GUID.
                this.ifraAttachments.Attributes["src"] = "" + this.Request.ApplicationPath.TrimEnd('/') + "/" + "Common/Pages/Attachments.aspx?AttachmentType=" + attachmentType + "&Guid=" + this.txtTemplateGuid.Value;
            }
            else {
                // handling the post back logic
                this.HandlePostBack();
            }



            // This runs on every request, first load and postback alike, so the product viewer
            // always gets the template id.
            this.uxTemplateProductViewer.TemplateId = this.CurrentPurchaseTemplate.Identifier;
        }

        /// <summary>
        /// Load the purchase template form's input values in from the database.
        /// </summary>
        private void LoadFieldValues() {
            this.uxTextBox_Name.Text = this.CurrentPurchaseTemplate.Name;
            this.uxTextBox_ShortDescription.Text = this.CurrentPurchaseTemplate.ShortDescription;
            this.uxEditor_Comments.Html = this.CurrentPurchaseTemplate.Comments;
            this.uxStatusList_DefaultStatus.SelectedPurchaseStatus = this.CurrentPurchaseTemplate.DefaultStatus;
            // Index 0 means yes and index 1 means no. HandlePostBack reads index 0 as true, so the
            // item order in the markup must stay yes, then no.
            this.uxRadioButtonList_AvailableToEndUsers.SelectedIndex = this.CurrentPurchaseTemplate.AvailableToCustomers ? 0 : 1;
            this.uxRadioButtonList_AvailableToReps.SelectedIndex = this.CurrentPurchaseTemplate.AvailableToReps ? 0 : 1;
            this.uxRadioButtonList_AppendText.SelectedIndex = this.CurrentPurchaseTemplate.AppendText ? 0 : 1;
            if (SysConfig.Global.EUDEnabled) {
                // An empty header or footer leaves the editor's existing content unchanged.
                if (!String.IsNullOrEmpty(this.CurrentPurchaseTemplate.Header)) {
                    this.uxEditor_Header.Html = this.CurrentPurchaseTemplate.Header;
                }

                if (!String.IsNullOrEmpty(this.CurrentPurchaseTemplate.Footer)) {
                    this.uxEditor_Footer.Html = this.CurrentPurchaseTemplate.Footer;
                }
            }

            //Attachment GUID
            this.txtTemplateGuid.Value = this.CurrentPurchaseTemplate.Guid.ToString();

            // adding the job Function ID and CostCenter ID's to the input tags
            this.uxHiddenField_CostCenterId.Value = this.CurrentPurchaseTemplate.CostCenter.Identifier.ToString();
            this.uxHiddenField_JobFunctionId.Value = this.CurrentPurchaseTemplate.JobFunction.Identifier.ToString();
            this.uxCostCenterSelect.CostCenterText = this.CurrentPurchaseTemplate.CostCenter.Name;
            this.uxCostCenterSelect.JobFunctionText = this.CurrentPurchaseTemplate.JobFunction.Name;

            // adding ID's for important People To HIdden Fields
            this.uxHiddenField_CustomerRequestedById.Value = this.CurrentPurchaseTemplate.CustomerRequestedBy.Identifier.ToString();
            this.uxHiddenField_CustomerRecipientId.Value = this.CurrentPurchaseTemplate.CustomerRecipient.Identifier.ToString();
            this.uxHiddenField_CustomerBillToId.Value = this.CurrentPurchaseTemplate.CustomerBillTo.Identifier.ToString();

            // adding ID's for important People's Companies to Hidden Fields
            this.uxHiddenField_CustomerRequestedByCompanyId.Value = this.CurrentPurchaseTemplate.CustomerRequestedByCompany.Identifier.ToString();
            this.uxHiddenField_CustomerRecipientCompanyId.Value = this.CurrentPurchaseTemplate.CustomerRecipientCompany.Identifier.ToString();
            this.uxHiddenField_CustomerBillToCompanyId.Value = this.CurrentPurchaseTemplate.CustomerBillToCompany.Identifier.ToString();

            // adding ID's for important People to HIdden Fields
            this.uxHiddenField_RepRequestedById.Value = this.CurrentPurchaseTemplate.RepRequestedBy.Identifier.ToString();
            this.uxHiddenField_RepRecipientId.Value = this.CurrentPurchaseTemplate.RepRecipient.Identifier.ToString();
            this.uxHiddenField_RepBillToId.Value = this.CurrentPurchaseTemplate.RepBillTo.Identifier.ToString();

            // selecting the correct approval cycle in the dropdown list
            if (SysConfig.Incident.Approvals.Enabled) {
                // FindByValue returns null when the stored cycle is not in the list. Nothing is
                // selected then, and the dropdown falls back to its first item, None.
                ListItem li = this.uxDropDownList_ApprovalCycle.Items.FindByValue(this.CurrentPurchaseTemplate.ApprovalCycle.Identifier.ToString());
                if (li != null) {
                    li.Selected = true;
                }
            }

            // needed to get labels showing names of the important people
            FillImportantPeople();
        }

        /// <summary>
        /// Handles the logic after a PostBack
        /// </summary>
        private void HandlePostBack() {
            // This runs from Page_Load, which comes before the click and ValueChanged handlers in
            // the page lifecycle. Those handlers therefore see a template already updated from the
            // posted form values.
            this.CurrentPurchaseTemplate.Name = this.uxTextBox_Name.Text.Trim();
            this.CurrentPurchaseTemplate.ShortDescription = this.uxTextBox_ShortDescription.Text.Trim();
            this.CurrentPurchaseTemplate.Comments = this.uxEditor_Comments.Html;
            this.CurrentPurchaseTemplate.AvailableToCustomers = (this.uxRadioButtonList_AvailableToEndUsers.SelectedIndex == 0);
            this.CurrentPurchaseTemplate.AvailableToReps = (this.uxRadioButtonList_AvailableToReps.SelectedIndex == 0);
            this.CurrentPurchaseTemplate.AppendText = (this.uxRadioButtonList_AppendText.SelectedIndex == 0);

            // Adding DefaultStatusID
            this.CurrentPurchaseTemplate.DefaultStatus = new PurchaseStatus(this.uxStatusList_DefaultStatus.SelectedPurchaseStatus.Identifier);

            if (SysConfig.Global.EUDEnabled) {
                // Adding Header
                this.CurrentPurchaseTemplate.Header = this.uxEditor_Header.Html;

                // Adding Footer
                this.CurrentPurchaseTemplate.Footer = this.uxEditor_Footer.Html;
            }

            // setting the job function and cost center from their id's
            this.CurrentPurchaseTemplate.CostCenter = new Fenvolia.cSupport.Entities.CostCenter(int.Parse(this.uxHiddenField_CostCenterId.Value));
            this.CurrentPurchaseTemplate.JobFunction = new JobFunction(int.Parse(this.uxHiddenField_JobFunctionId.Value));
            
            // Update CostCenterSelect control with new CostCenter
            this.uxCostCenterSelect.CostCenterText = this.CurrentPurchaseTemplate.CostCenter.Name;
            this.uxCostCenterSelect.JobFunctionText = this.CurrentPurchaseTemplate.JobFunction.Name;

            // assigning the customers
            this.CurrentPurchaseTemplate.CustomerBillTo = new Customer(int.Parse(this.uxHiddenField_CustomerBillToId.Value));
            this.CurrentPurchaseTemplate.CustomerRequestedBy = new Customer(int.Parse(this.uxHiddenField_CustomerRequestedById.Value));
            this.CurrentPurchaseTemplate.CustomerRecipient = new Customer(int.Parse(this.uxHiddenField_CustomerRecipientId.Value));

            // assigning the customers' companies
            this.CurrentPurchaseTemplate.CustomerBillToCompany = new Company(int.Parse(this.uxHiddenField_CustomerBillToCompanyId.Value));
            this.CurrentPurchaseTemplate.CustomerRequestedByCompany = new Company(int.Parse(this.uxHiddenField_CustomerRequestedByCompanyId.Value));
            this.CurrentPurchaseTemplate.CustomerRecipientCompany = new Company(int.Parse(this.uxHiddenField_CustomerRecipientCompanyId.Value));


            // assigning the support representatives
            this.CurrentPurchaseTemplate.RepBillTo = new SupportRepresentative(int.Parse(this.uxHiddenField_RepBillToId.Value));
            this.CurrentPurchaseTemplate.RepRequestedBy = new SupportRepresentative(int.Parse(this.uxHiddenField_RepRequestedById.Value));
            this.CurrentPurchaseTemplate.RepRecipient = new SupportRepresentative(int.Parse(this.uxHiddenField_RepRecipientId.Value));
            
            // setting the approval cycle
            if (SysConfig.Incident.Approvals.Enabled) {
                // "0" comes from the inserted None item. Choosing it assigns an empty
                // ApprovalCycle, which clears the template's cycle.
                if (int.Parse(this.uxDropDownList_ApprovalCycle.SelectedValue) > 0) {
                    this.CurrentPurchaseTemplate.ApprovalCycle = new ApprovalCycle(int.Parse(this.uxDropDownList_ApprovalCycle.SelectedValue));
                }
                else {
                    this.CurrentPurchaseTemplate.ApprovalCycle = new ApprovalCycle();
                }
            }
        }
        
        /// <summary>
        /// Loads the purchase statuses and selects the configured default status
        /// </summary>
        private void LoadCustomStatuses() {
            PurchaseStatusLoadSpan ps_loadspan = new PurchaseStatusLoadSpan(loadAllProperties: false);
            ps_loadspan.Label.Load = true;
            ps_loadspan.Type.Load = true;
            
            uxStatusList_DefaultStatus.DataSource = PurchaseStatusCollectionService.Get(ps_loadspan);
            uxStatusList_DefaultStatus.DataBind();

            // This overrides whatever selection DataBind left in the list.
            this.uxStatusList_DefaultStatus.SelectedPurchaseStatus = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Purchasing.DefaultStatus;
        }
        
        /// <summary>
        /// Triggered when the "Save" button is clicked.
        /// </summary>
        protected void uxButton_Save_Click(object sender, System.EventArgs e) {
            // products assigned are mandatory
            if (!this.uxTemplateProductViewer.SavedProductsExist) {
                // At least one saved line item is required before anything is written. Every alert
                // on this page uses the same script key, so a response shows at most one of them.
                ScriptManager.RegisterClientScriptBlock(
                    page: this,
                    type: this.GetType(),
                    key: "duplicateEntryJS",
                    script: "alert('A Purchase Request Template must have at least one line item.')",
                    addScriptTags: true);

                return;
            }
            else {
                try {
                    // Save Guid
                    this.CurrentPurchaseTemplate.Guid = new Guid(this.txtTemplateGuid.Value);

                    // Captured before Save so the line item update below runs for templates that
                    // were new before this save, whatever Save changes on the entity.
                    bool isNew = this.CurrentPurchaseTemplate.IsNew;

                    // saving the template
                    PurchaseTemplateService.Save(this.CurrentPurchaseTemplate);

                    // Save ProductTemplate products with AttachmentGUID and TemplateID
                    if (isNew) {
                        // Line items added while the template was unsaved get linked to the newly
                        // saved template here.
                        this.uxTemplateProductViewer.UpdatePreInsertTemplateProducts(this.CurrentPurchaseTemplate);
                    }

                    // Response.Redirect ends the request with a ThreadAbortException. It is not a
                    // DuplicateEntryException, so the catch below does not handle it.
                    this.Response.Redirect(
                        url: "../ViewConfigDocuments.aspx?menuid=purchaseTemplates");
                }
                catch (DuplicateEntryException ex) {
                    ScriptManager.RegisterClientScriptBlock(
                        page: this,
                        type: this.GetType(),
                        key: "duplicateEntryJS",
                        script: string.Format("alert('A purchase request template with the name \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name")))),
                        addScriptTags: true);
                }
            }
        }

        /// <summary>
        /// Triggered when the "Delete" button is clicked.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, System.EventArgs e) {
            try {
                // If the template is still referenced, a FenvoliaConstraintException is thrown. An
                // alert is shown and the template stays in place.
                PurchaseTemplateService.Delete(this.CurrentPurchaseTemplate);
                this.Response.Redirect("../ViewConfigDocuments.aspx?menuid=purchaseTemplates");
            }
            catch (FenvoliaConstraintException) {
                // the template is still in use
                ScriptManager.RegisterClientScriptBlock(
                    page: this,
                    type: this.GetType(),
                    key: "duplicateEntryJS",
                    script: "alert('The selected template cannot be deleted because it is being used by another feature in iSupport.');",
                    addScriptTags: true);
            }
        }

        /// <summary>
        /// Fired when a people hidden field has been changed
        /// </summary>
        protected void uxHiddenField_ImportantPerson_ValueChanged(object sender, EventArgs e) {
            // This handler is shared by the person hidden fields and only refreshes the three name
            // labels.
            this.FillImportantPeople();
        }

        /// <summary>
        /// Event to fire after a customer has been searched for and updated
        /// in the hidden field.
        /// </summary>
        protected void uxHiddenField_CustomerRecipientId_ValueChanged(object sender, EventArgs e) {
            this.FillImportantPeople();

            // Both ids are parsed before the check. A cost center id of 0 means none is chosen
            // yet, and only then is it filled in automatically.
            Int32 costCenterId = int.Parse(this.uxHiddenField_CostCenterId.Value);
            Int32 customerRecipientId = int.Parse(this.uxHiddenField_CustomerRecipientId.Value);

            // Autopopulate cost center and job function once customer is changed
            if (costCenterId == 0 && !CurrentPurchaseTemplate.CustomerRecipient.IsNew) {
                CustomerLoadSpan loadSpan = new CustomerLoadSpan(loadAllProperties: false);
                loadSpan.CostCenter.Name.Load = true;
                loadSpan.JobFunction.Name.Load = true;

                var customer = CustomerService.Get(
                    identifier: customerRecipientId,
                    loadSpan: loadSpan);

                // The customer's own cost center and job function take priority. The recipient's
                // company is used only when the customer has no cost center.
                if (!customer.CostCenter.IsNew) {
                    this.uxHiddenField_CostCenterId.Value = customer.CostCenter.Identifier.ToString();
                    this.uxHiddenField_JobFunctionId.Value = customer.JobFunction.Identifier.ToString();
                    this.uxCostCenterSelect.CostCenterText = customer.CostCenter.Name;
                    this.uxCostCenterSelect.JobFunctionText = customer.JobFunction.Name;
                }
                else if (!CurrentPurchaseTemplate.CustomerRecipientCompany.IsNew) {
                    this.uxHiddenField_CostCenterId.Value = CurrentPurchaseTemplate.CustomerRecipientCompany.CostCenter.Identifier.ToString();
                    this.uxHiddenField_JobFunctionId.Value = CurrentPurchaseTemplate.CustomerRecipientCompany.JobFunction.Identifier.ToString();
                    this.uxCostCenterSelect.CostCenterText = CurrentPurchaseTemplate.CustomerRecipientCompany.CostCenter.Name;
                    this.uxCostCenterSelect.JobFunctionText = CurrentPurchaseTemplate.CustomerRecipientCompany.JobFunction.Name;
                }
            }
        }



        /// <summary>
        /// Used to fill the recipient, requested by, and bill to names with the company or customer's names or with
        /// Unassigned if they select Unassigned
        /// </summary>
        private void FillImportantPeople() {
            this.uxLabel_BillTo.Text = CurrentPurchaseTemplate.BillTo;
            this.uxLabel_Recipient.Text = CurrentPurchaseTemplate.Recipient;
            this.uxLabel_ReqeustedBy.Text = CurrentPurchaseTemplate.RequestedBy;
        }

        /// <summary>
        /// onclick event for the button that unassigns the recipient.
        /// </summary>
        protected void uxButton_RemoveRecipient_Click(object sender, EventArgs e) {
            // A role is held by either a customer or a representative, so both ids are reset to
            // "0". That way the next HandlePostBack parses the role as unassigned. Nothing changes
            // when neither is assigned.
            if (!this.CurrentPurchaseTemplate.CustomerRecipient.IsNew ||
                !this.CurrentPurchaseTemplate.RepRecipient.IsNew) {
                // Clear IDs
                this.uxHiddenField_CustomerRecipientId.Value = "0";
                this.uxHiddenField_RepRecipientId.Value = "0";

                // Reset the FirstName/LastName
                this.uxLabel_Recipient.Text = "Unassigned";

                // unassigning the customer
                this.CurrentPurchaseTemplate.CustomerRecipient = new Customer();
                this.CurrentPurchaseTemplate.RepRecipient = new SupportRepresentative();
            }
        }
        /// <summary>
        /// event for when the button to unassign the requested by is clicked
        /// </summary>
        protected void uxButton_RemoveRequestedBy_Click(object sender, EventArgs e) {
            // This does the same as the recipient reset. Both requested-by ids go to "0" so the
            // next postback keeps the role unassigned.
            if (!this.CurrentPurchaseTemplate.CustomerRequestedBy.IsNew ||
                !this.CurrentPurchaseTemplate.RepRequestedBy.IsNew) {
                // Clear IDs
                this.uxHiddenField_CustomerRequestedById.Value = "0";
                this.uxHiddenField_RepRequestedById.Value = "0";

                // Reset the FirstName/LastName
                this.uxLabel_ReqeustedBy.Text = "Unassigned";

                // unassigning the customer
                this.CurrentPurchaseTemplate.CustomerRequestedBy = new Customer();
                this.CurrentPurchaseTemplate.RepRequestedBy = new SupportRepresentative();
            }
        }
        /// <summary>
        /// event handler for when the unassigned bill to person is clicked
        /// </summary>
        protected void uxButton_RemoveBillTo_Click(object sender, EventArgs e) {
            // This does the same as the recipient reset. Both bill-to ids go to "0" so the next
            // postback keeps the role unassigned.
            if (!this.CurrentPurchaseTemplate.CustomerBillTo.IsNew ||
                !this.CurrentPurchaseTemplate.RepBillTo.IsNew) {
                // Clear IDs
                this.uxHiddenField_CustomerBillToId.Value = "0";
                this.uxHiddenField_RepBillToId.Value = "0";

                // Reset the FirstName/LastName
                this.uxLabel_BillTo.Text = "Unassigned";

                // unassigning the customer
                this.CurrentPurchaseTemplate.CustomerBillTo = new Customer();
                this.CurrentPurchaseTemplate.RepBillTo = new SupportRepresentative();
            }
        }

        /// <summary>
        /// Loads the different approval cycles contained in the database into 
        /// a drop down list.
        /// </summary>
        private void LoadApprovalCycles() {
            // loading the approval cycles
            ApprovalCycleLoadSpan loadSpan = new ApprovalCycleLoadSpan(loadAllProperties: false);
            loadSpan.Name.Load = true;
            ApprovalCycleCollection approvalCycles = ApprovalCycleCollectionService.Get(
                loadSpan: loadSpan);

            // the text will be displayed and the Identifier will be the value
            this.uxDropDownList_ApprovalCycle.DataTextField = "Name";
            // Identifier is the value field, so SelectedValue holds an integer id that
            // HandlePostBack can parse.
            this.uxDropDownList_ApprovalCycle.DataValueField = "Identifier";

            // setting the datasource and binding to the list
            this.uxDropDownList_ApprovalCycle.DataSource = approvalCycles;
            this.uxDropDownList_ApprovalCycle.DataBind();

            // adding a 'None' for the optional approval cycle
            ListItem li = new ListItem(
                text: "None",
                value: "0");
            // Inserted after DataBind so binding does not remove it. Its value "0" is what
            // HandlePostBack treats as no approval cycle.
            this.uxDropDownList_ApprovalCycle.Items.Insert(0, li);
        }
    }
}
