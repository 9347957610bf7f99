/*
 * Edits one customer group: its name, description, location and its customer and company members.
 * On the first request the group id comes from the query string. The group is then loaded, and its
 * member ids are written as comma-separated lists into the hidden fields txtCustomers and
 * txtCompanies, with txtID holding the id. On each postback Page_Load parses those hidden fields
 * back into the customers and companies collections and binds the grid to one of them. The button
 * handlers run after Page_Load in the ASP.NET lifecycle, so they work on those rebuilt collections
 * and write their changes back to the hidden fields, which carry membership between requests.
 */
using System;
using System.Data;

using Telerik.Web.UI;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Utilities;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CustomerManagement
{
	/// <summary>
	/// Summary description for CustomerGroup.
	/// </summary>
	public partial class CustomerGroup : LicensedPageBase
	{
        #region Instance Fields

        /// <summary>
        /// Rebuilt on each postback from txtCustomers and left empty when that field is empty.
        /// btnSubmit saves whatever this holds.
        /// </summary>
        CustomerCollection customers = new CustomerCollection();
        CompanyCollection companies = new CompanyCollection();
        /// <summary>
        /// Taken from the query string on the first request and from txtID on postbacks. A value of
        /// 0 means a new, unsaved group.
        /// </summary>
        Int32 groupId;

        #endregion

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
            // assume that it isn't a post back when the customers button is what made
            //  . . . we shall set page up for member customers
            //  else . . . set-up for member companies
            if (IsPostBack)
            {
                // In order to make it through validator issues on tabstrip
                this.groupId = Int32.Parse(this.txtID.Value);

                // repopulate customers and/or companies with data
                if (this.txtCustomers.Value.Length > 0)
                {
                    // Starts from a span built with false and switches on only the fields the
                    // customer grid shows.
                    CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
                    loadSpan.FirstName.Load = true;
                    loadSpan.LastName.Load = true;
                    loadSpan.EmailAddress.Load = true;
                    loadSpan.Company.Name.Load = true;

                    // A value such as "12,7,30" becomes ids {12,7,30}. The Length check only skips
                    // a wholly empty field, and a non-numeric piece makes Int32.Parse throw.
                    String[] values = this.txtCustomers.Value.Split(',');
                    Int32[] ids = new Int32[values.Length];
                    for (Int32 i = 0; i < values.Length; i++)
                    {
                        ids[i] = Int32.Parse(values[i]);
                    }
                    customers = CustomerCollectionService.Get(ids, loadSpan);
                    // Sorting by first name keeps the grid order independent of the order of the
                    // stored ids.
                    customers.Sort("FirstName ASC");
                }

                if (this.txtCompanies.Value.Length > 0)
                {
                    CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                    loadSpan.Name.Load = true;
                    loadSpan.Location.Load = true;
                    loadSpan.Region.Load = true;

                    String[] values = this.txtCompanies.Value.Split(',');
                    Int32[] ids = new Int32[values.Length];
                    for (Int32 i = 0; i < values.Length; i++)
                    {
                        ids[i] = Int32.Parse(values[i]);
                    }
                    companies = CompanyCollectionService.Get(ids, loadSpan);
                    companies.Sort("Name ASC");
                }

                // The radio button picks the view. ViewKey, RowClick and DataSource are switched
                // together so the columns and the row-click script match the entity type bound.
                if (this.chgToCustomer.Checked)
                {
                    viwCustomerGroups.ViewKey = "CUST_GROUP_CUSTOMERS";
                    viwCustomerGroups.RowClick = "openGroupCustomers";
                    viwCustomerGroups.DataSource = customers;
                    viwCustomerGroups.DataBind();
                }
                else
                {
                    viwCustomerGroups.ViewKey = "CUST_GROUP_COMPANIES";
                    viwCustomerGroups.RowClick = "openGroupCompanies";
                    viwCustomerGroups.DataSource = companies;
                    viwCustomerGroups.DataBind();
                }
            }
            else
            {
                // Yields 0 when ID is missing, "0" or not an integer. It is stored in txtID so
                // later postbacks can recover it.
                this.groupId = this.GetQueryStringId();
                txtID.Value = this.groupId.ToString();

                // This local shadows the field, so the field stays empty on the first request. A
                // new group binds this empty collection.
                CustomerCollection customers = new CustomerCollection();

                if (this.groupId > 0)
                {
                    // A single GroupService.Get call loads the group together with both member
                    // lists and the fields their grids need.
                    GroupLoadSpan loadSpan = new GroupLoadSpan(false);
                    loadSpan.Name.Load = true;
                    loadSpan.Description.Load = true;
                    loadSpan.CompanyMembers.Name.Load = true;
                    loadSpan.CompanyMembers.Location.Load = true;
                    loadSpan.CompanyMembers.Region.Load = true;

                    loadSpan.CustomerMembers.FirstName.Load = true;
                    loadSpan.CustomerMembers.LastName.Load = true;
                    loadSpan.CustomerMembers.EmailAddress.Load = true;
                    loadSpan.CustomerMembers.Company.Name.Load = true;

                    loadSpan.GroupType.Load = true;
                    loadSpan.Location.Load = true;

                    Group group = GroupService.Get(this.groupId, loadSpan);

                    customers = group.CustomerMembers;

                    // Fills the location list with the group's current location preselected.
                    this.LoadLocations(group.Location.Identifier);
                    tbGroup.Text = group.Name;
                    tbDesc.Text = group.Description;

                    // For members 12 and 7 this builds "12,7," and then trims it to "12,7". A
                    // group with no members leaves "".
                    this.txtCustomers.Value = "";
                    foreach (Customer customer in group.CustomerMembers)
                    {
                        this.txtCustomers.Value += customer.Identifier + ",";
                    }
                    this.txtCustomers.Value = this.txtCustomers.Value.TrimEnd(',', ' ');

                    this.txtCompanies.Value = "";
                    foreach (Company comp in group.CompanyMembers)
                    {
                        this.txtCompanies.Value += comp.Identifier + ",";
                    }
                    this.txtCompanies.Value = this.txtCompanies.Value.TrimEnd(',', ' ');
                }
                else
                {
                    // For a new group the blank default item, value "0", is selected.
                    this.LoadLocations(0);
                }

                // Bind group items grid
                viwCustomerGroups.ViewKey = "CUST_GROUP_CUSTOMERS";
                // The first request always shows the customer view, whatever companies the group
                // has.
                viwCustomerGroups.RowClick = "openGroupCustomers";
                viwCustomerGroups.DataSource = customers;
                viwCustomerGroups.DataBind();

            }
            idDeleteButton.Visible = true;
        }

        /// <summary>
        /// Returns 0 when ID is absent or "0", or when Int32.Parse fails (e.g. "abc"), because the
        /// exception is swallowed.
        /// </summary>
        private Int32 GetQueryStringId()
        {
            // Store the send Id
            String sId = Request.QueryString["ID"];
            Int32 id = 0;
            if ((sId != null) & (sId != "0"))
            {
                try
                {
                    id = Int32.Parse(sId);
                }
                catch
                {
                }
            }
            return ( id );
        }

        /// <summary>
        /// Group id 0 is passed for a new group. Membership comes from the collections Page_Load
        /// rebuilt, so what is saved is what the hidden fields held at postback.
        /// </summary>
        protected void btnSubmit_ServerClick(object sender, EventArgs e)
        {
            Group group = new Group(this.groupId);

            group.GroupType = GroupTypes.Customer;
            group.Name = tbGroup.Text;
            group.Description = tbDesc.Text;
            // The blank default item has value "0", so saving with no location chosen passes
            // Location(0).
            group.Location = new Location(Int32.Parse(ddlLocation.SelectedItem.Value));

            // save the customers/companies
            group.CompanyMembers = this.companies;
            group.CustomerMembers = this.customers;

            try
            {
                GroupService.Save(group);
                // Redirect with true ends the response, so nothing after it runs on success.
                Response.Redirect("Groups.aspx?menuid=customerGroups", true);
            }
            catch (DuplicateEntryException ex)
            {
                // On a duplicate name the page stays as submitted. The name from the exception is
                // JavaScript-encoded before it is embedded in the alert string.
                System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert('A group with the name \"" + System.Web.HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name"))) + "\" already exists.')</script>", false);
            }

        }

        protected void btnDeleteEntry_ServerClick(object sender, EventArgs e)
        {
            // A new group (id 0) has nothing to delete, so only the redirect happens.
            if (this.groupId > 0)
            {
                GroupLoadSpan loadSpan = new GroupLoadSpan(false);
                loadSpan.GroupType.Load = true;

                // Passes a Group built from the id and a span that enables only GroupType.
                GroupService.Delete(new Group(this.groupId, loadSpan));
            }

            Response.Redirect("Groups.aspx?menuid=customerGroups", true);
        }

        /// <summary>
        /// Takes comma-separated company ids from txtAddComp and appends each company's customers
        /// to the customer membership. Only txtCustomers changes; txtCompanies is not touched here.
        /// </summary>
        protected void btnAdd_ServerClick(object sender, EventArgs e)
        {
            #region Member Companies

            // Cleared and rebuilt from the whole collection, so the field ends up holding the old
            // members plus the new ones.
            txtCustomers.Value = "";
            // RemoveEmptyEntries makes "5,,9," yield 5 and 9.
            string[] idCompanies = txtAddComp.Value.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string idCompany in idCompanies)
            {
                Company comp = new Company(Int32.Parse(idCompany));

                // update the customer collection
                CustomerCollection addedCusts = CustomerCollectionService.Get(comp, new CustomerLoadSpan(false), false);
                // Only add non members
                foreach(Customer actCust in addedCusts)
                {
                    // Skips customers already in the group or already added from an earlier
                    // company in the same list. With existing "12" and a company holding 12 and
                    // 30, the result is "12,30".
                    if( !customers.Contains(actCust) )
                    {
                        customers.Add( actCust );
                    }
                }
            }
            foreach (Customer customer in customers)
            {
                this.txtCustomers.Value += customer.Identifier + ",";
            }

            this.txtCustomers.Value = this.txtCustomers.Value.TrimEnd(',', ' ');
            #endregion
        }

        /// <summary>
        /// Removes the rows ticked in the grid from its bound DataView and rewrites the hidden
        /// field for whichever view is shown.
        /// </summary>
        protected void btnDelete_ServerClick(object Source, EventArgs e)
        {
            // Nothing is bound or no rows are present, so there is nothing to remove.
            if( this.viwCustomerGroups.DataSource == null ||
                this.viwCustomerGroups.DataSourceView.Count <= 0 )
            {
                return;
            }

            Int32 identifier = 0;
            DataRow dataRow = null;
            DataView dataView = this.viwCustomerGroups.DataSourceView;
            // Sets Identifier as the primary key so Rows.Find can look up each selected id. Ids
            // with no matching row are skipped.
            dataView.Table.PrimaryKey = new DataColumn[] { dataView.Table.Columns["Identifier"] };
            RowSelectorColumn rowSelector = RowSelectorColumn.FindColumn(this.viwCustomerGroups);

            foreach (String id in rowSelector.SelectedIdentifiers)
            {
                identifier = Int32.Parse(id);
                dataRow = dataView.Table.Rows.Find(identifier);

                if (dataRow != null)
                {
                    // Delete marks the row deleted, and the DataView's default row-state filter
                    // leaves it out of the loops below.
                    dataRow.Delete();
                }
            }

            if (chgToCustomer.Checked == true)
            {
                this.txtCustomers.Value = "";
                foreach (DataRowView tempRow in dataView)
                {
                    // Column 0 of each remaining row is taken as the id to write back.
                    this.txtCustomers.Value += tempRow[0] + ",";
                }

                this.txtCustomers.Value = this.txtCustomers.Value.TrimEnd(',', ' ');
            }
            else
            {
                this.txtCompanies.Value = "";

                // If deleted company has related customers in customer collection
                if (bool.Parse(this.txtRelatedCompCust.Value) == true && this.customers.Count > 0)
                {
                    // txtRelatedCompCust must hold a boolean string, since bool.Parse throws
                    // otherwise. It is reset to "false" so a later delete does not repeat this
                    // customer cleanup.
                    this.txtCustomers.Value = "";
                    this.txtRelatedCompCust.Value = bool.FalseString.ToLower();
                    CustomerCollection delCusts = null;
                    CustomerLoadSpan custLoadSpan = new CustomerLoadSpan(false);
                    // Check the customer collection and delete any related customers
                    foreach (string id in rowSelector.SelectedIdentifiers)
                    {
                        // Fetches the customers of each removed company so they can be dropped
                        // from the customer membership.
                        delCusts =  CustomerCollectionService.Get(new Company(Int32.Parse(id)), custLoadSpan, true);
                        foreach (Customer tempCust in delCusts)
                        {
                            if (customers.Contains(tempCust))
                            {
                                // Remove the customer from the customer collection
                                customers.Remove(tempCust);

                                // Stops early once no customers remain, since there is nothing
                                // left to remove.
                                if (customers.Count == 0)
                                    break;
                            }
                        }
                        if (customers.Count == 0)
                            break;
                    }

                    // Rebuild the customer collection value with the current customers
                    foreach (Customer tempCust in customers)
                    {
                        // Writes the surviving customers back as a comma-separated list.
                        this.txtCustomers.Value += tempCust.Identifier + ",";
                    }

                    this.txtCustomers.Value = this.txtCustomers.Value.TrimEnd(',', ' ');
                }

                // Rebuilds the company list from the rows left in the view.
                foreach (DataRowView tempRow in dataView)
                {
                    this.txtCompanies.Value += tempRow[0] + ",";
                }
                this.txtCompanies.Value = this.txtCompanies.Value.TrimEnd(',', ' ');

            }
            // Bind data to the grid
            this.viwCustomerGroups.DataSource = dataView;
            // Rebinds to the edited view, so the grid shows the remaining rows without querying
            // again.
            this.viwCustomerGroups.DataBind();
        }

        #endregion
           
        #region Helper Method(s)

        /// <summary>
        /// Load Locations
        /// </summary>
        private void LoadLocations(Int32 selectedLocationIdentifier)
        {
            // The using block disposes the proxy service once the list is filled.
            using (LocationProxyService service = new LocationProxyService())
            {
                // A blank " " item with value "0" is put at the top as the default.
                LoadDropDownList(ddlLocation, service.GetLocationsWithAvailableReps(), "LOCATION_NAME", "ID", selectedLocationIdentifier, " ");
            };
        }

        /// <summary>
        /// Binds the list and optionally inserts a default item with value "0" at index 0. A
        /// selectedValue of 0 or less selects index 0; otherwise the item whose value matches is
        /// selected. If nothing matches, the selection is left as DataBind set it.
        /// </summary>
        private void LoadDropDownList(System.Web.UI.WebControls.DropDownList list, object dataSource, string textField, string valueField, long selectedValue, string defaultItemText)
        {
            list.DataSource = dataSource;
            list.DataTextField = textField;
            list.DataValueField = valueField;
            list.DataBind();
            if (defaultItemText != null) list.Items.Insert(0, new System.Web.UI.WebControls.ListItem(defaultItemText, "0"));
            if ( selectedValue <= 0 )
            {
                list.SelectedIndex = 0;
            }
            else
            {
                System.Web.UI.WebControls.ListItem item;
                // For example, selectedValue 14 finds the item whose value is "14".
                item = list.Items.FindByValue(selectedValue.ToString());
                if (item != null)
                    item.Selected = true;
            }
        }

        #endregion

    }
}
