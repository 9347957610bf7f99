/*
 * Lists, adds, edits and deletes configuration item statuses on one page that switches between a
 * grid placeholder and an edit-form placeholder. The status being edited lives in a per-page
 * dictionary in session state, keyed by a GUID kept in view state, so it survives postbacks and
 * two open copies of the page keep separate state. The add and row-edit handlers set that current
 * status and call InitFieldValues to fill the form. Save copies the form back, rebuilds the
 * members from the items selected in uxListBox_Members and saves through the service. The grid's
 * rows come from the Selecting handler, which passes a preloaded collection to the static Select
 * method for sorting.
 */
using System;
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
using Fenvolia.cSupport.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class CustomStatuses : LicensedPageBase
    {
        /// <summary>
        /// View state key that holds the GUID naming this page instance's session dictionary.
        /// </summary>
        const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        #region Fields

        /// <summary>
        /// Per-request cache of the session dictionary, filled on first access by SessionItems.
        /// </summary>
        private ListDictionary _sessionItems;
        /// <summary>
        /// Per-request cache of the status being edited; the copy that survives postbacks is the
        /// one in SessionItems.
        /// </summary>
        private ConfigurationItemStatus _currentConfigurationItemStatus;

        #endregion

        #region Properties

        /// <summary>
        /// The key for page's session variable dictionary.
        /// </summary>
        private string SessionKey
        {
            get
            {
                // The "is string == false" test also covers a missing entry, so the first request
                // gets a new GUID, and postbacks get the same one back through view state.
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
                    // If the session has no dictionary under this key, for example on first access
                    // or after the session was lost, an empty one is stored, so the getter never
                    // returns null.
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
        /// The ConfigurationItemStatus stored in the session.
        /// </summary>
        private ConfigurationItemStatus CurrentConfigurationItemStatus
        {
            get
            {
                if (_currentConfigurationItemStatus == null)
                {
                    // With nothing stored yet, a new unsaved status is created and put in session,
                    // so callers always get an object.
                    if (SessionItems["CurrentConfigurationItemStatus"] is ConfigurationItemStatus)
                    {
                        _currentConfigurationItemStatus = SessionItems["CurrentConfigurationItemStatus"] as ConfigurationItemStatus;
                    }
                    else
                    {
                        _currentConfigurationItemStatus = new ConfigurationItemStatus();
                        SessionItems["CurrentConfigurationItemStatus"] = _currentConfigurationItemStatus;
                    }
                }

                return _currentConfigurationItemStatus;
            }

            // Writes through to both the cache and the session so later postbacks read the same
            // object.
            set
            {
                _currentConfigurationItemStatus = value;
                SessionItems["CurrentConfigurationItemStatus"] = _currentConfigurationItemStatus;
            }
        }

        #endregion

        #region Events

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);

            // The stylesheet link is added only when the page is first requested, not on
            // postbacks.
            if (this.IsPostBack == false)
            {
                //This literal control is added programmatically to include the section CSS file since
                //no HTML page content can be added outside of the content tags.
                LiteralControl lc = new LiteralControl(
                    string.Format("{1}<link href=\"{0}\" rel=\"stylesheet\" type=\"text/css\" />", Page.ClientScript.GetWebResourceUrl(typeof(Section), "Fenvolia.cSupport.Web.Framework.UI.WebControls.Resources.Section.css"), Environment.NewLine));
                this.Header.Controls.Add(lc);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Add a new CI Status.  Set the fields so they are now editable.
        /// </summary>
        protected void uxLinkButton_AddStatus_Click(object sender, EventArgs e)
        {
            // Hides the grid and shows the edit form.
            this.uxPlaceHolder_AllStatuses.Visible = false;
            this.uxPlaceHolder_Status.Visible = true;

            //Add a new status
            this.CurrentConfigurationItemStatus = new ConfigurationItemStatus();

            // Fills the form from the fresh status object, which replaces any status left in
            // session by an earlier edit.
            this.InitFieldValues();
        }

        protected void uxLinkButton_Delete_Click(object sender, EventArgs e)
        {
            try
            {
                // Each selected grid value is parsed as an integer ID and deleted one at a time.
                // If a LastCmdbItemException is thrown, the loop stops: later selections are not
                // deleted, and this handler does not undo the earlier deletions.
                foreach (string value in this.uxGridView_AllStatuses.RowSelector.SelectedValues)
                {
                    ConfigurationItemStatusService.Delete(new ConfigurationItemStatus(int.Parse(value)));
                }
            }
            catch (Services.Exceptions.LastCmdbItemException)
            {
                // Only the alert is registered here. Clearing the selection and rebinding the grid
                // still run after the catch, so the grid reflects whatever was deleted.
                ScriptManager.RegisterStartupScript(this, this.GetType(), "lastStatus", "alert('Cannot delete the last configuration item status.');", true);
            }

            //Clear the selections in the grid
            this.uxGridView_AllStatuses.RowSelector.ClearSelectedRows(this.uxGridView_AllStatuses);
            //This would be a table update, so force a data rebind
            this.uxGridView_AllStatuses.DataBind();
        }

        /// <summary>
        /// Fills the edit form for CurrentConfigurationItemStatus. uxListBox_Members gets every CI
        /// type, uxListBox_MembersDisplay gets the status's members, and uxListBox_NonMembers gets
        /// the types not among them. Entries in uxListBox_Members are pre-selected where they match
        /// a member, because Save reads those selections.
        /// </summary>
        private void InitFieldValues()
        {
            this.uxTextBox_Label.Text = this.CurrentConfigurationItemStatus.Label;
            this.uxTextBox_LabelOnEud.Text = this.CurrentConfigurationItemStatus.LabelOnEud;

            // The lists are cleared first because this runs on each Add or Edit within the same
            // page, and items kept in view state would otherwise pile up.
            this.uxListBox_Members.Items.Clear();
            this.uxListBox_MembersDisplay.Items.Clear();
            this.uxListBox_NonMembers.Items.Clear();

            // Only the Name field is switched on in the load span; it and Identifier are the text
            // and value of the list items.
            ConfigurationItemTypeLoadSpan ciTypeLoadSpan = new ConfigurationItemTypeLoadSpan(false);
            ciTypeLoadSpan.Name.Load = true;
            ConfigurationItemTypeCollection ciCollection = ConfigurationItemTypeCollectionService.Get(ciTypeLoadSpan);
            this.uxListBox_Members.DataSource = ciCollection;
            uxListBox_Members.DataTextField = "Name";
            uxListBox_Members.DataValueField = "Identifier";
            uxListBox_Members.DataBind();

            this.uxListBox_MembersDisplay.DataSource = CurrentConfigurationItemStatus.Members;
            uxListBox_MembersDisplay.DataTextField = "Name";
            uxListBox_MembersDisplay.DataValueField = "Identifier";
            uxListBox_MembersDisplay.DataBind();

            //Highlight all selected items in the Members list
            foreach (ListItem item in this.uxListBox_Members.Items)
            {
                // Matching is by identifier string. For example, if type 7 is a member, the item
                // with value "7" in uxListBox_Members becomes selected.
                if (uxListBox_MembersDisplay.Items.FindByValue(item.Value.ToString()) != null)
                    item.Selected = true;
            }

            foreach(ConfigurationItemType ciType in ciCollection)
            {
                // Types not contained in the status's members are added to the non-member list.
                if (CurrentConfigurationItemStatus.Members.Contains(ciType) == false)
                {
                    this.uxListBox_NonMembers.Items.Add(new ListItem(ciType.Name, ciType.Identifier.ToString()));
                }
            }
        }

        protected void uxGridView_AllStatuses_RowEditing(object sender, GridViewEditEventArgs e)
        {
            // Cancelling stops the grid's inline edit mode; the page shows its own form instead.
            e.Cancel = true;
            this.uxPlaceHolder_AllStatuses.Visible = false;
            this.uxPlaceHolder_Status.Visible = true;

            // Members' Statuses are loaded so that uxListBox_MembersDisplay_DataBound can count
            // how many statuses each member type has.
            ConfigurationItemStatusLoadSpan loadSpan = new ConfigurationItemStatusLoadSpan(false);
            loadSpan.Label.Load = true;
            loadSpan.LabelOnEud.Load = true;
            loadSpan.Members.Name.Load = true;
            loadSpan.Members.Statuses.Load = true;
            // The row's data key is cast to int and used as the status ID.
            this.CurrentConfigurationItemStatus = ConfigurationItemStatusService.Get((int)uxGridView_AllStatuses.DataKeys[e.NewEditIndex].Value, loadSpan);
            this.InitFieldValues();
        }

        /// <summary>
        /// Supplies the collection as the "statuses" input parameter, matching the parameter name
        /// of the static Select method. Only Label and LabelOnEud are loaded for the grid.
        /// </summary>
        protected void uxObjectDataSource_AllStatuses_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            ConfigurationItemStatusLoadSpan ps = new ConfigurationItemStatusLoadSpan(false);
            ps.Label.Load = true;
            ps.LabelOnEud.Load = true;
            e.InputParameters.Add("statuses", ConfigurationItemStatusCollectionService.Get(ps));
        }

        /// <summary>
        /// Called by the ObjectDataSource. It sorts the given collection in place only when the
        /// grid passes a non-empty sort expression, and returns that same collection.
        /// </summary>
        public static ConfigurationItemStatusCollection uxObjectDataSource_AllStatuses_Select(ConfigurationItemStatusCollection statuses, string sortExpression)
        {
            if (!string.IsNullOrEmpty(sortExpression))
            {
                statuses.Sort(sortExpression);
            }

            return statuses;
        }

        /// <summary>
        /// This event is raised when data is bound to the ListBox control.
        /// Find the statuses this Ci Type is a member of and if there is
        /// only one, set it to a grayed out read-only state.
        /// </summary>
        protected void uxListBox_MembersDisplay_DataBound(Object sender, EventArgs e)
        {
            //Get the currently selected items of the ConfigurationItemStatus object being edited.            
            ConfigurationItemTypeCollection ciTypes = this.CurrentConfigurationItemStatus.Members;
            // Runs when InitFieldValues binds the display list. A member type whose Statuses count
            // is exactly 1 belongs only to this status, so it gets the "nonRemovableItem" class
            // and a " *" suffix; for example, "Server" becomes "Server *".
            foreach (ListItem item in uxListBox_MembersDisplay.Items)
            {
                //Check to see if the current item is selected, AND is the ONLY status it is selected for
                if (ciTypes.Any(itemType => itemType.Identifier.ToString() == item.Value && itemType.Statuses.Count == 1))
                {
                    item.Attributes.Add("class", "nonRemovableItem");
                    item.Text += " *";
                }
            }
        }

        /// <summary>
        /// Save the CI Status object and return to the Status Grid view.
        /// </summary>
        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // Copies the textbox values into the session object before saving.
            this.CurrentConfigurationItemStatus.Label = this.uxTextBox_Label.Text;
            this.CurrentConfigurationItemStatus.LabelOnEud = this.uxTextBox_LabelOnEud.Text;
            // A blank end-user label falls back to the main label. For example, Label "Retired"
            // with an empty LabelOnEud is saved with LabelOnEud "Retired".
            if (string.IsNullOrEmpty(this.CurrentConfigurationItemStatus.LabelOnEud))
            {
                this.CurrentConfigurationItemStatus.LabelOnEud = this.CurrentConfigurationItemStatus.Label;
            }
            //When re-building the list of CI Types, the list control should be recreated too, rather than using .Clear,
            //because .Clear can cause problems with lazy load.
            this.CurrentConfigurationItemStatus.Members = new ConfigurationItemTypeCollection();
            // Each selected item becomes a ConfigurationItemType built from its parsed ID alone.
            foreach (ListItem item in uxListBox_Members.Items)
            {
                if (item.Selected == true)
                {
                    this.CurrentConfigurationItemStatus.Members.Add(new ConfigurationItemType(int.Parse(item.Value)));
                }
            }

            try
            {
                // On success the grid is shown again and rebound. On DuplicateEntryException the
                // form stays visible with the entered values.
                ConfigurationItemStatusService.Save(this.CurrentConfigurationItemStatus);
                this.uxPlaceHolder_AllStatuses.Visible = true;
                this.uxPlaceHolder_Status.Visible = false;
                this.uxGridView_AllStatuses.DataBind();
            }
            catch (Fenvolia.Exceptions.DuplicateEntryException de)
            {
                // The label taken from the exception is encoded for use inside the JavaScript
                // string literal of the alert.
                ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", string.Format("alert('A configuration item status with the label \"{0}\" already exists.')", HttpUtility.JavaScriptStringEncode(Convert.ToString(de.Parameters.Get("Label")))), true);
            }
        }

        /// <summary>
        /// Return to the Status Grid view.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Only switches views; the status in session stays until the next Add or Edit replaces
            // it.
            this.uxPlaceHolder_AllStatuses.Visible = true;
            this.uxPlaceHolder_Status.Visible = false;
        }

        #endregion
    }
}
