/*
 * Saves, deletes and edits the related lists of a service contract on this page, and queues the
 * notifications a save triggers. A save first checks permissions and, for an existing contract,
 * loads its stored copy. It compares that copy with the edited contract to pick notification
 * flags, keep the old values in the statusIds and previousDurationLabel fields, and reset reminder
 * flags. It then copies the page's customer, company, asset and contact collections onto the
 * contract and saves everything in one transaction. Each grid's Selecting handler passes the
 * page's current collection to a static Select method that sorts it. The add and remove handlers
 * rebuild that collection and mirror its ids into a hidden field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.Collections;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Telerik.Web.UI;
using mivaTix.Framework.Web;
using Fenvolia.Common;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    public partial class Default : LicensedPageBase
    {
        #region ServiceContract

        /// <summary>
        /// Permission checks happen before any database work, and a denied user returns before a
        /// transaction is opened. When closeWindow is false the page reloads itself from the saved
        /// contract; when it is true, a startup script closes the browser window instead.
        /// </summary>
        private void SaveServiceContract(bool closeWindow)
        {
            // One timestamp is taken up front so that ModifiedDate is the same however long the
            // save takes.
            DateTime currDate = DateTime.Now;
            ServiceContract dbServiceContract = null;
            bool isNew = false;

            // IsNew picks both the required permission and whether a stored copy is loaded; for a
            // new contract dbServiceContract is a blank entity that the comparisons below never
            // read, because they are all guarded by !isNew.
            if (CurrentServiceContract.IsNew)
            {
                //Check user Permissions - you need new service contract permission if creating
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New))
                {
                    // Returning here skips the save entirely; nothing has been written yet.
                    DenyPermission();
                    return;
                }
                dbServiceContract = new ServiceContract();
            }
            else
            {
                //Check user Permissions - you need edit service contract permission if editing 
                if (!AllowEdit &&  !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New) &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_All)  &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Override_Used_Count)  &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Change_Status)  &&
                    !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Edit_Change_Company_Customer))
                {
                    // The edit is allowed when AllowEdit is set or the user holds any one of the
                    // five listed roles; only when all six fail does the save stop here.
                    DenyPermission();
                    return;
                }
                //Load Existing Service Contract
                ServiceContractLoadSpan sLspan = new ServiceContractLoadSpan(false);
                // The load span fetches only the stored status type, contract type and duration
                // fields, which are exactly what the change checks below compare.
                sLspan.Status.Type.Load                 = true;
                sLspan.ContractType.Load                = true;
                sLspan.DurationCount.Load               = true;
                sLspan.DurationStart.Load               = true;
                sLspan.DurationEnd.Load                 = true;
                sLspan.DurationLabel.Load               = true;
                dbServiceContract = ServiceContractService.Get(CurrentServiceContract.Identifier, sLspan);
            }

            // Flags value built up with |=; zero means no notification is queued. For example, a
            // save that changes both status and duration ends with StatusChange | DurationChange
            // and queues two notifications.
            ServiceContractNotificationEvent notificationEvents = 0;

            try
            {
                // Everything from the contract save through the notification records runs in this
                // one transaction, so a failure in any step rolls all of them back.
                TransactionManager.BeginTransaction();                
                    
                if (CurrentServiceContract.IsNew)
                {
                    isNew = true;

                    //new Service Contract so use new notification 
                    notificationEvents = ServiceContractNotificationEvent.InitialSave;
                }
              
                // ModifiedBy is set to a representative built from the current user's identifier
                // alone.
                CurrentServiceContract.ModifiedBy   = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                CurrentServiceContract.ModifiedDate = currDate;

                //Change Status Notifications
                if(!isNew && CurrentServiceContract.Status.Type != dbServiceContract.Status.Type)
                {
                    notificationEvents |= ServiceContractNotificationEvent.StatusChange;
                    // Stores the old and new status identifiers as "old:new"; for example, a move
                    // from status 3 to status 7 gives "3:7", which PlaceNotificationInQueue later
                    // uses as the StatusChange message.
                    statusIds = string.Format("{0}:{1}", dbServiceContract.Status.Identifier, CurrentServiceContract.Status.Identifier);
                }                

                //Leaving Closed Money In so reset reminder sent flags
                if(!isNew && CurrentServiceContract.Status.Type != ServiceContractStatusTypes.Expired 
                    && dbServiceContract.Status.Type == ServiceContractStatusTypes.Expired)
                {
                    // When the status leaves the Expired type for any other type, both
                    // reminder-sent flags are cleared.
                    CurrentServiceContract.ReminderOneSent = false;
                    CurrentServiceContract.ReminderTwoSent = false;
                }                

                //Changed Service Contract date so update reminder sent flag
                if(!isNew)
                {
                    // A difference in any of contract type, duration count, start or end counts as
                    // a duration change. It adds the DurationChange flag, keeps the stored
                    // duration label for the notification message, and clears both reminder-sent
                    // flags.
                    if(CurrentServiceContract.ContractType   != dbServiceContract.ContractType   ||
                       CurrentServiceContract.DurationCount  != dbServiceContract.DurationCount  ||
                       CurrentServiceContract.DurationStart  != dbServiceContract.DurationStart  ||
                       CurrentServiceContract.DurationEnd    != dbServiceContract.DurationEnd )
                    {
                        notificationEvents      |= ServiceContractNotificationEvent.DurationChange;
                        previousDurationLabel   = dbServiceContract.DurationLabel;
                        CurrentServiceContract.ReminderOneSent  = false;
                        CurrentServiceContract.ReminderTwoSent  = false;
                    }                    
                }

                //Set Sets
                CurrentServiceContract.Customers = CurrentCustomers;
                // The page-level collections are assigned wholesale, so whatever the grids
                // currently hold replaces the contract's stored sets on save.
                CurrentServiceContract.Companies = CurrentCompanies;
                CurrentServiceContract.Assets    = CurrentAssets;

                CurrentServiceContract.CustomerInternalContacts             = CurrentCustomerInternalContacts;
                CurrentServiceContract.CustomerExternalContacts             = CurrentCustomerExternalContacts;
                CurrentServiceContract.CompanyInternalContacts              = CurrentCompanyInternalContacts;
                CurrentServiceContract.CompanyExternalContacts              = CurrentCompanyExternalContacts;
                CurrentServiceContract.SupportRepresentativeInternalContacts= CurrentRepInternalContacts;
                CurrentServiceContract.SupportRepresentativeExternalContacts= CurrentRepExternalContacts;

                // The dates selected in the blocked-dates calendar are passed to
                // ServiceContractService.Save alongside the contract.
                List<DateTime> dates = new List<DateTime>();
                foreach (RadDate radDate in BlockedDatesCalendar.SelectedDates)
                {
                    dates.Add(radDate.Date);
                }

                // save
                ServiceContractService.Save(CurrentServiceContract, dates);

				// save cust fields
                customFields.SubmitCustField(CurrentServiceContract.Identifier.ToString(), CustomCollectionType.SERVICE_CONTRACTS, CurrentServiceContract.Identifier);
                
                // Notification records are saved before the commit, inside the same transaction,
                // so they are rolled back together with the contract if a later step fails.
                if (notificationEvents != 0)
                {
                    PlaceNotificationsInQueue(notificationEvents);
                }

                // Everything after the commit only updates the page or browser and does not touch
                // the saved data.
                TransactionManager.ActiveTransaction.Commit();

                if(isNew)
                {
                    // A new contract opened with a CustomerID, CompanyID or AssetID in the query
                    // string asks the opener page to refresh its list, passing the new identifier.
                    if (!string.IsNullOrEmpty(Request.QueryString["CustomerID"]) || !string.IsNullOrEmpty(Request.QueryString["CompanyID"]) || !string.IsNullOrEmpty(Request.QueryString["AssetID"]))
                    {
                        ScriptManager.RegisterStartupScript(this, GetType(), "refreshParentServiceContracts", string.Format("refreshParentServiceContracts({0});", CurrentServiceContract.Identifier), true);
                    }
                }

                if(!closeWindow)
                {
                    // Writing the identifier and Guid into hidden fields lets later postbacks
                    // address the contract that now exists.
                    uxHiddenField_Identifier.Value = CurrentServiceContract.Identifier.ToString();
                    uxHiddenField_Guid.Value = CurrentServiceContract.Guid.ToString();
                    
                    // Clearing allowEditLoaded before LoadFieldValues makes the edit permission be
                    // worked out again for the saved contract.
                    allowEditLoaded = false;
                    LoadFieldValues();
                    InitializeUI();
                    RefreshHistory();
                }
                else
                {
                    ScriptManager.RegisterStartupScript(this, GetType(), "closeWindow", "self.close();", true);
                }
            }
            catch (DuplicateEntryException ex)
            {	
                // The duplicate error is published, and its "Number" parameter is put into the
                // error page's message. The transaction is rolled back before the redirect.
                ExceptionManager.Publish(ex);
                StringBuilder url = new StringBuilder("../ErrorPages/CustomError.aspx");
                // DuplicateEntryException will throw with the offending column and value
                url.AppendFormat("?Error=DuplicateEntry&Message=Service Contract {0} has been saved.", ex.Parameters["Number"]);
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                Response.Redirect(url.ToString());
            
            }
            catch (Exception ex)
            {
                // Any other failure rolls back with the exception attached and is rethrown with
                // its original stack trace.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback(ex);
                }

                throw;
            }
            finally
            {
                // Rolls back any transaction that is still open after the try or catch blocks have
                // run.
                if (TransactionManager.InTransaction)
                {
                    TransactionManager.ActiveTransaction.Rollback();
                }
            }
        }

        /// <summary>
        /// Deletion is refused while the contract has any incidents or changes; the alert names
        /// which kind is present.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            if (CurrentServiceContract.Incidents.Count > 0 || CurrentServiceContract.Changes.Count > 0)
            {
                string errorMesssage = string.Empty;
                // The three branches cover every non-zero combination, so errorMesssage is never
                // left empty when the alert is shown.
                if (CurrentServiceContract.Incidents.Count > 0 && CurrentServiceContract.Changes.Count == 0)
                {
                    errorMesssage = "Incidents";
                }
                else if (CurrentServiceContract.Incidents.Count == 0 && CurrentServiceContract.Changes.Count > 0)
                {
                    errorMesssage = "Changes";
                }
                else if (CurrentServiceContract.Incidents.Count > 0 && CurrentServiceContract.Changes.Count > 0)
                {
                    errorMesssage = "Incidents and Changes";
                }
                ScriptManager.RegisterClientScriptBlock(this, GetType(), "deleteServiceContract", string.Format("alert('Can not delete Service Contract. Service Contract has active {0}.');", errorMesssage), true);
                return;
            }

            // Only reached when both collections are empty; the window is then closed with a
            // client script.
            ServiceContractService.Delete(CurrentServiceContract);

            ScriptManager.RegisterClientScriptBlock(this, GetType(), "closeWindow", "self.close();", true);
        }

        #endregion

        #region Notifications
		
        /// <summary>
        /// ORs together the integer values of all selected items into one bit mask. For example,
        /// items valued 1, 2 and 4 with 1 and 4 selected give 5. Every item value must parse as an
        /// int, and no selection gives 0.
        /// </summary>
        private int GetSelectedNotifRecipients(ListControl recipientList)
        {
            int result = 0;
            foreach (ListItem item in recipientList.Items)
            {
                if (item.Selected)
                {
                    result |= int.Parse(item.Value);
                }
            }
            return result;
        }

        /// <summary>
        /// Selects each item whose value shares at least one bit with recipients and clears the
        /// others. For example, recipients 5 selects items 1 and 4 but not 2, and an item valued 0
        /// is never selected.
        /// </summary>
        private void SetSelectedNotifRecipients(ListControl recipientList, int recipients)
        {
            foreach (ListItem item in recipientList.Items)
            {
                if ((recipients & int.Parse(item.Value)) > 0)
                {
                    item.Selected = true;
                }
                else
                {
                    item.Selected = false;
                }
            }
        }

        /// <summary>
        /// DateTime.MinValue is treated as "no date", and the picker keeps its current selection in
        /// that case.
        /// </summary>
        private void SetRadDate(RadDatePicker radDatePicker, DateTime date)
        {
            if (date != DateTime.MinValue)
            {
                radDatePicker.SelectedDate = date;
            }
        }        

        /// <summary>
        /// Queues one notification per flag that is set, always in the order InitialSave,
        /// ContractDecremented, DurationChange, StatusChange, whatever order the flags were
        /// combined in.
        /// </summary>
        private void PlaceNotificationsInQueue(ServiceContractNotificationEvent events)
        {            
            if ((events & ServiceContractNotificationEvent.InitialSave) > 0)
            {
                PlaceNotificationInQueue(ServiceContractNotificationEvent.InitialSave);
            }
            if ((events & ServiceContractNotificationEvent.ContractDecremented) > 0)
            {
                PlaceNotificationInQueue(ServiceContractNotificationEvent.ContractDecremented);
            }
            if ((events & ServiceContractNotificationEvent.DurationChange) > 0)
            {
                PlaceNotificationInQueue(ServiceContractNotificationEvent.DurationChange);
            }
            if ((events & ServiceContractNotificationEvent.StatusChange) > 0)
            {
                PlaceNotificationInQueue(ServiceContractNotificationEvent.StatusChange);
            }
        }

        /// <summary>
        /// Both Author and InitiatingSupportRep are set to the current representative. The contract
        /// is referenced by identifier, and its Guid is copied onto the notification.
        /// </summary>
        private void PlaceNotificationInQueue(ServiceContractNotificationEvent notificationEvent)
        {
            ServiceContractNotification notif   = new ServiceContractNotification();
            notif.Author                        = new SupportRepresentative(Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
            notif.DateCreated                   = DateTime.Now;
            notif.ServiceContract               = new ServiceContract(CurrentServiceContract.Identifier);
            notif.Guid                          = CurrentServiceContract.Guid;
            notif.InitiatingSupportRep          = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            notif.ServiceContractEvent          = notificationEvent;
            // Only DurationChange and StatusChange carry a message, and it comes from the fields
            // SaveServiceContract sets earlier in the same save. Other events leave Message unset.
            switch ((int)notificationEvent)
            {
                case ServiceContractNotificationEvent.DurationChange:
                    notif.Message = previousDurationLabel;
                    break;
                case ServiceContractNotificationEvent.StatusChange:
                    notif.Message = statusIds;
                    break;
            }
            ServiceContractNotificationService.Save(notif);
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Numbers only the visible tabs, so hidden tabs leave no gaps. For example, with tabs A
        /// visible, B hidden and C visible, A gets access key "1" and C gets "2".
        /// </summary>
        private void AdjustTabAccessKeys()
        {
            int i = 0;
            foreach (RadTab tab in uxRadTabStrip.Tabs)
            {
                if (tab.Visible)
                {
                    i++;
                    tab.AccessKey = i.ToString();
                }
            }
        }

        #endregion

        #region uxObjectDataSource_Customers

        protected void uxObjectDataSource_Customers_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter name "customers" must match the parameter of
            // uxObjectDataSource_Customers_Select, which receives the page's current collection.
            e.InputParameters.Add("customers", CurrentCustomers);
        }

        /// <summary>
        /// An empty sort expression returns the collection unsorted. Otherwise the first word is
        /// the column name, and " DESC" anywhere selects descending. For example, "DisplayName
        /// DESC" sorts descending by DisplayName, and "DisplayName" sorts ascending.
        /// </summary>
        public static CustomerCollection uxObjectDataSource_Customers_Select(CustomerCollection customers, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                GenericComparer<Customer>.SortDirection sortDirection = GenericComparer<Customer>.SortDirection.Ascending;

                if (sortExpression.Contains(" DESC"))
                {
                    sortDirection = GenericComparer<Customer>.SortDirection.Descending;
                }

                string[] expressions    = sortExpression.Split(' ');
                string columnName       = expressions[0];

                //Sorting is done in the business objects
                customers.Sort(new GenericComparer<Customer>(sortDirection, columnName));
            }
            return customers;
        }

        #endregion

        #region uxObjectDataSource_Companies

        protected void uxObjectDataSource_Companies_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter name "companies" must match the parameter of
            // uxObjectDataSource_Companies_Select.
            e.InputParameters.Add("companies", CurrentCompanies);
        }

        /// <summary>
        /// Same sort parsing as the customer select: the first word is the column, and " DESC"
        /// makes it descending.
        /// </summary>
        public static CompanyCollection uxObjectDataSource_Companies_Select(CompanyCollection companies, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                GenericComparer<Company>.SortDirection sortDirection = GenericComparer<Company>.SortDirection.Ascending;

                if (sortExpression.Contains(" DESC"))
                {
                    sortDirection = GenericComparer<Company>.SortDirection.Descending;
                }

                string[] expressions    = sortExpression.Split(' ');
                string columnName       = expressions[0];

                //Sorting is done in the business objects
                companies.Sort(new GenericComparer<Company>(sortDirection, columnName));
            }
            return companies;
        }

        #endregion

        #region uxObjectDataSource_Assets

        protected void uxObjectDataSource_Assets_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The parameter name "assets" must match the parameter of
            // uxObjectDataSource_Assets_Select.
            e.InputParameters.Add("assets", CurrentAssets);
        }

        /// <summary>
        /// Same sort parsing as the customer select: the first word is the column, and " DESC"
        /// makes it descending.
        /// </summary>
        public static AssetCollection uxObjectDataSource_Assets_Select(AssetCollection assets, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                GenericComparer<Asset>.SortDirection sortDirection = GenericComparer<Asset>.SortDirection.Ascending;

                if (sortExpression.Contains(" DESC"))
                {
                    sortDirection = GenericComparer<Asset>.SortDirection.Descending;
                }

                string[] expressions    = sortExpression.Split(' ');
                string columnName       = expressions[0];

                //Sorting is done in the business objects
                assets.Sort(new GenericComparer<Asset>(sortDirection, columnName));
            }
            return assets;
        }

        #endregion

        #region uxHiddenField_NewCustomers_OnValueChanged

        protected void uxHiddenField_NewCustomers_OnValueChanged(object sender, EventArgs e)
        {
            // The load span limits each added customer to the fields the customer grid shows:
            // display name, email, company name and phone.
            CustomerLoadSpan customerLspan = new CustomerLoadSpan();
            customerLspan.DisplayName.Load = true;
            customerLspan.EmailAddress.Load = true;
            customerLspan.Company.Name.Load = true;
            customerLspan.Phone.Load = true;

            // The new collection starts as a merge of the current customers, so ids added from the
            // hidden field join the existing list instead of replacing it.
            CustomerCollection customers = new CustomerCollection();
            customers.Merge(CurrentCustomers);

            if (!string.IsNullOrEmpty(uxHiddenField_NewCustomers.Value))
            {
                // Every comma-separated piece is parsed as an integer, so the value must contain
                // only ids with no empty entries. The split array is built once, before the loop
                // appends to the same field.
                foreach (string identifier in uxHiddenField_NewCustomers.Value.Split(','))
                {
                    customers.Add(new Customer(Int32.Parse(identifier), customerLspan));
                    uxHiddenField_NewCustomers.Value += "," + identifier;
                }
            }

            CurrentCustomers = customers;
            // The hidden field is rebuilt from the final list with a trailing comma after each id;
            // for example, customers 4 and 9 give "4,9,".
            uxHiddenField_CurrentCustomers.Value = "";
            foreach (Customer customer in CurrentCustomers)
            {
                uxHiddenField_CurrentCustomers.Value += customer.Identifier.ToString() + ",";
            }
            uxGridView_Customers.DataBind();

        }

        #endregion

        #region uxLinkButton_DeleteCustomers_Click

        protected void uxLinkButton_DeleteCustomers_Click(object sender, EventArgs e)
        {
            CustomerCollection customers = new CustomerCollection();
            customers.Merge(CurrentCustomers);

            // Grid row selector values are parsed as customer identifiers, and only ids present in
            // the collection are removed.
            foreach (string identifier in uxGridView_Customers.RowSelector.SelectedValues)
            {
                if (customers.Contains(new Customer(Int32.Parse(identifier))))
                {
                    customers.Remove(new Customer(Int32.Parse(identifier)));
                }
            }

            CurrentCustomers = customers;
            // The hidden field is rebuilt the same way after removal, and the grid is rebound so
            // it shows the reduced list.
            uxHiddenField_CurrentCustomers.Value = "";
            foreach (Customer customer in CurrentCustomers)
            {
                uxHiddenField_CurrentCustomers.Value += customer.Identifier.ToString() + ",";
            }
            uxGridView_Customers.DataBind();

        }

        #endregion

        #region uxHiddenField_NewCompanies_OnValueChanged

        protected void uxHiddenField_NewCompanies_OnValueChanged(object sender, EventArgs e)
        {
            // The load span limits each added company to the fields the company grid shows: name,
            // phone, and the primary contact's display name and email.
            CompanyLoadSpan companyLspan = new CompanyLoadSpan();
            companyLspan.Name.Load = true;
            companyLspan.Phone.Load = true;
            companyLspan.PrimaryContact.DisplayName.Load = true;
            companyLspan.PrimaryContact.EmailAddress.Load = true;

            // Merging the current companies first keeps existing entries; each comma-separated id
            // is then parsed and added.
            CompanyCollection companies = new CompanyCollection();
            companies.Merge(CurrentCompanies);

            if (!string.IsNullOrEmpty(uxHiddenField_NewCompanies.Value))
            {
                foreach (string identifier in uxHiddenField_NewCompanies.Value.Split(','))
                {
                    companies.Add(new Company(Int32.Parse(identifier), companyLspan));
                    uxHiddenField_NewCompanies.Value += "," + identifier;
                }
            }

            CurrentCompanies = companies;
            // The hidden field is rebuilt as ids each followed by a comma, for example "12,30,".
            uxHiddenField_CurrentCompanies.Value = "";
            foreach (Company company in CurrentCompanies)
            {
                uxHiddenField_CurrentCompanies.Value += company.Identifier.ToString() + ",";
            }
            uxGridView_Companies.DataBind();

        }

        #endregion

        #region uxLinkButton_DeleteCompanies_Click

        protected void uxLinkButton_DeleteCompanies_Click(object sender, EventArgs e)
        {
            CompanyCollection companies = new CompanyCollection();
            companies.Merge(CurrentCompanies);

            // Selected grid rows are parsed as company identifiers, and only those found in the
            // collection are removed.
            foreach (string identifier in uxGridView_Companies.RowSelector.SelectedValues)
            {
                if (companies.Contains(new Company(Int32.Parse(identifier))))
                {
                    companies.Remove(new Company(Int32.Parse(identifier)));
                }
            }

            CurrentCompanies = companies;
            // The hidden field is rebuilt from the remaining companies before the grid is rebound.
            uxHiddenField_CurrentCompanies.Value = "";
            foreach (Company company in CurrentCompanies)
            {
                uxHiddenField_CurrentCompanies.Value += company.Identifier.ToString() + ",";
            }
            uxGridView_Companies.DataBind();

        }
        #endregion

    }
}
