using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Service layer for CustomFieldValueCollection.
	/// </summary>
	public class CustomFieldValueCollectionService : ServiceBase
	{
		#region ACTIVE CLASS OVERRIDE METHODS

		/// <summary>
		/// Private to prevent direct instantiation of type.
		/// </summary>
		private CustomFieldValueCollectionService()
		{
		}

		#endregion

		#region ACTIVE CLASS METHODS

		/// <summary>
		/// Returns a collection of all custom fields available on the
		/// custom field container.  While the load span is variable,
		/// the '<b>CloneForNew</b>' method can be used as a starting
		/// point for defining a suitable load span.
		/// </summary>
		/// <param name="customFieldContainer">The container</param>
		/// <param name="loadSpan">Instructs the Service layer on what to
		/// load with each returned entity.</param>
		/// <returns>A loaded <see cref="CustomFieldValueCollection"/>.</returns>
		public static CustomFieldValueCollection Get(ICustomFieldContainer customFieldContainer, CustomFieldValueLoadSpan loadSpan)
		{
			// Both arguments are checked before a provider is opened, so bad input fails without
			// touching the data store.
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(customFieldContainer as EntityBase, "customFieldContainer");

			CustomFieldValueCollection customFieldValues = null;

			using(CustomFieldValueCollectionProvider provider = new CustomFieldValueCollectionProvider())
			{
				// The provider is disposed before the containers are set on the loaded values.
				customFieldValues = provider.Get(customFieldContainer, loadSpan);
			}

			// Ensure the container is available once the collection returns
			foreach (CustomFieldValue value in customFieldValues)
			{
				// Each value gets a new instance of the container's own type that carries only its
				// identifier. The type check runs once per value, so an empty result returns
				// without throwing, even for an unsupported container type.
				if (customFieldContainer as Incident != null)
				{
					value.Container = new Incident(customFieldContainer.Identifier);
				}
				else if (customFieldContainer as Asset != null)
				{
					value.Container = new Asset(customFieldContainer.Identifier);
				}
				else if (customFieldContainer as ConfigurationItem != null)
				{
					value.Container = new ConfigurationItem(customFieldContainer.Identifier);
				}
                else if (customFieldContainer as Change != null)
                {
                    value.Container = new Change(customFieldContainer.Identifier);
                }
				else
				{
					// Any container type other than these four fails here, on the first value
					// loaded.
					throw new NotSupportedException("The custom field container type is not supported.");
				}

			}

			return customFieldValues;
		}

		#endregion
	}
}
