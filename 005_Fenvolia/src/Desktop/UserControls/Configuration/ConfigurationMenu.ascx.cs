/*
 * Builds the configuration page's drop-down menu and lets the user choose between a tiles view and
 * an icons view. On each load the menu is bound from the filtered menu XML in Shared, then a
 * "View" item with "Tiles" and "Icons" entries is added. The current choice is read from the
 * "ConfigurationViewOption" cookie and marked with a circle image. Clicking a View entry moves the
 * circle, writes the choice back to that cookie and, when hosted on the configuration Default
 * page, tells the page to switch views.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Telerik.Web.UI;

using Fenvolia.Desktop.TabbedPages.Configuration;

namespace Fenvolia.Desktop.UserControls.Configuration
{
    public class ConfigurationMenu : UserControl
    {
        /// <summary>
        /// Menu declared in the .ascx markup; it is filled in code on every request, including
        /// postbacks.
        /// </summary>
        protected RadMenu uxRadMenu;

        /// <summary>
        /// String.Empty marks "not yet resolved"; the property getters below fill these lazily and
        /// reuse the value for the rest of the request.
        /// </summary>
        private string _emptyImageUrl = String.Empty;
        private string _circleImageUrl = String.Empty;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Caching is off, so the XML is read again from Shared on every load.
            XmlDataSource xmlDataSource = new XmlDataSource();
            xmlDataSource.EnableCaching = false;

            Shared shared = new Shared();
            xmlDataSource.Data = shared.FilterMenuData().InnerXml;

            uxRadMenu.DataSource = xmlDataSource;
            uxRadMenu.DataBind();

            // Called after DataBind, so View is appended after the data-bound items.
            AddViewMenu();

            // Attached on every load, postbacks included, because event handlers are not kept
            // across requests.
            uxRadMenu.ItemClick += new RadMenuEventHandler(RadMenu_ItemClick);
        }

        protected void RadMenu_ItemClick(object sender, Telerik.Web.UI.RadMenuEventArgs e)
        {
            // The parent of the clicked item tells whether it sits under the View item added by
            // AddViewMenu.
            RadMenuItem rootItem = (RadMenuItem)e.Item.Owner;
            if (rootItem.Value == "ConfigurationViewOption")
            {
                // turn off all images
                foreach (RadMenuItem viewItem in rootItem.Items)
                {
                    // Separators carry no image, so they are skipped.
                    if (viewItem.IsSeparator == false)
                    {
                        viewItem.ImageUrl = EmptyImageUrl;
                    }
                }

                // turn on the selected option
                e.Item.ImageUrl = CircleImageUrl;

                HttpRequest request = this.Request;
                // Removing the incoming cookie keeps later reads in this request from seeing the
                // old choice.
                request.Cookies.Remove("ConfigurationViewOption");

                HttpCookie cookie = new HttpCookie("ConfigurationViewOption");
                // The value is the enum name set in AddViewMenu, e.g. "Tiles" or "Icons".
                cookie.Value = e.Item.Value;
                // cookie expires in 30 days
                cookie.Expires = DateTime.Now + new TimeSpan(30, 0, 0, 0);
                this.Response.Cookies.Add(cookie);

                Default configuration = this.Page as Default;
                if (configuration != null)
                {
                    // Lets the page switch views in this same response, without waiting for the
                    // next request.
                    configuration.SetViewOptionVisibility(cookie, true);
                }
            }
            Trace.Write("Fenvolia.Desktop.UserControls.Configuration.ConfigurationMenu.RadMenu_ItemClick finished");
        }

        private void AddViewMenu()
        {
            RadMenuItem view = new RadMenuItem("View");
            view.Value = "ConfigurationViewOption";
            // Only the View item is marked not to post back; its Tiles and Icons children keep
            // their default.
            view.PostBack = false;
            uxRadMenu.Items.Add(view);

            RadMenuItem tiles = new RadMenuItem("Tiles");
            tiles.Value = ConfigurationViewOption.Tiles.ToString();
            view.Items.Add(tiles);

            RadMenuItem icons = new RadMenuItem("Icons");
            icons.Value = ConfigurationViewOption.Icons.ToString();
            view.Items.Add(icons);

            // Whatever view the cookie holds, as resolved by Shared, decides which entry gets the
            // circle; any other value leaves both entries without an image.
            ConfigurationViewOption currentView = Shared.GetConfigurationViewOption(this.Request.Cookies["ConfigurationViewOption"]);
            switch (currentView)
            {
                case ConfigurationViewOption.Tiles:
                    icons.ImageUrl = EmptyImageUrl;
                    tiles.ImageUrl = CircleImageUrl;
                    break;
                case ConfigurationViewOption.Icons:
                    icons.ImageUrl = CircleImageUrl;
                    tiles.ImageUrl = EmptyImageUrl;
                    break;
            }
        }

        private string EmptyImageUrl
        {
            get
            {
                if (_emptyImageUrl == String.Empty)
                {
                    _emptyImageUrl = this.ResolveUrl("~/Resources/Images/Configuration/empty.gif");
                }
                return _emptyImageUrl;
            }
        }

        private string CircleImageUrl
        {
            get
            {
                if (_circleImageUrl == String.Empty)
                {
                    _circleImageUrl = this.ResolveUrl("~/Resources/Images/Configuration/circle.gif");
                }
                return _circleImageUrl;
            }
        }

    }
}
