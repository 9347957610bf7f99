/*
 * Marks which fields of a representative goal record should be loaded. It holds a lazily created
 * LoadSpanProperty for the goal and its three dates, plus a nested SupportRepresentativeLoadSpan
 * for the representative. Flags are set directly or by LoadAllProperties, combined by Merge, and
 * summarised by LoadProperties and IsBaseDirty.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class RepGoalLoadSpanBase : LoadSpanBase
	{
		private LoadSpanProperty goal;
		private LoadSpanProperty createdDate;
		private LoadSpanProperty deadlineDate;
		private LoadSpanProperty actualFinishDate;
		private SupportRepresentativeLoadSpan supportRepresentative;

		/// <summary>
		/// Copies the span's Load flag and each field's Load flag, but no states. The
		/// representative span is rebuilt only when the source marks it for loading. Otherwise it
		/// stays null until its getter creates an empty one bound to this span.
		/// </summary>
		protected RepGoalLoadSpanBase(RepGoalLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Goal.Load = loadSpan.Goal.Load;
			this.CreatedDate.Load = loadSpan.CreatedDate.Load;
			this.DeadlineDate.Load = loadSpan.DeadlineDate.Load;
			this.ActualFinishDate.Load = loadSpan.ActualFinishDate.Load;

			if (loadSpan.SupportRepresentative.Load)
			{
				this.supportRepresentative = new SupportRepresentativeLoadSpan(loadSpan.SupportRepresentative);
			}
		}

		protected RepGoalLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan) { }

		public LoadSpanProperty Goal
		{
			get
			{
				if (this.goal == null)
				{
					this.goal = new LoadSpanProperty(this);
				}

				return this.goal;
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

		public LoadSpanProperty DeadlineDate
		{
			get
			{
				if (this.deadlineDate == null)
				{
					this.deadlineDate = new LoadSpanProperty(this);
				}

				return this.deadlineDate;
			}
		}

		public LoadSpanProperty ActualFinishDate
		{
			get
			{
				if (this.actualFinishDate == null)
				{
					this.actualFinishDate = new LoadSpanProperty(this);
				}

				return this.actualFinishDate;
			}
		}

		public SupportRepresentativeLoadSpan SupportRepresentative
		{
			get
			{
				if (this.supportRepresentative == null)
				{
					this.supportRepresentative = new SupportRepresentativeLoadSpan(false, this);
				}

				return this.supportRepresentative;
			}
		}

		/// <summary>
		/// True if any field or the representative span is marked to load. Getters run in order and
		/// stop at the first true, creating property objects along the way.
		/// </summary>
		internal virtual bool LoadProperties
		{
			get
			{
				return this.Goal.Load ||
				       this.CreatedDate.Load ||
				       this.DeadlineDate.Load ||
				       this.ActualFinishDate.Load ||
				       this.SupportRepresentative.Load;
			}
		}

		/// <summary>
		/// Checks each field's State, then the representative span's own State, for
		/// LoadSpanState.Dirty, stopping at the first match.
		/// </summary>
		internal bool IsBaseDirty
		{
			get
			{
				return this.Goal.State.Equals(LoadSpanState.Dirty) ||
				       this.CreatedDate.State.Equals(LoadSpanState.Dirty) ||
				       this.DeadlineDate.State.Equals(LoadSpanState.Dirty) ||
				       this.ActualFinishDate.State.Equals(LoadSpanState.Dirty) ||
				       this.SupportRepresentative.State.Equals(LoadSpanState.Dirty);
			}
		}

		/// <summary>
		/// Load flags are ORed, so a field loaded in either span stays loaded. For example, Goal
		/// true here and false there stays true.
		/// </summary>
		internal virtual void Merge(RepGoalLoadSpan loadSpan)
		{
			this.Goal.Load = this.Goal.Load || loadSpan.Goal.Load;
			this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
			this.DeadlineDate.Load = this.DeadlineDate.Load || loadSpan.DeadlineDate.Load;
			this.ActualFinishDate.Load = this.ActualFinishDate.Load || loadSpan.ActualFinishDate.Load;

			// Merged only when loadSpan loads the representative. Its state is passed by SetState
			// below either way.
			if (loadSpan.SupportRepresentative.Load)
			{
				this.SupportRepresentative.Merge(loadSpan.SupportRepresentative);
			}

			this.Goal.SetState(loadSpan.Goal.State);
			this.CreatedDate.SetState(loadSpan.CreatedDate.State);
			this.DeadlineDate.SetState(loadSpan.DeadlineDate.State);
			this.ActualFinishDate.SetState(loadSpan.ActualFinishDate.State);
			this.SupportRepresentative.SetState(loadSpan.SupportRepresentative.State);
		}

		/// <summary>
		/// Sets every field flag and the representative span's own Load flag to true, leaving
		/// states alone.
		/// </summary>
		public override void LoadAllProperties()
		{
			this.Goal.Load = true;
			this.CreatedDate.Load = true;
			this.DeadlineDate.Load = true;
			this.ActualFinishDate.Load = true;
			this.SupportRepresentative.Load = true;
		}
	}
}
