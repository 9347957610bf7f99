/*
 * Runs an ASP.NET page for creating, viewing, editing, deleting and setting group access for one
 * FAQ entry. On the first request the FAQ is loaded by the "id" query value, or created new, and
 * kept in a per-window session dictionary. On each postback CurrentFAQ takes that object back and
 * copies the form's current values onto it. Event handlers then save, delete or change the group
 * list on that same object. Role checks run both when the menus and toolbar are built and again in
 * the save and delete handlers. The menus are rebuilt on every load and after each save.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Specialized;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.Framework.UI.WebControls;
using Fenvolia.cSupport.Enums;
using System.Data.SqlClient;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Web.UI.WebControls;
using mivaTix.Framework.Web;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

namespace Fenvolia.cSupport.Web.UI.FAQPages
{
    public class FAQPage : Fenvolia.cSupport.Web.UI.PageBase
    {
        /// <summary>
        /// ViewState key under which this window's session-slot GUID is stored.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";
        /// <summary>
        /// Key of the FAQ object inside this window's own session dictionary.
        /// </summary>
        private const string CurrentFAQKey = "CurrentFAQ";

        /// <summary>
        /// Page indexes of uxRadMultiPage; the group add and cancel handlers compare SelectedIndex
        /// against Permissions.
        /// </summary>
        private enum uxRadMultiPageIndexes
        {
            Details = 0,
            History = 1,
            Permissions = 2
        }

        protected HtmlImage imgSpellCheck;
        protected HtmlImage imgSpellCheck2;
        /// <summary>
        /// Per-request cache filled by CurrentFAQ; null until that getter first runs.
        /// </summary>
        private FrequentlyAskedQuestion _faq;
        /// <summary>
        /// Per-request cache of the dictionary held in Session under SessionKey.
        /// </summary>
        private ListDictionary _sessionItems;
        protected HtmlForm frmFAQ;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.ExpandField uxExpandField;
        protected UpdatePanel updatePanel_MenuAndToolbar;
        protected Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;
        protected HtmlGenericControl uxToolbar_Save;
        protected HtmlGenericControl uxToolbar_SaveAndClose;
        protected HtmlGenericControl uxToolbar_Print;
        protected HtmlGenericControl uxToolbar_NewFAQ;
        protected Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected Telerik.Web.UI.RadPageView uxPageView_Details;
        protected UpdatePanel uxUpdatePanel;
        protected System.Web.UI.WebControls.Label lblTopic;
        protected LinkButton lblTopicManageTopics;
        protected DropDownList ddlTopic;
        protected System.Web.UI.WebControls.Label lblPosition;
        protected DropDownList ddlPosition;
        protected System.Web.UI.WebControls.Label lblAvailableTo;
        protected CheckBoxList cbAvailableTo;
        protected HtmlAnchor linkQuestion;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Question;
        protected System.Web.UI.WebControls.TextBox txtQuestion;
        protected HtmlAnchor linkAnswer;
        protected Telerik.Web.UI.RadSpell uxRadSpell_Answer;
        protected System.Web.UI.WebControls.TextBox txtAnswer;
        protected System.Web.UI.WebControls.Button uxButtonUpdateTopics;
        protected Telerik.Web.UI.RadPageView uxPageView_History;
        protected UpdatePanel UpdatePanel_History;
        protected Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;
        protected Telerik.Web.UI.RadPageView uxPageView_GroupAccess;
        protected UpdatePanel uxUpdatePanelGroupAccess;
        protected System.Web.UI.WebControls.Panel uxAccessGroupsGrid;
        protected System.Web.UI.WebControls.Panel optionsPanel;
        protected LinkButton uxLinkButton_AddGroup;
        protected LinkButton uxLinkButton_RemoveGroup;
        protected HtmlGenericControl uxDiv_GridFrame;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_PermissionGroups;
        protected ObjectDataSource uxObjectDataSource_GroupPermissions;
        protected System.Web.UI.WebControls.Panel uxPanel_AddGroups;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;
        protected UpdatePanel updatePanel_Buttons;
        protected System.Web.UI.WebControls.Panel uxPanel_Buttons;
        protected System.Web.UI.WebControls.Panel uxPanel_Add;
        protected System.Web.UI.WebControls.Button uxButton_AddGroup;
        protected System.Web.UI.WebControls.Button uxButton_CancelAdd;
        protected UpdatePanel uxUpdatePanel_HiddenFields;
        protected HiddenField uxHiddenField_Identifier;
        protected HtmlInputHidden txtDateCreated;
        protected HtmlInputHidden txtFaqTopicID;
        protected System.Web.UI.WebControls.Button uxButton_Save;
        protected System.Web.UI.WebControls.Button uxButton_Delete;
        protected System.Web.UI.WebControls.Button uxButton_SaveAndClose;

        /// <summary>
        /// Gives each open page instance its own session key: a new GUID is made on the first
        /// request and kept in ViewState, so later postbacks from the same window read the same
        /// key, while a second window on the same page gets a different GUID and a separate session
        /// slot.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // Also covers a missing entry, since null is not a string, so a fresh GUID is
                // created.
                if (this.ViewState[SESSION_KEY] is string == false)
                {
                    Guid sessionKey = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, sessionKey.ToString());
                }

                return this.ViewState[SESSION_KEY] as string;
            }
        }
        
        /// <summary>
        /// Returns the ListDictionary stored in Session under this window's key. If none is there,
        /// or the stored value is another type, a new empty dictionary is stored in its place.
        /// Either way the result is cached in _sessionItems for the rest of the request.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (this._sessionItems == null)
                {
                    if (this.Session[this.SessionKey] is ListDictionary)
                    {
                        this._sessionItems = Session[SessionKey] as ListDictionary;
                    }
                    else
                    {
                        this.Session[this.SessionKey] = this._sessionItems = new ListDictionary();
                    }
                }

                return this._sessionItems;
            }
        }

        /// <summary>
        /// Returns the FAQ being edited, after first redirecting away on a license that is
        /// asset-management-only; that check runs on every access, even once the FAQ is cached. On
        /// a postback the object comes from the session and gets the form's values; on a first
        /// request it is loaded by the "id" query value, or made new with identifier 0, and stored
        /// in the session.
        /// </summary>
        private FrequentlyAskedQuestion CurrentFAQ
        {
            get
            {
                if (SysConfig.License.IsAssetManagementOnly)
                {
                    Response.Redirect("~/ErrorPages/CustomError.aspx?Error=Disabled&Title=FAQ", true);
                }

                if (_faq == null)
                {
                    // The load span includes all properties of the groups with access and their
                    // group type, which the permissions grid and the group-select preselection
                    // read.
                    FrequentlyAskedQuestionLoadSpan ls = new FrequentlyAskedQuestionLoadSpan( true );
                    ls.GroupsWithAccess.LoadAllProperties();
                    ls.GroupsWithAccess.GroupType.Load = true;
                    
                    if (IsPostBack)
                    {
                        // A missing or wrong-typed session entry means the session was lost, so
                        // the user is sent to the expired page with the current URL encoded for a
                        // return.
                        if (this.SessionItems[CurrentFAQKey] is FrequentlyAskedQuestion)
                        {
                            this._faq = SessionItems[CurrentFAQKey] as FrequentlyAskedQuestion;
                        }
                        else
                        {
                            //Display session time has expired page
                            Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + 
                                HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                        }
                        try
                        {
                            // An unparseable or empty hidden date falls back to the current time
                            // instead of failing the postback.
                            _faq.DateCreated = DateTime.Parse(txtDateCreated.Value);
                        }
                        catch (Exception)
                        {
                            _faq.DateCreated = DateTime.Now;
                        }
                        try
                        {
                            // An empty position list (see PopulateRowsList with zero rows) fails
                            // to parse and gives position 0.
                            _faq.Position = short.Parse(ddlPosition.SelectedValue);
                        }
                        catch
                        {
                            _faq.Position = 0;
                        }
                        // Item 0 of the check list is the reps flag and item 1 the customers flag;
                        // Page_Display fills them in the same order.
                        _faq.AvailableToReps = cbAvailableTo.Items[0].Selected;
                        _faq.AvailableToCustomers = cbAvailableTo.Items[1].Selected;
                        _faq.Question = txtQuestion.Text;
                        _faq.Answer = txtAnswer.Text;
                        // The topic is rebuilt from the drop-down's value, so a non-numeric value
                        // makes int.Parse throw.
                        _faq.Topic = new FrequentlyAskedQuestionTopic(int.Parse(ddlTopic.SelectedValue), new FrequentlyAskedQuestionTopicLoadSpan(true));
                    }
                    else
                    {
                        // A non-numeric "id" value makes Int32.Parse throw.
                        if (Request.QueryString["id"] != null)
                            _faq = FrequentlyAskedQuestionService.Get(Int32.Parse(Request.QueryString["id"]), ls);
                        else
                            _faq = new FrequentlyAskedQuestion(0, ls);

                        // Only the first request stores the object; postbacks reuse that stored
                        // instance.
                        this.SessionItems[CurrentFAQKey] = this._faq;
                    }

                    //Update hidden field. uxUpdatePanel_HiddenFields is set to always update
                    this.uxHiddenField_Identifier.Value = this.CurrentFAQ.Identifier.ToString();
                }

                // Any redirect above ends the response, so a null _faq is not returned to the
                // callers.
                return _faq;
            }
        }

        /// <summary>
        /// Builds the menus, points the history viewer at the FAQ and then either sets up the form
        /// (first request) or only reloads history and queues the resize script (postback).
        /// InitializeUI runs first and reads CurrentFAQ, which fills _faq, so the direct _faq reads
        /// below depend on that order.
        /// </summary>
        protected void Page_Load( object sender, EventArgs e )
        {
            InitializeUI();

            //Set Up the History Viewer
            this.uxHistoryViewer.EntityType = SupportedHistoryEntities.FAQ;
            // Reading CurrentFAQ here also ensures _faq is loaded before the permission check
            // below reads the field directly.
            this.uxHistoryViewer.EntityIdentifier = this.CurrentFAQ.Identifier;
            this.uxHistoryViewer.HistoryType = HistoryTypes.AuditHistory;	// Only show edit history comments
            this.uxHistoryViewer.EntityType = SupportedHistoryEntities.FAQ;
            
            if (Page.IsPostBack == false)
            {
                // Viewing an existing FAQ needs FAQ_View and opening a new one needs
                // FAQ_Create_New_FAQs; lacking the matching role redirects.
                if( (_faq.IsNew == false
                    && CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_View ) == false )
                    ||
                    (_faq.IsNew
                    && CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Create_New_FAQs ) == false ) )
                {
                    //Rep does not have the proper permission role
                    DenyPermission();
                    // DenyPermission ends the response, so this return is only reached if the
                    // redirect does not stop execution.
                    return;
                }


                //Populate Combo Boxes

                #region Topic Drop-down
                foreach ( FrequentlyAskedQuestionTopic topic
                    in FrequentlyAskedQuestionTopicCollectionService.Get( new FrequentlyAskedQuestionTopicLoadSpan( true ) ) )
                {
                    //Add combined list item
                    this.ddlTopic.Items.Add(
                         new ListItem( topic.Label, topic.Identifier.ToString() ) );
                }

                // Doesn't show Topics button for users who don't have permission for Add,Edit,Delete Topics
                if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Create_New_Topics)
                    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Edit_Topics)
                    || CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Delete_Topics))
                {
                    // Any of the three topic roles swaps the plain label for the link that manages
                    // topics.
                    this.lblTopic.Visible = false;
                    this.lblTopicManageTopics.Visible = true;
                }
                else
                {
                    this.lblTopic.Visible = true;
                    this.lblTopicManageTopics.Visible = false;
                }
                #endregion

                //Decide if we're dealing with an edit, copy or an add
                if ( CurrentFAQ.IsNew )
                {
                    //New FAQ
                    this.txtDateCreated.Value = DateTime.Now.ToString();
                    // Offers positions for the FAQs counted under a topic with identifier 0, plus
                    // one slot for the new entry; with 4 FAQs the list holds 1 to 5 and 5 is
                    // selected.
                    this.PopulateRowsList( FrequentlyAskedQuestionCollectionService.Get( new FrequentlyAskedQuestionLoadSpan( false ),
                        new FrequentlyAskedQuestionTopic( 0 ) ).Count + 1 );
                }
                else
                {
                    //Direct user to FAQ
                    Page_Display();
                }

                //Load up the history comment section
                this.uxHistoryViewer.LoadHistory();

                //show read-only mode if they rep doesnt have edit permission role
                if( CurrentFAQ.IsNew == false
                    && CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Edit_FAQs ) == false )
                {
                    // An existing FAQ without FAQ_Edit_FAQs is shown but made read-only.
                    DisableUI();
                }

                //if they dont have the add permission, show read-only mode
                if ( CurrentFAQ.IsNew
                    && CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Create_New_FAQs ) == false )
                {
                    // Returning here skips nothing further, since this is the last step of the
                    // first-request branch.
                    DisableUI();
                    return;
                }
            }
            else
            {
                //always reload
                this.uxHistoryViewer.LoadHistory();

                // Queues the client ResizeFaq() call for after each partial or full postback
                // renders.
                ScriptManager.RegisterStartupScript( this.Page, this.Page.GetType(), "resize", "ResizeFaq();", true );
            }
        }

        /// <summary>
        /// Clears the menu first so repeated calls, such as after a save, do not add the items
        /// twice.
        /// </summary>
        private void InitMenus()
        {
            this.uxRadMenu.Items.Clear();
            this.InitSelectionMenu();
            this.InitNewMenu();
        }
        /// <summary>
        /// Builds the "Selection" menu and toolbar visibility from whether the FAQ is new and the
        /// rep's roles. Save entries post back as if uxButton_Save or uxButton_SaveAndClose were
        /// clicked, reaching the same handlers.
        /// </summary>
        private void InitSelectionMenu()
        {
            string menuTitle = "Selection";
            string groupID = this.uxRadMenu.ClientID;
            FenvoliaRadMenuItem menuSelection = new FenvoliaRadMenuItem( menuTitle );

            // The close script depends on editability: an editable page uses
            // cSupport.doCloseWindow and a read-only one uses WorkItem.doClose.
            string exitScript = string.Empty;

            //if the FAQ is new and the rep can create a FAQ, 
            //or the FAQ is not new and the rep can edit a FAQ
            if ( ( CurrentFAQ.IsNew
                && CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Create_New_FAQs ) )
                ||
                ( CurrentFAQ.IsNew == false
                && CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Edit_FAQs ) ) )
            {
                // Shown when a new FAQ can be created or an existing one edited, matching the
                // checks SaveFAQ repeats on the server.
                menuSelection.Items.Add( new FenvoliaRadMenuItem( "Save...",
                    "javascript:__doPostBack('uxButton_Save','');", menuTitle, groupID ) );
                menuSelection.Items.Add( new FenvoliaRadMenuItem( "Save and Close Window...",
                    "javascript:__doPostBack('uxButton_SaveAndClose','');", menuTitle, groupID ) );
                this.uxToolbar_Save.Visible = true;
                this.uxToolbar_SaveAndClose.Visible = true;

                //set up save confirm close exit script
                exitScript = "javascript:cSupport.doCloseWindow();";
            }
            else
            {
                //hide the buttons, reps that cant edit should make the ui read only
                this.uxToolbar_Save.Visible = false;
                this.uxToolbar_SaveAndClose.Visible = false;

                //set up normal exit window script
                exitScript = "javascript:WorkItem.doClose();";
            }

            #region Delete
            // Delete is offered only for a saved FAQ and a rep with FAQ_Delete_FAQs;
            // uxButton_Delete_Click checks the role again.
            if ( CurrentFAQ.IsNew == false
                && CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Delete_FAQs ) )
            {
                menuSelection.Items.Add(
                    new FenvoliaRadMenuItem( "Delete...", "javascript:WorkItem.doDelete();", menuTitle, groupID ) );
            }
            #endregion

            // Printing needs a saved record, so a new FAQ hides both the menu item and the toolbar
            // button.
            if ( CurrentFAQ.IsNew == false )
            {
                menuSelection.Items.Add( new FenvoliaRadMenuItem( "Print...",
                    "javascript:WorkItem.doPrint('faq');", menuTitle, groupID ) );
                this.uxToolbar_Print.Visible = true;
            }
            else
            {
                this.uxToolbar_Print.Visible = false;
            }

            // The separator and Close Window are added in every case, so the Selection menu is
            // never empty.
            menuSelection.Items.Add( new FenvoliaRadMenuSeparatorItem() );
            menuSelection.Items.Add( new FenvoliaRadMenuItem( "Close Window", exitScript, menuTitle, groupID ) );
            this.uxRadMenu.Items.Add( menuSelection );
        }
        /// <summary>
        /// Adds the "New" menu, which opens Default.aspx in a new window, only for reps with
        /// FAQ_Create_New_FAQs; others get no New menu at all and the toolbar button is hidden.
        /// </summary>
        private void InitNewMenu()
        {
            string menuTitle = "New";
            string groupID = this.uxRadMenu.ClientID;
            FenvoliaRadMenuItem menuNew = new FenvoliaRadMenuItem( menuTitle );

            //only reps who can add a new FAQ will see this new option
            if ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Create_New_FAQs ) )
            {
                menuNew.Items.Add( new FenvoliaRadMenuItem( "FAQ...",
                    "javascript:window.open('Default.aspx');", menuTitle, groupID ) );
                this.uxToolbar_NewFAQ.Visible = true;
                this.uxRadMenu.Items.Add( menuNew );
            }
            else
            {
                this.uxToolbar_NewFAQ.Visible = false;
            }
        }

        private void InitializeUI()
        {
            InitMenus();
        }

        /// <summary>
        /// Makes the edit form read-only by disabling the inputs and group options and hiding both
        /// spell-check images; menu and toolbar entries are governed separately by
        /// InitSelectionMenu.
        /// </summary>
        private void DisableUI()
        {
            this.ddlTopic.Enabled = false;
            this.ddlPosition.Enabled = false;
            this.cbAvailableTo.Enabled = false;
            this.txtQuestion.Enabled = false;
            this.txtAnswer.Enabled = false;
            this.imgSpellCheck.Visible = false;
            this.imgSpellCheck2.Visible = false;
            this.optionsPanel.Enabled = false;
        }

        /// <summary>
        /// Rebuilds the topic list from the back end with a "None" entry of value 0 first, then
        /// reselects the topic the user had if it still exists. If it no longer exists, no item is
        /// explicitly selected.
        /// </summary>
        protected void uxButtonUpdateTopics_Click(object sender, EventArgs e)
        {
             //Save the current selected value
            string currentDDL = ddlTopic.SelectedValue;
            
            //Clear the DDL, should be refreshed from backend
            ddlTopic.Items.Clear();
            ddlTopic.Items.Add( new ListItem( "None", "0" ) ); //first

            foreach ( FrequentlyAskedQuestionTopic topic
                in FrequentlyAskedQuestionTopicCollectionService.Get( new FrequentlyAskedQuestionTopicLoadSpan( true ) ) )
            {
                //Add combined list item
                this.ddlTopic.Items.Add(
                     new ListItem( topic.Label, topic.Identifier.ToString() ) );
            }
            
            //Check if this is the none option
            if (!(String.IsNullOrEmpty(currentDDL)))
            {
                // set the current ddl back to what the user had
                ListItem li = ddlTopic.Items.FindByValue(currentDDL);
                if (li != null)
                {
                    li.Selected = true;
                }
            }
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            //Saves the FAQ the user is currently working on
            this.SaveFAQ( false );
        }
        
        /// <summary>
        /// Saves CurrentFAQ, which already carries the posted form values, after checking the
        /// create or edit role again on the server, since menu visibility alone does not stop a
        /// postback. An empty question shows an alert and saves nothing. After saving, the page
        /// either refreshes its state or closes the window.
        /// </summary>
        private void SaveFAQ( bool closeWindow )
        {
            //if this is a new FAQ then
            if ( CurrentFAQ.IsNew )
            {
                if ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Create_New_FAQs ) == false )
                {
                    DenyPermission();
                    return;
                }
            }
            else
            {
                if ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Edit_FAQs ) == false )
                {
                    DenyPermission();
                    return;
                }
            }

            if (String.IsNullOrEmpty(this.txtQuestion.Text))
            {
                // The alert is registered as a client script block, so it runs when the response
                // is rendered in the browser.
                ScriptManager.RegisterClientScriptBlock( this, this.GetType(), "NoQuestionJS", "alert('Question must be set.');", true ); 
                return;
            }

            try
            {
                //Save all FAQ data to the backend
                FrequentlyAskedQuestionService.Save( this.CurrentFAQ );
            }
            catch ( Fenvolia.Exceptions.DuplicateEntryException dupEx )
            {
                // Single quotes are turned into %27 so the message fits inside the single-quoted
                // script string, and unescape restores them: "Can't save" becomes 'Can%27t save'
                // and is shown as "Can't save".
                ScriptManager.RegisterClientScriptBlock( this, this.GetType(), "duplicateEntryJS",
                    "alert(unescape('" + dupEx.Message.Replace( "'", "%27" ) + "'));", true );
                return;
            }
            //Should no longer be a new record because all records are auto updated.
            if ( closeWindow == false )
            {
                //Update hidden field. uxUpdatePanel_HiddenFields is set to always update
                this.uxHiddenField_Identifier.Value = this.CurrentFAQ.Identifier.ToString();

                //update, the record is no longer new
                if(CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Delete_FAQs) )
                {
                    // The delete button only needs to appear for a saved record, which this now
                    // is, and only with the delete role.
                    this.uxButton_Delete.Visible = true;
                }
                // Rebuilds the menus so Delete and Print, which need a saved FAQ, now appear and
                // the editable close script is kept.
                this.InitializeUI();
                this.uxHistoryViewer.EntityIdentifier = this.CurrentFAQ.Identifier;
                this.uxHistoryViewer.LoadHistory();
            }
            else
            {
                // The close is queued as a startup script, so the window closes only after the
                // save response reaches the browser.
                ScriptManager.RegisterStartupScript( this, this.GetType(), "closeWindow", "self.close();", true );
            }
        }

        /// <summary>
        /// Redirects with endResponse true, which ends the request in ASP.NET, so callers' later
        /// code does not run.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }

        /// <summary>
        /// Fills the form from an existing FAQ; for a new one it only hides the delete button. The
        /// topic id is kept in txtFaqTopicID so ddlTopic_SelectedIndexChanged can tell whether the
        /// user moved the FAQ to another topic.
        /// </summary>
        private void Page_Display()
        {
            if ( CurrentFAQ.IsNew )
            {
                //Don't currently seem to need anything new
                this.uxButton_Delete.Visible = false;
                return;
            }
            else if ( CurrentFAQ.IsNew == false )
            {
                //Populate all FAQ data at this point
                this.txtFaqTopicID.Value = CurrentFAQ.Topic.Identifier.ToString();
                this.SetSelectedListItem( ddlTopic, txtFaqTopicID.Value );
                this.txtQuestion.Text = CurrentFAQ.Question;
                this.txtAnswer.Text = CurrentFAQ.Answer;
                this.txtDateCreated.Value = CurrentFAQ.DateCreated.ToShortDateString();
                this.cbAvailableTo.Items[0].Selected = CurrentFAQ.AvailableToReps;
                this.cbAvailableTo.Items[1].Selected = CurrentFAQ.AvailableToCustomers;
                // No extra slot is added here because the count of the FAQ's own topic already
                // includes this FAQ; 3 FAQs in the topic give positions 1 to 3.
                this.PopulateRowsList( FrequentlyAskedQuestionCollectionService.Get( new FrequentlyAskedQuestionLoadSpan( false ),
                    new FrequentlyAskedQuestionTopic( int.Parse( ddlTopic.SelectedValue ) ) ).Count );
                // Runs after PopulateRowsList, which selects the last position, so the stored
                // position replaces that default when it is in range.
                this.SetSelectedListItem( ddlPosition, CurrentFAQ.Position.ToString() );

                //populate the selected group
                foreach(Group group in CurrentFAQ.GroupsWithAccess)
                {
                    // Preselects the FAQ's current groups so the group picker can treat them as
                    // already chosen.
                    this.uxGroupSelect.PreSelectedGroups.Add( group );
                }
            }

            return;
        }

        /// <summary>
        /// Rebuilds the position list for the newly chosen topic. A topic other than the FAQ's
        /// saved one gets one extra slot for this FAQ: with 3 FAQs there, a moved FAQ sees 1 to 4,
        /// while switching back to its own topic shows 1 to 3. For a new FAQ txtFaqTopicID is never
        /// set, so the slot is always added.
        /// </summary>
        protected void ddlTopic_SelectedIndexChanged( object sender, EventArgs e )
        {
            //Get the number of FAQs returned
            int maxNumberOfRows = FrequentlyAskedQuestionCollectionService.Get( new FrequentlyAskedQuestionLoadSpan( false ),
                new FrequentlyAskedQuestionTopic( int.Parse( ddlTopic.SelectedValue ) ) ).Count;
            
            if ( txtFaqTopicID.Value != ddlTopic.SelectedValue )
            {
                //Increment because FAQ does not currently exist
                maxNumberOfRows++;
            }
            
            //Populate the Row insert drop down list
            this.PopulateRowsList( maxNumberOfRows );
        }

        /// <summary>
        /// Rechecks the delete role on the server, deletes the FAQ, then calls the client
        /// finishDeletion() script.
        /// </summary>
        protected void uxButton_Delete_Click( object sender, EventArgs e )
        {
            if ( CurrentRepProxyService.IsInRole( PermissionRoleTypes.FAQ_Delete_FAQs ) == false )
            {
                DenyPermission();
                return;
            }

            FrequentlyAskedQuestionService.Delete( this.CurrentFAQ );

            // The window that opened the FAQ shows it gone, and this one closes (as the delete dialogs end).
            ScriptManager.RegisterClientScriptBlock( this, this.GetType(), "closeWindow", "finishDeletion();", true );
        }

        protected void uxButton_SaveAndClose_Click(object sender, EventArgs e)
        {
            this.SaveFAQ( true );
        }

        /// <summary>
        /// Fills the position drop-down with 1 to maxNumberOfRows and selects the last one, so the
        /// default position is at the end; with zero or fewer rows the list stays empty and nothing
        /// is selected.
        /// </summary>
        private void PopulateRowsList( int maxNumberOfRows )
        {
            //List item to set as selected
            ListItem liWorkItemNumber = null;

            this.ddlPosition.Items.Clear();

            for ( int i = 1; i <= maxNumberOfRows; i++ )
            {
                liWorkItemNumber = new ListItem( i.ToString(), i.ToString() );
                this.ddlPosition.Items.Add( liWorkItemNumber );
            }

            if ( liWorkItemNumber != null )
            {
                liWorkItemNumber.Selected = true;
            }
        }

        /// <summary>
        /// Clears the current selection before selecting the match, so a drop-down never ends with
        /// two selected items; if no item has that value, none stays selected.
        /// </summary>
        private void SetSelectedListItem( ListControl control, string itemValueToSelect )
        {
            ListItem li = control.Items.FindByValue( itemValueToSelect );
            control.ClearSelection();

            //Make sure we found a valid one
            if ( li != null )
            {
                li.Selected = true;
            }
        }

        /// <summary>
        /// Reads an integer from a TextBox, HtmlInputHidden or HiddenField. Any other control type,
        /// or text that does not parse, gives 0, since TryParse leaves 0 on failure.
        /// </summary>
        private int GetIntFieldValue( System.Web.UI.Control txtIntField )
        {
            //get the value
            int intFieldValue = 0;
            string intFieldValueStr = null;

            if ( txtIntField is System.Web.UI.WebControls.TextBox )
            {
                intFieldValueStr = ( txtIntField as System.Web.UI.WebControls.TextBox ).Text;
            }
            else if ( txtIntField is HtmlInputHidden )
            {
                intFieldValueStr = ( txtIntField as HtmlInputHidden ).Value;
            }
            else if ( txtIntField is HiddenField )
            {
                intFieldValueStr = ( txtIntField as HiddenField ).Value;
            }

            //parse the value
            int.TryParse( intFieldValueStr, out intFieldValue );

            return intFieldValue;
        }

        #region "Copy pasted code"
        /// <summary>
        /// Switches the permissions tab into add mode: the group picker shows in place of the grid,
        /// and the Add and Cancel buttons replace the usual ones.
        /// </summary>
        protected void uxLinkButton_AddGroup_Click( object sender, EventArgs e )
        {
            //display input
            this.uxPanel_AddGroups.Visible = true;
            this.uxAccessGroupsGrid.Visible = false;

            //display add and cancel buttons
            this.uxPanel_Buttons.Visible = false;
            this.uxPanel_Add.Visible = true;
        }
        /// <summary>
        /// Splits the FAQ's groups by whether their identifier string is checked in the grid.
        /// Checked groups are dropped from the selection and from the picker's preselection, and
        /// the rest become the new access list. With groups 5, 7 and 9 and 7 checked, the FAQ keeps
        /// 5 and 9. The change lives on the session object until SaveFAQ is called.
        /// </summary>
        protected void uxLinkButton_RemoveGroup_Click( object sender, EventArgs e )
        {
            //need to keep the selecetd values
            GroupCollection toBeRemoved = new GroupCollection();
            GroupCollection newGroups = new GroupCollection();

            //put together list of groups to be removed and groups not to be removed
            foreach ( Group group in this.CurrentFAQ.GroupsWithAccess )
            {
                if ( this.uxGridView_PermissionGroups.RowSelector.SelectedValues.Contains( group.Identifier.ToString() ) )
                {
                    toBeRemoved.Add( group );
                }
                else
                {
                    newGroups.Add( group );
                }
            }

            //del the groups displayed
            foreach ( Group group in toBeRemoved )
            {
                this.uxGridView_PermissionGroups.RowSelector.SelectedValues.Remove( group.Identifier.ToString() );
                this.uxGroupSelect.PreSelectedGroups.Remove( group );
            }

            CurrentFAQ.GroupsWithAccess = newGroups;
            this.uxGridView_PermissionGroups.DataBind();
        }
        /// <summary>
        /// Sorts the given collection in place when a sort expression is supplied and returns that
        /// same collection. The grid's data source receives its "groups" argument from the
        /// Selecting handler below.
        /// </summary>
        public static GroupCollection Select( GroupCollection groups, string sortExpression )
        {
            if ( sortExpression != null && sortExpression != string.Empty )
            {
                groups.Sort( sortExpression );
            }

            return groups;
        }
        protected void uxObjectDataSource_PermissionGroups_Selecting( object sender, ObjectDataSourceSelectingEventArgs e )
        {
            // Supplies the FAQ's current access list as the "groups" argument on each grid select,
            // so every DataBind shows the session object's groups.
            e.InputParameters.Add( "groups", this.CurrentFAQ.GroupsWithAccess );
        }
        /// <summary>
        /// When the permissions tab is active, builds a new access list from the FAQ's current
        /// groups plus those chosen in the picker. Each added group is also recorded as
        /// preselected, and the picker's selection is cleared before the grid is shown again. The
        /// button panels return to normal whichever tab is active.
        /// </summary>
        protected void uxButton_AddGroup_Click( object sender, EventArgs e )
        {
            //get the multipage selected
            if ( this.uxRadMultiPage.SelectedIndex == ( int )uxRadMultiPageIndexes.Permissions )
            {
                GroupCollection displayCollection = new GroupCollection();

                //add currently saved groups to the display collection
                foreach ( Group wj in this.CurrentFAQ.GroupsWithAccess )
                {
                    displayCollection.Add( wj );
                }

                //add selected groups to the display collection
                foreach ( Group group in this.uxGroupSelect.SelectedGroups )
                {
                    // The preselected entry is a fresh Group loaded by identifier, while the
                    // display list gets the picker's own instance.
                    this.uxGroupSelect.PreSelectedGroups.Add(
                        new Group( group.Identifier, new GroupLoadSpan( true ) ) );
                    displayCollection.Add( group  );
                }

                this.uxGroupSelect.SelectedGroups.Clear();

                //display input
                this.uxPanel_AddGroups.Visible = false;
                this.uxAccessGroupsGrid.Visible = true;

                CurrentFAQ.GroupsWithAccess = displayCollection;
                this.uxGridView_PermissionGroups.DataBind();
            }

            //display add and cancel buttons
            this.uxPanel_Buttons.Visible = true;
            this.uxPanel_Add.Visible = false;
        }
        /// <summary>
        /// Leaves add mode without changing the access list; the grid returns only when the
        /// permissions tab is active, while the button panels are always reset.
        /// </summary>
        protected void uxButton_CancelAdd_Click( object sender, EventArgs e )
        {
            //undo what the add button did
            //get the multipage selected
            if ( this.uxRadMultiPage.SelectedIndex == ( int )uxRadMultiPageIndexes.Permissions )
            {
                //display input
                this.uxPanel_AddGroups.Visible = false;
                this.uxAccessGroupsGrid.Visible = true;
            }

            //display add and cancel buttons
            this.uxPanel_Buttons.Visible = true;
            this.uxPanel_Add.Visible = false;
        }
        #endregion
    }
}
