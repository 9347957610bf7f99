/*
 * Holds the end-user desktop navigation menu as a tree of EudNavigatorItem nodes, with Items as
 * the top level and each item's ChildItems below it. The tree goes to and from XML through
 * Serialize and Deserialize. The three template-identifier properties share one recursive walk
 * that gathers distinct positive template ids for a given kind of item. FindItem searches the tree
 * by Guid, and ToHtmlString renders it as indented divs.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Net;

namespace Fenvolia.cSupport.DomainObjects
{
    /// <summary>
    /// XmlRoot names the root element "Navigator", so Serialize writes that element and Deserialize
    /// expects it.
    /// </summary>
    [Serializable]
    [XmlRoot("Navigator")]
    public class EudNavigator
    {       
        private List<EudNavigatorItem> _items;

        /// <summary>
        /// Gets or sets the navigator items.
        /// </summary>
        /// <value>The navigator items.</value> 
        /// 
        [XmlArray("Items")]
        [XmlArrayItem("NavItem")]
        public List<EudNavigatorItem> Items
        {
            get
            {
                // Because of this lazy creation, Items never returns null, even after the setter
                // is given null or the XML has no Items element.
                if (_items == null)
                {
                    _items = new List<EudNavigatorItem>();
                }

                return _items;
            }
            set { _items = value; }
        }

        /// <summary>
        /// Gets a collection of all the Incident Templates referenced from Template Nav Items
        /// </summary>
        /// <value>The incident template identifiers.</value>
        [XmlIgnore]
        public List<int> IncidentTemplateIdentifiers
        {
            get
            {
                List<int> identifiers = new List<int>();
                // The flag pair (true, false) selects IncidentTemplate and WorkflowTemplate items.
                // When the first flag is true, the second is not consulted.
                GetTemplateIdentifiers(this.Items, identifiers, true, false); //get incident templates
                return identifiers;
            }
        }

        /// <summary>
        /// Gets a collection of all the Change Templates referenced from Template Nav Items
        /// </summary>
        /// <value>The change template identifiers.</value>
        [XmlIgnore]
        public List<int> ChangeTemplateIdentifiers
        {
            get
            {
                List<int> identifiers = new List<int>();
                // The flag pair (false, false) selects ChangeTemplate and ChangeHierarchyTemplate
                // items.
                GetTemplateIdentifiers(this.Items, identifiers, false, false);
                return identifiers;
            }
        }

        /// <summary>
        /// Gets a collection of all the purchase Templates referenced from Template Nav Items
        /// </summary>
        /// <value>The purchase template eids.</value>
        [XmlIgnore]
        public List<int> PurchaseTemplateIdentifiers
        {
            get
            {
                List<int> identifiers = new List<int>();
                // The flag pair (false, true) selects PurchaseTemplate items only.
                GetTemplateIdentifiers(this.Items, identifiers, false, true);
                return identifiers;
            }
        }

        /// <summary>
        /// Gets the template eids.
        /// </summary>
        /// <param name="navigatorItems">The navigator items.</param>
        /// <param name="identifiers">The identifiers.</param>
        private void GetTemplateIdentifiers(List<EudNavigatorItem> navigatorItems, List<int> identifiers, bool getIncidentTemplates, bool getPurchaseTemplates)
        {
            foreach (EudNavigatorItem item in navigatorItems)
            {
                // The flags pick which item types match. An id of zero or less is skipped, and
                // Contains keeps each id only once, in depth-first order. For example, incident
                // items with ids 5, 0 and 5 yield [5].
                if ((getIncidentTemplates 
                    ? item.Type == EudNavigatorItemType.IncidentTemplate || 
                      item.Type == EudNavigatorItemType.WorkflowTemplate
                    :
                      getPurchaseTemplates ? item.Type == EudNavigatorItemType.PurchaseTemplate :     
                      item.Type == EudNavigatorItemType.ChangeTemplate ||
                      item.Type == EudNavigatorItemType.ChangeHierarchyTemplate
                ) &&
                    item.TemplateIdentifier > 0 &&
                    !identifiers.Contains(item.TemplateIdentifier)
                    )
                {
                    identifiers.Add(item.TemplateIdentifier);
                }

                // Children are visited whether or not their parent matched, so a template item
                // nested under any other kind of item is still collected.
                if (item.ChildItems != null && item.ChildItems.Count > 0)
                {
                    //recursively get child identifiers
                    this.GetTemplateIdentifiers(item.ChildItems, identifiers, getIncidentTemplates, getPurchaseTemplates);
                }
            }
        }
        
        /// <summary>
        /// Finds the specified navigation item.
        /// </summary>
        /// <param name="itemGuid">The item GUID.</param>
        /// <returns></returns>
        public EudNavigatorItem FindItem(Guid itemGuid)
        {
            return this.FindItem(itemGuid, this.Items);
        }

        /// <summary>
        /// Finds the specified navigation item.
        /// </summary>
        /// <param name="itemGuid">The item GUID.</param>
        /// <param name="navigatorItems">The navigator items.</param>
        /// <returns></returns>
        public EudNavigatorItem FindItem(Guid itemGuid, List<EudNavigatorItem> navigatorItems)
        {
            // Returns the first match in pre-order: each item is tested before its children, and
            // its subtree is searched only if the item itself does not match.
            EudNavigatorItem item = null;

            foreach (EudNavigatorItem navItem in navigatorItems)
            {
                if (navItem.Guid.Equals(itemGuid))
                {
                    return navItem;
                }
                else if (navItem.ChildItems != null && navItem.ChildItems.Count > 0)
                {
                    item = this.FindItem(itemGuid, navItem.ChildItems);

                    // A null result from a subtree means no match there, so the search moves on to
                    // the next sibling.
                    if(item != null)
                    {
                        return item;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Serializes this instance.
        /// </summary>
        /// <returns></returns>
        public string Serialize()
        {
            StringBuilder stringBuilder = new StringBuilder();

            // The writer must be disposed, which flushes it, before the StringBuilder is read
            // below. Writing to a StringBuilder makes the XML declaration state utf-16.
            using (XmlWriter writer = XmlWriter.Create(stringBuilder))
            {
                XmlSerializer serializer = new XmlSerializer(typeof(EudNavigator));
                
                serializer.Serialize(writer, this);
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Deserializes the specified serialized EUD navigator.
        /// </summary>
        /// <param name="serializedEudNavigator">The serialized EUD navigator.</param>
        /// <returns></returns>
        public static EudNavigator Deserialize(string serializedEudNavigator)
        {
            // A null or empty string gives a new, empty navigator instead of a serializer
            // exception. Whitespace-only input still reaches the serializer.
            if (serializedEudNavigator == null || serializedEudNavigator == string.Empty)
            {
                return new EudNavigator();
            }

            using (TextReader textReader = new StringReader(serializedEudNavigator))
            {
                XmlReaderSettings settings = new XmlReaderSettings();
                // With DTD processing prohibited, a DOCTYPE in the input throws an XmlException.
                // With no resolver, no external resources are loaded.
                settings.DtdProcessing = DtdProcessing.Prohibit;
                settings.XmlResolver = null;

                using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(EudNavigator));
                    object obj = serializer.Deserialize(xmlReader);

                    // The "as" cast yields null if the result is not an EudNavigator. Malformed
                    // XML makes Deserialize throw rather than return.
                    return obj as EudNavigator;
                }
            }
        }

        /// <summary>
        /// Returns HTML output for outputing to the client.
        /// </summary>
        /// <returns></returns>
        public string ToHtmlString()
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (EudNavigatorItem item in this.Items)
            {
                // Top-level items get no padding. Each line shows the HTML-encoded label and the
                // enum name of the item's type, and the children that follow start at indent level
                // 1.
                stringBuilder.AppendFormat("<div>{0} - {1}</div>", WebUtility.HtmlEncode(item.Label), item.Type.ToString());
                stringBuilder.Append(this.ToHtmlString(item, 1));
            }

            return stringBuilder.ToString();
        }
        private string ToHtmlString(EudNavigatorItem navigatorItem, int indentLevel)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (EudNavigatorItem item in navigatorItem.ChildItems)
            {
                // Padding grows by 25 pixels per level: level 1 gives 25px and level 3 gives 75px.
                string style = string.Format(@"style=""padding-left: {0}px;""", indentLevel * 25);

                // Only Custom items also show their NavigateUrl, which is HTML-encoded like the
                // label.
                if (item.Type == EudNavigatorItemType.Custom)
                {
                    stringBuilder.AppendFormat("<div {0}>{1} - {2} - {3}</div>", style, WebUtility.HtmlEncode(item.Label), item.Type.ToString(), WebUtility.HtmlEncode(item.NavigateUrl));
                }
                else
                {
                    stringBuilder.AppendFormat("<div {0}>{1} - {2}</div>", style, WebUtility.HtmlEncode(item.Label), item.Type.ToString());
                }

                // ChildItems is created on first read, so Count can be checked here without a null
                // test.
                if (item.ChildItems.Count > 0)
                {
                    stringBuilder.Append(this.ToHtmlString(item, indentLevel + 1));
                }
            }

            return stringBuilder.ToString();
        }
    }
}
