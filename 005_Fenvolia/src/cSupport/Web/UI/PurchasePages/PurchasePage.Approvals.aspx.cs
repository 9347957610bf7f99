/*
 * Handles the approval workflow and the associated-work-items grid of the purchase page. Starting
 * approvals calls PurchaseService and rebuilds the page. LoadPendingApprovalUI then decides which
 * approval controls a rep sees, and the submit handler reads those same controls to choose an
 * action and an overrider before calling the matching service method. The approver drop-down
 * stores "type:id" values, which the postback handling turns into SelectedOverrider. The grid
 * collects linked changes, problems, incidents and purchases into one list, sorts it in Select and
 * marks source items as rows bind.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.Collections;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.PurchasePages 
{
	public partial class PurchasePage : LicensedPageBase 
	{
		#region Event Handlers

		protected void uxButton_SubmitApprovals_Click(object sender, EventArgs e)
		{
			// The load span turns on only the purchase fields these approval actions and the
			// refreshed page read.
			var purchaseLoadSpan = new PurchaseLoadSpan(false);
			purchaseLoadSpan.Number.Load = true;
			purchaseLoadSpan.Status.Label.Load = true;
			purchaseLoadSpan.Status.Type.Load = true;
			purchaseLoadSpan.ClosedDate.Load = true;
			purchaseLoadSpan.IsPendingApproval.Load = true;
			purchaseLoadSpan.ApprovalState.Load = true;
			purchaseLoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			purchaseLoadSpan.CurrentApprovalCycle.Name.Load = true;
			purchaseLoadSpan.CurrentApprovalCycle.CanceledPurchaseStatus.Label.Load = true;
			purchaseLoadSpan.ClosedBy.Load = true;
			purchaseLoadSpan.Comments.Load = true;
			purchaseLoadSpan.CurrentWorkflowGroup.Load = true;

			// overrider stays null for Comment and Cancel; only Approve and Decline set it below.
			IApprover overrider = null;

			// currentApprover is the acting rep and goes with overrider to ApproveApproval and
			// DeclineApproval, unless it is cleared below.
			var currentApprover = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			currentApprover.LoadSpan.DisplayName.Load = true;
			var purchase = new Purchase(CurrentPurchase.Identifier, purchaseLoadSpan);

			var comment = uxTextBox_ApprovalComment.Text;

			// The action list is visible only when LoadPendingApprovalUI found the rep to be an
			// approver or an allowed overrider; otherwise only the cancel-button path below
			// applies.
			if(uxDropDownList_ApprovalActions.Visible)
			{
				// The value is the integer set on each item in HandleLoad; the placeholder parses
				// too but matches none of the cases below, so nothing is submitted.
				var action = (ApprovalRequestAction)int.Parse(uxDropDownList_ApprovalActions.SelectedValue);
				
				if(action == ApprovalRequestAction.Approve || action == ApprovalRequestAction.Decline)
				{
					var supportRepresentativeLoadSpan = new SupportRepresentativeLoadSpan(false);
					supportRepresentativeLoadSpan.DisplayName.Load = true;
					var currentApprovers = ApproverCollectionService.GetCurrentApprovers(CurrentPurchase);

					// A listed approver acts for themselves: they become the overrider, loaded
					// with DisplayName, and currentApprover is nulled so only one rep is passed.
					if(currentApprovers.Contains(CurrentRepProxyService.SupportRepresentative))
					{
						currentApprover = null;

						overrider = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier,
							supportRepresentativeLoadSpan);
					}
					else if(currentApprovers.Count > 1)
					{
						// With several approvers the rep had to pick one; SelectedOverrider comes
						// from the parsed "type:id" value and is left unchanged if the "0:0"
						// placeholder was still selected.
						overrider = SelectedOverrider;
					}
					else if(currentApprovers.Count == 1)
					{
						// With a single approver there is no choice, so that approver is the
						// overrider and the acting rep is still passed as currentApprover.
						overrider = currentApprovers[0];
					}
				}

				switch((int)action)
				{
					case ApprovalRequestAction.Approve:
						PurchaseService.ApproveApproval(purchase, overrider, currentApprover, comment);
						break;
					case ApprovalRequestAction.Decline:
						PurchaseService.DeclineApproval(purchase, overrider, currentApprover, comment);
						break;
					case ApprovalRequestAction.Comment:

						// A comment is recorded against the acting rep directly and does not use
						// the overrider logic.
						PurchaseService.CommentOnApproval(purchase, CurrentRepProxyService.SupportRepresentative, comment);
						break;
					case ApprovalRequestAction.Cancel:
						// CancelApproval redirects and ends the response, so nothing after this
						// switch runs for a cancel.
						CancelApproval(purchase, comment);
						break;
				}

				//if it's a comment, just refresh the UI
				if(action == ApprovalRequestAction.Comment)
				{
					// A comment leaves the approval pending, so the form is cleared and only the
					// history is reloaded.
					uxDropDownList_ApprovalActions.ClearSelection();
					uxTextBox_ApprovalComment.Text = string.Empty;
					RefreshHistory();
					return;
				}

				//if its an approve or a decline, leave the UI as pending approvals, athough there are no actions.
				//also set the close window button visible
				if(action == ApprovalRequestAction.Approve || action == ApprovalRequestAction.Decline)
				{
					// After an approve or decline the rep has nothing left to do here, so the
					// action controls are hidden and only the close button is offered.
					uxDropDownList_ApprovalActions.Visible = false;
					uxDropDownList_CurrentApprovers.Visible = false;
					uxSpan_ApporverOverride.Visible = false;
					uxLabel_CurrentApprover.Visible = false;

					uxLabel_ApprovalBarText.Text = "Action Submitted.";

					uxButton_CloseWindow.Visible = true;
					uxButton_CloseWindow.Enabled = true;
					return;
				}
			}
			else if(uxButton_CancelApprovals.Visible)
			{
				// This branch runs when the rep is neither an approver nor an overrider but was
				// shown the cancel button because they can edit.
				CancelApproval(purchase, comment);
			}
		}

		private void CancelApproval(Purchase purchase, string comment)
		{
			PurchaseService.CancelApproval(purchase, CurrentRepProxyService.SupportRepresentative, comment);
			// Reloads the same page by purchase ID so it renders from stored data; passing true
			// ends the current response at once.
			var url = string.Format("{0}?ID={1}", Request.Url.AbsolutePath, CurrentPurchase.Identifier);
			Response.Redirect(url, true);
		}

		protected void uxButton_InitiateApprovals_Click(object sender, EventArgs e)
		{
			// Uses the same field selection as the submit handler, without the closing, comment
			// and workflow-group fields.
			var purchaseLoadSpan = new PurchaseLoadSpan(false);
			purchaseLoadSpan.Number.Load = true;
			purchaseLoadSpan.Status.Label.Load = true;
			purchaseLoadSpan.Status.Type.Load = true;
			purchaseLoadSpan.ClosedDate.Load = true;
			purchaseLoadSpan.IsPendingApproval.Load = true;
			purchaseLoadSpan.ApprovalState.Load = true;
			purchaseLoadSpan.CurrentApprovalWorkflowGuid.Load = true;
			purchaseLoadSpan.CurrentApprovalCycle.Name.Load = true;
			purchaseLoadSpan.CurrentApprovalCycle.CanceledPurchaseStatus.Label.Load = true;

			var purchase = new Purchase(CurrentPurchase.Identifier, purchaseLoadSpan);

			
			// The service works on the freshly loaded copy, and the status, modified and
			// approval-cycle fields are then copied onto CurrentPurchase, which the rest of the
			// page keeps using.
			PurchaseService.InitiateApprovals(purchase, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
			CurrentPurchase.Status = purchase.Status;
			CurrentPurchase.ModifiedBy = purchase.ModifiedBy;
			CurrentPurchase.ModifiedDate = purchase.ModifiedDate;
			CurrentPurchase.CurrentApprovalWorkflowGuid = purchase.CurrentApprovalWorkflowGuid;
			CurrentPurchase.CurrentApprovalCycle = purchase.CurrentApprovalCycle;
			LoadFieldValues();

			// LoadFieldValues runs first so the rebuilt UI sees the copied values; allowEditLoaded
			// is cleared before InitializeUI and RefreshHistory rebuild the page for its new
			// state.
			allowEditLoaded = false;
			InitializeUI();
			RefreshHistory();
		}
		
		#endregion

		#region UI Interactions

		private void LoadPendingApprovalUI()
		{
			//show the approval table
			uxTable_ApprovalActions.Visible = true;

			if(AllowEdit)
			{
				lbAddWorkHistory.Visible = true;
			}
			else
			{
				lbAddWorkHistory.Visible = false;
			}

			//get the approvers
			var approvers = ApproverCollectionService.GetCurrentApprovers(CurrentPurchase);

			//change behaviors if current rep can override approvals
			//set defaults of controls to be hidden
			uxButton_CancelApprovals.Visible = false;
			// Every approval control is first hidden and enabled, so each call starts from a known
			// state whatever an earlier request left; the branches below show only what applies.
			uxButton_CloseWindow.Visible = false;
			uxDropDownList_ApprovalActions.Visible = false;
			uxDropDownList_CurrentApprovers.Visible = false;
			uxSpan_ApporverOverride.Visible = false;
			uxLabel_CurrentApprover.Visible = false;

			//set defaults of controls to be enabled
			uxDropDownList_ApprovalActions.Enabled = true;
			uxDropDownList_CurrentApprovers.Enabled = true;
			uxButton_CancelApprovals.Enabled = true;
			uxButton_SubmitApprovals.Enabled = true;
			uxButton_CancelSubmitApproval.Enabled = true;
			uxTextBox_ApprovalComment.Enabled = true;
			// Drops any ReadOnly attribute left on the comment box so it can be typed in again.
			uxTextBox_ApprovalComment.Attributes.Remove("ReadOnly");
			uxTextBox_ApprovalComment.CssClass = string.Empty;

			//the current rep is one of the specified approvers.
			//set the UI based on if this is accessed through the approve link or comment link in change controls.
			if(approvers.Contains(CurrentRepProxyService.SupportRepresentative))
			{
				// A listed approver gets the action list with no override controls.
				uxLabel_ApprovalBarText.Text = string.Format("This {0} is pending your approval.",
					CurrentPurchase.Title.ToLower());
				uxDropDownList_ApprovalActions.Visible = true;
			}

				//rep is not one of the specified approvers, but it has the ability to be one
				//enable the drop downs
			else if(CurrentRepProxyService.SupportRepresentative.AllowApproverOverride && approvers.Count >= 1)
			{
				// An override-capable rep also sees the override span; at least one approver must
				// exist to act for.
				uxLabel_ApprovalBarText.Text = string.Format("This {0} is pending approval. To provide approval override:",
					CurrentPurchase.Title.ToLower());
				uxDropDownList_ApprovalActions.Visible = true;
				uxSpan_ApporverOverride.Visible = true;

				//if there is more than one approver, use the drop down. you have to choose who you are overriding for.
				if(approvers.Count > 1)
				{
					//clear and start the drop down list
					uxDropDownList_CurrentApprovers.Visible = true;
					// Item values are "entityType:identifier" with "0:0" as the placeholder;
					// HandlePostBack splits them on the colon to rebuild the chosen approver.
					uxDropDownList_CurrentApprovers.Items.Clear();
					uxDropDownList_CurrentApprovers.Items.Insert(
						0,
						new ListItem("Select an Approver", "0:0"));

					//sort the approvers by name
					var comparer = new GenericComparer<IApprover>(GenericComparer<IApprover>.SortDirection.Ascending,
						"DisplayName");
					// Sorts the approvers list in place by DisplayName before it fills the
					// drop-down.
					approvers.Sort(comparer);

					ListItem item = null;
					foreach(var a in approvers)
					{
						// Any approver that is not a Customer is tagged as a
						// SupportRepresentative.
						var itemValue = a is Customer
							? ((int)EntityTypes.Customer).ToString()
							: ((int)EntityTypes.SupportRepresentative).ToString();
						itemValue += ":" + a.Identifier.ToString();
						item = new ListItem(a.DisplayName, itemValue);
						uxDropDownList_CurrentApprovers.Items.Add(item);
					}
				}
					//if its just one, dont use the drop down, just the field showing who you are overriding
				else if(approvers.Count == 1)
				{
					// A single approver is shown as a label, and the submit handler uses
					// approvers[0] directly.
					uxLabel_CurrentApprover.Visible = true;
					uxLabel_CurrentApprover.Text = approvers[0].DisplayName;
				}
			}

				//actions are: approve, decline, comment, cancel
				//current user cannot approve. set it to pending approvals
			else
			{
				// Everyone else sees only the status text; reps who can edit also get the cancel
				// button.
				uxLabel_ApprovalBarText.Text = "This purchase request is pending approval.";
				if(AllowEdit)
				{
					uxButton_CancelApprovals.Visible = true;
				}
			}

			if(uxDropDownList_ApprovalActions.Visible)
			{
				// The Cancel item is added or removed on each call according to AllowEdit; the
				// null check stops repeated calls from adding it twice.
				var item = uxDropDownList_ApprovalActions.Items.FindByValue(((int)ApprovalRequestAction.Cancel).ToString());

				if(AllowEdit)
				{
					if(item == null)
						uxDropDownList_ApprovalActions.Items.Add(new ListItem("Cancel Approvals",
							((int)ApprovalRequestAction.Cancel).ToString()));
				}
				else if(item != null)
				{
					uxDropDownList_ApprovalActions.Items.Remove(item);
				}
			}
		}

		#endregion

		#region AssociatedWorkItems

		protected void uxLinkButton_RefreshAssociated_Click(object sender, EventArgs e)
		{
			// Rebinding re-runs the data source's Selecting event, so the list is rebuilt from
			// CurrentPurchase.
			uxGridView_AssociatedWorkItems.DataBind();
		}

		protected void uxObjectDataSource_AssociatedWorkItems_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			var associatedWorkItems = new List<IWorkItem>();

			// Changes and problems are included only when their management features are on;
			// incidents and purchases are always included.
			if(SysConfig.Global.UseChangeManagement)
			{
				foreach(Change data in CurrentPurchase.AssociatedChanges)
				{
					associatedWorkItems.Add(data);
				}
			}

			if(SysConfig.Global.UseProblemManagement)
			{
				foreach(Entities.Problem data in CurrentPurchase.AssociatedProblems)
				{
					associatedWorkItems.Add(data);
				}
			}

			foreach(Incident data in CurrentPurchase.AssociatedIncidents)
			{
				associatedWorkItems.Add(data);
			}

			foreach(Purchase data in CurrentPurchase.AssociatedPurchases)
			{
				associatedWorkItems.Add(data);
			}

			// The key matches the associatedWorkItems parameter of Select below.
			e.InputParameters.Add("associatedWorkItems", associatedWorkItems);
		}

		public static List<IWorkItem> Select(List<IWorkItem> associatedWorkItems, string sortExpression)
		{
			//sort the list
			if(!string.IsNullOrEmpty(sortExpression))
			{
				// The property is the text before the first space. "Number DESC" sorts descending
				// on Number, and "Number" alone sorts ascending.
				var sortAscending = GenericComparer<IWorkItem>.SortDirection.Ascending;
				if(sortExpression.Contains(" DESC"))
				{
					sortAscending = GenericComparer<IWorkItem>.SortDirection.Descending;
				}

				var sortParameter = sortExpression.Split(' ');
				var sortProperty = sortParameter[0];

				associatedWorkItems.Sort(new GenericComparer<IWorkItem>(sortAscending, sortProperty));
			}

			// A null or empty expression returns the list in the order it was built.
			return associatedWorkItems;
		}

		protected void uxGridView_AssociatedWorkItems_DataBound(object sender, EventArgs e)
		{
			// Source identifiers become strings so they can be compared with the key text parsed
			// from each row.
			var sourceIncidentId = CurrentPurchase.SourceIncident.Identifier.ToString();
			var sourceProblemId = CurrentPurchase.SourceProblem.Identifier.ToString();
			var sourceChangeId = CurrentPurchase.SourceChange.Identifier.ToString();
			
			foreach(GridViewRow row in (sender as GridView).Rows)
			{
				if(row.RowType == DataControlRowType.DataRow)
				{
					var entityParametersDelimiter = ":";
					// The first data-key value is split on ':'. Part 0 is the item's identifier,
					// part 1 its EntityTypes number and part 3 the identifier compared with this
					// purchase, so "12:t:x:40" gives keyId 12 and workItemId 40.
					var dataValueField = (((sender as GridView).DataKeys[row.RowIndex].Values[0].ToString()).Split(entityParametersDelimiter.ToCharArray()));
					var keyId = dataValueField[0];
					var workItemId = dataValueField[3];
					var entityType = (EntityTypes)(int.Parse(dataValueField[1]));

					var lbNumber = row.FindControl("uxLinkButton_Number") as LinkButton;
					// The link opens the item on the client instead of posting back; the return
					// false cancels the postback.
					lbNumber.OnClientClick = string.Format("WorkItem.openWorkItem({0}, '{1}');return false;", keyId, entityType.ToString().ToLower());

					var createdDate = row.FindControl("uxLabel_CreatedDateItemTemplate") as Label;
					
					//IsSource
					var uxLabel_IsSource = row.FindControl("uxLabel_IsSource") as Label;
					var uxLabel_PurchaseIsSource = row.FindControl("uxLabel_PurchaseIsSource") as Label;

					// A row is marked as the source only when its type and identifier match a
					// source item that is not new.
					if(entityType == EntityTypes.Incident && keyId == sourceIncidentId && !CurrentPurchase.SourceIncident.IsNew)
					{
						uxLabel_IsSource.Visible = true;
					}
					else if(entityType == EntityTypes.Problem && keyId == sourceProblemId && !CurrentPurchase.SourceProblem.IsNew)
					{
						uxLabel_IsSource.Visible = true;
					}
					else if(entityType == EntityTypes.Change && keyId == sourceChangeId && !CurrentPurchase.SourceChange.IsNew)
					{
						uxLabel_IsSource.Visible = true;
					}

					// The second marker appears when the fourth key part equals this saved
					// purchase's identifier.
					if(!CurrentPurchase.IsNew && CurrentPurchase.Identifier == int.Parse(workItemId))
					{
						uxLabel_PurchaseIsSource.Visible = true;
					}

					try
					{
						// Reformats the bound date; text that does not parse is left as bound by
						// the empty catch.
						createdDate.Text = DateFormatter.FormatDate(DateTime.Parse(createdDate.Text));
					}
					catch { }
				}
			}
		}

		#endregion
	}
}
