/*
 * Lets a page search for incidents, problems, changes or purchases and pick from them in a paged
 * grid bound to an ObjectDataSource. Settings such as the entity types, fixed filters, size and
 * cookie name are kept in ViewState through properties. The Selecting handler passes them to the
 * static Select and SelectCount methods, which build an EntityQuery and call WorkItemService. On
 * first load Page_Load prunes the search columns, restores column and type from a cookie and
 * shapes the search inputs, and the search button writes the cookie back. The criteria of the last
 * search are kept so "search within results" can stack them.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Telerik.Web.UI;

using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.LoggingManagement;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    /// <summary>
    /// Host pages set ChildrenEntityType, ParentEntityType, the Filter flags and keys and
    /// SearchSettingsCookieName. The first request's Page_Load reads them to prune columns, so they
    /// must be set before this control loads. The data source reads them again on every bind
    /// through the Selecting handler.
    /// </summary>
    public class WorkItemSelect : UserControl
    {
        #region Member var

        /// <summary>
        /// ViewState key under which the cookie name is stored, not the cookie name itself;
        /// SearchSettingsCookieName reads and writes it.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.WorkItemSearchSettingsCookieName";
        /// <summary>
        /// Sub-key names inside that cookie's Values collection; only the search column and the
        /// search type are stored, never the search text.
        /// </summary>
        private const string SEARCH_TYPE = "WorkItemSearchType";
        private const string SEARCH_COLUMN = "WorkItemSearchColumn";
        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";

        /// <summary>
        /// ViewState keys for the properties below; each property treats a missing entry as its
        /// default (false, 0, Unit.Empty or EntityTypes.Incident).
        /// </summary>
        private readonly string HEIGHT_KEY = "WorkItemSelectHeight";
        private readonly string WIDTH_KEY = "WorkItemSelectWidth";
        private readonly string CHILDREN_ENTITY_TYPE_KEY = "WorkItemSelectChildrenEntityType";
        private readonly string PARENT_ENTITY_TYPE_KEY = "WorkItemSelectParentEntityType";
        private readonly string FILTER_STATUS_KEY = "FilterStatus";
        private readonly string FILTER_CUSTOMER_KEY = "FilterCustomer";
        private readonly string FILTER_COMPANY_KEY = "FilterCompany";
        private readonly string FILTER_CATEGORY_KEY = "FilterCategory";
        private readonly string FILTER_STATUS_KEY_KEY = "FilterStatusKey";
        private readonly string FILTER_KEY_KEY = "FilterKey";
        
        /// <summary>
        /// Per-request cache of the ViewState list; the getter stores a newly created list in
        /// ViewState and keeps the same object here, so a change made through either reference is
        /// one change.
        /// </summary>
        private List<EntityQuery.SearchFilter> _previousSearchFilters = null;

        /// <summary>
        /// Both lists are built lazily once per request from the grid's row selector and then
        /// reused, so selection changes made later in the same request are not reflected.
        /// </summary>
        private List<IWorkItem> _selectedWorkItems = null;
        private List<IWorkItem> _preSelectedWorkItems = null;

        /// <summary>
        /// Set to false by PerformSearch so Page_Load's first-load branch skips restoring column
        /// and type from the cookie; as a plain field it starts as true again on each request.
        /// </summary>
        private bool loadSettingsFromCookie = true;

        protected Panel uxPanel_WorkItemSearch;
        protected DropDownList uxDropDownList_WorkItemSearchColumn;
        protected DropDownList uxDropDownListWorkItemSearchType;
        protected DropDownList uxDropDownListWorkItemEnum;
        protected TextBox uxTextBox_WorkItemSearch;
        protected RadDatePicker uxDatePicker_StartDate;
        protected RadDatePicker uxDatePicker_EndDate;
        protected Button uxButton_WorkItemSearch;
        protected Button uxButton_WorkItemShowAll;
        protected RadCalendar uxCalendar_SharedCalendar;
        protected CheckBox uxCheckBox_SearchWithinResults;
        protected HtmlGenericControl uxDiv_GridViewWrapper;
        protected FenvoliaGridView uxGridView_WorkItems;
        protected ObjectDataSource uxObjectDataSource_WorkItems;
        /// <summary>
        /// Its value goes through Boolean.Parse in Page_Load and HandleSearchWithinState, so it
        /// must always hold "true" or "false"; an empty value throws FormatException.
        /// </summary>
        protected HiddenField uxHiddenField_FromSearchClick;
        #endregion
        #region Properties

        /// <summary>
        /// When true and FilterStatusKey is above 0, every query carries a fixed Status.Type InFlag
        /// criterion, and the status search columns are dropped on first load.
        /// </summary>
        public bool FilterStatus
        {
            get
            {
                if (ViewState[FILTER_STATUS_KEY] == null)
                {
                    return false;
                }
                else
                {
                    return (bool)ViewState[FILTER_STATUS_KEY];
                }
            }
            set
            {
                ViewState[FILTER_STATUS_KEY] = value;
            }
        }
        public bool FilterCustomer
        {
            get
            {
                if (ViewState[FILTER_CUSTOMER_KEY] == null)
                {
                    return false;
                }
                else
                {
                    return (bool)ViewState[FILTER_CUSTOMER_KEY];
                }
            }
            set
            {
                ViewState[FILTER_CUSTOMER_KEY] = value;
            }
        }
        public bool FilterCompany
        {
            get
            {
                if (ViewState[FILTER_COMPANY_KEY] == null)
                {
                    return false;
                }
                else
                {
                    return (bool)ViewState[FILTER_COMPANY_KEY];
                }
            }
            set
            {
                ViewState[FILTER_COMPANY_KEY] = value;
            }
        }
        public bool FilterCategory
        {
            get
            {
                if (ViewState[FILTER_CATEGORY_KEY] == null)
                {
                    return false;
                }
                else
                {
                    return (bool)ViewState[FILTER_CATEGORY_KEY];
                }
            }
            set
            {
                ViewState[FILTER_CATEGORY_KEY] = value;
            }
        }
        /// <summary>
        /// Flag value for the fixed Status.Type InFlag criterion; 0, the default, keeps Select from
        /// adding that criterion even when FilterStatus is true.
        /// </summary>
        public int FilterStatusKey
        {
            get
            {
                if (ViewState[FILTER_STATUS_KEY_KEY] == null)
                {
                    return 0;
                }
                else
                {
                    return (int)ViewState[FILTER_STATUS_KEY_KEY];
                }
            }
            set
            {
                ViewState[FILTER_STATUS_KEY_KEY] = value;
            }
        }
        /// <summary>
        /// One identifier shared by the customer, company and category filters: each enabled flag
        /// adds its own Is criterion with this same value, and 0 keeps Select from adding any of
        /// them.
        /// </summary>
        public int FilterKey
        {
            get
            {
                if (ViewState[FILTER_KEY_KEY] == null)
                {
                    return 0;
                }
                else
                {
                    return (int)ViewState[FILTER_KEY_KEY];
                }
            }
            set
            {
                ViewState[FILTER_KEY_KEY] = value;
            }
        }

        /// <summary>
        /// Search criteria from the last Select, without the fixed filters, reused for paging and
        /// for search within results. Reading creates and stores an empty list when ViewState holds
        /// none; setting null drops the list, so the next read starts a fresh empty one, which is
        /// how HandleSearchWithinState resets it.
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

        /// <summary>
        /// Maps each selected row value to a work item of ChildrenEntityType. Values go through
        /// int.Parse, so a non-numeric value throws FormatException; a type outside the four cases
        /// adds a null entry instead of skipping the row.
        /// </summary>
        public List<IWorkItem> SelectedWorkItems
        {
            get
            {
                if (_selectedWorkItems == null)
                {
                    _selectedWorkItems = new List<IWorkItem>();

                    foreach (string workItem in uxGridView_WorkItems.RowSelector.SelectedValues)
                    {
                        IWorkItem item = null;

                        switch ((int)ChildrenEntityType)
                        {
                            case EntityTypes.Incident:
                                item = new Incident(int.Parse(workItem));
                                break;
                            case EntityTypes.Problem:
                                item = new Problem(int.Parse(workItem));
                                break;
                            case EntityTypes.Change:
                                item = new Change(int.Parse(workItem));
                                break;
                            case EntityTypes.Purchase:
                                item = new Purchase(int.Parse(workItem));
                                break;
                        }

                        _selectedWorkItems.Add(item);
                    }
                }

                return _selectedWorkItems;
            }
        }

        /// <summary>
        /// Built by passing each pre-selected grid value to InsertPreSelectedWorkItem, which checks
        /// PreSelectedValues with Contains before any add, so the values being read here are not
        /// appended again.
        /// </summary>
        public List<IWorkItem> PreSelectedWorkItems
        {
            get
            {
                if (_preSelectedWorkItems == null)
                {
                    _preSelectedWorkItems = new List<IWorkItem>();

                    foreach (string workItem in uxGridView_WorkItems.RowSelector.PreSelectedValues)
                    {
                        InsertPreSelectedWorkItem(workItem);
                    }
                }

                return _preSelectedWorkItems;
            }
        }

        /// <summary>
        /// Adds a work item of ChildrenEntityType to the pre-selected list, and its identifier to
        /// the grid's PreSelectedValues when not already there. If this runs before
        /// PreSelectedWorkItems is first read, the list is no longer null, so that getter will not
        /// load the grid's existing pre-selected values in this request.
        /// </summary>
        public void InsertPreSelectedWorkItem(string id)
        {
            if (_preSelectedWorkItems == null)
            {
                _preSelectedWorkItems = new List<IWorkItem>();
            }

            IWorkItem item = null;

            switch ((int)ChildrenEntityType)
            {
                case EntityTypes.Incident:
                    item = new Incident(int.Parse(id));
                    break;
                case EntityTypes.Problem:
                    item = new Problem(int.Parse(id));
                    break;
                case EntityTypes.Change:
                    item = new Change(int.Parse(id));
                    break;
                case EntityTypes.Purchase:
                    item = new Purchase(int.Parse(id));
                    break;
            }

            // A type matching no case adds null to the list here, while the null check below
            // leaves the grid untouched.
            _preSelectedWorkItems.Add(item);

            if (item != null)
            {
                if (!uxGridView_WorkItems.RowSelector.PreSelectedValues.Contains(item.Identifier.ToString()))
                {
                    uxGridView_WorkItems.RowSelector.PreSelectedValues.Add(item.Identifier.ToString());
                }
            }
        }

        /// <summary>
        /// Null unless the host sets it; Page_Load then skips the cookie restore, while the search
        /// button throws.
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

        /// <summary>
        /// Applied to the wrapper div's inline style at once when the div exists, and again by
        /// Page_Load on every request; Unit.Empty leaves the style unchanged.
        /// </summary>
        public Unit Height
        {
            get
            {
                if (ViewState[HEIGHT_KEY] == null)
                {
                    return Unit.Empty;
                }
                else
                {
                    return (Unit)ViewState[HEIGHT_KEY];
                }
            }
            set
            {
                ViewState[HEIGHT_KEY] = value;

                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = value.ToString();
                }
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
                else
                {
                    return (Unit)ViewState[WIDTH_KEY];
                }
            }
            set
            {
                ViewState[WIDTH_KEY] = value;

                if (value != Unit.Empty && uxDiv_GridViewWrapper != null)
                {
                    uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = value.ToString();
                }
            }
        }

        /// <summary>
        /// Delegates straight to the grid, so it is not kept in this control's ViewState. DataBound
        /// uses it to decide whether the number link opens the item or returns it to the opener,
        /// and it is passed on to Select and SelectCount.
        /// </summary>
        public bool MultipleSelect
        {
            get
            {
                return uxGridView_WorkItems.AutoGenerateRowSelector;
            }
            set
            {
                uxGridView_WorkItems.AutoGenerateRowSelector = value;
            }
        }

        /// <summary>
        /// Counts the rows on the current grid page only, and means something only after the grid
        /// has bound.
        /// </summary>
        public int RowCount
        {
            get { return uxGridView_WorkItems.Rows.Count; }
        }

        /// <summary>
        /// Stored as an int and cast back; defaults to Incident when never set. It goes with the
        /// child type to WorkItemService and into the client doReturn call.
        /// </summary>
        public EntityTypes ParentEntityType
        {
            get
            {
                if (ViewState[PARENT_ENTITY_TYPE_KEY] == null)
                {
                    return EntityTypes.Incident;
                }
                else
                {
                    return (EntityTypes)(int)ViewState[PARENT_ENTITY_TYPE_KEY];
                }
            }
            set
            {
                ViewState[PARENT_ENTITY_TYPE_KEY] = (int)value;
            }
        }

        /// <summary>
        /// Decides which entity class is created for selected and pre-selected values, which search
        /// and grid columns Page_Load keeps, which status choices are listed and which items the
        /// queries return.
        /// </summary>
        public EntityTypes ChildrenEntityType
        {
            get
            {
                if (ViewState[CHILDREN_ENTITY_TYPE_KEY] == null)
                {
                    return EntityTypes.Incident;
                }
                else
                {
                    return (EntityTypes)(int)ViewState[CHILDREN_ENTITY_TYPE_KEY];
                }
            }
            set
            {
                ViewState[CHILDREN_ENTITY_TYPE_KEY] = (int)value;
            }
        }
        
        #endregion

        #region Event Handlers

        /// <summary>
        /// Clears every selected row in the grid's row selector when the whole selected list has
        /// been emptied.
        /// </summary>
        private void SelectedWorkItems_Cleared()
        {
            //NOTE: this accounts for someone removing ALL WorkItems from the _selectedWorkItems collection
            uxGridView_WorkItems.RowSelector.ClearSelectedRows(uxGridView_WorkItems);
        }

        /// <summary>
        /// Removes the removed item's identifier from the grid's pre-selected values; a value that
        /// is not an IWorkItem is ignored.
        /// </summary>
        private void PreSelectedWorkItems_Removed(int index, object value)
        {
            IWorkItem workItem = value as IWorkItem;

            if (workItem != null)
            {
                uxGridView_WorkItems.RowSelector.PreSelectedValues.Remove(workItem.Identifier.ToString());
            }
        }

        /// <summary>
        /// Empties the grid's pre-selected values together with the list.
        /// </summary>
        private void PreSelectedWorkItems_Cleared()
        {
            uxGridView_WorkItems.RowSelector.PreSelectedValues.Clear();
        }

        /// <summary>
        /// Adds the new item's identifier to the grid's pre-selected values once, skipping it when
        /// it is already present or the value is not an IWorkItem.
        /// </summary>
        private void PreSelectedWorkItems_Inserted(int index, object value)
        {
            IWorkItem workItem = value as IWorkItem;

            if (workItem != null)
            {
                if (!uxGridView_WorkItems.RowSelector.PreSelectedValues.Contains(workItem.Identifier.ToString()))
                {
                    uxGridView_WorkItems.RowSelector.PreSelectedValues.Add(workItem.Identifier.ToString());
                }
            }
        }

        /// <summary>
        /// Fails fast when the page head is not a server control, since the stylesheet link can
        /// only be added through Page.Header. The link goes in at index 0, ahead of everything else
        /// in the head, and each instance adds its own link with no duplicate check, unlike the
        /// script include in Page_Load.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // The {1} newline puts the link on its own line in the rendered head; the URL is
            // resolved relative to this control.
            LiteralControl myStyle = new LiteralControl(String.Format(@"{1}<link href=""{0}""  rel=""stylesheet"" type=""text/css""/>", ResolveUrl("WorkItemSelect.ascx.css"), Environment.NewLine));
            Page.Header.Controls.AddAt(0, myStyle);

            base.OnInit(e);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Registration is keyed, so several instances on one page include the script only
            // once.
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("WorkItemSelectJavascript"))
            {
                Page.ClientScript.RegisterClientScriptInclude("WorkItemSelectJavascript", ResolveClientUrl("WorkItemSelect.ascx.js"));
            }

            // Column pruning, cookie restore and input setup run only on the first request; on
            // postbacks the dropdown items come back from ViewState with these changes already
            // made.
            if (!IsPostBack)
            {
                ListItem item = null;

                // A fixed status filter makes searching by status pointless, so both status search
                // columns are removed. The same rule follows below for customer, company and
                // category, each gated by FilterKey instead.
                if (FilterStatus && FilterStatusKey > 0)
                {
                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Status.Label");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }

                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Status.Type");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }
                }

                if (FilterCustomer && FilterKey > 0)
                {
                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.FirstName");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }

                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.LastName");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }
                }

                if (FilterCompany && FilterKey > 0)
                {
                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Company.Name");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }
                }

                if (FilterCategory && FilterKey > 0)
                {
                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Category.Entry");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }
                }


                IWorkItem workItem = null;

                // Creates an empty instance of the child type only to read its
                // DescriptionSortExpression at the end of this branch; a type outside the four
                // cases leaves it null, and no Description column is added.
                switch ((int)ChildrenEntityType)
                {
                    case EntityTypes.Incident:
                        workItem = new Incident();
                        break;
                    case EntityTypes.Problem:
                        // Problems lose the customer and company search columns as well as the
                        // matching grid columns.
                        workItem = new Problem();
                        item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.FirstName");

                        if (item != null)
                        {
                            uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                        }

                        item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.LastName");

                        if (item != null)
                        {
                            uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                        }

                        item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Company.Name");

                        if (item != null)
                        {
                            uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                        }

                        // Hiding the Customer & Company columns (it is now identified by the description)
                        uxGridView_WorkItems.Columns[3].Visible = false;
                        uxGridView_WorkItems.Columns[4].Visible = false;
                        break;
                    case EntityTypes.Change:
                        workItem = new Change();
                        break;
                    case EntityTypes.Purchase:
                        workItem = new Purchase();
                        break;
                }

                //set as invisible it does not make sense to have the category column with the purchase dialog
                //or if the category setting is off
                if (ChildrenEntityType == EntityTypes.Purchase
                   || !(SysConfig.Incident.Categories.Enabled))
                {
                    uxGridView_WorkItems.Columns[6].Visible = false;

                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Category.Entry");

                    if (item != null)
                    {
                        uxDropDownList_WorkItemSearchColumn.Items.Remove(item);
                    }

                    // In this case the customer search columns point at CustomerRecipient instead,
                    // and grid columns 3 and 4 sort by recipient name and recipient company; for
                    // problems those items are already gone, so the null checks skip them.
                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.FirstName");

                    if (item != null)
                    {
                        item.Value = "CustomerRecipient.FirstName";
                    }

                    item = uxDropDownList_WorkItemSearchColumn.Items.FindByValue("Customer.LastName");

                    if (item != null)
                    {
                        item.Value = "CustomerRecipient.LastName";
                    }

                    uxGridView_WorkItems.Columns[3].SortExpression = "CustomerRecipient.LastName";
                    uxGridView_WorkItems.Columns[4].SortExpression = "CustomerRecipientCompany.Name";
                }



                // Skipped when PerformSearch ran first or no cookie name is set. A stored value no
                // longer in the list, such as a column removed by the pruning above, leaves no
                // item explicitly selected, so the dropdown falls back to its first item.
                if (loadSettingsFromCookie && this.SearchSettingsCookieName != null)
                {
                    try
                    {
                        HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];

                        if (cookie != null)
                        {
                            string workItemSearchColumn = cookie.Values[SEARCH_COLUMN];
                            string workItemSearchType = cookie.Values[SEARCH_TYPE];

                            if (workItemSearchColumn != null)
                            {
                                // ClearSelection comes first because a DropDownList throws at
                                // render time when more than one item is marked selected.
                                uxDropDownList_WorkItemSearchColumn.ClearSelection();
                                ListItem li = uxDropDownList_WorkItemSearchColumn.Items.FindByValue(workItemSearchColumn);

                                if (li != null)
                                {
                                    li.Selected = true;
                                }
                            }

                            if (workItemSearchType != null)
                            {
                                uxDropDownListWorkItemSearchType.ClearSelection();
                                ListItem li = uxDropDownListWorkItemSearchType.Items.FindByValue(workItemSearchType);

                                if (li != null)
                                {
                                    li.Selected = true;
                                }
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        // Any failure while reading the cookie is logged at Error level, and the
                        // control keeps its default selections instead of failing the page.
                        NameValueCollection nvcEventInfo = new NameValueCollection();
                        nvcEventInfo.Add("Exception:", error.ToString());
                        LoggingManager.Publish(String.Format("Unable to load settings from \"{0}\" cookie.", SearchSettingsCookieName), nvcEventInfo, LogEntryLevel.Error);
                    }
                }

                // Called directly with null arguments, which the handler never reads, to build the
                // search-type list and show the inputs that match the selected column.
                uxDropDownList_WorkItemSearchColumn_SelectedIndexChanged(null, null);

                // Added last on first load, so the Description search column ends the list; both
                // its value and grid column 9's sort expression come from the entity instance.
                if (workItem != null)
                {
                    // Trying to be flexible with as many different WorkItems as we may have now or in the future.
                    uxGridView_WorkItems.Columns[9].SortExpression = workItem.DescriptionSortExpression;
                    uxDropDownList_WorkItemSearchColumn.Items.Add(new ListItem("Description", workItem.DescriptionSortExpression));
                }
            }

            // Reapplied on every request, postbacks included, from the values kept in ViewState.
            if (Height != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();
            }

            if (Width != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
            }

            // After a search click, registers a call to the client function setFromSearchClick
            // with 'false'; the key includes the current tick count, so each request registers its
            // own script.
            if (Boolean.Parse(uxHiddenField_FromSearchClick.Value))
            {
                ScriptManager.RegisterStartupScript(this.Page, Page.GetType(), String.Format("setFromSearchClick_{0}", DateTime.Now.Ticks),
                                                    "setFromSearchClick('false');", true);
            }

            // Whenever the created-date column is selected the client date handler runs on load,
            // including postbacks where InitWorkItemSearchType did not run.
            if (!string.IsNullOrEmpty(uxDropDownList_WorkItemSearchColumn.SelectedValue))
            {
                if (uxDropDownList_WorkItemSearchColumn.SelectedValue == "CreatedDate")
                {
                    ScriptManager.RegisterStartupScript(this.Page,
                                                    this.Page.GetType(),
                                                    "HandleDateSearchTypeChange",
                                                    "HandleDateSearchTypeChange();",
                                                    true);
                }
            }
        }

        protected void uxButton_WorkItemSearch_Click(object sender, EventArgs e)
        {
            // Status, priority and created-date searches take no text (InitWorkItemSearchType hides
            // the box), but Select and SelectCount query only with one: "*" stands for it, as after
            // Show All, so these searches list their items from a new picker too.
            if (!uxTextBox_WorkItemSearch.Visible && uxTextBox_WorkItemSearch.Text == String.Empty)
            {
                uxTextBox_WorkItemSearch.Text = "*";
            }

            // Only the column and the search type are saved. The cookie the browser sent is
            // updated in place when present, and its expiry moves 30 days ahead on every search.
            // Without a cookie name the click throws, whereas Page_Load just skips the restore.
            if (this.SearchSettingsCookieName != null)
            {
                HttpCookie cookie = Request.Cookies[SearchSettingsCookieName];

                if (cookie == null)
                {
                    cookie = new HttpCookie(SearchSettingsCookieName);
                }

                cookie.Values.Set(SEARCH_COLUMN, uxDropDownList_WorkItemSearchColumn.SelectedValue);
                cookie.Values.Set(SEARCH_TYPE, uxDropDownListWorkItemSearchType.SelectedValue);

                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0); //30 day cookie.

                Response.Cookies.Add(cookie);
            }
            else
            {
                throw (new Exception("The SearchSettingCookieName property is null and must be specified to persist setting."));
            }
        }

        /// <summary>
        /// Resets to a plain "*" search on the first column. When Select sees "*" as a search click
        /// on a text column it adds no column criterion and stores none, so only the fixed filters
        /// apply and the within-results history is dropped.
        /// </summary>
        protected void uxButton_WorkItemShowAll_Click(object sender, EventArgs e)
        {
            uxTextBox_WorkItemSearch.Text = "*";
            uxDropDownList_WorkItemSearchColumn.SelectedIndex = 0;
            // The handler is called directly because setting SelectedIndex in code raises no
            // SelectedIndexChanged event.
            uxDropDownList_WorkItemSearchColumn_SelectedIndexChanged(null, null);
            uxCheckBox_SearchWithinResults.Checked = false;
        }

        /// <summary>
        /// Sets the text to "*" without touching the column, the type or the within-results
        /// checkbox.
        /// </summary>
        public void ResetSearchString()
        {
            uxTextBox_WorkItemSearch.Text = "*";
        }

        /// <summary>
        /// Supplies the control's ViewState settings to Select and SelectCount under their
        /// parameter names. Each one is added only when missing, so a parameter of the same name
        /// declared on the data source wins. PreviousSearchFilters is passed as the list object
        /// itself, so Select's changes to it are changes to the list held in ViewState.
        /// </summary>
        protected void uxObjectDataSource_WorkItems_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("previousSearchFilters"))
            {
                e.InputParameters.Add("previousSearchFilters", PreviousSearchFilters);
            }
            if (!e.InputParameters.Contains("parentEntityType"))
            {
                e.InputParameters.Add("parentEntityType", ParentEntityType);
            }
            if (!e.InputParameters.Contains("childrenEntityType"))
            {
                e.InputParameters.Add("childrenEntityType", ChildrenEntityType);
            }
            if (!e.InputParameters.Contains("multipleSelect"))
            {
                e.InputParameters.Add("multipleSelect", MultipleSelect);
            }
            if (!e.InputParameters.Contains("filterStatus"))
            {
                e.InputParameters.Add("filterStatus", FilterStatus);
            }
            if (!e.InputParameters.Contains("filterCustomer"))
            {
                e.InputParameters.Add("filterCustomer", FilterCustomer);
            }
            if (!e.InputParameters.Contains("filterCompany"))
            {
                e.InputParameters.Add("filterCompany", FilterCompany);
            }
            if (!e.InputParameters.Contains("filterCategory"))
            {
                e.InputParameters.Add("filterCategory", FilterCategory);
            }
            if (!e.InputParameters.Contains("filterStatusKey"))
            {
                e.InputParameters.Add("filterStatusKey", FilterStatusKey);
            }
            if (!e.InputParameters.Contains("filterKey"))
            {
                e.InputParameters.Add("filterKey", FilterKey);
            }

        }

        /// <summary>
        /// Wires each data row's number link and reformats its created date, then updates the
        /// within-results checkbox once all rows exist.
        /// </summary>
        protected void uxGridView_WorkItems_DataBound(object sender, EventArgs e)
        {
            foreach (GridViewRow row in (sender as GridView).Rows)
            {
                if (row.RowType == DataControlRowType.DataRow)
                {
                    // The grid's DataKeys must include Identifier, and its value must parse as an
                    // int.
                    int identifier = int.Parse((sender as GridView).DataKeys[row.RowIndex]["Identifier"].ToString());

                    LinkButton uxLinkButton_Number = row.FindControl("uxLinkButton_Number") as LinkButton;

                    // With multiple select the link opens the item through openWorkItem with the
                    // child type name in lower case and cancels the postback; otherwise it calls
                    // doReturn with the identifier and both entity types as ints, then closes the
                    // window.
                    if (MultipleSelect)
                    {
                        uxLinkButton_Number.OnClientClick = String.Format("openWorkItem({0}, \'{1}\');return false;",
                                                                          identifier,
                                                                          ChildrenEntityType.ToString().ToLower());
                    }
                    else
                    {
                        uxLinkButton_Number.OnClientClick = String.Format("doReturn({0}, {1}, {2}); window.close();",
                                                                          identifier,
                                                                          (int)ParentEntityType,
                                                                          (int)ChildrenEntityType);
                    }

                    Label uxLabel_CreatedDateItemTemplate = row.FindControl("uxLabel_CreatedDateItemTemplate") as Label;

                    // Any failure here, including a label not found or a date that does not parse,
                    // is swallowed and leaves the text as bound.
                    try
                    {
                        uxLabel_CreatedDateItemTemplate.Text = DateFormatter.FormatDate(DateTime.Parse(uxLabel_CreatedDateItemTemplate.Text));
                    }
                    catch
                    { }
                }
            }

            HandleSearchWithinState();
        }

        /// <summary>
        /// Select method of the ObjectDataSource, called with paging and sort values plus the
        /// parameters from the Selecting handler. With no search text it returns an empty list
        /// without querying, so the grid stays empty until a search or Show All sets text.
        /// Otherwise it builds a paged EntityQuery, runs it, and replaces previousSearchFilters
        /// with the user criteria it used.
        /// </summary>
        public static List<IWorkItem> uxObjectDataSource_WorkItems_Select(string searchColumn, string searchType, string searchText, string searchEnum, string sortExpression, int maximumRows,
            int startRowIndex, bool appendSearch, string fromSearchClick, DateTime? selectedStartDate, DateTime? selectedEndDate, List<EntityQuery.SearchFilter> previousSearchFilters,
            EntityTypes parentEntityType, EntityTypes childrenEntityType, bool multipleSelect, bool filterStatus, bool filterCustomer, bool filterCompany, bool filterCategory,
            int filterStatusKey, int filterKey)
        {
            List<IWorkItem> collection = null;

            if (searchText != null && searchText != String.Empty)
            {
                EntityQuery query = new EntityQuery();

                query.EnablePaging = true;
                query.SortExpression = sortExpression;
                query.StartRowIndex = startRowIndex;
                query.MaximumRows = maximumRows;

				// Fixed filters come first, and only when their key is above 0; their place at the
				// front matters when they are taken out of previousSearchFilters after the query.
				if (filterStatus && filterStatusKey > 0)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Type", EntityQuery.SearchFilterCondition.InFlag, filterStatusKey));
				}
				if (filterCustomer && filterKey > 0)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}
				if (filterCompany && filterKey > 0)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Company.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}
				if (filterCategory && filterKey > 0)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Category.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}

                // fromSearchClick must be "true" or "false" for Boolean.Parse. For Status.Type and
                // Priority the value comes from searchEnum, so "3" becomes the int 3; for
                // CreatedDate the two pickers give the start and end; other columns search the
                // text as given.
                bool isSearchClick = Boolean.Parse(fromSearchClick);
                bool isEnumSearch = (searchColumn == "Status.Type" || searchColumn == "Priority");
                bool isDateSearch = (searchColumn == "CreatedDate");
                object searchObject = null;
                object searchEndObject = null;


                if (searchColumn == "Status.Type"
                   || searchColumn == "Priority") //can search by enum value
                {
                    searchObject = int.Parse(searchEnum);
                }
                else if (isDateSearch)
                {
                    if (selectedStartDate != null)
                        searchObject = (DateTime)selectedStartDate;

                    if (selectedEndDate != null)
                        searchEndObject = (DateTime)selectedEndDate;
                }
                else
                {
                    searchObject = searchText;
                }

                // A column criterion is left out only for a search click on a text column with
                // "*", which lists everything the fixed filters allow and leaves no stored
                // criteria afterwards.
                if (isEnumSearch || isDateSearch || isSearchClick == false || searchText.Trim() != "*")
                {
                    EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
                    // searchType holds the numeric SearchFilterCondition value set up by
                    // InitWorkItemSearchType; Between takes an end value as well, every other
                    // condition one value.
                    if (int.Parse(searchType) == (int)EntityQuery.SearchFilterCondition.Between)
                    {
                        filter = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchObject, searchEndObject);
                    }
                    else
                    {
                        filter = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchObject);
                    }

                    // On a bind that is not a search click, such as paging or sorting, the stored
                    // criteria are reused and the new criterion is not added, whatever
                    // appendSearch says. On a search click without append only the new criterion
                    // applies. On a search click with append it goes in front of the stored ones;
                    // with none stored, no column criterion is added.
                    if (appendSearch == false && isSearchClick == false && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }

                    if (appendSearch && isSearchClick == false && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }

                    if (appendSearch == false)
                    {
                        if (isSearchClick)
                        {
                            query.SearchFilters.Add(filter);
                        }
                    }

                    if (appendSearch == true)
                    {
                        if (isSearchClick == true && previousSearchFilters.Count > 0)
                        {
                            query.SearchFilters.Add(filter);
                            query.SearchFilters.AddRange(previousSearchFilters);
                        }
                    }
                }

                collection = WorkItemService.GetCollection(parentEntityType, childrenEntityType, query);

                // Refills the caller's list in place, the same object held in ViewState, so the
                // next bind sees these criteria. The fixed filters are then taken out, so that the
                // next query, which adds them again, does not carry them twice.
                previousSearchFilters.Clear();
                previousSearchFilters.AddRange(query.SearchFilters);

				if (filterStatus && filterStatusKey > 0)
				{
					// Find returns the first criterion on that property, which is the fixed one
					// because fixed filters were added first; Remove with null, when nothing is
					// found, changes nothing.
					previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
					{
						return (previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Status.Type");
					}));
				}
				if (filterCustomer && filterKey > 0)
				{
					previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
					{
						return (previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Customer.Identifier");
					}));
				}
				if (filterCompany && filterKey > 0)
				{
					previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
					{
						return (previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Company.Identifier");
					}));
				}
				if (filterCategory && filterKey > 0)
				{
					previousSearchFilters.Remove(previousSearchFilters.Find(delegate(EntityQuery.SearchFilter previousFilter)
					{
						return (previousFilter is EntityQuery.SearchFilterCriteria && (previousFilter as EntityQuery.SearchFilterCriteria).PropertyName == "Category.Identifier");
					}));
				}
			}
            else
            {
                // Empty text means no search has been made: no query runs, and
                // previousSearchFilters is left as it was.
                collection = new List<IWorkItem>();
            }

            return collection;
        }

        /// <summary>
        /// Count method paired with Select and taking the same search values. It rebuilds the
        /// criteria to return the total used for paging, but never changes previousSearchFilters.
        /// Empty search text gives 0 without a query.
        /// </summary>
        public static int uxObjectDataSource_WorkItems_SelectCount(string searchColumn, string searchType, string searchText, string searchEnum, bool appendSearch, string fromSearchClick,
            List<EntityQuery.SearchFilter> previousSearchFilters, DateTime? selectedStartDate, DateTime? selectedEndDate, EntityTypes parentEntityType, EntityTypes childrenEntityType,
            bool multipleSelect, bool filterStatus, bool filterCustomer, bool filterCompany, bool filterCategory, int filterStatusKey, int filterKey)
        {
            int count = 0;

            if (searchText != null && searchText != String.Empty)
            {
                bool isSearchClick = Boolean.Parse(fromSearchClick);
                bool isEnumSearch = (searchColumn == "Status.Type" || searchColumn == "Priority");
                bool isDateSearch = (searchColumn == "CreatedDate");
                object searchObject = null;
                object searchEndObject = null;

                if (searchColumn == "Status.Type"
                   || searchColumn == "Priority") //can search by enum value
                {
                    searchObject = int.Parse(searchEnum);
                }
                else if (isDateSearch)
                {
                    if (selectedStartDate != null)
                        searchObject = (DateTime)selectedStartDate;

                    if (selectedEndDate != null)
                        searchEndObject = (DateTime)selectedEndDate;
                }
                else
                {
                    searchObject = searchText;
                }


                EntityQuery query = new EntityQuery();

				// Here each fixed filter is added whenever its flag is set, with its key passed as
				// it is.
				if (filterStatus)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Status.Type", EntityQuery.SearchFilterCondition.InFlag, filterStatusKey));
				}
				if (filterCustomer)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Customer.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}
				if (filterCompany)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Company.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}
				if (filterCategory)
				{
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Category.Identifier", EntityQuery.SearchFilterCondition.Is, filterKey));
				}

				// A search click on a text column with "*" counts with only the fixed filters, the
				// same case in which Select adds no column criterion.
				if (isEnumSearch == false && isDateSearch == false && isSearchClick != false && searchText.Trim() == "*")
				{
					count = WorkItemService.GetCount(parentEntityType, childrenEntityType, query);
				}
				else
				{
                EntityQuery.SearchFilterCriteria filter = new EntityQuery.SearchFilterCriteria();
                    if (int.Parse(searchType) == (int)EntityQuery.SearchFilterCondition.Between)
                    {
                        filter = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchObject, searchEndObject);
                    }
                    else
                    {
                        filter = new EntityQuery.SearchFilterCriteria(searchColumn, (EntityQuery.SearchFilterCondition)int.Parse(searchType), searchObject);
                    }

					// Combines the new criterion with the stored ones by the same rules as Select:
					// stored criteria for binds that are not search clicks, the new one alone for
					// a plain search click, and both for an appended search with stored criteria.
					if (appendSearch == false && isSearchClick == false && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }

                    if (appendSearch && isSearchClick == false && previousSearchFilters.Count > 0)
                    {
                        query.SearchFilters.AddRange(previousSearchFilters);
                    }

                    if (appendSearch == false)
                    {
                        if (isSearchClick)
                        {
                            query.SearchFilters.Add(filter);
						}
					}
					
                    if (appendSearch == true)
                    {
                        if (isSearchClick == true && previousSearchFilters.Count > 0)
                        {
                            query.SearchFilters.Add(filter);
                            query.SearchFilters.AddRange(previousSearchFilters);
						}
					}

                    count = WorkItemService.GetCount(parentEntityType, childrenEntityType, query);
                }
            }
            else
            {
                count = 0;
            }

            return count;
        }

        //Per Req5779, handles the checkbox disabled/enabled state
        private void HandleSearchWithinState()
        {
            // Acts only after a search click, so paging and sorting binds leave the checkbox as it
            // is. The box is enabled only when a status, priority or date search, or a text search
            // other than "*", returned rows. Otherwise, for example text "abc" giving 0 rows, the
            // stored criteria are dropped and the box is unchecked and disabled.
            bool isSearchClick = Boolean.Parse(uxHiddenField_FromSearchClick.Value);

            if (isSearchClick)
            {
                bool isEnumSearch = (uxDropDownList_WorkItemSearchColumn.SelectedValue == "Status.Type" || uxDropDownList_WorkItemSearchColumn.SelectedValue == "Priority");
                bool isDateSearch = (uxDropDownList_WorkItemSearchColumn.SelectedValue == "CreatedDate");
                if (isEnumSearch || isDateSearch
                    || (uxTextBox_WorkItemSearch.Text != "*" && !string.IsNullOrEmpty(uxTextBox_WorkItemSearch.Text)))
                {
                    if (uxGridView_WorkItems.Rows.Count > 0)
                    {
                        uxCheckBox_SearchWithinResults.Enabled = true;
                        return;
                    }
                }

                // This runs after Select stored its criteria during binding, so those are
                // discarded and the next read of PreviousSearchFilters starts with an empty list.
                this.PreviousSearchFilters = null;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }

        /// <summary>
        /// Lets the host preset text, column and type. It has to run before this control's
        /// first-load Page_Load, as the host page's own Page_Load does, or the cookie has already
        /// been applied. A column or type value not in its list throws NullReferenceException,
        /// which is logged; the text is set by then, but the cookie is not skipped.
        /// </summary>
        public void PerformSearch(string searchColumn, string searchType, string searchText)
        {

            try
            {
                uxTextBox_WorkItemSearch.Text = searchText;

                if (!string.IsNullOrEmpty(searchColumn))
                {
                    uxDropDownList_WorkItemSearchColumn.ClearSelection();
                    uxDropDownList_WorkItemSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                }

                if (!string.IsNullOrEmpty(searchType))
                {
                    uxDropDownListWorkItemSearchType.ClearSelection();
                    uxDropDownListWorkItemSearchType.Items.FindByValue(searchType).Selected = true;
                }

                //pull settings from the cookie earlier in page_load and that overrides any passed arguement
                loadSettingsFromCookie = false;
            }
            catch (Exception error)
            {
                NameValueCollection nvcEventInfo = new NameValueCollection();
                nvcEventInfo.Add("Exception:", error.ToString());
                LoggingManager.Publish(String.Format("Unable to perform search on {0}.", searchColumn), nvcEventInfo, LogEntryLevel.Error);
            }
        }

        /// <summary>
        /// Rebuilds the search-type choices and shows the inputs for the kind of column. Text
        /// columns get Contains, Starts With and Ends With (1 to 3); enum columns get only the enum
        /// dropdown; date columns get Before, After and Between with their SearchFilterCondition
        /// values, plus the date pickers and the shared calendar. Every kind ends with Is (4), and
        /// Select parses the chosen value back with int.Parse.
        /// </summary>
        private void InitWorkItemSearchType(bool enumSearch, bool dateSearch)
        {
            uxDropDownListWorkItemSearchType.Items.Clear();

            if (enumSearch == false && dateSearch == false)
            {
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Contains", "1"));
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Starts With", "2"));
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Ends With", "3"));

                uxDropDownListWorkItemEnum.Visible = false;
                uxTextBox_WorkItemSearch.Visible = true;
                uxDatePicker_StartDate.Visible = false;
                uxDatePicker_EndDate.Visible = false;
                uxCalendar_SharedCalendar.Visible = false;

                // The date-only onchange handler is removed when switching away from a date
                // column, since control attributes carry over between requests.
                if (!string.IsNullOrEmpty(uxDropDownListWorkItemSearchType.Attributes["onchange"]))
                {
                    uxDropDownListWorkItemSearchType.Attributes.Remove("onchange");
                }
            }
            else if (enumSearch)
            {
                uxDropDownListWorkItemEnum.Visible = true;
                uxTextBox_WorkItemSearch.Visible = false;
                uxDatePicker_StartDate.Visible = false;
                uxDatePicker_EndDate.Visible = false;
                uxCalendar_SharedCalendar.Visible = false;

                if (!string.IsNullOrEmpty(uxDropDownListWorkItemSearchType.Attributes["onchange"]))
                {
                    uxDropDownListWorkItemSearchType.Attributes.Remove("onchange");
                }
            }
            else if (dateSearch)
            {
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Before", ((int)EntityQuery.SearchFilterCondition.Before).ToString()));
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("After", ((int)EntityQuery.SearchFilterCondition.After).ToString()));
                uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Between", ((int)EntityQuery.SearchFilterCondition.Between).ToString()));

                uxDropDownListWorkItemEnum.Visible = false;
                uxTextBox_WorkItemSearch.Visible = false;
                uxDatePicker_StartDate.Visible = true;
                uxDatePicker_EndDate.Visible = true;
                uxCalendar_SharedCalendar.Visible = true;

                // The same client handler runs on change of the search type and, through the
                // startup script, once when the page loads.
                uxDropDownListWorkItemSearchType.Attributes.Add("onchange", "HandleDateSearchTypeChange();");
                ScriptManager.RegisterStartupScript(this.Page,
                                                    this.Page.GetType(),
                                                    "HandleDateSearchTypeChange",
                                                    "HandleDateSearchTypeChange();",
                                                    true);
            }

            uxDropDownListWorkItemSearchType.Items.Add(new ListItem("Is", "4"));
        }

        /// <summary>
        /// Reads only the dropdown's selected value, so it can be called directly with null
        /// arguments, as Page_Load and Show All do. Status and priority fill the enum dropdown
        /// first, CreatedDate gets the date inputs, and any other value gets the text inputs.
        /// </summary>
        protected void uxDropDownList_WorkItemSearchColumn_SelectedIndexChanged(object sender, EventArgs e)
        {
            bool dateSearch = uxDropDownList_WorkItemSearchColumn.SelectedValue == "CreatedDate";

            if (uxDropDownList_WorkItemSearchColumn.SelectedValue == "Status.Type" || uxDropDownList_WorkItemSearchColumn.SelectedValue == "Priority")
            {
                if (uxDropDownList_WorkItemSearchColumn.SelectedValue == "Status.Type")
                {
                    LoadWorkItemStatusTypes();
                }
                else if (uxDropDownList_WorkItemSearchColumn.SelectedValue == "Priority")
                {
                    // The priority choices are the same four for every child type, unlike the
                    // status choices.
                    uxDropDownListWorkItemEnum.Items.Clear();
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Low", IncidentPriority.Low.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Medium", IncidentPriority.Medium.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("High", IncidentPriority.High.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Emergency", IncidentPriority.Emergency.ToString()));
                }

                // dateSearch is always false on this path, since the column is status or priority,
                // so the enum layout is the one chosen.
                InitWorkItemSearchType(true, dateSearch);
            }
            else
            {
                InitWorkItemSearchType(false, dateSearch);
            }
        }

        /// <summary>
        /// Fills the status choices with IncidentStatusTypes values for every child type: five for
        /// incidents, four for changes, and two for problems and purchases; any other type leaves
        /// the list empty.
        /// </summary>
        private void LoadWorkItemStatusTypes()
        {
            uxDropDownListWorkItemEnum.Items.Clear();

            switch ((int)ChildrenEntityType)
            {
                case EntityTypes.Incident:
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Closed", IncidentStatusTypes.Closed.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Open", IncidentStatusTypes.Open.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Reopened", IncidentStatusTypes.Reopened.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Scheduled", IncidentStatusTypes.Scheduled.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Suspended", IncidentStatusTypes.Suspended.ToString()));
                    break;
                case EntityTypes.Problem:
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Closed", IncidentStatusTypes.Closed.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Open", IncidentStatusTypes.Open.ToString()));
                    break;
                case EntityTypes.Change:
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Closed", IncidentStatusTypes.Closed.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Open", IncidentStatusTypes.Open.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Scheduled", IncidentStatusTypes.Reopened.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Suspended", IncidentStatusTypes.Suspended.ToString()));
                    break;
                case EntityTypes.Purchase:
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Closed", IncidentStatusTypes.Closed.ToString()));
                    uxDropDownListWorkItemEnum.Items.Add(new ListItem("Open", IncidentStatusTypes.Open.ToString()));
                    break;
            }
        }

        #endregion
    }
}
