/*
 * Loads collections of LDAP definitions through the inherited LoadCollection, each method
 * differing only in the where condition it places on an EntityQuery. Two overloads drop rows
 * marked pending deletion unless told to include them, and a third selects definitions due for a
 * sync run.
 */
using System;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers.Generated;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Class which handles low-level communications with the ReportingData database for <see cref="LdapDefinition"/> collection entities.
	/// </summary>
	internal class LdapDefinitionCollectionProvider : LdapDefinitionProviderBase
	{

		internal LdapDefinitionCollection Get(LdapDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery entityQuery = null;
			// When pending-deletion rows are included, no query is built and a null EntityQuery is
			// passed on, so no where condition applies.
			if (!includePendingDeletion)
			{
				entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = string.Format(" {0}.{1} != 1 ", "CONFIG_LDAP_DEFINITIONS", "PENDING_DELETION");
			}
			return this.LoadCollection(loadSpan, entityQuery);
		}

		internal LdapDefinitionCollection Get(EntityQuery query, LdapDefinitionLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			if (!includePendingDeletion)
			{
				string pendingDeletionWhereCondition = string.Format(" {0}.{1} != 1 ", "CONFIG_LDAP_DEFINITIONS", "PENDING_DELETION");

				// The caller's query is changed in place, and an existing condition is wrapped in
				// parentheses so an OR inside it cannot bypass the added filter.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, pendingDeletionWhereCondition);
				}
				else
				{
					query.CustomWhereCondition = pendingDeletionWhereCondition;
				}
			}
			return this.LoadCollection(loadSpan, query);
		}

		internal LdapDefinitionCollection GetDefinitionsToRun(LdapDefinitionLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery entityQuery = new EntityQuery();
			// A row is due when not syncing, not pending deletion, active, and more than
			// AGENT_THRESHOLD minutes past its last run, with a null last run read as 1900; e.g.
			// threshold 60 and last run 10:00 is due after 11:00. OVERRIDE_SCHEDULE = 1 selects a
			// row regardless of the other tests.
			entityQuery.CustomWhereCondition = string.Format("({0}.{6} = 0 AND {0}.{5} = 0 AND {0}.{1} = 1 AND getdate() > dateadd(mi, {3}, ISNULL({4},'01/01/1900'))) OR {0}.{2} = 1",
				"CONFIG_LDAP_DEFINITIONS", "ACTIVE", "OVERRIDE_SCHEDULE", "AGENT_THRESHOLD", "DATE_LAST_RUN", "PENDING_DELETION", "SYNC_RUNNING");

			return this.LoadCollection(loadSpan, entityQuery);
		}

		private class DataDefinitions : LdapDefinitionProvider.DataDefinitions
		{
		}
	}
}
