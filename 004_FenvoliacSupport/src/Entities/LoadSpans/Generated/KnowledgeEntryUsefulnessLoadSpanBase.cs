/*
 * Records which parts of a knowledge-entry usefulness record should be loaded: four scalar values,
 * each tracked by a LoadSpanProperty, plus nested spans for the related knowledge entry, customer
 * and support representative. A span starts empty from the two-argument constructor or is copied
 * from another span. Callers then switch flags on one at a time, or all at once with
 * LoadAllProperties. LoadProperties and IsBaseDirty each reduce the flags or states to one
 * boolean. Merge widens this span with another's flags, recurses into nested spans and then passes
 * each incoming state to SetState.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    #region namespaces


    #endregion namespaces

    ///<summary>
    /// A class representing a KnowledgeEntryUsefulness LoadSpan for populating KnowledgeEntryUsefulness properties.
    ///</summary>
	public abstract class KnowledgeEntryUsefulnessLoadSpanBase : LoadSpanBase
	{

		#region Private Fields

		/// <summary>
		/// Each field stays null until its property getter first runs, so other members always go
		/// through the properties rather than the fields.
		/// </summary>
		private LoadSpanProperty comments;
		private LoadSpanProperty isUseful;
		private LoadSpanProperty isNotUseful;
		private LoadSpanProperty createdDate;
		/// <summary>
		/// Nested spans are null until a getter builds one with a false load-all flag and this span
		/// as its instantiating span, or until the copy constructor copies one from the source.
		/// </summary>
		private KnowledgeEntryLoadSpan knowledgeEntry;
		private CustomerLoadSpan customer;
		private SupportRepresentativeLoadSpan supportRepresentative;

		#endregion Private Fields

		#region Constructors


		#region KnowledgeEntryUsefulnessLoadSpan copy constructor
        ///<summary> Create a new KnowledgeEntryUsefulnessLoadSpanBase by copying all properties of another KnowledgeEntryUsefulnessLoadSpan.
        ///</summary>
		protected KnowledgeEntryUsefulnessLoadSpanBase(KnowledgeEntryUsefulnessLoadSpanBase loadSpan)
			: 
			this
			(
				false, 
				null
			)
		{
			// Starts from the two-argument constructor with false and no instantiating span, then
			// copies the span's own Load flag and each scalar flag. Every getter used here creates
			// its object if it is missing, on this span and on the source alike.
			this.Load = loadSpan.Load;

			this.Comments.Load = loadSpan.Comments.Load;
			this.IsUseful.Load = loadSpan.IsUseful.Load;
			this.IsNotUseful.Load = loadSpan.IsNotUseful.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;

			// A nested span is copied only when the source marks it for loading; otherwise the
			// field stays null and the getter later supplies a fresh child linked to this span.
			if (loadSpan.KnowledgeEntry.Load)
			{
				this.knowledgeEntry = new KnowledgeEntryLoadSpan(loadSpan.KnowledgeEntry);
			}

			if (loadSpan.Customer.Load)
			{
				this.customer = new CustomerLoadSpan(loadSpan.Customer);
			}

			if (loadSpan.SupportRepresentative.Load)
			{
				this.supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
			}
		}

		#endregion KnowledgeEntryUsefulnessLoadSpan copy constructor


		#region KnowledgeEntryUsefulness generated base constructor
        ///<summary> Create a new KnowledgeEntryUsefulnessLoadSpanBase indicating whether or not all properties should be loaded.
        ///</summary>
		protected KnowledgeEntryUsefulnessLoadSpanBase(
			bool loadAllProperties, 
			LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion KnowledgeEntryUsefulness generated base constructor

		#endregion Constructors

		#region Properties

		public LoadSpanProperty Comments
		{
			get
			{
				if (this.comments == null)
				{
					this.comments = new LoadSpanProperty(this);
				}

				return this.comments;
			}
		}

		public LoadSpanProperty IsUseful
		{
			get
			{
				if (this.isUseful == null)
				{
					this.isUseful = new LoadSpanProperty(this);
				}

				return this.isUseful;
			}
		}

		public LoadSpanProperty IsNotUseful
		{
			get
			{
				if (this.isNotUseful == null)
				{
					this.isNotUseful = new LoadSpanProperty(this);
				}

				return this.isNotUseful;
			}
		}

		public LoadSpanProperty CreatedDate
		{
			get
			{
				if (this.createdDate == null)
				{
					this.createdDate = new LoadSpanProperty(this);
				}

				return this.createdDate;
			}
		}

		public KnowledgeEntryLoadSpan KnowledgeEntry
		{
			get
			{
				if (this.knowledgeEntry == null)
				{
					this.knowledgeEntry = new KnowledgeEntryLoadSpan
					(
						false, 
						this
					);
				}

				return this.knowledgeEntry;
			}
		}


		public CustomerLoadSpan Customer
		{
			get
			{
				if (this.customer == null)
				{
					this.customer = new CustomerLoadSpan
					(
						false, 
						this
					);
				}

				return this.customer;
			}
		}


		public SupportRepresentativeLoadSpan SupportRepresentative
		{
			get
			{
				if (this.supportRepresentative == null)
				{
					this.supportRepresentative = new SupportRepresentativeLoadSpan
					(
						false, 
						this
					);
				}

				return this.supportRepresentative;
			}
		}

		#endregion Properties

		#region Methods

		#region LoadProperties

		/// <summary>
		/// The OR stops at the first true flag; for example, with only CreatedDate.Load set, the
		/// first three scalars read false and CreatedDate gives true. A nested span counts by its
		/// own Load flag alone, and this span's own Load is not read.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return 
					this.Comments.Load || 					this.IsUseful.Load || 					this.IsNotUseful.Load || 					this.CreatedDate.Load || 
					this.KnowledgeEntry.Load || 
					this.Customer.Load || 
					this.SupportRepresentative.Load				;
			}
		}

		#endregion LoadProperties

		#region IsBaseDirty

		/// <summary>
		/// Returns true as soon as one scalar property or nested span reports LoadSpanState.Dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{	
				return 
					this.Comments.State.Equals(LoadSpanState.Dirty) || 					this.IsUseful.State.Equals(LoadSpanState.Dirty) || 					this.IsNotUseful.State.Equals(LoadSpanState.Dirty) || 					this.CreatedDate.State.Equals(LoadSpanState.Dirty) || 
					this.KnowledgeEntry.State.Equals(LoadSpanState.Dirty) || 
					this.Customer.State.Equals(LoadSpanState.Dirty) || 
					this.SupportRepresentative.State.Equals(LoadSpanState.Dirty)				;
			}
		}

		#endregion IsBaseDirty

		#region Merge

		/// <summary>
		/// Flags only widen: false OR true gives true, and true stays true, so a merge can add
		/// loads but never drop one.
		/// </summary>
		internal virtual void Merge(KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			this.Comments.Load = this.Comments.Load || loadSpan.Comments.Load; 
			this.IsUseful.Load = this.IsUseful.Load || loadSpan.IsUseful.Load; 
			this.IsNotUseful.Load = this.IsNotUseful.Load || loadSpan.IsNotUseful.Load; 
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load; 

			// The recursive merge runs only when the incoming child is marked for loading;
			// otherwise this child's flags are left as they are.
			if (loadSpan.KnowledgeEntry.Load)
			{
				this.KnowledgeEntry.Merge(loadSpan.KnowledgeEntry);
			}

			if (loadSpan.Customer.Load)
			{
				this.Customer.Merge(loadSpan.Customer);
			}

			if (loadSpan.SupportRepresentative.Load)
			{
				this.SupportRepresentative.Merge(loadSpan.SupportRepresentative);
			}

			// States are passed on only after all flags and nested merges are done, and for every
			// property, whether or not the incoming one is marked.
			this.Comments.SetState(loadSpan.Comments.State); 
			this.IsUseful.SetState(loadSpan.IsUseful.State); 
			this.IsNotUseful.SetState(loadSpan.IsNotUseful.State); 
			this.CreatedDate.SetState(loadSpan.CreatedDate.State); 
			this.KnowledgeEntry.SetState(loadSpan.KnowledgeEntry.State); 
			this.Customer.SetState(loadSpan.Customer.State); 
			this.SupportRepresentative.SetState(loadSpan.SupportRepresentative.State); 		}

		#endregion Merge

		#region LoadAllProperties

		/// <summary>
		/// Sets the Load flag of each scalar and of each nested span itself; the nested spans' own
		/// properties are not switched on by this call.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Comments.Load = true; 
			this.IsUseful.Load = true; 
			this.IsNotUseful.Load = true; 
			this.CreatedDate.Load = true; 
			this.KnowledgeEntry.Load = true; 
			this.Customer.Load = true; 
			this.SupportRepresentative.Load = true; 		}

		#endregion LoadAllProperties

		#endregion Methods
	}
}
