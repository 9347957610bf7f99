/*
 * Edits one configuration item relationship: a label, line colour and line style for each of its
 * two directions, plus the set of configuration item types it applies to. On the first request the
 * object is loaded by the ID query string value, or created new when there is none, and stored in
 * a per-page session dictionary keyed by a GUID in view state. On postbacks it is read back from
 * there, and a missing entry sends the user to the session-expired error page. Page_Load fills the
 * form on the first request and, on every postback, copies the form into the object before click
 * handlers run, so Save only persists it, refreshes SysConfig and redirects to the list.
 */
using System;
using System.Drawing;
using System.Configuration;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    /// <summary>
    /// A page to add and edit Configuration Item Relationships.
    /// </summary>
    public partial class Relationship : LicensedPageBase
    {
        /// <summary>
        /// View state key that holds the GUID naming this page instance's session dictionary.
        /// </summary>
        const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        #region Fields

        /// <summary>
        /// Per-request cache of the session dictionary, filled by SessionItems.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache of the relationship being edited; the session holds the copy that
        /// survives postbacks.
        /// </summary>
        private ConfigurationItemRelationship _currentConfigurationItemRelationship;

        #endregion

        #region Properties

        /// <summary>
        /// The key for page's session variable dictionary.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // A missing entry gets a new GUID, which view state then carries across postbacks.
                if (ViewState[SESSION_KEY] is string == false)
                {
                    Guid g = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, g.ToString());
                }

                return ViewState[SESSION_KEY] as string;
            }
        }

        /// <summary>
        /// The page's session variable dictionary.
        /// </summary>
        private ListDictionary SessionItems
        {
            get
            {
                if (_sessionItems == null)
                {
                    // Stores an empty dictionary when none exists, so the getter never returns
                    // null.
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
        /// The CurrentConfigurationItemRelationship stored in the session,
        /// or a new object if it is not yet on the session.
        /// </summary>
        private ConfigurationItemRelationship CurrentConfigurationItemRelationship
        {
            get
            {
                if (_currentConfigurationItemRelationship == null)
                {
                    //Retrieve the Configuration Item Relationship based on the query string.
                    //If it is empty, create a new Configuration Item Relationship.
                    if (!this.Page.IsPostBack)
                    {
                        if (Request.QueryString["ID"] != null)
                        {
                            // Members' Relationships are loaded so that
                            // uxListBox_MembersDisplay_DataBound can count how many relationships
                            // each member type has. The ID value must parse as an integer.
                            ConfigurationItemRelationshipLoadSpan loadSpan = new ConfigurationItemRelationshipLoadSpan(true);
                            loadSpan.Members.Name.Load = true;
                            loadSpan.Members.Relationships.Load = true;
                            _currentConfigurationItemRelationship = ConfigurationItemRelationshipService.Get(int.Parse(Request.QueryString["ID"]), loadSpan);
                        }
                        else
                        {
                            _currentConfigurationItemRelationship = new ConfigurationItemRelationship();
                        }

                        SessionItems["CurrentConfigurationItemRelationship"] = _currentConfigurationItemRelationship;
                    }
                    else if (SessionItems["CurrentConfigurationItemRelationship"] is ConfigurationItemRelationship)
                    {
                        _currentConfigurationItemRelationship = SessionItems["CurrentConfigurationItemRelationship"] as ConfigurationItemRelationship;
                    }
                    else
                    {
                        // Passing true ends the current response. The current path and query are
                        // URL-encoded into the redirect.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(this.Request.Url.PathAndQuery), true);
                    }
                }

                return _currentConfigurationItemRelationship;
            }

            set
            {
                // Writes through to both the cache and the session.
                _currentConfigurationItemRelationship = value;
                SessionItems["CurrentConfigurationItemRelationship"] = _currentConfigurationItemRelationship;
            }
        }

        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // The client script reference is registered on every request, including postbacks.
            ScriptManager.GetCurrent(this.Page).Scripts.Add(new ScriptReference(this.ResolveUrl("Relationship.aspx.js")));

            if (!this.IsPostBack)
            {
                //If this is a new object, load all CI types as non-members.
                if (CurrentConfigurationItemRelationship.IsNew)
                {
                    this.LoadNonMembers();
                }
                else
                {
                    this.LoadFieldValues();
                }
            }
            else
            {
                // Page_Load runs before control events, so the click handlers see the object
                // already updated from the form.
                this.HandlePostBack();
            }
        }

        #region Private and Protected Methods

        /// <summary>
        /// Binds every CI type to both uxListBox_Members and uxListBox_NonMembers. Nothing is
        /// selected in uxListBox_Members, so a new relationship starts with no members.
        /// </summary>
        private void LoadNonMembers()
        {
            ConfigurationItemTypeLoadSpan ciTypeLoadSpan = new ConfigurationItemTypeLoadSpan(false);
            ciTypeLoadSpan.Name.Load = true;
            ConfigurationItemTypeCollection ciTypes = ConfigurationItemTypeCollectionService.Get(ciTypeLoadSpan);

            this.uxListBox_Members.DataSource = ciTypes;
            this.uxListBox_Members.DataTextField = "Name";
            this.uxListBox_Members.DataValueField = "Identifier";
            this.uxListBox_Members.DataBind();

            this.uxListBox_NonMembers.DataSource = ciTypes;
            this.uxListBox_NonMembers.DataTextField = "Name";
            this.uxListBox_NonMembers.DataValueField = "Identifier";
            this.uxListBox_NonMembers.DataBind();
        }

        /// <summary>
        /// Update the CurrentConfigurationItemRelationship object based on values
        /// in the form.
        /// </summary>
        private void HandlePostBack()
        {
            this.CurrentConfigurationItemRelationship.Label = this.uxTextBox_LabelA.Text;
            // Colours are stored as HTML strings; a non-named colour such as RGB (255, 0, 0)
            // becomes "#FF0000".
            this.CurrentConfigurationItemRelationship.LineColor = ColorTranslator.ToHtml(this.uxColorPicker_LineColorA.SelectedColor);
            // The selected dropdown text is parsed as a BorderStyle name, for example "Dashed",
            // and stored as the enum's integer value.
            this.CurrentConfigurationItemRelationship.LineStyle = (int)Enum.Parse(typeof(BorderStyle), this.uxDropDownList_LineStyleA.SelectedItem.Text);
            this.CurrentConfigurationItemRelationship.OppositeLabel = this.uxTextBox_LabelB.Text;
            this.CurrentConfigurationItemRelationship.OppositeLineColor = ColorTranslator.ToHtml(this.uxColorPicker_LineColorB.SelectedColor);
            this.CurrentConfigurationItemRelationship.OppositeLineStyle = (int)Enum.Parse(typeof(BorderStyle), this.uxDropDownList_LineStyleB.SelectedItem.Text);
            //When re-building the list of relationships, the list control should be recreated too, rather than using .Clear,
            //because .Clear can cause problems with lazy load.
            this.CurrentConfigurationItemRelationship.Members = new ConfigurationItemTypeCollection();
            // Members are rebuilt from the selected items of uxListBox_Members, each one holding
            // only its parsed ID.
            foreach (ListItem item in this.uxListBox_Members.Items)
            {
                if (item.Selected == true)
                {
                    this.CurrentConfigurationItemRelationship.Members.Add(new ConfigurationItemType(int.Parse(item.Value)));
                }
            }
        }

        /// <summary>
        /// Reverses HandlePostBack. It fills the text boxes, colour pickers and dropdowns, then
        /// builds the three member lists in the same way as the status page.
        /// </summary>
        private void LoadFieldValues()
        {
            this.uxTextBox_LabelA.Text = this.CurrentConfigurationItemRelationship.Label;
            this.uxColorPicker_LineColorA.SelectedColor = ColorTranslator.FromHtml(this.CurrentConfigurationItemRelationship.LineColor);
            // The stored integer is turned back into its BorderStyle name, so the dropdown must
            // contain an item with exactly that text.
            this.uxDropDownList_LineStyleA.Items.FindByText(((BorderStyle)this.CurrentConfigurationItemRelationship.LineStyle).ToString()).Selected = true;

            this.uxTextBox_LabelB.Text = this.CurrentConfigurationItemRelationship.OppositeLabel;
            this.uxColorPicker_LineColorB.SelectedColor = ColorTranslator.FromHtml(this.CurrentConfigurationItemRelationship.OppositeLineColor);
            this.uxDropDownList_LineStyleB.Items.FindByText(((BorderStyle)this.CurrentConfigurationItemRelationship.OppositeLineStyle).ToString()).Selected = true;

            this.uxListBox_MembersDisplay.DataSource = CurrentConfigurationItemRelationship.Members;
            uxListBox_MembersDisplay.DataTextField = "Name";
            uxListBox_MembersDisplay.DataValueField = "Identifier";
            uxListBox_MembersDisplay.DataBind();

            // All CI types are fetched with the load span the members collection was loaded with.
            ConfigurationItemTypeCollection ciCollection = ConfigurationItemTypeCollectionService.Get(this.CurrentConfigurationItemRelationship.Members.LoadSpan);
            this.uxListBox_Members.DataSource = ciCollection;
            uxListBox_Members.DataTextField = "Name";
            uxListBox_Members.DataValueField = "Identifier";
            uxListBox_Members.DataBind();
            //Highlight all selected items in the Members list
            foreach (ListItem item in this.uxListBox_Members.Items)
            {
                // Selects each type whose identifier appears among the displayed members, for
                // example value "7" if type 7 is a member.
                if (uxListBox_MembersDisplay.Items.FindByValue(item.Value.ToString()) != null)
                    item.Selected = true;
            }

            foreach(ConfigurationItemType ciType in ciCollection)
            {
                // Types outside the members go to the non-member list.
                if (!CurrentConfigurationItemRelationship.Members.Contains(ciType))
                    this.uxListBox_NonMembers.Items.Add(new ListItem(ciType.Name, ciType.Identifier.ToString()));
            }
        }

        /// <summary>
        /// Marks a member type whose Relationships count is exactly 1 with the "nonRemovableItem"
        /// class and a " *" suffix.
        /// </summary>
        protected void uxListBox_MembersDisplay_DataBound(Object sender, EventArgs e)
        {
            //Get the currently selected items of the ConfigurationItemRelationship object being edited.            
            ConfigurationItemTypeCollection ciTypes = this.CurrentConfigurationItemRelationship.Members;
            foreach (ListItem item in uxListBox_MembersDisplay.Items)
            {
                //Check to see if the current item is selected, AND is the ONLY relationship it is selected for
                if (ciTypes.Any(itemType => itemType.Identifier.ToString() == item.Value && itemType.Relationships.Count == 1))
                {
                    item.Attributes.Add("class", "nonRemovableItem");
                    item.Text += " *";
                }
            }
        }

        protected void uxButtonSave_Click(object sender, EventArgs e)
        {
            // The object already holds the form values from HandlePostBack. It is saved,
            // SysConfig.Refresh is called, and the user is sent back to the relationships list.
            ConfigurationItemRelationshipService.Save(this.CurrentConfigurationItemRelationship);
            SysConfig.Refresh();
            Response.Redirect("../ViewConfigDocuments.aspx?menuid=cmdbRelationships");
        }

        #endregion	
    }
}
