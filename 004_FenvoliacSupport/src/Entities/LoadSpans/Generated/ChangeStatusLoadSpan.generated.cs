/*
 * Generated base load span for change statuses, with five scalar column flags and no nested spans.
 * Each flag object is created lazily on first read and bound to this span. The copy constructor
 * copies load flags only, Merge combines load flags with OR and then passes the incoming states
 * across, and LoadAllProperties sets every flag; LoadProperties and IsBaseDirty summarise the five
 * flags. Schedule spans hold two instances of this span, one for the start status and one for the
 * close status.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeStatusLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty pendingDeletion;
        private LoadSpanProperty label;
        private LoadSpanProperty position;
		private LoadSpanProperty eudLabel;
		private LoadSpanProperty type;
        /// <summary>
        /// Produces a detached span, with no instantiating span, that has the same overall and
        /// column load flags; states are not copied.
        /// </summary>
        protected ChangeStatusLoadSpanBase(ChangeStatusLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.PendingDeletion.Load = loadSpan.PendingDeletion.Load;
            this.Label.Load = loadSpan.Label.Load;
            this.Position.Load = loadSpan.Position.Load;
            this.EudLabel.Load = loadSpan.EudLabel.Load;
            this.Type.Load = loadSpan.Type.Load; 
        }
        protected ChangeStatusLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : 
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if(this.pendingDeletion == null)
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
                if(this.label == null)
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
                if(this.position == null)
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
                if(this.eudLabel == null)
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
                if(this.type == null)
                {
                    this.type = new LoadSpanProperty(this);
                }
                
                return this.type; 
            }
        }

        /// <summary>
        /// True when any of the five columns is requested. With all five false the result is false,
        /// and since there are no nested spans, nothing of the status is then asked for.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.PendingDeletion.Load || this.Label.Load || this.Position.Load || this.EudLabel.Load || this.Type.Load ;
            }
        }

        /// <summary>
        /// The short-circuit OR stops at the first Dirty column, so columns after it are not
        /// created by this check.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return this.PendingDeletion.State.Equals(LoadSpanState.Dirty) || this.Label.State.Equals(LoadSpanState.Dirty) || this.Position.State.Equals(LoadSpanState.Dirty) || this.EudLabel.State.Equals(LoadSpanState.Dirty) || this.Type.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Load flags combine with OR, so requests only accumulate: Label false here and true in
        /// loadSpan leaves Label true, and a flag already true is never cleared.
        /// </summary>
        internal virtual void Merge(ChangeStatusLoadSpan loadSpan)
        {
            this.PendingDeletion.Load = this.PendingDeletion.Load || loadSpan.PendingDeletion.Load;
            this.Label.Load = this.Label.Load || loadSpan.Label.Load;
            this.Position.Load = this.Position.Load || loadSpan.Position.Load;
            this.EudLabel.Load = this.EudLabel.Load || loadSpan.EudLabel.Load;
            this.Type.Load = this.Type.Load || loadSpan.Type.Load; 
            // The state of each column is passed across after the load flags, whatever the flags
            // turned out to be.
            this.PendingDeletion.SetState(loadSpan.PendingDeletion.State);
            this.Label.SetState(loadSpan.Label.State);
            this.Position.SetState(loadSpan.Position.State);
            this.EudLabel.SetState(loadSpan.EudLabel.State);
            this.Type.SetState(loadSpan.Type.State);
        }
       
        /// <summary>
        /// Sets every column flag but leaves the span's own Load flag unchanged.
        /// </summary>
        public override void LoadAllProperties()
        {
            this.PendingDeletion.Load = true;
            this.Label.Load = true;
            this.Position.Load = true;
            this.EudLabel.Load = true;
            this.Type.Load = true;
        }
       }
}
