/*
 * Lets a user search for companies and pick one or several of them from a paged grid. The
 * parameters added in the Selecting handler match those of the static Select and SelectCount
 * methods, so the control's flags and its ViewState list of previous search filters reach the
 * query. Select rewrites that list after each query so that "search within results" can narrow the
 * next search. After each bind, HandleSearchWithinState enables that option or resets it. The
 * search column and type are saved in a cookie on search and restored on first load unless
 * PerformSearch ran first, and the selected and pre-selected company collections are built from
 * the grid's row selector and push changes back to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.LoggingManagement;
using Fenvolia.Web.UI.WebControls;
using static Fenvolia.cSupport.EntityQuery;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CompanySelect : UserControl
    {
        #region Constants
        /// <summary>
        /// Used as the ViewState key that holds the cookie's name, not as the cookie name itself.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.CompanySearchSettingsCookieName";

        /// <summary>
        /// Keys of the two values kept inside the search settings cookie.
        /// </summary>
        private const string SEARCH_TYPE = "CompanySearchType";
        private const string SEARCH_COLUMN = "CompanySearchColumn";

        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";

        /// <summary>
        /// ViewState keys for the wrapper div size, so a size set once survives postbacks.
        /// </summary>
        private const string HEIGHT_KEY = "CompanySelectHeight";
        private const string WIDTH_KEY = "CompanySelectWidth";

        #endregion

        #region Properties
        #region private vars

        List<SearchFilter> _previousSearchFilters;
        /// <summary>
        /// Built lazily from the grid's row selector on first access and then reused for the rest
        /// of the request.
        /// </summary>
        CompanyCollection _selectedCompanies;
        CompanyCollection _preSelectedCompanies;

        /// <summary>
        /// Plain fields rather than ViewState, so these flags must be set again on every request
        /// before the grid binds, or they read false.
        /// </summary>
        bool _includeVendorsOnly;
        bool _excludeCompaniesWithAssociatedConfigurationItems;

        #endregion

        #region public accessors

        public List<SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    // On a postback the list saved in ViewState is reused; otherwise an empty list
                    // is created and stored at once, so later in-place changes to it, such as the
                    // ones Select makes, are saved with ViewState.
                    if (ViewState["PreviousSearchFilters"] is List<SearchFilter>)
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<SearchFilter>;
                    else
                    {
                        _previousSearchFilters = new List<SearchFilter>();
                        ViewState["PreviousSearchFilters"] = _previousSearchFilters;
                    }
                }

                return _previousSearchFilters;
            }
            set
            {
                // Setting null, as HandleSearchWithinState does, stores null in ViewState; the
                // next get finds no list and starts a fresh empty one.
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

        /// <summary>
        /// Gets the set of <see cref="Company"/> objects that were selected by the user.
        /// </summary>
        public CompanyCollection SelectedCompanies
        {
            get
            {
                if (_selectedCompanies == null)
                {
                    // Row selector values are strings; Int32.Parse throws if any of them is not a
                    // number.
                    _selectedCompanies = new CompanyCollection();
                    foreach (String value in uxGridView_Companies.RowSelector.SelectedValues)
                        _selectedCompanies.Add(new Company(Int32.Parse(value)));
                    // Only Clear is passed back to the grid, through SelectedCompanies_Cleared;
                    // adding or removing items changes just this collection.
                    _selectedCompanies.Cleared += new CollectionClearedDelegate(SelectedCompanies_Cleared);
                }

                return _selectedCompanies;
            }
        }

        /// <summary>
        /// Gets the set of pre-selected <see cref="Company"/> objects.
        /// These are the companies that were pre-selected before any user selections or de-selections.
        /// </summary>
        public CompanyCollection PreSelectedCompanies
        {
            get
            {
                if (_preSelectedCompanies == null)
                {
                    // Unlike SelectedCompanies, inserts, removals and clears on this collection
                    // are mirrored into the row selector's PreSelectedValues by the three handlers
                    // hooked up below.
                    _preSelectedCompanies = new CompanyCollection();
                    foreach (String value in uxGridView_Companies.RowSelector.PreSelectedValues)
                        _preSelectedCompanies.Add(new Company(Int32.Parse(value)));

                    _preSelectedCompanies.Inserted += new CollectionChangedDelegate(PreSelectedCompanies_Inserted);
                    _preSelectedCompanies.Removed += new CollectionChangedDelegate(PreSelectedCompanies_Removed);
                    _preSelectedCompanies.Cleared += new CollectionClearedDelegate(PreSelectedCompanies_Cleared);
                }

                return _preSelectedCompanies;
            }
        }

        public String SearchSettingsCookieName
        {
            get
            {
                // Null when never set; Page_Load then skips the cookie and the search click
                // throws.
                return ViewState[SEARCH_SETTINGS_KEY] as String;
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
                // This property implementation handles the undermining of the 'height' css property when a table is inside a div:
                // http://stackoverflow.com/questions/1531675/div-with-overflowauto-and-table-with-100-width
                if (ViewState[HEIGHT_KEY] == null)
                    return Unit.Empty;

                return (Unit)ViewState[HEIGHT_KEY];
            }
            set
            {
                ViewState[HEIGHT_KEY] = value;

                // The wrapper div may not exist yet when the property is set early; Page_Load
                // applies the stored value again on every load, so the style is set either way.
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = value.ToString();
            }
        }

        public Unit Width
        {
            get
            {
                // This property implementation handles the undermining of the 'Width' css property when a table is inside a div:
                // http://stackoverflow.com/questions/1531675/div-with-overflowauto-and-table-with-100-width
                if (ViewState[WIDTH_KEY] == null)
                    return Unit.Empty;

                return (Unit)ViewState[WIDTH_KEY];
            }
            set
            {
                ViewState[WIDTH_KEY] = value;

                // Same guard as Height; an empty Unit is stored but leaves the current style
                // alone.
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = value.ToString();
            }
        }

        public Boolean MultipleSelect
        {
            get
            {
                return uxGridView_Companies.AutoGenerateRowSelector;
            }
            set
            {
                uxGridView_Companies.AutoGenerateRowSelector = value;
            }
        }

        public Boolean IncludeVendorsOnly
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

        public Boolean ExcludeCompaniesWithAssociatedConfigurationItems
        {
            get
            {
                return _excludeCompaniesWithAssociatedConfigurationItems;
            }
            set
            {
                _excludeCompaniesWithAssociatedConfigurationItems = value;
            }
        }

        public bool IncludeWindowJavascript
        {
            get
            {
                // Boolean.Parse accepts "True" or "true" but throws on an empty or other value, so
                // the hidden field must hold one before this is read.
                return Boolean.Parse(uxHiddenField_IncludeCloseJavascript.Value);
            }

            set
            {
                uxHiddenField_IncludeCloseJavascript.Value = value.ToString();
            }
        }

        public bool IsAddCompanyDialog
        {
            get
            {
                return Boolean.Parse(uxHiddenField_IsAddCompanyDialog.Value);
            }

            set
            {
                // Stored lowercase; Boolean.Parse in the getter reads either case.
                uxHiddenField_IsAddCompanyDialog.Value = value.ToString().ToLower();
            }
        }

        public int PrimaryCompanyIdentifier
        {
            get
            {
                // There is no setter, so the value comes from the hidden field's markup or from
                // the client on postback; Int32.Parse throws if it is empty.
                return Int32.Parse(uxHiddenField_PrimaryCompany.Value);
            }
        }

        #endregion
        #endregion

        private void SelectedCompanies_Cleared()
        {
            // Clearing SelectedCompanies unticks every row in the grid.
            uxGridView_Companies.RowSelector.ClearSelectedRows(uxGridView_Companies);
        }

        private void PreSelectedCompanies_Removed(Int32 index, Object value)
        {
            Company oldCompany = value as Company;
            // Identifiers are kept as strings in PreSelectedValues, so the same ToString form is
            // used to find the one to remove.
            if (oldCompany != null)
                uxGridView_Companies.RowSelector.PreSelectedValues.Remove(oldCompany.Identifier.ToString());
        }

        private void PreSelectedCompanies_Cleared()
        {
            uxGridView_Companies.RowSelector.PreSelectedValues.Clear();
        }

        private void PreSelectedCompanies_Inserted(Int32 index, Object value)
        {
            Company preSelectedCompany = value as Company;
            if (preSelectedCompany != null)
            {
                // Stops a company that is already pre-selected from being added a second time.
                if (!uxGridView_Companies.RowSelector.PreSelectedValues.Contains(preSelectedCompany.Identifier.ToString()))
                    uxGridView_Companies.RowSelector.PreSelectedValues.Add(preSelectedCompany.Identifier.ToString());
            }
        }

        #region Lifecycle Methods

        /// <summary>
        /// Registers the client script, restores the saved search settings and sets up the grid
        /// columns on first load, then reapplies the wrapper size on every load.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Register the internal scripts we'll need
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("CompanySelectJavascript"))
                Page.ClientScript.RegisterClientScriptInclude("CompanySelectJavascript", ResolveClientUrl("~/Common/userControls/CompanySelect.ascx.js"));

            // Does the user control need to refresh the opener window
            if (IsAddCompanyDialog)
                ScriptManager.RegisterStartupScript(Page, Page.GetType(), "checkPrimaryCompany", "checkPrimaryCompany();", true);

            // Perform first page load logic...
            if (!IsPostBack)
            {

                // loadSettingsFromCookie is true unless PerformSearch ran earlier in this request,
                // so an explicit search is not replaced by the saved settings.
                if (loadSettingsFromCookie && SearchSettingsCookieName != null)
                {
                    // Try to load a search settings cookie (if one exists) and initialize the page with it's settings...
                    try
                    {
                        HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                        if (cookie != null)
                        {
                            String searchColumnValue = cookie.Values[SEARCH_COLUMN];
                            String searchTypeValue = cookie.Values[SEARCH_TYPE];

                            if (searchColumnValue != null)
                            {
                                this.uxDropDownList_CompanySearchColumn.ClearSelection();
                                // FindByValue returns null for a value that is not in the list,
                                // such as a stale cookie value, and that throws here; the catch
                                // below logs it and the list keeps its cleared selection.
                                this.uxDropDownList_CompanySearchColumn.Items.FindByValue(searchColumnValue).Selected = true;
                            }
                            if (searchTypeValue != null)
                            {
                                this.uxDropDownListCompanySearchType.ClearSelection();
                                this.uxDropDownListCompanySearchType.Items.FindByValue(searchTypeValue).Selected = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        NameValueCollection data = new NameValueCollection();
                        data.Add("Exception:", exception.ToString());
                        // Logged at error level only; the page goes on loading.
                        LoggingManager.Publish(String.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName), data, LogEntryLevel.Error, 0);
                    }
                }

                // Reset Grid Columns
                if (!MultipleSelect)
                {
                    // Columns shift after RemoveAt(1): the former index 2 becomes 1 and the former
                    // index 3 becomes 2, so the indices below refer to the new order.
                    uxGridView_Companies.Columns.RemoveAt(1);
                    uxGridView_Companies.Columns[2].Visible = true;
                }

                if (!IsAddCompanyDialog)
                {
                    // Index 1 is whichever column sits there after any removal above.
                    uxGridView_Companies.Columns[1].Visible = false;
                }

                // The last column is shown only when multi-level companies are turned on in the
                // global config.
                uxGridView_Companies.Columns[uxGridView_Companies.Columns.Count - 1].Visible = SysConfig.Global.UseMultiLevelCompanies;
            }

            // On every load, set the wrapping div height and width.
            if (Height != Unit.Empty)
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();
            if (Width != Unit.Empty)
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
        }

        #region Search Settings Cookie
        /// <summary>
        /// Stores the selected search column and search type in the search settings cookie.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The arguments passed to the event handler.</param>
        protected void uxButton_CompanySearch_Click(Object sender, EventArgs e)
        {
            if (SearchSettingsCookieName != null)
            {
                // Starting from the request's cookie keeps any other values already in it; Set
                // then overwrites only the two search keys.
                HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                if (cookie == null)
                    cookie = new HttpCookie(SearchSettingsCookieName);
                cookie.Values.Set(SEARCH_COLUMN, uxDropDownList_CompanySearchColumn.SelectedValue);
                cookie.Values.Set(SEARCH_TYPE, uxDropDownListCompanySearchType.SelectedValue);
                // Expires 30 days from now; the updated cookie is sent back through
                // Response.Cookies.
                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                Response.Cookies.Add(cookie);
            }
            else
            {
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }
        }
        #endregion

        /// <summary>
        /// This is a SHOW ALL for the pop up name search results
        /// </summary>
        protected void uxButton_CompanyShowAll_Click(Object sender, EventArgs e)
        {
            // "*" makes Select and SelectCount drop the search criterion and apply only the
            // vendor, configuration item and child company restrictions.
            uxTextBox_CompanySearch.Text = "*";
        }

        /// <summary>
        /// Resets the search text to "*".
        /// </summary>
        public void ResetSearchString()
        {
            uxTextBox_CompanySearch.Text = "*";
        }

        /// <summary>
        /// Pass the search settings and the company identifier from the query string to the UserControl's data source, for selecting.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="e">The arguments passed to the event handler.</param>
        protected void uxObjectDataSource_Companies_Selecting(Object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Each parameter is added only when absent, so one already supplied to the data source
            // keeps its value. A missing or empty CompanyID query value becomes 0, which turns off
            // the child company filter; a non-numeric value throws FormatException.
            if (!e.InputParameters.Contains("previousSearchFilters"))
                e.InputParameters.Add("previousSearchFilters", PreviousSearchFilters);
            if (!e.InputParameters.Contains("vendorsOnly"))
                e.InputParameters.Add("vendorsOnly", IncludeVendorsOnly);
            if (!e.InputParameters.Contains("excludeCompaniesWithConfigurationItems"))
                e.InputParameters.Add("excludeCompaniesWithConfigurationItems", ExcludeCompaniesWithAssociatedConfigurationItems);

            // If one of the contact links was clicked use the CompanyID to preserve the currently selected
            // Company on the Ticket Entry page
            if (!e.InputParameters.Contains("companyID"))
                e.InputParameters.Add("companyID", !string.IsNullOrEmpty(Page.Request.QueryString["CompanyID"]) ? Int32.Parse(Page.Request.QueryString["CompanyID"]) : 0);
        }

        protected void uxGridView_Companies_DataBound(Object sender, EventArgs e)
        {
            // Runs after each bind, so the "search within results" option follows the rows just
            // shown.
            HandleSearchWithinState();
        }

        #endregion

        #region Select

        /// <summary>
        /// Selects a list of all companies.
        /// </summary>
        /// <param name="searchColumn">String to search for.</param>
        /// <param name="searchType">Type of search (used to set filter condition).</param>
        /// <param name="searchText">What to search on.</param>
        /// <param name="sortExpression">Property name to sort the collection on.</param>
        /// <param name="maximumRows">The maximum number of rows to return.</param>
        /// <param name="startRowIndex">Index of the current row.</param>
        /// <param name="appendSearch">Whether or not to append a new search filter to the collection of old filters.</param>
        /// <returns>Collection of all companies.</returns>
        public static CompanyCollection Select(String searchColumn, String searchType, String searchText, String sortExpression, int maximumRows, int startRowIndex, bool appendSearch, List<SearchFilter> previousSearchFilters, bool vendorsOnly, bool excludeCompaniesWithConfigurationItems, int companyID)
        {
            CompanyCollection companies;

            // Null or empty search text returns an empty collection without a query, so nothing is
            // listed until a search or Show All is done.
            if (searchText != null && searchText != String.Empty)
            {
                // Loads only these properties of each company.
                CompanyLoadSpan loadSpan = new CompanyLoadSpan(false);
                loadSpan.Name.Load = true;
                loadSpan.Region.Load = true;
                loadSpan.Industry.Load = true;
                loadSpan.Location.Load = true;
                loadSpan.Phone.Load = true;
                loadSpan.PrimaryContact.DisplayName.Load = true;
                loadSpan.CompanyRelationshipLabel.Load = true;

                EntityQuery query = new EntityQuery();
                // Paging and sorting go into the query, so only the requested page of rows is
                // fetched.
                query.EnablePaging = true;
                query.SortExpression = sortExpression;
                query.StartRowIndex = startRowIndex;
                query.MaximumRows = maximumRows;

                CompanyCollection childrenCompanies = new CompanyCollection();

                // Trim lets " * " count as show-all as well.
                if (searchText.Trim() != "*")
                {
                    // Restriction filters come first, so the Find calls after the query meet them
                    // before any search filter on the same property.
                    if (vendorsOnly)
                    {
                        SearchFilterCriteria vendorFilter = new SearchFilterCriteria("IsVendor", SearchFilterCondition.IsTrue, null);
                        query.SearchFilters.Add(vendorFilter);
                    }

                    // Exclude companies with associated Configuration Items
                    if (excludeCompaniesWithConfigurationItems)
                    {
                        SearchFilterCriteria cmofFilter = new SearchFilterCriteria("AssociatedConfigurationItem.Identifier", SearchFilterCondition.IsDBNull, null);
                        query.SearchFilters.Add(cmofFilter);
                    }

                    // Grab the company children to be used in filtering
                    if (companyID > 0)
                    {
                        //Get the identifiers of the company children
                        childrenCompanies = CompanyCollectionService.GetCompaniesForParentCompany(new Company(companyID));
                        // A company with no children adds no Identifier filter, so companyID then
                        // limits nothing; for example, companyID 12 with children 15 and 17 limits
                        // results to identifiers 15 and 17.
                        if (childrenCompanies.Count > 0)
                        {
                            query.SearchFilters.Add(new SearchFilterCriteria("Identifier", SearchFilterCondition.In, childrenCompanies.ToList().ConvertAll(company => company.Identifier).ToArray()));
                        }
                    }

                    // searchType holds the numeric value of a SearchFilterCondition; Int32.Parse
                    // throws if it is not a number.
                    SearchFilterCriteria filter = new SearchFilterCriteria(searchColumn, (SearchFilterCondition)Int32.Parse(searchType), searchText);
                    query.SearchFilters.Add(filter);

                    // With "search within results", the earlier filters are added to this query
                    // after the new criterion.
                    if (appendSearch && previousSearchFilters.Count > 0)
                        query.SearchFilters.AddRange(previousSearchFilters);
                }
                else
                {
                    // Show-all adds only the restriction filters, never the search criterion or
                    // the previous filters.
                    if (vendorsOnly || excludeCompaniesWithConfigurationItems || companyID > 0)
                    {
                        if (vendorsOnly)
                        {
                            SearchFilterCriteria vendorFilter = new SearchFilterCriteria("IsVendor", SearchFilterCondition.IsTrue, null);
                            query.SearchFilters.Add(vendorFilter);
                        }

                        // Exclude companies with associated Configuration Items
                        if (excludeCompaniesWithConfigurationItems)
                        {
                            SearchFilterCriteria cmofFilter = new SearchFilterCriteria("AssociatedConfigurationItem.Identifier", SearchFilterCondition.IsDBNull, null);
                            query.SearchFilters.Add(cmofFilter);
                        }

                        // Grab the company children to be used in filtering                        
                        if (companyID > 0)
                        {
                            childrenCompanies = CompanyCollectionService.GetCompaniesForParentCompany(new Company(companyID));
                            if (childrenCompanies.Count > 0)
                            {
                                query.SearchFilters.Add(new SearchFilterCriteria("Identifier", SearchFilterCondition.In, childrenCompanies.ToList().ConvertAll(company => company.Identifier).ToArray()));
                            }
                        }
                    }
                }

                companies = CompanyCollectionService.Get(query, loadSpan);

                // The caller's list is rewritten in place: it becomes this query's filters minus
                // the restriction ones, which are removed below because they are rebuilt from the
                // flags on every call. For example, a Name search with appendSearch after an
                // earlier City search leaves Name and City in the list.
                previousSearchFilters.Clear();
                previousSearchFilters.AddRange(query.SearchFilters);

                // Find returns the first filter on that property, which is the restriction filter;
                // when none is found, Remove(null) just returns false.
                if (vendorsOnly)
                    previousSearchFilters.Remove(previousSearchFilters.Find(previousFilter => previousFilter is SearchFilterCriteria && (previousFilter as SearchFilterCriteria).PropertyName == "IsVendor"));
                if (excludeCompaniesWithConfigurationItems)
                    previousSearchFilters.Remove(previousSearchFilters.Find(previousFilter => previousFilter is SearchFilterCriteria && (previousFilter as SearchFilterCriteria).PropertyName == "AssociatedConfigurationItem.Identifier"));
                // The Identifier filter exists only when children were found, hence the extra
                // count check.
                if (companyID > 0 && childrenCompanies.Count > 0)
                    previousSearchFilters.Remove(previousSearchFilters.Find(previousFilter => previousFilter is SearchFilterCriteria && (previousFilter as SearchFilterCriteria).PropertyName == "Identifier"));
            }
            else
                companies = new CompanyCollection();

            return companies;
        }

        /// <summary>
        /// Selects a the number of companies.
        /// </summary>
        /// <returns>The number of matching companies.</returns>
        public static int SelectCount(String searchColumn, String searchType, String searchText, bool appendSearch, List<SearchFilter> previousSearchFilters, bool vendorsOnly, bool excludeCompaniesWithConfigurationItems, int companyID)
        {
            Int32 count = 0;

            // Follows Select's branches: null or empty text counts 0, and "*" counts with only the
            // restriction filters, or counts all companies when no restriction is on.
            if (searchText != null && searchText != String.Empty)
            {
                CompanyCollection childrenCompanies = new CompanyCollection();

                // When the search field is '*' a count is sufficient for all properties
                if (searchText.Trim() == "*")
                {
                    if (vendorsOnly || excludeCompaniesWithConfigurationItems || companyID > 0)
                    {
                        EntityQuery query = new EntityQuery();
                        if (vendorsOnly)
                        {
                            SearchFilterCriteria vendorFilter = new SearchFilterCriteria("IsVendor", SearchFilterCondition.IsTrue, null);
                            query.SearchFilters.Add(vendorFilter);
                        }

                        // Exclude companies with associated Configuration Items
                        if (excludeCompaniesWithConfigurationItems)
                        {
                            SearchFilterCriteria cmofFilter = new SearchFilterCriteria("AssociatedConfigurationItem.Identifier", SearchFilterCondition.IsDBNull, null);
                            query.SearchFilters.Add(cmofFilter);
                        }

                        // Grab the company children to be used in filtering                        
                        if (companyID > 0)
                        {
                            childrenCompanies = CompanyCollectionService.GetCompaniesForParentCompany(new Company(companyID));
                            if (childrenCompanies.Count > 0)
                            {
                                query.SearchFilters.Add(new SearchFilterCriteria("Identifier", SearchFilterCondition.In, childrenCompanies.ToList().ConvertAll(company => company.Identifier).ToArray()));
                            }
                        }

                        count = CompanyCollectionService.GetCount(query);
                    }
                    else
                    {
                        // No restriction is on, so the unfiltered total is used.
                        count = CompanyCollectionService.GetCount();
                    }
                }
                else
                {
                    EntityQuery query = new EntityQuery();
                    if (vendorsOnly)
                    {
                        SearchFilterCriteria vendorFilter = new SearchFilterCriteria("IsVendor", SearchFilterCondition.IsTrue, null);
                        query.SearchFilters.Add(vendorFilter);
                    }

                    // Exclude companies with associated Configuration Items
                    if (excludeCompaniesWithConfigurationItems)
                    {
                        SearchFilterCriteria cmofFilter = new SearchFilterCriteria("AssociatedConfigurationItem.Identifier", SearchFilterCondition.IsDBNull, null);
                        query.SearchFilters.Add(cmofFilter);
                    }

                    // Grab the company children to be used in filtering                        
                    if (companyID > 0)
                    {
                        childrenCompanies = CompanyCollectionService.GetCompaniesForParentCompany(new Company(companyID));
                        if (childrenCompanies.Count > 0)
                        {
                            query.SearchFilters.Add(new SearchFilterCriteria("Identifier", SearchFilterCondition.In, childrenCompanies.ToList().ConvertAll(company => company.Identifier).ToArray()));
                        }
                    }

                    // Here the previous filters replace the new criterion instead of joining it;
                    // the total matches Select's rows only if Select has already written this
                    // search's criterion into the same list.
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }
                    else
                    {
                        SearchFilterCriteria filter = new SearchFilterCriteria(searchColumn, (SearchFilterCondition)Int32.Parse(searchType), searchText);
                        query.SearchFilters.Add(filter);
                    }

                    count = CompanyCollectionService.GetCount(query);
                }
            }
            else
                count = 0;

            return count;
        }

        #endregion

        /// <summary>
        /// A real search that returned at least one row enables narrowing. Show-all, empty text or
        /// no rows clears the stored filters and unticks the box, so the next search starts from
        /// scratch.
        /// </summary>
        private void HandleSearchWithinState()
        {
            // Compared without Trim, unlike Select, so " * " still counts as a real search here.
            if (uxTextBox_CompanySearch.Text != "*" && !String.IsNullOrEmpty(uxTextBox_CompanySearch.Text) && uxGridView_Companies.Rows.Count > 0)
                uxCheckBox_SearchWithinResults.Enabled = true;
            else
            {
                PreviousSearchFilters = null;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }

        protected void uxGridView_Companies_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (!MultipleSelect && e.Row.RowType == DataControlRowType.DataRow)
            {
                // Reads the row's Identifier data key as an int.
                int identifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
                // After the column change in Page_Load, cell 2 holds the name link, and its first
                // control is cast to HyperLink.
                HyperLink name = (HyperLink)e.Row.Cells[2].Controls[0];
                // The link calls the client function returnCustomerOrRep with the fixed first
                // argument 2 and the company identifier, adding window.close() when
                // IncludeWindowJavascript is true; identifier 42 gives
                // "javascript:returnCustomerOrRep(2, 42); window.close();".
                name.NavigateUrl = String.Format("javascript:returnCustomerOrRep({0}, {1});{2}", 2, identifier, IncludeWindowJavascript ? " window.close();" : String.Empty);
            }
        }

        /// <summary>
        /// Sets the search text and picks the column and type in the dropdowns, leaving a dropdown
        /// as it is when its argument is null or empty. It must run before this control's Page_Load
        /// to keep the cookie settings from replacing these choices. A value missing from a
        /// dropdown throws in FindByValue; the error is logged and loadSettingsFromCookie stays
        /// true.
        /// </summary>
        public void PerformSearch(String searchColumn, String searchType, String searchText)
        {
            try
            {
                uxTextBox_CompanySearch.Text = searchText;
                if (!String.IsNullOrEmpty(searchColumn))
                {
                    uxDropDownList_CompanySearchColumn.ClearSelection();
                    uxDropDownList_CompanySearchColumn.Items.FindByValue(searchColumn).Selected = true;
                }
                if (!String.IsNullOrEmpty(searchType))
                {
                    uxDropDownListCompanySearchType.ClearSelection();
                    uxDropDownListCompanySearchType.Items.FindByValue(searchType).Selected = true;
                }
                loadSettingsFromCookie = false;
            }
            catch (Exception exception)
            {
                NameValueCollection data = new NameValueCollection();
                data.Add("Exception:", exception.ToString());
                LoggingManager.Publish(String.Format("Unable to perform search on {0}.", searchColumn), data, LogEntryLevel.Error, 0);
            }
        }
        /// <summary>
        /// Reset to true for each request, because the control is created again on every request.
        /// </summary>
        bool loadSettingsFromCookie = true;
    }
}
