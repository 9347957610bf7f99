/*
 * Reads, fills, saves and deletes change audit history entries through ChangeAuditHistoryProvider,
 * each call using its own provider that is disposed afterwards. Get fills the Owner through
 * SupportRepresentativeService when the loaded reference asks for it. Save requires CreatedDate,
 * Entry and ChangeNumber on new entries and rejects null or empty text values before writing.
 */
using System;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class ChangeAuditHistoryService : ServiceBase
	{
	// Constructors

		private ChangeAuditHistoryService()
		{
		
		}

	// Public methods

		public static ChangeAuditHistory Get(int identifier, ChangeAuditHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeAuditHistory changeAuditHistory = null;
			using(ChangeAuditHistoryProvider provider = new ChangeAuditHistoryProvider())
			{
				changeAuditHistory = provider.Get(identifier, loadSpan);
			}

			// All three conditions must hold: the reference was loaded, the owner is stored rather
			// than new, and LoadProperties is set on its span.
			if(changeAuditHistory.LoadSpan.Owner.State == LoadSpanState.Loaded)
			{
				if(changeAuditHistory.Owner.IsNew == false)
				{
					if(changeAuditHistory.LoadSpan.Owner.LoadProperties)
					{
						SupportRepresentativeService.Fill(changeAuditHistory.Owner);
					}
				}
			}

			return changeAuditHistory;
		}

		internal static void Fill(ChangeAuditHistory changeAuditHistory)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			// Fill opens a provider only when the entity's span asks for properties.
			if(changeAuditHistory.LoadSpan.LoadProperties == true)
			{
				using(ChangeAuditHistoryProvider provider = new ChangeAuditHistoryProvider())
				{
					provider.Fill(changeAuditHistory);
				}
			}
		}

		public static void Save(ChangeAuditHistory changeAuditHistory)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory", false);

			// An entity with nothing dirty is neither validated nor written.
			if(changeAuditHistory.LoadSpan.IsDirty == false)
			{
				return;
			}

			// Here CreatedDate only has to have been assigned. Unlike Entry and ChangeNumber, its
			// value is not tested, so DateTime.MinValue passes these checks.
			if((changeAuditHistory.IsNew == true) && (changeAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeAuditHistory.CreatedDate");
			}
			if((changeAuditHistory.IsNew == true) && (changeAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeAuditHistory.Entry");
			}
			// Example: an Entry changed to null throws ArgumentNullException, and one changed to
			// "" throws ArgumentOutOfRangeException.
			if(changeAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if(changeAuditHistory.Entry == null)
				{
					throw new ArgumentNullException("changeAuditHistory.Entry", "The parameter cannot be null.");
				}
				else if(changeAuditHistory.Entry == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeAuditHistory.Entry", changeAuditHistory.Entry, "The value is not valid.");
				}
			}
			if((changeAuditHistory.IsNew == true) && (changeAuditHistory.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty))
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "changeAuditHistory.ChangeNumber");
			}
			// ChangeNumber follows the same rule: after any change it must be non-null and not
			// exactly empty.
			if(changeAuditHistory.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
			{
				if(changeAuditHistory.ChangeNumber == null)
				{
					throw new ArgumentNullException("changeAuditHistory.ChangeNumber", "The parameter cannot be null.");
				}
				else if(changeAuditHistory.ChangeNumber == string.Empty)
				{
					throw new ArgumentOutOfRangeException("changeAuditHistory.ChangeNumber", changeAuditHistory.ChangeNumber, "The value is not valid.");
				}
			}

			using(ChangeAuditHistoryProvider changeAuditHistoryProvider = new ChangeAuditHistoryProvider())
			{
				// No duplicate check comes before the write; IsNew alone picks Insert or Update.
				if(changeAuditHistory.IsNew == true)
				{
					changeAuditHistoryProvider.Insert(changeAuditHistory);
				}
				else
				{
					changeAuditHistoryProvider.Update(changeAuditHistory);
				}
			}

			// Runs only after a successful write; an exception leaves the span dirty.
			UpdateDirtyLoadSpanStatuses(changeAuditHistory.LoadSpan);
		}

		public static void Delete(ChangeAuditHistory changeAuditHistory)
		{
			ValidateEntity(changeAuditHistory, "changeAuditHistory");

			using(ChangeAuditHistoryProvider provider = new ChangeAuditHistoryProvider())
			{
				provider.Delete(changeAuditHistory);
			}
		}
	}
}
