/*
 * Generated base for headline load spans, with four plain flags and no nested spans. Each flag is
 * a LoadSpanProperty created on first read with this span as owner. The copy constructor copies
 * flags, Merge ORs the incoming flags in and then takes each child's state from the incoming span,
 * and LoadAllProperties turns all four on. HeadlineEntryAuditHistoryLoadSpanBase reaches these
 * members through its HeadlineEntry child.
 */
using System;
using Fenvolia.cSupport.Entities;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class HeadlineLoadSpanBase : LoadSpanBase
    {
        #region Member Variables
        private LoadSpanProperty message;
        private LoadSpanProperty details;
        private LoadSpanProperty expirationDate;
        private LoadSpanProperty audience;
        #endregion

        #region Constructors
        /// <summary>
        /// Used when an audit-history span is copied with its HeadlineEntry loaded. The new span
        /// starts blank and takes the source's Load flag and the four property flags.
        /// </summary>
        protected HeadlineLoadSpanBase(HeadlineLoadSpanBase loadSpan)
            : this(false, null)
        {
            Load = loadSpan.Load;

            Message.Load = loadSpan.Message.Load;
            Details.Load = loadSpan.Details.Load;
            ExpirationDate.Load = loadSpan.ExpirationDate.Load;
            Audience.Load = loadSpan.Audience.Load;


        }

        protected HeadlineLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan)
            : base(loadAllProperties, instantiatingLoadSpan)
        { }
        #endregion

        #region Properties
        /// <summary>
        /// Lazy getter: the same instance is returned on every later read; the other three getters
        /// work the same way.
        /// </summary>
        public LoadSpanProperty Message
        {
            get
            {
                if (message == null)
                {
                    message = new LoadSpanProperty(this);
                }

                return message;
            }
        }

        public LoadSpanProperty Details
        {
            get
            {
                if (details == null)
                {
                    details = new LoadSpanProperty(this);
                }

                return details;
            }
        }

        public LoadSpanProperty ExpirationDate
        {
            get
            {
                if (expirationDate == null)
                {
                    expirationDate = new LoadSpanProperty(this);
                }

                return expirationDate;
            }
        }

        public LoadSpanProperty Audience
        {
            get
            {
                if (audience == null)
                {
                    audience = new LoadSpanProperty(this);
                }

                return audience;
            }
        }
        
        #endregion

        #region Methods

        internal virtual bool LoadProperties
        {
            // True when any of the four flags is set, checked in order and stopping at the first
            // true.
            get { return Message.Load || Details.Load || ExpirationDate.Load || Audience.Load; }
        }

        internal bool IsBaseDirty
        {
            // Dirty as soon as one child reports LoadSpanState.Dirty.
            get { return Message.State.Equals (LoadSpanState.Dirty) || Details.State.Equals (LoadSpanState.Dirty) || ExpirationDate.State.Equals (LoadSpanState.Dirty) || Audience.State.Equals (LoadSpanState.Dirty) || false; }
        }

        internal virtual void Merge(HeadlineLoadSpan loadSpan)
        {
            // OR merge: a property selected in either span is selected afterwards.
            Message.Load = Message.Load || loadSpan.Message.Load;
            Details.Load = Details.Load || loadSpan.Details.Load;
            ExpirationDate.Load = ExpirationDate.Load || loadSpan.ExpirationDate.Load;
            Audience.Load = Audience.Load || loadSpan.Audience.Load;

            // States are applied after the flags, taken from the incoming span for every child.
            Message.SetState(loadSpan.Message.State);
            Details.SetState(loadSpan.Details.State);
            ExpirationDate.SetState(loadSpan.ExpirationDate.State);
            Audience.SetState(loadSpan.Audience.State);
        }

        public override void LoadAllProperties()
        {
            Message.Load = true;
            Details.Load = true;
            ExpirationDate.Load = true;
            Audience.Load = true;
        }
        #endregion
    }
}
