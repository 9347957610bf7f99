/*
 * Records which parts of a SupportRepresentative to load: twenty-nine scalar flags and seven
 * nested spans for related objects, two of them of this same representative type. Every part
 * starts null and is built by its getter on first read, with this span passed as parent. The copy
 * constructor, Merge and LoadAllProperties set Load flags, and Merge also hands states across.
 * LoadProperties and IsBaseDirty report whether any part is loaded or dirty. Because all of these
 * reach parts through their getters, calling any of them fills in the parts it touches.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /// <summary>
    /// LoadSpan for the SupportRepresentative object.
    /// NOTE : This is generated. Any changes you make to this file will be overwritten when code is generated.
    /// </summary>
    public abstract class SupportRepresentativeLoadSpanBase : LoadSpanBase
    {
        /// <summary>
        /// Scalar flags, one per loadable value; each stays null until its getter is first read, so
        /// a span nobody has touched holds no property objects.
        /// </summary>
        private LoadSpanProperty guid;
        private LoadSpanProperty firstName;
        private LoadSpanProperty lastName;
        private LoadSpanProperty emailAddress;
        private LoadSpanProperty login;
        private LoadSpanProperty password;
        private LoadSpanProperty pagerAddress;
        private LoadSpanProperty homeView;
        private LoadSpanProperty pendingDeletion;
        private LoadSpanProperty showConfigurationWizard;
        private LoadSpanProperty isAdministrator;
        private LoadSpanProperty isAvailableForRouting;
        private LoadSpanProperty isKnowledgeApprover;
        private LoadSpanProperty allowIncidentDataOverride;
        private LoadSpanProperty allowApproverOverride;
        private LoadSpanProperty enableTab;
        private LoadSpanProperty viewPageSize;
        private LoadSpanProperty phone;
        private LoadSpanProperty isVendor;
        private LoadSpanProperty showConfigTab;
        private LoadSpanProperty useSilverlightCharts;
        private LoadSpanProperty allowMobileAccess;
        private LoadSpanProperty enableMobileStyles;
        private LoadSpanProperty mobileCustomFieldCount;
        private LoadSpanProperty showReportsTab;
        private LoadSpanProperty timeZoneKey;
        private LoadSpanProperty desktopCreateToolbarSettings;
        private LoadSpanProperty toolbarMode;
        private LoadSpanProperty desktopCreateToolbarLocation;
        /// <summary>
        /// Nested spans for related objects; like the flags, each is built on first read, except
        /// that the copy constructor fills one directly when the source's matching span is loaded.
        /// </summary>
        private NewDashboardLoadSpan defaultDashboard;
        /// <summary>
        /// Both notification spans have the same type as this span, so building them on access
        /// rather than in the constructor keeps construction from nesting without end.
        /// </summary>
        private SupportRepresentativeLoadSpan firstRepToNotify;
        private SupportRepresentativeLoadSpan secondRepToNotify;
        private LocationLoadSpan location;
        private GroupLoadSpan defaultGroup;
        private ConfigurationItemLoadSpan associatedConfigurationItem;
        private UserAvatarImageLoadSpan avatarImage;

        /// <summary>
        /// Deep-copies the load plan. this(false, null) gives a span with no parent, then every
        /// scalar flag is copied, and each nested span is cloned through its own copy constructor
        /// only when the source marks it loaded. Nested spans that are not cloned stay null and are
        /// built fresh if read later, so no nested span object is shared with the source.
        /// </summary>
        protected SupportRepresentativeLoadSpanBase(SupportRepresentativeLoadSpanBase loadSpan)
            : this(false, null)
        {
            // Copies the span-level flag held by the base class before the per-property flags.
            Load = loadSpan.Load;
            Guid.Load = loadSpan.Guid.Load;
            FirstName.Load = loadSpan.FirstName.Load;
            LastName.Load = loadSpan.LastName.Load;
            EmailAddress.Load = loadSpan.EmailAddress.Load;
            Login.Load = loadSpan.Login.Load;
            Password.Load = loadSpan.Password.Load;
            PagerAddress.Load = loadSpan.PagerAddress.Load;
            HomeView.Load = loadSpan.HomeView.Load;
            PendingDeletion.Load = loadSpan.PendingDeletion.Load;
            ShowConfigurationWizard.Load = loadSpan.ShowConfigurationWizard.Load;
            IsAdministrator.Load = loadSpan.IsAdministrator.Load;
            IsAvailableForRouting.Load = loadSpan.IsAvailableForRouting.Load;
            IsKnowledgeApprover.Load = loadSpan.IsKnowledgeApprover.Load;
            AllowIncidentDataOverride.Load = loadSpan.AllowIncidentDataOverride.Load;
            AllowApproverOverride.Load = loadSpan.AllowApproverOverride.Load;
            EnableTab.Load = loadSpan.EnableTab.Load;
            ViewPageSize.Load = loadSpan.ViewPageSize.Load;
            Phone.Load = loadSpan.Phone.Load;
            IsVendor.Load = loadSpan.IsVendor.Load;
            ShowConfigTab.Load = loadSpan.ShowConfigTab.Load;
            UseSilverlightCharts.Load = loadSpan.UseSilverlightCharts.Load;
            AllowMobileAccess.Load = loadSpan.AllowMobileAccess.Load;
            EnableMobileStyles.Load = loadSpan.EnableMobileStyles.Load;
            MobileCustomFieldCount.Load = loadSpan.MobileCustomFieldCount.Load;
            ShowReportsTab.Load = loadSpan.ShowReportsTab.Load;
            TimeZoneKey.Load = loadSpan.TimeZoneKey.Load;
            DesktopCreateToolbarSettings.Load = loadSpan.DesktopCreateToolbarSettings.Load;
            // The this qualifier changes nothing here; it reads the same ToolbarMode getter as the
            // lines around it.
            this.ToolbarMode.Load = loadSpan.ToolbarMode.Load;
            DesktopCreateToolbarLocation.Load = loadSpan.DesktopCreateToolbarLocation.Load;
            // Reading loadSpan's nested getters builds any span the source lacked, so copying can
            // also add objects to the source.
            if (loadSpan.DefaultDashboard.Load)
                this.defaultDashboard = new NewDashboardLoadSpan(loadSpan.DefaultDashboard);
            // Both notification spans are cloned only when loaded, and that check is what bounds
            // how far copying follows representatives that point to other representatives.
            if (loadSpan.FirstRepToNotify.Load)
                this.firstRepToNotify = new SupportRepresentativeLoadSpan(loadSpan.FirstRepToNotify);
            if (loadSpan.SecondRepToNotify.Load)
                this.secondRepToNotify = new SupportRepresentativeLoadSpan(loadSpan.SecondRepToNotify);
            if (loadSpan.Location.Load)
                this.location = new LocationLoadSpan(loadSpan.Location);
            if (loadSpan.DefaultGroup.Load)
                this.defaultGroup = new GroupLoadSpan(loadSpan.DefaultGroup);
            if (loadSpan.AssociatedConfigurationItem.Load)
                this.associatedConfigurationItem = new ConfigurationItemLoadSpan(loadSpan.AssociatedConfigurationItem);
            if (loadSpan.AvatarImage.Load)
                this.avatarImage = new UserAvatarImageLoadSpan(loadSpan.AvatarImage);
        }

        /// <summary>
        /// Forwards both arguments to LoadSpanBase. Nested getters call it with false and this span
        /// as instantiatingLoadSpan, so each child is given its parent, while the copy constructor
        /// passes null.
        /// </summary>
        protected SupportRepresentativeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Built on first read with this span as owner. The copy constructor, LoadProperties,
        /// IsBaseDirty, Merge and LoadAllProperties all read it, so any of them creates it; the
        /// other scalar getters below follow the same pattern.
        /// </summary>
        public LoadSpanProperty Guid
        {
            get
            {
                if (guid == null)
                    guid = new LoadSpanProperty(this);
                return guid;
            }
        }

        public LoadSpanProperty FirstName
        {
            get
            {
                if (firstName == null)
                    firstName = new LoadSpanProperty(this);
                return firstName;
            }
        }

        public LoadSpanProperty LastName
        {
            get
            {
                if (lastName == null)
                    lastName = new LoadSpanProperty(this);
                return lastName;
            }
        }

        public LoadSpanProperty EmailAddress
        {
            get
            {
                if (emailAddress == null)
                    emailAddress = new LoadSpanProperty(this);
                return emailAddress;
            }
        }

        public LoadSpanProperty Login
        {
            get
            {
                if (login == null)
                    login = new LoadSpanProperty(this);
                return login;
            }
        }

        public LoadSpanProperty Password
        {
            get
            {
                if (password == null)
                    password = new LoadSpanProperty(this);
                return password;
            }
        }

        public LoadSpanProperty PagerAddress
        {
            get
            {
                if (pagerAddress == null)
                    pagerAddress = new LoadSpanProperty(this);
                return pagerAddress;
            }
        }

        public LoadSpanProperty HomeView
        {
            get
            {
                if (homeView == null)
                    homeView = new LoadSpanProperty(this);
                return homeView;
            }
        }

        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (pendingDeletion == null)
                    pendingDeletion = new LoadSpanProperty(this);
                return pendingDeletion;
            }
        }

        public LoadSpanProperty ShowConfigurationWizard
        {
            get
            {
                if (showConfigurationWizard == null)
                    showConfigurationWizard = new LoadSpanProperty(this);
                return showConfigurationWizard;
            }
        }

        public LoadSpanProperty IsAdministrator
        {
            get
            {
                if (isAdministrator == null)
                    isAdministrator = new LoadSpanProperty(this);
                return isAdministrator;
            }
        }

        public LoadSpanProperty IsAvailableForRouting
        {
            get
            {
                if (isAvailableForRouting == null)
                    isAvailableForRouting = new LoadSpanProperty(this);
                return isAvailableForRouting;
            }
        }

        public LoadSpanProperty IsKnowledgeApprover
        {
            get
            {
                if (isKnowledgeApprover == null)
                    isKnowledgeApprover = new LoadSpanProperty(this);
                return isKnowledgeApprover;
            }
        }

        public LoadSpanProperty AllowIncidentDataOverride
        {
            get
            {
                if (allowIncidentDataOverride == null)
                    allowIncidentDataOverride = new LoadSpanProperty(this);
                return allowIncidentDataOverride;
            }
        }

        public LoadSpanProperty AllowApproverOverride
        {
            get
            {
                if (allowApproverOverride == null)
                    allowApproverOverride = new LoadSpanProperty(this);
                return allowApproverOverride;
            }
        }

        public LoadSpanProperty EnableTab
        {
            get
            {
                if (enableTab == null)
                    enableTab = new LoadSpanProperty(this);
                return enableTab;
            }
        }

        public LoadSpanProperty ViewPageSize
        {
            get
            {
                if (viewPageSize == null)
                    viewPageSize = new LoadSpanProperty(this);
                return viewPageSize;
            }
        }

        public LoadSpanProperty Phone
        {
            get
            {
                if (phone == null)
                    phone = new LoadSpanProperty(this);
                return phone;
            }
        }

        public LoadSpanProperty IsVendor
        {
            get
            {
                if (isVendor == null)
                    isVendor = new LoadSpanProperty(this);
                return isVendor;
            }
        }

        public LoadSpanProperty ShowConfigTab
        {
            get
            {
                if (showConfigTab == null)
                    showConfigTab = new LoadSpanProperty(this);
                return showConfigTab;
            }
        }

        public LoadSpanProperty UseSilverlightCharts
        {
            get
            {
                if (useSilverlightCharts == null)
                    useSilverlightCharts = new LoadSpanProperty(this);
                return useSilverlightCharts;
            }
        }

        public LoadSpanProperty AllowMobileAccess
        {
            get
            {
                if (allowMobileAccess == null)
                    allowMobileAccess = new LoadSpanProperty(this);
                return allowMobileAccess;
            }
        }

        public LoadSpanProperty EnableMobileStyles
        {
            get
            {
                if (enableMobileStyles == null)
                    enableMobileStyles = new LoadSpanProperty(this);
                return enableMobileStyles;
            }
        }

        public LoadSpanProperty MobileCustomFieldCount
        {
            get
            {
                if (mobileCustomFieldCount == null)
                    mobileCustomFieldCount = new LoadSpanProperty(this);
                return mobileCustomFieldCount;
            }
        }

        public LoadSpanProperty ShowReportsTab
        {
            get
            {
                if (showReportsTab == null)
                    showReportsTab = new LoadSpanProperty(this);
                return showReportsTab;
            }
        }

        public LoadSpanProperty TimeZoneKey
        {
            get
            {
                if (timeZoneKey == null)
                    timeZoneKey = new LoadSpanProperty(this);
                return timeZoneKey;
            }
        }

        public LoadSpanProperty DesktopCreateToolbarSettings
        {
            get
            {
                if (desktopCreateToolbarSettings == null)
                    desktopCreateToolbarSettings = new LoadSpanProperty(this);
                return desktopCreateToolbarSettings;
            }
        }

        public LoadSpanProperty ToolbarMode
        {
            get
            {
                if (toolbarMode == null)
                    toolbarMode = new LoadSpanProperty(this);
                return toolbarMode;
            }
        }

        public LoadSpanProperty DesktopCreateToolbarLocation
        {
            get
            {
                if (desktopCreateToolbarLocation == null)
                    desktopCreateToolbarLocation = new LoadSpanProperty(this);
                return desktopCreateToolbarLocation;
            }
        }

        /// <summary>
        /// The property is named DefaultDashboard but holds a NewDashboardLoadSpan, and the copy
        /// constructor clones it through that type.
        /// </summary>
        public NewDashboardLoadSpan DefaultDashboard
        {
            get
            {
                if (defaultDashboard == null)
                    defaultDashboard = new NewDashboardLoadSpan(false, this);
                return defaultDashboard;
            }
        }

        /// <summary>
        /// Read by the same five members as the scalar flags, so each of them can create a nested
        /// representative span here, and the same goes for SecondRepToNotify.
        /// </summary>
        public SupportRepresentativeLoadSpan FirstRepToNotify
        {
            get
            {
                if (firstRepToNotify == null)
                    firstRepToNotify = new SupportRepresentativeLoadSpan(false, this);
                return firstRepToNotify;
            }
        }

        public SupportRepresentativeLoadSpan SecondRepToNotify
        {
            get
            {
                if (secondRepToNotify == null)
                    secondRepToNotify = new SupportRepresentativeLoadSpan(false, this);
                return secondRepToNotify;
            }
        }

        public LocationLoadSpan Location
        {
            get
            {
                if (location == null)
                    location = new LocationLoadSpan(false, this);
                return location;
            }
        }

        public GroupLoadSpan DefaultGroup
        {
            get
            {
                if (defaultGroup == null)
                    defaultGroup = new GroupLoadSpan(false, this);
                return defaultGroup;
            }
        }

        public ConfigurationItemLoadSpan AssociatedConfigurationItem
        {
            get
            {
                if (associatedConfigurationItem == null)
                    associatedConfigurationItem = new ConfigurationItemLoadSpan(false, this);
                return associatedConfigurationItem;
            }
        }

        /// <summary>
        /// Last nested span. Every member of this class lists parts in the same order, which
        /// decides which getters run before an || chain stops early.
        /// </summary>
        public UserAvatarImageLoadSpan AvatarImage
        {
            get
            {
                if (avatarImage == null)
                    avatarImage = new UserAvatarImageLoadSpan(false, this);
                return avatarImage;
            }
        }

        /// <summary>
        /// True when any scalar or nested span has Load set. The || chain stops at the first true,
        /// so only the getters before it run. With nothing loaded it reads all thirty-six parts and
        /// creates every missing one, including both notification spans. It looks only at each
        /// nested span's own flag, not the flags inside it. Being virtual, it can be overridden by
        /// a derived span.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Guid.Load ||
                       this.FirstName.Load ||
                       this.LastName.Load ||
                       this.EmailAddress.Load ||
                       this.Login.Load ||
                       this.Password.Load ||
                       this.PagerAddress.Load ||
                       this.HomeView.Load ||
                       this.PendingDeletion.Load ||
                       this.ShowConfigurationWizard.Load ||
                       this.IsAdministrator.Load ||
                       this.IsAvailableForRouting.Load ||
                       this.IsKnowledgeApprover.Load ||
                       this.AllowIncidentDataOverride.Load ||
                       this.AllowApproverOverride.Load ||
                       this.EnableTab.Load ||
                       this.ViewPageSize.Load ||
                       this.Phone.Load ||
                       this.IsVendor.Load ||
                       this.ShowConfigTab.Load ||
                       this.UseSilverlightCharts.Load ||
                       this.AllowMobileAccess.Load ||
                       this.EnableMobileStyles.Load ||
                       this.MobileCustomFieldCount.Load ||
                       this.ShowReportsTab.Load ||
                       this.TimeZoneKey.Load ||
                       this.DesktopCreateToolbarSettings.Load ||
                       this.ToolbarMode.Load ||
                       this.DesktopCreateToolbarLocation.Load ||
                       this.DefaultDashboard.Load ||
                       this.FirstRepToNotify.Load ||
                       this.SecondRepToNotify.Load ||
                       this.Location.Load ||
                       this.DefaultGroup.Load ||
                       this.AssociatedConfigurationItem.Load ||
                       this.AvatarImage.Load;
            }
        }

        /// <summary>
        /// True when any part's State equals LoadSpanState.Dirty. Like LoadProperties it stops at
        /// the first match: with Guid dirty only Guid is read, while with no part dirty every
        /// missing part gets built. Nested spans are checked by their own State only. Unlike
        /// LoadProperties, it is not virtual.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.Guid.State.Equals(LoadSpanState.Dirty) ||
                       this.FirstName.State.Equals(LoadSpanState.Dirty) ||
                       this.LastName.State.Equals(LoadSpanState.Dirty) ||
                       this.EmailAddress.State.Equals(LoadSpanState.Dirty) ||
                       this.Login.State.Equals(LoadSpanState.Dirty) ||
                       this.Password.State.Equals(LoadSpanState.Dirty) ||
                       this.PagerAddress.State.Equals(LoadSpanState.Dirty) ||
                       this.HomeView.State.Equals(LoadSpanState.Dirty) ||
                       this.PendingDeletion.State.Equals(LoadSpanState.Dirty) ||
                       this.ShowConfigurationWizard.State.Equals(LoadSpanState.Dirty) ||
                       this.IsAdministrator.State.Equals(LoadSpanState.Dirty) ||
                       this.IsAvailableForRouting.State.Equals(LoadSpanState.Dirty) ||
                       this.IsKnowledgeApprover.State.Equals(LoadSpanState.Dirty) ||
                       this.AllowIncidentDataOverride.State.Equals(LoadSpanState.Dirty) ||
                       this.AllowApproverOverride.State.Equals(LoadSpanState.Dirty) ||
                       this.EnableTab.State.Equals(LoadSpanState.Dirty) ||
                       this.ViewPageSize.State.Equals(LoadSpanState.Dirty) ||
                       this.Phone.State.Equals(LoadSpanState.Dirty) ||
                       this.IsVendor.State.Equals(LoadSpanState.Dirty) ||
                       this.ShowConfigTab.State.Equals(LoadSpanState.Dirty) ||
                       this.UseSilverlightCharts.State.Equals(LoadSpanState.Dirty) ||
                       this.AllowMobileAccess.State.Equals(LoadSpanState.Dirty) ||
                       this.EnableMobileStyles.State.Equals(LoadSpanState.Dirty) ||
                       this.MobileCustomFieldCount.State.Equals(LoadSpanState.Dirty) ||
                       this.ShowReportsTab.State.Equals(LoadSpanState.Dirty) ||
                       this.TimeZoneKey.State.Equals(LoadSpanState.Dirty) ||
                       this.DesktopCreateToolbarSettings.State.Equals(LoadSpanState.Dirty) ||
                       this.ToolbarMode.State.Equals(LoadSpanState.Dirty) ||
                       this.DesktopCreateToolbarLocation.State.Equals(LoadSpanState.Dirty) ||
                       this.DefaultDashboard.State.Equals(LoadSpanState.Dirty) ||
                       this.FirstRepToNotify.State.Equals(LoadSpanState.Dirty) ||
                       this.SecondRepToNotify.State.Equals(LoadSpanState.Dirty) ||
                       this.Location.State.Equals(LoadSpanState.Dirty) ||
                       this.DefaultGroup.State.Equals(LoadSpanState.Dirty) ||
                       this.AssociatedConfigurationItem.State.Equals(LoadSpanState.Dirty) ||
                       this.AvatarImage.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Folds loadSpan's plan into this one in three passes. Scalar flags are OR-ed, nested
        /// spans loaded in loadSpan are merged recursively, and then every part takes loadSpan's
        /// state. Missing parts are built by their getters on both sides, so merging can add
        /// objects here and on loadSpan.
        /// </summary>
        internal virtual void Merge(SupportRepresentativeLoadSpan loadSpan)
        {
            // OR-ing means a merge can add a flag but never remove one: false with true gives
            // true, and true with false stays true.
            this.Guid.Load = this.Guid.Load || loadSpan.Guid.Load;
            this.FirstName.Load = this.FirstName.Load || loadSpan.FirstName.Load;
            this.LastName.Load = this.LastName.Load || loadSpan.LastName.Load;
            this.EmailAddress.Load = this.EmailAddress.Load || loadSpan.EmailAddress.Load;
            this.Login.Load = this.Login.Load || loadSpan.Login.Load;
            this.Password.Load = this.Password.Load || loadSpan.Password.Load;
            this.PagerAddress.Load = this.PagerAddress.Load || loadSpan.PagerAddress.Load;
            this.HomeView.Load = this.HomeView.Load || loadSpan.HomeView.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.ShowConfigurationWizard.Load = this.ShowConfigurationWizard.Load || loadSpan.ShowConfigurationWizard.Load;
            this.IsAdministrator.Load = this.IsAdministrator.Load || loadSpan.IsAdministrator.Load;
            this.IsAvailableForRouting.Load = this.IsAvailableForRouting.Load || loadSpan.IsAvailableForRouting.Load;
            this.IsKnowledgeApprover.Load = this.IsKnowledgeApprover.Load || loadSpan.IsKnowledgeApprover.Load;
            this.AllowIncidentDataOverride.Load = this.AllowIncidentDataOverride.Load || loadSpan.AllowIncidentDataOverride.Load;
            this.AllowApproverOverride.Load = this.AllowApproverOverride.Load || loadSpan.AllowApproverOverride.Load;
            this.EnableTab.Load = this.EnableTab.Load || loadSpan.EnableTab.Load;
            this.ViewPageSize.Load = this.ViewPageSize.Load || loadSpan.ViewPageSize.Load;
            this.Phone.Load = this.Phone.Load || loadSpan.Phone.Load;
            this.IsVendor.Load = this.IsVendor.Load || loadSpan.IsVendor.Load;
            this.ShowConfigTab.Load = this.ShowConfigTab.Load || loadSpan.ShowConfigTab.Load;
            this.UseSilverlightCharts.Load = this.UseSilverlightCharts.Load || loadSpan.UseSilverlightCharts.Load;
            this.AllowMobileAccess.Load = this.AllowMobileAccess.Load || loadSpan.AllowMobileAccess.Load;
            this.EnableMobileStyles.Load = this.EnableMobileStyles.Load || loadSpan.EnableMobileStyles.Load;
            this.MobileCustomFieldCount.Load = this.MobileCustomFieldCount.Load || loadSpan.MobileCustomFieldCount.Load;
            this.ShowReportsTab.Load = this.ShowReportsTab.Load || loadSpan.ShowReportsTab.Load;
            this.TimeZoneKey.Load = this.TimeZoneKey.Load || loadSpan.TimeZoneKey.Load;
            this.DesktopCreateToolbarSettings.Load = this.DesktopCreateToolbarSettings.Load || loadSpan.DesktopCreateToolbarSettings.Load;
            this.ToolbarMode.Load = this.ToolbarMode.Load || loadSpan.ToolbarMode.Load;
            this.DesktopCreateToolbarLocation.Load = this.DesktopCreateToolbarLocation.Load || loadSpan.DesktopCreateToolbarLocation.Load;
            // A nested span that is not loaded in loadSpan is left as it is here, even if its
            // inner flags differ. One that is loaded merges its flags into ours, building ours
            // first if absent.
            if (loadSpan.DefaultDashboard.Load)
                this.DefaultDashboard.Merge(loadSpan.DefaultDashboard);
            // The notification spans call Merge on this same representative type, so merging goes
            // only as deep as loadSpan's chain of loaded representatives.
            if (loadSpan.FirstRepToNotify.Load)
                this.FirstRepToNotify.Merge(loadSpan.FirstRepToNotify);
            if (loadSpan.SecondRepToNotify.Load)
                this.SecondRepToNotify.Merge(loadSpan.SecondRepToNotify);
            if (loadSpan.Location.Load)
                this.Location.Merge(loadSpan.Location);
            if (loadSpan.DefaultGroup.Load)
                this.DefaultGroup.Merge(loadSpan.DefaultGroup);
            if (loadSpan.AssociatedConfigurationItem.Load)
                this.AssociatedConfigurationItem.Merge(loadSpan.AssociatedConfigurationItem);
            if (loadSpan.AvatarImage.Load)
                this.AvatarImage.Merge(loadSpan.AvatarImage);

            // States are applied after all flags and nested merges, so loadSpan's state is the
            // last one written. Unlike the flags, every part receives it. For example, if Location
            // is not loaded in loadSpan, its flags here stay as they were, but it still takes
            // loadSpan's Location state.
            this.Guid.SetState(loadSpan.Guid.State);
            this.FirstName.SetState(loadSpan.FirstName.State);
            this.LastName.SetState(loadSpan.LastName.State);
            this.EmailAddress.SetState(loadSpan.EmailAddress.State);
            this.Login.SetState(loadSpan.Login.State);
            this.Password.SetState(loadSpan.Password.State);
            this.PagerAddress.SetState(loadSpan.PagerAddress.State);
            this.HomeView.SetState(loadSpan.HomeView.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.ShowConfigurationWizard.SetState(loadSpan.ShowConfigurationWizard.State);
            this.IsAdministrator.SetState(loadSpan.IsAdministrator.State);
            this.IsAvailableForRouting.SetState(loadSpan.IsAvailableForRouting.State);
            this.IsKnowledgeApprover.SetState(loadSpan.IsKnowledgeApprover.State);
            this.AllowIncidentDataOverride.SetState(loadSpan.AllowIncidentDataOverride.State);
            this.AllowApproverOverride.SetState(loadSpan.AllowApproverOverride.State);
            this.EnableTab.SetState(loadSpan.EnableTab.State);
            this.ViewPageSize.SetState(loadSpan.ViewPageSize.State);
            this.Phone.SetState(loadSpan.Phone.State);
            this.IsVendor.SetState(loadSpan.IsVendor.State);
            this.ShowConfigTab.SetState(loadSpan.ShowConfigTab.State);
            this.UseSilverlightCharts.SetState(loadSpan.UseSilverlightCharts.State);
            this.AllowMobileAccess.SetState(loadSpan.AllowMobileAccess.State);
            this.EnableMobileStyles.SetState(loadSpan.EnableMobileStyles.State);
            this.MobileCustomFieldCount.SetState(loadSpan.MobileCustomFieldCount.State);
            this.ShowReportsTab.SetState(loadSpan.ShowReportsTab.State);
            this.TimeZoneKey.SetState(loadSpan.TimeZoneKey.State);
            this.DesktopCreateToolbarSettings.SetState(loadSpan.DesktopCreateToolbarSettings.State);
            this.ToolbarMode.SetState(loadSpan.ToolbarMode.State);
            this.DesktopCreateToolbarLocation.SetState(loadSpan.DesktopCreateToolbarLocation.State);
            // Nested spans receive only their own state here. Their inner properties are reached
            // only through the nested Merge calls above, and only for spans that loadSpan marks
            // loaded.
            this.DefaultDashboard.SetState(loadSpan.DefaultDashboard.State);
            this.FirstRepToNotify.SetState(loadSpan.FirstRepToNotify.State);
            this.SecondRepToNotify.SetState(loadSpan.SecondRepToNotify.State);
            this.Location.SetState(loadSpan.Location.State);
            this.DefaultGroup.SetState(loadSpan.DefaultGroup.State);
            this.AssociatedConfigurationItem.SetState(loadSpan.AssociatedConfigurationItem.State);
            this.AvatarImage.SetState(loadSpan.AvatarImage.State);
        }


        /// <summary>
        /// Overrides the LoadSpanBase member. It turns on every scalar flag and the own flag of
        /// each nested span, creating every missing part along the way. This method sets no flags
        /// inside the nested spans, so those need their own flags or their own LoadAllProperties.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.Guid.Load = true;
            this.FirstName.Load = true;
            this.LastName.Load = true;
            this.EmailAddress.Load = true;
            this.Login.Load = true;
            this.Password.Load = true;
            this.PagerAddress.Load = true;
            this.HomeView.Load = true;
            this.PendingDeletion.Load = true;
            this.ShowConfigurationWizard.Load = true;
            this.IsAdministrator.Load = true;
            this.IsAvailableForRouting.Load = true;
            this.IsKnowledgeApprover.Load = true;
            this.AllowIncidentDataOverride.Load = true;
            this.AllowApproverOverride.Load = true;
            this.EnableTab.Load = true;
            this.ViewPageSize.Load = true;
            this.Phone.Load = true;
            this.IsVendor.Load = true;
            this.ShowConfigTab.Load = true;
            this.UseSilverlightCharts.Load = true;
            this.AllowMobileAccess.Load = true;
            this.EnableMobileStyles.Load = true;
            this.MobileCustomFieldCount.Load = true;
            this.ShowReportsTab.Load = true;
            this.TimeZoneKey.Load = true;
            this.DesktopCreateToolbarSettings.Load = true;
            this.ToolbarMode.Load = true;
            this.DesktopCreateToolbarLocation.Load = true;
            // Marking each nested span loaded as a whole makes LoadProperties true. It also makes
            // the copy constructor clone that span and Merge recurse into it.
            this.DefaultDashboard.Load = true;
            this.FirstRepToNotify.Load = true;
            this.SecondRepToNotify.Load = true;
            this.Location.Load = true;
            this.DefaultGroup.Load = true;
            this.AssociatedConfigurationItem.Load = true;
            this.AvatarImage.Load = true;

        }
    }
}
