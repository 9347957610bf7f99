/*
 * Builds a printable view of one service contract from the option bit mask in SelectedOptions.
 * Each flag both marks properties in a load span and shows or hides the matching row or
 * placeholder. The contract is fetched once with that span, and the shown controls' Visible values
 * then decide which labels are filled and which section helpers run, so the flag-reading phase
 * must come before the filling phase. It also fills scan tables for a work item and an asset, and
 * renders an indented HTML tree of related incidents, each method disposing the proxy service it
 * opens.
 */
using System;
using System.Text;
using System.Data;
using System.Net.Mail;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.LoadSpans;

using System.Drawing.Printing;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {

        #region LoadServiceContractFieldValues

        /// <summary>
        /// Reads the contract ID and option mask, requests only the selected properties, fetches
        /// the contract, then writes each selected value into its label or hands collections to the
        /// section loaders.
        /// </summary>
        private void LoadServiceContractFieldValues()
        {
            // int.Parse throws a FormatException when SourceEntryIdentifier is not a decimal
            // integer, before any control is touched.
            int serviceContractID = int.Parse(SourceEntryIdentifier);
            // Each test below of the form (fieldsToLoad & flag) > 0 is true when that flag's bit
            // is set. For example, a mask holding only the Number and Status bits leaves every
            // other row and placeholder hidden.
            long fieldsToLoad = SelectedOptions;

            // This span is filled flag by flag below and then passed to
            // ServiceContractService.Get, which is called only after every flag has been applied.
            ServiceContractLoadSpan serviceContractLoad = new ServiceContractLoadSpan(false);

            // The chained assignment gives one boolean to both the span's Load switch and the
            // row's Visible property. Later blocks test Visible as the record that the value was
            // requested and loaded.
            serviceContractLoad.Number.Load = this.uxTableRow_Number.Visible = (fieldsToLoad & ServiceContractPrintOptions.Number) > 0;
            serviceContractLoad.CustomNumber.Load = this.uxTableRow_AltNumber.Visible = (fieldsToLoad & ServiceContractPrintOptions.AltNumber) > 0;
            // Both the status label and the status type are loaded because the display text
            // compares the two.
            serviceContractLoad.Status.Label.Load = serviceContractLoad.Status.Type.Load = this.uxTableRow_Status.Visible = (fieldsToLoad & ServiceContractPrintOptions.Status) > 0;
            // The OpenedDate flag also loads the author's display name, which is printed beside
            // the created date.
            serviceContractLoad.CreatedDate.Load = this.uxTableRow_OpenedDate.Visible = serviceContractLoad.Author.DisplayName.Load = (fieldsToLoad & ServiceContractPrintOptions.OpenedDate) > 0;
            // The ModifiedDate flag also loads ModifiedBy's display name for the "modified by"
            // text.
            serviceContractLoad.ModifiedDate.Load = this.uxTableRow_ModifiedDate.Visible = serviceContractLoad.ModifiedBy.DisplayName.Load = (fieldsToLoad & ServiceContractPrintOptions.ModifiedDate) > 0;
            serviceContractLoad.ExpiredDate.Load = this.uxTableRow_ExpirationDate.Visible = (fieldsToLoad & ServiceContractPrintOptions.ExpirationDate) > 0;
            serviceContractLoad.Comments.Load = this.uxPlaceHolder_Comments.Visible = (fieldsToLoad & ServiceContractPrintOptions.Comments) > 0;
            serviceContractLoad.Name.Load = this.uxTableRow_ServiceContractName.Visible = (fieldsToLoad & ServiceContractPrintOptions.ContractName) > 0;
            serviceContractLoad.ContractID.Load = this.uxTableRow_ContractID.Visible = (fieldsToLoad & ServiceContractPrintOptions.ContractID) > 0;
            serviceContractLoad.Comments.Load = this.uxPlaceHolder_Comments.Visible = (fieldsToLoad & ServiceContractPrintOptions.Comments) > 0;
            serviceContractLoad.DurationStart.Load = this.uxTableRow_DurationStart.Visible = (fieldsToLoad & ServiceContractPrintOptions.DurationStart) > 0;
            serviceContractLoad.DurationEnd.Load = this.uxTableRow_DurationEnd.Visible = (fieldsToLoad & ServiceContractPrintOptions.DurationEnd) > 0;
            // The DurationCount flag loads the count type along with the count, so the unit can be
            // printed after the number.
            serviceContractLoad.AdjustedDurationCount.Load = serviceContractLoad.DurationCountType.Load = this.uxTableRow_DurationCount.Visible = (fieldsToLoad & ServiceContractPrintOptions.DurationCount) > 0;
            serviceContractLoad.EnableAutomatedReminder.Load = this.uxTableRow_EnableAutomatedReminder.Visible = (fieldsToLoad & ServiceContractPrintOptions.EnableAutomatedReminder) > 0;
            serviceContractLoad.AdjustedUsedCount.Load = this.uxTableRow_UsedCount.Visible = (fieldsToLoad & ServiceContractPrintOptions.UsedCount) > 0;
            serviceContractLoad.ContractType.Load = this.uxTableRow_ContractType.Visible = (fieldsToLoad & ServiceContractPrintOptions.ContractType) > 0;
            serviceContractLoad.BlockedDates.Load = this.uxPlaceHolder_BlockedDates.Visible = (fieldsToLoad & ServiceContractPrintOptions.BlockedDates) > 0;
            // The HoursOfOperation flag loads DaysOpen together with the start and end time of all
            // seven weekdays.
            serviceContractLoad.DaysOpen.Load = serviceContractLoad.SundayEndTime.Load = serviceContractLoad.SundayStartTime.Load = serviceContractLoad.MondayEndTime.Load = serviceContractLoad.MondayStartTime.Load = serviceContractLoad.TuesdayEndTime.Load = serviceContractLoad.TuesdayStartTime.Load = serviceContractLoad.WednesdayEndTime.Load = serviceContractLoad.WednesdayStartTime.Load = serviceContractLoad.ThursdayEndTime.Load = serviceContractLoad.ThursdayStartTime.Load = serviceContractLoad.FridayEndTime.Load = serviceContractLoad.FridayStartTime.Load = serviceContractLoad.SaturdayEndTime.Load = serviceContractLoad.SaturdayStartTime.Load = this.uxPlaceHolder_HoursOfOperation.Visible = (fieldsToLoad & ServiceContractPrintOptions.HoursOfOperation) > 0;

            #region Attachments
            // Attachments load every attachment property plus the contract's Guid.
            if ((fieldsToLoad & ServiceContractPrintOptions.Attachments) > 0)
            {
                this.uxPlaceHolder_Attachments.Visible = true;
                serviceContractLoad.Attachments.LoadAllProperties();
                serviceContractLoad.Guid.Load = true;
            }
            #endregion
            #region Customers
            // Customers load only the display name, email, phone and company name of each
            // customer.
            if ((fieldsToLoad & ServiceContractPrintOptions.Customers) > 0)
            {
                this.uxPlaceHolder_Customers.Visible = true;
                serviceContractLoad.Customers.DisplayName.Load = true;
                serviceContractLoad.Customers.EmailAddress.Load = true;
                serviceContractLoad.Customers.Phone.Load = true;
                serviceContractLoad.Customers.Company.Name.Load = true;
            }
            #endregion
            #region Companies
            if ((fieldsToLoad & ServiceContractPrintOptions.Companies) > 0)
            {
                this.uxPlaceHolder_Companies.Visible = true;
                serviceContractLoad.Companies.Name.Load = true;
                serviceContractLoad.Companies.Phone.Load = true;
                serviceContractLoad.Companies.PrimaryContact.DisplayName.Load = true;
                serviceContractLoad.Companies.PrimaryContact.EmailAddress.Load = true;
            }
            #endregion
            #region Assets
            // Assets load all asset properties, all asset type properties and each owner's display
            // name.
            if ((fieldsToLoad & ServiceContractPrintOptions.Assets) > 0)
            {
                this.uxPlaceHolder_Assets.Visible = true;
                serviceContractLoad.Assets.LoadAllProperties();
                serviceContractLoad.Assets.Owners.DisplayName.Load = true;
                serviceContractLoad.Assets.Type.LoadAllProperties();
            }
            #endregion
            #region Internal Contacts
            // The internal contacts section loads three groups: company contacts with their
            // primary contact, customer contacts with their company name, and support
            // representatives.
            if ((fieldsToLoad & ServiceContractPrintOptions.InternalContacts) > 0)
            {
                this.uxPlaceHolder_InternalContacts.Visible = true;
                serviceContractLoad.CompanyInternalContacts.Name.Load = true;
                serviceContractLoad.CompanyInternalContacts.PrimaryContact.EmailAddress.Load = true;
                serviceContractLoad.CompanyInternalContacts.PrimaryContact.DisplayName.Load = true;
                serviceContractLoad.CustomerInternalContacts.EmailAddress.Load = true;
                serviceContractLoad.CustomerInternalContacts.DisplayName.Load = true;
                serviceContractLoad.CustomerInternalContacts.Company.Name.Load = true;
                serviceContractLoad.SupportRepresentativeInternalContacts.EmailAddress.Load = true;
                serviceContractLoad.SupportRepresentativeInternalContacts.DisplayName.Load = true;
            }
            #endregion
            #region External Contacts
            // External contacts load the same three groups as internal contacts, taken from the
            // external lists.
            if ((fieldsToLoad & ServiceContractPrintOptions.ExternalContacts) > 0)
            {
                this.uxPlaceHolder_ExternalContacts.Visible = true;
                serviceContractLoad.CompanyExternalContacts.Name.Load = true;
                serviceContractLoad.CompanyExternalContacts.PrimaryContact.EmailAddress.Load = true;
                serviceContractLoad.CompanyExternalContacts.PrimaryContact.DisplayName.Load = true;
                serviceContractLoad.CustomerExternalContacts.EmailAddress.Load = true;
                serviceContractLoad.CustomerExternalContacts.DisplayName.Load = true;
                serviceContractLoad.CustomerExternalContacts.Company.Name.Load = true;
                serviceContractLoad.SupportRepresentativeExternalContacts.EmailAddress.Load = true;
                serviceContractLoad.SupportRepresentativeExternalContacts.DisplayName.Load = true;
            }
            #endregion
            #region History
            // History, additional history and custom fields only set visibility here and add
            // nothing to the span. Their data comes later from the contract object or from a
            // separate proxy call.
            if ((fieldsToLoad & ServiceContractPrintOptions.History) > 0)
            {
                this.uxPlaceHolder_History.Visible = true;
                this.uxPlaceHolder_AdditionalHistory.Visible = true;
            }
            #endregion
            #region Custom_Fields
            if ((fieldsToLoad & ServiceContractPrintOptions.CustomFields) > 0)
            {
                this.uxPlaceHolder_CustomFields.Visible = true;
            }
            #endregion

            // This is the only fetch of the contract; a property whose Load switch stayed false is
            // not requested.
            ServiceContract serviceContract = ServiceContractService.Get(serviceContractID, serviceContractLoad);

            #region Set Field Values
            // Every detail block fills its label and switches on the details header and splitter
            // rows. If no detail flag is set, those rows keep the visibility the markup gives
            // them.
            if (this.uxTableRow_AltNumber.Visible)
            {
                this.lblAltNumberValue.Text = serviceContract.CustomNumber;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Number.Visible)
            {
                this.lblNumberValue.Text = serviceContract.Number;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_Status.Visible)
            {
                // The type is appended only when it differs from the label, ignoring case and the
                // label's surrounding spaces. For example, label "Open" with type Open prints
                // "Open", while label "Awaiting parts" with type Open prints "Awaiting parts
                // (Open)".
                this.lblStatusValue.Text = serviceContract.Status.Label.Trim().ToLower() == serviceContract.Status.Type.ToString().ToLower() ? serviceContract.Status.Label : serviceContract.Status.Label + " (" + serviceContract.Status.Type.ToString() + ")";
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ServiceContractName.Visible)
            {
                this.lblServiceContractValue.Text = serviceContract.Name;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ContractID.Visible)
            {
                this.lblContractIDValue.Text = serviceContract.ContractID;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ContractType.Visible)
            {
                // The contract type is printed through ToString, so an enum type shows its member
                // name.
                this.lblContractTypeValue.Text = serviceContract.ContractType.ToString();
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_DurationStart.Visible)
            {
                // DateTime.MinValue is treated as "no date" and prints as an empty label instead
                // of a formatted minimum date.
                this.lblDurationStartValue.Text = (serviceContract.DurationStart != DateTime.MinValue) ? DateFormatter.FormatDate(serviceContract.DurationStart) : string.Empty;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_DurationEnd.Visible)
            {
                this.lblDurationEndValue.Text = (serviceContract.DurationEnd != DateTime.MinValue) ? DateFormatter.FormatDate(serviceContract.DurationEnd) : string.Empty;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_DurationCount.Visible)
            {
                // A count of zero or less prints nothing. A count of 12 with count type Months
                // prints "12 Months".
                this.lblDurationCountValue.Text = (serviceContract.AdjustedDurationCount > 0) ? string.Format("{0} {1}", serviceContract.AdjustedDurationCount, serviceContract.DurationCountType) : string.Empty;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_UsedCount.Visible)
            {
                // The used count is printed even when it is zero, with the same unit as the
                // duration count.
                this.lblUsedCountValue.Text = string.Format("{0} {1}", serviceContract.AdjustedUsedCount, serviceContract.DurationCountType);
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_EnableAutomatedReminder.Visible)
            {
                // The boolean is shown as "Yes" or "No".
                this.lblEnableAutomatedReminderValue.Text = (serviceContract.EnableAutomatedReminder) ? "Yes" : "No";
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailFieldsSplitter.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            // The opened and modified rows switch on the header and table splitter but not the
            // detail-fields splitter.
            if (this.uxTableRow_OpenedDate.Visible)
            {
                this.ltlOpenedDate.Text = DateFormatter.FormatDate(serviceContract.CreatedDate);
                this.ltlIncidentAuthor.Text = serviceContract.Author.DisplayName;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ModifiedDate.Visible)
            {
                this.ltlModifiedDate.Text = DateFormatter.FormatDate(serviceContract.ModifiedDate);
                // A ModifiedBy user that reports IsNew is printed as "System" instead of a display
                // name.
                this.ltlModifiedBy.Text = (serviceContract.ModifiedBy.IsNew) ? "System" : serviceContract.ModifiedBy.DisplayName;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxTableRow_ExpirationDate.Visible)
            {
                this.lblExpirationDateValue.Text = (serviceContract.ExpiredDate != DateTime.MinValue) ? DateFormatter.FormatDate(serviceContract.ExpiredDate) : string.Empty;
                this.uxTableRow_DetailsHeader.Visible = true;
                this.uxTableRow_DetailsTableSplitter.Visible = true;
            }

            if (this.uxPlaceHolder_Comments.Visible)
            {
                this.txtComments.Text = serviceContract.Comments;
            }

            if (this.uxPlaceHolder_CustomFields.Visible)
            {
                // Custom field values come from a proxy keyed by the contract identifier string
                // and the service-contract collection type. The proxy is disposed before the first
                // table of the result is rendered.
                DataSet customFields = null;
                using (CustomFieldProxyService service = new CustomFieldProxyService())
                {
                    customFields = service.GetCustomFieldDetails(serviceContract.Identifier.ToString(), CustomCollectionType.SERVICE_CONTRACTS);
                }

                // The section heading is taken from configuration, not from the contract.
                this.ltlCustomSectionLabel.Text = SysConfig.ServiceContract.CustomFieldsTabName;
                this.LoadCustomFieldValues(customFields.Tables[0], this.phCustomFields.Controls);
            }

            // The collection sections below are rendered by helpers that receive the contract or
            // its loaded collections; each runs only when its placeholder was switched on above.
            if (this.uxPlaceHolder_Attachments.Visible)
            {
                this.LoadAttachmentFieldValues(serviceContract.Attachments);
            }

            if (this.uxPlaceHolder_History.Visible)
            {
                this.LoadHistoryFieldValues(serviceContract);
            }

            if (this.uxPlaceHolder_Assets.Visible)
            {
                this.LoadAssetFieldValues(serviceContract.Assets, serviceContract);
            }

            if (this.uxPlaceHolder_Customers.Visible)
            {
                this.LoadCustomerFieldValues(serviceContract.Customers);
            }

            if (this.uxPlaceHolder_Companies.Visible)
            {
                this.LoadCompanyFieldValues(serviceContract.Companies);
            }

            if (this.uxPlaceHolder_InternalContacts.Visible)
            {
                // Internal and external contacts share one helper, which is given the contract and
                // the contact type to choose the group.
                this.LoadContactsFieldValues(serviceContract, ServiceContractContactType.Internal);
            }

            if (this.uxPlaceHolder_ExternalContacts.Visible)
            {
                this.LoadContactsFieldValues(serviceContract, ServiceContractContactType.External);
            }

            // Hours of operation receive the whole contract because the daily start and end times
            // are properties of the contract itself.
            if (this.uxPlaceHolder_HoursOfOperation.Visible)
            {
                this.LoadHoursOfOperationFieldValues(serviceContract);
            }

            if (this.uxPlaceHolder_BlockedDates.Visible)
            {
                this.LoadBlockedDateFieldValues(serviceContract.BlockedDates);
            }

            #endregion
        }

        #endregion

        #region Private Methods
        #region LoadScans

        /// <summary>
        /// Sets the scan heading to the item's entity name, queries work-item scans and asset scans
        /// through one proxy service, and fills both scan tables after the service is disposed.
        /// </summary>
        private void LoadScans(IWorkItem item, bool loadWorkItemScans)
        {
            DataSet workItemScans = null;
            DataSet assetScans = null;

            uxLabel_ScanType.Text = item.EntityName;

            using (DynamicAssetScanProxyService service = new DynamicAssetScanProxyService())
            {
                // Work-item scans are requested by the item's number and entity type only when
                // loadWorkItemScans is true.
                if (loadWorkItemScans)
                {
                    workItemScans = service.GetScansForWorkItem(item.Number, item.EntityType);
                }

                // Asset scans are queried only for a non-empty m_AssetGUID when m_IsPCAsset is
                // true. Otherwise assetScans stays null.
                if (m_AssetGUID != Guid.Empty && m_IsPCAsset)
                {
                    assetScans = service.GetScansForAsset(m_AssetGUID);
                }
            }

            // The work-item table is filled only under the same flag that loaded its data. The
            // asset table is always filled, and receives null when no asset query ran.
            if (loadWorkItemScans)
            {
                this.FillScansTable(this.tblIncidentScans, workItemScans);
            }
            this.FillScansTable(this.tblAssetScans, assetScans);
        }

        #endregion
        #region LoadRelatedIncidents

        /// <summary>
        /// Renders the "hierarchy" result of related incidents into tblHierarchy, one single-cell
        /// row per data row.
        /// </summary>
        private void LoadRelatedIncidents(int intID)
        {
            // The proxy is created outside the try block and disposed in finally, so it is
            // released even when a row's data throws during rendering.
            IncidentProxyService incidentProxy = new IncidentProxyService();
            try
            {
                string incidentID = intID.ToString();

                if (incidentID == null)
                {
                    return;
                }

                HtmlTableRow tableRow;
                HtmlTableCell tableCell;

                StringBuilder sb = null;

                string strIncidentSummary = "";
                string strIncidentId = "";
                string strIncidentDependencyID = "";
                string strIncidentDependencySummary = "";

                bool isWorkflow = false;

                // Fill the Table with Related Tickets
                DataSet ds = incidentProxy.GetRelatedIncidents("hierarchy", intID);
                // Each row is built in a fixed order: summary text, the current-or-link styling,
                // indentation, dependency note, and finally the italic wrapper.
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    tableRow = new HtmlTableRow();
                    tableCell = new HtmlTableCell("td");
                    tableCell.Width = "100%";
                    tableCell.NoWrap = true;

                    // HTML is stripped from the summary, which is then cut to its first 50
                    // characters. A non-empty status label is appended after the cut, so "Printer
                    // jam" with status "Open" becomes "Printer jam - Open".
                    strIncidentSummary = HtmlUtility.RemoveHtmlFromText(dr["summary"].ToString(), this.Page.Server);
                    if (strIncidentSummary.Length > 50)
                        strIncidentSummary = strIncidentSummary.Substring(0, 50);

                    if (dr["STATUS_LABEL"].ToString() != string.Empty)
                        strIncidentSummary = string.Format("{0} - {1}", strIncidentSummary, dr["STATUS_LABEL"].ToString());

                    strIncidentId = dr["ID_INCIDENT"].ToString();

                    strIncidentDependencyID = dr["ID_DEPENDENCY_INCIDENT"].ToString();

                    strIncidentDependencySummary = dr["DEPENDENCY_SUMMARY"].ToString();

                    // A dependency summary gets the same stripping, the 50-character cut and the
                    // status suffix, using the dependency's own status label.
                    if (strIncidentDependencySummary != string.Empty)
                    {
                        strIncidentDependencySummary = HtmlUtility.RemoveHtmlFromText(dr["DEPENDENCY_SUMMARY"].ToString(), this.Page.Server);
                        if (strIncidentDependencySummary.Length > 50)
                            strIncidentDependencySummary = strIncidentDependencySummary.Substring(0, 50);
                        if (dr["DEPENDENCY_STATUS_LABEL"].ToString() != string.Empty)
                            strIncidentDependencySummary = string.Format("{0} - {1}", strIncidentDependencySummary, dr["DEPENDENCY_STATUS_LABEL"].ToString());
                    }
                    // The direct cast requires IS_WORKFLOW to hold a boolean; a DBNull value
                    // throws an InvalidCastException.
                    isWorkflow = (bool)dr["IS_WORKFLOW"];

                    // The row matching intID is bold and tagged " (Current)". Rows with an empty
                    // incident ID stay plain, and all other rows are underlined.
                    if (strIncidentId == intID.ToString())
                    {
                        sb = new StringBuilder(string.Format("<b>{0}</b>", strIncidentSummary));
                        sb.Append(" (Current)");
                    }
                    else
                    {
                        sb = (strIncidentId == "") ? new StringBuilder(strIncidentSummary) : new StringBuilder(string.Format("<U>{0}</U>", strIncidentSummary));
                    }

                    // An indentation of n adds n-1 groups of four non-breaking spaces in front, so
                    // level 1 gets none and level 3 gets eight.
                    for (int i = 1; i < (int)dr["indentation"]; i++)
                        sb.Insert(0, "&nbsp;&nbsp;&nbsp;&nbsp;");

                    // The dependency note is underlined only when the dependency has an ID,
                    // matching the styling of the incident summaries.
                    if (strIncidentDependencySummary != "")
                    {
                        if (strIncidentDependencyID == "")
                            sb.Append(string.Format(" (Depends on closure of {0})", strIncidentDependencySummary));
                        else
                            sb.Append(string.Format(" (Depends on closure of <U>{0}</U>)", strIncidentDependencySummary));
                    }

                    // The italic tags are added last, so they enclose the indentation and the
                    // dependency note as well as the summary.
                    if (isWorkflow)
                    {
                        sb.Insert(0, "<i>");
                        sb.Append("</i>");
                    }

                    // The built text is assigned as raw HTML, so the bold, underline, italic tags
                    // and the non-breaking spaces are rendered as markup.
                    tableCell.InnerHtml = sb.ToString();
                    tableRow.Cells.Add(tableCell);
                    tblHierarchy.Rows.Add(tableRow);
                }
            }
            finally
            {
                incidentProxy.Dispose();
            }
        }

        #endregion
        #endregion
    }
}
