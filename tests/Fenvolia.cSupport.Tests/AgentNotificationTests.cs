/*
 * Each test sets one module's notification switch, writes the record and its row in that module's
 * notify queue, points outbound mail at a loopback SMTP server, and runs the matching agent job
 * through the shared AgentDatabase fixture. It then checks the captured mail text and that the
 * queue row is gone. Every author, owner and assignee check relies on the constructor giving the
 * administrator a known address. Two tests skip the agent and call ChangeNotificationService
 * directly: one saves a queued event and reads its type back, the other sends two approval mails
 * and compares their text in send order. Rows written by one test stay for the next, so each test
 * uses its own record numbers.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// The notification agents of the problem, change, purchase, service contract and configuration
	/// item modules, each run as the c.Support Agent Manager runs it, on a notification queued in the
	/// databases that the setup's scripts create and an SMTP server on loopback; and the queue of the
	/// change notifications, which holds every event that the code queues.
	/// </summary>
	public class AgentNotificationTests : IClassFixture<AgentDatabase>
	{
		/// <summary>
		/// One instance per test class through IClassFixture, so the databases are built once and
		/// every row a test inserts is still there for the tests after it.
		/// </summary>
		private readonly AgentDatabase db;

		public AgentNotificationTests(AgentDatabase db)
		{
			this.db = db;
			// xUnit builds a new class instance for every test, so this runs before each one. The
			// mail assertions match on this address because the seeded administrator is the
			// author, owner or assignee throughout.
			this.db.Scalar("UPDATE [REPS] SET [EMAIL] = 'tech@fenvolia.example' WHERE [LOGIN] = 'admin'");
		}

		/// <summary>
		/// Queried on every use rather than cached. If the seeded login row were absent,
		/// ExecuteScalar would return null and Convert.ToInt32 would turn that into 0.
		/// </summary>
		private int Admin
		{
			get { return Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'")); }
		}

		[Fact]
		public void A_queued_problem_creation_is_mailed_to_its_author_and_leaves_the_queue()
		{
			// False selects SMTP mode. Disposing stops the listener. The port is only known once
			// the server exists, so SendMailThrough has to follow it and come before Run, whose
			// configuration load reads the mail settings.
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// On creation, problems notify their author.
				this.db.Scalar("UPDATE [CONFIG_PROBLEM] SET [NOTIFY_ON_CREATE] = 1");
				// SCOPE_IDENTITY comes back as a decimal, hence Convert.ToInt32. The administrator
				// is both author and assignee, so either recipient rule reaches the known address.
				int problem = Convert.ToInt32(this.db.Scalar("INSERT INTO [PROBLEMS] ([NUMBER], [ID_AUTHOR], [ID_ASSIGNEE], [DT_CREATED], [SHORT_DESCRIPTION], [PRIORITY]) " +
					"VALUES ('P8001', @p0, @p0, @p1, 'Printers drop off the network.', 0); SELECT SCOPE_IDENTITY()", this.Admin, DateTime.Now));
				// The queue row names the problem both by number and by ID, with the administrator
				// as author. The TYPE value is written exactly as the agent reads it.
				this.db.Scalar("INSERT INTO [PROBLEM_NOTIFY_QUEUE] ([DT_CREATED], [PROBLEM_NUMBER], [TYPE], [ID_PROBLEM], [ID_AUTHOR]) VALUES (@p0, 'P8001', 1, @p1, @p2)", DateTime.Now, problem, this.Admin);

				// The job name must match exactly one job of the manager, or Single in
				// AgentDatabase.Run throws.
				this.db.Run("Problem Notification");

				// Each captured message is the raw DATA text, headers included, so the recipient
				// address and the record number can appear anywhere in it.
				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("P8001"));
				// Counting by problem ID isolates this test's row from queue rows that other tests
				// leave in the shared databases.
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [PROBLEM_NOTIFY_QUEUE] WHERE [ID_PROBLEM] = @p0", problem)));
			}
		}

		[Fact]
		public void A_queued_change_creation_is_mailed_to_its_author_and_leaves_the_queue()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// On creation by a representative, the changes' default SLA (the seeded default agreement) notifies the author.
				this.db.Scalar("UPDATE [SLA] SET [CHANGE_CREATION_NOTIFY] = 1 WHERE [SLA_IS_DEFAULT] = 1");
				// Author and assignee are the administrator, as in the problem test, so the SLA's
				// author rule reaches the known address.
				int change = Convert.ToInt32(this.db.Scalar("INSERT INTO [CHANGES] ([NUMBER], [ID_AUTHOR], [ID_ASSIGNEE], [DT_CREATED], [DESCRIPTION], [PRIORITY]) " +
					"VALUES ('C8101', @p0, @p0, @p1, 'Replace the core switch.', 0); SELECT SCOPE_IDENTITY()", this.Admin, DateTime.Now));
				this.db.Scalar("INSERT INTO [CHANGE_NOTIFY_QUEUE] ([DT_CREATED], [CHANGE_NUMBER], [TYPE], [ID_CHANGE], [ID_AUTHOR]) VALUES (@p0, 'C8101', 1, @p1, @p2)", DateTime.Now, change, this.Admin);

				this.db.Run("Change Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("C8101"));
				// The agent deletes the queue row only as part of handling it, so a zero count
				// shows the event was processed.
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CHANGE_NOTIFY_QUEUE] WHERE [ID_CHANGE] = @p0", change)));
			}
		}

		[Fact]
		public void A_customers_work_history_added_to_a_change_is_queued_with_its_event()
		{
			// A bare change with only a number and a creation date; nothing is mailed, so no
			// author or assignee is needed.
			int change = Convert.ToInt32(this.db.Scalar("INSERT INTO [CHANGES] ([NUMBER], [DT_CREATED]) VALUES ('C8102', @p0); SELECT SCOPE_IDENTITY()", DateTime.Now));
			// As the change page queues it for the agent (2^42), with the agent manager's configuration.
			Assert.True(this.db.Manager.LoadConfiguration());
			ChangeNotification notification = new ChangeNotification();
			notification.DateCreated = DateTime.Now;
			notification.Change = new Change(change);
			notification.ChangeNumber = "C8102";
			notification.ChangeEvent = ChangeNotificationEvent.CustomerWorkHistoryAdd;

			ChangeNotificationService.Save(notification);

			// The TYPE column is read back as Int64 and compared directly with the event constant,
			// so the stored value is exactly the event that was queued.
			Assert.Equal(ChangeNotificationEvent.CustomerWorkHistoryAdd, Convert.ToInt64(this.db.Scalar("SELECT [TYPE] FROM [CHANGE_NOTIFY_QUEUE] WHERE [ID_CHANGE] = @p0", change)));
			// Off the queue again, as the agent takes it once it is sent.
			ChangeNotificationService.Delete(notification);
		}

		[Fact]
		public void A_changes_approval_is_mailed_with_the_overriders_message_only_when_an_overrider_decided()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Loads the manager's configuration so the direct service calls below use it, just
				// as the agent's own run would.
				Assert.True(this.db.Manager.LoadConfiguration());
				// The approver and overrider rows carry first and last names because the mail text
				// is built from them, as the assertions on the two messages show.
				int approver = Convert.ToInt32(this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [EMAIL]) VALUES ('Ada', 'Approver', 'ada@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				int overrider = Convert.ToInt32(this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [EMAIL]) VALUES ('Otto', 'Overrider', 'otto@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				int change = Convert.ToInt32(this.db.Scalar("INSERT INTO [CHANGES] ([NUMBER], [ID_AUTHOR], [ID_ASSIGNEE], [DT_CREATED], [DESCRIPTION], [PRIORITY]) " +
					"VALUES ('C8104', @p0, @p0, @p1, 'Move the file server.', 0); SELECT SCOPE_IDENTITY()", this.Admin, DateTime.Now));
				// A cycle that tells the change's author of each approved request.
				int cycle = Convert.ToInt32(this.db.Scalar("INSERT INTO [APPROVAL_CYCLES] ([NAME], [NOTIFY_ON_REQUEST_APPROVED]) VALUES ('CAB', @p0); SELECT SCOPE_IDENTITY()", IncidentNotificationRecipient.IncidentAuthor));
				// One service instance serves both sends. GetApprovalNotification only builds the
				// notification, and SendNotification delivers it.
				ChangeNotificationService service = new ChangeNotificationService();

				// As the approval workflow sends it: a blank representative stands for no overrider.
				service.SendNotification(service.GetApprovalNotification(new Change(change), ChangeNotificationEvent.ApprovalRequestApproved, ApprovalCycleNotificationOrderType.Concurrent,
					new SupportRepresentative(approver), new SupportRepresentative(), new ApprovalCycle(cycle), string.Empty, null));
				// This call differs from the first only in the overrider representative, which
				// here has an ID instead of being blank.
				service.SendNotification(service.GetApprovalNotification(new Change(change), ChangeNotificationEvent.ApprovalRequestApproved, ApprovalCycleNotificationOrderType.Concurrent,
					new SupportRepresentative(approver), new SupportRepresentative(overrider), new ApprovalCycle(cycle), string.Empty, null));

				// The loopback server stores a message before it answers the DATA command, so both
				// mails are in the list once SendNotification returns. Index order is therefore
				// send order.
				Assert.Equal(2, smtp.Messages.Count);
				// With a blank overrider, the text names only the approver.
				Assert.Contains("Ada Approver approved Change C8104.", smtp.Messages[0]);
				// With an overrider, the text names the overrider first and the approver after
				// "for".
				Assert.Contains("Otto Overrider approved Change C8104 for Ada Approver.", smtp.Messages[1]);
			}
		}

		[Fact]
		public void A_queued_purchase_request_is_mailed_to_its_author_and_leaves_the_queue()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// On submission, purchase requests notify their author.
				this.db.Scalar("UPDATE [CONFIG_PURCHASING] SET [NOTIFY_ON_SUBMIT] = 1");
				int purchase = Convert.ToInt32(this.db.Scalar("INSERT INTO [PURCHASES] ([NUMBER], [ID_AUTHOR], [DT_CREATED], [SHORT_DESCRIPTION]) VALUES ('PO8201', @p0, @p1, 'Ten toner cartridges.'); SELECT SCOPE_IDENTITY()", this.Admin, DateTime.Now));
				// Like the other queues, the row names the purchase by number and ID with its
				// author. The TYPE value is written as the agent reads it.
				this.db.Scalar("INSERT INTO [PURCHASE_NOTIFY_QUEUE] ([DT_CREATED], [PURCHASE_NUMBER], [TYPE], [ID_PURCHASE], [ID_AUTHOR]) VALUES (@p0, 'PO8201', 256, @p1, @p2)", DateTime.Now, purchase, this.Admin);

				this.db.Run("Purchase Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("PO8201"));
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [PURCHASE_NOTIFY_QUEUE] WHERE [ID_PURCHASE] = @p0", purchase)));
			}
		}

		[Fact]
		public void A_queued_service_contract_creation_is_mailed_to_its_author_and_leaves_the_queue()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// The contract notifies its author when it is first saved.
				int contract = Convert.ToInt32(this.db.Scalar("INSERT INTO [SERVICE_CONTRACTS] ([NUMBER], [NAME], [ID_AUTHOR], [DT_CREATED], [NOTIFY_ON_INITIAL_SAVE]) VALUES ('SC8301', 'Printer care', @p0, @p1, 1); SELECT SCOPE_IDENTITY()", this.Admin, DateTime.Now));
				// This queue row has no number column. The contract number in the mail can only
				// come from the agent's lookup of the contract by ID.
				this.db.Scalar("INSERT INTO [SERVICE_CONTRACT_NOTIFY_QUEUE] ([DT_CREATED], [TYPE], [ID_SERVICE_CONTRACT], [ID_AUTHOR]) VALUES (@p0, 1, @p1, @p2)", DateTime.Now, contract, this.Admin);

				this.db.Run("Service Contract Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("SC8301"));
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [SERVICE_CONTRACT_NOTIFY_QUEUE] WHERE [ID_SERVICE_CONTRACT] = @p0", contract)));
			}
		}

		[Fact]
		public void A_queued_configuration_item_creation_is_mailed_to_its_owner_and_leaves_the_queue()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// Items of the type notify their owner when they are first saved.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [NOTIFY_ON_INITIAL_SAVE]) VALUES ('Switch', 1); SELECT SCOPE_IDENTITY()"));
				// The owner representative is the administrator, so the mail goes to the known
				// address.
				int item = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [ID_CONFIGURATION_ITEM_TYPE], [ID_REP_OWNER]) VALUES ('CI8401', @p0, @p1); SELECT SCOPE_IDENTITY()", type, this.Admin));
				// The configuration item queue carries only the item ID, with no author or number.
				this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_NOTIFY_QUEUE] ([DT_CREATED], [TYPE], [ID_CONFIGURATION_ITEM]) VALUES (@p0, 1, @p1)", DateTime.Now, item);

				this.db.Run("Configuration Item Notification");

				Assert.Contains(smtp.Messages, m => m.Contains("tech@fenvolia.example") && m.Contains("CI8401"));
				Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [CONFIGURATION_ITEM_NOTIFY_QUEUE] WHERE [ID_CONFIGURATION_ITEM] = @p0", item)));
			}
		}

		[Fact]
		public void A_queued_configuration_item_creation_is_mailed_to_its_vendor_and_to_its_others_to_notify()
		{
			using (LoopbackMailServer smtp = new LoopbackMailServer(false))
			{
				this.db.SendMailThrough(smtp.Port);
				// A global switch for others-to-notify lists. It is set here and reset after the
				// run so later tests on the shared databases see it off.
				this.db.Scalar("UPDATE [CONFIG] SET [OTN_ENABLED] = 1");
				// Items of the type notify their vendor and their others to notify when they are first saved.
				int type = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_TYPES] ([NAME], [NOTIFY_ON_INITIAL_SAVE]) VALUES ('Router', @p0); SELECT SCOPE_IDENTITY()",
					ConfigurationItemRecipient.Vendor | ConfigurationItemRecipient.OthersToNotify));
				// The vendor is a representative row with its own address, linked to the item
				// through ID_REP_VENDOR.
				int vendor = Convert.ToInt32(this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [EMAIL]) VALUES ('Vera', 'Vendor', 'vera@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				int other = Convert.ToInt32(this.db.Scalar("INSERT INTO [REPS] ([FNAME], [LNAME], [EMAIL]) VALUES ('Olga', 'Other', 'olga@fenvolia.example'); SELECT SCOPE_IDENTITY()"));
				int item = Convert.ToInt32(this.db.Scalar("INSERT INTO [CONFIGURATION_ITEMS] ([NAME], [ID_CONFIGURATION_ITEM_TYPE], [ID_REP_VENDOR]) VALUES ('CI8402', @p0, @p1); SELECT SCOPE_IDENTITY()", type, vendor));
				// Links the second representative to the item as an extra recipient. Only the
				// global switch turned on above makes it count.
				this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_OTHER_REPS_TO_NOTIFY] ([ID_CONFIGURATION_ITEM], [ID_REP_OTN]) VALUES (@p0, @p1)", item, other);
				this.db.Scalar("INSERT INTO [CONFIGURATION_ITEM_NOTIFY_QUEUE] ([DT_CREATED], [TYPE], [ID_CONFIGURATION_ITEM]) VALUES (@p0, 1, @p1)", DateTime.Now, item);

				this.db.Run("Configuration Item Notification");
				// Reset before the assertions, so a failing assertion still leaves the switch off
				// for the next test.
				this.db.Scalar("UPDATE [CONFIG] SET [OTN_ENABLED] = 0");

				// One assertion per recipient. Each address must appear in a message that also
				// carries the item name.
				Assert.Contains(smtp.Messages, m => m.Contains("vera@fenvolia.example") && m.Contains("CI8402"));
				Assert.Contains(smtp.Messages, m => m.Contains("olga@fenvolia.example") && m.Contains("CI8402"));
			}
		}
	}
}
