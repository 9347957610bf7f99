/*
 * Handles the work items linked to a change on the change page: custom fields, related incidents,
 * a related problem, purchases and related changes. Client script writes ids into hidden fields,
 * and each field's ValueChanged postback handler applies them. Incident, problem-list and purchase
 * handlers rebuild the change's in-memory collections and write the ids back as comma-terminated
 * lists. Problem linking and change hierarchies are saved at once through services, with audit
 * history entries; hierarchy edits run inside one TransactionManager transaction. Afterwards
 * handlers rebind the incident grid and reload menus, fields, UI or history.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fenvolia.cSupport.Data;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.ChangePages
{
	public partial class ChangePage : LicensedPageBase
	{
		/// <summary>
		/// Rebuilds the custom field control in three steps: register the change-type fields,
		/// register each category collection from root to leaf, then load this change's values into
		/// everything registered.
		/// </summary>
		private void LoadCustomFields()
		{
			customFields.ClearCustomFields();
			// && binds tighter than ||, so the fields are read-only for an existing change the
			// user cannot edit, and for any change pending approval, even a new one.
			customFields.IsReadOnly = !CurrentChange.IsNew && !AllowEdit || CurrentChange.IsPendingApproval;
			customFields.AddCustomFields(CustomCollectionType.CHANGES);

			ArrayList categoryCustomFields = new ArrayList();
			if (!CurrentChange.Category.IsNew)
			{
				Category category = CurrentChange.Category;

				// Walks up the parent chain until a category reports IsNew, which ends the chain
				// here; the load flags are set so the collection id and parent are read for each
				// level.
				while (!category.IsNew)
				{
					category.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
					category.LoadSpan.Parent.Load = true;

					// An identifier of zero or less means the category has no collection of its
					// own and is skipped.
					if (category.CustomFieldCollectionIdentifier > 0)
					{
						categoryCustomFields.Add(category.CustomFieldCollectionIdentifier);
					}

					category = category.Parent;
				}
			}

			if (categoryCustomFields.Count > 0)
			{
				// The list was filled leaf first, so it is read backwards: leaf 7 with parent 3 is
				// stored as [7, 3] and added as 3 then 7, putting root fields first.
				for (int i = categoryCustomFields.Count - 1; i >= 0; i--)
				{
					customFields.AddCustomFields((int)categoryCustomFields[i]);
				}
			}

			// Must run after every AddCustomFields call, since it fills values into the fields
			// registered so far.
			customFields.LoadCustomFields(CurrentChange.Number, CustomCollectionType.CHANGES, CurrentChange.Identifier);
		}

		/// <summary>
		/// Copies the current incidents into a fresh collection, appends one Incident per posted id
		/// and assigns the result back to the change.
		/// </summary>
		protected void uxHiddenField_NewRelatedIncidentIds_ValueChanged(object sender, EventArgs e)
		{
			IncidentCollection relatedIncidents = new IncidentCollection();
			relatedIncidents.Merge(CurrentChange.AssociatedIncidents);

			if (!string.IsNullOrEmpty(uxHiddenField_NewRelatedIncidentIds.Value))
			{
				// Each comma-separated item must parse as an integer; an empty item, as after a
				// trailing comma, makes int.Parse throw.
				foreach (string i in uxHiddenField_NewRelatedIncidentIds.Value.Split(','))
				{
					relatedIncidents.Add(new Incident(int.Parse(i), CurrentChange.AssociatedIncidents.LoadSpan));
				}
			}

			CurrentChange.AssociatedIncidents = relatedIncidents;
			// Rebuilt as each id followed by a comma, so incidents 4 and 9 give "4,9,".
			uxHiddenField_RelatedIncidentIds.Value = "";
			foreach (Incident i in CurrentChange.AssociatedIncidents)
			{
				uxHiddenField_RelatedIncidentIds.Value += i.Identifier + ",";
			}

			uxGridView_RelatedIncidents.DataBind();

			InitMenus();
		}

		protected void uxLinkButton_RemoveRelatedIncidents_Click(object sender, EventArgs e)
		{
			IncidentCollection relatedIncidents = new IncidentCollection();
			relatedIncidents.Merge(CurrentChange.AssociatedIncidents);

			// Each ticked row's key is its DataKey, "id:entityId:0:0"; the incidents ticked (16) leave
			// the change, whose save reads them from uxHiddenField_RelatedIncidentIds.
			foreach (string key in uxGridView_RelatedIncidents.RowSelector.SelectedValues)
			{
				// Only rows whose second key part is the Incident entity type are removed; rows of
				// other types stay linked.
				string[] splitID = key.Split(':');
				if (int.Parse(splitID[1]) == (int)EntityTypes.Incident)
					relatedIncidents.Remove(new Incident(int.Parse(splitID[0])));
			}

			CurrentChange.AssociatedIncidents = relatedIncidents;
			uxHiddenField_RelatedIncidentIds.Value = "";
			foreach (Incident i in CurrentChange.AssociatedIncidents)
			{
				uxHiddenField_RelatedIncidentIds.Value += i.Identifier + ",";
			}

			// The flag is written as lowercase "false" and is only cleared here, once no incidents
			// remain; it is never set to true in this handler.
			if (CurrentChange.AssociatedIncidents.Count == 0)
			{
				uxHiddenField_OpenRelatedIncidentsExist.Value = Boolean.FalseString.ToLower();
			}

			// Clears the ticks before rebinding so removed rows do not stay selected.
			uxGridView_RelatedIncidents.RowSelector.SelectedValues.Clear();
			uxGridView_RelatedIncidents.DataBind();
		}

		/// <summary>
		/// An empty value does nothing, "-1" unlinks the change's first associated problem, and any
		/// other value is parsed as the id of a problem to link.
		/// </summary>
		protected void uxHiddenField_RelatedProblemId_ValueChanged(object sender, EventArgs e)
		{
			// One timestamp is shared so the change and problem audit entries carry the same time.
			DateTime created = DateTime.Now;

			if (uxHiddenField_RelatedProblemId.Value.Length == 0)
				return;

			if (uxHiddenField_RelatedProblemId.Value == "-1")
			{
				if (CurrentChange.AssociatedProblems.Count > 0)
				{
					ChangeAuditHistory changeAuditHistory = new ChangeAuditHistory();
					changeAuditHistory.CreatedDate = created;
					changeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
					changeAuditHistory.ChangeNumber = CurrentChange.Number;
					// Both audit entries are built from AssociatedProblems[0] before
					// RemoveRelatedProblem, and the collection is cleared only after the service
					// call.
					changeAuditHistory.Entry = string.Format(CHANGE_AUDIT_PROBLEM_REMOVED, ProblemService.GetProblemLink(CurrentChange.AssociatedProblems[0]));
					ChangeAuditHistoryService.Save(changeAuditHistory);

					ProblemAuditHistory problemAuditHistory = new ProblemAuditHistory();
					problemAuditHistory.CreatedDate = created;
					problemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
					problemAuditHistory.ProblemNumber = CurrentChange.AssociatedProblems[0].Number;
					problemAuditHistory.Entry = string.Format(PROBLEM_AUDIT_PROBLEM_REMOVED, ChangeService.GetChangeLink(CurrentChange));
					ProblemAuditHistoryService.Save(problemAuditHistory);

					ChangeService.RemoveRelatedProblem(CurrentChange, CurrentChange.AssociatedProblems[0]);
					CurrentChange.AssociatedProblems.Clear();
				}
			}
			else
			{
				// Loads just the problem number and status type, which the audit entries and link
				// need here.
				ProblemLoadSpan span = new ProblemLoadSpan(false);
				span.Number.Load = true;
				span.Status.Type.Load = true;
				Problem p = ProblemService.Get(int.Parse(uxHiddenField_RelatedProblemId.Value), span);

				ChangeAuditHistory changeAuditHistory = new ChangeAuditHistory();
				changeAuditHistory.CreatedDate = created;
				changeAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
				changeAuditHistory.ChangeNumber = CurrentChange.Number;
				changeAuditHistory.Entry = string.Format(CHANGE_AUDIT_PROBLEM_ADDED, ProblemService.GetProblemLink(p));
				ChangeAuditHistoryService.Save(changeAuditHistory);

				// These saves run outside a transaction, so a failure partway leaves the earlier
				// saves in place.
				ChangeService.SaveRelatedProblem(CurrentChange, p);

				ProblemAuditHistory problemAuditHistory = new ProblemAuditHistory();
				problemAuditHistory.CreatedDate = created;
				problemAuditHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
				problemAuditHistory.ProblemNumber = p.Number;
				problemAuditHistory.Entry = string.Format(PROBLEM_AUDIT_PROBLEM_ADDED, ChangeService.GetChangeLink(CurrentChange));
				ProblemAuditHistoryService.Save(problemAuditHistory);

				CurrentChange.AssociatedProblems.Add(p);
			}

			// Reloads history, fields and UI so the new audit entries and problem link show.
			RefreshHistory();

			LoadFieldValues();
			InitializeUI();

			uxGridView_RelatedIncidents.DataBind();
		}

		/// <summary>
		/// Same merge pattern as the incident handler, writing the comma-terminated problem ids
		/// into uxHiddenField_RelatedProblemId.
		/// </summary>
		protected void uxHiddenField_NewRelatedProblemId_ValueChanged(object sender, EventArgs e)
		{
			ProblemCollection relatedProblems = new ProblemCollection();
			relatedProblems.Merge(CurrentChange.AssociatedProblems);

			if (!string.IsNullOrEmpty(uxHiddenField_NewRelatedProblemId.Value))
			{
				foreach (string i in uxHiddenField_NewRelatedProblemId.Value.Split(','))
				{
					relatedProblems.Add(new Problem(int.Parse(i), CurrentChange.AssociatedProblems.LoadSpan));
				}
			}

			CurrentChange.AssociatedProblems = relatedProblems;
			uxHiddenField_RelatedProblemId.Value = "";
			foreach (Problem i in CurrentChange.AssociatedProblems)
			{
				uxHiddenField_RelatedProblemId.Value += i.Identifier + ",";
			}

			RefreshHistory();
			LoadFieldValues();
			InitializeUI();
			uxGridView_RelatedIncidents.DataBind();

			InitMenus();
		}

		/// <summary>
		/// Same merge pattern for purchases; the posted ids are added to the change in memory only.
		/// </summary>
		protected void uxHiddenField_NewAssociatedPurchaseIds_ValueChanged(object sender, EventArgs e)
		{
			PurchaseCollection associatedPurchases = new PurchaseCollection();
			associatedPurchases.Merge(CurrentChange.AssociatedPurchases);

			if (!string.IsNullOrEmpty(uxHiddenField_NewAssociatedPurchaseIds.Value))
			{
				foreach (string i in uxHiddenField_NewAssociatedPurchaseIds.Value.Split(','))
				{
					associatedPurchases.Add(new Purchase(int.Parse(i), CurrentChange.AssociatedPurchases.LoadSpan));
				}
			}

			CurrentChange.AssociatedPurchases = associatedPurchases;
			uxHiddenField_AssociatedPurchaseIds.Value = "";
			foreach (Purchase p in CurrentChange.AssociatedPurchases)
			{
				uxHiddenField_AssociatedPurchaseIds.Value += p.Identifier + ",";
			}

			uxGridView_RelatedIncidents.DataBind();

			InitMenus();
		}

		/// <summary>
		/// Joins the posted changes into one workflow hierarchy under the current change: reuses
		/// the change's existing workflow item, or builds a new hierarchy rooted at a new item for
		/// it.
		/// </summary>
		protected void uxHiddenField_RelatedChangeIds_ValueChanged(object sender, EventArgs e)
		{
			if (uxHiddenField_RelatedChangeIds.Value.Length == 0)
				return;

			ChangeWorkflow workflow = new ChangeWorkflow();
			ChangeWorkflowHierarchy workflowHierarchy = new ChangeWorkflowHierarchy();
			WorkflowItem currentWorkflowItem = new WorkflowItem();

			DateTime date = DateTime.Now;
			ChangeAuditHistory history = new ChangeAuditHistory();

			history.ChangeNumber = CurrentChange.Number;
			history.CreatedDate = date;
			history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			StringBuilder sb = new StringBuilder();

			List<WorkflowItem> childItems = new List<WorkflowItem>();
			// removeWorkflows holds the linked changes' old workflows to delete; savedChanges
			// holds every change id later pointed at the resulting workflow.
			List<int> removeWorkflows = new List<int>();
			List<int> savedChanges = new List<int>();

			// Each linked change is loaded with only its workflow data and number.
			ChangeLoadSpan loadSpan = new ChangeLoadSpan(false);
			loadSpan.Workflow.Workflow.Load = true;
			loadSpan.Number.Load = true;

			if (!CurrentChange.Workflow.IsNew)
			{
				//Get existing workflow and hierarchy
				workflow = new ChangeWorkflow(CurrentChange.Workflow.Identifier, CurrentChange.LoadSpan.Workflow);
				workflowHierarchy = workflow.WorkflowHierarchy;
				currentWorkflowItem = workflowHierarchy.FindItem(ChangeWorkflowService.FindItemForChange(workflowHierarchy.Items, CurrentChange.Identifier));
			}
			else
			{
				//Create new workflow based on this change
				currentWorkflowItem.ChangeId = CurrentChange.Identifier;
				currentWorkflowItem.Guid = Guid.NewGuid();
				workflowHierarchy.Items.Add(currentWorkflowItem);

				savedChanges.Add(CurrentChange.Identifier);
			}
	
			//Create child Items for each linked change
			string[] changeIdentifiers = uxHiddenField_RelatedChangeIds.Value.Split(',');

			try
			{
				TransactionManager.BeginTransaction();

				foreach (string i in changeIdentifiers)
				{
					//Get linked change and its workflow
					Change childChange = ChangeService.Get(int.Parse(i), loadSpan);
					savedChanges.Add(childChange.Identifier);

					WorkflowItem childItem = new WorkflowItem();

					// A change without a workflow gets a fresh item; one with a workflow brings
					// the first item of its hierarchy, and its old workflow is queued for
					// deletion.
					if (childChange.Workflow.IsNew)
					{
						childItem.Guid = Guid.NewGuid();
						childItem.ChangeId = childChange.Identifier;
					}
					else
					{
						childItem = childChange.Workflow.WorkflowHierarchy.Items[0];
						ChangeWorkflowService.FindChangesForHierarchy(savedChanges, childChange.Workflow.WorkflowHierarchy.Items);
						removeWorkflows.Add(childChange.Workflow.Identifier);
					}

					childItems.Add(childItem);

					// Builds one line per linked change for the current change's audit entry,
					// while each linked change gets its own entry pointing back.
					sb.AppendFormat(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(childChange));
					sb.Append(Environment.NewLine);

					ChangeAuditHistory childHistory = new ChangeAuditHistory();
					childHistory.ChangeNumber = childChange.Number;
					childHistory.CreatedDate = date;
					childHistory.Entry = string.Format(ADD_CHANGE_RELATIONSHIP, ChangeService.GetChangeLink(CurrentChange));
					childHistory.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

					ChangeAuditHistoryService.Save(childHistory);
				}

				if (childItems.Count > 0)
				{
					currentWorkflowItem.ChildItems.AddRange(childItems);
				}

				// The hierarchy is serialized into the workflow and saved before the loop below
				// reads workflow.Identifier.
				workflow.Workflow = workflowHierarchy.Serialize();
				ChangeWorkflowService.Save(workflow);

				foreach (int i in savedChanges)
				{
					//update workflowIdentifier for all changes
					ChangeService.UpdateCurrentWorkflowIdentifier(new Change(i), new ChangeWorkflow(workflow.Identifier));
				}

				// Old workflows are deleted only after all changes have been repointed.
				foreach (int i in removeWorkflows)
				{
					//remove left over workflows
					ChangeWorkflowService.Delete(new ChangeWorkflow(i));
				}

				history.Entry = sb.ToString().Trim();
				ChangeAuditHistoryService.Save(history);

				// The finally block rolls back only if a transaction is still active after the
				// commit or catch.
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception er)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(er);
				}

				throw;
			}
			finally
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
			}

			// Points the in-memory change and the hidden field at the saved workflow id for the
			// reload below.
			CurrentChange.Workflow = new ChangeWorkflow(workflow.Identifier);
			uxHiddenField_WorkflowHierarchyId.Value = workflow.Identifier.ToString();

			LoadFieldValues();
			InitializeUI();
			RefreshHistory();

		}

		/// <summary>
		/// The hidden field's value selects the removal mode inside one transaction.
		/// </summary>
		protected void uxHiddenField_RemoveFromHierarchy_ValueChanged(object sender, EventArgs e)
		{
			try
			{
				TransactionManager.BeginTransaction();

				// Any value other than "1", "2" or "3" removes nothing, yet the empty transaction
				// is still committed and the page reloaded.
				switch (uxHiddenField_RemoveFromHierarchy.Value)
				{
					case "1": // remove this change and all of its children
						RemoveCurrentChangeAndChildrenFromHierarchy();
						break;
					case "2": // remove children only
						RemoveChildrenFromHierarchy();
						break;
					case "3": // remove this change only
						RemoveCurrentChangeFromHierarchy();
						break;
				}

				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception er)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(er);
				}

				throw;
			}
			finally
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback();
				}
			}

			LoadFieldValues();
			InitializeUI();
			RefreshHistory();
		}
	}
}
