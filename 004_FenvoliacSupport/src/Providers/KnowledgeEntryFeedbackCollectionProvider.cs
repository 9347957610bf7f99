using System;
using System.Text;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class KnowledgeEntryFeedbackCollectionProvider : Fenvolia.cSupport.Providers.Generated.KnowledgeEntryFeedbackProviderBase
	{

		/// <summary>
		/// Returns a collection with all rows
		/// from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of the KnowledgeEntryFeedbackLoadSpan object that is composed of true/false values used to determine which Identifier values to load. To load all, use LoadSpan.KnowledgeEntryFeedback.LoadAll</param>
		/// <returns>Collection of KnowledgeEntryFeedback</returns>
		internal KnowledgeEntryFeedbackCollection Get(KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// A null query applies no filter, so every feedback row is loaded.
			return base.LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Returns a collection with the rows
		/// from the database whose criteria match
		/// the query provided.
		/// </summary>
		/// <param name="query">An EntityQuery to be used to query the database.</param>
		/// <param name="loadSpan">An instance of the KnowledgeEntryFeedbackLoadSpan object that is composed of true/false values used to determine which Identifier values to load. To load all, use LoadSpan.KnowledgeEntryFeedback.LoadAll</param>
		/// <returns>Collection of KnowledgeEntryFeedback</returns>
		internal KnowledgeEntryFeedbackCollection Get(EntityQuery query, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			// Only this overload checks its query; the other overloads build their own.
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns a collection with the rows
		/// from the database whose identifiers match
		/// the identifiers provided.
		/// </summary>
		/// <param name="identifiers">An array of KnowledgeEntryFeedback identifier values to be used to query the database</param>
		/// <param name="loadSpan">An instance of the KnowledgeEntryFeedbackLoadSpan object that is composed of true/false values used to determine which Identifier values to load. To load all, use LoadSpan.KnowledgeEntryFeedback.LoadAll</param>
		/// <returns>Collection of KnowledgeEntryFeedback</returns>
		internal KnowledgeEntryFeedbackCollection Get(int[] identifiers, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// For identifiers {3, 7} this builds "ID IN (3,7)". Each int is written with ToString,
			// so only numbers go into the condition text.
			StringBuilder customWhere = new StringBuilder();
			customWhere.Append("ID");
			customWhere.Append(" IN (");

			foreach (int identifier in identifiers)
			{
				customWhere.Append(identifier.ToString());
				customWhere.Append(",");
			}

			// remove the trailing ','
			if (identifiers.Length > 0)
				customWhere.Remove(customWhere.Length - 1, 1);
			else
				customWhere.Append("NULL");

			customWhere.Append(")");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = customWhere.ToString();

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Returns all feedback for the given knowledge entry,
		/// newest first.
		/// </summary>
		/// <param name="knowledgeEntry">The knowledge entry whose feedback is loaded.</param>
		/// <param name="loadSpan">The load span that determines which values to load.</param>
		/// <returns>Collection of KnowledgeEntryFeedback</returns>
		internal KnowledgeEntryFeedbackCollection GetAllFeedbackForEntry(KnowledgeEntry knowledgeEntry, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			ValidateEntity(knowledgeEntry, "entry");

			EntityQuery query = new EntityQuery();
			// Sorting CreatedDate descending puts the newest feedback first.
			query.SortExpression = "CreatedDate DESC";
			// Produces "KBASE_FEEDBACK.ID_KBASE = @entryId". The entry id is bound as a parameter,
			// not written into the text.
			query.CustomWhereCondition = string.Format(
				"{0}.{1} = @entryId", "KBASE_FEEDBACK", "ID_KBASE");

			try
			{
				// The condition refers to @entryId, so this parameter must be on the service
				// before the load runs.
				this.DataAccessService.AddParameter("@entryId", DataDefinitions.KnowledgeEntryIdentifierColumn, knowledgeEntry.Identifier);

				return base.LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters stay on the shared service between commands. Clearing them in
				// finally, even when the load throws, keeps @entryId out of the next command.
				this.DataAccessService.ClearParameters();
			}
		}

		private class DataDefinitions : KnowledgeEntryFeedbackProvider.DataDefinitions
		{
		}
	}
}
