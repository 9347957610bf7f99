/*
 * Converts the stored knowledge entry into the web-service KnowledgeEntry. Only the fields the
 * entity's load span asked for or has already loaded are copied, so the rest keep the defaults of
 * KnowledgeEntryBase.
 */
using System;

using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.WebServices.Entities.Generated;

namespace Fenvolia.cSupport.WebServices.Entities
{
	public class KnowledgeEntry : KnowledgeEntryBase
	{
		#region Operators (1) 

		/// <summary>
		/// Copies each text field whose span is loaded or not Unloaded. The category is converted
		/// only when it is loaded and saved, so an entry without one keeps Category null.
		/// </summary>
		public static explicit operator KnowledgeEntry(Fenvolia.cSupport.Entities.KnowledgeEntry knowledgeEntryEntity)
		{
			KnowledgeEntry knowledgeEntry = new KnowledgeEntry();

			// The identifier is copied on every conversion, whatever the load span says.
			knowledgeEntry.Identifier = knowledgeEntryEntity.Identifier;
			// Either test is enough to copy a field: one whose Load flag is set is copied even
			// while its state is still Unloaded.
			if (knowledgeEntryEntity.LoadSpan.Number.Load || knowledgeEntryEntity.LoadSpan.Number.State != LoadSpanState.Unloaded)
				knowledgeEntry.Number = knowledgeEntryEntity.Number;
			if (knowledgeEntryEntity.LoadSpan.Problem.Load || knowledgeEntryEntity.LoadSpan.Problem.State != LoadSpanState.Unloaded)
				knowledgeEntry.Problem = knowledgeEntryEntity.Problem;
			if (knowledgeEntryEntity.LoadSpan.Resolution.Load || knowledgeEntryEntity.LoadSpan.Resolution.State != LoadSpanState.Unloaded)
				knowledgeEntry.Resolution = knowledgeEntryEntity.Resolution;
			if (knowledgeEntryEntity.LoadSpan.Cause.Load || knowledgeEntryEntity.LoadSpan.Cause.State != LoadSpanState.Unloaded)
				knowledgeEntry.Cause = knowledgeEntryEntity.Cause;
			if (knowledgeEntryEntity.LoadSpan.ErrorMessage.Load || knowledgeEntryEntity.LoadSpan.ErrorMessage.State != LoadSpanState.Unloaded)
				knowledgeEntry.ErrorMessage = knowledgeEntryEntity.ErrorMessage;
			if (knowledgeEntryEntity.LoadSpan.SolutionSteps.Load || knowledgeEntryEntity.LoadSpan.SolutionSteps.State != LoadSpanState.Unloaded)
				knowledgeEntry.SolutionSteps = knowledgeEntryEntity.SolutionSteps;

			// Category ignores the Load flag and looks only at the state. The state test comes
			// first, so with && Category is never touched while its span is Unloaded.
			if (knowledgeEntryEntity.LoadSpan.Category.State != LoadSpanState.Unloaded && !knowledgeEntryEntity.Category.IsNew)
				knowledgeEntry.Category = (Category)knowledgeEntryEntity.Category;

			return knowledgeEntry;
		}
		#endregion
	}
}
