/*
 * Filter on support reps whose ToSql contributes no SQL text, while display and validation come
 * from QueryFilter.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;

	[Serializable]
	public class SupportRepQueryFilter : QueryFilter
	{
		public SupportRepQueryFilter()
        {
        }

        public SupportRepQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
            : base(condition, combination)
        {
        }

        public override string ToSql(QueryColumn column)
        {
            // The empty string means no condition is produced for this filter.
            return String.Empty;
        }
	}
}
