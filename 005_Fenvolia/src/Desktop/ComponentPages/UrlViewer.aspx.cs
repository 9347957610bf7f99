/*
 * Shows a configured web address inside an iframe on a portal component page, taking the address,
 * portal id and height from the query string. On first load the address must be an absolute http
 * or https URL and is downloaded once; success shows the frame, while any failure hides it and
 * shows an error message instead. A query flag can open the configuration control on first load,
 * and the configuration button toggles between that control and the content panel.
 */
using System;
using System.Net;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Fenvolia.Desktop.ComponentPages
{
    public partial class UrlViewer : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        private string Url = string.Empty;
        private int height = 1;
        private int id_Portal;
        private bool showConfiguration = false;

        #region Page Events
        protected void Page_Load(object sender, EventArgs e)
        {
            // If there was attempt to configure in the portal
            if (!Page.IsPostBack && !string.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
            {
                showConfiguration = Boolean.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
            }

            // If any of the three query values is missing or not a number, the page returns here,
            // so the hidden portal id, the configuration toggle and the frame height are not set
            // on that request.
            try
            {
                Url = HttpUtility.UrlDecode(Request.QueryString["Url"]);
                id_Portal = Int32.Parse(Request.QueryString["PortalId"]);
                height = Int32.Parse(Request.QueryString["Height"]);
            }
            catch
            {
                return;
            }

            if (!Page.IsPostBack)
            {
                try
                {
                    // Only web addresses are fetched: a file path or another scheme is not a page to show.
                    if (!RssViewer.IsAllowedFeedUrl(Url))
                    {
                        throw new NotSupportedException();
                    }
                    // The download only tests that the address answers; its bytes are discarded
                    // and the browser loads the page itself through the frame's src.
                    WebClient wClient = new WebClient();
                    wClient.DownloadData(Url);
                    uxif_UrlViewer.Visible = true;
                    uxif_UrlViewer.Attributes.Add("src", Url);
                    uxPanelMessage.Visible = false;
                }
                catch
                {
                    uxPanelMessage.Visible = true;
                    uxif_UrlViewer.Visible = false;
                    // The address comes from the query string, so it is HTML-encoded before going
                    // into the label text.
                    uxLabel_Error.Text = string.Format("The connection to '{0}' cannot be established.", HttpUtility.HtmlEncode(Url));
                }
            }

            // Set on every request so the configuration click can read the portal id back on
            // postbacks.
            uxHidden_PortalId.Value = id_Portal.ToString();

            // Display configuration page if applicable
            if (showConfiguration)
            {
                uxButton_Configuration_Click(new Object(), new EventArgs());
                showConfiguration = false;
            }

            // Set height of iframe. 
            uxif_UrlViewer.Style.Add(HtmlTextWriterStyle.Height, string.Format("{0}px", (height * 195 + ((height == 2) ? 80 : 0))));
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
    }
}
