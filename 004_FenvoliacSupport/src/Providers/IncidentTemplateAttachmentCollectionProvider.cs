/*
 * Loads collections of incident template attachments. Each Get overload checks the load span,
 * optionally builds an EntityQuery, and passes both to the inherited LoadCollection. The template
 * overload filters on a bound GUID parameter and always clears it afterwards.
 */
#pragma warning disable 1591
using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class IncidentTemplateAttachmentCollectionProvider : IncidentTemplateAttachmentProviderBase
	{
		private class DataDefinitions : IncidentTemplateAttachmentProvider.DataDefinitions
		{
			public DataDefinitions()
			{
			}
		}

		internal IncidentTemplateAttachmentCollection Get(IncidentTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query gives LoadCollection no filter.
			return LoadCollection(loadSpan, null);
		}

		internal IncidentTemplateAttachmentCollection Get(EntityQuery query, IncidentTemplateAttachmentLoadSpan loadSpan)
		{
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, query);
		}

		internal IncidentTemplateAttachmentCollection Get(IncidentTemplate incidentTemplate, IncidentTemplateAttachmentLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The condition only names @templateGuid; its value is bound separately on
			// DataAccessService below.
			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = String.Format("{0} = @templateGuid",
				"GUID");

			try
			{
				// incidentTemplate is not null-checked, so a null template throws here, before any
				// parameter is added.
				DataAccessService.AddParameter("@templateGuid", DataDefinitions.GuidColumn, incidentTemplate.Guid);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters collect on the shared DataAccessService, so clearing them in finally
				// keeps this GUID out of later commands even when loading throws.
				DataAccessService.ClearParameters();
			}
		}
	}
}
#pragma warning restore 1591
