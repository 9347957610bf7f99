/*
 * Loads definition collections through the inherited LoadCollection after validating the load
 * span, passing no query for all rows, the caller's query, or a filter for definitions due to run.
 */
using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	internal class AssetRDBIntegrationDefinitionCollectionProvider : AssetRDBIntegrationDefinitionProviderBase
	{
		private class DataDefinitions : AssetRDBIntegrationDefinitionProvider.DataDefinitions {}

		#region Custom Get
		internal AssetRDBIntegrationDefinitionCollection Get(AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			return LoadCollection(loadSpan, null);
		}
		internal AssetRDBIntegrationDefinitionCollection Get(EntityQuery query, AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			if(query == null)
			{
				throw new ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan, query);
		}

		internal AssetRDBIntegrationDefinitionCollection GetDefinitionsToRun(AssetRDBIntegrationDefinitionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// Due means not pending deletion, active, and the current time past DATE_LAST_RUN plus
			// AGENT_THRESHOLD minutes (a null last run counts as 1900, so it runs at once); AND
			// binds before OR, so OVERRIDE_SCHEDULE = 1 alone selects a row. Example: last run
			// 10:00 with threshold 30 is due after 10:30.
			query.CustomWhereCondition = string.Format(
				"({0}.{4} = 0 AND {0}.{1} = 1 AND getdate() > dateadd(mi, {2}, ISNULL({3},'01/01/1900')) OR {0}.{5} = 1)",
				"CONFIG_ASSET_RDB_INTEGRATION_DEFINITIONS",
				"IS_ACTIVE",
				"AGENT_THRESHOLD",
				"DATE_LAST_RUN",
				"PENDING_DELETION",
				"OVERRIDE_SCHEDULE" );

			return LoadCollection(loadSpan, query);
		}
		#endregion
	}
}
