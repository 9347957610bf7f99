/*
 * Configuration page for knowledge management custom fields. It only declares the
 * CustomFieldsConfiguration user control and leaves Page_Load empty, so all of its behaviour comes
 * from that control and from LicensedPageBase.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Desktop.UserControls;
using Fenvolia.cSupport.Web.Common.userControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
namespace Fenvolia.Desktop.TabbedPages.Configuration.KnowledgeManagement
{
    public class CustomFields : LicensedPageBase
    {
        protected Fenvolia.cSupport.Web.Common.userControls.CustomFieldsConfiguration uxCustomFields;

        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
