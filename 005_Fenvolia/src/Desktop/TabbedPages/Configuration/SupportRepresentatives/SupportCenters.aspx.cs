/*
 * Creates or edits a support center record, along with its time zone and the representatives that
 * belong to it. On every request, Page_Load reads the ID query parameter into _identifier, which
 * the Submit and Delete handlers then use. On the first request, it binds the time zone list, then
 * fills the form either blank (ID missing or not positive) or from the saved center. Submit turns
 * the selected entries of uxListBox_Members into an id array and saves them with the center
 * through SupportCentersService. Both Submit and Delete redirect to the configuration list on
 * success, or show a JavaScript alert and stay on the page on a duplicate or constraint error.
 */
using Fenvolia.Globalization;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Services;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
    #region codeBehind class

    public class SupportCenters : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        protected System.Web.UI.WebControls.Label uxLabel_Name;
        protected System.Web.UI.WebControls.TextBox uxTextBox_Name;
        protected System.Web.UI.WebControls.CheckBox uxCheckBox_IsDefault;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_TimeZone;
        protected System.Web.UI.WebControls.Label uxLabel_TimeZone;
        protected System.Web.UI.WebControls.DropDownList uxDropDownList_TimeZone;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_NonMembersSection;
        protected System.Web.UI.WebControls.ListBox uxListBox_NonMembers;
        protected System.Web.UI.WebControls.Image uxImage_AddMember;
        protected System.Web.UI.WebControls.Image uxImage_RemoveMember;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_MembersSection;
        protected System.Web.UI.WebControls.ListBox uxListBox_MembersDisplay;
        protected System.Web.UI.WebControls.Button uxButton_Submit;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Delete;
        protected System.Web.UI.WebControls.Button uxButton_Delete;
        protected System.Web.UI.WebControls.Button uxButton_Cancel;
        protected System.Web.UI.WebControls.ListBox uxListBox_Members;
        protected System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;

        #region url parameters
        /// <summary>
        /// Holds -1 only until Page_Load overwrites it with the query string value, which is 0 when
        /// no usable ID was given.
        /// </summary>
        private int _identifier = -1;
        #endregion urlParameters


        #region event handlers
        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, and Page_Load runs before the click handlers, so Submit
            // and Delete always see the current query string ID.
            _identifier = this.GetQueryStringId();

            this.uxHiddenField_Identifier.Value = _identifier.ToString();

            if (this.Page.IsPostBack == false)
            {
                // When the time zone panel is hidden here, Submit stores the server's local time
                // zone instead of reading the drop-down.
                if (Environment.OSVersion.Version > new Version(5, 1))
                {
                    this.LoadTimeZones();
                }
                else
                {
                    this.uxPlaceHolder_TimeZone.Visible = false;
                }
                //no support center: this is a new support center
                if (_identifier <= 0)
                {
                    this.InitNewSupportCenter();
                }
                else
                {
                    this.LoadSupportCenter();
                    // The Delete button is shown only for an existing center.
                    this.uxPlaceHolder_Delete.Visible = true;
                }
            }
        }


        /// <summary>
        /// Gets and binds the list of time zones.
        /// </summary>
        private void LoadTimeZones()
        {
            // Each zone is shown by Name and valued by KeyName, and Submit looks the zone up again
            // by that KeyName.
            this.uxDropDownList_TimeZone.DataSource = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TimeZoneCollection.Values;
            this.uxDropDownList_TimeZone.DataTextField = "Name";
            this.uxDropDownList_TimeZone.DataValueField = "KeyName";
            this.uxDropDownList_TimeZone.DataBind();
        }


        /// <summary>
        /// Returns 0 when ID is absent, is "0", or fails to parse, because the parse exception is
        /// swallowed. For example, "abc" gives 0, while "-5" gives -5, which Page_Load also treats
        /// as a new center.
        /// </summary>
        private int GetQueryStringId()
        {
            string idString = Request.QueryString["ID"];
            int idNumber = 0;
            if (idString != null && idString != "0")
            {
                try
                {
                    idNumber = int.Parse(idString);
                }
                catch { }
            }
            return idNumber;
        }


        protected void uxButton_Submit_Click(object sender, EventArgs e)
        {
            // The name is trimmed and lowered first, so " DEFAULT " is rejected too. The redirect
            // passes true, which ends the response.
            if (this.uxTextBox_Name.Text.ToLower().Trim().Equals("default"))
            {
                Response.Redirect("~/ErrorPages/customError.aspx?Message=" +
                    HttpUtility.UrlEncode("A support center may not be named Default."), true);
                return;
            }
            //Create array from selected members
            System.Collections.ArrayList arrayList = new System.Collections.ArrayList();
            foreach (ListItem li in this.uxListBox_Members.Items)
            {
                // Only highlighted items count, and a "-1" value is skipped. An empty selection
                // yields an empty members array.
                if (li.Selected && li.Value != "-1")
                {
                    arrayList.Add(Convert.ToInt32(li.Value));
                }
            }


            // The list holds only boxed ints, so ToArray(typeof(int)) produces a real int[] that
            // the cast accepts.
            int[] members = (int[])arrayList.ToArray(typeof(int));

            try
            {
                //create SupportCenter
                SupportCenter supportCenter = new SupportCenter(_identifier);
                supportCenter.Name = this.uxTextBox_Name.Text;
                supportCenter.IsDefault = this.uxCheckBox_IsDefault.Checked;

                // Visible was set on the first request and is kept in view state, so it still
                // reflects the OS check on this postback.
                if (this.uxPlaceHolder_TimeZone.Visible)
                {
                    // SelectedValue is a KeyName from LoadTimeZones, used here as the collection
                    // key.
                    supportCenter.TimeZone = Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.TimeZoneCollection[uxDropDownList_TimeZone.SelectedValue];
                }
                else
                {
                    supportCenter.TimeZone = WorldTimeZone.LocalTimeZone;
                }

                //save; passes array of member identifiers
                SupportCentersService.Save(supportCenter, members);

                //after saving, return to the configuration list page.
                Response.Redirect("../ViewConfigDocuments.aspx?menuid=supportCenters", true);
            }
            //catch duplicate error and alert user
            catch (Fenvolia.Exceptions.DuplicateEntryException duplicateException)
            {
                // No redirect happens on this path, so the page re-renders with the user's input
                // plus an alert carrying the encoded exception message.
                this.Page.ClientScript.RegisterClientScriptBlock(GetType(),
                    "duplicateEntryJS",
                    "<script language=\"JavaScript\">alert('" +
                    HttpUtility.JavaScriptStringEncode(duplicateException.Message) +
                    "')</script>");
            }
        }


        /// <summary>
        /// Fills both representative lists with every representative from a single query, and
        /// preselects the server's local time zone if the drop-down contains it.
        /// </summary>
        private void InitNewSupportCenter()
        {
            //load all representatives
            using (RepProxyService proxy = new RepProxyService())
            {
                this.uxListBox_Members.DataSource = proxy.GetAllRepsByFullName();
                this.uxListBox_Members.DataTextField = "FULL_NAME";
                this.uxListBox_Members.DataValueField = "ID";
                this.uxListBox_Members.DataBind();

                // Reuses the data object already fetched for uxListBox_Members instead of querying
                // again.
                this.uxListBox_NonMembers.DataSource = this.uxListBox_Members.DataSource;
                this.uxListBox_NonMembers.DataTextField = "FULL_NAME";
                this.uxListBox_NonMembers.DataValueField = "ID";
                this.uxListBox_NonMembers.DataBind();
            }

            ListItem item = this.uxDropDownList_TimeZone.Items.FindByValue(WorldTimeZone.LocalTimeZone.KeyName);
            if (item != null)
            {
                item.Selected = true;
            }
        }

        /// <summary>
        /// Fills the form from the saved center. Non-members and current members come from the
        /// support center proxy, and uxListBox_Members, the list Submit reads, again gets every
        /// representative.
        /// </summary>
        private void LoadSupportCenter()
        {
            //load the support center
            SupportCenter supportCenter = SupportCentersService.Get(this._identifier);
            this.uxTextBox_Name.Text = supportCenter.Name;
            this.uxCheckBox_IsDefault.Checked = supportCenter.IsDefault;

            //load the representatives for this support center 
            using (SupportCenterProxyService supportCenterProxy = new SupportCenterProxyService())
            {
                //load non-members
                this.uxListBox_NonMembers.DataSource = supportCenterProxy.GetNonMembers(supportCenter);
                this.uxListBox_NonMembers.DataTextField = "FULL_NAME";
                this.uxListBox_NonMembers.DataValueField = "ID";
                this.uxListBox_NonMembers.DataBind();
                //load members
                System.Data.DataSet membersSet = supportCenterProxy.GetMembers(this._identifier);
                // With no member rows, uxListBox_MembersDisplay is left unbound and empty.
                if (DataProxyService.DataSetContainsRows(membersSet))
                {
                    // Sorting the default view orders the displayed members by full name.
                    membersSet.Tables[0].DefaultView.Sort = "FULL_NAME";
                    this.uxListBox_MembersDisplay.DataSource = membersSet.Tables[0].DefaultView;
                    this.uxListBox_MembersDisplay.DataTextField = "FULL_NAME";
                    this.uxListBox_MembersDisplay.DataValueField = "ID";
                    this.uxListBox_MembersDisplay.DataBind();
                }
            }

            using (RepProxyService repProxy = new RepProxyService())
            {
                this.uxListBox_Members.DataSource = repProxy.GetAllRepsByFullName();
                this.uxListBox_Members.DataTextField = "FULL_NAME";
                this.uxListBox_Members.DataValueField = "ID";
                this.uxListBox_Members.DataBind();
            }

            // If time zones were never loaded, the drop-down is empty, FindByValue returns null,
            // and nothing is selected.
            ListItem item = this.uxDropDownList_TimeZone.Items.FindByValue(supportCenter.TimeZone.KeyName);
            if (item != null)
            {
                item.Selected = true;
            }
        }


        /// <summary>
        /// Deletes the center named by the query string ID. A ConfigConstraintException leaves the
        /// user on the page with an alert; otherwise the user returns to the list. An ID of 0 does
        /// nothing.
        /// </summary>
        protected void uxButton_Delete_Click(Object Source, EventArgs e)
        {
            if (_identifier != 0)
            {
                try
                {
                    SupportCentersService.Delete(this._identifier);
                }
                catch (ConfigConstraintException ex)
                {
                    //catch data constraint error and alert user
                    this.Page.ClientScript.RegisterClientScriptBlock(
                        GetType(),
                        "duplicateEntryJS",
                        "<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(ex.Message) + "')</script>");

                    // Returning here skips the redirect, so the alert script is rendered with this
                    // page.
                    return;  //don't redirect; allow user to see error.
                }

                this.Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=supportCenters", true);
            }
        }
        #endregion eventHandlers

    }
    #endregion codebehind class 

}
