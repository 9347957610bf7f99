/*
 * Loads, saves and deletes maps that link an asset type to an asset custom notification. Each call
 * creates a provider and disposes it inside the same call. Get reads the map and then asks
 * AssetTypeService and AssetCustomNotificationService to fill whichever related entities the load
 * span marks as loaded and wanting properties. Save checks the load span's field states and values
 * before choosing insert or update, and Delete hands the entity straight to the provider. The
 * private constructor leaves only the static members usable.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides service methods for the AssetTypeCustomNotificationMap type.
	/// </summary>
	public class AssetTypeCustomNotificationMapService : ServiceBase
	{
		#region Private Constructors
	
		/// <summary>
		/// Initializes a new instance of the AssetTypeCustomNotificationMapService class.
		/// </summary>
		private AssetTypeCustomNotificationMapService()
		{
		}

		#endregion Private Constructors

		#region Public Methods

		/// <summary>
		/// Reads the map for the identifier with the caller's load span, then fills related
		/// entities as a second step; the provider is disposed before those fills run.
		/// </summary>
		public static AssetTypeCustomNotificationMap Get(int identifier, AssetTypeCustomNotificationMapLoadSpan loadSpan)
		{		
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			AssetTypeCustomNotificationMap assetTypeCustomNotificationMap = null;
	
			using (AssetTypeCustomNotificationMapProvider assetTypeCustomNotificationMapProvider = new AssetTypeCustomNotificationMapProvider())
			{
				assetTypeCustomNotificationMap = assetTypeCustomNotificationMapProvider.Get(identifier, loadSpan);
			}

			// A related entity is filled only when all three hold: its span state is Loaded, the
			// entity is not new, and its span asks for properties. The state is tested first, so
			// the && short-circuit never touches the entity when it was not loaded. For example, a
			// span with AssetType Loaded but LoadProperties false returns the asset type as the
			// provider gave it, with no Fill call.
			if (assetTypeCustomNotificationMap.LoadSpan.AssetType.State == LoadSpanState.Loaded && !assetTypeCustomNotificationMap.AssetType.IsNew && assetTypeCustomNotificationMap.LoadSpan.AssetType.LoadProperties)
			{
				AssetTypeService.Fill(assetTypeCustomNotificationMap.AssetType);
			}

			if (assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State == LoadSpanState.Loaded && !assetTypeCustomNotificationMap.AssetCustomNotification.IsNew && assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.LoadProperties)
			{
				AssetCustomNotificationService.Fill(assetTypeCustomNotificationMap.AssetCustomNotification);
			}

			return assetTypeCustomNotificationMap;
		}

		#endregion Public Methods

		#region Internal Methods
		
		/// <summary>
		/// Opens the provider only if the map's own load span asks for properties; otherwise the
		/// call does nothing past validation.
		/// </summary>
		internal static void Fill(AssetTypeCustomNotificationMap assetTypeCustomNotificationMap)
		{		
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");
			
			if (assetTypeCustomNotificationMap.LoadSpan.LoadProperties)
			{
				using (AssetTypeCustomNotificationMapProvider assetTypeCustomNotificationMapProvider = new AssetTypeCustomNotificationMapProvider())
				{
					assetTypeCustomNotificationMapProvider.Fill(assetTypeCustomNotificationMap);
				}
			}
		}

		#endregion Internal Methods

		#region Save and Delete Methods

		/// <summary>
		/// Writes the map only after checking the fields its load span marks; ValidateEntity
		/// receives false here, unlike in Fill and Delete.
		/// </summary>
		public static void Save(AssetTypeCustomNotificationMap assetTypeCustomNotificationMap)
		{		
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap", false);
			
			// A span with nothing dirty means nothing to write, so Save returns without a provider
			// call and without updating span statuses.
			if (!assetTypeCustomNotificationMap.LoadSpan.IsDirty)
			{
				return;
			}
		
			// A new map must have all four fields assigned, which shows as a Dirty span state. An
			// existing map may leave a field untouched, and the paired value check then skips it;
			// for example, an update that changes only Recipients never looks at
			// NotificationEvent.
			if (assetTypeCustomNotificationMap.IsNew && assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
			}

			// Zero is rejected for any assigned NotificationEvent: a new map given
			// NotificationEvent 0 passes the check above because the field is Dirty, then throws
			// ArgumentOutOfRangeException here.
			if (assetTypeCustomNotificationMap.LoadSpan.NotificationEvent.State == LoadSpanState.Dirty && assetTypeCustomNotificationMap.NotificationEvent == 0)
			{
				throw new ArgumentOutOfRangeException("assetTypeCustomNotificationMap.NotificationEvent", assetTypeCustomNotificationMap.NotificationEvent, "The value is not valid.");
			}

			if (assetTypeCustomNotificationMap.IsNew && assetTypeCustomNotificationMap.LoadSpan.Recipients.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");
			}

			if (assetTypeCustomNotificationMap.LoadSpan.Recipients.State == LoadSpanState.Dirty && assetTypeCustomNotificationMap.Recipients == 0)
			{
				throw new ArgumentOutOfRangeException("assetTypeCustomNotificationMap.Recipients", assetTypeCustomNotificationMap.Recipients, "The value is not valid.");
			}

			if (assetTypeCustomNotificationMap.IsNew && assetTypeCustomNotificationMap.LoadSpan.AssetType.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "AssetType");
			}

			// An assigned AssetType must be non-null and already saved (not IsNew), so a new asset
			// type has to be saved on its own before this map can point to it. The
			// AssetCustomNotification check below follows the same rule.
			if (assetTypeCustomNotificationMap.LoadSpan.AssetType.State == LoadSpanState.Dirty)
			{
				if (assetTypeCustomNotificationMap.AssetType == null)
				{
					throw new ArgumentNullException("assetTypeCustomNotificationMap.AssetType", "The parameter cannot be null.");
				}
				
				if (assetTypeCustomNotificationMap.AssetType.IsNew)
				{
					throw new ArgumentOutOfRangeException("assetTypeCustomNotificationMap.AssetType", assetTypeCustomNotificationMap.AssetType, "The value is not valid.");
				}
			}

			if (assetTypeCustomNotificationMap.IsNew && assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "AssetCustomNotification");
			}

			if (assetTypeCustomNotificationMap.LoadSpan.AssetCustomNotification.State == LoadSpanState.Dirty)
			{
				if (assetTypeCustomNotificationMap.AssetCustomNotification == null)
				{
					throw new ArgumentNullException("assetTypeCustomNotificationMap.AssetCustomNotification", "The parameter cannot be null.");
				}
				
				if (assetTypeCustomNotificationMap.AssetCustomNotification.IsNew)
				{
					throw new ArgumentOutOfRangeException("assetTypeCustomNotificationMap.AssetCustomNotification", assetTypeCustomNotificationMap.AssetCustomNotification, "The value is not valid.");
				}
			}

			// All checks run before the provider is opened, so a failed check writes nothing.
			// IsNew picks Insert or Update.
			using (AssetTypeCustomNotificationMapProvider assetTypeCustomNotificationMapProvider = new AssetTypeCustomNotificationMapProvider())
			{
				if (assetTypeCustomNotificationMap.IsNew) 
				{
					assetTypeCustomNotificationMapProvider.Insert(assetTypeCustomNotificationMap);
				}
				else 
				{
					assetTypeCustomNotificationMapProvider.Update(assetTypeCustomNotificationMap);
				}
			}

			// Runs after the provider is disposed, and only when the write returned without
			// throwing.
			UpdateDirtyLoadSpanStatuses(assetTypeCustomNotificationMap.LoadSpan);		
		}
		
		/// <summary>
		/// Delete does not look at the load span or IsNew; the whole entity goes to the provider.
		/// </summary>
		public static void Delete(AssetTypeCustomNotificationMap assetTypeCustomNotificationMap)
		{		
			ValidateEntity(assetTypeCustomNotificationMap, "assetTypeCustomNotificationMap");

			using (AssetTypeCustomNotificationMapProvider assetTypeCustomNotificationMapProvider = new AssetTypeCustomNotificationMapProvider())
			{
				assetTypeCustomNotificationMapProvider.Delete(assetTypeCustomNotificationMap);
			}
		}

		#endregion Save and Delete Methods
	}
}
