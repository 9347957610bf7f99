/*
 * Moves the EUD links from the CONFIG_EUD_LINKS table into an XML navigator stored on each
 * CONFIG_EUD row, then drops the links table. Convert reads every EUD id and loads that EUD's
 * links. GetNavigator groups those links under up to three section items, and
 * GetNavigatorItemFromReader turns each row into a navigator item. The navigator is serialized
 * through XmlSerializer, and every template id it references is also inserted into
 * CONFIG_EUD_INCIDENT_TEMPLATES. All updates, inserts and the final drop run as one parameterized
 * batch inside a single transaction, so the whole migration either lands or is rolled back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Fenvolia.cSupport.EUDDesktopLinksConverter
{
    public class EudLinkConverter
    {
        /// <summary>
        /// These are the column names of CONFIG_EUD_LINKS read by GetNavigator and
        /// GetNavigatorItemFromReader. Each row must hold non-null values in every column those
        /// methods cast.
        /// </summary>
        private const string LINKS_SECTION = "UI_SECTION";
        private const string LINKS_TYPE = "TYPE";
        private const string LINKS_PREDEFINED_TYPE = "PREDEFINED_TYPE";
        private const string LINKS_ID_INCIDENT_TEMPLATE = "ID_INCIDENT_TEMPLATE";
        private const string LINKS_NAME = "NAME";
        private const string LINKS_URL = "URL";
        private const string LINKS_WINDOW = "WINDOW";

        /// <summary>
        /// The connection string text is captured once at construction, and each Convert call opens
        /// its own SqlConnection from it.
        /// </summary>
        private string _connectionString;

        public EudLinkConverter(Fenvolia.cSupport.Setup.ConnectionString connectionString)
        {
            _connectionString = connectionString.ToString();
        }

        /// <summary>
        /// Builds the whole batch in memory first and only writes to the database at the end. If
        /// CONFIG_EUD has no rows, nothing is written and CONFIG_EUD_LINKS is left in place.
        /// </summary>
        public void Convert()
        {
            SqlConnection conn = null;
            // One command is shared across all EUDs, so every parameter added in the loop ends up
            // on the single batch executed below.
            SqlCommand cmd = new SqlCommand();
            try
            {
                conn = new SqlConnection(_connectionString);
                StringBuilder query = new StringBuilder();
                SqlParameter param = null;

                DataTable eudIdentifierList = new DataTable();
                // The adapter opens and closes the connection itself for each Fill, so no explicit
                // Open is needed while reading.
                SqlDataAdapter da = new SqlDataAdapter("SELECT ID FROM CONFIG_EUD", conn);
                da.Fill(eudIdentifierList);

                if (eudIdentifierList.Rows != null && eudIdentifierList.Rows.Count > 0)
                {
                    EudNavigator eudNavigator = null;
                    foreach (DataRow row in eudIdentifierList.Rows)
                    {
                        int eudId = (int)row["ID"];
                        eudNavigator = new EudNavigator();

                        DataTable linksTable = new DataTable();
                        // The same adapter is reused by swapping its select text. eudId is an int,
                        // so the formatted value is always a number. Only sections 0, 1 and 2 are
                        // loaded, matching the three sections GetNavigator builds.
                        da.SelectCommand.CommandText = string.Format("SELECT * FROM CONFIG_EUD_LINKS WHERE (UI_SECTION = 0 OR UI_SECTION = 1 or UI_SECTION = 2) AND ID_CONFIG_EUD = {0}", eudId.ToString());
                        da.Fill(linksTable);

                        eudNavigator = GetNavigator(linksTable);

                        // Parameter names carry the EUD id so they stay unique across the whole
                        // batch. For id 5 they are @navigator_5 and @eudId_5.
                        var navigatorParamName = string.Format("@navigator_{0}", eudId.ToString());
                        var idParamName = string.Format("@eudId_{0}", eudId.ToString());
                        query.AppendFormat("UPDATE CONFIG_EUD SET NAVIGATOR={0} WHERE ID = {1} ", navigatorParamName, idParamName);

                        param = cmd.Parameters.Add(navigatorParamName, SqlDbType.NText);
                        // The navigator is stored as XML text, the same format that Deserialize
                        // reads back.
                        param.Value = eudNavigator.Serialize();

                        param = cmd.Parameters.Add(idParamName, SqlDbType.Int);
                        param.Value = eudId;

                        // IncidentTemplateIdentifiers is already distinct and excludes ids of 0 or
                        // less. As a result, each template parameter name appears only once per
                        // EUD, for example @templateId_5_12 for EUD 5 and template 12.
                        if (eudNavigator.IncidentTemplateIdentifiers != null && eudNavigator.IncidentTemplateIdentifiers.Count > 0)
                        {
                            foreach (int incidentTemplateId in eudNavigator.IncidentTemplateIdentifiers)
                            {
                                var templateParamName = string.Format("@templateId_{0}_{1}", eudId.ToString(), incidentTemplateId.ToString());
                                query.AppendFormat("INSERT INTO CONFIG_EUD_INCIDENT_TEMPLATES (ID_CONFIG_EUD, ID_INCIDENT_TEMPLATE) VALUES ({0}, {1}) ", idParamName, templateParamName);
                                param = cmd.Parameters.Add(templateParamName, SqlDbType.Int);
                                param.Value = incidentTemplateId;
                            }
                        }
                    }

                    // The drop is appended last, so it runs only after every UPDATE and INSERT in
                    // the same batch and transaction.
                    query.Append(" DROP TABLE CONFIG_EUD_LINKS");

                    if (query.Length > 0)
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = query.ToString();
                        conn.Open();
                        // One transaction covers the whole batch. If any statement fails, the
                        // catch below rolls it back, leaving CONFIG_EUD, the template table and
                        // CONFIG_EUD_LINKS as they were.
                        cmd.Transaction = conn.BeginTransaction();
                        cmd.ExecuteNonQuery();
                        cmd.Transaction.Commit();
                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // A transaction exists only once BeginTransaction has run. Failures while reading
                // or building the batch therefore skip the rollback and simply propagate.
                if (cmd != null && cmd.Transaction != null)
                {
                    cmd.Transaction.Rollback();
                }
                throw ex;
            }
            finally
            {
                // Closing in finally releases the connection whether the batch succeeded, failed
                // or never ran.
                if (conn != null)
                {
                    conn.Close();
                    conn.Dispose();
                }
            }
        }

        /// <summary>
        /// Returns an empty navigator for an empty table. Otherwise it builds the Solutions,
        /// Support and Resources sections for UI_SECTION 0, 1 and 2, and adds only the sections
        /// that received at least one child, in that order. For example, rows only in sections 0
        /// and 2 produce two top-level items: Solutions, then Resources.
        /// </summary>
        private EudNavigator GetNavigator(DataTable linksTable)
        {
            EudNavigator navigator = new EudNavigator();

            if (linksTable.Rows.Count > 0)
            {
                EudNavigatorItem headlinesSection = new EudNavigatorItem();
                headlinesSection.Guid = Guid.NewGuid();
                headlinesSection.Enabled = true;
                headlinesSection.Label = "Solutions";
                headlinesSection.Type = EudNavigatorItemType.Section;
                headlinesSection.ShowHeader = true;

                EudNavigatorItem supportSection = new EudNavigatorItem();
                supportSection.Guid = Guid.NewGuid();
                supportSection.Enabled = true;
                supportSection.Label = "Support";
                supportSection.Type = EudNavigatorItemType.Section;
                supportSection.ShowHeader = true;

                EudNavigatorItem resourcesSection = new EudNavigatorItem();
                resourcesSection.Guid = Guid.NewGuid();
                resourcesSection.Enabled = true;
                resourcesSection.Label = "Resources";
                resourcesSection.Type = EudNavigatorItemType.Section;
                resourcesSection.ShowHeader = true;


                foreach (DataRow dataRow in linksTable.Rows)
                {
                    // PREDEFINED_TYPE is cast to int for every row, so each row must hold a
                    // non-null integer there even when it is a custom or template link.
                    // FindAnExpert links (value 7) are left out of the navigator.
                    EudNavigatorItemType linkType = (EudNavigatorItemType)((int)dataRow[LINKS_PREDEFINED_TYPE]);
                    if (linkType != EudNavigatorItemType.FindAnExpert)
                    {
                        // A section value other than 0, 1 or 2 falls through the switch, and the
                        // row is ignored.
                        switch ((int)dataRow[LINKS_SECTION])
                        {
                            case 0:
                                headlinesSection.ChildItems.Add(GetNavigatorItemFromReader(dataRow));
                                break;
                            case 1:
                                supportSection.ChildItems.Add(GetNavigatorItemFromReader(dataRow));
                                break;
                            case 2:
                                resourcesSection.ChildItems.Add(GetNavigatorItemFromReader(dataRow));
                                break;
                        }
                    }
                }
                if (headlinesSection.ChildItems.Count > 0)
                {
                    navigator.Items.Add(headlinesSection);
                }

                if (supportSection.ChildItems.Count > 0)
                {
                    navigator.Items.Add(supportSection);
                }

                if (resourcesSection.ChildItems.Count > 0)
                {
                    navigator.Items.Add(resourcesSection);
                }
            }
            return navigator;
        }

        /// <summary>
        /// Each item gets a fresh Guid, so converting the same link twice produces different
        /// identifiers.
        /// </summary>
        private EudNavigatorItem GetNavigatorItemFromReader(DataRow dataRow)
        {
            EudNavigatorItem item = new EudNavigatorItem();

            item.Guid = Guid.NewGuid();
            item.Enabled = true;
            item.Label = dataRow[LINKS_NAME].ToString();
            // A true WINDOW flag opens the link in a new window, and false shows it in the content
            // section. CurrentWindow is never produced here.
            item.Target = (bool)dataRow[LINKS_WINDOW] ? EudNavigatorItemTargetType.NewWindow : EudNavigatorItemTargetType.ContentSection;

            // A TYPE outside 0 to 3 leaves Type at its default, Faq, and sets no URL or template.
            switch ((int)dataRow[LINKS_TYPE])
            {
                case 0: // predefined type
                    item.Type = (EudNavigatorItemType)((int)dataRow[LINKS_PREDEFINED_TYPE]);
                    break;
                case 1: // user defined link
                    item.Type = EudNavigatorItemType.Custom;
                    item.NavigateUrl = dataRow[LINKS_URL].ToString();
                    break;
                case 2: // incident template
                    item.Type = EudNavigatorItemType.IncidentTemplate;
                    // Template rows and workflow rows both take their id from
                    // ID_INCIDENT_TEMPLATE, and IncidentTemplateIdentifiers later collects ids of
                    // both kinds.
                    item.TemplateIdentifier = (int)dataRow[LINKS_ID_INCIDENT_TEMPLATE];
                    break;
                case 3: // workflow template
                    item.Type = EudNavigatorItemType.WorkflowTemplate;
                    item.TemplateIdentifier = (int)dataRow[LINKS_ID_INCIDENT_TEMPLATE];
                    break;
            }
            return item;
        }

        /// <summary>
        /// This is the XML root of the stored navigator: a tree of NavItem elements. As built by
        /// GetNavigator, the top level holds section items, and the links sit beneath them as
        /// children.
        /// </summary>
        [Serializable]
        [XmlRoot("Navigator")]
        public class EudNavigator
        {
            private List<EudNavigatorItem> _items;

            [XmlArrayItem("NavItem")]
            [XmlArray("Items")]
            public List<EudNavigatorItem> Items
            {
                // The list is created on first access, so Items never returns null and callers can
                // add to it directly.
                get
                {
                    if (_items == null)
                    {
                        _items = new List<EudNavigatorItem>();
                    }
                    return _items;
                }
                set { _items = value; }
            }

            /// <summary>
            /// Not serialized. It is recomputed on each read by walking the whole tree depth-first
            /// and keeping only the positive ids of IncidentTemplate and WorkflowTemplate items,
            /// each once, in first-seen order.
            /// </summary>
            [XmlIgnore]
            public List<int> IncidentTemplateIdentifiers
            {
                get
                {
                    List<int> identifiers = new List<int>();
                    GetTemplateIdentifiers(Items, identifiers);
                    return identifiers;
                }
            }

            private void GetTemplateIdentifiers(List<EudNavigatorItem> navigatorItems, List<int> identifiers)
            {
                foreach (EudNavigatorItem item in navigatorItems)
                {
                    if (item.Type == EudNavigatorItemType.IncidentTemplate || item.Type == EudNavigatorItemType.WorkflowTemplate)
                    {
                        if (item.TemplateIdentifier > 0 && !identifiers.Contains(item.TemplateIdentifier))
                        {
                            identifiers.Add(item.TemplateIdentifier);
                        }
                    }

                    if (item.ChildItems != null && item.ChildItems.Count > 0)
                    {
                        GetTemplateIdentifiers(item.ChildItems, identifiers);
                    }
                }
            }

            public EudNavigatorItem FindItem(Guid itemGuid)
            {
                return FindItem(itemGuid, Items);
            }

            /// <summary>
            /// Searches depth-first in pre-order: each item is checked before its children, and the
            /// first match wins. Returns null when no item in the list or its descendants has the
            /// Guid.
            /// </summary>
            public EudNavigatorItem FindItem(Guid itemGuid, List<EudNavigatorItem> navigatorItems)
            {
                EudNavigatorItem navItemFound = null;
                foreach (EudNavigatorItem item in navigatorItems)
                {
                    if (item.Guid.Equals(itemGuid))
                    {
                        return item;
                    }

                    if (item.ChildItems != null && item.ChildItems.Count > 0)
                    {
                        navItemFound = FindItem(itemGuid, item.ChildItems);
                        if (navItemFound != null)
                        {
                            return navItemFound;
                        }
                    }
                }
                return null;
            }

            public string Serialize()
            {
                StringBuilder sb = new StringBuilder();

                // The writer is disposed before the builder is read, which flushes all buffered
                // output into sb.
                using (XmlWriter writer = XmlWriter.Create(sb))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(EudNavigator));
                    serializer.Serialize(writer, this);
                }
                return sb.ToString();
            }

            /// <summary>
            /// A null or empty string yields a new empty navigator rather than an exception.
            /// Malformed XML still throws from XmlSerializer.
            /// </summary>
            public static EudNavigator Deserialize(string serializedEudNavigator)
            {
                if (serializedEudNavigator == null || serializedEudNavigator == string.Empty)
                {
                    return new EudNavigator();
                }

                using (TextReader reader = new StringReader(serializedEudNavigator))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(EudNavigator));
                    return serializer.Deserialize(reader) as EudNavigator;
                }
            }

            /// <summary>
            /// Renders a plain HTML outline: each top-level item becomes a div with its label and
            /// type name, followed by its descendants. Labels and URLs pass through HtmlEncode
            /// before they are inserted.
            /// </summary>
            public string ToHtmlString()
            {
                StringBuilder sb = new StringBuilder();
                foreach (EudNavigatorItem rootItem in Items)
                {
                    sb.AppendFormat("<div>{0} - {1}</div>", WebUtility.HtmlEncode(rootItem.Label), rootItem.Type.ToString());
                    sb.Append(ToHtmlString(rootItem, 1));
                }
                return sb.ToString();
            }

            private string ToHtmlString(EudNavigatorItem navigatorItem, int indentLevel)
            {
                StringBuilder sb = new StringBuilder();
                foreach (EudNavigatorItem item in navigatorItem.ChildItems)
                {
                    // Indentation grows by 25 pixels per level. Direct children of a top-level
                    // item get 25px, and their children get 50px.
                    var style = string.Format("style=\"padding-left: {0}px;\"", indentLevel * 25);
                    // Only custom links show their URL. Other types show just their label and type
                    // name.
                    if (item.Type == EudNavigatorItemType.Custom)
                    {
                        sb.AppendFormat("<div {0}>{1} - {2} - {3}</div>", style, WebUtility.HtmlEncode(item.Label), item.Type.ToString(), WebUtility.HtmlEncode(item.NavigateUrl));
                    }
                    else
                    {
                        sb.AppendFormat("<div {0}>{1} - {2}</div>", style, WebUtility.HtmlEncode(item.Label), item.Type.ToString());
                    }
                    if (item.ChildItems.Count > 0)
                    {
                        sb.Append(ToHtmlString(item, indentLevel + 1));
                    }
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// One node of the navigator tree. Every property is written as an XML attribute except
        /// ChildItems, which nests further NavItem elements.
        /// </summary>
        [Serializable]
        [XmlRoot("NavItem")]
        public class EudNavigatorItem
        {
            private Guid _guid;
            private EudNavigatorItemType _type;
            private bool _enabled;
            private string _label;
            private string _pageTitle;
            private string _faqTopicsLabel;
            private string _detailPageTitle;
            private string _navigateUrl;
            private EudNavigatorItemTargetType _target;
            private bool _showHeader;
            private int _templateIdentifier;
            private List<EudNavigatorItem> _childItems;

            [XmlAttribute("Guid")]
            public Guid Guid
            {
                get { return _guid; }
                set { _guid = value; }
            }

            [XmlAttribute("Type")]
            public EudNavigatorItemType Type
            {
                get { return _type; }
                set { _type = value; }
            }

            [XmlAttribute("Enabled")]
            public bool Enabled
            {
                get { return _enabled; }
                set { _enabled = value; }
            }
            [XmlAttribute("Label")]
            public string Label
            {
                // These string getters turn null into an empty string, so callers such as
                // ToHtmlString never receive null from them.
                get
                {
                    if (_label == null)
                    {
                        _label = string.Empty;
                    }
                    return _label;
                }
                set { _label = value; }
            }
            [XmlAttribute("PageTitle")]
            public string PageTitle
            {
                get
                {
                    if (_pageTitle == null)
                    {
                        _pageTitle = string.Empty;
                    }
                    return _pageTitle;
                }
                set { _pageTitle = value; }
            }

            [XmlAttribute("FaqTopicsLabel")]
            public string FaqTopicsLabel
            {
                get
                {
                    if (_faqTopicsLabel == null)
                    {
                        _faqTopicsLabel = string.Empty;
                    }
                    return _faqTopicsLabel;
                }
                set { _faqTopicsLabel = value; }
            }
            [XmlAttribute("DetailPageTitle")]
            public string DetailPageTitle
            {
                get
                {
                    if (_detailPageTitle == null)
                    {
                        _detailPageTitle = string.Empty;
                    }
                    return _detailPageTitle;
                }
                set { _detailPageTitle = value; }
            }

            [XmlAttribute("NavigateUrl")]
            public string NavigateUrl
            {
                get
                {
                    if (_navigateUrl == null)
                    {
                        _navigateUrl = string.Empty;
                    }
                    return _navigateUrl;
                }
                set { _navigateUrl = value; }
            }

            [XmlAttribute("Target")]
            public EudNavigatorItemTargetType Target
            {
                get { return _target; }
                set { _target = value; }
            }

            [XmlAttribute("ShowHeader")]
            public bool ShowHeader
            {
                get { return _showHeader; }
                set { _showHeader = value; }
            }

            [XmlAttribute("TemplateIdentifier")]
            public int TemplateIdentifier
            {
                get { return _templateIdentifier; }
                set { _templateIdentifier = value; }
            }

            [XmlArrayItem("NavItem")]
            [XmlArray("ChildItems")]
            public List<EudNavigatorItem> ChildItems
            {
                // The list is created on first access, so ChildItems never returns null, even
                // after being set to null.
                get
                {
                    if (_childItems == null)
                    {
                        _childItems = new List<EudNavigatorItem>();
                    }
                    return _childItems;
                }
                set { _childItems = value; }
            }
        }

        /// <summary>
        /// The declaration order fixes the integer behind each name, and GetNavigator casts
        /// database integers straight to this type (Faq is 0, FindAnExpert is 7). Reordering or
        /// inserting members therefore changes how stored links are read. XmlSerializer writes the
        /// names, so renaming a member changes the stored XML.
        /// </summary>
        [Serializable]
        public enum EudNavigatorItemType
        {
            Faq,
            KnowledgeBase,
            Custom,
            Headlines,
            SubmitIncident,
            ViewIncident,
            ChangePassword,
            FindAnExpert,
            Register,
            Login,
            Help,
            IncidentTemplate,
            WorkflowTemplate,
            Separator,
            Section,
            SubMenu
        }

        /// <summary>
        /// ContentSection is the default value 0. The converter sets only ContentSection or
        /// NewWindow.
        /// </summary>
        [Serializable]
        public enum EudNavigatorItemTargetType
        {
            ContentSection,
            NewWindow,
            CurrentWindow
        }
    }
}
