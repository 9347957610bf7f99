using System;
using System.Web.Services;
using System.Xml.Serialization;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.WebServices;
using Fenvolia.Globalization;
using cWs = Fenvolia.cSupport.WebServices.Entities.Collections;

namespace Fenvolia.cSupport.DomainObjects
{
    /// <summary>
    /// Summary description for EUDFeatures.
	/// </summary>
	public class EUDFeatures : EntityBase
	{
        #region Internals

        /// <summary>
        /// These fields are internal, so code elsewhere in this assembly can read and set them
        /// directly without going through the properties below. Every flag starts false and every
        /// string starts empty rather than null.
        /// </summary>
        internal bool enableBanner = false;
        internal string bannerUrl = String.Empty;
        internal string contentURL = String.Empty;
        /// <summary>
        /// This field has no initializer, so the method stays at the zero member of
        /// EudAuthenticationType until it is assigned.
        /// </summary>
        internal EudAuthenticationType _authenticationMethod;
        internal string _homePageTitle  = String.Empty;
        internal string _homePageContent = String.Empty;
        internal bool _showHomePageHeadlines = false;
        internal bool _showHomePageFAQs = false;
        internal bool _showHomePageProblems = false;
        internal bool _showHomePageKnownIssues = false;
        internal bool showForgotPasswordLink = false;
        /// <summary>
        /// Both of these start at zero until assigned. ForgotPasswordEmailExpiration is a count of
        /// hours.
        /// </summary>
        internal int forgotLoginTemplateID;
        internal int forgotPasswordEmailExpiration;
        internal bool showRegisterLink = false;

        #endregion

        // members
        private String _url = String.Empty;
        private String _theme = String.Empty;
        private String _defaultAuthenticationPageTitle = String.Empty;
        private String _defaultForgotPasswordPageTitle = String.Empty;
        private String _defaultRegisterPageTitle = String.Empty;
        private String _homePageFaqsLabel = String.Empty;
        private String _homePageFaqsTopicsLabel = String.Empty;
        private String _homePageFaqsDetailPageTitle = String.Empty;
        private String _homePageHeadlinesLabel = String.Empty;
        private String _homePageHeadlinesDetailPageTitle = String.Empty;
        private String _homePageProblemsLabel = String.Empty;
        private String _homePageProblemsDetailPageTitle = String.Empty;
        private String _homePageKnownIssuesLabel = String.Empty;
        private String _homePageKnownIssuesDetailPageTitle = String.Empty;
        private Boolean _disableConfigurationSessionCache = false;
        private Boolean _enableGroupPermissions = false;
        /// <summary>
        /// Unlike the members around it, this has no initializer. GroupsWithAccessToEUD creates it
        /// on first read.
        /// </summary>
        private GroupCollection _authorizedGroups;
        private Boolean _enableKnowledgeFeedback = false;
        private Boolean _enableKnowledgeUsefulness = false;
        private Boolean _knowledeUsefulnessShowComments = false;
        private String _knowledgeUsefulnessQuestion = String.Empty;
        private String _knowledgeUsefulnessCommentsLabel = String.Empty;

        // Service Portal State 
        internal EudNavigationLayout _navigationLayout;
        /// <summary>
        /// This collection has no initializer, because HomePageComponents creates it on first read.
        /// _navigationLayout starts as the zero value of EudNavigationLayout.
        /// </summary>
        internal EudPortalComponentCollection _homePageComponents;
        internal bool _enableHomePageComponentReposition = false;
        internal string _homePageComponentLayout = string.Empty;
        internal bool enableProblem = false;
        internal bool enableChange = false;
        internal bool enablePurchasing = false;
        internal bool enableServiceContract = false;
        internal bool enableServiceCatalog = false;
        internal bool enableConfigurationItem = false;
        internal bool enableMultiLevelCompanies = false;
        internal bool searchBarEnabled = false;
        internal bool enableCategories = false;

        /// <summary>
		/// Gets / sets whether the banner should be enabled or not.
		/// </summary>
        public bool EnableBanner
        {
            get { return enableBanner; }
            set { enableBanner = value; }
        }

        /// <summary>
        /// Gets / sets the URL for the banner.
        /// </summary>
        public String BannerUrl
        {
            get { return bannerUrl; }
            set { bannerUrl = value; }
        }

        /// <summary>
        /// Gets / sets the URL for all the Content of the EUD.
        /// </summary>
        public String ContentURL
        {
            get { return contentURL; }
            set { contentURL = value; }
        }

        /// <summary>
        /// Gets/sets the EUD authentication method.
        /// </summary>
        public EudAuthenticationType AuthenticationMethod
        {
            get { return _authenticationMethod; }
            set { _authenticationMethod = value; }
        }

        /// <summary>
        /// Gets/sets the title for the EUD home page.
        /// </summary>
        public String HomePageTitle
        {
            get { return _homePageTitle; }
            set { _homePageTitle = value; }
        }

        /// <summary>
        /// Gets/sets the content of the EUD home page.
        /// </summary>
        public String HomePageContent
        {
            get { return _homePageContent; }
            set { _homePageContent = value; }
        }

        /// <summary>
        /// Gets/sets the flag to show the register link.
        /// </summary>
        public bool ShowRegisterLink
        {
            get { return showRegisterLink; }
            set { showRegisterLink = value; }
        }

        /// <summary>
        /// Gets/sets the flag to show the forgot password link.
        /// </summary>
        public bool ShowForgotPasswordLink
        {
            get { return showForgotPasswordLink; }
            set { showForgotPasswordLink = value; }
        }

        /// <summary>
        /// Gets/sets the notification template for logins.
        /// </summary>
        public int ForgotLoginTemplateID
        {
            get { return forgotLoginTemplateID; }
            set { forgotLoginTemplateID = value; }
        }

        /// <summary>
        /// Gets/sets the span of hours the forgot password e-mail link should be good.
        /// </summary>
        public int ForgotPasswordEmailExpiration
        {
            get { return forgotPasswordEmailExpiration; }
            set { forgotPasswordEmailExpiration = value; }
        }

        /// <summary>
        /// Gets/sets the URL for the end user to point to.
        /// </summary>
        public String URL
        {
            get { return _url; }
            // The value must not be null, because Trim is called on it. Whitespace is removed
            // before the slash, so "/eud/ " still loses its slash. TrimEnd strips every trailing
            // slash, so "/eud//" also becomes "/eud".
            set
            {
                // Trim the white space from both ends of the string.
                value = value.Trim();

                // Trim off the ending slash.
                value = value.TrimEnd(new char[] { '/' });

                // The stored URL never ends in whitespace or a slash, so a path that begins with a
                // slash can be appended without doubling the separator.
                _url = value;
            }
        }

        /// <summary>
        /// Gets/Sets the theme used for the end user desktop
        /// </summary>
        public String Theme
        {
            get { return _theme; }
            set { _theme = value; }
        }

        /// <summary>
        /// Gets/sets the title for the end user desktop authentication page.
        /// </summary>
        public String DefaultAuthenticationPageTitle
        {
            get { return _defaultAuthenticationPageTitle; }
            set { _defaultAuthenticationPageTitle = value; }
        }

        /// <summary>
        /// Gets/sets the title for the end user desktop forgot password page.
        /// </summary>
        public String DefaultForgotPasswordPageTitle
        {
            get { return _defaultForgotPasswordPageTitle; }
            set { _defaultForgotPasswordPageTitle = value; }
        }

        /// <summary>
        /// Gets/sets the title for the end user desktop register page.
        /// </summary>
        public String DefaultRegisterPageTitle
        {
            get { return _defaultRegisterPageTitle; }
            set { _defaultRegisterPageTitle = value; }
        }
        
        /// <summary>
        /// Gets/sets the flag for disabling, or enabling, the user session cache.
        /// </summary>
        public Boolean DisableConfigurationSessionCache
        {
            get { return _disableConfigurationSessionCache; }
            set { _disableConfigurationSessionCache = value; }
        }

        /// <summary>
        /// Gets/sets if EUD users must have rights to specific groups to access the EUD.
        /// </summary>
        public Boolean EnableGroupPermissions
        {
           get { return _enableGroupPermissions; }
           set { _enableGroupPermissions = value; }
        }
        
        /// <summary>
        /// Gets a collection of <see cref="Group"/> objects authorized for EUD access
        /// </summary>
        [XmlIgnore]
        public GroupCollection GroupsWithAccessToEUD
        {
            get 
            { 
                // The collection is created lazily, so this getter never returns null, even after
                // null has been assigned. XmlIgnore keeps the groups out of the serialized
                // features.
                if(this._authorizedGroups == null)
                {
                    this._authorizedGroups = new GroupCollection();
                }
                return _authorizedGroups; 
            }
            set { _authorizedGroups = value; }
        }
       
        /// <summary>
        /// Gets/sets the flag that enables users to leave feedback on Knowledge Base articles.
        /// </summary>
        public Boolean EnableKnowledgeFeedback
        {
            get { return _enableKnowledgeFeedback; }
            set { _enableKnowledgeFeedback = value; }
        }

        /// <summary>
        /// Gets/sets the flag that enables user feedback on the usefulness of Knowledge Base articles.
        /// </summary>
        public Boolean EnableKnowledgeUsefulness
        {
            get { return _enableKnowledgeUsefulness; }
            set { _enableKnowledgeUsefulness = value; }
        }

        /// <summary>
        /// Gets/sets the flag that enables user comments on Knowledge Base article usefulness.
        /// </summary>
        public Boolean EnableKnowledgeUsefulnessComments
        {
            get { return _knowledeUsefulnessShowComments; }
            set { _knowledeUsefulnessShowComments = value; }
        }

        /// <summary>
        /// Gets/sets the usefulness question that asks if the Knowledge Base article was useful.
        /// </summary>
        public String KnowledgeUsefulnessQuestion
        {
            get { return _knowledgeUsefulnessQuestion; }
            set { _knowledgeUsefulnessQuestion = value; }
        }

        /// <summary>
        /// Gets/sets the label for the comments box, if allowed.
        /// </summary>
        public String KnowledgeUsefulnessCommentsLabel
        {
            get { return _knowledgeUsefulnessCommentsLabel; }
            set { _knowledgeUsefulnessCommentsLabel = value; }
        }

        /// <summary>
        /// Gets/sets whether or not to enable the problem record feature for the End User Desktop
        /// </summary>
        public bool EnableProblem
        {
            get { return enableProblem; }
            set { enableProblem = value; }
        }

        public bool EnableChange
        {
            get { return enableChange; }
            set { enableChange = value; }
        }

        /// <summary>
        /// Gets/sets whether or not to enable categories for the End User Desktop
        /// </summary>
        public bool EnableCategories
        {
            get { return enableCategories; }
            set { enableCategories = value; }
        }

        public bool EnablePurchasing
        {
            get { return enablePurchasing; }
            set { enablePurchasing = value; }
        }

        public bool EnableServiceContract 
        {
            get { return enableServiceContract; }
            set { enableServiceContract = value; }
        }

        public bool EnableServiceCatalog
        {
            get { return enableServiceCatalog; }
            set { enableServiceCatalog = value; }
        }

        public bool EnableConfigurationItem
        {
            get { return enableConfigurationItem; }
            set { enableConfigurationItem = value; }
        }

        public bool EnableMultiLevelCompanies 
        {
            get { return enableMultiLevelCompanies; }
            set { enableMultiLevelCompanies = value; }
        }

        public bool EnableSearchBar
        { 
            get { return searchBarEnabled; }
            set { searchBarEnabled = value; }
        }


        /// <summary>
        /// Gets/sets the homepage navigation layout
        /// </summary>
        public EudNavigationLayout NavigationLayout
        {
            get { return _navigationLayout; }
            set { _navigationLayout = value; }
        }

        /// <summary>
        /// Gets/sets the type of layout used for the homepage components
        /// </summary>
        public String HomePageComponentLayout
        {
            get { return _homePageComponentLayout; }
            set { _homePageComponentLayout = value;  }
        }

        /// <summary>
        /// Gets/sets whether or not end users can reorder/hide/show homepage components
        /// </summary>
        public bool EnableHomePageComponentReposition
        {
            get { return _enableHomePageComponentReposition; }
            set { _enableHomePageComponentReposition = value; }
        }


        /// <summary>
        /// This field is declared beside its property rather than with the other fields. It is
        /// still internal and starts false.
        /// </summary>
        internal bool _enableIncidentPrioritySelect;
        /// <summary>
        /// Gets/sets whether or not end users can set incident priority
        /// </summary>
        public bool EnableIncidentPrioritySelect
        {
            get { return _enableIncidentPrioritySelect; }
            set { _enableIncidentPrioritySelect = value; }
        }

        internal bool _enableChangePrioritySelect;
        /// <summary>
        /// Gets/sets whether or not end users can set change priority
        /// </summary>
        public bool EnableChangePrioritySelect
        {
            get { return _enableChangePrioritySelect; }
            set { _enableChangePrioritySelect = value; }
        }

        /// <summary>
        /// This flag starts false. Like the other internal state, it can be assigned without the
        /// setter.
        /// </summary>
        internal bool isFullServiceDeskLicense;
        /// <summary>
        /// Gets/Sets whether or not this installation has a full service desk license
        /// </summary>
        public bool IsFullServiceDeskLicense
        {
            get { return isFullServiceDeskLicense; }
            set { isFullServiceDeskLicense = value; }
        }

        /// <summary>
        /// Gets a collection of all the possible home page components for a company/ even user group.
        /// </summary>
        [XmlIgnore]
        public EudPortalComponentCollection HomePageComponents
        {
            get
            {
                // The collection is created lazily, so the getter never returns null. XmlIgnore
                // leaves these components out of the serialized features. HomePageComponentsForEud
                // depends on this non-null result.
                if (_homePageComponents == null)
                {
                    _homePageComponents = new EudPortalComponentCollection();
                }

                return _homePageComponents;
            } 
            set { _homePageComponents = value; }
        }

        /// <summary>
        /// Gets only the EudPortalComponents to be used in the eud. 
        /// </summary>
        public cWs.EudPortalComponentCollection HomePageComponentsForEud
        {
            get
            {
                // A new collection is built on every read, so adding to or removing from the
                // result never changes HomePageComponents.
                cWs.EudPortalComponentCollection components = new cWs.EudPortalComponentCollection();

                foreach (EudPortalComponent component in this.HomePageComponents)
                {
                    // Each component is converted to the web-service entity type by an explicit
                    // cast. If one cannot be converted, the exception propagates and no partial
                    // collection is returned.
                    components.Add((Fenvolia.cSupport.WebServices.Entities.EudPortalComponent)component);
                }

                return components;
            }
        }
    }
}
