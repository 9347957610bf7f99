/*
 * Wraps LdapDefinitionProvider with argument checks for loading, filling, saving and deleting LDAP
 * definitions, and for resetting their sync states. Each public method opens its own provider in a
 * using block, so no provider is shared between calls. Save checks the Label and rejects a
 * duplicate label before it inserts or updates, then marks the dirty load-span parts. Delete falls
 * back to setting PendingDeletion when the store reports a constraint violation.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.Data;
using Fenvolia.Exceptions;

namespace Fenvolia.cSupport.Services
{
	public class LdapDefinitionService : ServiceBase
	{
		private LdapDefinitionService() { }
		
		/// <summary>
		/// Returns whatever the provider builds for the identifier once both arguments pass
		/// validation; no related entities are filled here.
		/// </summary>
		public static LdapDefinition Get(int identifier, LdapDefinitionLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			LdapDefinition ldapDefinition = null;

			using(LdapDefinitionProvider ldapDefinitionProvider = new LdapDefinitionProvider())
			{
				ldapDefinition = ldapDefinitionProvider.Get(identifier, loadSpan);
			}

			return ldapDefinition;
		}
		
		/// <summary>
		/// Goes to the provider only when the load span asks for properties; otherwise the entity
		/// is left untouched.
		/// </summary>
		internal static void Fill(LdapDefinition ldapDefinition)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");

			if(ldapDefinition.LoadSpan.LoadProperties)
			{
				using(LdapDefinitionProvider ldapDefinitionProvider = new LdapDefinitionProvider())
				{
					ldapDefinitionProvider.Fill(ldapDefinition);
				}
			}
		}
		
		public static void Save(LdapDefinition ldapDefinition)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition", false);

			// An unchanged definition returns before any check or provider call, so its load-span
			// statuses are not touched either.
			if(!ldapDefinition.LoadSpan.IsDirty)
				return;

			// Uniqueness is checked for every new definition and for any existing one whose Label
			// changed. An existing definition with an unchanged Label skips the lookup and goes
			// straight to Update.
			bool needsUniqueValidation = ldapDefinition.IsNew;
			LdapDefinition tmpLdapDefinition = null;
			
			
			if(ldapDefinition.IsNew && (ldapDefinition.LoadSpan.Label.State != LoadSpanState.Dirty))
				throw new ArgumentException("The field is required and must be assigned a value.", "ldapDefinition.Label");

			
			if(ldapDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				if(ldapDefinition.Label == null)
					throw new ArgumentNullException("ldapDefinition.Label", "The parameter cannot be null.");
				
				if(ldapDefinition.Label == String.Empty)
					throw new ArgumentOutOfRangeException("ldapDefinition.Label", ldapDefinition.Label, "The value is not valid.");
			}
			
			
			
			if(ldapDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
				needsUniqueValidation = true;
			

			using(LdapDefinitionProvider ldapDefinitionProvider = new LdapDefinitionProvider())
			{
				
				if(needsUniqueValidation)
				{
										// Set on the entity's own load span before the duplicate
										// lookup, not on the separate span passed to that lookup.
										ldapDefinition.LoadSpan.Label.Load = true;
					
					LdapDefinitionLoadSpan duplicateCheckLoadSpan = new LdapDefinitionLoadSpan(false);
					tmpLdapDefinition = ldapDefinitionProvider.GetDuplicateEntity(ldapDefinition, duplicateCheckLoadSpan);
				}

				// When a match is found, neither Insert nor Update runs, and the exception carries
				// the clashing Label.
				if(tmpLdapDefinition != null)
				{
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
					exception.Parameters.Add("Label", ldapDefinition.Label.ToString());

					throw exception;
				}

				if(ldapDefinition.IsNew)
					ldapDefinitionProvider.Insert(ldapDefinition);
				else
					ldapDefinitionProvider.Update(ldapDefinition);
			}

			// Runs only after Insert or Update returned, so a failed write leaves the dirty states
			// as they were.
			UpdateDirtyLoadSpanStatuses(ldapDefinition.LoadSpan);
		}

		
		public static void Delete(LdapDefinition ldapDefinition)
		{
			ValidateEntity(ldapDefinition, "ldapDefinition");
			
			using(LdapDefinitionProvider ldapDefinitionProvider = new LdapDefinitionProvider())
			{
				try
				{
					ldapDefinitionProvider.Delete(ldapDefinition);
				}
				catch(FenvoliaConstraintException)
				{
					// When the provider refuses the delete with a constraint exception, the
					// definition is flagged PendingDeletion instead. If it already was flagged,
					// the exception is dropped and nothing is written.
					ldapDefinition.LoadSpan.PendingDeletion.Load = true;

					if(!ldapDefinition.PendingDeletion)
					{
						LdapDefinitionLoadSpan existingLoadSpan = ldapDefinition.LoadSpan;

						// The update goes through a fresh load span in place of the caller's.
						// Afterwards the caller's span is put back with PendingDeletion marked
						// Loaded, matching the value just stored.
						ldapDefinition.SetLoadSpan(new LdapDefinitionLoadSpan(false));
						ldapDefinition.PendingDeletion = true;

						ldapDefinitionProvider.Update(ldapDefinition);

						existingLoadSpan.PendingDeletion.Load = true;
						existingLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						ldapDefinition.SetLoadSpan(existingLoadSpan);
					}
				}
			}
		}

		/// <summary>
		/// Hands the reset to the provider in a single call, with no entity or arguments.
		/// </summary>
		public static void ResetSyncStates()
		{
			using(LdapDefinitionProvider ldapDefinitionProvider = new LdapDefinitionProvider())
			{
				ldapDefinitionProvider.ResetSyncStates();
			}
		}
	}
}
