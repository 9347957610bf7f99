/*
 * Loads collections of SLA_MATRIX rows through the inherited LoadCollection and, unless told
 * otherwise, leaves out rows whose PENDING_DELETION column equals 1 by setting a custom where
 * condition on an EntityQuery. There are three entry points: every row, a query the caller
 * supplies, or the rows tied to one incident. The incident path binds @idIncident on the shared
 * DataAccessService before loading and clears its parameters afterwards.
 */
using System;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ServiceLevelAgreementMatrixCollectionProvider : Fenvolia.cSupport.Providers.Generated.ServiceLevelAgreementMatrixProviderBase
	{
		#region custom methods

		internal ServiceLevelAgreementMatrixCollection Get(ServiceLevelAgreementMatrixLoadSpan loadSpan,
			bool includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			EntityQuery query = null;

			if (includePendingDeletion == false)
			{
				query = new EntityQuery();
				// The condition reads " SLA_MATRIX.PENDING_DELETION != 1 ". When pending rows are
				// included, query stays null and goes to LoadCollection as null.
				query.CustomWhereCondition = String.Format(" {0}.{1} != {2} ", 
					"SLA_MATRIX", 
					"PENDING_DELETION", 1);
			}

			return LoadCollection(loadSpan, query);
		}

		internal ServiceLevelAgreementMatrixCollection Get(EntityQuery query, 
			ServiceLevelAgreementMatrixLoadSpan loadSpan,
			bool includePendingDeletion)
		{
			if (query == null) throw new ArgumentNullException("query");
			ValidateLoadSpan(loadSpan, "loadSpan");

			if (includePendingDeletion == false)
			{
				string condition = String.Format(" {0}.{1} != {2} ",
					"SLA_MATRIX",
					"PENDING_DELETION", 1);

				// The caller's condition is wrapped in parentheses so that an OR inside it cannot
				// get past the filter. For example, "A OR B" becomes "(A OR B) AND
				// SLA_MATRIX.PENDING_DELETION != 1 ". This changes the caller's query object in
				// place.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = String.Format("({0}) AND {1}",
						query.CustomWhereCondition, condition);
				}
				else
				{
					query.CustomWhereCondition = condition;
				}
			}

			return LoadCollection(loadSpan, query);
		}

		internal ServiceLevelAgreementMatrixCollection GetMatricesForIncident(ServiceLevelAgreementMatrixLoadSpan loadSpan,
			bool includePendingDeletion, Incident incident)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder condition = new StringBuilder();
			condition.AppendFormat("{0} = @idIncident", DataDefinitions.IdIncident);

			if (includePendingDeletion == false)
			{
				// Here the column is written without the SLA_MATRIX table prefix, unlike in the
				// two Get overloads.
				condition.AppendFormat(" AND {0} != {1}", "PENDING_DELETION", 1);
			}

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = condition.ToString();


			try
			{
				DataAccessService.AddParameter("@idIncident", DataDefinitions.IncidentIdColumn, incident.Identifier);
				return LoadCollection(loadSpan, query);
			}
			finally
			{
				// Runs even when loading throws, so @idIncident is never left on the shared
				// DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		#endregion custom methods

		#region data definitions

		private class DataDefinitions : ServiceLevelAgreementMatrixProvider.DataDefinitions
		{
			public const string IdIncident = "ID_INCIDENT";
			public static readonly ColumnInfo IdIncidentColumn =
				new ColumnInfo(IdIncident, ParameterType.Integer, sizeof(Int32));
		}

		#endregion data definitions
	}
}
