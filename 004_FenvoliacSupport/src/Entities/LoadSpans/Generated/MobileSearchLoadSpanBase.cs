/*
 * Records which parts of a mobile search to load: five scalar values as LoadSpanProperty flags and
 * a nested support-representative span for its owner. A span is built empty or copied from another
 * span. Flags are then raised individually or all together through LoadAllProperties.
 * LoadProperties and IsBaseDirty each reduce the flags or states to one answer. Merge ORs another
 * span's flags into this one, merges the owner span when the incoming owner is marked, and then
 * passes every incoming state to SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region namespaces


    #endregion namespaces

    ///<summary>
    /// A class representing a MobileSearch LoadSpan for populating MobileSearch properties.
    ///</summary>
	public abstract class MobileSearchLoadSpanBase : LoadSpanBase
	{

		#region Private Fields

		/// <summary>
		/// These fields are null until their getter first runs, so members read them only through
		/// the properties.
		/// </summary>
		private LoadSpanProperty name;
		private LoadSpanProperty defaultSortPropertyName;
		private LoadSpanProperty sortAscending;
		private LoadSpanProperty searchFiltersXml;
		private LoadSpanProperty entityType;
		/// <summary>
		/// The owner span is null until the Owner getter builds one linked to this span, or until
		/// the copy constructor copies the source's owner.
		/// </summary>
		private SupportRepresentativeLoadSpan owner;

		#endregion Private Fields

		#region Constructors


		#region MobileSearchLoadSpan copy constructor
        ///<summary> Create a new MobileSearchLoadSpanBase by copying all properties of another MobileSearchLoadSpan.
        ///</summary>
		protected MobileSearchLoadSpanBase(MobileSearchLoadSpanBase loadSpan)
			: 
			this
			(
				false, 
				null
			)
		{
			// Chains to the two-argument constructor with false and no instantiating span, then
			// copies the span's own Load flag and each scalar flag. The getters create missing
			// objects on both sides.
			this.Load = loadSpan.Load;

			this.Name.Load = loadSpan.Name.Load;
			this.DefaultSortPropertyName.Load = loadSpan.DefaultSortPropertyName.Load;
			this.SortAscending.Load = loadSpan.SortAscending.Load;
			this.SearchFiltersXml.Load = loadSpan.SearchFiltersXml.Load;
			this.EntityType.Load = loadSpan.EntityType.Load;

			// The owner is copied only when the source marks it for loading; otherwise the field
			// stays null until the getter supplies a fresh, unmarked owner.
			if (loadSpan.Owner.Load)
			{
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}

		#endregion MobileSearchLoadSpan copy constructor


		#region MobileSearch generated base constructor
        ///<summary> Create a new MobileSearchLoadSpanBase indicating whether or not all properties should be loaded.
        ///</summary>
		protected MobileSearchLoadSpanBase(
			bool loadAllProperties, 
			LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion MobileSearch generated base constructor

		#endregion Constructors

		#region Properties

		public LoadSpanProperty Name
		{
			get
			{
				if (this.name == null)
				{
					this.name = new LoadSpanProperty(this);
				}

				return this.name;
			}
		}

		public LoadSpanProperty DefaultSortPropertyName
		{
			get
			{
				if (this.defaultSortPropertyName == null)
				{
					this.defaultSortPropertyName = new LoadSpanProperty(this);
				}

				return this.defaultSortPropertyName;
			}
		}

		public LoadSpanProperty SortAscending
		{
			get
			{
				if (this.sortAscending == null)
				{
					this.sortAscending = new LoadSpanProperty(this);
				}

				return this.sortAscending;
			}
		}

		public LoadSpanProperty SearchFiltersXml
		{
			get
			{
				if (this.searchFiltersXml == null)
				{
					this.searchFiltersXml = new LoadSpanProperty(this);
				}

				return this.searchFiltersXml;
			}
		}

		public LoadSpanProperty EntityType
		{
			get
			{
				if (this.entityType == null)
				{
					this.entityType = new LoadSpanProperty(this);
				}

				return this.entityType;
			}
		}


		/// <summary>
		/// On first access, the getter builds the owner span with a false load-all flag and this
		/// span as its instantiating span.
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (this.owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan
					(
						false, 
						this
					);
				}

				return this.owner;
			}
		}

		#endregion Properties

		#region Methods

		#region LoadProperties

		/// <summary>
		/// The OR stops at the first true flag. For example, with only Owner.Load set, all five
		/// scalars are read as false before Owner returns true. The owner counts by its own Load
		/// flag, not by its inner properties.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return 
					this.Name.Load || 					this.DefaultSortPropertyName.Load || 					this.SortAscending.Load || 					this.SearchFiltersXml.Load || 					this.EntityType.Load || 
					this.Owner.Load				;
			}
		}

		#endregion LoadProperties

		#region IsBaseDirty

		/// <summary>
		/// Returns true as soon as any scalar or the owner span reports LoadSpanState.Dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{	
				return 
					this.Name.State.Equals(LoadSpanState.Dirty) || 					this.DefaultSortPropertyName.State.Equals(LoadSpanState.Dirty) || 					this.SortAscending.State.Equals(LoadSpanState.Dirty) || 					this.SearchFiltersXml.State.Equals(LoadSpanState.Dirty) || 					this.EntityType.State.Equals(LoadSpanState.Dirty) || 
					this.Owner.State.Equals(LoadSpanState.Dirty)				;
			}
		}

		#endregion IsBaseDirty

		#region Merge

		/// <summary>
		/// Flags only widen. For example, if this span loads Name and the incoming span loads
		/// SortAscending, both are loaded afterwards, and no flag is ever cleared.
		/// </summary>
		internal virtual void Merge(MobileSearchLoadSpan loadSpan)
		{
			this.Name.Load = this.Name.Load || loadSpan.Name.Load; 
			this.DefaultSortPropertyName.Load = this.DefaultSortPropertyName.Load || loadSpan.DefaultSortPropertyName.Load; 
			this.SortAscending.Load = this.SortAscending.Load || loadSpan.SortAscending.Load; 
			this.SearchFiltersXml.Load = this.SearchFiltersXml.Load || loadSpan.SearchFiltersXml.Load; 
			this.EntityType.Load = this.EntityType.Load || loadSpan.EntityType.Load; 

			// The owner merges recursively only when the incoming owner is marked, so an unmarked
			// incoming owner changes nothing here.
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}

			// States are passed on after all flags and the owner merge are done, for all six
			// members whether or not they are marked.
			this.Name.SetState(loadSpan.Name.State); 
			this.DefaultSortPropertyName.SetState(loadSpan.DefaultSortPropertyName.State); 
			this.SortAscending.SetState(loadSpan.SortAscending.State); 
			this.SearchFiltersXml.SetState(loadSpan.SearchFiltersXml.State); 
			this.EntityType.SetState(loadSpan.EntityType.State); 
			this.Owner.SetState(loadSpan.Owner.State); 		}

		#endregion Merge

		#region LoadAllProperties

		/// <summary>
		/// Sets the owner span's own Load flag, but not the flags of the owner's inner properties.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Name.Load = true; 
			this.DefaultSortPropertyName.Load = true; 
			this.SortAscending.Load = true; 
			this.SearchFiltersXml.Load = true; 
			this.EntityType.Load = true; 
			this.Owner.Load = true; 		}

		#endregion LoadAllProperties

		#endregion Methods
	}
}
