/*
 * Loads collections of change-template attachments through the inherited LoadCollection:
 * unfiltered, with a caller-supplied query, or limited to one change template by its Guid.
 * Parameters are staged on DataAccessService before loading, so the Guid overload must add, load,
 * then clear in that order.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class ChangeTemplateAttachmentCollectionProvider
		: ChangeTemplateAttachmentProviderBase
	{
		#region Methods

		#region Get

		internal ChangeTemplateAttachmentCollection Get(ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, null);
		}

		internal ChangeTemplateAttachmentCollection Get(EntityQuery query, ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			// Only the query is null-checked here; loadSpan is checked by ValidateLoadSpan.
			if (query == null) { throw new ArgumentNullException("query"); }
			ValidateLoadSpan(loadSpan, "loadSpan");
			return this.LoadCollection(loadSpan, query);
		}

		internal ChangeTemplateAttachmentCollection Get(ChangeTemplate changeTemplate, ChangeTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = String.Format("{0} = @templateGuid", "GUID");

			try
			{
				// A null changeTemplate throws NullReferenceException here, when its Guid is read.
				DataAccessService.AddParameter("@templateGuid", DataDefinitions.GuidColumn, changeTemplate.Guid);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even if loading throws, so @templateGuid never stays staged for the next
				// command.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#endregion

		#region DataDefinitions

		private class DataDefinitions
			: ChangeTemplateAttachmentProvider.DataDefinitions
		{
		}

		#endregion
	}
}
