/*
 * Maps the workflow cycle approver history entity to the
 * WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP table, which holds one text column and four
 * optional foreign keys to approver and approval-history rows. DataDefinitionsBase turns property
 * paths into qualified column names and join clauses, which EntityQuery uses when
 * GetSelectStatement and GetCollectionCount build SQL. Reads go from GetSelectStatement through
 * GetReader into LoadFromReader, which fills only the columns the load span asked for; Insert and
 * Update write only the columns the load span marks dirty. Every command's parameters live on the
 * shared DataAccessService, so each operation adds its parameters before executing and clears them
 * afterwards in a finally block. Insert, Update, the Load and LoadCollection paths and
 * GetCollectionCount each log and retry once when SQL Server reports deadlock error 1205.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Text;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is the base class that provides virtual methods and defines columns
	/// available for the Workflow Cycle Approver History entity set.
	/// </summary>
	internal abstract class WorkflowCycleApproverHistoryProviderBase : ProviderBase
	{
		#region <<DATA DEFINITION - BEGIN>>

		/// <summary>
		/// Holds the table and column names with their parameter metadata, plus the static
		/// resolvers that EntityQuery calls through delegates to map property paths onto SQL for
		/// this table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table/Column Names

			public const string Table = "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP";

			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn =
				new ColumnInfo(Identifier, ParameterType.Integer);

			public const string Synopsis = "SYNOPSIS";
			/// <summary>
			/// Synopsis is bound as a wide-char parameter of size 50, in both Insert and Update.
			/// </summary>
			public static readonly ColumnInfo SynopsisColumn =
				new ColumnInfo(Synopsis, ParameterType.WChar, 50);

			public const string WorkflowCycleApproverIdentifier = "ID_APPROVER";
			/// <summary>
			/// Foreign key column; the resolvers below also use it as the second half of the join
			/// alias WORKFLOW_CYCLE_APPROVERS__ID_APPROVER.
			/// </summary>
			public static readonly ColumnInfo WorkflowCycleApproverIdentifierColumn =
				new ColumnInfo(WorkflowCycleApproverIdentifier, ParameterType.Integer);

			public const string IncidentApprovalHistoryEntryIdentifier = "ID_INCIDENT_ENTRY";
			/// <summary>
			/// Foreign key column; it forms the join alias
			/// INCIDENT_APPROVAL_HISTORY__ID_INCIDENT_ENTRY.
			/// </summary>
			public static readonly ColumnInfo IncidentApprovalHistoryEntryIdentifierColumn =
				new ColumnInfo(IncidentApprovalHistoryEntryIdentifier, ParameterType.Integer);

			public const string ChangeApprovalHistoryEntryIdentifier = "ID_CHANGE_ENTRY";
			/// <summary>
			/// Foreign key column; it forms the join alias
			/// CHANGE_APPROVAL_HISTORY__ID_CHANGE_ENTRY.
			/// </summary>
			public static readonly ColumnInfo ChangeApprovalHistoryEntryIdentifierColumn =
				new ColumnInfo(ChangeApprovalHistoryEntryIdentifier, ParameterType.Integer);

			public const string PurchaseApprovalHistoryEntryIdentifier = "ID_PURCHASE_ENTRY";
			/// <summary>
			/// Foreign key column; it forms the join alias
			/// PURCHASE_APPROVAL_HISTORY__ID_PURCHASE_ENTRY.
			/// </summary>
			public static readonly ColumnInfo PurchaseApprovalHistoryEntryIdentifierColumn =
				new ColumnInfo(PurchaseApprovalHistoryEntryIdentifier, ParameterType.Integer);

			#endregion

			#region PropertyName Resolvers

			/// <summary>
			/// Maps a property expression, which may be followed by a space and more text such as a
			/// sort direction, to a qualified column reference. Paths into a related entity go to
			/// that entity's data definition with the same alias that AddJoinsForPropertyName gives
			/// its join, so the column and the join agree. Only Identifier and Synopsis resolve
			/// here; any other name throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(
				string valueContainingPropertyName,
				string tableAlias)
			{
				// Initialize the table alias if it wasn't specified
				if (string.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }

				// This should be defined in all custom data definition classes
				string path = tableAlias + ".";

				// Check to see if this is a request to resolve a property in a
				// contained entity
				if (valueContainingPropertyName.StartsWith("WorkflowCycleApprover."))
				{
					// Example: "WorkflowCycleApprover.Identifier" becomes "Identifier" and is
					// resolved against alias WORKFLOW_CYCLE_APPROVERS__ID_APPROVER, the same alias
					// the matching join is given.
					valueContainingPropertyName = valueContainingPropertyName.Replace("WorkflowCycleApprover.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.WorkflowCycleApproverProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "WORKFLOW_CYCLE_APPROVERS", WorkflowCycleApproverIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("IncidentApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentApprovalHistoryEntry.", string.Empty);
					// Same delegation for the incident history entry, under alias
					// INCIDENT_APPROVAL_HISTORY__ID_INCIDENT_ENTRY.
					return Fenvolia.cSupport.Providers.Generated.IncidentApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENT_APPROVAL_HISTORY", IncidentApprovalHistoryEntryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ChangeApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalHistoryEntry.", string.Empty);
					// Same delegation for the change history entry, under alias
					// CHANGE_APPROVAL_HISTORY__ID_CHANGE_ENTRY.
					return Fenvolia.cSupport.Providers.Generated.ChangeApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_APPROVAL_HISTORY", ChangeApprovalHistoryEntryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseApprovalHistoryEntry.", string.Empty);
					// Same delegation for the purchase history entry, under alias
					// PURCHASE_APPROVAL_HISTORY__ID_PURCHASE_ENTRY.
					return Fenvolia.cSupport.Providers.Generated.PurchaseApprovalHistoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASE_APPROVAL_HISTORY", PurchaseApprovalHistoryEntryIdentifier));
				}

				// Otherwise, looks for the property within this data definition
				if (valueContainingPropertyName.Equals("Identifier") ||
						valueContainingPropertyName.StartsWith("Identifier "))
				{
					// The match needs the whole value, or the name followed by a space, so a
					// longer name that merely starts with Identifier does not match. With no
					// alias, "Identifier DESC" becomes
					// "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.ID DESC".
					return valueContainingPropertyName.Replace("Identifier", path + Identifier);
				}

				if (valueContainingPropertyName.Equals("Synopsis") ||
						valueContainingPropertyName.StartsWith("Synopsis "))
				{
					// Example: "Synopsis ASC" under table alias X becomes "X.SYNOPSIS ASC".
					return valueContainingPropertyName.Replace("Synopsis", path + Synopsis);
				}

				// No matching property name was found.
				throw new NotSupportedException(string.Format(
					"A supported property name was not found in \"{0}\".",
					valueContainingPropertyName));
			}

			/// <summary>
			/// Adds to joins the JOIN clauses that a property path needs, then recurses into the
			/// related entity's data definition for deeper paths, passing the new alias as that
			/// level's table alias. The innerJoin flag picks INNER or LEFT OUTER for every clause
			/// added along the way. A name with no known prefix adds nothing and does not throw, so
			/// plain columns of this table need no join.
			/// </summary>
			public static void AddJoinsForPropertyName(
				string valueContainingPropertyName,
				List<string> joins,
				bool innerJoin,
				string tableAlias)
			{
				// Initialize the table alias if it wasn't specified
				if (string.IsNullOrEmpty(tableAlias)) { tableAlias = Table; }

				// Handle contained entities.
				string joinTableAlias = null;

				if (valueContainingPropertyName.StartsWith("WorkflowCycleApprover."))
				{
					// The alias joins the target table name and the foreign key column, so each
					// relationship gets its own alias, and it matches the one ResolvePropertyName
					// uses.
					joinTableAlias = string.Format("{0}__{1}", "WORKFLOW_CYCLE_APPROVERS", WorkflowCycleApproverIdentifier);

					// A join is added only when no existing entry already contains the alias, so
					// several properties reached through the same relationship share one join.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// Example with no alias and innerJoin false: " LEFT OUTER JOIN
						// WORKFLOW_CYCLE_APPROVERS AS WORKFLOW_CYCLE_APPROVERS__ID_APPROVER ON
						// WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.ID_APPROVER =
						// WORKFLOW_CYCLE_APPROVERS__ID_APPROVER.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							"WORKFLOW_CYCLE_APPROVERS",
							joinTableAlias,
							tableAlias,
							WorkflowCycleApproverIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("WorkflowCycleApprover.", string.Empty);
					// The rest of the path is passed on with the new alias, so a path two levels
					// deep chains a second join off this one.
					Fenvolia.cSupport.Providers.Generated.WorkflowCycleApproverProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("IncidentApprovalHistoryEntry."))
				{
					// Alias for the incident history join, built the same way as the approver
					// alias.
					joinTableAlias = string.Format("{0}__{1}", "INCIDENT_APPROVAL_HISTORY", IncidentApprovalHistoryEntryIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							"INCIDENT_APPROVAL_HISTORY",
							joinTableAlias,
							tableAlias,
							IncidentApprovalHistoryEntryIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("IncidentApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.IncidentApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("ChangeApprovalHistoryEntry."))
				{
					// Alias for the change history join, built the same way as the approver alias.
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_APPROVAL_HISTORY", ChangeApprovalHistoryEntryIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							"CHANGE_APPROVAL_HISTORY",
							joinTableAlias,
							tableAlias,
							ChangeApprovalHistoryEntryIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.ChangeApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("PurchaseApprovalHistoryEntry."))
				{
					// Alias for the purchase history join, built the same way as the approver
					// alias.
					joinTableAlias = string.Format("{0}__{1}", "PURCHASE_APPROVAL_HISTORY", PurchaseApprovalHistoryEntryIdentifier);

					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin ? "INNER" : "LEFT OUTER"),
							"PURCHASE_APPROVAL_HISTORY",
							joinTableAlias,
							tableAlias,
							PurchaseApprovalHistoryEntryIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("PurchaseApprovalHistoryEntry.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.PurchaseApprovalHistoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}

			#endregion
		}

		#endregion <<DATA DEFINITION - END>>

		#region <<CRUD>>

		#region <<GET>>

		/// <summary>
		/// Validates the key and load span, creates an entity that holds only that key, and fills
		/// it through Load. Load throws EntryNotFoundException when no row has the key, so this
		/// never returns null.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory entity = new Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory(identifier, loadSpan);
			return Load(entity);
		}

		#endregion <<GET>>

		#region <<FILL>>

		/// <summary>
		/// Fills an already constructed entity in place, using its own Identifier and LoadSpan. The
		/// value Load returns is ignored because it is the same instance that was passed in.
		/// </summary>
		internal virtual void Fill(
			Fenvolia.cSupport.Entities.Generated.WorkflowCycleApproverHistoryBase workflowCycleApproverHistory)
		{
			Load(workflowCycleApproverHistory);
		}

		#endregion <<FILL>>

		#region <<INSERT>>

		internal virtual void Insert(
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory)
		{
			// The first attempt allows a single retry on deadlock.
			Insert(workflowCycleApproverHistory, true);
		}

		/// <summary>
		/// Builds an INSERT that names only the columns whose load-span state is Dirty, executes
		/// it, and reads the new key back through an output parameter. On error 1205 with
		/// reTryOnSqlException true it logs, clears the parameters and calls itself once with
		/// false, so a second deadlock is rethrown.
		/// </summary>
		private void Insert(
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory,
			bool reTryOnSqlException)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory", false);
			ValidateLoadSpan(workflowCycleApproverHistory.LoadSpan, "workflowCycleApproverHistory.LoadSpan");

			// Stays 0 unless the statement runs and the output parameter is read.
			int identifier = 0;

			try
			{
				#region Build Insert SQL Statement

				// This is the base insert statement
				StringBuilder insertStatement = new StringBuilder("INSERT INTO WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP");

				// Check for changes to the entity before attempting to build a complete insert statement
				if (workflowCycleApproverHistory.LoadSpan.IsDirty)
				{
					// Continue to build the insert statement
					insertStatement.Append(" (");
					// The column list and the VALUES list are built in step, so the n-th column
					// name always lines up with the n-th parameter.
					StringBuilder valuesClause = new StringBuilder(" VALUES (");

					if (workflowCycleApproverHistory.LoadSpan.Synopsis.State == LoadSpanState.Dirty)
					{
						// A null Synopsis is sent as database NULL instead of as a null value.
						if (workflowCycleApproverHistory.Synopsis == null)
						{
							DataAccessService.AddParameter("@Synopsis",
								DataDefinitionsBase.SynopsisColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Synopsis",
								DataDefinitionsBase.SynopsisColumn,
								workflowCycleApproverHistory.Synopsis);
						}

						insertStatement.AppendFormat("[{0}],", "SYNOPSIS");
						valuesClause.Append("@Synopsis,");
					}

					if (workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.State == LoadSpanState.Dirty)
					{
						// A missing related entity, or one not yet saved (IsNew), is written as
						// NULL because it has no database key yet.
						if (workflowCycleApproverHistory.WorkflowCycleApprover == null || workflowCycleApproverHistory.WorkflowCycleApprover.IsNew)
						{
							DataAccessService.AddParameter("@WorkflowCycleApproverIdentifier",
								DataDefinitionsBase.WorkflowCycleApproverIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@WorkflowCycleApproverIdentifier",
								DataDefinitionsBase.WorkflowCycleApproverIdentifierColumn,
								workflowCycleApproverHistory.WorkflowCycleApprover.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_APPROVER");
						valuesClause.Append("@WorkflowCycleApproverIdentifier,");
					}
					// Same NULL rule for the incident history entry.
					if (workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Dirty)
					{
						if (workflowCycleApproverHistory.IncidentApprovalHistoryEntry == null || workflowCycleApproverHistory.IncidentApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn,
								workflowCycleApproverHistory.IncidentApprovalHistoryEntry.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_INCIDENT_ENTRY");
						valuesClause.Append("@IncidentApprovalHistoryEntryIdentifier,");
					}
					// Same NULL rule for the change history entry.
					if (workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Dirty)
					{
						if (workflowCycleApproverHistory.ChangeApprovalHistoryEntry == null || workflowCycleApproverHistory.ChangeApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn,
								workflowCycleApproverHistory.ChangeApprovalHistoryEntry.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_CHANGE_ENTRY");
						valuesClause.Append("@ChangeApprovalHistoryEntryIdentifier,");
					}
					// Same NULL rule for the purchase history entry.
					if (workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Dirty)
					{
						if (workflowCycleApproverHistory.PurchaseApprovalHistoryEntry == null || workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.IsNew)
						{
							DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier",
								DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn,
								workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.Identifier);
						}

						insertStatement.AppendFormat("[{0}],", "ID_PURCHASE_ENTRY");
						valuesClause.Append("@PurchaseApprovalHistoryEntryIdentifier,");
					}

					// Every appended column and parameter ends in a comma, so the last comma is
					// cut here. Example with only Synopsis dirty: "INSERT INTO
					// WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP ([SYNOPSIS]) VALUES
					// (@Synopsis)".
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valuesClause.Remove(valuesClause.Length - 1, 1);

					valuesClause.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(valuesClause.ToString());
				}
				else
				{
					// With nothing dirty, the row is inserted using column defaults only.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// Output parameter of size 4 that receives the generated key.
				DataAccessService.AddParameter("@identifier",
					ParameterDirection.Output, ParameterType.Integer, 4);

				// SCOPE_IDENTITY returns the identity value generated in the current scope, so the
				// key of this row is read in the same batch as the insert.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				#endregion

				// Every parameter the statement names by @ must already be added to
				// DataAccessService before this call.
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				// Copies the key into identifier for SetIdentifier below.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(SqlException ex)
			{
				// Only error number 1205, and only on the first attempt, is retried; every other
				// SQL error is rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(string.Format(
						@"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Error);

					// Parameters from the failed attempt are cleared first, because the retry adds
					// the same names again.
					DataAccessService.ClearParameters();
					Insert(workflowCycleApproverHistory, false);
					// The nested call sets the identifier itself, so returning here keeps this
					// call from overwriting it with 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on failure and after a retry, so this command's parameters are
				// not left on the shared service for the next one.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful first attempt; the entity receives the key that
			// SCOPE_IDENTITY produced.
			workflowCycleApproverHistory.SetIdentifier(identifier);
		}

		#endregion <<INSERT>>

		#region <<UPDATE>>

		internal virtual void Update(
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory)
		{
			// The first attempt allows a single retry on deadlock.
			Update(workflowCycleApproverHistory, true);
		}

		/// <summary>
		/// Builds an UPDATE that sets only Dirty columns and targets the row by ID. It follows the
		/// same one-retry rule as Insert.
		/// </summary>
		private void Update(
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory,
			bool reTryOnSqlException)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");
			ValidateLoadSpan(workflowCycleApproverHistory.LoadSpan, "workflowCycleApproverHistory.LoadSpan");
			// Exits before any parameter is added when nothing in the base entity changed, so no
			// database call is made and nothing needs clearing.
			if (!workflowCycleApproverHistory.LoadSpan.IsBaseDirty) { return; }

			StringBuilder updateStatement = new StringBuilder("UPDATE WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP SET ");
			try
			{
				#region Build Update SQL Statement

				if (workflowCycleApproverHistory.LoadSpan.Synopsis.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Synopsis",
						DataDefinitionsBase.SynopsisColumn,
						workflowCycleApproverHistory.Synopsis);

					// Each SET item ends in a comma; the last one is cut before the WHERE clause
					// is added.
					updateStatement.AppendFormat("[{0}]{1}", "SYNOPSIS", " = @Synopsis,");
				}
				if (workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.State == LoadSpanState.Dirty)
				{
					// An unsaved related entity is written as NULL because it has no key yet.
					if (workflowCycleApproverHistory.WorkflowCycleApprover.IsNew)
					{
						DataAccessService.AddParameter("@WorkflowCycleApproverIdentifier",
							DataDefinitionsBase.WorkflowCycleApproverIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@WorkflowCycleApproverIdentifier",
							DataDefinitionsBase.WorkflowCycleApproverIdentifierColumn,
							workflowCycleApproverHistory.WorkflowCycleApprover.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_APPROVER", " = @WorkflowCycleApproverIdentifier,");
				}
				if (workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.State == LoadSpanState.Dirty)
				{
					// Same NULL rule for the incident history entry.
					if (workflowCycleApproverHistory.IncidentApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@IncidentApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.IncidentApprovalHistoryEntryIdentifierColumn,
							workflowCycleApproverHistory.IncidentApprovalHistoryEntry.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_INCIDENT_ENTRY", " = @IncidentApprovalHistoryEntryIdentifier,");
				}
				if (workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.State == LoadSpanState.Dirty)
				{
					// Same NULL rule for the change history entry.
					if (workflowCycleApproverHistory.ChangeApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.ChangeApprovalHistoryEntryIdentifierColumn,
							workflowCycleApproverHistory.ChangeApprovalHistoryEntry.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_CHANGE_ENTRY", " = @ChangeApprovalHistoryEntryIdentifier,");
				}
				if (workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.State == LoadSpanState.Dirty)
				{
					// Same NULL rule for the purchase history entry.
					if (workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.IsNew)
					{
						DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@PurchaseApprovalHistoryEntryIdentifier",
							DataDefinitionsBase.PurchaseApprovalHistoryEntryIdentifierColumn,
							workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.Identifier);
					}

					updateStatement.AppendFormat("[{0}]{1}", "ID_PURCHASE_ENTRY", " = @PurchaseApprovalHistoryEntryIdentifier,");
				}

				// Example with only Synopsis dirty: "UPDATE
				// WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP SET [SYNOPSIS] = @Synopsis WHERE
				// ID = @identifier".
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

				// Here @identifier is an input holding the entity's existing key, unlike the
				// output parameter that Insert uses.
				DataAccessService.AddParameter("@identifier",
					DataDefinitionsBase.IdentifierColumn, workflowCycleApproverHistory.Identifier);


				#endregion

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(string.Format(
						@"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine,
						ExceptionManager.BuildMessage(ex)),
						LogEntryLevel.Error);

					DataAccessService.ClearParameters();
					// Update returns no result, so after the retry control falls through to the
					// finally block.
					Update(workflowCycleApproverHistory, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		#endregion <<UPDATE>>

		#region <<LOAD>>

		protected Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowCycleApproverHistoryBase workflowCycleApproverHistory)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");

			EntityQuery entityQuery = new EntityQuery();
			// Produces "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.ID = @identifier", qualified
			// with the table name like the selected columns.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier",
				"WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP",
				"ID");

			try
			{
				// Must be added before the nested Load executes the select that refers to it.
				DataAccessService.AddParameter("@identifier",
					DataDefinitionsBase.IdentifierColumn, workflowCycleApproverHistory.Identifier);

				return Load(workflowCycleApproverHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		protected Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowCycleApproverHistoryBase workflowCycleApproverHistory,
			EntityQuery entityQuery)
		{
			// The first attempt allows a single retry on deadlock.
			return Load(workflowCycleApproverHistory, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row of the select into the given entity, which must be a
		/// WorkflowCycleApproverHistory for the cast to succeed. When no row comes back it throws
		/// EntryNotFoundException carrying the Identifier; that is not a SqlException, so it is
		/// never retried.
		/// </summary>
		private Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Load(Fenvolia.cSupport.Entities.Generated.WorkflowCycleApproverHistoryBase workflowCycleApproverHistory,
			EntityQuery entityQuery,
			bool reTryOnSqlException)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");

			IDataReader reader = null;

			try
			{
				reader = GetReader(workflowCycleApproverHistory.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// Only the first row is used; any further rows are ignored.
					return LoadFromReader((Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory)workflowCycleApproverHistory, reader);
				}
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", workflowCycleApproverHistory.Identifier.ToString());
					throw ex;
				}
			}
			catch(SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(String.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null) { reader.Close(); }

					// Passing false means a second deadlock is rethrown.
					return Load(workflowCycleApproverHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		/// <summary>
		/// Returns the first matching row as a new entity, or null when the query matches nothing,
		/// unlike the entity overload, which throws.
		/// </summary>
		protected Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Load(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory Load(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery,
			bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The entity is built from the ID column, which GetColumnsToSelect always
					// includes; 0 is the fallback given to the helper.
					return LoadFromReader(new Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch(SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(String.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null) { reader.Close(); }

					// Passing false means a second deadlock is rethrown.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion <<LOAD>>

		#region <<LOAD COLLECTION>>

		/// <summary>
		/// Picks the command timeout: the query's SqlTimeout when a query is given, otherwise 30.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection LoadCollection(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection LoadCollection(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new collection. An empty result gives an empty collection, not
		/// null.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection LoadCollection(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout,
			bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection workflowCycleApproverHistoryCollection = new Fenvolia.cSupport.Entities.Collections.WorkflowCycleApproverHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading stays true while the rows are added and is reset after the last
					// one.
					workflowCycleApproverHistoryCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory = null;

					// A do-while is used because the Read above has already moved onto the first
					// row.
					do
					{
						// Each row gets its own entity, but all of them share the same loadSpan
						// instance.
						workflowCycleApproverHistory = new Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						workflowCycleApproverHistoryCollection.Add(LoadFromReader(workflowCycleApproverHistory, reader));
					} while (reader.Read());

					workflowCycleApproverHistoryCollection.IsLoading = false;
				}

				return workflowCycleApproverHistoryCollection;
			}
			catch(SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(String.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null) { reader.Close(); }

					// Passing false means a second deadlock is rethrown.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) { reader.Close(); }
			}
		}

		#endregion <<LOAD COLLECTION>>

		#region <<GET COLLECTION COUNT>>

		/// <summary>
		/// Same timeout rule as LoadCollection: the query's SqlTimeout, or 30 when no query is
		/// given.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts rows using the same joins and WHERE clause that GetSelectStatement builds,
		/// without paging or sorting. Example with no query: "SELECT
		/// COUNT(WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.ID) FROM
		/// WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP".
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStatement = new StringBuilder();
			countStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
				"WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP",
				"ID");

			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause so conditions on related properties
				// can refer to the join aliases.
				countStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				countStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the unboxing cast matches the scalar's
				// type.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					// SQL error 1205 indicates a traditional deadlock. In this case, the operation
					// will be re-tried. For sites with heavy transactional volume, modification of
					// records may occasionally result in similar errors- and the act of retrying
					// the operation generally works.
					// If the SQL error is found to occur often, refactoring the insert statement into
					// a transaction may be appropriat in project overrides.

					LoggingManager.Publish(String.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// Passing false means a second deadlock is rethrown.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion <<GET COLLECTION COUNT>>

		#region <<Getting Data Reader>>

		/// <summary>
		/// This overload always uses 30, whatever SqlTimeout the query holds; the single-entity
		/// Load methods reach the database through it.
		/// </summary>
		protected IDataReader GetReader(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Builds the select and executes it, handing back an open reader; the caller must close
		/// it, as every caller here does in a finally block.
		/// </summary>
		protected IDataReader GetReader(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery,
			int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text,
				selectStatement,
				out reader,
				commandTimeout);

			return reader;
		}

		#endregion <<Getting Data Reader>>

		#region <<Load From Reader>>

		/// <summary>
		/// Copies the selected columns into the entity only when LoadProperties is set; otherwise
		/// the entity comes back with just its key. Properties whose load-span state is Dirty are
		/// skipped so unsaved changes are kept, and the conditions match GetColumnsToSelect, so
		/// only columns in the reader are read.
		/// </summary>
		protected Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory LoadFromReader(
			Fenvolia.cSupport.Entities.WorkflowCycleApproverHistory workflowCycleApproverHistory,
			IDataReader reader)
		{
			ValidateEntity(workflowCycleApproverHistory, "workflowCycleApproverHistory");

			if (workflowCycleApproverHistory.LoadSpan.LoadProperties)
			{
				// The loading status stays true while properties are assigned from the row and is
				// set back to false at the end.
				workflowCycleApproverHistory.SetLoadingStatus(true);

				if (workflowCycleApproverHistory.LoadSpan.Synopsis.Load
					&& workflowCycleApproverHistory.LoadSpan.Synopsis.State !=
						LoadSpanState.Dirty)
				{
						// string.Empty is the fallback handed to the helper.
						workflowCycleApproverHistory.Synopsis = DataAccessHelper.GetValueFromReader(reader, "SYNOPSIS", string.Empty);
				}
				// One variable holds each foreign key value in turn.
				int synopsisentryIdentifier = 0;
				if (workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.Load
					&& workflowCycleApproverHistory.LoadSpan.WorkflowCycleApprover.State !=
						LoadSpanState.Dirty)
				{
					synopsisentryIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_APPROVER", 0);
					// A positive key keeps the current related object when it already has that
					// key, so any data loaded into it stays; a different key replaces it with a
					// new object holding only the key. Example: current approver 7 and row value 9
					// give new WorkflowCycleApprover(9).
					if (synopsisentryIdentifier > 0)
					{
						if (synopsisentryIdentifier != workflowCycleApproverHistory.WorkflowCycleApprover.Identifier)
						{
							workflowCycleApproverHistory.WorkflowCycleApprover = new Fenvolia.cSupport.Entities.WorkflowCycleApprover(synopsisentryIdentifier);
						}
					}
					else
					{
						// A key of 0, the helper fallback, gives an empty related object instead
						// of null; the comparison above reads Identifier on the current object.
						workflowCycleApproverHistory.WorkflowCycleApprover = new Fenvolia.cSupport.Entities.WorkflowCycleApprover();
					}
				}
				// Same key rule for the incident history entry.
				if (workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.Load
					&& workflowCycleApproverHistory.LoadSpan.IncidentApprovalHistoryEntry.State !=
						LoadSpanState.Dirty)
				{
					synopsisentryIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_INCIDENT_ENTRY", 0);
					if (synopsisentryIdentifier > 0)
					{
						if (synopsisentryIdentifier != workflowCycleApproverHistory.IncidentApprovalHistoryEntry.Identifier)
						{
							workflowCycleApproverHistory.IncidentApprovalHistoryEntry = new Fenvolia.cSupport.Entities.IncidentApprovalHistory(synopsisentryIdentifier);
						}
					}
					else
					{
						workflowCycleApproverHistory.IncidentApprovalHistoryEntry = new Fenvolia.cSupport.Entities.IncidentApprovalHistory();
					}
				}
				// Same key rule for the change history entry.
				if (workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.Load
					&& workflowCycleApproverHistory.LoadSpan.ChangeApprovalHistoryEntry.State !=
						LoadSpanState.Dirty)
				{
					synopsisentryIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CHANGE_ENTRY", 0);
					if (synopsisentryIdentifier > 0)
					{
						if (synopsisentryIdentifier != workflowCycleApproverHistory.ChangeApprovalHistoryEntry.Identifier)
						{
							workflowCycleApproverHistory.ChangeApprovalHistoryEntry = new Fenvolia.cSupport.Entities.ChangeApprovalHistory(synopsisentryIdentifier);
						}
					}
					else
					{
						workflowCycleApproverHistory.ChangeApprovalHistoryEntry = new Fenvolia.cSupport.Entities.ChangeApprovalHistory();
					}
				}
				// Same key rule for the purchase history entry.
				if (workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.Load
					&& workflowCycleApproverHistory.LoadSpan.PurchaseApprovalHistoryEntry.State !=
						LoadSpanState.Dirty)
				{
					synopsisentryIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_PURCHASE_ENTRY", 0);
					if (synopsisentryIdentifier > 0)
					{
						if (synopsisentryIdentifier != workflowCycleApproverHistory.PurchaseApprovalHistoryEntry.Identifier)
						{
							workflowCycleApproverHistory.PurchaseApprovalHistoryEntry = new Fenvolia.cSupport.Entities.PurchaseApprovalHistory(synopsisentryIdentifier);
						}
					}
					else
					{
						workflowCycleApproverHistory.PurchaseApprovalHistoryEntry = new Fenvolia.cSupport.Entities.PurchaseApprovalHistory();
					}
				}

				workflowCycleApproverHistory.SetLoadingStatus(false);
			}

			return workflowCycleApproverHistory;
		}

		#endregion <<Load From Reader>>

		#region <<Public Methods>>

		/// <summary>
		/// Builds the SELECT text in this order: columns from the load span, an optional ROW_NUMBER
		/// for paging, FROM, joins, WHERE, and then either ORDER BY or the paging wrapper.
		/// </summary>
		protected string GetSelectStatement(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan,
			EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			// Append columns to select
			selectStatement.Append(columnsToSelect);

			// Select RowNumber for paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// ROW_NUMBER uses the resolved sort expression, or ID when none is given; since ID
				// is the key, the default numbering is deterministic.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID"));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP");

			// Add joins and where clause if an EntityQuery was supplied
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Add Order By clause
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// ORDER BY is left out when paging because SQL Server rejects ORDER BY in a
				// derived table without TOP; the outer query orders by RowNum instead.
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// Add Paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner select becomes a derived table aliased with the base table name, so
				// the table-qualified columns in columnsToSelect still resolve in the outer
				// select. Example: StartRowIndex 20 and MaximumRows 10 give RowNum BETWEEN 21 AND
				// 30.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// ID always comes first so every reader carries the key. Each other column is added only
		/// when its load span asks for it and it is not Dirty, matching LoadFromReader. Example
		/// with only Synopsis loaded: "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.ID,
		/// WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP.[SYNOPSIS]".
		/// </summary>
		protected string GetColumnsToSelect(
			Fenvolia.cSupport.Entities.LoadSpans.WorkflowCycleApproverHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID");
			if (loadSpan.Synopsis.Load && loadSpan.Synopsis.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "SYNOPSIS");
			}
			if (loadSpan.WorkflowCycleApprover.Load && loadSpan.WorkflowCycleApprover.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID_APPROVER");
			}
			if (loadSpan.IncidentApprovalHistoryEntry.Load && loadSpan.IncidentApprovalHistoryEntry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID_INCIDENT_ENTRY");
			}
			if (loadSpan.ChangeApprovalHistoryEntry.Load && loadSpan.ChangeApprovalHistoryEntry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID_CHANGE_ENTRY");
			}
			if (loadSpan.PurchaseApprovalHistoryEntry.Load && loadSpan.PurchaseApprovalHistoryEntry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", "WORKFLOW_CYCLE_APPROVERS_HISTORY_RELATIONSHIP", "ID_PURCHASE_ENTRY");
			}

			return columnsToSelect.ToString();
		}

		#endregion <<Public Methods>>

		#endregion <<CRUD>>

	} // End WorkflowCycleApproverHistoryProviderBase class
} // End Namespace
