using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
  /// <summary>
  /// Static entry points for customer work history entries; the private constructor blocks
  /// instantiation. Each call opens a provider and disposes it before returning.
  /// </summary>
  public class PurchaseCustomerWorkHistoryService : ServiceBase
  {
    /// <summary>
    /// Prevent invocations of the default constructor.
    /// </summary>
    private PurchaseCustomerWorkHistoryService ()
    {
    }

    #region Service Methods

    /// <summary>
    /// Retrieves an instance of <see cref="PurchaseCustomerWorkHistory"/> from the data store according to the specified 
    /// identifier. The properties that are loaded are controlled by the <see cref="PurchaseCustomerWorkHistoryLoadSpan"/>
    /// parameter. Subsequent interactions with the <see cref="PurchaseCustomerWorkHistory"/> class may invoke requests for 
    /// further loading as necessary.
    /// </summary>    
    /// <param name="identifier">The identifier that makes <see cref="PurchaseCustomerWorkHistory"/> entries unique.</param>
    /// <param name="loadSpan">Specifies the properties that are to be loaded.</param>
    /// <returns>An instance of <see cref="PurchaseCustomerWorkHistory"/>that reflects the state of the entry in the data store.</returns>
    public static PurchaseCustomerWorkHistory Get (int identifier, PurchaseCustomerWorkHistoryLoadSpan loadSpan)
    {
      ValidateIdentifier(identifier);
      ValidateLoadSpan(loadSpan, "loadSpan");

      PurchaseCustomerWorkHistory purchaseCustomerWorkHistory = null;

      // Create a new provider and attempt to fetch the data
      using (PurchaseCustomerWorkHistoryProvider provider = new PurchaseCustomerWorkHistoryProvider())
      {
        purchaseCustomerWorkHistory = provider.Get(identifier, loadSpan);
      }

      // If the load span has request the loading of user names
      if (purchaseCustomerWorkHistory.LoadSpan.Owner.State == LoadSpanState.Loaded && !purchaseCustomerWorkHistory.Owner.IsNew &&
         purchaseCustomerWorkHistory.LoadSpan.Owner.LoadProperties)
      {
        // Filled only when the owner span was loaded, the owner is not new and its properties were
        // requested.
        SupportRepresentativeService.Fill(purchaseCustomerWorkHistory.Owner);
      }

      return purchaseCustomerWorkHistory;
    }

    /// <summary>
    /// Unlike Get, neither the load span nor the purchase is checked here and the owner
    /// representative is never filled; the result is what the provider returns.
    /// </summary>
    public static PurchaseCustomerWorkHistory GetLatestEntry(PurchaseCustomerWorkHistoryLoadSpan loadSpan, Purchase purchase)
    {
      using (PurchaseCustomerWorkHistoryProvider provider = new PurchaseCustomerWorkHistoryProvider())
      {
        return provider.GetLatestEntry(loadSpan, purchase);
      }
    }

    /// <summary>
    /// Fills the specified <see cref="PurchaseCustomerWorkHistory"/> according to the state of its <see cref="LoadSpan"/>.
    /// </summary>
    /// <param name="purchaseCustomerWorkHistory">The <see cref="PurchaseCustomerWorkHistory"/> to fill.</param>
    internal static void Fill (PurchaseCustomerWorkHistory purchaseCustomerWorkHistory)
    {
      ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");

      if (purchaseCustomerWorkHistory.LoadSpan.LoadProperties)
      {
        // Create a new provider and attempt to fetch the data
        using (PurchaseCustomerWorkHistoryProvider provider = new PurchaseCustomerWorkHistoryProvider())
        {
          provider.Fill(purchaseCustomerWorkHistory);
        }
      }
    }

    /// <summary>
    /// Saves changes for the specified <see cref="PurchaseCustomerWorkHistory"/> to the data store.
    /// </summary>
    /// <param name="purchaseCustomerWorkHistory">The <see cref="PurchaseCustomerWorkHistory"/> to save.</param>
    public static void Save (PurchaseCustomerWorkHistory purchaseCustomerWorkHistory)
    {
      // Unlike Fill and Delete, validation here passes false; the entity may be new, as the Insert
      // branch below shows.
      ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory", false);

      // No need to save if the load span isn't dirty
      if (!purchaseCustomerWorkHistory.LoadSpan.IsDirty)
      {
        // A new entity with no assigned fields also stops here: nothing is inserted and no
        // required-field error is raised.
        return;
      }

      // The CreatedDate property is required and cannot be null
      if (purchaseCustomerWorkHistory.IsNew && purchaseCustomerWorkHistory.LoadSpan.CreatedDate.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // Required fields are enforced only for new entities. On an existing entity an unassigned
        // field is left as stored and skips the value check below.
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomerWorkHistory.CreatedDate");
      }

      // The CreatedDate property must be assigned a value
      if (purchaseCustomerWorkHistory.LoadSpan.CreatedDate.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // default(DateTime) equals DateTime.MinValue, so a date that was assigned but never really
        // set is refused, as is the MaxValue end.
        if ((purchaseCustomerWorkHistory.CreatedDate == DateTime.MinValue) || (purchaseCustomerWorkHistory.CreatedDate == DateTime.MaxValue))
        {
          throw new ArgumentOutOfRangeException("purchaseCustomerWorkHistory.CreatedDate", purchaseCustomerWorkHistory.CreatedDate, "The value is not valid.");
        }
      }

      // The Entry property is required and cannot be null
      if (purchaseCustomerWorkHistory.IsNew && purchaseCustomerWorkHistory.LoadSpan.Entry.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomerWorkHistory.Entry");
      }

      // The Entry property must be assigned a value
      if (purchaseCustomerWorkHistory.LoadSpan.Entry.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        // Null and empty are refused with different exception types; a string of only spaces
        // passes.
        if (purchaseCustomerWorkHistory.Entry == null)
        {
          throw new ArgumentNullException("purchaseCustomerWorkHistory.Entry", "The parameter cannot be null.");
        }
        else if (purchaseCustomerWorkHistory.Entry == String.Empty)
        {
          throw new ArgumentOutOfRangeException("purchaseCustomerWorkHistory.Entry", purchaseCustomerWorkHistory.Entry, "The value is not valid.");
        }
      }

      // The PurchaseNumber property is required and cannot be null
      if (purchaseCustomerWorkHistory.IsNew && purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.State != Entities.LoadSpans.LoadSpanState.Dirty)
      {
        throw new ArgumentException("The field is required and must be assigned a value.", "purchaseCustomerWorkHistory.PurchaseNumber");
      }

      // The PurchaseNumber property must be assigned a value
      if (purchaseCustomerWorkHistory.LoadSpan.PurchaseNumber.State == Entities.LoadSpans.LoadSpanState.Dirty)
      {
        if (purchaseCustomerWorkHistory.PurchaseNumber == null)
        {
          throw new ArgumentNullException("purchaseCustomerWorkHistory.PurchaseNumber", "The parameter cannot be null.");
        }
        else if (purchaseCustomerWorkHistory.PurchaseNumber == String.Empty)
        {
          throw new ArgumentOutOfRangeException("purchaseCustomerWorkHistory.PurchaseNumber", purchaseCustomerWorkHistory.PurchaseNumber, "The value is not valid.");
        }
      }

      // All checks finish before a provider is opened, so a rejected entity causes no write. IsNew
      // alone picks Insert or Update.
      using (PurchaseCustomerWorkHistoryProvider provider = new PurchaseCustomerWorkHistoryProvider())
      {
        if (purchaseCustomerWorkHistory.IsNew)
        {
          provider.Insert(purchaseCustomerWorkHistory);
        }
        else
        {
          provider.Update(purchaseCustomerWorkHistory);
        }
      }

      // Runs only after Insert or Update returns. If the provider throws, the statuses stay dirty,
      // so a later Save sends the same fields again.
      UpdateDirtyLoadSpanStatuses(purchaseCustomerWorkHistory.LoadSpan);
    }

    /// <summary>
    /// Deletes the specified <see cref="PurchaseCustomerWorkHistory"/> from the data source.
    /// </summary>
    /// <param name="purchaseCustomerWorkHistory">The <see cref="PurchaseCustomerWorkHistory"/> to delete.</param>
    public static void Delete (PurchaseCustomerWorkHistory purchaseCustomerWorkHistory)
    {
      ValidateEntity(purchaseCustomerWorkHistory, "purchaseCustomerWorkHistory");

      using (PurchaseCustomerWorkHistoryProvider provider = new PurchaseCustomerWorkHistoryProvider())
      {
        provider.Delete(purchaseCustomerWorkHistory);
      }
    }
    #endregion
  }
}
