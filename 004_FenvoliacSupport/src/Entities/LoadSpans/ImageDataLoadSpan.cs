using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System; 
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// ImageDataLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class ImageDataLoadSpan : ImageDataLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of ImageDataLoadSpan.
        /// </summary>
        public ImageDataLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on ImageDataLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public ImageDataLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this ImageDataLoadSpan instance is rooted on.</param>
        internal ImageDataLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal ImageDataLoadSpan(ImageDataLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
			// The Group span is copied only when the source has it flagged. Otherwise the getter
			// supplies a new, unflagged child on first use. Reading the source's property creates
			// its child if it was still null.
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
				// The child is built lazily with loadAllProperties false and this span as parent.
				// The property never returns null.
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
				// A flag on the joined Group span counts as a load request even when no property
				// of this span's own is set.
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
		/// Used internally to merge two trees of ImageDataLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(ImageDataLoadSpan loadSpan) 
		{ 
			base.Merge(loadSpan); 
			// The base merge runs first. The child merge is skipped when the incoming Group span
			// is not flagged, which keeps this side's child flags intact.
			if (loadSpan.GroupsWithAccess.Load) 
				this.GroupsWithAccess.Merge(loadSpan.GroupsWithAccess); 

			// The incoming child's state is taken unconditionally, after any merge above.
			this.GroupsWithAccess.SetState(loadSpan.GroupsWithAccess.State); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

			// Flags the joined Group span after the base fields, so LoadProperties also reports
			// true through it.
			this.GroupsWithAccess.Load = true; 
        }
    }
}
