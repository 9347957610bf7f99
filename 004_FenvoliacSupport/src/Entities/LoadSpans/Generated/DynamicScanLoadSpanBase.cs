/*
 * Holds load flags for the dynamic scan fields Title, ScanDate, MachineName and PendingDeletion,
 * plus a nested SupportRepresentativeLoadSpan for Rep. The flag properties and Rep are created
 * lazily, with this span passed to Rep as its instantiating span. LoadProperties and IsBaseDirty
 * combine the four fields and Rep. Merge OR-s the flags, merges Rep and copies states, and the
 * copy constructor duplicates the flags and, when it is selected, Rep.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class DynamicScanLoadSpanBase : LoadSpanBase
	{
        #region Field Declarations

		private LoadSpanProperty title;
		private LoadSpanProperty scanDate;
		private LoadSpanProperty machineName;
		private LoadSpanProperty pendingDeletion;
		private SupportRepresentativeLoadSpan rep;

        #endregion

		#region Constructors

		/// <summary>
		/// Starts from an empty span with no instantiating span, then copies the span-level and
		/// field Load flags.
		/// </summary>
		protected DynamicScanLoadSpanBase(DynamicScanLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.Title.Load = loadSpan.Title.Load;
			this.ScanDate.Load = loadSpan.ScanDate.Load;
			this.MachineName.Load = loadSpan.MachineName.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			// Rep is copied only when the source selects it; otherwise rep stays null and the
			// accessor later builds an unselected one.
			if (loadSpan.Rep.Load)
			{
				this.rep = new SupportRepresentativeLoadSpan(loadSpan.Rep);
			}
		}

		protected DynamicScanLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Public Properties

		public LoadSpanProperty Title
		{
		    get
		    {
		        if (this.title == null)
		        {
		            this.title = new LoadSpanProperty(this);
		        }

		        return this.title;
		    }
		}
		public LoadSpanProperty ScanDate
		{
		    get
		    {
		        if (this.scanDate == null)
		        {
		            this.scanDate = new LoadSpanProperty(this);
		        }

		        return this.scanDate;
		    }
		}
		public LoadSpanProperty MachineName
		{
		    get
		    {
		        if (this.machineName == null)
		        {
		            this.machineName = new LoadSpanProperty(this);
		        }

		        return this.machineName;
		    }
		}
		public LoadSpanProperty PendingDeletion
		{
		    get
		    {
		        if (this.pendingDeletion == null)
		        {
		            this.pendingDeletion = new LoadSpanProperty(this);
		        }

		        return this.pendingDeletion;
		    }
		}

		public SupportRepresentativeLoadSpan Rep
		{
		    get
		    {
		        if (this.rep == null)
		        {
		            // A new Rep is built with loading off and this span passed as its
		            // instantiating span.
		            this.rep = new SupportRepresentativeLoadSpan(false, this);
		        }

		        return this.rep;
		    }
		}

		#endregion

		#region Internal Properties

        internal virtual bool LoadProperties
		{
		    get
		    {
                // Reading Rep here creates it if absent. Rep.Load counts the same as a field flag,
                // so selecting only the relation still makes this true.
                return this.Title.Load || this.ScanDate.Load || this.MachineName.Load || this.PendingDeletion.Load || this.Rep.Load;
            }
		}

		internal bool IsBaseDirty
		{
		    get
		    {
                return this.Title.State.Equals(LoadSpanState.Dirty) || this.ScanDate.State.Equals(LoadSpanState.Dirty) || this.MachineName.State.Equals(LoadSpanState.Dirty) || this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || this.Rep.State.Equals(LoadSpanState.Dirty);
            }
		}

		#endregion

		#region Internal Methods

        internal virtual void Merge(DynamicScanLoadSpan loadSpan)
        {
            this.Title.Load = this.Title.Load || loadSpan.Title.Load;
            this.ScanDate.Load = this.ScanDate.Load || loadSpan.ScanDate.Load;
            this.MachineName.Load = this.MachineName.Load || loadSpan.MachineName.Load;
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            // Rep is merged only when the other span selects it, so an unselected incoming Rep
            // leaves this span's Rep selection unchanged.
            if (loadSpan.Rep.Load)
            {
                this.Rep.Merge(loadSpan.Rep);
            }

            this.Title.SetState(loadSpan.Title.State);
            this.ScanDate.SetState(loadSpan.ScanDate.State);
            this.MachineName.SetState(loadSpan.MachineName.State);
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            // Rep takes its state from the other span even when its selection was not merged
            // above.
            this.Rep.SetState(loadSpan.Rep.State);
        }

		#endregion

		#region Public Methods

		public override void LoadAllProperties()
		{
			this.Title.Load = true;
			this.ScanDate.Load = true;
			this.MachineName.Load = true;
			this.PendingDeletion.Load = true;
			// Selects Rep itself but does not call LoadAllProperties on it, so Rep's own fields
			// keep their current flags.
			this.Rep.Load = true;
		}

		#endregion
	}
}
