namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Provides the ability to query and modify both existing and new instances of <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/>.
    /// </summary>	
    public class ServiceContractCustomNumberConfigService : ServiceBase
    {
        //******************************************************************************
        // Constructors
        //******************************************************************************

        /// <summary>
        /// Constructor
        /// <remarks>
        /// Instantiates a new <see cref="ServiceContractCustomNumberConfigService"/> object.
        /// This is private because all methods are static.
        /// </remarks>
        /// </summary>
        private ServiceContractCustomNumberConfigService()
        {
        }

        /// <summary>
        /// Gets a <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/> using the specified
        /// <paramref name="identifier"/> and <paramref name="loadSpan"/>.
        /// </summary>
        /// <param name="identifier">A possible primary key used to select one <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/>.</param>
        /// <param name="loadSpan">A collection of values that identify which collections will be filled with data.</param>
        /// <returns>If successful, a populated <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/> instance; Otherwise, a null ServiceContractCustomNumberConfig is returned.</returns>
        public static Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ServiceContractCustomNumberConfigLoadSpan loadSpan)
        {
            // Both checks run before a provider is created, so bad input fails without touching
            // the database.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig serviceContractCustomNumberConfig = null;

            // The using block disposes the provider even when Get throws.
            using (Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider provider = new Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider())
            {
                serviceContractCustomNumberConfig = provider.Get(identifier, loadSpan);
            }

            return serviceContractCustomNumberConfig;
        }

        /// <summary>
        /// Fills the specified <paramref name="serviceContractCustomNumberConfig"/> with the data as indicated on its LoadSpan.
        /// </summary>
        /// <param name="serviceContractCustomNumberConfig">The <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/> to be filled with data.</param>
        internal static void Fill(Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
        {
            ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

            // When LoadProperties is not set, no provider is opened and the entity is returned
            // unchanged.
            if (serviceContractCustomNumberConfig.LoadSpan.LoadProperties)
            {
                using (Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider serviceContractCustomNumberConfigProvider = new Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider())
                {
                    serviceContractCustomNumberConfigProvider.Fill(serviceContractCustomNumberConfig);
                }
            }
        }

        /// <summary>
        /// Persists to the database any modifications to the specified  <paramref name="serviceContractCustomNumberConfig"/>.
        /// </summary>
        /// <param name="serviceContractCustomNumberConfig">The <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/> to be saved to the database.</param>
        public static void Save(Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
        {
            // Save passes false as a third argument to this check, while Fill and Delete use the
            // two-argument form.
            ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig", false);

            // A clean entity returns here without creating a provider, so nothing is written and
            // the LoadSpan statuses are left as they are.
            if (!serviceContractCustomNumberConfig.LoadSpan.IsDirty)
            {
                return;
            }

            // The statuses are reset only after this block finishes without throwing; if Insert or
            // Update fails, the LoadSpan stays dirty and the next Save tries again.
            using (Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider serviceContractCustomNumberConfigProvider = new Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider())
            {
                // IsNew alone decides between Insert and Update, so an entity that is already
                // stored but still marked new is sent to Insert.
                if (serviceContractCustomNumberConfig.IsNew)
                {
                    serviceContractCustomNumberConfigProvider.Insert(serviceContractCustomNumberConfig);
                }
                else
                {
                    serviceContractCustomNumberConfigProvider.Update(serviceContractCustomNumberConfig);
                }
            }

            // after saving, the LoadSpans' status must be marked appropriately
            UpdateDirtyLoadSpanStatuses(serviceContractCustomNumberConfig.LoadSpan);
        }
        

        /// <summary>
        /// Gets a service contract custom number.
        /// </summary>
        /// <returns>Return the service contract custom number as a <see cref="string" />.</returns>
        public static string GetServiceContractCustomNumber()
        {
            using (Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider serviceContractCustomNumberConfigProvider = new Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider())
			{
				// Takes no input and skips validation; each call opens its own provider, which is
				// disposed once the number has been returned.
				return serviceContractCustomNumberConfigProvider.GetServiceContractCustomNumber();
			}
        }


        /// <summary>
        /// Deletes the specified <paramref name="serviceContractCustomNumberConfig"/> from the database.
        /// </summary>
        /// <param name="serviceContractCustomNumberConfig">The <see cref="Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig"/> to be deleted from the database.</param>
        public static void Delete(Fenvolia.cSupport.Entities.ServiceContractCustomNumberConfig serviceContractCustomNumberConfig)
        {
            // Validation runs before a provider is created, so an invalid entity is rejected
            // without a database call.
            ValidateEntity(serviceContractCustomNumberConfig, "serviceContractCustomNumberConfig");

            using (Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider serviceContractCustomNumberConfigProvider = new Fenvolia.cSupport.Providers.ServiceContractCustomNumberConfigProvider())
            {
                serviceContractCustomNumberConfigProvider.Delete(serviceContractCustomNumberConfig);
            }
        }
    }
}
