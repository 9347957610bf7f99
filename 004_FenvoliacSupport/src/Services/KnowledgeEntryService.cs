/*
 * Loads, fills, saves and deletes knowledge entries through KnowledgeEntryProvider, opening a new
 * provider in a using block for each call. Get and Fill read the entry and then, guided by its
 * load span, load its category, author and feedback through their own services. Save returns early
 * when nothing is dirty and checks required and assigned fields. It then writes the entry and an
 * audit history record inside one transaction, and resets dirty span statuses only after the
 * commit.
 */
using System;
using System.Data;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Services
{
	public class KnowledgeEntryService : ServiceBase
	{
		/// <summary>
		/// Every member is static, and the private constructor keeps callers from creating
		/// instances.
		/// </summary>
		private KnowledgeEntryService()
		{ 
		}

		public static KnowledgeEntry Get(int identifier, KnowledgeEntryLoadSpan loadSpan)
		{
			// Both checks run before a provider is created, so bad input fails before any provider
			// call.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			KnowledgeEntry knowledgeEntry = null;
			using (KnowledgeEntryProvider provider = new KnowledgeEntryProvider())
			{
				knowledgeEntry = provider.Get(identifier, loadSpan);
			}
			#region Child Loads
			// A child is loaded only when three things hold: the span marks it Loaded, the object
			// the provider placed there is not new, and the span asks for its properties. Category
			// is replaced by a fresh CategoryService.Get result that uses the child's own load
			// span, while Author below is filled in place.
			if (knowledgeEntry.LoadSpan.Category.State == LoadSpanState.Loaded &&
				!knowledgeEntry.Category.IsNew &&
				knowledgeEntry.LoadSpan.Category.LoadProperties)
			{
				knowledgeEntry.Category = CategoryService.Get(
					knowledgeEntry.Category.Identifier, 
					knowledgeEntry.LoadSpan.Category);
			}
			if (knowledgeEntry.LoadSpan.Author.State == LoadSpanState.Loaded &&
				!knowledgeEntry.Author.IsNew &&
				knowledgeEntry.LoadSpan.Author.LoadProperties)
			{
				SupportRepresentativeService.Fill(knowledgeEntry.Author);
			}
			//Fetch KnowledgeEntryFeedback here, with parent entry!
			if (knowledgeEntry.LoadSpan.Feedback.Load)
			{
				// Feedback is fetched whenever its span says Load, whatever its state, with the
				// entry's loading status set to true around the call and back to false after it.
				knowledgeEntry.SetLoadingStatus(true);
				knowledgeEntry.Feedback = KnowledgeEntryFeedbackCollectionService.GetAllFeedbackForEntry(knowledgeEntry, knowledgeEntry.LoadSpan.Feedback);
				knowledgeEntry.SetLoadingStatus(false);
			}

			#endregion

			return knowledgeEntry;
		}

		internal static void Fill(KnowledgeEntry knowledgeEntry)
		{
			ValidateEntity(knowledgeEntry, "knowledgeEntry");

			// The provider fills the entry's own columns only when the span asks for properties.
			// Feedback is handled separately below, so a span with LoadProperties off can still
			// pull feedback.
			if (knowledgeEntry.LoadSpan.LoadProperties)
			{
				using (KnowledgeEntryProvider provider = new KnowledgeEntryProvider())
				{
					provider.Fill(knowledgeEntry);
				}
			}

			//if loadspan is dirty, it already has the kneFeedback collection, don't load it
			if (knowledgeEntry.LoadSpan.Feedback.Load &&
				knowledgeEntry.LoadSpan.Feedback.State != LoadSpanState.Dirty)
			{
				knowledgeEntry.SetLoadingStatus(true);
				knowledgeEntry.Feedback = KnowledgeEntryFeedbackCollectionService.GetAllFeedbackForEntry(knowledgeEntry, knowledgeEntry.LoadSpan.Feedback);
				knowledgeEntry.SetLoadingStatus(false);
			}
		}

		public static void Save(KnowledgeEntry knowledgeEntry)
		{
			// Unlike Fill and Delete, this call passes false as ValidateEntity's third argument.
			ValidateEntity(knowledgeEntry, "knowledgeEntry", false);

			// With no dirty field the method returns without validating or writing anything, so no
			// audit row is made.
			if (!knowledgeEntry.LoadSpan.IsDirty)
			{
				return;
			}

			// Each field below follows the same two-step rule: a new entry must have the field
			// assigned (span state Dirty), and any entry whose field is Dirty has its value
			// checked. For example, an update of a stored entry where only Resolution changed
			// skips the Problem checks, but a Resolution of "" throws ArgumentOutOfRangeException.
			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.Problem.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "knowledgeEntry.Problem");
				}
			}
			if (knowledgeEntry.LoadSpan.Problem.State == LoadSpanState.Dirty)
			{
				if (knowledgeEntry.Problem == null)
				{
					throw new System.ArgumentNullException("knowledgeEntry.Problem", "The parameter cannot be null.");
				}
				if (knowledgeEntry.Problem == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.Problem", knowledgeEntry.Problem, "The value is not valid.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.Resolution.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "knowledgeEntry.Resolution");
				}
			}
			if (knowledgeEntry.LoadSpan.Resolution.State == LoadSpanState.Dirty)
			{
				if (knowledgeEntry.Resolution == null)
				{
					throw new System.ArgumentNullException("knowledgeEntry.Resolution", "The parameter cannot be null.");
				}
				if (knowledgeEntry.Resolution == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.Resolution", knowledgeEntry.Resolution, "The value is not valid.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "knowledgeEntry.CreatedDate");
				}
			}
			if (knowledgeEntry.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
			{
				// Both DateTime extremes are refused, so a date left at default(DateTime) fails
				// here.
				if ((knowledgeEntry.CreatedDate == System.DateTime.MinValue) ||
					(knowledgeEntry.CreatedDate == System.DateTime.MaxValue))
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.CreatedDate", knowledgeEntry.CreatedDate, "The value is not valid.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.Source.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "knowledgeEntry.Source");
				}
			}
			if (knowledgeEntry.LoadSpan.Source.State == LoadSpanState.Dirty)
			{
				if (knowledgeEntry.Source == null)
				{
					throw new System.ArgumentNullException("knowledgeEntry.Source", "The parameter cannot be null.");
				}
				if (knowledgeEntry.Source == string.Empty)
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.Source", knowledgeEntry.Source, "The value is not valid.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.ApprovalStatus.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "ApprovalStatus");
				}
			}
			if (knowledgeEntry.LoadSpan.ApprovalStatus.State == LoadSpanState.Dirty)
			{
				// Only the integer value -1 is refused; any other ApprovalStatus value passes.
				if ((int)knowledgeEntry.ApprovalStatus == -1)
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.ApprovalStatus", knowledgeEntry.ApprovalStatus, "The value is not valid.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "Category");
				}
			}
			if (knowledgeEntry.LoadSpan.Category.State == LoadSpanState.Dirty)
			{
				if (knowledgeEntry.Category == null)
				{
					throw new System.ArgumentNullException("knowledgeEntry.Category", "The parameter cannot be null.");
				}
			}

			if (knowledgeEntry.IsNew)
			{
				if (knowledgeEntry.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					throw new System.ArgumentException("The field is required and must be assigned a value.", "Author");
				}
			}
			if (knowledgeEntry.LoadSpan.Author.State == LoadSpanState.Dirty)
			{
				if (knowledgeEntry.Author == null)
				{
					throw new System.ArgumentNullException("knowledgeEntry.Author", "The parameter cannot be null.");
				}
				// The author must already be stored, and an unsaved representative is rejected
				// here.
				if (knowledgeEntry.Author.IsNew)
				{
					throw new System.ArgumentOutOfRangeException("knowledgeEntry.Author", knowledgeEntry.Author, "The value is not valid.");
				}
			}


			try {
				//create a knowledgeentry audit history entry
				var toAudit = new KnowledgeEntryAuditHistory(0, new KnowledgeEntryAuditHistoryLoadSpan(true));

				toAudit.CreatedDate = DateTime.Now;
				// The result of AuditService.Audit is captured before Insert or Update runs.
				toAudit.Entry = AuditService.Audit(knowledgeEntry);
				var loadSpan = new SupportRepresentativeLoadSpan(false);
				loadSpan.DisplayName.Load = true;
				// Any exception from reading the current representative is swallowed and a
				// parameterless SupportRepresentative is used instead. The IsNew check below then
				// decides whether the audit is written, so this lookup never fails the save.
				try {
					toAudit.Owner = new SupportRepresentative(
						Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier, loadSpan);
				} catch {
					toAudit.Owner = new SupportRepresentative();
				}

				// The transaction begins only after all validation and audit preparation, so
				// failures there never open one. The entry write and the audit save share this
				// transaction.
				Fenvolia.Data.Access.TransactionManager.BeginTransaction();

				using (KnowledgeEntryProvider provider = new KnowledgeEntryProvider())
				{
					if (knowledgeEntry.IsNew)
					{
						provider.Insert(knowledgeEntry);
					}
					else
					{
						provider.Update(knowledgeEntry);
					}

					//if we can't get information about the owner (the rep making the changes), then
					//        don't audit. note that this should never happen
					if (!toAudit.Owner.IsNew) {
						// Set after Insert or Update so the audit refers to the entry by its
						// identifier as it stands after the write.
						toAudit.KnowledgeEntry = new KnowledgeEntry(knowledgeEntry.Identifier);
						KnowledgeEntryAuditHistoryService.Save(toAudit);
					}
				}

				Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Commit();
			}
			catch (Exception saveException) {
				// Rollback runs only when a transaction is active, because the exception may come
				// from before BeginTransaction. The original exception is then rethrown unchanged.
				if (Fenvolia.Data.Access.TransactionManager.InTransaction) {
					Fenvolia.Data.Access.TransactionManager.ActiveTransaction.Rollback(saveException);
				}
				throw;
			}

			// Reached only after a successful commit, so a failed save leaves the dirty statuses
			// as they were.
			UpdateDirtyLoadSpanStatuses(knowledgeEntry.LoadSpan);
		}

		public static void Delete(KnowledgeEntry knowledgeEntry)
		{
			// Delete uses neither the transaction nor the audit record that Save uses.
			ValidateEntity(knowledgeEntry, "knowledgeEntry");

			using (KnowledgeEntryProvider provider = new KnowledgeEntryProvider())
			{
				provider.Delete(knowledgeEntry);
			}
		}

		/// <summary>
		/// Returns the custom fields, and optionally their values, for the
		/// given knowledge base entry
		/// </summary>
		/// <param name="knowledgeEntry">The knowledge base entry to load.</param>
		/// <returns>A dataset containing information about the custom fields.</returns>
		public static DataSet GetCustomFieldsForKnowledgeEntry(KnowledgeEntry knowledgeEntry)
		{
			// Passes 0 as eudId.
			return GetCustomFieldsForKnowledgeEntry(knowledgeEntry, 0);
		}

		/// <summary>
		/// Returns the custom fields, and optionally their values, for the
		/// given knowledge base entry
		/// </summary>
		/// <param name="knowledgeEntry">The knowledge base entry to load.</param>
		/// <param name="eudId">The temporary reason code id to use.</param>
		/// <returns>A dataset containing information about the custom fields.</returns>
		public static DataSet GetCustomFieldsForKnowledgeEntry(KnowledgeEntry knowledgeEntry, int eudId)
		{
			// An entry that IsNew gets null without any provider call, so callers must handle
			// null.
			if (knowledgeEntry.IsNew)
			{
				return null;
			}

			DataSet data;
			using (KnowledgeEntryProvider provider = new KnowledgeEntryProvider())
			{
				data = provider.GetCustomFieldsForKnowledgeEntry(knowledgeEntry, eudId);
			}
			return data;
		}
	}
}
