/*
 * Generated base for the email message rule span, holding lazily created request flags for the
 * rule's Name, Description, Ordering and Active fields. Copy construction duplicates the flags,
 * and LoadProperties and IsBaseDirty check all four. Merge ORs another span's requests and then
 * takes its states, and LoadAllProperties requests all four. The derived rule span adds its
 * condition and action children on top.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class EmailMessageRuleLoadSpanBase : LoadSpanBase
    {
        #region - Public Members -
        /// <summary>
        /// Starts empty through this(false, null), then copies the span's own Load and the four
        /// field flags.
        /// </summary>
        protected EmailMessageRuleLoadSpanBase(EmailMessageRuleLoadSpanBase loadSpan) : this(false, null)
        {
            Load = loadSpan.Load;
            Name.Load = loadSpan.Name.Load;
            Description.Load = loadSpan.Description.Load;
            Ordering.Load = loadSpan.Ordering.Load;
            Active.Load = loadSpan.Active.Load;
        }

        /// <summary>
        /// Forwards the load-all choice and the owning span to LoadSpanBase.
        /// </summary>
        protected EmailMessageRuleLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Created on first read with this span as owner; the other three fields follow the same
        /// pattern.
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

        private LoadSpanProperty name;
        public LoadSpanProperty Description
        {
            get
            {
                if (description == null)
                {
                    description = new LoadSpanProperty(this);
                }
                return description;
            }
        }

        private LoadSpanProperty description;
        public LoadSpanProperty Ordering
        {
            get
            {
                if (ordering == null)
                {
                    ordering = new LoadSpanProperty(this);
                }
                return ordering;
            }
        }

        private LoadSpanProperty ordering;
        public LoadSpanProperty Active
        {
            get
            {
                if (active == null)
                {
                    active = new LoadSpanProperty(this);
                }
                return active;
            }
        }

        private LoadSpanProperty active;
        #endregion

        #region - Internal Members -
        /// <summary>
        /// True when any of the four fields is requested; for example, a span with only Active.Load
        /// set still yields true.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return
                    Name.Load ||
                    Description.Load ||
                    Ordering.Load ||
                    Active.Load ;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any of the four fields reports LoadSpanState.Dirty.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return
                    (Name.State.Equals(LoadSpanState.Dirty)) ||
                    (Description.State.Equals(LoadSpanState.Dirty)) ||
                    (Ordering.State.Equals(LoadSpanState.Dirty)) ||
                    (Active.State.Equals(LoadSpanState.Dirty)) ;
            }
        }
        /// <summary>
        /// ORs each request flag, then takes the four states from the other span.
        /// </summary>
        internal virtual void Merge(EmailMessageRuleLoadSpan loadSpan)
        {
            Name.Load = Name.Load || loadSpan.Name.Load;
            Description.Load = Description.Load || loadSpan.Description.Load;
            Ordering.Load = Ordering.Load || loadSpan.Ordering.Load;
            Active.Load = Active.Load || loadSpan.Active.Load;

            Name.SetState(loadSpan.Name.State);
            Description.SetState(loadSpan.Description.State);
            Ordering.SetState(loadSpan.Ordering.State);
            Active.SetState(loadSpan.Active.State);
        }

        /// <summary>
        /// Requests all four fields.
        /// </summary>
        public override void LoadAllProperties()
        {
            Name.Load = true;
            Description.Load = true;
            Ordering.Load = true;
            Active.Load = true;
        }
        #endregion
    }
}
