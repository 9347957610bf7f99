/*
 * Backs an asset picker control with a search form, a result grid and hidden fields that carry
 * search options across postbacks. Page_Load restores the saved search column and type from a
 * cookie, changes the grid columns for single select or license, and binds the grid when DoSearch
 * is set. The static Select and SearchAssets pair turns string parameters into a WHERE clause and
 * returns the sorted first table of the result. After each bind, HandleSearchWithinState stores
 * the search just run as an encoded criterion in a hidden field, and GetPreviousSearchClause turns
 * those stored criteria back into conditions AND-ed onto the next search. The SelectedAssets and
 * PreSelectedAssets collections are built lazily from the grid's row selector, and the
 * PreSelectedAssets events keep the selector's values in step.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.LoggingManagement;
using System.Text;
using System.Text.RegularExpressions;
using System.Data;
using Config = Fenvolia.cSupport.Data.Proxy.Config;
namespace Fenvolia.cSupport.Web.UI.Common.UserControls {

    // Literals
    public partial class AssetSelect : System.Web.UI.UserControl {
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.SearchSettingsCookieName";
        private const string SEARCH_TYPE = "AssetSearchType";
        private const string SEARCH_COLUMN = "AssetSearchColumn";
        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";
        private const string HEIGHT_KEY = "AssetSelectHeight";
        private const string WIDTH_KEY = "AssetSelectWidth";
        /// <summary>
        /// A column name must be one identifier or two joined by a dot, such as NAME or asset.NAME.
        /// Any other value makes the search return null instead of being written into the WHERE
        /// clause.
        /// </summary>
        private static readonly Regex ColumnNamePattern = new Regex(@"^[A-Za-z_][A-Za-z0-9_]*(\.[A-Za-z_][A-Za-z0-9_]*)?$");

        // Fields
        private AssetCollectionContainerType _containerType = AssetCollectionContainerType.Null;
        /// <summary>
        /// Each asset loaded into the selection collections is counted against this work item
        /// unless IsNew is true, so set it before reading those collections.
        /// </summary>
        private IWorkItem _workItem = new Incident();
        /// <summary>
        /// These two fields cache the collections for the life of this control instance. The first
        /// read builds them, and later reads return the same object.
        /// </summary>
        private AssetCollection _selectedAssets;
        private AssetCollection _preSelectedAssets;
        /// <summary>
        /// This flag is held only in memory and isn't kept across postbacks. Page_Load binds the
        /// grid once while it is true and then resets it.
        /// </summary>
        private bool _doSearch = false;
        private bool _excludeAssetsWithAssociatedConfigurationItems = false;
        private bool _includePCAssetTypesOnly = false;


        // Properties
        public AssetCollectionContainerType ContainerType {
            get { return _containerType; }
            set { _containerType = value; }
        }

        public IWorkItem WorkItem {
            get { return _workItem; }
            set { _workItem = value; }
        }

        public AssetCollection SelectedAssets {
            get {
                // Each value in the row selector is parsed with int.Parse, so a value that isn't a
                // number throws here.
                if (_selectedAssets == null) {
                    _selectedAssets = new AssetCollection();

                    foreach (string item in uxGridView_Assets.RowSelector.SelectedValues) {
                        Asset asset = new Asset(int.Parse(item));
                        // For a work item that isn't new, each asset makes its own service call to
                        // get its item count.
                        if (!WorkItem.IsNew)
                            asset.WorkItemItemCount = Fenvolia.cSupport.Services.AssetService.GetAssetItemCountForWorkItem(WorkItem, asset);
                        _selectedAssets.Add(asset);
                    }

                    // Calling Clear on the returned collection also clears the checked rows in the
                    // grid.
                    _selectedAssets.Cleared += new CollectionClearedDelegate(SelectedAssets_Cleared);
                }
                return _selectedAssets;
            }
        }

        /// <summary>
        /// Works like SelectedAssets, but it reads the row selector's pre-selected values and
        /// subscribes three handlers. Inserting, removing or clearing items in the returned
        /// collection then changes PreSelectedValues to match.
        /// </summary>
        public AssetCollection PreSelectedAssets {
            get {
                if (_preSelectedAssets == null) {
                    _preSelectedAssets = new AssetCollection();

                    foreach (string item in uxGridView_Assets.RowSelector.PreSelectedValues) {
                        Asset asset = new Asset(int.Parse(item));
                        if (!WorkItem.IsNew)
                            asset.WorkItemItemCount = Fenvolia.cSupport.Services.AssetService.GetAssetItemCountForWorkItem(WorkItem, asset);
                        _preSelectedAssets.Add(asset);
                    }

                    _preSelectedAssets.Inserted += new CollectionChangedDelegate(PreSelectedAssets_Inserted);
                    _preSelectedAssets.Removed += new CollectionChangedDelegate(PreSelectedAssets_Removed);
                    _preSelectedAssets.Cleared += new CollectionClearedDelegate(PreSelectedAssets_Cleared);
                }
                return _preSelectedAssets;
            }
        }

        /// <summary>
        /// The cookie name is kept in ViewState, so a value set on the first request stays across
        /// postbacks. The search button throws if it is still null.
        /// </summary>
        public string SearchSettingsCookieName {
            get {
                return this.ViewState[SEARCH_SETTINGS_KEY] as string;
            }
            set {
                this.ViewState[SEARCH_SETTINGS_KEY] = value;
            }
        }

        /// <summary>
        /// When no value is stored, this returns Unit.Empty, and Page_Load then leaves the
        /// wrapper's CSS height unset. Width works the same way.
        /// </summary>
        public System.Web.UI.WebControls.Unit Height {
            get {
                if (this.ViewState[HEIGHT_KEY] == null)
                    return System.Web.UI.WebControls.Unit.Empty;
                return (System.Web.UI.WebControls.Unit)this.ViewState[HEIGHT_KEY];
            }
            set {
                this.ViewState[HEIGHT_KEY] = value;
            }
        }

        public System.Web.UI.WebControls.Unit Width {
            get {
                if (this.ViewState[WIDTH_KEY] == null)
                    return System.Web.UI.WebControls.Unit.Empty;
                return (System.Web.UI.WebControls.Unit)this.ViewState[WIDTH_KEY];
            }
            set {
                this.ViewState[WIDTH_KEY] = value;
            }
        }

        /// <summary>
        /// The value is read back from a hidden field with int.Parse, so reading it before any
        /// value has been set throws when the field is empty. The bool properties below use
        /// bool.Parse in the same way.
        /// </summary>
        public int CustomerId {
            get { return int.Parse(uxHiddenField_CustomerId.Value); }
            set { uxHiddenField_CustomerId.Value = value.ToString(); }
        }

        public int CompanyId {
            get {return int.Parse(uxHiddenField_CompanyId.Value);}
            set { uxHiddenField_CompanyId.Value = value.ToString(); }
        }
        
        public bool DoCustomerSearch {
            get { return bool.Parse(uxHiddenField_CustomerSearch.Value);}
            set { uxHiddenField_CustomerSearch.Value = value.ToString();}
        }

        public bool DoCompanySearch {
            get { return bool.Parse(uxHiddenField_CompanySearch.Value); }
            set { uxHiddenField_CompanySearch.Value = value.ToString(); }
        }

        public bool DoInventorySearch {
            get { return bool.Parse(uxHiddenField_InventorySearch.Value); }
            set { uxHiddenField_InventorySearch.Value = value.ToString(); }
        }

        public bool DoSearch {
            get { return _doSearch; }
            set { _doSearch = value; }
        }

        /// <summary>
        /// Single select is the case where the grid generates no row-selector column. Page_Load
        /// changes the column layout to match.
        /// </summary>
        public bool MultipleSelect {
            get { return uxGridView_Assets.AutoGenerateRowSelector; }
            set { uxGridView_Assets.AutoGenerateRowSelector = value; }
        }

        public bool ExcludeAssetsWithAssociatedConfigurationItems {
            get { return _excludeAssetsWithAssociatedConfigurationItems; }
            set { _excludeAssetsWithAssociatedConfigurationItems = value; }
        }

        public bool IncludePCAssetTypesOnly {
            get { return _includePCAssetTypesOnly; }
            set { _includePCAssetTypesOnly = value; }
        }


        // Methods
        private void SelectedAssets_Cleared() {
            // The grid is passed in so the selector can uncheck the rows it has already rendered.
            uxGridView_Assets.RowSelector.ClearSelectedRows(uxGridView_Assets);
        }

        private void PreSelectedAssets_Removed(int index, object value) {
            Asset asset = value as Asset;
            if (asset != null)
                uxGridView_Assets.RowSelector.PreSelectedValues.Remove(asset.Identifier.ToString());
        }

        private void PreSelectedAssets_Inserted(int index, object value) {
            Asset asset = value as Asset;
            if (asset != null) {
                // The duplicate check means inserting the same asset twice adds its identifier to
                // PreSelectedValues only once.
                if (!uxGridView_Assets.RowSelector.PreSelectedValues.Contains(asset.Identifier.ToString()))
                    uxGridView_Assets.RowSelector.PreSelectedValues.Add(asset.Identifier.ToString());
            }
        }

        private void PreSelectedAssets_Cleared() {
            uxGridView_Assets.RowSelector.PreSelectedValues.Clear();
        }

        // Events   
        protected void Page_Load(object sender, EventArgs e) {
            // The saved settings are restored and the columns changed only on the first request.
            // On postback the controls keep their own state.
            if (!IsPostBack) {
                if (SearchSettingsCookieName != null) {
                    try {
                        HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                        if (cookie != null) {
                            string assetSearchColumn = cookie.Values[SEARCH_COLUMN];
                            string assetSearchType = cookie.Values[SEARCH_TYPE];

                            if (assetSearchColumn != null) {
                                 uxDropDownList_AssetSearchColumn.ClearSelection();
                                // If the saved value is no longer in the list, FindByValue returns
                                // null and this line throws. The catch below then logs a warning
                                // and the page keeps loading.
                                uxDropDownList_AssetSearchColumn.Items.FindByValue(assetSearchColumn).Selected = true;
                            }

                            if (assetSearchType != null){
                                uxDropDownList_AssetSearchType.ClearSelection();
                                uxDropDownList_AssetSearchType.Items.FindByValue(assetSearchType).Selected = true;
                            }
                        }
                    }
                    catch (Exception ex) {
                        NameValueCollection curExceptionContext = new NameValueCollection();
                        curExceptionContext.Add("Exception:", ex.ToString());
                        LoggingManager.Publish(string.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName), curExceptionContext, LogEntryLevel.Warning);
                    }
                }

                // In single select the column at index 1 is removed, so the next column moves to
                // index 1 and is shown. RowDataBound later reads that column's hyperlink.
                if (!MultipleSelect) {
                    uxGridView_Assets.Columns.RemoveAt(1);
                    uxGridView_Assets.Columns[1].Visible = true;
                }

                // Hides five columns. With multiple select they are indexes 4 to 8; in single
                // select, one column was removed above, so the same columns are at indexes 3 to 7.
                if (Config.SysConfig.License.IsAssetManagementOnly) {
                    uxGridView_Assets.Columns[!MultipleSelect ? 3 : 4].Visible =
                    uxGridView_Assets.Columns[!MultipleSelect ? 4 : 5].Visible =
                    uxGridView_Assets.Columns[!MultipleSelect ? 5 : 6].Visible =
                    uxGridView_Assets.Columns[!MultipleSelect ? 6 : 7].Visible =
                    uxGridView_Assets.Columns[!MultipleSelect ? 7 : 8].Visible = false;
                }
            }

            // The size runs on every request, so a Height or Width set on a postback takes effect
            // right away.
            if (Height != System.Web.UI.WebControls.Unit.Empty) {
                uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Height] = Height.ToString();
            }

            if (Width != System.Web.UI.WebControls.Unit.Empty) {
                uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Width] = Width.ToString();
            }
          
            // These values are written as enum and bool strings so that Select can read them back;
            // Boolean.Parse accepts "True" and "False".
            uxHiddenField_ContainerType.Value = ContainerType.ToString();
            uxHiddenField_ExcludeAssetsWithConfigurationItems.Value = ExcludeAssetsWithAssociatedConfigurationItems.ToString();
            uxHiddenField_IncludePCAssetTypesOnly.Value = IncludePCAssetTypesOnly.ToString();

            if (DoSearch) {
                uxGridView_Assets.DataBind();
                // The flag is reset after the bind so that a later load does not bind the grid
                // again unless DoSearch is set again.
                DoSearch = false;
            }
        }


        /// <summary>
        /// The chosen column and type are saved before binding, so the next first-request load
        /// restores them.
        /// </summary>
        protected void uxButton_AssetSearch_Click(object sender, EventArgs e) {
            if (this.SearchSettingsCookieName != null) {
                HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];
                if (cookie == null) {
                    cookie = new HttpCookie(SearchSettingsCookieName);
                }
                cookie.Values.Set(SEARCH_COLUMN, uxDropDownList_AssetSearchColumn.SelectedValue);
                cookie.Values.Set(SEARCH_TYPE, uxDropDownList_AssetSearchType.SelectedValue);
                // The cookie expires 30 days after the last search.
                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                Response.Cookies.Add(cookie);
            }
            else {
                // When no cookie name is set, this throws before the grid is bound, so the search
                // does not run.
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }
            
            uxGridView_Assets.DataBind();
        }

        protected void uxButton_AssetShowAll_Click(object sender, EventArgs e) {
            // "*" is removed from the search text, so a Contains search becomes LIKE '%%', which
            // matches every non-null value in the column. HandleSearchWithinState also treats "*"
            // as no search.
            this.uxTextBox_AssetSearch.Text = "*";
            this.uxGridView_Assets.DataBind();
        }

        /// <summary>
        /// Only the text box is reset; the grid is not bound again here.
        /// </summary>
        public void ResetSearchString() {
            this.uxTextBox_AssetSearch.Text = "*";
        }

        /// <summary>
        /// Returns the first result table's default view, sorted by sortExpression. An empty
        /// DataView comes back when the search text is empty, the search returns null, or the
        /// result has no tables. Bool flags come in as strings and are parsed later.
        /// </summary>
        public static DataView Select(string searchColumn, string searchType, string searchText, string sortExpression,
                   string customerId, string customerSearch, bool appendSearch, string previousSearch
                    , string containerType, string companyId, string companySearch, string excludeAssetsWithConfigurationItems
                    , string includePCAssetTypesOnly, string inventorySearch) {
            DataSet dataSet = null;

            // With no search text there is no query, so an empty text box shows an empty grid
            // rather than every asset.
            if (searchText != null && searchText != string.Empty) {
             
                dataSet = SearchAssets(searchColumn, searchType, searchText, customerId, customerSearch, appendSearch, previousSearch, containerType, companyId, companySearch
                    , excludeAssetsWithConfigurationItems, includePCAssetTypesOnly, inventorySearch);
            }

            if (DataProxyService.DataSetContainsTables(dataSet)) {
                dataSet.Tables[0].DefaultView.Sort = sortExpression;
                return dataSet.Tables[0].DefaultView;
            }
            return new DataView();
        }

        /// <summary>
        /// The clause is built as filters, each ending in " AND ", followed by one final column
        /// condition. For example, excludeAssetsWithConfigurationItems "True", customer 12 with
        /// customer search on, and Contains on asset.NAME with text "a'b%" gives:
        /// ID_CONFIGURATION_ITEM IS NULL AND asset.ID IN ( SELECT ID_ASSET FROM ASSET_OWNERS WHERE
        /// ID_ASSET_OWNERS = 12) AND asset.NAME LIKE '%a''b%'.
        /// </summary>
        private static DataSet SearchAssets(string searchColumn, string searchType, string searchText, string customerId, string customerSearch, 
                    bool appendSearch, string previousSearch, string containerType, string companyId, string companySearch
                    , string excludeAssetsWithConfigurationItems, string includePCAssetTypesOnly, string inventorySearch) {
            StringBuilder whereClause = new StringBuilder();

            // A missing or badly formed column returns null, which Select turns into an empty
            // view.
            if (searchColumn == null || !ColumnNamePattern.IsMatch(searchColumn))
                return null;

            // Each flag string must be "True" or "False" in any letter case. Any other value makes
            // Boolean.Parse throw.
            if (Boolean.Parse(excludeAssetsWithConfigurationItems))
                whereClause.Append("ID_CONFIGURATION_ITEM IS NULL AND ");

            if (Boolean.Parse(includePCAssetTypesOnly))
                whereClause.Append("type.IS_PC_ASSET = 1 AND ");

            // Earlier criteria are added only when appending is asked for. If any stored criterion
            // can't be rebuilt, the whole search returns null rather than running without it.
            if (appendSearch && !string.IsNullOrEmpty(previousSearch)) {
                string previousClause = GetPreviousSearchClause(previousSearch);
                if (previousClause == null)
                    return null;
                whereClause.Append(previousClause);
            }

            // The customer id is parsed before it is used, so a value that isn't a number throws
            // here. A value of 0 or less turns off the owner filter.
            searchText = searchText.Trim();
            int intCustomerID = int.Parse(customerId);

            if (Boolean.Parse(customerSearch) && intCustomerID > 0) {
                whereClause.Append("asset.ID IN ( SELECT ID_ASSET FROM ASSET_OWNERS WHERE ID_ASSET_OWNERS = ");
                whereClause.Append(customerId);
                whereClause.Append(") AND ");
            }
            if (Boolean.Parse(companySearch) && int.Parse(companyId) > 0) {
                whereClause.Append("asset.ID IN ( SELECT ID_ASSET FROM COMPANY_ASSETS WHERE ID_COMPANY = ");
                whereClause.Append(companyId);
                whereClause.Append(") AND ");
            }


            // For a "Company" container, a positive company id leaves out assets owned by other
            // companies. An id of 0 or less leaves out every asset that belongs to any company.
            if (containerType == "Company") {
                if (int.Parse(companyId) > 0) {
                    whereClause.Append("asset.ID NOT IN ( SELECT ID_ASSET FROM COMPANY_ASSETS WHERE ID_COMPANY <> ");
                    whereClause.Append(companyId);

                } else
                {
                    whereClause.Append("asset.ID NOT IN ( SELECT ID_ASSET FROM COMPANY_ASSETS ");
                }

                whereClause.Append(") AND ");
            }

            if (bool.Parse(inventorySearch)) {
                whereClause.Append(" type.IS_INVENTORY_TYPE = 1 AND ");
            }
            // The final condition has no trailing AND. In each branch, "%" and "*" are removed
            // from the text and single quotes are doubled. Example: StartsWith with "ab*" gives
            // asset.NAME LIKE 'ab%'.
            whereClause.Append(searchColumn);
            switch ((Config.SelectCustomerSearchOption)int.Parse(searchType)) {
                case Config.SelectCustomerSearchOption.Contains:
                    whereClause.Append(" LIKE '%");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("%'");
                    break;
                case Config.SelectCustomerSearchOption.StartsWith:
                    whereClause.Append(" LIKE '");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("%'");
                    break;
                case Config.SelectCustomerSearchOption.EndsWith:
                    whereClause.Append(" LIKE '%");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("'");
                    break;
                case Config.SelectCustomerSearchOption.Is:
                    whereClause.Append(" = '");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("'");
                    break;
            }

            // The proxy is disposed when the using block ends, after the result set is returned.
            using (AssetProxyService assetProxy = new AssetProxyService()) {
                return assetProxy.GetAllAssetsWhere(whereClause.ToString());
            }
        }

        
        /// <summary>
        /// Encodes one search as five URL-encoded fields joined by commas, such as
        /// asset.NAME,&lt;type&gt;,abc,12,True. A still-filled LastSearch field gets this criterion
        /// after a ";". UrlEncode turns commas and semicolons in the text into escape codes, so
        /// splitting on them later stays correct.
        /// </summary>
        private string GetWhereClause(string searchText, string searchType, string searchColumn, string customerId, string customerSearch) {
            string criterion = string.Join(",", new string[] {
                HttpUtility.UrlEncode(searchColumn ?? string.Empty),
                HttpUtility.UrlEncode(searchType ?? string.Empty),
                HttpUtility.UrlEncode(searchText.Trim()),
                HttpUtility.UrlEncode(customerId ?? string.Empty),
                HttpUtility.UrlEncode(customerSearch ?? string.Empty) });

            if (uxHiddenField_LastSearch.Value.Length > 0)
                return uxHiddenField_LastSearch.Value + ";" + criterion;

            return criterion;
        }

        /// <summary>
        /// Reverses GetWhereClause. Each ";" entry must have exactly five fields and must build a
        /// valid condition, or the result is null. Each condition ends with " AND ", so the current
        /// search can be added straight after it.
        /// </summary>
        private static string GetPreviousSearchClause(string previousSearch) {
            StringBuilder whereClause = new StringBuilder();

            foreach (string criterion in previousSearch.Split(';')) {
                string[] parts = criterion.Split(',');
                if (parts.Length != 5)
                    return null;

                string condition = BuildSearchCondition(HttpUtility.UrlDecode(parts[0]), HttpUtility.UrlDecode(parts[1]),
                    HttpUtility.UrlDecode(parts[2]), HttpUtility.UrlDecode(parts[3]), HttpUtility.UrlDecode(parts[4]));
                if (condition == null)
                    return null;

                whereClause.AppendFormat("{0} AND ", condition);
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Checks and parses the decoded fields with TryParse, so stored data that is malformed
        /// returns null instead of throwing. A customer id of 0 or less adds no owner filter.
        /// </summary>
        private static string BuildSearchCondition(string searchColumn, string searchType, string searchText, string customerId, string customerSearch) {
            StringBuilder whereClause = new StringBuilder();
            int intCustomerID;
            int intSearchType;
            bool doCustomerSearch;

            if (searchColumn == null || !ColumnNamePattern.IsMatch(searchColumn))
                return null;
            if (!int.TryParse(customerId, out intCustomerID) || !int.TryParse(searchType, out intSearchType)
                || !bool.TryParse(customerSearch, out doCustomerSearch))
                return null;

            // A missing search text is treated as empty and gives a condition such as LIKE '%%'.
            searchText = (searchText ?? string.Empty).Trim();
            if (doCustomerSearch && intCustomerID > 0) {
                whereClause.Append("asset.ID IN ( SELECT ID_ASSET FROM ASSET_OWNERS WHERE ID_ASSET_OWNERS = ");
                whereClause.Append(intCustomerID);
                whereClause.Append(") AND ");
            }
            whereClause.Append(searchColumn);
            switch ((Config.SelectCustomerSearchOption)intSearchType) {
                case Config.SelectCustomerSearchOption.Contains:
                    whereClause.Append(" LIKE '%");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("%'");
                    break;
                case Config.SelectCustomerSearchOption.StartsWith:
                    whereClause.Append(" LIKE '");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("%'");
                    break;
                case Config.SelectCustomerSearchOption.EndsWith:
                    whereClause.Append(" LIKE '%");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("'");
                    break;
                case Config.SelectCustomerSearchOption.Is:
                    whereClause.Append(" = '");
                    whereClause.Append(searchText.Replace("%", "").Replace("*", "").Replace("'", "''"));
                    whereClause.Append("'");
                    break;
                // A search type that doesn't match any known option returns null, which drops the
                // whole search-within request.
                default:
                    return null;
            }

            return whereClause.ToString();
        }

        /// <summary>
        /// Fires after every bind, so the state for searching within results always matches the
        /// rows that were just shown.
        /// </summary>
        protected void uxGridView_Assets_DataBound(object sender, EventArgs e) {
            HandleSearchWithinState();
        }

        protected void uxGridView_Assets_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e) {
            if (!MultipleSelect && e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow) {
                // Reads the row's "ID" data key as an int, so the grid's DataKeyNames must contain
                // an ID that is an integer.
                int id = (int)(sender as System.Web.UI.WebControls.GridView).DataKeys[e.Row.RowIndex]["ID"];
                // The code expects the first control in cell 1 to be a HyperLink, which is true in
                // single select once Page_Load has shown that column. The link passes the entity
                // type and id to returnAsset and then closes the window.
                System.Web.UI.WebControls.HyperLink hyperLink = (System.Web.UI.WebControls.HyperLink)e.Row.Cells[1].Controls[0];
                hyperLink.NavigateUrl = string.Format("javascript:returnAsset({0}, {1}); window.close();"
                    , EntityTypes.Asset, id);
            }
        }
       
        private void HandleSearchWithinState() {
            // An unchecked but enabled box means the user chose not to search within results, so
            // the stored criteria are dropped. GetWhereClause then begins a new chain.
            if (!uxCheckBox_SearchWithinResults.Checked && uxCheckBox_SearchWithinResults.Enabled)
                uxHiddenField_LastSearch.Value = string.Empty;

            // A real search that found rows is stored and turns on search within results. A "*" or
            // empty search, or no rows, clears the history and turns the option off.
            if (uxTextBox_AssetSearch.Text != "*" && !string.IsNullOrEmpty(uxTextBox_AssetSearch.Text) && uxGridView_Assets.Rows.Count > 0) {
                uxHiddenField_LastSearch.Value = GetWhereClause(uxTextBox_AssetSearch.Text, uxDropDownList_AssetSearchType.SelectedValue, uxDropDownList_AssetSearchColumn.SelectedValue, uxHiddenField_CustomerId.Value, uxHiddenField_CustomerSearch.Value);
                uxCheckBox_SearchWithinResults.Enabled = true;
            } else {
                uxHiddenField_LastSearch.Value = string.Empty;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }
    }

}
