using Fenvolia.Util.RuleProcessing.Interfaces;

namespace Fenvolia.Util.RuleProcessing
{
	public class RuleProcessor
	{
		/// <summary>
		/// Default Constructor
		/// </summary>
		public RuleProcessor() {}
		
		/// <summary>
		/// Actionables form the outer loop. The first active rule that applies to any actionable
		/// ends processing, so later actionables are left untouched.
		/// </summary>
		public static bool Process( IRule[] rules, IActionable[] actionables, int emailAccountIdentifier )
		{
			for( int a=0; a<actionables.Length; a++ )
			{
				for( int r=0; r<rules.Length; r++ )
				{
					if( rules[r].Active )
					{
						if( ApplyAction( rules[r], actionables[a], emailAccountIdentifier ) )
						{
							// Stop evaluating after the first action can be taken on an actionable and return true
							return( true );
						}
					}
				}
			}

			// Was not able to take an action on an actionable
			return( false );
		}

		/// <summary>
		/// Conditions chain by Position. A failure ends the rule when it or the previous condition
		/// has Position 1, and continues when either has 0. With no conditions the rule is never
		/// satisfied.
		/// </summary>
		public static bool ApplyAction( IRule rule, IActionable actionable, int emailAccountIdentifier )
		{
			ICondition condition;

			ICondition[] conditions = rule.ConditionArray;
			IAction[] actions = rule.ActionArray;
			
			int previousPosition = 0;
			bool previousSatisfied = false;

			for( int c=0; c<conditions.Length; c++ )
			{
				condition = conditions[c];

				// After a satisfied condition with Position 0, the next condition is skipped
				// unevaluated. Its Position decides whether the one after is skipped too.
				if( previousSatisfied && previousPosition == 0 )
				{
					// Get the next postion for the check below
					previousPosition = condition.Position;
					continue;
				}

				// If the actionable meets the condition or if the actionable doesn't meet the condition and it's ok to go on to the next condition.
				if( actionable.Satisfied( condition ) )
				{
					// Remember the condition in case we are evaluated the next condition in the set
					previousSatisfied = true;
					previousPosition = condition.Position;
				}
				else
				{
					// If the previous or this condition has position 1, the rule is not satisfied
					if( previousPosition == 1 || condition.Position == 1 )
					{
						previousSatisfied = false;
						break;
					}
						// If the previous or this condition has position 0, remember the condition
						// and try to evaluate the next condition in the set
					else if( previousPosition == 0 || condition.Position == 0 )
					{
						previousSatisfied = false;
						previousPosition = condition.Position;
					}

						// If the rule is not satisfied, then stop trying evaluate and return false
					else
					{
						// A failure where neither Position is 0 or 1 also ends the rule.
						previousSatisfied = false;
						break;
					}
				}
			}

			// If the rule has been satisfied, perform the actions until we run out of actions to perform
			if( previousSatisfied )
			{
				// Every action runs in order, each with the same account identifier.
				for( int a=0; a<actions.Length; a++ )
				{
					actionable.PerformAction( actions[a], emailAccountIdentifier );
				}

				// Stop evaluating after the first action can be taken on an actionable and return true
				return( true );
			}
			else
			{
				return ( false );
			}
		}
	}
}
