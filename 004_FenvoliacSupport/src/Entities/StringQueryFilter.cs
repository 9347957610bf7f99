/*
 * Text filter that quotes both values as N-prefixed SQL literals.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;

	[Serializable]
	public class StringQueryFilter : QueryFilter
	{
		public StringQueryFilter()
        {
        }

		public StringQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
		}

		public override string ToSql(QueryColumn column)
		{
			// Quotes are doubled inside the literal, so it's becomes N'it''s'. Strings are never
			// treated as numbers here.
			return ConstructFilterSQL(column.GetSQLForWhereClause(), string.Format("N'{0}'", Value1.ToString().Replace("'", "''")), string.Format("N'{0}'", Value2.ToString().Replace("'", "''")));
		}
	}
}
