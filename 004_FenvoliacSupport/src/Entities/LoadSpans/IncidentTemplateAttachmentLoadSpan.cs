using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentTemplateAttachmentLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentTemplateAttachmentLoadSpan : IncidentTemplateAttachmentLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentTemplateAttachmentLoadSpan.
        /// </summary>
        public IncidentTemplateAttachmentLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentTemplateAttachmentLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentTemplateAttachmentLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentTemplateAttachmentLoadSpan instance is rooted on.</param>
        internal IncidentTemplateAttachmentLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentTemplateAttachmentLoadSpan(IncidentTemplateAttachmentLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// This type has no joined spans, so only the base flags are consulted. Any joined span
		/// added later must also be ORed in, or its flag would go unnoticed here.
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
		/// Used internally to merge two trees of IncidentTemplateAttachmentLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentTemplateAttachmentLoadSpan loadSpan) 
		{ 
			// The merge is done entirely by the base. No child span is declared here that would
			// need merging or a state copy.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only base fields exist to flag. No joined span follows because none is declared on
            // this type.
            base.LoadAllProperties();

        }
    }
}
