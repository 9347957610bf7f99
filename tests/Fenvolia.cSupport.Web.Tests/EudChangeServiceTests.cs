/*
 * Tests the change web service against one test database that xUnit shares across this class. Each
 * test writes the rows that the desktop's change defaults point to, stores them in CONFIG_EUD with
 * the desktop's URL, adds a customer and then calls SaveChangeForCustomer. Because the URL given
 * to the call must match EUD_URL, the setup has to run before the save. The results are checked
 * through the service and through direct SQL.
 */
using System;
using Fenvolia.WebServices;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The change web service that the end-user desktop calls: a change saved for a customer, with
	/// the desktop found by its URL.
	/// </summary>
	public class EudChangeServiceTests : IClassFixture<WebDatabase>
	{
		/// <summary>
		/// This is the class fixture, so every test here sees the rows and the CONFIG_EUD settings
		/// that earlier tests left behind.
		/// </summary>
		private readonly WebDatabase database;

		public EudChangeServiceTests(WebDatabase database)
		{
			this.database = database;
			// As Global.Application_Start does: the product's configuration.
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
		}

		[Fact]
		public void A_change_saved_for_a_customer_from_the_end_user_desktop_reads_back_and_queues_its_creation_notification()
		{
			// The desktop's change defaults, as its designer sets them.
			int mapping = Convert.ToInt32(this.database.Scalar("INSERT INTO URGENCY_IMPACT_MAPPING (PRIORITY, PENDING_DELETION) VALUES (2, 0); SELECT SCOPE_IDENTITY()"));
			// SCOPE_IDENTITY returns the new row's identity, so mapping and type hold the ids that
			// CONFIG_EUD is then pointed at.
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO CHANGE_TYPES (LABEL, LABEL_EUD, POSITION, TYPE, PENDING_DELETION) VALUES ('Normal', 'Normal', 1, 1, 0); SELECT SCOPE_IDENTITY()"));
			// This UPDATE has no WHERE clause, so it rewrites every CONFIG_EUD row. The values
			// @p0, @p1 and @p2 bind by position to mapping, type and the administrator's id.
			this.database.Scalar("UPDATE CONFIG_EUD SET EUD_URL = 'http://desk.example/eud', ID_DEFAULT_CHANGE_MAPPING = @p0, ID_DEFAULT_CHANGE_STATUS = 1, " +
				"ID_DEFAULT_CHANGE_TYPE = @p1, ID_CHANGE_DEFAULT_OWNER = @p2, ID_CHANGE_DEFAULT_OWNER_GROUP = 1", mapping, type, this.database.AdministratorId);
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO CUSTOMERS (FNAME, LNAME, EMAIL, SOURCE, GUID) VALUES ('Jane', 'Doe', 'jane@customer.example', 1, NEWID()); SELECT SCOPE_IDENTITY()"));
			ChangeService service = new ChangeService();

			// The desktop sends its own URL, with the trailing "/" that the lookup strips.
			int id = service.SaveChangeForCustomer("EUDC1", "", new int[0], customer, "New printer", "The old one jams", 0, "Jane", "Doe",
				"http://desk.example/eud/", 0, -1, 0, 0, false, new int[0], 0);

			// The save returns the new change's id, and reading it back with the same first
			// argument shows that the description given to the save was stored.
			Assert.Equal("New printer", service.GetChange(id, "EUDC1").Description);
			// The queued row is found by the change's id, so no other change's notifications can
			// match.
			Assert.Equal(1, Convert.ToInt32(this.database.Scalar("SELECT [TYPE] FROM CHANGE_NOTIFY_QUEUE WHERE ID_CHANGE = @p0", id)));
		}

		[Fact]
		public void A_change_from_a_desktop_that_routes_changes_by_group_goes_to_a_member_of_the_change_route_group()
		{
			int mapping = Convert.ToInt32(this.database.Scalar("INSERT INTO URGENCY_IMPACT_MAPPING (PRIORITY, PENDING_DELETION) VALUES (2, 0); SELECT SCOPE_IDENTITY()"));
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO CHANGE_TYPES (LABEL, LABEL_EUD, POSITION, TYPE, PENDING_DELETION) VALUES ('Standard', 'Standard', 2, 1, 0); SELECT SCOPE_IDENTITY()"));
			// The group is a new row, so the rep added below is its only member.
			int group = Convert.ToInt32(this.database.Scalar("INSERT INTO GROUPS (GROUP_NAME, PENDING_DELETION) VALUES ('Change board', 0); SELECT SCOPE_IDENTITY()"));
			// The final SELECT returns the rep's id through REP_GROUPS, because the freshly made
			// group has this one member.
			int rep = Convert.ToInt32(this.database.Scalar("INSERT INTO REPS (FNAME, LNAME, LOGIN, IS_AVAILABLE, PENDING_DELETION) VALUES ('Carl', 'Board', 'carlboard', 1, 0); " +
				"INSERT INTO REP_GROUPS (ID_MEMBER, ID_GROUP) VALUES (SCOPE_IDENTITY(), @p0); SELECT ID_MEMBER FROM REP_GROUPS WHERE ID_GROUP = @p0", group));
			// Changes route by group to the change board; the incidents of the desktop have no route group.
			this.database.Scalar("UPDATE CONFIG_EUD SET EUD_URL = 'http://desk.example/eud', ID_DEFAULT_CHANGE_MAPPING = @p0, ID_DEFAULT_CHANGE_STATUS = 1, ID_DEFAULT_CHANGE_TYPE = @p3, " +
				"ID_CHANGE_DEFAULT_OWNER = @p1, ID_CHANGE_DEFAULT_OWNER_GROUP = 1, CHANGE_ROUTE_METHOD = 2, ID_CHANGE_LOAD_BALANCED_ROUTE_GROUP = @p2, ID_LOAD_BALANCED_ROUTE_GROUP = NULL", mapping, this.database.AdministratorId, group, type);
			// The incident route group is set to NULL above so that only the change route group
			// can decide this save.
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO CUSTOMERS (FNAME, LNAME, EMAIL, SOURCE, GUID) VALUES ('Joe', 'Roe', 'joe@customer.example', 1, NEWID()); SELECT SCOPE_IDENTITY()"));
			try
			{
				// This URL has no trailing slash, unlike the first test, so the match works in
				// both forms.
				int id = new ChangeService().SaveChangeForCustomer("EUDC2", "", new int[0], customer, "New desk", "Moved office", 0, "Joe", "Roe",
					"http://desk.example/eud", 0, -1, 0, 0, false, new int[0], 0);

				// The group has one member, so a group route has exactly one assignee it can pick.
				Assert.Equal(rep, Convert.ToInt32(this.database.Scalar("SELECT ID_ASSIGNEE FROM CHANGES WHERE ID = @p0", id)));
				Assert.Equal(group, Convert.ToInt32(this.database.Scalar("SELECT ID_GROUP FROM CHANGES WHERE ID = @p0", id)));
			}
			finally
			{
				// CHANGE_ROUTE_METHOD is put back to 0 even when an assert fails, so that later
				// tests on this shared database are not routed by group.
				this.database.Scalar("UPDATE CONFIG_EUD SET CHANGE_ROUTE_METHOD = 0");
			}
		}
	}
}
