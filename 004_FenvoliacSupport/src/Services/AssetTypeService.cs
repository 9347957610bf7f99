/*
 * Loads, fills, saves and deletes AssetType records through AssetTypeProvider, opening a new
 * provider in a using block for each database step. A load span on each entity decides which parts
 * are read and tracks which parts are dirty. Get and Fill also pull in the entity's custom
 * notification maps through AssetTypeCustomNotificationMapCollectionService when the span asks for
 * them. Save checks the required Type and looks for duplicates before it inserts or updates, then
 * reconciles the notification maps and resets the dirty statuses. Delete marks the record as
 * pending deletion when a constraint blocks removal, and GetAssetTypeByName creates a record with
 * default settings when no match exists.
 */
namespace Fenvolia.cSupport.Services
{
    using System;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Providers;

    /// <summary>
    /// Definition for the AssetTypeService class.
    /// </summary>
    public class AssetTypeService : ServiceBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AssetTypeService" /> class.
        /// </summary>
        private AssetTypeService()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Gets the specified AssetType.
        /// </summary>
        /// <param name="identifier">The integer identifier.</param>
        /// <param name="loadSpan">The <see cref="AssetTypeLoadSpan" />.</param>
        /// <returns>The <see cref="AssetType" />.</returns>
        public static AssetType Get(int identifier, AssetTypeLoadSpan loadSpan)
        {
            // Both arguments are checked before any provider is opened, so invalid input never
            // reaches the database.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");
            AssetType entity = null;

            using (var provider = new AssetTypeProvider())
            {
                entity = provider.Get(identifier, loadSpan);
            }

            // Notification maps are a separate query keyed on the asset type's identifier, loaded
            // with the child span nested in the caller's span.
            if (entity.LoadSpan.CustomNotifications.Load)
            {
                var query = new EntityQuery();
                query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "AssetType.Identifier", EntityQuery.SearchFilterCondition.Is, entity.Identifier));
                // SetLoadingStatus(true) and SetLoadingStatus(false) bracket the collection
                // assignment, the same pattern Fill uses.
                entity.SetLoadingStatus(true);
                entity.CustomNotifications = AssetTypeCustomNotificationMapCollectionService.Get(query, entity.LoadSpan.CustomNotifications);
                entity.SetLoadingStatus(false);
            }

            return entity;
        }

        /// <summary>
        /// Filled the specified AssetType.
        /// </summary>
        /// <param name="assetType">The <see cref="AssetType" /> to fill.</param>
        internal static void Fill(AssetType assetType)
        {
            ValidateEntity(assetType, "assetType");

            // Fill does nothing at all unless the span asks for properties, not even loading
            // notification maps.
            if (assetType.LoadSpan.LoadProperties)
            {
                using (var provider = new AssetTypeProvider())
                {
                    provider.Fill(assetType);
                }

                // A dirty notification collection is not reloaded, because assigning a fresh
                // collection would replace the caller's unsaved changes.
                if (assetType.LoadSpan.CustomNotifications.Load && assetType.LoadSpan.CustomNotifications.State != LoadSpanState.Dirty)
                {
                    var query = new EntityQuery();
                    query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "AssetType.Identifier", EntityQuery.SearchFilterCondition.Is, assetType.Identifier));
                    assetType.SetLoadingStatus(true);
                    assetType.CustomNotifications = AssetTypeCustomNotificationMapCollectionService.Get(query, assetType.LoadSpan.CustomNotifications);
                    assetType.SetLoadingStatus(false);
                }
            }
        }

        /// <summary>
        /// Saves the specified AssetType.
        /// </summary>
        /// <param name="assetType">The <see cref="AssetType" />.</param>
        public static void Save(AssetType assetType)
        {
            ValidateEntity(assetType, "assetType", false);

            // When nothing in the span is dirty, Save returns early without opening a provider.
            if (!assetType.LoadSpan.IsDirty)
            {
                return;
            }

            var isInserting = assetType.IsNew;
            AssetType duplicateAssetType = null;

            // A new entity must have Type assigned, which the span records as a Dirty state on
            // Type.
            if (assetType.IsNew && assetType.LoadSpan.Type.State != LoadSpanState.Dirty)
            {
                throw new ArgumentException("The field is required and must be assigned a value.", "assetType.Type");
            }

            // An assigned Type may not be null or empty; a string made only of spaces still passes
            // these checks.
            if (assetType.LoadSpan.Type.State == LoadSpanState.Dirty)
            {
                if (assetType.Type == null)
                {
                    throw new ArgumentNullException("assetType.Type", "The parameter cannot be null.");
                }

                if (assetType.Type == string.Empty)
                {
                    throw new ArgumentOutOfRangeException("assetType.Type", assetType.Type, "The value is not valid.");
                }
            }

            // Any change to Type runs the duplicate check, so an update that renames an existing
            // record is checked just like an insert.
            if (assetType.LoadSpan.Type.State == LoadSpanState.Dirty)
            {
                isInserting = true;
            }

            using (var provider = new AssetTypeProvider())
            {
                if (isInserting)
                {
                    assetType.LoadSpan.Type.Load = true;
                    AssetTypeLoadSpan checkLoadSpan = new AssetTypeLoadSpan(false);
                    duplicateAssetType = provider.GetDuplicateEntity(assetType, checkLoadSpan);
                }

                // The duplicate check runs before any write, so a clash throws
                // DuplicateEntryException carrying the Type value and leaves the database
                // unchanged.
                if (duplicateAssetType != null)
                {
                    var exception = new Fenvolia.Exceptions.DuplicateEntryException("Duplicate entry found.");
                    exception.Parameters.Add("Type", assetType.Type.ToString());

                    throw exception;
                }

                // The choice between insert and update follows IsNew, not isInserting, which only
                // controls the duplicate check.
                if (assetType.IsNew)
                {
                    provider.Insert(assetType);
                }
                else
                {
                    provider.Update(assetType);
                }
            }

            // Notification maps are written only when their collection span is dirty, after the
            // asset type row itself has been written.
            if (assetType.LoadSpan.CustomNotifications.State == LoadSpanState.Dirty)
            {
                SaveCustomNotifications(assetType);
            }

            // Dirty statuses are cleared only after every write succeeds; if any step throws, the
            // span stays dirty.
            UpdateDirtyLoadSpanStatuses(assetType.LoadSpan);
        }


        /// <summary>
        /// Reconciles stored maps with the in-memory collection, using the collection's Contains
        /// for matching. Example: stored {A, B, C} and in-memory {B, C, D}: A is deleted and
        /// dropped from the stored list, B and C are saved only if dirty, and D is saved because it
        /// is not in the stored list.
        /// </summary>
        private static void SaveCustomNotifications(AssetType assetType)
        {
            EntityQuery query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "AssetType.Identifier", EntityQuery.SearchFilterCondition.Is, assetType.Identifier));
            // Despite its name, this collection holds every map currently stored for the asset
            // type; the maps to delete are gathered into the second collection.
            AssetTypeCustomNotificationMapCollection deleteAssetTypeCustomNotificationMaps = AssetTypeCustomNotificationMapCollectionService.Get(query, new AssetTypeCustomNotificationMapLoadSpan(false));
            AssetTypeCustomNotificationMapCollection existingAssetTypeCustomNotificationMaps = new AssetTypeCustomNotificationMapCollection();

            foreach (AssetTypeCustomNotificationMap assetTypeCustomNotificationMap in deleteAssetTypeCustomNotificationMaps)
            {
                if (!assetType.CustomNotifications.Contains(assetTypeCustomNotificationMap))
                {
                    existingAssetTypeCustomNotificationMaps.Add(assetTypeCustomNotificationMap);
                }
            }

            // Deletion runs in its own loop, so the stored list is never changed while it is being
            // enumerated.
            foreach (AssetTypeCustomNotificationMap assetTypeCustomNotificationMap in existingAssetTypeCustomNotificationMaps)
            {
                AssetTypeCustomNotificationMapService.Delete(assetTypeCustomNotificationMap);
                deleteAssetTypeCustomNotificationMaps.Remove(assetTypeCustomNotificationMap);
            }

            foreach (AssetTypeCustomNotificationMap assetTypeCustomNotificationMap in assetType.CustomNotifications)
            {
                // A map is saved when it has unsaved changes or when it is not among the stored
                // maps, meaning it is new.
                if ((assetTypeCustomNotificationMap.LoadSpan.State == LoadSpanState.Dirty) || (!deleteAssetTypeCustomNotificationMaps.Contains(assetTypeCustomNotificationMap)))
                {
                    AssetTypeCustomNotificationMapService.Save(assetTypeCustomNotificationMap);
                }
            }
        }

        /// <summary>
        /// Deletes the specified AssetType.
        /// </summary>
        /// <param name="assetType">The <see cref="AssetType" />.</param>
        public static void Delete(AssetType assetType)
        {
            ValidateEntity(assetType, "assetType");

            using (var provider = new AssetTypeProvider())
            {
                // A hard delete is tried first.
                try
                {
                    provider.Delete(assetType);
                }
                catch (Fenvolia.Exceptions.FenvoliaConstraintException)
                {
                    // When a constraint blocks the delete, the record is flagged as pending
                    // deletion instead.
                    assetType.LoadSpan.PendingDeletion.Load = true;

                    // An already flagged record needs no second update.
                    if (!assetType.PendingDeletion)
                    {
                        // The caller's span is set aside and a fresh one used, so the update runs
                        // from a span where PendingDeletion is the field that was just changed.
                        var originalAssetType = assetType.LoadSpan;
                        assetType.SetLoadSpan(new AssetTypeLoadSpan(false));
                        assetType.PendingDeletion = true;
                        provider.Update(assetType);
                        // The restored span marks PendingDeletion as Loaded rather than Dirty, so
                        // a later Save does not treat the flag as an unsaved change.
                        originalAssetType.PendingDeletion.Load = true;
                        originalAssetType.PendingDeletion.SetState(LoadSpanState.Loaded);
                        assetType.SetLoadSpan(originalAssetType);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the <see cref="AssetType" /> by the given name from the database.
        /// </summary>
        /// <remarks>If the asset type does not exist in the database, one will be added using the default parameters.</remarks>
        /// <param name="type">The <see cref="AssetType" />.</param>
        /// <returns>The <see cref="AssetType" />.</returns>
        public static AssetType GetAssetTypeByName(AssetType type)
        {
            ValidateEntity(type, "assetType", false);
            AssetType assetType = null;

            using (AssetTypeProvider provider = new AssetTypeProvider())
            {
                // The lookup is driven by the passed entity, and the provider result, if any, is
                // returned in place of it.
                assetType = provider.GetAssetTypeByName(type);
            }

            // When nothing matches, the passed entity itself is given default settings and saved,
            // so the caller's object becomes the returned record; Save's Type and duplicate checks
            // still apply.
            if (assetType == null)
            {
                type.IsPcAsset = false;
                type.OptionalFields = 0;
                type.TrackMaintenance = false;
                type.TrackWarranty = false;
                type.MaintenanceWhoToNotify = 0;
                type.WarrantyWhoToNotify = 0;
                type.MaintenanceOtherEmail = "";
                type.WarrantyOtherEmail = "";
                type.DefaultMaintenanceInterval = 0;
                type.DefaultWarrantyInterval = 0;
                type.MaintenanceExpirationDays = 0;
                type.WarrantyExpirationDays = 0;
                type.PendingDeletion = false;
                Save(type);
                assetType = type;
            }

            return assetType;
        }

        /// <summary>
        /// Gets the <see cref="AssetType" /> by the CustomFieldCollection identifier from the database.
        /// </summary>
        /// <param name="customFieldCollectionId">The id of the <see cref="CustomFieldCollection" />.</param>
        /// <param name="loadSpan">The <see cref="AssetTypeLoadSpan" />.</param>
        /// <returns>The <see cref="AssetType" />.</returns>
        public static AssetType GetAssetTypeByCustomFieldCollectionId(int customFieldCollectionId, AssetTypeLoadSpan loadSpan)
        {
            // Only the load span is validated here, and unlike Get, no notification maps are
            // loaded afterward; the provider's result is returned as it is.
            ValidateLoadSpan(loadSpan, "loadSpan");
            AssetType assetType = null;

            using (AssetTypeProvider provider = new AssetTypeProvider())
            {
                assetType = provider.GetAssetTypeByCustomFieldCollectionId(customFieldCollectionId, loadSpan);
            }

            return assetType;
        }
    }
}
