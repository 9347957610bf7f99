/*
 * Handles software licenses. Get and Fill read a license through the provider and may also load
 * its software titles collection. Save checks the dirty fields, tests for a duplicate Name, writes
 * the license and any changed titles, and records an audit history entry, all inside one
 * TransactionManager transaction. SaveSoftwareTitles is called only from Save, inside that
 * transaction, to make the stored titles match the in-memory collection. Delete hands the license
 * straight to the provider.
 */
using System;

using Fenvolia;
using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Provides services related to Software License entities.
	/// </summary>
	public class SoftwareLicenseService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// The private constructor means the class is used only through its static members.
		/// </summary>
		private SoftwareLicenseService()
		{
		}

		#endregion

		#region Retrieval

		/// <summary>
		/// Gets a software license with the specified identifier and prefetches
	/// related entities based on the specified load span.
		/// </summary>
		/// <param name="identifier">The identifier of the software license to retrieve.</param>
		/// <param name="loadSpan">The load span object that determines which related entities to prefetch.</param>
		/// <returns>A software license object with the prefetched properties as defined in the specified load span object.</returns>
		public static SoftwareLicense Get(System.Int32 identifier, SoftwareLicenseLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			SoftwareLicense softwareLicense = null;
			// The provider is disposed as soon as the single Get call returns.
			using(SoftwareLicenseProvider provider = new SoftwareLicenseProvider())
				softwareLicense = provider.Get(identifier, loadSpan);

			#region Prefetch 1:M's

			// Get loads the titles whenever Load is set, even if the collection state is Dirty;
			// Fill also checks that state.
			if(softwareLicense.LoadSpan.SoftwareTitles.Load)
			{
				// The collection is fetched by parent license with the span's SoftwareTitles
				// sub-span and assigned between SetLoadingStatus(true) and
				// SetLoadingStatus(false).
				softwareLicense.SetLoadingStatus(true);
				softwareLicense.SoftwareTitles = SoftwareTitleCollectionService.Get(softwareLicense, softwareLicense.LoadSpan.SoftwareTitles);
				softwareLicense.SetLoadingStatus(false);
			}
			#endregion

			return softwareLicense;
		}

		/// <summary>
		/// Fills the specified software license and prefetches properties based on the software license's load span.
		/// </summary>
		/// <param name="softwareLicense">The software license object to fill.</param>
		internal static void Fill(SoftwareLicense softwareLicense)
		{
			ValidateEntity(softwareLicense, "softwareLicense");

			if(softwareLicense.LoadSpan.LoadProperties)
			{
				using(SoftwareLicenseProvider provider = new SoftwareLicenseProvider())
					provider.Fill(softwareLicense);
			}

			#region Prefetch 1:M's

			// A Dirty collection is not reloaded, so titles edited in memory are not replaced by
			// the stored rows.
			if(softwareLicense.LoadSpan.SoftwareTitles.Load && softwareLicense.LoadSpan.SoftwareTitles.State != LoadSpanState.Dirty)
			{
				softwareLicense.SetLoadingStatus(true);
				softwareLicense.SoftwareTitles = SoftwareTitleCollectionService.Get(softwareLicense, softwareLicense.LoadSpan.SoftwareTitles);
				softwareLicense.SetLoadingStatus(false);
			}

			#endregion
		}

		#endregion

		#region Persistence

		/// <summary>
		/// Saves a software license.
		/// </summary>
		/// <param name="softwareLicense">The software license to save.</param>
		public static void Save(SoftwareLicense softwareLicense)
		{
			ValidateEntity(softwareLicense, "softwareLicense", false);
			// When nothing is dirty, Save returns before validation, the audit entry and the
			// transaction.
			if(!softwareLicense.LoadSpan.IsDirty) return;

			// The flag means "run the duplicate lookup", not that a duplicate exists. It starts
			// true for a new license and becomes true when Name is dirty. For example, an existing
			// license with only Quantity changed leaves it false, and no lookup runs.
			bool duplicateFound = softwareLicense.IsNew;
			SoftwareLicense duplicate = null;

			#region Validation

			// Validate the required field Name before saving
			if(softwareLicense.IsNew && softwareLicense.LoadSpan.Name.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareLicense.Name");

			if(softwareLicense.LoadSpan.Name.State == LoadSpanState.Dirty)
			{
				if(softwareLicense.Name == null)
					throw new ArgumentNullException("softwareLicense.Name",
						"The parameter cannot be null.");
				if(softwareLicense.Name == string.Empty)
					throw new ArgumentOutOfRangeException("softwareLicense.Name",
						softwareLicense.Name, "The value is not valid.");
			}

			if(softwareLicense.LoadSpan.Name.State == LoadSpanState.Dirty)
				duplicateFound = true;

			// Validate the required field Quantity before saving
			if(softwareLicense.IsNew && softwareLicense.LoadSpan.Quantity.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareLicense.Quantity");

			// Zero passes this check; only negative values are rejected, and only when the field
			// is dirty.
			if(softwareLicense.LoadSpan.AcualQuantity.State == LoadSpanState.Dirty)
			{
				if(softwareLicense.AcualQuantity < 0)
					throw new ArgumentOutOfRangeException("softwareLicense.AcualQuantity",
						softwareLicense.AcualQuantity, "The value is not valid.");
			}

			if(softwareLicense.LoadSpan.LastEvaluationDate.State == LoadSpanState.Dirty)
			{
				if(softwareLicense.LastEvaluationDate == DateTime.MinValue || softwareLicense.LastEvaluationDate == DateTime.MaxValue)
					throw new ArgumentOutOfRangeException("softwareLicense.LastEvaluationDate",
						softwareLicense.LastEvaluationDate, "The value is not valid.");
			}

			// Validate the required field NotificationEnabled before saving
			if(softwareLicense.IsNew && softwareLicense.LoadSpan.NotificationEnabled.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"softwareLicense.NotificationEnabled");

			// For a new license, Condition must be assigned; a dirty Condition of -1 is rejected
			// below.
			if(softwareLicense.IsNew && softwareLicense.LoadSpan.Condition.State != LoadSpanState.Dirty)
				throw new ArgumentException("The field is required and must be assigned a value.",
					"Condition");

			if(softwareLicense.LoadSpan.Condition.State == LoadSpanState.Dirty)
			{
				if(softwareLicense.Condition == -1)
					throw new ArgumentOutOfRangeException("softwareLicense.Condition",
						softwareLicense.Condition, "The value is not valid.");
			}

			#endregion

			// The history entry is built before the transaction opens, with identifier 0.
			SoftwareLicenseAuditHistory history = new SoftwareLicenseAuditHistory(0,
				new SoftwareLicenseAuditHistoryLoadSpan(true));

			history.CreatedDate = DateTime.Now;
			// An empty audit string means no history row is saved (see the check before
			// SoftwareLicenseAuditHistoryService.Save).
			history.Entry = AuditService.Audit(softwareLicense);

            // Only DisplayName is requested for the owner.
            SupportRepresentativeLoadSpan srRepLoadSpan = new SupportRepresentativeLoadSpan(false);
            srRepLoadSpan.DisplayName.Load = true;
		    // If looking up the current representative throws, the owner falls back to a default
		    // SupportRepresentative and the save still goes ahead.
		    try
		    {
                history.Owner = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier, srRepLoadSpan);
		    }
		    catch (Exception)
		    {
                history.Owner = new SupportRepresentative();
            }
		    	

			// Everything up to Commit shares this transaction: the duplicate check, the license
			// insert or update, the title changes and the history row.
			TransactionManager.BeginTransaction();
			try
			{
                using (SoftwareLicenseProvider provider = new SoftwareLicenseProvider())
                {
                    if (duplicateFound)
                    {
                        // Name.Load is set on the license's own span before GetDuplicateEntity is
                        // called, and the lookup itself gets an empty span.
                        softwareLicense.LoadSpan.Name.Load = true;
                        SoftwareLicenseLoadSpan dupLs = new SoftwareLicenseLoadSpan(false);
                        duplicate = provider.GetDuplicateEntity(softwareLicense, dupLs);
                    }

                    // When a duplicate is found, the exception carries the Name in its parameters.
                    // The catch block rolls it back without passing the exception.
                    if (duplicate != null)
                    {
                        DuplicateEntryException ex = new DuplicateEntryException("Duplicate entry found.");
                        ex.Parameters.Add("Name", softwareLicense.Name.ToString());
                        throw ex;
                    }

                    if (softwareLicense.IsNew) provider.Insert(softwareLicense);
                    else provider.Update(softwareLicense);
                }

                #region Save the 1:M's

                // Titles are saved after the license write, so they are linked using the license
                // identifier as it stands after Insert or Update.
                if (softwareLicense.LoadSpan.SoftwareTitles.State == LoadSpanState.Dirty)
                    SaveSoftwareTitles(softwareLicense);
                #endregion

                if (history.Entry != string.Empty)
                {
                    // The history is linked by identifier alone. This sets its SoftwareLicense
                    // field, which the history service requires for a new entry.
                    history.SoftwareLicense = new SoftwareLicense(softwareLicense.Identifier);
                    SoftwareLicenseAuditHistoryService.Save(history);
                }
				
                TransactionManager.ActiveTransaction.Commit();
			}
			catch(Exception ex)
			{
				// Rollback happens only while a transaction is active. The original exception is
				// always rethrown.
				if(TransactionManager.InTransaction)
				{
					if(ex is DuplicateEntryException) TransactionManager.ActiveTransaction.Rollback();
					else TransactionManager.ActiveTransaction.Rollback(ex);
				}

				throw;
			}

			// This is skipped when an exception is thrown, so a failed save leaves the load span
			// statuses unchanged.
			UpdateDirtyLoadSpanStatuses(softwareLicense.LoadSpan);
		}

		/// <summary>
		/// Makes the stored titles match the in-memory collection, using Contains for comparison.
		/// For example, stored {A, B} and memory {B, C} deletes A, saves C, and leaves B untouched.
		/// </summary>
		private static void SaveSoftwareTitles(SoftwareLicense softwareLicense)
		{
			#region Save

			SoftwareTitleCollection existingItems = SoftwareTitleCollectionService.Get(softwareLicense, new SoftwareTitleLoadSpan(false));
			SoftwareTitleCollection removedItems = new SoftwareTitleCollection();

			foreach(SoftwareTitle item in existingItems)
			{
				if(!softwareLicense.SoftwareTitles.Contains(item))
					removedItems.Add(item);
			}

			// Deleted items are also dropped from existingItems, so the next loop compares only
			// against the titles that remain.
			foreach(SoftwareTitle item in removedItems)
			{
				SoftwareTitleService.Delete(item);
				existingItems.Remove(item);
			}

			foreach(SoftwareTitle item in softwareLicense.SoftwareTitles)
			{
				if(!existingItems.Contains(item))
				{
					// A new SoftwareTitle is saved with the item's identifier, the parent license
					// set by identifier, and the item's Title, Publisher and Version copied
					// across.
					SoftwareTitleService.Save(new SoftwareTitle(item.Identifier)
					{
						License = new SoftwareLicense(softwareLicense.Identifier),
						Title = item.Title,
						Publisher = item.Publisher,
						Version = item.Version
					});
				}
			}

			// The collection is reloaded so it reflects what is now stored.
			softwareLicense.SoftwareTitles = SoftwareTitleCollectionService.Get(softwareLicense, softwareLicense.LoadSpan.SoftwareTitles);

			#endregion
		}

		/// <summary>
		/// Deletes a software license.
		/// </summary>
		/// <param name="softwareLicense">The software license to delete.</param>
		public static void Delete(SoftwareLicense softwareLicense)
		{
			// Validate the softwareLicense object before deleting
			ValidateEntity(softwareLicense, "softwareLicense");

			// Delete uses no transaction and writes no audit entry, unlike Save.
			using(SoftwareLicenseProvider provider = new SoftwareLicenseProvider())
				provider.Delete(softwareLicense);
		}

		#endregion
	}
}
