using System;
using System.Text;
using Fenvolia.Exceptions;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.cSupport.Services;


namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// CollectionProvider Class for PurchaseStatus Entities.
	/// </summary>
	internal class PurchaseStatusCollectionProvider : Fenvolia.cSupport.Providers.Generated.PurchaseStatusProviderBase
	{
		#region Class DataDefinitions

		/// <summary>
		/// Uses the database schema details of the PurchaseStatus provider.
		/// </summary>
		private new class DataDefinitions : PurchaseStatusProvider.DataDefinitions
		{
		}

		#endregion Class DataDefinitions

		#region Get Method

		/// <summary>
		/// Gets a PurchaseStatusCollection based on a LoadSpan or Multiple LoadSpans.
		/// </summary>
		internal PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Set the default whereClause to restrict pending deletion
			EntityQuery query = null;
			// Without this filter the query stays null, so LoadCollection gets no extra condition
			// and rows pending deletion are returned too.
			if (includePendingDeletion == false)
			{
				query = new EntityQuery();
				query.CustomWhereCondition = String.Format(" {0}.{1} != 1 ",
						DataDefinitions.Table,
						DataDefinitions.PendingDeletionColumn);
			}

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets a PurchaseStatusCollection based on a LoadSpan or Multiple LoadSpans.
		/// </summary>
		internal PurchaseStatusCollection Get(EntityQuery query, PurchaseStatusLoadSpan loadSpan, Boolean includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			ValidateLoadSpan(loadSpan, "loadSpan");

			if (includePendingDeletion == false)
			{
				// The caller's query object is changed in place. Passing the same instance again
				// appends the pending-deletion condition a second time.
				String pendingDeletionStatement = String.Format(" {0}.{1} != 1 ",
						DataDefinitions.Table,
						DataDefinitions.PendingDeletionColumn);

				// Set the statement in the query, if the query does not contain custom statements
				// then just use it, otherwise and add it to the end of that
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = String.Format("({0}) AND {1}",
							query.CustomWhereCondition,
							pendingDeletionStatement);
				}
				else
				{
					query.CustomWhereCondition = pendingDeletionStatement;
				}
			}

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets a PurchaseStatusCollection based on a LoadSpan, Pending Deletion, and types.
		/// </summary>
		internal PurchaseStatusCollection Get(PurchaseStatusLoadSpan loadSpan, PurchaseStatusTypes types, Boolean includePendingDeletion, 
				Boolean orderByPosition)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Build where statment based on the types going in
			StringBuilder whereClause = new StringBuilder("(");
			// The flag returned by each call tells the next call whether it needs an OR. With both
			// Header and Line set, the group reads (TYPE = x OR TYPE = y), using the enum's
			// integer values.
			Boolean hasStatement = AppendTypeWhereClause(whereClause, types, PurchaseStatusTypes.Header, false);
			hasStatement = AppendTypeWhereClause(whereClause, types, PurchaseStatusTypes.Line, hasStatement);

			// Closing the group keeps the OR between types from binding across the AND added
			// below.
			whereClause.Append(")");

			if (includePendingDeletion == false)
			{
				whereClause.AppendFormat(" AND {0}.{1} != 1 ", DataDefinitions.Table, DataDefinitions.PendingDeletionColumn);
			}

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = whereClause.ToString();

			if (orderByPosition)
			{
				query.SortExpression = "Position ASC";
			}

			// Set the default whereClause to restrict pending deletion
			query.CustomWhereCondition = whereClause.ToString();

			return base.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Appends a type clause to the where clause if the type is present.
		/// </summary>
		private Boolean AppendTypeWhereClause(StringBuilder whereClause, PurchaseStatusTypes types, PurchaseStatusTypes type, Boolean appendOrStatement)
		{
			// Types is tested as a set of flags, and each requested flag adds one TYPE term.
			if ((types & type) > 0)
			{
				if (appendOrStatement)
				{
					whereClause.Append(" OR ");
				}

				whereClause.Append("TYPE = ");
				whereClause.Append((int)(type));

				return true;
			}

			// When this type is absent, the incoming flag is passed through, so a later term still
			// gets its OR.
			return appendOrStatement;
		}
		#endregion Get Method
	}
}
