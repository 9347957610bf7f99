using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentCorrespondenceHistoryLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentCorrespondenceHistoryLoadSpan : IncidentCorrespondenceHistoryLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentCorrespondenceHistoryLoadSpan.
        /// </summary>
        public IncidentCorrespondenceHistoryLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentCorrespondenceHistoryLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentCorrespondenceHistoryLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentCorrespondenceHistoryLoadSpan instance is rooted on.</param>
        internal IncidentCorrespondenceHistoryLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentCorrespondenceHistoryLoadSpan(IncidentCorrespondenceHistoryLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// The result depends on the base flags alone because this type declares no joined spans.
		/// Any span added later has to be ORed in here so its flag is counted.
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
		/// Used internally to merge two trees of IncidentCorrespondenceHistoryLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentCorrespondenceHistoryLoadSpan loadSpan) 
		{ 
			// The base handles the whole merge. A joined span added to this class would need its
			// own merge and state step after this call.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // Only the base fields are flagged, since no joined span is declared here to flag
            // afterwards.
            base.LoadAllProperties();

        }
    }
}
