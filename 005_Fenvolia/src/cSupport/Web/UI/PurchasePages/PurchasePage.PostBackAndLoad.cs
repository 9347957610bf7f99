/*
 * Reads the purchase form back into CurrentPurchase on postback and sets up the page on first
 * load. HandlePostBack parses hidden fields, drop-downs and delimited strings into entities,
 * applies the all-received close step and recomputes the flag the client reads on the next round
 * trip. HandleLoad sets option values, restores history filters from a cookie and wires the client
 * links. InitializeUI builds the menus and picks the closed, existing or pending-approval layout;
 * HandlePermissions and DisableUI lock controls, and LoadPendingApprovalUI must run after them to
 * show the approval table again.
 */
using System.Collections.Generic;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.PurchasePages
{
	public partial class PurchasePage : LicensedPageBase
	{
		private void HandlePostBack()
		{
			// Type is loaded so the closed-status checks on PreviousStatus can read it.
			PurchaseStatusLoadSpan statusLoadSpan = new PurchaseStatusLoadSpan(false);
			statusLoadSpan.Type.Load = true;
			statusLoadSpan.Label.Load = true;

			// An empty hidden field leaves PreviousStatus as it was; otherwise the status the form
			// was rendered with is reloaded.
			if (this.uxHiddenField_PreviousStatusId.Value.Length > 0)
			{
				PreviousStatus = PurchaseStatusService.Get(int.Parse(this.uxHiddenField_PreviousStatusId.Value), statusLoadSpan);
			}

			// The approver drop-down is visible only when several approvers were listed, and only
			// then does it hold a choice to read.
			if (Config.SysConfig.Incident.Approvals.Enabled && uxDropDownList_CurrentApprovers.Visible)
			{
                SupportRepresentativeLoadSpan srLoadSpan = new SupportRepresentativeLoadSpan(false);
				srLoadSpan.DisplayName.Load = true;
				
				CustomerLoadSpan customerLoadSpan = new CustomerLoadSpan(false);
				customerLoadSpan.DisplayName.Load = true;
								
				// Values are "entityType:identifier" as written by LoadPendingApprovalUI. The
				// first part picks Customer or SupportRepresentative and the second is the
				// identifier; the "0:0" placeholder matches no case, so SelectedOverrider keeps
				// its value.
				string[] identifiersAndTypes = this.uxDropDownList_CurrentApprovers.SelectedValue.Split(':');
				int identifier = int.Parse(identifiersAndTypes[1]);

				switch (int.Parse(identifiersAndTypes[0]))
				{
					case (int) EntityTypes.Customer:
						SelectedOverrider = new Customer(identifier, customerLoadSpan);
						break;
					case (int) EntityTypes.SupportRepresentative:
						SelectedOverrider = new SupportRepresentative(identifier, srLoadSpan); 
						break;
				}
			}

			// When every product is received and the client asked to close, the status becomes the
			// configured default closed status and the close fields are set to the current rep and
			// the present time. AllReceived is reset so this runs once. Both hidden fields must
			// hold a boolean string, or bool.Parse throws.
			if (bool.Parse(this.uxHiddenField_AllReceived.Value) && bool.Parse(this.uxHiddenField_ClosePurchase.Value))
			{
				// The closed status reuses the load span of the current status.
				this.uxDropDownList_PurchaseStatus.SelectedPurchaseStatus = new PurchaseStatus(Config.SysConfig.Purchasing.DefaultClosedStatus.Identifier, CurrentPurchase.Status.LoadSpan);
				this.uxHiddenField_AllReceived.Value = bool.FalseString;

				this.uxHiddenField_ClosedBy.Value = CurrentRepProxyService.SupportRepresentative.Identifier.ToString();
				this.uxHiddenField_ClosedDate.Value = System.DateTime.Now.ToString();
			}

			CurrentPurchase.CreatedDate = System.DateTime.Parse(this.uxHiddenField_CreatedDate.Value);
			if (customNumberConfig.Enable)
			{
				CurrentPurchase.CustomNumber = customNumberConfig.AutoGenerate ? this.uxLabelAlternateNumberReadOnly.Text : this.uxTextBoxCustomNumber.Text.Trim();
			}
				
			CurrentPurchase.Number = this.uxHiddenField_Number.Value;
			CurrentPurchase.Status = this.uxDropDownList_PurchaseStatus.SelectedPurchaseStatus;
			CurrentPurchase.ShortDescription = this.uxTextBox_ShortDescription.Text;
			CurrentPurchase.RequestNumber = this.uxTextBox_RequestNumber.Text;
			CurrentPurchase.Comments = this.uxFenvoliaEditor_Comments.Html;
			// People, companies, sources and the template are rebuilt as new entities from
			// hidden-field identifiers, and each field must hold an integer or int.Parse throws.
			CurrentPurchase.Author = new SupportRepresentative(int.Parse(this.uxHiddenField_AuthorId.Value));
			CurrentPurchase.CostCenter = new CostCenter(int.Parse(this.uxHiddenField_CostCenterId.Value));
			CurrentPurchase.JobFunction = new JobFunction(int.Parse(this.uxHiddenField_JobFunctionId.Value));
			// The names of the rebuilt cost center and job function feed the selector's display
			// text.
			this.uxCostCenterSelect.CostCenterText = CurrentPurchase.CostCenter.Name;
			this.uxCostCenterSelect.JobFunctionText = CurrentPurchase.JobFunction.Name;

			CurrentPurchase.CustomerBillTo = new Customer(int.Parse(this.uxHiddenField_CustomerBillToId.Value));
			CurrentPurchase.CustomerRequestedBy = new Customer(int.Parse(this.uxHiddenField_CustomerRequestedById.Value));
			CurrentPurchase.CustomerRecipient = new Customer(int.Parse(this.uxHiddenField_CustomerRecipientId.Value));
			CurrentPurchase.CustomerBillToCompany = new Company(int.Parse(this.uxHiddenField_CustomerBillToCompanyId.Value));
			CurrentPurchase.CustomerRequestedByCompany = new Company(int.Parse(this.uxHiddenField_CustomerRequestedByCompanyId.Value));
			CurrentPurchase.CustomerRecipientCompany = new Company(int.Parse(this.uxHiddenField_CustomerRecipientCompanyId.Value));
			// The product viewer is keyed to the recipient customer's identifier.
			this.uxPurchaseProductViewer.ForId = CurrentPurchase.CustomerRecipient.Identifier;
			CurrentPurchase.RepBillTo = new SupportRepresentative(int.Parse(this.uxHiddenField_RepBillToId.Value));
			CurrentPurchase.RepRequestedBy = new SupportRepresentative(int.Parse(this.uxHiddenField_RepRequestedById.Value));
			CurrentPurchase.RepRecipient = new SupportRepresentative(int.Parse(this.uxHiddenField_RepRecipientId.Value));
			CurrentPurchase.SourceIncident = new Incident(int.Parse(this.uxHiddenField_SourceIncidentId.Value));
			CurrentPurchase.SourceProblem = new Problem(int.Parse(this.uxHiddenField_SourceProblemId.Value));
			CurrentPurchase.SourceChange = new Change(int.Parse(this.uxHiddenField_SourceChangeId.Value));
			CurrentPurchase.SourceAsset = new Asset(int.Parse(this.uxHiddenField_SourceAssetId.Value));
			CurrentPurchase.Template = new PurchaseTemplate(int.Parse(this.uxHiddenField_TemplateId.Value));

			CurrentPurchase.Assets = this.uxAssetViewer.CurrentAssets;
			CurrentPurchase.AssetsToReverse = this.uxAssetViewer.AssetsToReverse;
			// Entries are split by ":|:" and each one is "assetId|||count". "7|||2.5:|:9|||1"
			// gives asset 7 a count of 2.5 and asset 9 a count of 1, but only for assets already
			// in Assets; other identifiers are skipped.
			if (!(string.IsNullOrEmpty(this.uxAssetViewer.WorkItemItemCounts)))
			{
				string[] assetDetails = this.uxAssetViewer.WorkItemItemCounts.Split(new string[] { ":|:"  }, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string assetDetail in assetDetails)
				{
					string[] details = assetDetail.Split(new string[] { "|||" }, System.StringSplitOptions.RemoveEmptyEntries);
					// The lookup builds an Asset from the identifier and depends on Contains and
					// IndexOf to match it to the asset already in the list.
					if (CurrentPurchase.Assets.Contains(new Asset(int.Parse(details[0]))))
					{
						CurrentPurchase.Assets[CurrentPurchase.Assets.IndexOf(new Asset(int.Parse(details[0])))].WorkItemItemCount = decimal.Parse(details[1]);
					}
				}
			}

			//set associated incidents
			System.Collections.Generic.List<int> incidentIds = new List<int>();
			// Identifiers are comma-separated with empty entries dropped, so an empty field yields
			// an empty array. The collection reloads with the load span it already had, and
			// problems and changes follow the same pattern.
			string AssociatedIncidentIds = this.uxHiddenField_AssociatedIncidentIds.Value;
			foreach (string incidentId in AssociatedIncidentIds.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				incidentIds.Add(int.Parse(incidentId));
			}
			CurrentPurchase.AssociatedIncidents = IncidentCollectionService.Get(incidentIds.ToArray(), CurrentPurchase.AssociatedIncidents.LoadSpan);

			//set associated problems
			System.Collections.Generic.List<int> problemIds = new List<int>();
			string AssociatedProblemIds = this.uxHiddenField_AssociatedProblemIds.Value;
			foreach (string problemId in AssociatedProblemIds.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				problemIds.Add(int.Parse(problemId));
			}
			CurrentPurchase.AssociatedProblems = ProblemCollectionService.Get(problemIds.ToArray(), CurrentPurchase.AssociatedProblems.LoadSpan);

			//set associated changes
			System.Collections.Generic.List<int> changeIds = new List<int>();
			string AssociatedChangeIds = this.uxHiddenField_AssociatedChangeIds.Value;
			foreach (string changeId in AssociatedChangeIds.Split(new string[] { "," }, System.StringSplitOptions.RemoveEmptyEntries))
			{
				changeIds.Add(int.Parse(changeId));
			}
			CurrentPurchase.AssociatedChanges = ChangeCollectionService.Get(changeIds.ToArray(), CurrentPurchase.AssociatedChanges.LoadSpan);

			// A closed purchase hides the remove link, and the close details from the hidden
			// fields are applied only when the previous status was closed too.
			if (CurrentPurchase.Status.Type == PurchaseStatusTypes.Closed)
			{
				this.uxLinkButton_RemoveAssociatedWorkItems.Visible = false;

				//pop close info hidden fields
				if (PreviousStatus.Type == PurchaseStatusTypes.Closed)
				{
					CurrentPurchase.ClosedBy = new SupportRepresentative(int.Parse(this.uxHiddenField_ClosedBy.Value));

					try
					{
						CurrentPurchase.ClosedDate = System.DateTime.Parse(this.uxHiddenField_ClosedDate.Value);
					}
					catch
					{
						// A missing or unparseable closed date falls back to DateTime.MinValue.
						CurrentPurchase.ClosedDate = System.DateTime.MinValue;
					}
				}
			}

			RefreshHistory();

			// Recomputed for the next round trip: "True" only when all products are received, the
			// rep may edit request status or requests, and the purchase is not closed.
			this.uxHiddenField_AllReceived.Value = (CurrentPurchase.AllProductsRecieved && (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Requests)) && CurrentPurchase.Status.Type != PurchaseStatusTypes.Closed)
				? bool.TrueString : bool.FalseString;
			FillImportantPeople();
		}


		private void HandleLoad()
		{
			// Statuses load before the new or existing initialization runs.
			LoadStatuses();

			if (CurrentPurchase.IsNew)
			{
				InitNewTicket();
			}
			else
			{
				InitExistingTicket();
			}

			if (Config.SysConfig.Incident.Approvals.Enabled)
			{
				// Values are set by position, so the action drop-down must list its five items in
				// this order; the submit handler parses these numbers back into actions.
				this.uxDropDownList_ApprovalActions.Items[0].Value = ((int) ApprovalRequestAction.Null).ToString();
				this.uxDropDownList_ApprovalActions.Items[1].Value = ((int) ApprovalRequestAction.CommentOny).ToString();
				this.uxDropDownList_ApprovalActions.Items[2].Value = ((int) ApprovalRequestAction.Decline).ToString();
				this.uxDropDownList_ApprovalActions.Items[3].Value = ((int) ApprovalRequestAction.Approve).ToString();
				this.uxDropDownList_ApprovalActions.Items[4].Value = ((int) ApprovalRequestAction.CancelApproval).ToString();
			}

			// History check boxes are found by their text and given numeric HistoryTypes values.
			System.Web.UI.WebControls.ListItem auditHistoryItem = this.uxHistoryOptionsChkList.Items.FindByText("Audit");
			System.Web.UI.WebControls.ListItem serviceHistoryItem = this.uxHistoryOptionsChkList.Items.FindByText("Work");
			System.Web.UI.WebControls.ListItem correspondeneHistoryItem = this.uxHistoryOptionsChkList.Items.FindByText("Correspondence");
			System.Web.UI.WebControls.ListItem customerWorkHistoryItem = this.uxHistoryOptionsChkList.Items.FindByText("Customer Work");
			System.Web.UI.WebControls.ListItem approvalHistoryItem = uxHistoryOptionsChkList.Items.FindByText("Approval");
			auditHistoryItem.Value = ((int) Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory).ToString();
			serviceHistoryItem.Value = ((int) Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory).ToString();
			correspondeneHistoryItem.Value = ((int) Fenvolia.cSupport.Enums.HistoryTypes.CorrespondenceHistory).ToString();
			customerWorkHistoryItem.Value = ((int) Fenvolia.cSupport.Enums.HistoryTypes.CustomerWorkHistory).ToString();
			approvalHistoryItem.Value = ((int) Fenvolia.cSupport.Enums.HistoryTypes.ApprovalHistory).ToString();

			if (this.Request.Cookies["Purchase"] != null)
			{
				// The cookie's HistoryType is a bit mask, and each item is selected when its bit
				// is set. A mask of AuditHistory plus RepWorkHistory checks only Audit and Work.
				// Without the cookie, Audit and Work are the defaults.
				int historyTypeOption = int.Parse(this.Request.Cookies["Purchase"].Values["HistoryType"]);
				if ((historyTypeOption & ((int) Fenvolia.cSupport.Enums.HistoryTypes.RepWorkHistory)) > 0 && serviceHistoryItem != null)
				{
					serviceHistoryItem.Selected = true;
				}

				if ((historyTypeOption & ((int) Fenvolia.cSupport.Enums.HistoryTypes.AuditHistory)) > 0 && auditHistoryItem != null)
				{
					auditHistoryItem.Selected = true;
				}

				if ((historyTypeOption & ((int) Fenvolia.cSupport.Enums.HistoryTypes.CorrespondenceHistory)) > 0 && correspondeneHistoryItem != null)
				{
					correspondeneHistoryItem.Selected = true;
				}

				if ((historyTypeOption & ((int) Fenvolia.cSupport.Enums.HistoryTypes.CustomerWorkHistory)) > 0 && customerWorkHistoryItem != null)
				{
					customerWorkHistoryItem.Selected = true;
				}

				if ((historyTypeOption & ((int) Fenvolia.cSupport.Enums.HistoryTypes.ApprovalHistory)) > 0 && approvalHistoryItem != null)
				{
					approvalHistoryItem.Selected = true;
				}
			}
			else
			{
				auditHistoryItem.Selected = true;
				serviceHistoryItem.Selected = true;
			}

			RefreshHistory();

			// The expand link passes the purchase number, the selected history mask and the
			// available options to the client script; the approval link always asks for
			// ApprovalHistory.
			this.uxExpandHistoryLink.HRef = "javascript:WorkItem.expandHistory('" + CurrentPurchase.Number + "', " + ((int) this.GetHistoryTypeSelection()) + ", " + ((int) this.GetAvailableHistoryOptions()) + ", 'purchase')";
			this.uxExpandApprovalHistoryLink.HRef = string.Format("javascript:WorkItem.expandHistory('{0}', {1}, {2}, 'purchase');", CurrentPurchase.Number, (int) Fenvolia.cSupport.Enums.HistoryTypes.ApprovalHistory, (int) this.GetAvailableHistoryOptions());

			if (CurrentPurchase.IsNew == false && this.AllowEdit == false)
			{
				// A saved purchase the rep cannot edit loses the add-work-history link.
				this.lbAddWorkHistory.Visible = false;
			}

			this.uxWorkItemAttachments.m_strPurchaseNumber = CurrentPurchase.Number;
			this.uxAssetViewer.AssetContainer = this.CurrentPurchase;

			LoadApprovalGraph();
		}

		private void InitializeUI()
		{
			LoadCustomFields();
			InitMenus();
			LoadMoreInfoDetails();

			// Attachments are refreshed as writable here, before the permission checks below run.
			this.uxWorkItemAttachments.m_ReadOnly = false;
			this.uxWorkItemAttachments.UpdateAttachments();

			// The layout follows the status the form was rendered with, not one chosen in this
			// postback.
			if (PreviousStatus.Type == PurchaseStatusTypes.Closed)
			{
				LoadClosedPurchaseUI();
			}
			else if (CurrentPurchase.IsNew == false)
			{
				HandlePermissions();

				if (Config.SysConfig.Incident.Approvals.Enabled && CurrentPurchase.IsPendingApproval)
				{
					// Runs after HandlePermissions, whose DisableUI hides the approval table for a
					// pending purchase; LoadPendingApprovalUI shows it again, so swapping them
					// would hide the approval actions.
					LoadPendingApprovalUI();
				}

				// For orders, line-item links follow the edit-order-line-items role; requests keep
				// the viewer's current settings.
				if (this.CurrentPurchase.IsRequest == false && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Order_Line_Items) == false)
				{
					this.uxPurchaseProductViewer.LinksVisible
						= this.uxPurchaseProductViewer.CanSelect = false;
				}
				else if (this.CurrentPurchase.IsRequest == false && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Order_Line_Items))
				{
					this.uxPurchaseProductViewer.LinksVisible = this.uxPurchaseProductViewer.CanSelect = this.uxPurchaseProductViewer.CanEdit = true;
				}
			}

			this.uxPurchaseProductViewer.PurchaseId = CurrentPurchase.Identifier;
			this.uxPurchaseProductViewer.PurchaseNumber = CurrentPurchase.Number;
			this.uxDateInfo.DateClosed = CurrentPurchase.ClosedDate;
			this.uxDateInfo.ClosedBy = CurrentPurchase.ClosedBy.DisplayName;
			this.uxLabel_DenotesSource.Text = string.Format("* Denotes Source Work Item ** Denotes {0} is Source of Work Item", CurrentPurchase.Title);
			// An order numbered 15 gets the title "Purchase Order - 15".
			this.Page.Title = string.Format("Purchase {0} - {1}", this.CurrentPurchase.IsRequest ? "Request" : "Order", CurrentPurchase.Number);
		}

		private void LoadApprovalGraph()
		{
			// Each workflow group GUID is followed by ':' and the last one is trimmed, so groups A
			// and B give "WorkflowGroupGuid=A:B". A hidden graph view or no groups gives
			// "WorkflowGroupGuid=none".
			if (this.uxPageView_ApprovalGraph.Visible && this.CurrentPurchase.PurchaseWorkflowGroups.Count > 0)
			{
				System.Text.StringBuilder workflowGroupGuids = new System.Text.StringBuilder();

				foreach (PurchaseWorkflowGroup workflowGroup in CurrentPurchase.PurchaseWorkflowGroups)
				{
					workflowGroupGuids.AppendFormat("{0}:", workflowGroup.WorkflowGroupGuid.ToString());
				}

				this.uxSilverlight_ApprovalGraph.InitParameters
					= string.Format("WorkflowGroupGuid={0}", workflowGroupGuids.ToString().TrimEnd(':'));
			}
			else
			{
				this.uxSilverlight_ApprovalGraph.InitParameters
					= "WorkflowGroupGuid=none";
			}

			if (this.uxPlaceHolder_ViewApprovals.Visible)
			{
				// The link opens this purchase's approvals graph page in a new window on the
				// client.
				this.uxLinkButton_ViewApprovals.OnClientClick
					= string.Format("window.open('{0}')", this.ResolveUrl(string.Format("~/Common/pages/ApprovalsGraph.aspx?PurchaseID={0}", this.CurrentPurchase.Identifier)));
			}
		}

		#region User Interface Handling

		/// <summary>
		/// Adjust the UI to this user's permissions
		/// </summary>
		private void HandlePermissions()
		{
			//remove work items button visibility
			if (CurrentPurchase.Status.Type != PurchaseStatusTypes.Closed)
			{
				// The remove link is shown again for open purchases, though DisableUI below may
				// hide it.
				this.uxLinkButton_RemoveAssociatedWorkItems.Visible = true;
			}

			// A pending approval locks the form even for reps who can edit.
			if (this.AllowEdit == false || this.CurrentPurchase.IsPendingApproval)
			{
				DisableUI();
			}

			if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status) == false)
			{
				this.uxDropDownList_PurchaseStatus.Enabled = false;
			}

			// Assignee info is always read-only on a purchase.
			this.uxAssigneeInfo.Enabled = false;
			this.uxAssigneeInfo.ShowGroup = false;
			this.uxAssigneeInfo.IsForPurchase = true;
		}

		/// <summary>
		/// Disables all UI elements which user should not be able to modify unless they
		/// have permission. 
		/// </summary>
		private void DisableUI()
		{
			//comments 
			this.uxFenvoliaEditor_Comments.Enabled = false;
			this.imgSpellComments.Visible = false;
			// Disabled labels get click and hover handlers that clear the status bar and cancel
			// the click, plus a disabled-link style.
			this.uxLabel_Comments.Attributes.Add("onClick", "window.status='';return false;");
			this.uxLabel_Comments.Attributes.Add("onMouseOver", "window.status='';return true;");
			this.uxLabel_Comments.CssClass = "clsLinkDisabled";

			//remove work items
			this.uxLinkButton_RemoveAssociatedWorkItems.Visible = false;

			//short description
			this.uxTextBox_ShortDescription.Enabled = false;
			this.uxLabel_ShortDescription.Attributes.Add("onClick", "window.status='';return false;");
			this.uxLabel_ShortDescription.Attributes.Add("onMouseOver", "window.status='';return true;");
			this.uxLabel_ShortDescription.CssClass = "clsLinkDisabled";
			this.uxRadSpell_ShortDescription.Visible = false;

			//RDR Number
			this.uxTextBox_RequestNumber.Enabled = false;
			this.uxWorkItemAttachments.m_ReadOnly = true;

			//assets
			this.uxAssetViewer.Enabled = false;

			//attachments
			this.uxWorkItemAttachments.m_ReadOnly = true;

			//status
			this.uxDropDownList_PurchaseStatus.Enabled = false;

			//history
			this.lbAddWorkHistory.Visible = false;

			//bill to, requested by, recipient
			this.uxRecipientInfo.Enabled = false;
			this.uxRequestedByInfo.Enabled = false;
			this.uxBillToInfo.Enabled = false;

			//pending approval grid
			this.uxTable_ApprovalActions.Visible = false;

			//cost center
			this.uxCostCenterSelect.LinksEnabled = false;

			this.uxPurchaseProductViewer.LinksVisible = this.uxPurchaseProductViewer.CanEdit = this.uxPurchaseProductViewer.CanSelect = false;
		}

		#endregion


		#region Work Item Menu Handling

		/// <summary>
		/// Intialize the work items menu controls.
		/// </summary>
		private void InitMenus()
		{
			// Existing items are cleared first so rebuilding the menu does not add duplicates.
			this.uxRadMenu.Items.Clear();
			this.InitSelectionMenu();
			this.InitNewMenu();

			if (CurrentPurchase.Status.Type != PurchaseStatusTypes.Closed)
			{
		        // Closed purchases get only the selection and new menus.
		        this.InitPurchaseMenu();
		    }

		    FillOutWorkItemMenuBar();
		}

		/// <summary>
		/// Setup the top level menu and selection items. This includes the controls
		/// which are visible regardless of whether the work item is closed.
		/// </summary>
		private void InitSelectionMenu()
		{
			string menuItemText = "Selection";
			string uxRadMenuClientId = this.uxRadMenu.ClientID;
			Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem uxRadMenuItem_Wrapper_Selection = new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem(menuItemText);
			string strOnclickForClose = string.Empty;

			//save and save & close button visibility
			if ((CurrentPurchase.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests)) ||
				(this.AllowEdit || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Request_Status)))
			{
				// Save items appear for authors of a new purchase, for editors and for reps who
				// may edit status; these reps close through a different client function than
				// read-only reps.
				uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save...", "javascript:WorkItem.HandleSave('false');", menuItemText, uxRadMenuClientId));
				uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Save and Close Window...", "javascript:WorkItem.HandleSave('true');", menuItemText, uxRadMenuClientId));

				this.uxToolbar_Save.Visible = true;
				this.uxToolbar_SaveAndClose.Visible = true;

				strOnclickForClose = "javascript:cSupport.doCloseWindow();";
			}
			else
			{
				this.uxToolbar_Save.Visible = false;
				this.uxToolbar_SaveAndClose.Visible = false;
				strOnclickForClose = "javascript:WorkItem.doClose();";
			}

			//delete button visibility
		    if (!this.CurrentPurchase.IsNew
		        && ((this.CurrentPurchase.IsRequest == false && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Orders))
		            || (this.CurrentPurchase.IsRequest && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Delete_Requests))))
		    {
		        // Delete follows the order or request delete role and is never offered on a new
		        // purchase.
		        uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Delete", "javascript:WorkItem.doDelete();", menuItemText, uxRadMenuClientId));
		    }

			//print button visibility
		    if (!this.CurrentPurchase.IsNew)
		    {
                // Printing is offered only for a saved purchase.
                uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Print...", "javascript:WorkItem.doPrint('purchase');", menuItemText, uxRadMenuClientId));
		        this.uxToolbar_Print.Visible = true;
		    }
		    else
		    {
		        this.uxToolbar_Print.Visible = false;
		    }

		    uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuSeparatorItem());
			uxRadMenuItem_Wrapper_Selection.Items.Add(new Fenvolia.Framework.UI.WebControls.FenvoliaRadMenuItem("Close Window", strOnclickForClose, menuItemText, uxRadMenuClientId));
			this.uxRadMenu.Items.Add(uxRadMenuItem_Wrapper_Selection);
		}

		#endregion
	}
}
