namespace Fenvolia.cSupport.Services
{
	using System;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	using Fenvolia.Exceptions;

	/// <summary>
	/// Provides a mechanism for working with the HeadlineEntryAuditHistory object.
	/// </summary>
	public class HeadlineEntryAuditHistoryService : ServiceBase
	{	
		/// <summary>
		/// Prevents a new instance of the <see cref="HeadlineEntryAuditHistoryService"/> class from being created.
		/// </summary>
		private HeadlineEntryAuditHistoryService() {}

		#region Service Methods

		/// <summary>
		/// Gets the specified instance of a audit by its primary key identifier.
		/// </summary>
		/// <param name="identifier">The primary key identifier of the audit to get.</param>
		/// <param name="loadSpan">The strategy to use for loading the audit.</param>
		/// <remarks>
		/// The performance of this method can be tuned by passing in load span objects that
		/// load only those properties that are actually needed during execution.
		/// </remarks>
		/// <exception cref="ArgumentOutOfRangeException">The identifier is equal to or less than zero.</exception>
		/// <exception cref="ArgumentNullException">The load span parameter is a null reference.</exception>
		/// <returns>An initialized instance of the audit class.</returns>
		public static HeadlineEntryAuditHistory Get(int identifier, HeadlineEntryAuditHistoryLoadSpan loadSpan)
		{ 
			// validate parameters
			ValidateIdentifier(identifier);
			// Both checks run before a provider is opened, so a bad identifier or a null load span
			// never reaches the data layer.
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			HeadlineEntryAuditHistory headlineEntryAuditHistory = null;
			// The provider is disposed before the related entities are filled; each related
			// service opens its own provider.
			using(HeadlineEntryAuditHistoryProvider provider = new HeadlineEntryAuditHistoryProvider())
			{
				// load the headlineentryaudit
				headlineEntryAuditHistory = provider.Get(identifier, loadSpan);
			}

			// load owner
			if ((headlineEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded) && (!headlineEntryAuditHistory.Owner.IsNew) && (headlineEntryAuditHistory.LoadSpan.Owner.LoadProperties))
			{
				// The owner is filled only when the span loaded it, it refers to an existing
				// record, and the span asks for its properties. A new owner has nothing stored to
				// fill.
				SupportRepresentativeService.Fill(headlineEntryAuditHistory.Owner);
			}

			// load headlineEntry
			if ((headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State == LoadSpanState.Loaded) && (!headlineEntryAuditHistory.HeadlineEntry.IsNew) && (headlineEntryAuditHistory.LoadSpan.HeadlineEntry.LoadProperties))
			{
				// The headline entry follows the same three conditions as the owner.
				HeadlineService.Fill(headlineEntryAuditHistory.HeadlineEntry);
			}
			
			return headlineEntryAuditHistory;
		}

		/// <summary>
		/// Fills the specified instance of an audit.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The entity to fill.</param>
		/// <exception cref="ArgumentNullException">The headline entry parameter is a null reference.</exception>
		internal static void Fill(HeadlineEntryAuditHistory headlineEntryAuditHistory)
		{
			// validate the parameters
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");
			
			// do not proceed if we are not directed to load properties
			if (headlineEntryAuditHistory.LoadSpan.LoadProperties)
			{
				// When the span does not ask for properties, the entity is returned untouched and
				// no provider is opened.
				using (HeadlineEntryAuditHistoryProvider provider = new HeadlineEntryAuditHistoryProvider())
				{
					// load the headline entry audit
					provider.Fill(headlineEntryAuditHistory);
				}
			}
		}

		/// <summary>
		/// Saves the specified headline entry audit to the database.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The entity to save.</param>
		/// <exception cref="ArgumentException">A required value is missing; the 
		/// primary key provided does not match the foreign key.</exception>
		/// <exception cref="ArgumentOutOfRangeException">A parameter value is invalid.</exception>
		/// <exception cref="ArgumentNullException">The headline entry audit parameter is a null reference.</exception>
		public static void Save(HeadlineEntryAuditHistory headlineEntryAuditHistory)
		{
			// validate the parameters
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory", false);

			// if there are no dirty properties, then do not save the entity
			if (!headlineEntryAuditHistory.LoadSpan.IsDirty)
				return;

			/*************************************************
			 * BEGIN entity-specific validation
			 *************************************************/
			// validate CreatedDate
			if (headlineEntryAuditHistory.IsNew && headlineEntryAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				// A new audit must have CreatedDate assigned in this session. A value that was
				// only loaded or left at its default does not count.
				throw new ArgumentException("The field is required and must be assigned a value.", "headlineEntryAuditHistory.CreatedDate");
			}

			// On an existing audit, CreatedDate is checked only when it was changed; stored values
			// are not checked again.
			if (headlineEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// The default of a DateTime equals MinValue, so assigning an uninitialized date
				// fails here just like an explicit extreme.
				if (headlineEntryAuditHistory.CreatedDate == DateTime.MinValue || headlineEntryAuditHistory.CreatedDate == DateTime.MaxValue)
				{
					throw new ArgumentOutOfRangeException("headlineEntryAuditHistory.CreatedDate", headlineEntryAuditHistory.CreatedDate, "The value is not valid.");
				}
			}

			// validate Entry
			if (headlineEntryAuditHistory.IsNew && headlineEntryAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				// Like CreatedDate, Entry must be assigned on a new audit.
				throw new ArgumentException("The field is required and must be assigned a value.", "headlineEntryAuditHistory.Entry");
			}

			if (headlineEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				// Null and empty give different exception types; a whitespace-only entry passes
				// both checks.
				if (headlineEntryAuditHistory.Entry == null)
				{
					throw new ArgumentNullException("headlineEntryAuditHistory.Entry", "The parameter cannot be null.");
				}

				if (headlineEntryAuditHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("headlineEntryAuditHistory.Entry", headlineEntryAuditHistory.Entry, "The value is not valid.");
				}
			}

			// validate HeadlineEntry
			if (headlineEntryAuditHistory.IsNew && headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "HeadlineEntry");
			}

			if (headlineEntryAuditHistory.LoadSpan.HeadlineEntry.State == LoadSpanState.Dirty)
			{
				if (headlineEntryAuditHistory.HeadlineEntry == null)
				{
					throw new ArgumentNullException("headlineEntryAuditHistory.HeadlineEntry", "The parameter cannot be null.");
				}

				// The referenced headline entry must already exist, because saving the audit does
				// not save it. An unsaved entry is rejected rather than inserted.
				if (headlineEntryAuditHistory.HeadlineEntry.IsNew)
				{
					throw new ArgumentOutOfRangeException("headlineEntryAuditHistory.HeadlineEntry", headlineEntryAuditHistory.HeadlineEntry, "The value is not valid.");
				}
			}

			/*************************************************
			 * END entity-specific validation
			 *************************************************/
		
			using (HeadlineEntryAuditHistoryProvider provider = new HeadlineEntryAuditHistoryProvider())
			{
				// determine if this is a new entity or not
				if (headlineEntryAuditHistory.IsNew)
				{
					// insert the headline entry audit
					provider.Insert(headlineEntryAuditHistory);
				}
				else
				{ 
					// update the headline entry audit
					provider.Update(headlineEntryAuditHistory);
				}
			}

			// update the dirty property load span statuses
			UpdateDirtyLoadSpanStatuses(headlineEntryAuditHistory.LoadSpan);
		}

		/// <summary>
		/// Deletes the specified headline entry audit from the database.
		/// </summary>
		/// <param name="headlineEntryAuditHistory">The headline entry audit to delete.</param>
		/// <exception cref="ArgumentOutOfRangeException">The headline entry audit identifier is less than zero.</exception>
		/// <exception cref="ArgumentNullException">The headline entry audit parameter is a null reference.</exception>
		public static void Delete(HeadlineEntryAuditHistory headlineEntryAuditHistory)
		{
			// validate the parameters
			ValidateEntity(headlineEntryAuditHistory, "headlineEntryAuditHistory");

			// Delete does not check dirty state; only the entity validation guards it.
			using (HeadlineEntryAuditHistoryProvider provider = new HeadlineEntryAuditHistoryProvider())
			{
				// delete the headline entry audit
				provider.Delete(headlineEntryAuditHistory);
			}
		}

		#endregion
	}
}
