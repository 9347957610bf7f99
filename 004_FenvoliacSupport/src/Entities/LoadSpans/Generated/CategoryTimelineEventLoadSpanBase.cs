/*
 * Describes which fields and related entities of a CategoryTimelineEvent should be fetched: one
 * simple field, CreatedDate, and nested spans for Incident, Category, Problem and Change. Each
 * member is created on first getter access with this span as owner. Copying, LoadProperties,
 * IsBaseDirty, Merge and LoadAllProperties all go through the same five getters in the same order.
 * The derived CategoryTimelineEventLoadSpan adds no members and forwards to these.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    using System;
    using System.Security;

    /// <summary>
    /// The auto-generated LoadSpan base class for the CategoryTimelineEvent entity.
    /// </summary>
	public abstract class CategoryTimelineEventLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty createdDate;
		private IncidentLoadSpan incident;
		private CategoryLoadSpan category;
		private ProblemLoadSpan problem;
		private ChangeLoadSpan change;

		/// <summary>
		/// Copy constructor. Chaining to this(false, null) leaves the copy without an instantiating
		/// span before the source's flags are applied.
		/// </summary>
		protected CategoryTimelineEventLoadSpanBase(CategoryTimelineEventLoadSpanBase loadSpan)
			:
				this(false, null)
		{
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			// A nested span is deep-copied only when requested; otherwise it stays null and is
			// recreated unrequested on access. Checking loadSpan.Incident creates it on the source
			// if it was absent.
			if (loadSpan.Incident.Load)
			{
				this.incident = new IncidentLoadSpan(loadSpan.Incident);
			}
			if (loadSpan.Category.Load)
			{
				this.category = new CategoryLoadSpan(loadSpan.Category);
			}
			if (loadSpan.Problem.Load)
			{
				this.problem = new ProblemLoadSpan(loadSpan.Problem);
			}
			if (loadSpan.Change.Load)
			{
				this.change = new ChangeLoadSpan(loadSpan.Change);
			}
		}

		protected CategoryTimelineEventLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
			: base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		/// <summary>
		/// A LoadSpanProperty representing the CreatedDate property 
		/// </summary>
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

		/// <summary>
		/// A LoadSpanProperty representing the Incident property 
		/// </summary>
		public IncidentLoadSpan Incident
		{
			get
			{
				if (this.incident == null)
				{
					// Starts unrequested, with this span as its instantiating span.
					this.incident = new IncidentLoadSpan(false, this);
				}

				return this.incident;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Category property 
		/// </summary>
		public CategoryLoadSpan Category
		{
			get
			{
				if (this.category == null)
				{
					this.category = new CategoryLoadSpan(false, this);
				}

				return this.category;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Problem property 
		/// </summary>
		public ProblemLoadSpan Problem
		{
			get
			{
				if (this.problem == null)
				{
					this.problem = new ProblemLoadSpan(false, this);
				}

				return this.problem;
			}
		}

		/// <summary>
		/// A LoadSpanProperty representing the Change property 
		/// </summary>
		public ChangeLoadSpan Change
		{
			get
			{
				if (this.change == null)
				{
					this.change = new ChangeLoadSpan(false, this);
				}

				return this.change;
			}
		}

		internal virtual bool LoadProperties
		{
			get
			{
				// True if any of the five members requests loading. Each getter reached creates
				// its member as a side effect.
				return this.CreatedDate.Load || this.Incident.Load || this.Category.Load || this.Problem.Load || this.Change.Load;
			}
		}

		internal bool IsBaseDirty
		{
			get
			{
				// Dirty when any member's State equals LoadSpanState.Dirty.
				return this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||       
                       this.Incident.State.Equals(LoadSpanState.Dirty) ||       
                       this.Category.State.Equals(LoadSpanState.Dirty) ||       
                       this.Problem.State.Equals(LoadSpanState.Dirty) ||       
                       this.Change.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Union of requests: a CreatedDate flag set on either side stays set. Nested spans are
		/// merged only when the incoming side requested them.
		/// </summary>
		internal virtual void Merge(CategoryTimelineEventLoadSpan loadSpan)
		{
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			if (loadSpan.Incident.Load)
			{
				this.Incident.Merge(loadSpan.Incident);
			}
			if (loadSpan.Category.Load)
			{
				this.Category.Merge(loadSpan.Category);
			}
			if (loadSpan.Problem.Load)
			{
				this.Problem.Merge(loadSpan.Problem);
			}
			if (loadSpan.Change.Load)
			{
				this.Change.Merge(loadSpan.Change);
			}
			// States are copied to all five members after the flags, regardless of which ones are
			// requested.
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Incident.SetState(loadSpan.Incident.State);
			this.Category.SetState(loadSpan.Category.State);
			this.Problem.SetState(loadSpan.Problem.State);
			this.Change.SetState(loadSpan.Change.State);
		}

        /// <summary>
        /// Sets all the LoadSpan properties of the <see cref="CategoryTimelineEventLoadSpan"/> to true.
        /// </summary>
        public override void LoadAllProperties()
        { 
			// Only the nested spans' own flags are set; their inner fields are left as they are.
			this.CreatedDate.Load = true;
			this.Incident.Load = true;
			this.Category.Load = true;
			this.Problem.Load = true;
			this.Change.Load = true;
        }
	}
}
