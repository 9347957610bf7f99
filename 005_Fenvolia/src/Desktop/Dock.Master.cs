/*
 * Master page that only declares three content placeholders, for page style, page menu and page
 * body. Its load handler does nothing, so content pages supply all markup through those regions.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Desktop
{
    public class Dock : System.Web.UI.MasterPage
    {
        protected ContentPlaceHolder ContentPlaceHolderPageStyle;
        protected ContentPlaceHolder ContentPlaceHolderPageMenu;
        protected ContentPlaceHolder ContentPlaceHolderPageBody;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
