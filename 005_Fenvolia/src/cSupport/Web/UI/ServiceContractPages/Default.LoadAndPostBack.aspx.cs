/*
 * Fills a service contract page's controls from CurrentServiceContract and, on postback, copies
 * the posted control values back into that same object. HandleLoad picks the new or existing
 * initialisation path and ticks the history options from a cookie bitmask. It then builds the
 * expand-history link and writes each related-entity list into a hidden field as comma-separated
 * identifiers. HandlePostBack rebuilds the custom fields and restores values the page carried in
 * hidden fields (number, Guid, author, template, created date, previous status). It then converts
 * duration, used-count and reminder inputs to stored integers, clears the related collections and
 * refreshes the history view. Both methods share CurrentServiceContract and the hidden fields as
 * the state passed between page renders.
 */
namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
	using System;
	using System.Web;
	using System.Web.Security;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Fenvolia.cSupport.Data;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Services;
	using Telerik.Web.UI;
	using global::mivaTix.Framework.Web;

	public partial class Default : LicensedPageBase
	{
        /// <summary>
        /// Prepares the page from CurrentServiceContract; the history checkboxes are given their
        /// values and selections before RefreshHistory and the expand link read them.
        /// </summary>
        private void HandleLoad()
        {
            this.LoadStatuses();

            // IsNew alone decides which initialisation path runs; both paths run after the
            // statuses are loaded.
            if (this.CurrentServiceContract.IsNew)
            {
                this.InitNewServiceContract();
            }
            else
            {
                this.InitExistingServiceContract();
            }

            // FindByText returns null when no item has exactly that text, so these lookups depend
            // on the checkbox list containing items labelled "Audit" and "Correspondence".
            ListItem audit = this.uxHistoryOptionsChkList.Items.FindByText("Audit");
            ListItem correspondences = this.uxHistoryOptionsChkList.Items.FindByText("Correspondence");

            // IMPORTANT:
            // If values in Fenvolia.cSupport.Enums.HistoryTypes are ever changed
            // the values of these items will need to be changed as well
            audit.Value = ((int)Fenvolia.cSupport.Enums.HistoryTypes.Audit).ToString();
            // After these two assignments the items' values are the HistoryTypes numbers that the
            // cookie bitmask is tested against below.
            correspondences.Value = ((int)Fenvolia.cSupport.Enums.HistoryTypes.Correspondence).ToString();

            // The attachments control gets the contract Guid as a string; for a new contract this
            // is whatever Guid the new-contract path left on the object.
            this.uxWorkItemAttachments.m_strServiceContractGuid = this.CurrentServiceContract.Guid.ToString();

            // set the history options based on values stored in the "ServiceContract" cookie
            if (this.Request.Cookies["ServiceContract"] != null)
            {
                // HistoryType is read as an integer bitmask; int.Parse throws if the cookie exists
                // but this value is missing or not a number.
                int cookieValue = int.Parse(this.Request.Cookies["ServiceContract"].Values["HistoryType"]);

                // Each option is tested with a bitwise AND, so one cookie can select both: a value
                // that combines Audit and Correspondence ticks both items, and a value of 0 ticks
                // neither.
                if ((cookieValue & (int)Fenvolia.cSupport.Enums.HistoryTypes.Audit) > 0 && audit != null)
                {
                    audit.Selected = true;
                }

                if ((cookieValue & (int)Fenvolia.cSupport.Enums.HistoryTypes.Correspondence) > 0 && correspondences != null)
                {
                    correspondences.Selected = true;
                }
            }
            else
            {
                // With no cookie, only Audit starts selected.
                audit.Selected = true;
            }

            // History is refreshed only after the selections above are final, so it reflects the
            // cookie choice or the Audit default.
            RefreshHistory();

            // The link passes the contract identifier, the selected history bitmask and the
            // available-options bitmask as plain integers, with 'servicecontract' as the last
            // argument of a client-side call.
            uxExpandHistoryLink.HRef = "javascript:WorkItem.expandHistory('"
                + this.CurrentServiceContract.Identifier + "', "
                + (int)this.GetHistoryTypeSelection() + ", "
                + (int)this.GetAvailableHistoryOptions() + ", 'servicecontract')";

            // load all Objects related to the ServiceContract into hidden fields
            // setting customers
            uxHiddenField_CurrentCustomers.Value = "";
            // Each identifier is followed by a comma; for customers 3 and 7 the value becomes
            // "3,7," before trimming.
            foreach (Customer relatedItem in this.CurrentServiceContract.Customers)
            {
                uxHiddenField_CurrentCustomers.Value += relatedItem.Identifier.ToString() + ",";
            }

            // add the Customer passed in the query string to the hidden field
            if (!String.IsNullOrEmpty(Request.QueryString["CustomerID"]))
            {
                // The query-string value is appended verbatim and not compared with the list, so
                // CustomerID=7 with customer 7 already related gives "3,7,7,".
                uxHiddenField_CurrentCustomers.Value += Request.QueryString["CustomerID"] + ",";
            }
            // TrimEnd removes every trailing comma, turning "3,7,9," into "3,7,9"; an empty
            // collection and no query value leaves "".
            uxHiddenField_CurrentCustomers.Value = uxHiddenField_CurrentCustomers.Value.TrimEnd(',');

            // setting companies
            uxHiddenField_CurrentCompanies.Value = "";
            // Companies follow the same build-then-trim pattern as customers, with CompanyID from
            // the query string appended.
            foreach (Company relatedItem in this.CurrentServiceContract.Companies)
            {
                uxHiddenField_CurrentCompanies.Value += relatedItem.Identifier.ToString() + ",";
            }

            // add the Company passed in the query string to the hidden field
            if (!String.IsNullOrEmpty(Request.QueryString["CompanyID"]))
            {
                // As with CustomerID, the value is not checked against the related companies.
                uxHiddenField_CurrentCompanies.Value += Request.QueryString["CompanyID"] + ",";
            }
            uxHiddenField_CurrentCompanies.Value = uxHiddenField_CurrentCompanies.Value.TrimEnd(',');

            // setting assets
            uxHiddenField_CurrentAssets.Value = "";
            // Assets are built the same way, and AssetID from the query string may be added.
            foreach (Asset relatedItem in this.CurrentServiceContract.Assets)
            {
                uxHiddenField_CurrentAssets.Value += relatedItem.Identifier.ToString() + ",";
            }

            // add the Asset passed in the query string to the hidden field
            if (!String.IsNullOrEmpty(Request.QueryString["AssetID"]))
            {
                uxHiddenField_CurrentAssets.Value += Request.QueryString["AssetID"] + ",";
            }
            uxHiddenField_CurrentAssets.Value = uxHiddenField_CurrentAssets.Value.TrimEnd(',');

            // setting customer internal contacts
            uxHiddenField_CurrentCustomerInternalContacts.Value = "";
            // The four contact lists below have no query-string addition; they hold only
            // identifiers already on the contract.
            foreach (Customer relatedItem in this.CurrentServiceContract.CustomerInternalContacts)
            {
                uxHiddenField_CurrentCustomerInternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentCustomerInternalContacts.Value = uxHiddenField_CurrentCustomerInternalContacts.Value.TrimEnd(',');

            // setting customer external contacts
            uxHiddenField_CurrentCustomerExternalContacts.Value = "";
            foreach (Customer relatedItem in this.CurrentServiceContract.CustomerExternalContacts)
            {
                uxHiddenField_CurrentCustomerExternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentCustomerExternalContacts.Value = uxHiddenField_CurrentCustomerExternalContacts.Value.TrimEnd(',');

            // setting company internal contacts
            uxHiddenField_CurrentCompanyInternalContacts.Value = "";
            foreach (Company relatedItem in this.CurrentServiceContract.CompanyInternalContacts)
            {
                uxHiddenField_CurrentCompanyInternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentCompanyInternalContacts.Value = uxHiddenField_CurrentCompanyInternalContacts.Value.TrimEnd(',');

            // setting company external contacts
            uxHiddenField_CurrentCompanyExternalContacts.Value = "";
            foreach (Company relatedItem in this.CurrentServiceContract.CompanyExternalContacts)
            {
                uxHiddenField_CurrentCompanyExternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentCompanyExternalContacts.Value = uxHiddenField_CurrentCompanyExternalContacts.Value.TrimEnd(',');

            // setting rep internal contacts
            uxHiddenField_CurrentRepInternalContacts.Value = "";
            // Support representative contacts use the same comma-joined form, built from
            // SupportRepresentative identifiers.
            foreach (SupportRepresentative relatedItem in this.CurrentServiceContract.SupportRepresentativeInternalContacts)
            {
                uxHiddenField_CurrentRepInternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentRepInternalContacts.Value = uxHiddenField_CurrentRepInternalContacts.Value.TrimEnd(',');

            // setting rep external contacts
            uxHiddenField_CurrentRepExternalContacts.Value = "";
            foreach (SupportRepresentative relatedItem in this.CurrentServiceContract.SupportRepresentativeExternalContacts)
            {
                uxHiddenField_CurrentRepExternalContacts.Value += relatedItem.Identifier.ToString() + ",";
            }
            uxHiddenField_CurrentRepExternalContacts.Value = uxHiddenField_CurrentRepExternalContacts.Value.TrimEnd(',');
        }

        /// <summary>
        /// Rebuilds CurrentServiceContract from posted controls and hidden fields; it depends on
        /// HandleLoad having rendered those hidden fields, since several parses below throw on
        /// empty values.
        /// </summary>
        private void HandlePostBack()
        {
            // The custom fields' controls are made again, so the save reads what was posted into them.
            customFields.AddCustomFields(Fenvolia.cSupport.Data.Proxy.CustomCollectionType.SERVICE_CONTRACTS);
            // Number and Guid come back from hidden fields, not editable controls; new Guid throws
            // FormatException if the hidden value is not a valid Guid string.
            this.CurrentServiceContract.Number = this.uxHiddenField_Number.Value;
            this.CurrentServiceContract.Guid = new Guid(this.uxHiddenField_Guid.Value);

            if (this.customNumberConfig.Enable)
            {
                this.CurrentServiceContract.CustomNumber = this.customNumberConfig.AutoGenerate 
                    ? this.uxLabelAlternateNumberReadOnly.Text : this.uxTextBoxCustomNumber.Text.Trim();
            }

            this.CurrentServiceContract.Name = this.uxTextbox_Name.Text;
            this.CurrentServiceContract.ContractID = this.uxTextBox_ContractID.Text;
            // Only the selected status identifier is carried over, wrapped in a new
            // ServiceContractStatus object.
            this.CurrentServiceContract.Status =
                new ServiceContractStatus(this.uxDropDownList_Status.SelectedServiceContractStatus.Identifier);
            // The type drop-down's selected value must be the integer form of a
            // ServiceContractType; int.Parse throws otherwise.
            this.CurrentServiceContract.ContractType
                = (ServiceContractType)int.Parse(this.uxDropDownList_Type.SelectedValue);

            // The author is rebuilt from an identifier kept in a hidden field, not from the
            // current user.
            this.CurrentServiceContract.Author = new SupportRepresentative(int.Parse(this.uxHiddenField_AuthorId.Value));
            
            // PreviousStatus is loaded only when the hidden field holds an identifier; an empty
            // field leaves PreviousStatus unchanged.
            if (this.uxHiddenField_PreviousStatusId.Value.Length > 0)
            {
                // The load span starts with loading off and enables only Type and Label, so the
                // fetch requests just those parts of the status.
                ServiceContractStatusLoadSpan previousStatusLoadSpan = new ServiceContractStatusLoadSpan(false);
                previousStatusLoadSpan.Type.Load = true;
                previousStatusLoadSpan.Label.Load = true;
                this.PreviousStatus = Fenvolia.cSupport.Services.ServiceContractStatusService.Get(
                    int.Parse(this.uxHiddenField_PreviousStatusId.Value), previousStatusLoadSpan);
            }

            // Contracts that are not Duration contracts get count handling; Duration contracts
            // have both counts forced to zero in the else branch.
            if (this.CurrentServiceContract.ContractType != ServiceContractType.Duration)
            {
                // The first radio option means Hours; any other choice builds DurationCountType
                // from the ticked entity checkboxes.
                if (this.uxRadioButtonList_DurationCountType.SelectedIndex == 0)
                {
                    this.CurrentServiceContract.DurationCountType = DurationCountType.Hours;
                }
                else
                {
                    // The selected values are added together, so ticking both items gives
                    // Incidents plus Changes, and ticking none casts 0 to DurationCountType.
                    int durationCountTypeSum = 0;

                    // check Call Time
                    ListItem callTimeItem = this.uxCheckBoxList_DurationEntitySelection.Items.FindByValue(DurationCountType.Incidents.ToString());
                    if (callTimeItem != null && callTimeItem.Selected)
                    {
                        durationCountTypeSum += DurationCountType.Incidents;
                    }

                    // check Private Note Time
                    ListItem workTimeItem = this.uxCheckBoxList_DurationEntitySelection.Items.FindByValue(DurationCountType.Changes.ToString());
                    if (workTimeItem != null && workTimeItem.Selected)
                    {
                        durationCountTypeSum += DurationCountType.Changes;
                    }

                    this.CurrentServiceContract.DurationCountType = (DurationCountType)durationCountTypeSum;
                }

                // An empty box counts as 0; for Hours the entry is multiplied by 60 and truncated
                // to int, so 2.5 becomes 150 and 1.01 becomes 60, while other types store the
                // entry as-is.
                decimal durationCount = this.uxRadNumericTextBox_DurationCount.Value == null 
                    ? 0 
                    : (decimal)this.uxRadNumericTextBox_DurationCount.Value;
                this.CurrentServiceContract.DurationCount =
                    (int)(durationCount * (this.CurrentServiceContract.DurationCountType == 
                        DurationCountType.Hours ? 60 : 1));
                // The box is overwritten with the entity's AdjustedDurationCount, so after a
                // postback it shows the adjusted form of the stored integer and not the raw entry.
                this.uxRadNumericTextBox_DurationCount.Value = this.CurrentServiceContract.AdjustedDurationCount;

                // set the used count only if the user in the Elevated Permissions role
                if(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Override_Used_Count))
                {
                    // The used count goes through the same null-to-zero, times-60-for-Hours,
                    // truncate-to-int conversion as the duration count.
                    decimal usedCount = this.uxRadNumericTextBox_UsedCount.Value == null
                        ? 0
                        : (decimal)this.uxRadNumericTextBox_UsedCount.Value;
                    this.CurrentServiceContract.UsedCount =
                        (int)(usedCount * (this.CurrentServiceContract.DurationCountType == 
                            DurationCountType.Hours ? 60 : 1));
                    this.uxRadNumericTextBox_UsedCount.Value = this.CurrentServiceContract.AdjustedUsedCount;

                    // With the used count editable in its own box, the label shows only " /
                    // duration type", for example " / 10 Hours".
                    this.uxLabel_Used.Text = string.Format(" / {0} {1}", 
                        this.CurrentServiceContract.AdjustedDurationCount,
                        this.CurrentServiceContract.DurationCountType);
                }
                else
                {
                    // Without the role, the label shows the whole "used / duration type" text, for
                    // example "4 / 10 Hours".
                    this.uxLabel_Used.Text = string.Format("{0} / {1} {2}",
                        this.CurrentServiceContract.AdjustedUsedCount,
                        this.CurrentServiceContract.AdjustedDurationCount,
                        this.CurrentServiceContract.DurationCountType);
                }
            }
            else
            {
                // The chained assignment zeroes both DurationCount and UsedCount for Duration
                // contracts.
                this.CurrentServiceContract.DurationCount = this.CurrentServiceContract.UsedCount = 0;
            }

            // Count contracts always store DateTime.MinValue for the start, as does an empty
            // picker; other types keep the picked date.
            this.CurrentServiceContract.DurationStart = this.uxRadDateTimePicker_DurationStart.SelectedDate == null
                || this.CurrentServiceContract.ContractType == ServiceContractType.Count
                    ? DateTime.MinValue : this.uxRadDateTimePicker_DurationStart.SelectedDate.Value;

            // The end date follows the same rule: MinValue when empty or when the contract is a
            // Count contract.
            this.CurrentServiceContract.DurationEnd = this.uxRadDateTimePicker_DurationEnd.SelectedDate == null
                || this.CurrentServiceContract.ContractType == ServiceContractType.Count
                    ? DateTime.MinValue : this.uxRadDateTimePicker_DurationEnd.SelectedDate.Value;

            this.CurrentServiceContract.EnableAutomatedReminder = this.uxCheckBox_EnableAutomatedReminder.Checked;
            // Each notification setting is the value GetSelectedNotifRecipients returns for its
            // checkbox list, cast to IncidentNotificationRecipient.
            this.CurrentServiceContract.WhoToNotifyOnInitialSave =
                (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_InitialSave);
            this.CurrentServiceContract.WhoToNotifyOnContractDecremented =
                (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_ContractDecremented);
            this.CurrentServiceContract.WhoToNotifyOnDurationChange =
                (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_DurationChange);
            this.CurrentServiceContract.WhoToNotifyOnStatusChange =
                (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_StatusChange);
            this.CurrentServiceContract.WhoToNotifyOnAutomatedReminder =
                (IncidentNotificationRecipient)this.GetSelectedNotifRecipients(this.uxCheckBoxList_AutomatedReminder);

			// Comments are stored as the editor's HTML.
			this.CurrentServiceContract.Comments = uxFenvoliaEditor_Comments.Html;
                      
            // set both reminder values and convert to minutes, if need be
            this.CurrentServiceContract.ReminderValueOne 
                = (int)((this.uxRadNumericTextBox_AutomatedReminderOne.Value != null ?
                            (decimal)this.uxRadNumericTextBox_AutomatedReminderOne.Value : 0) *
                          (this.CurrentServiceContract.DurationCountType == DurationCountType.Hours && 
                            this.CurrentServiceContract.ContractType != ServiceContractType.Duration ? 60 : 1));

            // The second reminder is never scaled by 60 and is truncated to int, so 2.9 becomes 2;
            // an empty box gives 0.
            this.CurrentServiceContract.ReminderValueTwo = this.uxRadNumericTextBox_AutomatedReminderTwo.Value == null
                ? 0 : (int)this.uxRadNumericTextBox_AutomatedReminderTwo.Value.Value;

            // The template is rebuilt from the identifier in a hidden field; int.Parse throws if
            // that field is empty.
            this.CurrentServiceContract.Template =
                new ServiceContractTemplate(int.Parse(this.uxHiddenField_TemplateId.Value));

            // reset the customers, companies and assets
            this.CurrentServiceContract.Customers = new CustomerCollection();
            // Customers, companies and assets are replaced with empty collections, so anything
            // loaded earlier is dropped, and this method adds nothing back to them.
            this.CurrentServiceContract.Companies = new CompanyCollection();
            this.CurrentServiceContract.Assets = new AssetCollection();

            // don't allow the CreatedDate to be edited manually
            this.CurrentServiceContract.CreatedDate = DateTime.Parse(this.uxHiddenField_CreatedDate.Value);

            // set the DaysOpen
            this.CurrentServiceContract.DaysOpen = (WeekDays) this.GetDaysEnabled();

            // set the startTime and endTime for each day
            this.CurrentServiceContract.SundayStartTime = this.uxdp_SundayStartTime.SelectedDate != null
                                                              ?
                                                                  SetHoursMinutes(this.uxdp_SundayStartTime.SelectedDate.Value)
                                                              : 0;
            // The same rule holds for every day: an empty start picker gives 0 and an empty end
            // picker gives 2359, and a picked time goes through SetHoursMinutes.
            this.CurrentServiceContract.SundayEndTime = this.uxdp_SundayEndTime.SelectedDate != null
                                                                 ? SetHoursMinutes(this.uxdp_SundayEndTime.SelectedDate.Value)
                                                                 : 2359;
            this.CurrentServiceContract.MondayStartTime = this.uxdp_MondayStartTime.SelectedDate != null
                                                              ? SetHoursMinutes(this.uxdp_MondayStartTime.SelectedDate.Value)
                                                              : 0;
            this.CurrentServiceContract.MondayEndTime = this.uxdp_MondayEndTime.SelectedDate != null
                                                              ? SetHoursMinutes(this.uxdp_MondayEndTime.SelectedDate.Value)
                                                              : 2359;
            this.CurrentServiceContract.TuesdayStartTime = this.uxdp_TuesdayStartTime.SelectedDate != null
                                                               ? SetHoursMinutes(this.uxdp_TuesdayStartTime.SelectedDate.Value)
                                                               : 0;
            this.CurrentServiceContract.TuesdayEndTime = this.uxdp_TuesdayEndTime.SelectedDate != null
                                                             ? SetHoursMinutes(this.uxdp_TuesdayEndTime.SelectedDate.Value)
                                                             : 2359;
            this.CurrentServiceContract.WednesdayStartTime = this.uxdp_WednesdayStartTime.SelectedDate != null
                                                                 ? SetHoursMinutes(this.uxdp_WednesdayStartTime.SelectedDate.Value)
                                                                 : 0;
            this.CurrentServiceContract.WednesdayEndTime = this.uxdp_WednesdayEndTime.SelectedDate != null
                                                               ? SetHoursMinutes(this.uxdp_WednesdayEndTime.SelectedDate.Value)
                                                               : 2359;
            this.CurrentServiceContract.ThursdayStartTime = this.uxdp_ThursdayStartTime.SelectedDate != null
                                                                ? SetHoursMinutes(this.uxdp_ThursdayStartTime.SelectedDate.Value)
                                                                : 0;
            this.CurrentServiceContract.ThursdayEndTime = this.uxdp_ThursdayEndTime.SelectedDate != null
                                                              ? SetHoursMinutes(this.uxdp_ThursdayEndTime.SelectedDate.Value)
                                                              : 2359;
            this.CurrentServiceContract.FridayStartTime = this.uxdp_FridayStartTime.SelectedDate != null
                                                              ? SetHoursMinutes(this.uxdp_FridayStartTime.SelectedDate.Value)
                                                              : 0;
            this.CurrentServiceContract.FridayEndTime = this.uxdp_FridayEndTime.SelectedDate != null
                                                            ? SetHoursMinutes(this.uxdp_FridayEndTime.SelectedDate.Value)
                                                            : 2359;
            this.CurrentServiceContract.SaturdayStartTime = this.uxdp_SaturdayStartTime.SelectedDate != null
                                                                ? SetHoursMinutes(this.uxdp_SaturdayStartTime.SelectedDate.Value)
                                                                : 0;
            this.CurrentServiceContract.SaturdayEndTime = this.uxdp_SaturdayEndTime.SelectedDate != null
                                                              ? SetHoursMinutes(this.uxdp_SaturdayEndTime.SelectedDate.Value)
                                                              : 2359;

            // History is refreshed after all fields are copied back, so the view matches the
            // posted contract values.
            this.RefreshHistory();
        }
    }
}
