namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the IncidentCustomNumberConfig object.
	/// </summary>
	public class IncidentCustomNumberConfigService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="IncidentCustomNumberConfigService"/> class from being created.
		/// </summary>
		private IncidentCustomNumberConfigService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a incidentCustomNumberConfig by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the incidentCustomNumberConfig to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the incidentCustomNumberConfig.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the incidentCustomNumberConfig class.</returns>
		public static IncidentCustomNumberConfig Get(int identifier, IncidentCustomNumberConfigLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IncidentCustomNumberConfig incidentCustomNumberConfig = null;
			using(IncidentCustomNumberConfigProvider provider = new IncidentCustomNumberConfigProvider())
			{
				// load the incidentCustomNumberConfig
				incidentCustomNumberConfig = provider.Get(identifier, loadSpan);
			}
			// No related entities are filled; the result is exactly what the provider returned.
			return incidentCustomNumberConfig;
		}

		/// <summary>
		/// Fills the specified instance of an incidentCustomNumberConfig.
		/// </summary>
		/// <param name="incidentCustomNumberConfig">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The incidentCustomNumberConfig parameter is a null reference.</exception>
		internal static void Fill(IncidentCustomNumberConfig incidentCustomNumberConfig)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");
			
			// do not proceed if we are not directed to load properties
			if (incidentCustomNumberConfig.LoadSpan.LoadProperties)
			{
				// When the span does not ask for properties, this is a no-op and no provider is
				// opened.
				using (IncidentCustomNumberConfigProvider provider = new IncidentCustomNumberConfigProvider())
				{
					// load the incidentCustomNumberConfig
					provider.Fill(incidentCustomNumberConfig);
				}
			}
		}

		/// <summary>
		/// Saves the specified incidentCustomNumberConfig to the database.
		/// </summary>
		/// <param name="incidentCustomNumberConfig">The entity to save.</param>
		/// <exception cref="ArgumentNullException">A parameter value is null.</exception>
		public static void Save(IncidentCustomNumberConfig incidentCustomNumberConfig)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig", false);

			// if there are no dirty properties, then do not save the entity
			if (!incidentCustomNumberConfig.LoadSpan.IsDirty)
				return;
		
			// This entity has no field-level validation. Any dirty value goes straight to the
			// provider, and the provider decides what to reject.
			using (IncidentCustomNumberConfigProvider provider = new IncidentCustomNumberConfigProvider())
			{
				// determine if this is a new entity or not
				if (incidentCustomNumberConfig.IsNew)
				{
					// insert the incidentCustomNumberConfig
					provider.Insert(incidentCustomNumberConfig);
				}
				else
				{ 
					// update the incidentCustomNumberConfig
					provider.Update(incidentCustomNumberConfig);
				}
			}

			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(incidentCustomNumberConfig.LoadSpan);
		}

		/// <summary>
		/// Gets the next incident custom number. auto increments. 
		/// </summary>
		/// <returns>The next incident custom number.</returns>
		public static string GetIncidentCustomNumber()
		{
			// The return inside the using block still disposes the provider. Each call asks the
			// provider for a fresh number, so a caller should request it once per incident and
			// keep the result.
			using (IncidentCustomNumberConfigProvider provider = new IncidentCustomNumberConfigProvider())
			{
				// get the next incident custom number.  auto increments
				return provider.GetIncidentCustomNumber();
			}
		}

		/// <summary>
		/// Deletes the specified incidentCustomNumberConfig from the database.
		/// </summary>
		/// <param name="incidentCustomNumberConfig">The incidentCustomNumberConfig to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The incidentCustomNumberConfig identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The incidentCustomNumberConfig parameter is a null reference.</exception>
		public static void Delete(IncidentCustomNumberConfig incidentCustomNumberConfig)
		{
			// validate the parameters
			ValidateEntity(incidentCustomNumberConfig, "incidentCustomNumberConfig");

			// Delete does not check IsNew or dirty state; only the entity validation guards it.
			using (IncidentCustomNumberConfigProvider provider = new IncidentCustomNumberConfigProvider())
			{
				// delete the incidentCustomNumberConfig
				provider.Delete(incidentCustomNumberConfig);
			}
		}
		#endregion
	}
}
