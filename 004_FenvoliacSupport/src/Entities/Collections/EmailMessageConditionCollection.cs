/*
 * Declares a typed list of EmailMessageCondition entities, paired with
 * EmailMessageConditionLoadSpan through EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class EmailMessageConditionCollection : EntityList<EmailMessageCondition, EmailMessageConditionLoadSpan>
    {
        public EmailMessageConditionCollection() : base() { }
    }
}
