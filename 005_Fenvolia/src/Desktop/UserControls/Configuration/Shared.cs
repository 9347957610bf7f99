/*
 * Supplies the configuration menu to the UI controls. The menu is loaded from an XML file, cached,
 * and reloaded when the file changes. On each lookup the cached menu is deep-cloned and pruned by
 * license type, feature settings and the current user's roles. The pruned tree is searched by menu
 * id to build ConfigurationItem objects or a breadcrumb stack from the root down to a node. It
 * also turns the view-option cookie into a ConfigurationViewOption.
 */
namespace Fenvolia.Desktop.UserControls.Configuration
{
    #region

    using System;
    using System.Collections.Generic;
    using System.Web;
    using System.Web.Caching;
    using System.Xml;
    using global::mivaTix.Framework.Web;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Data.Proxy.Config;

    #endregion

    internal partial class Shared
    {
        /// <summary>
        /// Request key that ConfigurationIcons.MenuId reads to pick the menu node.
        /// </summary>
        public const string menuIdQueryStringConstant = "menuid";
        public const string ConfigurationViewOptionCookieKeyConstant = "ConfigurationViewOption";
        private const string menuDataKeyConstant = "menuDataV2";
        private const string menuXmlFilePathConstant = @"~/Resources/Data/Configuration/Menu.xml";

        private const string eudNavigatorIconDataKeyConstant = "eudNavigatorIconData";
        private const string eudNavigatorIconXmlFilePathConstant = @"~/Resources/Data/Configuration/Eud/NavigationIcons.xml";

        #region Properties

        /// <summary>
        /// On a cache miss the file is loaded and inserted with a CacheDependency on its path.
        /// Editing the file therefore evicts the entry, and the next read reloads it. The returned
        /// document is the cached instance shared by all requests, so callers must not change it,
        /// which is why FilterMenuData clones it first.
        /// </summary>
        internal XmlDocument MenuData
        {
            get
            {
                var xmlDocument = HttpContext.Current.Cache[menuDataKeyConstant] as XmlDocument;

                if (xmlDocument == null)
                {
                    string filePath = HttpContext.Current.Server.MapPath(menuXmlFilePathConstant);

                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(filePath);

                    var fileDependency = new CacheDependency(filePath);
                    HttpContext.Current.Cache.Insert(menuDataKeyConstant, xmlDocument, fileDependency);
                }

                return xmlDocument;
            }
        }

        /// <summary>
        /// Uses the same load-and-cache pattern as MenuData, under its own cache key and for the
        /// end-user desktop navigation icon file.
        /// </summary>
        internal XmlDocument EudNavigatorIconData
        {
            get
            {
                var xmlDocument = HttpContext.Current.Cache[eudNavigatorIconDataKeyConstant] as XmlDocument;

                if (xmlDocument == null)
                {
                    string filePath = HttpContext.Current.Server.MapPath(eudNavigatorIconXmlFilePathConstant);

                    xmlDocument = new XmlDocument();
                    xmlDocument.Load(filePath);

                    var fileDependency = new CacheDependency(filePath);
                    HttpContext.Current.Cache.Insert(eudNavigatorIconDataKeyConstant, xmlDocument, fileDependency);
                }

                return xmlDocument;
            }
        }

        #endregion

        internal XmlDocument FilterMenuData()
        {
            // The deep clone is needed because RemoveNode changes the tree. Removing nodes from
            // MenuData itself would strip them from the cached document for every later request
            // until the file changes.
            var filteredMenuData = MenuData.CloneNode(true) as XmlDocument;

            // The asset-management license removes a fixed set of modules whatever their feature
            // settings say. Only the permissions node still depends on a setting here.
            if (SysConfig.License.LicenseType == LicenseProvider.LicenseTypes.AssetManagement)
            {
                RemoveNode(filteredMenuData, "endUserDesktop");

                if (!SysConfig.Global.PermissionsEnabled)
                {
                    RemoveNode(filteredMenuData, "permissions");
                }

                RemoveNode(filteredMenuData, "knowledgeResources");

                RemoveNode(filteredMenuData, "incidentManagement");
                RemoveNode(filteredMenuData, "incidentCustomNotifications");

                RemoveNode(filteredMenuData, "problemManagement");
                RemoveNode(filteredMenuData, "problemCustomNotifications");

                RemoveNode(filteredMenuData, "changeManagement");
                RemoveNode(filteredMenuData, "changeCustomNotifications");

                RemoveNode(filteredMenuData, "serviceContractManagement");
                RemoveNode(filteredMenuData, "servicecontractCustomNotifications");

                RemoveNode(filteredMenuData, "cmdb");
                RemoveNode(filteredMenuData, "cmdbCustomNotifications");

                RemoveNode(filteredMenuData, "serviceCatalogManagement");

                RemoveNode(filteredMenuData, "purchasing");
                RemoveNode(filteredMenuData, "purchaseCustomNotifications");

                RemoveNode(filteredMenuData, "customerSurveys");
                RemoveNode(filteredMenuData, "imageManagement");
                RemoveNode(filteredMenuData, "email");
                RemoveNode(filteredMenuData, "companyRelationshipLabels");
            }
            else
            {
                // Under any other license, each module's nodes are removed only when that module's
                // setting is off.
                if (!SysConfig.Global.EUDEnabled)
                {
                    RemoveNode(filteredMenuData, "endUserDesktop");
                }

                if (!SysConfig.Global.PermissionsEnabled)
                {
                    RemoveNode(filteredMenuData, "permissions");
                }

                if (!SysConfig.Incident.Categories.Enabled)
                {
                    RemoveNode(filteredMenuData, "categories");
                    RemoveNode(filteredMenuData, "problemCategories");
                    RemoveNode(filteredMenuData, "changeCategories");
                }

                if (!SysConfig.Asset.Enabled)
                {
                    RemoveNode(filteredMenuData, "assetManagement");
                    RemoveNode(filteredMenuData, "assetCustomNotifications");
                }

                if (!SysConfig.Survey.Enabled)
                {
                    RemoveNode(filteredMenuData, "customerSurveys");
                }

                if (!SysConfig.Incident.CustomFields.Enabled)
                {
                    RemoveNode(filteredMenuData, "incidentCustomFields");
                }

                // With incident approvals off, the change and purchase approval nodes are removed
                // only when those modules are in use.
                if (!SysConfig.Incident.Approvals.Enabled)
                {
                    RemoveNode(filteredMenuData, "incidentApprovals");

                    if (SysConfig.Global.UseChangeManagement)
                    {
                        RemoveNode(filteredMenuData, "changeApprovals");
                    }
                    if (SysConfig.Global.UsePurchasing)
                    {
                        RemoveNode(filteredMenuData, "purchaseApprovals");
                    }
                }

                if (!SysConfig.Global.UseProblemManagement)
                {
                    RemoveNode(filteredMenuData, "problemManagement");
                    RemoveNode(filteredMenuData, "problemCustomNotifications");
                }

                if (!SysConfig.Problem.UseCustomFields)
                {
                    RemoveNode(filteredMenuData, "problemCustomFields");
                }

                if (!SysConfig.Global.UseChangeManagement)
                {
                    RemoveNode(filteredMenuData, "changeManagement");
                    RemoveNode(filteredMenuData, "changeCustomNotifications");
                }

                if (!SysConfig.Change.UseCustomFields)
                {
                    RemoveNode(filteredMenuData, "changeCustomFields");
                }

                if (!SysConfig.Global.UsePurchasing)
                {
                    RemoveNode(filteredMenuData, "purchasing");
                    RemoveNode(filteredMenuData, "purchaseCustomNotifications");
                }
                else
                {                    
                    // vendorProductImport stays only when the user holds all three product roles.
                    // Lacking any one of them, for example holding view and edit but not author,
                    // removes it.
                    if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Edit_Products) ||
                        !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_View_Products) ||
                        !CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
                    {
                        RemoveNode(filteredMenuData, "vendorProductImport");
                    }
                }

                if (!SysConfig.Purchasing.UseCustomFields)
                {
                    RemoveNode(filteredMenuData, "purchaseCustomFields");
                }

                if (!SysConfig.Incident.Features.MappingEnabled)
                {
                    RemoveNode(filteredMenuData, "impactIncident");
                }

                if (!SysConfig.ServiceContract.UseCustomFields)
                {
                    RemoveNode(filteredMenuData, "serviceContractCustomFields");
                }

                if (!SysConfig.Global.UseServiceContracts)
                {
                    RemoveNode(filteredMenuData, "serviceContractManagement");
                    RemoveNode(filteredMenuData, "servicecontractCustomNotifications");
                }

                if (!SysConfig.Global.UseCMDB)
                {
                    RemoveNode(filteredMenuData, "cmdb");
                    RemoveNode(filteredMenuData, "cmdbCustomNotifications");
                }

                if (!SysConfig.Global.UseServiceCatalogs)
                {
                    RemoveNode(filteredMenuData, "serviceCatalogManagement");
                }

                if (!SysConfig.Knowledge.UseCustomFields)
                {
                    RemoveNode(filteredMenuData, "knowledgeEntryCustomFields");
                }

                if (!SysConfig.Global.UseMultiLevelCompanies)
                {
                    RemoveNode(filteredMenuData, "companyRelationshipLabels");
                }
            }

            return filteredMenuData;
        }

        private void RemoveNode(XmlDocument sourceNode, string nodeId)
        {
            string nodeXPath = string.Format("//*[@id='{0}']", nodeId);

            var nodeToRemove = sourceNode.SelectSingleNode(nodeXPath);
            if (nodeToRemove != null)
            {
                nodeToRemove.ParentNode.RemoveChild(nodeToRemove);
            }
        }

        /// <summary>
        /// Returns the chain from the document root down to the node for menuId, with the root on
        /// top. For a node "categories" under "incidentManagement" under the root, the pushes run
        /// categories, incidentManagement, root, so Pop gives the root first. An empty menuId gives
        /// a stack holding only the root, and an unknown or filtered-out id gives an empty stack.
        /// </summary>
        public Stack<ConfigurationItem> GetBreadcrumbStack (string menuId)
        {
            var stack = new Stack<ConfigurationItem>();

            var xmlElement = GetXmlNodeFromMenuId(menuId);

            if (xmlElement != null)
            {
                GetParentStack(xmlElement, stack);
            }

            return stack;
        }

        private void GetParentStack(XmlElement xmlElement, Stack<ConfigurationItem> stack)
        {
            var configurationItem = GetConfigurationItemFromXmlElement(xmlElement);
            stack.Push(configurationItem);

            // The root element's parent is the XmlDocument, not an XmlElement, so recursion stops
            // once the root has been pushed.
            if (xmlElement.ParentNode is XmlElement)
            {
                GetParentStack((XmlElement) xmlElement.ParentNode, stack);
            }
        }

        /// <summary>
        /// Each call filters a fresh clone, so the result reflects the current settings and the
        /// current user's roles. A null or empty menuId returns the root element. Otherwise only
        /// menuItem elements are searched, in document order, by exact case-sensitive match on id.
        /// The first match wins, and the result is null when nothing matches or the filter removed
        /// the node.
        /// </summary>
        internal XmlElement GetXmlNodeFromMenuId(string menuId)
        {
            var xmlElement = FilterMenuData().DocumentElement;

            if (!String.IsNullOrEmpty(menuId))
            {
                XmlElement matchingElement = null;

                foreach (XmlElement candidate in xmlElement.SelectNodes("//menuItem"))
                {
                    if (candidate.GetAttribute("id") == menuId)
                    {
                        matchingElement = candidate;
                        break;
                    }
                }

                xmlElement = matchingElement;
            }

            return xmlElement;
        }

        /// <summary>
        /// Missing attributes come back from GetAttribute as empty strings, so none of the item's
        /// fields is null.
        /// </summary>
        internal ConfigurationItem GetConfigurationItemFromXmlElement(XmlElement menuItem)
        {
            string id = GetAttribute(menuItem, "id");
            string text = GetAttribute(menuItem, "text");
            string url = GetAttribute(menuItem, "url");
            string iconImagePath = GetAttribute(menuItem, "iconImage");
            string tileImagePath = GetAttribute(menuItem, "tileImage");
            string description = GetAttribute(menuItem, "description");
            string contextHelpID = GetAttribute(menuItem, "contextHelpID");

            return new ConfigurationItem(id, iconImagePath, tileImagePath, text, url, description, contextHelpID);
        }

        /// <summary>
        /// Returns String.Empty rather than null when the attribute is absent.
        /// </summary>
        internal string GetAttribute(XmlElement xmlElement, string attributeName)
        {
            var attribute = String.Empty;

            if (xmlElement.HasAttribute(attributeName))
            {
                attribute = xmlElement.GetAttribute(attributeName);
            }

            return attribute;
        }

        /// <summary>
        /// A missing cookie or an empty value selects Tiles. Otherwise Enum.Parse matches member
        /// names case-sensitively: "Tiles" gives Tiles, while "tiles" or any unknown name throws
        /// ArgumentException.
        /// </summary>
        internal static ConfigurationViewOption GetConfigurationViewOption(HttpCookie httpCookie)
        {
            if (httpCookie == null || String.IsNullOrEmpty(httpCookie.Value))
            {
                return ConfigurationViewOption.Tiles;
            }

            return (ConfigurationViewOption) Enum.Parse(typeof (ConfigurationViewOption), httpCookie.Value);
        }
    }
}
