/*
 * Holds one LoadSpanProperty for each custom change type field: PendingDeletion, Label, Position,
 * EudLabel and Type. It answers whether any of them is to be loaded or is dirty, and each property
 * is created lazily against this span on first read. Merge folds in another span by OR-ing the
 * Load flags and then taking its states, and the copy constructor duplicates the Load flags. A new
 * field therefore needs a field, an accessor and a line in each of these members.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
	public abstract class CustomChangeTypeLoadSpanBase : LoadSpanBase
	{
        #region Field Declarations

		private LoadSpanProperty pendingDeletion;
		private LoadSpanProperty label;
		private LoadSpanProperty position;
		private LoadSpanProperty eudLabel;
		private LoadSpanProperty type;

        #endregion

		#region Constructors

		/// <summary>
		/// Chains to the flag constructor with false and no instantiating span, then copies the
		/// span-level Load and each field's Load flag; field states are not copied.
		/// </summary>
		protected CustomChangeTypeLoadSpanBase(CustomChangeTypeLoadSpanBase loadSpan) : this(false, null)
		{
			this.Load = loadSpan.Load;
			this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
			this.Label.Load = loadSpan.Label.Load;
			this.Position.Load = loadSpan.Position.Load;
			this.EudLabel.Load = loadSpan.EudLabel.Load;
			this.Type.Load = loadSpan.Type.Load;
		}

		protected CustomChangeTypeLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
		{
		}

		#endregion

		#region Public Properties

		public LoadSpanProperty PendingDeletion
		{
		    get
		    {
		        // Lazy creation keeps every accessor non-null, so callers can set Load without
		        // checking first.
		        if (this.pendingDeletion == null)
		        {
		            this.pendingDeletion = new LoadSpanProperty(this);
		        }

		        return this.pendingDeletion;
		    }
		}
		public LoadSpanProperty Label
		{
		    get
		    {
		        if (this.label == null)
		        {
		            this.label = new LoadSpanProperty(this);
		        }

		        return this.label;
		    }
		}
		public LoadSpanProperty Position
		{
		    get
		    {
		        if (this.position == null)
		        {
		            this.position = new LoadSpanProperty(this);
		        }

		        return this.position;
		    }
		}
		public LoadSpanProperty EudLabel
		{
		    get
		    {
		        if (this.eudLabel == null)
		        {
		            this.eudLabel = new LoadSpanProperty(this);
		        }

		        return this.eudLabel;
		    }
		}
		public LoadSpanProperty Type
		{
		    get
		    {
		        if (this.type == null)
		        {
		            this.type = new LoadSpanProperty(this);
		        }

		        return this.type;
		    }
		}

		#endregion

		#region Internal Properties

        internal virtual bool LoadProperties
		{
		    get
		    {
                // Stops at the first field with Load set, and is false only when none of the five
                // is selected.
                return this.PendingDeletion.Load || this.Label.Load || this.Position.Load || this.EudLabel.Load || this.Type.Load;
            }
		}

		internal bool IsBaseDirty
		{
		    get
		    {
                // True if any field's State equals LoadSpanState.Dirty; the derived class exposes
                // this as IsDirty.
                return this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || this.Label.State.Equals(LoadSpanState.Dirty) || this.Position.State.Equals(LoadSpanState.Dirty) || this.EudLabel.State.Equals(LoadSpanState.Dirty) || this.Type.State.Equals(LoadSpanState.Dirty);
            }
		}

		#endregion

		#region Internal Methods

        internal virtual void Merge(CustomChangeTypeLoadSpan loadSpan)
        {
            // Load flags only grow: a field stays selected if either span selects it. For example,
            // this Label false and the other Label true gives true, while true and false stays
            // true.
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.Label.Load = this.Label.Load || loadSpan.Label.Load;
            this.Position.Load = this.Position.Load || loadSpan.Position.Load;
            this.EudLabel.Load = this.EudLabel.Load || loadSpan.EudLabel.Load;
            this.Type.Load = this.Type.Load || loadSpan.Type.Load;

            // States are handed over after the flags, passing the other span's state for each
            // field to SetState.
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.Label.SetState(loadSpan.Label.State);
            this.Position.SetState(loadSpan.Position.State);
            this.EudLabel.SetState(loadSpan.EudLabel.State);
            this.Type.SetState(loadSpan.Type.State);
        }

		#endregion

		#region Public Methods

		public override void LoadAllProperties()
		{
			// Sets every field flag but does not touch the span's own Load.
			this.PendingDeletion.Load = true;
			this.Label.Load = true;
			this.Position.Load = true;
			this.EudLabel.Load = true;
			this.Type.Load = true;
		}

		#endregion
	}
}
