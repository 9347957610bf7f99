/*
 * Shows and saves incident-management settings. On the first request, the stored values in
 * SysConfig.Incident fill the form controls. On submit, the control values are gathered into an
 * IncidentConfigData and saved through ConfigProxyService, together with the custom number
 * control, inside one TransactionManager transaction, and then SysConfig is refreshed. Two hidden
 * inputs carry state across postbacks: the default owner's display text and the SLA winner index
 * that was loaded. Changing the SLA winner, or turning acknowledgement off, also re-saves
 * incidents inside that transaction so they get new escalation events. Feature flags in SysConfig
 * hide rows that do not apply, and the submit handler forces the matching settings off.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Enums;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
	public partial class IncidentManagement : LicensedPageBase
	{
		/// <summary>
		/// Runs on every request. On a postback, the owner label is rebuilt only from the hidden
		/// display input, because the stored configuration is read only on the first request.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (IsPostBack)
			{
				if (rdoOwnerOther.Checked)
				{
					// The hidden value comes back from the browser as plain text, so it is
					// HTML-encoded before it becomes label content. When Author is chosen, the
					// label is blanked instead.
					lblDefaultOwnerValue.Text = HttpUtility.HtmlEncode(this.txtDefaultOwnerDisplay.Value);
				}
				else
				{
					lblDefaultOwnerValue.Text = string.Empty;
				}
			}
			else
			{
				// Loaded only on the first request, so that values the user posted back are not
				// overwritten by the stored configuration.
				LoadFieldValues();

				// The label grows with each enabled module. For example, with problem management
				// on, the text reads "…on Incident/Problem Close:".
				lblDisplayTicketCloseKBPrompt.Text = String.Format("Display Send to Knowledge Base Prompt on Incident{0} Close:",
						SysConfig.Global.UseProblemManagement ? "/Problem" : string.Empty);

				// Each enabled module adds its suffix in a fixed order. For example, with Problem
				// and Purchasing on and Change off, the text ends "Incident/Problem/Purchase
				// Save:".
				Label1.Text = String.Format("Display Work History and Time Worked Prompt on Incident{0}{1}{2} Save:",
					(SysConfig.Global.UseProblemManagement ? "/Problem" : string.Empty),
					(SysConfig.Global.UseChangeManagement ? "/Change" : string.Empty),
					(SysConfig.Global.UsePurchasing ? "/Purchase" : string.Empty));

				lblWorkHistoryTimeRequired.Text = String.Format("Require Time Worked in Work History for Incident{0}{1}{2}:",
					(SysConfig.Global.UseProblemManagement ? "/Problem" : string.Empty),
					(SysConfig.Global.UseChangeManagement ? "/Change" : string.Empty),
					(SysConfig.Global.UsePurchasing ? "/Purchase" : string.Empty));
			}

			// These rows belong to category-driven features. Submit_OnClick forces call-script
			// history off, the SLA winner to customer, and skill routing off when categories are
			// disabled, so hiding the rows matches what is saved.
			if (!SysConfig.Incident.Categories.Enabled)
			{
				trAddCallScriptsToHist.Visible = false;
				trSLAWinner.Visible = false;
				pnlSBRSettings.Visible = false;
			}

			if (!SysConfig.Asset.Enabled)
			{
				uxTr_AutoAssetPrompt.Visible = false;
				uxtr_DisplayAssetsTab.Visible = false;
				uxtr_DisplayScansTab.Visible = false;
			}

			if (!SysConfig.Global.UseCMDB)
			{
				uxtr_DisplayConfigurationItemsTab.Visible = false;
			}
		}

		private void LoadFieldValues()
		{
			// Short alias for the incident configuration that most of the reads below go through.
			IncidentConfig i = SysConfig.Incident;

			//
			// Default Ownership.
			//
			if (SysConfig.Incident.Assignment.DefaultOwnerType == OwnerType.Author)
			{
				// Every owner type other than Author checks the Other radio.
				rdoOwnerAuthor.Checked = true;
			}
			else
			{
				rdoOwnerOther.Checked = true;
			}

			// The IDs are written to hidden inputs as text. LoadOwnerFieldValues reads them back,
			// so these two assignments must come before the call at the end of this method.
			this.txtDefaultOwnerID.Value = SysConfig.Incident.Assignment.DefaultOwnerID.ToString();
			this.txtDefaultOwnerGroupID.Value = SysConfig.Incident.Assignment.DefaultOwnerGroupID.ToString();

			// The list is bound first, so that the stored status has an item to select.
			LoadDefaultIncidentStatus(ddlDefaultIncidentStatus);
			// Sets the stored default status as the selected item of the freshly bound status
			// list.
			ddlDefaultIncidentStatus.SelectedIncidentStatus = i.Features.DefaultIncidentStatus;
			// The numeric value of the stored priority is used as the list index, so the list
			// items must follow the enum's numbering. For example, a value of 2 selects the third
			// item.
			ddlDefaultPriority.SelectedIndex = (Int32)i.Features.DefaultPriority;

			InitUIComponent(rbLookupCustOnCreate, i.Features.AutoCustomerPrompt);
			InitUIComponent(rbAutoAssetPrompt, i.Features.AutoAssetPrompt);
			InitUIComponent(rbRouteCommentsToTheSameAssignee, i.Routing.CommentsForSameAssigneeEnabled);
			InitUIComponent(rbSaveRoutingCommentsToWorkHistory, i.WorkHistory.SaveRouteCommentsToWorkHistory);
			InitUIComponent(uxRadioButtonList_EnableAcknowledgement, i.Features.AcknowledgementEnabled);
			InitUIComponent(uxRadioButtonList_EnableMapping, i.Features.MappingEnabled);
			// Called directly with null arguments to apply the row visibility for the loaded
			// mapping setting. The handler reads only the list's selected value.
			uxRadioButtonList_EnableMapping_SelectedIndexChanged(null, null);

			// Index 0 is the customer choice, which is how HandleSlaWinnerChange reads it.
			if (i.Features.CustomerSLASettingsWin)
				rbSLAWinner.SelectedIndex = 0;
			else
				rbSLAWinner.SelectedIndex = 1;

			// Keeps the loaded index in a hidden field. Submit_OnClick compares the posted index
			// with it to decide whether a recalculation is needed.
			originalSlaWinner.Value = rbSLAWinner.SelectedIndex.ToString();

			if (i.Features.DisplayTicketCloseKBPrompt)
				rbDisplayTicketCloseKBPrompt.SelectedIndex = 0;
			else
				rbDisplayTicketCloseKBPrompt.SelectedIndex = 1;

			if (i.Features.DisplayOpenTicketCustPrompt)
				rbDisplayOpenTicketCustPrompt.SelectedIndex = 0;
			else
				rbDisplayOpenTicketCustPrompt.SelectedIndex = 1;


			//
			// Custom Fields
			//	
			InitUIComponent(rbUseCustomFields, i.CustomFields.Enabled);
			// The tab name text is shown exactly as stored and saved back unchanged from this box.
			txtCustomFieldsTabName.Text = i.CustomFields.TabName;
			InitUIComponent(uxRadioButtonListInheritCustomFields, i.CustomFields.InheritCustomFieldValuesOnHierarchies);


			//
			// Work History
			//
			InitUIComponent(rbIncludeCustWorkHistory, i.CustWorkHistory.Enabled);
			InitUIComponent(rbWorkHistoryTimeRequired, i.WorkHistory.WorkHistoryTimeRequired);
			InitUIComponent(rbAllowWorkHistoryAddOnClosedIncidents, i.WorkHistory.AllowAddWorkHistoryOnClosedIncidents);
			InitUIComponent(rbDisplayWorkHistoryPrompt, i.WorkHistory.RepHistoryDialogEnabled);
			// The enum's numeric value, as text, picks the item with that Value. For example,
			// AutoPost stored as 1 selects the item whose value is "1".
			SetSelectedRadioButton(rbCustomerStatusWH, ((Int32)i.CustWorkHistory.AutoPost).ToString());
			InitUIComponent(rdoCallScriptsWHYes, rdoCallScriptsWHNo, i.WorkHistory.PostFromCallScripts);

			//
			// Followup
			//
			if (i.Followup.Enabled)
			{
				// Both radios are set explicitly so that exactly one of them is checked.
				rdoFollowupYes.Checked = true;
				rdoFollowupNo.Checked = false;
			}
			else
			{
				rdoFollowupYes.Checked = false;
				rdoFollowupNo.Checked = true;
			}
			// Days are shown as text. On submit they are parsed back, and any unparsable text
			// becomes 0.
			txtFollowupDays.Text = i.Followup.Days.ToString();
			txtFollowupMsg.Text = i.Followup.Message;

			//
			// Routing
			//
			InitUIComponent(rbUseGroupBasedRouting, i.Routing.GroupBased.Enabled);
			// The method list is set only when the routing type is enabled. Otherwise it keeps
			// whatever selection the markup declares, and that selection is still saved on submit.
			if (i.Routing.GroupBased.Enabled)
			{
				SetSelectedRadioButton(rbGroupBasedRoutingMethod, ((Int32)i.Routing.GroupBased.Method).ToString());
			}

			InitUIComponent(rbUseLocBasedRouting, i.Routing.LocationBased.Enabled);
			if (i.Routing.LocationBased.Enabled)
			{
				SetSelectedRadioButton(rbLocBasedRoutingMethod, ((Int32)i.Routing.LocationBased.Method).ToString());
			}
			

			InitUIComponent(rbUseNameBasedRouting, i.Routing.NameBased.Enabled);
			if (i.Routing.NameBased.Enabled)
			{
				SetSelectedRadioButton(rbNameBasedRoutingMethod, ((Int32)i.Routing.NameBased.Method).ToString());
			}

			InitUIComponent(rbUseSkillBasedRouting, i.Routing.SkillsBased.Enabled);
			if (i.Routing.SkillsBased.Enabled)
			{
				SetSelectedRadioButton(rbSkillBasedRoutingMethod, ((Int32)i.Routing.SkillsBased.Method).ToString());
			}

			InitUIComponent(rbUseLocationBySkillBasedRouting, i.Routing.LocationBySkillBased.Enabled);
			if (i.Routing.LocationBySkillBased.Enabled)
			{
				SetSelectedRadioButton(rbLocationBySkillBasedRoutingMethod, ((Int32)i.Routing.LocationBySkillBased.Method).ToString());
			}
			
			//********************************************************************
			// LB Weights
			//********************************************************************
			InitUIComponent(txtEmerWeight, i.Routing.LBWeight.Emergency.ToString());
			InitUIComponent(txtHighWeight, i.Routing.LBWeight.High.ToString());
			InitUIComponent(txtMedWeight, i.Routing.LBWeight.Medium.ToString());
			InitUIComponent(txtLowWeight, i.Routing.LBWeight.Low.ToString());
			InitUIComponent(txtSuspendWeight, i.Routing.LBWeight.Suspend.ToString());

			//********************************************************************
			// SBR Skills Level labels
			//********************************************************************
			txtSBRLevel1.Text = i.Routing.SkillsBased.Level1Label;
			// The four level labels are copied as stored and saved back one-to-one from the same
			// boxes.
			txtSBRLevel2.Text = i.Routing.SkillsBased.Level2Label;
			txtSBRLevel3.Text = i.Routing.SkillsBased.Level3Label;
			txtSBRLevel4.Text = i.Routing.SkillsBased.Level4Label;

			// Must run after the hidden owner and group IDs above have been filled, because it
			// reads them.
			LoadOwnerFieldValues();
            
			// Fills the impact, urgency and priority labels for the stored default mapping before
			// the picker is given the same mapping.
			UpdateDefaultMappingLabels(i.Features.DefaultMapping);
			uxMappingSelect_DefaultMapping.SelectedMapping = i.Features.DefaultMapping;

            InitUIComponent(uxRadioButtonList_ShortDescriptionEnabled, i.Features.ShortDescriptionEnabled);
            InitUIComponent(uxRadioButtonList_ShortDescriptionRequired, i.Features.ShortDescriptionRequired);

			// The source and the host save-button ID are set before the control loads its values.
			// Its Enabled state is then read back to set the enable radio.
			uxCustomNumberConfig.ConfigSource = CustomNumberConfigSourceType.Incident;
			uxCustomNumberConfig.HostPageSaveButtonID = Submit1.ClientID;
			uxCustomNumberConfig.LoadFieldValues();
			InitUIComponent(uxRBLEnableCustomIncidentNumber, uxCustomNumberConfig.Enabled);

			InitUIComponent(uxRadioButtonList_DisplayAssetsTab, i.Features.DisplayAssetsTab);
			InitUIComponent(uxRadioButtonList_DisplayScansTab, i.Features.DisplayScansTab);
			InitUIComponent(uxRadioButtonList_DisplayConfigurationItemsTab, i.Features.DisplayConfigurationItemsTab);
		}

		/// <summary>
		/// Finds the item whose Value equals the given text and marks it selected. The other items'
		/// selection flags are not touched here.
		/// </summary>
		private void SetSelectedRadioButton(RadioButtonList control, string itemValueToSelect)
		{
			ListItem li = control.Items.FindByValue(itemValueToSelect);
			li.Selected = true;
		}

		/// <summary>
		/// Looks up names only when an owner ID other than empty or "0" is present. With no owner,
		/// neither the label nor the hidden display input is changed.
		/// </summary>
		private void LoadOwnerFieldValues()
		{
			if (this.txtDefaultOwnerID.Value != "" && this.txtDefaultOwnerID.Value != "0")
			{
				using (RepProxyService svc = new RepProxyService())
				{
					DataSet ds = null;
					string groupName = "";

					// Load the Owner.
					if (this.txtDefaultOwnerID.Value != "" && this.txtDefaultOwnerID.Value != "0")
					{
						// Fetches the representative by ID as a DataSet. PopulateOwnerFields reads
						// the first row of its "REPS" table.
						ds = svc.GetRepByID(int.Parse(this.txtDefaultOwnerID.Value));
					}
					// Load the Group of the owner.
					if (this.txtDefaultOwnerGroupID.Value != "" && this.txtDefaultOwnerGroupID.Value != "0")
					{
						// A span created with false and only Name switched on limits the group
						// load to its name.
						GroupLoadSpan ls = new GroupLoadSpan(false);
						ls.Name.Load = true;
						groupName = GroupService.Get(int.Parse(this.txtDefaultOwnerGroupID.Value), ls).Name;
					}
					// Populate the fields.
					PopulateOwnerFields(lblDefaultOwnerValue, this.txtDefaultOwnerDisplay, ds, groupName);
				}
			}
		}

		/// <summary>
		/// Builds the display text "first last - group" from the first REPS row. For example, FNAME
		/// "x", LNAME "y" and group "Desk" give "x y - Desk", and with no group name the result is
		/// "x y".
		/// </summary>
		private void PopulateOwnerFields(Label defOwnerValue, HtmlInputHidden defOwnerDisplay, DataSet repData, string groupName)
		{
			StringBuilder sb = new StringBuilder();
			StringBuilder sb2 = new StringBuilder();

			// With no rep data or no rows, both builders stay empty, so Other shows a blank owner.
			if ((repData != null) && (repData.Tables["REPS"].Rows.Count > 0))
			{
				DataRow dr = repData.Tables["REPS"].Rows[0];
				sb.Append(dr["FNAME"].ToString());
				sb.Append(" ");
				sb.Append(dr["LNAME"].ToString());

				// Trim drops the separating space when one name is empty. For example, an empty
				// LNAME gives "x" rather than "x ".
				sb2.Append(sb.ToString().Trim());

				if (groupName.Trim() != "")
				{
					sb2.Append(" - ");
					sb2.Append(groupName);
				}
			}

			// Set Default Owner display out of the dataset if the user selected Other Radio button.
			if (rdoOwnerOther.Checked)
			{
				// The label gets encoded text and the hidden input gets the raw text. Page_Load
				// encodes the hidden value again on each postback, so it must not be stored
				// already encoded.
				defOwnerValue.Text = HttpUtility.HtmlEncode(sb2.ToString());
				defOwnerDisplay.Value = sb2.ToString();
			}
			else
			{
				// With Author chosen, both the label and the hidden display are cleared.
				defOwnerValue.Text = string.Empty;
				defOwnerDisplay.Value = defOwnerValue.Text;
			}
		}

		/// <summary>
		/// Reads every control into a new IncidentConfigData, then saves it. The transaction steps
		/// run in a fixed order: incident settings, custom number settings, SLA recalculation,
		/// acknowledgement recalculation, confirmation alert, then commit. SysConfig.Refresh runs
		/// only when that block completes without returning early.
		/// </summary>
		protected void Submit_OnClick(object sender, EventArgs e)
		{
			IncidentConfigData incidentConfigData = new IncidentConfigData();

			// Custom Number
			uxCustomNumberConfig.Enabled = uxRBLEnableCustomIncidentNumber.SelectedIndex == 0;

			incidentConfigData.AllowCustomerPrompt = (rbLookupCustOnCreate.SelectedItem.Value == "1");
			incidentConfigData.AutoAssetPrompt = (rbAutoAssetPrompt.SelectedItem.Value == "1");
			if (!SysConfig.Incident.Categories.Enabled)
			{
				// With categories off, the call-scripts history row is hidden and the setting is
				// always saved as false.
				incidentConfigData.AutoPlaceCallScriptsInHistory = false;
			}
			else
			{
				incidentConfigData.AutoPlaceCallScriptsInHistory = (rdoCallScriptsWHYes.Checked);
			}
			// The selected item's Value is parsed as an integer and cast to the posting-method
			// enum.
			incidentConfigData.CustomerWorkHistoryUpdateMethod = (CustWHPostMethod)int.Parse(rbCustomerStatusWH.SelectedItem.Value);

			if (rdoOwnerAuthor.Checked)
				incidentConfigData.DefaultOwnerType = OwnerType.Author;
			else
				incidentConfigData.DefaultOwnerType = OwnerType.Other;

			// An empty hidden ID leaves the property at whatever IncidentConfigData starts with.
			// Text that does not parse is ignored the same way.
			if (txtDefaultOwnerGroupID.Value != "")
			{
				try
				{
					incidentConfigData.DefaultOwnerGroupID = int.Parse(this.txtDefaultOwnerGroupID.Value);
				}
// ReSharper disable EmptyGeneralCatchClause
				catch
// ReSharper restore EmptyGeneralCatchClause
				{}				
			}
			if (txtDefaultOwnerID.Value != "")
			{
				try
				{
					incidentConfigData.DefaultOwnerID = int.Parse(this.txtDefaultOwnerID.Value);
				}
// ReSharper disable EmptyGeneralCatchClause
				catch
// ReSharper restore EmptyGeneralCatchClause
				{}
			}

			// Takes the status object selected in the status list as the new default.
			incidentConfigData.DefaultIncidentStatus = ddlDefaultIncidentStatus.SelectedIncidentStatus;
			// The priority is saved from the item's Value, while LoadFieldValues selects it by
			// index. Items therefore need values that match their positions.
			incidentConfigData.DefaultPriority = int.Parse(ddlDefaultPriority.SelectedItem.Value);

			if (SysConfig.Incident.Categories.Enabled)
			{
				incidentConfigData.SLAWinnerIsCustomer = (rbSLAWinner.SelectedItem.Value == "1");
			}
			else
			{
				// Always default to customer. This prevents the SLA Winner change in the
				// hard-ware stripped version (SLA Winner Switch) from causing unintended installation
				// of multiple SLAs into the system when Proactive instances make use of
				// higher end versions of the product.
				incidentConfigData.SLAWinnerIsCustomer = true;
			}
			
			incidentConfigData.AcknowledgementEnabled = (uxRadioButtonList_EnableAcknowledgement.SelectedValue == "1");

			incidentConfigData.UseMapping = (uxRadioButtonList_EnableMapping.SelectedValue == "1");
			// A new mapping object is built from the Identifier of the mapping chosen in the
			// picker.
			incidentConfigData.DefaultMapping = new UrgencyImpactMapping(uxMappingSelect_DefaultMapping.SelectedMapping.Identifier);

			incidentConfigData.DisplayTicketCloseKBPrompt = (rbDisplayTicketCloseKBPrompt.SelectedItem.Value == "1");
			incidentConfigData.DisplayOpenTicketCustPrompt = (rbDisplayOpenTicketCustPrompt.SelectedItem.Value == "1");

			incidentConfigData.UseCustomFields = rbUseCustomFields.SelectedItem.Value == "1";
			incidentConfigData.CustomFieldsTabName = txtCustomFieldsTabName.Text;
			incidentConfigData.InheritCustomFieldValuesOnHierarchies = uxRadioButtonListInheritCustomFields.SelectedItem.Value == "1";	

			incidentConfigData.UseCustWorkHistory = rbIncludeCustWorkHistory.SelectedItem.Value == "1";
			incidentConfigData.RepHistoryTimeRequired = rbWorkHistoryTimeRequired.SelectedItem.Value == "1";
			incidentConfigData.RepHistoryDialogEnabled = rbDisplayWorkHistoryPrompt.SelectedItem.Value == "1";
			incidentConfigData.RouteCommentsForSameAssigneeEnabled =
				rbRouteCommentsToTheSameAssignee.SelectedItem.Value == "1";
			incidentConfigData.AllowAddWorkHistoryOnClosedIncidents =
				rbAllowWorkHistoryAddOnClosedIncidents.SelectedItem.Value == "1";
			incidentConfigData.SaveRoutingCommentsToWorkHistory =
				rbSaveRoutingCommentsToWorkHistory.SelectedItem.Value == "1";

			incidentConfigData.DisplayAssetsTab = uxRadioButtonList_DisplayAssetsTab.SelectedItem.Value == "1";
			incidentConfigData.DisplayScansTab = uxRadioButtonList_DisplayScansTab.SelectedItem.Value == "1";
			incidentConfigData.DisplayConfigurationItemsTab = uxRadioButtonList_DisplayConfigurationItemsTab.SelectedItem.Value == "1";

			// When short descriptions are disabled, Required is forced off too, so a
			// required-but-disabled combination is never saved.
			if (uxRadioButtonList_ShortDescriptionEnabled.SelectedValue == "0")
			{
				incidentConfigData.ShortDescriptionEnabled = false;
				incidentConfigData.ShortDescriptionRequired = false;
			}
			else
			{
				incidentConfigData.ShortDescriptionEnabled = true;
				incidentConfigData.ShortDescriptionRequired = (uxRadioButtonList_ShortDescriptionRequired.SelectedValue == "1");
			}

			//
			// Followup
			//
			incidentConfigData.UseFollowupField = rdoFollowupYes.Checked;
			// Empty or non-numeric days text saves 0 rather than raising an error.
			try
			{
				incidentConfigData.DaysForFollowup = int.Parse(txtFollowupDays.Text);
			}
			catch
			{
				incidentConfigData.DaysForFollowup = 0;
			}
			incidentConfigData.FollowupMessage = txtFollowupMsg.Text;

			//
			// Routing
			//
			incidentConfigData.UseGroupBasedRouting = (rbUseGroupBasedRouting.SelectedItem.Value == "1");
			// Each routing method is saved even when its routing type is turned off.
			incidentConfigData.GroupBasedRoutingMethod = (RoutingMethod)int.Parse(rbGroupBasedRoutingMethod.SelectedItem.Value);

			incidentConfigData.UseLocationBasedRouting = (rbUseLocBasedRouting.SelectedItem.Value == "1");
			incidentConfigData.LocationBasedRoutingMethod = (RoutingMethod)int.Parse(rbLocBasedRoutingMethod.SelectedItem.Value);


			incidentConfigData.UseNameBasedRouting = (rbUseNameBasedRouting.SelectedItem.Value == "1");
			incidentConfigData.NameBasedRoutingMethod = (RoutingMethod)int.Parse(rbNameBasedRoutingMethod.SelectedItem.Value);

			// With categories off, both skill-based routing types are saved as off, but their
			// methods are still read from the lists below.
			if (SysConfig.Incident.Categories.Enabled)
			{
				incidentConfigData.UseSkillBasedRouting = (rbUseSkillBasedRouting.SelectedItem.Value == "1");
				incidentConfigData.UseLocationBySkillBasedRouting = (rbUseLocationBySkillBasedRouting.SelectedItem.Value == "1");
			}
			else
			{
				incidentConfigData.UseSkillBasedRouting = false;
				incidentConfigData.UseLocationBySkillBasedRouting = false;
			}

			incidentConfigData.SkillBasedRoutingMethod =
				(RoutingMethod)int.Parse(rbSkillBasedRoutingMethod.SelectedItem.Value);

			incidentConfigData.LocationBySkillBasedRoutingMethod =
				(RoutingMethod)int.Parse(rbLocationBySkillBasedRoutingMethod.SelectedItem.Value);

			//********************************************************************
			// LB Weights
			//********************************************************************
			incidentConfigData.EmerWeight = txtEmerWeight.Text;
			incidentConfigData.HighWeight = txtHighWeight.Text;
			incidentConfigData.MedWeight = txtMedWeight.Text;
			incidentConfigData.LowWeight = txtLowWeight.Text;
			incidentConfigData.SuspendWeight = txtSuspendWeight.Text;

			//********************************************************************
			// SBR Skills Level labels
			//********************************************************************

			incidentConfigData.SkillLevel1Label = txtSBRLevel1.Text;
			incidentConfigData.SkillLevel2Label = txtSBRLevel2.Text;
			incidentConfigData.SkillLevel3Label = txtSBRLevel3.Text;
			incidentConfigData.SkillLevel4Label = txtSBRLevel4.Text;


			//
			// Save
			//
			using (var service = new ConfigProxyService())
			{
				try
				{
					// The transaction starts before any save, so the configuration, the custom
					// number settings and every incident re-save commit or roll back together.
					TransactionManager.BeginTransaction();

					// Compares the setting currently held in SysConfig with the new value. It is
					// true only when acknowledgement changes from enabled to disabled.
					bool bIsAcknowledgementBeingDisabled =
						SysConfig.Incident.Features.AcknowledgementEnabled &&
						!incidentConfigData.AcknowledgementEnabled;

					service.SaveIncidentConfigSettings(incidentConfigData);
					// Asks the update panel around the custom number control to re-render in the
					// partial response.
					uxUpdatePanelCustomNumber.Update();

					// If the custom number settings do not save, the incident settings saved above
					// are rolled back too. The method then returns without the alert, the commit
					// or SysConfig.Refresh.
					if (!uxCustomNumberConfig.Save())
					{
						if (TransactionManager.InTransaction)
						{
							TransactionManager.ActiveTransaction.Rollback();
						}
						return;
					}
					uxUpdatePanelCustomNumber.Update();

					// A changed winner is detected against the hidden field. The field is updated
					// first, so saving again with the same choice does not recalculate again.
					if (originalSlaWinner.Value != rbSLAWinner.SelectedIndex.ToString())
					{
						originalSlaWinner.Value = rbSLAWinner.SelectedIndex.ToString();
						HandleSlaWinnerChange();
					}

					// Recalculate the SLA on active Incidents if acknowledgement was disabled.
					if (bIsAcknowledgementBeingDisabled)
					{
						// The span loads only the listed incident fields, including the SLA matrix
						// and the effective SLA that escalation processing uses.
						IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
						incidentLoadSpan.CurrentSlaMatrix.LoadAllProperties();
						incidentLoadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
						incidentLoadSpan.Number.Load = true;
						incidentLoadSpan.LastEscalationDate.Load = true;
						incidentLoadSpan.ModifiedBy.Load = true;
						incidentLoadSpan.ModifiedDate.Load = true;
						incidentLoadSpan.CreatedDate.Load = true;
						incidentLoadSpan.EffectiveSla.LoadAllProperties();
						incidentLoadSpan.EscalationEvent.Load = true;
						incidentLoadSpan.AutoRouteLevel.Load = true;
						incidentLoadSpan.Priority.Load = true;
						incidentLoadSpan.SlaClosureNotificationStatus.Load = true;
						incidentLoadSpan.Source.Load = true;
						incidentLoadSpan.EffectiveSla.Name.Load = true;
						incidentLoadSpan.MissedEmergencyEscalationsCount.Load = true;
						incidentLoadSpan.Status.Type.Load = true;
						incidentLoadSpan.Status.Label.Load = true;
						incidentLoadSpan.Assignee.Load = true;

						// Resolved, Closed and Invalid are combined as bit flags into one status
						// filter for the collection query.
						IncidentStatusTypes types = IncidentStatusTypes.Resolved | IncidentStatusTypes.Closed | IncidentStatusTypes.Invalid;
						IncidentCollection actives = IncidentCollectionService.Get(incidentLoadSpan, types);

						foreach (Incident i in actives)
						{
							// Each fetched incident is stamped with a new SupportRepresentative,
							// the current time and the AcknowledgementDisabled event before it is
							// saved.
							i.ModifiedBy = new SupportRepresentative();
							i.ModifiedDate = System.DateTime.Now;
							i.EscalationEvent = EscalationEvents.AcknowledgementDisabled;
							IncidentService.Save(i);
						}
					}

					// Inform the user of the change.
					System.Web.UI.ScriptManager.RegisterStartupScript(
						Page,
						GetType(), 
						"confirmSubmitJS", 
						@"alert('Your configuration changes have been saved and will take effect immediately.')", 
						true);

					// Commit comes last, so a failure in any step above reaches the catch and
					// undoes everything.
					TransactionManager.ActiveTransaction.Commit();
				}
				catch (Exception ex)
				{
					if (TransactionManager.InTransaction)
					{
						// Rolls back with the exception attached, then rethrows it unchanged to
						// the caller.
						TransactionManager.ActiveTransaction.Rollback(ex);
					}
					throw;
				}
			}

			// Runs after the using block, so later reads of SysConfig see the values just saved.
			SysConfig.Refresh();
		}

		/// <summary>
		/// When the SLA winner is changed, this method will recalculate the SLA on incident for
		/// the user that the SLA is being calculated for.
		/// </summary>
		protected void HandleSlaWinnerChange()
		{
			// Uses the same field list as the acknowledgement recalculation, plus the customer SLA
			// name and the two SLA warning-sent flags.
			IncidentLoadSpan incidentLoadSpan = new IncidentLoadSpan(false);
			incidentLoadSpan.CurrentSlaMatrix.LoadAllProperties();
			incidentLoadSpan.CurrentSlaMatrix.EffectiveSla.Name.Load = true;
			incidentLoadSpan.Number.Load = true;
			incidentLoadSpan.LastEscalationDate.Load = true;
			incidentLoadSpan.ModifiedBy.Load = true;
			incidentLoadSpan.ModifiedDate.Load = true;
			incidentLoadSpan.CreatedDate.Load = true;
			incidentLoadSpan.EffectiveSla.LoadAllProperties();
			incidentLoadSpan.EscalationEvent.Load = true;
			incidentLoadSpan.AutoRouteLevel.Load = true;
			incidentLoadSpan.Priority.Load = true;
			incidentLoadSpan.Customer.ServiceLevelAgreement.Name.Load = true;
			incidentLoadSpan.SlaClosureNotificationStatus.Load = true;
			incidentLoadSpan.SlaPriorityWarningSent.Load = true;
			incidentLoadSpan.SlaAutoReassignmentWarningSent.Load = true;
			incidentLoadSpan.Source.Load = true;
			incidentLoadSpan.MissedEmergencyEscalationsCount.Load = true;
			incidentLoadSpan.EffectiveSla.Name.Load = true;
			incidentLoadSpan.Status.Type.Load = true;
			incidentLoadSpan.Status.Label.Load = true;
			incidentLoadSpan.Assignee.Load = true;


			IncidentStatusTypes types = IncidentStatusTypes.Resolved | IncidentStatusTypes.Closed | IncidentStatusTypes.Invalid;
			IncidentCollection actives = IncidentCollectionService.Get(incidentLoadSpan, types);

			// Customer
			if (rbSLAWinner.SelectedIndex == 0)
			{
				// Customer wins. Take an incident whose category has an SLA, whose effective SLA
				// is the customer's, and whose SLA matrix's effective SLA is the category's. It is
				// saved with SLARecalculation. One whose effective SLA already equals the matrix's
				// is skipped.
				foreach (Incident i in actives)
				{
					// Update all incident with customer or company sla,
					// that also have a category sla
					// and which are not already updated.
					if ((i.Customer.ServiceLevelAgreement == i.EffectiveSla ||
						i.Company.ServiceLevelAgreement == i.EffectiveSla) &&
						!i.Category.ServiceLevelAgreement.IsNew &&
						i.EffectiveSla != i.CurrentSlaMatrix.EffectiveSla)
					{
						i.ModifiedBy = new SupportRepresentative();
						i.ModifiedDate = System.DateTime.Now;
						i.EscalationEvent = EscalationEvents.SLARecalculation;
						IncidentService.Save(i);
					}
				}
			}
			// Category
			else
			{
				// Category wins. Take an incident whose effective SLA is the category's, whose
				// customer or company has an SLA, and whose matrix's effective SLA differs. It is
				// saved with SLARecalculation.
				foreach (Incident i in actives)
				{
					// Update all incident with a category sla
					// for which the customer or company also has an sla
					if ((!i.Customer.ServiceLevelAgreement.IsNew ||
						!i.Company.ServiceLevelAgreement.IsNew) && 
						i.Category.ServiceLevelAgreement == i.EffectiveSla &&
						i.EffectiveSla != i.CurrentSlaMatrix.EffectiveSla)
					{
						i.ModifiedBy = new SupportRepresentative();
						i.ModifiedDate = System.DateTime.Now;
						i.EscalationEvent = EscalationEvents.SLARecalculation;
						IncidentService.Save(i);
					}
				}
			}
		}
        
		/// <summary>
		/// Rebinding the list replaces its items, so the current selection is captured before the
		/// rebind and set again afterwards.
		/// </summary>
		private void UpdateDefaultIncidentStatus()
		{
			// Save the previously selected incident type.
			IncidentStatus value = ddlDefaultIncidentStatus.SelectedIncidentStatus;
			LoadDefaultIncidentStatus(ddlDefaultIncidentStatus);
			// Recall the previously selected incident type.
			ddlDefaultIncidentStatus.SelectedIncidentStatus = value;
		}

		/// <summary>
		/// Binds only statuses of the Active type, loading just their Label and Type.
		/// </summary>
		private void LoadDefaultIncidentStatus(IncidentStatusDropDownList incidentStatusList)
		{
			IncidentStatusLoadSpan incidentStatusLoadSpan = new IncidentStatusLoadSpan(false);
			incidentStatusLoadSpan.Label.Load = true;
			incidentStatusLoadSpan.Type.Load = true;
			incidentStatusList.DataSource = IncidentStatusCollectionService.Get(incidentStatusLoadSpan, IncidentStatusTypes.Active);
			incidentStatusList.DataBind();
		}

		/// <summary>
		/// Clears the current selection and then selects the item with the given Value. If no item
		/// matches, the list is left with nothing selected.
		/// </summary>
		private void SetSelectedListItem(ListControl control, string itemValueToSelect)
		{
			ListItem li = control.Items.FindByValue(itemValueToSelect);
			control.SelectedItem.Selected = false;
			if (li != null)
			{
				li.Selected = true;
			}
		}


		/// <summary>
		/// Switches between the mapping picker and the main settings. All four controls flip
		/// together, so one view and its buttons show as long as they start in opposite states.
		/// </summary>
		protected void uxLinkButton_DefaultMapping_Click(object sender, EventArgs e)
		{
			uxMappingSelect_DefaultMapping.Visible = !uxMappingSelect_DefaultMapping.Visible;
			uxPlaceHolder_Basics.Visible = !uxPlaceHolder_Basics.Visible;
			uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
			uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
		}

		/// <summary>
		/// After a pick, the labels show the new mapping. It is stored only when Submit_OnClick
		/// reads SelectedMapping.
		/// </summary>
		protected void uxMappingSelect_DefaultMapping_SelectedMappingChanged()
		{
			UpdateDefaultMappingLabels(uxMappingSelect_DefaultMapping.SelectedMapping);

			// The picker and basics are set to fixed states here, while the two button panels are
			// toggled back.
			uxMappingSelect_DefaultMapping.Visible = false;
			uxPlaceHolder_Basics.Visible = true;
			uxPanel_Buttons.Visible = !uxPanel_Buttons.Visible;
			uxPanel_MappingsButtons.Visible = !uxPanel_MappingsButtons.Visible;
		}

		private void UpdateDefaultMappingLabels(UrgencyImpactMapping mapping)
		{
			// Shows the mapping's impact name, urgency name and priority label.
			uxLabel_DefaultMappingImpactName.Text = mapping.Impact.Name;
			uxLabel_DefaultMappingUrgencyName.Text = mapping.Urgency.Name;
			uxLabel_DefaultMappingPriorityName.Text = mapping.PriorityLabel;
		}

		/// <summary>
		/// Cancel sets all four controls to the main-settings state, whatever their current state.
		/// </summary>
		protected void uxButton_MappingCancel_Click(object sender, EventArgs e)
		{
			uxMappingSelect_DefaultMapping.Visible = false;
			uxPlaceHolder_Basics.Visible = true;
			uxPanel_Buttons.Visible = true;
			uxPanel_MappingsButtons.Visible = false;
		}

		protected void uxRadioButtonList_EnableMapping_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Exactly one of the two rows shows. A mapping value of "1" shows the default mapping
			// row and hides the default priority row.
			uxTableRow_DefaultMapping.Visible = uxRadioButtonList_EnableMapping.SelectedValue == "1";
			uxTableRow_DefaultPriority.Visible = !uxTableRow_DefaultMapping.Visible;
		}
		
		/// <summary>
		/// Adds nothing beyond the base class initialisation.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);
		}

		/// <summary>
		/// Shows a browser alert through the script manager. It is registered under the same key as
		/// the save confirmation.
		/// </summary>
		protected void uxHiddenButtonConfirmSeqRestart_Click(object sender, EventArgs e)
		{
			// Inform the user that the change has been made.
			System.Web.UI.ScriptManager.RegisterStartupScript(
				Page,
				GetType(),
				"confirmSubmitJS",
				@"alert('button was clicked.')",
				true);
		}
	}
}
