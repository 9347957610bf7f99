/*
 * Tests the incident web service and the loading of a web-service incident, using a test database
 * that this class shares. The first test saves an incident for a customer, after configuring the
 * desktop's incident defaults and URL in CONFIG_EUD. It then finds the audit entry by an incident
 * number it chose itself. The second test inserts a template and an incident directly, then loads
 * that incident by id.
 */
using System;
using Fenvolia.cSupport.Web.WebServices;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The incident web service that the end-user desktop calls: an incident saved for a customer,
	/// with the desktop found by its URL.
	/// </summary>
	public class EudIncidentServiceTests : IClassFixture<WebDatabase>
	{
		private readonly WebDatabase database;

		public EudIncidentServiceTests(WebDatabase database)
		{
			this.database = database;
			// As Global.Application_Start does: the product's configuration.
			Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Initialize(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
		}

		[Fact]
		public void The_customer_name_the_desktop_sends_is_shown_as_text_in_the_audit_history()
		{
			int mapping = Convert.ToInt32(this.database.Scalar("INSERT INTO URGENCY_IMPACT_MAPPING (PRIORITY, PENDING_DELETION) VALUES (2, 0); SELECT SCOPE_IDENTITY()"));
			this.database.Scalar("UPDATE CONFIG_EUD SET EUD_URL = 'http://desk.example/eud', ID_DEFAULT_INCIDENT_MAPPING = @p0, ID_DEFAULT_INCIDENT_STATUS = 1, " +
				"ID_DEFAULT_OWNER = @p1, ID_DEFAULT_OWNER_GROUP = 1", mapping, this.database.AdministratorId);
			int customer = Convert.ToInt32(this.database.Scalar("INSERT INTO CUSTOMERS (FNAME, LNAME, EMAIL, SOURCE, GUID) VALUES ('Jane', 'Doe', 'jane@customer.example', 1, NEWID()); SELECT SCOPE_IDENTITY()"));

			// The number is made before the save so that the audit rows can be looked up by it
			// afterwards. The save's return value is not used.
			string number = Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber();

			new IncidentService().SaveIncidentForCustomer(number, "", new int[0], customer, "The printer jams", "Printer", 0, "<b>Jane</b>", "Doe",
				"http://desk.example/eud/", 0, -1, 0, 0, false, new int[0], 0);

			// The name sent with markup has to appear HTML-encoded, while the entry's own
			// <b>To:</b> stays raw. The count must be exactly 1 for this incident number.
			Assert.Equal(1, Convert.ToInt32(this.database.Scalar("SELECT COUNT(*) FROM INCIDENT_AUDIT_HISTORY WHERE INCIDENT_NUMBER = @p0 AND ENTRY LIKE '%Set Customer <b>To:</b> &lt;b&gt;Jane&lt;/b&gt; Doe%'", number)));
		}

		[Fact]
		public void An_incident_loaded_by_its_id_carries_its_templates_header_and_footer()
		{
			int template = Convert.ToInt32(this.database.Scalar("INSERT INTO INCIDENT_TEMPLATES (NAME, HEADER, FOOTER) VALUES ('Printer', 'Dear customer', 'Kind regards'); SELECT SCOPE_IDENTITY()"));
			// The incident refers to the template only through ID_TEMPLATE, so the header and
			// footer can reach the loaded object only by way of that link.
			int incident = Convert.ToInt32(this.database.Scalar("INSERT INTO INCIDENTS (NUMBER, ID_STATUS, ID_TEMPLATE) VALUES (@p0, 1, @p1); SELECT SCOPE_IDENTITY()",
				Fenvolia.Util.UniqueNumberGenerator.GetUniqueNumber(), template));

			WebServiceIncident loaded = new WebServiceIncident(incident);

			Assert.Equal("Dear customer", loaded.Header);
			Assert.Equal("Kind regards", loaded.Footer);
		}
	}
}
