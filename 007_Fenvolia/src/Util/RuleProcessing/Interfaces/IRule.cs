using System;

namespace Fenvolia.Util.RuleProcessing.Interfaces
{
	/// <summary>
	/// A rule: when its conditions are satisfied, its actions are performed.
	/// </summary>
	public interface IRule
	{
		bool Active { get; }

		ICondition[] ConditionArray { get; }

		IAction[] ActionArray { get; }
	}

	/// <summary>
	/// A condition of a rule. Position says how it chains with the next: 0 is "or", 1 is "and".
	/// </summary>
	public interface ICondition
	{
		int Position { get; }
	}

	/// <summary>
	/// An action that a rule performs.
	/// </summary>
	public interface IAction
	{
	}

	/// <summary>
	/// Something that rules are tested against and act on, such as an incoming e-mail.
	/// </summary>
	public interface IActionable
	{
		bool Satisfied( ICondition condition );

		void PerformAction( IAction action, int emailAccountIdentifier );
	}
}
