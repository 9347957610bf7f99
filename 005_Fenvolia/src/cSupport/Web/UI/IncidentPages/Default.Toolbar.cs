/*
 * Builds the incident page's "Incident" action menu and sets which toolbar buttons and links are
 * visible, based on the current incident's state, the rep's roles and system configuration. The
 * single method reads CurrentIncident, PreviousStatus, AllowEdit, SysConfig and several collection
 * services. It adds items to a local top-level menu item, which is attached to uxRadMenu at the
 * end only if it received at least one item. A closed previous status gets only reopen and
 * work-history options, while any other status gets the customer, category, hierarchy, routing,
 * contract, asset and work-history options. After that status branch, the template, override,
 * scheduling, approval, problem and change/purchase sections apply in every case.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.Common.userControls;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	public partial class IncidentPage : LicensedPageBase
	{
		/// <summary>
		/// Reads page state such as PreviousStatus, PreviousEffectiveSla, HasAdditionalCustomers,
		/// the group hidden field and the tab strip's tab visibility, so these must already hold
		/// values for the current incident before it is called.
		/// </summary>
		private void InitIncidentMenu()
		{
			// The same string is the text of the top-level item and is passed to each child item's
			// constructor, together with the menu's client id.
			var parent = "Incident";
			var menuClientId = uxRadMenu.ClientID;
			// set up base menu
			var workMenu = new FenvoliaRadMenuItem(parent);
			// set up base menu item for "Add to Work History"	
			var addToWorkHistoryMenuItem = new FenvoliaRadMenuItem("Add to Work History...", "javascript:WorkItem.addEntryToWorkHistory('incident')", parent, menuClientId);

			// setting up top or intermediary incident menu elements that are dependents/parents

			bool currentIncidentHasParent = CurrentIncident.Parent.IsNew == false;
			// The children are loaded only to test whether there is at least one.
			bool currentIncidentHasDependents = IncidentCollectionService.GetImmediateChildren(CurrentIncident, new IncidentLoadSpan(false)).Count > 0;
			// The workflow flags, like the parent and dependent flags above, decide both whether
			// the hierarchy link is shown and which Remove From Hierarchy items appear further
			// down.
			bool incidentIsWorkflowParent = IncidentRelationshipService.IsWorkflowParent(CurrentIncident);
			bool incidentIsWorkflowChild = IncidentRelationshipService.IsWorkflowChild(CurrentIncident);

			// initializing hierarchy link
			if (incidentIsWorkflowParent || incidentIsWorkflowChild || currentIncidentHasParent || currentIncidentHasDependents)
				uxLinkButton_ViewHierarchy.Visible = true;
			else if (CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled || CurrentIncident.GeneratedDate == DateTime.MinValue)
			{
				// Reached only when the incident has no parent, dependents or workflow ties but is
				// Scheduled or has GeneratedDate equal to DateTime.MinValue. The link is then
				// shown only if the incident has a saved template that is a hierarchy template.
				if (CurrentIncident.Template.IsNew == false)
				{
					// link to hierarchy template page if current template is hierarchy template
					if (IncidentTemplateService.IsHierarchyTemplate(new IncidentTemplate(CurrentIncident.Template.Identifier)))
					{
						uxLinkButton_ViewHierarchy.Visible = true;
						// A new incident built from a hierarchy template shows the link but cannot
						// use it.
						if (CurrentIncident.IsNew == true)
						{
							uxLinkButton_ViewHierarchy.Enabled = false;
						}
					}
					else
						uxLinkButton_ViewHierarchy.Visible = false;
				}
				else
					uxLinkButton_ViewHierarchy.Visible = false;
			}
			else
				uxLinkButton_ViewHierarchy.Visible = false;

			// setting up reopen opportunity
			if (PreviousStatus.Type == IncidentStatusTypes.Closed)
			{
				// Reopen needs the change-status role and a GeneratedDate other than
				// DateTime.MinValue. Without that role, only the work-history item can appear in
				// this branch.
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Status) && CurrentIncident.GeneratedDate != DateTime.MinValue)
					workMenu.Items.Add(new FenvoliaRadMenuItem("Reopen", "javascript:reopenIncident()", parent, menuClientId));

				// setting up add to work history opportunity
				Group group = new Group(GetIntFieldValue(uxHiddenField_GroupId));
				// Everything is gated by AllowAddWorkHistoryOnClosedIncidents, including
				// Incident_Add_Work_History. Under that setting any one permission branch is
				// enough. The group comes from the hidden field, not from the incident. Both
				// locations must be saved so that two unset locations never count as a match.
				if (SysConfig.Incident.WorkHistory.AllowAddWorkHistoryOnClosedIncidents &&
					(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All)
					|| (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Assigned) && CurrentIncident.PreviousAssignee == CurrentRepProxyService.SupportRepresentative
					|| (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Authored) && CurrentIncident.Author == CurrentRepProxyService.SupportRepresentative
					|| (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Groups) && CurrentRepProxyService.SupportRepresentative.Groups.Contains(group)
					|| (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_My_Location) && CurrentIncident.PreviousAssignee.Location.IsNew == false
					&& CurrentRepProxyService.SupportRepresentative.Location.IsNew == false && CurrentIncident.PreviousAssignee.Location == CurrentRepProxyService.SupportRepresentative.Location) ||
					CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Work_History))))))
					workMenu.Items.Add(addToWorkHistoryMenuItem);
			}
			else
			{
				// setting up customer selection opportunity
				if (!CurrentIncident.IsPendingApproval && (CurrentIncident.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Customer)))
				{
					// The toolbar button and both separators are shown together with the menu
					// item. The else branch hides the button and the end separator.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Select Customer...", "javascript:WorkItem.selectCustomer('incident')", parent, menuClientId));
					uxToolbar_SelectCustomer.Visible = true;
					uxToolbar_CustomerEndSeparator.Visible = true;
					uxToolbar_Separator.Visible = true;
				}
				else
				{
					uxToolbar_SelectCustomer.Visible = false;
					uxToolbar_CustomerEndSeparator.Visible = false;
				}

				// While approval is pending, no additional-customer items are added, and so this
				// block adds no separator either.
				if (CurrentIncident.IsPendingApproval == false)
				{
					// setting up additional customer menu elements
					if (CurrentIncident.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Additional_Customer))
					{
						workMenu.Items.Add(new FenvoliaRadMenuItem("Add Additional Customer...", "javascript:addAdditionalCustomer()", parent, menuClientId));
					}
					if (CurrentIncident.IsNew || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Remove_Additional_Customer))
					{
						var removeAdditionalCustomer = new FenvoliaRadMenuItem("Remove Additional Customer...", "javascript:removeAdditionalCustomer()", parent, menuClientId);
						// The remove item is still added when there are no additional customers,
						// but it is disabled.
						if (!HasAdditionalCustomers)
						{
							// disable remove additional customer if no customer attached
							removeAdditionalCustomer.Enabled = false;
						}
						workMenu.Items.Add(removeAdditionalCustomer);
					}
					// The count includes every item added so far, including Select Customer. The
					// separator therefore appears whenever any customer-related item exists.
					if (workMenu.Items.Count > 0) workMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
				}

				// setting up categorization opportunity
				if (((!CurrentIncident.IsPendingApproval && AllowEdit) || CurrentIncident.IsNew) && SysConfig.Incident.Categories.Enabled)
				{
					// Categorize needs categories to be enabled in configuration and the incident
					// to be either new or editable and not pending approval.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Categorize...", @"javascript:CategorySelect.ShowTreeView();", parent, menuClientId));
					workMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
					uxToolbar_Categorize.Visible = true;
					uxToolbar_CategoryEndSeparator.Visible = true;
				}
				else
				{
					uxToolbar_Categorize.Visible = false;
					uxToolbar_CategoryEndSeparator.Visible = false;
				}

				// setting up acknowledgment opportunity
				if (AllowEdit &&
					(CurrentIncident.IsNew == false) &&
					(SysConfig.Incident.Features.AcknowledgementEnabled) &&
					(CurrentIncident.CurrentAcknowledgment.IsNew == false) &&
					(CurrentRepProxyService.SupportRepresentative == CurrentIncident.CurrentAcknowledgment.AcknowledgmentRep) &&
					(CurrentRepProxyService.SupportRepresentative == CurrentIncident.Assignee) &&
					(CurrentIncident.CurrentAcknowledgment.AcknowledgmentDate == DateTime.MinValue))
				{
					// All of these must hold: an existing acknowledgment that is not yet dated
					// (DateTime.MinValue), and the current rep is both its acknowledgment rep and
					// the assignee.
					acknowledgmentBar.Visible = true;
				}
				else
				{
					acknowledgmentBar.Visible = false;
				}

				// setting up add to hierarchy opportunity
				if (!CurrentIncident.IsPendingApproval && AllowEdit && CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled)
				{
					// add to hierarcy menu elements
					// create hierarchy menu item

					var addHierarchyMenuItem = new FenvoliaRadMenuItem("Add to Hierarchy");

					// Open and Closed submenus come from the status overload. The third call uses
					// the overload without a status.
					addHierarchyMenuItem.Items.Add(GetAddIncidentRelationshipSubMenu(IncidentStatusTypes.Open, parent, menuClientId));
					addHierarchyMenuItem.Items.Add(GetAddIncidentRelationshipSubMenu(IncidentStatusTypes.Closed, parent, menuClientId));
					addHierarchyMenuItem.Items.Add(GetAddIncidentRelationshipSubMenu(parent, menuClientId));

					// New incidents see Add to Hierarchy but cannot use it.
					if (CurrentIncident.IsNew) addHierarchyMenuItem.Enabled = false; else addHierarchyMenuItem.Enabled = true;

					workMenu.Items.Add(addHierarchyMenuItem);

					// remove from hierarchy menu elements
					if ((incidentIsWorkflowChild == false && ((incidentIsWorkflowParent && currentIncidentHasParent) || (!incidentIsWorkflowParent && (currentIncidentHasParent || currentIncidentHasDependents)))))
					{
						// Workflow children never get this item. A workflow parent that has a
						// parent gets only the 'parent' option. For other incidents: with both a
						// parent and dependents, all three options appear; with a parent only,
						// just 'self'; with dependents only, 'self' and 'children'.
						var removeHierarchyMenuItem = new FenvoliaRadMenuItem("Remove From Hierarchy");
						// set up hierarchy menu item
						if (incidentIsWorkflowParent && currentIncidentHasParent)
						{
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Current Incident and Dependent Hierarchy", "javascript:removeIncidentRelationship('parent')", parent, menuClientId));
						}
						else if (currentIncidentHasParent && currentIncidentHasDependents)
						{
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Current Incident and Dependent Hierarchy", "javascript:removeIncidentRelationship('parent')", parent, menuClientId));
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Dependent Hierarchy Below Current Incident", "javascript:removeIncidentRelationship('children')", parent, menuClientId));
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Current Incident Only", "javascript:removeIncidentRelationship('self')", parent, menuClientId));
						}
						else if (currentIncidentHasParent)
						{
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Current Incident Only", "javascript:removeIncidentRelationship('self')", parent, menuClientId));
						}
						else if (currentIncidentHasDependents)
						{
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Current Incident Only", "javascript:removeIncidentRelationship('self')", parent, menuClientId));
							removeHierarchyMenuItem.Items.Add(new FenvoliaRadMenuItem("Dependent Hierarchy Below Current Incident", "javascript:removeIncidentRelationship('children')", parent, menuClientId));
						}
						if (CurrentIncident.IsNew) removeHierarchyMenuItem.Enabled = false; else removeHierarchyMenuItem.Enabled = true;

						workMenu.Items.Add(removeHierarchyMenuItem);
					}
					// This separator follows the hierarchy group even when no Remove From
					// Hierarchy item was added.
					workMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
				}

				RoutingConfig routingConfig = SysConfig.Incident.Routing;

				// setting up route/change group opportunity
				if (!CurrentIncident.IsPendingApproval && (CurrentIncident.IsNew ||
					((CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route_By_Group_Only)) ||
					(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route))) &&
					(routingConfig.GroupBased.Enabled || routingConfig.LocationBased.Enabled || routingConfig.NameBased.Enabled || routingConfig.SkillsBased.Enabled)))
				{
					// Reached when approval is not pending and either the incident is new, or the
					// rep has a routing role and at least one routing mode is enabled. Because the
					// routing-mode check sits inside the role group, a new incident gets these
					// items even when every mode is off.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Route...", string.Format("javascript:ToggleRouteTreeView()"), parent, menuClientId));
					// Posts back with 'uxButton_RouteToSelf' as the event target, so the page's
					// server-side handler for that control performs the routing.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Route to Self", "javascript:__doPostBack('uxButton_RouteToSelf','')", parent, menuClientId));
					workMenu.Items.Add(new FenvoliaRadMenuItem("Change Assignee's Group...", "javascript:WorkItem.changeGroup()", parent, menuClientId));
					uxToolbar_Route.Visible = true;
					// Cancelling the event bubble and returning false stops the click from going
					// further than opening the route tree.
					uxToolbar_Route.Attributes.Add("onclick", string.Format("javascript:ToggleRouteTreeView(); event.cancelBubble = true; return false;"));
					uxToolbar_RouteToSelf.Visible = true;
					uxAssigneeInfo.Enabled = true;
					// In the else branch uxAssigneeInfo is left as it was, so its enabled state
					// then comes from elsewhere.
					uxAssigneeInfo.LinkOnClientClick = ("ToggleRouteTreeView(); event.cancelBubble = true; return false;");
				}
				else
				{
					uxToolbar_Route.Visible = false;
					uxToolbar_RouteToSelf.Visible = false;
				}

				// setting up select service contract
				if (SysConfig.Global.UseServiceContracts && SysConfig.ServiceContract.UseWithIncidents)
				{
					// This item depends only on the two service-contract settings, not on pending
					// approval or AllowEdit.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Select Service Contract...",
						string.Format("javascript:WorkItem.selectNewServiceContract({0})", EntityTypes.Incident), parent, menuClientId));
					uxServiceContractInfo.Enabled = true;
				}


				// setting up select asset opportunity
				if (!CurrentIncident.IsPendingApproval && uxRadTabStrip.Tabs[3].Visible && AllowEdit)
				{
					// Asset selection also needs the fourth tab (index 3) to be visible, so that
					// tab's visibility must be set before this method runs.
					workMenu.Items.Add(new FenvoliaRadMenuItem("Select Asset...", "javascript:AssetViewer.selectAsset();", parent, menuClientId));
					uxToolbar_SelectAsset.Visible = true;
				}
				else
				{
					uxToolbar_SelectAsset.Visible = false;
				}
				// setting up add work history opportunity
				if (CurrentIncident.IsNew || AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Work_History))
				{
					// The same item instance is used as in the closed branch. Only one branch
					// runs, so it is added at most once.
					workMenu.Items.Add(addToWorkHistoryMenuItem);
					uxToolbar_AddWorkHistory.Visible = true;
				}
				else
				{
					uxToolbar_AddWorkHistory.Visible = false;
				}
			}

			// setting up use template opportunity
			if ((CurrentIncident.IsNew || AllowEdit) &&
				!CurrentIncident.IsPendingApproval &&
				CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled)
			{
				// This section runs after either status branch, so a closed incident that is still
				// editable and not Scheduled can also get this item.
				workMenu.Items.Add(new FenvoliaRadMenuItem("Use Incident Template...", "javascript:useTemplate()", parent, menuClientId));
				uxToolbar_UseTemplate.Visible = true;
			}
			else
			{
				uxToolbar_UseTemplate.Visible = false;
			}
			// Same rule as the incident template, plus the Incident_Use_Workflows role.
			if ((CurrentIncident.IsNew || AllowEdit) && !CurrentIncident.IsPendingApproval && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Use_Workflows) && CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled)
			{
				workMenu.Items.Add(new FenvoliaRadMenuItem("Use Hierarchy Template...", "javascript:useWorkflowTemplate()", parent, menuClientId));
				uxToolbar_UseWorkflowTemplate.Visible = true;
			}
			else
			{
				uxToolbar_UseWorkflowTemplate.Visible = false;
			}

			// setting up override fields opportunity
			if (!CurrentIncident.IsNew && CurrentRepProxyService.AllowDataOverride)
			{
				// A separator is added only if the menu already holds more than two items. For
				// example, with exactly two items, Override Data directly follows them.
				if (workMenu.Items.Count > 2) workMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
				workMenu.Items.Add(new FenvoliaRadMenuItem("Override Data...", "javascript:overrideData()", parent, menuClientId));
			}

			// setting up schedule opportunity
			if ((CurrentIncident.IsNew && CurrentIncident.Parent.IsNew && !CurrentIncident.IsPendingApproval) ||
			    (CurrentIncident.Status.Type == IncidentStatusTypes.Scheduled && CurrentIncident.GeneratedDate == DateTime.MinValue))
			{
				// The separator uses the same more-than-two-items threshold as the override
				// section.
				if (workMenu.Items.Count > 2) workMenu.Items.Add(new FenvoliaRadMenuSeparatorItem());
				
				// The second argument is "true" when the incident already has a saved schedule.
				// The same script is used by both the menu item and the toolbar button's onclick.
				var tcScript = string.Format("javascript:scheduleTicket({0},{1})", CurrentIncident.Identifier.ToString(), CurrentIncident.Schedule.IsNew ? "false" : "true");
				workMenu.Items.Add(new FenvoliaRadMenuItem("Ticket Scheduling...", tcScript, parent, menuClientId));
				uxToolbar_Schedule.Visible = true;
				uxToolbar_Schedule.Attributes["onclick"] = tcScript;
			}
			else
				uxToolbar_Schedule.Visible = false;

			// setting up approval opportunity
			if (AllowEdit && !CurrentIncident.IsNew && SysConfig.Incident.Approvals.Enabled &&
				!CurrentIncident.IsPendingApproval && PreviousEffectiveSla.ApprovalRequired)
			{
				// Approvals also need the previous effective SLA to require approval.
				workMenu.Items.Add(new FenvoliaRadMenuItem("Initiate Approvals...", "javascript:WorkItem.initiateApproval()", parent, menuClientId));
			}

			// setting up ad-hoc approval opportunity
			if (AllowEdit && !CurrentIncident.IsNew && SysConfig.Incident.Approvals.Enabled && !CurrentIncident.IsPendingApproval &&
				ApprovalCycleCollectionService.GetAdHocCycles(new ApprovalCycleLoadSpan(false)).Count > 0)
			{
				// Ad-hoc cycles are loaded without reference to this incident; the item only needs
				// at least one to exist.
				workMenu.Items.Add(new FenvoliaRadMenuItem("Initiate Ad Hoc Approval...", "javascript:WorkItem.initiateAdHocApproval()", parent, menuClientId));
			}

			// setting up close related problem opportunity
			if (SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Status) &&
				CurrentIncident.Status.Type != IncidentStatusTypes.Closed && CurrentIncident.Status.Type != IncidentStatusTypes.Scheduled)
			{
				// The item is added only when at least one related problem has a workaround.
				if (ProblemCollectionService.RelatedProblemsWithWorkaround(new Incident(CurrentIncident.Identifier)).Count > 0)
				{
					FenvoliaRadMenuItem closeProblemMenuItem = new FenvoliaRadMenuItem("Close From Associated Problem...", "javascript:closeFromRelatedProblem()", parent, menuClientId);
					workMenu.Items.Add(closeProblemMenuItem);
				}

			}




			// adding workMenu to the master menu
			if (workMenu.Items.Count > 0)
				uxRadMenu.Items.Add(workMenu);



			#region Change Management Toolbar
			// When this outer check fails, none of the change or purchase links are changed here,
			// so they keep their visibility from markup or earlier code.
			if (AllowEdit && CurrentIncident.Status.Type != IncidentStatusTypes.Closed && !CurrentIncident.IsPendingApproval)
			{
				// Inside the outer check, only UseChangeManagement adds anything new; the
				// AllowEdit and Closed tests repeat the outer ones.
				if (SysConfig.Global.UseChangeManagement && AllowEdit && CurrentIncident.Status.Type != IncidentStatusTypes.Closed)
				{
					// When this check fails, the new-change link is not hidden in this block and
					// keeps its earlier visibility. The purchase block below hides its
					// new-purchase link in the same case.
					if (!CurrentIncident.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
					{
						uxLinkButton_AssociateNewChange.Visible = true;
						// Opens the change page in a new window with the incident id and number in
						// the query, and returns false so no postback follows.
						uxLinkButton_AssociateNewChange.OnClientClick = string.Format("javascript:window.open('../Change/Default.aspx?IncidentID={0}&IncidentNumber={1}'); return false;",
							CurrentIncident.Identifier.ToString(), CurrentIncident.Number);
					}
					uxLinkButton_AssociateExistingChange.Visible = true;
					// The client id of the hidden field is passed to the script, together with the
					// incident and change entity types used for the association.
					uxLinkButton_AssociateExistingChange.OnClientClick = string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;",
					  uxHiddenField_AssociatedChangeIds.ClientID, EntityTypes.Incident, EntityTypes.Change);
				}
				else
					uxLinkButton_AssociateNewChange.Visible = uxLinkButton_AssociateExistingChange.Visible = false;
			

				if (SysConfig.Global.UsePurchasing)
				{
					// A new purchase needs a saved incident and the purchasing author role.
					// Otherwise the link is explicitly hidden.
					if (!CurrentIncident.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
					{
						uxLinkButton_AssociateNewPurchase.Visible = true;
						uxLinkButton_AssociateNewPurchase.OnClientClick = string.Format("javascript:window.open('../Purchase/Default.aspx?IncidentID={0}&IncidentNumber={1}'); return false;",
							CurrentIncident.Identifier.ToString(), CurrentIncident.Number);
					}
					else
						uxLinkButton_AssociateNewPurchase.Visible = false;

					// Linking an existing purchase needs only UsePurchasing plus the outer edit
					// conditions, not the author role.
					uxLinkButton_AssociateExistingPurchase.Visible = true;
					uxLinkButton_AssociateExistingPurchase.OnClientClick = string.Format("javascript:WorkItem.addWorkItems('{0}', {1}, {2}); return false;",
						uxHiddenField_AssociatedPurchaseIds.ClientID, EntityTypes.Incident, EntityTypes.Purchase);
				}
				else
				{
					uxLinkButton_AssociateNewPurchase.Visible = false;
					// With purchasing off, both purchase links are hidden.
					uxLinkButton_AssociateExistingPurchase.Visible = false;
				}



				#endregion

			}
		}

	}
}
