/*
 * Lets the user edit a list of permission groups inside a client-side dialog. The list being
 * edited lives in session state under one fixed key, and a catalog flag lives in view state.
 * ShowSaveDialog must run first: it stores the groups, seeds the group picker, binds the grid and
 * opens the dialog. The add and remove handlers each build a new collection, store it back in
 * session and rebind the grid, which gets its rows from the Selecting handler and the static
 * select method. Closing the dialog raises AddRemoveCompleted with the final list and the flag.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using Fenvolia;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class GroupAccessDialog : System.Web.UI.UserControl
    {
        #region -- Properties --

        /// <summary>
        /// Because the session key is fixed, every instance of this control in the same session
        /// shares one list. When the key is empty, the getter creates an empty collection and
        /// stores it. If reading or casting throws, the key is cleared and an empty collection that
        /// was never stored is returned, so changes to that instance are kept only if it is
        /// assigned back through the setter.
        /// </summary>
        public GroupCollection RestrictedGroups
        {
            get
            {
                try
                {
                    object returnValue = Session["RestrictedGroups"];
                    if (returnValue == null)
                        Session["RestrictedGroups"] = returnValue = new GroupCollection();
                    return (GroupCollection)returnValue;
                }
                catch
                {
                    Session["RestrictedGroups"] = null;
                }
                return new GroupCollection();
            }
            set
            {
                Session["RestrictedGroups"] = value;
            }
        }

        /// <summary>
        /// Kept in view state so it survives postbacks; on first read the default false is written
        /// to view state.
        /// </summary>
        public Boolean ForCatalog
        {
            get
            {
                Boolean returnValue = false;
                if (ViewState["ForCatalog"] != null)
                {
                    returnValue = (Boolean)ViewState["ForCatalog"];
                }
                else
                {
                    ViewState.Add("ForCatalog", returnValue);
                }
                return returnValue;
            }
            set { ViewState["ForCatalog"] = value; }
        }
        #endregion

        #region -- Delegates --
        public delegate void GroupAccessDialogHandler(object sender, GroupAccessDialogEventArgs e);
        #endregion

        #region -- EventArg Class --

        /// <summary>
        /// Holds the collection reference passed in at close time; handlers can read it and may
        /// change ForCatalog.
        /// </summary>
        public class GroupAccessDialogEventArgs : EventArgs
        {
            #region -- Fields --
            private GroupCollection _restrictedGroups = null;
            private Boolean _forCatalog = false;
            #endregion

            #region -- Constructors --
            public GroupAccessDialogEventArgs(GroupCollection restrictedGroups, Boolean forCatalog)
            {
                this._restrictedGroups = restrictedGroups;
                this._forCatalog = forCatalog;
            }
            #endregion

            #region -- Properties --
            public GroupCollection RestrictedGroups
            {
                get { return _restrictedGroups; }
            }

            public Boolean ForCatalog
            {
                get { return _forCatalog; }
                set { _forCatalog = value; }
            }
            #endregion
        }
        #endregion

        #region -- Events --
        public event GroupAccessDialogHandler AddRemoveCompleted;

        protected void OnAddRemoveCompleted(GroupAccessDialogEventArgs e)
        {
            if (AddRemoveCompleted != null)
                AddRemoveCompleted(this, e);
        }
        #endregion

        #region -- Page Handlers --
        /// <summary>
        /// The script path is resolved relative to this control's own location.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.ClientScript.IsClientScriptIncludeRegistered("GroupAccessDialogJavascript"))
                Page.ClientScript.RegisterClientScriptInclude("GroupAccessSaveDialogJavascript", ResolveClientUrl("GroupAccessDialog.ascx.js"));
        }

        /// <summary>
        /// Storing the groups must happen before DataBind, because binding calls the Selecting
        /// handler, which reads RestrictedGroups back from session; this method always returns
        /// true.
        /// </summary>
        public Boolean ShowSaveDialog(GroupCollection restrictedGroups, Boolean showAddDialog, Boolean forCatalog)
        {
            RestrictedGroups = restrictedGroups;
            ForCatalog = forCatalog;
            //populate the group select control
            uxGroupSelect.PreSelectedGroups.Clear();
            // Iterates the stored session value rather than the argument, so a null argument
            // arrives here as a fresh empty collection and the picker ends up with nothing
            // pre-selected.
            foreach (Group group in RestrictedGroups)
            {
                uxGroupSelect.PreSelectedGroups.Add(group);
            }
            
            uxGridView_PermissionGroups.DataBind();
            //show the add panel
            uxLinkButton_AddGroup.Visible = uxLinkButton_RemoveGroup.Visible = uxGridView_PermissionGroups.Columns[0].Visible = showAddDialog;
            //show the dialog
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "showSaveDialog", String.Format("FenvoliaDialog.open('{0}');", uxFenvoliaDialog_GroupAccess.ClientID), true);
            // Refreshes the update panel so the rebound grid and the visibility changes reach the
            // browser in a partial postback.
            uxUpdatePanel_Details.Update();

            return true;
        }

        /// <summary>
        /// Only swaps which panel is shown; no group data changes.
        /// </summary>
        protected void uxLinkButton_AddGroup_Click(object sender, EventArgs e)
        {
            uxPanel_AddGroups.Visible = true;
            uxAccessGroupsGrid.Visible = false;
        }

        /// <summary>
        /// Groups are split by whether their identifier string is among the grid's checked row
        /// values. For example, with groups 3, 7 and 9 and row "7" checked, 7 is removed and 3 and
        /// 9 are kept.
        /// </summary>
        protected void uxLinkButton_RemoveGroup_Click(object sender, EventArgs e)
        {
            //get the checked (deleted) groups from the collection
            GroupCollection removeGroups = new GroupCollection();
            GroupCollection notRemoveGroups = new GroupCollection();

            foreach (Group group in RestrictedGroups)
            {
                if (uxGridView_PermissionGroups.RowSelector.SelectedValues.Contains(group.Identifier.ToString()))
                    removeGroups.Add(group);
                else
                    notRemoveGroups.Add(group);
            }

            // Clears the removed groups' check entries so they do not persist after the rebind,
            // and takes them out of the picker's pre-selection so they can be chosen again.
            foreach (Group group in removeGroups)
            {
                uxGridView_PermissionGroups.RowSelector.SelectedValues.Remove(group.Identifier.ToString());
                uxGroupSelect.PreSelectedGroups.Remove(group);
            }

            RestrictedGroups = notRemoveGroups;
            //rebind the grid
            uxGridView_PermissionGroups.DataBind();
        }

        /// <summary>
        /// Called by the ObjectDataSource with the session collection; a null or empty sort
        /// expression leaves the order unchanged, otherwise Sort is called on that same collection
        /// before it is returned.
        /// </summary>
        public static GroupCollection uxObjectDataSource_PermissionGroups_Select(GroupCollection groups, String sortExpression)
        {
            if (sortExpression != null && sortExpression != string.Empty)
            {
                groups.Sort(sortExpression);
            }
            
            return groups;
        }

        /// <summary>
        /// The static select method cannot reach instance state, so the session list is passed in
        /// as its "groups" parameter here.
        /// </summary>
        protected void uxObjectDataSource_PermissionGroups_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            e.InputParameters.Add("groups", RestrictedGroups);
        }

        protected void uxButton_Add_Click(object sender, EventArgs e)
        {
            //add the selected groups to the current selected groups            
            GroupCollection currentUpdatedGroups = new GroupCollection();

            //create a new group collection from the current groups
            foreach (Group group in RestrictedGroups)
            {
                currentUpdatedGroups.Add(group);
            }

            //add the currently selected groups to new groups
            foreach(Group selectedGroup in uxGroupSelect.SelectedGroups)
            {
                // The picker's pre-selection gets a new Group built from the identifier with a
                // GroupLoadSpan, while the grid list gets the selected instance itself.
                uxGroupSelect.PreSelectedGroups.Add(new Group(selectedGroup.Identifier, new GroupLoadSpan(true)));
                currentUpdatedGroups.Add(selectedGroup);
            }
                   
            //clear the currently selected groups
            uxGroupSelect.SelectedGroups.Clear();

            //show the updated groups
            uxPanel_AddGroups.Visible = false;
            uxAccessGroupsGrid.Visible = true;

            // Replacing the session value only after the copy and append means the grid binds to
            // the combined list.
            RestrictedGroups = currentUpdatedGroups;
            //rebind the grid
            uxGridView_PermissionGroups.DataBind();
        }

        /// <summary>
        /// Only restores the grid view; selections already made in the picker are not cleared.
        /// </summary>
        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            uxPanel_AddGroups.Visible = false;
            uxAccessGroupsGrid.Visible = true;
        }
        
        protected void uxButton_Close_Click(object sender, EventArgs e)
        {
            ScriptManager.RegisterStartupScript(Page, Page.GetType(), "closeSaveDialog", String.Format("FenvoliaDialog.close('{0}');", uxFenvoliaDialog_GroupAccess.ClientID), true);
            // Subscribers receive the list currently in session, which reflects every add and
            // remove made since ShowSaveDialog.
            OnAddRemoveCompleted(new GroupAccessDialogEventArgs(RestrictedGroups, ForCatalog));
        }
#endregion
    }
}
