/*
 * Master page that provides a form and a single content placeholder for its content pages; its
 * load handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Desktop.MasterPages
{
    public class NoXhtmlWindow : System.Web.UI.MasterPage
    {
        protected HtmlForm form1;
        protected ContentPlaceHolder ContentPlaceHolder;

        protected void Page_Load( object sender, EventArgs e )
        {

        }
    }
}
