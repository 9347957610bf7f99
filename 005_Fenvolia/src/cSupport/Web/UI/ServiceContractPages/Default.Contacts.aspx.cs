/*
 * Keeps the service contract page's selected assets and contacts in step between hidden fields,
 * page-level collections and grids. Each hidden-field change handler parses comma-separated
 * identifiers and builds a new typed collection from the current one plus the new entries. It then
 * stores that collection back in the matching Current property, rewrites the matching
 * current-identifier field and rebinds a grid. The delete handler removes the grid's selected
 * assets the same way. For the contact grids, each Selecting handler joins the customer, company
 * and representative collections into one list, which a static Select method sorts by a "Property
 * [DESC]" expression.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Collections;
using Fenvolia.Web.UI;
using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.ServiceContractPages
{
    public partial class Default : LicensedPageBase
    {
        #region Assets

        /// <summary>
        /// Runs when the field of new asset identifiers changes, adding those identifiers to
        /// CurrentAssets and refreshing the asset grid.
        /// </summary>
        protected void uxHiddenField_NewAssets_OnValueChanged(object sender, EventArgs e)
        {
            // Asks for the name, serial number, tag number and type to be loaded for each asset
            // created below.
            var loadSpan = new LoadSpans.AssetLoadSpan();
            loadSpan.Name.Load = true;
            loadSpan.SerialNumber.Load = true;
            loadSpan.TagNumber.Load = true;
            loadSpan.Type.Type.Load = true;

            var newAssetsCollection = new AssetCollection();
            // Starting from the assets already chosen means the later assignment to CurrentAssets
            // keeps them instead of holding only the new ones.
            newAssetsCollection.Merge(CurrentAssets);

            if (!String.IsNullOrEmpty(uxHiddenField_NewAssets.Value))
            {
                // Each element goes through int.Parse, so a value such as "4,,9" or one with a
                // trailing comma yields an empty element and a FormatException.
                var newArray = uxHiddenField_NewAssets.Value.Split(',');

                foreach (var na in newArray)
                {
                    // Don't Add duplicates 
                    if (!newAssetsCollection.Contains(new Asset(int.Parse(na))))
                    {
                        // The membership test builds a bare Asset from the identifier alone, so
                        // catching a repeat rests on Asset's equality; the instance actually added
                        // carries the load span.
                        newAssetsCollection.Add(new Asset(int.Parse(na), loadSpan));
                        uxHiddenField_NewAssets.Value += "," + na;
                    }
                }
            }

            CurrentAssets = newAssetsCollection;

            // The field is cleared and rebuilt from the full collection, so identifiers 4 and 9
            // give "4,9," with a trailing comma.
            uxHiddenField_CurrentAssets.Value = "";
            foreach (var a in CurrentAssets)
            {
                uxHiddenField_CurrentAssets.Value += a.Identifier + ",";
            }

            // Rebinding after CurrentAssets is replaced makes the grid show the updated set on
            // this postback.
            uxGridView_Assets.DataBind();
        }

        /// <summary>
        /// Removes the assets ticked in the grid's row selector from CurrentAssets, then
        /// republishes the remaining identifiers and rebinds.
        /// </summary>
        protected void uxLinkButton_DeleteAssets_Click(object sender, EventArgs e)
        {
            var tempCollectionAssets = new AssetCollection();
            tempCollectionAssets.Merge(CurrentAssets);

            // Each selected value is parsed as an integer identifier, and one not found in the
            // working copy is skipped by the Contains test.
            foreach (string i in uxGridView_Assets.RowSelector.SelectedValues)
            {
                if (tempCollectionAssets.Contains(new Asset(int.Parse(i))))
                {
                    tempCollectionAssets.Remove(new Asset(int.Parse(i)));
                }
            }

            // The stored collection is replaced in one assignment, as in the add handler.
            CurrentAssets = tempCollectionAssets;

            uxHiddenField_CurrentAssets.Value = "";
            foreach (var a in CurrentAssets)
            {
                uxHiddenField_CurrentAssets.Value += a.Identifier + ",";
            }

            uxGridView_Assets.DataBind();
        }

        #endregion

        #region Contacts

        /// <summary>
        /// Joins every internal contact into one list of the shared contact interface: customers
        /// first, then companies, then representatives. That order is what the grid shows when no
        /// sort is requested.
        /// </summary>
        protected void uxObjectDataSource_InternalContacts_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            var internalContacts = new List<IServiceContractContact>();

            foreach (var customer in CurrentCustomerInternalContacts)
            {
                internalContacts.Add(customer);
            }
            foreach (var company in CurrentCompanyInternalContacts)
            {
                internalContacts.Add(company);
            }
            foreach (var rep in CurrentRepInternalContacts)
            {
                internalContacts.Add(rep);
            }

            // The key must match the Select method's parameter name, because ObjectDataSource
            // binds input parameters to method parameters by name.
            e.InputParameters.Add("internalContacts", internalContacts);
        }

        /// <summary>
        /// Sorts the combined list in place and returns the same list, and a null or empty sort
        /// expression keeps the merge order.
        /// </summary>
        public static List<IServiceContractContact> uxObjectDataSource_InternalContacts_Select(
            List<IServiceContractContact> internalContacts, string sortExpression)
        {
            if (!String.IsNullOrEmpty(sortExpression))
            {
                var sortDirection = GenericComparer<IServiceContractContact>.SortDirection.Asc;

                // The test is case-sensitive, so "Name DESC" sorts descending while "Name desc"
                // sorts ascending.
                if (sortExpression.Contains(" DESC")) sortDirection = GenericComparer<IServiceContractContact>.SortDirection.Desc;

                var sortingInfo = sortExpression.Split(' ');

                // The first word names the property handed to GenericComparer; for "Name DESC" the
                // split gives "Name" and "DESC", so sortBy is "Name".
                var sortBy = sortingInfo[0];

                internalContacts.Sort(new GenericComparer<IServiceContractContact>(sortDirection, sortBy));
            }

            return internalContacts;
        }

        /// <summary>
        /// Same as the internal Selecting handler but over the three external collections, passed
        /// under the "externalContacts" parameter name.
        /// </summary>
        protected void uxObjectDataSource_ExternalContacts_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            var externalContacts = new List<IServiceContractContact>();

            foreach (var customer in CurrentCustomerExternalContacts)
            {
                externalContacts.Add(customer);
            }
            foreach (var company in CurrentCompanyExternalContacts)
            {
                externalContacts.Add(company);
            }
            foreach (var rep in CurrentRepExternalContacts)
            {
                externalContacts.Add(rep);
            }

            e.InputParameters.Add("externalContacts", externalContacts);
        }

        /// <summary>
        /// Mirrors the internal Select method: ascending unless the expression contains " DESC",
        /// and keyed on the first space-separated word.
        /// </summary>
        public static List<IServiceContractContact> uxObjectDataSource_ExternalContacts_Select(
            List<IServiceContractContact> externalContacts, string sortExpression)
        {
            if (!String.IsNullOrEmpty(sortExpression))
            {
                var sortDirection = GenericComparer<IServiceContractContact>.SortDirection.Asc;

                if (sortExpression.Contains(" DESC")) sortDirection = GenericComparer<IServiceContractContact>.SortDirection.Desc;

                var sortingInfo = sortExpression.Split(' ');

                var sortBy = sortingInfo[0];

                externalContacts.Sort(new GenericComparer<IServiceContractContact>(sortDirection, sortBy));
            }

            return externalContacts;
        }

        /// <summary>
        /// Adds the customers listed in the hidden field to CurrentCustomerInternalContacts, then
        /// rewrites the current-identifier field and rebinds the internal grid.
        /// </summary>
        protected void uxHiddenField_NewCustomerInternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            // Display name, email, company name and phone are the customer fields requested for
            // the contact rows.
            var loadSpan = new LoadSpans.CustomerLoadSpan();
            loadSpan.DisplayName.Load = true;
            loadSpan.EmailAddress.Load = true;
            loadSpan.Company.Name.Load = true;
            loadSpan.Phone.Load = true;

            var newCustomerCollection = new CustomerCollection();
            // Merging the existing customers first keeps earlier selections when new ones arrive.
            newCustomerCollection.Merge(CurrentCustomerInternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewCustomerInternalContacts.Value))
            {
                var newArray = uxHiddenField_NewCustomerInternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    // No Contains test comes before this add, unlike in the asset handler, so how
                    // a repeated identifier is treated rests on CustomerCollection.Add.
                    newCustomerCollection.Add(new Customer(int.Parse(na), loadSpan));
                    uxHiddenField_NewCustomerInternalContacts.Value += "," + na;
                }
            }

            CurrentCustomerInternalContacts = newCustomerCollection;

            // Uses the same comma-terminated format as the assets field; for example, customers 12
            // and 30 give "12,30,".
            uxHiddenField_CurrentCustomerInternalContacts.Value = "";
            foreach (var a in CurrentCustomerInternalContacts)
            {
                uxHiddenField_CurrentCustomerInternalContacts.Value += a.Identifier + ",";
            }

            // Each of the three internal handlers rebinds this same internal contacts grid.
            uxGridView_InternalContacts.DataBind();
        }

        /// <summary>
        /// Company counterpart of the customer handler, building a CompanyCollection from the
        /// current internal companies plus the new identifiers.
        /// </summary>
        protected void uxHiddenField_NewCompanyInternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            // Companies load their name and phone plus their primary contact's display name and
            // email.
            var loadSpan = new LoadSpans.CompanyLoadSpan();
            loadSpan.Name.Load = true;
            loadSpan.Phone.Load = true;
            loadSpan.PrimaryContact.DisplayName.Load = true;
            loadSpan.PrimaryContact.EmailAddress.Load = true;

            var newCompanyCollection = new CompanyCollection();
            newCompanyCollection.Merge(CurrentCompanyInternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewCompanyInternalContacts.Value))
            {
                var newArray = uxHiddenField_NewCompanyInternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    newCompanyCollection.Add(new Company(int.Parse(na), loadSpan));
                    uxHiddenField_NewCompanyInternalContacts.Value += "," + na;
                }
            }

            CurrentCompanyInternalContacts = newCompanyCollection;

            uxHiddenField_CurrentCompanyInternalContacts.Value = "";
            foreach (var a in CurrentCompanyInternalContacts)
            {
                uxHiddenField_CurrentCompanyInternalContacts.Value += a.Identifier + ",";
            }

            uxGridView_InternalContacts.DataBind();
        }

        /// <summary>
        /// Representative counterpart for internal contacts, writing CurrentRepInternalContacts.
        /// </summary>
        protected void uxHiddenField_NewRepInternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            // Representatives load only display name and email.
            var loadSpan = new LoadSpans.SupportRepresentativeLoadSpan();
            loadSpan.DisplayName.Load = true;
            loadSpan.EmailAddress.Load = true;

            var newRepCollection = new SupportRepresentativeCollection();
            newRepCollection.Merge(CurrentRepInternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewRepInternalContacts.Value))
            {
                var newArray = uxHiddenField_NewRepInternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    newRepCollection.Add(new SupportRepresentative(int.Parse(na), loadSpan));
                    uxHiddenField_NewRepInternalContacts.Value += "," + na;
                }
            }

            CurrentRepInternalContacts = newRepCollection;

            uxHiddenField_CurrentRepInternalContacts.Value = "";
            foreach (var a in CurrentRepInternalContacts)
            {
                uxHiddenField_CurrentRepInternalContacts.Value += a.Identifier + ",";
            }

            uxGridView_InternalContacts.DataBind();
        }

        /// <summary>
        /// External counterpart of the customer handler: it writes CurrentCustomerExternalContacts
        /// and its identifier field, then rebinds the external grid.
        /// </summary>
        protected void uxHiddenField_NewCustomerExternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            var loadSpan = new LoadSpans.CustomerLoadSpan();
            loadSpan.DisplayName.Load = true;
            loadSpan.EmailAddress.Load = true;
            loadSpan.Company.Name.Load = true;
            loadSpan.Phone.Load = true;

            var newCustomerCollection = new CustomerCollection();
            newCustomerCollection.Merge(CurrentCustomerExternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewCustomerExternalContacts.Value))
            {
                var newArray = uxHiddenField_NewCustomerExternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    newCustomerCollection.Add(new Customer(int.Parse(na), loadSpan));
                    uxHiddenField_NewCustomerExternalContacts.Value += "," + na;
                }
            }

            CurrentCustomerExternalContacts = newCustomerCollection;

            uxHiddenField_CurrentCustomerExternalContacts.Value = "";
            foreach (var a in CurrentCustomerExternalContacts)
            {
                uxHiddenField_CurrentCustomerExternalContacts.Value += a.Identifier + ",";
            }

            uxGridView_ExternalContacts.DataBind();
        }

        /// <summary>
        /// External counterpart of the company handler, with the same company load span and the
        /// same merge-then-append steps.
        /// </summary>
        protected void uxHiddenField_NewCompanyExternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            var loadSpan = new LoadSpans.CompanyLoadSpan();
            loadSpan.Name.Load = true;
            loadSpan.Phone.Load = true;
            loadSpan.PrimaryContact.DisplayName.Load = true;
            loadSpan.PrimaryContact.EmailAddress.Load = true;

            var newCompanyCollection = new CompanyCollection();
            newCompanyCollection.Merge(CurrentCompanyExternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewCompanyExternalContacts.Value))
            {
                var newArray = uxHiddenField_NewCompanyExternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    newCompanyCollection.Add(new Company(int.Parse(na), loadSpan));
                    uxHiddenField_NewCompanyExternalContacts.Value += "," + na;
                }
            }

            CurrentCompanyExternalContacts = newCompanyCollection;

            uxHiddenField_CurrentCompanyExternalContacts.Value = "";
            foreach (var a in CurrentCompanyExternalContacts)
            {
                uxHiddenField_CurrentCompanyExternalContacts.Value += a.Identifier + ",";
            }

            uxGridView_ExternalContacts.DataBind();
        }

        /// <summary>
        /// External counterpart of the representative handler, writing CurrentRepExternalContacts.
        /// </summary>
        protected void uxHiddenField_NewRepExternalContacts_OnValueChanged(object sender, EventArgs e)
        {
            var loadSpan = new LoadSpans.SupportRepresentativeLoadSpan();
            loadSpan.DisplayName.Load = true;
            loadSpan.EmailAddress.Load = true;

            var newRepCollection = new SupportRepresentativeCollection();
            newRepCollection.Merge(CurrentRepExternalContacts);

            if (!String.IsNullOrEmpty(uxHiddenField_NewRepExternalContacts.Value))
            {
                var newArray = uxHiddenField_NewRepExternalContacts.Value.Split(',');

                foreach (var na in newArray)
                {
                    newRepCollection.Add(new SupportRepresentative(int.Parse(na), loadSpan));
                    uxHiddenField_NewRepExternalContacts.Value += "," + na;
                }
            }

            CurrentRepExternalContacts = newRepCollection;

            uxHiddenField_CurrentRepExternalContacts.Value = "";
            foreach (var a in CurrentRepExternalContacts)
            {
                uxHiddenField_CurrentRepExternalContacts.Value += a.Identifier + ",";
            }

            // Each of the three external handlers rebinds this same external contacts grid.
            uxGridView_ExternalContacts.DataBind();
        }


        #endregion
    }
}
