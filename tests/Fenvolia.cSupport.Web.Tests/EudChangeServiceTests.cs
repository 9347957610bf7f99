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
			int type = Convert.ToInt32(this.database.Scalar("INSERT INTO CHANGE_TYPES (LABEL, LABEL_EUD, POSITION, TYPE, PENDING_DELETION) VALUES ('Normal', 'Normal', 1, 1, 0); SELECT SCOPE_IDENTITY()"));
			this.database.Scalar("UPDATE CONFIG_EUD SET EUD_URL = 'http://desk.example/eud', ID_DEFAULT_CHANGE_MAPPING = @p0, ID_DEFAULT_CHANGE_STATUS = 1, " +
				"ID_DEFAULT_CHANGE_TYPE = @p1, ID_CHANGE_DEFAULT_OWNER = @p2, ID_CHANGE_DEFAULT_OWNER_GROUP = 1", mapping, type, this.database.AdministratorId);
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO CUSTOMERS (FNAME, LNAME, EMAIL, SOURCE, GUID) VALUES ('Jane', 'Doe', 'jane@customer.example', 1, NEWID()); SELECT SCOPE_IDENTITY()"));
			ChangeService service = new ChangeService();

			// The desktop sends its own URL, with the trailing "/" that the lookup strips.
			int id = service.SaveChangeForCustomer("EUDC1", "", new int[0], customer, "New printer", "The old one jams", 0, "Jane", "Doe",
				"http://desk.example/eud/", 0, -1, 0, 0, false, new int[0], 0);

			Assert.Equal("New printer", service.GetChange(id, "EUDC1").Description);
			Assert.Equal(1, Convert.ToInt32(this.database.Scalar("SELECT [TYPE] FROM CHANGE_NOTIFY_QUEUE WHERE ID_CHANGE = @p0", id)));
		}
	}
}
