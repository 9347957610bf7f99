/*
 * Lets the user pick configuration items in a selector dialog and passes their identifiers back to
 * the client. On load, a comma-separated id list from the PreSelectedItemIds query string is put
 * into the selector as its preselection. When OK is clicked, the selected identifiers are joined
 * into a comma-separated string and handed to the client-side function returnConfigurationItems
 * through a startup script.
 */
namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
    #region using
    using System;
    using System.Configuration;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Web.UI.Common.UserControls;

    #endregion

    public partial class SelectConfigurationItem : LicensedPageBase
    {
        #region events
        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing or empty parameter leaves the preselection untouched.
            if (Page.Request.QueryString["PreSelectedItemIds"] != null && Page.Request.QueryString["PreSelectedItemIds"].ToString() != "")
            {
                string idString = Page.Request.QueryString["PreSelectedItemIds"];
                string[] idList = idString.Split(',');
                foreach (string id in idList)
                {
                    // Empty entries are skipped, so "3,,7," preselects items 3 and 7.
                    if (id != "")
                    {
                        // A non-numeric entry makes Int32.Parse throw a FormatException during
                        // page load.
                        uxConfigurationItemSelect.PreSelectedConfigurationItems.Add(new ConfigurationItem(Int32.Parse(id)));
                    }
                }
            }
        }
        #endregion



        #region event handlers
        protected void uxButton_OK_Click(object sender, EventArgs e)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (ConfigurationItem ci in uxConfigurationItemSelect.SelectedConfigurationItems)
            {
                // Each identifier gets a trailing comma, which is trimmed below.
                sb.Append(String.Format("{0},",ci.Identifier));
            }
            // Items 3 and 7 give returnConfigurationItems('3,7'), and no selection gives
            // returnConfigurationItems('').
            ScriptManager.RegisterStartupScript(Page, GetType(), "returnConfigurationItemsFunction", "returnConfigurationItems('" + sb.ToString().TrimEnd(',') + "');", true);
        }
        #endregion
    }
}
