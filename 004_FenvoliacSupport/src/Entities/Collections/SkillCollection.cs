/*
 * Declares a typed list of Skill entities, paired with SkillLoadSpan through EntityList.
 */
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Entities.Collections
{
    public class SkillCollection : EntityList<Skill, SkillLoadSpan>
    {
        public SkillCollection() : base() { }
    }
}
