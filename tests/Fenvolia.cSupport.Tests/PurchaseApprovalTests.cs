using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// Submitting a purchase for approval, as the purchase page's Initiate Approvals button does,
	/// on a purchase whose template names the approval cycle.
	/// </summary>
	public class PurchaseApprovalTests : IClassFixture<AgentDatabase>
	{
		private readonly AgentDatabase db;

		public PurchaseApprovalTests(AgentDatabase db)
		{
			this.db = db;
		}

		[Fact]
		public void A_purchase_submitted_for_its_templates_approval_cycle_reads_the_template_without_lazy_loading()
		{
			Assert.True(this.db.Manager.LoadConfiguration());
			int cycle = Convert.ToInt32(this.db.Scalar("INSERT INTO [APPROVAL_CYCLES] ([NAME], [NOTIFICATION_ORDER_TYPE], [NUMBER_OF_VERDICTS_TO_APPROVE], [NUMBER_OF_VERDICTS_TO_DECLINE], [ID_INITIAL_PURCHASE_STATUS]) VALUES ('Spending', 0, 1, 1, 1); SELECT SCOPE_IDENTITY()"));
			int template = Convert.ToInt32(this.db.Scalar("INSERT INTO [PURCHASE_TEMPLATES] ([NAME], [ID_STATUS], [ID_APPROVAL_CYCLE]) VALUES ('Laptop', 1, @p0); SELECT SCOPE_IDENTITY()", cycle));
			int purchase = Convert.ToInt32(this.db.Scalar("INSERT INTO [PURCHASES] ([NUMBER], [DT_CREATED], [ID_STATUS], [ID_TEMPLATE]) VALUES ('4102', @p0, 1, @p1); SELECT SCOPE_IDENTITY()", DateTime.Now, template));
			int admin = Convert.ToInt32(this.db.Scalar("SELECT [ID] FROM [REPS] WHERE [LOGIN] = 'admin'"));

			// The fields of the load span that PurchasePage.Approvals.aspx.cs builds for the button which are read before the workflow is reached.
			PurchaseLoadSpan loadSpan = new PurchaseLoadSpan(false);
			loadSpan.Number.Load = true;
			loadSpan.Status.Label.Load = true;
			loadSpan.Status.Type.Load = true;
			// The approval workflow service is reached last, through a named pipe that Mono's WCF can't open (the call then fails).
			Record.Exception(() => PurchaseService.InitiateApprovals(new Purchase(purchase, loadSpan), new SupportRepresentative(admin)));

			Assert.Equal(0, Convert.ToInt32(this.db.Scalar("SELECT COUNT(*) FROM [EVENT_LOG_ENTRY] WHERE [ENTRY] LIKE 'Unexpected Lazy Loading%'")));
		}
	}
}
