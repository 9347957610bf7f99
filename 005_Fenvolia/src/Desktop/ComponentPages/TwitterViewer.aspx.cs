/*
 * Shows a Twitter friends timeline inside a portal component and lets the user switch to the
 * component's configuration panel. On first load the portal id comes from the query string, the
 * component's Parameter_1 is kept in ViewState as the Twitter user name, and the grid's page size
 * is chosen from the FullScreen and Height values. The grid is fed by uxods_Twitter, whose
 * Selecting handler supplies the user name and a password read from Parameter_2, and whose select
 * and count methods each fetch the timeline separately. Later handlers hide the grid on errors or
 * empty results and label each row with its age.
 */
namespace Fenvolia.Desktop.ComponentPages
{
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Fenvolia.cSupport.Web.ObjectDataSources;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Twitterizer.Framework;

    public class TwitterViewer : cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Portal component id. It is only set during the first load, so postbacks read the id from
        /// ViewState or the hidden field instead.
        /// </summary>
        public int id_Portal;
        /// <summary>
        /// Set from the IsConfigured query value on first load; when true, Page_Load opens the
        /// configuration panel straight away.
        /// </summary>
        bool showConfiguration = false;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager1;
        protected UpdatePanel uxpn_TwitterFrame;
        protected Panel uxPanel_Content;
        protected Panel uxPanelMessage;
        protected Label uxLabel_Error;
        protected Fenvolia.Web.UI.WebControls.FenvoliaGridView uxgv_Twitter;
        protected ObjectDataSource uxods_Twitter;
        protected Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;
        protected Button uxButton_Configuration;
        protected HtmlInputHidden uxHidden_PortalId;
        protected Button uxbtn_Refresh;

        protected void Page_Load(object sender, EventArgs e)
        {
            // bool.Parse accepts only "true" or "false" text in any case; any other value throws.
            if (!IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = bool.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            if (!this.Page.IsPostBack)
            {
                // Throws when PortalId is missing or is not a whole number.
                id_Portal = int.Parse(Request.QueryString["PortalId"].ToString());
                // Built with false, then asked explicitly for Parameter_1, Parameter_2 and Name,
                // the three fields this page reads.
                var portalSpan = new PortalComponentLoadSpan(false);

                portalSpan.Parameter_1.Load = true;
                portalSpan.Parameter_2.Load = true;
                portalSpan.Name.Load = true;

                var portalComponent = PortalComponentService.Get(id_Portal, portalSpan);

                // Kept in ViewState because uxods_Twitter_Selecting needs the user name on every
                // postback; the password is fetched again each time instead of being stored.
                ViewState["Username"] = portalComponent.Parameter_1;
                ViewState["id_Portal"] = id_Portal;

                // The hidden field carries the id to uxButton_Configuration_Click, which can run
                // on postbacks where id_Portal is 0.
                uxHidden_PortalId.Value = id_Portal.ToString();

                // Full screen shows 20 rows and uses the component name as the page title.
                // Otherwise Height, which must then be a number, gives 9 rows for DoubleHeight and
                // 4 for any other height.
                if (!string.IsNullOrEmpty(Request.QueryString["FullScreen"]))
                {
                    uxgv_Twitter.PageSize = 20;
                    Page.Title = portalComponent.Name;
                }
                else
                    uxgv_Twitter.PageSize = Int32.Parse(Request.QueryString["Height"]) == (int)Fenvolia.cSupport.Entities.ComponentHeights.DoubleHeight ? 9 : 4;
            }

            // Reuses the button handler; because uxConfiguration is still hidden at this point,
            // the call shows the configuration and hides the tweets.
            if (showConfiguration)
            {
                uxButton_Configuration_Click(new Object(), new EventArgs());
                showConfiguration = false;
            }
        }

        /// <summary>
        /// Toggles between the configuration control and the tweet panel. Only the showing branch
        /// passes the portal id from the hidden field and calls ToggleConfiguration.
        /// </summary>
        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            if (uxConfiguration.Visible == true)
            {
                uxConfiguration.Visible = false;
                uxPanel_Content.Visible = true;
            }
            else
            {
                uxConfiguration.Visible = true;
                uxPanel_Content.Visible = false;
                uxConfiguration.PortalId = int.Parse(uxHidden_PortalId.Value);
                uxConfiguration.ToggleConfiguration();
            }
        }

        /// <summary>
        /// Select method for uxods_Twitter. It fetches the whole friends timeline on every call,
        /// sorts it, and lets PagedDataSource expose only the requested page.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select, false)]
        public static PagedDataSource uxgv_Twitter_SelectMethod(int maximumRows,
                                                                int startRowIndex,
                                                                string Username,
                                                                string Password)
        {
            PagedDataSource pData = new PagedDataSource();
            List<TwitterStatus> allTweets = new List<TwitterStatus>();
            Twitter twitter = new Twitter(Username, Password);
            TwitterStatusCollection TW = twitter.Status.FriendsTimeline();

            foreach (TwitterStatus status in TW)
            {
                allTweets.Add(status);
            }

            // Orders by Created descending, so the newest tweet comes first.
            Utilities<TwitterStatus>.Sort("Created DESC", allTweets);

            //Assign datasource
            pData.DataSource = allTweets;
            pData.AllowPaging = true;
            // Turns the row offset into a page number, e.g. startRowIndex 8 with maximumRows 4
            // gives page index 2, the third page.
            pData.CurrentPageIndex = startRowIndex / maximumRows;
            pData.PageSize = maximumRows;

            return pData;
        }

        /// <summary>
        /// Count method used for the grid's paging. It calls the timeline again, separately from
        /// the select call, and returns the number of statuses.
        /// </summary>
        public static int uxgv_Twitter_SelectCount(string Username, string Password)
        {
            Twitter twitter = new Twitter(Username, Password);
            TwitterStatusCollection TW = twitter.Status.FriendsTimeline();
            return TW.Count;
        }

        /// <summary>
        /// Runs before the data source selects. It adds the Username and Password parameters when
        /// they are not declared, or overwrites them when they are.
        /// </summary>
        protected void uxods_Twitter_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("Username"))
                e.InputParameters.Add("Username", ViewState["Username"].ToString());
            else
                e.InputParameters["Username"] = ViewState["Username"].ToString();

            // The password is read from the portal component on each select rather than being kept
            // in ViewState.
            string password = GetPortalPassword();

            if (!e.InputParameters.Contains("Password"))
                e.InputParameters.Add("Password", password);
            else
                e.InputParameters["Password"] = password;
        }

        /// <summary>
        /// Loads only Parameter_2 for the portal id held in ViewState, so it depends on the first
        /// load having stored id_Portal.
        /// </summary>
        private string GetPortalPassword()
        {
            var portalSpan = new PortalComponentLoadSpan(false);
            portalSpan.Parameter_2.Load = true;

            var portalComponent = PortalComponentService.Get((int)ViewState["id_Portal"], portalSpan);
            return portalComponent.Parameter_2.ToString();
        }

        /// <summary>
        /// When the select fails, the exception is marked handled so the page still renders, and
        /// the grid is replaced by the error message.
        /// </summary>
        protected void uxods_Twitter_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                uxgv_Twitter.Visible = false;
                uxPanelMessage.Visible = true;
                uxLabel_Error.Text = "The connection to the Twitter account cannot be established.";
            }
            else
            {
                uxgv_Twitter.Visible = true;
                uxPanelMessage.Visible = false;
            }
        }

        /// <summary>
        /// Hides the grid when binding produces no rows, for example an empty timeline.
        /// </summary>
        protected void uxgv_Twitter_DataBound(object sender, EventArgs e)
        {
            GridView gv = sender as GridView;

            if (gv.Rows.Count == 0)
            {
                gv.Visible = false;
            }
            else
            {
                gv.Visible = true;
            }
        }

        /// <summary>
        /// Writes a relative age into the CreatedLabel of each data row.
        /// </summary>
        protected void uxgv_Twitter_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The lookup needs Created to be one of the grid's data keys.
                DateTime createdDate = (DateTime)(sender as GridView).DataKeys[e.Row.RowIndex]["Created"];

                // Converted to local time so it can be subtracted from DateTime.Now.
                createdDate = createdDate.ToLocalTime();

                TimeSpan elapsedTime = DateTime.Now - createdDate;

                // Days is the whole day count, while Hours and Minutes are only the remaining
                // parts (0–23 and 0–59). For example, 1 day 3 h 10 min gives "about 1 day ago", 2
                // h 5 min gives "about 2 hours ago", and 40 s gives "0 minutes ago".
                int minutes = elapsedTime.Minutes;
                int hours = elapsedTime.Hours;
                int days = elapsedTime.Days;

                var lbl = (Label)e.Row.FindControl("CreatedLabel");

                // The second placeholder adds "s" for every count other than 1.
                if (days > 0)
                    lbl.Text = string.Format("- about {0} day{1} ago", days, (days == 1 ? String.Empty : "s"));
                else if (hours > 0)
                    lbl.Text = string.Format("- about {0} hour{1} ago", hours, (hours == 1 ? String.Empty : "s"));
                else
                    lbl.Text = string.Format("- {0} minute{1} ago", minutes, (minutes == 1 ? String.Empty : "s"));
            }
        }

        /// <summary>
        /// Rebinding runs the select method again, so the timeline is fetched anew.
        /// </summary>
        protected void uxbtn_Refresh_Click(object sender, EventArgs e)
        {
            this.uxgv_Twitter.DataBind();
        }
    }
}
