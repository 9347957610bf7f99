using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using System; 
 
namespace Fenvolia.cSupport.Entities.LoadSpans
{ 
	/// <summary> 
	/// MobileSearchLoadSpan is used to customize the properties you load on a 
	/// given object.  By default only the primary key, a display name and common 
	/// properties for the given object will be populated. 
	/// 
	/// Use this class to load additional properties, by setting properties to true. 
	/// To load all JOINED object properties, use the LoadAllProperties method on this 
	/// class. 
	/// </summary> 
	public class MobileSearchLoadSpan : MobileSearchLoadSpanBase 
	{
        /// <summary>
        /// Constructor that creates an instance of MobileSearchLoadSpan.
        /// </summary>
        public MobileSearchLoadSpan() : this(false, null) { }

        /// <summary>
        /// Constructor that controls all settings on MobileSearchLoadSpan.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        public MobileSearchLoadSpan(bool loadAllProperties) : this(loadAllProperties, null) { }

        /// <summary>
        /// Constructor intended for use internally by SmartObjects.
        /// </summary>
        /// <param name="loadAllProperties">If set to true, automatically flag all the properties in the load span to load, including the joined properties.</param>
        /// <param name="instantiatingLoadSpan">The parent LoadSpan that this MobileSearchLoadSpan instance is rooted on.</param>
        internal MobileSearchLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

        /// <summary>
        /// Internal constructor.
        /// </summary>
        internal MobileSearchLoadSpan(MobileSearchLoadSpan loadSpan)
            : base(loadSpan 
					)
        {
            // Unlike joined spans, this flag is copied every time. Reading SearchFilters also
            // creates it and wires its handler, so a true value goes on to flag SearchFiltersXml
            // on the copy.
            this.SearchFilters.Load = loadSpan.SearchFilters.Load;
        }

		LoadSpanProperty searchFilters;

		/// <summary>
		/// Gets the LoadSpanProperty that is used to load the Xml version of a the Substring and NotSubstring Properties.
		/// </summary>
		public LoadSpanProperty SearchFilters
		{
			get
			{
				// Created once with the handler attached at the same time, so the handler is never
				// hooked up twice.
				if (this.searchFilters == null)
				{
					this.searchFilters = new LoadSpanProperty(this); 
					this.searchFilters.LoadSetTrue += new LoadSpanElement.EmptyEventHandler(SearchFilters_LoadSetTrue);
				}

				return this.searchFilters;
			}
		} 

		internal override bool LoadProperties
		{
			get
			{
				// A SearchFilters request alone makes this span report properties to load.
				return base.LoadProperties ||
					this.SearchFilters.Load;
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
					this.SearchFilters.State.Equals(LoadSpanState.Dirty);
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
		/// Used internally to merge two trees of MobileSearchLoadSpan 
		/// objects. 
		/// </summary> 
		/// <param name="loadSpan">The subclassed object whose properties will be pulled in.</param> 
		internal override void Merge(MobileSearchLoadSpan loadSpan) 
		{ 
			base.Merge(loadSpan); 
			// The OR lets a merge add the flag but never clear it. For example, true here with
			// false incoming stays true.
			this.SearchFilters.Load = this.SearchFilters.Load || 
				loadSpan.SearchFilters.Load;
			// The incoming state is always taken, whatever the Load values were.
			this.SearchFilters.SetState(loadSpan.SearchFilters.State); 
		}

        /// <summary>
        /// Loads all properties on an object.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

			// Setting the flag last lets the LoadSetTrue handler wired in the getter carry the
			// request on to SearchFiltersXml.
			this.SearchFilters.Load = true; 
        }

		/// <summary> 
		/// Called when the SearchFilters property is set to true. 
		/// </summary> 
		private void SearchFilters_LoadSetTrue() 
		{ 
			// SearchFilters is served from SearchFiltersXml, so requesting the filters flags that
			// field as well.
			this.SearchFiltersXml.Load = true; 
		} 
    }
}
