using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy.Config;

using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Web.Desktop.UserControls.Configuration;
using Fenvolia.Data.Access;

namespace Fenvolia.Desktop.TabbedPages.Configuration.ProblemManagement
{
	/// <summary>
	/// Problem management configuration page. It edits SysConfig.Problem and the problem custom
	/// number settings, and saves both in one transaction.
	/// </summary>
	public class ProblemManagement : LicensedPageBase
	{
		protected Fenvolia.Desktop.UserControls.Configuration.DefaultMappingSelect uxMappingSelect_DefaultMapping;
		protected System.Web.UI.ScriptManagerProxy uxScriptManagerProxy;
		protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
		protected Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
		protected Telerik.Web.UI.RadPageView uxPageViewBasics;
		protected System.Web.UI.UpdatePanel uxUpdatePanel_Basics;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Basics;
		protected System.Web.UI.WebControls.Label uxLabel_CloseIncidents;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_CloseIncidents;
		protected System.Web.UI.WebControls.Label uxLabel_IncidentStatus;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_IncidentClosedStatus;
		protected System.Web.UI.WebControls.Label uxLabelEnableCustomNumber;
		protected System.Web.UI.WebControls.RadioButtonList uxRBLEnableCustomProblemNumber;
		protected System.Web.UI.WebControls.Label uxLabel_UseCustFields;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_UseCustFields;
		protected System.Web.UI.WebControls.Label uxLabel_CustomFieldTabName;
		protected System.Web.UI.WebControls.TextBox uxTextBox_CustomFieldTabName;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultAssigneeOption;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DefaultAssignee;
		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_DefaultAssignee;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_DefaultAssignee;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultAssignee;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultStatus;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_DefaultStatus;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_DefaultMapping;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingImpact;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingImpactName;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingUrgency;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingUrgencyName;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingPriority;
		protected System.Web.UI.WebControls.Label uxLabel_DefaultMappingPriorityName;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxdiv_DisplayAssetsTab;
		protected System.Web.UI.WebControls.Label uxLabel_DisplayAssetsTab;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DisplayAssetsTab;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxdiv_DisplayScansTab;
		protected System.Web.UI.WebControls.Label uxLabel_DisplayScansTab;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DisplayScansTab;
		protected System.Web.UI.HtmlControls.HtmlGenericControl uxdiv_DisplayConfigurationItemsTab;
		protected System.Web.UI.WebControls.Label uxLabel_DisplayConfigurationItemsTab;
		protected System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_DisplayConfigurationItemsTab;
		protected System.Web.UI.WebControls.HiddenField uxHiddenField_DefaultAssignee;
		protected Telerik.Web.UI.RadPageView uxPageViewCustomNumber;
		protected System.Web.UI.UpdatePanel uxUpdatePanelCustomNumber;
		protected CustomNumberConfig uxCustomNumberConfig;
		protected Telerik.Web.UI.RadPageView uxPageViewNotifications;
		protected System.Web.UI.UpdatePanel UpdatePanel_Notifications;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewSingle;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewAll;
		protected System.Web.UI.WebControls.LinkButton uxLinkButton_ViewSummary;
		protected System.Web.UI.WebControls.Panel uxPanel_ViewSingle;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_Events;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Creation;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_AddWorkHistory;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Reassignment;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Workaround;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_PublishedToEud;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Resolve;
		protected System.Web.UI.WebControls.Panel uxPanel_ViewAll;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Creation1;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_AddWorkHistory1;
		protected System.Web.UI.WebControls.Label Label10;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Reassignment1;
		protected System.Web.UI.WebControls.Label Label11;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Workaround1;
		protected System.Web.UI.WebControls.Label Label12;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_PublishedToEud1;
		protected System.Web.UI.WebControls.Label Label13;
		protected System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_Resolve1;
		protected System.Web.UI.WebControls.Panel uxPanel_SelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_CreationSummary;
		protected System.Web.UI.WebControls.Label uxLabel_CreationSelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_AddWorkHistorySummary;
		protected System.Web.UI.WebControls.Label uxLabel_AddWorkHistorySelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_ReassignmentSummary;
		protected System.Web.UI.WebControls.Label uxLabel_ReassignmentSelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_WorkaroundSummary;
		protected System.Web.UI.WebControls.Label uxLabel_WorkaroundSelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_PublishedToEudSummary;
		protected System.Web.UI.WebControls.Label uxLabel_KnownIssueSelectionSummary;
		protected System.Web.UI.WebControls.Label uxLabel_ClosedSummary;
		protected System.Web.UI.WebControls.Label uxLabel_ClosedSelectionSummary;
        protected System.Web.UI.UpdatePanel updatePanel_Buttons;
		protected System.Web.UI.WebControls.Panel uxPanel_Buttons;
		protected System.Web.UI.WebControls.Button uxButton_Save;
        protected System.Web.UI.WebControls.Panel uxPanel_MappingsButtons;
		protected System.Web.UI.WebControls.Button uxButton_MappingCancel;
	
		#region Page Load
		protected void Page_Load(object sender, EventArgs e)
		{
			// format the open page js
			this.uxLinkButton_DefaultAssignee.OnClientClick = String.Format("cSupport.openWindow('{0}', 660, 415, 'winSelectSupportRep', false, false, true);", ResolveClientUrl("~/Configuration/Options/dialogs/SelectSupportRep.aspx"));

			// Initial values and recipient removal run only on the first request. Postbacks keep
			// the user's edits and the trimmed lists from view state.
			if (!IsPostBack)
			{
				HandleLoad();			

				// hide or show options based on modules available
				if(!SysConfig.Global.OthersToNotifyEnabled)
                    RemoveRecipient(IncidentNotificationRecipient.Others);
				
				// Asset-owner recipients and the asset and scan tabs are hidden when the asset
				// module is off. Their saved settings are left untouched.
				if (!SysConfig.Asset.Enabled)
				{
                    RemoveRecipient(IncidentNotificationRecipient.AssetOwner);
					this.uxdiv_DisplayAssetsTab.Visible = false;
                    this.uxdiv_DisplayScansTab.Visible = false;
				}

				if (!SysConfig.Global.UseCMDB)
				{
					this.uxdiv_DisplayConfigurationItemsTab.Visible = false;
				}
			}
		}

		private void HandleLoad()
		{
			InitBasicsTab();
			InitNotificationTab();
            InitCustomNumberTab();
		}

		/// <summary> Inits the custom number tab. </summary>
		private void InitCustomNumberTab()
		{
			this.uxCustomNumberConfig.ConfigSource = CustomNumberConfigSourceType.ProblemManagement;
			// The custom number control is given the client ID of this page's save button, so that
			// control can refer to it from script.
			this.uxCustomNumberConfig.HostPageSaveButtonID = this.uxButton_Save.ClientID;
			this.uxCustomNumberConfig.LoadFieldValues();
			InitUIComponent(uxRBLEnableCustomProblemNumber, uxCustomNumberConfig.Enabled);
		}

		/// <summary>
		/// Inits the position drop down list.
		/// </summary>
		private void InitPositionDropDownList(DropDownList control, int count, int selectedValue)
		{
			control.Items.Clear();

			for (int i = 1; i <= count; i++)
			{
				control.Items.Add(new ListItem(i.ToString(), i.ToString()));
			}

			if(selectedValue != 0)
			{
				control.SelectedIndex = selectedValue - 1;
			}
		}

		/// <summary>
		/// Inits the basic tab.
		/// </summary>
		private void InitBasicsTab()
		{
			this.uxRadioButtonList_CloseIncidents.SelectedIndex = (SysConfig.Problem.CloseIncidentOnProblemClose) ? 0 : 1;
			this.uxRadioButtonList_UseCustFields.SelectedIndex = (SysConfig.Problem.UseCustomFields ? 0 : 1);
			// The handler ignores its arguments. It is called here so the tab-name controls start
			// enabled or disabled to match the loaded setting.
			this.uxRadioButtonList_UseCustFields_SelectedIndexChanged(null, null);			
			this.uxRadioButtonList_DisplayAssetsTab.SelectedIndex = (SysConfig.Problem.DisplayAssetsTab ? 0 : 1);
			this.uxRadioButtonList_DisplayScansTab.SelectedIndex = (SysConfig.Problem.DisplayScansTab ? 0 : 1);
			this.uxRadioButtonList_DisplayConfigurationItemsTab.SelectedIndex = (SysConfig.Problem.DisplayConfigurationItemsTab ? 0 : 1);

			UpdateDefaultMappingLabels(SysConfig.Problem.DefaultMapping);
			this.uxMappingSelect_DefaultMapping.SelectedMapping = SysConfig.Problem.DefaultMapping;
			
			InitDefaultStatusDropDownList();
			InitIncidentClosureStatusDropDownList();


			// The radio indexes mean 0 no default assignee, 1 the author, and 2 a specific
			// representative. Only index 2 shows the representative picker.
			if (SysConfig.Problem.SetAssigneeAsAuthor)
			{
				this.uxRadioButtonList_DefaultAssignee.SelectedIndex = 1;
			}
			else if(SysConfig.Problem.DefaultAssignee.IsNew)
			{
				this.uxRadioButtonList_DefaultAssignee.SelectedIndex = 0;
			}
			else
			{
				this.uxRadioButtonList_DefaultAssignee.SelectedIndex = 2;
				this.uxPlaceHolder_DefaultAssignee.Visible = true;
				this.uxLabel_DefaultAssignee.Text = SysConfig.Problem.DefaultAssignee.DisplayName;
			}
			this.uxHiddenField_DefaultAssignee.Value = SysConfig.Problem.DefaultAssignee.Identifier.ToString();
			// An empty stored name is shown as "Custom". Save stores an empty name whenever custom
			// fields are off, so the name is not kept across turning custom fields off and on.
			this.uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty(SysConfig.Problem.CustomFieldsTabName) ? "Custom" : SysConfig.Problem.CustomFieldsTabName;
		}

		private void InitDefaultStatusDropDownList()
		{
			this.uxDropDownList_DefaultStatus.Items.Clear();

            ProblemStatusCollection problemStatuses = ProblemStatusCollectionService.Get(new ProblemStatusLoadSpan(true), ProblemStatusTypes.Active, includePendingDeletion: true, orderByPosition: false);
            foreach (ProblemStatus pStatus in problemStatuses)
            {
                this.uxDropDownList_DefaultStatus.Items.Add(new ListItem(pStatus.Label, pStatus.Identifier.ToString()));
                // Statuses pending deletion are fetched only so that a configured default which is
                // pending deletion stays listed and selected. The continue skips the removal below
                // for that one item; every other pending item is added and then removed straight
                // away.
                if (pStatus == SysConfig.Problem.DefaultStatus)
                {
                    this.uxDropDownList_DefaultStatus.ClearSelection();
                    this.uxDropDownList_DefaultStatus.SelectedIndex = this.uxDropDownList_DefaultStatus.Items.Count - 1;
                    continue;
                }
                else if (pStatus.PendingDeletion)
                {
                    this.uxDropDownList_DefaultStatus.Items.RemoveAt(this.uxDropDownList_DefaultStatus.Items.Count - 1); // remove the added list item.
                }
            }
		}

		private void InitIncidentClosureStatusDropDownList()
		{
			this.uxDropDownList_IncidentClosedStatus.Items.Clear();

            IncidentStatusCollection incidentStatuses = IncidentStatusCollectionService.Get(new IncidentStatusLoadSpan(true), IncidentStatusTypes.Closed, includePendingDeletion: true, orderByPosition: false);
            foreach (IncidentStatus incStatus in incidentStatuses)
            {
                this.uxDropDownList_IncidentClosedStatus.Items.Add(new ListItem(incStatus.Label, incStatus.Identifier.ToString()));
                // Same rule as the default status list: a closure status pending deletion is kept
                // only when it is the one currently configured.
                if (incStatus == SysConfig.Problem.IncidentClosureStatus)
                {
                    this.uxDropDownList_IncidentClosedStatus.ClearSelection();
                    this.uxDropDownList_IncidentClosedStatus.SelectedIndex = this.uxDropDownList_IncidentClosedStatus.Items.Count - 1;
                    continue;
                }
                else if (incStatus.PendingDeletion)
                {
                    this.uxDropDownList_IncidentClosedStatus.Items.RemoveAt(this.uxDropDownList_IncidentClosedStatus.Items.Count - 1); // remove the added list item.
                }
            }
		}

		private void UpdateDefaultMappingLabels(UrgencyImpactMapping mapping)
		{
			this.uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
			this.uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
			this.uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
		}

		#endregion

		#region Event Handling

		protected void uxRadioButtonList_DefaultAssignee_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The placeholder is shown only for index 2, the specific-representative option. Save
			// relies on this visibility to decide whether to keep the hidden field's identifier.
			this.uxPlaceHolder_DefaultAssignee.Visible = (this.uxRadioButtonList_DefaultAssignee.SelectedIndex != 1 && this.uxRadioButtonList_DefaultAssignee.SelectedIndex != 0);
		}

		protected void uxRadioButtonList_UseCustFields_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.uxLabel_CustomFieldTabName.Enabled = (this.uxRadioButtonList_UseCustFields.SelectedIndex == 0);
			this.uxTextBox_CustomFieldTabName.Enabled = (this.uxRadioButtonList_UseCustFields.SelectedIndex == 0);
		}

		/// <summary>
		/// The link and cancel handlers toggle between the mapping selector and the basics
		/// placeholder, and swap the save and mapping button panels. Both must start in opposite
		/// states for the toggles to stay paired.
		/// </summary>
		protected void uxLinkButton_DefaultMapping_Click(object sender, System.EventArgs e)
		{
			this.uxMappingSelect_DefaultMapping.Visible = !this.uxMappingSelect_DefaultMapping.Visible;
			this.uxPlaceHolder_Basics.Visible = !this.uxPlaceHolder_Basics.Visible;

			this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
			this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
		}

		/// <summary>
		/// After a choice, the selector is always hidden and the basics shown, and the button
		/// panels swap back. The chosen mapping is only stored on save.
		/// </summary>
		protected void uxMappingSelect_DefaultMapping_SelectedMappingChanged()
		{
			UpdateDefaultMappingLabels(this.uxMappingSelect_DefaultMapping.SelectedMapping);
			this.uxMappingSelect_DefaultMapping.Visible = false;
			this.uxPlaceHolder_Basics.Visible = true;

			this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
			this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
		}

		protected void uxButton_MappingCancel_Click(object sender, System.EventArgs e)
		{
			this.uxMappingSelect_DefaultMapping.Visible = !this.uxMappingSelect_DefaultMapping.Visible;
			this.uxPlaceHolder_Basics.Visible = !this.uxPlaceHolder_Basics.Visible;

			this.uxPanel_Buttons.Visible = !this.uxPanel_Buttons.Visible;
			this.uxPanel_MappingsButtons.Visible = !this.uxPanel_MappingsButtons.Visible;
		}
		#endregion


		#region Notifications

		private void InitNotificationTab()
		{
			SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory, (int)SysConfig.Problem.NotifyOnWorkHistoryAdd);
			SetSelectedNotifRecipients(uxCheckBoxList_Creation, (int)SysConfig.Problem.NotifyOnCreate);
			SetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud, (int)SysConfig.Problem.NotifyOnPublishedToEud);
			SetSelectedNotifRecipients(uxCheckBoxList_Reassignment, (int)SysConfig.Problem.NotifyOnReassignment);
			SetSelectedNotifRecipients(uxCheckBoxList_Resolve, (int)SysConfig.Problem.NotifyOnClosed);
			SetSelectedNotifRecipients(uxCheckBoxList_Workaround, (int)SysConfig.Problem.NotifyOnWorkaroundFound);

			SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory1, (int)SysConfig.Problem.NotifyOnWorkHistoryAdd);
			SetSelectedNotifRecipients(uxCheckBoxList_Creation1, (int)SysConfig.Problem.NotifyOnCreate);
			SetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud1, (int)SysConfig.Problem.NotifyOnPublishedToEud);
			SetSelectedNotifRecipients(uxCheckBoxList_Reassignment1, (int)SysConfig.Problem.NotifyOnReassignment);
			SetSelectedNotifRecipients(uxCheckBoxList_Resolve1, (int)SysConfig.Problem.NotifyOnClosed);
			SetSelectedNotifRecipients(uxCheckBoxList_Workaround1, (int)SysConfig.Problem.NotifyOnWorkaroundFound);
		}
		
		/// <summary>
		/// Syncs from the "view all" lists only when that panel is the one being left. Coming from
		/// the summary, the sets were already synced.
		/// </summary>
		protected void uxLinkButton_ViewSingle_Click(object sender, System.EventArgs e)
		{
			if (this.uxPanel_ViewAll.Visible)
				SyncCheckBoxes(true);

			uxPanel_ViewSingle.Visible = true;
			uxPanel_ViewAll.Visible = false;
			uxPanel_SelectionSummary.Visible = false;
		}

		protected void uxLinkButton_ViewAll_Click(object sender, System.EventArgs e)
		{
			if (uxPanel_ViewSingle.Visible)
				SyncCheckBoxes(false);

			uxPanel_ViewSingle.Visible = false;
			uxPanel_ViewAll.Visible = true;
			uxPanel_SelectionSummary.Visible = false;
		}

		/// <summary>
		/// Takes its text from whichever set of lists is current. The summary click syncs the sets
		/// first, so either branch sees the latest selections.
		/// </summary>
		private void InitSummary()
		{
			if (!uxPanel_ViewAll.Visible)
			{
				this.BuildSummary(uxCheckBoxList_AddWorkHistory, uxLabel_AddWorkHistorySelectionSummary);
				this.BuildSummary(uxCheckBoxList_Creation, uxLabel_CreationSelectionSummary);
				this.BuildSummary(uxCheckBoxList_PublishedToEud, uxLabel_KnownIssueSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Reassignment, uxLabel_ReassignmentSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Resolve, uxLabel_ClosedSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Workaround, uxLabel_WorkaroundSelectionSummary);
			}
			else
			{
				this.BuildSummary(uxCheckBoxList_AddWorkHistory1, uxLabel_AddWorkHistorySelectionSummary);
				this.BuildSummary(uxCheckBoxList_Creation1, uxLabel_CreationSelectionSummary);
				this.BuildSummary(uxCheckBoxList_PublishedToEud1, uxLabel_KnownIssueSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Reassignment1, uxLabel_ReassignmentSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Resolve1, uxLabel_ClosedSelectionSummary);
				this.BuildSummary(uxCheckBoxList_Workaround1, uxLabel_WorkaroundSelectionSummary);
			}
		}

		/// <summary>
		/// Selected item texts are joined with ", " and the trailing separator is trimmed. For
		/// example, two selected items "A" and "B" give "A, B".
		/// </summary>
		private void BuildSummary(CheckBoxList list, Label label)
		{
			string Summary = string.Empty;

			foreach (ListItem item in list.Items)
			{
				if (item.Selected)
					Summary += item.Text + ", ";
			}

			if (Summary.Length > 0)
			{
				Summary = Summary.TrimEnd(new char[] {',', ' '});
				label.Text = Summary;
			}
			else
			{
				// This text is shown when no item in the list is selected.
				label.Text = "No recipients selected.";
			}
		}

		/// <summary>
		/// Removes one recipient value from all twelve lists, so the single-event and "view all"
		/// sets stay identical for syncing. A value that is not present is ignored.
		/// </summary>
		private void RemoveRecipient(IncidentNotificationRecipient recipient)
		{
			string val = ((int)recipient).ToString();

			RemoveValueFromList(val, this.uxCheckBoxList_AddWorkHistory);
			RemoveValueFromList(val, this.uxCheckBoxList_AddWorkHistory1);

			RemoveValueFromList(val, this.uxCheckBoxList_Creation);
			RemoveValueFromList(val, this.uxCheckBoxList_Creation1);

			RemoveValueFromList(val, this.uxCheckBoxList_PublishedToEud);
			RemoveValueFromList(val, this.uxCheckBoxList_PublishedToEud1);

			RemoveValueFromList(val, this.uxCheckBoxList_Reassignment);
			RemoveValueFromList(val, this.uxCheckBoxList_Reassignment1);

			RemoveValueFromList(val, this.uxCheckBoxList_Resolve);
			RemoveValueFromList(val, this.uxCheckBoxList_Resolve1);

			RemoveValueFromList(val, this.uxCheckBoxList_Workaround);
			RemoveValueFromList(val, this.uxCheckBoxList_Workaround1);
		}

		private void RemoveValueFromList(string value, CheckBoxList control)
		{
			ListItem item = null;
			item = control.Items.FindByValue(value);			

			if (item != null)
				control.Items.Remove(item);
		}

		/// <summary>
		/// When true, copies the "view all" lists into the single-event lists; when false, copies
		/// the other way. Each event is copied through its bit mask, so only recipient values
		/// present in both lists carry over.
		/// </summary>
		private void SyncCheckBoxes(bool useValuesFromAllView)
		{
			if (useValuesFromAllView)
			{
				SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory, this.GetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory1));
				SetSelectedNotifRecipients(uxCheckBoxList_Creation, this.GetSelectedNotifRecipients(uxCheckBoxList_Creation1));
				SetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud, this.GetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud1));
				SetSelectedNotifRecipients(uxCheckBoxList_Reassignment, this.GetSelectedNotifRecipients(uxCheckBoxList_Reassignment1));
				SetSelectedNotifRecipients(uxCheckBoxList_Resolve, this.GetSelectedNotifRecipients(uxCheckBoxList_Resolve1));
				SetSelectedNotifRecipients(uxCheckBoxList_Workaround, this.GetSelectedNotifRecipients(uxCheckBoxList_Workaround1));
			}
			else
			{
				SetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory1, this.GetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory));
				SetSelectedNotifRecipients(uxCheckBoxList_Creation1, this.GetSelectedNotifRecipients(uxCheckBoxList_Creation));
				SetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud1, this.GetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud));
				SetSelectedNotifRecipients(uxCheckBoxList_Reassignment1, this.GetSelectedNotifRecipients(uxCheckBoxList_Reassignment));
				SetSelectedNotifRecipients(uxCheckBoxList_Resolve1, this.GetSelectedNotifRecipients(uxCheckBoxList_Resolve));
				SetSelectedNotifRecipients(uxCheckBoxList_Workaround1, this.GetSelectedNotifRecipients(uxCheckBoxList_Workaround));

			}
		}
		/// <summary>
		/// The index-to-list pairing must match the order of items in the events drop-down: 0
		/// creation, 1 work history, 2 reassignment, 3 workaround, 4 published, 5 resolve.
		/// Reordering the items without changing these indexes shows the wrong list.
		/// </summary>
		protected void uxDropDownList_Events_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			uxCheckBoxList_AddWorkHistory.Visible = uxDropDownList_Events.SelectedIndex == 1;
			uxCheckBoxList_Creation.Visible = uxDropDownList_Events.SelectedIndex == 0;
			uxCheckBoxList_PublishedToEud.Visible = uxDropDownList_Events.SelectedIndex == 4;
			uxCheckBoxList_Reassignment.Visible = uxDropDownList_Events.SelectedIndex == 2;
			uxCheckBoxList_Resolve.Visible = uxDropDownList_Events.SelectedIndex == 5;
			uxCheckBoxList_Workaround.Visible = uxDropDownList_Events.SelectedIndex == 3;
		}

		protected void uxLinkButton_ViewSummary_Click(object sender, System.EventArgs e)
		{
			if (uxPanel_ViewSingle.Visible)
				SyncCheckBoxes(false);

			else if (uxPanel_ViewAll.Visible)
				SyncCheckBoxes(true);

			InitSummary();
			uxPanel_SelectionSummary.Visible = true;
			uxPanel_ViewAll.Visible = false;
			uxPanel_ViewSingle.Visible = false;
		}

		/// <summary>
		/// Each item value is a recipient flag, and the selected values are combined with bitwise
		/// OR. For example, if items with values 1 and 4 are selected, the result is 5. An empty or
		/// unselected list gives 0, and a non-numeric item value makes int.Parse throw.
		/// </summary>
		private int GetSelectedNotifRecipients(ListControl recipientList)
		{
			int selRecips = 0;

			foreach (ListItem item in recipientList.Items)
			{
				if (item.Selected)
					selRecips |= int.Parse(item.Value);
			}

			return selRecips;
		}

		/// <summary>
		/// This is the inverse of GetSelectedNotifRecipients. An item is checked when its flag bits
		/// overlap the mask and unchecked otherwise, so earlier selections are always overwritten.
		/// For example, a mask of 5 checks items 1 and 4 and clears item 2.
		/// </summary>
		private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
		{
			foreach (ListItem item in recipientList.Items)
			{
				if (((recipients) & int.Parse(item.Value)) > 0)
				{
					item.Selected = true;
				}
				else
				{
					item.Selected = false;
				}
			}
		}


		#endregion

		#region Save

		protected void uxButton_Save_Click(object sender, System.EventArgs e)
		{
			SysConfig.Problem.UseCustomFields = this.uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? true : false;
			SysConfig.Problem.CustomFieldsTabName = (this.uxRadioButtonList_UseCustFields.SelectedIndex == 0 ? this.uxTextBox_CustomFieldTabName.Text : string.Empty);
			SysConfig.Problem.CloseIncidentOnProblemClose = (this.uxRadioButtonList_CloseIncidents.SelectedIndex == 0) ? true : false;
			// SelectedValue must hold a numeric identifier. An empty status list makes int.Parse
			// throw here.
			SysConfig.Problem.DefaultStatus = new ProblemStatus(int.Parse(this.uxDropDownList_DefaultStatus.SelectedValue));
			SysConfig.Problem.DefaultMapping = this.uxMappingSelect_DefaultMapping.SelectedMapping;
			// Same precondition as the default status: the closure status list must not be empty.
			SysConfig.Problem.IncidentClosureStatus = new IncidentStatus(int.Parse(this.uxDropDownList_IncidentClosedStatus.SelectedValue));
			SysConfig.Problem.SetAssigneeAsAuthor = this.uxRadioButtonList_DefaultAssignee.SelectedIndex == 1 ? true : false;
			SysConfig.Problem.DisplayAssetsTab = (this.uxRadioButtonList_DisplayAssetsTab.SelectedIndex == 0) ? true : false;
			SysConfig.Problem.DisplayScansTab = (this.uxRadioButtonList_DisplayScansTab.SelectedIndex == 0) ? true : false;
			SysConfig.Problem.DisplayConfigurationItemsTab = (this.uxRadioButtonList_DisplayConfigurationItemsTab.SelectedIndex == 0);

			// When the picker is hidden (index 0 or 1), the stored assignee is forced to
			// identifier 0. A representative picked earlier is therefore not kept.
			if (!this.uxPlaceHolder_DefaultAssignee.Visible)
				this.uxHiddenField_DefaultAssignee.Value = "0";

			SysConfig.Problem.DefaultAssignee = new SupportRepresentative(int.Parse(this.uxHiddenField_DefaultAssignee.Value));

			// Only one set of recipient lists is read, so the lists the user last edited must be
			// the visible set. Switching views runs SyncCheckBoxes to copy selections across. The
			// summary view first syncs into the single-event lists, and those are what the else
			// branch reads.
			if (uxPanel_ViewAll.Visible)
			{
				SysConfig.Problem.NotifyOnWorkHistoryAdd = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory1);
				SysConfig.Problem.NotifyOnCreate= (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Creation1);
				SysConfig.Problem.NotifyOnPublishedToEud = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud1);
				SysConfig.Problem.NotifyOnReassignment = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Reassignment1);
				SysConfig.Problem.NotifyOnClosed = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Resolve1);
				SysConfig.Problem.NotifyOnWorkaroundFound = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Workaround1);
			}
			else
			{
				SysConfig.Problem.NotifyOnWorkHistoryAdd = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_AddWorkHistory);
				SysConfig.Problem.NotifyOnCreate= (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Creation);
				SysConfig.Problem.NotifyOnPublishedToEud = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_PublishedToEud);
				SysConfig.Problem.NotifyOnReassignment = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Reassignment);
				SysConfig.Problem.NotifyOnClosed = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Resolve);
				SysConfig.Problem.NotifyOnWorkaroundFound = (IncidentNotificationRecipient)GetSelectedNotifRecipients(uxCheckBoxList_Workaround);
			}

			// Save the custom number configuration.
			uxCustomNumberConfig.Enabled = uxRBLEnableCustomProblemNumber.SelectedIndex == 0;
			try
			{
				TransactionManager.BeginTransaction();
				// The problem configuration is saved before the custom number settings, all in one
				// transaction. If the custom number save reports failure, everything is rolled
				// back, the shared configuration is reloaded and the method returns early, so the
				// confirmation alert and the list rebuild below never run for a failed save.
				ProblemConfigurationService.Save(SysConfig.Problem);
				this.uxUpdatePanelCustomNumber.Update();	// the custom number service saves sys config values, so we need to save incident config values first.
				if (!uxCustomNumberConfig.Save())
				{
					// Rollback due to save exception.
					if (TransactionManager.InTransaction)
					{
						TransactionManager.ActiveTransaction.Rollback();
					}
					SysConfig.Refresh();
					return;
				}

				uxUpdatePanelCustomNumber.Update();
				TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception x)
			{
				if (TransactionManager.InTransaction)
				{
					TransactionManager.ActiveTransaction.Rollback(x);
				}

				// Any exception rolls back the open transaction and is then rethrown with its
				// original stack trace, so a failure still reaches the caller.
				throw;
			}
			
			// Reloads the shared configuration so the saved values are used from now on, and so
			// the lines below read what was stored.
			SysConfig.Refresh();
			ScriptManager.RegisterStartupScript(this, GetType(), "confirmSubmitJS", "alert('Your configuration changes have been saved and will take effect immediately.')", true);

			// Forces a re-render of the status lists. This should select the default status.
			InitDefaultStatusDropDownList();
			this.uxLabel_DefaultAssignee.Text = SysConfig.Problem.DefaultAssignee.DisplayName;
			this.uxTextBox_CustomFieldTabName.Text = string.IsNullOrEmpty(SysConfig.Problem.CustomFieldsTabName) ? "Custom" : SysConfig.Problem.CustomFieldsTabName;
		}

		#endregion
	}
}
