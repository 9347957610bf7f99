namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    using System;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Collections.Specialized;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.UI.Common.UserControls;
    using Fenvolia.Exceptions;
    using Fenvolia.Web.UI.WebControls;

    /// <summary>
    /// Summary description for CIGroup.
    /// </summary>
    public partial class CIGroup : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        #region fields
        //The CurrentGroup is maintained in session using these key(s) to index it (unique per Page instance).
        private const string    SESSION_KEY     = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Per-request cache of this page instance's session bucket. It is filled on first use of
        /// SessionItems.
        /// </summary>
        private ListDictionary  _sessionItems   = null;

        /// <summary>
        /// Per-request cache of the group being edited. Between postbacks the group lives only in
        /// SessionItems.
        /// </summary>
        private Group           _currentGroup   = null;
        #endregion


        #region properties
        /// <summary>
        /// Gets the unique GUID key used to index group data saved in Session.
        /// </summary>
        /// <value>The unique GUID key used to index group data saved in Session.</value>
        private string SessionKey
        {
            get
            {
                // The GUID is kept in ViewState so it travels with this page instance across
                // postbacks. Two browser tabs editing different groups therefore get separate
                // session buckets instead of overwriting each other.
                if (!(this.ViewState[SESSION_KEY] is string))
                {
                    Guid key = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, key.ToString());
                }

                return this.ViewState[SESSION_KEY] as string;
            }
        }


        /// <summary>
        /// Gets a ListDictionary for session values unique to this instance of the Page.
        /// </summary>
        /// <value>A ListDictionary for session values unique to this instance of the Page.</value>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // If the session has expired, a new empty dictionary is created here.
                    // CurrentGroup then finds no Group in it and redirects to the session-expired
                    // page.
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
        /// Gets or Sets the CurrentGroup
        /// </summary>
        public Group CurrentGroup
        {
            get
            {
                if (this._currentGroup == null)
                {
                    // This indicates that the page load so the new CIGroup
                    // data will not have been read into session, therefore get it from page.

                    if (!this.Page.IsPostBack)
                    {
                        // With no ID a new, unsaved group is created. A non-numeric ID throws from
                        // int.Parse.
                        if (this.Request.QueryString["ID"] != null)
                        {
                            // The span starts with nothing flagged, so only the parts marked below
                            // are loaded for the group, its access groups and its members.
                            GroupLoadSpan loadSpan = new GroupLoadSpan(false);
                            loadSpan.Name.Load = true;
                            loadSpan.GroupType.Load = true;
                            loadSpan.Description.Load = true;
                            loadSpan.GroupsWithAccess.Name.Load = true;
                            loadSpan.ConfigurationItemMembers.Name.Load = true;
                            loadSpan.ConfigurationItemMembers.Type.Load = true;

                            this._currentGroup = GroupService.Get(int.Parse(this.Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            this._currentGroup = new Group();
                        }

                        // Storing the instance means later postbacks add to and remove from this
                        // same object until it is saved.
                        this.SessionItems["CurrentGroup"] = this._currentGroup;
                    }

                    // This indicates a post back so we should get the data that was read
                    // into the session.
                    else
                    {
                        if (this.SessionItems["CurrentGroup"] is Group)
                        {
                            this._currentGroup = this.SessionItems["CurrentGroup"] as Group;
                        }
                        else
                        {
                            // With endResponse true the request ends here, so the lines below
                            // never run with a null group.
                            this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(this.Request.Url.PathAndQuery), true);
                        }

                        // This runs on the first access in every postback, before any click
                        // handler. The text box values are therefore already on the group when
                        // Save is called, and the type is always forced to Configuration.
                        this._currentGroup.GroupType = GroupTypes.ConfigurationItem;
                        this._currentGroup.Name = this.tbGroup.Text;
                        this._currentGroup.Description = this.tbDesc.Text;
                    }
                }

                return this._currentGroup;
            }

            set
            {
                this._currentGroup = value;
                // The setter writes through to the session so the next postback sees the replaced
                // group.
                this.SessionItems["CurrentGroup"] = this._currentGroup;
            }
        }
        #endregion


        #region methods

        /// <summary>
        /// Page_Load method
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //If made it to the page, should be editing or creating a CIGroup.
            if (!this.IsPostBack)
            {
                // Returning false from confirm cancels the postback, so nothing is removed unless
                // the user agrees.
                this.uxLinkButtonRemoveConfigurationItems.OnClientClick =  "return confirm('Remove selected configuration items from the group?');";

                // editing
                if (!this.CurrentGroup.IsNew)
                {
                    this.tbGroup.Text = this.CurrentGroup.Name;
                    this.tbDesc.Text = this.CurrentGroup.Description;
                    // Pre-selecting the existing access groups lets the picker show which ones are
                    // already granted.
                    this.uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(this.CurrentGroup.GroupsWithAccess);
                    this.idDeleteGroupButton.Visible = true;
                }
            }

            // This runs on every request, postbacks included. The remove handler relies on
            // DataSource being set by it, because Page_Load runs before click events.
            this.BindConfigurationItemsView();
        }


        /// <summary>
        /// Bind the configiuration item datagrid.
        /// </summary>
        private void BindConfigurationItemsView()
        {
            this.viwConfigurationItemGroups.DataSource = this.CurrentGroup.ConfigurationItemMembers;
            this.viwConfigurationItemGroups.DataBind();
        }


        /// <summary>
        /// Handles the server click of the btnDeleteGroup button.
        /// </summary>
        protected void btnDeleteGroup_OnServerClick(object Source, EventArgs e)
        {
            //Delete group if editing
            if (!this.CurrentGroup.IsNew)
            {
                // A new group was never saved, so there is nothing to delete. The user is
                // redirected to the list either way.
                GroupService.Delete(this.CurrentGroup);
            }

            this.Response.Redirect("Groups.aspx?menuid=cmdbGroups", true);
        }


        /// <summary>
        /// Handles the server click of the btnSubmit button.
        /// </summary>
        protected void btnSubmit_OnServerClick(object sender, EventArgs e)
        {
            try
            {
                // This persists everything accumulated in session: name, description, members and
                // access groups.
                GroupService.Save(this.CurrentGroup);
                // The redirect ends the request with ThreadAbortException, which the
                // DuplicateEntryException handler below does not catch.
                this.Response.Redirect("Groups.aspx?menuid=cmdbGroups", true);
            }
            catch (DuplicateEntryException err)
            {
                //If the group already exist, alert user with a client side alert box.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert('A group with the name \"" + EscapeJavaScriptString(Convert.ToString((object)err.Parameters.Get("Name"))) + "\" already exists.')</script>", false);
            }
        }


        /// <summary>
        /// Escapes a value for use inside a JavaScript string literal.
        /// </summary>
        /// <param name="value">The value to escape.</param>
        /// <returns>The escaped value.</returns>
        private static string EscapeJavaScriptString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            // Backslash is replaced first so the escapes added afterwards are not doubled.
            // Emitting "<" as \x3C stops a name containing "</script>" from closing the script
            // block. For example, O'Brien becomes O\'Brien.
            return value.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\"", "\\\"").Replace("<", "\\x3C").Replace("\r", "\\r").Replace("\n", "\\n");
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButtonAddConfigurationItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButtonAddConfigurationItems_Click(object sender, EventArgs e)
        {
            // Builds a comma list of the current member IDs. For example, members 4, 9 and 12 give
            // "4,9,12", and an empty group gives an empty string.
            StringBuilder groupCiIDs = new StringBuilder();

            foreach (ConfigurationItem ci in this.CurrentGroup.ConfigurationItemMembers)
            {
                groupCiIDs.Append(ci.Identifier.ToString() + ",");
            }

            if (groupCiIDs.Length > 0)
            {
                // Drops the trailing comma left by the loop.
                groupCiIDs.Remove(groupCiIDs.Length - 1, 1);
            }

            string preSelectedIDs = groupCiIDs.ToString();

            StringBuilder script = new StringBuilder();
            script.AppendLine("<script language=\"JavaScript\">");
            // The list holds only integer IDs, so it is placed in the query string as is.
            script.AppendLine(string.Format("cSupport.openWindow('../../../../Configuration/options/dialogs/SelectConfigurationItems.aspx?PreSelectedItemIds={0}', 660, 350, 'winSelectCIs', false, false, true, false, false, false, false);", preSelectedIDs));
            script.AppendLine("</script>");

            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "uxLinkButtonAddConfigurationItems_Click", script.ToString(), false);
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButtonRemoveConfigurationItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButtonRemoveConfigurationItems_Click(object sender, EventArgs e)
        {
            // If nothing is bound, or the grid has no rows, there is nothing to remove.
            if (this.viwConfigurationItemGroups.DataSource == null || this.viwConfigurationItemGroups.DataSourceView.Count <= 0)
            {
                return;
            }

            RowSelectorColumn selector = RowSelectorColumn.FindColumn(this.viwConfigurationItemGroups);

            foreach (string key in selector.SelectedIdentifiers)
            {
                int id = 0;

                // Keys that are not numbers, or are 0, are skipped instead of throwing.
                if (int.TryParse(key, out id) && id != 0)
                {
                    // The item is built from the ID alone. The match against the stored member is
                    // left to the collection's own Contains and Remove.
                    ConfigurationItem ci = new ConfigurationItem(id);

                    if (this.CurrentGroup.ConfigurationItemMembers.Contains(ci))
                    {
                        this.CurrentGroup.ConfigurationItemMembers.Remove(ci);
                    }
                }
            }

            this.BindConfigurationItemsView();
        }


        /// <summary>
        /// Handles the Click event of the btnNewConfigurationItems control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void btnNewConfigurationItems_OnServerClick(object sender, EventArgs e)
        {
            // An empty or whitespace-only value means there is nothing to add.
            if (this.txtNewConfigurationItems.Value.Trim() == string.Empty)
            {
                return;
            }

            // For example, "4,9,x,0" adds 4 and 9. "x" and "0" are skipped, and any ID already in
            // the group is not added twice.
            string[] newCIs = this.txtNewConfigurationItems.Value.Split(',');

            ConfigurationItemLoadSpan loadSpan = new ConfigurationItemLoadSpan();
            loadSpan.Name.Load = true;
            loadSpan.Type.Load = true;

            foreach (string id in newCIs)
            {
                int ID = 0;

                if (int.TryParse(id, out ID) && ID != 0)
                {
                    ConfigurationItem ci = new ConfigurationItem(ID, loadSpan);

                    if (!this.CurrentGroup.ConfigurationItemMembers.Contains(ci))
                    {
                        this.CurrentGroup.ConfigurationItemMembers.Add(ci);
                    }
                }
            }

            this.BindConfigurationItemsView();
        }
        #endregion
        #region access rights methods

        #region Handlers

        /// <summary>
        /// Handles the Click event of the uxButton_AddGroupsWithAccess control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxButton_AddGroupsWithAccess_Click(object sender, EventArgs e)
        {
            // The chosen groups are merged into the access list, then the picker's selection is
            // cleared. The pre-selection is rebuilt from the full list so the picker matches what
            // is granted.
            this.CurrentGroup.GroupsWithAccess.Merge(this.uxGroupSelect_GroupsWithAccess.SelectedGroups);
            this.uxGroupSelect_GroupsWithAccess.SelectedGroups.Clear();

            this.uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Clear();
            this.uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(this.CurrentGroup.GroupsWithAccess);

            // DataBind raises Selecting, which feeds the grid from the in-memory access list.
            this.uxGridView_GroupAccess.DataBind();
        }


        /// <summary>
        /// Handles the Click event of the uxLinkButton_RemoveGroupAccessGroup control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        protected void uxLinkButton_RemoveGroupAccessGroup_Click(object sender, EventArgs e)
        {
            foreach (string selectedRow in this.uxGridView_GroupAccess.RowSelector.SelectedValues)
            {
                // SelectedValues must all be numeric, because int.Parse throws otherwise.
                this.CurrentGroup.GroupsWithAccess.Remove(new Group(int.Parse(selectedRow)));
            }

            this.uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Clear();
            this.uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(this.CurrentGroup.GroupsWithAccess);

            this.uxGridView_GroupAccess.DataBind();
        }
        #endregion

        #region object data source methods
        /// <summary>
        /// Handles the Selecting event of the uxObjectDataSource_GroupAccess control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs"/> instance containing the event data.</param>
        protected void uxObjectDataSource_GroupAccess_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
        {
            // The grid is given the session-held collection, so unsaved additions and removals
            // show before Save.
            e.InputParameters.Add("groups", this.CurrentGroup.GroupsWithAccess);
        }


        /// <summary>
        /// Selects the specified groups.
        /// </summary>
        /// <param name="groups">The groups.</param>
        /// <param name="sortExpression">The sort expression.</param>
        /// <returns>Group Collection</returns>
        public static GroupCollection uxObjectDataSource_GroupAccess_Select(GroupCollection groups, string sortExpression)
        { 
            // A null or empty sort expression returns the collection in its current order.
            // Otherwise it is sorted in place.
            if (sortExpression != null && sortExpression != string.Empty)
            {
                groups.Sort(sortExpression);
            }

            return groups;
        }
        #endregion
        #endregion
    }
}
