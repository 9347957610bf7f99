/*
 * Reads, fills, saves and deletes change correspondence entries through
 * ChangeCorrespondenceHistoryProvider, opening and disposing a provider for each call. Get fills
 * the Owner through SupportRepresentativeService when the loaded reference asks for properties.
 * Save requires CreatedDate and ChangeNumber on new entries and checks the Entry and ChangeNumber
 * text only when it changed. It then inserts or updates and resets dirty states.
 */
using System;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeCorrespondenceHistoryService : ServiceBase
	{
	// Constructors

		private ChangeCorrespondenceHistoryService()
		{
		
		}

	// Public methods

		public static ChangeCorrespondenceHistory Get(int identifier, ChangeCorrespondenceHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeCorrespondenceHistory changeCorrespondenceHistory = null;
			using(ChangeCorrespondenceHistoryProvider provider = new ChangeCorrespondenceHistoryProvider())
			{
				changeCorrespondenceHistory = provider.Get(identifier, loadSpan);
			}

			// The owner is filled only when it was loaded, is already stored and is marked for
			// properties; otherwise it is returned as the provider built it.
			if(changeCorrespondenceHistory.LoadSpan.Owner.State == LoadSpanState.Loaded)
			{
				if(changeCorrespondenceHistory.Owner.IsNew == false)
				{
					if(changeCorrespondenceHistory.LoadSpan.Owner.LoadProperties)
					{
						SupportRepresentativeService.Fill(changeCorrespondenceHistory.Owner);
					}
				}
			}

			return changeCorrespondenceHistory;
		}

		internal static void Fill(ChangeCorrespondenceHistory changeCorrespondenceHistory)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

			// No provider is opened unless the entity's span asks for properties.
			if(changeCorrespondenceHistory.LoadSpan.LoadProperties == true)
			{
				using(ChangeCorrespondenceHistoryProvider provider = new ChangeCorrespondenceHistoryProvider())
				{
					provider.Fill(changeCorrespondenceHistory);
				}
			}
		}

		public static void Save(ChangeCorrespondenceHistory changeCorrespondenceHistory)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory", false);

			// Nothing dirty means nothing is validated and nothing is written.
			if(changeCorrespondenceHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// A new entry must have had CreatedDate assigned; its value is not tested here.
			if((changeCorrespondenceHistory.IsNew == true) && (changeCorrespondenceHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCorrespondenceHistory.CreatedDate");
			}
			// Entry is not required on a new entry: an unassigned Entry passes, but one assigned
			// null or "" is rejected. Example: a new entry with CreatedDate and ChangeNumber set
			// and Entry untouched is inserted, while the same entry with Entry set to "" throws
			// ArgumentOutOfRangeException.
			if(changeCorrespondenceHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if(changeCorrespondenceHistory.Entry == null)
				{
					throw new ArgumentNullException("changeCorrespondenceHistory.Entry", "The parameter cannot be null.");
				}
				else if(changeCorrespondenceHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCorrespondenceHistory.Entry", changeCorrespondenceHistory.Entry, "The value is not valid.");
				}
			}
			if((changeCorrespondenceHistory.IsNew == true) && (changeCorrespondenceHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeCorrespondenceHistory.ChangeNumber");
			}
			// A changed ChangeNumber must be non-null and not exactly empty.
			if(changeCorrespondenceHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
			{
				if(changeCorrespondenceHistory.ChangeNumber == null)
				{
					throw new ArgumentNullException("changeCorrespondenceHistory.ChangeNumber", "The parameter cannot be null.");
				}
				else if(changeCorrespondenceHistory.ChangeNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeCorrespondenceHistory.ChangeNumber", changeCorrespondenceHistory.ChangeNumber, "The value is not valid.");
				}
			}

			using(ChangeCorrespondenceHistoryProvider changeCorrespondenceHistoryProvider = new ChangeCorrespondenceHistoryProvider())
			{
				// IsNew alone picks Insert or Update; there is no duplicate check.
				if(changeCorrespondenceHistory.IsNew == true)
				{
					changeCorrespondenceHistoryProvider.Insert(changeCorrespondenceHistory);
				}
				else
				{
					changeCorrespondenceHistoryProvider.Update(changeCorrespondenceHistory);
				}
			}

			// Skipped if the write throws, which leaves the span dirty for a retry.
			UpdateDirtyLoadSpanStatuses(changeCorrespondenceHistory.LoadSpan);
		}

		public static void Delete(ChangeCorrespondenceHistory changeCorrespondenceHistory)
		{
			ValidateEntity(changeCorrespondenceHistory, "changeCorrespondenceHistory");

			using(ChangeCorrespondenceHistoryProvider provider = new ChangeCorrespondenceHistoryProvider())
			{
				provider.Delete(changeCorrespondenceHistory);
			}
		}
	}
}
