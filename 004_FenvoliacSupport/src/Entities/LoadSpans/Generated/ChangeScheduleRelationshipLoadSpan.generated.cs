/*
 * Generated base load span for a relationship between two changes. It is made only of two nested
 * change load spans, Parent and Child, and has no scalar columns. Both are created lazily with
 * this span as their instantiating span, and copying, merging, load-all, load-flag and dirty
 * checks all act on just these two.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ChangeScheduleRelationshipLoadSpanBase : LoadSpanBase
    {
        private ChangeLoadSpan parent;
        private ChangeLoadSpan child;
        /// <summary>
        /// Copies the overall Load flag, then clones Parent and Child only when the source wants
        /// each one loaded; there are no scalar flags to copy.
        /// </summary>
        protected ChangeScheduleRelationshipLoadSpanBase(ChangeScheduleRelationshipLoadSpanBase loadSpan) : this(false, null)
        {
            this.Load = loadSpan.Load;

 			if(loadSpan.Parent.Load)
			{
				 this.parent = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(loadSpan.Parent);
			}
			if(loadSpan.Child.Load)
			{
				 this.child = new Fenvolia.cSupport.Entities.LoadSpans.ChangeLoadSpan(loadSpan.Child);
			} 
        }
        protected ChangeScheduleRelationshipLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : 
			base(loadAllProperties, instantiatingLoadSpan)
        {
        }
		public ChangeLoadSpan Parent
		{
			get
			{
				if(this.parent == null)
				{
					this.parent = new ChangeLoadSpan(false, this);
				}
				
				return this.parent;
			}
		}
		public ChangeLoadSpan Child
		{
			get
			{
				if(this.child == null)
				{
					this.child = new ChangeLoadSpan(false, this);
				}
				
				return this.child;
			}
		}

        /// <summary>
        /// True if either nested change span is flagged to load.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return this.Parent.Load || this.Child.Load ;
            }
        }

        internal bool IsBaseDirty
        {
            get
            {
                return this.Parent.State.Equals(LoadSpanState.Dirty) || this.Child.State.Equals(LoadSpanState.Dirty);
            }
        }

        /// <summary>
        /// Each side is merged recursively only if the source wants it loaded, but the states of
        /// both sides are passed across in every case.
        /// </summary>
        internal virtual void Merge(ChangeScheduleRelationshipLoadSpan loadSpan)
        {
			 if(loadSpan.Parent.Load)
			{
				this.Parent.Merge(loadSpan.Parent);
			}
			if(loadSpan.Child.Load)
			{
				this.Child.Merge(loadSpan.Child);
			}
 
            this.Parent.SetState(loadSpan.Parent.State);
            this.Child.SetState(loadSpan.Child.State);
        }
       
        /// <summary>
        /// Flags both nested spans themselves; which change columns load is left to the
        /// ChangeLoadSpan instances.
        /// </summary>
        public override void LoadAllProperties()
        {
			this.Parent.Load = true;
			this.Child.Load = true;
        }
       }
}
