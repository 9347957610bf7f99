/*
 * Shows the child entries of one configuration menu node as clickable tiles, each with a
 * background image and a list of links to its own children. The node is chosen by the "menuid"
 * request value and looked up through Shared. GetItems turns its children and grandchildren into
 * ConfigurationItem objects with application-relative URLs resolved. It keys them by text in
 * sorted dictionaries, so tiles and links appear in alphabetical order. The data list is bound
 * only on the first request; the item-bound handler then fills each tile's link, image and inner
 * repeater.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Desktop.UserControls.Configuration
{
    public class ConfigurationTiles : UserControl
    {
        protected DataList uxDataListConfiguration;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A hidden control does no data work.
            if (!this.Visible)
            {
                return;
            }
            // On postbacks the list is rebuilt from view state instead of being bound again.
            if (IsPostBack == false)
            {
                MenuDataBind();
            }
            Trace.Write("Fenvolia.Desktop.UserControls.Configuration.ConfigurationTiles.Page_Load finished");
        }

        /// <summary>
        /// Internal so that other code can force a rebind, for example after a postback.
        /// </summary>
        internal void MenuDataBind()
        {
            uxDataListConfiguration.DataSource = GetItems();
            uxDataListConfiguration.DataBind();
        }

        private SortedDictionary<string, ConfigurationItem> GetItems()
        {
            SortedDictionary<string, ConfigurationItem> items = new SortedDictionary<string, ConfigurationItem>();

            // filter the xml based on the page permissions
            Shared shared = new Shared();
            // Returns null when no node matches MenuId; the empty dictionary then gives an empty
            // list.
            System.Xml.XmlElement rootNodeElement = shared.GetXmlNodeFromMenuId(MenuId);

            if (rootNodeElement == null)
            {
                return items;
            }

            // for each of the top level nodes in the menu, get them and then add each child node to the collection
            foreach (System.Xml.XmlElement xmlElement in rootNodeElement.ChildNodes)
            {
                ConfigurationItem configurationItem = shared.GetConfigurationItemFromXmlElement(xmlElement);
                ResolveConfigurationItemUrls(configurationItem);

                if (xmlElement.ChildNodes.Count > 0)
                {
                    // add the child menu items
                    foreach (System.Xml.XmlElement xmlChildElement in xmlElement.ChildNodes)
                    {
                        ConfigurationItem childConfigurationItem = shared.GetConfigurationItemFromXmlElement(xmlChildElement);
                        ResolveConfigurationItemUrls(childConfigurationItem);

                        configurationItem.Children.Add(childConfigurationItem);
                    }
                }
                // Keyed by Text, so items sort alphabetically; two items with the same Text make
                // Add throw ArgumentException.
                items.Add(configurationItem.Text, configurationItem);
            }
            return items;
        }

        /// <summary>
        /// Changes the item in place, e.g. "~/Config/Users.aspx" becomes "/app/Config/Users.aspx"
        /// under an application at "/app"; the returned object is the same instance.
        /// </summary>
        private ConfigurationItem ResolveConfigurationItemUrls(ConfigurationItem configurationItem)
        {
            configurationItem.TileImage = this.ResolveUrl(configurationItem.TileImage);
            configurationItem.Url = this.ResolveUrl(configurationItem.Url);
            return configurationItem;
        }

        public string MenuId
        {
            // The HttpRequest indexer looks in the query string, form, cookies and server
            // variables in turn, so the value may come from any of them.
            get { return Request["menuid"]; }
        }

        protected void DataListConfiguration_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Header, footer and separator rows have no data item, so only data rows are handled.
            if (e.Item.ItemType == ListItemType.Item ||
                e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // Each data item is a KeyValuePair because the list is bound to a
                // SortedDictionary.
                KeyValuePair<string, ConfigurationItem> item = (KeyValuePair<string, ConfigurationItem>)e.Item.DataItem;
                ConfigurationItem configurationItem = item.Value;

                HyperLink hyperLinkSimpleImageButton = (HyperLink)e.Item.FindControl("uxHyperLinkSimpleImageButton");
                hyperLinkSimpleImageButton.NavigateUrl = configurationItem.Url;
                hyperLinkSimpleImageButton.CssClass = "tile";

                string tileImage = configurationItem.TileImage;
                if (Request.Browser.Type == "IE6")
                {
                    // IE6 gets a .gif version of the tile, e.g. "/app/img/users.png" becomes
                    // "/app/img/users.gif", so that file must exist next to the original.
                    tileImage = Path.ChangeExtension(tileImage, ".gif");
                }

                hyperLinkSimpleImageButton.Style.Add(HtmlTextWriterStyle.BackgroundImage, String.Format("url({0})", tileImage));

                Repeater repeaterHyperlinks = (Repeater)e.Item.FindControl("uxRepeaterHyperlinks");

                // construct hyperlinks from the ConfigurationItem objects
                SortedDictionary<string, ConfigurationItem> hyperlinks = new SortedDictionary<string, ConfigurationItem>();
                foreach (ConfigurationItem configurationChildItem in configurationItem.Children)
                {
                    hyperlinks.Add(configurationChildItem.Text, configurationChildItem);
                }

                repeaterHyperlinks.DataSource = hyperlinks;
                repeaterHyperlinks.DataBind();
            }
        }
    }
}
