/*
 * Builds the incident version of a printable work-item view in two phases. First it reads the
 * user's print options bitmask and turns each selected section into two things: a visible row or
 * placeholder, and the load-span flags that section needs. Then it fetches the incident once with
 * that span and fills each visible section from the loaded entity. The second phase tests the
 * Visible flags set in the first, so a section's controls are filled only when its row or
 * placeholder was switched on. Some sections make extra calls after the fetch: others-to-notify
 * lookups, custom fields through a proxy, related incidents, and helpers on the partial class for
 * attachments, history, assets, escalation and SLA summary.
 */
namespace Fenvolia.cSupport.Web.UI.Common.UserControls {
    using System;
    using System.Configuration;
    using System.Data;
    using System.Linq;
    using System.Web;
    using Entities;
    using Entities.Collections;
    using Entities.Generated;
    using Entities.LoadSpans;
    using Entities.LoadSpans.Generated;
    using Services;
    using Data.Proxy;
    using Data.Proxy.Config;
    using Web;

    public partial class PrintWorkItemControl : PrintControl {

        #region Methods

        /// <summary>
        /// Loads the fields for the incident.
        /// </summary>
        private void LoadIncidentFieldValues() {

            // Create a load span based on the user's selections
            int incidentId = int.Parse(this.SourceEntryIdentifier);

            // Bitmask of the sections chosen for printing. Each block below tests one
            // PrintTypes.Incident bit with (options & bit) > 0, so a set bit yields true and an
            // unset bit yields false.
            long options = this.SelectedOptions;

            // Customer/Company Info
            IncidentLoadSpan span = new IncidentLoadSpan(false);
            // C# evaluates a chained assignment from right to left. The single bool from the
            // bitmask test is stored in the placeholder's Visible and then in every Load flag on
            // the left, so the fields fetched and the section shown always agree.
            span.Customer.DisplayName.Load = span.Customer.CustomerID.Load = span.Customer.Location.Load = span.Customer.Department.Load = span.Company.DisplayName.Load = span.Customer.EmailAddress.Load = span.Customer.Phone.Load = this.uxPlaceHolder_Customer.Visible = ((options & PrintTypes.Incident.Customer) > 0);

            // Header Fields
            span.Number.Load = this.uxTableRow_Number.Visible = ((options & PrintTypes.Incident.Number) > 0); // entry number
            // Each header and detail row follows the same pattern. The Visible flag set here is
            // read again after the fetch to decide whether the row's label gets filled.
            span.CustomNumber.Load = this.uxTableRow_AltNumber.Visible = ((options & PrintTypes.Incident.AltNumber) > 0); // alt number

            // Detail fields
            span.Status.Label.Load = span.Status.Type.Load = this.uxTableRow_Status.Visible = ((options & PrintTypes.Incident.StatusName) > 0); // status
            // Priority is printed with ToString() on the loaded value, so only the Priority field
            // itself is requested.
            span.Priority.Load = this.uxTableRow_Priority.Visible = ((options & PrintTypes.Incident.PriorityName) > 0); // priority
            span.Impact.Name.Load = this.uxTableRow_Imact.Visible = ((options & PrintTypes.Incident.ImpactName) > 0); // impact
            span.Urgency.Name.Load = this.uxTableRow_Urgency.Visible = ((options & PrintTypes.Incident.UrgencyName) > 0); // urgency
            span.Assignee.DisplayName.Load = this.uxPlaceHolder_Assignee.Visible = ((options & PrintTypes.Incident.AssigneeName) > 0); // assignee
            // Group type is loaded alongside the name even though only the name is printed in this
            // method.
            span.Group.Name.Load = span.Group.GroupType.Load = this.uxPlaceHolder_Group.Visible = ((options & PrintTypes.Incident.GroupName) > 0); // assigned group

            // Opened/Closed Info
            span.CreatedDate.Load = span.Source.Load = span.GeneratedDate.Load = span.ConversionDate.Load = this.uxTableRow_OpenedDate.Visible = span.Author.DisplayName.Load = ((options & PrintTypes.Incident.Opened) > 0); // opened on
            // ModifiedBy's display name is loaded for the "by" text. An unset ModifiedBy is
            // printed as "System".
            span.ModifiedDate.Load = this.uxTableRow_ModifiedDate.Visible = span.ModifiedBy.DisplayName.Load = ((options & PrintTypes.Incident.Modified) > 0); // last modified
            // This row may be hidden again later by the opened-date logic for closed scheduled
            // incidents, which overrides the option bit set here.
            span.ClosedDate.Load = this.uxTableRow_ClosedDate.Visible = span.ClosedBy.DisplayName.Load = ((options & PrintTypes.Incident.Closed) > 0); // closed on
            // Category is loaded here for display. The OthersToNotify and CustomFields blocks
            // below also turn Category loading on independently of this row.
            span.Category.Load = this.uxPlaceHolder_Category.Visible = ((options & PrintTypes.Incident.CategoryFullName) > 0); // categorization

            // Big Fields (text)
            span.IssueDescription.Load = this.uxPlaceHolder_Description.Visible = ((options & PrintTypes.Incident.Description) > 0); // initial description
            span.IssueResolution.Load = this.uxPlaceHolder_Resolution.Visible = ((options & PrintTypes.Incident.Resolution) > 0); // resolution
            // The three large text fields are each copied verbatim into their text controls after
            // the fetch, with no formatting.
            span.ShortDescription.Load = this.uxPlaceHolder_ShortDescription.Visible = ((options & PrintTypes.Incident.ShortDescription) > 0); // short description

            // SLA Info
            span.EffectiveSla.Name.Load = this.uxPlaceHolder_EffectiveSla.Visible = ((options & PrintTypes.Incident.ResolutionSlaName) > 0); // effective SLA
            // Both the next escalation date and the event are loaded, because the event decides
            // whether the date is shown at all.
            span.CurrentSlaMatrix.NextEscalationDate.Load = span.CurrentSlaMatrix.NextEscalationEvent.Load = this.uxTableRow_NextEscalationDate.Visible = ((options & PrintTypes.Incident.NextEscalationDate) > 0); // next escalation date
            // The next-escalation display also checks for Resolved and Suspended status, so
            // Status.Type must be loaded even when the status row itself is off.
            if (this.uxTableRow_NextEscalationDate.Visible) {
                span.Status.Type.Load = true;
            }
            span.FollowupDate.Load = this.uxTableRow_FollowupDate.Visible = ((options & PrintTypes.Incident.FollowupDate) > 0); // followup date
            // Loaded for every print, whatever the selection.
            span.IsPendingApproval.Load = true;

            // Service Contract & Associated Work Items/Configuration Items
            span.ServiceContract.Name.Load = this.uxTableRow_ServiceContract.Visible = ((options & PrintTypes.Incident.ServiceContract) > 0); // service contract

            // Related Work Items
            span.AssociatedChanges.Number.Load = span.AssociatedChanges.Customer.DisplayName.Load = span.AssociatedChanges.Assignee.DisplayName.Load = span.AssociatedChanges.Status.Label.Load = span.AssociatedChanges.Priority.Load = span.AssociatedChanges.CreatedDate.Load = span.RelatedProblem.Number.Load = span.RelatedProblem.Assignee.DisplayName.Load = span.RelatedProblem.Status.Label.Load = span.RelatedProblem.Priority.Load = span.RelatedProblem.CreatedDate.Load =
                span.AssociatedPurchases.Status.Label.Load = span.AssociatedPurchases.Status.Type.Load = span.AssociatedPurchases.CreatedDate.Load = span.AssociatedPurchases.IsPendingApproval.Load = span.AssociatedPurchases.ApprovalState.Load = span.AssociatedPurchases.Number.Load = this.uxPlaceHolder_AssociateWorkItems.Visible = ((options & PrintTypes.Incident.AssociatedWorkItems) > 0); // associated work items

            // Parent and Sibling Hierarchy Info
            this.uxPlaceHolder_RelatedHierarchy.Visible = ((options & PrintTypes.Incident.RelatedIncidents) > 0);

            // Attachment Info
            if ((options & PrintTypes.Incident.Attachments) > 0) {
                // Turning Number on here does not change uxTableRow_Number.Visible, which was
                // fixed above. The number can be loaded without its row being printed.
                span.Number.Load = true;
                this.uxPlaceHolder_Attachments.Visible = true;
                // Attachments load with all their properties, since the attachment helper receives
                // the whole collection.
                span.Attachments.LoadAllProperties();
            }

            // Asset & Scan Info
            if ((options & PrintTypes.Incident.Assets) > 0) {
                // Assets and scans share one option bit, so both placeholders appear together.
                this.uxPlaceHolder_Assets.Visible = true;
                this.uxPlaceHolder_Scans.Visible = true;
                span.Number.Load = true;
                span.Assets.LoadAllProperties();
                // Owners and asset type are added explicitly on top of LoadAllProperties on the
                // asset collection.
                span.Assets.Owners.DisplayName.Load = true;
                span.Assets.Type.LoadAllProperties();
            }

            // Other Notification Info
            if ((options & PrintTypes.Incident.OthersToNotify) > 0) {
                this.uxPlaceHolder_OTN.Visible = true;
                // Customer, Company and Category entities must be loaded. After the fetch, each is
                // tested with IsNew and passed to GetOthersToNotify to gather the notification
                // lists tied to it.
                span.Customer.Load = true;
                span.Company.Load = true;
                // The fields chosen on these two collections' load spans are reused for the
                // category, customer and company lookups later. All OTN tables therefore carry the
                // same columns.
                span.OtherCustomersToNotify.DisplayName.Load = true;
                span.OtherCustomersToNotify.Company.Name.Load = true;
                span.OtherCustomersToNotify.EmailAddress.Load = true;
                span.OtherRepsToNotify.DisplayName.Load = true;
                span.OtherRepsToNotify.EmailAddress.Load = true;
                span.Category.Load = true;
            }

            // Actions & History Info
            if ((options & PrintTypes.Incident.History) > 0) {
                // TotalTimeWorked feeds the hours and minutes boxes in the history section.
                span.Number.Load = true;
                span.TotalTimeWorked.Load = true;
                this.uxPlaceHolder_History.Visible = true;
                this.uxPlaceHolder_AdditionalHistory.Visible = true;
            }

            // SLA Matrix Info
            if ((options & PrintTypes.Incident.SLAMatrix) > 0) {
                // Status and CurrentSlaMatrix are read right after the fetch to set the status,
                // isFirstMatrix and isScheduled fields.
                span.Status.Load = true;
                span.CurrentSlaMatrix.Load = true;
                span.AllSlaMatrices.EffectiveSla.LoadAllProperties();
                // The helper returns the span, and it is reassigned here so that whatever it adds
                // or replaces is what gets passed to IncidentService.Get.
                span = this.SetAllSlaMatricesLoadSpan(span);
                this.uxPlaceHolder_SLAMatrix.Visible = true;
            }

            // Status Icon Info
            if ((options & PrintTypes.Incident.ResolutionSlaName) > 0) {
                // Status.Type is forced on when the effective SLA option is chosen, even if the
                // status row is off.
                span.Status.Type.Load = true;
            }

            // Closed Date icon Info
            if ((options & PrintTypes.Incident.Opened) > 0) {
                // The opened-date logic compares Status.Type with Closed, so it must be loaded
                // whenever the Opened option is set.
                span.Status.Type.Load = true;
            }

            // URL Custom Fields
            if ((options & PrintTypes.Incident.CustomFields) > 0) {
                this.uxPlaceHolder_CustomFields.Visible = true;
                // Number is the key given to the custom field proxy. The category and parent
                // identifiers seed the walk up the category chain.
                span.Number.Load = true;
                span.Category.Parent.Load = true;
                span.Category.CustomFieldCollectionIdentifier.Load = true;
                span.Category.Parent.CustomFieldCollectionIdentifier.Load = true;
            }

            // Associated Configuration Items
            if ((options & PrintTypes.Incident.AssociatedConfigurationItems) > 0) {
                this.uxPlaceHolder_AssociateConfigurationItems.Visible = true;
                // Only names of the configuration items and their types are loaded for the
                // associated items table.
                span.AssociatedConfigurationItems.Name.Load = true;
                span.AssociatedConfigurationItems.Type.Name.Load = true;
            }


            // Load the IncidentFieldValues               
            Incident incident = IncidentService.Get(incidentId, span);

            // These instance fields are set only when the SLA matrix section is selected.
            // isScheduled is true when the incident has no current SLA matrix (IsNew), and then
            // the SLA summary is skipped.
            if ((options & PrintTypes.Incident.SLAMatrix) > 0) {
                this.status = incident.Status;
                this.isFirstMatrix = false;
                this.isScheduled = incident.CurrentSlaMatrix.IsNew;
            }

            // Every row that shows a value also shows the details header and table splitter. These
            // are only ever set to true here, so the details frame appears if at least one detail
            // row is visible.
            if (this.uxTableRow_AltNumber.Visible) {
                this.lblAltNumberValue.Text = incident.CustomNumber;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Number.Visible) {
                this.lblNumberValue.Text = incident.Number;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Status.Visible) {
                // If the trimmed label equals the status type name (ignoring case), only the label
                // is shown. Otherwise the type is appended: a label "Waiting on vendor" with type
                // Suspended prints "Waiting on vendor (Suspended)".
                this.lblStatusValue.Text = incident.Status.Label.Trim().ToLower() == incident.Status.Type.ToString().ToLower() ? incident.Status.Label : incident.Status.Label + " (" + incident.Status.Type.ToString() + ")";
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Priority.Visible) {
                this.lblPriorityValue.Text = incident.Priority.ToString();
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Imact.Visible) {
                this.lblImpactValue.Text = incident.Impact.Name;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Urgency.Visible) {
                this.lblUrgencyValue.Text = incident.Urgency.Name;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxPlaceHolder_Assignee.Visible) {
                // An assignee that IsNew counts as no assignee and prints "Unassigned". Group
                // below follows the same rule.
                this.txtAssignee.Text = incident.Assignee.IsNew ? "Unassigned" : incident.Assignee.DisplayName;
                this.uxTableRow_DetailsHeader.Visible = true;
                // Assignee and group rows use the assignee splitter rather than the detail fields
                // splitter used by the header rows above.
                this.uxTableRow_AssigneeSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxPlaceHolder_Group.Visible) {
                this.txtGroup.Text = incident.Group.IsNew ? "Unassigned" : incident.Group.Name;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_AssigneeSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxPlaceHolder_Category.Visible) {
                // The category is rendered through its ToString overload with an HTML line break
                // as the argument.
                this.lblCategorizationValue.Text = incident.Category.ToString("<br />");
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_OpenedDate.Visible) {
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;

                this.ltlSource.Text = incident.Source.ToString();
                this.ltlSource.Visible = true;
                this.ltlVia.Visible = true;

                // This runs before the closed-date block, so hiding uxTableRow_ClosedDate here
                // makes that block skip. A closed incident created by schedule shows generated and
                // conversion dates instead of a closed date. This override only happens when the
                // Opened option is on.
                if (incident.Status.Type == IncidentStatusTypes.Closed && incident.Source == IncidentSource.Schedule) {
                    this.uxTableRow_ConversionDate.Visible = true;
                    this.uxTableRow_ClosedDate.Visible = false;
                    this.lblOpenedDate.Text = "Generated";
                    this.ltlVia.Text = "from";
                    this.ltlOpenedDate.Text = DateFormatter.FormatDate(incident.GeneratedDate);
                    this.ltlConversionDate.Text = DateFormatter.FormatDate(incident.ConversionDate);
                }
                else {
                    this.ltlOpenedDate.Text = DateFormatter.FormatDate(incident.CreatedDate);
                    // An Author that IsNew is printed as "Customer". An open scheduled incident
                    // still shows the created date but switches the connecting word to "from".
                    this.ltlIncidentAuthor.Text = incident.Author.IsNew ? "Customer" : incident.Author.DisplayName;
                    this.ltlSource.Text = incident.Source.ToString();

                    if (incident.Status.Type != IncidentStatusTypes.Closed &&
                        incident.Source == IncidentSource.Schedule) {
                        this.ltlVia.Text = "from";
                    }
                }
            }

            if (this.uxTableRow_ModifiedDate.Visible) {
                this.ltlModifiedDate.Text = DateFormatter.FormatDate(incident.ModifiedDate);
                // No modifier on record (IsNew) prints "System".
                this.ltlModifiedBy.Text = incident.ModifiedBy.IsNew ? "System" : incident.ModifiedBy.DisplayName;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ClosedDate.Visible) {
                // DateTime.MinValue marks an incident not yet closed. The closed-date cell is
                // hidden then, but its literals are still filled.
                this.tdClosedDate.Visible = incident.ClosedDate != DateTime.MinValue;
                this.ltlClosedDate.Text = DateFormatter.FormatDate(incident.ClosedDate);
                this.ltlClosedBy.Text = incident.ClosedBy.DisplayName;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxPlaceHolder_Description.Visible) {
                this.txtDescription.Text = incident.IssueDescription;
            }

            // Others to notify come from four places, each into its own table: the incident's own
            // lists, then the category's, the customer's and the company's. Each lookup passes the
            // load span of the incident's own collection so returned people carry the same fields,
            // and an empty result leaves its table untouched.
            if (this.uxPlaceHolder_OTN.Visible) {
                // primary lab for the incident
                this.uxLabel_OtnType.Text = incident.EntityName;
                this.uxPlaceHolder_CustomerCompanyOtn.Visible = true;

                // add the company wide customer and support rep otns
                if (incident.OtherCustomersToNotify.Count > 0) {
                    this.FillOTNTable(this.tblIncidentOTN, incident.OtherCustomersToNotify);
                }
                if (incident.OtherRepsToNotify.Count > 0) {
                    this.FillOTNTableReps(this.tblIncidentOTN, incident.OtherRepsToNotify);
                }

                // add the otns from category
                if (!incident.Category.IsNew) {
                    CustomerCollection cColl = CustomerCollectionService.GetOthersToNotify(
                    incident.Category, incident.OtherCustomersToNotify
                    .LoadSpan);
                    if (cColl.Count > 0) {
                        this.FillOTNTable(this.tblCategoryOTN, cColl);
                    }
                    SupportRepresentativeCollection rColl = SupportRepresentativeCollectionService.GetOthersToNotify(
                    incident.Category, incident.OtherRepsToNotify.LoadSpan);
                    if (rColl.Count > 0) {
                        this.FillOTNTableReps(this.tblCategoryOTN, rColl);
                    }
                }

                // add the otns from customer
                if (!incident.Customer.IsNew) {
                    CustomerCollection cColl = CustomerCollectionService.GetOthersToNotify(
                       incident.Customer,
                       incident.OtherCustomersToNotify.LoadSpan);
                    if (cColl.Count > 0) {
                        this.FillOTNTable(this.tblCustomerOTN, cColl);
                    }
                    SupportRepresentativeCollection rColl = SupportRepresentativeCollectionService.GetOthersToNotify(
                    incident.Customer,
                    incident.OtherRepsToNotify.LoadSpan);
                    if (rColl.Count > 0) {
                        this.FillOTNTableReps(this.tblCustomerOTN, rColl);
                    }
                }

                // add the otns from company
                if (!incident.Company.IsNew) {
                    CustomerCollection cColl = CustomerCollectionService.GetOthersToNotify(
                        incident.Company,
                        incident.OtherCustomersToNotify.LoadSpan);
                    if (cColl.Count > 0) {
                        this.FillOTNTable(this.tblCompanyOTN, cColl);
                    }
                    SupportRepresentativeCollection rColl = SupportRepresentativeCollectionService.GetOthersToNotify(
                    incident.Company,
                    incident.OtherRepsToNotify.LoadSpan);
                    if (rColl.Count > 0) {
                        this.FillOTNTableReps(this.tblCompanyOTN, rColl);
                    }
                }
            }

            if (this.uxPlaceHolder_CustomFields.Visible) {
                // get the custom collection for the incident itself
                DataSet dsCustomFields = null;

                // The proxy is disposed when the using block ends, after the whole category chain
                // has been read. The incident-level dataset comes first, and each category's
                // fields are merged into it.
                using (CustomFieldProxyService cfProxy = new CustomFieldProxyService()) {
                    dsCustomFields = cfProxy.GetCustomFieldDetails(incident.Number, CustomCollectionType.INCIDENTS);
                    Category cat = incident.Category;

                    // loop through all parent categories
                    while (!cat.IsNew) {
                        // The incident's span covered only the category and its immediate parent.
                        // The identifier and Parent flags are set on each level's own load span
                        // before those properties are read.
                        cat.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                        cat.LoadSpan.Parent.Load = true;
                        dsCustomFields.Merge(cfProxy.GetCustomFieldDetails(incident.Number, cat.CustomFieldCollectionIdentifier, CustomCollectionType.INCIDENTS));
                        cat = cat.Parent;
                    }
                }

                // add the custom fields from the incident
                this.ltlCustomSectionLabel.Text = SysConfig.Incident.CustomFields.TabName;
                // Only the first table of the merged dataset is rendered. Merge combines the
                // tables fetched for the incident and for each category.
                this.LoadCustomFieldValues(dsCustomFields.Tables[0], this.phCustomFields.Controls);
            }

            if (this.uxPlaceHolder_Attachments.Visible) {
                this.LoadAttachmentFieldValues(incident.Attachments);
            }

            if (this.uxPlaceHolder_History.Visible) {

                // TotalTimeWorked is split as minutes into hours and remainder. For example, 135
                // prints 2 hours and 15 minutes when the value is an integer.
                this.txtTotalTimeWorkedHr.Text = (incident.TotalTimeWorked / 60).ToString();
                this.txtTotalTimeWorkedMin.Text = (incident.TotalTimeWorked % 60).ToString();
                this.LoadHistoryFieldValues(incident);

            }

            if (this.uxPlaceHolder_Assets.Visible) {
                this.LoadAssetFieldValues(incident.Assets, incident);
            }

            if (this.uxPlaceHolder_Customer.Visible) {
                this.txtCustomerCompany.Text = incident.Company.DisplayName;
                this.txtCustomerDepartment.Text = incident.Customer.Department;
                this.txtCustomerEmail.Text = incident.Customer.EmailAddress;
                this.txtCustomerLocation.Text = incident.Customer.Location;
                this.txtCustomerName.Text = incident.Customer.DisplayName;
                this.txtCustomerNumber.Text = incident.Customer.CustomerID;
                this.txtCustomerPhone.Text = incident.Customer.Phone;

            }

            // followup date
            if (this.uxTableRow_FollowupDate.Visible) {
                // A MinValue followup date means none is set, and the field is left empty.
                this.ltlFollowupDate.Text = incident.FollowupDate != DateTime.MinValue ? DateFormatter.FormatDate(incident.FollowupDate, Fenvolia.Web.DateFormat.ShortDate) : String.Empty; // contains only the date (if not MinValue)
            }

            if (this.uxPlaceHolder_Resolution.Visible) {
                this.txtResolution.Text = incident.IssueResolution;
            }

            if (this.uxPlaceHolder_ShortDescription.Visible) {
                this.txtShortDescription.Text = incident.ShortDescription;
            }

            // effective sla
            if (this.uxPlaceHolder_EffectiveSla.Visible && !incident.EffectiveSla.IsNew) {
                this.txtEffectiveSla.Text = incident.EffectiveSla.Name;
            }

            // next escalation
            if (this.uxTableRow_NextEscalationDate.Visible) {
                // change event shouldnt contribute to the next escalation
                if (incident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.None ||
                    incident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.SlaWinnerChanged ||
                    incident.Status.Type == IncidentStatusTypes.Resolved || incident.Status.Type == IncidentStatusTypes.Suspended) {
                    // A next event of None or SlaWinnerChanged, or a Resolved or Suspended status,
                    // shows "None" with no date. Status.Type was forced into the span for this
                    // check.
                    this.ltlNextEscalationEvent.Text = "None";
                    this.ltlNextEscalationDate.Text = String.Empty;
                }
                else {
                    // Any other pending event is rendered by PopulateNextEscalation from the
                    // loaded CurrentSlaMatrix fields.
                    this.PopulateNextEscalation(incident);
                }
            }

            // associated work items
            if (this.uxPlaceHolder_AssociateWorkItems.Visible) {
                this.FillAssociatedWorkItemsTable(this.tblAssociatedWorkItems, incident);
            }

            // sla matrix history summary
            if (this.uxPlaceHolder_SLAMatrix.Visible && !this.isScheduled) {
                // The SLA placeholder is visible only with the SLAMatrix bit, which is also the
                // only case where isScheduled is set. The summary is built from every SLA matrix
                // the span loaded.
                this.PopulateSummary(incident.AllSlaMatrices);
            }

            // service contract name
            if (this.uxTableRow_ServiceContract.Visible) {
                this.txtServiceContract.Text = incident.ServiceContract.Name;
            }

            // incident tree
            if (this.uxPlaceHolder_RelatedHierarchy.Visible) {
                // The hierarchy is fetched by the incident's identifier, independently of the span
                // used above.
                LoadRelatedIncidents(incident.Identifier);
            }

            // associated configuration items
            if (this.uxPlaceHolder_AssociateConfigurationItems.Visible) {
                // Builds the configuration items table from the names and type names loaded when
                // this option was set.
                this.FillAssociatedConfigurationItemsTable(this.tblAssociatedConfigurationItems, incident.AssociatedConfigurationItems);
            }

        }

        #endregion
    }
}
