/*
 * Filters a column against one of a fixed set of values, whose display text comes from the
 * column's FilterEnumValues list.
 */
namespace Fenvolia.cSupport.Entities
{
	using System;
	using System.Web.UI.WebControls;

	[Serializable]
	public class EnumQueryFilter : QueryFilter
	{
		public EnumQueryFilter()
        {
        }

		public EnumQueryFilter(FilterConditions condition, FilterCombinationTypes combination)
			: base(condition, combination)
		{
		}
		
		public override string FilterToString(bool includeCombination, QueryColumn column)
		{
			// column.FilterEnumValues must be set. A value with no matching item shows as empty
			// text, and Value2 is never shown.
			ListItem enumValue = column.FilterEnumValues.FindByValue(Value1.ToString());

			return ConstructFilterString(enumValue != null ? enumValue.Text : string.Empty, string.Empty, includeCombination);
		}

		public override string ToSql(QueryColumn column)
		{
			// Values are quoted with embedded single quotes doubled, without the N prefix that
			// StringQueryFilter uses.
			return ConstructFilterSQL(column.GetSQLForWhereClause(), string.Format("'{0}'", Value1.ToString().Replace("'", "''")), string.Format("'{0}'", Value2.ToString().Replace("'", "''")));
		}
	}
}
