/*
 * Builds a map search URL from five address parts in the query string and stores it in the hidden
 * targetUrl input. Each part is URL-encoded, and a missing part becomes empty, so all five slots
 * are always present and joined by '+'.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using mivaTix.Framework.Web;

namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    public class OpenMap : LicensedPageBase
    {
        protected HtmlInputHidden targetUrl;

        private void Page_Load(object sender, EventArgs e)
        {
            this.targetUrl.Value = String.Format("http://maps.google.com?q={0}+{1}+{2}+{3}+{4}",
                 GetQueryStringParam("address"),
                 GetQueryStringParam("city"),
                 GetQueryStringParam("state"),
                 GetQueryStringParam("postalCode"),
                 GetQueryStringParam("country")
                 );
        }

        private string GetQueryStringParam(string paramName)
        {
            // A missing parameter gives "" instead of null. For example, if only city "San Jose"
            // is given, it encodes as "San+Jose" and the query part reads "+San+Jose+++".
            return Request.QueryString[paramName] == null ? "" : HttpUtility.UrlEncode(Request.QueryString[paramName]);
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
