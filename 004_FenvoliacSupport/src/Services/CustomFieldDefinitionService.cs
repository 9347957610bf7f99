/*
 * Provides static get, fill, save and delete operations for custom field definitions, each opening
 * its own CustomFieldDefinitionProvider inside a using block so it is disposed when the call ends.
 * Save works from the entity's load span: it returns at once when nothing is dirty, and checks
 * only the fields whose span state is Dirty, except that a new entity must have every listed field
 * marked Dirty. Delete tries a real delete first. If the store refuses it with a constraint
 * exception, Delete marks the definition as pending deletion instead and swallows the exception.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class CustomFieldDefinitionService : ServiceBase
	{
        /// <summary>
        /// The private constructor stops instances being created; every member is static.
        /// </summary>
        private CustomFieldDefinitionService()
        {
        }

        /// <summary>
        /// Checks the identifier and load span, then returns whatever the provider's Get yields for
        /// that span, with no further filling of related entities.
        /// </summary>
        public static CustomFieldDefinition Get(int identifier, CustomFieldDefinitionLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

			CustomFieldDefinition item = null;

			using (CustomFieldDefinitionProvider provider = new CustomFieldDefinitionProvider())
			{
                item = provider.Get(identifier, loadSpan);
			}

            return item;
        }

        /// <summary>
        /// Reaches the provider only when the definition's load span asks for properties; otherwise
        /// the entity is left unchanged.
        /// </summary>
        internal static void Fill(CustomFieldDefinition customFieldDefinition)
		{
			ValidateEntity(customFieldDefinition, "customFieldDefinition");

			if (customFieldDefinition.LoadSpan.LoadProperties)
			{
				using (CustomFieldDefinitionProvider provider = new CustomFieldDefinitionProvider())
				{
					provider.Fill(customFieldDefinition);
                }
            }
        }

        /// <summary>
        /// Validation runs in a fixed order, and the first failing field throws before any provider
        /// is opened. Nothing reaches the store unless every check passes.
        /// </summary>
        public static void Save(CustomFieldDefinition customFieldDefinition)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition", false);

			// A definition with no dirty span state is not written at all, so even a new one is
			// silently skipped until some field is set.
			if (!customFieldDefinition.LoadSpan.IsDirty)
            {
                return;
            }

			// For a new definition, each required field's span must be Dirty, meaning it was
			// assigned. For an existing one, untouched fields are not checked.
			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.CollectionId.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.CollectionId");
			}

			if (customFieldDefinition.LoadSpan.CollectionId.State == LoadSpanState.Dirty)
			{
				if (customFieldDefinition.CollectionId <= 0 )
				{
					throw new ArgumentOutOfRangeException("customFieldDefinition.CollectionId", customFieldDefinition.CollectionId, "The value is not valid.");
				}
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.Position.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.Position");
			}

			if (customFieldDefinition.LoadSpan.Position.State == LoadSpanState.Dirty)
			{
				if (customFieldDefinition.Position < 0 )
				{
					throw new ArgumentOutOfRangeException("customFieldDefinition.Position", customFieldDefinition.Position, "The value is not valid.");
				}
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.Label");
			}

			// A dirty Label must be neither null nor empty. A label of a single space passes both
			// checks.
			if (customFieldDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
			{
				if (customFieldDefinition.Label == null)
				{
					throw new ArgumentNullException("customFieldDefinition.Label", "The parameter cannot be null.");
				}
				else if (customFieldDefinition.Label == String.Empty)
				{
					throw new ArgumentOutOfRangeException("customFieldDefinition.Label", customFieldDefinition.Label, "The value is not valid.");
				}
			}

			// Requiered, RequieredOnClose and AvailableToCustomers are only checked for having
			// been assigned on insert. Their values are not range-checked.
			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.Requiered.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.Requiered");
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.RequieredOnClose.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.RequieredOnClose");
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.Options.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.Options");
			}

			if (customFieldDefinition.LoadSpan.Options.State == LoadSpanState.Dirty)
			{
				if (customFieldDefinition.Options == null )
				{
					throw new ArgumentNullException("customFieldDefinition.Options", "The parameter cannot be null.");
				}
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.DefaultValue.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.DefaultValue");
			}

			if (customFieldDefinition.LoadSpan.DefaultValue.State == LoadSpanState.Dirty)
			{
				if (customFieldDefinition.DefaultValue == null )
				{
					throw new ArgumentNullException("customFieldDefinition.DefaultValue", "The parameter cannot be null.");
				}
			}

			if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "customFieldDefinition.AvailableToCustomers");
			}

            // The argument name reported here is "Type", not the prefixed form used for the other
            // fields.
            if (customFieldDefinition.IsNew && customFieldDefinition.LoadSpan.Type.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Type");
			}

			if (customFieldDefinition.LoadSpan.Type.State == LoadSpanState.Dirty)
			{
				// Only -1 is rejected for a dirty Type; any other integer passes.
				if (customFieldDefinition.Type == -1 )
				{
					throw new ArgumentOutOfRangeException("customFieldDefinition.Type", customFieldDefinition.Type, "The value is not valid.");
				}
			}

			// IsNew picks between Insert and Update on the same provider instance.
			using (CustomFieldDefinitionProvider provider = new CustomFieldDefinitionProvider())
			{
				if (customFieldDefinition.IsNew)
				{
					provider.Insert(customFieldDefinition);
				}
				else
				{
					provider.Update(customFieldDefinition);
				}
			}

			// This runs only after the insert or update returns, so if the provider throws, the
			// span states stay as they were.
			UpdateDirtyLoadSpanStatuses(customFieldDefinition.LoadSpan);
        }

        /// <summary>
        /// Unlike Save, this validates with the two-argument form of ValidateEntity.
        /// </summary>
        public static void Delete(CustomFieldDefinition customFieldDefinition)
        {
            ValidateEntity(customFieldDefinition, "customFieldDefinition");

			using (CustomFieldDefinitionProvider provider = new CustomFieldDefinitionProvider())
			{
				try
				{
					provider.Delete(customFieldDefinition);
				}
				catch (Fenvolia.Exceptions.FenvoliaConstraintException)
				{
					// This flag is set on the caller's current span even when the definition is
					// already pending deletion.
					customFieldDefinition.LoadSpan.PendingDeletion.Load = true;

					// When PendingDeletion is already true, nothing is written and the call
					// returns quietly.
					if (!customFieldDefinition.PendingDeletion)
					{
						CustomFieldDefinitionLoadSpan originalLoadSpan = customFieldDefinition.LoadSpan;
						// A fresh span constructed with false is swapped in before the update, so
						// Update runs against that span rather than the caller's span with its own
						// dirty states.
						customFieldDefinition.SetLoadSpan(new CustomFieldDefinitionLoadSpan(false));
						customFieldDefinition.PendingDeletion = true;

						provider.Update(customFieldDefinition);

						// Restores the caller's original span and records PendingDeletion as
						// Loaded in it, so the entity reports the value that was just written.
						originalLoadSpan.PendingDeletion.Load = true;
						originalLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						customFieldDefinition.SetLoadSpan(originalLoadSpan);
					}
				}
			}
        }
    }
}
