/*
 * Lets a user search for service contracts and pick them from a paged grid. The grid is bound
 * through an ObjectDataSource whose static Select and SelectCount methods build the queries. In
 * multiple-select mode, the user's column, condition and text become filters, always joined by an
 * Active-status filter. The filters of the last search are written back into
 * PreviousSearchFilters, which lives in ViewState, so a "search within results" can append them
 * next time. In single-select mode, the search panel is hidden and the work item's contracts are
 * listed, each row linking back to the opener through returnServiceContract. The chosen column and
 * condition persist in a cookie named by SearchSettingsCookieName. The two contract collection
 * properties mirror the grid's row selector, and their change events write back to it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.LoggingManagement;
using Fenvolia.Web.UI.WebControls;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractSelect : System.Web.UI.UserControl
    {
        #region Constants

        /// <summary>
        /// The ViewState key that holds the cookie name, not the cookie name itself.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.ServiceContractSearchSettingsCookieName";
        /// <summary>
        /// Subkey names inside the search settings cookie.
        /// </summary>
        private const string SEARCH_TYPE = "ServiceContractSearchType";
        private const string SEARCH_COLUMN = "ServiceContractSearchColumn";
        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";
        /// <summary>
        /// ViewState keys for the wrapper div's size.
        /// </summary>
        private const string HEIGHT_KEY = "ServiceContractSelectHeight";
        private const string WIDTH_KEY = "ServiceContractSelectWidth";
        
        #endregion

        #region Data Members

        private List<EntityQuery.SearchFilter> _previousSearchFilters;
        private ServiceContractCollection _selectedServiceContracts;
        private ServiceContractCollection _preSelectedServiceContracts;

        #endregion

        #region Properties

        /// <summary>
        /// The getter creates and stores an empty list when ViewState holds none. That puts the
        /// same instance in the field and in ViewState, so later in-place changes, such as Select's
        /// Clear/AddRange through the data source parameter, are what ViewState keeps. Setting null
        /// clears both, and the next get starts a fresh empty list.
        /// </summary>
        public List<EntityQuery.SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    if (ViewState["PreviousSearchFilters"] is List<EntityQuery.SearchFilter>)
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<EntityQuery.SearchFilter>;
                    else
                    {
                        _previousSearchFilters = new List<EntityQuery.SearchFilter>();
                        ViewState["PreviousSearchFilters"] = _previousSearchFilters;
                    }
                }
                return _previousSearchFilters;
            }
            set
            {
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

        /// <summary>
        /// Built once per request from the row selector's selected values, each parsed with
        /// int.Parse, so a non-numeric value throws a FormatException. Only Cleared is hooked:
        /// Clear() clears the grid's selected rows, but Add or Remove leave the grid unchanged.
        /// </summary>
        public ServiceContractCollection SelectedServiceContracts
        {
            get
            {
                if (_selectedServiceContracts == null)
                {
                    _selectedServiceContracts = new ServiceContractCollection();
                    foreach (string serviceContractId in uxGridView_ServiceContracts.RowSelector.SelectedValues)
                    {
                        _selectedServiceContracts.Add(new ServiceContract(int.Parse(serviceContractId)));
                    }
                    _selectedServiceContracts.Cleared += SelectedServiceContracts_Cleared;

                }
                return _selectedServiceContracts;
            }
        }
        
        /// <summary>
        /// Built once per request from the row selector's preselected IDs. Inserted, Removed and
        /// Cleared then keep PreSelectedValues in step with the collection.
        /// </summary>
        public ServiceContractCollection PreSelectedServiceContracts
        {
            get
            {
                if (_preSelectedServiceContracts == null)
                {
                    _preSelectedServiceContracts = new ServiceContractCollection();
                    foreach (string serviceContractId in uxGridView_ServiceContracts.RowSelector.PreSelectedValues)
                    {
                        _preSelectedServiceContracts.Add(new ServiceContract(int.Parse(serviceContractId)));
                    }

                    // The handlers are attached after the initial fill, so loading the existing
                    // IDs does not raise Inserted and write them back to the grid.
                    _preSelectedServiceContracts.Inserted += PreSelectedServiceContracts_Inserted;
                    _preSelectedServiceContracts.Removed += PreSelectedServiceContracts_Removed;
                    _preSelectedServiceContracts.Cleared += PreSelectedServiceContracts_Cleared;
                }

                return _preSelectedServiceContracts;
            }
        }

        /// <summary>
        /// Null when unset. Null turns off the cookie load in Page_Load and makes the search
        /// button's click throw.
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
                // Returns Unit.Empty when nothing has been stored. Page_Load treats that as "leave
                // the wrapper div's height alone".
                if (this.ViewState[HEIGHT_KEY] == null)
                    return Unit.Empty;

                return (Unit)ViewState[HEIGHT_KEY];
            }
            set
            {
                this.ViewState[HEIGHT_KEY] = value;
                // The style is applied right away only when a size is given and the wrapper div
                // exists. Page_Load reapplies the stored value on every request.
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = value.ToString();
            }
        }

        public Unit Width
        {
            get
            {
                if (this.ViewState[WIDTH_KEY] == null)
                    return Unit.Empty;

                return (Unit)ViewState[WIDTH_KEY];
            }
            set
            {
                this.ViewState[WIDTH_KEY] = value;
                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = value.ToString();
            }
        }

        /// <summary>
        /// Has no state of its own: it reads and writes the grid's AutoGenerateRowSelector, so it
        /// reflects whatever the markup or an earlier set left there.
        /// </summary>
        public bool MultipleSelect
        {
            get
            {
                return uxGridView_ServiceContracts.AutoGenerateRowSelector;
            }
            set
            {
                uxGridView_ServiceContracts.AutoGenerateRowSelector = value;
            }
        }
        
        public int RowCount
        {
            get
            {
                return uxGridView_ServiceContracts.Rows.Count;
            }
        }

        #endregion

        #region Event Handlers

        private void SelectedServiceContracts_Cleared()
        {
            uxGridView_ServiceContracts.RowSelector.ClearSelectedRows(uxGridView_ServiceContracts);
        }

        private void PreSelectedServiceContracts_Removed(int index, object value)
        {
            // Only ServiceContract values are handled. The ID is removed by its string form,
            // matching how the preselected values are stored.
            ServiceContract serviceContract = value as ServiceContract;
            if (serviceContract != null)
            {
                uxGridView_ServiceContracts.RowSelector.PreSelectedValues.Remove(serviceContract.Identifier.ToString());
            }
        }

        private void PreSelectedServiceContracts_Cleared()
        {
            uxGridView_ServiceContracts.RowSelector.PreSelectedValues.Clear();
        }

        private void PreSelectedServiceContracts_Inserted(int index, object value)
        {
            ServiceContract serviceContract = value as ServiceContract;
            if (serviceContract != null)
            {
                // The Contains check keeps an ID from being preselected twice when the same
                // contract is inserted again.
                if (!uxGridView_ServiceContracts.RowSelector.PreSelectedValues.Contains(serviceContract.Identifier.ToString()))
                    uxGridView_ServiceContracts.RowSelector.PreSelectedValues.Add(serviceContract.Identifier.ToString());
            }
        }
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Cookie settings and the single-select layout are applied only on the first load.
            if (!IsPostBack)
            {
                // loadSettingsFromCookie starts true on every request, so only a PerformSearch
                // call made earlier in the same request, before this Page_Load, stops the cookie
                // from overriding its column and condition.
                if (loadSettingsFromCookie && SearchSettingsCookieName != null)
                {
                    //Load search settings from cookie
                    try
                    {
                        HttpCookie searchSettingsCookie = Request.Cookies[SearchSettingsCookieName];
                        if (searchSettingsCookie != null)
                        {
                            string searchColumn = searchSettingsCookie.Values[SEARCH_COLUMN];
                            string searchType = searchSettingsCookie.Values[SEARCH_TYPE];
                            if (searchColumn != null)
                            {
                                uxDropDownList_ServiceContractSearchColumn.ClearSelection();
                                // FindByValue returns null for a value that is not in the list.
                                // The resulting exception goes to the catch below, which logs it
                                // at Informational level, and the selection already cleared stays
                                // cleared.
                                uxDropDownList_ServiceContractSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                            }
                            if (searchType != null)
                            {
                                uxDropDownListServiceContractSearchType.ClearSelection();
                                uxDropDownListServiceContractSearchType.Items.FindByValue(searchType).Selected = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        NameValueCollection nvc = new NameValueCollection();
                        nvc.Add("Exception:", exception.ToString());
                        LoggingManager.Publish(string.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName),
                            nvc, LogEntryLevel.Informational, 0);
                    }
                }

                if (!MultipleSelect)
                {
                    // After column 1 is removed the later columns shift down one place. Columns[1]
                    // and Columns[4] are therefore the columns that were at indices 2 and 5 before
                    // the removal.
                    uxGridView_ServiceContracts.Columns.RemoveAt(1);

                    uxGridView_ServiceContracts.Columns[1].Visible = true;
                    uxGridView_ServiceContracts.Columns[4].Visible = true;

                    uxPanel_ServiceContractSearch.Visible = false;
                }
            }

            // Runs on every request, postbacks included, from the values stored in ViewState.
            if (Height != Unit.Empty)
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();

            if (Width != Unit.Empty)
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
        }

        protected void uxButton_ServiceContractSearch_Click(object sender, EventArgs e)
        {
            if (SearchSettingsCookieName != null)
            {
                // Reusing the request's cookie, when present, keeps any other subkeys it carries.
                // Expiry is pushed 30 days from now on each search.
                HttpCookie searchSettingsCookie = Request.Cookies[SearchSettingsCookieName];
                if (searchSettingsCookie == null)
                {
                    searchSettingsCookie = new HttpCookie(SearchSettingsCookieName);
                }

                searchSettingsCookie.Values.Set(SEARCH_COLUMN, uxDropDownList_ServiceContractSearchColumn.SelectedValue);
                searchSettingsCookie.Values.Set(SEARCH_TYPE, uxDropDownListServiceContractSearchType.SelectedValue);
                searchSettingsCookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0); //30 days
                Response.Cookies.Add(searchSettingsCookie);
            }
            else
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
        }

        protected void uxButton_ServiceContractShowAll_Click(object sender, EventArgs e)
        {
            // "*" means "all". Select then adds only the Active filter, and SelectCount counts
            // through GetCount() with no query.
            uxTextBox_ServiceContractSearch.Text = "*";
        }
        
        public void ResetSearchString()
        {
            uxTextBox_ServiceContractSearch.Text = "*";
        }

        protected void uxObjectDataSource_ServiceContracts_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Check for any parameters missing in the inputParameters collection.
            if (!e.InputParameters.Contains("previousSearchFilters"))
            {
                // Passes the list instance stored in ViewState, so Select's rewrite of it is kept
                // for the next search.
                e.InputParameters.Add("previousSearchFilters", this.PreviousSearchFilters);
            }
            if (!e.InputParameters.Contains("customerId"))
            {
                // A missing or empty CustomerId becomes 0. A non-numeric value makes int.Parse
                // throw a FormatException, and CompanyId and EntityType below behave the same way.
                e.InputParameters.Add("customerId", string.IsNullOrEmpty(Request.QueryString["CustomerId"]) ? 0 : int.Parse(Request.QueryString["CustomerId"]));
            }
            if (!e.InputParameters.Contains("companyId"))
            {
                e.InputParameters.Add("companyId", string.IsNullOrEmpty(Request.QueryString["CompanyId"]) ? 0 : int.Parse(Request.QueryString["CompanyId"]));
            }
            if (!e.InputParameters.Contains("assetIds"))
            {
                e.InputParameters.Add("assetIds", string.IsNullOrEmpty(Request.QueryString["AssetIds"]) ? string.Empty : Request.QueryString["AssetIds"]);
            }
            if (!e.InputParameters.Contains("entityType"))
            {
                e.InputParameters.Add("entityType", string.IsNullOrEmpty(Request.QueryString["EntityType"]) ? (EntityTypes)EntityTypes.Unknown : (EntityTypes)int.Parse(Request.QueryString["EntityType"]));
            }
            if (!e.InputParameters.Contains("multipleSelect"))
            {
                e.InputParameters.Add("multipleSelect", MultipleSelect);
            }
        }

        protected void uxGridView_ServiceContracts_DataBound(object sender, EventArgs e)
        {
            // Re-evaluated after each bind, because whether "search within results" makes sense
            // depends on the rows just loaded.
            HandleSearchWithinState();
        }

        /// <summary>
        /// Data source select method. In multiple-select mode empty search text returns an empty
        /// collection without querying, and "*" returns active contracts with paging and sorting
        /// only. Any other text adds the user's filter, then the previous filters when appendSearch
        /// is set, then the Active filter. Single-select mode ignores the search, paging and sort
        /// arguments and returns GetForWorkItem's contracts.
        /// </summary>
        public static ServiceContractCollection Select(string searchColumn,
                                                       string searchType,
                                                       string searchText,
                                                       string sortExpression,
                                                       int maximumRows,
                                                       int startRowIndex,
                                                       bool appendSearch,
                                                       List<EntityQuery.SearchFilter> previousSearchFilters,
                                                       int customerId,
                                                       int companyId,
                                                       string assetIds,
                                                       EntityTypes entityType,
                                                       bool multipleSelect)
        {
            ServiceContractCollection serviceContracts;
            if (multipleSelect)
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    // The load span is built with false, and then only Name, DurationLabel and
                    // WithinHoursOfOperation are switched on.
                    ServiceContractLoadSpan serviceContractLoadSpan = new ServiceContractLoadSpan(false);
                    serviceContractLoadSpan.Name.Load = true;
                    serviceContractLoadSpan.DurationLabel.Load = true;
                    serviceContractLoadSpan.WithinHoursOfOperation.Load = true;

                    //Create query object
                    EntityQuery serviceContractQuery = new EntityQuery();

                    //Add paging
                    serviceContractQuery.EnablePaging = true;

                    //Add sorting
                    serviceContractQuery.SortExpression = sortExpression;

                    //Add any search filters
                    serviceContractQuery.StartRowIndex = startRowIndex;
                    serviceContractQuery.MaximumRows = maximumRows;
                    if (searchText.Trim() != "*")
                    {
                        // searchType must be an integer string, because it is parsed and cast to
                        // SearchFilterCondition.
                        EntityQuery.SearchFilterCriteria searchFilter = new EntityQuery.SearchFilterCriteria(searchColumn,
                                                                                                       (EntityQuery.SearchFilterCondition)
                                                                                                       int.Parse(searchType),
                                                                                                       searchText);
                        serviceContractQuery.SearchFilters.Add(searchFilter);

                        if (appendSearch)
                        {
                            if (previousSearchFilters.Count > 0)
                                serviceContractQuery.SearchFilters.AddRange(previousSearchFilters);
                        }
                    }
                    //Always add an 'Active' filter
                    serviceContractQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Type",
                                                                                           EntityQuery.
                                                                                               SearchFilterCondition.
                                                                                               Is,
                                                                                           ServiceContractStatusTypes.Active));

                    //Run search
                    serviceContracts = ServiceContractCollectionService.Get(serviceContractQuery,
                                                                            serviceContractLoadSpan);

                    // Replaces the caller's list in place with exactly this query's filters, the
                    // Active filter included, so the next appended search builds on them. After a
                    // "*" search the list holds only the Active filter.
                    previousSearchFilters.Clear();
                    previousSearchFilters.AddRange(serviceContractQuery.SearchFilters);
                }
                else
                    serviceContracts = new ServiceContractCollection();
            }
            else
            {
                serviceContracts = ServiceContractCollectionService.GetForWorkItem(new Customer(customerId),
                                                                                   new Company(companyId),
                                                                                   assetIds, entityType);
            }

            return serviceContracts;
        }

        /// <summary>
        /// Data source count method, taking the same arguments as Select. "*" counts through
        /// GetCount() with no query, and empty text counts 0. With appendSearch set, the count
        /// query holds the previous filters plus Active and not a new filter built from the
        /// arguments. Without appendSearch it holds the new filter plus Active. Single-select mode
        /// counts GetForWorkItem's results with LINQ Count().
        /// </summary>
        public static int SelectCount(string searchColumn, 
                                    string searchType, 
                                    string searchText, 
                                    bool appendSearch, 
                                    List<EntityQuery.SearchFilter> previousSearchFilters,
                                    int customerId,
                                    int companyId,
                                    string assetIds,
                                    EntityTypes entityType,
                                    bool multipleSelect)
        {
            int count = 0;
            if (multipleSelect)
            {
                if (!string.IsNullOrEmpty(searchText))
                {
                    if (searchText.Trim() == "*")
                    {
                        count = ServiceContractCollectionService.GetCount();
                    }
                    else
                    {
                        //Create query object
                        EntityQuery serviceContractQuery = new EntityQuery();

                        if (appendSearch)
                        {
                            if (previousSearchFilters.Count > 0)
                                serviceContractQuery.SearchFilters.AddRange(previousSearchFilters);
                        }
                        else
                        {
                            //Add any search filters
                            EntityQuery.SearchFilterCriteria searchFilter = new EntityQuery.SearchFilterCriteria(searchColumn,
                                                                                                           (EntityQuery.
                                                                                                            SearchFilterCondition
                                                                                                            )
                                                                                                           int.Parse(searchType),
                                                                                                           searchText);
                            serviceContractQuery.SearchFilters.Add(searchFilter);
                        }

                        //Always add an 'Active' filter
                        serviceContractQuery.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Type",
                                                                                               EntityQuery.
                                                                                                   SearchFilterCondition.
                                                                                                   Is,
                                                                                               ServiceContractStatusTypes.Active));

                        count = ServiceContractCollectionService.GetCount(serviceContractQuery);
                    }
                }
                else
                    count = 0;
            }
            else
            {
                count =
                    ServiceContractCollectionService.GetForWorkItem(new Customer(customerId), new Company(companyId),
                                                                    assetIds, entityType).Count();
            }
            
            return count;
        }
        #endregion

        /// <summary>
        /// Reset to true on each request. PerformSearch clears it to skip the cookie load on the
        /// first load.
        /// </summary>
        private bool loadSettingsFromCookie = true;

        private void HandleSearchWithinState()
        {
            // "Search within results" is offered only when a real search, meaning text that is
            // neither empty nor "*", returned rows.
            if (uxTextBox_ServiceContractSearch.Text != "*" &&
                !string.IsNullOrEmpty(uxTextBox_ServiceContractSearch.Text) &&
                uxGridView_ServiceContracts.Rows.Count > 0)
            {
                uxCheckBox_SearchWithinResults.Enabled = true;
            }
            else
            {
                // Otherwise the stored filters are dropped and the checkbox is unchecked and
                // disabled, so the next search starts from scratch.
                this.PreviousSearchFilters = null;
                uxCheckBox_SearchWithinResults.Checked =
                    uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }

        protected void uxGridView_ServiceContracts_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Only single-select data rows whose cell 1 holds a control get a return link. That
            // control must be a HyperLink, or the cast throws.
            if (!this.MultipleSelect &&
                e.Row.RowType == DataControlRowType.DataRow &&
                e.Row.Cells[1].Controls.Count > 0)
            {
                // Reads the "Identifier" data key, so the grid's DataKeyNames must include it.
                int serviceContractId = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
                HyperLink uxHyperLink = (HyperLink)e.Row.Cells[1].Controls[0];
                // For ID 17 this gives "javascript:returnServiceContract(17); window.close();",
                // which hands the choice to the opening window and closes the popup.
                uxHyperLink.NavigateUrl = string.Format("javascript:returnServiceContract({0}); window.close();", serviceContractId);
            }
        }

        /// <summary>
        /// Sets the search text and, when given, the column and condition.
        /// </summary>
        public void PerformSearch(string searchColumn, string searchType, string searchText)
        {
            try
            {
                uxTextBox_ServiceContractSearch.Text = searchText;
                if (!string.IsNullOrEmpty(searchColumn)) 
                {
                    uxDropDownList_ServiceContractSearchColumn.ClearSelection();
                    uxDropDownList_ServiceContractSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                }
                if (!string.IsNullOrEmpty(searchType))
                {
                    uxDropDownListServiceContractSearchType.ClearSelection();
                    uxDropDownListServiceContractSearchType.Items.FindByValue(searchType).Selected = true;
                }
                // This is the last step, so it runs only if the dropdown lookups succeeded. A
                // value missing from a list throws, the catch logs it, and the cookie settings can
                // still override on first load.
                loadSettingsFromCookie = false;
            }
            catch (Exception exception)
            {
                NameValueCollection nvc = new NameValueCollection();
                nvc.Add("Exception:", exception.ToString());
                LoggingManager.Publish(string.Format("Unable to perform search on {0}.", searchColumn),
                    nvc, LogEntryLevel.Informational, 0);
            }
        }
    }
}
