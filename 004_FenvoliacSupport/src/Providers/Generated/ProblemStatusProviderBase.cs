using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This is the implementation of the base class to provide instances of the entity class objects from a database.
	/// </summary>
	internal abstract class ProblemStatusProviderBase : ProviderBase
	{
		#region Data Definitions Base

		/// <summary>
		/// Column names of PROBLEM_STATUSES with their parameter types and sizes. Both label
		/// columns hold at most 20 characters.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "PROBLEM_STATUSES";
			public const string Identifier = "ID";
			public const string PendingDeletion = "PENDING_DELETION";
			public const string Label = "LABEL";
			public const string Position = "POSITION";
			public const string EudLabel = "LABEL_EUD";
			public const string Type = "TYPE";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.String, 20);
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(Position, ParameterType.Int32);
			public static readonly ColumnInfo EudLabelColumn = new ColumnInfo(EudLabel, ParameterType.String, 20);
			public static readonly ColumnInfo TypeColumn = new ColumnInfo(Type, ParameterType.Int32);

			/// <summary>
			/// Turns a property name, alone or followed by a space and more text, into a qualified
			/// column. For example, "Label DESC" with no alias becomes "PROBLEM_STATUSES.LABEL
			/// DESC". Any other input throws NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				var tableAliasWithDot = tableAlias + ".";

				// Equals or StartsWith with a trailing space means "Identifier DESC" matches but a
				// longer name that merely begins with "Identifier" does not.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
					return valueContainingPropertyName.Replace("Identifier", tableAliasWithDot + Identifier);
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
					return valueContainingPropertyName.Replace("PendingDeletion", tableAliasWithDot + PendingDeletion);
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
					return valueContainingPropertyName.Replace("Label", tableAliasWithDot + Label);
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
					return valueContainingPropertyName.Replace("Position", tableAliasWithDot + Position);
				if (valueContainingPropertyName.Equals("EudLabel") || valueContainingPropertyName.StartsWith("EudLabel "))
					return valueContainingPropertyName.Replace("EudLabel", tableAliasWithDot + EudLabel);
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type "))
					return valueContainingPropertyName.Replace("Type", tableAliasWithDot + Type);

				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion

		#region Get methods

		/// <summary>
		/// This method returns an instance of the ProblemStatus class from the database.
		/// </summary>
		/// <param name="identifier">An integer value containing the identifier for the entity.</param>
		/// <param name="loadSpan">A value indicating what properties to load for the entity.</param>
		/// <returns>An instance of a ProblemStatus class.</returns>
		internal virtual ProblemStatus Get(int identifier, ProblemStatusLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ProblemStatus entity = new ProblemStatus(identifier, loadSpan);

			return Load(entity);
		}
		#endregion

		#region Fill methods

		/// <summary>
		/// This method fills the properties of the ProblemStatusBase class instance based on related records in the database.
		/// </summary>
		/// <param name="problemStatus">An object representing a record instance.</param>
		internal virtual void Fill(ProblemStatusBase problemStatus)
		{
			Load(problemStatus);
		}
		#endregion

		#region Insert methods

		/// <summary>
		/// This method inserts a record for the supplied ProblemStatus instance.
		/// </summary>
		/// <param name="problemStatus">An instance of a ProblemStatus class that must be persisted.</param>
		internal virtual void Insert(ProblemStatus problemStatus)
		{
			// Callers always get one deadlock retry.
			Insert(problemStatus, true);
		}

		/// <summary>
		/// This method inserts a record for the supplied ProblemStatus instance.
		/// </summary>
		/// <param name="problemStatus">An instance of a ProblemStatus class that must be persisted.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		private void Insert(ProblemStatus problemStatus, bool reTryOnSqlException)
		{
			// A new entity is validated before any SQL is built.
			ValidateEntity(problemStatus, "problemStatus", false);
			ValidateLoadSpan(problemStatus.LoadSpan, "problemStatus.LoadSpan");

			int identifier = 0;

			try
			{
				System.Text.StringBuilder insertCommand = new System.Text.StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				// If no property is dirty, the row is inserted with DEFAULT VALUES and no
				// parameters except @identifier.
				if (problemStatus.LoadSpan.IsDirty)
				{
					insertCommand.Append(" (");

					System.Text.StringBuilder insertValuesCommand = new System.Text.StringBuilder(" VALUES (");

					// The column list and the VALUES list are built together, so the nth column
					// always matches the nth parameter. Only dirty properties are written, and the
					// rest take the column defaults.
					if (problemStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, problemStatus.PendingDeletion);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.PendingDeletion);
						insertValuesCommand.Append("@PendingDeletion,");
					}
					if (problemStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
						// A null label is sent as DBNull.Value.
						if (problemStatus.Label == null)
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, problemStatus.Label);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.Label);
						insertValuesCommand.Append("@Label,");
					}
					if (problemStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, problemStatus.Position);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.Position);
						insertValuesCommand.Append("@Position,");
					}
					if (problemStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
					{
						if (problemStatus.EudLabel == null)
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, problemStatus.EudLabel);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.EudLabel);
						insertValuesCommand.Append("@EudLabel,");
					}
					if (problemStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
					{
						// Type is stored as the integer value of the enum.
						DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)problemStatus.Type);
						insertCommand.AppendFormat("[{0}],", DataDefinitionsBase.Type);
						insertValuesCommand.Append("@Type,");
					}
					// remove the last character from the end of the created up to now sql query.
					insertCommand.Remove(insertCommand.Length - 1, 1);
					// Both lists end with a trailing comma that must be removed. For example, with
					// Label and Position dirty the statement is "INSERT INTO PROBLEM_STATUSES
					// ([LABEL],[POSITION]) VALUES (@Label,@Position) SET @identifier =
					// SCOPE_IDENTITY()".
					insertValuesCommand.Remove(insertValuesCommand.Length - 1, 1);
					insertValuesCommand.Append(")");

					insertCommand.Append(")");
					insertCommand.Append(insertValuesCommand.ToString());
				}
				else
				{
					insertCommand.Append(" DEFAULT VALUES");
				}
				// Output parameter of 4 bytes that receives the new row's identity.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// SCOPE_IDENTITY() returns the identity generated in this statement's scope, so
				// identities created by triggers on other tables do not leak into @identifier.
				insertCommand.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, insertCommand.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// SQL Server error 1205 means this session was chosen as a deadlock victim. Only
				// that error is retried, and only once, because the recursive call passes false.
				// Every other SqlException is rethrown.
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
													 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					// Clearing here lets the retry add every parameter again from an empty set.
					// The finally block clears them again once the retry returns or throws.
					DataAccessService.ClearParameters();

					Insert(problemStatus, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// DataAccessService holds the parameters between calls, so they are cleared
				// whether the insert succeeds, is retried or throws.
				DataAccessService.ClearParameters();
			}

			problemStatus.SetIdentifier(identifier);
		}
		#endregion

		#region Update methods

		/// <summary>
		/// This method updates the supplied ProblemStatus instance in the database.
		/// </summary>
		/// <param name="problemStatus">An instance of a ProblemStatus class that must be persisted.</param>
		internal virtual void Update(ProblemStatus problemStatus)
		{
			// Callers always get one deadlock retry.
			Update(problemStatus, true);
		}

		/// <summary>
		/// This method updates the supplied ProblemStatus instance in the database.
		/// </summary>
		/// <param name="problemStatus">An instance of a ProblemStatus class that must be persisted.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		private void Update(ProblemStatus problemStatus, bool reTryOnSqlException)
		{
			ValidateEntity(problemStatus, "problemStatus");
			ValidateLoadSpan(problemStatus.LoadSpan, "problemStatus.LoadSpan");

			// When nothing in the base load span is dirty, no statement is sent at all. This also
			// prevents an UPDATE with an empty SET list.
			if (!problemStatus.LoadSpan.IsBaseDirty)
				return;

			System.Text.StringBuilder updateCommand = new System.Text.StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (problemStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, problemStatus.PendingDeletion);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.PendingDeletion, " = @PendingDeletion,");
				}
				if (problemStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, problemStatus.Label);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
				}
				if (problemStatus.LoadSpan.Position.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, problemStatus.Position);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
				}
				if (problemStatus.LoadSpan.EudLabel.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EudLabel", DataDefinitionsBase.EudLabelColumn, problemStatus.EudLabel);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.EudLabel, " = @EudLabel,");
				}
				if (problemStatus.LoadSpan.Type.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (int)problemStatus.Type);
					updateCommand.AppendFormat("[{0}]{1}", DataDefinitionsBase.Type, " = @Type,");
				}
				// remove the last character from the end of the created up to now sql query.
				updateCommand.Remove(updateCommand.Length - 1, 1);

				// The WHERE clause is added only after the trailing comma has been removed from
				// the SET list.
				updateCommand.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemStatus.Identifier);

				DataAccessService.Execute(CommandType.Text, updateCommand.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
														 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					DataAccessService.ClearParameters();

					Update(problemStatus, false);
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

		#region Load methods

		/// <summary>
		/// This method loads the entity field properties from the databse.
		/// </summary>
		/// <param name="problemStatus">An instance of the ProblemStatus class that the data will be loaded into.</param>
		/// <returns>An instance of the ProblemStatus class.</returns>
		protected ProblemStatus Load(ProblemStatusBase problemStatus)
		{
			ValidateEntity(problemStatus, "problemStatus");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier, which is added just below and removed in
			// finally.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// add the identifier to the parameters collection.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemStatus.Identifier);

				return Load(problemStatus, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// This method fills the properties of the ProblemStatusBase class instance based on related records in the database.
		/// </summary>
		/// <param name="problemStatus">The ProblemStatusBase instance that the data will be loaded into.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <returns>An instance of the ProblemStatus class.</returns>
		protected ProblemStatus Load(ProblemStatusBase problemStatus, EntityQuery entityQuery)
		{
			return Load(problemStatus, entityQuery, true);
		}

		/// <summary>
		/// This method fills the properties of the ProblemStatusBase class instance based on related records in the database.
		/// </summary>
		/// <param name="problemStatus">The ProblemStatusBase instance that the data will be loaded into.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		/// <returns>An instance of the ProblemStatus class.</returns>
		private ProblemStatus Load(ProblemStatusBase problemStatus, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(problemStatus, "problemStatus");

			IDataReader reader = null;

			try
			{
				reader = GetReader(problemStatus.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The instance must actually be a ProblemStatus, otherwise this cast throws
					// InvalidCastException.
					return LoadFromReader((ProblemStatus)problemStatus, reader);
				}
				else
				{
					// A missing row is an error here, and the exception carries the identifier
					// that was requested. The load-span overload returns null instead.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", problemStatus.Identifier.ToString());

					throw ex;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
														 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null)
						reader.Close();

					// The retry passes false, so a second deadlock is rethrown instead of retrying
					// again. This method never clears parameters. The @identifier added by the
					// calling Load is still present for the retry and is cleared only by that
					// caller's finally block.
					return Load(problemStatus, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// This method returns an instance of a ProblemStatus class from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <returns>An instance of the ProblemStatus class.</returns>
		protected ProblemStatus Load(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// This method returns an instance of a ProblemStatus class from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		/// <returns>An instance of the ProblemStatus class.</returns>
		private ProblemStatus Load(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// set the identifier for the ProblemStatus instance
					ProblemStatus entity = new ProblemStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(entity, reader);
				}
				else
				{
					// No matching row gives null, not an exception.
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
														 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region Load collection methods

		/// <summary>
		/// This method returns a collection of ProblemStatus instances from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <returns>An instance of the ProblemStatusCollection collection class with ProblemStatus items.</returns>
		protected virtual ProblemStatusCollection LoadCollection(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query, the timeout defaults to 30 seconds.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);

			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// This method returns a collection of ProblemStatus instances from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="commandTimeout">The timeout in seconds before terminating the attempt to execute a command and generating an error.</param>
		/// <returns>An instance of the ProblemStatusCollection collection class with ProblemStatus items.</returns>
		protected virtual ProblemStatusCollection LoadCollection(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// This method returns a collection of ProblemStatus instances from the database.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="commandTimeout">The timeout in seconds before terminating the attempt to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		/// <returns>An instance of the ProblemStatusCollection collection class with ProblemStatus items.</returns>
		private ProblemStatusCollection LoadCollection(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ProblemStatusCollection entityCollection = new ProblemStatusCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set only when at least one row exists. An empty result still
					// returns an empty collection, never null.
					entityCollection.IsLoading = true;

					do
					{
						// Set the identifier for the ProblemStatus instance.
						ProblemStatus entity = new ProblemStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						entityCollection.Add(LoadFromReader(entity, reader));
					} while (reader.Read());

					entityCollection.IsLoading = false;
				}

				return entityCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
														 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}
		#endregion

		#region Load collection Count methods

		/// <summary>
		/// This method gets a collection count from the database based on the criteria given.
		/// </summary>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="includePendingDeletion">A boolean value indicating whether to include records that are pending deletion.</param>
		/// <returns>An integer value with the number of records in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			// With no query, the timeout defaults to 30 seconds.
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);

			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

		/// <summary>
		/// This method gets a collection count from the database based on the criteria given.
		/// </summary>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="includePendingDeletion">A boolean value indicating whether to include records that are pending deletion.</param>
		/// <param name="commandTimeout">The timeout in seconds before terminating the attempt to execute a command and generating an error.</param>
		/// <returns>An integer value with the number of records in the collection.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// This method gets a collection count from the database based on the criteria given.
		/// </summary>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="includePendingDeletion">A boolean value indicating whether to include records that are pending deletion.</param>
		/// <param name="commandTimeout">The timeout in seconds before terminating the attempt to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">An instance of a boolean class that should be passed as true when we want to retry when we receive a SQL deadlock.</param>
		/// <returns>An integer value with the number of records in the collection.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder selectStatement = new System.Text.StringBuilder();
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (!includePendingDeletion)
			{
				// This appends to the caller's EntityQuery, so the pending-deletion condition
				// stays on that object after this method returns.
				if (entityQuery != null)
					entityQuery.CustomWhereCondition += string.Format("{0}{1}.{2} != 1 ", string.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				else
					selectStatement.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// ExecuteScalar returns an object. COUNT yields an SQL int, so unboxing it to int
				// is valid.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
														 Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Error);

					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Get Reader methods

		/// <summary>
		/// This method returns an IDataReader instance based on the criteria supplied.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <returns>An instance of a class implementing the IDataReader interface.</returns>
		protected IDataReader GetReader(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30-second timeout and does not consult
			// entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// This method returns an IDataReader instance based on the criteria supplied.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <param name="commandTimeout">The timeout in seconds before terminating the attempt to execute a command and generating an error.</param>
		/// <returns>An instance of a class implementing the IDataReader interface.</returns>
		protected IDataReader GetReader(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = GetSelectStatement(loadSpan, entityQuery);

			// The reader is handed back open. Every caller owns it and closes it in its own
			// finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#region Load from Reader methods

		/// <summary>
		/// This method fills the supplied entity instance with values from the supplied reader.
		/// </summary>
		/// <param name="problemStatus">An instance of the ProblemStatus class containing the properties to load.</param>
		/// <param name="reader">An instance of a class implementing the IDataReader interface with the needed information.</param>
		/// <returns>An instance of ProblemStatus with the supplied properties loaded.</returns>
		protected ProblemStatus LoadFromReader(ProblemStatus problemStatus, IDataReader reader)
		{
			ValidateEntity(problemStatus, "problemStatus");

			// When LoadProperties is false, the entity comes back with only its identifier set.
			if (problemStatus.LoadSpan.LoadProperties)
			{
				// Set the loading status of the ProblemStatusBase class to true.
				problemStatus.SetLoadingStatus(true);

				// Properties whose load span state is Dirty are skipped, so reading a row never
				// overwrites unsaved changes. GetColumnsToSelect leaves out exactly the same
				// columns, so these two conditions must stay in step or the reader will be asked
				// for a column it does not have.
				if (problemStatus.LoadSpan.PendingDeletion.Load && problemStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty)
					problemStatus.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
				if (problemStatus.LoadSpan.Label.Load && problemStatus.LoadSpan.Label.State != LoadSpanState.Dirty)
					problemStatus.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
				if (problemStatus.LoadSpan.Position.Load && problemStatus.LoadSpan.Position.State != LoadSpanState.Dirty)
					problemStatus.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				if (problemStatus.LoadSpan.EudLabel.Load && problemStatus.LoadSpan.EudLabel.State != LoadSpanState.Dirty)
					problemStatus.EudLabel = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EudLabel, string.Empty);
				if (problemStatus.LoadSpan.Type.Load && problemStatus.LoadSpan.Type.State != LoadSpanState.Dirty)
					problemStatus.Type = (ProblemStatusTypes)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Type, 0);

				// Set the loading status of the ProblemStatusBase class to false.
				problemStatus.SetLoadingStatus(false);
			}

			return problemStatus;
		}
		#endregion

		#region SQL statement generation methods

		/// <summary>
		/// This method returns the SQL select string based on the criteria supplied.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <param name="entityQuery">The entity query instance to query the database with.</param>
		/// <returns>A string containing the SQL select statement.</returns>
		protected string GetSelectStatement(ProblemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder selectStatement = new System.Text.StringBuilder("SELECT ");
			string columns = GetColumnsToSelect(loadSpan);

			selectStatement.Append(columns);

			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging)
				{
					// Without a sort expression, rows are numbered by identifier so that pages
					// stay stable.
					selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

					if (string.IsNullOrEmpty(entityQuery.SortExpression))
						selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
					else
						selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

					selectStatement.Append(") as RowNum");
				}
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(null));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only when paging is off. With paging, the sort order is already
			// inside ROW_NUMBER() OVER, and SQL Server rejects an ORDER BY inside the derived
			// table that paging creates.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));

			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging)
				{
					// Paging wraps the whole statement in an outer select. The inner query is
					// aliased with the table name, so the same column list such as
					// "PROBLEM_STATUSES.ID, PROBLEM_STATUSES.[LABEL]" is valid in the outer
					// select. StartRowIndex is zero-based while RowNum starts at 1. For example,
					// StartRowIndex 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30.
					selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columns));
					selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(),
																							 (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}
			}

			return selectStatement.ToString();
		}

		/// <summary>
		/// This method returns a string with the columns to select from the database based on the load span criteria.
		/// </summary>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <returns>A string containing the columns to select based on the criteria supplied.</returns>
		protected string GetColumnsToSelect(ProblemStatusLoadSpan loadSpan)
		{
			System.Text.StringBuilder columns = new System.Text.StringBuilder();
			// The identifier is always selected first, because every reader path builds the entity
			// from it.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Dirty properties are not selected, to match LoadFromReader, which does not read
			// them.
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			if (loadSpan.EudLabel.Load && loadSpan.EudLabel.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EudLabel);
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty)
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);

			return columns.ToString();
		}

		#endregion

		#region Duplicate methods

		/// <summary>
		/// This method checks whether the supplied ProblemStatus instance duplicates another record.
		/// </summary>
		/// <param name="problemStatus">The ProblemStatus instance to check duplicity for.</param>
		/// <param name="loadSpan">An instance of a ProblemStatusLoadSpan class containing information about what properties to load for the entity.</param>
		/// <returns>An instance with the duplicated properties if duplicity was found, otherwise null.</returns>
		internal virtual ProblemStatus GetDuplicateEntity(ProblemStatus problemStatus, ProblemStatusLoadSpan loadSpan)
		{
			ValidateEntity(problemStatus, "problemStatus", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			System.Text.StringBuilder whereCondition = new System.Text.StringBuilder();

			// Excluding the entity's own identifier means a saved record never counts as a
			// duplicate of itself.
			whereCondition.Append(DataDefinitionsBase.Identifier);
			whereCondition.Append(" != @identifier ");

			try
			{
				// add the identifier to the parameters collection.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, problemStatus.Identifier);
				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, problemStatus.Label);

				// LOWER on both sides makes the label comparison ignore case.
				whereCondition.Append(" AND LOWER(");
				whereCondition.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereCondition.Append(") = LOWER(@Label)");

				// Records pending deletion do not count as duplicates.
				whereCondition.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereCondition.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first matching record is returned.
				if (reader != null && reader.Read())
				{
					// set the identifier to the ProblemStatus instance
					ProblemStatus entity = new ProblemStatus(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(entity, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared after the reader is used, whether a duplicate was found
				// or not.
				DataAccessService.ClearParameters();

				if (reader != null)
					reader.Close();
			}
		}
		#endregion
	}
}
