/*
 * Reads, fills, saves and deletes approval history entries through ChangeApprovalHistoryProvider,
 * with a provider opened and disposed for each call. Get fills the entry's Owner through
 * SupportRepresentativeService. Save requires CreatedDate and Entry on new entries and rejects
 * their invalid values, then inserts or updates and resets dirty states.
 */
using System;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeApprovalHistoryService : ServiceBase
	{
	// Constructors

		private ChangeApprovalHistoryService()
		{
		
		}

	// Public methods

		public static ChangeApprovalHistory Get(int identifier, ChangeApprovalHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeApprovalHistory changeApprovalHistory = null;
			using(ChangeApprovalHistoryProvider provider = new ChangeApprovalHistoryProvider())
			{
				changeApprovalHistory = provider.Get(identifier, loadSpan);
			}

			// The owner is filled only when the reference was loaded, refers to a stored
			// representative rather than a new one, and its span asks for properties.
			if(changeApprovalHistory.LoadSpan.Owner.State == LoadSpanState.Loaded)
			{
				if(changeApprovalHistory.Owner.IsNew == false)
				{
					if(changeApprovalHistory.LoadSpan.Owner.LoadProperties)
					{
						SupportRepresentativeService.Fill(changeApprovalHistory.Owner);
					}
				}
			}

			return changeApprovalHistory;
		}

		internal static void Fill(ChangeApprovalHistory changeApprovalHistory)
		{
			ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

			// With LoadProperties off, no provider is opened and the entity is left as it is.
			if(changeApprovalHistory.LoadSpan.LoadProperties == true)
			{
				using(ChangeApprovalHistoryProvider provider = new ChangeApprovalHistoryProvider())
				{
					provider.Fill(changeApprovalHistory);
				}
			}
		}

		public static void Save(ChangeApprovalHistory changeApprovalHistory)
		{
			ValidateEntity(changeApprovalHistory, "changeApprovalHistory", false);

			// An entity with nothing dirty is neither validated nor written.
			if(changeApprovalHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// For a new entry, a CreatedDate that was never assigned throws ArgumentException,
			// even though the DateTime property still holds some value.
			if((changeApprovalHistory.IsNew == true) && (changeApprovalHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeApprovalHistory.CreatedDate");
			}
			if(changeApprovalHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// Only the two DateTime extremes are rejected. A CreatedDate left at
				// DateTime.MinValue throws ArgumentOutOfRangeException, while any date in between
				// is accepted.
				if((changeApprovalHistory.CreatedDate == DateTime.MinValue) || (changeApprovalHistory.CreatedDate == DateTime.MaxValue))
				{
					throw new ArgumentOutOfRangeException("changeApprovalHistory.CreatedDate", changeApprovalHistory.CreatedDate, "The value is not valid.");
				}
			}
			if((changeApprovalHistory.IsNew == true) && (changeApprovalHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeApprovalHistory.Entry");
			}
			// Whenever Entry was changed it must be non-null and not exactly "", checked in that
			// order.
			if(changeApprovalHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if(changeApprovalHistory.Entry == null)
				{
					throw new ArgumentNullException("changeApprovalHistory.Entry", "The parameter cannot be null.");
				}
				else if(changeApprovalHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeApprovalHistory.Entry", changeApprovalHistory.Entry, "The value is not valid.");
				}
			}

			using(ChangeApprovalHistoryProvider changeApprovalHistoryProvider = new ChangeApprovalHistoryProvider())
			{
				// IsNew chooses between Insert and Update; no duplicate check is made for this
				// entity.
				if(changeApprovalHistory.IsNew == true)
				{
					changeApprovalHistoryProvider.Insert(changeApprovalHistory);
				}
				else
				{
					changeApprovalHistoryProvider.Update(changeApprovalHistory);
				}
			}

			// Reached only when the provider call did not throw; a failed write leaves the span
			// dirty.
			UpdateDirtyLoadSpanStatuses(changeApprovalHistory.LoadSpan);
		}

		public static void Delete(ChangeApprovalHistory changeApprovalHistory)
		{
			ValidateEntity(changeApprovalHistory, "changeApprovalHistory");

			using(ChangeApprovalHistoryProvider provider = new ChangeApprovalHistoryProvider())
			{
				provider.Delete(changeApprovalHistory);
			}
		}
	}
}
