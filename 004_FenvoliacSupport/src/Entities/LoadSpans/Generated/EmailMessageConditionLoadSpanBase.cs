/*
 * Generated base for the email message condition span, holding request flags for seven condition
 * fields: Value, Position, Ordering, RuleID, Field, Matching and Search. Each flag object is
 * created on first read with this span as its owner. The copy constructor clones the flags, and
 * LoadProperties and IsBaseDirty OR across all seven. Merge combines another span's requests and
 * then takes its states, and LoadAllProperties requests every field. The derived span adds
 * DisplayName and calls these through base.
 */
using System;

namespace Fenvolia.cSupport.Entities.LoadSpans.Generated
{
    public abstract class EmailMessageConditionLoadSpanBase : LoadSpanBase
    {
        #region - Public Members -
        /// <summary>
        /// Builds an empty span first through this(false, null), then copies the span's own Load
        /// flag and all seven field flags; the copy gets its own flag objects from its getters.
        /// </summary>
        protected EmailMessageConditionLoadSpanBase(EmailMessageConditionLoadSpanBase loadSpan) : this(false, null)
        {
            Load = loadSpan.Load;
            Value.Load = loadSpan.Value.Load;
            Position.Load = loadSpan.Position.Load;
            Ordering.Load = loadSpan.Ordering.Load;
            RuleID.Load = loadSpan.RuleID.Load;
            Field.Load = loadSpan.Field.Load;
            Matching.Load = loadSpan.Matching.Load;
            Search.Load = loadSpan.Search.Load;
        }

        /// <summary>
        /// Forwards the load-all choice and the owning span to LoadSpanBase.
        /// </summary>
        protected EmailMessageConditionLoadSpanBase(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Backing field named value; inside this getter the name refers to the field, since a get
        /// accessor has no implicit value parameter.
        /// </summary>
        public LoadSpanProperty Value
        {
            get
            {
                if (value == null)
                {
                    value = new LoadSpanProperty(this);
                }
                return value;
            }
        }

        private LoadSpanProperty value;
        /// <summary>
        /// Same lazy pattern as Value: null until first read, then one LoadSpanProperty owned by
        /// this span.
        /// </summary>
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

        private LoadSpanProperty position;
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
        public LoadSpanProperty RuleID
        {
            get
            {
                if (ruleID == null)
                {
                    ruleID = new LoadSpanProperty(this);
                }
                return ruleID;
            }
        }

        private LoadSpanProperty ruleID;
        public LoadSpanProperty Field
        {
            get
            {
                if (field == null)
                {
                    field = new LoadSpanProperty(this);
                }
                return field;
            }
        }

        private LoadSpanProperty field;
        public LoadSpanProperty Matching
        {
            get
            {
                if (matching == null)
                {
                    matching = new LoadSpanProperty(this);
                }
                return matching;
            }
        }

        private LoadSpanProperty matching;
        public LoadSpanProperty Search
        {
            get
            {
                if (search == null)
                {
                    search = new LoadSpanProperty(this);
                }
                return search;
            }
        }

        private LoadSpanProperty search;
        #endregion

        #region - Internal Members -
        /// <summary>
        /// Short-circuits on the first requested field, so the fields after it are not read and not
        /// created by this call; for example, if Value.Load is true, Position through Search are
        /// not touched.
        /// </summary>
        internal virtual bool LoadProperties
        {
            get
            {
                return
                    Value.Load ||
                    Position.Load ||
                    Ordering.Load ||
                    RuleID.Load ||
                    Field.Load ||
                    Matching.Load ||
                    Search.Load ;
            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when any of the seven fields is Dirty; as with LoadProperties, the checks stop at
        /// the first match.
        /// </summary>
        internal bool IsBaseDirty
        {
            get
            {
                return
                    (Value.State.Equals(LoadSpanState.Dirty)) ||
                    (Position.State.Equals(LoadSpanState.Dirty)) ||
                    (Ordering.State.Equals(LoadSpanState.Dirty)) ||
                    (RuleID.State.Equals(LoadSpanState.Dirty)) ||
                    (Field.State.Equals(LoadSpanState.Dirty)) ||
                    (Matching.State.Equals(LoadSpanState.Dirty)) ||
                    (Search.State.Equals(LoadSpanState.Dirty)) ;
            }
        }
        /// <summary>
        /// Two passes: first every request flag is ORed (Field false here and true there becomes
        /// true), then each field's state is taken from the other span. It takes the derived type,
        /// so callers pass an EmailMessageConditionLoadSpan.
        /// </summary>
        internal virtual void Merge(EmailMessageConditionLoadSpan loadSpan)
        {
            Value.Load = Value.Load || loadSpan.Value.Load;
            Position.Load = Position.Load || loadSpan.Position.Load;
            Ordering.Load = Ordering.Load || loadSpan.Ordering.Load;
            RuleID.Load = RuleID.Load || loadSpan.RuleID.Load;
            Field.Load = Field.Load || loadSpan.Field.Load;
            Matching.Load = Matching.Load || loadSpan.Matching.Load;
            Search.Load = Search.Load || loadSpan.Search.Load;

            Value.SetState(loadSpan.Value.State);
            Position.SetState(loadSpan.Position.State);
            Ordering.SetState(loadSpan.Ordering.State);
            RuleID.SetState(loadSpan.RuleID.State);
            Field.SetState(loadSpan.Field.State);
            Matching.SetState(loadSpan.Matching.State);
            Search.SetState(loadSpan.Search.State);
        }

        /// <summary>
        /// Requests all seven fields, which also makes LoadProperties true.
        /// </summary>
        public override void LoadAllProperties()
        {
            Value.Load = true;
            Position.Load = true;
            Ordering.Load = true;
            RuleID.Load = true;
            Field.Load = true;
            Matching.Load = true;
            Search.Load = true;
        }
        #endregion
    }
}
