namespace Fenvolia.cSupport.Entities.LoadSpans
{
    using System.Security;
    using Fenvolia.cSupport.Entities.LoadSpans.Generated;

    /// <summary>
    /// Defines the data fields that should be retrieved for a CategoryTimelineEvent.
    /// </summary>
	public class CategoryTimelineEventLoadSpan : CategoryTimelineEventLoadSpanBase
	{
        /// <summary>
        /// Default CategoryTimelineEventLoadSpan constructor.
        /// Does not set any LoadSpan properties to true.
        /// </summary>
        public CategoryTimelineEventLoadSpan()
            : this(false, null)
        {
        }
		
        /// <summary>
        /// CategoryTimelineEventLoadSpan constructor with parameters to determine if any of the simple properties should be set to true.
        /// </summary>
        /// <param name="loadAllProperties">Property that determines if all simple properties should be loaded or not</param>
        public CategoryTimelineEventLoadSpan(bool loadAllProperties)
            : this(loadAllProperties, null)
        {
        }
		
		/// <summary>
		/// Used by the owning spans' getters, which pass themselves as instantiatingLoadSpan.
		/// </summary>
		internal CategoryTimelineEventLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: 
				base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// This class declares no fields of its own, so the base constructor does all the copying.
		/// </summary>
		internal CategoryTimelineEventLoadSpan(CategoryTimelineEventLoadSpan loadSpan)
			:
				base(loadSpan)
		{
		}

		/// <summary>
		/// With no extra fields, the answer is exactly the inherited check.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties;
			}
		}

        /// <summary>
        /// Determines if the <see cref="CategoryTimelineEventLoadSpan"/> or any of its properties are dirty.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                // Dirty only when one of the base-class fields or links is dirty.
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
		/// Nothing is added here. The base merge handles every flag and state.
		/// </summary>
		internal override void Merge(CategoryTimelineEventLoadSpan loadSpan)
		{
			base.Merge(loadSpan);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="CategoryTimelineEventLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        {
			// No extra fields exist, so this is the same as the base method.
			base.LoadAllProperties();
		}
	}
}
