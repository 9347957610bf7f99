/*
 * Prepares the incident page for a ticket that already exists and fills its status list, custom
 * fields and menus. InitExistingTicket loads the field values, then checks view rights and
 * category access, redirecting to an error page if either fails. Those redirects end the response,
 * so the reopen and related-incident steps run only for reps allowed to see the ticket.
 * LoadStatuses and LoadCustomFields read CurrentIncident and its category to decide what the form
 * offers. InitMenus clears the Telerik menu and rebuilds it one group at a time; each Init method
 * adds one top-level item and sets the matching toolbar buttons' visibility to agree with it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Telerik.Web.UI;
using FenvoliaRadMenuItem = Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem;
using FenvoliaRadMenuSeparatorItem = Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuSeparatorItem;
using PermissionRoleTypes = mivaTix.Framework.Web.PermissionRoleTypes;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.IncidentPages
{
	public partial class IncidentPage : LicensedPageBase
	{
		void InitExistingTicket()
		{
			LoadFieldValues();

			// Viewing is allowed if any one rule passes: view-all rights, or being the assignee,
			// or being the author, or belonging to the incident's group. It is also allowed when
			// the rep shares the assignee's location, but both locations must be saved, so two
			// unset locations never match. Finally, with approvals on and the incident pending
			// approval, the approver or a rep allowed to override may view. The rep is redirected
			// only when every rule fails.
			if (!m_ViewAllIncidents)
			{
				if (!(m_ViewMyAssignedIncidents && CurrentIncident.Assignee == CurrentRepProxyService.SupportRepresentative))
				{
					if (!(m_ViewMyAuthoredIncidents && CurrentIncident.Author == CurrentRepProxyService.SupportRepresentative))
					{
						if (!(m_ViewMyGroupsIncidents && CurrentRepProxyService.SupportRepresentative.Groups.Contains(CurrentIncident.Group)))
						{
							if (!(m_ViewMyLocationIncidents
							      && !CurrentIncident.Assignee.Location.IsNew
							      && !CurrentRepProxyService.SupportRepresentative.Location.IsNew
							      && CurrentIncident.Assignee.Location == CurrentRepProxyService.SupportRepresentative.Location))
							{
								if (!(Config.SysConfig.Incident.Approvals.Enabled
								      && CurrentIncident.IsPendingApproval
								      && (CurrentRepProxyService.IsIncidentApprover(CurrentIncident) || CurrentRepProxyService.SupportRepresentative.AllowApproverOverride)))
								{
									DenyPermission();
								}
							}
						}
					}
				}
			}

			// This gate is separate from the one above. With categories on, a rep whose groups
			// can't reach the incident's category is turned away unless that rep is the assignee,
			// compared by Identifier.
			if (Config.SysConfig.Incident.Categories.Enabled && !CategoryService.CanGroupsAccessCategory(CurrentIncident.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative) && CurrentIncident.Assignee.Identifier != CurrentRepProxyService.SupportRepresentative.Identifier)
			{
				DenyCategoryAccess();
			}

			HandleAdditionalCustomers();
			// Reopening needs PreviousStatus to be Closed and the query value to be exactly
			// "True", compared case-sensitively.
			if (PreviousStatus.Type == IncidentStatusTypes.Closed && Request.QueryString["Reopen"] != null && Request.QueryString["Reopen"] == "True")
				ReopenIncident();

			// Related carries a comma-separated list of incident ids, such as 12,15.
			if (Request.QueryString["Related"] != null && Request.QueryString["Related"] != string.Empty)
				SaveRelatedIncidents(Request.QueryString["Related"]);
		}

		void SaveRelatedIncidents(string ids)
		{
			// A load span built with false and then given Number and IssueDescription fetches only
			// those two fields of each related incident.
			var incidentLoadSpan = new IncidentLoadSpan(false);
			incidentLoadSpan.Number.Load = true;
			incidentLoadSpan.IssueDescription.Load = true;
			var incidents = new IncidentCollection();
			// ModifiedBy is set to a stub holding only the rep's identifier before any
			// relationship is saved.
			CurrentIncident.ModifiedBy = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			// Split keeps empty entries, so 12,,15 hands int.Parse an empty string, which throws
			// FormatException. Every id is fetched before the first save, so one bad id means no
			// relationship is saved.
			string[] List = ids.Split(new[] { ',' });
			foreach (string s in List)
			{
				incidents.Add(IncidentService.Get(int.Parse(s), incidentLoadSpan));
			}
			foreach (Incident incident in incidents)
			{
				IncidentRelationshipService.Save(CurrentIncident, incident);
			}
		}

		void LoadStatuses()
		{
			var statusLoadSpan = new IncidentStatusLoadSpan(false);
			statusLoadSpan.Label.Load = true;
			statusLoadSpan.Type.Load = true;
			IncidentStatusCollection statusCollection;

			// && binds tighter than ||, so Resolved is offered when the current status is
			// Resolved, or when it is Closed and the query asks to reopen. Otherwise only Open,
			// Closed and InProgress are listed.
			if (CurrentIncident.Status.Type == IncidentStatusTypes.Resolved || CurrentIncident.Status.Type == IncidentStatusTypes.Closed && Request.QueryString["Reopen"] != null && Request.QueryString["Reopen"] == "True")
				statusCollection = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Open | IncidentStatusTypes.Closed | IncidentStatusTypes.InProgress | IncidentStatusTypes.Resolved, false, true);
			else
				statusCollection = IncidentStatusCollectionService.Get(statusLoadSpan, IncidentStatusTypes.Open | IncidentStatusTypes.Closed | IncidentStatusTypes.InProgress, false, true);

			// Records where the status configured for closing incidents from a problem sits in the
			// list. The same collection is bound to the drop-down, so this index matches the
			// drop-down's item order. If that status isn't in the list, the hidden field keeps its
			// previous value.
			for (int i = 0; i < statusCollection.Count; i++)
			{
				if (statusCollection[i].Identifier == Config.SysConfig.Problem.IncidentClosureStatus.Identifier)
				{
					uxHiddenField_IndexProblemCloseStatus.Value = i.ToString();
					break;
				}
			}

			uxDropDownList_IncidentStatus.DataSource = statusCollection;
			uxDropDownList_IncidentStatus.DataBind();
		}

		void LoadCustomFields()
		{
			customFields.ClearCustomFields();
			// Fields are read-only for a saved incident the rep may not edit; a new incident
			// always stays editable.
			customFields.IsReadOnly = !CurrentIncident.IsNew && !AllowEdit;
			customFields.AddCustomFields(CustomCollectionType.INCIDENTS);
			var catsCollectionIds = new ArrayList();
			// Walks from the incident's category up to the root, collecting each nonzero custom
			// field collection id. The loop ends when a category without a saved parent is
			// replaced by a new, empty Category.
			if (!CurrentIncident.Category.IsNew)
			{
				var loadSpan = new CategoryLoadSpan(false);
				loadSpan.CustomFieldCollectionIdentifier.Load = true;
				loadSpan.Parent.Load = true;
				var category = CategoryService.Get(CurrentIncident.Category.Identifier, loadSpan);
				while (!category.IsNew)
				{
					category.LoadSpan.CustomFieldCollectionIdentifier.Load = true;
					category.LoadSpan.Parent.Load = true;
					if (category.CustomFieldCollectionIdentifier > 0)
					{
						catsCollectionIds.Add(category.CustomFieldCollectionIdentifier);
					}
					category = !category.Parent.IsNew ? CategoryService.Get(category.Parent.Identifier, loadSpan) : new Category();
				}
			}

			if (catsCollectionIds.Count > 0)
			{
				// Ids were gathered leaf first, so adding them in reverse puts the root's fields
				// first. With collection 7 on the leaf, 3 on its parent and 1 on the root, they
				// are added as 1, 3, 7, all after the general incident fields.
				for (int i = catsCollectionIds.Count - 1; i >= 0; i--)
				{
					customFields.AddCustomFields((int)catsCollectionIds[i]);
				}
			}

			customFields.LoadCustomFields(CurrentIncident.Number, CustomCollectionType.INCIDENTS, CurrentIncident.Identifier);
		}

		void DenyPermission()
		{
			// Redirect with endResponse true ends the request here, so nothing after the call in
			// InitExistingTicket runs.
			Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
		}

		void DenyCategoryAccess()
		{
			Response.Redirect("~/ErrorPages/CustomError.aspx?Error=UnauthorizedCategoryAccess", true);
		}

		void InitMenus()
		{
			// The menu is cleared first so a rebuild doesn't duplicate groups. The calls below add
			// the groups in the order they appear.
			uxRadMenu.Items.Clear();
			InitSelectionMenu();
			InitNewMenu();
			InitIncidentMenu();
			InitFindMenu();
			InitAdditionalCustomersMenu();
			FillOutWorkItemMenuBar();
			uxDiv_AdditionalCustomersAndHierarchy.Visible = true;
			// A control's Visible reads false while its parent is hidden, which is why the div is
			// shown first if the links sit inside it. The div then stays visible only when the
			// hierarchy or additional-customers link is.
			uxDiv_AdditionalCustomersAndHierarchy.Visible = uxLinkButton_ViewHierarchy.Visible || uxLinkButton_AdditionalCustomers.Visible;
		}

		void InitSelectionMenu()
		{
			const string grp = "Selection";
			string clientID = uxRadMenu.ClientID;
			var radMenuItem = new FenvoliaRadMenuItem(grp);

			FenvoliaRadMenuItem radMenuItem2;
			// Save items appear only while PreviousStatus isn't Closed and the incident isn't
			// awaiting approval. The rep must also be able to create (for a new ticket), edit, or
			// hold one of the customer, routing, status, priority or work-history roles.
			if (PreviousStatus.Type != IncidentStatusTypes.Closed && !CurrentIncident.IsPendingApproval)
			{
				if (CurrentIncident.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New)
				    || AllowEdit
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Customer)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Route)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Status)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Edit_All)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Change_Priority)
				    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Add_Work_History))
				{
					radMenuItem.Items.Add(new FenvoliaRadMenuItem("Save...", "javascript:WorkItem.HandleSave('false')", grp, clientID));
					uxToolbar_Save.Visible = true;
					radMenuItem.Items.Add(new FenvoliaRadMenuItem("Save and Close Window...", "javascript:WorkItem.HandleSave('true')", grp, clientID));
					uxToolbar_SaveAndClose.Visible = true;
					// When save is available, Close Window calls cSupport.doCloseWindow; every
					// other branch uses WorkItem.doClose.
					radMenuItem2 = new FenvoliaRadMenuItem("Close Window", "javascript:cSupport.doCloseWindow();", grp, clientID);
				}
				else
				{
					uxToolbar_Save.Visible = false;
					uxToolbar_SaveAndClose.Visible = false;
					radMenuItem2 = new FenvoliaRadMenuItem("Close Window", "javascript:WorkItem.doClose();", grp, clientID);
				}
			}
			else
			{
				uxToolbar_Save.Visible = false;
				uxToolbar_SaveAndClose.Visible = false;
				radMenuItem2 = new FenvoliaRadMenuItem("Close Window", "javascript:WorkItem.doClose();", grp, clientID);
			}

			// Delete and Print need a saved incident. Delete also needs the delete role, while
			// Print has no role check.
			if (!CurrentIncident.IsNew)
			{
				if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
				{
					radMenuItem.Items.Add(new FenvoliaRadMenuItem("Delete", "javascript:doDelete();", grp, clientID));
				}

				radMenuItem.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:WorkItem.doPrint('incident');", grp, clientID));
				uxToolbar_Print.Visible = true;
			}
			else
			{
				uxToolbar_Print.Visible = false;
			}

			// Close Window always comes last, after a separator.
			radMenuItem.Items.Add(new FenvoliaRadMenuSeparatorItem());
			radMenuItem.Items.Add(radMenuItem2);
			uxRadMenu.Items.Add(radMenuItem);
		}

		void InitNewMenu()
		{
			const string grp = "New";
			string clientID = uxRadMenu.ClientID;
			var radMenuItem = new FenvoliaRadMenuItem(grp);
			string url = ResolveClientUrl("~/Incident/default.aspx");
			FenvoliaRadMenuItem radMenuItem2;
			// Without the create role, no new-incident items are added and both new-incident
			// toolbar buttons are hidden.
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
			{
				radMenuItem.Items.Add(new FenvoliaRadMenuItem("Incident...", $"javascript:window.open('{url}')", grp, clientID));
				uxToolbar_NewIncident.Visible = true;

				// An empty or "0" customer id means no customer is set: the item is still listed
				// but disabled and opens a blank form. With id 42, the URL gets ?CustomerID=42.
				if (uxHiddenField_CustomerId.Value != "" && uxHiddenField_CustomerId.Value != "0")
				{
					radMenuItem2 = new FenvoliaRadMenuItem("Incident Same Customer...", $"javascript:window.open('{url}?CustomerID={uxHiddenField_CustomerId.Value}')", grp, clientID)
					{
						Enabled = true
					};
					uxToolbar_NewIncidentSameCustomer.Visible = true;
				}
				else
				{
					radMenuItem2 = new FenvoliaRadMenuItem("Incident Same Customer...", $"javascript:window.open('{url}')", grp, clientID)
					{
						Enabled = false
					};
					uxToolbar_NewIncidentSameCustomer.Visible = false;
				}

				radMenuItem.Items.Add(radMenuItem2);
				// Related items are left out when PreviousStatus is Closed, and disabled for a new
				// incident, which has no identifier to pass as ParentID.
				if (PreviousStatus.Type != IncidentStatusTypes.Closed)
				{
					var radMenuItem3 = new FenvoliaRadMenuItem("Related Incident...", $"javascript:window.open('{url}?ParentID={uxHiddenField_Identifier.Value}')", grp, clientID);
					if (CurrentIncident.IsNew)
					{
						radMenuItem3.Enabled = false;
					}
					else
					{
						radMenuItem3.Enabled = true;
					}

					radMenuItem.Items.Add(radMenuItem3);
				}

				if (PreviousStatus.Type != IncidentStatusTypes.Closed)
				{
					FenvoliaRadMenuItem radMenuItem4;
					if (CurrentIncident.IsNew)
					{
						radMenuItem4 = new FenvoliaRadMenuItem("Related Incident Same Customer...", $"javascript:window.open('{url}')", grp, clientID)
						{
							Enabled = false
						};
					}
					else
					{
						// When a customer is set, both the customer and the parent go in the URL.
						// Otherwise the item opens a blank form but stays enabled.
						if (uxHiddenField_CustomerId.Value != "" && uxHiddenField_CustomerId.Value != "0")
						{
							radMenuItem4 = new FenvoliaRadMenuItem("Related Incident Same Customer...", $"javascript:window.open('{url}?CustomerID={uxHiddenField_CustomerId.Value}&ParentID={uxHiddenField_Identifier.Value}')", grp, clientID);
						}
						else
						{
							radMenuItem4 = new FenvoliaRadMenuItem("Related Incident Same Customer...", $"javascript:window.open('{url}')", grp, clientID);
						}

						radMenuItem4.Enabled = true;
					}

					radMenuItem.Items.Add(radMenuItem4);
				}
			}
			else
			{
				uxToolbar_NewIncident.Visible = false;
				uxToolbar_NewIncidentSameCustomer.Visible = false;
			}

			FenvoliaRadMenuItem radMenuItem5;
			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
			{
				radMenuItem.Items.Add(new FenvoliaRadMenuItem("Customer...", "javascript:cSupport.openWindow('../Customer/Default.aspx?source=incident', '1050', '558', null, false, false, true, false, false, false, true);", grp, clientID));
				// The similar-profile item is listed but stays disabled until the incident is
				// saved.
				radMenuItem5 = new FenvoliaRadMenuItem("Customer Similar Profile...", "javascript:CreateSimilarCustomerProfile()", grp, clientID);
				if (!CurrentIncident.IsNew)
				{
					radMenuItem5.Enabled = true;
				}
				else
				{
					radMenuItem5.Enabled = false;
				}

				radMenuItem.Items.Add(radMenuItem5);
			}

			radMenuItem.Items.Add(new FenvoliaRadMenuItem("Knowledge Entry...", "javascript:cSupport.openWindow('../KBase/knowledgeentry.aspx', '795', '558', null, false, false, true, false, false, false, true);", grp, clientID));
			// The asset item needs the tab at index 3 to be visible and the asset create role.
			// Scan needs the tab at index 4 and the scan role, and is also withheld while approval
			// is pending.
			if (uxRadTabStrip.Tabs[3].Visible && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
			{
				radMenuItem.Items.Add(new FenvoliaRadMenuItem("Asset...", "javascript:cSupport.openWindow('../Asset/dialogs/SelectAssetType.aspx?Action=NewAsset', '660', '350', null, false, false, true, false, false, false, false);", grp, clientID));
			}

			if (uxRadTabStrip.Tabs[4].Visible && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan) && !CurrentIncident.IsPendingApproval)
			{
				radMenuItem.Items.Add(new FenvoliaRadMenuItem("Scan...", "javascript:AssetScanViewer.openNewScan();", grp, clientID));
				uxToolbar_NewAssetScan.Visible = true;
			}
			else
			{
				uxToolbar_NewAssetScan.Visible = false;
			}

			// With surveys on, a new incident still lists the item but disabled, and the toolbar
			// button stays hidden until the incident exists.
			if (Config.SysConfig.Survey.Enabled)
			{
				FenvoliaRadMenuItem item = new FenvoliaRadMenuItem("Survey...", "javascript:showSurveySelectionDialog()", grp, clientID);
				uxToolbar_NewSurvey.Visible = true;
				if (CurrentIncident.IsNew)
				{
					item.Enabled = false;
					uxToolbar_NewSurvey.Visible = false;
				}
				else
				{
					item.Enabled = true;
					uxToolbar_NewSurvey.Visible = true;
				}

				radMenuItem.Items.Add(item);
			}
			else
			{
				uxToolbar_NewSurvey.Visible = false;
			}

			FenvoliaRadMenuItem item2 = new FenvoliaRadMenuItem("Correspondence...", "javascript:WorkItem.sendEmail('Incident', null)", grp, clientID);
			// Correspondence is always listed, but it is enabled and on the toolbar only for a
			// saved incident.
			if (CurrentIncident.IsNew)
			{
				item2.Enabled = false;
				uxToolbar_NewCorrespondence.Visible = false;
			}
			else
			{
				item2.Enabled = true;
				uxToolbar_NewCorrespondence.Visible = true;
			}

			radMenuItem.Items.Add(item2);
			// Problem actions need problem management on, the create role, edit rights, no pending
			// approval, no problem already related, and a status other than Pending or Closed.
			// Linking an existing problem is offered even for a new incident; creating one needs a
			// saved identifier to pass.
			if (Config.SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New) && !CurrentIncident.IsPendingApproval && AllowEdit && CurrentIncident.RelatedProblem.Count == 0 && CurrentIncident.Status.Type != IncidentStatusTypes.Pending && CurrentIncident.Status.Type != IncidentStatusTypes.Closed)
			{
				if (!CurrentIncident.IsNew)
				{
					FenvoliaRadMenuItem radMenuItem6 = new FenvoliaRadMenuItem("Associated Problem...", $"javascript:openRelatedProblem({CurrentIncident.Identifier});", grp, clientID);
					radMenuItem.Items.Add(radMenuItem6);
					uxLinkButton_AssociateNewProblem.Visible = true;
					uxLinkButton_AssociateNewProblem.OnClientClick = $"javascript:openRelatedProblem({CurrentIncident.Identifier}); return false;";
				}

				uxLinkButton_AssociateExistingProblem.Visible = true;
				// The client call receives the text box's client id and the incident and problem
				// entity type numbers.
				uxLinkButton_AssociateExistingProblem.OnClientClick = $"javascript:WorkItem.addWorkItems('{txtProblemIdFromCategory.ClientID}', {(int)EntityTypes.Incident}, {(int)EntityTypes.Problem}, false); return false;";
			}
			else
			{
				uxLinkButton_AssociateNewProblem.Visible = false;
				uxLinkButton_AssociateExistingProblem.Visible = false;
			}

			// The change and purchase request items both need a saved incident, their feature
			// switch and role, no pending approval, and a status other than Pending or Closed.
			if (!CurrentIncident.IsNew && Config.SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New) && !CurrentIncident.IsPendingApproval && CurrentIncident.Status.Type != IncidentStatusTypes.Pending && CurrentIncident.Status.Type != IncidentStatusTypes.Closed)
			{
				var radMenuItem3 = new FenvoliaRadMenuItem("Associated Change...", $"javascript:openChangeRequest({CurrentIncident.Identifier})", grp, clientID);
				radMenuItem.Items.Add(radMenuItem3);
			}

			if (!CurrentIncident.IsNew && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests) && !CurrentIncident.IsPendingApproval && CurrentIncident.Status.Type != IncidentStatusTypes.Pending && CurrentIncident.Status.Type != IncidentStatusTypes.Closed)
			{
				var radMenuItem4 = new FenvoliaRadMenuItem("Associated Purchase Request...", $"javascript:WorkItem.openPurchaseRequest('Incident', {CurrentIncident.Identifier})", grp, clientID);
				radMenuItem.Items.Add(radMenuItem4);
			}

			uxRadMenu.Items.Add(radMenuItem);
		}
	}
}
