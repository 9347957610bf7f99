/*
 * Filter on support rep groups whose ToSql contributes no SQL text, while display text and
 * validation come from the base class.
 */
namespace Fenvolia.cSupport.Entities
{
    using System;

    [Serializable]
    public class SupportRepGroupQueryFilter : QueryFilter
    {
        public SupportRepGroupQueryFilter()
        {
        }

        public SupportRepGroupQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
            : base(condition, combination)
        {
        }

        public override string ToSql(QueryColumn column)
        {
            // An empty result means this filter adds nothing to the generated condition text.
            return String.Empty;
        }
    }
}
