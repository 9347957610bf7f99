/*
 * Runs the follow-up, approval, inventory low-unit and configuration item reminder agents through
 * AgentDatabase.Run, sending mail to a LoopbackMailServer whose recorded messages the asserts
 * inspect. Most tests insert a due row next to one that is not due, or turn a switch off, so a
 * single run shows both what is sent and what is held back. The database behind the shared
 * AgentDatabase persists for the whole class, so rows from one test remain for the next. Each test
 * therefore uses its own numbers, names and addresses and filters messages by recipient.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The reminder agents of the c.Support Agent Manager (incident follow-up, approval, item inventory
	/// and configuration item reminders), each run as the program runs it on data put in the databases
	/// that the setup's scripts create, mailing through a loopback SMTP server.
	/// </summary>
	public class AgentReminderTests : IClassFixture<AgentDatabase>
	{
		/// <summary>
		/// xUnit gives every test in the class this same instance. Its databases are created once,
		/// not for each test.
		/// </summary>
		private readonly AgentDatabase db;

		public AgentReminderTests(AgentDatabase db)
		{
			this.db = db;
		}

		[Fact]
		public void The_customer_of_an_incident_whose_followup_date_has_come_is_reminded()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				// Routes outbound mail to this test's server. It must come before Run, because Run
				// loads the configuration from CONFIG just before running the job.
				this.db.SendMailThrough(smtp.Port);
				// The 7-day interval is what the last assert measures the due incident's new
				// follow-up date against.
				this.db.Scalar("UPDATE [CONFIG] SET [FOLLOWUP_ENABLED] = 1, [FOLLOWUP_DAYS] = 7, [FOLLOWUP_MESSAGE] = ''");
				int customer = Convert.ToInt32(this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Eve', 'Ray', 'eve.ray@customer.example', 0); SELECT SCOPE_IDENTITY()"));
				// One incident's follow-up was due yesterday, the other's is tomorrow.
				this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_CUSTOMER], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_FOLLOWUP], [PROBLEM]) " +
					"VALUES ('7601', @p0, 1, 0, @p1, @p1, 'The projector is dim.'), ('7602', @p0, 1, 0, @p1, @p2, 'The headset crackles.')",
					customer, DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));

				this.db.Run("Followup Reminder");

				// Single both proves that the customer got one mail, not one per incident, and
				// returns that mail so its text can be checked.
				string message = Assert.Single(smtp.Messages, m => m.Contains("eve.ray@customer.example"));
				Assert.Contains("The projector is dim.", message);
				Assert.DoesNotContain("headset", message);
				// Besides mailing, the agent moves the sent incident's follow-up date forward.
				// Moving the old date forward by 7 days (yesterday plus 7, six days from now)
				// would fail this strict check, so the new date counts from the run.
				Assert.True(Convert.ToDateTime(this.db.Scalar("SELECT [DT_FOLLOWUP] FROM [INCIDENTS] WHERE [NUMBER] = '7601'")) > DateTime.Now.AddDays(6));
			}
		}

		[Fact]
		public void An_approver_whose_reminder_threshold_has_passed_is_reminded_again()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'approver@fenvolia.example' WHERE [LOGIN] = 'admin'");
				// Reminders are on, with at most 3 of them and a threshold of 60. Against that
				// threshold, the two requests below sit at 120 minutes and 1 minute since their
				// last reminder.
				int cycle = Convert.ToInt32(this.db.Scalar("INSERT INTO [APPROVAL_CYCLES] ([NAME], [REQUEST_REMINDERS_ENABLED], [MAX_NUMBER_OF_REMINDERS], [SEND_REMINDER_THRESH]) VALUES ('Laptop purchase', 1, 3, 60); SELECT SCOPE_IDENTITY()"));
				int incident = Convert.ToInt32(this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS], [PRIORITY], [DT_CREATED], [PROBLEM]) VALUES ('7701', 1, 0, @p0, 'A new laptop, please.'); SELECT SCOPE_IDENTITY()", DateTime.Now));
				// One request was last reminded two hours ago, the other a minute ago, with a threshold of an hour.
				string request = "INSERT INTO [PENDING_APPROVAL_REQUESTS] ([DT_LAST_REMINDER_SENT], [REMINDER_COUNT], [REMINDER_DELIVERY_METHOD], [ID_ENTITY_PENDING_APPROVAL], [TYPE_ENTITY_PENDING_APPROVAL], [ID_APPROVAL_CYCLE], [ID_REP_RECIPIENT]) " +
					"SELECT @p0, 0, 0, @p1, 16, @p2, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'; SELECT SCOPE_IDENTITY()";
				// Both requests share the incident and the cycle. Only this one's ID is kept,
				// because only it is past the threshold.
				int overdue = Convert.ToInt32(this.db.Scalar(request, DateTime.Now.AddHours(-2), incident, cycle));
				this.db.Scalar(request, DateTime.Now.AddMinutes(-1), incident, cycle);

				this.db.Run("Approval Reminder");

				// Exactly one message: the request reminded a minute ago does not produce a second
				// one.
				Assert.Single(smtp.Messages, m => m.Contains("approver@fenvolia.example") && m.Contains("7701"));
				// The overdue request, found by the ID captured when it was inserted, is the one
				// whose REMINDER_COUNT went from 0 to 1.
				Assert.Equal(overdue, Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [PENDING_APPROVAL_REQUESTS] WHERE [ID_APPROVAL_CYCLE] = @p0 AND [REMINDER_COUNT] = 1", cycle)));
			}
		}

		[Fact]
		public void An_approver_is_not_reminded_once_the_cycles_reminders_are_turned_off()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'approver@fenvolia.example' WHERE [LOGIN] = 'admin'");
				// The request is overdue, but its cycle's reminders were turned off after it was sent.
				int cycle = Convert.ToInt32(this.db.Scalar("INSERT INTO [APPROVAL_CYCLES] ([NAME], [REQUEST_REMINDERS_ENABLED], [MAX_NUMBER_OF_REMINDERS], [SEND_REMINDER_THRESH]) VALUES ('Monitor purchase', 0, 3, 60); SELECT SCOPE_IDENTITY()"));
				int incident = Convert.ToInt32(this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS], [PRIORITY], [DT_CREATED], [PROBLEM]) VALUES ('7702', 1, 0, @p0, 'A second monitor, please.'); SELECT SCOPE_IDENTITY()", DateTime.Now));
				this.db.Scalar("INSERT INTO [PENDING_APPROVAL_REQUESTS] ([DT_LAST_REMINDER_SENT], [REMINDER_COUNT], [REMINDER_DELIVERY_METHOD], [ID_ENTITY_PENDING_APPROVAL], [TYPE_ENTITY_PENDING_APPROVAL], [ID_APPROVAL_CYCLE], [ID_REP_RECIPIENT]) " +
					"SELECT @p0, 0, 0, @p1, 16, @p2, [ID] FROM [REPS] WHERE [LOGIN] = 'admin'", DateTime.Now.AddHours(-2), incident, cycle);

				this.db.Run("Approval Reminder");

				// No mail mentions 7702 and the count stays 0. The cycle's disabled switch
				// outweighs both the two-hour delay and the unused maximum of 3.
				Assert.DoesNotContain(smtp.Messages, m => m.Contains("7702"));
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT [REMINDER_COUNT] FROM [PENDING_APPROVAL_REQUESTS] WHERE [ID_APPROVAL_CYCLE] = @p0", cycle)));
			}
		}

		[Fact]
		public void An_inventory_item_below_its_types_low_unit_threshold_is_reported_once()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Threshold 5: Toner K1 with 2 units is under it, and Toner C2 with 10 units is
				// not. The assert finds the report through LOW_UNIT_OTHER_EMAIL.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [IS_INVENTORY_TYPE], [LOW_UNIT_WHO_TO_NOTIFY], [LOW_UNIT_OTHER_EMAIL], [LOW_UNIT_THRESHOLD]) VALUES ('Toner', 1, 2, 'stock@fenvolia.example', 5); SELECT SCOPE_IDENTITY()"));
				// Two cartridges left of one toner, ten of the other; the second run finds the first already reported.
				this.db.Scalar("INSERT INTO [ASSET] ([ID_TYPE], [NAME], [UNIT_COUNT], [LOW_UNIT_COUNT_NOTIF_SENT]) VALUES (@p0, 'Toner K1', 2, 0), (@p0, 'Toner C2', 10, 0)", type);

				this.db.Run("Asset Low Unit Count Notification");
				this.db.Run("Asset Low Unit Count Notification");

				// Single on that recipient, after two runs, proves the second run sent nothing
				// more. The one report names only the item under the threshold.
				string message = Assert.Single(smtp.Messages, m => m.Contains("stock@fenvolia.example"));
				Assert.Contains("Toner K1", message);
				Assert.DoesNotContain("Toner C2", message);
			}
		}

		[Fact]
		public void An_inventory_item_whose_report_could_not_be_mailed_is_reported_on_the_next_run()
		{
			// Takes the number of a port that was listened on and then closed when the using block
			// disposed its listener. The agent's first run finds no server there.
			int down;
			using (LoopbackMailServer closed = new LoopbackMailServer(false))
			{
				down = closed.Port;
			}
			int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [IS_INVENTORY_TYPE], [LOW_UNIT_WHO_TO_NOTIFY], [LOW_UNIT_OTHER_EMAIL], [LOW_UNIT_THRESHOLD]) VALUES ('Paper', 1, 2, 'paper@fenvolia.example', 5); SELECT SCOPE_IDENTITY()"));
			this.db.Scalar("INSERT INTO [ASSET] ([ID_TYPE], [NAME], [UNIT_COUNT], [LOW_UNIT_COUNT_NOTIF_SENT]) VALUES (@p0, 'Paper A4', 1, 0)", type);

			// The mail server is down on the first run and back on the second.
			this.db.SendMailThrough(down);
			// This run cannot send. The test passes only if the failed send left the item
			// unmarked, so the second run still finds it due.
			this.db.Run("Asset Low Unit Count Notification");
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				this.db.Run("Asset Low Unit Count Notification");

				// One message to the paper address that names the item: the report skipped by the
				// first run comes through on the second.
				Assert.Contains("Paper A4", Assert.Single(smtp.Messages, m => m.Contains("paper@fenvolia.example")));
			}
		}

		[Fact]
		public void The_contact_of_a_configuration_item_type_is_reminded_of_a_warranty_ending_in_its_threshold()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Warranty tracked, reminders 30 days ahead to the type's other address.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [OPTIONAL_FIELDS], [WARRANTY_EXPIRATION_DAYS], [WARRANTY_WHO_TO_NOTIFY], [WARRANTY_OTHER_EMAIL]) " +
					"VALUES ('Switch', 8, 30, 2, 'cmdb@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				// One item's warranty ends on the reminder's day, the other's a day later.
				string item = "INSERT INTO [CONFIGURATION_ITEMS] ([ID_CONFIGURATION_ITEM_TYPE], [NAME], [SOURCE], [DT_WARRANTY_END]) VALUES (@p0, @p1, 1, @p2); SELECT SCOPE_IDENTITY()";
				// Warranty ends exactly 30 days out, matching the type's 30-day threshold, while
				// Core switch 2 ends 31 days out. The new ID is kept as text so it can be compared
				// with IDs taken from the message links.
				string due = Convert.ToInt32(this.db.Scalar(item, type, "Core switch 1", DateTime.Today.AddDays(30))).ToString();
				this.db.Scalar(item, type, "Core switch 2", DateTime.Today.AddDays(31));

				this.db.Run("Configuration Item Reminder");

				// The type's contact gets one message that links the due item only (quoted-printable "ID=").
				string message = Assert.Single(smtp.Messages, m => m.Contains("cmdb@fenvolia.example"));
				// Distinct allows the mail to link the due item more than once. The resulting list
				// must still be exactly that one ID, so the item ending a day later is not linked.
				Assert.Equal(new[] { due }, Regex.Matches(message, @"Default\.aspx\?ID=3D(\d+)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct());
			}
		}

		[Fact]
		public void The_contact_of_a_configuration_item_type_is_reminded_of_an_item_that_has_no_owner()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Warranty reminders go to the owners and to the type's other address; the due item has no owner.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [OPTIONAL_FIELDS], [WARRANTY_EXPIRATION_DAYS], [WARRANTY_WHO_TO_NOTIFY], [WARRANTY_OTHER_EMAIL]) " +
					"VALUES ('Router', 8, 30, 3, 'network@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				// No owner rows are inserted for this item. Any reminder it causes therefore has
				// to go to the type's other address.
				this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([ID_CONFIGURATION_ITEM_TYPE], [NAME], [SOURCE], [DT_WARRANTY_END]) VALUES (@p0, 'Edge router', 1, @p1)", type, DateTime.Today.AddDays(30));

				this.db.Run("Configuration Item Reminder");

				// One message reaches the type's other address: an item without owners still gets
				// its reminder sent there.
				Assert.Single(smtp.Messages, m => m.Contains("network@fenvolia.example"));
			}
		}
	}
}
