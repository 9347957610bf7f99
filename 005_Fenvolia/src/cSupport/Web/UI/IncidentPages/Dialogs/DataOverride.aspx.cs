/*
 * Runs the code-behind of a dialog in which a support rep with data-override rights edits an
 * incident's customer, categorization, impact, urgency, priority, status, descriptions and assets,
 * then saves them. On the first request the incident is read by the query-string ID, the rep's
 * permission is checked, and the controls are filled from it. On each postback, Page_Load reloads
 * the incident by the posted hidden ID and copies the edited control values onto it; ASP.NET runs
 * Page_Load before click handlers, so the handlers save those values. A changed status on an
 * incident pending approval first registers a client-side warning script. The save is redone
 * through uxButton_StatusChange_Click, which sets alreadyConfirmed so the warning is skipped.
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
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Exceptions;
using Fenvolia.Common.userControls;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{
    public partial class DataOverride : LicensedPageBase
    {
        private const string AUDIT_HISTORY_INITIAL_CUSTOMER = "\r\n- Customer set <b>To:</b> {0}.";
        private const string AUDIT_HISTORY_INITIAL_CATEGORY = "\r\n- Categorization set <b>To:</b> {0}.";
        private const string AUDIT_HISTORY_CUSTOMER_CHANGE = "\r\n- Customer changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_CATEGORY_CHANGE = "\r\n- Categorization changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_IMPACT_CHANGE = "\r\n- Impact changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_URGENCY_CHANGE = "\r\n- Urgency changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_PRIORITY_CHANGE = "\r\n- Priority changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_STATUS_CHANGE = "\r\n- Status changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_DESCRIPTION_CHANGE = "\r\n- Description changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_RESOLUTION_CHANGE = "\r\n- Resolution changed <b>From:</b> {0} <b>To:</b> {1}.";
        private const string AUDIT_HISTORY_INITIAL_DESCRIPTION = "\r\n- Description set <b>To:</b> {0}.";
        private const string AUDIT_HISTORY_INITIAL_SHORT_DESCRIPTION = "\r\n- Short Description set <b>To:</b> {0}.";
        private const string AUDIT_HISTORY_INITIAL_RESOLUTION = "\r\n- Resolution set <b>To:</b> {0}.";
        private const string AUDIT_HISTORY_ADD_ASSET = "\r\n- Added to Assets: {0}.";
        private const string AUDIT_HISTORY_REMOVE_ASSET = "\r\n- Removed from Assets: {0}.";

        /// <summary>
        /// Set only by uxButton_StatusChange_Click just before it calls btnSubmit_Click. A new page
        /// instance serves each request, so the flag is false again on every later postback.
        /// </summary>
        bool alreadyConfirmed;

        #region Properties

        /// <summary>
        /// Gets or sets the incident.
        /// </summary>
        /// <value>The incident.</value>
        private Incident _currentIncident;
        /// <summary>
        /// Loads the incident once per request and caches it in _currentIncident, so every later
        /// use in the same request works on the same object that btnSubmit_Click saves.
        /// </summary>
        private Incident CurrentIncident
        {
            get
            {
                if (_currentIncident == null)
                {
                    // Any failure here is published and the rep is redirected to the
                    // entry-not-found page. Because the redirect ends the response, the getter
                    // never returns null to callers after a failed load.
                    try
                    {
                        // The span starts with nothing loaded (false), and each flag below opts a
                        // field in. Fields left out are not read from storage.
                        IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);

                        loadSpan.Number.Load = true;
                        loadSpan.IssueDescription.Load = true;
                        loadSpan.IssueResolution.Load = true;
                        loadSpan.Customer.DisplayName.Load = true;
                        loadSpan.Customer.CustomerID.Load = true;
                        loadSpan.Customer.EmailAddress.Load = true;
                        loadSpan.Customer.Location.Load = true;
                        loadSpan.Customer.Department.Load = true;
                        loadSpan.Customer.Phone.Load = true;
                        loadSpan.Company.DisplayName.Load = true;
                        loadSpan.Assets.Name.Load = true;
                        loadSpan.Category.Load = true;
                        loadSpan.Status.Label.Load = true;
                        loadSpan.Status.Type.Load = true;
                        loadSpan.Priority.Load = true;
                        loadSpan.Impact.Load = true;
                        loadSpan.Urgency.Load = true;
                        loadSpan.Impact.Name.Load = true;
                        loadSpan.Urgency.Name.Load = true;
                        loadSpan.ChangeMessage.Load = true;
                        loadSpan.GeneratedDate.Load = true;
                        loadSpan.ClosedDate.Load = true;
                        loadSpan.IsPendingApproval.Load = true;
                        loadSpan.CurrentWorkflowGroup.Load = true;
                        loadSpan.Template.Load = true;
                        loadSpan.AutoRouteLevel.Load = true;
                        loadSpan.AssigneeTimelineEvents.Load = true;
                        loadSpan.CategoryTimelineEvents.Load = true;
                        loadSpan.PriorityTimelineEvents.Load = true;
                        loadSpan.StatusTimelineEvents.Load = true;
                        loadSpan.ServiceContract.Load = true;

                        if (Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
                        {
                            loadSpan.ShortDescription.Load = true;
                        }

                        if (Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled)
                        {
                            loadSpan.Impact.Load = true;
                            loadSpan.Urgency.Load = true;
                            loadSpan.Impact.Name.Load = true;
                            loadSpan.Urgency.Name.Load = true;
                        }

                        // Postbacks take the identifier from the hidden txtID written on the first
                        // load rather than from the query string. They also load the modified,
                        // closed and escalation fields, which btnSubmit_Click sets before saving.
                        if (Page.IsPostBack)
                        {
                            loadSpan.LastEscalationDate.Load = true;
                            loadSpan.CreatedDate.Load = true;
                            loadSpan.ModifiedBy.Load = true;
                            loadSpan.ModifiedDate.Load = true;
                            loadSpan.ClosedBy.Load = true;
                            loadSpan.ClosedDate.Load = true;

                            _currentIncident = IncidentService.Get(GetIntFieldValue(txtID.Value), loadSpan);
                        }
                        else
                        {
                            // A missing ID query parameter makes ToString throw, which the catch
                            // turns into the error redirect. A non-numeric ID becomes 0 through
                            // GetIntFieldValue.
                            _currentIncident = IncidentService.Get(GetIntFieldValue(Request.QueryString["ID"].ToString()), loadSpan);
                            // These hidden fields carry the incident's identity to the postback
                            // branch above, so the incident is found again without the query
                            // string.
                            txtID.Value = _currentIncident.Identifier.ToString();
                            uxHiddenField_Identifier.Value = _currentIncident.Identifier.ToString();
                            uxHiddenField_Number.Value = _currentIncident.Number;
                        }
                    }
                    catch (Exception ex)
                    {
                        FenvoliaException fenvoliaEx = new FenvoliaException("Unable to get the specified Incident", ex);
                        fenvoliaEx.AdditionalInformation.Add("IsPostBack", Page.IsPostBack.ToString());
                        if (Page.IsPostBack)
                            fenvoliaEx.AdditionalInformation.Add("Incident Identifier", txtID.Value);
                        else
                            fenvoliaEx.AdditionalInformation.Add("Incident Identifier", Request.QueryString["ID"]);
                        ExceptionManager.Publish(fenvoliaEx);
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=EntryNotFound", true);
                    }
                }
                return _currentIncident;
            }
            set
            {
                // Keeps the hidden identity fields in step with whatever incident is assigned, so
                // the next postback reloads that incident.
                _currentIncident = value;
                if (_currentIncident != null)
                {
                    txtID.Value = _currentIncident.Identifier.ToString();
                    uxHiddenField_Number.Value = _currentIncident.Number;
                    uxHiddenField_Identifier.Value = _currentIncident.Identifier.ToString();
                }
            }
        }

        #endregion Properties

        /// <summary>
        /// TryParse leaves val at 0 on failure, so "42" gives 42 while "abc", "" or null give 0,
        /// and nothing throws.
        /// </summary>
        private int GetIntFieldValue(string txtIntField)
        {
            int val = 0;
            int.TryParse(txtIntField, out val);
            return val;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Checked on the first request and again on every postback, because the posted
                // txtID could name a different incident. DenyPermission redirects and ends the
                // request.
                if (!Data.Proxy.CurrentRepProxyService.AllowDataOverride || !HasIncidentViewPermisson(CurrentIncident.Identifier))
                {
                    DenyPermission();
                }

                uxUIP_Select.ShowImpactUrgencyFields = Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled;

                if (Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled)
                {
                    uxUIP_Select.HandleLoad(CurrentIncident);

                    // An Impact or Urgency that IsNew has never been set, so the configured
                    // default mapping is shown instead.
                    uxUIP_Select.ImpactValue = CurrentIncident.Impact.IsNew ? Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Impact : CurrentIncident.Impact;
                    uxUIP_Select.UrgencyValue = CurrentIncident.Urgency.IsNew ? Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Urgency : CurrentIncident.Urgency;
                }

                uxUIP_Select.PriorityValue = CurrentIncident.Priority;

                IncidentStatusLoadSpan isLS = new IncidentStatusLoadSpan(false);
                isLS.Label.Load = true;
                isLS.Type.Load = true;
                // The status types are flags ORed together, so only Open, Suspended and Closed
                // statuses are offered. Binding happens before LoadFieldValues, which needs the
                // bound items in order to select the current status.
                ddlStatus.DataSource = IncidentStatusCollectionService.Get(isLS, Entities.IncidentStatusTypes.Open | Entities.IncidentStatusTypes.Suspended | Entities.IncidentStatusTypes.Closed, false, true);
                ddlStatus.DataBind();

                uxCategorySelect.Visible = Data.Proxy.Config.SysConfig.Incident.Categories.Enabled;

                if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                {
                    uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
                    uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;
                }

                LoadFieldValues();

                if (Data.Proxy.Config.SysConfig.Asset.Enabled)
                {
                    // Tab index 1 is taken to be the assets tab, so the tab order in the markup
                    // must stay fixed.
                    uxRadTabStripTop.Tabs[1].Visible = true;
                    uxAssetViewer.AssetContainer = CurrentIncident;
                }
                else
                {
                    uxRadTabStripTop.Tabs[1].Visible = false;
                }

                // GetHistoryTypeSelection ORs these item values together, so each item must hold
                // the integer of a HistoryTypes member.
                uxHistoryOptionsChkList.Items[0].Value = ((int)Enums.HistoryTypes.RepWorkHistory).ToString();
                uxHistoryOptionsChkList.Items[1].Value = ((int)Enums.HistoryTypes.CustomerWorkHistory).ToString();
            }
            else
            {
                if (!Data.Proxy.CurrentRepProxyService.AllowDataOverride || !HasIncidentViewPermisson(CurrentIncident.Identifier))
                {
                    DenyPermission();
                }

                // Every edited value is copied onto the incident here, before any click handler
                // runs, so btnSubmit_Click saves what the rep entered.
                CurrentIncident.Assets = uxAssetViewer.CurrentAssets;

                if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                {
                    CurrentIncident.Category = new Category(uxCategorySelect.CategoryID);
                }

                // The customer is rebuilt from the hidden customer ID alone. An empty or
                // unparsable value yields new Customer(0).
                CurrentIncident.Customer = new Customer(GetIntFieldValue(uxHiddenField_CustomerId.Value));

                if (Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled)
                {
                    CurrentIncident.Impact = uxUIP_Select.ImpactValue;
                    CurrentIncident.Urgency = uxUIP_Select.UrgencyValue;
                }
                else
                {
                    // With mapping disabled, blank Impact and Urgency objects replace any stored
                    // values, so a save clears them.
                    CurrentIncident.Impact = new Impact();
                    CurrentIncident.Urgency = new Urgency();
                }

                CurrentIncident.Priority = uxUIP_Select.PriorityValue;

                uxUIP_Select.ShowImpactUrgencyFields = Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled;

                CurrentIncident.Status = ddlStatus.SelectedIncidentStatus;
                CurrentIncident.IssueDescription = radIssueDescription.Html;
                CurrentIncident.IssueResolution = radIssueResolution.Html;
                if (Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
                {
                    CurrentIncident.ShortDescription = uxTextBox_ShortDescription.Text;
                }

                // The read-only customer boxes are refreshed only for a non-new customer whose
                // span reports Loaded; otherwise they keep their posted text.
                if (!CurrentIncident.Customer.IsNew && CurrentIncident.Customer.LoadSpan.State == Entities.LoadSpans.LoadSpanState.Loaded)
                {
                    LoadCustomerFieldValues();
                }

                if (Data.Proxy.Config.SysConfig.Incident.Categories.Enabled)
                {
                    uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
                    uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;
                }
            }

            initMenu();

            // The customer-history option is only hidden through CSS. It stays in the list, and
            // GetHistoryTypeSelection still counts it if it is checked.
            if (!Data.Proxy.Config.SysConfig.Incident.CustWorkHistory.Enabled)
            {
                uxHistoryOptionsChkList.Items[1].Attributes.Add("style", "display:none");
            }

            uxHistoryViewer.EntityType = Enums.SupportedHistoryEntities.Incident;
            RefreshHistory();
        }

        /// <summary>
        /// Fills the form on the first request only. It also writes the hidden flags and the
        /// previous-status text that the submit handlers read on later postbacks.
        /// </summary>
        private void LoadFieldValues()
        {
            bool hasChildTickets = false;
            bool isInWorkflow = false;

            using (Data.Proxy.IncidentProxyService incidentProxy = new Data.Proxy.IncidentProxyService())
            {
                // The proxy is disposed by the using block once the child-ticket query returns.
                hasChildTickets = incidentProxy.DoesIncidentHaveOpenChildren(CurrentIncident.Identifier);
            }

            isInWorkflow = IncidentRelationshipService.IsWorkflowChild(CurrentIncident) || IncidentRelationshipService.IsWorkflowParent(CurrentIncident);

            // Written as lowercase "true" or "false", which bool.Parse in btnSubmit_Click and
            // uxButton_StatusChange_Click accepts.
            txtHasChildTickets.Value = hasChildTickets.ToString().ToLower();
            txtIsInWorkflow.Value = isInWorkflow.ToString().ToLower();

            txtTicketNumber.Text = CurrentIncident.Number;
            uxHiddenField_CustomerId.Value = CurrentIncident.Customer.Identifier.ToString();

            radIssueDescription.Html = CurrentIncident.IssueDescription;
            radIssueResolution.Html = CurrentIncident.IssueResolution;

            IncidentStatusLoadSpan isLS = new IncidentStatusLoadSpan(false);
            isLS.Label.Load = true;
            isLS.Type.Load = true;

            // The status is fetched separately with its label and type, because its Type decides
            // whether the drop-down is locked.
            ddlStatus.SelectedIncidentStatus = IncidentStatusService.Get(CurrentIncident.Status.Identifier, isLS);

            // A Pending status, or a GeneratedDate still at DateTime.MinValue, disables the
            // drop-down so the status can't be changed here.
            if (ddlStatus.SelectedIncidentStatus.Type == Entities.IncidentStatusTypes.Pending || CurrentIncident.GeneratedDate == DateTime.MinValue)
            {
                ddlStatus.Enabled = false;
            }

            LoadCustomerFieldValues();

            uxtr_ShortDescription.Visible = Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled;

            if (Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
            {
                uxTextBox_ShortDescription.Text = CurrentIncident.ShortDescription;
            }

            // Must run after the status is selected, since it reads ddlStatus.SelectedItem.
            SetPreviousStatus();

            uxHistoryViewer.ServiceContractEntityIdentifier = CurrentIncident.ServiceContract.Identifier;
        }

        /// <summary>
        /// The company box shows the incident's company, not a company taken from the customer.
        /// </summary>
        private void LoadCustomerFieldValues()
        {
            txtCustomerName.Text = CurrentIncident.Customer.DisplayName;
            txtCustomerNumber.Text = CurrentIncident.Customer.CustomerID;
            txtCustomerEmail.Text = CurrentIncident.Customer.EmailAddress;
            txtCustomerLocation.Text = CurrentIncident.Customer.Location;
            txtCustomerDepartment.Text = CurrentIncident.Customer.Department;
            txtCustomerPhone.Text = CurrentIncident.Customer.Phone;
            txtCustomerCompany.Text = CurrentIncident.Company.DisplayName;
        }

        /// <summary>
        /// Stores the status label shown at load or after the last save. Later handlers compare it
        /// with the current label to detect a status change, so two statuses with the same label
        /// count as unchanged.
        /// </summary>
        private void SetPreviousStatus()
        {
            txtPreStatus.Value = ddlStatus.SelectedItem.Text;
        }

        private void initMenu()
        {
            uxRadMenu.Items.Clear();
            uxRadMenu.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save", "javascript:doSave(false);", true));
            uxRadMenu.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save and Close", "javascript:doSave(true);", true));
            uxRadMenu.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Go To Incident", "javascript:ReturnToIncident();", true));
            uxRadMenu.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", true));
        }

        protected void btnSubmit_Click(object sender, EventArgs e)
        {
            // The warning path is taken only when the submit is unconfirmed, approvals are
            // enabled, the incident is pending approval, and the status label differs from the
            // stored one. The script passes true when the new status is Closed.
            if (!alreadyConfirmed && Data.Proxy.Config.SysConfig.Incident.Approvals.Enabled && CurrentIncident.IsPendingApproval && txtPreStatus.Value != ddlStatus.SelectedItem.Text)
            {
                if (ddlStatus.SelectedIncidentStatus.Type == Entities.IncidentStatusTypes.Closed)
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "pendingApprovalWarning", "<script language=\"JavaScript\"> handleStatusChange(true);</script>");
                }
                else
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "pendingApprovalWarning", "<script language=\"JavaScript\"> handleStatusChange(false);</script>");
                }
            }
            else
            {
                // ModifiedDate uses server local time and is reused below as ClosedDate, so both
                // carry the same instant.
                CurrentIncident.ModifiedDate = DateTime.Now;
                CurrentIncident.ModifiedBy = new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);

                CurrentIncident.Status = ddlStatus.SelectedIncidentStatus;

                // Closing details apply only when the status has just changed to Closed, so
                // re-saving an already closed incident keeps its original ClosedBy and ClosedDate.
                if (CurrentIncident.Status.Type == Entities.IncidentStatusTypes.Closed && txtPreStatus.Value != ddlStatus.SelectedItem.Text)
                {
                    // Open children are closed only when the hidden flag says they exist and the
                    // resolutions field does not hold the marker string. bool.Parse throws if the
                    // flag holds anything but true or false.
                    if (bool.Parse(txtHasChildTickets.Value) && txtChildTicketResolutions.Value != "<<FENVOLIA:NULL>>")
                    {
                        using (Data.Proxy.IncidentProxyService proxy = new Data.Proxy.IncidentProxyService())
                        {
                            // Close All open child tickets, while also updating their resolution and status.
                            // Call this before saving the parent ticket inorder to maintain consistency
                            // concerning the order in which the actions take place.
                            proxy.CloseAllOpenChildIncidents(CurrentIncident.Identifier, Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, txtChildTicketResolutions.Value, CurrentIncident.Status, false);
                        }
                    }

                    //Apply closed by and closed date details
                    CurrentIncident.ClosedBy = CurrentIncident.ModifiedBy;
                    CurrentIncident.ClosedDate = CurrentIncident.ModifiedDate;
                }

                IncidentService.Save(CurrentIncident, "Incident Data Override");

                // txtSaveAndClose is set by the page's client script. "true" closes the window
                // after the save; otherwise the stored previous status is moved to the saved one
                // so the next save compares against it.
                if (bool.Parse(txtSaveAndClose.Value))
                {
                    Page.ClientScript.RegisterStartupScript(GetType(), "updateDialog", "self.close();", true);
                }
                else
                {
                    SetPreviousStatus();
                    uxAssetViewer.AssetContainer = this.CurrentIncident;
                }
            }
        }

        /// <summary>
        /// Runs the confirmed save. Setting alreadyConfirmed makes btnSubmit_Click skip the warning
        /// branch and save directly.
        /// </summary>
        protected void uxButton_StatusChange_Click(object sender, EventArgs e)
        {
            alreadyConfirmed = true;

            // CurrentIncident.Status was already replaced by the drop-down selection in Page_Load,
            // so this tests the newly chosen status, not the stored one.
            if (CurrentIncident.Status.Type == Entities.IncidentStatusTypes.Closed && txtPreStatus.Value != ddlStatus.SelectedItem.Text)
            {
                IncidentService.CancelApproval(CurrentIncident, new SupportRepresentative(Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier), "Approval process cancelled via data override.", false);

                if (bool.Parse(txtHasChildTickets.Value) && txtChildTicketResolutions.Value != "<<FENVOLIA:NULL>>")
                {
                    // Child approvals are cancelled under the same condition btnSubmit_Click uses
                    // to close the children, so both steps act on the same set of incidents.
                    IncidentService.CancelApprovalForChildIncidents(CurrentIncident);
                }
            }

            // The approval is cancelled before the save runs, so the incident is saved without the
            // pending approval.
            btnSubmit_Click(sender, e);
        }

        /// <summary>
        /// Page_Load has already replaced the customer with one built from the new hidden ID, so
        /// the boxes show that customer entity.
        /// </summary>
        protected void uxHiddenField_CustomerId_ValueChanged(object sender, EventArgs e)
        {
            LoadCustomerFieldValues();
        }

        private bool HasIncidentViewPermisson(int incidentIdentifier)
        {
            // Any one of five role checks grants access: view-all, or a view-my role paired with a
            // matching assignee, author, group or location. The location rule requires both
            // locations to be non-new, so two unset locations never count as a match.
            if (Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_All) ||
                (Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_My_Assigned) && CurrentIncident.Assignee == Data.Proxy.CurrentRepProxyService.SupportRepresentative) ||
                (Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_My_Authored) && CurrentIncident.Author == Data.Proxy.CurrentRepProxyService.SupportRepresentative) ||
                (Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_My_Groups) && Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups.Contains(CurrentIncident.Group)) ||
                (Data.Proxy.CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.Incident_View_My_Location) && !CurrentIncident.Assignee.Location.IsNew && !Data.Proxy.CurrentRepProxyService.SupportRepresentative.Location.IsNew && CurrentIncident.Assignee.Location == Data.Proxy.CurrentRepProxyService.SupportRepresentative.Location))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void DenyPermission()
        {
            // Passing true ends the response, so no code after a denied check runs.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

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

        protected void RefreshHistory()
        {
            // Re-reads the checked options on every call, so the viewer always follows the current
            // checkbox state.
            uxHistoryViewer.HistoryType = GetHistoryTypeSelection();
            uxHistoryViewer.EntityNumber = CurrentIncident.Number;
            uxHistoryViewer.LoadHistory();
        }

        protected void RefreshHistory(object sender, EventArgs e)
        {
            RefreshHistory();
        }

        protected void uxHistoryOptionsChkList_SelectedIndexChanged(object sender, EventArgs e)
        {
            RefreshHistory(sender, e);
        }

        /// <summary>
        /// ORs the values of the checked items. For example, checking both items gives
        /// RepWorkHistory | CustomerWorkHistory, and checking none gives 0. Convert.ToInt32 throws
        /// if an item value is not numeric.
        /// </summary>
        private Enums.HistoryTypes GetHistoryTypeSelection()
        {
            int selection = 0;
            foreach (ListItem item in uxHistoryOptionsChkList.Items)
            {
                if (item.Selected)
                {
                    selection = selection | (Convert.ToInt32(item.Value));
                }
            }

            return (Enums.HistoryTypes)selection;
        }
    }
}
