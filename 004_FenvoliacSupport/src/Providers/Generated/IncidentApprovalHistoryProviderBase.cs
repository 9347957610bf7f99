using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for the <see cref="IncidentApprovalHistoryProvider"/> class.
	/// </summary>
	internal abstract class IncidentApprovalHistoryProviderBase : ProviderBase
	{
		#region Data Definitions
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// These names are used directly in SQL text and as column names when reading rows, so
			/// each one must match the database column exactly.
			/// </summary>
			public const string Table = "INCIDENT_APPROVAL_HISTORY";
			public const string Identifier = "ID";
			public const string CreatedDate = "DT_CREATED";
			public const string Entry = "ENTRY";
			public const string IncidentNumber = "INCIDENT_NUMBER";
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			/// The ColumnInfo entries repeat the column names as literals and add the parameter
			/// type and size. Renaming a column means changing both the constant above and the
			/// literal here.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.AnsiStringFixedLength);
			public static readonly ColumnInfo IncidentNumberColumn = new ColumnInfo("INCIDENT_NUMBER", ParameterType.String, 50);
			public static readonly ColumnInfo OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty or null alias means the base table, so resolved names look like
				// "INCIDENT_APPROVAL_HISTORY.ENTRY".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableAliasNameStart = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// Owner.* names are stripped of the prefix and resolved by the support
					// representative definitions against the alias "REPS__ID_OWNER".
					// AddJoinsForPropertyName builds the same alias for the join, so the two
					// format strings must stay identical or the resolved column will point at an
					// alias that was never joined.
					return Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", OwnerIdentifier));
				}

				// A name matches only when it is the whole value or is followed by a space. For
				// example, "CreatedDate DESC" becomes "INCIDENT_APPROVAL_HISTORY.DT_CREATED DESC",
				// while "CreatedDateX" falls through. Replace rewrites every occurrence in the
				// string, not just the first.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasNameStart + Identifier);
				}
				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasNameStart + CreatedDate);
				}
				if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasNameStart + Entry);
				}
				if (valueContainingPropertyName.Equals("IncidentNumber") || valueContainingPropertyName.StartsWith("IncidentNumber "))
				{
					return valueContainingPropertyName.Replace("IncidentNumber", tableAliasNameStart + IncidentNumber);
				}
				// Any other name throws here, before any SQL is built. This includes "Owner"
				// without a dot and "OwnerIdentifier".
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				// Only Owner.* names need a join; every other property lives on this table and
				// adds nothing.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", OwnerIdentifier);
					// The join is added once per alias. A second Owner.* property finds the alias
					// already present in the list and reuses that join. Any join text that
					// contains the alias counts as present.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Example: " LEFT OUTER JOIN REPS AS REPS__ID_OWNER ON
						// INCIDENT_APPROVAL_HISTORY.ID_OWNER = REPS__ID_OWNER.ID". With innerJoin
						// false, history rows without an owner are kept.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, OwnerIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// Deeper joins are attached to the representative alias rather than to this
					// table.
					Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion

		#region Get Methods
		/// <summary>
		/// Gets a <see cref="IncidentApprovalHistory"/> object with the supplied identifier.
		/// </summary>
		/// <param name="identifier">
		/// The identifier (database key) of the <see cref="IncidentApprovalHistory"/> to get.
		/// </param>
		/// <param name="loadSpan">
		/// Defines how this instance and all child objects will be loaded. Because
		/// of default loading, this parameter must always be supplied and explicitly
		/// stated as to how each property and collection should be loaded. This is
		/// so the developer is aware of the additional performance impact of additional
		/// database tables used for loading.
		/// </param>
		/// <returns>
		/// An instance of <see cref="IncidentApprovalHistory"/> with the supplied identifier.
		/// </returns>
		internal virtual IncidentApprovalHistory Get(int identifier, IncidentApprovalHistoryLoadSpan loadSpan)
		{
			// Both arguments are checked before the entity is built. Load then throws
			// EntryNotFoundException if no row has this identifier.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IncidentApprovalHistory incidentApprovalHistory = new IncidentApprovalHistory(identifier, loadSpan);
			return Load(incidentApprovalHistory);
		}
		#endregion

		#region Fill Methods
		/// <summary>
		/// Loads an instance of <see cref="IncidentApprovalHistoryBase"/> that
		/// only has the Identifier property supplied.
		/// </summary>
		/// <param name="incidentApprovalHistory">
		/// The instance of <see cref="IncidentApprovalHistoryBase"/> that only
		/// has the Identifier property supplied.
		/// </param>
		internal virtual void Fill(IncidentApprovalHistoryBase incidentApprovalHistory)
		{
			// The identifier must already be set on the instance. The loaded values are written
			// into it in place.
			this.Load(incidentApprovalHistory);
		}
		#endregion

		#region Insert Methods
		/// <summary>
		/// This method will insert the current instance of the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">The instance to insert.</param>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		internal virtual void Insert(IncidentApprovalHistory incidentApprovalHistory)
		{
			// Public inserts always allow one retry after a deadlock.
			this.Insert(incidentApprovalHistory, true);
		}

		/// <summary>
		/// This method will insert the current instance of the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">The instance to insert.</param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the insert
		/// statment if a deadlock or connection error has occurred.</param>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		private void Insert(IncidentApprovalHistory incidentApprovalHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory", false);
			this.ValidateLoadSpan(incidentApprovalHistory.LoadSpan, "incidentApprovalHistory.LoadSpan");

			int identifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO INCIDENT_APPROVAL_HISTORY");
				// Only dirty columns are named in the insert. A column that was never set is left
				// out and takes its database default.
				if (incidentApprovalHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder parameters = new StringBuilder(" VALUES (");

					if (incidentApprovalHistory.LoadSpan.CreatedDate.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// DateTime cannot be null, so MinValue stands for "no date" and is stored
						// as NULL.
						if (incidentApprovalHistory.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentApprovalHistory.CreatedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						parameters.Append("@CreatedDate,");
					}
					if (incidentApprovalHistory.LoadSpan.Entry.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentApprovalHistory.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentApprovalHistory.Entry);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Entry);
						parameters.Append("@Entry,");
					}
					if (incidentApprovalHistory.LoadSpan.IncidentNumber.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if (incidentApprovalHistory.IncidentNumber == null)
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentApprovalHistory.IncidentNumber);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentNumber);
						parameters.Append("@IncidentNumber,");
					}
					if (incidentApprovalHistory.LoadSpan.Owner.State == Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A null owner, or one that IsNew, is written as NULL. Only an owner that
						// is not new contributes its Identifier.
						if (incidentApprovalHistory.Owner == null || incidentApprovalHistory.Owner.IsNew)
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentApprovalHistory.Owner.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.OwnerIdentifier);
						parameters.Append("@OwnerIdentifier,");
					}
					// Every column and parameter was appended with a trailing comma, and the last
					// comma is dropped before each list is closed. Example: "
					// ([DT_CREATED],[ENTRY]) VALUES (@CreatedDate,@Entry)".
					insertStatement.Remove(insertStatement.Length - 1, 1);
					parameters.Remove(parameters.Length - 1, 1);
					parameters.Append(")");
					insertStatement.Append(")");
					insertStatement.Append(parameters.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				// SCOPE_IDENTITY() runs in the same batch as the INSERT. It therefore returns the
				// identity created by this statement in this scope, which comes back through the
				// output parameter.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on insert.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted inserts this gets resolved. */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					// Only SQL Server error 1205, where this session was chosen as the deadlock
					// victim, leads to a retry. Every other SqlException is rethrown unchanged.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);

					//Need to clear parameters before retrying
					DataAccessService.ClearParameters();
					// The retry passes false, so a second deadlock is rethrown and the insert runs
					// at most twice.
					Insert(incidentApprovalHistory, false);
					// Returning here skips SetIdentifier below, because the retry has already set
					// the identifier. The finally block still clears parameters.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// DataAccessService holds parameters until they are cleared. Clearing them on
				// every exit keeps leftovers from reaching the next statement under the same
				// names.
				DataAccessService.ClearParameters();
			}

			// This is reached only when the insert succeeded on the first attempt.
			incidentApprovalHistory.SetIdentifier(identifier);
		}
		#endregion

		#region Update Methods
		/// <summary>
		/// This method will update the current instance of the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">The instance to update.</param>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		internal virtual void Update(IncidentApprovalHistory incidentApprovalHistory)
		{
			// Public updates always allow one retry after a deadlock.
			this.Update(incidentApprovalHistory, true);
		}

		/// <summary>
		/// This method will update the current instance of the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">The instance to update.</param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the update
		/// statment if a deadlock or connection error has occurred.</param>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		private void Update(IncidentApprovalHistory incidentApprovalHistory, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");
			this.ValidateLoadSpan(incidentApprovalHistory.LoadSpan, "incidentApprovalHistory.LoadSpan");

			// When nothing is dirty, the method returns before any parameter is added, so no
			// statement is sent and there is nothing to clear.
			if (!incidentApprovalHistory.LoadSpan.IsBaseDirty)
			{
				return; // Nothing to save.
			}

			StringBuilder updateStatement = new StringBuilder("UPDATE INCIDENT_APPROVAL_HISTORY SET ");
			try
			{
				if (incidentApprovalHistory.LoadSpan.CreatedDate.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// MinValue is written as NULL, matching Insert.
					if (incidentApprovalHistory.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentApprovalHistory.CreatedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (incidentApprovalHistory.LoadSpan.Entry.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, incidentApprovalHistory.Entry);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (incidentApprovalHistory.LoadSpan.IncidentNumber.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IncidentNumber", DataDefinitionsBase.IncidentNumberColumn, incidentApprovalHistory.IncidentNumber);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentNumber, " = @IncidentNumber,");
				}
				if (incidentApprovalHistory.LoadSpan.Owner.State == Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if (incidentApprovalHistory.Owner == null || incidentApprovalHistory.Owner.IsNew)
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.OwnerIdentifierColumn, incidentApprovalHistory.Owner.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OwnerIdentifier, " = @OwnerIdentifier,");
				}

				// Drops the trailing comma of the last SET item. Example: "UPDATE
				// INCIDENT_APPROVAL_HISTORY SET [ENTRY] = @Entry WHERE ID = @identifier".
				updateStatement.Remove(updateStatement.Length - 1, 1);

				updateStatement.Append(" WHERE ID = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentApprovalHistory.Identifier);

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on update.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted updates this gets resolved.  */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);
					//Need to clear parameters before retrying
					DataAccessService.ClearParameters();
					// The retry passes false, so the update runs at most twice. No return is
					// needed because nothing follows the try block.
					Update(incidentApprovalHistory, false);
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
		#endregion

		#region Load Methods
		/// <summary>
		/// Loads an instance of <see cref="IncidentApprovalHistory"/>
		/// based on dirtiness spans.
		/// </summary>
		/// <param name="incidentApprovalHistory">
		/// The instance of <see cref="IncidentApprovalHistory"/> to load.
		/// </param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistory"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching Identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		protected IncidentApprovalHistory Load(IncidentApprovalHistoryBase incidentApprovalHistory)
		{
			this.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");

			EntityQuery entityQuery = new EntityQuery();
			// Produces "INCIDENT_APPROVAL_HISTORY.ID = @identifier". The parameter added below
			// must carry exactly this name.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.Identifier);
			try
			{
				// The parameter is added before the query runs and cleared only in this method's
				// finally. A deadlock retry inside the inner Load therefore still finds it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentApprovalHistory.Identifier);

				return this.Load(incidentApprovalHistory, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// This method will load a <see cref="IncidentApprovalHistory"/>
		/// with an <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">
		/// The instance of <see cref="IncidentApprovalHistory"/> to be loaded.
		/// Before using this method it is expected that the caller has
		/// already loaded the identifier of the <see cref="IncidentApprovalHistory"/>
		/// by calling the Fill method. Example:
		/// MyEntity entity = new MyEntity(identifier);
		/// MyProvider.Fill(entity);
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistory"/>
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		protected IncidentApprovalHistory Load(IncidentApprovalHistoryBase incidentApprovalHistory, EntityQuery entityQuery)
		{
			return this.Load(incidentApprovalHistory, entityQuery, true);
		}

		/// <summary>
		/// This method will load a <see cref="IncidentApprovalHistory"/>
		/// with an <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">
		/// The instance of <see cref="IncidentApprovalHistory"/> to be loaded.
		/// Before using this method it is expected that the caller has
		/// already loaded the identifier of the <see cref="IncidentApprovalHistory"/>
		/// by calling the Fill method. Example:
		/// MyEntity entity = new MyEntity(identifier);
		/// MyProvider.Fill(entity);
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading the
		/// <see cref="IncidentApprovalHistory"/>.
		/// </param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the select
		/// statment if a deadlock or connection error has occurred.</param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistory"/>
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		private IncidentApprovalHistory Load(IncidentApprovalHistoryBase incidentApprovalHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");

			IDataReader reader = null;
			try
			{
				reader = GetReader(incidentApprovalHistory.LoadSpan, entityQuery);
				// A missing row is an error here. The identifier is attached to the exception so
				// the caller can see which entry was missing.
				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((IncidentApprovalHistory)incidentApprovalHistory, reader);
				}
				else
				{
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", incidentApprovalHistory.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on select.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted selects this gets resolved.  */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null)
					{
						reader.Close();
					}
					// The retry reloads into the same instance with retries turned off.
					return this.Load(incidentApprovalHistory, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// This method with create an instance of <see cref="IncidentApprovalHistory"/>
		/// and load it based on dirtiness spans.
		/// </summary>
		/// <param name="loadSpan">
		/// The instance of <see cref="IncidentApprovalHistoryLoadSpan"/> used to control whether
		/// or not properties and objects are loaded from dependent tables.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <returns>
		/// A reference to the newly loaded instance of <see cref="IncidentApprovalHistory"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching Identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		protected IncidentApprovalHistory Load(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// This method with create an instance of <see cref="IncidentApprovalHistory"/>
		/// and load it based on dirtiness spans.
		/// </summary>
		/// <param name="loadSpan">
		/// The instance of <see cref="IncidentApprovalHistoryLoadSpan"/> used to control whether
		/// or not properties and objects are loaded from dependent tables.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the select
		/// statment if a deadlock or connection error has occurred.</param>
		/// <returns>
		/// A reference to the newly loaded instance of <see cref="IncidentApprovalHistory"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching Identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		private IncidentApprovalHistory Load(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				// The load span decides which columns the reader carries.
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier comes from the row itself, or is 0 if the column is NULL.
					IncidentApprovalHistory incidentApprovalHistory = new IncidentApprovalHistory(DataAccessHelper.GetValueFromReader(reader, IncidentApprovalHistoryProvider.DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(incidentApprovalHistory, reader);
				}
				else
				{
					// Unlike loading into an existing instance, no row here yields null instead of
					// an exception.
					return null;
				}
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on select.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted selects this gets resolved.  */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// This method will create and load a <see cref="IncidentApprovalHistoryCollection"/>
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines how the instance of <see cref="IncidentApprovalHistory"/> and all
		/// child objects will be loaded. Because of default loading, this
		/// parameter must always be supplied and explicitly stated as to how
		/// each property and collection should be loaded. This is so the
		/// developer is aware of the additional performance impact of
		/// additional database tables used for loading.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		protected virtual IncidentApprovalHistoryCollection LoadCollection(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null entityQuery means a 30 second timeout and no joins, filter, sort or paging.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// This method will create and load a <see cref="IncidentApprovalHistoryCollection"/>
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines how the instance of <see cref="IncidentApprovalHistory"/> and all
		/// child objects will be loaded. Because of default loading, this
		/// parameter must always be supplied and explicitly stated as to how
		/// each property and collection should be loaded. This is so the
		/// developer is aware of the additional performance impact of
		/// additional database tables used for loading.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="commandTimeout">
		/// The specified amount of seconds before SqlCommand is considered as timed out.
		/// </param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		protected virtual IncidentApprovalHistoryCollection LoadCollection(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// This method will create and load a <see cref="IncidentApprovalHistoryCollection"/>
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines how the instance of <see cref="IncidentApprovalHistory"/> and all
		/// child objects will be loaded. Because of default loading, this
		/// parameter must always be supplied and explicitly stated as to how
		/// each property and collection should be loaded. This is so the
		/// developer is aware of the additional performance impact of
		/// additional database tables used for loading.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="commandTimeout">
		/// The specified amount of seconds before SqlCommand is considered as timed out.
		/// </param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the select
		/// statment if a deadlock or connection error has occurred.</param>
		/// <returns>
		/// A reference to the newly loaded <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if an entry is not found with the matching identifier.
		/// </exception>
		/// <exception cref="Fenvolia.Exceptions.DataAccessException">
		/// This exception is thrown if a SQL exception occurs during database
		/// interaction.
		/// </exception>
		private IncidentApprovalHistoryCollection LoadCollection(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created before the query runs, so the no-row path can return it
			// empty.
			IncidentApprovalHistoryCollection incidentApprovalHistoryCollection = new IncidentApprovalHistoryCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// With no rows, an empty collection is returned, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are being added and is reset once the
					// reader is exhausted.
					incidentApprovalHistoryCollection.IsLoading = true;

					IncidentApprovalHistory incidentApprovalHistory = null;
					do
					{
						incidentApprovalHistory = new IncidentApprovalHistory(DataAccessHelper.GetValueFromReader(reader, IncidentApprovalHistoryProvider.DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentApprovalHistoryCollection.Add(this.LoadFromReader(incidentApprovalHistory, reader));
					} while (reader.Read());

					incidentApprovalHistoryCollection.IsLoading = false;
				}
				return incidentApprovalHistoryCollection;
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on select.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted selects this gets resolved.  */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					// The collection built so far is discarded, and the retry starts a fresh one
					// with retries turned off.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// This method will get the count of a <see cref="IncidentApprovalHistoryCollection"/>.
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <returns>
		/// A reference to the count of <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// This method will get the count of a <see cref="IncidentApprovalHistoryCollection"/>.
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="commandTimeout">
		/// The specified amount of seconds before SqlCommand is considered as timed out.
		/// </param>
		/// <returns>
		/// A reference to the count of <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// This method will get the count of a <see cref="IncidentApprovalHistoryCollection"/>.
		/// according to the supplied query helper.
		/// </summary>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="commandTimeout">
		/// The specified amount of seconds before SqlCommand is considered as timed out.
		/// </param>
		/// <param name="reTryOnSqlException">This parameter defines if a
		/// method should attempt another execution of the select
		/// statment if a deadlock or connection error has occurred.</param>
		/// <returns>
		/// A reference to the count of <see cref="IncidentApprovalHistoryCollection"/>.
		/// </returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// The count uses the same joins and filter as the list but no sort or paging. It
			// returns the total number of matching rows across all pages, which is what a pager
			// needs.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// The scalar is unboxed straight to int.
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
			}
			catch (SqlException sex)
			{
				/*  deadlock or connection error occurred on select.
				 *  This is known to occur running RI tests on the
				 *  build server using a virtual machine.  By
				 *  re-trying the impacted selects this gets resolved.  */
				if (reTryOnSqlException && sex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sex)), LogEntryLevel.Warning);
					// This retry also runs at most once, because it passes false.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region Helper methods
		/// <summary>
		/// This method will get a populated data reader that uses the loadSpan to define
		/// the columns to load and this method will use the <see cref="EntityQuery"/> to
		/// incorporate custom logic when getting a data reader.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines which columns and related tables are loaded from the database.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <returns>
		/// A reference to a <see cref="IDataReader"/> that is loaded with the SQL query
		/// that is constructed based on the loadSpan and the EntityQuery.
		/// </returns>
		protected System.Data.IDataReader GetReader(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds, whatever entityQuery.SqlTimeout holds.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// This method will get a populated data reader that uses the loadSpan to define
		/// the columns to load and this method will use the <see cref="EntityQuery"/> to
		/// incorporate custom logic when getting a data reader.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines which columns and related tables are loaded from the database.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <param name="commandTimeout">
		/// The specified amount of seconds before SqlCommand is considered as timed out.
		/// </param>
		/// <returns>
		/// A reference to a <see cref="IDataReader"/> that is loaded with the SQL query
		/// that is constructed based on the loadSpan and the EntityQuery.
		/// </returns>
		protected System.Data.IDataReader GetReader(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open, and the caller must close it. Every load method here
			// does so in its finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// This method will properly load a <see cref="IncidentApprovalHistory"/> from a
		/// <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="incidentApprovalHistory">
		/// The <see cref="IncidentApprovalHistory"/> to load.
		/// </param>
		/// <param name="reader">
		/// The <see cref="IDataReader"/> to load the <see cref="IncidentApprovalHistory"/> from.
		/// </param>
		/// <returns>
		/// The same instance that was passed into the <paramref name="incidentApprovalHistory"/>.
		/// </returns>
		protected IncidentApprovalHistory LoadFromReader(IncidentApprovalHistory incidentApprovalHistory, IDataReader reader)
		{
			this.ValidateEntity(incidentApprovalHistory, "incidentApprovalHistory");

			// When LoadProperties is off, nothing is read and the instance is returned unchanged,
			// holding only the identifier it already had.
			if (incidentApprovalHistory.LoadSpan.LoadProperties)
			{
				incidentApprovalHistory.SetLoadingStatus(true);

				// Dirty properties are not overwritten, so reloading an instance keeps changes
				// that have not yet been saved.
				if (incidentApprovalHistory.LoadSpan.CreatedDate.Load && incidentApprovalHistory.LoadSpan.CreatedDate.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// A NULL date comes back as DateTime.MinValue. Insert and Update write that
					// same value as NULL, so the round trip is stable. NULL text columns come back
					// as empty strings.
					incidentApprovalHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (incidentApprovalHistory.LoadSpan.Entry.Load && incidentApprovalHistory.LoadSpan.Entry.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// An empty string stands for a NULL entry.
					incidentApprovalHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Entry, string.Empty);
				}
				if (incidentApprovalHistory.LoadSpan.IncidentNumber.Load && incidentApprovalHistory.LoadSpan.IncidentNumber.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentApprovalHistory.IncidentNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IncidentNumber, string.Empty);
				}
				if (incidentApprovalHistory.LoadSpan.Owner.Load && incidentApprovalHistory.LoadSpan.Owner.State != Entities.LoadSpans.LoadSpanState.Dirty)
				{
					int ownerIdentifier = 0;

					// The owner is read as an identifier only, and the representative row itself
					// is not loaded here.
					ownerIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OwnerIdentifier, 0);
					// GetValueFromReader yields 0 for NULL. Zero and negative ids give an empty
					// SupportRepresentative rather than a null Owner.
					if (ownerIdentifier > 0)
					{
						// The existing Owner instance is kept when it already has this identifier,
						// so anything loaded on it survives. Only a different identifier replaces
						// it.
						if (ownerIdentifier != incidentApprovalHistory.Owner.Identifier)
						{
							incidentApprovalHistory.Owner = new SupportRepresentative(ownerIdentifier);
						}
					}
					else
					{
						incidentApprovalHistory.Owner = new SupportRepresentative();
					}
				}

				// Loading status is switched off only after every selected property has been
				// assigned.
				incidentApprovalHistory.SetLoadingStatus(false);
			}
			return incidentApprovalHistory;
		}
		/// <summary>
		/// This method will get a SELECT statement that uses the loadSpan to define
		/// the columns to load and this method will use the <see cref="EntityQuery"/> to
		/// incorporate custom logic into the WHERE and ORDER BY clause.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines which columns and related tables are loaded from the database.
		/// </param>
		/// <param name="entityQuery">
		/// The <see cref="EntityQuery"/> containing logic for loading.
		/// </param>
		/// <returns>
		/// A reference to a <see cref="string"/> that is the SQL statement.
		/// </returns>
		protected string GetSelectStatement(IncidentApprovalHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			//Get the columns to select.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			
			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// Without a sort expression, rows are numbered by ID so every page is cut from one
				// fixed order.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// The default row order uses the ID column of the base table.
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				// RowNum is the name the outer paging filter relies on.
				selectStatement.Append(") as RowNum");
			}
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				// The join and where clauses are resolved through this table's definitions, so
				// unsupported property names throw before the query is sent.
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// With paging, the sort order lives inside ROW_NUMBER() OVER, so a plain ORDER BY is
			// added only when paging is off. SQL Server rejects ORDER BY inside a derived table
			// that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// When paging, everything built so far becomes a derived table. The outer SELECT
				// repeats the same column list, so RowNum is used for filtering but is never
				// returned. The derived table is aliased with the table name, so the
				// "INCIDENT_APPROVAL_HISTORY.column" prefixes in that list still resolve in the
				// outer query.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// ROW_NUMBER starts at 1 while StartRowIndex is zero based, hence the +1; BETWEEN
				// includes both ends. Example: StartRowIndex 20 and MaximumRows 10 give "RowNum
				// BETWEEN 21 AND 30", the third page of ten.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			// The statement holds no parameter values except the paging bounds, which are written
			// in as numbers.
			return selectStatement.ToString();
		}

		/// <summary>
		/// This method will get the columns to select based on the <see cref="IncidentApprovalHistoryLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">
		/// Defines which columns and related tables are loaded from the database.
		/// </param>
		/// <returns>
		/// A reference to a <see cref="string"/> that is the SQL columns to select.
		/// </returns>
		protected string GetColumnsToSelect(IncidentApprovalHistoryLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			// The ID column is always selected, and always first. Every load path reads it from
			// the reader to construct or identify the instance, even when the load span selects
			// nothing else.
			columnsToSelect.AppendFormat("{0}.{1}", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.Identifier);

			// A column is selected only when the span asks to load it and the property is not
			// dirty. LoadFromReader reads columns with exactly the same tests. Both places must
			// change together, or a column will be read that the query never returned.
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Entry.Load && loadSpan.Entry.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.Entry);
			}
			if (loadSpan.IncidentNumber.Load && loadSpan.IncidentNumber.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.IncidentNumber);
			}
			if (loadSpan.Owner.Load && loadSpan.Owner.State != Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", IncidentApprovalHistoryProvider.DataDefinitionsBase.Table, IncidentApprovalHistoryProvider.DataDefinitionsBase.OwnerIdentifier);
			}

			return columnsToSelect.ToString();
		}
		#endregion
	}
}
