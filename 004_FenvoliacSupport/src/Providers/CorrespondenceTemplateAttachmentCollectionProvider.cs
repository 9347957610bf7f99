using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Provides database CRUD for CorrespondenceTemplateAttachment collection.
	/// </summary>
	// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentCollectionProvider
	internal class CorrespondenceTemplateAttachmentCollectionProvider : CorrespondenceTemplateAttachmentProviderBase
	{
		#region Private Classes

		/// <summary>
		/// Reuses the attachment provider's column definitions, so the single and collection
		/// providers map the same columns.
		/// </summary>
		private class DataDefinitions : CorrespondenceTemplateAttachmentProvider.DataDefinitions
		{
		}

		#endregion

		#region Public Methods

		/// <summary>
		///  Loads all correspondence template attachments.
		/// </summary>
		/// <param name="loadSpan">Instructs us on which children/dependent entities to load.</param>
		/// <returns>see description above</returns>
		// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentCollectionProvider.Get()
		internal CorrespondenceTemplateAttachmentCollection Get(CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// No query means no filter, so every attachment row is loaded.
			return LoadCollection(loadSpan, null);
		}

		/// <summary>
		/// Loads a collection of correspondence template attachments from the database.
		/// </summary>
		/// <param name="query">The EntityQuery which defines the entities we want to load.</param>
		/// <param name="loadSpan">Instructs us on which children/dependent entities to load.</param>
		internal CorrespondenceTemplateAttachmentCollection Get(EntityQuery query, CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			// A null query is rejected here because LoadCollection treats null as "load every
			// attachment".
			if (query == null)
				throw new ArgumentNullException("query");

			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal CorrespondenceTemplateAttachmentCollection Get(CorrespondenceTemplate template, CorrespondenceTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Produces the filter "TEMPLATE_GUID = @templateGuid"; the value is bound as a
			// parameter, not spliced into the SQL.
			query.CustomWhereCondition = string.Format("{0} = @templateGuid", "TEMPLATE_GUID");

			try {
				// The parameter must be on the service before LoadCollection runs, since the where
				// condition refers to it by name.
				DataAccessService.AddParameter("@templateGuid", DataDefinitionsBase.CorrespondenceGuidColumn, template.Guid);
				return LoadCollection(loadSpan, query);
			} finally {
				// Runs even if loading throws, so @templateGuid is not left behind for the next
				// command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Constructors

		// Fenvolia.cSupport.Providers.CorrespondenceTemplateAttachmentCollectionProvider.CorrespondenceTemplateAttachmentCollectionProvider()
		public CorrespondenceTemplateAttachmentCollectionProvider()
		{
		}

		#endregion
	}
}
