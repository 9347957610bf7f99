/*
 * Edits a single headline in a pop-up window. The CurrentHeadline property decides which headline
 * is shown: on the first request it loads the headline and stores it in session state, and on
 * every postback it takes that stored copy back and overwrites it with the posted form values.
 * Page_Load checks roles and group membership, fills the form and the history viewer, and rebuilds
 * the menus on every request. The save, delete and access-group handlers all work on that same
 * session-held entity, so group additions and removals stay pending until a save. Each window gets
 * its own session slot through a GUID kept in view state.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.Collections;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Enums;
using Fenvolia.Exceptions;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.Web.UI.WebControls;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.HeadlinePages
{
	public partial class HeadlinePage : PageBase
	{

        #region Data Members

        /// <summary>
        /// View state key under which the per-window GUID is kept.
        /// </summary>
        private const String SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        /// <summary>
        /// Key inside the per-window session dictionary for the headline being edited.
        /// </summary>
        private const string CurrentHeadlineKey = "CurrentHeadline";

        //<Summary>
        // Holds the data that this page will hold
        //</Summary>
        private Headline _headline;

        /// <summary>
        /// Cached reference to the per-window dictionary, so the session is read only once per
        /// request.
        /// </summary>
        ListDictionary _sessionItems;

        #endregion

        #region Properties

        /// <summary>
        /// Each fresh page request starts with empty view state and so gets a new GUID. This keeps
        /// two windows that edit different headlines from sharing one session entry, while
        /// postbacks carry their GUID back in view state.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // The type test covers both a missing entry and an entry of another type.
                if (!(this.ViewState[SESSION_KEY] is string))
                {
                    Guid guid = Guid.NewGuid();

                    this.ViewState.Add(SESSION_KEY, guid.ToString());
                }

                return this.ViewState[SESSION_KEY] as string;
            }
        }

        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // The dictionary is created on first access and put in the session at once, so
                    // anything written into it later is seen by this window's later postbacks.
                    if (this.Session[this.SessionKey] is ListDictionary)
                    {
                        _sessionItems = this.Session[this.SessionKey] as ListDictionary;
                    }
                    else
                    {
                        _sessionItems = new ListDictionary();

                        this.Session[this.SessionKey] = _sessionItems;
                    }
                }

                return _sessionItems;
            }
        }

        /// <summary>
        /// Gets the currently displayed headline details, or a new, empty headline. if the page is a
        /// postback, use the session state to retain all previously entered (but not saved) data.
        /// </summary>
        private Headline CurrentHeadline
        {
            // Resolution happens once per request and is cached in _headline; later reads return
            // the same object.
            get
            {
                // With endResponse set to true the redirect ends the request, so nothing below
                // runs when the license is limited to asset management.
                if (SysConfig.License.IsAssetManagementOnly)
                {
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=Headline", true);
                }

                if (_headline == null)
                {
                    // Define the Load Span.
                    HeadlineLoadSpan loadSpan = new HeadlineLoadSpan(true);

                    // The load span asks for the message and every property of the access groups,
                    // including their group type, so these are present when the form and the grid
                    // are filled.
                    loadSpan.Message.Load = true;
                    loadSpan.GroupsWithAccess.LoadAllProperties();
                    loadSpan.GroupsWithAccess.GroupType.Load = true;

                    // int.Parse throws if the hidden field is empty or not numeric; the value 0
                    // marks a headline that has not been saved.
                    int headlineID = int.Parse(uxHiddenField_Identifier.Value);

                    // See if the hidden field contains the default identifier, if so, create a new headline
                    if (headlineID == 0)
                    {
                        _headline = new Headline(headlineID, loadSpan);
                    }
                    else
                    {
                        _headline = HeadlineService.Get(headlineID, loadSpan);
                    }

                    // On a postback the entity loaded above is replaced by the session copy, which
                    // carries unsaved edits such as access group changes made on earlier
                    // postbacks.
                    if (IsPostBack)
                    {
                        if (this.SessionItems[CurrentHeadlineKey] is Headline)
                        {
                            _headline = this.SessionItems[CurrentHeadlineKey] as Headline;
                        }
                        else
                        {
                            // A missing session copy means the session was lost. The user is sent
                            // to the expired page with the current path and query URL-encoded as
                            // the URL argument.
                            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" +
                                HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                        }

                        // Apply the postback data.

                        try
                        {
                            // SelectedDate is nullable, so reading Value when no date is picked
                            // throws and the catch falls back to the current time. SaveHeadline
                            // separately refuses to save when no date is picked.
                            _headline.ExpirationDate = uxdp_Expiration.SelectedDate.Value;
                        }
                        catch (Exception)
                        {
                            _headline.ExpirationDate = DateTime.Now;
                        }
                        _headline.Message = tbMessage.Text;
                        _headline.Details = txtDetails.Text;
                        // set the audience only if the EUD is enabled
                        if (SysConfig.Global.EUDEnabled)
                        {
                            // Both boxes checked maps to Everyone, and one box maps to its
                            // matching audience. If neither is checked the audience keeps its
                            // previous value, and SaveHeadline refuses to save.
                            if ((rdoTech.Checked == true) && (rdoUser.Checked == true))
                            {
                                _headline.Audience = HeadlineAudience.Everyone;
                            }
                            else if (rdoTech.Checked)
                            {
                                _headline.Audience = HeadlineAudience.SupportRepresentatives;
                            }
                            else if (rdoUser.Checked)
                            {
                                _headline.Audience = HeadlineAudience.Customers;
                            }
                        }
                        else
                        {
                                // Without the end-user feature the audience is always support
                                // representatives, whatever the boxes show.
                                _headline.Audience = HeadlineAudience.SupportRepresentatives;
                        }
                    }
                    else
                    {
                        // On the first request the id query string decides. For example, ?id=42
                        // loads headline 42, while no id starts a new headline with identifier 0;
                        // int.Parse throws on a non-numeric id.
                        if (Request.QueryString["id"] != null)
                        {
                            _headline = HeadlineService.Get(int.Parse(Request.QueryString["id"]), loadSpan);
                        }
                        else
                        {
                            _headline = new Headline( 0, loadSpan );
                        }

                        // Only the first request stores the entity in the session; postbacks
                        // change that same stored object.
                        this.SessionItems[CurrentHeadlineKey] = _headline;
                    }

                    //Store the identifier in the hidden field. This way we will always know what Headline
                    //is being displayed during PostBacks and Callbacks (for auto-refresh).
                    uxHiddenField_Identifier.Value = CurrentHeadline.Identifier.ToString();
                }

                // By this point _headline is set, so the property read just above re-enters the
                // getter only to return the cached value.
                return _headline;
            }

        }

        #endregion

        /// <summary>
        /// Fails early when the page head is not a server control, because the stylesheet link must
        /// be inserted into it.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            if (this.Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // The format puts a newline ahead of the link tag, which points at the resolved path
            // of Default.aspx.css.
            LiteralControl cssLink = new LiteralControl(
                String.Format("{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                ResolveUrl("Default.aspx.css"), Environment.NewLine));
            // Inserting at index 0 puts this stylesheet ahead of everything already in the head.
            this.Page.Header.Controls.AddAt(0, cssLink);

            base.OnInit(e);
        }

        #region Event Handlers

        /// <summary>
        /// The page load
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {
            // Menus are rebuilt on every request, postbacks included, so their items follow the
            // current permissions and whether the headline is new.
            this.InitializeUI();

            bool bAllowAccess = false;

            uxHistoryViewer.EntityType = SupportedHistoryEntities.Headline;
            // This is usually the first read of CurrentHeadline in a request, so it triggers the
            // load or the session restore.
            uxHistoryViewer.EntityIdentifier = CurrentHeadline.Identifier;
            uxHistoryViewer.HistoryType = HistoryTypes.AuditHistory;

            uxHistoryViewer.EntityType = SupportedHistoryEntities.Headline;
            // The permission and group checks run only on the first request; on postbacks,
            // SaveHeadline and the delete handler check their own roles.
            if (!this.Page.IsPostBack)
            {
                // Viewing an existing headline needs the view role, and opening a new one needs
                // the create role.
                if (!CurrentHeadline.IsNew && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_View))
                {
                    DenyPermission();
                    return;
                }

                if (CurrentHeadline.IsNew && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
                {
                    DenyPermission();
                    return;
                }

                // An empty representative group list leaves the headline open to everyone;
                // otherwise the current representative must belong to at least one listed group.
                if (CurrentHeadline.RepGroupsWithAccess.Count == 0)
                    bAllowAccess = true;
                else
                {
                    foreach (Group group in CurrentHeadline.RepGroupsWithAccess)
                    {
                        // Membership is tested with a new Group built from the identifier alone,
                        // so the match depends on how the Groups collection compares its entries.
                        if (CurrentRepProxyService.SupportRepresentative.Groups.Contains(new Group(group.Identifier)))
                        {
                            bAllowAccess = true;
                            break;
                        }
                    }
                }

                if (!bAllowAccess)
                {
                    DenyPermission();
                    return;
                }
                else
                {
                    // The form is filled and the history loaded only after access is granted.
                    this.Page_Display();
                    //load history viewer
                    this.uxHistoryViewer.LoadHistory();
                }

                // Users who may view but not edit get the same filled form, with every input
                // disabled.
                if (!CurrentHeadline.IsNew && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Edit))
                {
                    this.DisableUI();
                }
                if (CurrentHeadline.IsNew && !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
                {
                    this.DisableUI();
                }
            }
            else
            {
                //load history viewer
                this.uxHistoryViewer.LoadHistory();

                // refresh the window size for a postback
                ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "resize", "ResizeHeadline();", true);
            }
        }

        #region Menu

        /// <summary>
        /// Clearing first keeps items from piling up, since this runs on every load and again after
        /// a save.
        /// </summary>
        private void InitMenus()
        {
            uxRadMenu.Items.Clear();
            this.InitSelectionMenu();
            this.InitNewMenu();
        }

        private void InitSelectionMenu()
        {
            string category = "Selection";
            string groupName = uxRadMenu.ClientID;
            FenvoliaRadMenuItem clickMenuItem;

            clickMenuItem = new FenvoliaRadMenuItem(category);
            string strCloseWindowAction = String.Empty;

            // Save entries and toolbar buttons appear only when the user may edit an existing
            // headline or create a new one. This branch also picks the script used by the Close
            // Window entry.
            if ((!CurrentHeadline.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Edit))
                || (CurrentHeadline.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New)))
            {
                // These entries post back with the button's ID as the event target, so they lead
                // to the same work as the Save and Save and Close buttons.
                clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Save...", "javascript:__doPostBack('uxButton_Save','');", category, groupName));
                clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Save and Close Window...", "javascript:__doPostBack('uxButton_SaveAndClose','');", category, groupName));
                uxToolbar_Save.Visible = true;
                uxToolbar_SaveAndClose.Visible = true;
                strCloseWindowAction = "javascript:cSupport.doCloseWindow();";
            }
            else
            {
                uxToolbar_Save.Visible = false;
                uxToolbar_SaveAndClose.Visible = false;
                strCloseWindowAction = "javascript:WorkItem.doClose();";
            }

            // Delete appears only for a saved headline and a user with the delete role.
            if (!CurrentHeadline.IsNew && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Delete))
            {
                clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Delete...", "javascript:WorkItem.doDelete();", category, groupName));
            }

            // A new headline has nothing to print, so Print is offered only after it has been
            // saved.
            if (!CurrentHeadline.IsNew)
            {
                clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Print...", "javascript:WorkItem.doPrint('headline');", category, groupName));
                uxToolbar_Print.Visible = true;
            }
            else
            {
                uxToolbar_Print.Visible = false;
            }

            //Separator
			clickMenuItem.Items.Add(new FenvoliaRadMenuSeparatorItem());

            // Close the window
            clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Close Window", strCloseWindowAction, category, groupName));
            uxRadMenu.Items.Add(clickMenuItem);
        }

        private void InitNewMenu()
        {
            string category = "New";
            string groupName = uxRadMenu.ClientID;
            FenvoliaRadMenuItem clickMenuItem;

            clickMenuItem = new FenvoliaRadMenuItem(category);

            // Without the create role the New menu is left out entirely, not just emptied.
            if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
            {
                // Opens a blank editor in a new window instead of reusing this one.
                clickMenuItem.Items.Add(new FenvoliaRadMenuItem("Headline...", "javascript:window.open('Default.aspx');", category, groupName));

                //Add New Menu
                uxToolbar_NewHeadline.Visible = true;
                uxRadMenu.Items.Add(clickMenuItem);
            }
            else
            {
                uxToolbar_NewHeadline.Visible = false;
            }

        }

        #endregion

        //displays the HTML content and dynamic UI elements outside that of the update panels. this method must
        //be called before updating any web elements outside that of the update panel. during async postbacks,
        //this method does not need to be called and will actually result in elements not being correctly updated
        //if called.
        private void InitializeUI()
        {
            InitMenus();
        }

        /// <summary>
        /// Used for viewers without edit rights; the options panel is also disabled as a whole.
        /// </summary>
        private void DisableUI()
        {
            // Disable all controls
            rdoTech.Enabled = false;
            rdoUser.Enabled = false;
            uxdp_Expiration.Enabled = false;
            uxrc_SharedCalendar.Enabled = false;
            tbMessage.Enabled = false;
            txtDetails.Enabled = false;

            this.optionsPanel.Enabled = false;
        }

        /// <summary>
        /// Save the Headline permanently
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            this.SaveHeadline( false );
        }

        /// <summary>
        /// Every save goes through here. closeWindow decides whether the page stays open or closes
        /// after a successful save.
        /// </summary>
        private void SaveHeadline( bool closeWindow )
        {
            // Roles are checked again on the postback, because the menu and toolbar state on their
            // own do not stop a request.
            if (CurrentHeadline.IsNew)
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
                {
                    DenyPermission();
                    return;
                }
            }
            else
            {
                if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Edit))
                {
                    DenyPermission();
                    return;
                }
            }
            // These checks read the controls directly and stop with a browser alert before
            // anything is saved. The values were already copied into CurrentHeadline by its
            // getter.
            if (rdoTech.Checked == false && rdoUser.Checked == false)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "NoAudienceJS",
                    "alert('At least 1 audience must be set.');", true);
                return;
            }
            if (uxdp_Expiration.SelectedDate == null)
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "NoExpirationDateJS",
                    "alert('Expiration date must be set.');", true);
                return;
            }
            // An empty message is rejected, but a message of only spaces is not.
            if ((tbMessage.Text == null) || (tbMessage.Text == String.Empty))
            {
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "NoHeadlineMessageJS",
                    "alert('Headline message must be set.');", true);
                return;
            }

            try
            {
                // Save receives the session-held entity, so pending access group changes are saved
                // together with the form fields.
                HeadlineService.Save(CurrentHeadline);
            }
            catch (DuplicateEntryException ex)
            {
                // Single quotes in the message become %27 so the text can sit inside a
                // single-quoted script string, and unescape turns them back. For example, Name 'A'
                // becomes Name %27A%27 inside the script.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS",
                    "alert(unescape('" + ex.Message.Replace("'", "%27") + "'));", true);
                return;
            }

            // After a plain save the page stays open and shows the saved headline as an existing
            // one.
            if (!closeWindow)
            {
                // Set the hidden field value to the Identifier of the headline just
                // saved. This way we will always display the same headline during 
                // PostBacks and Callbacks (for auto-refresh)
                uxHiddenField_Identifier.Value = CurrentHeadline.Identifier.ToString();

                // The delete button becomes visible now that the headline exists, but only for
                // users with the delete role.
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Delete))
                {
                    this.uxButton_Delete.Visible = true;
                }

                // Menus are rebuilt so the now-saved headline gets its Delete and Print entries.
                this.InitializeUI();

                // Set the identifier, otherwise the history viewer will have stale data and will not
                // load the History in the Viewer
                this.uxHistoryViewer.EntityIdentifier = CurrentHeadline.Identifier;

                // Reloads the history with the current identifier so the new audit entries show.
                this.uxHistoryViewer.LoadHistory();
            }
            else
            {
                // Close the window.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "closeWindow",
                    "self.close();", true);
            }
        }

        /// <summary>
        /// Send the user off to the permission denied page
        /// </summary>
        private void DenyPermission()
        {
            // Reject user, send them to the PermissionDenied page.
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Displays fields, depending on whether they're new or they already exist
        /// </summary>
        private void Page_Display()
        {
            // Hide the Delete Button if a New Headline
            if (CurrentHeadline.IsNew)
            {
                // A new headline has nothing to delete.
                uxButton_Delete.Visible = false;
            }

            // Modify an existing Headline
            if (!CurrentHeadline.IsNew)
            {
                // Only a saved headline copies its values into the form; a new one keeps the
                // control defaults.
                this.uxdp_Expiration.SelectedDate = CurrentHeadline.ExpirationDate;

                //Populate the Message and Details
                this.tbMessage.Text = CurrentHeadline.Message;
                this.txtDetails.Text = CurrentHeadline.Details;

                // Audience maps onto the two boxes: representatives checks only Tech, customers
                // only User, and Everyone both. This is the reverse of the mapping in
                // CurrentHeadline.
                this.rdoTech.Checked = (CurrentHeadline.Audience == HeadlineAudience.SupportRepresentatives) ? true : false;
                this.rdoUser.Checked = (CurrentHeadline.Audience == HeadlineAudience.Customers) ? true : false;
                if (CurrentHeadline.Audience == HeadlineAudience.Everyone)
                {
                    this.rdoTech.Checked = true;
                    this.rdoUser.Checked = true;
                }

                // Get the access groups
                foreach (Group group in CurrentHeadline.GroupsWithAccess)
                {
                    // Existing access groups are marked as preselected so the group picker shows
                    // them as already chosen.
                    this.uxGroupSelect.PreSelectedGroups.Add( group);
                }

            }
        }

        /// <summary>
        /// Deletes the session-held headline after checking the delete role, then closes the window
        /// through a client script.
        /// </summary>
        protected void uxButton_Delete_Click(object sender, EventArgs e)
        {
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Delete))
            {
                DenyPermission();
                return;
            }

            // Remove Headline from the database.
            HeadlineService.Delete(CurrentHeadline);

            // Close the window.
            ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "closeWindow",
                "self.close();", true);
        }
        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            this.SaveHeadline(true);
        }
        #endregion

        #region Access Group events

        /// <summary>
        /// Swaps the grid and its link buttons for the inline group picker and its Add and Cancel
        /// buttons.
        /// </summary>
        protected void uxLinkButton_AddGroup_Click(object sender, EventArgs e)
        {
            // Switch the grid and the link button for adding a group with the
            // controls straight off the page without using popups or new windows
            this.uxPanel_AddGroups.Visible = true;
            this.uxAccessGroupsGrid.Visible = false;
            this.uxPanel_Buttons.Visible = false;
            this.uxPanel_Add.Visible = true;
        }

        /// <summary>
        /// Splits the headline's access groups by the grid's checked rows, which are matched by
        /// identifier string. For example, with groups 3, 5 and 8 and only row 5 checked, group 5
        /// is removed and groups 3 and 8 remain.
        /// </summary>
        protected void uxLinkButton_RemoveGroup_Click(object sender, EventArgs e)
        {
            GroupCollection groupsToRemove = new GroupCollection();
            GroupCollection groupsToRemain = new GroupCollection();

            // Get the groups to remain
            foreach (Group group in CurrentHeadline.GroupsWithAccess)
            {
                if (this.uxGridView_PermissionGroups.RowSelector.SelectedValues.Contains(group.Identifier.ToString()))
                {
                    groupsToRemove.Add(group);
                }
                else
                {
                    groupsToRemain.Add(group);
                }
            }
            // Remove the selected values from the selectedvalues in the grid
            // and the selectedgroups to avoid any problems
            foreach (Group group in groupsToRemove)
            {
                // Clearing both the selection and the picker's preselection keeps removed groups
                // from showing as checked or chosen afterwards.
                this.uxGridView_PermissionGroups.RowSelector.SelectedValues.Remove(group.Identifier.ToString());
                this.uxGroupSelect.PreSelectedGroups.Remove(group);
            }

            // The change lives only in the session entity until the headline is saved.
            CurrentHeadline.GroupsWithAccess = groupsToRemain;

            // Refresh grid
            this.uxGridView_PermissionGroups.DataBind();
        }

        #region ObjectDataSource events

        /// <summary>
        /// Select method for the groups data source. When a sort expression is given, it sorts the
        /// collection in place and returns that same collection; a null or empty expression leaves
        /// the order unchanged.
        /// </summary>
        public static GroupCollection Select(GroupCollection groups, string sortExpression)
        {
            // Sort the Collection if need be
            if (sortExpression != null && sortExpression != String.Empty)
            {
                groups.Sort(sortExpression);
            }

            return groups;
        }

        /// <summary>
        /// Supplies the session-held groups as the groups argument of Select, so the grid shows
        /// pending changes rather than what is stored.
        /// </summary>
        protected void uxObjectDataSource_PermissionGroups_Selecting(Object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // Use the collection converted from the Entity List
            e.InputParameters.Add("groups", this.CurrentHeadline.GroupsWithAccess);
        }

        #endregion

        #region Add Access Group Controls events

        /// <summary>
        /// Merges the groups chosen in the picker into the headline's access groups, then returns
        /// to the grid view.
        /// </summary>
        protected void uxButton_AddGroup_Click(object sender, EventArgs e)
        {
            // The group list is changed only when the multipage's selected index is 2; the button
            // panels are reset either way.
            if (this.uxRadMultiPage.SelectedIndex == 2)
            {
                // Create a new collection to use instead of loading the groups themselves in off the server.
                GroupCollection groups = new GroupCollection();

                // A new collection is built from the current groups plus the chosen ones, then
                // assigned back as a whole.
                foreach (Group group in this.CurrentHeadline.GroupsWithAccess)
                {
                    groups.Add(group);
                }

                foreach (Group selectedGroup in this.uxGroupSelect.SelectedGroups)
                {
                    // Chosen groups also become preselected, so the picker marks them as already
                    // chosen next time.
                    this.uxGroupSelect.PreSelectedGroups.Add(new Group(selectedGroup.Identifier, new GroupLoadSpan(true)));
                    groups.Add(selectedGroup);
                }

                // Clearing the picker selection stops the same groups from being added again on a
                // later click.
                this.uxGroupSelect.SelectedGroups.Clear();

                // Reset the view
                this.uxPanel_AddGroups.Visible = false;
                this.uxAccessGroupsGrid.Visible = true;

                // As with removal, this stays in the session entity until the headline is saved.
                CurrentHeadline.GroupsWithAccess = groups;
                
                // Refresh the grid
                this.uxGridView_PermissionGroups.DataBind();
            }

            // Only Change the visibility of the Existing Controls
            this.uxPanel_Buttons.Visible = true;
            this.uxPanel_Add.Visible = false;
        }

        /// <summary>
        /// Leaves the access groups unchanged and only restores the grid and the button panels.
        /// </summary>
        protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
        {
            if (this.uxRadMultiPage.SelectedIndex == 2)
            {
                // Reset the view
                this.uxPanel_AddGroups.Visible = false;
                this.uxAccessGroupsGrid.Visible = true;
            }

            // Only Change the visibility of the Existing Controls
            this.uxPanel_Buttons.Visible = true;
            this.uxPanel_Add.Visible = false;
        }

        #endregion
        #region User Controls

        /// <summary>
        /// Reads an integer from a text box, hidden input or hidden field. Any other control, a
        /// missing value or text that does not parse gives 0; for example "12" gives 12 and "abc"
        /// gives 0.
        /// </summary>
        private int GetIntFieldValue(Control txtIntField)
        {
            int Value = 0;
            string fieldValue = null;
            if (txtIntField is TextBox)
            {
                fieldValue = (txtIntField as TextBox).Text;
            }
            else if (txtIntField is HtmlInputHidden)
            {
                fieldValue = (txtIntField as HtmlInputHidden).Value;
            }
            else if (txtIntField is HiddenField)
            {
                fieldValue = (txtIntField as HiddenField).Value;
            }
            int.TryParse(fieldValue, out Value);
            return Value;
        }

    #endregion


    #endregion
    }
}
