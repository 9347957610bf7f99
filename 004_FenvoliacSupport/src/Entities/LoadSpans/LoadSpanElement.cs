/*
 * Holds a load flag and a dirty state, and links an element to the span that created it. Setting
 * Load to true pushes true up to that parent, which pushes it on to its own parent, and raises
 * LoadSetTrue. SetState records a state and forces Load on for any state other than NotDirty.
 */
namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public abstract class LoadSpanElement : ILoadSpanElement
    {
        #region Member Variables

        private bool load;
        private LoadSpanState state;
        /// <summary>
        /// Parent span; null for a top-level span, which then neither passes Load upward nor raises
        /// LoadSetTrue.
        /// </summary>
        private LoadSpanBase instantiatingLoadSpan;

        #endregion

        #region Delegates

        internal delegate void EmptyEventHandler();

        #endregion

        #region Events

        internal event EmptyEventHandler LoadSetTrue;

        #endregion

        #region Constructors

        protected LoadSpanElement(LoadSpanBase instantiatingLoadSpan)
        {
            this.instantiatingLoadSpan = instantiatingLoadSpan;
        }

        #endregion

        #region Public Methods

        public virtual bool Load
        {
            get
            {
                return this.load;
            }
            set
            {
                // Passing Load to the parent and raising LoadSetTrue happen only for true values
                // on elements that have a parent, and on every such set, not only on a change from
                // false. Setting false never touches the parent.
                if (value == true && this.instantiatingLoadSpan != null)
                {
                    this.instantiatingLoadSpan.Load = true;
                    if (LoadSetTrue != null)
                    {
                        LoadSetTrue();
                    }
                }
                load = value;
            }
        }

        public virtual LoadSpanState State
        {
            get
            {
                return state;
            }
        }

        public void SetState(LoadSpanState state)
        {
            if (state != LoadSpanState.NotDirty)
            {
                // Goes through the Load setter, so a Dirty or Loaded state also marks the parent
                // span and raises LoadSetTrue.
                this.Load = true;
            }
            this.state = state;
        }

        #endregion
    }
}
