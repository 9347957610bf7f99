using System;
using System.Linq;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Lists of changes and configuration items asked for with an entity query, on the databases that the setup's scripts create.
	/// </summary>
	public class EntityQueryJoinTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public EntityQueryJoinTests(AgentDatabase db)
		{
			this.db = db;
			Assert.True(db.Manager.LoadConfiguration());
		}

		private int Id(string sql, params object[] args)
		{
			return Convert.ToInt32(this.db.Scalar(sql + "; SELECT SCOPE_IDENTITY()", args));
		}

		[Fact]
		public void Changes_filtered_on_the_previous_assignee_and_then_the_assignee_are_found()
		{
			int previous = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ada', 'Moss', 'amoss')");
			int assignee = this.Id("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN]) VALUES ('Ben', 'Hart', 'bhart')");
			this.Id("INSERT INTO [CHANGES] ([NUMBER], [ID_ASSIGNEE], [ID_ASSIGNEE_OLD]) VALUES ('CHG-77', @p0, @p1)", assignee, previous);

			EntityQuery query = new EntityQuery();
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("PreviousAssignee.Identifier", EntityQuery.SearchFilterCondition.Is, previous));
			query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria("Assignee.Identifier", EntityQuery.SearchFilterCondition.Is, assignee));
			ChangeLoadSpan span = new ChangeLoadSpan(false);
			span.Number.Load = true;
			ChangeCollection changes = ChangeCollectionService.Get(query, span);

			// The assignee's join is its own, though its alias begins the previous assignee's.
			Assert.Equal(new[] { "CHG-77" }, changes.Cast<Change>().Select(c => c.Number).ToArray());
		}

		[Fact]
		public void Configuration_items_counted_twice_with_one_query_leave_out_those_pending_deletion_both_times()
		{
			this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [PENDING_DELETION]) VALUES ('Printer-01', 0), ('Printer-02', 1)");
			int expected = Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CONFIGURATION_ITEMS] WHERE [PENDING_DELETION] = 0"));

			EntityQuery query = new EntityQuery();

			Assert.Equal(expected, ConfigurationItemCollectionService.GetCount(query, false));
			Assert.Equal(expected, ConfigurationItemCollectionService.GetCount(query, false));
		}
	}
}
