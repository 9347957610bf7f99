using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Static entry points for correspondence history entries; the private constructor keeps the
  /// class from being instantiated. Each call opens its own provider and disposes it before
  /// returning.
  /// </summary>
  public class PurchaseCorrespondenceHistoryService : ServiceBase
  {
    /// <summary>
    /// Prevent invocations of the default constructor.
    /// </summary>
    private PurchaseCorrespondenceHistoryService ()
    {
    }

    /// <summary>
    /// Retrieves an instance of <see cref="PurchaseCorrespondenceHistory"/> from the data store according to the specified 
    /// identifier. The properties that are loaded are controlled by the <see cref="PurchaseCorrespondenceHistoryLoadSpan"/> 
    /// parameter. Subsequent interactions with the <see cref="PurchaseCorrespondenceHistory"/> class may invoke requests for 
    /// further loading as necessary.
    /// </summary>    
    /// <param name="identifier">The identifier that makes <see cref="PurchaseCorrespondenceHistory"/> entries unique.</param>
    /// <param name="loadSpan">Specifies the properties that are to be loaded.</param>
    /// <returns>An instance of <see cref="PurchaseCorrespondenceHistory"/> that reflects the state of the entry in the data store.</returns>
    public static PurchaseCorrespondenceHistory Get (int identifier, PurchaseCorrespondenceHistoryLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      PurchaseCorrespondenceHistory purchaseCorrespondenceHistory = null;

      // Create a new provider and attempt to fetch the data
      using (PurchaseCorrespondenceHistoryProvider provider = new PurchaseCorrespondenceHistoryProvider())
      {
        purchaseCorrespondenceHistory = provider.Get(identifier, loadSpan);
      }

      // If the load span has request the loading of user names
      if (purchaseCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !purchaseCorrespondenceHistory.Owner.IsNew &&
         purchaseCorrespondenceHistory.LoadSpan.Owner.LoadProperties)
      {
        // The owner is filled only when its span was loaded, it is not new and its properties were
        // requested; otherwise it is returned as the provider built it.
        SupportRepresentativeService.Fill(purchaseCorrespondenceHistory.Owner);
      }

      return purchaseCorrespondenceHistory;
    }

    /// <summary>
    /// Fills the specified <see cref="PurchaseCorrespondenceHistory"/> according to the state of its <see cref="LoadSpan"/>.
    /// </summary>
    /// <param name="purchaseCorrespondenceHistory">The <see cref="PurchaseCorrespondenceHistory"/> to fill.</param>
    internal static void Fill (PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
    {
      ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

      // When LoadProperties is false no provider is opened and the entity is left unchanged.
      if (purchaseCorrespondenceHistory.LoadSpan.LoadProperties)
      {
        // Create a new provider and attempt to fetch the data
        using (PurchaseCorrespondenceHistoryProvider provider = new PurchaseCorrespondenceHistoryProvider())
        {
          provider.Fill(purchaseCorrespondenceHistory);
        }
      }
    }

    /// <summary>
    /// Saves changes for the specified <see cref="PurchaseCorrespondenceHistory"/> to the data store.
    /// </summary>
    /// <param name="purchaseCorrespondenceHistory">The <see cref="PurchaseCorrespondenceHistory"/> to save.</param>
    public static void Save (PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
    {
      // Unlike Fill and Delete, validation here passes false; the entity may be new, as the Insert
      // branch below shows.
      ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory", false);

      // No need to save if the load span isn't dirty
      if (!purchaseCorrespondenceHistory.LoadSpan.IsDirty)
      {
        // A new entity with no assigned fields also stops here: nothing is inserted and no
        // required-field error is raised.
        return;
      }

      // The CreatedDate property is required and cannot be null
      if (purchaseCorrespondenceHistory.IsNew && purchaseCorrespondenceHistory.LoadSpan.CreatedDate.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // Required fields are enforced only for new entities. On an existing entity an unassigned
        // field is left as stored and skips the value check below.
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCorrespondenceHistory.CreatedDate");
      }

      // The CreatedDate property must be assigned a value
      if (purchaseCorrespondenceHistory.LoadSpan.CreatedDate.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // default(DateTime) equals DateTime.MinValue, so a date that was assigned but never really
        // set is refused, as is the MaxValue end.
        if ((purchaseCorrespondenceHistory.CreatedDate == DateTime.MinValue) || (purchaseCorrespondenceHistory.CreatedDate == DateTime.MaxValue))
        {
          throw new ArgumentOutOfRangeException("purchaseCorrespondenceHistory.CreatedDate", purchaseCorrespondenceHistory.CreatedDate, "The value is not valid.");
        }
      }

      // The Entry property is required and cannot be null
      if (purchaseCorrespondenceHistory.IsNew && purchaseCorrespondenceHistory.LoadSpan.Entry.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCorrespondenceHistory.Entry");
      }

      // The Entry property must be assigned a value
      if (purchaseCorrespondenceHistory.LoadSpan.Entry.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // Null and empty are refused with different exception types; a string of only spaces
        // passes.
        if (purchaseCorrespondenceHistory.Entry == null)
        {
          throw new ArgumentNullException("purchaseCorrespondenceHistory.Entry", "The parameter cannot be null.");
        }
        else if (purchaseCorrespondenceHistory.Entry == String.Empty)
        {
          throw new ArgumentOutOfRangeException("purchaseCorrespondenceHistory.Entry", purchaseCorrespondenceHistory.Entry, "The value is not valid.");
        }
      }

      // The PurchaseNumber property is required and cannot be null
      if (purchaseCorrespondenceHistory.IsNew && purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCorrespondenceHistory.PurchaseNumber");
      }

      // The PurchaseNumber property must be assigned a value
      if (purchaseCorrespondenceHistory.LoadSpan.PurchaseNumber.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        if (purchaseCorrespondenceHistory.PurchaseNumber == null)
        {
          throw new ArgumentNullException("purchaseCorrespondenceHistory.PurchaseNumber", "The parameter cannot be null.");
        }
        else if (purchaseCorrespondenceHistory.PurchaseNumber == String.Empty)
        {
          throw new ArgumentOutOfRangeException("purchaseCorrespondenceHistory.PurchaseNumber", purchaseCorrespondenceHistory.PurchaseNumber, "The value is not valid.");
        }
      }

      // All checks finish before a provider is opened, so a rejected entity causes no write. IsNew
      // alone picks Insert or Update.
      using (PurchaseCorrespondenceHistoryProvider provider = new PurchaseCorrespondenceHistoryProvider())
      {
        if (purchaseCorrespondenceHistory.IsNew)
        {
          provider.Insert(purchaseCorrespondenceHistory);
        }
        else
        {
          provider.Update(purchaseCorrespondenceHistory);
        }
      }

      // Runs only after Insert or Update returns. If the provider throws, the statuses stay dirty,
      // so a later Save sends the same fields again.
      UpdateDirtyLoadSpanStatuses(purchaseCorrespondenceHistory.LoadSpan);
    }

    /// <summary>
    /// Deletes the specified <see cref="PurchaseCorrespondenceHistory"/> from the data source.
    /// </summary>
    /// <param name="purchaseCorrespondenceHistory">The <see cref="PurchaseCorrespondenceHistory"/> to delete.</param>
    public static void Delete (PurchaseCorrespondenceHistory purchaseCorrespondenceHistory)
    {
      ValidateEntity(purchaseCorrespondenceHistory, "purchaseCorrespondenceHistory");

      using (PurchaseCorrespondenceHistoryProvider provider = new PurchaseCorrespondenceHistoryProvider())
      {
        provider.Delete(purchaseCorrespondenceHistory);
      }
    }
  }
}
