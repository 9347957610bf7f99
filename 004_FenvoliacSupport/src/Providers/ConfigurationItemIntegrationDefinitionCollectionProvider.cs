using System;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	#region class ConfigurationItemIntegrationDefinitionCollectionProvider
	/// <summary>
	/// Partial implementation of collection provider of ConfigurationItemIntegrationDefinition
	/// </summary>
	internal class ConfigurationItemIntegrationDefinitionCollectionProvider : ConfigurationItemIntegrationDefinitionProviderBase
	{
		#region Collection methods
		/// <summary>
		/// retrieve all collection objects. 
		/// </summary>
		/// <param name="loadSpan">
		/// Determines whether or not each collection object will be fully loaded (<see cref="LoadSpan"/>), and whether or not
		/// subcollections will be loaded at the same time.
		/// </param>
		/// <returns>
		/// <see cref="ConfigurationItemIntegrationDefinitionCollection"/>
		/// </returns>
		internal ConfigurationItemIntegrationDefinitionCollection Get(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// Passing no query loads every definition unfiltered.
			return LoadCollection(loadSpan , null);
		}

		/// <summary>
		/// retrieve collection objects by query. 
		/// </summary>
		/// <param name="query">Criteria</param>
		/// <param name="loadSpan">
		/// Determines whether or not each collection object will be fully loaded (<see cref="LoadSpan"/>), and whether or not
		/// subcollections will be loaded at the same time.
		/// </param>
		/// <returns>
		/// <see cref="ConfigurationItemIntegrationDefinitionCollection"/>
		/// </returns>
		internal ConfigurationItemIntegrationDefinitionCollection Get(EntityQuery query, ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			// The query is checked before the load span, so a null query reports "query" even when
			// the load span is also invalid.
			if (query == null)
			{
				throw new System.ArgumentNullException("query");
			}
			ValidateLoadSpan(loadSpan, "loadSpan");
			return LoadCollection(loadSpan , query);
		}

		/// <summary>
		/// Gets all definitions that should be run.
		/// </summary>
		internal ConfigurationItemIntegrationDefinitionCollection GetDefinitionsToRun(ConfigurationItemIntegrationDefinitionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			// AND binds tighter than OR, so rows with OVERRIDE_SCHEDULE = 1 are picked even when
			// inactive or pending deletion. AGENT_THRESHOLD counts minutes: last run 10:00 with
			// threshold 30 becomes due after 10:30, by the database server's clock. A null
			// DATE_LAST_RUN counts from 1900, so a never-run definition is due at once.
			EntityQuery query = new EntityQuery();
			
			// Get all active definitions not pending deletion whose threshold has elapsed since the last run, or whose schedule is overridden.
			query.CustomWhereCondition = String.Format("({0}.{4} = 0 AND {0}.{1} = 1 AND getdate() > dateadd(mi, {2}, ISNULL({3},'01/01/1900')) OR {0}.{5} = 1)",
													   "CONFIGURATION_ITEM_INTEGRATION_DEFINITIONS",
													   "IS_ACTIVE",
													   "AGENT_THRESHOLD",
		                                               "DATE_LAST_RUN",
		                                               "PENDING_DELETION",
													   "OVERRIDE_SCHEDULE");
			
			return LoadCollection(loadSpan, query);
		}
		#endregion
		
		#region Nested type: DataDefinitions
		/// <summary>
		/// Data definitions for Configuration Item Integration Definition
		/// </summary>
		private class DataDefinitions : ConfigurationItemIntegrationDefinitionProvider.DataDefinitions
		{
		}
		#endregion
	}
	#endregion
}
