/*
 * Loads and saves the custom field values attached to a custom field container. Fill requires the
 * value to have a container. SaveCustomFieldValues first reads the stored values for the
 * container, then walks the container's in-memory CustomFields using a single provider. It inserts
 * new values and updates existing ones only when their Value actually changed. Every value must
 * belong to the same container type and identifier as the container being saved.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class CustomFieldValueService : ServiceBase
	{
        private CustomFieldValueService()
        {
        }

        /// <summary>
        /// Throws when the value has no container, even if its span would not ask for properties.
        /// </summary>
        internal static void Fill(CustomFieldValue customFieldValue)
		{
			ValidateEntity(customFieldValue, "customFieldValue");

			if (customFieldValue.Container == null )
			{
				throw new ArgumentNullException("customField.Container", "The parameter cannot be null.");
			}

			if (customFieldValue.LoadSpan.LoadProperties)
			{
				using (CustomFieldValueProvider provider = new CustomFieldValueProvider())
				{
					provider.Fill(customFieldValue);
                }
            }
        }

		/// <summary>
		/// The container is validated as an EntityBase; the cast yields null for a container that
		/// is not an EntityBase.
		/// </summary>
		internal static void SaveCustomFieldValues(ICustomFieldContainer customFieldContainer)
        {
            ValidateEntity(customFieldContainer as EntityBase, "customFieldContainer");

			// The stored values are fetched with only Value requested, because that is all the
			// comparison below reads.
			CustomFieldValueLoadSpan loadSpan = new CustomFieldValueLoadSpan();
            loadSpan.Value.Load = true;
			CustomFieldValueCollection customFields = CustomFieldValueCollectionService.Get(customFieldContainer, loadSpan);

			using (CustomFieldValueProvider provider = new CustomFieldValueProvider())
			{
				// A failing check throws partway through the loop. Values processed before it have
				// already been written and are not rolled back here.
				foreach (CustomFieldValue customField in customFieldContainer.CustomFields)
				{
					if (customField.Container == null )
					{
						throw new ArgumentNullException("customField.Container", "The parameter cannot be null.");
					}

					// Both the runtime type and the Identifier must match. For example, a value
					// whose container has Identifier 7 is rejected while saving container 12.
					if (customField.Container.GetType() != customFieldContainer.GetType())
					{
						throw new ArgumentOutOfRangeException("customField.Container.GetType()", customField.Container.GetType().ToString(), "The value is not valid.");
					}

					if (customField.Container.Identifier != customFieldContainer.Identifier)
					{
						throw new ArgumentOutOfRangeException("customField.Container.Identifier", customField.Container.Identifier, "The value is not valid.");
					}

					// A new value needs an assigned, non-null Definition that has itself already
					// been saved, plus an assigned Value, before it is inserted.
					if (customField.IsNew)
					{
						if (customField.LoadSpan.Definition.State != LoadSpanState.Dirty)
						{
							throw new ArgumentException("The field is required and must be assigned a value.", "customField.Definition");
						}

						if (customField.Definition == null )
						{
							throw new ArgumentNullException("customField.Definition", "The parameter cannot be null.");
						}

						if (customField.Definition.IsNew)
						{
							throw new ArgumentOutOfRangeException("customField.Definition.Identifier", customField.Definition.Identifier, "The value is not valid.");
						}

						if (customField.LoadSpan.Value.State != LoadSpanState.Dirty)
						{
							throw new ArgumentException("The field is required and must be assigned a value.", "customField.Value");
						}

						provider.Insert(customField);
					}
					else if (customField.LoadSpan.Value.State == LoadSpanState.Dirty && customFields.Contains(customField))
					{
						if (customField.Value == null)
						{
							throw new ArgumentNullException("customField.Value", "The parameter cannot be null.");
						}

						// This lookup matches on Identifier, while the guard above used the
						// collection's Contains.
						CustomFieldValue originalCustomField = customFields.Find(match => { return customField.Identifier == match.Identifier; });

						// The comparison ignores case. A change from "Yes" to "yes" is not
						// written, even though the span still has Value marked Dirty.
						if (customField.Value.ToLower() != originalCustomField.Value.ToLower())
						{
							provider.Update(customField);
						}
					}

					// Runs for every value in the loop, including ones that were neither inserted
					// nor updated.
					UpdateDirtyLoadSpanStatuses(customField.LoadSpan);
				}
			}
        }
    }
}
