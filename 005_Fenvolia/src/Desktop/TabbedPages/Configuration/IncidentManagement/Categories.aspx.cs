/*
 * Code-behind for a LicensedPageBase page that hosts a CategoriesTreeView control; its Page_Load
 * is empty, so the tree control and the base class carry the page's behaviour.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Telerik.Web.UI;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.Desktop.UserControls.Configuration.IncidentManagement;

namespace Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement
{
    /// <summary>
    /// Summary description for Categories.
    /// </summary>
    public class Categories : LicensedPageBase
    {
        protected CategoriesTreeView CategoriesTreeView;

        #region Event Handlers

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion
    }
}
