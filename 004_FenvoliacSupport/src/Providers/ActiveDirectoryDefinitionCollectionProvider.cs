namespace Fenvolia.cSupport.Providers
{
	using System;
	using Fenvolia.cSupport.Providers.Generated;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;


	/// <summary>
	/// This class contains the data provider methods required to load ActiveDirectoryDefinition collections.
	/// </summary>
	internal class ActiveDirectoryDefinitionCollectionProvider : ActiveDirectoryDefinitionProviderBase
	{
		#region Read

		/// <summary>
		/// Method for retrieving a populated collection of ActiveDirectoryDefinition entities.
		/// </summary>
		/// <param name="loadSpan">load span.</param>
		/// <param name="includePendingDeletion">include any definitions that are marked for deletion.</param>
		/// <returns>A collection with the ActiveDirectoryDefinition objects.</returns>
		internal ActiveDirectoryDefinitionCollection Get(ActiveDirectoryDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A null query leaves the load unfiltered, so pending deletions are included when the
			// flag is true.
			EntityQuery query = null;

			if( includePendingDeletion == false )
			{
				query = new EntityQuery();
				// Under SQL comparison rules a NULL flag also fails this test, so such rows are
				// excluded as well.
				query.CustomWhereCondition = String.Format(
					" {0}.{1} != 1 ",
					"CONFIG_AD_DEFINITIONS",
					"PENDING_DELETION");
			}

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Method for retrieving a populated collection of ActiveDirectoryDefinition entities.
		/// </summary>
		/// <param name="query">custom query.</param>
		/// <param name="loadSpan">load span.</param>
		/// <param name="includePendingDeletion">include any definitions that are marked for deletion.</param>
		/// <returns>A collection with the ActiveDirectoryDefinition objects.</returns>
		internal ActiveDirectoryDefinitionCollection Get(EntityQuery query, ActiveDirectoryDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if( query == null ) { throw new ArgumentNullException("query"); }
			ValidateLoadSpan(loadSpan, "loadSpan");

			if( !includePendingDeletion )
			{
				string condition = String.Format(
					" {0}.{1} != 1 ",
					"CONFIG_AD_DEFINITIONS",
					"PENDING_DELETION");

				// The caller's query is changed in place. An existing condition keeps its text and
				// gains the deletion filter with AND.
				if( query.CustomWhereCondition.Length > 0 )
				{
					query.CustomWhereCondition = String.Format("({0}) AND {1}",
						query.CustomWhereCondition, 
						condition);
				}
				else
				{
					query.CustomWhereCondition = condition;
				}
			}

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Method for retrieving a collection of definitions that need to be run.
		/// Criteria for this:
		/// (not pending deletion and Active = true and now is later than the last run date plus the configured Agent
		/// Threshold in minutes) or the schedule is overridden.
		/// </summary>
		/// <param name="loadSpan">load span to apply.</param>
		/// <returns>
		/// Populated collection of ActiveDirectoryDefinition objects.
		/// </returns>
		internal ActiveDirectoryDefinitionCollection GetDefinitionsToRun(ActiveDirectoryDefinitionLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// Never-run definitions fall back to 1900 and so are always due. Otherwise a last run
			// at 10:00 with a threshold of 30 minutes becomes due after 10:30. The override flag
			// sits outside the parentheses, so an overridden definition is returned even when
			// inactive or pending deletion.
			query.CustomWhereCondition = String.Format(
				"({0}.{5} = 0 AND {0}.{1} = 1 AND getdate() > dateadd(mi, {3}, ISNULL({4},'01/01/1900'))) OR {0}.{2} = 1",
				"CONFIG_AD_DEFINITIONS",
				"ACTIVE",
				"OVERRIDE_SCHEDULE",
				"AGENT_THRESHOLD",
				"DATE_LAST_RUN",
				"PENDING_DELETION");

			return base.LoadCollection(loadSpan, query);
		}

		#endregion Read

		#region Data Definitions

		/// <summary>
		/// Class that defines the underlying Data Access Layer objects and keeps them in one place so that
		/// name changes are only made in this class
		/// </summary>
		private class DataDefinitions : ActiveDirectoryDefinitionProvider.DataDefinitions
		{
		}

		#endregion

	}
}
