/*
 * Header control of the desktop, showing the representative's routing state, a help menu, the
 * create toolbar, a configuration link and a logout link. A click in the availability menu writes
 * the new state through RepProxyService and resets the cached representative so that later reads
 * reload it. The search combo box fills with results as the user types. Logout signs out of forms
 * authentication, drops the cached representative and its session slot, and reloads the same URL.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.Licensing;
using Fenvolia.cSupport.Web.UI.Desktop.UserControls;
using Fenvolia.Framework.UI.WebControls;
using Telerik.Web.UI;
using System.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.Desktop.UserControls
{
    public class LoginPanel : UserControl
    {
        protected PlaceHolder uxPlaceHolder_DesktopCreateToolbar;
        protected DesktopCreateToolbar uxDesktopCreateToolbar;
        protected System.Web.UI.WebControls.Image loginMenuRight;
        protected RadMenu uxrm_HeaderMenu;
        protected HyperLink uxLinkButton_Preferences;
        protected HyperLink uxHyperLink_AlertManager;
        protected HyperLink uxHyperLink_Config;
        protected Literal uxLiteral_ConfigSeparator;
        protected LinkButton uxLinkButtonLogout;
        protected Literal uxLiteral_LogoutSeparator;
        protected System.Web.UI.UpdatePanel uxUpdatePanel_Availability;
        protected RadMenu uxrm_AvailabilityMenu;
        protected RadComboBox uxRadComboBox;

        protected void Page_Load( object sender, EventArgs e )
        {
            // The include is keyed by name, so it is registered once per page even across
            // postbacks or several instances of the control.
            if ( !this.Page.ClientScript.IsClientScriptIncludeRegistered( "LoginPanelJavascript" ) )
            {
                this.Page.ClientScript.RegisterClientScriptInclude(
                    "LoginPanelJavascript",
                    this.ResolveClientUrl( "~/Desktop/UserControls/LoginPanel.ascx.js" ) );
            }
            // The top item reads like "FirstName (In)" or "FirstName (Out)"; with PostBack off,
            // clicking it does not post back and only the sub-items raise ItemClick.
            uxrm_AvailabilityMenu.Items[0].Text = string.Format( "{0} ({1})",
                                                       CurrentRepProxyService.SupportRepresentative.FirstName,
                                                       CurrentRepProxyService.SupportRepresentative.IsAvailableForRouting ? "In" : "Out" );
            uxrm_AvailabilityMenu.Items[0].PostBack = false;

            // Logout is offered only under forms authentication; any other type, such as Windows,
            // hides the link and its separator.
            if ( Page.User.Identity.AuthenticationType.CompareTo( "Forms" ) != 0 )
            {
                uxLinkButtonLogout.Visible = false;
                uxLiteral_LogoutSeparator.Visible = false;
            }

            // Rebuilt on every request, postbacks included.
            LoadHelpMenu();

            if ( !IsPostBack )
            {
                // Set only on a first load; the Visible value set here is kept across postbacks
                // through view state.
                if ( CurrentRepProxyService.SupportRepresentative.DesktopCreateToolbarLocation == Fenvolia.cSupport.Entities.DesktopCreateToolbarLocations.Above )
                    uxPlaceHolder_DesktopCreateToolbar.Visible = true;
                else
                    uxPlaceHolder_DesktopCreateToolbar.Visible = false;
            }

            // The configuration link appears only for admins whose ShowConfigTab is off; the
            // chained assignment sets the link and its separator together.
            if ( CurrentRepProxyService.IsAdmin && !CurrentRepProxyService.SupportRepresentative.ShowConfigTab )
            {
                uxLiteral_ConfigSeparator.Visible = uxHyperLink_Config.Visible = true;
                uxHyperLink_Config.NavigateUrl = "~/Desktop/TabbedPages/Configuration/Default.aspx";
            }
            else
            {
                uxLiteral_ConfigSeparator.Visible = uxHyperLink_Config.Visible = false;
            }
        }

        protected void uxRadComboBox_ItemsRequested( object o, RadComboBoxItemsRequestedEventArgs e )
        {
            // A fresh SupportRepresentative is built from the current identifier with roles,
            // groups and group types loaded, and passed to the search. The last argument is true
            // only when the browser name is "firefox", compared after lowercasing.
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan();
            loadSpan.Roles.Load = true;
            loadSpan.Groups.Load = true;
            loadSpan.Groups.GroupType.Load = true;
            uxRadComboBox.DataSource = SearchService.GetSearchWithString( e.Text,
                                                       new SupportRepresentative( CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan ),
                                                       Request.Browser.Browser.ToLower() == "firefox" );
            uxRadComboBox.DataBind();
        }

        protected void uxrm_AvailabilityMenu_ItemClick( object sender, RadMenuEventArgs e )
        {
            RepProxyService proxy = new RepProxyService();
            // A value of "1" means available, and any other value means unavailable.
            bool isAvailable = ( e.Item.Value == "1" );

            try
            {
                // Nothing is written when the chosen state matches the current one. After a write,
                // the cached representative is reset so that later reads see the new state, and
                // the label is built from isAvailable.
                if ( isAvailable != CurrentRepProxyService.SupportRepresentative.IsAvailableForRouting )
                {
                    proxy.SetRepAvailability(CurrentRepProxyService.SupportRepresentative.Identifier, isAvailable);
                    CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
                    uxrm_AvailabilityMenu.Items[0].Text = string.Format("{0} ({1})",
                                                               CurrentRepProxyService.SupportRepresentative.FirstName,
                                                               isAvailable ? "In" : "Out");
                }
            }
            finally
            {
                // Disposed in finally, so the proxy is released even when SetRepAvailability
                // throws.
                proxy.Dispose();
            }
        }

        private void LoadHelpMenu()
        {
            // Clearing first keeps the rebuild on every load from stacking duplicate Help menus.
            uxrm_HeaderMenu.Items.Clear();

            FenvoliaRadMenuItem menuItem = new FenvoliaRadMenuItem( "Help" );
            // Asset-management-only licenses get their own guides and license text and no online
            // help entry; all other licenses get the four standard entries.
            if ( !SysConfig.License.IsAssetManagementOnly )
            {
                menuItem.Items.Add(new FenvoliaRadMenuItem("User's Guide PDF...", Page.ResolveUrl("~/help/userguide.pdf")));
                menuItem.Items.Add(new FenvoliaRadMenuItem("Administrator's Guide PDF...", Page.ResolveUrl("~/help/adminguide.pdf")));
                menuItem.Items.Add(new FenvoliaRadMenuItem("Online Help...", string.Format("javascript:RH_ShowHelp(0, '{0}', HH_DISPLAY_TOC, 0)", Page.ResolveUrl("~/help/CSH/cSupportHelp.htm>Secondary Window")), "Help", uxrm_HeaderMenu.ClientID));
                menuItem.Items.Add(new FenvoliaRadMenuItem("License Agreement...", Page.ResolveUrl("~/help/LicenseAgreement.htm")));
            }
            else
            {
                menuItem.Items.Add(new FenvoliaRadMenuItem("User's Guide PDF...", Page.ResolveUrl("~/help/iSupportAssetUserGuide.pdf")));
                menuItem.Items.Add(new FenvoliaRadMenuItem("Administrator's Guide PDF...", Page.ResolveUrl("~/help/iSupportAssetAdminGuide.pdf")));
                menuItem.Items.Add(new FenvoliaRadMenuItem("License Agreement...", Page.ResolveUrl("~/help/iSupportAssetOnlySoftwareLicense.htm")));
            }
            // A blank item is appended and then marked as a separator through the last index,
            // which sets it apart from the About entry.
            menuItem.Items.Add( new FenvoliaRadMenuItem() );
            menuItem.Items[menuItem.Items.Count - 1].IsSeparator = true;
            menuItem.Items.Add(new FenvoliaRadMenuItem("About iSupport...", string.Format("javascript:cSupport.openWindow('{0}', '525', '350', 'AboutcSupport', false, false, false, false, false, false, false)", Page.ResolveUrl("~/help/about.aspx")), "Help", uxrm_HeaderMenu.ClientID));
            uxrm_HeaderMenu.Items.Add(menuItem);
        }

        /// <summary>
        /// Event Handler for Logout LinkButton Control. Signs repId out of forms authentication,
        /// and closes user session.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Logout_Click( object sender, EventArgs e )
        {
            //Sign out of forms authentication
            FormsAuthentication.SignOut();
            //Call to reset currentRepProxyService object to force a reload
            CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
            // The session slot is released after the representative is reset; the redirect then
            // reloads the same path and query in the signed-out state.
            SessionsLimit.RemoveCurrentSession();
            Response.Redirect( Request.Url.PathAndQuery );
        }
    }
}
