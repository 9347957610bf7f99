/*
 * Reads, fills, saves and deletes ConfigurationItemIntegrationDefinition records through
 * ConfigurationItemIntegrationDefinitionProvider, opening a new provider in a using block for each
 * call so it is disposed before the method returns. Get loads the entity and then asks the
 * Customer, SupportRepresentative, ConfigurationItemType and ConfigurationItemStatus services to
 * fill referenced entities the load span asked for. Save only runs when the load span is dirty.
 * Before writing, it requires a non-empty Label and rejects a Label that duplicates another
 * record. After a successful insert or update, the dirty load-span states are reset through the
 * ServiceBase helper.
 */
namespace Fenvolia.cSupport.Services
{
    using System;

    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;
    using Fenvolia.cSupport.Services;
    using Fenvolia.Exceptions;

    /// <summary>Represents the Service class for the ConfigurationItemIntegrationDefinition entity.</summary>
    public class ConfigurationItemIntegrationDefinitionService : ServiceBase
    {
        #region Constructors

        /// <summary>Prevents a default instance of the <see cref="ConfigurationItemIntegrationDefinitionService" /> class from being created.</summary>
        private ConfigurationItemIntegrationDefinitionService()
        {
        }

        #endregion

        #region Methods

        /// <summary>Gets the ConfigurationItemIntegrationDefinition from the data store with the specified load properties for the specified identifier.</summary>
        /// <param name="identifier">The identifier.</param>
        /// <param name="loadSpan">A span of load properties to retrieve with the ConfigurationItemIntegrationDefinition.</param>
        /// <returns>The ConfigurationItemIntegrationDefinition.</returns>
        public static ConfigurationItemIntegrationDefinition Get(int identifier, ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
        {
            // Both checks run before any provider is created, so invalid arguments never reach the
            // data store.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // get the entity
            ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition = null;
            using (ConfigurationItemIntegrationDefinitionProvider provider = new ConfigurationItemIntegrationDefinitionProvider())
            {
                configurationItemIntegrationDefinition = provider.Get(identifier, loadSpan);
            }

            // fill instance properties that reference other entities
            if (configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.State == LoadSpanState.Loaded &&
                configurationItemIntegrationDefinition.DefaultCustomerOwner.IsNew == false &&
                configurationItemIntegrationDefinition.LoadSpan.DefaultCustomerOwner.LoadProperties)
            {
                // Each of the four blocks fills a reference only when all three conditions hold:
                // the span loaded it, it is not a new instance, and its own load properties are
                // requested.
                CustomerService.Fill(configurationItemIntegrationDefinition.DefaultCustomerOwner);
            }
            // Same three-part test as above, applied to the representative owner.
            if (configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.State == LoadSpanState.Loaded &&
                configurationItemIntegrationDefinition.DefaultRepOwner.IsNew == false &&
                configurationItemIntegrationDefinition.LoadSpan.DefaultRepOwner.LoadProperties)
            {
                SupportRepresentativeService.Fill(configurationItemIntegrationDefinition.DefaultRepOwner);
            }
            if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.State == LoadSpanState.Loaded &&
                configurationItemIntegrationDefinition.DefaultConfigurationItemType.IsNew == false &&
                configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemType.LoadProperties)
            {
                ConfigurationItemTypeService.Fill(configurationItemIntegrationDefinition.DefaultConfigurationItemType);
            }
            if (configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.State == LoadSpanState.Loaded &&
                configurationItemIntegrationDefinition.DefaultConfigurationItemStatus.IsNew == false &&
                configurationItemIntegrationDefinition.LoadSpan.DefaultConfigurationItemStatus.LoadProperties)
            {
                ConfigurationItemStatusService.Fill(configurationItemIntegrationDefinition.DefaultConfigurationItemStatus);
            }
            // Referenced entities whose state is not Loaded are returned exactly as the provider
            // built them.
            return configurationItemIntegrationDefinition;
        }

        /// <summary>Fills the specified ConfigurationItemIntegrationDefinition.</summary>
        /// <param name="configurationItemIntegrationDefinition">The ConfigurationItemIntegrationDefinition to fill.</param>
        /// <remarks>
        /// Load properties that return lists cannot be filled.
        /// Load properties that return instances of other entities will be filled if they are new or if their load properties are set to true.
        /// </remarks>
        internal static void Fill(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
        {
            // Fill is reached from other services' Get methods, for example when this entity is
            // referenced by another record.
            ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");

            // fill the entity
            if (configurationItemIntegrationDefinition.LoadSpan.LoadProperties)
            {
                // When LoadProperties is false no provider is opened and the entity is left
                // unchanged.
                using (ConfigurationItemIntegrationDefinitionProvider provider = new ConfigurationItemIntegrationDefinitionProvider())
                {
                    provider.Fill(configurationItemIntegrationDefinition);
                }
            }
        }

        /// <summary>Saves the ConfigurationItemIntegrationDefinition to the data store.</summary>
        /// <param name="configurationItemIntegrationDefinition">The ConfigurationItemIntegrationDefinition to save.</param>
        public static void Save(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
        {
            ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition", false);
            // A clean entity is neither validated nor written, so calling Save twice in a row
            // costs one round trip at most.
            if (configurationItemIntegrationDefinition.LoadSpan.IsDirty == false) { return; }

            // validate instance properties
            bool checkForDuplicates = configurationItemIntegrationDefinition.IsNew;
            // This stays null unless the duplicate lookup below runs and finds a match.
            ConfigurationItemIntegrationDefinition duplicateConfigurationItemIntegrationDefinition = null;

            // A new entity must have had its Label assigned, because an unassigned Label is never
            // in the Dirty state.
            if (configurationItemIntegrationDefinition.IsNew && configurationItemIntegrationDefinition.LoadSpan.Label.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemIntegrationDefinition.Label");
            }
            // Only an assigned Label is checked, so an existing record with an untouched Label
            // skips both tests.
            if (configurationItemIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty)
            {
                if (configurationItemIntegrationDefinition.Label == null)
                {
                    throw new ArgumentNullException("configurationItemIntegrationDefinition.Label", "The parameter cannot be null.");
                }
                else if (configurationItemIntegrationDefinition.Label == String.Empty)
                {
                    // An empty string fails with ArgumentOutOfRangeException, while null fails
                    // above with ArgumentNullException.
                    throw new ArgumentOutOfRangeException("configurationItemIntegrationDefinition.Label", configurationItemIntegrationDefinition.Label, "The value is not valid.");
                }
            }

            // save the entity
            if (configurationItemIntegrationDefinition.LoadSpan.Label.State == LoadSpanState.Dirty) { checkForDuplicates = true; }
            using (ConfigurationItemIntegrationDefinitionProvider provider = new ConfigurationItemIntegrationDefinitionProvider())
            {
                // The lookup runs for new entities and for changed Labels. For example, an
                // existing record whose Label is unchanged goes straight to Update without a
                // lookup.
                if (checkForDuplicates)
                {
                    // The Label load property is set to true before the entity is handed to the
                    // duplicate lookup.
                    configurationItemIntegrationDefinition.LoadSpan.Label.Load = true;
                    ConfigurationItemIntegrationDefinitionLoadSpan loadSpan = new ConfigurationItemIntegrationDefinitionLoadSpan(false);
                    // A separate load span built with false is passed, so the span of the entity
                    // being saved is not the one handed in for the match.
                    duplicateConfigurationItemIntegrationDefinition = provider.GetDuplicateEntity(configurationItemIntegrationDefinition, loadSpan);
                }
                if (duplicateConfigurationItemIntegrationDefinition != null)
                {
                    DuplicateEntryException ex = new DuplicateEntryException("Duplicate entry found.");
                    // The conflicting Label value travels with the exception so callers can report
                    // it.
                    ex.Parameters.Add("Label", configurationItemIntegrationDefinition.Label.ToString());
                    throw ex;
                }
                else
                {
                    // IsNew alone decides between Insert and Update.
                    if (configurationItemIntegrationDefinition.IsNew)
                    {
                        provider.Insert(configurationItemIntegrationDefinition);
                    }
                    else
                    {
                        provider.Update(configurationItemIntegrationDefinition);
                    }
                }
            }
            // This runs only after the provider is disposed and no exception was thrown, so a
            // failed or duplicate save leaves the span dirty for a retry.
            UpdateDirtyLoadSpanStatuses(configurationItemIntegrationDefinition.LoadSpan);
        }

        /// <summary>Deletes the ConfigurationItemIntegrationDefinition.</summary>
        /// <param name="configurationItemIntegrationDefinition">The ConfigurationItemIntegrationDefinition to delete.</param>
        public static void Delete(ConfigurationItemIntegrationDefinition configurationItemIntegrationDefinition)
        {
            // Uses the two-argument validation, unlike Save, which passes false as a third
            // argument.
            ValidateEntity(configurationItemIntegrationDefinition, "configurationItemIntegrationDefinition");
            using (ConfigurationItemIntegrationDefinitionProvider provider = new ConfigurationItemIntegrationDefinitionProvider())
            {
                provider.Delete(configurationItemIntegrationDefinition);
            }
        }

        #endregion
    }
}
