using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The where clause that an entity query builds from its search filters.
	/// </summary>
	public class EntityQueryTests
	{
		[Fact]
		public void Is_and_IsNot_with_no_value_ask_for_an_empty_or_a_filled_column()
		{
			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsVendor", EntityQuery.SearchFilterCondition.IsNot, null));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Name", EntityQuery.SearchFilterCondition.Is, null));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Phone", EntityQuery.SearchFilterCondition.IsNot, "555"));

			string where = query.GetResolvedWhereClause((name, alias) => "[" + name + "]");

			Assert.Equal("WHERE [IsVendor] IS NOT NULL AND [Name] IS NULL AND [Phone] != '555'", string.Join(" ", where.Split(new[] { ' ', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)));
		}
	}
}
