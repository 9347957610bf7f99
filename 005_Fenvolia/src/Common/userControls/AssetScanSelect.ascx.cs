/*
 * Shows a searchable grid of scans, either dynamic scans or inventory scan history, and raises
 * ScanSelected with the chosen scan's key and its kind. Page_Load fills the filter drop-down from
 * inputs the host stores in ViewState: the incident number, the asset guids and the inventory scan
 * identifier. On each bind the ObjectDataSource calls Selecting, which passes this instance,
 * LastSearch and PreviousSearchFilters into the static SelectScans. Dynamic filters are run
 * through an EntityQuery of search filters, and inventory filters through a where-clause string.
 * After each bind, HandleSearchWithinState records the current search so that the next search can
 * be narrowed within it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cAsset.Data.Proxy;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Collections;
using Fenvolia.Web.UI.WebControls;
using SearchFilter = Fenvolia.cSupport.EntityQuery.SearchFilter;
using SearchFilterCriteria = Fenvolia.cSupport.EntityQuery.SearchFilterCriteria;
using SearchFilterCondition = Fenvolia.cSupport.EntityQuery.SearchFilterCondition;

namespace Fenvolia.Common.userControls
{
    /// <summary>
    /// Keeps all of its state in ViewState, so the host must set the input properties before the
    /// first load for Page_Load to offer the associated filters.
    /// </summary>
    public class AssetScanSelect : System.Web.UI.UserControl
    {
        #region Controls

        protected UpdatePanel uxUpdatePanel_AssetScanSelect;
        protected DropDownList uxDropDownList_ScanFilterType;
        protected Panel uxPanel_ScanSearch;
        protected DropDownList uxDropDownList_ScanSearchColumn;
        protected DropDownList uxDropDownListScanSearchType;
        protected TextBox uxTextBox_ScanSearch;
        protected Button uxButton_ScanSearch;
        protected Button uxButton_ScanShowAll;
        protected CheckBox uxCheckBox_SearchWithinResults;
        protected HtmlGenericControl GridViewWrapper;
        protected FenvoliaGridView uxGridView_Scans;
        /// <summary>
        /// Written only by the LastSearch setter, so it always mirrors the ViewState copy of the
        /// last where clause.
        /// </summary>
        protected HiddenField uxHiddenField_LastSearch;
        protected ObjectDataSource uxObjectDataSource_Scans;

        #endregion Controls

        #region Events

        /// <summary>
        /// Raised from the grid's selection handler; subscribers receive the selected row's data
        /// key and whether an inventory filter was active.
        /// </summary>
        public event AssetScanSelectHandler ScanSelected;

        protected virtual void OnScanSelected(AssetScanSelectEventArgs e)
        {
            if (ScanSelected != null)
                ScanSelected(this, e);
        }

        #endregion Events

        #region Enums

        /// <summary>
        /// These numbers are stored as the filter drop-down's item values and parsed back with
        /// int.Parse, so changing them changes the values posted by existing pages.
        /// </summary>
        public enum ScanFilters
        {
            AllInventory = 1,
            AssociatedInventory = 2,
            AllDynamic = 3,
            AssociatedDynamic = 4
        }

        #endregion Enums

        #region Properties

        /// <summary>
        /// This is the ViewState key that holds the cookie name, not a cookie name itself.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.ScanSearchSettingsCookieName";
        /// <summary>
        /// Sub-key inside the settings cookie, written by the search button handler.
        /// </summary>
        private const string SEARCH_TYPE = "ScanSearchType";
        private const string SEARCH_COLUMN = "ScanSearchColumn";

        /// <summary>
        /// Each property below uses its own ViewState key so the values don't overwrite one
        /// another.
        /// </summary>
        private const string InventoryScanIdentifierKey = "AssetScanSelect_InventoryScanIdentifier";
        private const string DynamicScanIdentifierKey = "AssetScanSelect_DynamicScanIdentifier";
        private const string IncidentNumberKey = "AssetScanSelect_IncidentNumber";
        private const string AssetGuidsrKey = "AssetScanSelect_AssetGuids";
        private const string LastSearchKey = "AssetScanSelect_LastSearch";
        
        /// <summary>
        /// Returns 0 when unset; a value above 0 makes Page_Load offer the associated inventory
        /// filter and makes SelectInventoryScans look up history for this scan rather than for the
        /// asset guids.
        /// </summary>
        public int InventoryScanIdentifier
        {
            get
            {
                if (ViewState[InventoryScanIdentifierKey] != null)
                {
                    return (int) ViewState[InventoryScanIdentifierKey];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState[InventoryScanIdentifierKey] = value;
            }
        }

        /// <summary>
        /// Returns 0 when unset; SelectDynamicScans removes a scan built from this identifier from
        /// every dynamic result.
        /// </summary>
        public int DynamicScanIdentifier
        {
            get
            {
                if (ViewState[DynamicScanIdentifierKey] != null)
                {
                    return (int)ViewState[DynamicScanIdentifierKey];
                }
                else
                {
                    return 0;
                }
            }
            set
            {
                ViewState[DynamicScanIdentifierKey] = value;
            }
        }

        public string IncidentNumber
        {
            get
            {
                // The type test also covers the unset case, because a missing entry is null and is
                // not a string.
                if (ViewState[IncidentNumberKey] is string)
                {
                    return ViewState[IncidentNumberKey].ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                ViewState[IncidentNumberKey] = value;
            }
        }

        /// <summary>
        /// The getter stores a new empty list on first read, so items the host adds to the returned
        /// list are kept in ViewState across postbacks.
        /// </summary>
        public List<Guid> AssetGuids
        {
            get
            {
                if (ViewState[AssetGuidsrKey] is List<Guid>)
                {
                    return (List<Guid>)ViewState[AssetGuidsrKey];
                }
                else
                {
                    List<Guid> assetGuids = new List<Guid>();
                    ViewState[AssetGuidsrKey] = assetGuids;
                    return assetGuids;
                }
            }
            set
            {
                ViewState[AssetGuidsrKey] = value;
            }
        }

        /// <summary>
        /// Must be set before the search button is clicked, because the click handler throws when
        /// it is null.
        /// </summary>
        public string SearchSettingsCookieName
        {
            get { return ViewState[SEARCH_SETTINGS_KEY] as string; }
            set { ViewState[SEARCH_SETTINGS_KEY] = value; }
        }

        /// <summary>
        /// Holds the where clause of the last inventory search; when search-within is active,
        /// GetWhereClause joins it with AND in front of the next clause.
        /// </summary>
        private string LastSearch
        {
            get { return ViewState[LastSearchKey] as string ?? string.Empty; }
            set
            {
                ViewState[LastSearchKey] = value;
                // Copying the value to the hidden field keeps the rendered page in step with
                // ViewState on every assignment.
                this.uxHiddenField_LastSearch.Value = value;
            }
        }

        /// <summary>
        /// Caches the list for the request so that Selecting hands SelectScans the same instance
        /// that ViewState holds, and SelectScans' in-place edits are saved.
        /// </summary>
        private List<SearchFilter> _previousSearchFilters;

        public List<SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    if (ViewState["PreviousSearchFilters"] is List<SearchFilter>)
                    {
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<SearchFilter>;
                    }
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
                // Assigning null stores null; the next get then creates and stores a fresh empty
                // list, which is how the handlers reset search-within.
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

        #endregion Properties

        #region Event Handlers

        #region Page_Load

        /// <summary>
        /// Handles the Load event of the Page control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The filter items are built only on the first load; on postback ViewState restores
            // them along with the selection.
            if (!IsPostBack)
            {
                ListItem item;

                // The associated dynamic option is offered, and preselected, only when an incident
                // number or at least one asset guid was supplied.
                if (!string.IsNullOrEmpty(IncidentNumber) || AssetGuids.Count > 0)
                {
                    item = new ListItem(
                        "Associated Dynamic Scans",
                        ((int)ScanFilters.AssociatedDynamic).ToString());
                    item.Selected = true;
                    this.uxDropDownList_ScanFilterType.Items.Add(item);
                }

                item = new ListItem(
                    "All Dynamic Scans",
                    ((int)ScanFilters.AllDynamic).ToString());

                // If no associated option was added, All Dynamic becomes the default. For example,
                // with no incident and no guids the list starts with All Dynamic selected,
                // followed by the inventory options.
                if (this.uxDropDownList_ScanFilterType.Items.Count == 0)
                {
                    item.Selected = true;
                }                    

                this.uxDropDownList_ScanFilterType.Items.Add(item);

                // page is launch either from inventory or from incident card
                bool hasInventoryScans = InventoryScanIdentifier > 0;
                
                // page is launched from an asset card
                if (!hasInventoryScans)
                {
                    // Without an inventory scan identifier, the asset guids are checked for linked
                    // inventory assets to decide whether the associated inventory option makes
                    // sense.
                    var assetLoadSpan = new AssetLoadSpan(false);
                    AssetCollection inventoryAssets =
                        AssetCollectionService.GetAssetsWithAssociatedInventoryAssets(assetLoadSpan, AssetGuids);

                    hasInventoryScans = inventoryAssets.Count > 0;
                }

                if (hasInventoryScans)
                {
                    item = new ListItem(
                        "Associated Inventory Scans",
                        ((int)ScanFilters.AssociatedInventory).ToString());
                    this.uxDropDownList_ScanFilterType.Items.Add(item);
                }
                // All Inventory is always added last, whatever the inputs.
                item = new ListItem(
                    "All Inventory Scans",
                    ((int)ScanFilters.AllInventory).ToString()); this.uxDropDownList_ScanFilterType.Items.Add(item);
            }
        }

        #endregion Page_Load

        /// <summary>
        /// Switching between dynamic and inventory modes rewrites the search-column list. Inventory
        /// mode removes Title and sets Machine Name's value to CSS.VALUE, and dynamic mode puts
        /// Title back first and sets Machine Name's value back to MachineName.
        /// </summary>
        protected void uxDropDownList_ScanFilterType_SelectedIndexChanged(
            object sender,
            EventArgs e)
        {
            var switchValue = (ScanFilters)int.Parse(this.uxDropDownList_ScanFilterType.SelectedValue);
            ListItem filterOption1 = null;
            ListItem filterOption2 = null;

            switch (switchValue)
            {
                case ScanFilters.AssociatedInventory:
                case ScanFilters.AllInventory:
                    filterOption1 = this.uxDropDownList_ScanSearchColumn.Items.FindByValue("Title");

                    // Whether Title is present shows which mode the list is in, so the edit and
                    // the reset of search-within state happen only on a real mode change, not when
                    // moving between the two inventory filters.
                    if (filterOption1 != null)
                    {
                        this.uxDropDownList_ScanSearchColumn.ClearSelection();
                        this.uxDropDownList_ScanSearchColumn.Items.Remove(filterOption1);
                        // Title may have been the selected column, so the first remaining item is
                        // selected explicitly.
                        this.uxDropDownList_ScanSearchColumn.SelectedIndex = 0;

                        filterOption2 = this.uxDropDownList_ScanSearchColumn.Items.FindByText("Machine Name");

                        filterOption2.Value = "CSS.VALUE";

                        // Need to clear these properties so 'searchwithin' results are negated
                        this.PreviousSearchFilters = null;
                        this.LastSearch = string.Empty;
                    }
                    break;
                case ScanFilters.AssociatedDynamic:
                case ScanFilters.AllDynamic:
                    filterOption1 = this.uxDropDownList_ScanSearchColumn.Items.FindByValue("Title");

                    if (filterOption1 == null)
                    {
                        this.uxDropDownList_ScanSearchColumn.ClearSelection();
                        filterOption1 = new ListItem("Title", "Title");
                        filterOption1.Selected = true;

                        // Title goes back at index 0 and is selected, so the dynamic layout starts
                        // with Title chosen as the search column.
                        this.uxDropDownList_ScanSearchColumn.Items.Insert(0, filterOption1);

                        filterOption2 = this.uxDropDownList_ScanSearchColumn.Items.FindByText("Machine Name");

                        filterOption2.Value = "MachineName";

                        // Need to clear these properties so 'searchwithin' results are negated
                        this.PreviousSearchFilters = null;
                        this.LastSearch = string.Empty;
                    }
                    break;
            }

            // Rebind data, will cause the object data source "Selecting"
            // event to get fired, and thus, the search filter drop-down needs
            // to be set prior to invoking this databind.
            this.uxGridView_Scans.DataBind();
        }

        protected void uxGridView_Scans_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool isInventoryScan = false;
            // Only the two inventory filters mark the selection as an inventory scan; the
            // identifier comes from the selected row's data key, cast to int.
            ScanFilters switchValue = (ScanFilters)int.Parse(this.uxDropDownList_ScanFilterType.SelectedValue);

            if (switchValue == ScanFilters.AllInventory ||
                switchValue == ScanFilters.AssociatedInventory)
            {
                isInventoryScan = true;
            }

            AssetScanSelectEventArgs newEventArgs = new AssetScanSelectEventArgs(
                (int)this.uxGridView_Scans.SelectedDataKey.Value,
                isInventoryScan);
            
            this.OnScanSelected(newEventArgs);

            // Clears the selection after the event is raised, so the grid shows no selected row.
            this.uxGridView_Scans.SelectedIndex = -1;
        }

        /// <summary>
        /// Runs after every grid bind and decides whether the current search can be narrowed by the
        /// next one.
        /// </summary>
        private void HandleSearchWithinState()
        {
            // If user has unchecked the search within checkbox.
            // Clear the data that could have been used to determine the search.
            if (this.uxCheckBox_SearchWithinResults.Checked == false &&
                this.uxCheckBox_SearchWithinResults.Enabled == true)
            {
                this.LastSearch = string.Empty;
            }

            // Only a real search (not empty, not "*") that returned rows enables search-within.
            // For a contains-style search for "O'Ne*" on Title with no earlier clause, LastSearch
            // becomes Title LIKE '%O''Ne%'.
            if (this.uxTextBox_ScanSearch.Text != "*" &&
                !string.IsNullOrEmpty(this.uxTextBox_ScanSearch.Text) &&
                this.uxGridView_Scans.Rows.Count > 0)
            {
                this.uxCheckBox_SearchWithinResults.Enabled = true;
                this.LastSearch =
                    this.GetWhereClause(
                        this.uxTextBox_ScanSearch.Text,
                        this.uxDropDownListScanSearchType.SelectedValue,
                        this.uxDropDownList_ScanSearchColumn.SelectedValue);
            }
            else
            {
                // Anything else, including Show All or an empty result, resets the saved filters
                // and the clause and disables the checkbox.
                this.PreviousSearchFilters = null;
                this.LastSearch = string.Empty;
                this.uxCheckBox_SearchWithinResults.Checked = false;
                this.uxCheckBox_SearchWithinResults.Enabled = false;
            }

        }

        /// <summary>
        /// Instance version: it reads LastSearch directly and always puts it in front, so the
        /// caller clears LastSearch first when it should not apply.
        /// </summary>
        private string GetWhereClause(
            string searchText,
            string searchType,
            string searchColumn)
        {
            StringBuilder where = new StringBuilder();
            if (this.LastSearch.Length > 0)
            {
                where.AppendFormat("{0} AND ", this.LastSearch);
            }

            searchText = searchText.Trim();

            where.Append(searchColumn);

            // searchType is one-based against SelectCustomerSearchOption, so one is subtracted; a
            // value that matches no case leaves only the column name, and non-numeric text makes
            // int.Parse throw.
            switch ((SelectCustomerSearchOption)(int.Parse(searchType) - 1))
            {
                case SelectCustomerSearchOption.Contains:
                    where.Append(" LIKE '%");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("%'");
                    break;
                case SelectCustomerSearchOption.StartsWith:
                    where.Append(" LIKE '");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("%'");
                    break;
                case SelectCustomerSearchOption.EndsWith:
                    where.Append(" LIKE '%");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("'");
                    break;
                case SelectCustomerSearchOption.Is:
                    where.Append(" = '");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("'");
                    break;

            }
            return where.ToString();

        }

        protected void uxGridView_Scans_DataBound(object sender, EventArgs e)
        {
            this.HandleSearchWithinState();
        }

        #endregion Event Handlers

        #region Object data source functions

        /// <summary>
        /// Passing the control lets the static SelectScans read the drop-down and the ViewState
        /// properties of this instance.
        /// </summary>
        protected void Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("instance", this);
            // The indexer overwrites any existing value, so the clause from the latest bind is
            // always the one passed.
            e.InputParameters["previousSearch"] = this.LastSearch;
            // The guard avoids adding a key the parameter collection already holds, since Add
            // fails on a duplicate key.
            if (!e.InputParameters.Contains("previousSearchFilters"))
            {
                e.InputParameters.Add("previousSearchFilters", this.PreviousSearchFilters);
            }
        }

        /// <summary>
        /// Called by the ObjectDataSource with the parameters filled in by Selecting; the filter
        /// drop-down decides whether dynamic scans or inventory history are returned.
        /// </summary>
        public static IList SelectScans(
            string searchColumn,
            string searchType,
            string searchText,
            string sortExpression,
            bool appendSearch,
            AssetScanSelect instance,
            List<SearchFilter> previousSearchFilters,
            string previousSearch)
        {
            EntityQuery entityQuery = new EntityQuery();
            // Null or empty search text means no search has run: the query gets no filters and
            // previousSearchFilters is left unchanged.
            if (searchText != null &&
                searchText != string.Empty)
            {
                entityQuery.SortExpression = sortExpression;
                // "*" means show all, so no criterion is added, but the saved filter list is still
                // cleared below and search-within starts over.
                if (searchText.Trim() != "*")
                {
                    // Here searchType is cast directly to SearchFilterCondition, without the
                    // minus-one offset that the where-clause builders use.
                    SearchFilterCriteria criteria = new SearchFilterCriteria(
                        searchColumn,
                        (SearchFilterCondition)int.Parse(searchType),
                        searchText);

                    entityQuery.SearchFilters.Add(criteria);

                    // With search-within, the previous filters follow the new criterion. A search
                    // for "ab" followed by a search within for "cd" leaves [cd, ab] in the query.
                    if ((appendSearch && previousSearchFilters.Count > 0))
                    {
                        entityQuery.SearchFilters.AddRange(previousSearchFilters);
                    }
                }
                // previousSearchFilters is the same list that PreviousSearchFilters keeps in
                // ViewState, so replacing its contents in place saves them for the next search.
                previousSearchFilters.Clear();
                previousSearchFilters.AddRange(entityQuery.SearchFilters);
            }

            string whereClause = string.Empty;

            ScanFilters switchValue =
                (ScanFilters)int.Parse(instance.uxDropDownList_ScanFilterType.SelectedValue);

            // Dynamic filters use the entity query built above, inventory filters use a where
            // clause built from the raw text, and an unknown value returns null.
            switch (switchValue)
            {
                case ScanFilters.AllDynamic:
                    return SelectDynamicScans(sortExpression, instance, ScanFilters.AllDynamic, entityQuery);
                case ScanFilters.AssociatedDynamic:
                    return SelectDynamicScans(sortExpression, instance, ScanFilters.AssociatedDynamic, entityQuery);
                case ScanFilters.AllInventory:
                    // Build proper where clause based on search criteria.
                    whereClause = GetWhereClause(
                        searchColumn,
                        searchType,
                        searchText,
                        appendSearch,
                        previousSearch);
                    return SelectInventoryScans(sortExpression, instance, ScanFilters.AllInventory, whereClause);
                case ScanFilters.AssociatedInventory:
                    // Build proper where clause based on search criteria.
                    whereClause = GetWhereClause(
                        searchColumn,
                        searchType,
                        searchText,
                        appendSearch,
                        previousSearch);
                    return SelectInventoryScans(sortExpression, instance, ScanFilters.AssociatedInventory, whereClause);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Loads only Title, ScanDate and MachineName for each scan, which are the fields the grid
        /// and its filters use.
        /// </summary>
        public static DynamicScanCollection SelectDynamicScans(
            string sortExpression,
            AssetScanSelect instance,
            ScanFilters filter,
            EntityQuery entityQuery)
        {
            DynamicScanCollection scanCollection = new DynamicScanCollection();

            DynamicScanLoadSpan loadSpan = new DynamicScanLoadSpan();
            loadSpan.Title.Load = true;
            loadSpan.ScanDate.Load = true;
            loadSpan.MachineName.Load = true;

            switch (filter)
            {
                case ScanFilters.AllDynamic:
                    scanCollection = DynamicScanCollectionService.Get(
                        entityQuery,
                        loadSpan);
                    break;
                case ScanFilters.AssociatedDynamic:
                    scanCollection = DynamicScanCollectionService.GetAttached(
                        loadSpan,
                        instance.IncidentNumber,
                        instance.AssetGuids,
                        entityQuery);
                    break;
            }

            // The scan built from DynamicScanIdentifier is removed before sorting, so the excluded
            // scan never shows in either dynamic filter.
            scanCollection.Remove(new DynamicScan(instance.DynamicScanIdentifier));

            // A null or empty sort expression keeps the order returned by the service.
            if (!string.IsNullOrEmpty(sortExpression))
            {
                scanCollection.Sort(sortExpression);
            }

            return scanCollection;
        }

        /// <summary>
        /// For the associated filter, a positive InventoryScanIdentifier takes priority over the
        /// asset guids; with guids, the history of each linked inventory asset is joined in asset
        /// order until the sort below.
        /// </summary>
        public static List<InventoryScanHistory> SelectInventoryScans(string sortExpression, AssetScanSelect instance, ScanFilters filter, string whereClause)
        {
            List<InventoryScanHistory> scanCollection = new List<InventoryScanHistory>();

            switch (filter)
            {
                case ScanFilters.AllInventory:
                    using (InventoryScanProxyService service = new InventoryScanProxyService())
                    {
                        scanCollection = service.GetAllHistoricalScans(whereClause);
                    }
                    break;
                case ScanFilters.AssociatedInventory:
                    using (InventoryScanProxyService service = new InventoryScanProxyService())
                    {
                        var scan = service.GetHistoricalScan(
                            instance.InventoryScanIdentifier,
                            false);

                        if (instance.InventoryScanIdentifier > 0)
                            scanCollection = service.GetHistoryForScan(
                                scan.InventoryScanIdentifier,
                                whereClause);
                        else if (instance.AssetGuids.Count > 0)
                        {
                            var assetLoadSpan = new AssetLoadSpan(false);
                            assetLoadSpan.InventoryAssetID.Load = true;

                            AssetCollection inventoryAssets =
                                AssetCollectionService.GetAssetsWithAssociatedInventoryAssets(
                                    assetLoadSpan,
                                    instance.AssetGuids);

                            foreach (Asset asset in inventoryAssets)
                            {

                                scanCollection.AddRange(service.GetHistoryForScan(
                                    asset.InventoryAssetID,
                                    whereClause));
                            }
                        }
                    }
                    break;
            }

            if (sortExpression != string.Empty)
            {
                // Have to convert criteria to values supported by the comparer
                // for performance/effeciency reasons
                GenericComparer<InventoryScanHistory>.SortDirection sortDirection =
                    GenericComparer<InventoryScanHistory>.SortDirection.Ascending;

                // The expression takes the form "Column" or "Column DESC". For "ScanDate DESC" the
                // direction is descending and the column passed to the comparer is "ScanDate".
                if (sortExpression.Contains(" DESC"))
                {
                    sortDirection = GenericComparer<InventoryScanHistory>.SortDirection.Descending;
                }

                // Remove the sort direction information from the column name.
                string[] sortArray = sortExpression.Split(' ');
                string columnName = sortArray[0];

                scanCollection.Sort(
                    new GenericComparer<InventoryScanHistory>(
                        sortDirection,
                        columnName));
            }
            return scanCollection;
        }

        /// <summary>
        /// Static version used by SelectScans: it prefixes the previous clause only when
        /// appendSearch is set, and returns an empty clause for empty text so the history is not
        /// filtered.
        /// </summary>
        private static string GetWhereClause(string searchColumn, string searchType, string searchText, bool appendSearch, string previousSearch)
        {
            if (string.IsNullOrEmpty(searchText))
            {
                return string.Empty;
            }

            StringBuilder where = new StringBuilder();
            if ((appendSearch && !string.IsNullOrEmpty(previousSearch)))
            {
                where.AppendFormat("{0} AND ", previousSearch);
            }

            // A "*" search becomes an empty literal after stripping; with the contains option this
            // gives a pattern of '%%'.
            searchText = searchText.Trim();

            where.Append(searchColumn);

            // Same mapping as the instance version: searchType is one-based against
            // SelectCustomerSearchOption.
            switch ((SelectCustomerSearchOption)(int.Parse(searchType) - 1))
            {
                case SelectCustomerSearchOption.Contains:
                    where.Append(" LIKE '%");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("%'");
                    break;
                case SelectCustomerSearchOption.StartsWith:
                    where.Append(" LIKE '");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("%'");
                    break;
                case SelectCustomerSearchOption.EndsWith:
                    where.Append(" LIKE '%");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("'");
                    break;
                case SelectCustomerSearchOption.Is:
                    where.Append(" = '");
                    where.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    where.Append("'");
                    break;

            }
            return where.ToString();

        }

        #endregion Object data source functions

        #region Property handlers

        /// <summary>
        /// Only stores the selected column and search type in the settings cookie; this handler
        /// does not bind the grid.
        /// </summary>
        protected void uxButton_ScanSearch_Click(object sender, EventArgs e)
        {
            // Save settings to cookie if needed.
            if (SearchSettingsCookieName != null)
            {
                HttpCookie searchSettingsCookie = Request.Cookies[SearchSettingsCookieName];

                // The cookie from the request is reused when present, so any other values it holds
                // are sent back with the update.
                if (searchSettingsCookie == null)
                {
                    searchSettingsCookie = new HttpCookie(SearchSettingsCookieName);
                }

                searchSettingsCookie.Values.Set(SEARCH_COLUMN, this.uxDropDownList_ScanSearchColumn.SelectedValue);
                searchSettingsCookie.Values.Set(SEARCH_TYPE, this.uxDropDownListScanSearchType.SelectedValue);
                // The cookie expires thirty days from the server's local time.
                searchSettingsCookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                Response.Cookies.Add(searchSettingsCookie);
            }
            else
            {
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }
        }

        protected void uxButton_ScanShowAll_Click(object sender, EventArgs e)
        {
            // "*" is treated as show all both by SelectScans, which then adds no criterion, and by
            // HandleSearchWithinState, which then resets search-within.
            this.uxTextBox_ScanSearch.Text = "*";
        }

        #endregion Property handlers
    }

    /// <summary>
    /// Carries the selected scan's identifier and whether it came from inventory history, so a
    /// handler can tell which kind of identifier it received.
    /// </summary>
    public class AssetScanSelectEventArgs : EventArgs
    {
        private int _selectedScanIdentifier;
        private bool _isInventoryScan;

        public AssetScanSelectEventArgs(int scanIdentifier, bool isInventoryScan)
            : base()
        {            
            _selectedScanIdentifier = scanIdentifier;
            _isInventoryScan = isInventoryScan;
        }

        public int SelectedScanIdentifier
        {
            get { return this._selectedScanIdentifier; }
        }

        public bool IsInventoryScan
        {
            get { return this._isInventoryScan; }
        }
    }
}
