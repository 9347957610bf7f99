using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System; 
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// InventoryScanDefinitionLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class InventoryScanDefinitionLoadSpan : InventoryScanDefinitionLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of InventoryScanDefinitionLoadSpan.
        /// </summary>
        public InventoryScanDefinitionLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on InventoryScanDefinitionLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public InventoryScanDefinitionLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this InventoryScanDefinitionLoadSpan instance is rooted on.</param>
        internal InventoryScanDefinitionLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal InventoryScanDefinitionLoadSpan(InventoryScanDefinitionLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
			// Assets are copied only when the source flags them. Otherwise the getter later
			// creates a new, unflagged child and the copy does not share the source's instance.
			// Reading the source's property creates its child if none existed.
			if (loadSpan.Assets.Load)
				this.assets = new AssetLoadSpan(loadSpan.Assets); 
        }

		AssetLoadSpan assets;

		/// <summary>
		/// Sets the properties to load on all Assets associated with this InventoryScanDefinition through its ExecutedInventoryScans.
		/// </summary>
		public AssetLoadSpan Assets
		{
			get
			{
				// The child is created lazily with loadAllProperties false and this span as
				// parent, so the property never returns null.
				if (this.assets == null)
				{
					this.assets = new AssetLoadSpan(false, this); 
				}

				return this.assets;
			}
		} 

		internal override bool LoadProperties
		{
			get
			{
				// A flag on the assets span alone makes this span report properties to load, even
				// with none of its own fields set.
				return base.LoadProperties ||
					this.Assets.Load;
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
					this.Assets.State.Equals(LoadSpanState.Dirty);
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
		/// Used internally to merge two trees of InventoryScanDefinitionLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(InventoryScanDefinitionLoadSpan loadSpan) 
		{ 
			base.Merge(loadSpan); 
			// Base flags are merged first. The assets span merges only when the incoming one is
			// flagged, leaving this side's asset flags alone otherwise.
			if (loadSpan.Assets.Load) 
				this.Assets.Merge(loadSpan.Assets); 

			// This runs whether or not a merge happened, so the incoming assets span's state
			// always replaces this one's.
			this.Assets.SetState(loadSpan.Assets.State); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

			// After the base fields, the assets collection is flagged, which also makes
			// LoadProperties return true.
			this.Assets.Load = true; 
        }
    }
}
