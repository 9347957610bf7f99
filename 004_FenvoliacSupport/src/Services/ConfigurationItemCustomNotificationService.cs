namespace Fenvolia.cSupport.Services
{
    using System;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services;
    using Fenvolia.Exceptions;
    
    /// <summary>Represents the Service class for the ConfigurationItemCustomNotification entity.</summary>
    public class ConfigurationItemCustomNotificationService : ServiceBase
    {
        #region Constructors

        /// <summary>Prevents a default instance of the <see cref="ConfigurationItemCustomNotificationService" /> class from being created.</summary>
        private ConfigurationItemCustomNotificationService()
        {
        }

        #endregion

        #region Methods

        /// <summary>Gets the ConfigurationItemCustomNotification from the data store with the specified load properties for the specified identifier.</summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="loadSpan">A span of load properties to retrieve with the ConfigurationItemCustomNotification.</param>
        /// <returns>The ConfigurationItemCustomNotification.</returns>
        public static ConfigurationItemCustomNotification Get(int identifier, ConfigurationItemCustomNotificationLoadSpan loadSpan)
        {
            // Both arguments are checked before any provider is created, so a bad identifier or
            // span fails without touching the data store.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // get the entity
            ConfigurationItemCustomNotification configurationItemCustomNotification = null;
            using (ConfigurationItemCustomNotificationProvider provider = new ConfigurationItemCustomNotificationProvider())
            {
                // The using block disposes the provider even when the lookup throws; the result is
                // returned as the provider gives it, with no null check here.
                configurationItemCustomNotification = provider.Get(identifier, loadSpan);
            }

            return configurationItemCustomNotification;
        }

        /// <summary>Fills the specified ConfigurationItemCustomNotification.</summary>
        /// <param name="configurationItemCustomNotification">The ConfigurationItemCustomNotification to fill.</param>
        /// <remarks>
        /// Load properties that return lists cannot be filled.
        /// Load properties that return instances of other entities will be filled if they are new or if their load properties are set to true.
        /// </remarks>
        internal static void Fill(ConfigurationItemCustomNotification configurationItemCustomNotification)
        {
            ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");

            // fill the entity
            if (configurationItemCustomNotification.LoadSpan.LoadProperties)
            {
                // Reached only when the entity's span has LoadProperties set; otherwise Fill
                // returns without opening a provider.
                using (ConfigurationItemCustomNotificationProvider provider = new ConfigurationItemCustomNotificationProvider())
                {
                    provider.Fill(configurationItemCustomNotification);
                }
            }
        }

        /// <summary>Saves the ConfigurationItemCustomNotification to the data store.</summary>
        /// <param name="configurationItemCustomNotification">The ConfigurationItemCustomNotification to save.</param>
        public static void Save(ConfigurationItemCustomNotification configurationItemCustomNotification)
        {
            ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification", false);
            // Nothing dirty means nothing to write: validation, the provider and the span status
            // update are all skipped.
            if (configurationItemCustomNotification.LoadSpan.IsDirty == false) { return; }

            // validate the instance property values
            if (configurationItemCustomNotification.IsNew && configurationItemCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
            {
                // A new entity must have had its Guid assigned; one whose Guid was never set is
                // never inserted.
                throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemCustomNotification.Guid");
            }
            if (configurationItemCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty && configurationItemCustomNotification.Guid == Guid.Empty)
            {
                // Any assigned Guid, on a new or an existing entity, must not be Guid.Empty; an
                // existing entity whose Guid was not touched skips this check.
                throw new ArgumentOutOfRangeException("configurationItemCustomNotification.Guid", configurationItemCustomNotification.Guid, "The value is not valid.");
            }

            // save the entity
            using (ConfigurationItemCustomNotificationProvider provider = new ConfigurationItemCustomNotificationProvider())
            {
                if (configurationItemCustomNotification.IsNew)
                {
                    provider.Insert(configurationItemCustomNotification);
                }
                else
                {
                    provider.Update(configurationItemCustomNotification);
                }
            }
            // Reached only if the insert or update returned normally; on an exception the dirty
            // states stay as they were, so a later Save writes the same changes again.
            UpdateDirtyLoadSpanStatuses(configurationItemCustomNotification.LoadSpan);
        }

        /// <summary>Deletes the ConfigurationItemCustomNotification.</summary>
        /// <param name="configurationItemCustomNotification">The ConfigurationItemCustomNotification to delete.</param>
        public static void Delete(ConfigurationItemCustomNotification configurationItemCustomNotification)
        {
            ValidateEntity(configurationItemCustomNotification, "configurationItemCustomNotification");
            using (ConfigurationItemCustomNotificationProvider provider = new ConfigurationItemCustomNotificationProvider())
            {
                provider.Delete(configurationItemCustomNotification);
            }
        }

        #endregion
    }
}
