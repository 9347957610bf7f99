/*
 * Reads, saves and deletes the maps that tie a configuration item type and a custom notification
 * to a notification event, through ConfigurationItemTypeCustomNotificationMapProvider with a fresh
 * provider per call. Get reads the map and then, where the load span covers them, fills its linked
 * item type and custom notification through those services' Fill methods. Save checks each field
 * the span marks Dirty, requires the event and both links on insert, then inserts or updates and
 * runs UpdateDirtyLoadSpanStatuses. Save runs no duplicate lookup.
 */
namespace Fenvolia.cSupport.Services
{
	public class ConfigurationItemTypeCustomNotificationMapService : ServiceBase
	{
		/// <summary>
		/// Private, so the class is reached only through its static methods.
		/// </summary>
		private ConfigurationItemTypeCustomNotificationMapService()
			: base()
		{
		}

		/// <summary>
		/// After the provider read, each linked entity is filled only when its sub-span state is
		/// Loaded, the entity is not new and LoadProperties is on.
		/// </summary>
		public static Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemTypeCustomNotificationMapLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap = null;
			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider())
			{
				configurationItemTypeCustomNotificationMap = provider.Get(identifier, loadSpan);
			}

			// A link that IsNew has no valid identifier, as the checks in Save treat it, so it is
			// not filled.
			if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded
				&& !configurationItemTypeCustomNotificationMap.ConfigurationItemType.IsNew
				&& configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.LoadProperties)
			{
				ConfigurationItemTypeService.Fill(configurationItemTypeCustomNotificationMap.ConfigurationItemType);
			}

			if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Loaded
				&& !configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.IsNew
				&& configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.LoadProperties)
			{
				ConfigurationItemCustomNotificationService.Fill(configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification);
			}

			return configurationItemTypeCustomNotificationMap;
		}

		/// <summary>
		/// Does nothing unless LoadProperties is on, and unlike Get it does not fill the linked
		/// entities.
		/// </summary>
		internal static void Fill(Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap)
		{
			ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

			if (configurationItemTypeCustomNotificationMap.LoadSpan.LoadProperties)
			{
				using (Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider())
				{
					provider.Fill(configurationItemTypeCustomNotificationMap);
				}
			}
		}

		/// <summary>
		/// The checks run in a fixed order, so a caller sees event errors first, then item type
		/// errors, then custom notification errors.
		/// </summary>
		public static void Save(Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap)
		{
			ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap", false);

			// Returns without touching the store when nothing in the load span is dirty.
			if (!configurationItemTypeCustomNotificationMap.LoadSpan.IsDirty)
			{
				return;
			}

			// On insert the event must have been assigned, while an update may leave it untouched.
			if (configurationItemTypeCustomNotificationMap.IsNew && configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
			}

			// Whenever the event is assigned, on insert or update, None (no event) is rejected.
			if (configurationItemTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty
				&& configurationItemTypeCustomNotificationMap.NotificationEvent == Fenvolia.cSupport.Entities.ConfigurationItemNotificationEvent.None)
			{
				throw new System.ArgumentOutOfRangeException("configurationItemTypeCustomNotificationMap.NotificationEvent", configurationItemTypeCustomNotificationMap.NotificationEvent, "The value is not valid.");
			}

			// On insert the item type link must have been assigned.
			if (configurationItemTypeCustomNotificationMap.IsNew && configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ConfigurationItemType");
			}

			// An assigned item type must be non-null and already stored. A map pointing at an
			// unsaved item type throws ArgumentOutOfRangeException before anything is written.
			if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemType.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (configurationItemTypeCustomNotificationMap.ConfigurationItemType == null)
				{
					throw new System.ArgumentNullException("configurationItemTypeCustomNotificationMap.ConfigurationItemType", "The parameter cannot be null.");
				}

				if (configurationItemTypeCustomNotificationMap.ConfigurationItemType.IsNew)	//The entity has an invalid identifier
				{
					throw new System.ArgumentOutOfRangeException("configurationItemTypeCustomNotificationMap.ConfigurationItemType", configurationItemTypeCustomNotificationMap.ConfigurationItemType, "The value is not valid.");
				}
			}

			// The custom notification link follows the same rules as the item type link: required
			// on insert, and non-null and not new whenever assigned.
			if (configurationItemTypeCustomNotificationMap.IsNew && configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				throw new System.ArgumentException("The field is required and must be assigned a value.", "ConfigurationItemCustomNotification");
			}

			if (configurationItemTypeCustomNotificationMap.LoadSpan.ConfigurationItemCustomNotification.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				if (configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification == null)
				{
					throw new System.ArgumentNullException("configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification", "The parameter cannot be null.");
				}

				if (configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification.IsNew)	//The entity has an invalid identifier
				{
					throw new System.ArgumentOutOfRangeException("configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification", configurationItemTypeCustomNotificationMap.ConfigurationItemCustomNotification, "The value is not valid.");
				}
			}

			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider())
			{
				// IsNew alone decides between Insert and Update.
				if (configurationItemTypeCustomNotificationMap.IsNew)
				{
					provider.Insert(configurationItemTypeCustomNotificationMap);
				}
				else
				{
					provider.Update(configurationItemTypeCustomNotificationMap);
				}
			}

			// Runs only after the provider call returned without throwing.
			UpdateDirtyLoadSpanStatuses(configurationItemTypeCustomNotificationMap.LoadSpan);
		}

		/// <summary>
		/// Deletes straight through the provider, with no check on other records.
		/// </summary>
		public static void Delete(Fenvolia.cSupport.Entities.ConfigurationItemTypeCustomNotificationMap configurationItemTypeCustomNotificationMap)
		{
			ValidateEntity(configurationItemTypeCustomNotificationMap, "configurationItemTypeCustomNotificationMap");

			using (Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider provider = new Fenvolia.cSupport.Providers.ConfigurationItemTypeCustomNotificationMapProvider())
			{
				provider.Delete(configurationItemTypeCustomNotificationMap);
			}
		}
	}
}
