using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fenvolia.cSupport.DomainObjects
{
    /// <summary>
    /// Every property maps to an XML attribute or element by a fixed name, and these names form the
    /// stored format. Renaming one silently drops that value from previously saved menus. Enum
    /// values are written by member name, so renaming a type or target member also breaks stored
    /// XML.
    /// </summary>
    [Serializable]
    [XmlRoot("NavItem")]
    public class EudNavigatorItem 
    {
        /// <summary>
        /// The GUID is what EudNavigator.FindItem matches on. It is not generated here, so a new
        /// item keeps the default until one is assigned.
        /// </summary>
        private Guid _guid;
        private EudNavigatorItemType _type;
        /// <summary>
        /// Fields without initializers start false or zero. An attribute missing from stored XML
        /// leaves them at that default.
        /// </summary>
        private Boolean _enabled;
        private string _label;
        private string _pageTitle;
        private string _faqTopicsLabel;
        private string _detailPageTitle;
        private string _navigateUrl;
        private string _navigationIcon;
        private EudNavigatorItemTargetType _target;
        private Boolean _showHeader;
        private Int32 _templateIdentifier;
        private Boolean _feedbackEnabled = false;
        private Boolean _usefulnessEnabled = false;
        private Boolean _showFeedbackComments = false;
        private List<EudNavigatorItem> _childItems;

        /// <summary>
        /// Gets or sets the GUID.
        /// </summary>
        /// <value>The GUID.</value>
        [XmlAttribute("Guid")]
        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>The type.</value>
        [XmlAttribute("Type")]
        public EudNavigatorItemType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="EudNavigatorItem"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        [XmlAttribute("Enabled")]
        public Boolean Enabled
        {
            get { return _enabled; }
            set { _enabled = value; }
        }

        /// <summary>
        /// Gets or sets the label.
        /// </summary>
        /// <value>The label.</value>
        [XmlAttribute("Label")]
        public string Label
        {
            get 
            {
                // These string getters turn null into an empty string and store it, so callers
                // never see null. Because the serializer reads through the getter, the attribute
                // is written even when it is empty.
                if (_label == null)
                {
                    _label = String.Empty;
                }

                return _label;
            }
            set { _label = value; }
        }

        /// <summary>
        /// Gets or sets the page title.
        /// </summary>
        /// <value>The page title.</value>
        [XmlAttribute("PageTitle")]
        public string PageTitle
        {
            get
            {
                if (_pageTitle == null)
                {
                    _pageTitle = String.Empty;
                }

                return _pageTitle;
            }
            set { _pageTitle = value; }
        }

        /// <summary>
        /// Gets or sets the FAQ topics label.
        /// </summary>
        /// <value>The FAQ topics label.</value>
        [XmlAttribute("FaqTopicsLabel")]
        public string FaqTopicsLabel
        {
            get
            {
                if (_faqTopicsLabel == null)
                {
                    _faqTopicsLabel = String.Empty;
                }

                return _faqTopicsLabel;
            }
            set { _faqTopicsLabel = value; }
        }

        /// <summary>
        /// Gets or sets the detail page title.
        /// </summary>
        /// <value>The detail page title.</value>
        [XmlAttribute("DetailPageTitle")]
        public string DetailPageTitle
        {
            get
            {
                if (_detailPageTitle == null)
                {
                    _detailPageTitle = String.Empty;
                }

                return _detailPageTitle;
            }
            set { _detailPageTitle = value; }
        }

        /// <summary>
        /// Gets or sets the navigate URL.
        /// </summary>
        /// <value>The navigate URL.</value>
        [XmlAttribute("NavigateUrl")]
        public string NavigateUrl
        {
            get 
            {
                if (_navigateUrl == null)
                {
                    _navigateUrl = String.Empty;
                }
                return _navigateUrl; 
            }
            set { _navigateUrl = value; }
        }

        /// <summary>
        /// Gets or sets the navigation icon.
        /// </summary>
        /// <value>The navigation icon.</value>
        [XmlAttribute("NavigationIcon")]
        public string NavigationIcon
        {
            get 
            {
                if (_navigationIcon == null)
                {
                    _navigationIcon = String.Empty;
                }
                return _navigationIcon; 
            }
            set { _navigationIcon = value; }
        }

        /// <summary>
        /// Gets or sets the target.
        /// </summary>
        /// <value>The target.</value>
        [XmlAttribute("Target")]
        public EudNavigatorItemTargetType Target
        {
            get { return _target; }
            set { _target = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [show header].
        /// </summary>
        /// <value><c>true</c> if [show header]; otherwise, <c>false</c>.</value>
        [XmlAttribute("ShowHeader")]
        public Boolean ShowHeader
        {
            get { return _showHeader; }
            set { _showHeader = value; }
        }

        /// <summary>
        /// Gets or sets the template eid.
        /// </summary>
        /// <value>The template eid.</value>
        [XmlAttribute("TemplateIdentifier")]
        public Int32 TemplateIdentifier
        {
            // EudNavigator collects this only from template item types, and only when it is above
            // zero.
            get { return _templateIdentifier; }
            set { _templateIdentifier = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not users can leave article feedback.
        /// </summary>
        /// <value><c>true</c> if feedback enabled; otherwise, <c>false</c>.</value>
        [XmlAttribute("FeedbackEnabled")]
        public Boolean FeedbackEnabled
        {
            get { return _feedbackEnabled; }
            set { _feedbackEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not users can give feedback on article usefulness.
        /// </summary>
        /// <value><c>true</c> if usefulness feedback enabled; otherwise, <c>false</c>.</value>
        [XmlAttribute("UsefulnessEnabled")]
        public Boolean UsefulnessEnabled
        {
            get { return _usefulnessEnabled; }
            set { _usefulnessEnabled = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether or not users can supply comments when giving article usefulness feedback.
        /// </summary>
        /// <value><c>true</c> if comments are enabled; otherwise, <c>false</c>.</value>
        [XmlAttribute("ShowFeedbackComments")]
        public Boolean ShowFeedbackComments
        {
            get { return _showFeedbackComments; }
            set { _showFeedbackComments = value; }
        }

        /// <summary>
        /// Gets or sets the child items.
        /// </summary>
        /// <value>The child items.</value>
        [XmlArray("ChildItems")]
        [XmlArrayItem("NavItem")]
        public List<EudNavigatorItem> ChildItems
        {
            get
            {
                // The list is never null on read, so recursive walks can iterate without checks.
                // Assigning null just yields a fresh empty list on the next read.
                if (_childItems == null)
                {
                    _childItems = new List<EudNavigatorItem>();
                }

                return _childItems;
            }
            set { _childItems = value; }
        }
    }
}
