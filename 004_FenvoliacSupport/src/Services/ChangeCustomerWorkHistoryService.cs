/*
 * Static, non-instantiable service for change customer work history entries that sits in front of
 * ChangeCustomerWorkHistoryProvider. Each operation first validates its arguments through
 * ServiceBase helpers, then opens a new provider in a using block, so the provider is disposed
 * when the call ends, even if it throws. Get can go on to fill the entry's owner through
 * SupportRepresentativeService. The two Save overloads run the same required-field and value
 * checks, choose Insert or Update from IsNew, and finish by passing the load span to
 * UpdateDirtyLoadSpanStatuses.
 */
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	/// <summary>
	/// Represents a service for work with <see cref="ChangeCustomerWorkHistory"/> entities.
	/// </summary>
	public class ChangeCustomerWorkHistoryService : ServiceBase
	{
		#region Constructors

		/// <summary>
		/// Prevents a default instance of the ChangeCustomerWorkHistoryService class from being created.
		/// </summary>
		private ChangeCustomerWorkHistoryService()
		{
		}

		#endregion

		#region Static methods

		/// <summary>
		/// Gets the identified work history entry.
		/// </summary>
		/// <param name="identifier">The entry identifier.</param>
		/// <param name="loadSpan">The load span indicating which properties to load.</param>
		/// <returns>The identified entry.</returns>
		public static ChangeCustomerWorkHistory Get(int identifier, ChangeCustomerWorkHistoryLoadSpan loadSpan)
		{
			// Both arguments are checked before any provider is created, so invalid input never
			// opens a provider.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeCustomerWorkHistory entry = null;

			using (var provider = new ChangeCustomerWorkHistoryProvider())
			{
				// The load span passed in decides which properties the provider loads for the
				// returned entry.
				entry = provider.Get(identifier, loadSpan);
			}

			// The owner is filled only when the load span reports it as Loaded and the owner is
			// not new.
			if (entry.LoadSpan.Owner.State == LoadSpanState.Loaded && !entry.Owner.IsNew)
			{
				// Properties are fetched only when the owner's span asks for them; otherwise the
				// owner is returned as the provider built it.
				if (entry.LoadSpan.Owner.LoadProperties)
				{
					SupportRepresentativeService.Fill(entry.Owner);
				}
			}

			return entry;
		}

		/// <summary>
		/// Fills the properties of the work history entry.
		/// </summary>
		/// <param name="changeCustomerWorkHistory">The entry to fill.</param>
		internal static void Fill(ChangeCustomerWorkHistory changeCustomerWorkHistory)
		{
			// Unlike Get, Fill is internal and skips any provider call unless the entry's load
			// span requests properties.
			ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

			if (changeCustomerWorkHistory.LoadSpan.LoadProperties)
			{
				using (var provider = new ChangeCustomerWorkHistoryProvider())
				{
					provider.Fill(changeCustomerWorkHistory);
				}
			}
		}

		/// <summary>
		/// Saves a work history entry.
		/// </summary>
		/// <param name="changeCustomerWorkHistory">The entry to save.</param>
		public static void Save(ChangeCustomerWorkHistory changeCustomerWorkHistory)
		{
			// The third argument is false here, unlike the call in Fill and Delete.
			ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory", false);

			// An entry with no dirty fields returns before any validation, so an unchanged entry
			// is never checked or written.
			if (changeCustomerWorkHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// A new entry must have CreatedDate, Entry and ChangeNumber all set, which here means
			// each span state is Dirty. An existing entry may leave them untouched.
			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.CreatedDate");
			}

			// Values are checked only for dirty fields, for new and existing entries alike. For
			// example, an existing entry with only Entry changed to "" fails below, while its
			// unchanged CreatedDate is not checked.
			if (changeCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// The two DateTime extremes are rejected; any other date passes.
				if (changeCustomerWorkHistory.CreatedDate == DateTime.MinValue || changeCustomerWorkHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.CreatedDate", changeCustomerWorkHistory.CreatedDate, "The value is not valid.");
				}
			}

			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.Entry");
			}

			// Null and empty are told apart, giving ArgumentNullException and
			// ArgumentOutOfRangeException respectively. A whitespace-only string passes.
			if (changeCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (changeCustomerWorkHistory.Entry == null)
				{
					throw new ArgumentNullException("changeCustomerWorkHistory.Entry", "The parameter cannot be null.");
				}

				if (changeCustomerWorkHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.Entry", changeCustomerWorkHistory.Entry, "The value is not valid.");
				}
			}

			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.ChangeNumber");
			}

			// ChangeNumber gets the same null and empty checks as Entry.
			if (changeCustomerWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
			{
				if (changeCustomerWorkHistory.ChangeNumber == null)
				{
					throw new ArgumentNullException("changeCustomerWorkHistory.ChangeNumber", "The parameter cannot be null.");
				}

				if (changeCustomerWorkHistory.ChangeNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.ChangeNumber", changeCustomerWorkHistory.ChangeNumber, "The value is not valid.");
				}
			}

			using (var provider = new ChangeCustomerWorkHistoryProvider())
			{
				// IsNew alone chooses between Insert and Update.
				if (changeCustomerWorkHistory.IsNew == true)
				{
					provider.Insert(changeCustomerWorkHistory);
				}
				else
				{
					provider.Update(changeCustomerWorkHistory);
				}
			}

			// This is reached only if Insert or Update returned without throwing, so a failed
			// write leaves the dirty states as they were.
			UpdateDirtyLoadSpanStatuses(changeCustomerWorkHistory.LoadSpan);
		}

		/// <summary>
		/// Saves a work history entry.
		/// </summary>
		/// <param name="changeCustomerWorkHistory">The entry to save.</param>
		/// <param name="isSystemCreated">An indicator for if this entry is system created</param>
		public static void Save(ChangeCustomerWorkHistory changeCustomerWorkHistory, bool isSystemCreated)
		{
			// This overload repeats every check of the single-argument Save. It differs only in
			// setting IsSystemCreated before the write.
			ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory", false);

			if (changeCustomerWorkHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.CreatedDate");
			}

			if (changeCustomerWorkHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				if (changeCustomerWorkHistory.CreatedDate == DateTime.MinValue || changeCustomerWorkHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.CreatedDate", changeCustomerWorkHistory.CreatedDate, "The value is not valid.");
				}
			}

			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.Entry");
			}

			if (changeCustomerWorkHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (changeCustomerWorkHistory.Entry == null)
				{
					throw new ArgumentNullException("changeCustomerWorkHistory.Entry", "The parameter cannot be null.");
				}

				if (changeCustomerWorkHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.Entry", changeCustomerWorkHistory.Entry, "The value is not valid.");
				}
			}

			if (changeCustomerWorkHistory.IsNew == true && changeCustomerWorkHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCustomerWorkHistory.ChangeNumber");
			}

			if (changeCustomerWorkHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
			{
				if (changeCustomerWorkHistory.ChangeNumber == null)
				{
					throw new ArgumentNullException("changeCustomerWorkHistory.ChangeNumber", "The parameter cannot be null.");
				}

				if (changeCustomerWorkHistory.ChangeNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCustomerWorkHistory.ChangeNumber", changeCustomerWorkHistory.ChangeNumber, "The value is not valid.");
				}
			}

			// The flag is assigned after all checks pass, so an entry that fails validation keeps
			// its previous IsSystemCreated value. A clean entry returns at the dirty check before
			// this line, so the flag is not set on it.
			changeCustomerWorkHistory.IsSystemCreated = isSystemCreated;

			using (var provider = new ChangeCustomerWorkHistoryProvider())
			{
				if (changeCustomerWorkHistory.IsNew == true)
				{
					provider.Insert(changeCustomerWorkHistory);
				}
				else
				{
					provider.Update(changeCustomerWorkHistory);
				}
			}

			// As in the other overload, dirty states are updated only after a successful Insert or
			// Update.
			UpdateDirtyLoadSpanStatuses(changeCustomerWorkHistory.LoadSpan);
		}

		/// <summary>
		/// Gets the change's latest work history entry
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="change">The change.</param>
		/// <returns>The latest entry</returns>
		public static ChangeCustomerWorkHistory GetLatestEntry(ChangeCustomerWorkHistoryLoadSpan loadSpan, Change change)
		{
			// No validation runs before the provider call here, so the load span and change go
			// straight to the provider.
			using (var provider = new ChangeCustomerWorkHistoryProvider())
			{
				// Returning from inside the using block still disposes the provider after
				// GetLatestEntry produces its result.
				return provider.GetLatestEntry(loadSpan, change);
			}
		}

		/// <summary>
		/// Deletes a work history entry.
		/// </summary>
		/// <param name="changeCustomerWorkHistory">The entry to delete.</param>
		public static void Delete(ChangeCustomerWorkHistory changeCustomerWorkHistory)
		{
			// The entity is validated with the same two-argument call used in Fill before the
			// provider deletes it.
			ValidateEntity(changeCustomerWorkHistory, "changeCustomerWorkHistory");

			using (var provider = new ChangeCustomerWorkHistoryProvider())
			{
				provider.Delete(changeCustomerWorkHistory);
			}
		}

		#endregion
	}
}
