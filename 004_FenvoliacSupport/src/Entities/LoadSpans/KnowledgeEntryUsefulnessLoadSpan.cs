using Fenvolia.cSupport.Entities.LoadSpans.Generated;
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// KnowledgeEntryUsefulnessLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class KnowledgeEntryUsefulnessLoadSpan : KnowledgeEntryUsefulnessLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of KnowledgeEntryUsefulnessLoadSpan.
        /// </summary>
        public KnowledgeEntryUsefulnessLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on KnowledgeEntryUsefulnessLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public KnowledgeEntryUsefulnessLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this KnowledgeEntryUsefulnessLoadSpan instance is rooted on.</param>
        internal KnowledgeEntryUsefulnessLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal KnowledgeEntryUsefulnessLoadSpan(KnowledgeEntryUsefulnessLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
        } 

		/// <summary>
		/// This type declares no joined spans, so only the base flags matter. Any joined span added
		/// later must be ORed in, or its flag would not register as a load.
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
		/// Used internally to merge two trees of KnowledgeEntryUsefulnessLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(KnowledgeEntryUsefulnessLoadSpan loadSpan) 
		{ 
			// All merging is delegated to the base. This class adds no child span that would need
			// merging or a state copy.
			base.Merge(loadSpan); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            // The base call flags every field this type has. No joined span is declared to flag
            // after it.
            base.LoadAllProperties();

        }
    }
}
