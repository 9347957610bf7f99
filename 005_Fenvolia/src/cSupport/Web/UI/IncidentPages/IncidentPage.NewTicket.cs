/*
 * Prepares the page and the in-memory incident when a user starts a new ticket. It first checks
 * that the current representative may create incidents. It then reads at most one source work item
 * from the query string (problem, change, purchase or knowledge entry, tested in that order) and
 * copies its text, category and links into CurrentIncident and the page controls. After that it
 * fills in the new incident's identity, customer, status, priority, dates, owner and author. It
 * ends by queuing creation entries in the history queues and writing them out. Most values are set
 * both on CurrentIncident and in a hidden field, so the rendered form carries the same data as the
 * entity.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using AjaxControlToolkit;
using Telerik.Web.UI;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Services;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
    /// <summary>
    /// This partial class contains the initializer method that is called when
    /// the user creates a new incident.
    /// </summary>
    public partial class IncidentPage : LicensedPageBase
    {
        #region Init New Incident and SetupPage Methods

        /// <summary>
        ///     Sets up the new incident page based on the requested work item type (None, Problem, Change, Purchase, KnowledgeEntry)
        /// </summary>
        void InitNewTicket()
        {
            // check for incident create
            if(!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
                DenyPermission();

            // The two ids stay 0 unless the problem or change branch runs, and the priority,
            // impact and urgency choice below tests them to decide between config defaults and the
            // related item's values. The three entity objects are created up front so the IsNew
            // tests near the end can run even when their branch is skipped.
            int relatedProblemId = 0;
            Problem relatedProblemEntity = new Problem();
            int relatedChangeId = 0;
            Change relatedChangeEntity = new Change();
            Purchase relatedPurchaseEntity = new Purchase();

            // Only the first non-null value is used, in the order problem, change, purchase,
            // knowledge entry. For example, a request with both ProblemID and ChangeID takes the
            // problem branch and ignores the change.
            string problemID = Request.QueryString["ProblemID"];
            string changeID = Request.QueryString["ChangeID"];
            string purchaseID = Request.QueryString["PurchaseID"];
            string kbaseID = Request.QueryString["KbaseID"];

            if(problemID != null) // incident is of type problem
            {
                // Int32.Parse throws for text that is not a whole number in range, so a malformed
                // ProblemID stops page setup here.
                relatedProblemId = Int32.Parse(problemID);

                // The span is built with false and then enables only the listed fields. Priority,
                // Impact and Urgency are included because they are read after the branch ends.
                ProblemLoadSpan loadSpan = new ProblemLoadSpan(false);
                loadSpan.Number.Load = true;
                loadSpan.ShortDescription.Load = true;
                loadSpan.LongDescription.Load = true;
                loadSpan.WorkAround.Load = true;
                loadSpan.Priority.Load = true;
                loadSpan.Category.Load = true;
                loadSpan.CreatedDate.Load = true;
                loadSpan.Status.Label.Load = true;
                loadSpan.Assignee.DisplayName.Load = true;
                loadSpan.SourceIncident.Load = true;
                loadSpan.SourcePurchase.Load = true;
                loadSpan.Impact.Name.Load = true;
                loadSpan.Urgency.Name.Load = true;

                relatedProblemEntity = cSupport.Services.ProblemService.Get(relatedProblemId, loadSpan);

                // The incident's short description is copied only when the feature is on. The
                // issue description below is filled either way.
                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
                    CurrentIncident.ShortDescription = relatedProblemEntity.ShortDescription;

                CurrentIncident.IssueDescription = relatedProblemEntity.ShortDescription;

                // The description becomes the short text, two line breaks, then the long text,
                // e.g. "Printer down" and "Toner empty" give "Printer down<br /><br />Toner
                // empty". The test compares only against string.Empty, and string.Format renders a
                // null argument as empty text.
                if (relatedProblemEntity.LongDescription != string.Empty)
                    CurrentIncident.IssueDescription = string.Format("{0}<br /><br />{1}", CurrentIncident.IssueDescription, relatedProblemEntity.LongDescription);

                CurrentIncident.IssueResolution = relatedProblemEntity.WorkAround;

                // The editors show the HTML, and the hidden "Disabled" fields keep a copy of the
                // same text.
                uxFenvoliaEditor_Description.Html = CurrentIncident.IssueDescription;
                uxFenvoliaEditor_Resolution.Html = CurrentIncident.IssueResolution;

                uxHiddenField_DisabledDescription.Value = CurrentIncident.IssueDescription;
                uxHiddenField_DisabledResolution.Value = CurrentIncident.IssueResolution;

                // The service contract id comes from the incident's own ServiceContract, not from
                // the problem.
                uxHiddenField_ServiceContractId.Value = CurrentIncident.ServiceContract.Identifier.ToString();

                // The incident gets a new Category object carrying only the problem's category id.
                // The selector is also given the incident's identifier as its source entity.
                CurrentIncident.Category = new Category(relatedProblemEntity.Category.Identifier);
                uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
                uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;

                // if the category table is enabled perform category check
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // if the current category is not accessible by one of the support reps groups
                    if (!CategoryService.CanGroupsAccessCategory(CurrentIncident.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative) &&
                        CurrentIncident.Assignee.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier)
                    {
                        // Access is denied only when none of the rep's groups can use the category
                        // and the rep is not the assignee. The assignee is assigned later in this
                        // method, so this test sees whatever assignee CurrentIncident already
                        // holds.
                        DenyCategoryAccess();
                    }
                }

                // Links the problem to the incident and stores its id in the page field used for
                // that link.
                CurrentIncident.RelatedProblem.Add(relatedProblemEntity);

                txtProblemIdFromCategory.Value = relatedProblemEntity.Identifier.ToString();

            }
            else if (changeID != null) // incident is of type change
            {
                // The change branch mirrors the problem branch. Reason serves as the short
                // description and the first part of the description, Description is appended, and
                // Results becomes the resolution.
                relatedChangeId = Int32.Parse(changeID);

                ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
                loadSpan.Number.Load = true;
                loadSpan.Description.Load = true;
                loadSpan.Results.Load = true;
                loadSpan.Reason.Load = true;
                loadSpan.Priority.Load = true;
                loadSpan.Category.Load = true;
                loadSpan.Customer.Load = true;
                loadSpan.CreatedDate.Load = true;
                loadSpan.Status.Label.Load = true;
                loadSpan.Assignee.DisplayName.Load = true;
                loadSpan.SourceIncident.Load = true;
                loadSpan.SourcePurchase.Load = true;
                loadSpan.Impact.Name.Load = true;
                loadSpan.Urgency.Name.Load = true;

                relatedChangeEntity = cSupport.Services.ChangeService.Get(relatedChangeId, loadSpan);

                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
                    CurrentIncident.ShortDescription = relatedChangeEntity.Reason;

                CurrentIncident.IssueDescription = relatedChangeEntity.Reason;

                if (relatedChangeEntity.Description != string.Empty)
                    CurrentIncident.IssueDescription = string.Format("{0}<br /><br />{1}", CurrentIncident.IssueDescription, relatedChangeEntity.Description);

                CurrentIncident.IssueResolution = relatedChangeEntity.Results;

                uxFenvoliaEditor_Description.Html = CurrentIncident.IssueDescription;
                uxFenvoliaEditor_Resolution.Html = CurrentIncident.IssueResolution;

                uxHiddenField_DisabledDescription.Value = CurrentIncident.IssueDescription;
                uxHiddenField_DisabledResolution.Value = CurrentIncident.IssueResolution;

                // The customer is copied only when the change has one that is not new. It can then
                // feed the customer block below, which falls back to CurrentIncident.Customer when
                // the query string supplies no usable id.
                if (!relatedChangeEntity.Customer.IsNew)
                    CurrentIncident.Customer = new Customer(relatedChangeEntity.Customer.Identifier);

                CurrentIncident.Category = new Category(relatedChangeEntity.Category.Identifier);
                uxCategorySelect.CategoryID = CurrentIncident.Category.Identifier;
                uxCategorySelect.SourceEntityID = CurrentIncident.Identifier;

                // if the category table is enabled perform category check
                if (SysConfig.Incident.Categories.Enabled)
                {
                    // if the current category is not accessible by one of the support reps groups
                    if (!CategoryService.CanGroupsAccessCategory(CurrentIncident.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative) &&
                        CurrentIncident.Assignee.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier)
                    {
                        DenyCategoryAccess();
                    }
                }

                // Links the change to the incident. The hidden field holds this single change id.
                CurrentIncident.AssociatedChanges.Add(relatedChangeEntity);

                uxHiddenField_AssociatedChangeIds.Value = relatedChangeEntity.Identifier.ToString();

            }
            else if (purchaseID != null) // incident is of type purchase
            {
                // The purchase branch sets no resolution, category, customer or priority source.
                // Priority, impact and urgency therefore fall back to config defaults for
                // purchases.
                int id = Int32.Parse(purchaseID);

                PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
                loadSpan.Number.Load = true;
                loadSpan.ShortDescription.Load = true;
                loadSpan.Comments.Load = true;
                loadSpan.CreatedDate.Load = true;
                loadSpan.Status.Label.Load = true;
                loadSpan.IsPendingApproval.Load = true;
                loadSpan.ApprovalState.Load = true;
                loadSpan.SourceIncident.Load = true;
                loadSpan.CustomerRecipient.Load = true;

                relatedPurchaseEntity = cSupport.Services.PurchaseService.Get(id, loadSpan);

                if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.ShortDescriptionEnabled)
                    CurrentIncident.ShortDescription = relatedPurchaseEntity.ShortDescription;

                CurrentIncident.IssueDescription = relatedPurchaseEntity.ShortDescription;

                // Comments are appended after two line breaks, the same way long descriptions are
                // for problems.
                if (relatedPurchaseEntity.Comments != string.Empty)
                    CurrentIncident.IssueDescription = string.Format("{0}<br /><br />{1}", CurrentIncident.IssueDescription, relatedPurchaseEntity.Comments);

                uxFenvoliaEditor_Description.Html = CurrentIncident.IssueDescription;

                uxHiddenField_DisabledDescription.Value = CurrentIncident.IssueDescription;

                // Links the purchase to the incident and puts its id in the hidden purchase list.
                CurrentIncident.AssociatedPurchases.Add(relatedPurchaseEntity);
                uxHiddenField_AssociatedPurchaseIds.Value = relatedPurchaseEntity.Identifier.ToString();

            }
            else if (kbaseID != null) // incident is being created from a knowledge base entry
            {
                // The knowledge entry branch fills only the two editors and, when categories are
                // enabled, the category selector. It sets nothing on CurrentIncident and adds no
                // link.
                int id = Int32.Parse(kbaseID);

                KnowledgeEntryLoadSpan loadSpan = new KnowledgeEntryLoadSpan(false);
                loadSpan.Problem.Load = true;
                loadSpan.Resolution.Load = true;
                loadSpan.Category.Load = true;

                KnowledgeEntry kbaseEntry = cSupport.Services.KnowledgeEntryService.Get(id, loadSpan);

                uxFenvoliaEditor_Description.Html = kbaseEntry.Problem;
                uxFenvoliaEditor_Resolution.Html = kbaseEntry.Resolution;

                // if the category table is enabled set the category
                if (SysConfig.Incident.Categories.Enabled)
                    uxCategorySelect.CategoryID = kbaseEntry.Category.Identifier;
            }

            // A fresh Guid is generated on every run of this method and kept in a hidden field
            // below.
            CurrentIncident.Guid = System.Guid.NewGuid();
            // The custom number is shown only when custom numbering is enabled and set to
            // auto-generate, and it appears in a read-only label.
            if (customNumberConfig.Enable && customNumberConfig.AutoGenerate)
            {
                uxLabelAlternateNumberReadOnly.Text = IncidentCustomNumberConfigService.GetIncidentCustomNumber();
            }

            uxHiddenField_Guid.Value = CurrentIncident.Guid.ToString();

            // The generated number is written to the incident, the visible label, a hidden field
            // and the category selector.
            CurrentIncident.Number = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();
            uxLabel_Number.Text = CurrentIncident.Number;
            uxHiddenField_Number.Value = CurrentIncident.Number;
            uxCategorySelect.SourceEntityNumber = CurrentIncident.Number;

            // if a customer was passed in via querystring or was set in the new incident custom action (which sets it on the incident entity) we want to populate the page with the customer info
            int custID;
            // If TryParse fails, custID is 0. The block then runs only if the incident already has
            // a non-new customer, whose id replaces the 0. For example, CustomerID=abc with a
            // customer copied from a change loads that customer, while CustomerID=42 loads 42 even
            // if a change set another customer.
            if (int.TryParse(Request.QueryString[CUSTOMER_ID_QUERY_STRING], out custID) || !CurrentIncident.Customer.IsNew)
            {
                if (custID == 0)
                {
                    custID = CurrentIncident.Customer.Identifier;
                }

                // The customer is reloaded with its current load span. Its company, when not new,
                // is set with the incident's company load span, and this happens before
                // LoadCustomerFieldValues runs.
                CurrentIncident.Customer = CustomerService.Get(custID, CurrentIncident.Customer.LoadSpan);
                uxHiddenField_CustomerId.Value = CurrentIncident.Customer.Identifier.ToString();

                if (!CurrentIncident.Customer.Company.IsNew)
                    CurrentIncident.Company = new Company(CurrentIncident.Customer.Company.Identifier, CurrentIncident.Company.LoadSpan);

                LoadCustomerFieldValues();

                // if assets enabled, and the auto asset prompt is enabled show the asset lookup prompt
                if (SysConfig.Asset.Enabled && SysConfig.Incident.Features.AutoAssetPrompt)
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "promptForAsset", "autoAssetPrompt();", true);

                if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
                {
                    // The entity type is passed as its integer value, so the script receives a
                    // number, not an enum name.
                    ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "promptForServiceContract", string.Format("WorkItem.selectNewServiceContract({0});", (int)EntityTypes.Incident), true);

                    //this line is required in asp.net version new incidents.
                    uxServiceContractInfo.Enabled = true;
                }
            }
            else
            {
                // With no customer, the optional prompt opens customer selection, and the email is
                // shown as a plain label instead of a link button.
                if (SysConfig.Incident.Features.AutoCustomerPrompt)
                    ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "selectCustomerJS", "WorkItem.selectCustomer('incident', 'true');", true);

                uxLabel_CustomerEmail.Visible = true;
                uxLinkButton_CustomerEmail.Visible = false;
            }

            // The default incident status becomes both the previous status and the dropdown's
            // selection, so the first save starts from the same value on both.
            PreviousStatus = cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultIncidentStatus;
            uxHiddenField_PreviousStatusId.Value = PreviousStatus.Identifier.ToString();
            uxDropDownList_IncidentStatus.SelectedIncidentStatus = cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultIncidentStatus;

            // set the priority based on the related work item or what default config setting is selected
            uxUIP_Select.PriorityValue = (relatedProblemId == 0 && relatedChangeId == 0 ? cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultPriority : (relatedProblemId == 0 ? relatedChangeEntity.Priority : relatedProblemEntity.Priority));

            // The priority set just above is the config default when neither a problem nor a
            // change was loaded, the change's priority when only relatedProblemId is 0, and
            // otherwise the problem's priority. Purchases and knowledge entries get the default.
            // With mapping enabled, impact and urgency follow the same rule.
            if (cSupport.Data.Proxy.Config.SysConfig.Incident.Features.MappingEnabled)
            {
                uxUIP_Select.ImpactValue = (relatedProblemId == 0 && relatedChangeId == 0 ? cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Impact : (relatedProblemId == 0 ? relatedChangeEntity.Impact : relatedProblemEntity.Impact));
                uxUIP_Select.UrgencyValue = (relatedProblemId == 0 && relatedChangeId == 0 ? cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Urgency : (relatedProblemId == 0 ? relatedChangeEntity.Urgency : relatedProblemEntity.Urgency));
                // When mapping is enabled and no problem or change was loaded, the mapping's
                // default priority replaces the one set earlier. Otherwise the related item's
                // priority is kept.
                uxUIP_Select.PriorityValue = (relatedProblemId == 0 && relatedChangeId == 0 ? cSupport.Data.Proxy.Config.SysConfig.Incident.Features.DefaultMapping.Priority : uxUIP_Select.PriorityValue);
            }

            // if followup is enabled set the followup date based on the current date plus the follow up days setting
            if (cSupport.Data.Proxy.Config.SysConfig.Incident.Followup.Enabled)
                uxRadDatePicker_FollowupDate.SelectedDate = DateTime.Now.AddDays(cSupport.Data.Proxy.Config.SysConfig.Incident.Followup.Days);

            // DateTime.Now is local server time. The hidden field stores it with ToString, which
            // uses the current culture's format, and the last escalation date starts out equal to
            // it.
            CurrentIncident.CreatedDate = DateTime.Now;
            uxDateInfo.DateOpened = CurrentIncident.CreatedDate;
            uxHiddenField_CreatedDate.Value = CurrentIncident.CreatedDate.ToString();
            uxHiddenField_LastEscalationDate.Value = uxHiddenField_CreatedDate.Value;  // keep track of last escalation date for incidents in set escalation every request mode

            // determine the default owner and set the assignee accordingly
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Assignment.DefaultOwnerType == OwnerType.Author)
            {
                // With Author as the default owner type, the current rep and their default group
                // own the ticket. Any other owner type uses the configured owner and group ids.
                CurrentIncident.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentIncident.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
            }
            else
            {
                CurrentIncident.Assignee = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Assignment.DefaultOwnerID);
                CurrentIncident.Group = new Group(Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Assignment.DefaultOwnerGroupID);
            }

            // The previous assignee starts out as a separate object holding the same id as the
            // assignee.
            CurrentIncident.PreviousAssignee = new SupportRepresentative(CurrentIncident.Assignee.Identifier);

            uxHiddenField_AssigneeId.Value = CurrentIncident.Assignee.Identifier.ToString();
            uxHiddenField_PreviousAssigneeId.Value = CurrentIncident.PreviousAssignee.Identifier.ToString();
            uxHiddenField_GroupId.Value = CurrentIncident.Group.Identifier.ToString();

            // The author is always the current rep, whatever the owner setting.
            CurrentIncident.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            uxHiddenField_AuthorId.Value = CurrentIncident.Author.Identifier.ToString();

            uxAssigneeInfo.Assignee = CurrentIncident.Assignee;
            uxAssigneeInfo.EmailLinksEnabled = false;

            // The contract panel gets the incident only when both service contract settings are
            // on, the same pair that gates the contract prompt above.
            if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
            {
                uxServiceContractInfo.WorkItem = CurrentIncident;
            }

            uxDateInfo.OpenedVia = "Direct Entry";

            // Only the first non-new related entity, in the order problem, change, purchase, picks
            // a specific history message, and that message goes only to the audit queue.
            if (!relatedProblemEntity.IsNew)
                AddEntryToHistoryQueue(ref m_queAuditHistory, string.Format(HISTORY_INCIDENT_CREATED_FROM_PROBLEM, ProblemService.GetProblemLink(relatedProblemEntity)));
            else if (!relatedChangeEntity.IsNew)
                AddEntryToHistoryQueue(ref m_queAuditHistory, string.Format(HISTORY_INCIDENT_CREATED_FROM_CHANGE, ChangeService.GetChangeLink(relatedChangeEntity)));
            else if (!relatedPurchaseEntity.IsNew)
                AddEntryToHistoryQueue(ref m_queAuditHistory, string.Format(HISTORY_INCIDENT_CREATED_FROM_PURCHASE, relatedPurchaseEntity.Title, PurchaseService.GetPurchaseLink(relatedPurchaseEntity)));
            else
            {
                // This generic entry is the only one also queued for the system customer work
                // history. A knowledge entry source ends up here too. The queued entries are
                // written by UpdateAllHistoryTables, which is called next with the created date.
                AddEntryToHistoryQueue(ref m_queAuditHistory, HISTORY_INCIDENT_CREATED);
                // system customer work history
                AddEntryToHistoryQueue(ref m_queSystemCustomerWorkHistory, HISTORY_INCIDENT_CREATED);
            }

            // update the history tables
            UpdateAllHistoryTables(CurrentIncident.CreatedDate);

            // The disassociate link is hidden on a new incident.
            uxLinkButton_DisassociateWorkItems.Visible = false;
        }
        #endregion
    }

}
