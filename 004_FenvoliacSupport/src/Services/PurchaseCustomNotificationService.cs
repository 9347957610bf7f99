/*
 * Wraps PurchaseCustomNotificationProvider in static calls, each of which opens a fresh provider
 * in a using block, delegates to it and disposes it before returning. Get and
 * GetForEventTypeAndRecipient validate their load span and return whatever the provider yields.
 * Fill reaches the provider only when the load span asks for properties. Save returns early for
 * clean entities, enforces required fields on new ones, and then inserts or updates.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;


namespace Fenvolia.cSupport.Services
{
  public class PurchaseCustomNotificationService : ServiceBase
  {
    /// <summary>
    /// Prevent invocations of the default constructor.
    /// </summary>
    private PurchaseCustomNotificationService()
    {
    }

    /// <summary>
    /// The identifier and load span are both checked before any provider is created, so invalid
    /// input never reaches the data store.
    /// </summary>
    public static PurchaseCustomNotification Get(int identifier, PurchaseCustomNotificationLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      PurchaseCustomNotification PurchaseCustomNotification = null;

      // Create a new provider and attempt to fetch the data
      using (PurchaseCustomNotificationProvider provider = new PurchaseCustomNotificationProvider())
      {
        PurchaseCustomNotification = provider.Get(identifier, loadSpan);
      }

      return PurchaseCustomNotification;
    }

    internal static void Fill(PurchaseCustomNotification PurchaseCustomNotification)
    {
      ValidateEntity(PurchaseCustomNotification, "PurchaseCustomNotification");

      // When LoadProperties is false this method returns without touching the provider or the
      // entity.
      if (PurchaseCustomNotification.LoadSpan.LoadProperties)
      {
        // Create a new provider and attempt to fetch the data
        using (PurchaseCustomNotificationProvider provider = new PurchaseCustomNotificationProvider())
        {
          provider.Fill(PurchaseCustomNotification);
        }
      }
    }

    public static void Save(PurchaseCustomNotification PurchaseCustomNotification)
    {
      ValidateEntity(PurchaseCustomNotification, "PurchaseCustomNotification", false);

      // No need to save if the load span isn't dirty
      if (!PurchaseCustomNotification.LoadSpan.IsDirty)
      {
        return;
      }

      // The NotificationEvent property is required and cannot be null
      if (PurchaseCustomNotification.IsNew && PurchaseCustomNotification.LoadSpan.NotificationEvent.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // For a new entity, NotificationEvent and Recipients only need to be in the Dirty state;
        // their values are not checked for null or emptiness here.
        throw new ArgumentException("The field is required and must be assigned a value.", "NotificationEvent");
      }

      // The Recipients property is required and cannot be null
      if (PurchaseCustomNotification.IsNew && PurchaseCustomNotification.LoadSpan.Recipients.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        throw new ArgumentException("The field is required and must be assigned a value.", "Recipients");
      }

      using (PurchaseCustomNotificationProvider provider = new PurchaseCustomNotificationProvider())
      {
        // IsNew picks the provider call: Insert for an entity not yet stored, Update otherwise.
        if (PurchaseCustomNotification.IsNew)
        {
          provider.Insert(PurchaseCustomNotification);
        }
        else
        {
          provider.Update(PurchaseCustomNotification);
        }
      }

      // This runs only after Insert or Update returns, so if the provider throws, the span stays
      // dirty and a later Save sends the same changes again.
      UpdateDirtyLoadSpanStatuses(PurchaseCustomNotification.LoadSpan);
    }

    /// <summary>
    /// The entity is looked up by the pair of event type and recipient rather than by identifier;
    /// only the load span is validated before the lookup.
    /// </summary>
    public static PurchaseCustomNotification GetForEventTypeAndRecipient(PurchaseCustomNotificationLoadSpan loadSpan, PurchaseNotificationEvent eventType, IncidentNotificationRecipient recipient)
    {
      ValidateLoadSpan(loadSpan, "loadSpan");

      PurchaseCustomNotification customNotification = null;

      // Create a new provider and attempt to fetch the data
      using (PurchaseCustomNotificationProvider provider = new PurchaseCustomNotificationProvider())
      {
        customNotification = provider.GetForEventTypeAndRecipient(loadSpan, eventType, recipient);
      }

      return customNotification;
    }

    public static void Delete(PurchaseCustomNotification PurchaseCustomNotification)
    {
      ValidateEntity(PurchaseCustomNotification, "PurchaseCustomNotification");

      using (PurchaseCustomNotificationProvider provider = new PurchaseCustomNotificationProvider())
      {
        provider.Delete(PurchaseCustomNotification);
      }
    }
  }
}
