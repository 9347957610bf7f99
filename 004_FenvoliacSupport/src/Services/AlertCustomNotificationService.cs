using System;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Services
{
  /// <summary>Class used for managing the <see cref="AlertCustomNotification"/> object.</summary>
	public class AlertCustomNotificationService : ServiceBase
	{
		/// <summary>This class provides static methods only.</summary>
		private AlertCustomNotificationService()
		{
		}

    /// <summary>
    /// This method is used to select the row that correspond to the specified <paramref name="identifier"/> and 
    /// <paramref name="loadSpan"/> and then transforms the result into a <see cref="AlertCustomNotification"/> object.
    /// </summary>
    /// <param name="identifier">The alert custom notification unique identifier, which refers to a record in the <c>AlertCustomNotification</c> table.</param>
    /// <param name="loadSpan">The <see cref="AlertCustomNotification"/> properties span used to determine what properties are loaded.</param>
    /// <returns>The <see cref="AlertCustomNotification"/> object associated with the record.</returns>	
    /// <exception cref="ApplicationException">Thrown if <paramref name="loadSpan"/> is <c>null</c>.</exception> 
    /// <exception cref="ArgumentOutOfRangeException">Thrown if <paramref name="identifier"/> is not a positive number greater than zero.</exception>
    public static AlertCustomNotification Get(int identifier, AlertCustomNotificationLoadSpan loadSpan)
    {
      // Both checks run before a provider is created, so an invalid identifier or a null span
      // never opens the data store.
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");
      AlertCustomNotification obj = null;
      
      // Get the alert custom notification using the provider.
      using (AlertCustomNotificationProvider p = new AlertCustomNotificationProvider())
        obj = p.Get(identifier, loadSpan);
     
      // The result is whatever the provider returned; no related entities are filled here, unlike
      // AlertService.Get.
      return obj;
    }

    /// <summary>
    /// Called by AlertService.Get for an alert's email and pager notifications; the entity is
    /// reloaded only when its load span asks for properties.
    /// </summary>
    internal static void Fill(AlertCustomNotification alertCustomNotification)
		{
			ValidateEntity(alertCustomNotification, "alertCustomNotification");

      if (alertCustomNotification.LoadSpan.LoadProperties)
      {
        // Fill the alert custom notification using the provider.
			  using (AlertCustomNotificationProvider p = new AlertCustomNotificationProvider())
          p.Fill(alertCustomNotification);
      }
		}

    /// <summary>
    /// This method is used to save the specified <paramref name="alertCustomNotification"/> to the persistent data store.
    /// </summary>
    /// <param name="alertCustomNotification">The <see cref="AlertCustomNotification"/> instance to be saved.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="alertCustomNotification"/> is <c>null</c>.</exception>
    /// <exception cref="ArgumentException">Thrown if a required field is not assigned a value.</exception>
    public static void Save(AlertCustomNotification alertCustomNotification)
		{
			ValidateEntity(alertCustomNotification, "alertCustomNotification", false);

      // A notification with no changed fields is not written, and its load span statuses are left
      // as they are.
      if (alertCustomNotification.LoadSpan.IsDirty == false) return;

      // A new record must have a Guid assigned; on update the Guid is checked only if it was
      // changed.
      if (alertCustomNotification.IsNew && alertCustomNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
        throw new ArgumentException("The field is required and must be assigned a value.", "alertCustomNotification.Guid");

      // The empty Guid is refused whether the record is new or existing.
      if (alertCustomNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
        if (alertCustomNotification.Guid == Guid.Empty)
          throw new ArgumentOutOfRangeException("alertCustomNotification.Guid", alertCustomNotification.Guid, "The value is not valid.");
        
      //Save the alert custom notification using the provider.
      using (AlertCustomNotificationProvider p = new AlertCustomNotificationProvider())
        if (alertCustomNotification.IsNew)
          p.Insert(alertCustomNotification);
        else
          p.Update(alertCustomNotification);

      // Reached only after Insert or Update returned without throwing, so a failed save leaves the
      // fields dirty and the call can be repeated.
      UpdateDirtyLoadSpanStatuses(alertCustomNotification.LoadSpan);
		}

    /// <summary>
    /// This method is used to delete the row/record identified by the <paramref name="alertCustomNotification"/> from
    /// the persistent data store.
    /// </summary>
    /// <param name="alertCustomNotification">The <see cref="AlertCustomNotification"/> instance to be deleted.</param>
    /// <exception cref="ApplicationException">Thrown if <paramref name="alertCustomNotification"/> is <c>null</c>.</exception> 
    public static void Delete(AlertCustomNotification alertCustomNotification)
		{
			ValidateEntity(alertCustomNotification, "alertCustomNotification");

			// Deletes the alert custom notification using the provider.
      using (AlertCustomNotificationProvider p = new AlertCustomNotificationProvider())
        p.Delete(alertCustomNotification);
		}
	}
}
