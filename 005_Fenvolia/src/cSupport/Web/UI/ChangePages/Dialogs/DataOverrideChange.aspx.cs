/*
 * Serves a dialog that lets a rep override the stored data of one change record. On the first
 * request it checks permission, binds the status and change-type lists and fills the form from the
 * change that CurrentChange loads. On every postback Page_Load copies the posted control values
 * onto that cached change before any click handler runs, so btnSubmit_Click saves what the user
 * edited. If approvals are on and the status of a change pending approval changes, the save stops,
 * emits a client script and expects a postback through uxButton_StatusChange_Click, which cancels
 * the approvals and re-enters the save. Hidden inputs carry the identifier, the earlier status,
 * the child-ticket flag and the save-and-close choice between requests.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.Framework.UI.WebControls;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
    public class DataOverrideChange : LicensedPageBase
    {
        #region Constants

        /// <summary>
        /// Each audit template starts with a CRLF so that appended entries form one line per
        /// change, holds HTML bold markup, and takes the old and new values as {0} and {1}, or just
        /// the new value as {0} for the "set" forms.
        /// </summary>
        private const string AUDIT_HISTORY_INITIAL_CUSTOMER =
            "\r\n- Customer set <b>To:</b> {0}.";

        private const string AUDIT_HISTORY_INITIAL_CATEGORY =
            "\r\n- Categorization set <b>To:</b> {0}.";

        private const string AUDIT_HISTORY_CUSTOMER_CHANGE =
            "\r\n- Customer changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_CATEGORY_CHANGE =
            "\r\n- Categorization changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_IMPACT_CHANGE =
            "\r\n- Impact changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_URGENCY_CHANGE =
            "\r\n- Urgency changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_PRIORITY_CHANGE =
            "\r\n- Priority changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_STATUS_CHANGE =
            "\r\n- Status changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_TYPE_CHANGE =
            "\r\n- Type changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_DESCRIPTION_CHANGE =
            "\r\n- Description changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_RESOLUTION_CHANGE =
            "\r\n- Resolution changed <b>From:</b> {0} <b>To:</b> {1}.";

        private const string AUDIT_HISTORY_INITIAL_RESOLUTION =
            "\r\n- Reason set <b>To:</b> {0}.";

        private const string AUDIT_HISTORY_INITIAL_DESCRIPTION =
            "\r\n- Description set <b>To:</b> {0}.";

        private const string AUDIT_HISTORY_INITIAL_RESULTS =
            "\r\n- Results set <b>To:</b> {0}.";

        private const string AUDIT_HISTORY_ADD_ASSET =
            "\r\n- Added to Assets: {0}.";

        private const string AUDIT_HISTORY_REMOVE_ASSET =
            "\r\n- Removed from Assets: {0}.";
        #endregion

        /// <summary>
        /// Control fields are matched by ID to the controls declared in the page markup, so
        /// renaming one here or there breaks the binding.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox txtAssetName;
        protected System.Web.UI.WebControls.Label lblPriority;
        protected System.Web.UI.WebControls.Label lblCategorization;
        protected System.Web.UI.HtmlControls.HtmlTableRow trCategory;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radIssueDescription;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor radIssueResults;
        protected Label lblHistoryView;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
        protected HtmlInputHidden txtChildTicketResolutions;
        protected System.Web.UI.HtmlControls.HtmlForm frmDataOverride;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
        protected System.Web.UI.HtmlControls.HtmlTableCell txtHead;
        protected System.Web.UI.WebControls.Label lblCustomerName;
        protected System.Web.UI.WebControls.TextBox txtCustomerName;
        protected System.Web.UI.WebControls.Label lblCustomerNumber;
        protected System.Web.UI.WebControls.TextBox txtCustomerNumber;
        protected System.Web.UI.WebControls.Label lblCustomerLocation;
        protected System.Web.UI.WebControls.TextBox txtCustomerLocation;
        protected System.Web.UI.WebControls.Label lblCustomerDepartment;
        protected System.Web.UI.WebControls.TextBox txtCustomerDepartment;
        protected System.Web.UI.WebControls.Label lblCustomerCompany;
        protected System.Web.UI.WebControls.TextBox txtCustomerCompany;
        protected System.Web.UI.WebControls.Label lblCustomerPhone;
        protected System.Web.UI.WebControls.TextBox txtCustomerPhone;
        protected System.Web.UI.WebControls.Label lblCustomerEmail;
        protected System.Web.UI.WebControls.TextBox txtCustomerEmail;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStripTop;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPageTop;
        protected Telerik.Web.UI.RadPageView uxPageView_Details;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected System.Web.UI.WebControls.Label lblNumber;
        protected System.Web.UI.WebControls.TextBox txtTicketNumber;
        protected System.Web.UI.WebControls.Label uxLabel_ChangeType;
        protected Fenvolia.cSupport.Web.UI.WebControls.CustomChangeTypeDropDownList uxDropDownList_ChangeType;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected Fenvolia.cSupport.Web.UI.WebControls.ChangeStatusDropDownList ddlStatus;
        protected Fenvolia.Common.userControls.UrgencyImpactPrioritySelect uxUIP_Select;
        protected Fenvolia.Common.userControls.CategorySelect uxCategorySelect;
        protected Telerik.Web.UI.RadPageView uxPageView_Assets;
        protected Fenvolia.cSupport.Web.Common.userControls.AssetViewer uxAssetViewer;
        protected Telerik.Web.UI.RadTabStrip RadTabStripBottom;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPageBottom;
        protected Telerik.Web.UI.RadPageView uxPageView_Issue;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Reason;
        protected System.Web.UI.WebControls.Label uxLabel_Reason;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_ReasonSpellCheck;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Reason;
        protected System.Web.UI.WebControls.TextBox txtReason;
        protected System.Web.UI.WebControls.Label lblDescription;
        protected System.Web.UI.WebControls.ImageButton imgSpellBody;
        protected System.Web.UI.WebControls.Label lblResults;
        protected System.Web.UI.WebControls.ImageButton ImageButton1;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected Telerik.Web.UI.RadPageView uxPageView_History;
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.Button hiddenHistoryRefreshButton;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.CheckBoxList uxHistoryOptionsChkList;
        /// <summary>
        /// Parsed with Boolean.Parse after every save, so it must hold "true" or "false" when the
        /// submit posts back.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtSaveAndClose;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnSubmit;
        /// <summary>
        /// Carries the change identifier across postbacks; CurrentChange reads it instead of the
        /// query string once the page has posted back.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_CustomerId;
        /// <summary>
        /// Holds the status text as last loaded or saved; comparing it with the dropdown's current
        /// text is how a status change is detected.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtPreStatus;
        /// <summary>
        /// LoadFieldValues writes "true" or "false" in lower case; it stays empty when the change
        /// has no workflow, which the save code treats as having no child tickets.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtHasChildTickets;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsInWorkflow;
        /// <summary>
        /// Postback target that the client calls after the user answers the pending-approval
        /// confirmation.
        /// </summary>
        protected System.Web.UI.WebControls.Button uxButton_StatusChange;
        #region Fields

        /// <summary>
        /// A new page instance is built for each request, so this starts false every time and is
        /// set only in uxButton_StatusChange_Click, just before it calls btnSubmit_Click.
        /// </summary>
        private bool alreadyConfirmed = false;
        /// <summary>
        /// Per-request cache behind CurrentChange; null means it has not been loaded yet.
        /// </summary>
        private Change _currentChange;

        #endregion
        #region Properties

        /// <summary>
        /// Loads the change lazily on first access and reuses it for the rest of the request, so
        /// every handler reads and edits the same object.
        /// </summary>
        private Change CurrentChange
        {
            get
            {
                if (_currentChange == null)
                {
                    try
                    {
                        // The load span names the members to fetch together with the change;
                        // anything read later that is not flagged here is not part of this
                        // request.
                        ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);

                        loadSpan.IsPendingApproval.Load = true;
                        loadSpan.Number.Load = true;
                        loadSpan.Reason.Load = true;
                        loadSpan.Description.Load = true;
                        loadSpan.Results.Load = true;
                        loadSpan.Assets.Name.Load = true;
                        loadSpan.Category.Load = true;
                        loadSpan.Status.Label.Load = true;
                        loadSpan.Status.Type.Load = true;
                        loadSpan.Priority.Load = true;
                        loadSpan.ClosedDate.Load = true;
                        loadSpan.Impact.Load = true;
                        loadSpan.Urgency.Load = true;
                        loadSpan.ChangeType.Load = true;
                        loadSpan.Customer.DisplayName.Load = true;
                        loadSpan.Customer.CustomerID.Load = true;
                        loadSpan.Customer.EmailAddress.Load = true;
                        loadSpan.Customer.Location.Load = true;
                        loadSpan.Customer.Department.Load = true;
                        loadSpan.Customer.Phone.Load = true;
                        loadSpan.Company.DisplayName.Load = true;
                        loadSpan.ChangeType.Type.Load = true;
                        loadSpan.Impact.Load = true;
                        loadSpan.Urgency.Load = true;
                        loadSpan.AssigneeTimelineEvents.Load = true;
                        loadSpan.CategoryTimelineEvents.Load = true;
                        loadSpan.PriorityTimelineEvents.Load = true;
                        loadSpan.StatusTimelineEvents.Load = true;
                        loadSpan.ServiceContract.Load = true;

                        // On postback the identifier comes from the hidden field, and the created,
                        // modified and closed audit members are also fetched because a save may
                        // follow.
                        if (this.Page.IsPostBack)
                        {
                            loadSpan.CreatedDate.Load = true;
                            loadSpan.ModifiedBy.Load = true;
                            loadSpan.ModifiedDate.Load = true;
                            loadSpan.ClosedBy.Load = true;
                            loadSpan.ClosedDate.Load = true;

                            _currentChange = ChangeService.Get(GetIntFieldValue(txtID.Value), loadSpan);
                        }
                        else
                        {
                            // A non-numeric ID becomes 0 through GetIntFieldValue; a missing ID
                            // makes ToString throw, and the catch below turns that into a
                            // redirect.
                            _currentChange = ChangeService.Get(GetIntFieldValue(Request.QueryString["ID"].ToString()), loadSpan);
                            // Stores the identifier in both hidden fields so later postbacks load
                            // the same change.
                            txtID.Value = _currentChange.Identifier.ToString();
                            uxHiddenField_Identifier.Value = _currentChange.Identifier.ToString();
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any load failure is wrapped with the identifier and where it came from,
                        // then published before the redirect.
                        FenvoliaException exception = new FenvoliaException("Unable to get the specified Incident", ex);
                        exception.AdditionalInformation.Add("IsPostBack", this.Page.IsPostBack.ToString());
                        if (this.Page.IsPostBack)
                        {
                            exception.AdditionalInformation.Add("Change Identifier", txtID.Value);
                        }
                        else
                        {
                            exception.AdditionalInformation.Add("Change Identifier", Request.QueryString["ID"]);
                        }
                        ExceptionManager.Publish(exception);
                        // Redirect with endResponse true ends the request, so the null return
                        // below is not reached on this path.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return _currentChange;
            }
            // Keeps both hidden identifier fields in step with the assigned change; assigning null
            // leaves them as they were and forces a reload on the next get.
            set
            {
                _currentChange = value;

                if (_currentChange != null)
                {
                    txtID.Value = _currentChange.Identifier.ToString();
                    uxHiddenField_Identifier.Value = _currentChange.Identifier.ToString();
                }
            }
        }

        #endregion

        /// <summary>
        /// Converts a string to Int32, returning 0 when it cannot be converted.
        /// </summary>
        /// <param name="txtIntField"></param>
        /// <returns></returns>
        private Int32 GetIntFieldValue(string txtIntField)
        {
            // initialize things to 0 by default to make sure an int is returned
            Int32 intField = 0;

            // attempt to convert string to Int32, ignore if it cannot be converted
            Int32.TryParse(txtIntField, out intField);

            // For example "42" gives 42, while "", null, "4x" or a value beyond Int32 range all
            // leave the 0 written by the failed TryParse.
            return intField;
        }

        /// <summary>
        /// On Page Load event handler.
        /// </summary>
        /// <param name="sender">Source of event.</param>
        /// <param name="e">Event arguments.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // First request: the form is filled from the stored change; on postbacks the controls
            // already hold the posted values.
            if (!IsPostBack)
            {
                // AllowDataOverride is tested first, so the change is only loaded for the
                // permission check when overrides are allowed; DenyPermission ends the request.
                if (!(CurrentRepProxyService.AllowDataOverride) || (!HasChangeViewPermisson(CurrentChange.Identifier)))
                {
                    DenyPermission();
                }

                //Bind the change status drop down list
                Fenvolia.cSupport.Entities.LoadSpans.ChangeStatusLoadSpan statusLoadSpan = new Fenvolia.cSupport.Entities.LoadSpans.ChangeStatusLoadSpan(true);
                // The status list must be bound before LoadFieldValues, which selects the change's
                // status and then reads SelectedItem.
                ddlStatus.DataSource = Fenvolia.cSupport.Services.ChangeStatusCollectionService.Get(statusLoadSpan);
                ddlStatus.DataBind();

                // show or hide categorization section and fields based on requirements
                uxCategorySelect.Visible = (SysConfig.Incident.Categories.Enabled);
                // The category control is set up only when categories are enabled; otherwise it
                // stays hidden and the change keeps its stored category.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    uxCategorySelect.CategoryID = CurrentChange.Category.Identifier;
                    uxCategorySelect.SourceEntityID = CurrentChange.Identifier;
                }

                // Initialize the U/I/P Control
                uxUIP_Select.HandleLoad(CurrentChange);
                
                // Bind the change type drop down list
                CustomChangeTypeLoadSpan customChangeTypeLoadSpan = new CustomChangeTypeLoadSpan(true);
                // The default change type set here is replaced by the change's own type in
                // LoadFieldValues.
                uxDropDownList_ChangeType.DataSource = CustomChangeTypeCollectionService.Get(customChangeTypeLoadSpan);
                uxDropDownList_ChangeType.DataBind();
                uxDropDownList_ChangeType.SelectedCustomChangeType = SysConfig.Change.DefaultChangeType;

                //Set all fields to their respective values from the database
                LoadFieldValues();

                // Initialize the asset viewer.
                if (SysConfig.Asset.Enabled)
                {
                    // Tabs[1] is taken to be the assets tab by position, so reordering the tabs in
                    // the markup changes which tab is shown or hidden.
                    uxRadTabStripTop.Tabs[1].Visible = true;
                    // The asset viewer works on the change itself; on postback its CurrentAssets
                    // are copied back onto the change.
                    uxAssetViewer.AssetContainer = CurrentChange;
                }
                else
                {
                    uxRadTabStripTop.Tabs[1].Visible = false;
                }
            }
            else
            {
                // Each postback is a separate request, so the override and view checks run again
                // before any posted value is applied.
                if (!(CurrentRepProxyService.AllowDataOverride) || (!HasChangeViewPermisson(CurrentChange.Identifier)))
                {
                    DenyPermission();
                }

                //set the new assets

                CurrentChange.Assets = uxAssetViewer.CurrentAssets;

                // Only set the category on the change object if the field is enabled.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // A new Category is built from the selected identifier, replacing the loaded
                    // category object.
                    CurrentChange.Category = new Category(uxCategorySelect.CategoryID);
                }

                // The customer comes from the hidden customer id; an empty or non-numeric value
                // gives a Customer with identifier 0.
                CurrentChange.Customer = new Customer(GetIntFieldValue(uxHiddenField_CustomerId.Value));
                // Priority is always copied; impact and urgency are copied only when mapping is
                // enabled, otherwise the loaded values stay.
                CurrentChange.Priority = uxUIP_Select.PriorityValue;

                if (SysConfig.Incident.Features.MappingEnabled)
                {
                    CurrentChange.Impact = uxUIP_Select.ImpactValue;
                    CurrentChange.Urgency = uxUIP_Select.UrgencyValue;
                }

                // These assignments run in Page_Load, before the click handlers, so
                // btnSubmit_Click saves the edited status, text and HTML rather than the stored
                // values.
                CurrentChange.Status = ddlStatus.SelectedChangeStatus;
                CurrentChange.Reason = txtReason.Text;
                CurrentChange.Description = radIssueDescription.Html;
                CurrentChange.Results = radIssueResults.Html;

                CurrentChange.ChangeType = uxDropDownList_ChangeType.SelectedCustomChangeType;

                // The customer text boxes are refilled only when the customer built from the
                // hidden id is an existing record whose data is loaded.
                if (!CurrentChange.Customer.IsNew && CurrentChange.Customer.LoadSpan.State == LoadSpanState.Loaded)
                {
                    LoadCustomerFieldValues();
                }

                // Only set the category identifier if the field is enabled.
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // Re-syncs the category control with the change so it renders the selection
                    // just applied.
                    uxCategorySelect.CategoryID = CurrentChange.Category.Identifier;
                    uxCategorySelect.SourceEntityID = CurrentChange.Identifier;
                }

            }

            
            // The menu is cleared and rebuilt on every request, first load and postback alike.
            initMenu();

            //initialize ckeckbox control with sensative enum data
            uxHistoryOptionsChkList.Items[0].Value = ((int)HistoryTypes.RepWorkHistory).ToString();
            uxHistoryOptionsChkList.Items[1].Value = ((int)HistoryTypes.CustomerWorkHistory).ToString();

            if (!SysConfig.Incident.CustWorkHistory.Enabled)
            {
                // Hidden only by an inline style, so the item is still in the list and is counted
                // if selected.
                uxHistoryOptionsChkList.Items[1].Attributes.Add("style", "display:none");
            }


            uxHistoryViewer.EntityType = SupportedHistoryEntities.Change;


            // History is reloaded on every request from the current checkbox state and the change
            // number.
            RefreshHistory();
        }

        /// <summary>
        /// Copies the stored change into the form controls; it runs only on the first request.
        /// </summary>
        private void LoadFieldValues()
        {
            // General tab
            txtTicketNumber.Text = CurrentChange.Number;
            // The hidden customer id filled here is what Page_Load reads back on postback to
            // rebuild the customer.
            uxHiddenField_CustomerId.Value = CurrentChange.Customer.Identifier.ToString();
            txtReason.Text = CurrentChange.Reason;
            radIssueDescription.Html = CurrentChange.Description;
            radIssueResults.Html = CurrentChange.Results;

            //dropdowns
            ddlStatus.SelectedChangeStatus = CurrentChange.Status;
            uxUIP_Select.ImpactValue = CurrentChange.Impact;
            uxUIP_Select.UrgencyValue = CurrentChange.Urgency;
            uxUIP_Select.PriorityValue = CurrentChange.Priority;
            uxDropDownList_ChangeType.SelectedCustomChangeType = CurrentChange.ChangeType;

            // Determine whether the change has child tickets
            if (!CurrentChange.Workflow.IsNew)
            {
                // Take the root item of the workflow.
                var item = CurrentChange.Workflow.WorkflowHierarchy.Items[0];

                // the change has child tickets if it is the templated root of the workflow
                // or if its own workflow item has child items.
                var hasChildTickets = ((item.ChangeId == CurrentChange.Identifier && item.TemplateId != 0) || CurrentChange.Workflow.WorkflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(CurrentChange.Workflow.WorkflowHierarchy.Items, CurrentChange.Identifier)).ChildItems.Count > 0);
                // True when this change is the workflow's root item and was created from a
                // template (TemplateId not 0), or when its own workflow item has child items; the
                // lower-case text is what Boolean.Parse reads later.
                txtHasChildTickets.Value = hasChildTickets.ToString().ToLower();
            }
            //Load Customer fields
            LoadCustomerFieldValues();
            // Taken after the status has been selected, so the snapshot is the stored status.
            SetPreviousStatusValue();

            // Points the history viewer at the change's service contract.
            uxHistoryViewer.ServiceContractEntityIdentifier = CurrentChange.ServiceContract.Identifier;
        }

        /// <summary>
        /// A seperate route to be used by the refresh HiddenValueChanged event on login
        /// </summary>
        private void LoadCustomerFieldValues()
        {
            // Called on first load, on postback when the customer is loaded, and when the hidden
            // customer id changes; the company name comes from the change, not from the customer.
            txtCustomerName.Text = CurrentChange.Customer.DisplayName;
            txtCustomerNumber.Text = CurrentChange.Customer.CustomerID;
            txtCustomerEmail.Text = CurrentChange.Customer.EmailAddress;
            txtCustomerLocation.Text = CurrentChange.Customer.Location;
            txtCustomerDepartment.Text = CurrentChange.Customer.Department;
            txtCustomerPhone.Text = CurrentChange.Customer.Phone;
            txtCustomerCompany.Text = CurrentChange.Company.DisplayName;
        }


        /// <summary>
        /// Records the selected status's display text; btnSubmit_Click and
        /// uxButton_StatusChange_Click compare text, not identifiers.
        /// </summary>
        private void SetPreviousStatusValue()
        {
            txtPreStatus.Value = ddlStatus.SelectedItem.Text;
        }

        /// <summary>
        /// Builds the client-side menu; clearing first keeps repeated calls from adding duplicate
        /// items.
        /// </summary>
        private void initMenu()
        {
            uxRadMenu.Items.Clear();

            uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Save", "javascript:doSave(false);", true));
            uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Save and Close", "javascript:doSave(true);", true));

            // The target URL is built in the browser from the txtID hidden value, so it always
            // follows the change loaded on the server.
            uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Go To Change", "javascript:window.location.href = '../Default.aspx?ID=' + $('#txtID').val();", true));

            uxRadMenu.Items.Add(new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", true));
        }

        /// <summary>
        /// On Click event handler for the main Submit button.
        /// </summary>
        /// <param name="sender">Interface to the object whose event occured.</param>
        /// <param name="e">Arguments of the event.</param>
        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // if the change is pending approval and the user is changing the status, warn them of the repercussions
            if (!alreadyConfirmed)
            {
                //only check for approvals if they are enabled and we are dealing with a ticket awaiting approval
                if (SysConfig.Incident.Approvals.Enabled && CurrentChange.IsPendingApproval && txtPreStatus.Value != ddlStatus.SelectedItem.Text)
                {
                    //determine what type of close they are trying to perform
                    if (ddlStatus.SelectedChangeStatus.Type == ChangeStatusTypes.Closed)
                    {

                        // Both branches register under the same key, so only one warning script is
                        // emitted; the argument is true when the new status is of type Closed.
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "pendingApprovalWarning", "<script language=\"JavaScript\"> handleStatusChange(true);</script>");
                    }
                    else
                    {
                        Page.ClientScript.RegisterStartupScript(this.GetType(), "pendingApprovalWarning", "<script language=\"JavaScript\"> handleStatusChange(false);</script>");
                    }

                    //Return from the function so it doesn't complete the save.  We need the user to answer the confirm dialog first
                    return;
                }
            }



            // Stamped with server local time and the current rep before the save.
            CurrentChange.ModifiedDate = DateTime.Now;
            CurrentChange.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

            // check if the change is being closed.
            if (CurrentChange.Status.Type == ChangeStatusTypes.Closed
                && txtPreStatus.Value != ddlStatus.SelectedItem.Text
                && (!string.IsNullOrEmpty(txtHasChildTickets.Value) && Boolean.Parse(txtHasChildTickets.Value)))
            {
                // close the open child changes with the chosen resolutions
                if (txtChildTicketResolutions.Value != "<<FENVOLIA:NULL>>")
                {
                    // Skipped when the posted resolutions equal the <<FENVOLIA:NULL>> marker;
                    // otherwise the workflow is reloaded and this change's item found so its open
                    // children can be closed with those resolutions.
                    var workflow = new ChangeWorkflowHierarchy();
                    var changeWorkflow = new ChangeWorkflow(CurrentChange.Workflow.Identifier, CurrentChange.LoadSpan.Workflow);
                    workflow = changeWorkflow.WorkflowHierarchy;
                    WorkflowItem wfItem = workflow.FindItem(ChangeWorkflowService.FindItemForChange(workflow.Items, CurrentChange.Identifier));
                    ChangeService.CloseOpenChildChanges(CurrentChange, wfItem,
                        new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier),
                        changeWorkflow, txtChildTicketResolutions.Value);
                }
            }

            // Saves the edited change with "Change Data Override" as the reason text.
            ChangeService.Save(CurrentChange, "Change Data Override");

            // Save and close emits a script that closes the window; otherwise the status snapshot
            // is refreshed so the next save compares against what was just saved.
            if (Boolean.Parse(txtSaveAndClose.Value))
            {
                Page.ClientScript.RegisterStartupScript(this.GetType(), "updateDialog", "<script language=\"JavaScript\">self.close();</script>");
            }
            else
            {
                SetPreviousStatusValue();
            }
        }

        /// <summary>
        /// Event handler called once the user has confirmed a status change on a change pending approval.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void uxButton_StatusChange_Click(object sender, EventArgs e)
        {
            // Marks the confirmation as given so the btnSubmit_Click call below skips the
            // pending-approval warning and saves.
            alreadyConfirmed = true;

            // Check to see if the change is being closed

            if (CurrentChange.Status.Type == ChangeStatusTypes.Closed && txtPreStatus.Value != ddlStatus.SelectedItem.Text)
            {
                // cancel the pending approval of the change
                ChangeService.CancelApproval(CurrentChange, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier), "Approval process cancelled via data override.", false);

                // cancel the approvals of the child changes as well
                if (!string.IsNullOrEmpty(txtHasChildTickets.Value) && Boolean.Parse(txtHasChildTickets.Value) && txtChildTicketResolutions.Value != "<<FENVOLIA:NULL>>")
                {
                    // Child approvals are cancelled only when children were detected and
                    // resolutions were posted rather than the <<FENVOLIA:NULL>> marker.
                    ChangeService.CancelApprovalForChildChanges(CurrentChange);
                }
            }

            // The save runs even when the new status is not a close, so confirming any status
            // change still saves the posted values.
            btnSubmit_Click(sender, e);

        }

        /// <summary>
        /// Grants view access when the rep holds View All, or a narrower role whose condition holds
        /// against CurrentChange: assignee, author, group membership, or a shared assignee location
        /// that is not new on either side.
        /// </summary>
        private bool HasChangeViewPermisson(int problemIdentifier)
        {
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_All) ||
                ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Assigned)) && (CurrentChange.Assignee == CurrentRepProxyService.SupportRepresentative)) ||
                ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Authored)) && (CurrentChange.Author == CurrentRepProxyService.SupportRepresentative)) ||
                ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Groups)) && (CurrentRepProxyService.SupportRepresentative.Groups.Contains(CurrentChange.Group))) ||
                ((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_View_My_Location)) &&
                    CurrentChange.Assignee.Location.IsNew == false && CurrentRepProxyService.SupportRepresentative.Location.IsNew == false &&
                    CurrentChange.Assignee.Location == CurrentRepProxyService.SupportRepresentative.Location))
                {
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Redirect with endResponse true stops processing of the current request.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Returns 0 whenever Int32.Parse throws, for example on null, "", "abc" or a value beyond
        /// Int32 range.
        /// </summary>
        private int ConvertToInt32(string stringValue)
        {
            try
            {
                return Int32.Parse(stringValue);
            }
            catch
            {
                return 0;
            }
        }
        /// <summary>
        /// Sets the history filter and change number before LoadHistory, which needs both.
        /// </summary>
        protected void RefreshHistory()
        {
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityNumber = CurrentChange.Number;
            uxHistoryViewer.LoadHistory();
        }

        /// <summary>
        /// Event-handler form of the refresh, with a signature the markup can wire directly.
        /// </summary>
        protected void RefreshHistory(object sender, EventArgs e)
        {
            RefreshHistory();
        }
        protected void uxHistoryOptionsChkList_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshHistory(sender, e);
        }
        /// <summary>
        /// ORs the flag values of the checked items; none checked gives 0, and both checked give
        /// the union of the rep and customer flags.
        /// </summary>
        private HistoryTypes GetHistoryTypeSelection()
        {

            int type = 0;

            foreach (ListItem item in uxHistoryOptionsChkList.Items)
            {
                if (item.Selected)
                {
                    type = type | Convert.ToInt32(item.Value);
                }

            }

            return (HistoryTypes)type;
        }
        /// <summary>
        /// Refills the customer text boxes when the client changes the hidden customer id;
        /// Page_Load has already rebuilt the change's customer from that id.
        /// </summary>
        protected void uxHiddenField_CustomerId_ValueChanged(object sender, EventArgs e)
        {
            LoadCustomerFieldValues();
        }

        #region Web Form Designer generated code

        /// <summary>
        /// InitializeComponent runs before base.OnInit, keeping the designer's event-wiring order.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }

        #endregion
    }
}
