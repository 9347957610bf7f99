/*
 * Tracks which values of a problem correspondence history record should be loaded and what change
 * state each has. It keeps one lazily created flag-and-state pair per value, plus a nested span
 * for the owner. The copy constructor clones load flags, Merge widens them and passes another
 * span's states on, and LoadProperties and IsBaseDirty fold all pairs into one answer.
 */
using System;

using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated {
	/// <summary>
	/// Provides the base class for the <see cref="ProblemCorrespondenceHistoryLoadSpan"/> helper class.
	/// </summary>
	/// <remarks>
	/// This class is not intended to be used directly in the context of a controller/view or display renderer.
	/// Changes here will be lost on generation.
	/// </remarks>
	public abstract class ProblemCorrespondenceHistoryLoadSpanBase : LoadSpanBase
	{
		#region Fields

		/// <summary>
		/// Each field stays null until its getter first runs, so merely reading a flag can allocate
		/// its pair.
		/// </summary>
		private LoadSpanProperty createdDate;
		private LoadSpanProperty entry;
		private LoadSpanProperty problemNumber;
		private SupportRepresentativeLoadSpan owner;

		#endregion Fields
		#region Constructors

		/// <summary>
		/// Only Load flags are copied, not states.
		/// </summary>
		protected ProblemCorrespondenceHistoryLoadSpanBase(
			ProblemCorrespondenceHistoryLoadSpanBase loadSpan)
			: this(false, null)
		{
			// Set load for whole load span.
			this.Load = loadSpan.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.Entry.Load = loadSpan.Entry.Load;
			this.ProblemNumber.Load = loadSpan.ProblemNumber.Load;
			// An unflagged owner is left null here and is later built unflagged by the getter.
			// Reading loadSpan.Owner creates the source's owner if it had none.
			if (loadSpan.Owner.Load)
			{
				this.owner = new SupportRepresentativeLoadSpan(loadSpan.Owner);
			}
		}

		protected ProblemCorrespondenceHistoryLoadSpanBase(
			bool loadAllProperties,
			LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion Constructors
	
		#region Properties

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

		public LoadSpanProperty Entry
		{
			get
			{
				if (this.entry == null)
				{
					this.entry = new LoadSpanProperty(this);
				}
				return this.entry;
			}
		}

		public LoadSpanProperty ProblemNumber
		{
			get
			{
				if (this.problemNumber == null)
				{
					this.problemNumber = new LoadSpanProperty(this);
				}
				return this.problemNumber;
			}
		}

		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if (owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}
				return owner;
			}
		}
		#endregion

		#region Methods

		internal virtual bool LoadProperties
		{
			get
			{
				// The OR short-circuits: when CreatedDate.Load is true, the other getters are not
				// called and their pairs are not created.
				return 
					this.CreatedDate.Load ||
					this.Entry.Load ||
					this.ProblemNumber.Load ||
					this.Owner.Load;
			}
		}

		/// <summary>
		/// True when any pair, or the owner span, reports Dirty.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return 
					this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
					this.Entry.State.Equals(LoadSpanState.Dirty) ||
					this.ProblemNumber.State.Equals(LoadSpanState.Dirty) ||
					this.Owner.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Flags only widen. False with an incoming true becomes true, and true with an incoming
		/// false stays true.
		/// </summary>
		internal virtual void Merge(Fenvolia.cSupport.Entities.LoadSpans.ProblemCorrespondenceHistoryLoadSpan loadSpan)
		{
			// Merge the load span with the existing values and refresh the state.
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
			this.ProblemNumber.Load = this.ProblemNumber.Load || loadSpan.ProblemNumber.Load;
			// The owner is merged only when the incoming owner is flagged, yet its state is passed
			// on below in every case, which also creates this span's owner if missing.
			if (loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}

			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.Entry.SetState(loadSpan.Entry.State);
			this.ProblemNumber.SetState(loadSpan.ProblemNumber.State);
			this.Owner.SetState(loadSpan.Owner.State);
		}

		public override void LoadAllProperties()
		{
			this.CreatedDate.Load = true;
			this.Entry.Load = true;
			this.ProblemNumber.Load = true;
			this.Owner.Load = true;
		}

		#endregion Methods
	}
}
