/*
 * Fills the problem section of the work-item print control. The selected print options bitmask is
 * read once, and each flag is turned into two things: a setting on the load span and the
 * visibility of the matching row or placeholder. The problem is then fetched once through
 * ProblemService with that span, and only the visible controls are filled. The visibility set in
 * the first phase is read back in the second phase as the record of which fields were requested
 * and loaded, so the two phases must stay in step. The detail headers and splitters are switched
 * on by each field that fills in, and larger sections are handed to helper methods on the control.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {
        /// <summary>
        /// Requires SourceEntryIdentifier to hold a decimal integer, because int.Parse throws on
        /// text that is not a number before anything is loaded or shown.
        /// </summary>
        private void LoadProblemFieldValues()
        {
            int problemNumber = int.Parse(SourceEntryIdentifier);

            // Each flag test below is (options & flag) > 0. For example, with only the Number and
            // Status bits set, only those two rows become visible and only their properties are
            // marked for loading.
            long options = SelectedOptions;

            // Chained assignments below set the load flag and the control's Visible from a single
            // test, so a field is shown exactly when it was requested for loading.
            ProblemLoadSpan ls = new ProblemLoadSpan(false);

            ls.Number.Load = uxTableRow_Number.Visible = (options & WorkItemPrintOptions.Number) > 0;
            ls.CustomNumber.Load = uxTableRow_AltNumber.Visible = (options & WorkItemPrintOptions.AltNumber) > 0;

            ls.Number.Load = uxTableRow_Number.Visible = (options & WorkItemPrintOptions.Number) > 0;
            ls.Status.Label.Load = ls.Status.Type.Load = uxTableRow_Status.Visible = (options & WorkItemPrintOptions.Status) > 0;
            ls.Priority.Load = uxTableRow_Priority.Visible = (options & WorkItemPrintOptions.Priority) > 0;
            ls.Impact.Name.Load = uxTableRow_Imact.Visible = (options & WorkItemPrintOptions.Impact) > 0;
            ls.Urgency.Name.Load =  uxTableRow_Urgency.Visible = (options & WorkItemPrintOptions.Urgency) > 0;
            ls.PublishedStatus.Load =  uxTableRow_PublishedStatus.Visible = (options & WorkItemPrintOptions.PublishedStatus) > 0;
            ls.Assignee.DisplayName.Load = uxPlaceHolder_Assignee.Visible = (options & WorkItemPrintOptions.Assignee) > 0;
            ls.Group.Name.Load = uxPlaceHolder_Group.Visible = (options & WorkItemPrintOptions.Group) > 0;
            // One option covers both the date and the person shown beside it, so the author's
            // display name is loaded together with the created date; the modified and closed rows
            // below pair up the same way.
            ls.CreatedDate.Load =  uxTableRow_OpenedDate.Visible = ls.Author.DisplayName.Load = (options & WorkItemPrintOptions.OpenedDate) > 0;
            ls.ModifiedDate.Load =  uxTableRow_ModifiedDate.Visible = ls.ModifiedBy.DisplayName.Load = (options & WorkItemPrintOptions.ModifiedDate) > 0;
            ls.ClosedDate.Load = uxTableRow_ClosedDate.Visible = ls.ClosedBy.DisplayName.Load = (options & WorkItemPrintOptions.ClosedDate) > 0;
            ls.Category.Load = uxPlaceHolder_Category.Visible = (options & WorkItemPrintOptions.Category) > 0;
            ls.ShortDescription.Load = uxPlaceHolder_ShortDescription.Visible = (options & WorkItemPrintOptions.ShortDescription) > 0;
            ls.LongDescription.Load = uxPlaceHolder_Description.Visible = (options & WorkItemPrintOptions.Description) > 0;
            ls.WorkAround.Load = uxPlaceHolder_Workaround.Visible = (options & WorkItemPrintOptions.Workaround) > 0;
            ls.RootCause.Load = uxPlaceHolder_RootCause.Visible = (options & WorkItemPrintOptions.RootCause) > 0;
            ls.Resolution.Load = uxPlaceHolder_Resolution.Visible = (options & WorkItemPrintOptions.Resolution) > 0;

            // Several sections force Number to load even when the Number row is hidden. The row's
            // visibility is left unchanged, so the number is fetched but not printed in the
            // details header.
            if ((options & WorkItemPrintOptions.Attachments) > 0)
            {
                ls.Number.Load = true;
                uxPlaceHolder_Attachments.Visible = true;
                ls.Attachments.LoadAllProperties();
            }
            if ((options & WorkItemPrintOptions.Assets) > 0)
            {
                uxPlaceHolder_Assets.Visible = true;
                uxPlaceHolder_Scans.Visible = true;
                ls.Number.Load = true;
                ls.Assets.LoadAllProperties();
                ls.Assets.Owners.DisplayName.Load = true;
                ls.Assets.Type.LoadAllProperties();
            }
            // Category is loaded here because the output step checks item.Category and asks for
            // the category's own customers and reps to notify.
            if ((options & WorkItemPrintOptions.OthersToNotify) > 0)
            {
                uxPlaceHolder_OTN.Visible = true;
                ls.OtherCustomersToNotify.DisplayName.Load = true;
                ls.OtherCustomersToNotify.Company.Name.Load = true;
                ls.OtherCustomersToNotify.EmailAddress.Load = true;
                ls.OtherRepsToNotify.DisplayName.Load = true;
                ls.OtherRepsToNotify.EmailAddress.Load = true;
                ls.Category.Load = true;
            }
            // History loads the total time worked, which the output step splits into hours and
            // minutes before handing the item to LoadHistoryFieldValues.
            if ((options & WorkItemPrintOptions.History) > 0)
            {
                ls.Number.Load = true;
                ls.TotalTimeWorked.Load = true;
                uxPlaceHolder_History.Visible = true;
                uxPlaceHolder_AdditionalHistory.Visible = true;
            }
            // The custom field collection identifiers of the category and its parent are loaded
            // for the category-chain walk in the output step, and Number is the key passed to the
            // custom field proxy.
            if ((options & WorkItemPrintOptions.CustomFields) > 0)
            {
                uxPlaceHolder_CustomFields.Visible = true;
                ls.Number.Load = true;
                ls.Category.Parent.Load = true;
                ls.Category.CustomFieldCollectionIdentifier.Load = true;
                ls.Category.Parent.CustomFieldCollectionIdentifier.Load = true;
            }
            // Each associated kind (incidents, changes, purchases) gets its own set of loaded
            // columns; FillAssociatedWorkItemsTable reads them from the item.
            if ((options & WorkItemPrintOptions.AssociatedWorkItems) > 0)
            {
                uxPlaceHolder_AssociateWorkItems.Visible = true;

                ls.AssociatedIncidents.Number.Load = true;
                ls.AssociatedIncidents.Priority.Load = true;
                ls.AssociatedIncidents.Assignee.DisplayName.Load = true;
                ls.AssociatedIncidents.Customer.DisplayName.Load = true;
                ls.AssociatedIncidents.CreatedDate.Load = true;
                ls.AssociatedIncidents.Status.Label.Load = true;

                ls.AssociatedChanges.Number.Load 
                    = ls.AssociatedChanges.Customer.DisplayName.Load
                    = ls.AssociatedChanges.Assignee.DisplayName.Load
                    = ls.AssociatedChanges.Status.Label.Load
                    = ls.AssociatedChanges.Priority.Load
                    = ls.AssociatedChanges.CreatedDate.Load
                    = true;

                ls.AssociatedPurchases.Status.Label.Load
                    = ls.AssociatedPurchases.Status.Type.Load
                    = ls.AssociatedPurchases.CreatedDate.Load
                    = ls.AssociatedPurchases.IsPendingApproval.Load
                    = ls.AssociatedPurchases.ApprovalState.Load
                    = ls.AssociatedPurchases.Number.Load
                    = true;
            }
            if ((options & WorkItemPrintOptions.AssociatedConfigurationItems) > 0)
            {
                uxPlaceHolder_AssociateConfigurationItems.Visible = true;

                ls.AssociatedConfigurationItems.Name.Load = true;
                ls.AssociatedConfigurationItems.Type.Name.Load = true;
            }

            // The single fetch for the whole printout: every property read below must have been
            // switched on in ls above.
            Problem item = ProblemService.Get(problemNumber, ls);

            // Each detail block that fills in also switches on the shared details header and
            // splitters. Several blocks can set them, but the result is the same as setting them
            // once.
            if (uxTableRow_AltNumber.Visible)
            {
                lblAltNumberValue.Text = HttpUtility.HtmlEncode(item.CustomNumber);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Number.Visible)
            {
                lblNumberValue.Text = HttpUtility.HtmlEncode(item.Number);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Status.Visible)
            {
                // The status label is printed alone when, lowercased and with the label trimmed,
                // it matches the status type name. Otherwise the type is appended: label "Open"
                // with type Open prints "Open", while label "Awaiting vendor" with type Open
                // prints "Awaiting vendor (Open)".
                lblStatusValue.Text = HttpUtility.HtmlEncode(item.Status.Label.Trim().ToLower() == item.Status.Type.ToString().ToLower() ? item.Status.Label : item.Status.Label + " (" + item.Status.Type + ")");
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Priority.Visible)
            {
                lblPriorityValue.Text = item.Priority.ToString();
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Imact.Visible)
            {
                lblImpactValue.Text = HttpUtility.HtmlEncode(item.Impact.Name);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_Urgency.Visible)
            {
                lblUrgencyValue.Text = HttpUtility.HtmlEncode(item.Urgency.Name);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }


            if (uxTableRow_PublishedStatus.Visible)
            {
                lblPublishedStatusValue.Text = item.PublishedStatus.ToString();
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailFieldsSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxPlaceHolder_Assignee.Visible)
            {
                // An assignee whose entity IsNew is printed as "Unassigned" rather than as an
                // empty name; the group below follows the same rule and uses the assignee splitter
                // too.
                txtAssignee.Text = item.Assignee.IsNew ? "Unassigned" : item.Assignee.DisplayName;
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_AssigneeSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxPlaceHolder_Group.Visible)
            {
                txtGroup.Text = item.Group.IsNew ? "Unassigned" : item.Group.Name;
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_AssigneeSplitter.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxPlaceHolder_Category.Visible)
            {
                // The category text is built with a "<br />" argument and assigned without
                // encoding, so that markup reaches the label as HTML.
                lblCategorizationValue.Text = item.Category.ToString("<br />");
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_OpenedDate.Visible)
            {
                ltlOpenedDate.Text = DateFormatter.FormatDate(item.CreatedDate);
                ltlIncidentAuthor.Text = HttpUtility.HtmlEncode(item.Author.DisplayName);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_ModifiedDate.Visible)
            {
                ltlModifiedDate.Text = DateFormatter.FormatDate(item.ModifiedDate);
                // A ModifiedBy entity that IsNew prints as "System" instead of a person's name.
                ltlModifiedBy.Text = item.ModifiedBy.IsNew ? "System" : HttpUtility.HtmlEncode(item.ModifiedBy.DisplayName);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxTableRow_ClosedDate.Visible)
            {
                // The closed date cell is hidden when ClosedDate is DateTime.MinValue, which is
                // the value an unclosed problem carries here. The text and ClosedBy are still
                // assigned either way.
                tdClosedDate.Visible = item.ClosedDate != DateTime.MinValue;
                ltlClosedDate.Text = DateFormatter.FormatDate(item.ClosedDate);
                ltlClosedBy.Text = HttpUtility.HtmlEncode(item.ClosedBy.DisplayName);
                uxTableRow_DetailsHeader.Visible = true;
                uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (uxPlaceHolder_ShortDescription.Visible) { txtShortDescription.Text = item.ShortDescription; }

            if (uxPlaceHolder_Description.Visible) { txtDescription.Text = item.LongDescription; }

            if (uxPlaceHolder_Workaround.Visible) { txtWorkaround.Text = item.WorkAround; }

            if (uxPlaceHolder_RootCause.Visible) { txtRootCause.Text = item.RootCause; }

            if (uxPlaceHolder_Resolution.Visible) { txtResolution.Text = item.Resolution; }

            if (uxPlaceHolder_OTN.Visible)
            {
                // Customers and reps on the problem itself both go into tblIncidentOTN, and empty
                // collections are skipped so no rows are added for them.
                uxLabel_OtnType.Text = item.EntityName;
                if (item.OtherCustomersToNotify.Count > 0)
                {
                    FillOTNTable(tblIncidentOTN, item.OtherCustomersToNotify);
                }

                if (item.OtherRepsToNotify.Count > 0)
                {
                    FillOTNTableReps(tblIncidentOTN, item.OtherRepsToNotify);
                }

                // Category-level recipients are looked up only when the problem has a category.
                // The item's own collection load spans are passed through, so the same columns are
                // loaded for both tables.
                if (!item.Category.IsNew)
                {
                    CustomerCollection others = CustomerCollectionService.GetOthersToNotify(item.Category, item.OtherCustomersToNotify.LoadSpan);
                    if (others.Count > 0)
                    {
                        FillOTNTable(tblCategoryOTN, others);
                    }

                    SupportRepresentativeCollection othersReps = SupportRepresentativeCollectionService.GetOthersToNotify(item.Category, item.OtherRepsToNotify.LoadSpan);
                    if (othersReps.Count > 0)
                    {
                        FillOTNTableReps(tblCategoryOTN, othersReps);
                    }
                }
            }

            if (uxPlaceHolder_CustomFields.Visible)
            {
                System.Data.DataSet ds = null;
                // The proxy is disposed when the using block ends, so every call to it stays
                // inside the block. The first DataSet holds the problem-level custom fields.
                using (var proxy = new Data.Proxy.CustomFieldProxyService())
                {
                    ds = proxy.GetCustomFieldDetails(item.Number, Data.Proxy.CustomCollectionType.PROBLEMS);

                    // The loop walks from the problem's category up through its parents until one
                    // IsNew, merging that level's custom fields into ds. For a chain Hardware >
                    // Laptop, Laptop's fields are merged first and then Hardware's, and the loop
                    // stops after Hardware.
                    var h = item.Category;
                    while (!h.IsNew)
                    {
                        // Identifier and Parent are marked for loading on the current node before
                        // they are read on the next lines.
                        h.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                        h.LoadSpan.Parent.Load = true;
                        ds.Merge(proxy.GetCustomFieldDetails(item.Number, h.CustomFieldCollectionIdentifier, Data.Proxy.CustomCollectionType.PROBLEMS));

                        h = h.Parent;
                    }
                }
                ltlCustomSectionLabel.Text = Data.Proxy.Config.SysConfig.Problem.CustomFieldsTabName;
                // Only the first table of the merged DataSet is rendered, into phCustomFields.
                LoadCustomFieldValues(ds.Tables[0], phCustomFields.Controls);
            }

            if (uxPlaceHolder_Attachments.Visible)
            {
                // Attachments were loaded with all properties in the first phase, so the helper
                // receives the full collection.
                LoadAttachmentFieldValues(item.Attachments);
            }

            if (uxPlaceHolder_History.Visible)
            {
                // TotalTimeWorked is split into hours and minutes. For an integer 135, /60 gives 2
                // and %60 gives 15.
                txtTotalTimeWorkedHr.Text = (item.TotalTimeWorked / 60).ToString();
                txtTotalTimeWorkedMin.Text = (item.TotalTimeWorked % 60).ToString();
                LoadHistoryFieldValues(item);
            }

            if (uxPlaceHolder_Assets.Visible)
            {
                // The item is passed along with its assets, whose owners and types were loaded in
                // the first phase.
                LoadAssetFieldValues(item.Assets, item);
            }

            if (uxPlaceHolder_AssociateWorkItems.Visible)
            {
                // Incidents, changes and purchases are read from the item by the helper and
                // written into tblAssociatedWorkItems.
                FillAssociatedWorkItemsTable(tblAssociatedWorkItems, item);
            }

            if (uxPlaceHolder_AssociateConfigurationItems.Visible)
            {
                // Only each configuration item's name and type name were loaded for this table.
                FillAssociatedConfigurationItemsTable(tblAssociatedConfigurationItems, item.AssociatedConfigurationItems);
            }
        }
    }
}
