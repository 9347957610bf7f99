/*
 * Provides static get, fill, save and delete operations for FAQ audit history records. Get loads a
 * record and then fills its Owner and FAQEntry through their services when the span loaded them
 * and asks for their properties. Save requires CreatedDate, Entry and FAQEntry on a new record,
 * validates any of them that changed, and then inserts or updates. There is no duplicate check.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
    public class FAQAuditHistoryService : ServiceBase
	{
        private FAQAuditHistoryService()
        {
        }

        /// <summary>
        /// The provider is disposed before Owner and FAQEntry are filled by their own services.
        /// </summary>
        public static FAQAuditHistory Get(int identifier, FAQAuditHistoryLoadSpan loadSpan)
        {
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

			FAQAuditHistory item = null;

			using (FAQAuditHistoryProvider provider = new FAQAuditHistoryProvider())
			{
                item = provider.Get(identifier, loadSpan);
			}

            // Owner is filled only when its span state is Loaded, it is not new, and its span asks
            // for properties; FAQEntry follows the same rule.
            if (item.LoadSpan.Owner.State == LoadSpanState.Loaded && !item.Owner.IsNew && item.LoadSpan.Owner.LoadProperties)
            {
				Fenvolia.cSupport.Services.SupportRepresentativeService.Fill(item.Owner);
            }

            if (item.LoadSpan.FAQEntry.State == LoadSpanState.Loaded && !item.FAQEntry.IsNew && item.LoadSpan.FAQEntry.LoadProperties)
            {
				Fenvolia.cSupport.Services.FrequentlyAskedQuestionService.Fill(item.FAQEntry);
            }

            return item;
        }

        internal static void Fill(FAQAuditHistory fAQAuditHistory)
		{
			ValidateEntity(fAQAuditHistory, "fAQAuditHistory");

			if (fAQAuditHistory.LoadSpan.LoadProperties)
			{
				using (FAQAuditHistoryProvider provider = new FAQAuditHistoryProvider())
				{
					provider.Fill(fAQAuditHistory);
                }
            }
        }

        /// <summary>
        /// Returns early when nothing in the span is dirty.
        /// </summary>
        public static void Save(FAQAuditHistory fAQAuditHistory)
        {
            ValidateEntity(fAQAuditHistory, "fAQAuditHistory", false);

			if (!fAQAuditHistory.LoadSpan.IsDirty)
            {
                return;
            }

			// Each required field is first checked for having been assigned on a new record. Its
			// value is then checked whenever it is dirty.
			if (fAQAuditHistory.IsNew && fAQAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "fAQAuditHistory.CreatedDate");
			}

			if (fAQAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// DateTime.MinValue and DateTime.MaxValue are rejected; any date in between is
				// accepted.
				if (fAQAuditHistory.CreatedDate == DateTime.MinValue  || fAQAuditHistory.CreatedDate == DateTime.MaxValue  )
				{
					throw new ArgumentOutOfRangeException("fAQAuditHistory.CreatedDate", fAQAuditHistory.CreatedDate, "The value is not valid.");
				}
			}

			if (fAQAuditHistory.IsNew && fAQAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "fAQAuditHistory.Entry");
			}

			if (fAQAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
			{
				if (fAQAuditHistory.Entry == null)
				{
					throw new ArgumentNullException("fAQAuditHistory.Entry", "The parameter cannot be null.");
				}
				else if (fAQAuditHistory.Entry == String.Empty)
				{
					throw new ArgumentOutOfRangeException("fAQAuditHistory.Entry", fAQAuditHistory.Entry, "The value is not valid.");
				}
			}

			if (fAQAuditHistory.IsNew && fAQAuditHistory.LoadSpan.FAQEntry.State != LoadSpanState.Dirty)
			{
				throw new ArgumentException("The field is required and must be assigned a value.", "FAQEntry");
			}

			// The linked FAQ entry must exist and already be saved. An entry with IsNew true is
			// rejected.
			if (fAQAuditHistory.LoadSpan.FAQEntry.State == LoadSpanState.Dirty)
			{
				if (fAQAuditHistory.FAQEntry == null )
				{
					throw new ArgumentNullException("fAQAuditHistory.FAQEntry", "The parameter cannot be null.");
				}
				else if (fAQAuditHistory.FAQEntry.IsNew)
				{
					throw new ArgumentOutOfRangeException("fAQAuditHistory.FAQEntry", fAQAuditHistory.FAQEntry, "The value is not valid.");
				}
			}

			// IsNew chooses between Insert and Update; the span states are updated only after this
			// succeeds.
			using (FAQAuditHistoryProvider provider = new FAQAuditHistoryProvider())
			{
				if (fAQAuditHistory.IsNew)
				{
					provider.Insert(fAQAuditHistory);
				}
				else
				{
					provider.Update(fAQAuditHistory);
				}
			}

			UpdateDirtyLoadSpanStatuses(fAQAuditHistory.LoadSpan);
        }

        /// <summary>
        /// Deletes through the provider with no fallback if the store refuses.
        /// </summary>
        public static void Delete(FAQAuditHistory fAQAuditHistory)
        {
            ValidateEntity(fAQAuditHistory, "fAQAuditHistory");

			using (FAQAuditHistoryProvider provider = new FAQAuditHistoryProvider())
			{
				provider.Delete(fAQAuditHistory);
			}
        }
    }
}
