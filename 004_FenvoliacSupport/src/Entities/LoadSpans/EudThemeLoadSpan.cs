using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    /// <summary>
	/// This LoadSpan object defines which properties from EudTheme should be selected.
	/// </summary>
    public class EudThemeLoadSpan : EudThemeLoadSpanBase
    {
        #region Constructors
        
        /// <summary>
		/// This constructor will create an EudThemeLoadSpan that does not have Load set on any Property.
		/// </summary>

		public EudThemeLoadSpan() : this(false, null)
		{ }
        
		/// <summary>
		/// This constructor will create an EudThemeLoadSpan is will set Load to trun on all Properties 
		/// if loadAllProperties is set to true.
		/// </summary>
		public EudThemeLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

		/// <summary>
		/// This constructor will create an EudThemeLoadSpan is will set Load to trun on all Properties 
		/// if loadAllProperties is set to true. This constructors purpose is to keep track of a spawing LoadSpan.
		/// </summary>
		internal EudThemeLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		/// <summary>
		/// This copy constructor is used to copy a LoadSpan.
		/// </summary>
		internal EudThemeLoadSpan(EudThemeLoadSpan loadSpan) : base(loadSpan) { }

        #endregion

        #region Internal Methods

        /// <summary>
        /// This method returns if the LoadSpan has Properties set to Load.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return base.LoadProperties;
            }
        }

        /// <summary>
        /// This property returns true if the LoadSpan is in a state where it should be notofoed to the db.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // The base qualifier is required. Unqualified, IsBaseDirty here binds to the
                // private member of the same name in this class, which returns true whatever the
                // property states are. IsDirty would then report every span as dirty.
                return base.IsBaseDirty;
            }
        }

        private bool IsBaseDirty
        {
            get
            {
                return true;
            }
        }
        
        /// <summary>
        /// This method it used to merge the Properties set to Load from another LoadSpan for this specific LoadSpan.
        /// </summary>
        internal override void Merge(EudThemeLoadSpan loadSpan)
        {
            // Same OR-merge and state takeover as the base. Flags already set on this span are
            // never cleared by merging.
            base.Merge(loadSpan);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This method sets Load on all LoadSpanProperties to true.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Forwards to the base, which sets every property flag but not the span's own Load.
            base.LoadAllProperties();
        }

        #endregion
    }
}
