using System;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The incident notification agent, run as the c.Support Agent Manager runs it, on a
	/// notification that another rep's change queued, sent through an SMTP server without
	/// authentication on a port other than 25.
	/// </summary>
	public class AgentIncidentNotificationTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public AgentIncidentNotificationTests(AgentDatabase db)
		{
			this.db = db;
		}

		[Fact]
		public void A_routing_by_another_rep_is_mailed_through_the_accounts_port_without_lazy_loading()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Without SMTP authentication the agent first greets the server on the account's port.
				this.db.Scalar("UPDATE [CONFIG] SET [OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION] = 0");
				this.db.Scalar("UPDATE [SLA] SET [NOTIFY_ON_ROUTE] = 4 WHERE [SLA_IS_DEFAULT] = 1");
				this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'tech@fenvolia.example' WHERE [LOGIN] = 'admin'");
				int dispatcher = Convert.ToInt32(this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [LOGIN], [EMAIL], [PAGER]) VALUES ('Dee', 'Spatcher', 'dispatch', 'dispatch@fenvolia.example', 'dispatch@pager.example'); SELECT SCOPE_IDENTITY()"));
				int incident = Convert.ToInt32(this.db.Scalar(
					"INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [ID_STATUS], [PRIORITY], [DT_CREATED], [PROBLEM]) SELECT '7601', [ID], 1, 0, @p0, 'The plotter is offline.' FROM [REPS] WHERE [LOGIN] = 'admin'; SELECT SCOPE_IDENTITY()", DateTime.Now));
				this.db.Scalar("INSERT INTO [INCIDENT_NOTIFY_QUEUE] ([ID_TARGET], [TYPE], [DT_CREATED], [ID_REP_CURRENT], [INC_NUMBER], [DT_INC_OPENED], [INC_PRIORITY], [ID_CURRENT_USER]) " +
					"SELECT @p0, 4, @p1, [ID], '7601', @p1, 0, @p2 FROM [REPS] WHERE [LOGIN] = 'admin'", incident, DateTime.Now, dispatcher);

				this.db.Run("Incident Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("7601"));
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [EVENT_LOG_ENTRY] WHERE [ENTRY] LIKE 'Unexpected Lazy Loading%'")));
			}
		}
	}
}
