/*
 * Drives RuleProcessor with small test doubles. Message.Satisfied looks for a Condition's word in
 * its text, and Message.PerformAction records each action as its name, an @ and the account number
 * it was handed. Process is checked over a list of rules and ApplyAction over single rules, and
 * the Performed list shows which actions ran and with which account.
 */
using System.Collections.Generic;
using Fenvolia.Util.RuleProcessing;
using Fenvolia.Util.RuleProcessing.Interfaces;
using Xunit;

namespace Fenvolia.Tests
{
	public class RuleProcessorTests
	{
		private sealed class Condition : ICondition
		{
			public Condition(string word, int position) { Word = word; Position = position; }
			public string Word;
			public int Position { get; private set; }
		}

		private sealed class Action : IAction
		{
			public string Name;
		}

		private sealed class Rule : IRule
		{
			public bool Active { get; set; }
			public ICondition[] ConditionArray { get; set; }
			public IAction[] ActionArray { get; set; }
		}

		private sealed class Message : IActionable
		{
			public string Text;
			public List<string> Performed = new List<string>();
			/// <summary>
			/// Both methods cast without a check, so only this class's own Condition and Action may
			/// reach them.
			/// </summary>
			public bool Satisfied(ICondition condition) { return Text.Contains(((Condition)condition).Word); }
			public void PerformAction(IAction action, int emailAccountIdentifier) { Performed.Add(((Action)action).Name + "@" + emailAccountIdentifier); }
		}

		private static Rule MakeRule(bool active, string action, params Condition[] conditions)
		{
			return new Rule { Active = active, ConditionArray = conditions, ActionArray = new IAction[] { new Action { Name = action } } };
		}

		[Fact]
		public void FirstActiveSatisfiedRuleActsAndEndsProcessing()
		{
			Message message = new Message { Text = "printer is down" };
			Rule inactive = MakeRule(false, "ignored", new Condition("printer", 1));
			Rule printer = MakeRule(true, "route-to-hardware", new Condition("printer", 1));
			Rule down = MakeRule(true, "escalate", new Condition("down", 1));

			// The inactive rule would match but is passed over, and "printer" is the first active
			// rule that holds. "down" also holds but never runs, so Process returns true with
			// route-to-hardware@7 as the one action recorded.
			Assert.True(RuleProcessor.Process(new IRule[] { inactive, printer, down }, new IActionable[] { message }, 7));
			Assert.Equal(new[] { "route-to-hardware@7" }, message.Performed);
		}

		[Fact]
		public void AndConditionFailingStopsTheRuleWhileOrConditionMovesOn()
		{
			Message message = new Message { Text = "password reset" };
			// "and": both must hold; "vpn" fails, so no action.
			Assert.False(RuleProcessor.ApplyAction(MakeRule(true, "a", new Condition("password", 1), new Condition("vpn", 1)), message, 1));
			// "or": the first fails with position 0, the second holds.
			Assert.True(RuleProcessor.ApplyAction(MakeRule(true, "b", new Condition("vpn", 0), new Condition("reset", 0)), message, 1));
			// No conditions: never satisfied.
			Assert.False(RuleProcessor.ApplyAction(MakeRule(true, "c"), message, 1));
			// Only rule b acted: the failed "and" rule and the rule with no conditions recorded
			// nothing.
			Assert.Equal(new[] { "b@1" }, message.Performed);
		}
	}
}
