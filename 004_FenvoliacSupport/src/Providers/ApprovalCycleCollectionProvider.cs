using System;
using System.Text;
using System.Collections.Generic;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;

namespace Fenvolia.cSupport.Providers
{
	/// <summary>
	/// Collection-level reads of approval cycles, each built as a custom WHERE condition on the
	/// APPROVAL_CYCLES table.
	/// </summary>
	internal class ApprovalCycleCollectionProvider : Generated.ApprovalCycleProviderBase
	{
		#region DataDefinitions

		/// <summary>
		/// Defines all of the tables and columns for the Approval Cycle provider collection level.
		/// </summary>
		private class DataDefinitions : cSupport.Providers.ApprovalCycleProvider.DataDefinitions
		{
			public const string ApprovalWorkflowPayloadApprovalCyclesTable = "APPROVAL_WORKFLOW_PAYLOAD_APPROVAL_CYCLES";

			public const string ApprovalWorkflowPayloadForeignKey = "ID_APPROVAL_WORKFLOW_PAYLOAD";
			public const string ApprovalCycleForeignKey = "ID_APPROVAL_CYCLES";
		}

		#endregion		// END - DataDefinitions

		/// <summary>
		/// Get the approval cycles
		/// </summary>
		/// <param name="loadSpan">The load span of reference objects to load</param>
		/// <param name="includePendingDeletion">Whether or not to return approval cycles that are pending deletion</param>
		/// <returns>A ApprovalCycleCollection</returns>
		internal ApprovalCycleCollection Get(ApprovalCycleLoadSpan loadSpan, bool includePendingDeletion)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();

			// With includePendingDeletion true no condition is set, so every cycle is returned.
			if (!includePendingDeletion)
			{
				query.CustomWhereCondition = 
					string.Format
					(
						" {0}.{1} != 1 ",
						"APPROVAL_CYCLES",
						"PENDING_DELETION"
					);
			}

			query.SortExpression = "Name ASC";

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Get approval cycles
		/// </summary>
		/// <param name="query">The entity query</param>
		/// <param name="loadSpan">The load span of entities to load</param>
		/// <param name="includePendingDeletion">Whether or not to return approval cycles that are pending deletion</param>
		/// <returns>An approval cycle collection</returns>
		internal ApprovalCycleCollection Get(EntityQuery query, ApprovalCycleLoadSpan loadSpan, bool includePendingDeletion)
		{
			if (query == null)
			{
				throw new ArgumentNullException("query");
			}

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// Add the pending deletion clause if required
			if (!includePendingDeletion)
			{
				string condition = string.Format
									(
										" {0}.{1} != 1 ",
										"APPROVAL_CYCLES",
										"PENDING_DELETION"
									);

				// The caller's query is changed in place. Any condition it already holds is kept
				// and joined with AND, e.g. "X = 1" becomes "(X = 1) AND
				// APPROVAL_CYCLES.PENDING_DELETION != 1 ".
				if (query.CustomWhereCondition.Length > 0)
				{
					query.CustomWhereCondition = string.Format("({0}) AND {1}", query.CustomWhereCondition, condition);
				}
				else
				{
					query.CustomWhereCondition = condition;
				}
			}

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Get approval cycles by identifier
		/// </summary>
		/// <param name="identifiers">List of the approval cycle identifiers</param>
		/// <param name="loadSpan">Reference objects to load</param>
		/// <param name="inclusive">True or false stating whether the passed in 
		/// identifiers should be used as an inclusive or exclusive query</param>
		/// <returns>An ApprovalCycle Collection</returns>
		internal ApprovalCycleCollection Get(List<int> identifiers, ApprovalCycleLoadSpan loadSpan, bool inclusive)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder whereCondition = new StringBuilder();
			// This overload always leaves out cycles pending deletion. The inclusive flag only
			// switches between IN and NOT IN over the identifiers.
			whereCondition.AppendFormat
							(
								"{0}.{3} != 1 AND {0}.{1} {2} IN (", 
								"APPROVAL_CYCLES", 
								"ID",
								inclusive ? "" : "NOT",
								"PENDING_DELETION"
							);

			foreach (int identifier in identifiers)
			{
				whereCondition.Append(identifier.ToString());
				whereCondition.Append(",");
			}

			// Drops the comma after the last identifier, e.g. "(3,7," becomes "(3,7" before the
			// closing bracket is added.
			if (identifiers.Count > 0)
			{
				whereCondition.Remove(whereCondition.Length - 1, 1);
				whereCondition.Append(")");
			}
			else
			{
				// An empty list matches no identifier, so IN selects nothing and NOT IN selects every cycle.
				whereCondition.Length = 0;
				whereCondition.AppendFormat
								(
									"{0}.{1} != 1 AND {2}",
									"APPROVAL_CYCLES",
									"PENDING_DELETION",
									inclusive ? "1 = 0" : "1 = 1"
								);
			}

			EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = whereCondition.ToString();
			query.SortExpression = "Name ASC";

			return this.LoadCollection(loadSpan, query);
		}

		/// <summary>
		/// Gets all of the ad hoc approval cycles.
		/// </summary>
		/// <param name="loadSpan">The load span of reference objects to load</param>
		/// <returns>An <see cref="ApprovalCycleCollection"/>.</returns>
		internal ApprovalCycleCollection GetAdHocCycles(ApprovalCycleLoadSpan loadSpan)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery query = new EntityQuery();
			// Returns only ad hoc cycles, and never those pending deletion.
			query.CustomWhereCondition = 
				string.Format
				(
					" {0}.{1} != 1 AND {0}.{2} = 1",
					"APPROVAL_CYCLES",
					"PENDING_DELETION",
					"IS_AD_HOC"
				);

			query.SortExpression = "Name ASC";

			return this.LoadCollection(loadSpan, query);
		}
	} /// End of Class
}
