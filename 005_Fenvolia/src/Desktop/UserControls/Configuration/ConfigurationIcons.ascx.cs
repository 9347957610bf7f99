/*
 * Renders the children of one configuration menu node as a list of icon links. Page_Load binds a
 * repeater on the first request. GetItems asks Shared for the node named by the menuid request
 * value and turns each child into a ConfigurationItem with resolved URLs. It keys the items by
 * display text so the repeater sees them sorted. RepeaterMenu_ItemDataBound then fills each
 * hyperlink and sets its icon as an inline background image.
 */
namespace Fenvolia.Desktop.UserControls.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class ConfigurationIcons : UserControl
    {
        protected Repeater uxRepeaterMenu;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A hidden control skips binding and tracing, so no menu XML is read for it.
            if (!Visible)
            {
                return;
            }

            // Binding happens only on the first request; on postbacks the repeater keeps its items
            // from view state.
            if (!IsPostBack)
            {
                MenuDataBind();
            }

            Trace.Write("Fenvolia.Desktop.UserControls.Configuration.ConfigurationIcons.Page_Load finished");
        }

        internal void MenuDataBind()
        {
            uxRepeaterMenu.DataSource = GetItems();
            uxRepeaterMenu.DataBind();
        }

        /// <summary>
        /// The SortedDictionary orders items by Text with the default string comparer, and two
        /// children with the same Text make Add throw ArgumentException. A missing or filtered-out
        /// menu id yields an empty result.
        /// </summary>
        private SortedDictionary<string, ConfigurationItem> GetItems()
        {
            var configurationItems = new SortedDictionary<string, ConfigurationItem>();

            var shared = new Shared();
            var menuItem = shared.GetXmlNodeFromMenuId(MenuId);

            if (menuItem == null)
            {
                return configurationItems;
            }

            // Each child node is cast to XmlElement, so a menu node's children are expected to be
            // elements.
            foreach (System.Xml.XmlElement xmlElement in menuItem.ChildNodes)
            {
                var configurationItem = shared.GetConfigurationItemFromXmlElement(xmlElement);
                // ResolveUrl turns an app-relative path such as "~/x.png", under an application at
                // "/app", into "/app/x.png".
                configurationItem.IconImage = ResolveUrl(configurationItem.IconImage);
                configurationItem.Url = ResolveUrl(configurationItem.Url);

                configurationItems.Add(configurationItem.Text, configurationItem);
            }

            return configurationItems;
        }

        public string MenuId
        {
            get { return Request[Shared.menuIdQueryStringConstant]; }
        }

        protected void RepeaterMenu_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // DataItem is a KeyValuePair because the data source is a SortedDictionary.
                // Header, footer and separator rows carry no item and are skipped by the check
                // above.
                var keyValuePair = (KeyValuePair<string, ConfigurationItem>)e.Item.DataItem;
                var configurationItem = keyValuePair.Value;

                var uxHyperLink = (HyperLink)e.Item.FindControl("uxHyperlinkSimpleImageButton");
                uxHyperLink.NavigateUrl = configurationItem.Url;
                uxHyperLink.Text = configurationItem.Text;

                string iconImagePath = configurationItem.IconImage;
                if (Request.Browser.Type == "IE6")
                {
                    // Only the extension changes: "/img/users.png" becomes "/img/users.gif".
                    iconImagePath = Path.ChangeExtension(iconImagePath, ".gif");
                }

                uxHyperLink.Style.Add(HtmlTextWriterStyle.BackgroundImage, string.Format("url({0})", iconImagePath));
            }
        }
    }
}
