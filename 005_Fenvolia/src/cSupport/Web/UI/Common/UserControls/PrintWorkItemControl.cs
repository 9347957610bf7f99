/*
 * Prints one change record. It reads the change id and a bit mask of selected print options, and
 * turns each set bit into two things: a load flag on a ChangeLoadSpan and the visibility of the
 * matching row or placeholder. It then fetches the change once with that span and fills only the
 * controls that ended up visible. The Visible properties set in the first phase are the shared
 * state that steers the second phase, so every load flag must be set before ChangeService.Get
 * runs. Detail header and splitter rows are switched on whenever any field in their section is
 * shown, and collection sections are rendered through helper calls such as FillOTNTable and
 * LoadCustomFieldValues.
 */
namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using System.Data.SqlClient;
	using Fenvolia.cSupport.Services;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Data.Proxy.Config;
	using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	///		Summary description for PrintWorkItemControl.
	/// </summary>
	public partial class PrintWorkItemControl : PrintControl 
	{
		#region LoadChangeFieldValues

		/// <summary>
		/// Loads the field values for a change.
		/// </summary>
		private void LoadChangeFieldValues()
		{
			// int.Parse throws if SourceEntryIdentifier is null, not an integer, or outside the
			// int range, so nothing below runs for a bad identifier.
			int changeId = int.Parse(this.SourceEntryIdentifier);

			// Each WorkItemPrintOptions value is tested against this mask with a bitwise AND. For
			// example, a mask holding only the Number and Status bits shows and loads just those
			// two rows, and every other chained assignment below yields false.
			long fieldValues = this.SelectedOptions;

			// The span is built with false, and the statements below then switch on only the
			// properties the chosen options need.
			ChangeLoadSpan ls = new ChangeLoadSpan(false);

			// The chained assignment gives the same boolean to the load flag and to the control's
			// Visible property, so a row is shown exactly when its data is fetched.
			ls.Number.Load = uxTableRow_Number.Visible = ((fieldValues & WorkItemPrintOptions.Number) > 0);

			ls.CustomNumber.Load = uxTableRow_AltNumber.Visible = ((fieldValues & WorkItemPrintOptions.AltNumber) > 0);
			ls.Number.Load = uxTableRow_Number.Visible = ((fieldValues & WorkItemPrintOptions.Number) > 0);
			// Both the status label and its type are loaded because the status text further down
			// compares the two.
			ls.Status.Label.Load = ls.Status.Type.Load = uxTableRow_Status.Visible = ((fieldValues & WorkItemPrintOptions.Status) > 0);
			ls.Priority.Load = uxTableRow_Priority.Visible = ((fieldValues & WorkItemPrintOptions.Priority) > 0);
			ls.Impact.Name.Load = uxTableRow_Imact.Visible = ((fieldValues & WorkItemPrintOptions.Impact) > 0);
			ls.Urgency.Name.Load = uxTableRow_Urgency.Visible = ((fieldValues & WorkItemPrintOptions.Urgency) > 0);
			ls.Assignee.DisplayName.Load = uxPlaceHolder_Assignee.Visible = ((fieldValues & WorkItemPrintOptions.Assignee) > 0);
			ls.Group.Name.Load = uxPlaceHolder_Group.Visible = ((fieldValues & WorkItemPrintOptions.Group) > 0);
			// One option covers the whole opened row: created date, source and author are all
			// loaded because that row displays all three.
			ls.CreatedDate.Load = ls.Source.Load = uxTableRow_OpenedDate.Visible = ls.Author.DisplayName.Load = ((fieldValues & WorkItemPrintOptions.OpenedDate) > 0);
			ls.ModifiedDate.Load = uxTableRow_ModifiedDate.Visible = ls.ModifiedBy.DisplayName.Load = ((fieldValues & WorkItemPrintOptions.ModifiedDate) > 0);
			ls.ClosedDate.Load = uxTableRow_ClosedDate.Visible = ls.ClosedBy.DisplayName.Load = ((fieldValues & WorkItemPrintOptions.ClosedDate) > 0);
			ls.Category.Load = uxPlaceHolder_Category.Visible = ((fieldValues & WorkItemPrintOptions.Category) > 0);
			ls.Description.Load = uxPlaceHolder_Description.Visible = ((fieldValues & WorkItemPrintOptions.Description) > 0);
			// Both the staff authorizer and the customer authorizer are loaded because either one
			// may supply the authorized-by name.
			ls.AuthorizationDate.Load = uxTableRow_AuthorizedDate.Visible = ls.Authorizer.DisplayName.Load = ls.CustomerAuthorizer.DisplayName.Load = ((fieldValues & WorkItemPrintOptions.AuthorizationDate) > 0);
			// The single Customer option pulls in the customer's contact fields and the company
			// display name, matching the customer block filled near the end.
			ls.Customer.DisplayName.Load = ls.Customer.CustomerID.Load = ls.Customer.Location.Load = ls.Customer.Department.Load = ls.Company.DisplayName.Load = ls.Customer.EmailAddress.Load = ls.Customer.Phone.Load = uxPlaceHolder_Customer.Visible = ((fieldValues & WorkItemPrintOptions.Customer) > 0);
			ls.ChangeType.Label.Load = uxTableRow_ChangeType.Visible = ((fieldValues & WorkItemPrintOptions.ChangeType) > 0);
			ls.ScheduleImplementationDate.Load = uxTableRow_ScheduledImplementationDate.Visible = ((fieldValues & WorkItemPrintOptions.ScheduledImplementationDate) > 0);
			ls.ActualImplementationDate.Load = uxTableRow_ActualImplementationDate.Visible = ((fieldValues & WorkItemPrintOptions.ActualImplementationDate) > 0);
			ls.ReviewDate.Load = uxTableRow_ReviewDate.Visible = ((fieldValues & WorkItemPrintOptions.ReviewDate) > 0);
			ls.DueDate.Load = uxTableRow_DueDate.Visible = ((fieldValues & WorkItemPrintOptions.DueDate) > 0);
			ls.Reason.Load = uxPlaceHolder_Reason.Visible = ((fieldValues & WorkItemPrintOptions.Reason) > 0);
			ls.Results.Load = uxPlaceHolder_Results.Visible = ((fieldValues & WorkItemPrintOptions.Results) > 0);
			ls.ServiceContract.Name.Load = uxTableRow_ServiceContract.Visible = ((fieldValues & WorkItemPrintOptions.ServiceContract) > 0);

			// From here on, sections are only switched on, never off, inside this method. The
			// change number is loaded with each of them; the custom-field lookup further down keys
			// on it.
			if ((fieldValues & WorkItemPrintOptions.Attachments) > 0)
			{
				ls.Number.Load = true;
				uxPlaceHolder_Attachments.Visible = true;
				ls.Attachments.LoadAllProperties();
			}

			// Selecting assets also reveals the scans placeholder, and loads each asset's owners'
			// display names and its type.
			if ((fieldValues & WorkItemPrintOptions.Assets) > 0)
			{
				uxPlaceHolder_Assets.Visible = true;
				uxPlaceHolder_Scans.Visible = true;
				ls.Number.Load = true;
				ls.Assets.LoadAllProperties();
				ls.Assets.Owners.DisplayName.Load = true;
				ls.Assets.Type.LoadAllProperties();
			}

			// Category is loaded here as well, because the category-level notify lists below are
			// queried only when the change has a category.
			if ((fieldValues & WorkItemPrintOptions.OthersToNotify) > 0)
			{
				uxPlaceHolder_OTN.Visible = true;

				ls.OtherCustomersToNotify.DisplayName.Load = true;
				ls.OtherCustomersToNotify.Company.Name.Load = true;
				ls.OtherCustomersToNotify.EmailAddress.Load = true;
				ls.OtherRepsToNotify.DisplayName.Load = true;
				ls.OtherRepsToNotify.EmailAddress.Load = true;
				ls.Category.Load = true;
			}

			// TotalTimeWorked is loaded for the hour and minute split shown in the history
			// section.
			if ((fieldValues & WorkItemPrintOptions.History) > 0)
			{
				ls.Number.Load = true;
				ls.TotalTimeWorked.Load = true;
				uxPlaceHolder_History.Visible = true;
				uxPlaceHolder_AdditionalHistory.Visible = true;
			}

			// The category's parent and each level's custom-field collection identifier are
			// requested so the custom-field walk up the category chain has data to read.
			if ((fieldValues & WorkItemPrintOptions.CustomFields) > 0)
			{
				uxPlaceHolder_CustomFields.Visible = true;
				ls.Number.Load = true;
				ls.Category.Parent.Load = true;
				ls.Category.CustomFieldCollectionIdentifier.Load = true;
				ls.Category.Parent.CustomFieldCollectionIdentifier.Load = true;
			}

			// Each associated kind gets its own set of columns: incidents and problems load
			// number, priority, assignee, date and status, and purchases load status, date,
			// approval fields and number.
			if ((fieldValues & WorkItemPrintOptions.AssociatedWorkItems) > 0)
			{
				uxPlaceHolder_AssociateWorkItems.Visible = true;

				ls.AssociatedIncidents.Number.Load = true;
				ls.AssociatedIncidents.Priority.Load = true;
				ls.AssociatedIncidents.Assignee.DisplayName.Load = true;
				ls.AssociatedIncidents.Customer.DisplayName.Load = true;
				ls.AssociatedIncidents.CreatedDate.Load = true;
				ls.AssociatedIncidents.Status.Label.Load = true;
				ls.AssociatedPurchases.Status.Label.Load = ls.AssociatedPurchases.Status.Type.Load = ls.AssociatedPurchases.CreatedDate.Load = ls.AssociatedPurchases.IsPendingApproval.Load = ls.AssociatedPurchases.ApprovalState.Load = ls.AssociatedPurchases.Number.Load = true;
				ls.AssociatedProblems.Number.Load = true;
				ls.AssociatedProblems.Priority.Load = true;
				ls.AssociatedProblems.Assignee.DisplayName.Load = true;
				ls.AssociatedProblems.CreatedDate.Load = true;
				ls.AssociatedProblems.Status.Label.Load = true;
			}

			if ((fieldValues & WorkItemPrintOptions.AssociatedConfigurationItems) > 0)
			{
				uxPlaceHolder_AssociateConfigurationItems.Visible = true;

				ls.AssociatedConfigurationItems.Name.Load = true;
				ls.AssociatedConfigurationItems.Type.Name.Load = true;
			}

			// This is the only fetch of the change itself. The code after it reads only the
			// properties whose flags were set above.
			Change change = ChangeService.Get(changeId, ls);

			// Every shown detail field also reveals the details header and its splitters. If no
			// detail option is selected, none of these blocks runs and the header is left as it
			// was.
			if (uxTableRow_AltNumber.Visible)
			{
				lblAltNumberValue.Text = change.CustomNumber;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_Number.Visible)
			{
				lblNumberValue.Text = change.Number;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_Status.Visible)
			{
				// The label is shown alone when, after trimming and lowering, it equals the
				// lowered type name; otherwise the type is appended. A label "Open" with type Open
				// shows "Open", while a label "Awaiting Review" with type Open shows "Awaiting
				// Review (Open)".
				lblStatusValue.Text = change.Status.Label.Trim().ToLower() == change.Status.Type.ToString().ToLower() ? change.Status.Label : change.Status.Label + " (" + change.Status.Type.ToString() + ")";

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_Priority.Visible)
			{
				lblPriorityValue.Text = change.Priority.ToString();

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_Imact.Visible)
			{
				lblImpactValue.Text = change.Impact.Name;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_Urgency.Visible)
			{
				lblUrgencyValue.Text = change.Urgency.Name;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailFieldsSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxPlaceHolder_Assignee.Visible)
			{
				// IsNew marks an unset assignee, which prints as "Unassigned". Assignee and group
				// use the assignee splitter rather than the detail-fields splitter.
				txtAssignee.Text = change.Assignee.IsNew ? "Unassigned" : change.Assignee.DisplayName;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_AssigneeSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxPlaceHolder_Group.Visible)
			{
				txtGroup.Text = change.Group.IsNew ? "Unassigned" : change.Group.Name;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_AssigneeSplitter.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxPlaceHolder_Category.Visible)
			{
				// The category text is produced by passing an HTML line-break string to the
				// category's ToString.
				lblCategorizationValue.Text = change.Category.ToString("<br />");

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_OpenedDate.Visible)
			{
				ltlOpenedDate.Text = DateFormatter.FormatDate(change.CreatedDate);
				// When the author is unset the entry is credited to "Customer". A Source of 1
				// prints "End User Desktop" and any other value prints "Direct Entry".
				ltlIncidentAuthor.Text = change.Author.IsNew ? "Customer" : change.Author.DisplayName;
				ltlSource.Visible = ltlVia.Visible = true;
				ltlSource.Text = change.Source == 1 ? "End User Desktop" : "Direct Entry";

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_ModifiedDate.Visible)
			{
				ltlModifiedDate.Text = DateFormatter.FormatDate(change.ModifiedDate);
				// When no modifier is set, the modification is attributed to "System".
				ltlModifiedBy.Text = change.ModifiedBy.IsNew ? "System" : change.ModifiedBy.DisplayName;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_AuthorizedDate.Visible)
			{
				// An authorization date equal to DateTime.MinValue counts as unset and hides its
				// cell. The text is still formatted either way.
				tdAuthorizedDate.Visible = change.AuthorizationDate != DateTime.MinValue;

				ltlAuthorizedDate.Text = DateFormatter.FormatDate(change.AuthorizationDate);

				// The staff authorizer wins over the customer authorizer. If both are unset,
				// ltlAuthorizedBy keeps whatever text it already had.
				if (!change.Authorizer.IsNew)
				{
					ltlAuthorizedBy.Text = change.Authorizer.DisplayName;
				}
				else if (!change.CustomerAuthorizer.IsNew)
				{
					ltlAuthorizedBy.Text = change.CustomerAuthorizer.DisplayName;
				}

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxTableRow_ClosedDate.Visible)
			{
				// The closed date cell is hidden the same way when the date equals
				// DateTime.MinValue.
				tdClosedDate.Visible = change.ClosedDate != DateTime.MinValue;

				ltlClosedDate.Text = DateFormatter.FormatDate(change.ClosedDate);
				ltlClosedBy.Text = change.ClosedBy.DisplayName;

				uxTableRow_DetailsHeader.Visible = true;
				uxTableRow_DetailsTableSplitter.Visible = true;
			}

			if (uxPlaceHolder_Description.Visible)
			{
				txtDescription.Text = change.Description;
			}

			// Notify lists are gathered from four levels. The change's own lists go into
			// tblIncidentOTN, and the category, customer and company lists each go into their own
			// table. Each table is filled only when its collection has entries.
			if (uxPlaceHolder_OTN.Visible)
			{
				uxLabel_OtnType.Text = change.EntityName;

				if (change.OtherCustomersToNotify.Count > 0)
				{
					FillOTNTable(tblIncidentOTN, change.OtherCustomersToNotify);
				}

				if (change.OtherRepsToNotify.Count > 0)
				{
					FillOTNTableReps(tblIncidentOTN, change.OtherRepsToNotify);
				}

				if (!change.Category.IsNew)
				{
					// The change's own collection load spans are reused, so the lists at every
					// level fetch the same columns.
					CustomerCollection custColl = CustomerCollectionService.GetOthersToNotify(change.Category, change.OtherCustomersToNotify.LoadSpan);
					if (custColl.Count > 0)
					{
						FillOTNTable(tblCategoryOTN, custColl);
					}

					SupportRepresentativeCollection repColl = SupportRepresentativeCollectionService.GetOthersToNotify(change.Category, change.OtherRepsToNotify.LoadSpan);
					if (repColl.Count > 0)
					{
						FillOTNTableReps(tblCategoryOTN, repColl);
					}
				}

				if (!change.Customer.IsNew)
				{
					// The customer-level notify placeholder is revealed only when the change has a
					// customer.
					uxPlaceHolder_CustomerCompanyOtn.Visible = true;

					CustomerCollection custColl = CustomerCollectionService.GetOthersToNotify(change.Customer, change.OtherCustomersToNotify.LoadSpan);
					if (custColl.Count > 0)
					{
						FillOTNTable(tblCustomerOTN, custColl);
					}

					SupportRepresentativeCollection repColl = SupportRepresentativeCollectionService.GetOthersToNotify(change.Customer, change.OtherRepsToNotify.LoadSpan);
					if (repColl.Count > 0)
					{
						FillOTNTableReps(tblCustomerOTN, repColl);
					}
				}

				if (!change.Company.IsNew)
				{
					CustomerCollection custColl = CustomerCollectionService.GetOthersToNotify(change.Company, change.OtherCustomersToNotify.LoadSpan);
					if (custColl.Count > 0)
					{
						FillOTNTable(tblCompanyOTN, custColl);
					}

					SupportRepresentativeCollection repColl = SupportRepresentativeCollectionService.GetOthersToNotify(change.Company, change.OtherRepsToNotify.LoadSpan);
					if (repColl.Count > 0)
					{
						FillOTNTableReps(tblCompanyOTN, repColl);
					}
				}
			}

			if (uxPlaceHolder_CustomFields.Visible)
			{
				DataSet ds = null;

				using (CustomFieldProxyService readerService = new CustomFieldProxyService())
				{
					// The data set starts with the change-level custom fields and then grows by
					// merging each category level's fields into it.
					ds = readerService.GetCustomFieldDetails(change.Number, CustomCollectionType.CHANGES);


                    // The walk goes from the change's category up through its parents and stops at
                    // the first category whose IsNew is true. For a Laptop category under
                    // Hardware, it merges Laptop's fields, then Hardware's, then ends.
                    for (Category category = change.Category; !category.IsNew; category = category.Parent)
                    {
                        // Each category's identifier and parent load flags are set before those
                        // properties are read in the same iteration.
                        category.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
                        category.LoadSpan.Parent.Load = true;
                        ds.Merge(readerService.GetCustomFieldDetails(change.Number, category.CustomFieldCollectionIdentifier, CustomCollectionType.CHANGES));
                    }
				}

				ltlCustomSectionLabel.Text = SysConfig.Change.CustomFieldsTabName;

				// Only the first table of the merged data set is rendered. The using block has
				// already disposed the service, but the data set stays in use here.
				LoadCustomFieldValues(ds.Tables[0], phCustomFields.Controls);
			}

			if (uxPlaceHolder_Attachments.Visible)
			{
				LoadAttachmentFieldValues(change.Attachments);
			}

			if (uxPlaceHolder_History.Visible)
			{
				// The total is split into hours and minutes by dividing by 60 and taking the
				// remainder. With an integer total of 135 this shows 2 and 15.
				txtTotalTimeWorkedHr.Text = (change.TotalTimeWorked / 60).ToString();
				txtTotalTimeWorkedMin.Text = (change.TotalTimeWorked % 60).ToString();

				LoadHistoryFieldValues(change);
			}

			if (uxPlaceHolder_Assets.Visible)
			{
				LoadAssetFieldValues(change.Assets, change);
			}

			// The customer block copies the fields loaded by the Customer option, company display
			// name included.
			if (uxPlaceHolder_Customer.Visible)
			{
				txtCustomerCompany.Text = change.Company.DisplayName;
				txtCustomerDepartment.Text = change.Customer.Department;
				txtCustomerEmail.Text = change.Customer.EmailAddress;
				txtCustomerLocation.Text = change.Customer.Location;
				txtCustomerName.Text = change.Customer.DisplayName;
				txtCustomerNumber.Text = change.Customer.CustomerID;
				txtCustomerPhone.Text = change.Customer.Phone;
			}

			if (uxTableRow_ChangeType.Visible)
			{
				lblChangeTypeValue.Text = change.ChangeType.Label;
			}

			if (uxTableRow_ActualImplementationDate.Visible)
			{
				// Unlike the authorized and closed dates, these optional dates keep their row
				// visible and show an empty string when the value equals DateTime.MinValue.
				lblActualImplementationDateValue.Text = change.ActualImplementationDate != DateTime.MinValue ? DateFormatter.FormatDate(change.ActualImplementationDate) : String.Empty;
			}

			if (uxTableRow_ScheduledImplementationDate.Visible)
			{
				lblScheduledImplementationDateValue.Text = change.ScheduleImplementationDate != DateTime.MinValue ? DateFormatter.FormatDate(change.ScheduleImplementationDate) : String.Empty;
			}

			if (uxTableRow_ReviewDate.Visible)
			{
				lblReviewDateValue.Text = change.ReviewDate != DateTime.MinValue ? DateFormatter.FormatDate(change.ReviewDate) : String.Empty;
			}

			if (uxTableRow_DueDate.Visible)
			{
				lblDueDateValue.Text = change.DueDate != DateTime.MinValue ? DateFormatter.FormatDate(change.DueDate) : String.Empty;
			}

			if (uxPlaceHolder_Reason.Visible)
			{
				txtReason.Text = change.Reason;
			}

			if (uxPlaceHolder_Results.Visible)
			{
				txtResults.Text = change.Results;
			}

			// The whole change is passed in so the incident, purchase and problem collections
			// loaded above can all be rendered into one table.
			if (uxPlaceHolder_AssociateWorkItems.Visible)
			{
				FillAssociatedWorkItemsTable(tblAssociatedWorkItems, change);
			}

			if (uxTableRow_ServiceContract.Visible)
			{
				txtServiceContract.Text = change.ServiceContract.Name;
			}

			// Configuration items are rendered with their name and type name, the only columns
			// loaded for them.
			if (uxPlaceHolder_AssociateConfigurationItems.Visible)
			{
				FillAssociatedConfigurationItemsTable(tblAssociatedConfigurationItems, change.AssociatedConfigurationItems);
			}
		}
		#endregion
	}
}
