using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentWorkflowImageLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentWorkflowImageLoadSpan : IncidentWorkflowImageLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentWorkflowImageLoadSpan.
        /// </summary>
        public IncidentWorkflowImageLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentWorkflowImageLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentWorkflowImageLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentWorkflowImageLoadSpan instance is rooted on.</param>
        internal IncidentWorkflowImageLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentWorkflowImageLoadSpan(IncidentWorkflowImageLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// With no joined spans here, the base flags fully decide the result. A joined span added
		/// to this class must be ORed in, or its own flag would not count.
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
		/// Used internally to merge two trees of IncidentWorkflowImageLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentWorkflowImageLoadSpan loadSpan) 
		{ 
			// Everything is merged by the base. Since no child span is declared, there is no extra
			// merge or state copy to follow.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // No joined span exists here, so the base call is the whole load-everything step.
            base.LoadAllProperties();

        }
    }
}
