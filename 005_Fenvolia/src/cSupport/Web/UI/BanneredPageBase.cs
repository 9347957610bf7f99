/*
 * When SysConfig.License.IsAssetManagementOnly is true, the page inserts an AssetManagementBanner
 * as the first child of its server form during init, then continues the inherited init.
 */
using System;
using System.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Data.Proxy.Config;


namespace Fenvolia.cSupport.Web.UI
{
    public class BanneredPageBase : LicensedPageBase
    {
        protected override void OnInit(EventArgs e)
        {
            if (Form == null)
            {
                throw new Exception("The page must contain a form tag and the form tag must have runat=\"server\"");
            }
            if (SysConfig.License.IsAssetManagementOnly)
            {
                    // Index 0 places the banner before every existing form control.
                    Form.Controls.AddAt(0, new AssetManagementBanner());
            }

            base.OnInit(e);
        }
    }
}
