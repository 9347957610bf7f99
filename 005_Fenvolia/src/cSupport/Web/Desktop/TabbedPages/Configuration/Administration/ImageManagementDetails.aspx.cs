/*
 * Edits one image directory: whether it is available to EUD, and which groups have access to it.
 * The working ImageData is loaded once, on the first GET, and kept in Session under a random GUID
 * key that lives in this page's ViewState, so two open copies of the page use separate session
 * entries. Adding and removing groups changes only that session copy, and the group grid and group
 * picker are rebuilt from it on every data bind. Save writes the copy through ImageDataService and
 * returns to ImageManagement.aspx.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration
{
    public partial class ImageManagementDetails : LicensedPageBase
    {
        /// <summary>
        /// This is the ViewState key that holds the per-page GUID; it is not itself the Session
        /// key.
        /// </summary>
        private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

        // Fields ********************************************

        private ImageData _currentImageData;

        // Properties ****************************************

        private ImageData CurrentImageData
        {
            get
            {
                // The field caches the value for the rest of the request, so Session and the
                // service are read at most once per request.
                if (_currentImageData == null)
                {
                    // For example, a first GET with ?identifier=12 loads image data 12 with its
                    // name, directory flag, EUD flag and the names and descriptions of its groups.
                    // Postbacks never reload; they read the session copy.
                    if (!this.Page.IsPostBack && !String.IsNullOrEmpty(Request.QueryString["identifier"]))
                    {
                        ImageDataLoadSpan loadSpan = new ImageDataLoadSpan(true);
                        loadSpan.Name.Load = true;
                        loadSpan.IsDirectory.Load = true;
                        loadSpan.IsAvailableToEud.Load = true;
                        loadSpan.GroupsWithAccess.Name.Load = true;
                        loadSpan.GroupsWithAccess.Description.Load = true;
                        _currentImageData = ImageDataService.Get(Int32.Parse(Request.QueryString["identifier"]), loadSpan);
                        // Only directories may be edited; an identifier that refers to a file
                        // throws instead of caching anything.
                        if (!_currentImageData.IsDirectory)
                        {
                            throw new Exception("Only Image Directories can be edited.");
                        }
                        Session[SessionKey] = _currentImageData;
                    }
                    else if (Session[SessionKey] is ImageData)
                    {
                        _currentImageData = Session[SessionKey] as ImageData;
                    }
                    else
                    {
                        // This branch is reached when the session entry is gone or there is no
                        // identifier. Passing true ends the response, so the getter never returns
                        // null to its caller.
                        Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
                    }
                }
                return _currentImageData;
            }
            set
            {
                _currentImageData = value;
                Session[SessionKey] = _currentImageData;
            }
        }

        private string SessionKey
        {
            get
            {

                // The GUID is generated on the first access in the initial request. ViewState then
                // carries it through every postback of this page instance.
                if (!(this.ViewState[SESSION_KEY] is string))
                {
                    Guid sessionIdentifier = Guid.NewGuid();
                    this.ViewState.Add(SESSION_KEY, sessionIdentifier.ToString());
                }

                return this.ViewState[SESSION_KEY] as string;
            }
        }

        // Events ********************************************

        protected void Page_Load(object sender, EventArgs e)
        {
            // Controls are filled only on the first load; on postbacks they keep the values the
            // user posted.
            if (!this.IsPostBack && !this.IsAsync)
            {
                uxLabel_GroupAccessFolderName.Text = this.CurrentImageData.Name;
                uxCheckBox_AvailableToEud.Checked = this.CurrentImageData.IsAvailableToEud;
            }
        }

        protected void uxButton_Save_Click(object sender, EventArgs e)
        {
            // Group changes made on this page are already in the session copy, so this one Save
            // persists them together with the checkbox.
            CurrentImageData.IsAvailableToEud = uxCheckBox_AvailableToEud.Checked;
            ImageDataService.Save(CurrentImageData);
            Response.Redirect(String.Format("ImageManagement.aspx?identifier={0}&menuid=imageManagement", CurrentImageData.Identifier.ToString()), true);
        }

        protected void uxButton_Cancel_Click(object sender, EventArgs e)
        {
            // Cancel saves nothing; pending group edits remain only in the session entry under
            // this page's key.
            Response.Redirect(String.Format("ImageManagement.aspx?identifier={0}&menuid=imageManagement", CurrentImageData.Identifier.ToString()), true);
        }

        // Group Access.

        protected void uxLinkButton_AddGroup_Click(object sender, EventArgs e)
        {
            uxPanel_GroupAccess.Visible = false;
            uxPanel_GroupSelect.Visible = true;
        }

        protected void uxLinkButton_RemoveGroup_Click(object sender, EventArgs e)
        {
            Group existingGroup = null;

            // Each selected value is turned into a Group built from its id alone and matched
            // against the access collection.
            foreach (string removedValue in uxGridView_GroupAccess.RowSelector.SelectedValues)
            {
                existingGroup = new Group(Int32.Parse(removedValue));
                if (CurrentImageData.GroupsWithAccess.Contains(existingGroup))
                {
                    CurrentImageData.GroupsWithAccess.Remove(existingGroup);
                    // Removing the group from the picker's pre-selected list keeps that list
                    // matching the access list.
                    uxGroupSelect.PreSelectedGroups.Remove(existingGroup);
                }
            }

            // Rebinding raises the Selecting event, which rebuilds the picker's lists from the
            // access collection.
            uxGridView_GroupAccess.DataBind();
        }

        protected void uxButton_AddSelectedGroups_Click(object o, EventArgs e)
        {
            foreach (Group group in uxGroupSelect.SelectedGroups)
            {
                CurrentImageData.GroupsWithAccess.Add(group);
                uxGroupSelect.PreSelectedGroups.Add(group);
            }
            // Clearing the selection means the picker starts empty the next time it is opened.
            uxGroupSelect.SelectedGroups.Clear();
          
            uxPanel_GroupSelect.Visible = false;
            uxPanel_GroupAccess.Visible = true;

            uxGridView_GroupAccess.DataBind();
        }

        protected void uxButton_CancelAddGroups_Click(object sender, EventArgs e)
        {
            uxGroupSelect.SelectedGroups.Clear();
            uxPanel_GroupSelect.Visible = false;
            uxPanel_GroupAccess.Visible = true;
        }

        protected void uxObjectDataSource_GroupAccess_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            // The session collection itself is passed as "groups" to SelectGroupAccess, and the
            // picker's pre-selected list is then rebuilt from that same collection on every bind.
            e.InputParameters.Add("groups", CurrentImageData.GroupsWithAccess);
            uxGroupSelect.PreSelectedGroups.Clear();
            uxGroupSelect.SelectedGroups.Clear();
            foreach (Group group in CurrentImageData.GroupsWithAccess)
            {
                uxGroupSelect.PreSelectedGroups.Add(group);
            }
        }

        /// <summary>
        /// The ObjectDataSource calls this static method. It sorts the passed collection in place
        /// and returns that same instance, so sorting also reorders
        /// CurrentImageData.GroupsWithAccess. A null or empty sort expression leaves the order
        /// unchanged.
        /// </summary>
        public static GroupCollection SelectGroupAccess(GroupCollection groups, string sortExpression)
        {
            if (sortExpression != null && sortExpression != String.Empty)
            {
                groups.Sort(sortExpression);
            }
            return groups;
        }
    }
}
