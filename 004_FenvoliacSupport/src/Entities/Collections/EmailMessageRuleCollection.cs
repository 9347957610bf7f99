/*
 * Declares a typed list of EmailMessageRule entities, paired with EmailMessageRuleLoadSpan through
 * EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class EmailMessageRuleCollection : EntityList<EmailMessageRule, EmailMessageRuleLoadSpan>
    {
        public EmailMessageRuleCollection() : base() { }
    }
}
