/*
 * Builds the incident page's state on each request. Page_Load reads the rep's view permissions and
 * the custom number label, then handles either a postback or a first load. It then applies an
 * optional parent incident from the query string and ends with InitializeUI. InitializeUI chooses
 * the closed, pending-approval or open layout and fills the date, assignee, service contract and
 * timeline controls. It also calls LoadOthersToNotify when that feature is on.
 * PreviousEffectiveSla and AllowEdit are computed lazily from stored incident data and cached in
 * fields, so later reads reuse the first result.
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
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Telerik.Web.UI;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    public partial class IncidentPage : LicensedPageBase
    {
        #region Properties

        /// <summary>
        /// SLA stored on the incident named by uxHiddenField_Identifier, or an empty
        /// ServiceLevelAgreement when the incident or its SLA is unsaved; the setter can replace or
        /// clear the cached value.
        /// </summary>
        private ServiceLevelAgreement PreviousEffectiveSla
        {
            get
            {
                // Any non-null value, including the empty fallback, is cached, so the lookup runs
                // only on the first read after the field is null.
                if (_previousEffectiveSla == null)
                {
                    Incident previousIncident = null;
                    // The span loads nothing by default except every EffectiveSla property,
                    // keeping the fetch to what the check below reads.
                    IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
                    loadSpan.EffectiveSla.LoadAllProperties();
                    // int.Parse throws if the hidden field is empty or not numeric, so the field
                    // must hold an integer before this getter is read.
                    int id = int.Parse(uxHiddenField_Identifier.Value);
                    // Id 0 means no saved incident, so a local Incident is built instead of asking
                    // IncidentService for a record.
                    if (id == 0)
                    {
                        previousIncident = new Incident(id, loadSpan);
                    }
                    else
                    {
                        previousIncident = IncidentService.Get(id, loadSpan);
                    }
                    // Both the incident and its SLA must be saved; for id 0 the constructed
                    // incident is expected to be new, which sends it to the empty fallback.
                    if (!previousIncident.IsNew && !previousIncident.EffectiveSla.IsNew)
                    {
                        _previousEffectiveSla = previousIncident.EffectiveSla;
                    }
                    else
                    {
                        _previousEffectiveSla = new ServiceLevelAgreement();
                    }
                }
                return _previousEffectiveSla;
            }
            set
            {
                _previousEffectiveSla = value;
            }
        }

        /// <summary>
        /// Plain accessor over _hasAdditionalCustomers with no lazy loading or checks.
        /// </summary>
        private bool HasAdditionalCustomers
        {
            get
            {
                return _hasAdditionalCustomers;
            }
            set
            {
                _hasAdditionalCustomers = value;
            }
        }

        /// <summary>
        /// Result is computed once and cached through allowEditLoaded.
        /// </summary>
        private bool AllowEdit
        {
            get
            {
                if (!allowEditLoaded)
                {
                    // A saved incident's stored group, not the posted group field, is checked
                    // below; a new incident has only the field.
                    Group group = CurrentIncident.IsNew ? new Group(GetIntFieldValue(uxHiddenField_GroupId)) : IncidentService.Get(CurrentIncident.Identifier, new IncidentLoadSpan(false) { Group = { Load = true } }).Group;

                    // Denied when the status is Closed. Otherwise denied only when the rep
                    // lacks Incident_Edit_All and every scoped role fails: assigned (previous
                    // assignee), authored, group, or location. Holding Incident_Edit_All skips
                    // all scope checks. For location, an unsaved location on either side counts as
                    // no match, so two reps without a location never match.
                    if (PreviousStatus.Type == IncidentStatusTypes.Closed ||
                        (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All) &&
                        (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Assigned)
                        || (CurrentIncident.PreviousAssignee != CurrentRepProxyService.SupportRepresentative))
                        && (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Authored)
                        || (CurrentIncident.Author != CurrentRepProxyService.SupportRepresentative))
                        && (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Groups) ||
                        !CurrentRepProxyService.SupportRepresentative.Groups.Contains(group))
                        && (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Location)
                        || (CurrentIncident.PreviousAssignee.Location.IsNew
                        || CurrentRepProxyService.SupportRepresentative.Location.IsNew
                        || CurrentIncident.PreviousAssignee.Location != CurrentRepProxyService.SupportRepresentative.Location))))
                    {
                        // This branch only ever sets false; when access is not denied, _allowEdit
                        // keeps whatever value it already held. Example: a rep with only
                        // Incident_Edit_My_Authored who wrote an open incident makes the authored
                        // clause false, so the whole condition is false and nothing changes here.
                        _allowEdit = false;
                    }

                    // Set whether or not access was denied, so the group fetch and role checks do
                    // not repeat on later reads.
                    allowEditLoaded = true;
                }

                return _allowEdit;
            }
        }

        public bool IsFirefoxOrSafari
        {
            get
            {
                // Lower-casing the browser name makes the match case-insensitive, and Contains
                // accepts any name that includes either word.
                return (Request.Browser.Browser.ToLower().Contains("firefox") ||
                            Request.Browser.Browser.ToLower().Contains("safari"));
            }
        }

        #endregion Properties

        #region Page Events

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Permission flags are captured before any branch below, so the postback and
            // first-load handlers can read them.
            m_ViewMyAssignedIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Assigned);
            m_ViewMyAuthoredIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Authored);
            m_ViewMyGroupsIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Groups);
            m_ViewMyLocationIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_My_Location);
            m_ViewAllIncidents = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_View_All);
            m_ViewCustomers = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_View);
            m_ViewAssets = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_View);

            // Config record 1 supplies the custom label; the visible label gets a trailing colon,
            // while the hidden field keeps the bare text.
            customNumberConfig = IncidentCustomNumberConfigService.Get(1, new IncidentCustomNumberConfigLoadSpan(true));

            uxLabelAlternateNumber.Text = customNumberConfig.CustomLabel + ":";
            uxHiddenField_AltNumberLabel.Value = customNumberConfig.CustomLabel;

            // Runs before HandlePostBack or HandleLoad, so configuration-driven UI is in place
            // before incident data is applied.
            UpdateUIFromConfig();

            uxHistoryViewer.EntityType = SupportedHistoryEntities.Incident;

            if (Page.IsPostBack)
            {
                HandlePostBack();
                // The key "resizeincident" lets ASP.NET register the script only once per page,
                // and the final true wraps the call in script tags.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "resizeincident", "resizeIncident();", true);
            }
            else
            {
                HandleLoad();

                // IE6 tabs are switched to .gif images; ChangeExtension replaces only the
                // extension, so "tab.png" becomes "tab.gif".
                if (Request.Browser.Type == "IE6")
                {
                    foreach (RadTab tab in uxRadTabStrip.Tabs)
                    {
                        tab.ImageUrl = System.IO.Path.ChangeExtension(tab.ImageUrl, ".gif");
                    }
                }
            }

            int parentId = 0;
            // A non-numeric or missing ParentID leaves Parent unchanged, but a parsed value of 0
            // still sets a parent of new Incident(0).
            if (int.TryParse(Request.QueryString["ParentID"], out parentId))
            {
                CurrentIncident.Parent = new Incident(parentId);
            }

            // Runs last so the UI reflects the incident as left by the load or postback handling
            // and the parent assignment.
            InitializeUI();
        }

        private void InitializeUI()
        {
            LoadCustomFields();
            // Attachments start editable on every request; the layout loaders below run after this
            // line.
            uxWorkItemAttachments.m_ReadOnly = false;

            // A closed incident takes precedence over approval state. A new incident gets neither the
            // open nor the closed UI.
            if (PreviousStatus.Type == IncidentStatusTypes.Closed)
            {
                LoadClosedIncidentUI();
            }
            else if (!CurrentIncident.IsNew)
            {
                if (SysConfig.Incident.Approvals.Enabled && CurrentIncident.IsPendingApproval)
                {
                    LoadPendignApproverUI();
                }
                else
                {
                    LoadOpenIncidentUI();
                }
            }

            if (SysConfig.Global.OthersToNotifyEnabled)
            {
                LoadOthersToNotify();
            }

            // Associated configuration items are copied only on the first load of a saved
            // incident, so values posted back are not overwritten.
            if (SysConfig.Global.UseCMDB && !IsPostBack && !CurrentIncident.IsNew)
            {
                uxAssociatedConfigurationItems.CurrentConfigurationItems = CurrentIncident.AssociatedConfigurationItems;
            }

            InitMenus();

            // The problem number from the query string is stored as given, with no parsing or
            // checks.
            if (Request.QueryString["ProblemNumber"] != null)
            {
                txtCreatedFromProblemNumber.Value = Request.QueryString["ProblemNumber"];
            }

            uxDateInfo.DateOpened = CurrentIncident.CreatedDate;
            // An unsaved Author is shown as "Customer" rather than a rep's display name.
            uxDateInfo.OpenedBy = CurrentIncident.Author.IsNew ? "Customer" : CurrentIncident.Author.DisplayName;
            // Only EndUserDesktop, Email and Schedule have their own text; every other source, and
            // any value added later, shows "Direct Entry".
            uxDateInfo.OpenedVia = CurrentIncident.Source == IncidentSource.EndUserDesktop ? "End User Desktop" :
                                    CurrentIncident.Source == IncidentSource.Email ? "Email" :
                                    CurrentIncident.Source == IncidentSource.Schedule ? "Schedule" :
                                    "Direct Entry";
            // Schedule is the only source paired with "from"; all others use "via".
            uxDateInfo.OpenedVerb = CurrentIncident.Source == IncidentSource.Schedule ? "from" : "via";

            // Modification details appear only for saved incidents; an unsaved ModifiedBy is shown
            // as "System".
            if (!CurrentIncident.IsNew)
            {
                uxDateInfo.DateModified = CurrentIncident.ModifiedDate;
                uxDateInfo.ModifiedBy = CurrentIncident.ModifiedBy.IsNew ? "System" : CurrentIncident.ModifiedBy.DisplayName;
            }

            // Closed date and closer are set even for open incidents, so the date control receives
            // whatever the incident holds.
            uxDateInfo.DateClosed = CurrentIncident.ClosedDate;
            uxDateInfo.ClosedBy = CurrentIncident.ClosedBy.DisplayName;
            // Called after every date field is assigned, so the control renders the complete set.
            uxDateInfo.RefreshFields();

            uxAssigneeInfo.GroupName = CurrentIncident.Group.Name;
            uxAssigneeInfo.Assignee = CurrentIncident.Assignee;
            uxAssigneeInfo.EmailLinksEnabled = !CurrentIncident.IsNew;
            uxAssigneeInfo.ServiceLevelAgreement = CurrentIncident.EffectiveSla;
            uxAssigneeInfo.WorkItem = CurrentIncident;
            uxAssigneeInfo.Category = CurrentIncident.Category;

            uxWorkItemAttachments.UpdateAttachments();

            // The service contract controls are hidden unless both UseServiceContracts and
            // ServiceContract.UseWithIncidents are enabled.
            if (!SysConfig.Global.UseServiceContracts || 
                !SysConfig.ServiceContract.UseWithIncidents ||
                !SysConfig.Global.UseServiceContracts)
            {
                uxServiceContractInfo.Visible = false;
                uxTableRow_ServiceContractNotification.Visible = false;
            }
            else
            {
                uxServiceContractInfo.WorkItem = CurrentIncident;

                if (CurrentIncident.ServiceContract.IsNew)
                {
                    uxTableRow_ServiceContractNotification.Visible = false;
                }
                else
                {
                    // The notification row shows only when the current time, converted to the
                    // rep's time zone, falls outside the contract's business hours.
                    uxTableRow_ServiceContractNotification.Visible = !(ServiceLevelAgreementService.IsDateInsideBusinessHours(SchedulingService.ConvertDateToRepTimeZone(DateTime.Now, CurrentRepProxyService.SupportRepresentative), CurrentIncident.ServiceContract));
                }
            }

            // The timeline opens in a new window, and the trailing return false stops the link
            // from posting back. Colons in the formatted created date become "|" before the date
            // is put in the query string.
            uxLinkButton_ViewTimeline.OnClientClick = string.Format("window.open('../common/pages/Timeline.aspx?WorkItemId={0}&WorkItemNumber={1}&EntityType={2}&HistoryType={3}&InitialDateTime={4}'); return false;",
               CurrentIncident.Identifier, CurrentIncident.Number, (int)Fenvolia.cSupport.Enums.SupportedHistoryEntities.Incident, (int)GetHistoryTypeSelection(), DateFormatter.FormatDate(CurrentIncident.CreatedDate).Replace(":", "|"));

        }

        /// <summary>
        /// Load spans keep the lookups to name, email and company name. Add and remove links appear
        /// only in local-members mode, for an incident not pending approval, when the rep may edit
        /// it or is creating it with Incident_Create_New.
        /// </summary>
        private void LoadOthersToNotify()
        {
            // Both spans start from false, so only the fields switched on below are loaded.
            CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
            customerLoadSpan.FirstName.Load = true;
            customerLoadSpan.LastName.Load = true;
            customerLoadSpan.EmailAddress.Load = true;
            customerLoadSpan.Company.Name.Load = true;

            SupportRepresentativeLoadSpan repLoadSpan = new SupportRepresentativeLoadSpan(false);
            repLoadSpan.FirstName.Load = true;
            repLoadSpan.LastName.Load = true;
            repLoadSpan.EmailAddress.Load = true;

            // Local-members mode and no pending approval are both required before the edit rights
            // are checked; otherwise the links are always hidden.
            if (uxOthersToNotify_Incident.ShowLocalMembersOnly && !CurrentIncident.IsPendingApproval)
            {
                // AllowEdit is read only when both earlier conditions hold, so its cached lookup
                // may not run in this method.
                if (AllowEdit || (CurrentIncident.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New)))
                {
                    uxOthersToNotify_Incident.ShowAddRemoveLinks = true;
                }
                else
                {
                    uxOthersToNotify_Incident.ShowAddRemoveLinks = false;
                }
            }
            else
            {
                uxOthersToNotify_Incident.ShowAddRemoveLinks = false;
            }

            // On postback the candidate lists are rebuilt only in all-members mode, because
            // local-members mode uses the current selections alone.
            if (IsPostBack)
            {
                if (!uxOthersToNotify_Incident.ShowLocalMembersOnly)
                {
                    // Candidates start from the rep's current selections and then gain the
                    // customer/company and category matches.
                    CustomerCollection mergedCustomers = new CustomerCollection();
                    mergedCustomers.Merge(uxOthersToNotify_Incident.CurrentOTN);

                    SupportRepresentativeCollection mergedReps = new SupportRepresentativeCollection();
                    mergedReps.Merge(uxOthersToNotify_Incident.CurrentRepsOTN);

                    int customerId = 0;
                    int companyId = 0;
                    // A missing or non-numeric hidden value is swallowed and leaves the id at 0.
                    try
                    {
                        customerId = Int32.Parse(uxHiddenField_CustomerId.Value);
                    }
                    catch
                    {
                    }

                    try
                    {
                        companyId = Int32.Parse(uxHiddenField_CompanyId.Value);
                    }
                    catch
                    {
                    }

                    // Customer and company lookups need a positive customer id; companyId may
                    // still be 0 and is passed as new Company(0).
                    if (customerId > 0)
                    {
                        mergedCustomers.Merge(CustomerCollectionService.GetAllOthersToNotify(new Customer(customerId), new Company(companyId), customerLoadSpan));
                        mergedReps.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(new Customer(customerId), new Company(companyId), repLoadSpan));

                    }

                    int categoryId = 0;
                    // Any exception while reading the category is swallowed, so categoryId stays 0
                    // and the category lookups are skipped.
                    try
                    {
                        categoryId = uxCategorySelect.CategoryID;
                    }
                    catch { }

                    if (categoryId > 0)
                    {
                        mergedCustomers.Merge(CustomerCollectionService.GetAllOthersToNotify(new Category(categoryId), customerLoadSpan));
                        mergedReps.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(new Category(categoryId), repLoadSpan));
                    }


                    // Both merged collections are handed to the control as the full list of
                    // available recipients.
                    uxOthersToNotify_Incident.AllOTN = mergedCustomers;
                    uxOthersToNotify_Incident.AllOTNReps = mergedReps;
                }
            }
            else
            {
                // On first load, the current selections and customer/company matches are merged
                // the same way as on postback.
                CustomerCollection mergedCustomers = new CustomerCollection();
                mergedCustomers.Merge(uxOthersToNotify_Incident.CurrentOTN);

                SupportRepresentativeCollection mergedReps = new SupportRepresentativeCollection();
                mergedReps.Merge(uxOthersToNotify_Incident.CurrentRepsOTN);

                int customerId = 0;
                int companyId = 0;
                try
                {
                    customerId = Int32.Parse(uxHiddenField_CustomerId.Value);
                }
                catch
                {
                }

                try
                {
                    companyId = Int32.Parse(uxHiddenField_CompanyId.Value);
                }
                catch
                {
                }

                if (customerId > 0)
                {
                    mergedCustomers.Merge(CustomerCollectionService.GetAllOthersToNotify(new Customer(customerId), new Company(companyId), customerLoadSpan));
                    mergedReps.Merge(SupportRepresentativeCollectionService.GetAllOthersToNotify(new Customer(customerId), new Company(companyId), repLoadSpan));
                }

                // Saved incidents load their stored recipients into the control's current
                // selections; new incidents keep whatever the control already holds.
                if (!CurrentIncident.IsNew)
                {
                    uxOthersToNotify_Incident.CurrentOTN = CustomerCollectionService.GetOthersToNotify(CurrentIncident, customerLoadSpan);
                    uxOthersToNotify_Incident.CurrentRepsOTN = SupportRepresentativeCollectionService.GetOthersToNotify(CurrentIncident, repLoadSpan);
                }
            }
        }



        #endregion Page Events

    }
}
