/*
 * A user control lets a user pick contact email addresses from the configuration items that a host
 * page hands it. The host stores the items in ConfigurationItems before the first load, and that
 * list lives in a per-instance slice of the session keyed by a GUID kept in ViewState. On the
 * first request, Page_Load shows the items as tree roots, restores the search settings from a
 * cookie and selects the first item. A tree click swaps the selected item and rebinds the grid,
 * whose data source calls the static Select and SelectCount methods. Those methods gather the
 * item's contacts through GetContacts and filter them through IsMatch and GetContactPropertyValue.
 * SelectedContacts then reads the checked grid rows back as email addresses.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.LoggingManagement;
using Fenvolia.Collections;
using static Fenvolia.cSupport.EntityQuery;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	/// <summary>
	/// Summary description for 
	/// ConfigurationItemContactSelect.ascx.cs
	/// </summary>
	public partial class ConfigurationItemContactSelect : System.Web.UI.UserControl
	{
        /// <summary>
        /// Holds one tree row: ID and ParentID give its place in the hierarchy, Value carries the
        /// identifier as text for the click handler to parse, and Text is the name shown.
        /// </summary>
        public class ConfigurationItemNode
        {
            public ConfigurationItemNode(int id, int parentId, string value, string text)
            {
                _id = id;
                _parentId = parentId;
                _text = text;
                _value = value;
            }

            public string Text
            {
                get { return _text; }
                set { _text = value; }
            }

            public string Value
            {
                get { return _value; }
                set { _value = value; }
            }

            public int ID
            {
                get { return _id; }
                set { _id = value; }
            }

            public int ParentID
            {
                get { return _parentId; }
                set { _parentId = value; }
            }

            /// <summary>
            /// Holds a TreeNodeExpandMode cast to int; it stays 0 unless Page_Load sets it for
            /// items that have relationships.
            /// </summary>
            public int ExpandMode
            {
                get { return _expandMode; }
                set { _expandMode = value; }
            }

            private string _text;
            private string _value;
            private int _id;
            private int _parentId;
            private int _expandMode;
        }

        /// <summary>
        /// Flattens a customer or a support representative into one grid row, tagged with the role
        /// (contact type) it plays for the configuration item.
        /// </summary>
        public class ConfigurationItemContact
        {
            /// <summary>
            /// The two type checks are separate ifs, so an entity of any other type sets only
            /// ContactType and leaves the name, email, entity type and key null.
            /// </summary>
            public ConfigurationItemContact(EntityBase contatct, String contactType)
            {
                if (contatct is Customer)
                {
                    Customer customerContact = (Customer)contatct;
                    _firstName = customerContact.FirstName;
                    _lastName = customerContact.LastName;
                    _emailAddress = customerContact.EmailAddress;
                    _entityType = "Customer";
                    // For example, a customer with identifier 42 in the "Owner" role yields
                    // "<email>:Customer42Owner"; the text before the first colon is what
                    // SelectedContacts later returns.
                    _key = String.Format("{0}:Customer{1}{2}",
                        customerContact.EmailAddress,
                        customerContact.Identifier,
                        contactType);
                }
                if (contatct is SupportRepresentative)
                {
                    SupportRepresentative repContact = (SupportRepresentative)contatct;
                    _firstName = repContact.FirstName;
                    _lastName = repContact.LastName;
                    _emailAddress = repContact.EmailAddress;
                    _entityType = "Support Representative";
                    _key = String.Format("{0}:Rep{1}{2}",
                        repContact.EmailAddress, 
                        repContact.Identifier,
                        contactType);
                }
                // ContactType is set for every entity type, and it is the only field that is set
                // when the entity is neither kind.
                _contactType = contactType;
            }

            public String Key
            {
                get { return _key; }
                set { _key = value; }
            }

            public String FirstName
            {
                get { return _firstName; }
                set { _firstName = value; }
            }

            public String LastName
            {
                get { return _lastName; }
                set { _lastName = value; }
            }

            public String EmailAddress
            {
                get { return _emailAddress; }
                set { _emailAddress = value; }
            }

            public String EntityType
            {
                get { return _entityType; }
                set { _entityType = value; }
            }

            public String ContactType
            {
                get { return _contactType; }
                set { _contactType = value; }
            }

            private string _key;
            private string _firstName;
            private string _lastName;
            private string _emailAddress;
            private string _entityType;
            private string _contactType;
        }

        /// <summary>
        /// A typed front over the base collection's inner List, so callers pass and receive
        /// ConfigurationItemContact instead of object.
        /// </summary>
        public class ConfigurationItemContactCollection :
            CollectionWithEvents
        {
            public void Remove(ConfigurationItemContact value)
            {
                base.List.Remove(value);
            }

            public void Insert(
                Int32 index,
                ConfigurationItemContact value)
            {
                base.List.Insert(index, value);
            }

            /// <summary>
            /// Hides the base Add with a typed version and returns the index at which the item
            /// landed.
            /// </summary>
            public new int Add(ConfigurationItemContact value)
            {
                return base.List.Add(value);
            }

            public Boolean Contains(ConfigurationItemContact value)
            {
                return base.List.Contains(value);
            }

            /// <summary>
            /// Uses an as-cast, so an entry of any other type comes back as null instead of
            /// throwing.
            /// </summary>
            public new ConfigurationItemContact this[Int32 index]
            {
                get { return base.List[index] as ConfigurationItemContact; }
            }
        }
        #region Fields
        /// <summary>
        /// A ViewState key under which the host-supplied cookie name is stored, not the cookie name
        /// itself.
        /// </summary>
        private const string SEARCH_SETTINGS_KEY = "Fenvolia.cSupport.SearchSettingsCookieName";
        /// <summary>
        /// These two are sub-keys inside the search settings cookie; Page_Load reads them and the
        /// search button writes them.
        /// </summary>
        private const string SEARCH_TYPE = "CIContactSearchType";
        private const string SEARCH_COLUMN = "CIContactSearchColumn";
        private const string ROW_SELECTOR_ITEM_CHECKBOX = "uxCheckBox_ItemRowSelector";
        private const string ROW_SELECTOR_HIDDEN_FIELD = "uxHiddenField_ItemRowSelectorValue";
        private const string SELECTED_CONFIGURATION_ITEM = "SelectedConfigurationItem";
        private const string CONFIGURATION_ITEMS = "ConfigurationItems";
        /// <summary>
        /// ViewState keys for the optional size of the grid wrapper; a missing entry means
        /// Unit.Empty.
        /// </summary>
        private const string HEIGHT_KEY = "CIContactSelectHeight";
        private const string WIDTH_KEY = "CIContactSelectWidth";
        /// <summary>
        /// A ViewState key whose value is a fresh GUID per control instance; that GUID in turn keys
        /// this instance's slot in the session.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        /// <summary>
        /// Cached for the current request only, so the session is consulted at most once per
        /// request.
        /// </summary>
        private ListDictionary _sessionItems;

        /// <summary>
        /// These back-store caches are filled lazily by their properties and start null on each
        /// request, because the durable copies live in ViewState or the session.
        /// </summary>
        private List<SearchFilter> _previousSearchFilters;
        private ConfigurationItemCollection _configurationItems;
        private ConfigurationItem _selectedConfigurationItem;
        private List<String> _selectedContacts;
        #endregion
        /// <summary>
        /// Property used to specify the session key associated with a page's session.  If 
        /// no SessionKey is specified, an attempt is made to resolve a session key using the 
        /// SessionKeyId returned from a page's GET request.
        /// </summary>
        private String SessionKey
        {
            // A GUID is created on the first read and kept in ViewState, so it survives postbacks
            // of the same page, while a freshly loaded page gets a new one and therefore an empty
            // session slot.
            get
            {
                if (!(ViewState[SESSION_KEY] is String))
                {
                    Guid sessionKey = Guid.NewGuid();
                    ViewState.Add(SESSION_KEY, sessionKey.ToString());
                }
                return ViewState[SESSION_KEY] as String;

            }
        }

        /// <summary>
        /// Gets or sets this pages unique session collection.
        /// </summary>
        private ListDictionary SessionItems
        {
            // Keeping the control's state in its own ListDictionary under the GUID means two
            // instances, or two open copies of the page, don't overwrite each other's items in the
            // shared session.
            get
            {
                // retrieve the user control session state from the user session state
                if (_sessionItems == null)
                {
                    if (Session[SessionKey] is ListDictionary)
                    {
                        _sessionItems = Session[SessionKey] as ListDictionary;
                    }
                    else
                    {
                        Session[SessionKey] = _sessionItems = new ListDictionary();
                    }
                }

                return _sessionItems;
            }
        }
        /// <summary>
        /// The cookie name where search setting effecting know users will be stored
        /// </summary>
        public string SearchSettingsCookieName
        {
            // Returns null when the host never set it; Page_Load then skips the cookie restore,
            // and the search button throws.
            get { return ViewState[SEARCH_SETTINGS_KEY] as string; }
            set { ViewState[SEARCH_SETTINGS_KEY] = value; }
        }

        /// <summary>
        /// Exposed collection of column filters
        /// </summary>
        public List<SearchFilter> PreviousSearchFilters
        {
            // On the first read after a reset, a new empty list is created and stored in
            // ViewState, so callers never get null. Select mutates this same list in place, which
            // is how the filters carry from one search to the next.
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
            // Assigning null, as HandleSearchWithinState does, stores null in ViewState; the next
            // read then fails the type check and hands back a new empty list.
            set
            {
                _previousSearchFilters = value;
                ViewState["PreviousSearchFilters"] = _previousSearchFilters;
            }
        }

        /// <summary>
        /// Used to store and retrieve the list of configuration items associated with this user control
        /// </summary>
        public ConfigurationItemCollection ConfigurationItems
        {
            // The host must assign the items before Page_Load runs on the first request; otherwise
            // Count is 0 and the tree and the initial selection are never set up.
            get
            {
                if (_configurationItems == null)
                {
                    if (SessionItems[CONFIGURATION_ITEMS] is ConfigurationItemCollection)
                    {
                        _configurationItems = SessionItems[CONFIGURATION_ITEMS] as ConfigurationItemCollection;
                    }
                    else
                    {
                        SessionItems[CONFIGURATION_ITEMS] = _configurationItems = new ConfigurationItemCollection();
                    }
                }
                return _configurationItems;
            }
            set { SessionItems[CONFIGURATION_ITEMS] = _configurationItems = value; }
        }

        /// <summary>
        /// Represents the index of the currently selected configuration item from the collection of always
        /// viewable configuration items
        /// </summary>
        public ConfigurationItem SelectedConfigurationItem
        {
            // When nothing is stored yet, an empty ConfigurationItem is created and saved, so
            // reads never return null.
            get
            {
                if (_selectedConfigurationItem == null)
                {
                    if (SessionItems[SELECTED_CONFIGURATION_ITEM] is ConfigurationItem)
                    {
                        _selectedConfigurationItem = SessionItems[SELECTED_CONFIGURATION_ITEM] as ConfigurationItem;
                    }
                    else
                    {
                        SessionItems[SELECTED_CONFIGURATION_ITEM] = _selectedConfigurationItem = new ConfigurationItem();
                    }
                }
                return _selectedConfigurationItem;
            }
            set { SessionItems[SELECTED_CONFIGURATION_ITEM] = _selectedConfigurationItem = value; }
        }

        /// <summary>
        /// Returns the list of all selected contacts for any and all configuration items retrieved by
        /// invoking this user control.
        /// </summary>
        public List<String> SelectedContacts
        {
            // Built once per request from the grid's selected row values, which are the contact
            // keys; each key is cut down to the email address before the first colon.
            get
            {
                if (_selectedContacts == null)
                {
                    _selectedContacts = new List<String>();
                    foreach (String key in uxGridView_CIContacts.RowSelector.SelectedValues)
                    {
                        // For example, "<email>:Rep7Vendor" splits into "<email>" and
                        // "Rep7Vendor", and only "<email>" is kept; the same address can appear
                        // twice if it fills two roles.
                        _selectedContacts.Add(key.Split(':')[0]);
                    }
                }
                return _selectedContacts;
            }
        }

        public Unit Height
        {
            get
            {
                // Only a null check is made before the unboxing cast, so any non-null value must
                // have been stored through the setter as a Unit.
                if (ViewState[HEIGHT_KEY] == null)
                {
                    return Unit.Empty;
                }
                return (Unit)ViewState[HEIGHT_KEY];
            }
            set
            {
                ViewState[HEIGHT_KEY] = value;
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
            }
        }

        #region Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree, the cookie settings and the first selection are set up only on the first
            // request and only when there are items to show. Later postbacks rely on ViewState and
            // the session.
            // The script of the Configuration Item link goes on every request that has items (the
            // control is often shown by a postback, after the first request).
            if (ConfigurationItems.Count > 0 && !Page.ClientScript.IsClientScriptIncludeRegistered("ConfigurationItemContactSelectJavascript"))
            {
                // Registering by key means that a second instance on the same page doesn't include
                // the script twice.
                Page.ClientScript.RegisterClientScriptInclude(
                    "ConfigurationItemContactSelectJavascript",
                    ResolveClientUrl("~/Common/userControls/ConfigurationItemContactSelect.ascx.js"));
            }
            if (!IsPostBack)
            {
                // If we have any configuration items, then do an initial search
                if (ConfigurationItems.Count > 0)
                {
                    // Page load, restore search settings from cookie if one is specifed
                    if (SearchSettingsCookieName != null)
                    {
                        // A failure here, for example a value from the cookie that no list item
                        // has, is logged and swallowed, so the page still loads with the default
                        // search settings.
                        try
                        {
                            // retrieve the existing search settings cookie
                            HttpCookie searchSettingsCookie = Request.Cookies[SearchSettingsCookieName];
                            // determine if the cookie exists and retrieve its values
                            if (searchSettingsCookie != null)
                            {
                                String searchColumn = searchSettingsCookie.Values[SEARCH_COLUMN];
                                String searchType = searchSettingsCookie.Values[SEARCH_TYPE];

                                if (searchColumn != null)
                                {
                                    uxDropDownList_CIContactSearchColumn.ClearSelection();
                                    // Clearing the selection first matters, because a DropDownList
                                    // throws when more than one item is marked Selected.
                                    uxDropDownList_CIContactSearchColumn.Items.FindByValue(searchColumn).Selected = true;
                                }
                                if (searchType != null)
                                {
                                    uxDropDownListCIContactSearchType.ClearSelection();
                                    uxDropDownListCIContactSearchType.Items.FindByValue(searchType).Selected = true;
                                }
                            }
                        }
                        catch(Exception ex)
                        {
                            NameValueCollection _nvc = new NameValueCollection();
                            _nvc.Add("Exception:", ex.ToString());
                            LoggingManager.Publish(
                                String.Format(
                                    "Unable to load settings from \"{0}\" cookie.",
                                    SearchSettingsCookieName),
                                _nvc,
                                LogEntryLevel.Error,
                                0);
                        }
                    }

                    // Convert the configuration items to tree view nodes and load them
                    List<ConfigurationItemNode> _ciNodeList = new List<ConfigurationItemNode>();

                    // Configuring using the iterators
                    foreach (ConfigurationItem ci in ConfigurationItems)
                    {
                        // Make sure the necessary properties loaded
                        ci.LoadSpan.Name.Load = true;
                        ci.LoadSpan.Type.Name.Load = true;
                        ci.LoadSpan.Relationships.Load = true;

                        // Every item becomes a root (parent 0); its identifier is stored as text
                        // in Value, which is what NodeClick parses back.
                        ConfigurationItemNode _ciNode = new ConfigurationItemNode(ci.Identifier, 0, ci.Identifier.ToString(), ci.Name);

                        // Only items with relationships get the on-demand expand mode, so items
                        // without relationships show no expand arrow.
                        if (ci.Relationships.Count > 0)
                            _ciNode.ExpandMode = (int)TreeNodeExpandMode.WebService;

                        _ciNodeList.Add(_ciNode);
                    }

                    // Assign the node list to the configuration items if it exists to assign
                    uxTreeView_ConfigurationItems.DataSource = _ciNodeList;
                    uxTreeView_ConfigurationItems.DataBind();

                    // Makes the first item the default, so the grid's first bind has an item to
                    // read contacts from.
                    SelectedConfigurationItem = ConfigurationItems[0];
                    uxLabel_ConfigurationItem.Text = SelectedConfigurationItem.Name;
                }
            }
            // Runs on every request, because inline styles set here are not kept across postbacks
            // by this code.
            if (Height != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Height] = Height.ToString();
            }
            if (Width != Unit.Empty)
            {
                uxDiv_GridViewWrapper.Attributes.CssStyle[HtmlTextWriterStyle.Width] = Width.ToString();
            }
        }

        protected void uxTreeView_ConfigurationItems_NodeClick(object o, RadTreeNodeEventArgs e)
        {
            // Parses the clicked node's Value, which Page_Load filled with the item's identifier,
            // into a new item object for that identifier.
            SelectedConfigurationItem = new ConfigurationItem(Int32.Parse(e.Node.Value));

            // When the session list reports that it holds the item, the stored instance replaces
            // the fresh one, so the settings already made on it are reused.
            if (ConfigurationItems.Contains(SelectedConfigurationItem))
            {
                SelectedConfigurationItem = ConfigurationItems[ConfigurationItems.IndexOf(SelectedConfigurationItem)];
            }
            else
            {
                // Setting important loads for the following operations.  If we don't pre-set these loads, the associated
                // HasValue isn't initially correct and prevent certain operations from occuring in the
                // GetContact method
                SelectedConfigurationItem.LoadSpan.Name.Load = true;
                SelectedConfigurationItem.LoadSpan.Type.Name.Load = true;
                SelectedConfigurationItem.LoadSpan.Type.OptionalFields.Load = true;
                SelectedConfigurationItem.LoadSpan.Relationships.Load = true;
                
                SelectedConfigurationItem.LoadSpan.VendorDisplayName.Load = true;
                SelectedConfigurationItem.LoadSpan.VendorEmailAddress.Load = true;
                
                SelectedConfigurationItem.LoadSpan.PrimaryOwnerDisplayName.Load = true;
                SelectedConfigurationItem.LoadSpan.PrimaryOwnerEmailAddress.Load = true;
                
                SelectedConfigurationItem.LoadSpan.OtherRepsToNotify.DisplayName.Load = true;
                SelectedConfigurationItem.LoadSpan.OtherRepsToNotify.EmailAddress.Load = true;

                SelectedConfigurationItem.LoadSpan.OtherCustomersToNotify.DisplayName.Load = true;
                SelectedConfigurationItem.LoadSpan.OtherCustomersToNotify.EmailAddress.Load = true;
            }
            uxLabel_ConfigurationItem.Text = SelectedConfigurationItem.Name;
            // Rebinding raises the data source's Selecting event, which hands the newly selected
            // item to Select and SelectCount.
            uxGridView_CIContacts.DataBind();
        }

        /// <summary>
        /// Saves the chosen column and search type for later visits; the filtering itself happens
        /// when the grid binds and calls Select.
        /// </summary>
        protected void uxButton_CIContactSearch_Click(object sender, EventArgs e)
        {
            // Store search settings cookie if one is specifed
            if (SearchSettingsCookieName != null)
            {
                // retrieve the existing search settings cookie
                HttpCookie searchSettingsCookie = Request.Cookies[SearchSettingsCookieName];
                // determine if the cookie exists and persist its values, otherwise just create
                // the cookie
                if (searchSettingsCookie == null)
                {
                    searchSettingsCookie = new HttpCookie(SearchSettingsCookieName);
                }

                searchSettingsCookie.Values.Set(SEARCH_COLUMN, uxDropDownList_CIContactSearchColumn.SelectedValue);
                searchSettingsCookie.Values.Set(SEARCH_TYPE, uxDropDownListCIContactSearchType.SelectedValue);

                // The cookie is kept for 30 days from now and is sent back with the response each
                // time a search is made, which renews that period.
                searchSettingsCookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                Response.Cookies.Add(searchSettingsCookie);
            }
            else
                throw new Exception(
                    "The SearchSettingCookieName property is null and must be specified to persist setting.");
        }

        protected void uxButton_CIContactShowAll_Click(object sender, EventArgs e)
        {
            // "*" is the wildcard that Select and SelectCount read as no filter, which lists every
            // contact and clears the saved filters.
            uxTextBox_CIContactSearch.Text = "*";
        }
        #endregion

        #region Functions
        /// <summary>
        /// Clears all selected items in the grid.
        /// </summary>
        public void ClearSelectedContacts()
        {
            // Clears both the cached list for this request and the grid's own selection, so
            // neither one can bring the old choices back.
            SelectedContacts.Clear();
            uxGridView_CIContacts.RowSelector.ClearSelectedRows(uxGridView_CIContacts);
        }

        public void ResetSearchString()
        {
            uxTextBox_CIContactSearch.Text = "*";
        }

        /// <summary>
        /// ObjectDataSource matches input parameters to the select method's arguments by name, so
        /// these keys must stay equal to the parameter names of Select and SelectCount; existing
        /// entries are left as they are.
        /// </summary>
        protected void uxObjectDataSource_CIContacts_Selecting(
            object sender,
            ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("previousSearchFilters"))
            {
                e.InputParameters.Add(
                    "previousSearchFilters",
                    PreviousSearchFilters);
            }
            if (!e.InputParameters.Contains("configurationItem"))
            {
                e.InputParameters.Add(
                    "configurationItem",
                    SelectedConfigurationItem);
            }

        }

        /// <summary>
        /// Runs after every bind, so the search-within checkbox always reflects the rows just
        /// shown.
        /// </summary>
        protected void uxGridView_CIContacts_DataBound(object sender, EventArgs e)
        {
            HandleSearchWithinState();
        }

        /// <summary>
        /// The data source's select method: it builds the filters, remembers them in
        /// previousSearchFilters, gathers the matching contacts, sorts them and cuts out one page.
        /// </summary>
        public static List<ConfigurationItemContact> Select(
            String searchColumn,
            String searchType,
            String searchText,
            String sortExpression,
            Int32 maximumRows,
            Int32 startRowIndex,
            Boolean appendSearch,
            List<SearchFilter> previousSearchFilters,
            ConfigurationItem configurationItem)
        {
            List<ConfigurationItemContact> _results = new List<ConfigurationItemContact>();
            // A null or empty search text returns an empty list and leaves the saved filters as
            // they were.
            if (searchText != null && searchText != string.Empty)
            {
                List<SearchFilter> _searchFilters = new List<SearchFilter>();
                // The trimmed wildcard "*" adds no criterion, so _searchFilters stays empty and
                // every contact matches.
                if (searchText.Trim() != "*")
                {
                    // The search type must be the numeric value of a SearchFilterCondition;
                    // non-numeric text makes Int32.Parse throw.
                    SearchFilterCriteria _filter = new SearchFilterCriteria(
                        searchColumn,
                        (SearchFilterCondition)Int32.Parse(searchType),
                        searchText);

                    _searchFilters.Add(_filter);

                    // With search within results, the new criterion is combined with the earlier
                    // ones; since IsMatch requires all of them, each added search can only narrow
                    // the result.
                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        _searchFilters.AddRange(previousSearchFilters);
                    }
                }

                // The caller's list is emptied and refilled rather than replaced, because it is
                // the same object held in ViewState by PreviousSearchFilters, and that is how the
                // filters persist to the next postback.
                previousSearchFilters.Clear();
                previousSearchFilters.AddRange(_searchFilters);

                // After the refill, previousSearchFilters holds exactly the current filters, so
                // passing it is the same as passing _searchFilters.
                _results.AddRange(GetContacts(configurationItem, previousSearchFilters));

                GenericComparer<ConfigurationItemContact>.SortDirection _sortDirection =
                    GenericComparer<ConfigurationItemContact>.SortDirection.Ascending;
                // For example, "LastName DESC" sorts in descending order by LastName; without "
                // DESC" the order is ascending.
                if (sortExpression.Contains(" DESC"))
                {
                    _sortDirection = GenericComparer<ConfigurationItemContact>.SortDirection.Descending;
                }
                // An empty sort expression splits to a single empty string, which becomes the
                // column name handed to the comparer.
                String[] _split = sortExpression.Split(' ');
                String _sortColumn = _split[0];

                // Lists of zero or one item are already in order, so the comparer is not built for
                // them.
                if (_results.Count > 1)
                {
                    _results.Sort(
                        new GenericComparer<ConfigurationItemContact>(
                            _sortDirection,
                            _sortColumn));
                }

                // Paging runs only when there are more results than fit on one page; otherwise the
                // whole list is returned.
                if (_results.Count > maximumRows)
                {
                    // For example, with 25 results, maximumRows 10 and startRowIndex 10: lastIndex
                    // is 20, the 5 items after it are removed, then the first 10 are removed,
                    // which leaves items 10 to 19.
                    int lastIndex = startRowIndex + maximumRows;
                    if (lastIndex < _results.Count)
                    {
                        _results.RemoveRange(
                            lastIndex,
                            _results.Count - lastIndex);
                    }
                    if (startRowIndex > 0)
                    {
                        _results.RemoveRange(
                            0,
                            startRowIndex);
                    }
                }
            }
            return _results;
        }

        /// <summary>
        /// Builds the same filters as Select so that the pager's count agrees with the rows, but it
        /// reads previousSearchFilters without changing it.
        /// </summary>
        public static Int32 SelectCount(
            String searchColumn,
            String searchType,
			String searchText,
            Boolean appendSearch,
            List<SearchFilter> previousSearchFilters,
            ConfigurationItem configurationItem)
        {

            int _count = 0;

            if (searchText != null && searchText != string.Empty)
            {
                List<SearchFilter> _searchFilters = new List<SearchFilter>();
                if (searchText.Trim() != "*")
                {
                    SearchFilterCriteria _filter = new SearchFilterCriteria(
                        searchColumn,
                        (SearchFilterCondition)Int32.Parse(searchType),
                        searchText);

                    _searchFilters.Add(_filter);

                    if (appendSearch && previousSearchFilters.Count > 0)
                    {
                        _searchFilters.AddRange(previousSearchFilters);
                    }
                }

                // The count comes from a full GetContacts run, so it is the number of all matches
                // and does not depend on paging or sorting.
                return GetContacts(
                    configurationItem,
                    _searchFilters).Count;
            }
            return _count;
        }

        /// <summary>
        /// Gathers the item's contacts in a fixed order: owner, vendor, others to notify,
        /// associated item, then related items. The load-span flags are set first, so the fields
        /// read below are actually loaded.
        /// </summary>
        static private List<ConfigurationItemContact> GetContacts(
            ConfigurationItem configurationItem,
            List<SearchFilter> searchFilters)
        {
            String _contactType = null;
            List<ConfigurationItemContact> _contacts = new List<ConfigurationItemContact>();    
            ConfigurationItemContact _contact = null;
            
            // Setup needed loadspans
            configurationItem.LoadSpan.Type.OptionalFields.Load = true;
            // These flags must be set before any property below is read, since the code relies on
            // them to fetch those fields; without them the checks further down would see unloaded
            // values.
            configurationItem.LoadSpan.Type.AssociatedItemEnabled.Load = true;
            configurationItem.LoadSpan.Type.AvailableAssociatedItemTypes.Load = true;

            configurationItem.LoadSpan.PrimaryOwnerDisplayName.Load = true;
            configurationItem.LoadSpan.PrimaryOwnerEmailAddress.Load = true;
            
            configurationItem.LoadSpan.VendorDisplayName.Load = true;
            configurationItem.LoadSpan.VendorEmailAddress.Load = true;

            configurationItem.LoadSpan.OtherRepsToNotify.DisplayName.Load = true;
            configurationItem.LoadSpan.OtherRepsToNotify.EmailAddress.Load = true;

            configurationItem.LoadSpan.OtherCustomersToNotify.DisplayName.Load = true;
            configurationItem.LoadSpan.OtherCustomersToNotify.EmailAddress.Load = true;

            configurationItem.LoadSpan.AssociatedAsset.Owners.DisplayName.Load = true;
            configurationItem.LoadSpan.AssociatedAsset.Owners.EmailAddress.Load = true;
            
            configurationItem.LoadSpan.AssociatedAsset.Companies.PrimaryContact.DisplayName.Load = true;
            configurationItem.LoadSpan.AssociatedAsset.Companies.PrimaryContact.EmailAddress.Load = true;

            configurationItem.LoadSpan.AssociatedCompany.PrimaryContact.DisplayName.Load = true;
            configurationItem.LoadSpan.AssociatedCompany.PrimaryContact.EmailAddress.Load = true;

            configurationItem.LoadSpan.AssociatedCustomer.DisplayName.Load = true;
            configurationItem.LoadSpan.AssociatedCustomer.EmailAddress.Load = true;

            configurationItem.LoadSpan.AssociatedRep.DisplayName.Load = true;
            configurationItem.LoadSpan.AssociatedRep.EmailAddress.Load = true;

            configurationItem.LoadSpan.Relationships.Relationship.Label.Load = true;
            configurationItem.LoadSpan.Relationships.Relationship.OppositeLabel.Load = true;

            configurationItem.LoadSpan.Relationships.ParentConfigurationItem.Name.Load = true;
            configurationItem.LoadSpan.Relationships.ParentConfigurationItem.AssociatedCustomer.DisplayName.Load = true;
            configurationItem.LoadSpan.Relationships.ParentConfigurationItem.AssociatedRep.DisplayName.Load = true;
            configurationItem.LoadSpan.Relationships.ParentConfigurationItem.AssociatedCustomer.EmailAddress.Load = true;
            configurationItem.LoadSpan.Relationships.ParentConfigurationItem.AssociatedRep.EmailAddress.Load = true;

            configurationItem.LoadSpan.Relationships.ChildConfigurationItem.Name.Load = true;
            configurationItem.LoadSpan.Relationships.ChildConfigurationItem.AssociatedCustomer.DisplayName.Load = true;
            configurationItem.LoadSpan.Relationships.ChildConfigurationItem.AssociatedRep.DisplayName.Load = true;
            configurationItem.LoadSpan.Relationships.ChildConfigurationItem.AssociatedCustomer.EmailAddress.Load = true;
            configurationItem.LoadSpan.Relationships.ChildConfigurationItem.AssociatedRep.EmailAddress.Load = true;

            // Owner
            if ((configurationItem.Type.OptionalFields &
               Fenvolia.cSupport.Entities.ConfigurationItemTypeOptionalFields.PrimaryOwner) > 0)
            {
                // The owner role applies only when the item type has the PrimaryOwner bit set in
                // its optional fields; the & with > 0 tests for that one bit.
                _contactType = "Owner";
                // A customer owner wins over a rep owner, and at most one owner contact is added;
                // when both are new, _contact is still null from its declaration and nothing is
                // added.
                if (!configurationItem.PrimaryCustomerOwner.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.PrimaryCustomerOwner,
                        _contactType);
                }
                else if (!configurationItem.PrimaryRepOwner.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.PrimaryRepOwner,
                        _contactType);
                }
                if (_contact != null && IsMatch(_contact, searchFilters))
                {
                    _contacts.Add(_contact);
                }
            }
            
            // Vendor
            if ((configurationItem.Type.OptionalFields &
               Fenvolia.cSupport.Entities.ConfigurationItemTypeOptionalFields.Vendor) > 0)
            {
                // The vendor role is likewise gated by the Vendor bit, with the precedence
                // customer, then rep, then the vendor company's primary contact.
                _contactType = "Vendor";
                if (!configurationItem.CustomerVendor.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.CustomerVendor,
                        _contactType);
                }
                else if (!configurationItem.RepVendor.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.RepVendor,
                        _contactType);
                }
                else if (!configurationItem.CompanyVendor.IsNew &&
                   !configurationItem.CompanyVendor.PrimaryContact.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.CompanyVendor.PrimaryContact,
                        _contactType);
                }
                else
                {
                    // The reset is needed because _contact may still hold the owner from above,
                    // which would otherwise be added again under the owner's old role.
                    _contact = null;
                }
                if (_contact != null && IsMatch(_contact, searchFilters))
                {
                    _contacts.Add(_contact);
                }
            }

            // Others to Notify 
            if (SysConfig.Global.OthersToNotifyEnabled &&
                configurationItem.OthersToNotify.Count > 0)
            {
                // Runs only when the global setting is on and the item has others to notify;
                // customers and reps are then walked as two lists, so customers come first in the
                // output.
                _contactType = "Other To Notify";
                // Notify Customer Collection
                foreach (Customer _customer in configurationItem.OtherCustomersToNotify)
                {
                    _contact = new ConfigurationItemContact(
                        _customer,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
                // Each rep is matched on its own, so one rep that fails the filters doesn't drop
                // the others.
                foreach (SupportRepresentative _rep in configurationItem.OtherRepsToNotify)
                {
                    _contact = new ConfigurationItemContact(
                        _rep,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
            }

            // The associated-item branches form an else-if chain, so only the first kind that fits
            // adds contacts: asset, then company, then customer, then rep.
            if (configurationItem.Type.AssociatedItemEnabled)
            {
                _contactType = "Associated Item";
                // An asset can add several contacts: its company's primary contact, when both
                // exist, plus every owner.
                if ((configurationItem.Type.AvailableAssociatedItemTypes &
                    Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Asset) > 0 &&
                    !configurationItem.AssociatedAsset.IsNew)
                {
                    if (!configurationItem.AssociatedAsset.Company.IsNew &&
                       !configurationItem.AssociatedAsset.Company.PrimaryContact.IsNew)
                    {
                        _contact = new ConfigurationItemContact(
                            configurationItem.AssociatedAsset.Company.PrimaryContact,
                            _contactType);
                        if (IsMatch(_contact, searchFilters))
                        {
                            _contacts.Add(_contact);
                        }
                    }
                    foreach (Customer _customer in configurationItem.AssociatedAsset.Owners)
                    {
                        _contact = new ConfigurationItemContact(
                            _customer,
                            _contactType);
                        if (IsMatch(_contact, searchFilters))
                        {
                            _contacts.Add(_contact);
                        }
                    }
                }
                // Added regardless of customer or rep to test for the associatedcompany and associatedItem Type
                else if ((configurationItem.Type.AvailableAssociatedItemTypes &
                    Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Company) > 0 &&
                    !configurationItem.AssociatedCompany.IsNew &&
                    !configurationItem.AssociatedCompany.PrimaryContact.IsNew)
                {
                    // The company branch is reached only when the asset branch did not apply, for
                    // example when the item type doesn't allow assets or no asset is set.
                    _contact = new ConfigurationItemContact(
                        configurationItem.AssociatedCompany.PrimaryContact,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
                else if ((configurationItem.Type.AvailableAssociatedItemTypes &
                    Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Customer) > 0 &&
                    !configurationItem.AssociatedCustomer.IsNew)
                {
                    // We don't have to test to see if a customer is null.. we did this already in the original query!
                    _contact = new ConfigurationItemContact(
                        configurationItem.AssociatedCustomer,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
                else if ((configurationItem.Type.AvailableAssociatedItemTypes &
                    Fenvolia.cSupport.Entities.ConfigurationItemAssociatedItemTypes.Representative) > 0 &&
                    !configurationItem.AssociatedRep.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        configurationItem.AssociatedRep,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
            }

            // We need to consider the children loaded..
            foreach (ConfigurationItemRelationshipMap _cia in configurationItem.Relationships)
            {
                // The role text joins the relationship label and the related item's name, for
                // example "Parent of" and "Router" give "Parent of Router".
                _contactType = String.Format(
                    "{0} {1}",
                    _cia.ResolvedRelationshipLabel,
                    _cia.ResolvedRelatedConfigurationItem.Name);
                // For each related item, its associated customer wins over its associated rep, so
                // each relationship adds at most one contact.
                if (!_cia.ResolvedRelatedConfigurationItem.AssociatedCustomer.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        _cia.ResolvedRelatedConfigurationItem.AssociatedCustomer,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }
                else if (!_cia.ResolvedRelatedConfigurationItem.AssociatedRep.IsNew)
                {
                    _contact = new ConfigurationItemContact(
                        _cia.ResolvedRelatedConfigurationItem.AssociatedRep,
                        _contactType);
                    if (IsMatch(_contact, searchFilters))
                    {
                        _contacts.Add(_contact);
                    }
                }   
            }
            // Duplicate people are kept: one person who fills two roles appears once per role,
            // with a different key each time.
            return _contacts;
        }

        /// <summary>
        /// A contact matches only when every filter holds, so the filters are ANDed together; the
        /// comparisons ignore case because both sides are lowered first.
        /// </summary>
        private static Boolean IsMatch(ConfigurationItemContact contact, List<SearchFilter> searchFilters)
        {
            // An empty filter list, as produced by the wildcard, matches every contact.
            if (searchFilters.Count > 0)
            {
                Boolean _isMatch = true;

                String _propertyValue = null;
                SearchFilterCriteria _filter = null;
                foreach (SearchFilter searchFilter in searchFilters)
                {
                    // Each filter is treated as a SearchFilterCriteria, the only kind that Select
                    // and SelectCount create.
                    _filter = searchFilter as SearchFilterCriteria;
                    _propertyValue = GetContactPropertyValue(
                        contact,
                        _filter.PropertyName);

                    // For example, a filter value of "SMI" with StartsWith matches a LastName of
                    // "Smith", since both sides are compared as "smi" and "smith".
                    switch (_filter.Condition)
                    {
                        case SearchFilterCondition.Contains:
                            _isMatch = _propertyValue.ToLower().Contains((_filter.Value).ToString().ToLower());
                            break;
                        case SearchFilterCondition.StartsWith:
                            _isMatch = _propertyValue.ToLower().StartsWith((_filter.Value).ToString().ToLower());
                            break;
                        case SearchFilterCondition.EndsWith:
                            _isMatch = _propertyValue.ToLower().EndsWith((_filter.Value).ToString().ToLower());
                            break;
                        case SearchFilterCondition.Is:
                           _isMatch = _propertyValue.ToLower().Equals((_filter.Value).ToString().ToLower());
                            break;
                    }
                    // Stops at the first filter that fails, so later filters are not evaluated for
                    // that contact.
                    if (!_isMatch)
                    {
                        return false;
                    }
                }
            }
            return true;       
        }

        /// <summary>
        /// Maps a search column name onto one contact property by exact, case-sensitive comparison;
        /// the five names must match the values of the search column list.
        /// </summary>
        private static String GetContactPropertyValue(ConfigurationItemContact contact, String propertyName)
        {

            if (propertyName.Equals("FirstName"))
            {
                return contact.FirstName;
            }
            if (propertyName.Equals("LastName"))
            {
                return contact.LastName;
            }
            if (propertyName.Equals("EmailAddress"))
            {
                return contact.EmailAddress;
            }
            if (propertyName.Equals("EntityType"))
            {
                return contact.EntityType;
            }
            if (propertyName.Equals("ContactType"))
            {
                return contact.ContactType;
            }

            // An unknown column name throws, and the exception passes through IsMatch and out of
            // Select or SelectCount.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Runs after each grid bind, so the search-within option only stays on when there is a
        /// real filter and something left to narrow.
        /// </summary>
        private void HandleSearchWithinState()
        {
            // disable the search within checkbox and uncheck it if the grid contains no records AND
            // we have no filter specified (wildcard).  If we search for * and there are no hits, but there
            // are records in past records, this operation would not make sense
            if (uxTextBox_CIContactSearch.Text != "*"
                && uxTextBox_CIContactSearch.Text != String.Empty
                && uxGridView_CIContacts.Rows.Count > 0)
            {
                // Only enabled here; the Checked state is left as the user set it.
                uxCheckBox_SearchWithinResults.Enabled = true;
            }
            else
            {
                // Dropping the saved filters means the next search starts fresh, even if the
                // search-within box had been checked before.
                this.PreviousSearchFilters = null;
                uxCheckBox_SearchWithinResults.Checked = false;
                uxCheckBox_SearchWithinResults.Enabled = false;
            }
        }
    }
    #endregion
}
