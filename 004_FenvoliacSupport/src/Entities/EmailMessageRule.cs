/*
 * Extends EmailMessageRuleBase with two child collections, conditions and actions, and exposes
 * them as arrays for the rule-processing IRule interface. Each collection getter works in two
 * steps. First, when the rule is persisted, not loading, and that member's span is NotLoaded, it
 * flags the member and calls EmailMessageRuleService.Fill. Second, it makes sure a collection
 * exists whose LoadSpan is the rule's own sub-span, so both track one loading-state object.
 * Setters mark that sub-span Loaded during IsLoading, or Dirty on a change. Read-only flows from
 * the rule to its collections, both in SetReadOnly and whenever a collection is created or
 * assigned later.
 */
using System;
using Fenvolia.cSupport.Api;
using Fenvolia.cSupport.Api.Entities;
using Fenvolia.cSupport;

using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Entities
{
    /// <summary>
    /// Represents a EmailMessageRule object.
    /// </summary>
	public class EmailMessageRule : EmailMessageRuleBase, Fenvolia.Util.RuleProcessing.Interfaces.IRule
	{
		//--------------------------------------------------------------------------------------------------
		// EmailMessageRule() Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageRule"/> class.
		/// </summary>
		public EmailMessageRule() : base( default( int ) )
		{

		}

		//--------------------------------------------------------------------------------------------------
		// EmailMessageRule( int identifier ) Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageRule"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		public EmailMessageRule( int identifier ) : base( identifier, new EmailMessageRuleLoadSpan( false ) )
		{
		}

		//--------------------------------------------------------------------------------------------------
		// EmailMessageRule( int identifier, EmailMessageRuleLoadSpan emailMessageRuleLoadSpan )
		// Constructor
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Initializes a new instance of the <see cref="EmailMessageRule"/> class.
		/// </summary>
		/// <param name="identifier">An integer representing the identifier of this instance.</param>
		/// <param name="emailMessageRuleLoadSpan">A EmailMessageRuleLoadSpan object that 
		/// identifies the members of the EmailMessageRule object to load on demand.</param>
		public EmailMessageRule( int identifier, EmailMessageRuleLoadSpan emailMessageRuleLoadSpan )
			: base( identifier, emailMessageRuleLoadSpan )
		{ }

		/// <summary>
		/// Copies Actions into a fresh array typed as IAction, so each read builds a new array and
		/// editing it leaves the collection untouched. Reading Actions here can itself trigger that
		/// property's lazy Fill.
		/// </summary>
		public Fenvolia.Util.RuleProcessing.Interfaces.IAction[] ActionArray
		{
			get
			{
				int i = 0;
				// The length comes from Count. Three actions fill indexes 0 to 2 in enumeration
				// order; an empty collection yields a zero-length array, not null.
				Fenvolia.Util.RuleProcessing.Interfaces.IAction[] actions = new Fenvolia.Util.RuleProcessing.Interfaces.IAction[this.Actions.Count];

				// The foreach casts each element to IAction, so an element that does not implement
				// it throws InvalidCastException.
				foreach( Fenvolia.Util.RuleProcessing.Interfaces.IAction action in this.Actions )
				{
					actions[i] = action;
					++i;
				}
				return actions;
			}
		}



		/// <summary>
		/// Same copy as ActionArray, taken from EmailMessageConditions and typed as ICondition.
		/// </summary>
		public Fenvolia.Util.RuleProcessing.Interfaces.ICondition[] ConditionArray
		{
			get
			{
				int i = 0;
				Fenvolia.Util.RuleProcessing.Interfaces.ICondition[] conditions = new Fenvolia.Util.RuleProcessing.Interfaces.ICondition[this.EmailMessageConditions.Count];

				foreach( Fenvolia.Util.RuleProcessing.Interfaces.ICondition condition in this.EmailMessageConditions )
				{
					conditions[i] = condition;
					++i;
				}
				return conditions;
			}
		}

		#region Collections
		/// <summary>
		/// Null until the getter first runs or after null is assigned; the getter then replaces
		/// null with an empty collection.
		/// </summary>
		EmailMessageConditionCollection emailMessageConditions;

		public virtual EmailMessageConditionCollection EmailMessageConditions
		{
			get
			{
				// Lazy loading only happens for a persisted rule that is not already loading and
				// whose conditions are still NotLoaded. A new rule, or a fill in progress, goes
				// straight to returning the field.
				if( !IsLoading && !IsNew && LoadSpan.EmailMessageConditions.State == LoadSpanState.NotLoaded )
				{
					// The lazy load is logged and the member flagged only while its Load flag is
					// still false, before Fill runs.
					if( ! LoadSpan.EmailMessageConditions.Load )
					{
						LogLazyLoad();
						this.LoadSpan.EmailMessageConditions.Load = true;
					}

					EmailMessageRuleService.Fill( this );
				}
				else
				{
				}
				// Guarantees a non-null result. An empty collection has its own span merged into
				// the rule's sub-span, then is pointed at that sub-span, so rule and collection
				// share one state object.
				if( emailMessageConditions == null )
				{
					emailMessageConditions = new EmailMessageConditionCollection();
					LoadSpan.EmailMessageConditions.Merge( emailMessageConditions.LoadSpan );
					emailMessageConditions.LoadSpan = LoadSpan.EmailMessageConditions;

					// A read-only rule makes the new collection and its items read-only too.
					if( IsReadOnly )
					{
						emailMessageConditions.IsReadOnly = true;
						emailMessageConditions.IsListItemsReadOnly = true;
					}
				}
				return emailMessageConditions;
			}
			set
			{
				// When the rule cannot be edited, VerifyIsEditable throws before any state
				// changes.
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				EmailMessageConditionCollection newValue = value;

				// Assigning the same collection object to an already loaded member leaves its
				// state as it was. A different reference, or a NotLoaded member, becomes Dirty.
				if( IsLoading )
				{
					LoadSpan.EmailMessageConditions.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.EmailMessageConditions.State == LoadSpanState.NotLoaded || emailMessageConditions != newValue )
				{
					LoadSpan.EmailMessageConditions.SetState( LoadSpanState.Dirty );
				}

				emailMessageConditions = newValue;

				// Null is stored as is; the next get replaces it with an empty collection.
				if( emailMessageConditions != null )
				{
					// Only a collection carrying a different span is merged and re-pointed.
					// Re-assigning the collection the getter returned does not merge the sub-span
					// into itself.
					if( emailMessageConditions.LoadSpan != LoadSpan.EmailMessageConditions )
					{
						LoadSpan.EmailMessageConditions.Merge( emailMessageConditions.LoadSpan );
						emailMessageConditions.LoadSpan = LoadSpan.EmailMessageConditions;
					}

					if( IsReadOnly )
					{
						emailMessageConditions.IsReadOnly = true;
						emailMessageConditions.IsListItemsReadOnly = true;
					}
				}
			}
		}

		EmailMessageActionCollection actions;

		/// <summary>
		/// Mirrors EmailMessageConditions for the rule's actions, using LoadSpan.Actions and the
		/// same lazy Fill.
		/// </summary>
		public virtual EmailMessageActionCollection Actions
		{
			get
			{
				if( !IsLoading && !IsNew && LoadSpan.Actions.State == LoadSpanState.NotLoaded )
				{
					if( ! LoadSpan.Actions.Load )
					{
						LogLazyLoad();
						this.LoadSpan.Actions.Load = true;
					}

					EmailMessageRuleService.Fill( this );
				}
				else
				{
				}
				if( actions == null )
				{
					actions = new EmailMessageActionCollection();
					LoadSpan.Actions.Merge( actions.LoadSpan );
					actions.LoadSpan = LoadSpan.Actions;

					if( IsReadOnly )
					{
						actions.IsReadOnly = true;
						actions.IsListItemsReadOnly = true;
					}
				}
				return actions;
			}
			set
			{
				this.VerifyIsEditable();

				// avoid potentially expensive calls to Equals by doing some optimized checks first
				EmailMessageActionCollection newValue = value;

				if( IsLoading )
				{
					LoadSpan.Actions.SetState( LoadSpanState.Loaded );
				}
				else if( LoadSpan.Actions.State == LoadSpanState.NotLoaded || actions != newValue )
				{
					LoadSpan.Actions.SetState( LoadSpanState.Dirty );
				}

				actions = newValue;

				if( actions != null )
				{
					if( actions.LoadSpan != LoadSpan.Actions )
					{
						LoadSpan.Actions.Merge( actions.LoadSpan );
						actions.LoadSpan = LoadSpan.Actions;
					}

					if( IsReadOnly )
					{
						actions.IsReadOnly = true;
						actions.IsListItemsReadOnly = true;
					}
				}
			}
		}

		#endregion



		/// <summary>
		/// Renders Active as "Yes" or "No". Reading Active may trigger a lazy fill.
		/// </summary>
		public string ActiveDisplayValue
		{
			get
			{
				if( Active )
				{
					return "Yes";
				}
				else
				{
					return "No";
				}
			}
		}

		// Other methods
		//--------------------------------------------------------------------------------------------------
		// SetReadOnly Method
		//--------------------------------------------------------------------------------------------------
		internal override void SetReadOnly()
		{
			// Only collections already created are marked here. One created later turns read-only
			// in its getter, because the getter checks IsReadOnly.
			base.SetReadOnly();

			// set collections to readonly as well
			if( actions != null )
			{
				actions.IsReadOnly = true;
			}

            if( emailMessageConditions != null )
			{
				emailMessageConditions.IsReadOnly = true;
			}
		}


		//--------------------------------------------------------------------------------------------------
		// ToString Method
		//--------------------------------------------------------------------------------------------------
		/// <summary>
		/// Returns the EmailMessageRule object as a String.
		/// </summary>
		/// <returns>This EmailMessageRule object as a String.</returns>
		public override string ToString()
		{
			// Both parts may fill lazily. A rule named Spam with an empty description gives "Spam:
			// ".
			return Name + ": " + Description;
		}

	}
}
