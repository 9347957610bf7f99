using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// IncidentWorkflowGroupLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class IncidentWorkflowGroupLoadSpan : IncidentWorkflowGroupLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of IncidentWorkflowGroupLoadSpan.
        /// </summary>
        public IncidentWorkflowGroupLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on IncidentWorkflowGroupLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public IncidentWorkflowGroupLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this IncidentWorkflowGroupLoadSpan instance is rooted on.</param>
        internal IncidentWorkflowGroupLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal IncidentWorkflowGroupLoadSpan(IncidentWorkflowGroupLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// Only the base flags feed this result because no joined spans are declared. A joined span
		/// added later must be ORed in so its flag alone counts as a load.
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
		internal bool IsDirty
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
		/// Used internally to merge two trees of IncidentWorkflowGroupLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(IncidentWorkflowGroupLoadSpan loadSpan) 
		{ 
			// Merging relies entirely on the base. This class holds no children that would need
			// their own merge or state step.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // The base call flags all fields this type has. There is no joined span to flag after
            // it.
            base.LoadAllProperties();

        }
    }
}
