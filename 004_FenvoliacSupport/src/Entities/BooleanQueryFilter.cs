/*
 * Yes/no column filter that uses the base QueryFilter's validation, display text and SQL building
 * unchanged.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;

	[Serializable]
	public class BooleanQueryFilter : QueryFilter
	{
		public BooleanQueryFilter()
        {
        }

		public BooleanQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
		}
	}
}
