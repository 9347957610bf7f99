/*
 * Provides a customer search-and-pick control. A search column, a condition type and a text box
 * drive a paged grid, and the static Select and SelectCount methods, meant for the
 * ObjectDataSource, build the entity query from them, with the Selecting handler adding the prior
 * filters and the vendor and configuration-item flags. Each search writes its own criteria back
 * into a filter list kept in ViewState, so a later "search within results" can stack on them. The
 * chosen column and type are saved in a cookie named by SearchSettingsCookieName and restored on
 * the first request. In single-select mode each row's link passes the customer id and the client
 * id of the control holding the chosen company to a client-side function.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Most state lives in ViewState (filters, cookie name, size) or in the grid's row selector;
    /// the plain fields below start fresh on every request.
    /// </summary>
    public class CustomerSelect : System.Web.UI.UserControl
    {
        #region Private Variables

        /// <summary>
        /// Because this field starts as true on every request, a PerformSearch call blocks the
        /// cookie restore only when it runs before this control's Page_Load on the first request.
        /// </summary>
        private bool loadSettingsFromCookie = true;

        /// <summary>
        /// ViewState key under which the cookie name is stored, not the cookie name itself;
        /// SEARCH_TYPE and SEARCH_COLUMN are the sub-keys written inside that cookie.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.SearchSettingsCookieName";
        private const string SEARCH_TYPE = "CustomerSearchType";
        private const string SEARCH_COLUMN = "CustomerSearchColumn";

        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";

        /// <summary>
        /// ViewState keys for the Height and Width properties; a missing entry reads back as
        /// Unit.Empty.
        /// </summary>
        private const string HEIGHT_KEY = "CustomerSelectHeight";
        private const string WIDTH_KEY = "CustomerSelectWidth";

        /// <summary>
        /// Lazily built caches of the selection collections for one request; once built they no
        /// longer follow later changes to the grid's row selector.
        /// </summary>
        private CustomerCollection _selectedCustomers;
        private CustomerCollection _preSelectedCustomers;
        /// <summary>
        /// Request-level cache of the list held in ViewState under "PreviousSearchFilters".
        /// </summary>
        private List<EntityQuery.SearchFilter> _previousSearchFilters;

        /// <summary>
        /// Plain fields, not kept in ViewState, so these flags go back to false on every postback
        /// unless they are set again before the data source selects.
        /// </summary>
        private bool _includeVendorsOnly = false;
        private bool _excludeCustomersWithAssociatedConfigurationItems = false;

        #endregion

        #region Controls

        protected System.Web.UI.WebControls.Panel uxPanel_CustomerSearch;
        /// <summary>
        /// The selected values of these two lists are what the search button writes into the
        /// cookie.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_CustomerSearchColumn;
        protected System.Web.UI.WebControls.DropDownList uxDropDownListCustomerSearchType;
        protected System.Web.UI.WebControls.TextBox uxTextBox_CustomerSearch;
        protected System.Web.UI.WebControls.Button uxButton_CustomerSearch;
        protected System.Web.UI.WebControls.Button uxButton_CustomerShowAll;
        protected System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;
        protected System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Customers;
        protected System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Customers;

        #endregion

        #region Public Properties

        /// <summary>
        /// Contains the previous search filters used by CustomerCollectionService.GetForCustomerSelect
        /// </summary>
        /// <remarks>
        /// This property is used to track the previous search parameters in order to execute a more specific search
        /// within the current search results.
        /// </remarks>
        public List<EntityQuery.SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    // The type check skips a null entry and also any entry of another type, and
                    // both cases fall through to a new empty list.
                    if (ViewState["PreviousSearchFilters"] is List<EntityQuery.SearchFilter>)
                    {
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<EntityQuery.SearchFilter>;
                    }
                    else
                    {
                        // With the new list in ViewState, the field and the ViewState entry refer
                        // to one object, so the in-place Clear and AddRange that Select performs
                        // on the list passed through the Selecting handler are what ViewState
                        // carries to the next postback.
                        _previousSearchFilters = new List<EntityQuery.SearchFilter>();
                        // to avoid a null value when we attempt deserialization the next time this 
                        // object is accessed.
                        ViewState["PreviousSearchFilters"] = _previousSearchFilters;
                    }
                }

                return _previousSearchFilters;
            }
            set
            {
                // Setting null, as HandleSearchWithinState does, clears both the cache and the
                // ViewState entry, so the next read starts a fresh empty list.
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

        /// <summary>
        /// Get the CustomerColleciton of selected Customers
        /// </summary>
        public CustomerCollection SelectedCustomers
        {
            get
            {
                // Built once per request from the row selector's string values; int.Parse throws
                // FormatException on any non-numeric value.
                if(_selectedCustomers == null)
                {
                    _selectedCustomers = new CustomerCollection();

                    foreach (string customerIdentifier in uxGridView_Customers.RowSelector.SelectedValues)
                    {
                        _selectedCustomers.Add(new Customer(int.Parse(customerIdentifier)));
                    }

                    // Only Cleared is wired here: clearing this collection also clears the grid's
                    // checked rows, while Add or Remove change only this collection.
                    _selectedCustomers.Cleared += new CollectionClearedDelegate(SelectedCustomers_Cleared);
                }

                return _selectedCustomers;
            }
        }

        /// <summary>
        /// Get the CustomerColleciton Pre-Selected Customers
        /// </summary>
        public CustomerCollection PreSelectedCustomers
        {
            get
            {
                if(_preSelectedCustomers == null)
                {
                    _preSelectedCustomers = new CustomerCollection();

                    // Each value is parsed with int.Parse as in SelectedCustomers, so a
                    // non-numeric entry throws.
                    foreach (string employeeIdentifier in uxGridView_Customers.RowSelector.PreSelectedValues)
                    {
                        _preSelectedCustomers.Add(new Customer(int.Parse(employeeIdentifier)));
                    }

                    // These handlers copy inserts, removals and clears back into the row
                    // selector's PreSelectedValues, keyed by the identifier as a string.
                    _preSelectedCustomers.Inserted += new CollectionChangedDelegate(PreSelectedCustomers_Inserted);
                    _preSelectedCustomers.Removed += new CollectionChangedDelegate(PreSelectedCustomers_Removed);
                    _preSelectedCustomers.Cleared += new CollectionClearedDelegate(PreSelectedCustomers_Cleared);

                }

                return _preSelectedCustomers;
            }
        }

        /// <summary>
        /// When this is null, Page_Load skips the cookie restore and the search button throws.
        /// </summary>
        public string SearchSettingsCookieName
        {
            get
            {
                return ViewState[SEARCH_SETTINGS_KEY] as string;
            }
            set
            {
                ViewState[SEARCH_SETTINGS_KEY] = value;
            }
        }

        public Unit Height
        {
            get
            {
                // A missing entry reads as Unit.Empty, which Page_Load treats as leaving the
                // wrapper's size untouched.
                if (ViewState[HEIGHT_KEY] == null)
                {
                    return Unit.Empty;
                }

                return (Unit)ViewState[HEIGHT_KEY];
            }
            set
            {
                ViewState[HEIGHT_KEY] = value;

                // The wrapper div can be null when this is set early, so Page_Load applies the
                // stored value again on every request.
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = value.ToString();
            }
        }

        public Unit Width
        {
            get
            {
                if (ViewState[WIDTH_KEY] == null)
                {
                    return Unit.Empty;
                }

                return (Unit)ViewState[WIDTH_KEY];
            }
            set
            {
                ViewState[WIDTH_KEY] = value;

                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = value.ToString();
            }
        }

        /// <summary>
        /// Reads and writes the grid's AutoGenerateRowSelector directly; false switches Page_Load
        /// and RowDataBound into single-select mode, with a client-side pick link on each row.
        /// </summary>
        public bool MultipleSelect
        {
            get
            {
                return this.uxGridView_Customers.AutoGenerateRowSelector;
            }
            set
            {
                this.uxGridView_Customers.AutoGenerateRowSelector = value;
            }
        }

        public bool IncludeVendorsOnly
        {
            get
            {
                return _includeVendorsOnly;
            }
            set
            {
                _includeVendorsOnly = value;
            }
        }

        public Boolean IsIncidentSource
        {
            get
            {
                Boolean sourceChange = false;
                // Exact, case-sensitive match on the "source" query value; for example
                // ?source=Incident gives false.
                if (!String.IsNullOrEmpty(Request.QueryString["source"]))
                {
                    sourceChange = ( Request.QueryString["source"] == "incident" );
                }
                return sourceChange;
            }
        }

        public Boolean IsChangeSource
        {
            get
            {
                Boolean sourceChange = false;
                // Same exact match as IsIncidentSource, against "change".
                if (!String.IsNullOrEmpty(Request.QueryString["source"]))
                {
                    sourceChange = ( Request.QueryString["source"] == "change" );
                }
                return sourceChange;
            }
        }

        public Boolean IsPurchaseSource
        {
            get
            {
                Boolean sourceChange = false;
                // Same exact match as IsIncidentSource, against "purchase".
                if (!String.IsNullOrEmpty(Request.QueryString["source"]))
                {
                    sourceChange = ( Request.QueryString["source"] == "purchase" );
                }
                return sourceChange;
            }
        }

        public Boolean ShowMultiCompanies
        {
            get
            {
                // True only when the global multi-level company setting is on and the page came
                // from an incident, change or purchase source.
                return Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseMultiLevelCompanies && ( IsIncidentSource || IsChangeSource || IsPurchaseSource );
            }
        }

        public bool ExcludeCustomersWithAssociatedConfigurationItems
        {
            get
            {
                return _excludeCustomersWithAssociatedConfigurationItems;
            }
            set
            {
                _excludeCustomersWithAssociatedConfigurationItems = value;
            }
        }

        #endregion

        #region EventHandlers
        private void SelectedCustomers_Cleared()
        {
            // Raised by SelectedCustomers.Clear, so clearing that collection also unchecks the
            // rows in the grid.
            this.uxGridView_Customers.RowSelector.ClearSelectedRows(this.uxGridView_Customers);
        }

        private void PreSelectedCustomers_Removed(int index, object value)
        {
            // Values that are not Customer objects are ignored; the identifier is removed in
            // string form, matching how PreSelectedValues is read.
            Customer customer = value as Customer;

            if(customer != null)
                this.uxGridView_Customers.RowSelector.PreSelectedValues.Remove(customer.Identifier.ToString());
        }

        private void PreSelectedCustomers_Cleared()
        {
            this.uxGridView_Customers.RowSelector.PreSelectedValues.Clear();
        }

        private void PreSelectedCustomers_Inserted(int index, object value)
        {
            Customer customer = value as Customer;

            // The Contains check keeps PreSelectedValues free of duplicates when the same customer
            // is inserted twice.
            if(customer != null)
                if(!this.uxGridView_Customers.RowSelector.PreSelectedValues.Contains(customer.Identifier.ToString()))
                    this.uxGridView_Customers.RowSelector.PreSelectedValues.Add(customer.Identifier.ToString());
        }

        #endregion

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            // The cookie restore and the column visibility are applied only on the first request
            // and are not reapplied on postbacks.
            if (!IsPostBack)
            {
                if (this.loadSettingsFromCookie && this.SearchSettingsCookieName != null)
                {
                    try
                    {
                        HttpCookie cookie = Request.Cookies[this.SearchSettingsCookieName];

                        if (cookie != null)
                        {
                            String searchColumn = cookie.Values[SEARCH_COLUMN];
                            String searchType = cookie.Values[SEARCH_TYPE];

                            if (searchColumn != null)
                            {
                                this.uxDropDownList_CustomerSearchColumn.ClearSelection();
                                // FindByValue returns null for a value no longer in the list, so a
                                // stale cookie throws here. The catch logs it, which leaves the
                                // column list cleared and the type not restored.
                                this.uxDropDownList_CustomerSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                            }

                            if (searchType != null)
                            {
                                this.uxDropDownListCustomerSearchType.ClearSelection();
                                this.uxDropDownListCustomerSearchType.Items.FindByValue(searchType).Selected = true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        NameValueCollection additionalInfo = new NameValueCollection();
                        additionalInfo.Add("Exception:",
                                           ex.ToString());
                        // Failures are only logged, so a bad cookie does not stop the page from
                        // loading.
                        LoggingManager.Publish(
                            string.Format("Unable to load settings from \"{0}\" cookie.", this.SearchSettingsCookieName),
                            additionalInfo);
                    }
                }

                // Single-select mode hides column 1 and shows column 2, whose first control
                // RowDataBound turns into the client-side pick link.
                if ( !MultipleSelect )
                {
                    this.uxGridView_Customers.Columns[1].Visible = false;
                    this.uxGridView_Customers.Columns[2].Visible = true;
                }

                // Exactly one of columns 4 and 7 is visible, depending on ShowMultiCompanies.
                this.uxGridView_Customers.Columns[4].Visible = this.ShowMultiCompanies;
                this.uxGridView_Customers.Columns[7].Visible = !this.ShowMultiCompanies;

            }

            // Applied on every request, postbacks included, because the Height and Width setters
            // can run before the wrapper div exists.
            if (this.Height != Unit.Empty)
                this.uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = this.Height.ToString();

            if (this.Width != Unit.Empty)
                this.uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = this.Width.ToString();
        }

        protected void uxButton_CustomerSearch_Click(object sender, EventArgs e)
        {
            // This handler only saves the chosen column and type; it does not run the query
            // itself.
            if (this.SearchSettingsCookieName != null)
            {
                HttpCookie cookie = Request.Cookies[this.SearchSettingsCookieName];

                // Reusing the incoming cookie keeps any other values it carries, and a new cookie
                // is created the first time settings are saved.
                if (cookie == null)
                {
                    cookie = new HttpCookie(this.SearchSettingsCookieName);
                }

                cookie.Values.Set(SEARCH_COLUMN, this.uxDropDownList_CustomerSearchColumn.SelectedValue);
                cookie.Values.Set(SEARCH_TYPE, this.uxDropDownListCustomerSearchType.SelectedValue);
                // The cookie expires 30 days after the click, measured in the server's local time.
                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);

                Response.Cookies.Add(cookie);
            }
            else
            {
                // Without a cookie name the click fails outright rather than skipping the save.
                throw new Exception(
                    "The SearchSettingCookieName property is null and must be specified to persist setting.");
            }
        }

        protected void uxButton_CustomerShowAll_Click(object sender, EventArgs e)
        {
            // "*" is the show-all token. Select and SelectCount then apply only the vendor and
            // configuration-item flags, and HandleSearchWithinState turns search-within off.
            this.uxTextBox_CustomerSearch.Text = "*";
        }

        public void ResetSearchString()
        {
            // Same effect as the Show All button, for code outside the control.
            this.uxTextBox_CustomerSearch.Text = "*";
        }

        protected void uxObjectDataSource_Customers_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Supplies the three arguments of Select and SelectCount not covered by the declared
            // parameters, each only when it is absent. The filter list passed here is the same
            // object held in ViewState, which lets Select update it in place.
            if (!e.InputParameters.Contains("previousSearchFilters"))
                e.InputParameters.Add("previousSearchFilters", this.PreviousSearchFilters);

            if (!e.InputParameters.Contains("vendorsOnly"))
                e.InputParameters.Add("vendorsOnly", this.IncludeVendorsOnly);

            if ( !e.InputParameters.Contains("excludeCustomersWithConfigurationItems") )
                e.InputParameters.Add( "excludeCustomersWithConfigurationItems", ExcludeCustomersWithAssociatedConfigurationItems );
        }

        protected void uxGridView_Customers_DataBound(object sender, EventArgs e)
        {
            // Runs after every bind, so the search-within checkbox always reflects the latest
            // search text and row count.
            HandleSearchWithinState();
        }

        /// <summary>
        /// Searches for customers based on the selections made in this control. Intended for use with the ObjectDataSource control.
        /// </summary>
        public static CustomerCollection Select(string searchColumn, 
                                                string searchType, 
                                                string searchText, 
                                                string sortExpression, 
                                                int maximumRows, 
                                                int startRowIndex,
                                                bool appendSearch,
                                                List<EntityQuery.SearchFilter> previousSearchFilters,
                                                bool vendorsOnly,
                                                bool excludeCustomersWithConfigurationItems)
        {
            CustomerCollection customers;

            // Null or empty text skips the service call and returns an empty collection.
            if (searchText != null && searchText != string.Empty)
            {
                // The load span is created with false and then turns on only the fields listed
                // below.
                CustomerLoadSpan loadSpan = new CustomerLoadSpan(false);
                loadSpan.FirstName.Load = true;
                loadSpan.LastName.Load = true;
                loadSpan.EmailAddress.Load = true;
                loadSpan.Department.Load = true;
                loadSpan.Company.Name.Load = true;
                loadSpan.Location.Load = true;
                loadSpan.Phone.Load = true;
                loadSpan.CustomerID.Load = true;

                EntityQuery query = new EntityQuery();
                // Sort and paging values come from the data source arguments, so the service is
                // asked for one page only.
                query.EnablePaging = true;

                query.SortExpression = sortExpression;
                query.StartRowIndex = startRowIndex;
                query.MaximumRows = maximumRows;

                

                // A real search adds, in order, the vendor and configuration-item criteria, then
                // the new text criterion, then the previous filters when appendSearch is set. "*"
                // adds only the flag criteria and never appends the previous filters.
                if (searchText.Trim() != "*")
                {
                    if (vendorsOnly)
                    {
                        EntityQuery.SearchFilterCriteria vendorCriteria = new EntityQuery.SearchFilterCriteria("IsVendor", EntityQuery.SearchFilterCondition.IsFalse, null);
                        query.SearchFilters.Add(vendorCriteria);
                    }

                    if ( excludeCustomersWithConfigurationItems )
                    {
                        EntityQuery.SearchFilterCriteria associatedCIFilter = new EntityQuery.SearchFilterCriteria( "AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null );
                        query.SearchFilters.Add( associatedCIFilter );
                    }

                    // searchType must be the numeric value of a SearchFilterCondition. int.Parse
                    // throws on non-numeric text, and a number outside the enum still casts
                    // without error.
                    EntityQuery.SearchFilterCriteria filterCriteria = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchText);
                    query.SearchFilters.Add(filterCriteria);

                    // Example: previous filters [A], new text criterion B, vendorsOnly true and
                    // appendSearch true give the query [IsVendor, B, A].
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }
                }
                else if ( vendorsOnly || excludeCustomersWithConfigurationItems )
                {
                    if ( vendorsOnly )
                    {
                        EntityQuery.SearchFilterCriteria vendorCriteria = new EntityQuery.SearchFilterCriteria( "IsVendor", EntityQuery.SearchFilterCondition.IsFalse, null );
                        query.SearchFilters.Add( vendorCriteria );
                    }

                    if ( excludeCustomersWithConfigurationItems )
                    {
                        EntityQuery.SearchFilterCriteria associatedCIFilter = new EntityQuery.SearchFilterCriteria( "AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null );
                        query.SearchFilters.Add( associatedCIFilter );
                    }
                }

                customers = CustomerCollectionService.GetForCustomerSelect(loadSpan, query);

                //Store the previous search filters used in this method in the the PreviousSearchFilters 
                //collection for use in a future search.
                previousSearchFilters.Clear();
                // The list is refilled in place rather than reassigned, so the object held in
                // ViewState sees the change.
                previousSearchFilters.AddRange(query.SearchFilters);

                // The flag criteria are removed again so the next appended search adds them once
                // instead of twice. Continuing the example, the stored list becomes [B, A]. Find
                // returns the first match, which is the criterion added in this call.
                if (vendorsOnly)
                    previousSearchFilters.Remove(previousSearchFilters.Find(previousFilter => (previousFilter is EntityQuery.SearchFilterCriteria &&
                        (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "IsVendor")));

                if ( excludeCustomersWithConfigurationItems )
                    previousSearchFilters.Remove( previousSearchFilters.Find( previousFilter => ( previousFilter is EntityQuery.SearchFilterCriteria &&
                        ( previousFilter as EntityQuery.SearchFilterCriteria ).PropertyName == "AssociatedConfigurationItem.Identifier" ) ) );

            }
            else
            {
                customers = new CustomerCollection();
            }

            return customers;
        }

        /// <summary>
        /// Determines the number of customers that match the selections made in this control. Intended for use with the ObjectDataSource control.
        /// </summary>
        public static int SelectCount(string searchColumn,
                                        string searchType,
                                        string searchText,
                                        bool appendSearch,
                                        List<EntityQuery.SearchFilter> previousSearchFilters,
                                        bool vendorsOnly,
                                        bool excludeCustomersWithConfigurationItems)
        {
            int count = 0;

            // Follows the same null, empty and "*" rules as Select but only reads
            // previousSearchFilters and never changes it.
            if (searchText != null && searchText != string.Empty)
            {
                if (searchText.Trim() == "*")
                {
                    if ( vendorsOnly || excludeCustomersWithConfigurationItems )
                    {
                        EntityQuery query = new EntityQuery();

                        if ( vendorsOnly )
                        {
                            EntityQuery.SearchFilterCriteria vendorCriteria = new EntityQuery.SearchFilterCriteria( "IsVendor", EntityQuery.SearchFilterCondition.IsFalse, null );
                            query.SearchFilters.Add( vendorCriteria );
                        }

                        if ( excludeCustomersWithConfigurationItems )
                        {
                            EntityQuery.SearchFilterCriteria associatedCIFilter = new EntityQuery.SearchFilterCriteria( "AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null );
                            query.SearchFilters.Add( associatedCIFilter );
                        }

                        count = CustomerCollectionService.GetCount( query );
                    }
                    else
                    {
                        // With neither flag set, "*" counts every customer through the GetCount
                        // overload that takes no query.
                        count = CustomerCollectionService.GetCount();
                    }
                }
                else
                {
                    EntityQuery query = new EntityQuery();

                    if (vendorsOnly)
                    {
                        EntityQuery.SearchFilterCriteria vendorCriteria = new EntityQuery.SearchFilterCriteria("IsVendor", EntityQuery.SearchFilterCondition.IsFalse, null);
                        query.SearchFilters.Add(vendorCriteria);
                    }

                    if ( excludeCustomersWithConfigurationItems )
                    {
                        EntityQuery.SearchFilterCriteria associatedCIFilter = new EntityQuery.SearchFilterCriteria( "AssociatedConfigurationItem.Identifier", EntityQuery.SearchFilterCondition.IsDBNull, null );
                        query.SearchFilters.Add( associatedCIFilter );
                    }

                    // When appending with previous filters, the count uses the flag criteria plus
                    // the previous filters instead of the new text criterion. Otherwise it uses
                    // the flag criteria plus the new text criterion, parsed as in Select.
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }
                    else
                    {
                        EntityQuery.SearchFilterCriteria filterCriteria = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchText);
                        query.SearchFilters.Add(filterCriteria);
                    }

                    count = CustomerCollectionService.GetCountForCustomerSelect(query);
                }
            }
            else
            {
                count = 0;
            }

            return count;
        }

        /// <summary>
        /// Sets the state of the SearchWithinResults checkbox.
        /// </summary>
        private void HandleSearchWithinState()
        {
            // Search-within stays available only after a real text search that left at least one
            // row in the grid. For example, a "*" search or an empty result drops the stored
            // filters, then unchecks and disables the box.
            if (uxTextBox_CustomerSearch.Text != "*" && !string.IsNullOrEmpty(uxTextBox_CustomerSearch.Text) && uxGridView_Customers.Rows.Count > 0)
            {
                uxCheckBox_SearchWithinResults.Enabled = true;
            }
            else
            {
                this.PreviousSearchFilters = null;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }

        protected void uxGridView_Customers_RowDataBound( object sender, GridViewRowEventArgs e )
        {
            // These placeholders are replaced by the row's own template controls in the branches
            // below.
            DropDownList uxDropDownList_Companies = new DropDownList();
            System.Web.UI.WebControls.Label uxLabel_Companies = new System.Web.UI.WebControls.Label();
            HiddenField uxHiddenField_CompanyId = new HiddenField();

            bool hasCompanyDropDownData = false;
            bool hasOneCompany = false;

            // Company controls are set up only for data rows on incident, change or purchase
            // pages. CompanyIdentifier and Identifier are read from the grid's DataKeys for this
            // row.
            if ( IsIncidentSource || IsChangeSource || IsPurchaseSource )
            {
                if ( e.Row.RowType == DataControlRowType.DataRow )
                {
                    int originalCompanyId = (int)( sender as GridView ).DataKeys[e.Row.RowIndex]["CompanyIdentifier"];

                    if ( Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseMultiLevelCompanies )
                    {
                        int customerId = (int)( sender as GridView ).DataKeys[e.Row.RowIndex]["Identifier"];

                        uxDropDownList_Companies = (DropDownList)e.Row.FindControl( "uxDropDownList_CompaniesItemTemplate" );
                        uxLabel_Companies = (System.Web.UI.WebControls.Label)e.Row.FindControl( "uxLabel_CompaniesItemTemplate" );

                        CustomerLoadSpan loadSpan = new CustomerLoadSpan();
                        loadSpan.Companies.Name.Load = true;
                        // One service call per bound data row, to load the customer's companies.
                        Customer customer = CustomerService.Get( customerId, loadSpan );

                        if ( customer.Companies.Count > 0 )
                        {
                            // With one company the label is shown, the drop-down is hidden and the
                            // hidden field is set. With several, the drop-down is shown, with the
                            // row's original company selected when it appears in the list.
                            uxLabel_Companies.Visible = hasOneCompany = customer.Companies.Count == 1;

                            uxDropDownList_Companies.Visible = customer.Companies.Count > 1;
                            customer.Companies.Sort( "Name" );
                            uxDropDownList_Companies.DataSource = customer.Companies;
                            uxDropDownList_Companies.DataBind();
                            hasCompanyDropDownData = true;
                            ListItem originalCompanyListItem = uxDropDownList_Companies.Items.FindByValue( originalCompanyId.ToString() );
                            if ( originalCompanyListItem != null )
                            {
                                uxDropDownList_Companies.ClearSelection();
                                originalCompanyListItem.Selected = true;
                            }

                            if ( hasOneCompany )
                            {
                                uxHiddenField_CompanyId = (HiddenField)e.Row.FindControl( "uxHiddenField_CompaniesId" );
                                uxHiddenField_CompanyId.Value = originalCompanyId.ToString();
                            }
                        }
                        else
                        {
                            // With no companies both controls are hidden and the hidden field is
                            // set to 0. hasOneCompany is set true so the client link points at
                            // that hidden field.
                            uxLabel_Companies.Visible = uxDropDownList_Companies.Visible = false;
                            hasOneCompany = true;

                            uxHiddenField_CompanyId = (HiddenField)e.Row.FindControl( "uxHiddenField_CompaniesId" );
                            uxHiddenField_CompanyId.Value = "0";
                        }
                    }
                    else
                    {
                        // Without multi-level companies, a hidden field with a different ID
                        // (uxHiddenField_CompanyId rather than uxHiddenField_CompaniesId) carries
                        // the row's company id.
                        uxHiddenField_CompanyId = (HiddenField)e.Row.FindControl( "uxHiddenField_CompanyId" );
                        uxHiddenField_CompanyId.Value = originalCompanyId.ToString();
                    }
                }
            }

            if ( !MultipleSelect && e.Row.RowType == DataControlRowType.DataRow )
            {
                // Stays the literal text null outside incident, change and purchase pages, and is
                // then passed quoted to the client function.
                string companyClientId = "null";

                if ( IsIncidentSource || IsChangeSource || IsPurchaseSource )
                {
                    // Picks the control whose value holds the chosen company: the drop-down when
                    // the customer has several companies, otherwise the hidden field.
                    if ( Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseMultiLevelCompanies && hasCompanyDropDownData != false && !hasOneCompany )
                    {
                        companyClientId = uxDropDownList_Companies.ClientID;
                    }
                    else if ( Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseMultiLevelCompanies && hasOneCompany != false )
                    {
                        companyClientId = uxHiddenField_CompanyId.ClientID;
                    }
                    else if ( !Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.UseMultiLevelCompanies )
                    {
                        companyClientId = uxHiddenField_CompanyId.ClientID;
                    }
                }

                int customerId = (int)( sender as GridView ).DataKeys[e.Row.RowIndex]["Identifier"];

                // Column 2's first control is cast to HyperLink, so the cast throws if that column
                // holds anything else.
                HyperLink uxLinkButton_Customer = (HyperLink)e.Row.Cells[2].Controls[0];

                // Example: customer 42 with a drop-down whose client id is ctl00_dd gives
                // javascript:returnCustomerOrRep(1, 42, 'ctl00_dd');.
                uxLinkButton_Customer.NavigateUrl = string.Format( "javascript:returnCustomerOrRep({0}, {1}, '{2}');", 1, customerId, companyClientId );
            }
        }

        public void PerformSearch(string searchColumn, string searchType, string searchText)
        {
            // Lets a host preset the text, column and type; an empty column or type leaves that
            // list as it is.
            try
            {
                this.uxTextBox_CustomerSearch.Text = searchText;

                if (!string.IsNullOrEmpty(searchColumn))
                {
                    this.uxDropDownList_CustomerSearchColumn.ClearSelection();
                    // A value missing from the list throws here and the catch only logs it.
                    // loadSettingsFromCookie then stays true, so cookie settings can still apply
                    // on a first request.
                    this.uxDropDownList_CustomerSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                }

                if (!string.IsNullOrEmpty(searchType))
                {
                    this.uxDropDownListCustomerSearchType.ClearSelection();
                    this.uxDropDownListCustomerSearchType.Items.FindByValue(searchType).Selected = true;
                }

                // Set last, so the cookie restore is blocked only when every selection above
                // succeeded.
                this.loadSettingsFromCookie = false;
            }
            catch (Exception ex)
            {
                NameValueCollection additionalInfo = new NameValueCollection();
                additionalInfo.Add("Exception:",
                                   ex.ToString());
                LoggingManager.Publish(
                    string.Format("Unable to perform search on {0}.", searchColumn),
                    additionalInfo);
            }
        }

        #endregion
    }
}
