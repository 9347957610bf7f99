/*
 * Provides the databases and loopback mail servers that the agent tests share, then runs each
 * agent of the c.Support and c.Survey managers on rows the tests insert, checking the rows and
 * mail each one leaves. AgentDatabase runs the script resources into master once per test class,
 * points logging at the agent manager's module and builds one AgentManagerService. Run loads the
 * configuration and only then runs the named job, so CONFIG changes made earlier through Scalar,
 * SendMailThrough or ReadMailFrom take effect. LoopbackMailServer serves one client at a time on a
 * background thread. AgentJobTests checks AgentJob's timing without a database.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using Fenvolia.cSupport.AgentManager;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.SurveyAgentManager;
using Fenvolia.LoggingManagement;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The databases that the setup's scripts create, in the order DatabaseScriptsTests runs them,
	/// made once for the agent service tests, with the agent manager's configuration loaded from
	/// them as the program loads it.
	/// </summary>
	public class AgentDatabase
	{
		/// <summary>
		/// Manifest resource names in the Fenvolia.Database.Scripts assembly, run top to bottom in
		/// this order. A wrong name makes GetManifestResourceStream return null, the StreamReader
		/// constructor throws, and every test of the class fails.
		/// </summary>
		private static readonly string[] Scripts =
		{
			"Fenvolia.DeleteScripts.cSupportDelete.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Archive.sql",
			"Fenvolia.Create_Scripts.Latest.cAsset.sql",
			"Fenvolia.Create_Scripts.Latest.cSurvey.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport.sql",
			"Fenvolia.Create_Scripts.Latest.cSupport_Workflow.sql",
			"Fenvolia.Create_Scripts.InsertInitialData.sql",
		};

		// Read before SysConfig loads the configuration file, which takes the connection strings over.
		private static readonly string connectionString = ConfigurationManager.ConnectionStrings["Connection.String"].ConnectionString;
		/// <summary>
		/// The connection through which SMO runs the scripts. It is separate from connectionString,
		/// which Scalar uses for every query the tests make.
		/// </summary>
		private static readonly string setupServer = ConfigurationManager.AppSettings["SetupServer"];
		// The agent manager's logging module, read then too, once for every test class.
		private static readonly DefaultConfigurationProvider logging = ReadLogging();

		/// <summary>
		/// Loads the logging configuration under the agent manager's name. The static field keeps
		/// the result, so every AgentDatabase built later reuses the same provider.
		/// </summary>
		private static DefaultConfigurationProvider ReadLogging()
		{
			DefaultConfigurationProvider provider = new DefaultConfigurationProvider(AgentManagerService.Name);
			provider.GetConfig();
			return provider;
		}

		public AgentDatabase()
		{
			// As the setup's SqlServices.ExecuteSQL runs each script resource: through SMO, in master.
			Server server = new Server(new ServerConnection(new SqlConnection(setupServer)));
			// The scripts run one after another on the same server object. One that throws stops
			// the constructor, and every test in the class fails.
			foreach (string script in Scripts)
			{
				using (StreamReader reader = new StreamReader(Assembly.Load("Fenvolia.Database.Scripts").GetManifestResourceStream(script)))
				{
					server.Databases["master"].ExecuteNonQuery(reader.ReadToEnd());
				}
			}
			// Logging is set before the manager is constructed, so the manager logs through the
			// module read above.
			LoggingManager.ConfigurationProvider = logging;
			// One manager serves the whole class. Its tests share its job list and whatever
			// configuration it last loaded.
			this.Manager = new AgentManagerService();
		}

		public AgentManagerService Manager { get; private set; }

		/// <summary>Runs one agent of the c.Support Agent Manager as its poll does: the configuration loaded, then the job.</summary>
		public void Run(string agent)
		{
			Run(this.Manager, agent);
		}

		public static void Run(AgentServiceBase manager, string agent)
		{
			// A false LoadConfiguration fails the test here instead of letting the job run
			// unconfigured. Single throws when no job, or more than one, has the given name.
			Assert.True(manager.LoadConfiguration());
			manager.Jobs.Single(j => j.Name == agent).Run();
		}

		/// <summary>The mailbox that e-mail processing reads: the only active account, POP3 on a loopback port.</summary>
		public void ReadMailFrom(int port, string password)
		{
			// New incidents at Low priority, Open, owned by the administrator, with subject and body.
			this.Scalar("DELETE FROM [EMAIL_SERVER_ACCOUNTS]; INSERT INTO [EMAIL_SERVER_ACCOUNTS] ([NAME], [ACTIVE], [USE_SSL], [SERVER_NAME], [USERNAME], [PASSWORD], [PORT_NUMBER], [ACCESS_PROTOCOL], " +
				"[DEFAULT_PRIORITY], [ID_DEFAULT_INCIDENT_STATUS], [ID_DEFAULT_OWNER], [INCLUDE_SUBJECT], [INCLUDE_BODY]) " +
				"SELECT 'Help desk', 1, 0, '127.0.0.1', 'helpdesk', @p1, @p0, 0, 0, 1, [ID], 1, 1 FROM [REPS] WHERE [LOGIN] = 'admin'", port, Convert.ToBase64String(Encoding.ASCII.GetBytes(password)));
		}

		public object Scalar(string sql, params object[] args)
		{
			using (SqlConnection connection = new SqlConnection(connectionString))
			using (SqlCommand command = connection.CreateCommand())
			{
				connection.Open();
				command.CommandText = sql;
				for (int i = 0; i < args.Length; i++)
				{
					// AddWithValue takes the SQL type from the .NET value, so a DateTime argument
					// goes in as a date and an int as an int.
					command.Parameters.AddWithValue("@p" + i, args[i]);
				}
				return command.ExecuteScalar();
			}
		}

		/// <summary>The product's outbound mail through an SMTP server on the given loopback port, with SMTP authentication.</summary>
		public void SendMailThrough(int port)
		{
			// Sets the server, port, SMTP login and reply-to address for all outbound mail, with
			// SMTP authentication switched on. The password is stored as Base64 of its ASCII
			// bytes. A test that wants no authentication clears that flag after this call.
			this.Scalar("UPDATE [CONFIG] SET [OUTBOUND_MAIL_SERVER] = '127.0.0.1', [OUTBOUND_MAIL_PORT_NUMBER] = @p0, [OUTBOUND_MAIL_USE_SMTP_AUTHENTICATION] = 1, " +
				"[OUTBOUND_MAIL_USER_NAME] = 'agent', [OUTBOUND_MAIL_PASSWORD] = @p1, [OUTBOUND_MAIL_CONNECTION_ENCRYPTION_TYPE] = 0, [EMAIL_REPLY_TO_ADDRESS] = 'helpdesk@fenvolia.example'",
				port, Convert.ToBase64String(Encoding.ASCII.GetBytes("secret")));
		}
	}

	/// <summary>
	/// A loopback mail server for one test: SMTP, keeping the messages it is given, or POP3,
	/// serving the messages it holds and refusing any password but "secret".
	/// </summary>
	public sealed class LoopbackMailServer : IDisposable
	{
		/// <summary>
		/// Port 0 lets the system pick a free port, which Port reads back once the listener has
		/// started.
		/// </summary>
		private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		private readonly bool pop3;
		/// <summary>
		/// The SMTP side fills this list as messages arrive. The POP3 side is given it up front as
		/// the mailbox to serve.
		/// </summary>
		public readonly List<string> Messages = new List<string>();

		/// <summary>
		/// The listener starts before the serving thread does. Port is therefore valid as soon as
		/// the constructor returns, and a client that connects early waits in the backlog.
		/// </summary>
		public LoopbackMailServer(bool pop3, params string[] mailbox)
		{
			this.pop3 = pop3;
			this.Messages.AddRange(mailbox);
			this.listener.Start();
			Thread thread = new Thread(this.Serve);
			// A background thread does not keep the test process alive. It ends once Dispose stops
			// the listener and the pending accept throws.
			thread.IsBackground = true;
			thread.Start();
		}

		public int Port
		{
			get { return ((IPEndPoint)this.listener.LocalEndpoint).Port; }
		}

		/// <summary>
		/// Serves clients one at a time: the next AcceptTcpClient is made only after the previous
		/// session has ended.
		/// </summary>
		private void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = this.listener.AcceptTcpClient())
					using (NetworkStream stream = client.GetStream())
					{
						StreamReader reader = new StreamReader(stream, Encoding.ASCII);
						// Replies use CRLF line ends and are flushed at once, because the client
						// waits for each reply before sending its next command.
						StreamWriter writer = new StreamWriter(stream, Encoding.ASCII) { NewLine = "\r\n", AutoFlush = true };
						if (this.pop3)
						{
							this.Pop3(reader, writer);
						}
						else
						{
							this.Smtp(reader, writer);
						}
					}
				}
			}
			catch (Exception)
			{
				// The listener stopped, or the client went away.
			}
		}

		/// <summary>
		/// Answers whatever is sent, in any order. EHLO advertises AUTH, AUTH succeeds without
		/// checking anything, and other verbs such as MAIL and RCPT get 250, so the DATA text is
		/// all that gets recorded.
		/// </summary>
		private void Smtp(StreamReader reader, StreamWriter writer)
		{
			writer.WriteLine("220 loopback ESMTP");
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string verb = line.Split(' ')[0].ToUpperInvariant();
				if (verb == "EHLO")
				{
					// A two-line reply sent by one WriteLine: the 250- line continues, and the
					// final 250 line lists the AUTH mechanisms.
					writer.WriteLine("250-loopback\r\n250 AUTH PLAIN LOGIN");
				}
				else if (verb == "AUTH")
				{
					writer.WriteLine("235 Authenticated");
				}
				else if (verb == "DATA")
				{
					writer.WriteLine("354 Go ahead");
					StringBuilder message = new StringBuilder();
					// Reads up to the line holding a single dot. That line ends the message and is
					// not stored with it.
					while ((line = reader.ReadLine()) != null && line != ".")
					{
						message.AppendLine(line);
					}
					// Locked because this thread adds while the test thread may be reading the
					// list.
					lock (this.Messages)
					{
						this.Messages.Add(message.ToString());
					}
					// The 250 reply is sent only after the message is stored. A client that has
					// received it will find its message in Messages.
					writer.WriteLine("250 Queued");
				}
				else if (verb == "QUIT")
				{
					writer.WriteLine("221 Bye");
					return;
				}
				else
				{
					writer.WriteLine("250 OK");
				}
			}
		}

		/// <summary>
		/// Handles enough of POP3 to log in, count, list and fetch messages. PASS checks the word
		/// after it, CAPA is refused, and USER and any other command get +OK without acting.
		/// Messages are numbered from 1 on the wire, while the list is indexed from 0.
		/// </summary>
		private void Pop3(StreamReader reader, StreamWriter writer)
		{
			writer.WriteLine("+OK loopback POP3");
			string line;
			while ((line = reader.ReadLine()) != null)
			{
				string[] words = line.Split(' ');
				switch (words[0].ToUpperInvariant())
				{
					case "PASS":
						// Only the literal password secret passes. ReadMailFrom stores whatever
						// password a test asks for, so any other word leads to the refused login.
						writer.WriteLine(words[1] == "secret" ? "+OK" : "-ERR Authentication failed");
						break;
					case "STAT":
						// The sizes in STAT and LIST are string lengths. They equal octet counts
						// only because the served text is ASCII.
						writer.WriteLine("+OK {0} {1}", this.Messages.Count, this.Messages.Sum(m => m.Length));
						break;
					case "LIST":
					case "UIDL":
						// With a message number, that message's line only.
						bool list = words[0].ToUpperInvariant() == "LIST";
						if (words.Length > 1)
						{
							// Worked case: LIST 1 gives i = 0, and the reply is +OK 1 followed by
							// the first message's length. UIDL 1 gives +OK 1 uid0.
							int i = int.Parse(words[1]) - 1;
							writer.WriteLine("+OK {0} {1}", i + 1, list ? this.Messages[i].Length.ToString() : "uid" + i);
							break;
						}
						writer.WriteLine("+OK");
						// A multi-line listing, one line per message and numbered from 1, ends
						// with a line holding a single dot.
						for (int i = 0; i < this.Messages.Count; i++)
						{
							writer.WriteLine("{0} {1}", i + 1, list ? this.Messages[i].Length.ToString() : "uid" + i);
						}
						writer.WriteLine(".");
						break;
					case "RETR":
						writer.WriteLine("+OK");
						// Lines after a CRLF that begin with a dot get it doubled, as POP3
						// dot-stuffing requires. The message should end with CRLF so that the
						// closing dot lands on a line of its own.
						writer.Write(this.Messages[int.Parse(words[1]) - 1].Replace("\r\n.", "\r\n.."));
						writer.WriteLine(".");
						break;
					case "QUIT":
						writer.WriteLine("+OK");
						return;
					case "CAPA":
						// Refusing CAPA tells the client that no capability list is offered.
						writer.WriteLine("-ERR");
						break;
					default:
						writer.WriteLine("+OK");
						break;
				}
			}
		}

		public void Dispose()
		{
			// Stopping the listener makes the pending AcceptTcpClient throw, which ends Serve
			// through its catch.
			this.listener.Stop();
		}
	}

	/// <summary>
	/// The agents of the c.Support and c.Survey Agent Managers, each run as the program runs it
	/// (the job of its manager, after the configuration is loaded), on data put in the databases
	/// that the setup's scripts create.
	/// </summary>
	public class AgentServicesTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public AgentServicesTests(AgentDatabase db)
		{
			this.db = db;
		}

		[Fact]
		public void An_overdue_incident_is_escalated_and_its_assignee_notified()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// The default SLA escalates priority after a minute at Low and mails the assignee.
				this.db.Scalar("UPDATE [SLA] SET [TYPE] = 2, [IP1_EXCEED_THRESH] = 1, [IP1_EXCEED_NOTIFY_LIST] = 4 WHERE [SLA_IS_DEFAULT] = 1");
				this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'tech@fenvolia.example' WHERE [LOGIN] = 'admin'");
				int customer = Convert.ToInt32(this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL]) VALUES ('Jane', 'Doe', 'jane.doe@customer.example'); SELECT SCOPE_IDENTITY()"));
				// Created, last escalated and modified two days ago at priority 0, far past the
				// one-minute threshold. The asserts expect priority 1, which the history entry
				// names Medium.
				int incident = Convert.ToInt32(this.db.Scalar(
					"INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [ID_AUTHOR], [ID_CUSTOMER], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_ESC_LAST_OCCUR], [DT_MODIFIED], [PROBLEM], [LEVEL_AR], [ESC_OFFENSE_COUNT], [ESC_OFFENSE_COUNT_EMERGENCY]) " +
					"SELECT '7001', [ID], [ID], @p0, 1, 0, @p1, @p1, @p1, 'The printer jams.', 0, 0, 0 FROM [REPS] WHERE [LOGIN] = 'admin'; SELECT SCOPE_IDENTITY()",
					customer, DateTime.Now.AddDays(-2)));

				this.db.Run("SLA");

				Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT [PRIORITY] FROM [INCIDENTS] WHERE [ID] = @p0", incident)));
				Assert.Contains("priority to Medium", (string)this.db.Scalar("SELECT [ENTRY] FROM [INCIDENT_SLA_HISTORY] WHERE [INCIDENT_NUMBER] = '7001'"));
				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("7001"));
			}
		}

		[Fact]
		public void A_monthly_schedule_on_the_31st_that_starts_in_a_30_day_month_occurs_on_its_last_day()
		{
			// Created on 1 November 2026, before the schedule's start on 10 November.
			int incident = Convert.ToInt32(this.db.Scalar(
				"INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [ID_AUTHOR], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_MODIFIED], [PROBLEM]) " +
				"SELECT '7601', [ID], [ID], 1, 0, @p0, @p0, 'Check the backups.' FROM [REPS] WHERE [LOGIN] = 'admin'; SELECT SCOPE_IDENTITY()", new DateTime(2026, 11, 1)));
			// Recurring (2), monthly (3): day 31 of every month, from 10 November on.
			int schedule = Convert.ToInt32(this.db.Scalar(
				"INSERT INTO [SCHEDULE] ([DT_START], [WARNING_INTERVAL], [GENERATION_INTERVAL], [END_AFTER_OCC], [OCC_COUNT], [SCHEDULE_DATA_1], [SCHEDULE_DATA_2], [SCHEDULE_DATA_3], [SCHEDULE_COMPLETED], [SCHEDULE_TYPE], [RECURRENCE_TYPE], [ID_INCIDENT], [ID_OPEN_STATUS]) " +
				"VALUES (@p0, 0, 0, 12, 0, 31, 1, 0, 0, 2, 3, @p1, 1); SELECT SCOPE_IDENTITY()", new DateTime(2026, 11, 10, 9, 0, 0), incident));

			// The expected 9:00 comes from DT_START. Only the day moves, to the month's last day.
			this.db.Run("Ticket Scheduling");

			// November has no 31st, so its occurrence falls on the 30th.
			Assert.Equal(new DateTime(2026, 11, 30, 9, 0, 0), Convert.ToDateTime(this.db.Scalar("SELECT [DT_LAST_OCC] FROM [SCHEDULE] WHERE [ID] = @p0", schedule)));
		}

		[Fact]
		public void A_queued_routing_notification_is_mailed_to_the_assignee_and_leaves_the_queue()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// On routing, the default SLA notifies the new assignee by e-mail.
				this.db.Scalar("UPDATE [SLA] SET [NOTIFY_ON_ROUTE] = 4 WHERE [SLA_IS_DEFAULT] = 1");
				this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'tech@fenvolia.example' WHERE [LOGIN] = 'admin'");
				int incident = Convert.ToInt32(this.db.Scalar(
					"INSERT INTO [INCIDENTS] ([NUMBER], [ID_ASSIGNEE], [ID_STATUS], [PRIORITY], [DT_CREATED], [PROBLEM]) SELECT '7501', [ID], 1, 0, @p0, 'The scanner is offline.' FROM [REPS] WHERE [LOGIN] = 'admin'; SELECT SCOPE_IDENTITY()", DateTime.Now));
				// Queues a notification with the incident as target and type 4, the value the
				// SLA's NOTIFY_ON_ROUTE is set to above, with admin as the current rep.
				this.db.Scalar("INSERT INTO [INCIDENT_NOTIFY_QUEUE] ([ID_TARGET], [TYPE], [DT_CREATED], [ID_REP_CURRENT], [INC_NUMBER], [DT_INC_OPENED], [INC_PRIORITY]) " +
					"SELECT @p0, 4, @p1, [ID], '7501', @p1, 0 FROM [REPS] WHERE [LOGIN] = 'admin'", incident, DateTime.Now);

				this.db.Run("Incident Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("7501"));
				// After sending, no queue row for 7501 remains.
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [INCIDENT_NOTIFY_QUEUE] WHERE [INC_NUMBER] = '7501'")));
			}
		}

		[Fact]
		public void A_mail_in_the_mailbox_becomes_an_incident_of_its_sender()
		{
			// Plain text with CRLF line ends throughout, including a trailing one. RETR writes it
			// as is, followed by the closing dot.
			const string Mail =
				"From: \"Doe, John\" <john.doe@customer.example>\r\n" +
				"To: helpdesk@fenvolia.example\r\n" +
				"Subject: Scanner on floor 2 offline\r\n" +
				"Message-ID: <scanner-2@customer.example>\r\n" +
				"Content-Type: text/plain; charset=us-ascii\r\n" +
				"\r\n" +
				"The scanner does not answer since this morning.\r\n";
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			using (LoopbackMailServer pop3 = new LoopbackMailServer(true, Mail))
			{
				this.db.SendMailThrough(smtp.Port);
				this.db.ReadMailFrom(pop3.Port, "secret");
				this.db.Run("Email Processing");

				// The sender, unknown so far, becomes a customer, and the mail that customer's incident.
				Assert.Contains("scanner does not answer", (string)this.db.Scalar(
					"SELECT i.[PROBLEM] FROM [INCIDENTS] i INNER JOIN [CUSTOMERS] c ON c.[ID] = i.[ID_CUSTOMER] WHERE c.[EMAIL] = 'john.doe@customer.example' AND c.[LNAME] = 'Doe'"));
			}
		}

		[Fact]
		public void The_survey_agent_sends_a_due_survey_to_the_customer_of_a_closed_incident()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Active since yesterday, with an incident frequency of 1 and a day frequency of
				// 0. The customer inserted below has one incident, with status 2, closed an hour
				// ago.
				int survey = Convert.ToInt32(this.db.Scalar("INSERT INTO cSurvey.dbo.[SURVEY] ([TITLE], [ACTIVE], [DT_ACTIVATED], [MESSAGE_SUBJECT], [MESSAGE_BODY], [FREQUENCY_INCIDENT], [FREQUENCY_DAY]) " +
					"VALUES ('Satisfaction', 1, @p0, 'How did we do?', 'Please answer our survey.', 1, 0); SELECT SCOPE_IDENTITY()", DateTime.Now.AddDays(-1)));
				int customer = Convert.ToInt32(this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Ann', 'Lee', 'ann.lee@customer.example', 0); SELECT SCOPE_IDENTITY()"));
				this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_CUSTOMER], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_CLOSED], [PROBLEM]) VALUES ('7301', @p0, 2, 0, @p1, @p2, 'Password reset.')",
					customer, DateTime.Now.AddHours(-3), DateTime.Now.AddHours(-1));

				// The survey job belongs to a separate SurveyAgentService, built here instead of
				// using the class's manager, and run through the same static Run.
				AgentDatabase.Run(new SurveyAgentService(), "Survey");

				Assert.Contains(smtp.Messages, m => m.Contains("ann.lee@customer.example") && m.Contains("How did we do?"));
				// The request row ties the survey to this customer and records the incident number
				// it was sent for.
				Assert.Equal("7301", this.db.Scalar("SELECT [INCIDENT_NUMBER] FROM cSurvey.dbo.[REQUEST] WHERE [ID_SURVEY] = @p0 AND [ID_RECIPIENT] = @p1", survey, customer));
			}
		}

		[Fact]
		public void A_survey_with_no_intervals_is_sent_for_each_closed_incident()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Neither an incident frequency nor a day interval: one send per incident.
				int survey = Convert.ToInt32(this.db.Scalar("INSERT INTO cSurvey.dbo.[SURVEY] ([TITLE], [ACTIVE], [DT_ACTIVATED], [MESSAGE_SUBJECT], [MESSAGE_BODY], [FREQUENCY_INCIDENT], [FREQUENCY_DAY]) " +
					"VALUES ('Every ticket', 1, @p0, 'Was this solved?', 'Please tell us.', 0, 0); SELECT SCOPE_IDENTITY()", DateTime.Now.AddDays(-1)));
				int customer = Convert.ToInt32(this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Tom', 'Fox', 'tom.fox@customer.example', 0); SELECT SCOPE_IDENTITY()"));
				// Two closed incidents for the same customer. With both frequencies at 0, each one
				// gets its own request.
				this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_CUSTOMER], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_CLOSED], [PROBLEM]) VALUES ('7311', @p0, 2, 0, @p1, @p2, 'Mouse broken.'), ('7312', @p0, 2, 0, @p1, @p2, 'Screen flickers.')",
					customer, DateTime.Now.AddHours(-3), DateTime.Now.AddHours(-1));

				AgentDatabase.Run(new SurveyAgentService(), "Survey");

				Assert.Equal(2, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM cSurvey.dbo.[REQUEST] WHERE [ID_SURVEY] = @p0 AND [ID_RECIPIENT] = @p1", survey, customer)));
			}
		}

		[Fact]
		public void A_mailbox_that_refuses_the_login_is_logged_in_the_event_log()
		{
			using (LoopbackMailServer pop3 = new LoopbackMailServer(true))
			{
				// Any password other than secret is refused at PASS by the POP3 server.
				this.db.ReadMailFrom(pop3.Port, "wrong");

				this.db.Run("Email Processing");

				// Exactly one error entry whose text names, in this order, the agent, the server
				// address, the PASS command and the server's refusal text, as the LIKE pattern
				// demands.
				Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [EVENT_LOG_ENTRY] WHERE [TYPE] = 'Error' AND [ENTRY] LIKE 'Email Processing agent:%' AND [ENTRY] LIKE @p0",
					"%Connection to the server 127.0.0.1 failed%PASS%Authentication failed%")));
			}
		}

		[Fact]
		public void A_default_outbound_mail_password_with_accented_letters_reads_back_as_set()
		{
			// As the Change Password dialog sets it, and as the agents read it to log in to the SMTP server.
			Assert.True(this.db.Manager.LoadConfiguration());
			using (ConfigProxyService config = new ConfigProxyService())
			{
				// Saves through the same proxy that the dialog uses. Reloading the configuration
				// afterwards is what makes SysConfig.Global show the stored value.
				Assert.True(config.SaveConfigPassword(PasswordType.SMTPServerPassword, "Grüße"));
			}
			Assert.True(this.db.Manager.LoadConfiguration());

			// Letters outside ASCII have to come back unchanged after the save and the decryption.
			Assert.Equal("Grüße", Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Global.DefaultOutboundEmailAccount.DecryptedOutboundPassword);
		}

		[Fact]
		public void An_agent_that_fails_is_logged_and_the_next_one_runs()
		{
			bool nextRan = false;
			// Both jobs are always enabled, run every 10 minutes and have no start time. The first
			// one's action throws.
			AgentJob failing = new AgentJob("Failing", () => true, () => 10, () => null, () => { throw new InvalidOperationException("The mailbox is gone."); });
			AgentJob next = new AgentJob("Next", () => true, () => 10, () => null, () => nextRan = true);

			// As the poll does: the configuration (with the log's database) loaded, then the due jobs.
			Assert.True(this.db.Manager.LoadConfiguration());
			// RunIfDue reports true for a job that ran even though its action threw. The error is
			// logged instead of passed on, so the next job still runs.
			Assert.True(failing.RunIfDue(DateTime.Now));
			Assert.True(next.RunIfDue(DateTime.Now));

			Assert.True(nextRan);
			// The log entry joins the agent's name, a fixed message and the exception's text.
			Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [EVENT_LOG_ENTRY] WHERE [ENTRY] LIKE 'Failing agent: The agent stopped with an error.%The mailbox is gone.%'")));
		}

		[Fact]
		public void The_owner_of_an_asset_whose_warranty_ends_in_the_types_threshold_is_reminded()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Warranty is tracked with a 30-day threshold. The owner inserted below is linked
				// to both of this type's assets through ASSET_OWNERS.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [ASSET_TYPES] ([TYPE], [TRACK_WARRANTY], [WARRANTY_EXIPRY_THRESH], [WARRANTY_WHO_TO_NOTIFY], [MAINT_WHO_TO_NOTIFY]) VALUES ('Printer', 1, 30, 1, 0); SELECT SCOPE_IDENTITY()"));
				int owner = Convert.ToInt32(this.db.Scalar("INSERT INTO [CUSTOMERS] ([FNAME], [LNAME], [EMAIL], [PENDING_DELETION]) VALUES ('Max', 'Roe', 'max.roe@customer.example', 0); SELECT SCOPE_IDENTITY()"));
				// One asset ends on the reminder's day, one a day later.
				this.db.Scalar("INSERT INTO [ASSET] ([ID_TYPE], [NAME], [DT_WAR_END]) VALUES (@p0, 'Laser 3', @p1), (@p0, 'Laser 4', @p2); " +
					"INSERT INTO [ASSET_OWNERS] ([ID_ASSET], [ID_ASSET_OWNERS]) SELECT [ID], @p3 FROM [ASSET] WHERE [ID_TYPE] = @p0",
					type, DateTime.Today.AddDays(30), DateTime.Today.AddDays(31), owner);

				this.db.Run("Asset Reminder");

				// Single on the owner's address, then Single over all messages: exactly one mail
				// was sent in total, and it names the asset whose warranty ends on day 30.
				Assert.Single(smtp.Messages, m => m.Contains("max.roe@customer.example"));
				Assert.Contains("Laser 3", smtp.Messages.Single());
			}
		}

		[Fact]
		public void Database_maintenance_removes_expired_password_links_and_the_views_of_deleted_representatives()
		{
			// One link expired yesterday and one expires tomorrow. Only the expired one is
			// expected to go.
			this.db.Scalar("INSERT INTO [CUSTOMER_FORGOTTEN_PASSWORD_LINKS] ([CUSTOMER_GUID], [EXPIRATION_DATE]) VALUES (NEWID(), @p0), (NEWID(), @p1)", DateTime.Now.AddDays(-1), DateTime.Now.AddDays(1));
			// One saved query belongs to admin. The other belongs to rep ID -5, and no REPS row
			// with that ID is inserted here.
			this.db.Scalar("INSERT INTO [REP_QUERIES] ([ID_REP], [ID_QUERY]) SELECT [ID], 1 FROM [REPS] WHERE [LOGIN] = 'admin'; INSERT INTO [REP_QUERIES] ([ID_REP], [ID_QUERY]) VALUES (-5, 1)");

			this.db.Run("Database Maintenance");

			Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CUSTOMER_FORGOTTEN_PASSWORD_LINKS]")));
			Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [REP_QUERIES] WHERE [ID_REP] = -5")));
			// The count of 1 expects admin's row to be the only one left in the table.
			Assert.Equal(1, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [REP_QUERIES]")));
		}

		[Fact]
		public void A_closed_incident_untouched_for_the_days_set_goes_to_the_archive()
		{
			// Closed incidents untouched for 30 days are archived; one closed yesterday stays.
			this.db.Scalar("UPDATE [CONFIG] SET [AGENT_ARCHIVE_INCIDENT_ELAPSED_DAYS] = 30; DELETE FROM [CONFIG_ARCHIVE_INCIDENT_STATUSES]; " +
				"INSERT INTO [CONFIG_ARCHIVE_INCIDENT_STATUSES] ([ID_STATUS], [ID_CONFIG]) SELECT 2, [ID] FROM [CONFIG]");
			this.db.Scalar("INSERT INTO [INCIDENTS] ([NUMBER], [ID_STATUS], [PRIORITY], [DT_CREATED], [DT_MODIFIED], [DT_CLOSED], [PROBLEM]) " +
				"VALUES ('7401', 2, 0, @p0, @p0, @p0, 'The monitor flickers.'), ('7402', 2, 0, @p1, @p1, @p1, 'The mouse is lost.')", DateTime.Now.AddDays(-40), DateTime.Now.AddDays(-1));
			// A work history entry by rep 1 for 7401. The archive keeps it together with its
			// author's name.
			this.db.Scalar("INSERT INTO [REP_WORK_HISTORY] ([INCIDENT_NUMBER], [ENTRY], [DT_CREATED], [ID_OWNER]) VALUES ('7401', 'Cable replaced.', @p0, 1)", DateTime.Now.AddDays(-40));

			this.db.Run("Archive");

			// Only 7402 is still in INCIDENTS. 7401 now has to be read from the archive.
			Assert.Equal("7402", this.db.Scalar("SELECT [NUMBER] FROM [INCIDENTS] WHERE [NUMBER] IN ('7401', '7402')"));
			using (ArchiveProxyService archive = new ArchiveProxyService())
			{
				// Looks up the archived incident's ID by its number, then loads its details by
				// both.
				DataSet incident = archive.GetArchivedIncidentDetails(archive.GetArchivedIncidentID("7401"), "7401");
				Assert.Equal("The monitor flickers.", incident.Tables["ARCH_INCIDENT"].Rows[0]["ARCH_ISSUE"]);
				// The archived work history names its author.
				Assert.Contains("c.Support Administrator", incident.Tables["ARCH_INCIDENT"].Rows[0]["ARCH_WK_HISTORY"].ToString());
			}
		}
	}

	/// <summary>
	/// When an agent runs, as the manager checks it every poll: its switch, interval and start time.
	/// </summary>
	public class AgentJobTests
	{
		/// <summary>
		/// Builds a job whose switch, interval in minutes and start time are fixed values, with the
		/// given action as its work.
		/// </summary>
		private static AgentJob Job(bool enabled, long interval, string startTime, Action run)
		{
			return new AgentJob("Test", () => enabled, () => interval, () => startTime, run);
		}

		[Fact]
		public void An_agent_runs_at_once_then_after_its_interval_and_not_at_all_when_off()
		{
			int runs = 0;
			// A 10-minute interval and no start time.
			AgentJob job = Job(true, 10, null, () => runs++);
			DateTime now = new DateTime(2026, 12, 14, 9, 0, 0);

			// Due on the first check. Then it is not due at 9 minutes but is due again at exactly
			// 10, counted from the first run.
			Assert.True(job.RunIfDue(now));
			Assert.False(job.RunIfDue(now.AddMinutes(9)));
			Assert.True(job.RunIfDue(now.AddMinutes(10)));
			// A disabled job and a job with interval 0 never run, so runs stays at the 2 counted
			// above.
			Assert.False(Job(false, 10, null, () => runs++).RunIfDue(now));
			Assert.False(Job(true, 0, null, () => runs++).RunIfDue(now));
			Assert.Equal(2, runs);
		}

		[Fact]
		public void A_daily_agent_waits_for_its_start_time()
		{
			// A daily interval with a start time. The job waits for 23:30 instead of running at
			// once.
			AgentJob job = Job(true, AgentJob.MinutesPerDay, "23:30", () => { });
			DateTime now = new DateTime(2026, 12, 14, 9, 0, 0);

			Assert.False(job.RunIfDue(now));
			// At 9:00 the next run is 23:30 the same day. After running then, it moves to 23:30
			// the next day, one MinutesPerDay interval later.
			Assert.Equal(new DateTime(2026, 12, 14, 23, 30, 0), job.NextRun);
			Assert.True(job.RunIfDue(job.NextRun));
			Assert.Equal(new DateTime(2026, 12, 15, 23, 30, 0), job.NextRun);
		}
	}
}
