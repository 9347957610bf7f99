using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.Rss.Toolkit;

namespace Fenvolia.Desktop.ComponentPages
{
    public partial class RssViewer : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        public string rssFeed = string.Empty;
        public string rssName = string.Empty;
        private bool showConfiguration = false;
        public int id_Portal;

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // If there was attempt to configure in the portal
            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = Boolean.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            // Do not pass data if page is post back
            if (!Page.IsPostBack)
            {
                rssFeed = HttpUtility.UrlDecode(Request.QueryString["RssFeed"].ToString());
                if (!IsAllowedFeedUrl(rssFeed))
                {
                    rssFeed = string.Empty;
                }
                id_Portal = int.Parse(Request.QueryString["id_Portal"].ToString());

                // Check if data was passed from component page view and save through viewstate
                ViewState["RssFeed"] = rssFeed;
                ViewState["id_Portal"] = id_Portal;
                uxHidden_PortalId.Value = id_Portal.ToString();
            }

            // Display configuration page if applicable
            if (showConfiguration)
            {
                uxButton_Configuration_Click(new Object(), new EventArgs());
                showConfiguration = false;
            }

            // Page size is based on height of component frame.
            uxgv_RssFeed.PageSize = int.Parse(Request.QueryString["Height"]) == 2 ? 10 : 4;
        }

        protected void uxButton_Configuration_Click(object sender, EventArgs e)
        {
            if (!uxConfiguration.Visible)
            {
                uxConfiguration.Visible = true;
                uxPanel_Content.Visible = false;
                uxConfiguration.PortalId = int.Parse(uxHidden_PortalId.Value);
                uxConfiguration.ToggleConfiguration();
            }
            else
            {
                uxConfiguration.Visible = false;
                uxPanel_Content.Visible = true;
            }
        }
        #endregion


        #region GridView Events
        /// <summary>
        /// Select method for RSS Feeds
        /// </summary>
        /// <param name="maximumRows"></param>
        /// <param name="startRowIndex"></param>
        /// <param name="RssUrl"></param>
        /// <returns></returns>
        [System.ComponentModel.DataObjectMethodAttribute(System.ComponentModel.DataObjectMethodType.Select, false)]
        public static PagedDataSource uxgv_RssFeed_SelectMethod(int maximumRows, int startRowIndex, string RssUrl)
        {
            PagedDataSource src = new PagedDataSource();
            List<RssFeedItem> feeds = new List<RssFeedItem>();
            XmlDataDocument myDoc = new XmlDataDocument();
            using (XmlReader reader = XmlReader.Create(RssUrl, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
            {
                myDoc.Load(reader);
            }
            XmlNodeList myNodeList = myDoc.GetElementsByTagName("item");
            foreach (XmlNode item in myNodeList)
            {
                feeds.Add(new RssFeedItem(item));
            }
            // Sort the feed items descending on publication date (most recent first)
            Utilities<RssFeedItem>.Sort("PublicationDate DESC", feeds);
            src.DataSource = feeds;
            src.AllowPaging = true;
            src.CurrentPageIndex = startRowIndex / maximumRows;
            src.PageSize = maximumRows;
            return src;
        }


        /// <summary>
        /// Select count method for RSS Feeds
        /// </summary>
        /// <param name="RssUrl"></param>
        /// <returns></returns>
        public static int uxgv_RssFeed_SelectCount(string RssUrl)
        {
            XmlDataDocument myDoc = new XmlDataDocument();
            // A feed that cannot be read counts no rows: the select's own failure shows the error,
            // and Mono's ObjectDataSource takes no count from a failed count call.
            try
            {
                using (XmlReader reader = XmlReader.Create(RssUrl, new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore }))
                {
                    myDoc.Load(reader);
                }
            }
            catch (Exception)
            {
                return 0;
            }
            XmlNodeList myNodeList = myDoc.GetElementsByTagName("item");
            return myNodeList.Count;
        }

        protected void uxods_RssFeed_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
        {
            if (!e.InputParameters.Contains("RssUrl"))
            {
                e.InputParameters.Add("RssUrl", ViewState["RssFeed"].ToString());
            }
            else
            {
                e.InputParameters["RssUrl"] = ViewState["RssFeed"].ToString();
            }
        }

        protected void uxods_RssFeed_Selected(object sender, ObjectDataSourceStatusEventArgs e)
        {
            // If an error occurs on the web request for the rss feed, show error.
            if (e.Exception != null)
            {
                e.ExceptionHandled = true;
                uxgv_RssFeed.Visible = false;
                uxPanelMessage.Visible = true;
                uxLabel_Error.Text = "The connection to the RSS feed cannot be established.";
            }
            else
            {
                uxgv_RssFeed.Visible = true;
                uxPanelMessage.Visible = false;
            }
        }

        protected void uxgv_RssFeed_DataBound(object sender, EventArgs e)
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
        #endregion

        protected void uxbtn_Refresh_Click(object sender, EventArgs e)
        {
            uxgv_RssFeed.DataBind();
        }

        internal static bool IsAllowedFeedUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

    }
}
