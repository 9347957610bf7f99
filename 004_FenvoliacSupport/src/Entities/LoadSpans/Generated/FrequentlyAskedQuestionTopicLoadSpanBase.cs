/*
 * Generated base for FAQ topic load spans, with two plain flags, Label and Position, and no nested
 * spans. Both are LoadSpanProperty objects created lazily and owned by this span. The copy
 * constructor, Merge, the load and dirty checks and LoadAllProperties treat them the same way in
 * the same order. The derived FrequentlyAskedQuestionTopicLoadSpan only delegates here.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class FrequentlyAskedQuestionTopicLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty label;
        private LoadSpanProperty position;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts blank through this(false, null), then copies the source's Load flag and both
        /// child flags; no instantiating span and no states are carried over.
        /// </summary>
        protected FrequentlyAskedQuestionTopicLoadSpanBase(FrequentlyAskedQuestionTopicLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            Label.Load = loadSpan.Label.Load;
            Position.Load = loadSpan.Position.Load;


        }

        protected FrequentlyAskedQuestionTopicLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Created on first read and reused afterwards, like Position.
        /// </summary>
        public LoadSpanProperty Label
        {
            get
            {
                if (label == null)
                {
                    label = new LoadSpanProperty(this);
                }

                return label;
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
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // Label short-circuits the check: if Label.Load is true, Position is not read.
            get { return Label.Load || Position.Load; }
        }

        internal bool IsBaseDirty
        {
            // Dirty when either child reports LoadSpanState.Dirty.
            get { return Label.State.Equals (LoadSpanState.Dirty) || Position.State.Equals (LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(FrequentlyAskedQuestionTopicLoadSpan loadSpan)
        {
            // OR merge, so a flag set on either span stays set; each child's state is then taken
            // from the incoming span.
            Label.Load = Label.Load || loadSpan.Label.Load;
            Position.Load = Position.Load || loadSpan.Position.Load;

            Label.SetState(loadSpan.Label.State);
            Position.SetState(loadSpan.Position.State);
        }

        public override void LoadAllProperties()
        {
            // Turns on both flags of this topic span only.
            Label.Load = true;
            Position.Load = true;
        }
        #endregion
    }
}
