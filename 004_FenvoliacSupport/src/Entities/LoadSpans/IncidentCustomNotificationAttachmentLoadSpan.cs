using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentCustomNotificationAttachmentLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentCustomNotificationAttachmentLoadSpan : IncidentCustomNotificationAttachmentLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentCustomNotificationAttachmentLoadSpan.
        /// </summary>
        public IncidentCustomNotificationAttachmentLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentCustomNotificationAttachmentLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentCustomNotificationAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentCustomNotificationAttachmentLoadSpan instance is rooted on.</param>
        internal IncidentCustomNotificationAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentCustomNotificationAttachmentLoadSpan(IncidentCustomNotificationAttachmentLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// With no joined spans on this type, only the base flags decide whether properties are
		/// loaded. A joined span added later must be included here, or its flag alone would not
		/// register.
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
		/// Used internally to merge two trees of IncidentCustomNotificationAttachmentLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentCustomNotificationAttachmentLoadSpan loadSpan) 
		{ 
			// Merging is left to the base because this class declares no child spans. Each child
			// added later needs its own merge and state copy here.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // The base call flags everything this type has. There is no joined span to mark
            // afterwards.
            base.LoadAllProperties();

        }
    }
}
