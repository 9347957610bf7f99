/*
 * Builds filtered reads of problem statuses by turning arguments into a custom SQL where condition
 * on an EntityQuery, which goes with the load span to the inherited LoadCollection. Unless
 * pending-deletion rows are asked for, each overload excludes rows whose
 * PROBLEM_STATUSES.PENDING_DELETION equals 1.
 */
using System;
using System.Text;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers
{
	internal class ProblemStatusCollectionProvider : Generated.ProblemStatusProviderBase
	{
		#region Select Methods
		internal ProblemStatusCollection
		Get(ProblemStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// With pending-deletion rows included, the query stays null and LoadCollection gets no
			// condition.
			EntityQuery query = null;

			if (includePendingDeletion == false)
			{
				query = new EntityQuery();
				query.CustomWhereCondition = String.Format(" {0}.{1} != 1 ",
					"PROBLEM_STATUSES",
					"PENDING_DELETION");
			}

			return LoadCollection(loadSpan, query);
		}

		internal ProblemStatusCollection
		Get(EntityQuery query, ProblemStatusLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (null == query)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			if (includePendingDeletion == false)
			{
				string pendingDeletionWhere = String.Format(" {0}.{1} != 1 ",
			        "PROBLEM_STATUSES",
			        "PENDING_DELETION");

				// The caller's condition is wrapped in parentheses so an OR inside it cannot
				// bypass the added test; the caller's query object is changed in place.
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = String.Format("({0}) AND {1}",
					    query.CustomWhereCondition,
					    pendingDeletionWhere);
				}
				else
				{
					query.CustomWhereCondition = pendingDeletionWhere;
				}
			}

			return LoadCollection(loadSpan,  query);
		}

		internal ProblemStatusCollection
		Get(ProblemStatusLoadSpan loadSpan, ProblemStatusTypes types, bool includePendingDeletion, bool orderByPosition)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// With both flags set this yields "(TYPE = <Problem> OR TYPE = <OpenProblem>)"; with
			// only OpenProblem set, the first call returns false, so no OR is written.
			StringBuilder whereClause = new StringBuilder("(");

			bool appendOrStatement = AppendTypeWhereClause(whereClause, types, ProblemStatusTypes.Problem, false);
			AppendTypeWhereClause(whereClause, types, ProblemStatusTypes.OpenProblem, appendOrStatement);

			whereClause.Append(")");

			if (includePendingDeletion == false)
			{
				whereClause.AppendFormat(" AND {0}.{1} != 1 ",
			        "PROBLEM_STATUSES",
			        "PENDING_DELETION");
			}

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = whereClause.ToString();

			if (orderByPosition == true)
			{
				query.SortExpression = "Position ASC";
			}

			return LoadCollection(loadSpan, query);
		}

		private bool
		AppendTypeWhereClause(StringBuilder whereClause, ProblemStatusTypes types,
		                      ProblemStatusTypes type, bool appendOrStatement)
		{
			// Returns whether any type test has been written so far, so the next call knows to
			// prefix OR; a flag absent from types leaves the builder alone and passes the incoming
			// state through.
			if ((types & type) > 0)
			{
				if (appendOrStatement == true)
				{
					whereClause.Append(" OR ");
				}

				whereClause.Append("TYPE = ");
				whereClause.Append((int) type);

				return true;
			}

			return appendOrStatement;
		}
		#endregion Select Methods

		private class DataDefinitions : ProblemStatusProvider.DataDefinitions
		{
		}
	}
}
