using System.Net.Mail;
using System.Text;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Facade.AgentServices.EmailProcessing;
using Fenvolia.Net.Mime;
using Fenvolia.Util.RuleProcessing;
using Fenvolia.Util.RuleProcessing.Interfaces;
using Xunit;

namespace Fenvolia.cSupport.Tests
{
	/// <summary>
	/// A mail parsed into an incident request and run through the e-mail rules, as EmailProcessor
	/// joins them: the parsed message fills a Correspondence, which RuleProcessingMessage offers to
	/// each rule's conditions. No rule satisfied means the incident is created without a template.
	/// </summary>
	public class EmailProcessingTests
	{
		private const string MAIL =
			"From: \"Doe, Jane\" <jane.doe@customer.example>\r\n" +
			"To: helpdesk@fenvolia.example, it@fenvolia.example\r\n" +
			"Cc: boss@customer.example\r\n" +
			"Subject: Printer on floor 3 jammed\r\n" +
			"Content-Type: text/plain; charset=us-ascii\r\n" +
			"\r\n" +
			"The printer jams on every page.\r\n";

		private static EmailMessageCondition Condition(int field, int matching, string value)
		{
			EmailMessageCondition condition = new EmailMessageCondition();
			condition.Field = field;
			condition.Matching = matching;
			condition.Value = value;
			// Position 1: every condition of the rule must hold.
			condition.Position = 1;
			return condition;
		}

		private static EmailMessageRule Rule(params EmailMessageCondition[] conditions)
		{
			EmailMessageRule rule = new EmailMessageRule();
			rule.Active = true;
			foreach (EmailMessageCondition condition in conditions)
			{
				rule.EmailMessageConditions.Add(condition);
			}
			return rule;
		}

		[Fact]
		public void A_parsed_mail_satisfies_the_rules_that_match_its_fields()
		{
			Mime mime = Mime.Parse(Encoding.ASCII.GetBytes(MAIL));

			// Filled as EmailProcessor.ProcessMessage fills it: To and Cc list every address, From the first.
			Correspondence correspondence = new Correspondence();
			correspondence.Subject = mime.MainEntity.Subject;
			correspondence.From = mime.MainEntity.From.Mailboxes[0].EmailAddress;
			correspondence.To = mime.MainEntity.To.Mailboxes[0].EmailAddress + "; " + mime.MainEntity.To.Mailboxes[1].EmailAddress;
			correspondence.Cc = mime.MainEntity.Cc.Mailboxes[0].EmailAddress;
			correspondence.Body = mime.BodyText.Replace("\r\n", "<br>");
			MailAddress sender = new MailAddress(mime.MainEntity.From.Mailboxes[0].EmailAddress, mime.MainEntity.From.Mailboxes[0].DisplayName);
			RuleProcessingMessage message = new RuleProcessingMessage(0, correspondence, null, sender);

			Assert.Equal("Doe, Jane", sender.DisplayName);
			Assert.True(message.Satisfied(Condition(FieldType.Subject, MatchingType.Contains, "printer")));
			Assert.True(message.Satisfied(Condition(FieldType.From, MatchingType.EndsWith, "@customer\\.example")));
			Assert.True(message.Satisfied(Condition(FieldType.To, MatchingType.StartsWith, "helpdesk@")));
			Assert.True(message.Satisfied(Condition(FieldType.Cc, MatchingType.Is, "boss@customer\\.example")));
			Assert.False(message.Satisfied(Condition(FieldType.Body, MatchingType.DoesNotContain, "jams")));
			Assert.False(message.Satisfied(Condition(FieldType.From, MatchingType.Is, "jane.doe@other\\.example")));

			// A rule from another sender does not apply: EmailProcessor then creates the incident
			// without a template.
			EmailMessageRule otherSender = Rule(Condition(FieldType.From, MatchingType.EndsWith, "@other\\.example"),
				Condition(FieldType.Subject, MatchingType.Contains, "printer"));
			Assert.False(RuleProcessor.Process(new IRule[] { otherSender }, new IActionable[] { message }, 1));

			// A rule whose conditions all hold applies (it has no action here, so none is performed).
			EmailMessageRule printers = Rule(Condition(FieldType.From, MatchingType.EndsWith, "@customer\\.example"),
				Condition(FieldType.Subject, MatchingType.Contains, "printer"));
			Assert.True(RuleProcessor.Process(new IRule[] { otherSender, printers }, new IActionable[] { message }, 1));
		}
	}
}
