using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    /// <summary>
    /// Manages the retrieval and persistence of <see cref="InventoryScanDefinition" /> instances.
    /// </summary>
    public class InventoryScanDefinitionService : ServiceBase
    {
        private InventoryScanDefinitionService()
        {
        }

        #region Public Methods

        /// <summary>
        /// Gets an instance of <see cref="InventoryScanDefinition" />.
        /// </summary>
        /// <param name="identifier">The identifier of the inventoryScanDefinition to load.</param>
        /// <param name="loadSpan">The <see cref="InventoryScanDefinitionLoadSpan" /> that defines the properties to load.</param>
        /// <returns>An instance of <see cref="InventoryScanDefinition" />.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="identifier" /> is less than zero.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="loadSpan" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="loadSpan" /> contains dirty properties.
        /// </exception>
        public static InventoryScanDefinition Get(int identifier, InventoryScanDefinitionLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            InventoryScanDefinition newObj;

            using (InventoryScanDefinitionProvider provider = new InventoryScanDefinitionProvider())
            {
                newObj = provider.Get(identifier, loadSpan);
            }

            // The provider reads only the definition's own fields. Assets comes from a second
            // query after the provider is disposed. There is no Dirty check here because
            // ValidateLoadSpan has already rejected a span with dirty properties.
            if (newObj.LoadSpan.Assets
                .Load == true)
            {
                // Assets is assigned only between SetLoadingStatus(true) and
                // SetLoadingStatus(false), so keep any further collection loads inside that pair.
                // If the collection call throws, the status stays set.
                newObj.SetLoadingStatus(true);
                newObj.Assets = AssetCollectionService.Get(newObj.LoadSpan.Assets);
                newObj.SetLoadingStatus(false);
            }

            return newObj;
        }

        /// <summary>
        /// Fills the unloaded properties of the supplied <paramref name="inventoryScanDefinition" /> based
        /// on the properties specified by its associated <see cref="InventoryScanDefinitionLoadSpan" />.
        /// </summary>
        /// <param name="inventoryScanDefinition">The inventoryScanDefinition to fill.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="inventoryScanDefinition " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="inventoryScanDefinition "/>.LoadSpan is dirty.
        /// </exception>
        internal static void Fill(InventoryScanDefinition inventoryScanDefinition)
        {
            ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

            // When the span asks for no properties, nothing is read and Fill does nothing.
            if (inventoryScanDefinition.LoadSpan.LoadProperties)
            {
                using (InventoryScanDefinitionProvider provider = new InventoryScanDefinitionProvider())
                {
                    provider.Fill(inventoryScanDefinition);
                }

                // A Dirty Assets span means the caller holds unsaved changes to the collection.
                // Skipping it keeps those changes from being replaced by stored data.
                if (inventoryScanDefinition.LoadSpan.Assets.Load == true &&
                    inventoryScanDefinition.LoadSpan.Assets.State != LoadSpanState.Dirty)
                {
                    inventoryScanDefinition.SetLoadingStatus(true);
                    inventoryScanDefinition.Assets = AssetCollectionService.Get(inventoryScanDefinition.LoadSpan.Assets);
                    inventoryScanDefinition.SetLoadingStatus(false);
                }
            }
        }

        /// <summary>
        /// Saves the supplied <paramref name="inventoryScanDefinition" /> to the underlying data store.
        /// </summary>
        /// <param name="inventoryScanDefinition">The inventoryScanDefinition to save.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="inventoryScanDefinition " />is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="inventoryScanDefinition "/>.LoadSpan is dirty.
        /// </exception>
        public static void Save(InventoryScanDefinition inventoryScanDefinition)
        {
            ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition", false);

            // If nothing is dirty there is nothing to write, and the call returns without touching
            // the store.
            if (!inventoryScanDefinition.LoadSpan.IsDirty)
            {
                return;
            }

            // A new definition must have Name assigned. An existing one may leave its stored name
            // untouched.
            if (inventoryScanDefinition.IsNew && inventoryScanDefinition.LoadSpan.Name.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "inventoryScanDefinition.Name");
            }
            // An assigned Name must be non-null and not empty. Only String.Empty is rejected, so a
            // name of " " passes.
            if (inventoryScanDefinition.LoadSpan.Name.State == LoadSpanState.Dirty)
            {
                if (inventoryScanDefinition.Name == null)
                {
                    throw new ArgumentNullException("inventoryScanDefinition.Name", "The parameter cannot be null.");
                }
                if (inventoryScanDefinition.Name == String.Empty)
                {
                    throw new ArgumentOutOfRangeException("inventoryScanDefinition.Name", inventoryScanDefinition.Name, "The value is not valid.");
                }
            }
            

            using (InventoryScanDefinitionProvider provider = new InventoryScanDefinitionProvider())
            {
                if (inventoryScanDefinition.IsNew)
                {
                    provider.Insert(inventoryScanDefinition);
                }
                else
                {
                    provider.Update(inventoryScanDefinition);
                }
            }

            // This is reached only after Insert or Update returns. A failed write throws first and
            // leaves the dirty statuses as they were, so the same object can be saved again.
            UpdateDirtyLoadSpanStatuses(inventoryScanDefinition.LoadSpan);
        }

        /// <summary>
        /// Deletes the record for the supplied <paramref name="inventoryScanDefinition" /> from the underlying data store.
        /// </summary>
        /// <param name="inventoryScanDefinition">The inventoryScanDefinition to delete.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="inventoryScanDefinition" /> is null.
        /// </exception>
        /// <exception cref="System.ArgumentException">
        ///     <paramref name="inventoryScanDefinition" /> is marked as new.
        /// </exception>
        public static void Delete(InventoryScanDefinition inventoryScanDefinition)
        {
            ValidateEntity(inventoryScanDefinition, "inventoryScanDefinition");

            using (InventoryScanDefinitionProvider provider = new InventoryScanDefinitionProvider())
            {
                provider.Delete(inventoryScanDefinition);
            }
        }

        #endregion Public Methods
    }
}
