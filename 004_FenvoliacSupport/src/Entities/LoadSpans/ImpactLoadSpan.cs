using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System; 
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// ImpactLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class ImpactLoadSpan : ImpactLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of ImpactLoadSpan.
        /// </summary>
        public ImpactLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on ImpactLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public ImpactLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this ImpactLoadSpan instance is rooted on.</param>
        internal ImpactLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal ImpactLoadSpan(ImpactLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
			// Mappings are copied only when the source flags them. An unflagged source leaves the
			// field null until the getter creates a new child. Reading the source's property
			// creates its child if it was still null.
			if (loadSpan.Mappings.Load)
				this.mappings = new UrgencyImpactMappingLoadSpan(loadSpan.Mappings); 
        }

		UrgencyImpactMappingLoadSpan mappings;

		/// <summary>
		/// Sets the properties to load on all UrgencyImpactMappings associated with this Impact.
		/// </summary>
		public UrgencyImpactMappingLoadSpan Mappings
		{
			get
			{
				// The child is created on first access with loadAllProperties false and this span
				// as parent. Callers always get an instance back.
				if (this.mappings == null)
				{
					this.mappings = new UrgencyImpactMappingLoadSpan(false, this); 
				}

				return this.mappings;
			}
		} 

		internal override bool LoadProperties
		{
			get
			{
				// Requesting the urgency/impact mappings is on its own enough to make this span
				// report properties to load.
				return base.LoadProperties ||
					this.Mappings.Load;
			}
		} 

        /// <summary>
        /// Returns true if any properties on this load span or its children 
        /// are dirty. 
        /// </summary>
		public bool IsDirty
		{
			get
			{
				return base.IsBaseDirty ||
					this.Mappings.State.Equals(LoadSpanState.Dirty);
			}
		}

        /// <summary>
        /// Returns true if any properties on this load span are dirty--not including
        /// its children.
        /// </summary>
		private bool IsBaseDirty
		{
			get
			{
				return true;
			}
		} 

		/// <summary> 
		/// Used internally to merge two trees of ImpactLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(ImpactLoadSpan loadSpan) 
		{ 
			base.Merge(loadSpan); 
			// Base flags merge first. The mappings merge only when the incoming span has them
			// flagged, so an unflagged source changes no child flags here.
			if (loadSpan.Mappings.Load) 
				this.Mappings.Merge(loadSpan.Mappings); 

			// State comes from the incoming mappings span every time, whether or not it was
			// merged.
			this.Mappings.SetState(loadSpan.Mappings.State); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

			// After the base fields, the mappings collection is flagged, so LoadProperties also
			// becomes true through it.
			this.Mappings.Load = true; 
        }
    }
}
