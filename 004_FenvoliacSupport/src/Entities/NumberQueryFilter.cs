/*
 * Numeric filter that starts both values at the -1 sentinel and relies on the base class for SQL,
 * which writes boxed numbers unquoted.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;

	[Serializable]
	public class NumberQueryFilter : QueryFilter
	{
		public NumberQueryFilter()
        {
        }

		public NumberQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
			Value1 = NumericEmptyValue;
			Value2 = NumericEmptyValue;
		}
	}
}
