using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System; 
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// HeadlineLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class HeadlineLoadSpan : HeadlineLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of HeadlineLoadSpan.
        /// </summary>
        public HeadlineLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on HeadlineLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public HeadlineLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this HeadlineLoadSpan instance is rooted on.</param>
        internal HeadlineLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal HeadlineLoadSpan(HeadlineLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
			// The child span is copied only when the source flags it for loading. Otherwise the
			// field stays null and the getter later builds a fresh, unflagged child. A copy never
			// shares its Group span instance with the source. Reading loadSpan.GroupsWithAccess
			// here also creates the source's child if it had none.
			if (loadSpan.GroupsWithAccess.Load)
				this.groupsWithAccess = new GroupLoadSpan(loadSpan.GroupsWithAccess); 
        }

		GroupLoadSpan groupsWithAccess;

		/// <summary>
		/// Sets the properties to load on the related Group.
		/// </summary>
		public GroupLoadSpan GroupsWithAccess
		{
			get
			{
				// The child is created on first access with loadAllProperties false and this span
				// as its parent. The property never returns null, so callers can set nested flags
				// directly.
				if (this.groupsWithAccess == null)
				{
					this.groupsWithAccess = new GroupLoadSpan(false, this); 
				}

				return this.groupsWithAccess;
			}
		} 

		internal override bool LoadProperties
		{
			get
			{
				// A load flag on the joined Group span alone is enough to make this span report
				// properties to load. Reading the getter here also instantiates the child.
				return base.LoadProperties ||
					this.GroupsWithAccess.Load;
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
					this.GroupsWithAccess.State.Equals(LoadSpanState.Dirty);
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
		/// Used internally to merge two trees of HeadlineLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(HeadlineLoadSpan loadSpan) 
		{ 
			base.Merge(loadSpan); 
			// Base flags are merged first. The joined span is merged only when the incoming one is
			// flagged, so an unflagged source leaves this side's child flags as they were.
			if (loadSpan.GroupsWithAccess.Load) 
				this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess); 

			// This runs whether or not the merge above happened, so the incoming child's state
			// always replaces this child's state.
			this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

			// After the base fields, the joined Group span is flagged, which also makes
			// LoadProperties report true.
			this.GroupsWithAccess.Load = true; 
        }

        /// <summary>
        /// Sets the appropriate Load properties needed to load group access.
        /// </summary>
        public void LoadGroupAccessProperties()
        {
            // Group access needs the group link plus each group's Name and GroupType. Unlike
            // LoadAllProperties, this flags those two fields explicitly.
            this.GroupsWithAccess.Load = true;
            this.GroupsWithAccess.Name.Load = true;
            this.GroupsWithAccess.GroupType.Load = true;
        }
    }
}
