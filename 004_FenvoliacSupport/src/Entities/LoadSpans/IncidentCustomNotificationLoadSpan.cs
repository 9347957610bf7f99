using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentCustomNotificationLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentCustomNotificationLoadSpan : IncidentCustomNotificationLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentCustomNotificationLoadSpan.
        /// </summary>
        public IncidentCustomNotificationLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentCustomNotificationLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentCustomNotificationLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentCustomNotificationLoadSpan instance is rooted on.</param>
        internal IncidentCustomNotificationLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentCustomNotificationLoadSpan(IncidentCustomNotificationLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// Only base flags count here because the type has no joined spans. If one is added, its
		/// Load flag must be ORed in or it would not be reflected in this result.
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
		/// Used internally to merge two trees of IncidentCustomNotificationLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentCustomNotificationLoadSpan loadSpan) 
		{ 
			// The base performs the whole merge. This class holds no child spans of its own to
			// merge or copy state from.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // No joined span exists on this type, so flagging the base fields is the complete
            // load-everything step.
            base.LoadAllProperties();

        }
    }
}
