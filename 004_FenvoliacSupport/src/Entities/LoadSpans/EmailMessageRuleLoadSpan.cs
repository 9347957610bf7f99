/*
 * Extends the generated email message rule span with two child spans, one for the rule's
 * conditions and one for its actions, each created lazily with this span as instantiator. The copy
 * constructor clones a child only when the source requested it. Merge merges the children the
 * other span requested and then takes its states. LoadProperties and IsDirty count the children
 * alongside the generated fields.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Entities.LoadSpans
{
    public class EmailMessageRuleLoadSpan : Fenvolia.cSupport.Entities.LoadSpans.Generated.EmailMessageRuleLoadSpanBase
    {
        #region - Public Members -
        public EmailMessageRuleLoadSpan() : this(false, null)
        {
        }

        public EmailMessageRuleLoadSpan(bool loadAllProperties) : this(loadAllProperties, null)
        {
        }

        internal EmailMessageRuleLoadSpan(bool loadAllProperties, LoadSpanBase instantiatingLoadSpan) : base(loadAllProperties, instantiatingLoadSpan)
        {
        }

        /// <summary>
        /// Deep copy: children the source did not request stay null here and are created empty on
        /// first access; reading them on the source creates them there.
        /// </summary>
        internal EmailMessageRuleLoadSpan(EmailMessageRuleLoadSpan loadSpan) : base(loadSpan)
        {
            if (loadSpan.Actions.Load)
            {
                actions = new EmailMessageActionLoadSpan(loadSpan.Actions);
            }
            if (loadSpan.EmailMessageConditions.Load)
            {
                emailMessageConditions = new EmailMessageConditionLoadSpan(loadSpan.EmailMessageConditions);
            }
        }
        #endregion

        #region - Properties -
        /// <summary>
        /// Built unrequested on first read, with this rule span as instantiator; Actions below
        /// follows the same pattern.
        /// </summary>
        public EmailMessageConditionLoadSpan EmailMessageConditions
        {
            get
            {
                if (emailMessageConditions == null)
                {
                    emailMessageConditions = new EmailMessageConditionLoadSpan(false, this);
                }
                return emailMessageConditions;
            }
        }

        private EmailMessageConditionLoadSpan emailMessageConditions;
        public EmailMessageActionLoadSpan Actions
        {
            get
            {
                if (actions == null)
                {
                    actions = new EmailMessageActionLoadSpan(false, this);
                }
                return actions;
            }
        }

        private EmailMessageActionLoadSpan actions;
        #endregion

        #region - Internal Members -
        /// <summary>
        /// True when a generated field or either child span is requested; for example, a span whose
        /// only request is Actions.Load still reports true.
        /// </summary>
        internal override bool LoadProperties
        {
            get
            {
                return
                    base.LoadProperties ||
                    Actions.Load ||
                    EmailMessageConditions.Load;

            }
        }
        #endregion

        #region - Private Members -
        /// <summary>
        /// True when a generated field, Actions or EmailMessageConditions is in the Dirty state.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return
                    base.IsBaseDirty ||
                        (Actions.State.Equals(LoadSpanState.Dirty)) ||
                        (EmailMessageConditions.State.Equals(LoadSpanState.Dirty));
            }
        }
        private bool IsBaseDirty
        {
            get { return true; }
        }
        /// <summary>
        /// Base merge first, then each child is merged only when the other span requested it; the
        /// other span's child states are applied last, for both children.
        /// </summary>
        internal override void Merge(EmailMessageRuleLoadSpan loadSpan)
        {
            base.Merge(loadSpan);
            if (loadSpan.Actions.Load)
            {
                Actions.Merge(loadSpan.Actions);
            }
            if (loadSpan.EmailMessageConditions.Load)
            {
                EmailMessageConditions.Merge(loadSpan.EmailMessageConditions);
            }

            Actions.SetState(loadSpan.Actions.State);
            EmailMessageConditions.SetState(loadSpan.EmailMessageConditions.State);
        }

        /// <summary>
        /// Requests all generated fields and sets Load on both children; it does not call
        /// LoadAllProperties on the children.
        /// </summary>
        public override void LoadAllProperties()
        {
            base.LoadAllProperties();

            Actions.Load = true;
            EmailMessageConditions.Load = true;
        }
        #endregion
    }
}
