using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Facade.Search;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The search dialog's conditions turned into the SQL condition of a search query.
	/// </summary>
	public class SearchTests
	{
		[Fact]
		public void Conditions_become_one_sql_condition_with_text_escaped_and_numbers_checked()
		{
			SQLSearchBuilder builder = new SQLSearchBuilder();
			builder.AddCondition(new SearchCondition
			{
				ColumnName = "CUSTOMER_NAME",
				ColumnDataType = QueryFilter.FilterTypes.String,
				Operator = SearchOperator.Contains,
				Value1 = "O'Brien 50%"
			});
			builder.AddCondition(new SearchCondition
			{
				ColumnName = "PRIORITY",
				ColumnDataType = QueryFilter.FilterTypes.Number,
				ConditionCombination = SearchConditionCombination.And,
				Operator = SearchOperator.GreaterThan,
				Value1 = "2"
			});
			builder.AddCondition(new SearchCondition
			{
				ColumnName = "SEVERITY",
				ColumnDataType = QueryFilter.FilterTypes.Number,
				ConditionCombination = SearchConditionCombination.Or,
				Operator = SearchOperator.EqualTo,
				Value1 = "1; DROP TABLE INCIDENTS"
			});

			// The apostrophe is doubled and the wildcard escaped; a number that is not a number
			// becomes NULL instead of reaching the SQL.
			Assert.Equal(
				"ISNULL([CUSTOMER_NAME], '') LIKE '%O''Brien 50\\%%' ESCAPE('\\')"
				+ " AND ISNULL([PRIORITY], '') > 2"
				+ " OR ISNULL([SEVERITY], '') = NULL",
				builder.GetQuery());
		}
	}
}
