namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents the class that handles the business logic for the ServiceContractConfiguration entity.
	/// </summary>
	/// <remarks>
	/// It is not expected for developers to modify this file outside of the intended comment tags.
	/// It is encouraged to use partial classes to extend generated entities.
	/// </remarks>
	public class ServiceContractConfigurationService : ServiceBase
	{
		/// <summary>
		/// Prevents a default instance of the <see cref="ServiceContractConfigurationService"/> class from being created.
		/// </summary>
		private ServiceContractConfigurationService() { }

		#region Get

		/// <summary>
		/// Gets a ServiceContractConfiguration instance by its identifier.
		/// </summary>
		/// <param name="identifier">The ServiceContractConfiguration's unique identifier.</param>
		/// <param name="loadSpan">The ServiceContractConfiguration's columns to load.</param>
		/// <returns>A ServiceContractConfiguration instance.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">The identifier parameter is less than 1.</exception>
		/// <exception cref="System.ArgumentNullException">The loadSpan parameter is null.</exception>
		public static Fenvolia.cSupport.Entities.ServiceContractConfiguration Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractConfigurationLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ServiceContractConfiguration entity = null;
			using (Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider())
			{
				// The configuration is returned as read. The two default statuses below are filled
				// separately afterwards.
				entity = provider.Get(identifier, loadSpan);
			}

			// Each default status is filled on its own, under the same three conditions: loaded,
			// already saved, and properties requested. One can be filled while the other is not.
			if ((entity.LoadSpan.DefaultCreateStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && !entity.DefaultCreateStatus.IsNew && entity.LoadSpan.DefaultCreateStatus.LoadProperties)
				Fenvolia.cSupport.Services.ServiceContractStatusService.Fill(entity.DefaultCreateStatus);

			if ((entity.LoadSpan.DefaultEndStatus.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded) && !entity.DefaultEndStatus.IsNew && entity.LoadSpan.DefaultEndStatus.LoadProperties)
				Fenvolia.cSupport.Services.ServiceContractStatusService.Fill(entity.DefaultEndStatus);

			return entity;
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified ServiceContractConfiguration instance.
		/// </summary>
		/// <param name="serviceContractConfiguration">The ServiceContractConfiguration instance to fill.</param>
		/// <exception cref="System.ArgumentNullException">The serviceContractConfiguration parameter is null.</exception>
		internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractConfiguration serviceContractConfiguration)
		{
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");

			// Nothing is read unless the load span requests properties.
			if (serviceContractConfiguration.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider())
				{
					provider.Fill(serviceContractConfiguration);
				}
			}
		}

		#endregion
		
		#region Save

		/// <summary>
		/// Saves the specified ServiceContractConfiguration instance to the database.
		/// </summary>
		/// <param name="serviceContractConfiguration">The ServiceContractConfiguration instance to save.</param>
		/// <exception cref="System.ArgumentNullException">The serviceContractConfiguration parameter is null.</exception>
		public static void Save(Fenvolia.cSupport.Entities.ServiceContractConfiguration serviceContractConfiguration)
		{
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration", false);
			// This entity has no field-level checks. Any dirty configuration goes straight to
			// Insert or Update, so required values must be enforced by the caller or the provider.
			if (!serviceContractConfiguration.LoadSpan.IsDirty)
				return;
			

			#region Logic before Save

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider())
			{
				// IsNew chooses between insert and update.
				if (serviceContractConfiguration.IsNew)
				{
					provider.Insert(serviceContractConfiguration);
				}
				else
				{
					provider.Update(serviceContractConfiguration);
				}
			}

			// Dirty states are reset only after the provider call succeeds.
			UpdateDirtyLoadSpanStatuses(serviceContractConfiguration.LoadSpan);

			#region Logic after Save

			#endregion
		}
		
		#endregion
		
		#region Delete

		/// <summary>
		/// Deletes the specified ServiceContractConfiguration instance from the database.
		/// </summary>
		/// <param name="serviceContractConfiguration">The ServiceContractConfiguration instance to delete.</param>
		/// <exception cref="System.ArgumentNullException">The serviceContractConfiguration parameter is null.</exception>
		public static void Delete(Fenvolia.cSupport.Entities.ServiceContractConfiguration serviceContractConfiguration)
		{
			// Deletion is passed straight to the provider.
			ValidateEntity(serviceContractConfiguration, "serviceContractConfiguration");

			#region Logic before Delete

			#endregion

			using (Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider provider = new Fenvolia.cSupport.Providers.ServiceContractConfigurationProvider())
			{
				provider.Delete(serviceContractConfiguration);
			}
			
			#region Logic after Delete

			#endregion
		}
		
		#endregion
	}
}
