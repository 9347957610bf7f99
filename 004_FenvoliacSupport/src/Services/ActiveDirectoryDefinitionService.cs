/*
 * Validates ActiveDirectoryDefinition entities and hands reading, filling, saving and deleting to
 * an ActiveDirectoryDefinitionProvider. Each method opens its own provider in a using block, so
 * the provider is disposed even when a call throws. Save runs a fixed order of steps: return early
 * when nothing is dirty, check the required Label, look for a duplicate by Label, insert or
 * update, then reset the load span's dirty states. Delete marks the entity PendingDeletion instead
 * when the provider reports a constraint violation. The entity's load span is the shared state
 * that decides what is loaded, checked and written.
 */
using System;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ActiveDirectoryDefinitionService : ServiceBase
	{
		#region Constructor

		/// <summary>
		/// Private constructor, so the class is only used through its static members.
		/// </summary>
		private ActiveDirectoryDefinitionService() { }
		#endregion

		#region Static Methods

		#region Get Methods
		/// <summary>
		/// Checks the identifier and the load span with the ServiceBase helpers before any provider
		/// is opened, then returns whatever the provider builds for that identifier.
		/// </summary>
		public static ActiveDirectoryDefinition Get(int identifier, ActiveDirectoryDefinitionLoadSpan loadSpan) {
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ActiveDirectoryDefinition activeDirectoryDefinition = null;
			using (ActiveDirectoryDefinitionProvider provider = new ActiveDirectoryDefinitionProvider()) {
				activeDirectoryDefinition = provider.Get(identifier, loadSpan);
			}
			return activeDirectoryDefinition;
		}
		#endregion

		#region Fill Method
		/// <summary>
		/// Reaches the provider only when the entity's load span asks for properties; otherwise the
		/// entity is left as it is.
		/// </summary>
		internal static void Fill(ActiveDirectoryDefinition activeDirectoryDefinition) {
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			if (activeDirectoryDefinition.LoadSpan.LoadProperties == true) {
				using (ActiveDirectoryDefinitionProvider provider = new ActiveDirectoryDefinitionProvider()) {
					provider.Fill(activeDirectoryDefinition);
				}
			}
		}
		#endregion

		#region Save Method
		public static void Save(ActiveDirectoryDefinition activeDirectoryDefinition) {
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition", false);
			// Returns without opening a provider when no part of the load span is dirty.
			if (!activeDirectoryDefinition.LoadSpan.IsDirty) {
				return;
			}

			// New entities are always checked for duplicates; existing ones are checked only when
			// Label has changed, as set below.
			bool checkForDuplicates = activeDirectoryDefinition.IsNew;
			ActiveDirectoryDefinition activeDirectoryDefinitionNoLoadSpanDuplicate = null;

			// Make sure that all required fields have been set.
			if (activeDirectoryDefinition.IsNew && activeDirectoryDefinition.LoadSpan.Label.State != LoadSpanState.Dirty) {
				// A new entity whose Label was never assigned is rejected here, before any
				// database work.
				throw new ArgumentException("The field is required and must be assigned a value.", "activeDirectoryDefinition.Label");
			}
			

			// A changed Label must be neither null nor empty; for example, an assigned "" throws
			// ArgumentOutOfRangeException.
			if (activeDirectoryDefinition.LoadSpan.Label.State == LoadSpanState.Dirty) {
				if (activeDirectoryDefinition.Label == null) {
					throw new ArgumentNullException("activeDirectoryDefinition.Label", "The parameter cannot be null.");
				}
				if (activeDirectoryDefinition.Label == String.Empty) {
					throw new ArgumentOutOfRangeException("activeDirectoryDefinition.Label", activeDirectoryDefinition.Label, "The value is not valid.");
				}
			}

			if (activeDirectoryDefinition.LoadSpan.Label.State == LoadSpanState.Dirty) {
				checkForDuplicates = true;
			}

			using (ActiveDirectoryDefinitionProvider provider = new ActiveDirectoryDefinitionProvider()) {
				// Check for a duplicate entry.
				if (checkForDuplicates == true) {
					// The lookup passes a load span built with false, because its result is only
					// tested for null and none of its fields are read.
					activeDirectoryDefinition.LoadSpan.Label.Load = true;

					ActiveDirectoryDefinitionLoadSpan noLoadSpan = new ActiveDirectoryDefinitionLoadSpan(false);
					activeDirectoryDefinitionNoLoadSpanDuplicate = provider.GetDuplicateEntity(activeDirectoryDefinition, noLoadSpan);
				}
				// The cast to object makes this a plain reference test that bypasses any ==
				// operator the entity type defines.
				if ((object) activeDirectoryDefinitionNoLoadSpanDuplicate != null) {
					DuplicateEntryException exception = new DuplicateEntryException("Duplicate entry found.");
					// The exception carries the offending Label under the key "Label" so callers
					// can report it.
					exception.Parameters.Add("Label", activeDirectoryDefinition.Label.ToString());
					throw exception;
				}

				if (activeDirectoryDefinition.IsNew == true) {
					provider.Insert(activeDirectoryDefinition);
				} else {
					provider.Update(activeDirectoryDefinition);
				}
			}

			// This runs only after the insert or update succeeds; any exception above skips it and
			// leaves the load span dirty.
			UpdateDirtyLoadSpanStatuses(activeDirectoryDefinition.LoadSpan);
		}
		#endregion

		#region Delete Method
		public static void Delete(ActiveDirectoryDefinition activeDirectoryDefinition) {
			ValidateEntity(activeDirectoryDefinition, "activeDirectoryDefinition");

			using (ActiveDirectoryDefinitionProvider provider = new ActiveDirectoryDefinitionProvider()) {
				try {
					provider.Delete(activeDirectoryDefinition);
				} catch (FenvoliaConstraintException) {
					activeDirectoryDefinition.LoadSpan.PendingDeletion.Load = true;
					// If the entity is already pending deletion, nothing more is written.
					if (activeDirectoryDefinition.PendingDeletion == false) {
						// Keeps the caller's load span, then swaps in a fresh empty span so that
						// Update works from a span where only PendingDeletion has been set. After
						// that the caller's span is restored with PendingDeletion marked Loaded.
						ActiveDirectoryDefinitionLoadSpan loadSpan = activeDirectoryDefinition.LoadSpan;
						activeDirectoryDefinition.SetLoadSpan(new ActiveDirectoryDefinitionLoadSpan(false));
						activeDirectoryDefinition.PendingDeletion = true;
						provider.Update(activeDirectoryDefinition);
						loadSpan.PendingDeletion.Load = true;
						loadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						activeDirectoryDefinition.SetLoadSpan(loadSpan);
					}
				}
			}
		}
		#endregion
		#endregion
	}
}
