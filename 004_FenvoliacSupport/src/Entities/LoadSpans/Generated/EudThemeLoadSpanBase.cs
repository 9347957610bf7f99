
/*
 * Defines which columns of the EudTheme table a load span selects, with one lazily created
 * LoadSpanProperty per column, each holding a Load flag and a State. Every property getter creates
 * its LoadSpanProperty on first read, so any code that reads a flag also allocates it, including
 * the aggregate members below. The copy constructor, LoadProperties, IsBaseDirty, Merge and
 * LoadAllProperties each walk the same 39 properties in the same order. A column added to the
 * field region must therefore be added to all five lists too. Merge combines Load flags by logical
 * OR, then hands each property the other span's State.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    /*
    * Description: LoadSpan Instance of Table EudTheme
	* Summary: Defines which properties of EudTheme should be loaded
    */
    public abstract class EudThemeLoadSpanBase : LoadSpanBase
    {
        #region EudThemeProperties

        #region Name

        /// <summary>
        /// Backing field for Name. It stays null until the getter below first runs. Nothing in this
        /// class sets it back to null, so once created, the same LoadSpanProperty is kept for the
        /// lifetime of the span.
        /// </summary>
        private LoadSpanProperty name;

        /// <summary>
        /// This is the base property for Name.
        /// </summary>
        public LoadSpanProperty Name
        {
            // Reading the property is enough to create it, so callers never get null from this
            // getter and need no null check of their own.
            get
            {
                // The null test makes creation happen once per span. Later reads skip to the
                // return and get the same instance, so a Load or State set through one read is
                // seen by every later read.
                if (name == null)
                {
                    // The new property receives this span as its constructor argument. A property
                    // created on a copy or a merge target gets that span, not the span its flag
                    // was taken from.
                    name = new LoadSpanProperty(this);
                }
                // Returns the cached instance, so the repeated reads of Name in the copy
                // constructor and in Merge all act on one object.
                return name;
            }
        }

        #endregion

        #region HeaderBackgroundColor

        /// <summary>
        /// Backing field for HeaderBackgroundColor, filled on first read like every field in this
        /// region. It is second in each of the ordered lists further down.
        /// </summary>
        private LoadSpanProperty headerBackgroundColor;

        /// <summary>
        /// This is the base property for HeaderBackgroundColor.
        /// </summary>
        public LoadSpanProperty HeaderBackgroundColor
        {
            get
            {
                if (headerBackgroundColor == null)
                {
                    // No constructor in this class assigns this field directly. The first read
                    // through the getter allocates it, whether that read comes from the copy
                    // constructor, LoadProperties, IsBaseDirty, Merge or LoadAllProperties.
                    headerBackgroundColor = new LoadSpanProperty(this);
                }
                return headerBackgroundColor;
            }
        }

        #endregion

        #region HeaderBackgroundImageName

        /// <summary>
        /// HeaderBackgroundImageName has its own flag, apart from HeaderBackgroundImage and
        /// HeaderBackgroundImageEnabled. Selecting one of the three never selects the others.
        /// </summary>
        private LoadSpanProperty headerBackgroundImageName;

        /// <summary>
        /// This is the base property for HeaderBackgroundImageName.
        /// </summary>
        public LoadSpanProperty HeaderBackgroundImageName
        {
            get
            {
                if (headerBackgroundImageName == null)
                {
                    headerBackgroundImageName = new LoadSpanProperty(this);
                }
                return headerBackgroundImageName;
            }
        }

        #endregion

        #region HeaderBackgroundImage

        /// <summary>
        /// Backing field for HeaderBackgroundImage. It is the fourth check in LoadProperties, so a
        /// span loading only this column returns true after four getter reads.
        /// </summary>
        private LoadSpanProperty headerBackgroundImage;

        /// <summary>
        /// This is the base property for HeaderBackgroundImage.
        /// </summary>
        public LoadSpanProperty HeaderBackgroundImage
        {
            get
            {
                if (headerBackgroundImage == null)
                {
                    headerBackgroundImage = new LoadSpanProperty(this);
                }
                return headerBackgroundImage;
            }
        }

        #endregion

        #region HeaderBackgroundImageEnabled

        /// <summary>
        /// HeaderBackgroundImageEnabled closes the header background group. Its flag is independent
        /// of the image columns before it.
        /// </summary>
        private LoadSpanProperty headerBackgroundImageEnabled;

        /// <summary>
        /// This is the base property for HeaderBackgroundImageEnabled.
        /// </summary>
        public LoadSpanProperty HeaderBackgroundImageEnabled
        {
            get
            {
                if (headerBackgroundImageEnabled == null)
                {
                    headerBackgroundImageEnabled = new LoadSpanProperty(this);
                }
                return headerBackgroundImageEnabled;
            }
        }

        #endregion

        #region HeaderLogoBackgroundColor

        private LoadSpanProperty headerLogoBackgroundColor;

        /// <summary>
        /// This is the base property for HeaderLogoBackgroundColor.
        /// </summary>
        public LoadSpanProperty HeaderLogoBackgroundColor
        {
            get
            {
                if (headerLogoBackgroundColor == null)
                {
                    headerLogoBackgroundColor = new LoadSpanProperty(this);
                }
                return headerLogoBackgroundColor;
            }
        }

        #endregion

        #region HeaderLogoName

        /// <summary>
        /// HeaderLogoName is kept apart from HeaderLogo and HeaderLogoEnabled. Each of the three
        /// has its own Load flag and its own State.
        /// </summary>
        private LoadSpanProperty headerLogoName;

        /// <summary>
        /// This is the base property for HeaderLogoName.
        /// </summary>
        public LoadSpanProperty HeaderLogoName
        {
            get
            {
                if (headerLogoName == null)
                {
                    headerLogoName = new LoadSpanProperty(this);
                }
                return headerLogoName;
            }
        }

        #endregion

        #region HeaderLogo

        /// <summary>
        /// Backing field for HeaderLogo, the eighth entry in every ordered list below.
        /// </summary>
        private LoadSpanProperty headerLogo;

        /// <summary>
        /// This is the base property for HeaderLogo.
        /// </summary>
        public LoadSpanProperty HeaderLogo
        {
            get
            {
                if (headerLogo == null)
                {
                    headerLogo = new LoadSpanProperty(this);
                }
                return headerLogo;
            }
        }

        #endregion

        #region HeaderLogoEnabled

        private LoadSpanProperty headerLogoEnabled;

        /// <summary>
        /// This is the base property for HeaderLogoEnabled.
        /// </summary>
        public LoadSpanProperty HeaderLogoEnabled
        {
            get
            {
                if (headerLogoEnabled == null)
                {
                    headerLogoEnabled = new LoadSpanProperty(this);
                }
                return headerLogoEnabled;
            }
        }

        #endregion

        #region NavigationBackgroundColor

        /// <summary>
        /// NavigationBackgroundColor starts the navigation group. Its NavigationContent counterpart
        /// is a separate property with a separate flag.
        /// </summary>
        private LoadSpanProperty navigationBackgroundColor;

        /// <summary>
        /// This is the base property for NavigationBackgroundColor.
        /// </summary>
        public LoadSpanProperty NavigationBackgroundColor
        {
            get
            {
                if (navigationBackgroundColor == null)
                {
                    navigationBackgroundColor = new LoadSpanProperty(this);
                }
                return navigationBackgroundColor;
            }
        }

        #endregion

        #region NavigationContentBackgroundColor

        private LoadSpanProperty navigationContentBackgroundColor;

        /// <summary>
        /// This is the base property for NavigationContentBackgroundColor.
        /// </summary>
        public LoadSpanProperty NavigationContentBackgroundColor
        {
            get
            {
                if (navigationContentBackgroundColor == null)
                {
                    navigationContentBackgroundColor = new LoadSpanProperty(this);
                }
                return navigationContentBackgroundColor;
            }
        }

        #endregion

        #region NavigationContentHeaderFontFamily

        /// <summary>
        /// NavigationContentHeaderFontFamily and NavigationContentFontFamily further down are
        /// distinct properties. Loading the header font does not load the content font.
        /// </summary>
        private LoadSpanProperty navigationContentHeaderFontFamily;

        /// <summary>
        /// This is the base property for NavigationContentHeaderFontFamily.
        /// </summary>
        public LoadSpanProperty NavigationContentHeaderFontFamily
        {
            get
            {
                if (navigationContentHeaderFontFamily == null)
                {
                    navigationContentHeaderFontFamily = new LoadSpanProperty(this);
                }
                return navigationContentHeaderFontFamily;
            }
        }

        #endregion

        #region NavigationContentHeaderFontSize

        private LoadSpanProperty navigationContentHeaderFontSize;

        /// <summary>
        /// This is the base property for NavigationContentHeaderFontSize.
        /// </summary>
        public LoadSpanProperty NavigationContentHeaderFontSize
        {
            get
            {
                if (navigationContentHeaderFontSize == null)
                {
                    navigationContentHeaderFontSize = new LoadSpanProperty(this);
                }
                return navigationContentHeaderFontSize;
            }
        }

        #endregion

        #region NavigationContentHeaderFontWeight

        private LoadSpanProperty navigationContentHeaderFontWeight;

        /// <summary>
        /// This is the base property for NavigationContentHeaderFontWeight.
        /// </summary>
        public LoadSpanProperty NavigationContentHeaderFontWeight
        {
            get
            {
                if (navigationContentHeaderFontWeight == null)
                {
                    navigationContentHeaderFontWeight = new LoadSpanProperty(this);
                }
                return navigationContentHeaderFontWeight;
            }
        }

        #endregion

        #region NavigationContentHeaderFontColor

        private LoadSpanProperty navigationContentHeaderFontColor;

        /// <summary>
        /// This is the base property for NavigationContentHeaderFontColor.
        /// </summary>
        public LoadSpanProperty NavigationContentHeaderFontColor
        {
            get
            {
                if (navigationContentHeaderFontColor == null)
                {
                    navigationContentHeaderFontColor = new LoadSpanProperty(this);
                }
                return navigationContentHeaderFontColor;
            }
        }

        #endregion

        #region NavigationContentFontFamily

        /// <summary>
        /// The NavigationContentFont group repeats the family, size, weight and color pattern of
        /// the header group just above, in the same order.
        /// </summary>
        private LoadSpanProperty navigationContentFontFamily;

        /// <summary>
        /// This is the base property for NavigationContentFontFamily.
        /// </summary>
        public LoadSpanProperty NavigationContentFontFamily
        {
            get
            {
                if (navigationContentFontFamily == null)
                {
                    navigationContentFontFamily = new LoadSpanProperty(this);
                }
                return navigationContentFontFamily;
            }
        }

        #endregion

        #region NavigationContentFontSize

        private LoadSpanProperty navigationContentFontSize;

        /// <summary>
        /// This is the base property for NavigationContentFontSize.
        /// </summary>
        public LoadSpanProperty NavigationContentFontSize
        {
            get
            {
                if (navigationContentFontSize == null)
                {
                    navigationContentFontSize = new LoadSpanProperty(this);
                }
                return navigationContentFontSize;
            }
        }

        #endregion

        #region NavigationContentFontWeight

        private LoadSpanProperty navigationContentFontWeight;

        /// <summary>
        /// This is the base property for NavigationContentFontWeight.
        /// </summary>
        public LoadSpanProperty NavigationContentFontWeight
        {
            get
            {
                if (navigationContentFontWeight == null)
                {
                    navigationContentFontWeight = new LoadSpanProperty(this);
                }
                return navigationContentFontWeight;
            }
        }

        #endregion

        #region NavigationContentFontColor

        private LoadSpanProperty navigationContentFontColor;

        /// <summary>
        /// This is the base property for NavigationContentFontColor.
        /// </summary>
        public LoadSpanProperty NavigationContentFontColor
        {
            get
            {
                if (navigationContentFontColor == null)
                {
                    navigationContentFontColor = new LoadSpanProperty(this);
                }
                return navigationContentFontColor;
            }
        }

        #endregion

        #region BodyBackgroundColor

        /// <summary>
        /// BodyBackgroundColor starts the body group. It is the twentieth check in LoadProperties
        /// and IsBaseDirty.
        /// </summary>
        private LoadSpanProperty bodyBackgroundColor;

        /// <summary>
        /// This is the base property for BodyBackgroundColor.
        /// </summary>
        public LoadSpanProperty BodyBackgroundColor
        {
            get
            {
                if (bodyBackgroundColor == null)
                {
                    bodyBackgroundColor = new LoadSpanProperty(this);
                }
                return bodyBackgroundColor;
            }
        }

        #endregion

        #region BodyFontFamily

        private LoadSpanProperty bodyFontFamily;

        /// <summary>
        /// This is the base property for BodyFontFamily.
        /// </summary>
        public LoadSpanProperty BodyFontFamily
        {
            get
            {
                if (bodyFontFamily == null)
                {
                    bodyFontFamily = new LoadSpanProperty(this);
                }
                return bodyFontFamily;
            }
        }

        #endregion

        #region BodyFontSize

        private LoadSpanProperty bodyFontSize;

        /// <summary>
        /// This is the base property for BodyFontSize.
        /// </summary>
        public LoadSpanProperty BodyFontSize
        {
            get
            {
                if (bodyFontSize == null)
                {
                    bodyFontSize = new LoadSpanProperty(this);
                }
                return bodyFontSize;
            }
        }

        #endregion

        #region BodyFontWeight

        private LoadSpanProperty bodyFontWeight;

        /// <summary>
        /// This is the base property for BodyFontWeight.
        /// </summary>
        public LoadSpanProperty BodyFontWeight
        {
            get
            {
                if (bodyFontWeight == null)
                {
                    bodyFontWeight = new LoadSpanProperty(this);
                }
                return bodyFontWeight;
            }
        }

        #endregion

        #region BodyFontColor

        private LoadSpanProperty bodyFontColor;

        /// <summary>
        /// This is the base property for BodyFontColor.
        /// </summary>
        public LoadSpanProperty BodyFontColor
        {
            get
            {
                if (bodyFontColor == null)
                {
                    bodyFontColor = new LoadSpanProperty(this);
                }
                // Same lazy pattern. BodyFontColor is the 24th entry and closes the body group in
                // every list.
                return bodyFontColor;
            }
        }

        #endregion

        #region NavigationWidth

        /// <summary>
        /// NavigationWidth sits between BodyFontColor and HeaderHeight in every ordered list below,
        /// making it the 25th check in LoadProperties.
        /// </summary>
        private LoadSpanProperty navigationWidth;

        /// <summary>
        /// This is the base property for NavigationWidth.
        /// </summary>
        public LoadSpanProperty NavigationWidth
        {
            get
            {
                if (navigationWidth == null)
                {
                    navigationWidth = new LoadSpanProperty(this);
                }
                return navigationWidth;
            }
        }

        #endregion

        #region HeaderHeight

        /// <summary>
        /// HeaderHeight is the 26th entry. It sits apart from the earlier header properties in
        /// every list, so keep that position when adding members nearby.
        /// </summary>
        private LoadSpanProperty headerHeight;

        /// <summary>
        /// This is the base property for HeaderHeight.
        /// </summary>
        public LoadSpanProperty HeaderHeight
        {
            get
            {
                if (headerHeight == null)
                {
                    headerHeight = new LoadSpanProperty(this);
                }
                return headerHeight;
            }
        }

        #endregion

        #region TitleFontFamily

        /// <summary>
        /// TitleFontFamily starts the title group, which uses the same family, size, weight and
        /// color order as the other font groups.
        /// </summary>
        private LoadSpanProperty titleFontFamily;

        /// <summary>
        /// This is the base property for TitleFontFamily.
        /// </summary>
        public LoadSpanProperty TitleFontFamily
        {
            get
            {
                if (titleFontFamily == null)
                {
                    titleFontFamily = new LoadSpanProperty(this);
                }
                return titleFontFamily;
            }
        }

        #endregion

        #region TitleFontSize

        private LoadSpanProperty titleFontSize;

        /// <summary>
        /// This is the base property for TitleFontSize.
        /// </summary>
        public LoadSpanProperty TitleFontSize
        {
            get
            {
                if (titleFontSize == null)
                {
                    titleFontSize = new LoadSpanProperty(this);
                }
                return titleFontSize;
            }
        }

        #endregion

        #region TitleFontWeight

        private LoadSpanProperty titleFontWeight;

        /// <summary>
        /// This is the base property for TitleFontWeight.
        /// </summary>
        public LoadSpanProperty TitleFontWeight
        {
            get
            {
                if (titleFontWeight == null)
                {
                    titleFontWeight = new LoadSpanProperty(this);
                }
                return titleFontWeight;
            }
        }

        #endregion

        #region TitleFontColor

        private LoadSpanProperty titleFontColor;

        /// <summary>
        /// This is the base property for TitleFontColor.
        /// </summary>
        public LoadSpanProperty TitleFontColor
        {
            get
            {
                if (titleFontColor == null)
                {
                    titleFontColor = new LoadSpanProperty(this);
                }
                return titleFontColor;
            }
        }

        #endregion

        #region TitleBackgroundFontFamily

        /// <summary>
        /// The TitleBackground font properties are separate from the Title font properties above.
        /// Each has its own flag, so selecting one group never selects the other.
        /// </summary>
        private LoadSpanProperty titleBackgroundFontFamily;

        /// <summary>
        /// This is the base property for TitleBackgroundFontFamily.
        /// </summary>
        public LoadSpanProperty TitleBackgroundFontFamily
        {
            get
            {
                if (titleBackgroundFontFamily == null)
                {
                    titleBackgroundFontFamily = new LoadSpanProperty(this);
                }
                return titleBackgroundFontFamily;
            }
        }

        #endregion

        #region TitleBackgroundFontSize

        private LoadSpanProperty titleBackgroundFontSize;

        /// <summary>
        /// This is the base property for TitleBackgroundFontSize.
        /// </summary>
        public LoadSpanProperty TitleBackgroundFontSize
        {
            get
            {
                if (titleBackgroundFontSize == null)
                {
                    titleBackgroundFontSize = new LoadSpanProperty(this);
                }
                return titleBackgroundFontSize;
            }
        }

        #endregion

        #region TitleBackgroundFontWeight

        private LoadSpanProperty titleBackgroundFontWeight;

        /// <summary>
        /// This is the base property for TitleBackgroundFontWeight.
        /// </summary>
        public LoadSpanProperty TitleBackgroundFontWeight
        {
            get
            {
                if (titleBackgroundFontWeight == null)
                {
                    titleBackgroundFontWeight = new LoadSpanProperty(this);
                }
                return titleBackgroundFontWeight;
            }
        }

        #endregion

        #region TitleBackgroundFontColor

        private LoadSpanProperty titleBackgroundFontColor;

        /// <summary>
        /// This is the base property for TitleBackgroundFontColor.
        /// </summary>
        public LoadSpanProperty TitleBackgroundFontColor
        {
            get
            {
                if (titleBackgroundFontColor == null)
                {
                    titleBackgroundFontColor = new LoadSpanProperty(this);
                }
                return titleBackgroundFontColor;
            }
        }

        #endregion

        #region BreadcrumbBackgroundColor

        /// <summary>
        /// BreadcrumbBackgroundColor starts the final group of five properties in each list.
        /// </summary>
        private LoadSpanProperty breadcrumbBackgroundColor;

        /// <summary>
        /// This is the base property for BreadcrumbBackgroundColor.
        /// </summary>
        public LoadSpanProperty BreadcrumbBackgroundColor
        {
            get
            {
                if (breadcrumbBackgroundColor == null)
                {
                    breadcrumbBackgroundColor = new LoadSpanProperty(this);
                }
                return breadcrumbBackgroundColor;
            }
        }

        #endregion

        #region BreadcrumbFontFamily

        private LoadSpanProperty breadcrumbFontFamily;

        /// <summary>
        /// This is the base property for BreadcrumbFontFamily.
        /// </summary>
        public LoadSpanProperty BreadcrumbFontFamily
        {
            get
            {
                if (breadcrumbFontFamily == null)
                {
                    breadcrumbFontFamily = new LoadSpanProperty(this);
                }
                return breadcrumbFontFamily;
            }
        }

        #endregion

        #region BreadcrumbFontSize

        private LoadSpanProperty breadcrumbFontSize;

        /// <summary>
        /// This is the base property for BreadcrumbFontSize.
        /// </summary>
        public LoadSpanProperty BreadcrumbFontSize
        {
            get
            {
                if (breadcrumbFontSize == null)
                {
                    breadcrumbFontSize = new LoadSpanProperty(this);
                }
                return breadcrumbFontSize;
            }
        }

        #endregion

        #region BreadcrumbFontWeight

        private LoadSpanProperty breadcrumbFontWeight;

        /// <summary>
        /// This is the base property for BreadcrumbFontWeight.
        /// </summary>
        public LoadSpanProperty BreadcrumbFontWeight
        {
            get
            {
                if (breadcrumbFontWeight == null)
                {
                    breadcrumbFontWeight = new LoadSpanProperty(this);
                }
                return breadcrumbFontWeight;
            }
        }

        #endregion

        #region BreadcrumbFontColor

        /// <summary>
        /// BreadcrumbFontColor is last in all five lists. It is the final term of LoadProperties
        /// and IsBaseDirty, read only when all 38 checks before it come out false.
        /// </summary>
        private LoadSpanProperty breadcrumbFontColor;

        /// <summary>
        /// This is the base property for BreadcrumbFontColor.
        /// </summary>
        public LoadSpanProperty BreadcrumbFontColor
        {
            get
            {
                if (breadcrumbFontColor == null)
                {
                    breadcrumbFontColor = new LoadSpanProperty(this);
                }
                // Returns the cached instance. After LoadAllProperties or a full copy, this and
                // every other field is non-null.
                return breadcrumbFontColor;
            }
        }

        #endregion

        #endregion

        #region Constructors

        /// <summary>
        ///  This copy constructor is used by Load to copy an selectall LoadSpan.
        /// </summary>
        protected EudThemeLoadSpanBase(EudThemeLoadSpanBase loadSpan) : this(false, null)
        {
            // Chaining to this(false, null) gives the copy no instantiating span, whatever the
            // source had. The span-level Load flag is then copied before the per-property flags. A
            // null loadSpan throws NullReferenceException here, before any property is touched.
            Load = loadSpan.Load;
            // Only the Load flag is copied, never State, so the copy's properties keep whatever
            // State a new LoadSpanProperty starts with. Reading the source's getters also creates,
            // on the source, any property it had not yet touched.
            Name.Load = loadSpan.Name.Load;
            HeaderBackgroundColor.Load = loadSpan.HeaderBackgroundColor.Load;
            HeaderBackgroundImageName.Load = loadSpan.HeaderBackgroundImageName.Load;
            HeaderBackgroundImage.Load = loadSpan.HeaderBackgroundImage.Load;
            HeaderBackgroundImageEnabled.Load = loadSpan.HeaderBackgroundImageEnabled.Load;
            HeaderLogoBackgroundColor.Load = loadSpan.HeaderLogoBackgroundColor.Load;
            HeaderLogoName.Load = loadSpan.HeaderLogoName.Load;
            HeaderLogo.Load = loadSpan.HeaderLogo.Load;
            HeaderLogoEnabled.Load = loadSpan.HeaderLogoEnabled.Load;
            // Same flag copy for the navigation group. Each target getter creates the copy's own
            // LoadSpanProperty, owned by the copy, so later changes on either span do not reach
            // the other through these flags.
            NavigationBackgroundColor.Load = loadSpan.NavigationBackgroundColor.Load;
            NavigationContentBackgroundColor.Load = loadSpan.NavigationContentBackgroundColor.Load;
            NavigationContentHeaderFontFamily.Load = loadSpan.NavigationContentHeaderFontFamily.Load;
            NavigationContentHeaderFontSize.Load = loadSpan.NavigationContentHeaderFontSize.Load;
            NavigationContentHeaderFontWeight.Load = loadSpan.NavigationContentHeaderFontWeight.Load;
            NavigationContentHeaderFontColor.Load = loadSpan.NavigationContentHeaderFontColor.Load;
            NavigationContentFontFamily.Load = loadSpan.NavigationContentFontFamily.Load;
            NavigationContentFontSize.Load = loadSpan.NavigationContentFontSize.Load;
            NavigationContentFontWeight.Load = loadSpan.NavigationContentFontWeight.Load;
            NavigationContentFontColor.Load = loadSpan.NavigationContentFontColor.Load;
            BodyBackgroundColor.Load = loadSpan.BodyBackgroundColor.Load;
            BodyFontFamily.Load = loadSpan.BodyFontFamily.Load;
            // Example: a source with only Name and BodyFontSize loaded yields a copy with exactly
            // those two flags true. The other 37 are explicitly set to the source's false.
            BodyFontSize.Load = loadSpan.BodyFontSize.Load;
            BodyFontWeight.Load = loadSpan.BodyFontWeight.Load;
            BodyFontColor.Load = loadSpan.BodyFontColor.Load;
            NavigationWidth.Load = loadSpan.NavigationWidth.Load;
            HeaderHeight.Load = loadSpan.HeaderHeight.Load;
            TitleFontFamily.Load = loadSpan.TitleFontFamily.Load;
            TitleFontSize.Load = loadSpan.TitleFontSize.Load;
            TitleFontWeight.Load = loadSpan.TitleFontWeight.Load;
            TitleFontColor.Load = loadSpan.TitleFontColor.Load;
            TitleBackgroundFontFamily.Load = loadSpan.TitleBackgroundFontFamily.Load;
            TitleBackgroundFontSize.Load = loadSpan.TitleBackgroundFontSize.Load;
            TitleBackgroundFontWeight.Load = loadSpan.TitleBackgroundFontWeight.Load;
            TitleBackgroundFontColor.Load = loadSpan.TitleBackgroundFontColor.Load;
            BreadcrumbBackgroundColor.Load = loadSpan.BreadcrumbBackgroundColor.Load;
            BreadcrumbFontFamily.Load = loadSpan.BreadcrumbFontFamily.Load;
            BreadcrumbFontSize.Load = loadSpan.BreadcrumbFontSize.Load;
            BreadcrumbFontWeight.Load = loadSpan.BreadcrumbFontWeight.Load;
            // Last copied flag. After it, all 39 properties exist on both the copy and the source.
            BreadcrumbFontColor.Load = loadSpan.BreadcrumbFontColor.Load;
        }

        /// <summary>
        /// This constructor is used internally to create a LoadSpan.
        /// </summary>
        protected EudThemeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// This method returns if the LoadSpan has Properties set to Load.
        /// </summary>
        internal virtual bool LoadProperties
        {
            // Virtual, and EudThemeLoadSpan overrides it by forwarding to this body. Any change to
            // the rule belongs here.
            get
            {
                // The || chain stops at the first property whose Load is true, and only reaches
                // later properties, creating them, when every earlier one is false. If only
                // TitleFontColor is loaded, 30 getters run and the last nine are not read. With
                // nothing loaded, all 39 are read and the result is false. The span-level Load
                // flag plays no part in this test.
                return
                    Name.Load ||
                    HeaderBackgroundColor.Load ||
                    HeaderBackgroundImageName.Load ||
                    HeaderBackgroundImage.Load ||
                    HeaderBackgroundImageEnabled.Load ||
                    HeaderLogoBackgroundColor.Load ||
                    HeaderLogoName.Load ||
                    HeaderLogo.Load ||
                    HeaderLogoEnabled.Load ||
                    NavigationBackgroundColor.Load ||
                    NavigationContentBackgroundColor.Load ||
                    NavigationContentHeaderFontFamily.Load ||
                    NavigationContentHeaderFontSize.Load ||
                    NavigationContentHeaderFontWeight.Load ||
                    NavigationContentHeaderFontColor.Load ||
                    NavigationContentFontFamily.Load ||
                    NavigationContentFontSize.Load ||
                    NavigationContentFontWeight.Load ||
                    NavigationContentFontColor.Load ||
                    BodyBackgroundColor.Load ||
                    BodyFontFamily.Load ||
                    BodyFontSize.Load ||
                    BodyFontWeight.Load ||
                    BodyFontColor.Load ||
                    NavigationWidth.Load ||
                    HeaderHeight.Load ||
                    TitleFontFamily.Load ||
                    TitleFontSize.Load ||
                    TitleFontWeight.Load ||
                    TitleFontColor.Load ||
                    TitleBackgroundFontFamily.Load ||
                    TitleBackgroundFontSize.Load ||
                    TitleBackgroundFontWeight.Load ||
                    TitleBackgroundFontColor.Load ||
                    BreadcrumbBackgroundColor.Load ||
                    BreadcrumbFontFamily.Load ||
                    BreadcrumbFontSize.Load ||
                    BreadcrumbFontWeight.Load ||
                    BreadcrumbFontColor.Load;
            }
        }

        /// <summary>
        /// True when any property's State equals LoadSpanState.Dirty. Only State is read, so a
        /// property can count as dirty whether or not its Load flag is set.
        /// </summary>
        internal bool IsBaseDirty
        {
            // As in LoadProperties, evaluation stops at the first Dirty property. Properties after
            // it are not read on that call, so they are not created.
            get
            {
                // Each test is an equality with LoadSpanState.Dirty, so any other state value
                // counts as not dirty. Example: a Dirty Name returns true after one comparison,
                // while 39 non-Dirty states give false after 39.
                return 
                    (Name.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderBackgroundImageName.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderBackgroundImage.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderBackgroundImageEnabled.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderLogoBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderLogoName.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderLogo.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderLogoEnabled.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentHeaderFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentHeaderFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentHeaderFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentHeaderFontColor.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationContentFontColor.State.Equals(LoadSpanState.Dirty)) ||
                    (BodyBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (BodyFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (BodyFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (BodyFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (BodyFontColor.State.Equals(LoadSpanState.Dirty)) ||
                    (NavigationWidth.State.Equals(LoadSpanState.Dirty)) ||
                    (HeaderHeight.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleFontColor.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleBackgroundFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleBackgroundFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleBackgroundFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (TitleBackgroundFontColor.State.Equals(LoadSpanState.Dirty)) ||
                    (BreadcrumbBackgroundColor.State.Equals(LoadSpanState.Dirty)) ||
                    (BreadcrumbFontFamily.State.Equals(LoadSpanState.Dirty)) ||
                    (BreadcrumbFontSize.State.Equals(LoadSpanState.Dirty)) ||
                    (BreadcrumbFontWeight.State.Equals(LoadSpanState.Dirty)) ||
                    (BreadcrumbFontColor.State.Equals(LoadSpanState.Dirty));
            }
        }

        /// <summary>
        /// This method it used to merge the Properties set to Load from another LoadSpan for this specific LoadSpan.
        /// </summary>
        internal virtual void Merge(EudThemeLoadSpan loadSpan)
        {
            // Set the Load Property for each Property if not already set to true.
            Name.Load = Name.Load || loadSpan.Name.Load;
            // The OR keeps a flag that is already true and switches on a flag that is true only on
            // the other span, so Merge can widen the selection but never narrow it. Example: a
            // span loading Name and HeaderLogo, merged with one loading HeaderLogo and
            // BodyFontSize, ends up loading all three. A null loadSpan throws on the method's
            // first line, before any flag changes.
            HeaderBackgroundColor.Load = HeaderBackgroundColor.Load || loadSpan.HeaderBackgroundColor.Load;
            // The other span is only read in this pass, so it is left unchanged apart from the
            // lazy creation of properties it had not touched.
            HeaderBackgroundImageName.Load = HeaderBackgroundImageName.Load || loadSpan.HeaderBackgroundImageName.Load;
            HeaderBackgroundImage.Load = HeaderBackgroundImage.Load || loadSpan.HeaderBackgroundImage.Load;
            HeaderBackgroundImageEnabled.Load = HeaderBackgroundImageEnabled.Load || loadSpan.HeaderBackgroundImageEnabled.Load;
            HeaderLogoBackgroundColor.Load = HeaderLogoBackgroundColor.Load || loadSpan.HeaderLogoBackgroundColor.Load;
            HeaderLogoName.Load = HeaderLogoName.Load || loadSpan.HeaderLogoName.Load;
            HeaderLogo.Load = HeaderLogo.Load || loadSpan.HeaderLogo.Load;
            HeaderLogoEnabled.Load = HeaderLogoEnabled.Load || loadSpan.HeaderLogoEnabled.Load;
            NavigationBackgroundColor.Load = NavigationBackgroundColor.Load || loadSpan.NavigationBackgroundColor.Load;
            NavigationContentBackgroundColor.Load = NavigationContentBackgroundColor.Load || loadSpan.NavigationContentBackgroundColor.Load;
            NavigationContentHeaderFontFamily.Load = NavigationContentHeaderFontFamily.Load || loadSpan.NavigationContentHeaderFontFamily.Load;
            NavigationContentHeaderFontSize.Load = NavigationContentHeaderFontSize.Load || loadSpan.NavigationContentHeaderFontSize.Load;
            NavigationContentHeaderFontWeight.Load = NavigationContentHeaderFontWeight.Load || loadSpan.NavigationContentHeaderFontWeight.Load;
            NavigationContentHeaderFontColor.Load = NavigationContentHeaderFontColor.Load || loadSpan.NavigationContentHeaderFontColor.Load;
            NavigationContentFontFamily.Load = NavigationContentFontFamily.Load || loadSpan.NavigationContentFontFamily.Load;
            NavigationContentFontSize.Load = NavigationContentFontSize.Load || loadSpan.NavigationContentFontSize.Load;
            NavigationContentFontWeight.Load = NavigationContentFontWeight.Load || loadSpan.NavigationContentFontWeight.Load;
            NavigationContentFontColor.Load = NavigationContentFontColor.Load || loadSpan.NavigationContentFontColor.Load;
            // The body group follows the NavigationContent group here as in every other list.
            // Keeping the positions aligned makes a missed property easy to spot.
            BodyBackgroundColor.Load = BodyBackgroundColor.Load || loadSpan.BodyBackgroundColor.Load;
            BodyFontFamily.Load = BodyFontFamily.Load || loadSpan.BodyFontFamily.Load;
            BodyFontSize.Load = BodyFontSize.Load || loadSpan.BodyFontSize.Load;
            BodyFontWeight.Load = BodyFontWeight.Load || loadSpan.BodyFontWeight.Load;
            BodyFontColor.Load = BodyFontColor.Load || loadSpan.BodyFontColor.Load;
            NavigationWidth.Load = NavigationWidth.Load || loadSpan.NavigationWidth.Load;
            HeaderHeight.Load = HeaderHeight.Load || loadSpan.HeaderHeight.Load;
            TitleFontFamily.Load = TitleFontFamily.Load || loadSpan.TitleFontFamily.Load;
            TitleFontSize.Load = TitleFontSize.Load || loadSpan.TitleFontSize.Load;
            TitleFontWeight.Load = TitleFontWeight.Load || loadSpan.TitleFontWeight.Load;
            TitleFontColor.Load = TitleFontColor.Load || loadSpan.TitleFontColor.Load;
            TitleBackgroundFontFamily.Load = TitleBackgroundFontFamily.Load || loadSpan.TitleBackgroundFontFamily.Load;
            TitleBackgroundFontSize.Load = TitleBackgroundFontSize.Load || loadSpan.TitleBackgroundFontSize.Load;
            TitleBackgroundFontWeight.Load = TitleBackgroundFontWeight.Load || loadSpan.TitleBackgroundFontWeight.Load;
            TitleBackgroundFontColor.Load = TitleBackgroundFontColor.Load || loadSpan.TitleBackgroundFontColor.Load;
            BreadcrumbBackgroundColor.Load = BreadcrumbBackgroundColor.Load || loadSpan.BreadcrumbBackgroundColor.Load;
            BreadcrumbFontFamily.Load = BreadcrumbFontFamily.Load || loadSpan.BreadcrumbFontFamily.Load;
            BreadcrumbFontSize.Load = BreadcrumbFontSize.Load || loadSpan.BreadcrumbFontSize.Load;
            BreadcrumbFontWeight.Load = BreadcrumbFontWeight.Load || loadSpan.BreadcrumbFontWeight.Load;
            // The Load pass ends here. Every flag of this span is settled before any State is
            // passed on below.
            BreadcrumbFontColor.Load = BreadcrumbFontColor.Load || loadSpan.BreadcrumbFontColor.Load;

            // Also set there state.
            Name.SetState(loadSpan.Name.State);
            // Unlike Load, State is not combined. Each property's SetState receives the other
            // span's State, so this span's earlier State does not enter the call, and IsBaseDirty
            // after Merge rests on what SetState does with the incoming value.
            HeaderBackgroundColor.SetState(loadSpan.HeaderBackgroundColor.State);
            HeaderBackgroundImageName.SetState(loadSpan.HeaderBackgroundImageName.State);
            HeaderBackgroundImage.SetState(loadSpan.HeaderBackgroundImage.State);
            HeaderBackgroundImageEnabled.SetState(loadSpan.HeaderBackgroundImageEnabled.State);
            HeaderLogoBackgroundColor.SetState(loadSpan.HeaderLogoBackgroundColor.State);
            HeaderLogoName.SetState(loadSpan.HeaderLogoName.State);
            HeaderLogo.SetState(loadSpan.HeaderLogo.State);
            HeaderLogoEnabled.SetState(loadSpan.HeaderLogoEnabled.State);
            NavigationBackgroundColor.SetState(loadSpan.NavigationBackgroundColor.State);
            NavigationContentBackgroundColor.SetState(loadSpan.NavigationContentBackgroundColor.State);
            NavigationContentHeaderFontFamily.SetState(loadSpan.NavigationContentHeaderFontFamily.State);
            NavigationContentHeaderFontSize.SetState(loadSpan.NavigationContentHeaderFontSize.State);
            NavigationContentHeaderFontWeight.SetState(loadSpan.NavigationContentHeaderFontWeight.State);
            NavigationContentHeaderFontColor.SetState(loadSpan.NavigationContentHeaderFontColor.State);
            NavigationContentFontFamily.SetState(loadSpan.NavigationContentFontFamily.State);
            NavigationContentFontSize.SetState(loadSpan.NavigationContentFontSize.State);
            NavigationContentFontWeight.SetState(loadSpan.NavigationContentFontWeight.State);
            // Same hand-over of State for the last NavigationContent property. Its Load flag was
            // already merged in the pass above.
            NavigationContentFontColor.SetState(loadSpan.NavigationContentFontColor.State);
            BodyBackgroundColor.SetState(loadSpan.BodyBackgroundColor.State);
            BodyFontFamily.SetState(loadSpan.BodyFontFamily.State);
            BodyFontSize.SetState(loadSpan.BodyFontSize.State);
            BodyFontWeight.SetState(loadSpan.BodyFontWeight.State);
            BodyFontColor.SetState(loadSpan.BodyFontColor.State);
            NavigationWidth.SetState(loadSpan.NavigationWidth.State);
            HeaderHeight.SetState(loadSpan.HeaderHeight.State);
            TitleFontFamily.SetState(loadSpan.TitleFontFamily.State);
            TitleFontSize.SetState(loadSpan.TitleFontSize.State);
            TitleFontWeight.SetState(loadSpan.TitleFontWeight.State);
            TitleFontColor.SetState(loadSpan.TitleFontColor.State);
            TitleBackgroundFontFamily.SetState(loadSpan.TitleBackgroundFontFamily.State);
            TitleBackgroundFontSize.SetState(loadSpan.TitleBackgroundFontSize.State);
            TitleBackgroundFontWeight.SetState(loadSpan.TitleBackgroundFontWeight.State);
            TitleBackgroundFontColor.SetState(loadSpan.TitleBackgroundFontColor.State);
            BreadcrumbBackgroundColor.SetState(loadSpan.BreadcrumbBackgroundColor.State);
            BreadcrumbFontFamily.SetState(loadSpan.BreadcrumbFontFamily.State);
            BreadcrumbFontSize.SetState(loadSpan.BreadcrumbFontSize.State);
            BreadcrumbFontWeight.SetState(loadSpan.BreadcrumbFontWeight.State);
            // Last SetState. Merge returns nothing and leaves the span-level Load flag alone, so a
            // caller who needs LoadProperties for the merged span must read it afterwards.
            BreadcrumbFontColor.SetState(loadSpan.BreadcrumbFontColor.State);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method sets Load on all LoadSpanProperties to true.
        /// </summary>
        public override void LoadAllProperties()
        {
            // This override does not call the base LoadAllProperties. Only these per-property
            // flags are set, while the span-level Load flag and every State stay as they were.
            // Each assignment goes through a getter, so the call also creates every property, and
            // afterwards LoadProperties returns true at its first check, Name.
            Name.Load = true;
            HeaderBackgroundColor.Load = true;
            HeaderBackgroundImageName.Load = true;
            HeaderBackgroundImage.Load = true;
            HeaderBackgroundImageEnabled.Load = true;
            HeaderLogoBackgroundColor.Load = true;
            HeaderLogoName.Load = true;
            HeaderLogo.Load = true;
            HeaderLogoEnabled.Load = true;
            NavigationBackgroundColor.Load = true;
            NavigationContentBackgroundColor.Load = true;
            NavigationContentHeaderFontFamily.Load = true;
            NavigationContentHeaderFontSize.Load = true;
            NavigationContentHeaderFontWeight.Load = true;
            NavigationContentHeaderFontColor.Load = true;
            NavigationContentFontFamily.Load = true;
            NavigationContentFontSize.Load = true;
            NavigationContentFontWeight.Load = true;
            NavigationContentFontColor.Load = true;
            // Same assignment for the body group. The order here matches the other lists, but the
            // result would be the same in any order, since each line sets a different flag to
            // true.
            BodyBackgroundColor.Load = true;
            BodyFontFamily.Load = true;
            BodyFontSize.Load = true;
            BodyFontWeight.Load = true;
            BodyFontColor.Load = true;
            NavigationWidth.Load = true;
            HeaderHeight.Load = true;
            TitleFontFamily.Load = true;
            TitleFontSize.Load = true;
            TitleFontWeight.Load = true;
            TitleFontColor.Load = true;
            TitleBackgroundFontFamily.Load = true;
            TitleBackgroundFontSize.Load = true;
            TitleBackgroundFontWeight.Load = true;
            TitleBackgroundFontColor.Load = true;
            BreadcrumbBackgroundColor.Load = true;
            BreadcrumbFontFamily.Load = true;
            BreadcrumbFontSize.Load = true;
            BreadcrumbFontWeight.Load = true;
            // Last flag set to true. Once this has run, a later Merge from any EudTheme span
            // leaves every flag true, because an OR with true cannot clear it.
            BreadcrumbFontColor.Load = true;
        }

        #endregion
    }
}
