using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentCustomNumberConfigLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentCustomNumberConfigLoadSpan : IncidentCustomNumberConfigLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentCustomNumberConfigLoadSpan.
        /// </summary>
        public IncidentCustomNumberConfigLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentCustomNumberConfigLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentCustomNumberConfigLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentCustomNumberConfigLoadSpan instance is rooted on.</param>
        internal IncidentCustomNumberConfigLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentCustomNumberConfigLoadSpan(IncidentCustomNumberConfigLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// The base flags alone decide this, since no joined spans are declared on this type. A
		/// span added later must be ORed in here for its flag to count.
		/// </summary>
		internal override bool LoadProperties
		{
			get
			{
				return base.LoadProperties; 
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
				return base.IsBaseDirty; 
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
		/// Used internally to merge two trees of IncidentCustomNumberConfigLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentCustomNumberConfigLoadSpan loadSpan) 
		{ 
			// All merge work is in the base. A child span added to this class would need its own
			// merge and SetState step after this call.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Flagging the base fields covers everything. This type has no joined span to mark
            // afterwards.
            base.LoadAllProperties();

        }
    }
}
