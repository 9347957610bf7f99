/*
 * Master page that sets up every page using it during initialisation. It links the desktop
 * stylesheet into the page head and places an asset management banner at the very top of the form.
 * It also exposes a write-only switch that shows or hides the page menu placeholder. The head must
 * be a server control for the link to be added, so initialisation stops with an exception when it
 * is not.
 */
namespace Fenvolia.Desktop.MasterPages
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using Fenvolia.cSupport.Web.UI.Common.UserControls; /* namespace for AssetManagementBanner */
    
    public class FullScreen : System.Web.UI.MasterPage
    {
        protected HtmlTitle Title1;
        protected ContentPlaceHolder ContentPlaceHolderPageStyle;
        protected HtmlForm form1;
        protected ScriptManager ScriptManager;
        protected Fenvolia.Desktop.UserControls.LoginPanel LoginPanel;
        protected Fenvolia.Desktop.UserControls.TabMenu TabMenu;
        protected PlaceHolder uxPlaceHolder_PageMenu;
        protected ContentPlaceHolder ContentPlaceHolderPageMenu;
        protected ContentPlaceHolder ContentPlaceHolderPageBody;

        protected override void OnInit(EventArgs e)
        {
            // Page.Header needs runat=server, otherwise it is null
            if (Page.Header == null)
            {
                throw new Exception("The head tag of the page must have runat=\"server\"");
            }

            // Argument 1, the newline, comes before the link tag so the tag starts on its own line
            // in the rendered head. ResolveUrl turns the app-relative path into one that is valid
            // from the current page.
            LiteralControl lc = new LiteralControl(
                string.Format(
                    "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>",
                    ResolveUrl("~/Common/Style/Desktop.css"),
                    System.Environment.NewLine));

            Page.Header.Controls.Add(lc);

            //insert the banner
            Page.Form.Controls.AddAt(0, new AssetManagementBanner());
            
            base.OnInit(e);
        }

        /// <summary>
        /// Write-only; setting it to false hides the menu placeholder together with everything
        /// inside it.
        /// </summary>
        public bool ShowPageMenu
        {
            set
            {
                uxPlaceHolder_PageMenu.Visible = value;
            }
        }
    }
}
