/*
 * Builds SQL filter text for service level agreement lookups and hands each query, with its load
 * span, to LoadCollection. Rows flagged as pending deletion are left out unless the caller asks
 * for them. The approval cycle lookup binds its identifier on the shared DataAccessService and
 * clears it in a finally block.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data;
using Fenvolia.Data.Access;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;

using Fenvolia.cSupport.Providers.Generated;

#endregion

namespace Fenvolia.cSupport.Providers
{
	#region ServiceLevelAgreementCollectionProvider
	/// <summary>
	/// Provides data access methods for querying ServiceLevelAgreementCollection objects.
	/// </summary>
	internal class ServiceLevelAgreementCollectionProvider : ServiceLevelAgreementProviderBase
	{
		private class DataDefinitions : ServiceLevelAgreementProvider.DataDefinitions
		{}
	
		#region Specialized Get Methods
		internal ServiceLevelAgreementCollection Get(ServiceLevelAgreementLoadSpan loadSpan, bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
	
			EntityQuery query = new EntityQuery();
			if (!includePendingDeletion)
			{
				query.CustomWhereCondition = String.Format(
	" {0}.{1} != 1 ",
					"SLA",
					"PENDING_DELETION");
			}
			
			// The sort order is carried at the end of the where text, so nothing may be appended
			// after it.
			query.CustomWhereCondition = String.Format(
				"{0} ORDER BY {1} ASC",
				query.CustomWhereCondition,
				"SLA_NAME"); 

			return LoadCollection(loadSpan, query);
		}
	
		internal ServiceLevelAgreementCollection Get(EntityQuery query, ServiceLevelAgreementLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}
	
			ValidateLoadSpan(loadSpan, "loadSpan");
			if (!includePendingDeletion)
			{
				string customWhere = String.Format(
					" {0}.{1} != 1 ",
					"SLA",
					"PENDING_DELETION");
				// Wrapping the caller's condition keeps an OR inside it from bypassing the
				// deletion filter: "A OR B" becomes "(A OR B) AND SLA.PENDING_DELETION != 1". This
				// changes the query object that was passed in.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = String.Format(
						"({0}) AND {1}",
						query.CustomWhereCondition,
						customWhere);
				}
				else
				{
					query.CustomWhereCondition = customWhere;
				}
			}

			return LoadCollection(loadSpan, query);
		}
		
		internal ServiceLevelAgreementCollection Get(ApprovalCycle approvalCycle, ServiceLevelAgreementLoadSpan loadSpan)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// One parameter is matched against all three approval cycle columns, so an agreement
			// that uses the cycle in any of those slots is returned.
			query.CustomWhereCondition = String.Format(
				@"
                    {0}.{1} = @approvalCycleIdentifier 
                  OR
                    {0}.{2} = @approvalCycleIdentifier   
                  OR
                    {0}.{3} = @approvalCycleIdentifier",
				"SLA",
				"ID_APPROVAL_CYCLE_TO_RUN_FIRST",
				"ID_APPROVAL_CYCLE_ENTITY_CHECK_DEFAULT",
				"ID_APPROVAL_CYCLE_TO_RUN_LAST");

			try
			{
				DataAccessService.AddParameter("@approvalCycleIdentifier", ParameterDirection.Input, ParameterType.Int, 4, approvalCycle.Identifier);

				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Parameters live on the shared service, so clearing them even when loading fails
				// keeps this value out of the next command.
				DataAccessService.ClearParameters();
			}
		}
		#endregion
	}
	#endregion
}
