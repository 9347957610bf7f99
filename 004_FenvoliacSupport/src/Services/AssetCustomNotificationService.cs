using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="AssetCustomNotification"/> object.</summary>
	public class AssetCustomNotificationService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private AssetCustomNotificationService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="AssetCustomNotification"/> object.
    /// </summary>
    /// <param name="identifier">The asset custom notification unique identifier, which refers to a record in the <c>AssetCustomNotification</c> table.</param>
    /// <param name="loadSpan">The <see cref="AssetCustomNotification"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="AssetCustomNotification"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static AssetCustomNotification Get(int identifier, AssetCustomNotificationLoadSpan loadSpan)
    {
      // Both checks run before a provider is created, so an invalid identifier or a null span
      // never opens the data store.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      AssetCustomNotification obj = null;
      
      // Get the asset custom notification using the provider.
      using (AssetCustomNotificationProvider p = new AssetCustomNotificationProvider())
        obj = p.Get(identifier, loadSpan);
     
      // The result is whatever the provider returned; no related entities are filled here.
      return obj;
    }

    /// <summary>
    /// The entity is reloaded only when its load span asks for properties; otherwise the call does
    /// nothing after validation.
    /// </summary>
    internal static void Fill(AssetCustomNotification assetCustomNotification)
		{
			ValidateEntity(assetCustomNotification, "assetCustomNotification");

      if (assetCustomNotification.LoadSpan.LoadProperties)
      {
        // Fill the asset custom notification using the provider.
			  using (AssetCustomNotificationProvider p = new AssetCustomNotificationProvider())
          p.Fill(assetCustomNotification);
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="assetCustomNotification"/> to the persistent data store.
    /// </summary>
    /// <param name="assetCustomNotification">The <see cref="AssetCustomNotification"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetCustomNotification"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">Thrown if a required field is not assigned a value.</exception>
    public static void Save(AssetCustomNotification assetCustomNotification)
		{
			ValidateEntity(assetCustomNotification, "assetCustomNotification", false);

      // A notification with no changed fields is not written, and its load span statuses are left
      // as they are.
      if (assetCustomNotification.LoadSpan.IsDirty == false) return;

      // A new record must have a Guid assigned; on update the Guid is checked only if it was
      // changed.
      if (assetCustomNotification.IsNew && assetCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "assetCustomNotification.Guid");

      // The empty Guid is refused whether the record is new or existing.
      if (assetCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
        if (assetCustomNotification.Guid == Guid.Empty)
          throw new ArgumentOutOfRangeException("assetCustomNotification.Guid", assetCustomNotification.Guid, "The value is not valid.");
        
      //Save the asset custom notification using the provider.
      using (AssetCustomNotificationProvider p = new AssetCustomNotificationProvider())
        if (assetCustomNotification.IsNew)
          p.Insert(assetCustomNotification);
        else
          p.Update(assetCustomNotification);

      // Reached only after Insert or Update returned without throwing, so a failed save leaves the
      // fields dirty for a retry.
      UpdateDirtyLoadSpanStatuses(assetCustomNotification.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="assetCustomNotification"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="assetCustomNotification">The <see cref="AssetCustomNotification"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="assetCustomNotification"/> is <c>null</c>.</exception> 
    public static void Delete(AssetCustomNotification assetCustomNotification)
		{
			ValidateEntity(assetCustomNotification, "assetCustomNotification");

			// Deletes the asset custom notification using the provider.
      using (AssetCustomNotificationProvider p = new AssetCustomNotificationProvider())
        p.Delete(assetCustomNotification);
		}
	}
}
