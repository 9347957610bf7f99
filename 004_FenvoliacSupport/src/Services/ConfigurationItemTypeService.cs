using System;
using System.Data.SqlClient;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services.Exceptions;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	///		Provides transaction-based, object-oriented methods for working with <see cref="ConfigurationItemType"/> objects in a data source.
	/// </summary>
	public class ConfigurationItemTypeService : ServiceBase
	{
		#region ConfigurationItemTypeService()
		/// <summary>
		/// Prevents a default instance of the <see cref="ConfigurationItemTypeService"/> class from being created.
		/// </summary>
		private ConfigurationItemTypeService()
		{
		}
		#endregion


		#region Get(int identifier, ConfigurationItemTypeLoadSpan loadSpan)
		/// <summary>
		/// Gets a <see cref="ConfigurationItemType"/> from the configured data source using a unique identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier of the requested <see cref="ConfigurationItemType"/>.</param>
		/// <param name="loadSpan">The load span that defines the <see cref="ConfigurationItemType"/> properties to retrieve from the data source.</param>
		/// <returns>A <see cref="ConfigurationItemType"/> if successful; otherwise, null.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when invalid or unsupported values are passed as arguments.</exception>
		public static ConfigurationItemType Get(int identifier, ConfigurationItemTypeLoadSpan loadSpan)
		{
			// Validation comes first, so a bad identifier or load span fails before any provider
			// is opened.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ConfigurationItemType configurationItemType = null;
			using (ConfigurationItemTypeProvider provider = new ConfigurationItemTypeProvider())
			{
				configurationItemType = provider.Get(identifier, loadSpan);
			}
			// The default status is filled only when it was loaded, is not new and its own span
			// asks for properties. The same rule applies to the default relationship image below.
			if (configurationItemType.LoadSpan.DefaultStatus.State == LoadSpanState.Loaded && !configurationItemType.DefaultStatus.IsNew && configurationItemType.LoadSpan.DefaultStatus.LoadProperties)
				ConfigurationItemStatusService.Fill(configurationItemType.DefaultStatus);
			if (configurationItemType.LoadSpan.DefaultRelationshipImage.State == LoadSpanState.Loaded && !configurationItemType.DefaultRelationshipImage.IsNew && configurationItemType.LoadSpan.DefaultRelationshipImage.LoadProperties)
				ConfigurationItemTypeImageService.Fill(configurationItemType.DefaultRelationshipImage);
		   
			// load other entities that INTERSECT with configurationItemType
			if (configurationItemType.LoadSpan.Statuses.Load)
			{
				configurationItemType.SetLoadingStatus(true);
				configurationItemType.Statuses = ConfigurationItemStatusCollectionService.GetForConfigurationItemType(configurationItemType, configurationItemType.LoadSpan.Statuses);
				configurationItemType.SetLoadingStatus(false);
			}
			if (configurationItemType.LoadSpan.Relationships.Load)
			{
				configurationItemType.SetLoadingStatus(true);
				configurationItemType.Relationships = ConfigurationItemRelationshipCollectionService.GetForConfigurationItemType(configurationItemType, configurationItemType.LoadSpan.Relationships);
				configurationItemType.SetLoadingStatus(false);
			}
			if (configurationItemType.LoadSpan.CustomNotifications.Load)
			{
				EntityQuery query = new EntityQuery();
				// Notification maps are found by filtering on the type's identifier, not through
				// an intersect lookup like statuses and relationships.
				query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ConfigurationItemType.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItemType.Identifier));
				configurationItemType.SetLoadingStatus(true);
				configurationItemType.CustomNotifications = ConfigurationItemTypeCustomNotificationMapCollectionService.Get(query, configurationItemType.LoadSpan.CustomNotifications);
				configurationItemType.SetLoadingStatus(false);
			}

			return configurationItemType;
		}
		#endregion

		#region Fill(ConfigurationItemType configurationItemType)
		/// <summary>
		/// Fills the specified <see cref="ConfigurationItemType"/> with properties from the configured data source.
		/// </summary>
		/// <param name="configurationItemType">The <see cref="ConfigurationItemType"/> to fill.</param>
		internal static void Fill(ConfigurationItemType configurationItemType)
		{
			ValidateEntity(configurationItemType, "configurationItemType");

			if (configurationItemType.LoadSpan.LoadProperties)
			{
				using (ConfigurationItemTypeProvider provider = new ConfigurationItemTypeProvider())
				{
					provider.Fill(configurationItemType);
				}

				// load other entities that INTERSECT with configurationItemType
				if (configurationItemType.LoadSpan.Statuses.Load && configurationItemType.LoadSpan.Statuses.State != LoadSpanState.Dirty)
				{
					configurationItemType.SetLoadingStatus(true);
					configurationItemType.Statuses = ConfigurationItemStatusCollectionService.GetForConfigurationItemType(configurationItemType, configurationItemType.LoadSpan.Statuses);
					configurationItemType.SetLoadingStatus(false);
				}
				if (configurationItemType.LoadSpan.Relationships.Load && configurationItemType.LoadSpan.Relationships.State != LoadSpanState.Dirty)
				{
					configurationItemType.SetLoadingStatus(true);
					configurationItemType.Relationships = ConfigurationItemRelationshipCollectionService.GetForConfigurationItemType(configurationItemType, configurationItemType.LoadSpan.Relationships);
					configurationItemType.SetLoadingStatus(false);
				}
				if (configurationItemType.LoadSpan.CustomNotifications.Load && configurationItemType.LoadSpan.CustomNotifications.State != LoadSpanState.Dirty)
				{
					EntityQuery query = new EntityQuery();
					query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ConfigurationItemType.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItemType.Identifier));
					configurationItemType.SetLoadingStatus(true);
					configurationItemType.CustomNotifications = ConfigurationItemTypeCustomNotificationMapCollectionService.Get(query, configurationItemType.LoadSpan.CustomNotifications);
					configurationItemType.SetLoadingStatus(false);
				}
			}
		}
		#endregion

		#region Save(ConfigurationItemType configurationItemType)
		/// <summary>
		/// Saves the specified <see cref="ConfigurationItemType"/> into the configured data source.
		/// </summary>
		/// <param name="configurationItemType">The <see cref="ConfigurationItemType"/> to save.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentNullException">Thrown when a required parameter is passed as null.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception>
		public static void Save(ConfigurationItemType configurationItemType)
		{
			ConfigurationItemType duplicateConfigurationItemType = null;
			bool checkForDuplicates = false;

			#region Validate
			ValidateEntity(configurationItemType, "configurationItemType", false);
			// A span with nothing dirty returns here, before the required-field checks. A new item
			// with no assigned fields is therefore left unsaved without error.
			if (!configurationItemType.LoadSpan.IsDirty) return;

			// New items are always checked for a duplicate. Existing items are checked only when
			// their name changes (see below).
			checkForDuplicates = configurationItemType.IsNew;
			
			#region Name
			// Name must be assigned on a new item. Once assigned, null and the empty string are
			// rejected with separate exceptions.
			if (configurationItemType.IsNew && configurationItemType.LoadSpan.Name.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "configurationItemType.Name");
			if (configurationItemType.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if (configurationItemType.Name == null)
					throw new ArgumentNullException("configurationItemType.Name", "The parameter cannot be null.");
				if (configurationItemType.Name == String.Empty)
					throw new ArgumentOutOfRangeException("configurationItemType.Name", configurationItemType.Name, "The value is not valid.");
			}		

			// can't test for duplicate if identifier is not set (since itentifier is a virtual field)
			if (configurationItemType.LoadSpan.Name.State == LoadSpanState.Dirty)
				checkForDuplicates = true;
			#endregion
			#region DefaultRelationshipImage
			// A new item must also have a default relationship image assigned.
			if (configurationItemType.IsNew && configurationItemType.LoadSpan.DefaultRelationshipImage.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.", "DefaultRelationshipImage");
			#endregion
			#endregion

			#region Transaction
			using (ConfigurationItemTypeProvider provider = new ConfigurationItemTypeProvider())
			{
				if (checkForDuplicates)
				{
					// Name is marked for loading before the duplicate lookup. The duplicate error
					// then reports the name as its parameter.
					configurationItemType.LoadSpan.Name.Load = true;

					// test for duplicate entity
					ConfigurationItemTypeLoadSpan duplicateConfigurationItemTypeSpan = new ConfigurationItemTypeLoadSpan(false);
					duplicateConfigurationItemType = provider.GetDuplicateEntity(configurationItemType, duplicateConfigurationItemTypeSpan);
				}

				if (duplicateConfigurationItemType != null)
				{
					DuplicateEntryException duplicateEntryException = new DuplicateEntryException("Duplicate entry found.");
					duplicateEntryException.Parameters.Add("Name", configurationItemType.Name.ToString());
					throw duplicateEntryException;
				}
				else
				{
					// The main row is written before any related collection. The intersect saves
					// and the notification re-parenting below use the identifier this insert
					// assigns.
					if (configurationItemType.IsNew)
						provider.Insert(configurationItemType);
					else
						provider.Update(configurationItemType);
				}
			}
			#endregion

			#region Save related entities

			// save intersects
			if (configurationItemType.LoadSpan.Statuses.State == LoadSpanState.Dirty)
				SaveStatuses(configurationItemType);
			if (configurationItemType.LoadSpan.Relationships.State == LoadSpanState.Dirty)
				SaveRelationships(configurationItemType);
			if (configurationItemType.LoadSpan.CustomNotifications.State == LoadSpanState.Dirty)
			{
                // The custom notifications are to be part of this type, but may not have been added
                // since type was created new.  We will give them the proper parent "HOME".
                foreach (ConfigurationItemTypeCustomNotificationMap customNotificationMapItem in configurationItemType.CustomNotifications)
                {
                    if (customNotificationMapItem.ConfigurationItemType.IsNew == true)
                        customNotificationMapItem.ConfigurationItemType = new ConfigurationItemType(configurationItemType.Identifier);
                }
                SaveCustomNotifications(configurationItemType);
			}

			#endregion

			// update load span status
			UpdateDirtyLoadSpanStatuses(configurationItemType.LoadSpan);
		}
		#endregion
		#region Delete(ConfigurationItemType configurationItemType)
		/// <summary>
		/// Deletes the specified <see cref="ConfigurationItemType"/> from the configured data source.
		/// </summary>
		/// <param name="configurationItemType">The <see cref="ConfigurationItemType"/> to delete.</param>
		/// <exception cref="ArgumentException">Thrown when a required value, is missing or not well-formed.</exception>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when an unsupported value is passed as an argument.</exception> 
		public static void Delete(ConfigurationItemType configurationItemType)
		{
			ValidateEntity(configurationItemType, "configurationItemType");
			// PendingDeletion is marked for loading so its stored value can be read in the check
			// below.
			configurationItemType.LoadSpan.PendingDeletion.Load = true;

			// can't delete the last one
			if (!configurationItemType.PendingDeletion && ConfigurationItemTypeCollectionService.Get(new ConfigurationItemTypeLoadSpan(false)).Count <= 1)
				throw new LastCmdbItemException("Cannot delete the last configuration item type");

			using (ConfigurationItemTypeProvider provider = new ConfigurationItemTypeProvider())
			{
				try
				{
					provider.Delete(configurationItemType);
				}
				catch (FenvoliaConstraintException)
				{
					// A constraint failure means the row is still referenced. The item is then
					// flagged PendingDeletion instead of deleted, and the call returns normally.
					configurationItemType.LoadSpan.PendingDeletion.Load = true;
					if (!configurationItemType.PendingDeletion)
					{
						ConfigurationItemTypeLoadSpan originalLoadSpan = configurationItemType.LoadSpan;
						// The update runs under a fresh empty span. Only the PendingDeletion flag
						// set next is dirty, so other unsaved changes on the original span are not
						// written with it.
						configurationItemType.SetLoadSpan(new ConfigurationItemTypeLoadSpan(false));
						configurationItemType.PendingDeletion = true;
						provider.Update(configurationItemType);

						// The original span is restored with PendingDeletion recorded as Loaded,
						// matching the value just stored.
						originalLoadSpan.PendingDeletion.Load = true;
						originalLoadSpan.PendingDeletion.SetState(LoadSpanState.Loaded);
						configurationItemType.SetLoadSpan(originalLoadSpan);
					}
				}
			}
		}
		#endregion

		#region SaveRelationships(ConfigurationItemType configurationItemType)
		/// <summary>
		/// Saves the configuration item relationships associated with the specified object.
		/// </summary>
		/// <param name="configurationItemType">The configuration item type to save.</param>
		internal static void SaveRelationships(ConfigurationItemType configurationItemType)
		{
			// The stored relationships are read with an empty span and compared with the in-memory
			// collection. Stored members missing from it are deleted.
			ConfigurationItemRelationshipCollection oldRelationships = ConfigurationItemRelationshipCollectionService.GetForConfigurationItemType(configurationItemType, new ConfigurationItemRelationshipLoadSpan(false));
			ConfigurationItemRelationshipCollection intersectToRemove = new ConfigurationItemRelationshipCollection();

			// get intersects to remove
			foreach (ConfigurationItemRelationship relationship in oldRelationships)
			{
				if (!configurationItemType.Relationships.Contains(relationship))
					intersectToRemove.Add(relationship);
			}

			using (ConfigurationItemRelationshipProvider provider = new ConfigurationItemRelationshipProvider())
			{
				// remove intersects
				foreach (ConfigurationItemRelationship relationship in intersectToRemove)
				{
					// A stored member is removed only while more than one remains, and each
					// removal lowers the count. Dropping every relationship therefore throws when
					// the last one is reached.
					if (oldRelationships.Count > 1)
					{
						provider.DeleteMember(configurationItemType, relationship);
						oldRelationships.Remove(relationship);
					}
					else
						throw new ArgumentOutOfRangeException("Relationships", "A Configuration Item Type must be associated with at least one Relationship.");
				}

				// insert/update intersects
				foreach (ConfigurationItemRelationship relationship in configurationItemType.Relationships)
				{
					// Members not yet stored are inserted. Stored members are updated only when
					// their position changed, so other edits on a relationship are not written
					// here.
					if (!oldRelationships.Contains(relationship))
						provider.InsertMember(configurationItemType, relationship);
					else
					{
						foreach(ConfigurationItemRelationship oldRelationship in oldRelationships)
						{
							if (oldRelationship.Identifier == relationship.Identifier)
							{
								if (oldRelationship.Position == relationship.Position)
									break;

								provider.UpdateMember(configurationItemType, relationship);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Updates the position property for the ConfigurationItemRelationships in the colleciton that have been modified
		/// </summary>
		/// <param name="currentPosition">The original position</param>
		/// <param name="newPosition">The position to updat to</param>
		/// <param name="relationships">A collection of ConfigurationItemRelationships</param>
		public static void UpdateRelationshipPositions(int currentPosition, int newPosition, ConfigurationItemRelationshipCollection relationships)
		{
			if (newPosition != currentPosition)
			{
				// The collection is marked Dirty so that Save calls SaveRelationships and writes
				// the new positions.
				relationships.LoadSpan.SetState(LoadSpanState.Dirty);
				foreach (ConfigurationItemRelationship relationship in relationships)
				{
					if (relationship.Position == currentPosition)
					{
						relationship.Position = newPosition;
					}
					else if (newPosition > currentPosition)
					{
						if (relationship.Position <= newPosition && relationship.Position > currentPosition)
							relationship.Position -= 1; //decrement
					}
					else
					{
						if (relationship.Position >= newPosition && relationship.Position < currentPosition)
							relationship.Position += 1; //increment
					}
				}
			}
		}

		#endregion

		#region SaveStatuses(ConfigurationItemType configurationItemType)
		/// <summary>
		/// Saves the configurationItemStatuses associated with the specified object.
		/// </summary>
		/// <param name="configurationItemType">The object to save.</param>
		internal static void SaveStatuses(ConfigurationItemType configurationItemType)
		{
			// Same rules as SaveRelationships: unmatched stored statuses are deleted, but the last
			// one can never be removed. New statuses are inserted, and stored ones are updated
			// only when their position changed.
			ConfigurationItemStatusCollection oldStatuses = ConfigurationItemStatusCollectionService.GetForConfigurationItemType(configurationItemType, new ConfigurationItemStatusLoadSpan(false));
			ConfigurationItemStatusCollection intersectToRemove = new ConfigurationItemStatusCollection();

			// get intersects to remove
			foreach (ConfigurationItemStatus configurationItemStatus in oldStatuses)
			{
				if (!configurationItemType.Statuses.Contains(configurationItemStatus))
					intersectToRemove.Add(configurationItemStatus);
			}

			using (ConfigurationItemStatusProvider provider = new ConfigurationItemStatusProvider())
			{
				// remove intersects
				foreach (ConfigurationItemStatus configurationItemStatus in intersectToRemove)
				{
					// Removal throws once only one stored status remains, so a type always keeps
					// at least one status.
					if (oldStatuses.Count > 1)
					{
						provider.DeleteMember(configurationItemType, configurationItemStatus);
						oldStatuses.Remove(configurationItemStatus);
					}
					else
						throw new ArgumentOutOfRangeException("Statuses", "A Configuration Item Type must be associated with at least one Status.");
				}

				// insert/update intersects
				foreach (ConfigurationItemStatus configurationItemStatus in configurationItemType.Statuses)
				{
					if (!oldStatuses.Contains(configurationItemStatus))
						provider.InsertMember(configurationItemType, configurationItemStatus);
					else
					{
						foreach (ConfigurationItemStatus oldStatus in oldStatuses)
						{
							if (oldStatus.Identifier == configurationItemStatus.Identifier)
							{
								if (oldStatus.Position == configurationItemStatus.Position)
									break;

								provider.UpdateMember(configurationItemType, configurationItemStatus);
								break;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Updates the position property for the <see cref="ConfigurationItemStatus"/>es in the colleciton that have been modified.
		/// </summary>
		/// <param name="currentPosition">The original position.</param>
		/// <param name="newPosition">The position to update to.</param>
		/// <param name="statuses">A collection of ConfigurationItemStatus.</param>
		public static void UpdateStatusPositions(int currentPosition, int newPosition, ConfigurationItemStatusCollection statuses)
		{
			if (newPosition != currentPosition)
			{
				statuses.LoadSpan.SetState(LoadSpanState.Dirty);
				foreach (ConfigurationItemStatus status in statuses)
				{
					if (status.Position == currentPosition)
					{
						status.Position = newPosition;
					}
					else if (newPosition > currentPosition)
					{
						if (status.Position <= newPosition && status.Position > currentPosition)
							status.Position -= 1; //decrement
					}
					else
					{
						if (status.Position >= newPosition && status.Position < currentPosition)
							status.Position += 1; //increment
					}
				}
			}
		}
		#endregion

        #region SaveCustomNotifications(ConfigurationItemType configurationItemType)
        /// <summary>
        /// Saves the custom notifications associated with the configuration item type.
        /// </summary>
        /// <param name="configurationItemType">The configuration item type to save.</param>
        private static void SaveCustomNotifications(ConfigurationItemType configurationItemType)
        {
            EntityQuery query = new EntityQuery();
            query.SearchFilters.Add(new EntityQuery.SearchFilterCriteria(false, "ConfigurationItemType.Identifier", EntityQuery.SearchFilterCondition.Is, configurationItemType.Identifier));
            ConfigurationItemTypeCustomNotificationMapCollection oldCustomNotifications = ConfigurationItemTypeCustomNotificationMapCollectionService.Get(query, new ConfigurationItemTypeCustomNotificationMapLoadSpan(false));
            ConfigurationItemTypeCustomNotificationMapCollection customNotificationsToRemove = new ConfigurationItemTypeCustomNotificationMapCollection();

            // get custom notifications to remove
            foreach (ConfigurationItemTypeCustomNotificationMap customNotification in oldCustomNotifications)
            {
                if (!configurationItemType.CustomNotifications.Contains(customNotification))
                    customNotificationsToRemove.Add(customNotification);
            }

            // remove notifications
            foreach (ConfigurationItemTypeCustomNotificationMap customNotification in customNotificationsToRemove)
            {
                ConfigurationItemTypeCustomNotificationMapService.Delete(customNotification);
                oldCustomNotifications.Remove(customNotification);
            }

            // insert/update notifications
            foreach (ConfigurationItemTypeCustomNotificationMap customNotification in configurationItemType.CustomNotifications)
            {
                // A map is saved when it was edited or when it is not stored yet. Unchanged stored
                // maps are not written.
                if (customNotification.LoadSpan.State == LoadSpanState.Dirty || !oldCustomNotifications.Contains(customNotification))
                    ConfigurationItemTypeCustomNotificationMapService.Save(customNotification);
            }
        }
        #endregion
	}
}
