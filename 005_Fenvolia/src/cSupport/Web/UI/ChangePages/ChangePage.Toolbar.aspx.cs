/*
 * Builds the change page's toolbar and menus and handles its routing and save buttons. The
 * sub-menu helpers produce menu items whose navigation URLs are client-side WorkItem script calls,
 * passing the client id of a hidden field plus numeric entity types, category and status.
 * InitFindMenu assembles the Find menu from system configuration, the current change's category
 * and the representative's role. The route handlers update the hidden assignee and group fields,
 * the assignee control and CurrentChange together, then reload details. Both save buttons call
 * SaveChange, which differs only in its close flag.
 */
namespace Fenvolia.cSupport.Web.UI.ChangePages
{
	#region Using Directives

	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using Telerik.Web.UI;
	using System.Transactions;
	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Data.Proxy;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Data.Proxy.Config;
	using Fenvolia.cSupport.Web.UI.WebControls;
	using Fenvolia.Common;
	using Fenvolia.Common.userControls;
	using Fenvolia.Framework.UI;
	using Fenvolia.Framework.UI.WebControls;
	using mivaTix.Framework;
	using mivaTix.Framework.Web;

	#endregion 

	public partial class ChangePage : LicensedPageBase
    {
		#region Private Helpers

		/// <summary>
		/// Returns a parent item labelled with displayName and two children, "For Category..." and
		/// "All...". Both children call WorkItem.addWorkItems with the related-incident hidden
		/// field's client id, the Change entity type as the source and the Incident entity type as
		/// the target. Only the category child passes the extra flags, status and the current
		/// change's category identifier.
		/// </summary>
		private FenvoliaRadMenuItem GetAddIncidentRelationshipSubMenu(string displayName, string status, string parentMenuText, string menuClientId)
		{
			// A status of "ALL" turns off the status filter: the fourth script argument becomes
			// "false" and the status argument "0". Any other status gives "true" and the status
			// string unchanged, so "ALL" must be passed in exactly this case.
			var categorizedIncidentsOnly = status == "ALL";
			var singleIncidentMenu = new FenvoliaRadMenuItem(displayName + " Incidents");
			var categorizedIncidentMenu = new FenvoliaRadMenuItem("For Category...", string.Format("javascript:" +
																								"WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, false, false, true, {4}, {5});",
																								uxHiddenField_RelatedIncidentIds.ClientID,
																								(int)EntityTypes.Change,
																								(int)EntityTypes.Incident, 
																								(!categorizedIncidentsOnly).ToString().ToLower(), 
																								categorizedIncidentsOnly ? "0" : status,
																								CurrentChange.Category.Identifier),
																								parentMenuText, menuClientId);
			var allIncidentMenu = new FenvoliaRadMenuItem("All...", string.Format("javascript:" +
																					"WorkItem.addWorkItems('{0}', {1}, {2});",
																					uxHiddenField_RelatedIncidentIds.ClientID,
																					(int)EntityTypes.Change,
																					(int)EntityTypes.Incident),
																					parentMenuText, menuClientId);

			//Disable the add inc by category option only if the category is new.
			if (!CurrentChange.Category.IsNew)
			{
				// The category child is enabled only when the change's category is not new;
				// otherwise it keeps the item's default state.
				categorizedIncidentMenu.Enabled = true;
			}
			// The category option is added first, so it appears above "All...".
			singleIncidentMenu.Items.Add(categorizedIncidentMenu);
			singleIncidentMenu.Items.Add(allIncidentMenu);

			return singleIncidentMenu;
		}

		/// <summary>
		/// Passes the enum member's name as the display text and its integer value, as a string, as
		/// the status. The status is therefore never "ALL" and always filters.
		/// </summary>
		private FenvoliaRadMenuItem GetAddToHierarchySubMenu(ChangeStatusTypes statusType, string parentMenuText, string menuClientId)
		{
			return GetAddToHierarchySubMenu(statusType.ToString(), ((int)statusType).ToString(), parentMenuText, menuClientId);
		}

		/// <summary>
		/// Passes the literal "ALL" status, which makes the category option skip status filtering.
		/// </summary>
		private FenvoliaRadMenuItem GetAddToHierarchySubMenu(string parentMenuText, string menuClientId)
		{
			return GetAddToHierarchySubMenu("All", "ALL", parentMenuText, menuClientId);
		}

		/// <summary>
		/// Mirrors GetAddIncidentRelationshipSubMenu, but targets the related-change hidden field
		/// and uses the Change entity type for both source and target.
		/// </summary>
		private FenvoliaRadMenuItem GetAddToHierarchySubMenu(string displayName, string status, string parentMenuText, string menuClientId)
		{
			// As with incidents, "ALL" yields "false" and "0" in the script call, and any other
			// status yields "true" and that status.
			var categorizedChangesOnly = status == "ALL";
			var changePickerMenu = new FenvoliaRadMenuItem(displayName + " Changes");
			var categorizedIncidentMenu = new FenvoliaRadMenuItem("For Category...", string.Format("javascript:" +
																								"WorkItem.addWorkItems('{0}', {1}, {2}, true, {3}, false, false, true, {4}, {5});",
																								uxHiddenField_RelatedChangeIds.ClientID,
																								(int)EntityTypes.Change,
																								(int)EntityTypes.Change, 
																								(!categorizedChangesOnly).ToString().ToLower(), 
																								categorizedChangesOnly ? "0" : status,
																								CurrentChange.Category.Identifier),
																								parentMenuText, menuClientId);
			var allIncidentMenu = new FenvoliaRadMenuItem("All...", string.Format("javascript:" +
																				"WorkItem.addWorkItems('{0}', {1}, {2});",
																				uxHiddenField_RelatedChangeIds.ClientID,
																				(int)EntityTypes.Change,
																				(int)EntityTypes.Change),
																				parentMenuText, menuClientId);


			//Disable the add inc by category option only if the category is new.
			if (!CurrentChange.Category.IsNew)
			{
				// Enabled only for an existing category, matching the incident version.
				categorizedIncidentMenu.Enabled = true;
			}
			changePickerMenu.Items.Add(categorizedIncidentMenu);
			changePickerMenu.Items.Add(allIncidentMenu);

			return changePickerMenu;
		}

		/// <summary>
		/// Initializes the Find RadMenu tab.
		/// </summary>
		private void InitFindMenu()
		{
			// The parent text and the menu's client id are passed to each clickable child item.
			var findMenuText = "Find";
			var menuClientId = uxRadMenu.ClientID;
			var findMainMenu = new FenvoliaRadMenuItem(findMenuText);
			// Every categorization entry depends on incident categories being enabled; when they
			// are off, the Find menu holds only the correspondence items.
			if (SysConfig.Incident.Categories.Enabled)
			{
				var findKnowledgeForChangeCategorizationMenu = new FenvoliaRadMenuItem("Knowledge for Categorization...", "javascript:WorkItem.checkKnowledge()", findMenuText, menuClientId);
				// The category identifier is embedded in the script call even when the category is
				// new; the item is disabled below in that case.
				var callScriptMenu = new FenvoliaRadMenuItem("Call Script...", string.Format("javascript:WorkItem.viewCallScript(COMMON_FILES_PATH,{0})",
																						CurrentChange.Category.Identifier),
																						findMenuText, menuClientId);
				var findIncidentsForCategoryMenu = new FenvoliaRadMenuItem("Incidents for Categorization");
				var findProblemsForCategoryMenu = new FenvoliaRadMenuItem("Problems for Categorization");
				var findChangesForCategoryMenu = new FenvoliaRadMenuItem("Changes for Categorization");

				// The three sub-menus share one pattern, where the first argument picks Open,
				// Closed or All and the second picks the work item kind.
				findIncidentsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Open", "javascript:WorkItem.findWorkItemsForCategory('OPEN', 'INCIDENTS_')",
													findMenuText, menuClientId));

				findIncidentsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Closed", "javascript:WorkItem.findWorkItemsForCategory('CLOSED', 'INCIDENTS_')",
													findMenuText, menuClientId));

				findIncidentsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("All", "javascript:WorkItem.findWorkItemsForCategory('ALL', 'INCIDENTS_')",
													findMenuText, menuClientId));


				findProblemsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Open", "javascript:WorkItem.findWorkItemsForCategory('OPEN', 'PROBLEMS_')",
													findMenuText, menuClientId));

				findProblemsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Closed", "javascript:WorkItem.findWorkItemsForCategory('CLOSED', 'PROBLEMS_')",
													findMenuText, menuClientId));

				findProblemsForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("All", "javascript:WorkItem.findWorkItemsForCategory('ALL', 'PROBLEMS_')",
													findMenuText, menuClientId));


				findChangesForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Open", "javascript:WorkItem.findWorkItemsForCategory('OPEN', 'CHANGES_')",
													findMenuText, menuClientId));

				findChangesForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("Closed", "javascript:WorkItem.findWorkItemsForCategory('CLOSED', 'CHANGES_')",
													findMenuText, menuClientId));

				findChangesForCategoryMenu.Items.Add(new FenvoliaRadMenuItem("All", "javascript:WorkItem.findWorkItemsForCategory('ALL', 'CHANGES_')",
													findMenuText, menuClientId));
				//Enable or disable tabs according to Category
				if (CurrentChange.Category.IsNew)
				{
					callScriptMenu.Enabled = false;
					findKnowledgeForChangeCategorizationMenu.Enabled = false;
					findIncidentsForCategoryMenu.Enabled = false;
					findProblemsForCategoryMenu.Enabled = false;
					findChangesForCategoryMenu.Enabled = false;
				}
				else
				{
					// The knowledge toolbar button is shown only for an existing category and is
					// never hidden here, so its default visibility decides the other case.
					uxToolbar_Knowledge.Visible = true;
				}

				findMainMenu.Items.Add(findKnowledgeForChangeCategorizationMenu);
				findMainMenu.Items.Add(callScriptMenu);
				findMainMenu.Items.Add(findIncidentsForCategoryMenu);
				findMainMenu.Items.Add(findProblemsForCategoryMenu);
				findMainMenu.Items.Add(findChangesForCategoryMenu);
			}

			var correspondenceMenu = new FenvoliaRadMenuItem("Correspondence for Change...",
													  string.Format("javascript:WorkItem.viewCorrespondence('change', {0})", CurrentChange.Identifier),
													  findMenuText, menuClientId);
			// A change that is new has no identifier worth viewing correspondence for, so the item
			// stays visible but disabled.
			if (CurrentChange.IsNew)
			{
				correspondenceMenu.Enabled = false;
			}

			findMainMenu.Items.Add(correspondenceMenu);

			// The configuration-item correspondence entry requires three things: CMDB in use, the
			// configuration items tab enabled for changes, and the representative's
			// ConfigurationItem_View role.
			if(SysConfig.Global.UseCMDB && SysConfig.Change.DisplayConfigurationItemsTab && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_View))
			{
				var correspondenceForConfigItemsMenu = new FenvoliaRadMenuItem("Correspondence for Configuration Items...",
											  string.Format("javascript:cSupport.openWindow('../Common/dialogs/ViewRelatedDocuments.aspx?View=CORRESPONDENCE_CONFIGURATION_ITEM&Change={0}', 700, 400, 'winRelatedConfigurationItemCorrespondenceDocuments', false, false, true);", CurrentChange.Identifier),
											  findMenuText, menuClientId);			
				if (CurrentChange.IsNew)
				{
					correspondenceForConfigItemsMenu.Enabled = false;
				}

				findMainMenu.Items.Add(correspondenceForConfigItemsMenu);
			}
			
			
			// The Find menu is appended after any items already in uxRadMenu, so its position
			// follows the call order.
			uxRadMenu.Items.Add(findMainMenu);
		}

		/// <summary>
		/// Fills out the work item menubar on the page.
		/// </summary>
		private void FillOutWorkItemMenuBar()	
		{
			//Show menu if any of the subtabs are available for this page.
			this.uxLabel_AssociateWorkItems.Visible = (uxLinkButton_AssociateExistingIncident.Visible || uxLinkButton_AssociateNewIncident.Visible ||
												uxLinkButton_AssociateNewPurchase.Visible || uxLinkButton_AssociateExistingPurchase.Visible);

			// The open and close placeholders share one value, so the wrapping markup is always
			// shown or hidden as a pair.
			this.uxPlaceHolder_IncidentOpen.Visible = this.uxPlaceHolder_IncidentClose.Visible = 
											uxLinkButton_AssociateNewIncident.Visible || uxLinkButton_AssociateExistingIncident.Visible;
			// The separator needs both links. With only "new incident" visible, the wrappers show
			// but the separator does not.
			this.uxPlaceHolder_IncidentSeparator.Visible = uxLinkButton_AssociateNewIncident.Visible && uxLinkButton_AssociateExistingIncident.Visible;

			this.uxPlaceHolder_PurchaseOpen.Visible  = this.uxPlaceHolder_PurchaseClose.Visible = uxLinkButton_AssociateNewPurchase.Visible || uxLinkButton_AssociateExistingPurchase.Visible;
			this.uxPlaceHolder_PurchaseSeparator.Visible = uxLinkButton_AssociateNewPurchase.Visible && uxLinkButton_AssociateExistingPurchase.Visible;
		}

		#endregion

		#region Event Handlers

		protected void uxButton_RouteToSelf_Click(object sender, EventArgs e)
		{
			// Routing to self does nothing if the current representative is already the assignee,
			// so the hidden fields and the route tree are left as they are.
			if (CurrentChange.Assignee != CurrentRepProxyService.SupportRepresentative)
			{
				// Fill out hidden fields
				this.uxHiddenField_PreviousAssigneeId.Value = this.uxHiddenField_AssigneeId.Value;
				this.uxHiddenField_AssigneeId.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
				// Fill out user control
				this.uxAssigneeInfo.Assignee = CurrentRepProxyService.SupportRepresentative;
				// The group is always the representative's default group, not the change's current
				// group.
				this.uxHiddenField_GroupId.Value = CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier.ToString();
				this.uxAssigneeInfo.GroupName = CurrentRepProxyService.SupportRepresentative.DefaultGroup.Name;
				// The assignee and group on CurrentChange are replaced by new objects built from
				// identifiers alone.
				CurrentChange.Assignee = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
				CurrentChange.Group = new Group(CurrentRepProxyService.SupportRepresentative.DefaultGroup.Identifier);
				this.uxAssigneeInfo.EmailLinksEnabled = !CurrentChange.IsNew;
				//Create Auto-Response, if enabled.
				if (SysConfig.Incident.Routing.CommentsForSameAssigneeEnabled)
				{
					// The client script receives the effective SLA and change identifiers and runs
					// after the postback. It is registered only when same-assignee comments are
					// enabled.
					System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "getComments", string.Format(
						"WorkItem.routeWorkItem('change', true, {0}, '{1}')",
						CurrentChange.EffectiveSla.Identifier,
						CurrentChange.Identifier),
						true);
				}
				// Details and menus are reloaded after CurrentChange is updated, so they read the
				// new assignee and group.
				LoadMoreInfoDetails();
				InitMenus();

				uxAssigneeInfo.ClearRouteTree();
			}
		}


		/// <summary>
		/// Refreshes the assignee control from the values already on CurrentChange; unlike
		/// route-to-self, it changes no hidden fields.
		/// </summary>
		protected void uxButton_Route_Click(object sender, EventArgs e)
		{
			this.uxAssigneeInfo.Assignee = CurrentChange.Assignee;
			this.uxAssigneeInfo.GroupName = CurrentChange.Group.Name;
			uxAssigneeInfo.EmailLinksEnabled = !CurrentChange.IsNew;
			LoadMoreInfoDetails();
			uxAssigneeInfo.ClearRouteTree();
		}

        /// <summary>
        /// The flag passed to SaveChange is the only difference from the plain save handler.
        /// </summary>
        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
		{
			SaveChange(true);
		}

        protected void uxButton_Save_Click(object sender, EventArgs e)
		{
			SaveChange(false);
		}

		#endregion
	}
}
