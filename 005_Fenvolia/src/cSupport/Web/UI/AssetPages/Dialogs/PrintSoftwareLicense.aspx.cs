/*
 * Print dialog for software licenses, built like the asset print page but loading the software
 * license print control.
 */
using System;
using System.Web;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class PrintSoftwareLicense : PrintPage
    {
        protected System.Web.UI.WebControls.Literal ltlTimeZone;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Literal output is not encoded, so ampersands in the time zone name are escaped by
            // hand.
            ltlTimeZone.Text = CurrentRepProxyService.TimeZone.Name.Replace("&", "&amp;");
            LoadPrintUI("../UserControls/PrintSoftwareLicenseControl.ascx");
        }
    }
}
