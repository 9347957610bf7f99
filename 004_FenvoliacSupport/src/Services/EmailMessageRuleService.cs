using System;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using FenvoliaCommon=Fenvolia;

using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// A typed service class for working with instances of the <see cref="EmailMessageRule"/> class. Consumers of the libraries
	/// should use this class when retrieving, inserting, updating, saving and deleting instances of
	/// <see cref="EmailMessageRule"/>.
	/// </summary>
	/// <remarks>
	/// This is a service class used to work with EmailMessageRule objects.
	/// </remarks>
	public class EmailMessageRuleService : ServiceBase
	{
		#region Constructor(s) ====================================
    
		/// <summary>
		/// Prevents direct instantiation of the <see cref="EmailMessageRuleService"/>. You should directly call
		/// this class shared "Get", and "Save" methods.
		/// </summary>
		private EmailMessageRuleService() { }

		#endregion
	
	
		#region Get Methods (retrieval) ===========================
		/// <summary>
		/// Retrieves an instance of the <see cref="EmailMessageRule"/> class by the specified
		/// identifier/lookup keys. The load span will be loaded according to the specified
		/// <see cref="EmailMessageRuleLoadSpan"/> object.
		/// </summary>
		/// <param name="identifier">The identifier of the object to be retrieved.</param>
		/// <param name="loadSpan">The <see cref="EmailMessageRuleLoadSpan"/> which specifies which properties of the object should be loaded.</param>
		/// <remarks>
		/// <note type="note">Load spans are used to control which properties of an object are loaded when working with various layers of an application.
		/// Using an AutoForm object via a web page is ideal for using a load span over the data layer.</note>
		/// Use a load span for all retrieval operations against the database.
		/// When using Update, Save, or Delete operations whole entity objects are passed utilizing it's 
		/// corresponding load span.
		/// For more on load spans see the <see cref="Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan">related class</see> and 
		/// <see cref="Fenvolia.Data.Access.LoadSpans.LoadSpanBase">Add LoadSpan Documentation (wiki link).</see>
		/// </remarks>
		/// <returns>Returns an instance of <see cref="EmailMessageRule"/>.</returns>
		public static EmailMessageRule Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan loadSpan)
		{
			// parameter validations
			ValidateIdentifier(identifier);
			// Validation runs before any provider or collection service is called.
			ValidateLoadSpan(loadSpan, "loadSpan");

			EmailMessageRule emailMessageRule = null;
			using(Fenvolia.cSupport.Providers.EmailMessageRuleProvider emailMessageRuleProvider = new Fenvolia.cSupport.Providers.EmailMessageRuleProvider())
			{
				emailMessageRule = emailMessageRuleProvider.Get(identifier, loadSpan);			
			}

			// auto-populate composed collections that were 
			// flagged to be loaded in the load span
			if (emailMessageRule.LoadSpan.EmailMessageConditions.Load)
			{
				// Loading status is set only for the assignment and cleared right after, the same
				// pairing Fill uses. Keep it around any new collection assignment.
				emailMessageRule.SetLoadingStatus(true);
				emailMessageRule.EmailMessageConditions = Fenvolia.cSupport.Services.EmailMessageConditionCollectionService.GetForRule(emailMessageRule, loadSpan.EmailMessageConditions);
				emailMessageRule.SetLoadingStatus(false);
			}
			// auto-populate composed collections that were 
			// flagged to be loaded in the load span
			if (emailMessageRule.LoadSpan.Actions.Load)
			{
				emailMessageRule.SetLoadingStatus(true);
				emailMessageRule.Actions = Fenvolia.cSupport.Services.EmailMessageActionCollectionService.GetActionsForRule(emailMessageRule, loadSpan.Actions);
				emailMessageRule.SetLoadingStatus(false);
			}
			
			// return the object
			return emailMessageRule;
		}
		#endregion
		
		#region Supporting Methods (Fill)==========================
		
		/// <summary>
		/// Populates an existing instance of <see cref="EmailMessageRule"/> with
		/// information retrieved from the data store. This method uses the existing <see cref="EmailMessageRuleLoadSpan"/>
		/// to determine which properties to load.
		/// </summary>
		/// <remarks>
		/// This method differs from the <see cref="Get"/> methods in that it requires a preexisting
		/// <see cref="EmailMessageRule"/> instance. This method should only be used after obtaining an instance of
		/// <see cref="EmailMessageRule"/> via some other means such as deserializing an object,
		/// or when using more advanced architectural patterns such as Lazy Loading.
		/// <note type="tip">For more information on properties, go the class and method level documentation
		/// for this class and review the <see cref="EmailMessageRule"/> class documentation.</note>
		/// </remarks>
		/// <param name="emailMessageRule">The <see cref="EmailMessageRule"/> to populate. The 
		/// <see cref="EmailMessageRuleLoadSpan"/> object of this instance is used and respected when retrieving the
		/// information from the data store.</param>
		internal static void Fill(EmailMessageRule emailMessageRule)
		{
			// parameter validations
			ValidateEntity(emailMessageRule, "emailMessageRule");
			
			if (emailMessageRule.LoadSpan.LoadProperties == false)
			{
				return;
			}
						
			using(EmailMessageRuleProvider provider = new EmailMessageRuleProvider())
			{
				provider.Fill( emailMessageRule );
			}

			// find collections to load
			// -- EmailMessageConditions
			if (emailMessageRule.LoadSpan.EmailMessageConditions.Load
			&& emailMessageRule.LoadSpan.EmailMessageConditions.State != LoadSpanState.Dirty)
			{
				// A collection whose span is Dirty holds unsaved edits and is not reloaded, so
				// Fill never discards them.
				emailMessageRule.SetLoadingStatus( true );
				emailMessageRule.EmailMessageConditions = EmailMessageConditionCollectionService.GetForRule(emailMessageRule, emailMessageRule.LoadSpan.EmailMessageConditions);
				emailMessageRule.SetLoadingStatus( false );

			}
			// find collections to load
			// -- Actions
			if (emailMessageRule.LoadSpan.Actions.Load
			&& emailMessageRule.LoadSpan.Actions.State != LoadSpanState.Dirty)
			{
				emailMessageRule.SetLoadingStatus( true );
				emailMessageRule.Actions = EmailMessageActionCollectionService.GetActionsForRule(emailMessageRule, emailMessageRule.LoadSpan.Actions);
				emailMessageRule.SetLoadingStatus( false );

			}
		}
		#endregion
		
		#region Save Methods ======================================
		
		/// <summary>
		/// Ensures the <see cref="EmailMessageRule"/> instance is valid, then either inserts or updates
		/// the information in the data store based on whether the <see cref="EmailMessageRule"/> 
		/// instance is new or preexisting.
		/// </summary>
		/// <remarks>
		/// <note type="tip">To determine whether or not the instance is new,
		/// it checks the identifier/lookup keys against their initialized state. (They are initialized to -1)</note>
		/// </remarks>
		/// <exception cref="ArgumentException">Thrown when required values have not been specified on the instance.</exception>
		/// <exception cref="DuplicateEntryException">Thrown when the instance is attempting to be saved while
		/// having duplicate information.</exception>
		/// <param name="emailMessageRule">The <see cref="EmailMessageRule"/> instance to save.</param>
		public static void Save(EmailMessageRule emailMessageRule)
		{
			// parameter validations
			ValidateEntity(emailMessageRule, "emailMessageRule", false);
			
			// replaces original SPROC --------------
			// update_email_message_rules
			
			if (emailMessageRule.LoadSpan.IsDirty == false)
			{
				// An unchanged rule is neither validated nor written, and its actions and
				// conditions are not saved either.
				return;
			}
			
			// determine if we need to check for duplicate entries
			// this is necessary if this is a new object or
			// if any of the unique fields were changed
			bool checkForDuplicates = emailMessageRule.IsNew;
			// this will point to a "duplicate" (and is only populated if necessary)
			EmailMessageRule duplicateEmailMessageRule = null;
			
			
			// validate entity fields

			// -- Name

			// field is required
			if (emailMessageRule.IsNew && emailMessageRule.LoadSpan.Name.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageRule.Name");
			}
			
			if (emailMessageRule.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if (emailMessageRule.Name == null)
				{
					throw new ArgumentNullException("emailMessageRule.Name", "The parameter cannot be null.");
				}
				
				if (emailMessageRule.Name == string.Empty)
				{
					throw new ArgumentOutOfRangeException("emailMessageRule.Name", emailMessageRule.Name, "The value is not valid.");
				}
			}
			
			// is this a lookup key?
			if (emailMessageRule.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				// Name is the rule's only lookup key.
				checkForDuplicates = true;
			}

			// -- Ordering

			// field is required
			if (emailMessageRule.IsNew && emailMessageRule.LoadSpan.Ordering.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageRule.Ordering");
			}
			
			if (emailMessageRule.LoadSpan.Ordering.State == LoadSpanState.Dirty)
			{
				// Orderings are 1-based positions compared with the rule count in UpdatePosition,
				// so zero would fall outside the sequence.
				if (emailMessageRule.Ordering <= 0)
				{
					throw new ArgumentOutOfRangeException("emailMessageRule.Ordering", emailMessageRule.Ordering, "The value is not valid.");
				}
			}
			
			// -- Active

			// field is required
			if (emailMessageRule.IsNew && emailMessageRule.LoadSpan.Active.State != LoadSpanState.Dirty)
			{
				// Active is required on insert but has no range check.
				throw new ArgumentException("The field is required and must be assigned a value.", "emailMessageRule.Active");
			}
			
			// -- Actions

			// field is required
			if (emailMessageRule.IsNew && emailMessageRule.LoadSpan.Actions.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a valid value.", "Actions");
			}
			
			// A new rule, or one whose Actions changed, must keep at least one action. An existing
			// rule with untouched actions is not rechecked.
			if (emailMessageRule.IsNew || emailMessageRule.LoadSpan.Actions.State == LoadSpanState.Dirty)
			{
				if (emailMessageRule.Actions.Count <= 0)
				{
					throw new ArgumentException("Specify an action for this rule.");
					
				}
				
			}
			
			// -- EmailMessageConditions

			// field is required
			if (emailMessageRule.IsNew && emailMessageRule.LoadSpan.EmailMessageConditions.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a valid value.", "EmailMessageConditions");
			}
			
			// The same minimum of one applies to conditions.
			if (emailMessageRule.IsNew || emailMessageRule.LoadSpan.EmailMessageConditions.State == LoadSpanState.Dirty)
			{
				if (emailMessageRule.EmailMessageConditions.Count <= 0)
				{
					throw new ArgumentException("You must define at least once condition for this rule.");
					
				}
				
			}
			
			// is the provided entity valid at this point?  
			EmailMessageRuleCollection emailMessageRules = new EmailMessageRuleCollection();
			// Snapshot of every rule with only Ordering loaded, taken before the transaction
			// starts. UpdatePosition shifts the other rules from these values.
			emailMessageRules = Fenvolia.cSupport.Services.EmailMessageRuleCollectionService.Get(new EmailMessageRuleLoadSpan(false){Ordering = { Load = true}});
			// One transaction covers renumbering, the rule write, action saves, condition deletes
			// and condition saves, so a failure in any of them rolls back all.
			TransactionManager.BeginTransaction();
			try
			{
				using (EmailMessageRuleProvider provider = new EmailMessageRuleProvider())
				{

					// check for duplicate entries
					if (checkForDuplicates)
					{
						// set dirty spans to load
						// used in composition of load span 
						// that will search for duplicates
						emailMessageRule.LoadSpan.Name.Load = true;
					  
						// get load span with only essential
						// fields loaded for unique checking
						Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan loadSpan =
							new Fenvolia.cSupport.Entities.LoadSpans.EmailMessageRuleLoadSpan(false); 
					 
						// try to retreive a "duplicate" entity
						duplicateEmailMessageRule = provider.GetDuplicateEntity(emailMessageRule, loadSpan);
					}

					// if a duplicate has been found we cannot save this entity
					// because it will violate a lookup key constraint
					if (duplicateEmailMessageRule != null)
					{
						DuplicateEntryException exception
							= new DuplicateEntryException("Duplicate entry found.");

						exception.Parameters.Add("Name", emailMessageRule.Name.ToString());
					
						// throw the exception
						throw exception;
					}
					// A new rule placed at or before the last position shifts the others; one
					// placed past the end, e.g. 6 among 5 rules, is appended with no shift. An
					// existing rule is renumbered only when its Ordering changed.
					if ((emailMessageRule.IsNew && emailMessageRule.Ordering <= emailMessageRules.Count) ||
						(!emailMessageRule.IsNew && emailMessageRule.LoadSpan.Ordering.State.Equals(LoadSpanState.Dirty)))
					{
						// Other rules are renumbered before this rule is written, inside the same
						// transaction.
						UpdatePosition(emailMessageRule, emailMessageRules);
					}
					// Save the object to persistent storage
					// execute either an Insert or Update operation
					if (emailMessageRule.IsNew)
					{
						provider.Insert(emailMessageRule);
					}
					else
					{
						provider.Update(emailMessageRule);
					}
				}
			
				// save (insert or update) the composed collections
				foreach (EmailMessageAction item in emailMessageRule.Actions)
				{
					// Actions are saved only after the rule row is written, so RuleID takes the
					// rule's current Identifier. Unchanged actions are skipped.
					if (item.IsNew || item.LoadSpan.IsDirty)
					{
						item.RuleID = emailMessageRule.Identifier;
						Fenvolia.cSupport.Services.EmailMessageActionService.Save(item);
					}
				}


				// collection modifications ------------------------------------
				
				// then we must delete anything in the db that is no longer in this collection
				EmailMessageConditionCollection dbEmailMessageConditions
					= EmailMessageConditionCollectionService.GetForRule(emailMessageRule, new EmailMessageConditionLoadSpan(true)
					);

				// Stored conditions missing from the rule's collection are deleted before the
				// saves below. This way a re-added condition with the same key cannot collide with
				// the row being removed in the duplicate check.
				foreach (EmailMessageCondition item in dbEmailMessageConditions)
				{
					if (emailMessageRule.EmailMessageConditions.Contains(item) == false)
					{
						EmailMessageConditionService.Delete(item);
					}
				}

				// save (insert or update) the composed collections
				foreach (EmailMessageCondition item in emailMessageRule.EmailMessageConditions)
				{
					// As with actions, only new or changed conditions are saved, each with the
					// rule's Identifier.
					if (item.IsNew || item.LoadSpan.IsDirty)
					{
						item.RuleID = emailMessageRule.Identifier;
						Fenvolia.cSupport.Services.EmailMessageConditionService.Save(item);
					}
				}

				// Span statuses are updated only after this commit; a failed save leaves them
				// Dirty so a retry writes again.
				TransactionManager.ActiveTransaction.Commit();
			}
			catch(Exception ex)
			{
				// Rollback runs only if the transaction is still open; throw rethrows the original
				// exception with its stack.
				if (TransactionManager.InTransaction)
					TransactionManager.ActiveTransaction.Rollback(ex);
				throw;
			}				
			
			// update the loadspans
			UpdateDirtyLoadSpanStatuses(emailMessageRule.LoadSpan);
		}

		/// <summary>
		/// Update the position column of the mail messae table
		/// </summary>
		/// <param name="saveRule">Rule being inserted/updated/deleted</param>
		/// <param name="currentRules">Existing rules in the DB</param>
		private static void UpdatePosition(EmailMessageRule saveRule, EmailMessageRuleCollection currentRules)
		{
			// Shifts the other rules so orderings stay consecutive. Moving a rule from 2 to 5
			// turns 3, 4, 5 into 2, 3, 4. Moving from 5 to 2 turns 2, 3, 4 into 3, 4, 5. Inserting
			// at 3 moves every rule at 3 or above up by one.
			using(EmailMessageRuleProvider provider = new EmailMessageRuleProvider())
			{
				// The stored position is read from the snapshot, because saveRule.Ordering already
				// holds the target.
				if (!saveRule.IsNew)
				{
					int currentPos = 0;
					// find the current position in the DB
					foreach (EmailMessageRule rule in currentRules)
					{
						if (rule.Identifier == saveRule.Identifier)
						{
							currentPos = rule.Ordering;
							break;
						}
					}
					// When the target equals the stored position, neither branch runs and nothing
					// shifts.
					if (currentPos < saveRule.Ordering)
					{
						for (int x = 0; x < currentRules.Count; x++)
						{
							// The strict lower bound skips the moving rule's own snapshot row,
							// which still holds currentPos.
							if (currentRules[x].Ordering > currentPos && currentRules[x].Ordering <= saveRule.Ordering)
							{
								currentRules[x].Ordering--;
								provider.Update(currentRules[x]);
							}
						}
					}
					else if (currentPos > saveRule.Ordering)
					{
						for (int x = 0; x < currentRules.Count; x++)
						{
							// The strict upper bound skips the moving rule's own snapshot row.
							if (currentRules[x].Ordering >= saveRule.Ordering && currentRules[x].Ordering < currentPos)
							{
								currentRules[x].Ordering++;
								provider.Update(currentRules[x]);
							}
						}
					}
				}
				else if(saveRule.Ordering <= currentRules.Count)
				{
					// A new rule with Ordering above Count leaves the others in place.
					for (int x = 0; x < currentRules.Count; x++)
					{
						if (currentRules[x].Ordering >= saveRule.Ordering)
						{
							currentRules[x].Ordering++;
							provider.Update(currentRules[x]);
						}
					}
				}
			}
		}
		#endregion
	
	
		#region Delete Methods ====================================
    
		/// <summary>
		/// Removes the information represented by the given <see cref="EmailMessageRule"/> instance
		/// from the data store, if it exists there.
		/// </summary>
		/// <param name="emailMessageRule">The <see cref="EmailMessageRule"/> that is to be deleted.</param>
		public static void Delete(EmailMessageRule emailMessageRule)
		{
			// parameter validations
			ValidateEntity(emailMessageRule, "emailMessageRule");
		
			using(EmailMessageRuleProvider emailMessageRuleProvider = new EmailMessageRuleProvider())
			{
				TransactionManager.BeginTransaction();
				try
				{				
					// Renumbering runs before the delete, in the same transaction, so both roll
					// back together.
					DeletePosition(emailMessageRule);
					emailMessageRuleProvider.Delete(emailMessageRule);
					TransactionManager.ActiveTransaction.Commit();
				}
				catch(Exception ex)
				{
					if (TransactionManager.InTransaction)
						TransactionManager.ActiveTransaction.Rollback(ex);
					throw;
				}				
			}
		}
		
		/// <summary>
		/// Closes the gap left by a deleted rule: deleting 2 of 5 turns 3, 4, 5 into 2, 3, 4. It
		/// uses delRule.Ordering as held in memory; the deleted rule's own row equals it and is not
		/// shifted.
		/// </summary>
		private static void DeletePosition(EmailMessageRule delRule)
		{
			EmailMessageRuleCollection emailMessageRules = new EmailMessageRuleCollection();
			// Fresh read of every rule with only Ordering loaded.
			emailMessageRules = Fenvolia.cSupport.Services.EmailMessageRuleCollectionService.Get(new EmailMessageRuleLoadSpan(false){Ordering = { Load = true}});
			using(EmailMessageRuleProvider provider = new EmailMessageRuleProvider())
			{
				for (int x = 0; x < emailMessageRules.Count; x++)
				{
					if (emailMessageRules[x].Ordering > delRule.Ordering)
					{
						emailMessageRules[x].Ordering--;
						provider.Update(emailMessageRules[x]);
					}
				}
			}

		}

		#endregion
	
	}
}
