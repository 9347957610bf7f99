/*
 * Generated base for impact load spans, with three plain flags and no nested spans. Each flag is a
 * LoadSpanProperty created on first read with this span as owner. The copy constructor, Merge, the
 * load check, the dirty check and LoadAllProperties handle the three flags in the same order.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class ImpactLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty name;
        private LoadSpanProperty position;
        private LoadSpanProperty pendingDeletion;
        #endregion

        #region Constructors
        /// <summary>
        /// The copy starts from this(false, null), so it has no instantiating span. It takes the
        /// source's Load flag and the three child flags but no states.
        /// </summary>
        protected ImpactLoadSpanBase(ImpactLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            Name.Load = loadSpan.Name.Load;
            Position.Load = loadSpan.Position.Load;
            PendingDeletion.Load = loadSpan.PendingDeletion.Load;


        }

        protected ImpactLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy getter, as for Position and PendingDeletion: the child is built once and reused.
        /// </summary>
        public LoadSpanProperty Name
        {
            get
            {
                if (name == null)
                {
                    name = new LoadSpanProperty(this);
                }

                return name;
            }
        }

        public LoadSpanProperty Position
        {
            get
            {
                if (position == null)
                {
                    position = new LoadSpanProperty(this);
                }

                return position;
            }
        }

        public LoadSpanProperty PendingDeletion
        {
            get
            {
                if (pendingDeletion == null)
                {
                    pendingDeletion = new LoadSpanProperty(this);
                }

                return pendingDeletion;
            }
        }
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // Stops at the first set flag; false only when none of the three is set.
            get { return Name.Load || Position.Load || PendingDeletion.Load; }
        }

        internal bool IsBaseDirty
        {
            // True once any child reports LoadSpanState.Dirty.
            get { return Name.State.Equals (LoadSpanState.Dirty) || Position.State.Equals (LoadSpanState.Dirty) || PendingDeletion.State.Equals (LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(ImpactLoadSpan loadSpan)
        {
            // OR merge: selecting a property in either span keeps it selected, and nothing is
            // cleared.
            Name.Load = Name.Load || loadSpan.Name.Load;
            Position.Load = Position.Load || loadSpan.Position.Load;
            PendingDeletion.Load = PendingDeletion.Load || loadSpan.PendingDeletion.Load;

            // After the flags are set, each child's state is replaced by the incoming span's
            // state.
            Name.SetState(loadSpan.Name.State);
            Position.SetState(loadSpan.Position.State);
            PendingDeletion.SetState(loadSpan.PendingDeletion.State);
        }

        public override void LoadAllProperties()
        {
            // Turns on all three flags of this span.
            Name.Load = true;
            Position.Load = true;
            PendingDeletion.Load = true;
        }
        #endregion
    }
}
