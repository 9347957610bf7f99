/*
 * Tests that an entity query turns its search filters into a WHERE clause, with a resolver lambda
 * that brackets each column name, and that a combined entity-kind value prints only the kinds it
 * holds.
 */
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
			// With a null value, IsNot asks whether the column is filled, so the clause gets IS
			// NOT NULL.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("IsVendor", EntityQuery.SearchFilterCondition.IsNot, null));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Name", EntityQuery.SearchFilterCondition.Is, null));
			// With a value, IsNot compares instead, giving != '555'.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Phone", EntityQuery.SearchFilterCondition.IsNot, "555"));

			string where = query.GetResolvedWhereClause((name, alias) => "[" + name + "]");

			// Splitting on spaces and line breaks and joining with single spaces drops layout
			// whitespace, so only the tokens and their order are compared.
			Assert.Equal("WHERE [IsVendor] IS NOT NULL AND [Name] IS NULL AND [Phone] != '555'", string.Join(" ", where.Split(new[] { ' ', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)));
		}

		[Fact]
		public void The_custom_condition_holds_for_every_branch_of_or_filters()
		{
			EntityQuery query = new EntityQuery();
			// CustomWhereCondition is internal; providers set it to restrict every query they run.
			typeof(EntityQuery).GetProperty("CustomWhereCondition", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(query, "[PendingDeletion] = 0");
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Name", EntityQuery.SearchFilterCondition.Is, "Smith"));
			// The expected clause shows that the leading false joins this filter to the one before
			// it with OR.
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "Phone", EntityQuery.SearchFilterCondition.Is, "555"));

			string where = query.GetResolvedWhereClause((name, alias) => "[" + name + "]");

			// The custom condition is bracketed and ANDed ahead of the whole OR group.
			Assert.Equal("WHERE ([PendingDeletion] = 0) AND ([Name] = 'Smith' OR [Phone] = '555' )", string.Join(" ", where.Split(new[] { ' ', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)));
		}

		[Fact]
		public void Combined_entity_kinds_are_named_only_by_the_kinds_they_hold()
		{
			Fenvolia.cSupport.Entities.EntityTypes types = Fenvolia.cSupport.Entities.EntityTypes.Customer | Fenvolia.cSupport.Entities.EntityTypes.Category;

			// The two kinds are named, separated by a comma and a space.
			Assert.Equal("Customer, Category", types.ToString());
		}
	}
}
