/*
 * Shows a nag banner on some requests when the license is asset-management-only. Per-session state
 * in the Session holds a request count and the time the banner last showed. A random number is
 * stored once per request in HttpContext.Items, so every call within one request agrees. Page_Init
 * hides the control unless DisplayBanner says yes, in which case it adds the message and a header
 * style that shifts the page layout down to make room.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public class AssetManagementBanner :  UserControl
    {
        private const string BannerMessage = "To unlock all the features of iSupport Service Desk, request a free evaluation key here: <a href=\"mailto:sales@vendor.example?subject=iSupport Service Desk Evaluation&body=" +
                        "Please contact me with details on how I can receive an evaluation copy of iSupport.%0AMy name is: %0AMy company is: {0}\" style=\"font-weight:bold;\">sales@vendor.example</a>";

        /// <summary>
        /// Backed by the session, and reads as 0 until first set.
        /// </summary>
        public int RequestCount
        {
            get
            {
                if (Session["AssetManagementBanner.RequestCount"] is int)
                {
                    return (int)Session["AssetManagementBanner.RequestCount"];
                }

                return 0;
            }
            set
            {
                Session["AssetManagementBanner.RequestCount"] = value;
            }
        }

        /// <summary>
        /// On the first read in a session the current time is stored, so a new session does not
        /// count as overdue for the banner.
        /// </summary>
        public DateTime TimeLastDisplayed
        {
            get
            {
                if (Session["AssetManagementBanner.TimeLastDisplayed"] is DateTime)
                {
                    return (DateTime)Session["AssetManagementBanner.TimeLastDisplayed"];
                }
                
                DateTime now = DateTime.Now;
                Session["AssetManagementBanner.TimeLastDisplayed"] = now;
                return now;
            }
            set
            {
                Session["AssetManagementBanner.TimeLastDisplayed"] = value;
            }
        }

        #region Events
        /// <summary>
        /// The control is hidden first and made visible only when the banner is added. The format
        /// string uses doubled braces to emit literal CSS braces, and {0} is filled with a double
        /// quote.
        /// </summary>
        protected void Page_Init(object sender, EventArgs e)
        {
            Visible = false;
            if (DisplayBanner())
            {
                HtmlGenericControl Notes = new HtmlGenericControl("div");
                Notes.InnerHtml = string.Format(BannerMessage, SysConfig.License.Organization);
                Notes.Style[HtmlTextWriterStyle.MarginBottom] = "0px";
                Notes.Attributes["class"] = "Warning";
                Controls.Add(Notes);

                Page.Header.Controls.Add(
            		new LiteralControl(string.Format("<style type={0}text/css{0}>\r\n    #newMasterBody\r\n    {{\r\n    \tbackground-position:0px 25px !important;\r\n    }}\r\n    .actionButton\r\n    {{\r\n    \ttop: 55px !important;\r\n    }}\r\n</style>", '"')));
                Visible = true;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
        #endregion Events


        /// <summary>
        /// The random number is 0 to 14, so roughly a 1 in 15 chance on each request. The count
        /// goes up once per non-postback request. The banner shows on a hit of 1, on the tenth
        /// counted request, or when more than ten minutes have passed since it last showed. Each
        /// showing resets the count and the time.
        /// </summary>
        private bool DisplayBanner()
        {
            if(SysConfig.License.IsAssetManagementOnly)
            {
                int random = 0;
                if (HttpContext.Current.Items.Contains("AssetManagementBanner.RandomNumber"))
                {
                    random = (int)HttpContext.Current.Items["AssetManagementBanner.RandomNumber"];
                }
                else
                {
                    random = new Random().Next(15);
                    HttpContext.Current.Items.Add("AssetManagementBanner.RandomNumber", random);
                    if(!IsPostBack)
                    {
                        ++RequestCount;
                    }
                }
                if (random == 1 || RequestCount >= 10 || TimeLastDisplayed.AddMinutes(10) < DateTime.Now)
                {
                    TimeLastDisplayed = DateTime.Now;
                    RequestCount = 0;
                    return true;
                }
            }
            return false;
        }

    }
}
