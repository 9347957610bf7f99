/*
 * Generated base load span for change SLA history. It holds one flag object for each scalar column
 * (created date, entry, change number) and a nested load span for the owning support
 * representative. Every member is created on first read and bound to this span, so reading any
 * accessor, even just to test it, allocates it. The copy constructor, Merge and LoadAllProperties
 * each walk the same member list, and LoadProperties and IsBaseDirty fold over it, so a new member
 * must be added in all five places.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeSLAHistoryLoadSpanBase : LoadSpanBase
    {
        private LoadSpanProperty createdDate;
        private LoadSpanProperty entry;
        private LoadSpanProperty changeNumber;
        private SupportRepresentativeLoadSpan owner;
        /// <summary>
        /// Builds a detached copy with no instantiating span, carrying only load flags and not
        /// states. The owner span is cloned only if the source asked for it; otherwise it stays
        /// null and is created on demand. Reading loadSpan.Owner here creates it on the source if
        /// it was absent.
        /// </summary>
        protected ChangeSLAHistoryLoadSpanBase(ChangeSLAHistoryLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;
            this.CreatedDate.Load = loadSpan.CreatedDate.Load;
            this.Entry.Load = loadSpan.Entry.Load;
            this.ChangeNumber.Load = loadSpan.ChangeNumber.Load;
 			if(loadSpan.Owner.Load)
			{
				 this.owner = new Fenvolia.cSupport.Entities.LoadSpans.SupportRepresentativeLoadSpan(loadSpan.Owner);
			} 
        }
        protected ChangeSLAHistoryLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : 
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        public LoadSpanProperty CreatedDate
        {
            get
            {
                if(this.createdDate == null)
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
                if(this.entry == null)
                {
                    this.entry = new LoadSpanProperty(this);
                }

                return this.entry;
            }
        }
        public LoadSpanProperty ChangeNumber
        {
            get
            {
                if(this.changeNumber == null)
                {
                    this.changeNumber = new LoadSpanProperty(this);
                }

                return this.changeNumber;
            }
        }
		/// <summary>
		/// Created with loadAllProperties false and this span as its instantiating span.
		/// </summary>
		public SupportRepresentativeLoadSpan Owner
		{
			get
			{
				if(this.owner == null)
				{
					this.owner = new SupportRepresentativeLoadSpan(false, this);
				}
				
				return this.owner;
			}
		}

        /// <summary>
        /// True when at least one member is flagged to load. For example, with only Owner.Load set
        /// the result is still true.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.CreatedDate.Load || this.Entry.Load || this.ChangeNumber.Load || this.Owner.Load ;
            }
        }

        internal bool IsBaseDirty
        {
            get
            {
                return this.CreatedDate.State.Equals(LoadSpanState.Dirty) || this.Entry.State.Equals(LoadSpanState.Dirty) || this.ChangeNumber.State.Equals(LoadSpanState.Dirty) || this.Owner.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Load flags are combined with OR, so a flag already set stays set: CreatedDate false here
        /// and true in loadSpan gives true. The owner is merged only when the source wants it
        /// loaded, but the states of all four members, including the owner, are passed across
        /// either way.
        /// </summary>
        internal virtual void Merge(ChangeSLAHistoryLoadSpan loadSpan)
        {
            this.CreatedDate.Load = this.CreatedDate.Load || loadSpan.CreatedDate.Load;
            this.Entry.Load = this.Entry.Load || loadSpan.Entry.Load;
            this.ChangeNumber.Load = this.ChangeNumber.Load || loadSpan.ChangeNumber.Load;
			if(loadSpan.Owner.Load)
			{
				this.Owner.Merge(loadSpan.Owner);
			}

            this.CreatedDate.SetState(loadSpan.CreatedDate.State);
            this.Entry.SetState(loadSpan.Entry.State);
            this.ChangeNumber.SetState(loadSpan.ChangeNumber.State);
            this.Owner.SetState(loadSpan.Owner.State);
        }
       
        public override void LoadAllProperties()
        {
            this.CreatedDate.Load = true;
            this.Entry.Load = true;
            this.ChangeNumber.Load = true;
			this.Owner.Load = true;
        }
       }
}
