/*
 * Wraps a searchable, paged grid of configuration items that a host page uses to pick one item or
 * to tick several. The search and show-all buttons edit the search controls, and the grid's object
 * data source calls the static Select and SelectCount methods with the settings this control keeps
 * in view state. Those methods build an EntityQuery from the search text and the managed filters.
 * Select also rewrites the shared previousSearchFilters list, so a later "search within results"
 * can append the earlier criteria. Clicking a row raises ItemSelected, and the search column and
 * type can be kept in a cookie between visits when a cookie name is set.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using EntityQuery = Fenvolia.cSupport.EntityQuery;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ConfigurationItemSelect : System.Web.UI.UserControl
    {
        /// <summary>
        /// View state key under which the cookie name is stored; it is not itself the cookie name.
        /// </summary>
        private const String SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.ConfigurationItemSearchSettingsCookieName";
        /// <summary>
        /// Sub-key names inside the settings cookie; Page_Load reads them and the search click
        /// writes them.
        /// </summary>
        private const String SEARCH_TYPE = "ConfigurationItemSearchType";
        private const String SEARCH_COLUMN = "ConfigurationItemSearchColumn";
        private const String ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const String ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";
        /// <summary>
        /// View state keys for the wrapper div size, so a size set once survives postbacks.
        /// </summary>
        private const String HEIGHT_KEY = "ConfigurationItemSelectHeight";
        private const String WIDTH_KEY = "ConfigurationItemSelectWidth";

        /// <summary>
        /// Per-request flag, reset to true on every request because it is not persisted;
        /// PerformSearch clears it so a first-load Page_Load does not overwrite the values it just
        /// set with cookie values.
        /// </summary>
        private Boolean loadSettingsFromCookie = true;

        #region Events

        #region ItemSelected

        /// <summary>
        /// Raised from the grid's SelectedIndexChanged handler with the clicked row's key and the
        /// text of its link.
        /// </summary>
        public event ConfigurationItemSelectHandler ItemSelected;
        public delegate void ConfigurationItemSelectHandler(object sender, ConfigurationItemSelectEventArgs e);

        /// <summary>
        /// Raises ItemSelected with this control as sender; when nothing has subscribed the call
        /// does nothing.
        /// </summary>
        protected void OnItemSelected(ConfigurationItemSelectEventArgs e)
        {
            if (ItemSelected != null)
            {
                ItemSelected(this, e);
            }
        }

        #endregion

        #endregion

        #region Nested Types

        /// <summary>
        /// Immutable payload for ItemSelected: both values are set once in the constructor and
        /// exposed read-only.
        /// </summary>
        public class ConfigurationItemSelectEventArgs : EventArgs
        {
            private Int32 _selectedConfigurationItemIdentifier;

            public Int32 SelectedConfigurationItemIdentifier
            {
                get
                {
                    return _selectedConfigurationItemIdentifier;
                }
            }

            private String _selectedConfigurationItemName;

            public String SelectedConfigurationItemName
            {
                get
                {
                    return _selectedConfigurationItemName;
                }
            }

            public ConfigurationItemSelectEventArgs(Int32 identifier, String name)
            {
                _selectedConfigurationItemIdentifier = identifier;
                _selectedConfigurationItemName = name;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Filters from the last Select, shared with the data source as "previousSearchFilters".
        /// The getter caches the list in a field and in view state, so changes made to it in place
        /// by Select are saved without a further set. Setting null stores null; the next get finds
        /// no list in view state and replaces it with a new empty list, which is how
        /// HandleSearchWithinState clears it.
        /// </summary>
        public List<EntityQuery.SearchFilter> PreviousSearchFilters
        {
            get
            {
                if (_previousSearchFilters == null)
                {
                    if (ViewState["PreviousSearchFilters"] is List<EntityQuery.SearchFilter>)
                    {
                        _previousSearchFilters = ViewState["PreviousSearchFilters"] as List<EntityQuery.SearchFilter>;
                    }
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

        private List<EntityQuery.SearchFilter> _previousSearchFilters;

        /// <summary>
        /// Built once per request from the grid's selected row values, each parsed with
        /// Int32.Parse, so a value that is not a number throws here. Only Clear is passed back to
        /// the grid; adding or removing items changes just this collection.
        /// </summary>
        public ConfigurationItemCollection SelectedConfigurationItems
        {
            get
            {
                if (_selectedConfigurationItems == null)
                {
                    _selectedConfigurationItems = new ConfigurationItemCollection();
                    foreach (String value in uxGridView_ConfigurationItems.RowSelector.SelectedValues)
                    {
                        _selectedConfigurationItems.Add(new ConfigurationItem(Int32.Parse(value)));
                    }
                    _selectedConfigurationItems.Cleared += new Entities.Collections.CollectionClearedDelegate(SelectedConfigurationItems_Cleared);
                }
                return _selectedConfigurationItems;
            }
        }

        private ConfigurationItemCollection _selectedConfigurationItems;

        /// <summary>
        /// Built once per request from the grid's pre-selected values, with handlers that copy
        /// every insert, removal and clear back to those values, so the grid and this collection
        /// stay in step while callers edit the collection.
        /// </summary>
        public ConfigurationItemCollection PreSelectedConfigurationItems
        {
            get
            {
                if (_preSelectedConfigurationItems == null)
                {
                    _preSelectedConfigurationItems = new ConfigurationItemCollection();
                    foreach (String value in uxGridView_ConfigurationItems.RowSelector.PreSelectedValues)
                    {
                        _preSelectedConfigurationItems.Add(new ConfigurationItem(Int32.Parse(value)));
                    }
                    _preSelectedConfigurationItems.Inserted += new Entities.Collections.CollectionChangedDelegate(PreSelectedConfigurationItems_Inserted);
                    _preSelectedConfigurationItems.Removed += new Entities.Collections.CollectionChangedDelegate(PreSelectedConfigurationItems_Removed);
                    _preSelectedConfigurationItems.Cleared += new Entities.Collections.CollectionClearedDelegate(PreSelectedConfigurationItems_Cleared);
                }
                return _preSelectedConfigurationItems;
            }
        }

        private ConfigurationItemCollection _preSelectedConfigurationItems;

		/// <summary>
		/// Identifier of the item being edited, which Select and SelectCount exclude from the
		/// results. The value is read from view state once and cached; 0 means none and turns the
		/// exclusion off.
		/// </summary>
		public Int32 CurrentConfigurationItemIdentifier
		{
			get
			{
				if (!_currentConfigurationItemIdentifier.HasValue && ViewState["CurrentConfigurationItemIdentifier"] is Int32)
				{
                    _currentConfigurationItemIdentifier = (Int32)ViewState["CurrentConfigurationItemIdentifier"];
                }
				return _currentConfigurationItemIdentifier ?? 0;
			}
			set
			{
                _currentConfigurationItemIdentifier = value;
				ViewState["CurrentConfigurationItemIdentifier"] = _currentConfigurationItemIdentifier;
			}
		}

		private Int32? _currentConfigurationItemIdentifier;

        /// <summary>
        /// Stored in view state as an Int32 and cast back to the enum; when nothing is stored the
        /// getter returns enum value 0.
        /// </summary>
        public ConfigurationItemAssociatedItemTypes AssosiatedItemTypeFilter
        {
            get
            {
                if (!_associatedItemTypeFilter.HasValue && ViewState["AssosiatedItemTypeFilter"] is Int32)
                {
                    _associatedItemTypeFilter = (ConfigurationItemAssociatedItemTypes)(Int32)ViewState["AssosiatedItemTypeFilter"];
                }
                return _associatedItemTypeFilter ?? 0;
            }
            set
            {
                _associatedItemTypeFilter = value;
                ViewState["AssosiatedItemTypeFilter"] = (Int32)(_associatedItemTypeFilter.Value);
            }
        }

        /// <summary>
        /// Not cached in a field; read from view state on each get and false when nothing is
        /// stored.
        /// </summary>
        public Boolean FilterCIsWithAssociatedItems
        {
            get
            {
                Boolean filterCIsWithAssociatedItems = false;
                if (ViewState["FilterCIsWithAssociatedItems"] is Boolean)
                {
                    filterCIsWithAssociatedItems = (Boolean)ViewState["FilterCIsWithAssociatedItems"];
                }
                return filterCIsWithAssociatedItems;
            }
            set
            {
                ViewState["FilterCIsWithAssociatedItems"] = value;
            }
        }

        private ConfigurationItemAssociatedItemTypes? _associatedItemTypeFilter;

        /// <summary>
        /// Passed to the collection service by Select and SelectCount; 0 when nothing is stored.
        /// </summary>
        public Int32 RelationshipIdentifierFilter
        {
            get
            {
                if (!_relationshipIdentifierFilter.HasValue && ViewState["RelationshipIdentifierFilter"] is Int32)
                {
                    _relationshipIdentifierFilter = (Int32)ViewState["RelationshipIdentifierFilter"];
                }
                return _relationshipIdentifierFilter ?? 0;
            }
            set
            {
                _relationshipIdentifierFilter = value;
                ViewState["RelationshipIdentifierFilter"] = _relationshipIdentifierFilter;
            }
        }

        private Int32? _relationshipIdentifierFilter;
        /// <summary>
        /// The cookie name that settings will be accessed from and stored to.
        /// </summary>
        public String SearchSettingsCookieName
        {
            get
            {
                return ViewState[SEARCH_SETTINGS_KEY] as String;
            }
            set
            {
                ViewState[SEARCH_SETTINGS_KEY] = value;
            }
        }

        /// <summary>
        /// Setting a size stores it and styles the wrapper div at once when the div already exists;
        /// if it does not exist yet, Page_Load applies the stored value later. Unit.Empty is stored
        /// but leaves the div style unchanged.
        /// </summary>
        public Unit Height
        {
            get
            {
                if(ViewState[HEIGHT_KEY] == null)
                {
                    return Unit.Empty;
                }
                return (Unit)ViewState[HEIGHT_KEY];
            }
            set
            {
                ViewState[HEIGHT_KEY] = value;
                if(value != Unit.Empty &&
                    uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Height] = value.ToString();
                }
            }
        }

        public Unit Width
        {
            get
            {
                if(ViewState[WIDTH_KEY] == null)
                {
                    return Unit.Empty;
                }
                return (Unit)ViewState[WIDTH_KEY];
            }
            set
            {
                ViewState[WIDTH_KEY] = value;
                if(value != Unit.Empty &&
                    uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Width] = value.ToString();
                }
            }
        }

        /// <summary>
        /// Reads and writes the grid's AutoGenerateRowSelector, so the value lives in the grid and
        /// not in this control.
        /// </summary>
        public Boolean MultipleSelect
        {
            get
            {
                return uxGridView_ConfigurationItems.AutoGenerateRowSelector;
            }
            set
            {
                uxGridView_ConfigurationItems.AutoGenerateRowSelector = value;
            }
        }

        /// <summary>
        /// Rows rendered in the current grid page, not the total match count.
        /// </summary>
        public Int32 RowCount
        {
            get
            {
                return uxGridView_ConfigurationItems.Rows.Count;
            }
        }

        #endregion

        #region PreSelectedConfigurationItems Event Handlers

        /// <summary>
        /// Runs when a caller clears SelectedConfigurationItems and clears the ticked rows in the
        /// grid.
        /// </summary>
        private void SelectedConfigurationItems_Cleared()
        {
            uxGridView_ConfigurationItems.RowSelector.ClearSelectedRows(uxGridView_ConfigurationItems);
        }
        /// <summary>
        /// Removes the item's identifier, as a string, from the grid's pre-selected values; values
        /// that are not ConfigurationItem are ignored.
        /// </summary>
        private void PreSelectedConfigurationItems_Removed(Int32 index, Object value)
        {
            ConfigurationItem configurationItem = value as ConfigurationItem;
            if (configurationItem != null)
            {
                uxGridView_ConfigurationItems.RowSelector.PreSelectedValues.Remove(configurationItem.Identifier.ToString());
            }
        }

        private void PreSelectedConfigurationItems_Cleared()
        {
            uxGridView_ConfigurationItems.RowSelector.PreSelectedValues.Clear();
        }

        /// <summary>
        /// Adds the identifier string only when missing, so inserting the same item twice leaves
        /// one entry in the grid's values.
        /// </summary>
        private void PreSelectedConfigurationItems_Inserted(Int32 index, Object value)
        {
            ConfigurationItem configurationItem = value as ConfigurationItem;
            if (configurationItem != null)
            {
                if (!uxGridView_ConfigurationItems.RowSelector.PreSelectedValues.Contains(configurationItem.Identifier.ToString()))
                {
                    uxGridView_ConfigurationItems.RowSelector.PreSelectedValues.Add(configurationItem.Identifier.ToString());
                }
            }
        }

        #endregion

        #region Page Load

        /// <summary>
        /// On first load, restores the search column and type from the cookie unless PerformSearch
        /// ran first, and for single select removes the selector column; on every load, reapplies
        /// any stored size to the wrapper div.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Skipped when no cookie name is set, which turns cookie persistence off.
                if (loadSettingsFromCookie == true &&
                    SearchSettingsCookieName != null)
                {
                    // FindByValue returns null for a cookie value that is not in the list, so
                    // setting Selected then throws; the exception is logged as a warning and the
                    // page keeps its default selection.
                    try
                    {
                        // Load the search parameters from the cookie.
                        System.Web.HttpCookie searchCookie = Request.Cookies[SearchSettingsCookieName];
                        if (searchCookie != null)
                        {
                            String searchColumn = searchCookie.Values[SEARCH_COLUMN];
                            String searchType = searchCookie.Values[SEARCH_TYPE];

                            if (searchColumn != null) 
                            {
                                uxDropDownList_ConfigurationItemSearchColumn.ClearSelection();
                                uxDropDownList_ConfigurationItemSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                            }

                            if (searchType != null) 
                            {
                                uxDropDownListConfigurationItemSearchType.ClearSelection();
                                uxDropDownListConfigurationItemSearchType.Items.FindByValue(searchType).Selected = true;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        System.Collections.Specialized.NameValueCollection extraInformation = new System.Collections.Specialized.NameValueCollection();
                        extraInformation.Add("Exception:", exception.ToString());
                        LoggingManager.Publish(String.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName), extraInformation, LogEntryLevel.Warning, 0);
                    }
                }

                // Remove the selection controls if we are only looking for one configuration item.
                if (!MultipleSelect)
                {
                    // Runs only on first load, because the column change is kept across postbacks.
                    // Removing index 1 shifts the following columns down, so Columns[1] then names
                    // the column that was at index 2, and that column is made visible.
                    uxGridView_ConfigurationItems.Columns.RemoveAt(1);
                    uxGridView_ConfigurationItems.Columns[1].Visible = true;
                }
            }

            // Applied on every request because the style set here is not kept between requests,
            // while the size stays in view state.
            if(Height != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Height] = Height.ToString();
            }
            if(Width != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[System.Web.UI.HtmlTextWriterStyle.Width] = Width.ToString();
            }
        }

        #endregion

        #region uxButton_ConfigurationItemSearch Click

        /// <summary>
        /// Saves the chosen search column and type in the settings cookie; the search itself runs
        /// through the data source. It throws when no cookie name is set.
        /// </summary>
        protected void uxButton_ConfigurationItemSearch_Click(object sender, EventArgs e)
        {
            // Save the search parameters to a cookie.
            if (SearchSettingsCookieName != null)
            {
                // The request cookie is reused when present so that other values it carries are
                // sent back unchanged.
                System.Web.HttpCookie searchCookie = Request.Cookies[SearchSettingsCookieName];
                if (searchCookie == null)
                {
                    searchCookie = new System.Web.HttpCookie(SearchSettingsCookieName);
                }
                searchCookie.Values.Set(SEARCH_COLUMN, uxDropDownList_ConfigurationItemSearchColumn.SelectedValue);
                searchCookie.Values.Set(SEARCH_TYPE, uxDropDownListConfigurationItemSearchType.SelectedValue);
                // The cookie lasts thirty days from the current server time and is renewed on each
                // search.
                searchCookie.Expires = DateTime.Now.AddDays(30);
                Response.Cookies.Add(searchCookie);
            }
            else
            {
                throw new Exception("The SearchSettingCookieName property is null and must be specified to persist setting.");
            }
        }

        #endregion

        #region uxButton_ConfigurationItemShowAll Click

        /// <summary>
        /// "*" makes Select and SelectCount skip the text criterion, so only the managed filters
        /// limit the results.
        /// </summary>
        protected void uxButton_ConfigurationItemShowAll_Click(object sender, EventArgs e)
        {
            uxTextBox_ConfigurationItemSearch.Text = "*";
        }

        #endregion

        #region ResetSearchString

        /// <summary>
        /// Same as the show-all button, for callers outside this control.
        /// </summary>
        public void ResetSearchString()
        {
            uxTextBox_ConfigurationItemSearch.Text = "*";
        }

        #endregion

        #region uxGridView_ConfigurationItems SelectedIndexChanged

        /// <summary>
        /// Builds the event args from the selected row's data key, cast to Int32, and from the text
        /// of the LinkButton that is the first control in cell 1.
        /// </summary>
        protected void uxGridView_ConfigurationItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Create and Populate the event args.
            ConfigurationItemSelectEventArgs configurationItemSelectEventArgs = new ConfigurationItemSelectEventArgs((Int32)uxGridView_ConfigurationItems.SelectedDataKey.Value, (((uxGridView_ConfigurationItems.SelectedRow.Cells[1].Controls[0])) as LinkButton).Text);
            // Fire the event.
            OnItemSelected(configurationItemSelectEventArgs);
            // Reset the GridView selected index.
            uxGridView_ConfigurationItems.SelectedIndex = -1;
        }

        #endregion

        #region uxObjectDataSource_ConfigurationItems Selecting

        /// <summary>
        /// Supplies the control's view state settings to the data source under names that match the
        /// parameters of Select and SelectCount. Names already present in the input parameters keep
        /// their values. Because PreviousSearchFilters passes the cached list itself, the changes
        /// Select makes to it end up in view state.
        /// </summary>
        protected void uxObjectDataSource_ConfigurationItems_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("previousSearchFilters"))
            {
                e.InputParameters.Add("previousSearchFilters", PreviousSearchFilters);
            }
            if (!e.InputParameters.Contains("currentConfigurationItem"))
            {
                e.InputParameters.Add("currentConfigurationItem", CurrentConfigurationItemIdentifier);
            }
            if (!e.InputParameters.Contains("assosiatedItemTypeFilter"))
            {
                e.InputParameters.Add("assosiatedItemTypeFilter", AssosiatedItemTypeFilter);
            }
            if (!e.InputParameters.Contains("filterCIsWithAssociatedItems"))
            {
                e.InputParameters.Add("filterCIsWithAssociatedItems", FilterCIsWithAssociatedItems);
            }
            if (!e.InputParameters.Contains("relationshipIdentifierFilter"))
            {
                e.InputParameters.Add("relationshipIdentifierFilter", RelationshipIdentifierFilter);
            }
        }

        #endregion

        #region uxGridView_ConfigurationItems DataBound

        /// <summary>
        /// Runs after each bind, when the row count of the new results is known.
        /// </summary>
        protected void uxGridView_ConfigurationItems_DataBound(object sender, EventArgs e)
        {
            HandleSearchWithinState();
        }

        #endregion

        #region Select

        /// <summary>
        /// Returns one page of matching items; an empty or null searchText returns an empty
        /// collection without running a query. Filters are added in this order: exclude the current
        /// item, match the associated item type flag, require no associations, then the text
        /// criterion and, with appendSearch, the earlier filters. searchType must parse as an
        /// Int32, which is cast to the search condition, or Int32.Parse throws.
        /// </summary>
        public static ConfigurationItemCollection Select(String searchColumn, String searchType, String searchText, String sortExpression, Int32 maximumRows, Int32 startRowIndex, bool appendSearch, List<EntityQuery.SearchFilter> previousSearchFilters, Int32 currentConfigurationItem, ConfigurationItemAssociatedItemTypes assosiatedItemTypeFilter, Boolean filterCIsWithAssociatedItems, Int32 relationshipIdentifierFilter)
        {
            ConfigurationItemCollection configurationItems;
            if (searchText != null && searchText != String.Empty)
            {
                // Enables loading of the item name and the type name on a span constructed with
                // false.
                ConfigurationItemLoadSpan configurationItemLoadSpan = new ConfigurationItemLoadSpan(false);
                configurationItemLoadSpan.Name.Load = true;
                configurationItemLoadSpan.Type.Name.Load = true;

                EntityQuery query = new EntityQuery();
                // The grid's paging and sorting values go straight to the query, so one call
                // fetches one page.
                query.EnablePaging = true;
                query.SortExpression = sortExpression;
                query.StartRowIndex = startRowIndex;
                query.MaximumRows = maximumRows;

                // Do not allow to set an association with itself.
                if (currentConfigurationItem != 0)
                {
                    // Match only items whose Identifier differs from the current one.
                    EntityQuery.SearchFilterCriteria searchFilterCriteria = new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.IsNot, currentConfigurationItem);
                    query.SearchFilters.Add(searchFilterCriteria);
                }

                // Only display CI's which can be associated with other CI's.
                if (assosiatedItemTypeFilter != ConfigurationItemAssociatedItemTypes.None)
                {
                    // InFlag compares the type's AvailableAssociatedItemTypes with the filter's
                    // numeric value.
                    EntityQuery.SearchFilterCriteria assosiatedItemTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    assosiatedItemTypeSearchFilterCriteria.IsAndFilter = true;
                    assosiatedItemTypeSearchFilterCriteria.PropertyName = "Type.AvailableAssociatedItemTypes";
                    assosiatedItemTypeSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.InFlag;
                    assosiatedItemTypeSearchFilterCriteria.Value = (Int32)assosiatedItemTypeFilter;
                    query.SearchFilters.Add(assosiatedItemTypeSearchFilterCriteria);
                }

                // Only display CI's which are not going to be duplicates of current associations on the requesting association.
                if (filterCIsWithAssociatedItems)
                {
                    // Groups four IsDBNull criteria, each marked as an AND filter, on the
                    // associated asset, customer, company and rep identifiers.
                    EntityQuery.SearchFilterGroup filterCIsWithAssociatedItemsGroup = new EntityQuery.SearchFilterGroup(true);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedAssetsSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.PropertyName = "AssociatedAsset.Identifier";
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedAssetsSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedCustomersSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.PropertyName = "AssociatedCustomer.Identifier";
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedCustomersSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedCompaniesSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.PropertyName = "AssociatedCompany.Identifier";
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedCompaniesSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedRepsSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedRepsSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedRepsSearchFilterCriteria.PropertyName = "AssociatedRep.Identifier";
                    filterCIsWithAssociatedRepsSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedRepsSearchFilterCriteria);

                    query.SearchFilters.Add(filterCIsWithAssociatedItemsGroup);
                }

                // Trim means " * " also counts as show-all; with show-all the previous filters are
                // not appended either.
                if (searchText.Trim() != "*")
                {
                    EntityQuery.SearchFilterCriteria searchFilterCriteria = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)Int32.Parse(searchType), searchText);
                    query.SearchFilters.Add(searchFilterCriteria);

                    // Appending joins the new text criterion to the earlier ones so the search
                    // narrows the last results.
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }
                }

                configurationItems = ConfigurationItemCollectionService.GetByTypesAssociatedRelationships(query, configurationItemLoadSpan, relationshipIdentifierFilter);

                // The passed list is changed in place, so the caller's copy (the view state list)
                // now holds every filter of this query. For example, with current item 42, no type
                // filter, text "abc" and a saved filter P appended, the list becomes [Identifier
                // IsNot 42, abc criterion, P], and the removal below leaves [abc criterion, P].
                previousSearchFilters.Clear();
                previousSearchFilters.AddRange(query.SearchFilters);

                // Remove the filters we are just managing to remain unaffected.
                if (currentConfigurationItem != 0)
                {
                    // Removes the first criterion on Identifier so the managed filters are rebuilt
                    // from the properties on each call and not saved as user criteria. If no
                    // filter matches, Find returns null and Remove removes nothing.
                    previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
                    {
                        return previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Identifier";
                    }));
                }
                if (assosiatedItemTypeFilter != ConfigurationItemAssociatedItemTypes.None)
                {
                    previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
                    {
                        return previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Type.AvailableAssociatedItemTypes";
                    }));
                }
                if (filterCIsWithAssociatedItems)
                {
                    // Removes the first filter group, which here is the no-associations group
                    // built above.
                    previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
                    {
                        return previousFilter is EntityQuery.SearchFilterGroup;
                    }));
                }
                if (relationshipIdentifierFilter != 0)
                {
                    // Removes the first criterion on Type.Relationships when the list holds one.
                    previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
                    {
                        return previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Type.Relationships";
                    }));
                }
            }
            else
            {
                configurationItems = new ConfigurationItemCollection();
            }
            return configurationItems;
        }

        #endregion

        #region SelectCount

        /// <summary>
        /// Counts matches with the same empty-text and show-all rules and the same managed filters
        /// as Select, without paging. Under the text criterion, it uses only the previous filters
        /// when appendSearch is true and the list is not empty, and only the new text criterion
        /// otherwise. It only reads previousSearchFilters and does not change the list.
        /// </summary>
        public static Int32 SelectCount(String searchColumn, String searchType, String searchText, bool appendSearch, List<EntityQuery.SearchFilter> previousSearchFilters, Int32 currentConfigurationItem, ConfigurationItemAssociatedItemTypes assosiatedItemTypeFilter, Boolean filterCIsWithAssociatedItems, Int32 relationshipIdentifierFilter)
        {
            Int32 totalRowCount = 0;
            if (searchText != null && searchText != String.Empty)
            {
                EntityQuery query = new EntityQuery();

                // Do not allow to set an association with itself.
                if (currentConfigurationItem != 0)
                {
                    EntityQuery.SearchFilterCriteria searchFilterCriteria = new EntityQuery.SearchFilterCriteria("Identifier", EntityQuery.SearchFilterCondition.IsNot, currentConfigurationItem);
                    query.SearchFilters.Add(searchFilterCriteria);
                }

                // Only display CI's which can be associated with other CI's.
                if (assosiatedItemTypeFilter != ConfigurationItemAssociatedItemTypes.None)
                {
                    EntityQuery.SearchFilterCriteria assosiatedItemTypeSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    assosiatedItemTypeSearchFilterCriteria.IsAndFilter = true;
                    assosiatedItemTypeSearchFilterCriteria.PropertyName = "Type.AvailableAssociatedItemTypes";
                    assosiatedItemTypeSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.InFlag;
                    assosiatedItemTypeSearchFilterCriteria.Value = (Int32)assosiatedItemTypeFilter;
                    query.SearchFilters.Add(assosiatedItemTypeSearchFilterCriteria);
                }

                // Only display CI's which are not going to be duplicates of current associations on the requesting association.
                if (filterCIsWithAssociatedItems)
                {
                    EntityQuery.SearchFilterGroup filterCIsWithAssociatedItemsGroup = new EntityQuery.SearchFilterGroup(true);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedAssetsSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.PropertyName = "AssociatedAsset.Identifier";
                    filterCIsWithAssociatedAssetsSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedAssetsSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedCustomersSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.PropertyName = "AssociatedCustomer.Identifier";
                    filterCIsWithAssociatedCustomersSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedCustomersSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedCompaniesSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.PropertyName = "AssociatedCompany.Identifier";
                    filterCIsWithAssociatedCompaniesSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedCompaniesSearchFilterCriteria);

                    EntityQuery.SearchFilterCriteria filterCIsWithAssociatedRepsSearchFilterCriteria = new EntityQuery.SearchFilterCriteria();
                    filterCIsWithAssociatedRepsSearchFilterCriteria.IsAndFilter = true;
                    filterCIsWithAssociatedRepsSearchFilterCriteria.PropertyName = "AssociatedRep.Identifier";
                    filterCIsWithAssociatedRepsSearchFilterCriteria.Condition = EntityQuery.SearchFilterCondition.IsDBNull;
                    filterCIsWithAssociatedItemsGroup.SearchFilters.Add(filterCIsWithAssociatedRepsSearchFilterCriteria);

                    query.SearchFilters.Add(filterCIsWithAssociatedItemsGroup);
                }

                if (searchText.Trim() != "*")
                {
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }
                    else
                    {
                        EntityQuery.SearchFilterCriteria searchFilterCriteria = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)Int32.Parse(searchType), searchText);
                        query.SearchFilters.Add(searchFilterCriteria);
                    }
                }

                // relationshipIdentifierFilter goes to the service here too, as in Select.
                totalRowCount = ConfigurationItemCollectionService.GetCountByTypesAssociatedRelationships(query, relationshipIdentifierFilter);
            }
            else
            {
                totalRowCount = 0;
            }

            return totalRowCount;
        }

        #endregion

        #region HandleSearchWithinState

        /// <summary>
        /// Manage when checkbox is checked or unchecked according to search parameters.  
        /// </summary>
        private void HandleSearchWithinState()
        {
            // For the search within to be enabled we must have searched and there is at least 1 result.
            if (uxTextBox_ConfigurationItemSearch.Text != "*" &&
                !String.IsNullOrEmpty(uxTextBox_ConfigurationItemSearch.Text) &&
                uxGridView_ConfigurationItems.Rows.Count > 0)
            {
                // Only enabled here; the checked state is left to the user.
                uxCheckBox_SearchWithinResults.Enabled = true;
            }
            else
            {
                // Clear the previous search filters cache.
                PreviousSearchFilters = null;

                // Unchecking as well as disabling means the next search cannot append filters that
                // were just cleared.
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }
        #endregion

        #region PerformSearch
        /// <summary>
        /// Fills the search box and, when given, selects the column and type values, then stops
        /// Page_Load from loading cookie settings in this request. It only sets the controls;
        /// results come from the next data binding. For the cookie to be skipped it must be called
        /// before Page_Load on a first load.
        /// </summary>
        public void PerformSearch(String searchColumn, String searchType, String searchText)
        {
            try
            {
            uxTextBox_ConfigurationItemSearch.Text = searchText;
                if (!String.IsNullOrEmpty(searchColumn))
                {
                    uxDropDownList_ConfigurationItemSearchColumn.ClearSelection();
                    uxDropDownList_ConfigurationItemSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                }
                if (!String.IsNullOrEmpty(searchType))
                {
                    uxDropDownListConfigurationItemSearchType.ClearSelection();
                    uxDropDownListConfigurationItemSearchType.Items.FindByValue(searchType).Selected = true;
                }
                // Reached only when both lookups succeed; if a value is not in its list,
                // FindByValue returns null, the exception is logged as a warning and the cookie
                // can still be loaded.
                loadSettingsFromCookie = false;
            }
            catch (Exception exception)
        {
            System.Collections.Specialized.NameValueCollection extraInformation = new System.Collections.Specialized.NameValueCollection();
            extraInformation.Add("Exception:", exception.ToString());
                LoggingManager.Publish(String.Format("Unable to perform search on {0}.", searchColumn), extraInformation, LogEntryLevel.Warning, 0);
        }

        }
        #endregion
    }
}
