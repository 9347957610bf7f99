using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated {
	/// <summary>
	///     Defines schema and basic CRUD behavior for <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> data objects.
	/// </summary>
	internal abstract class IncidentStatusProviderBase : ProviderBase {
	  #region DataDefinitionsBase

		/// <summary>
		/// The table name and column names used to build every SQL statement in this provider. The
		/// ColumnInfo definitions carry the parameter type and size used when values are bound.
		/// </summary>
		internal class DataDefinitionsBase {
			#region Table

			public const String Table = "INCIDENT_STATUSES";

			#endregion
			#region Column Names

			public const String Identifier = "ID";
			public const String Label = "LABEL";
			public const String LabelOnEud = "LABEL_ON_EUD";
			public const String Position = "POSITION";
			public const String PendingDeletion = "PENDING_DELETION";
			public const String Type = "TYPE";

			#endregion
			#region Column Definitions

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.NChar, 20);
			public static readonly ColumnInfo LabelOnEudColumn = new ColumnInfo("LABEL_ON_EUD", ParameterType.NChar, 20);
			public static readonly ColumnInfo PositionColumn = new ColumnInfo("POSITION", ParameterType.Int32, 4);
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
			public static readonly ColumnInfo TypeColumn = new ColumnInfo("TYPE", ParameterType.Int32);
			
			#endregion

			public static String ResolvePropertyName(String valueContainingPropertyName, String tableAlias) {
				// With no alias, the table name itself is the prefix. This also matches the alias
				// the paged query gives its derived table.
				if (String.IsNullOrEmpty(tableAlias)) {
					tableAlias = IncidentStatusProviderBase.DataDefinitionsBase.Table;
				}
				String tableAliasDot = tableAlias + ".";
				// A bare name or a name followed by a space is accepted, so a sort or filter
				// fragment such as "Position DESC" maps to "INCIDENT_STATUSES.POSITION DESC". The
				// trailing space keeps "Label" from matching "LabelOnEud". Any other input throws
				// NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ")) {
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + Identifier);
				}
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label ")) {
					return valueContainingPropertyName.Replace("Label", tableAliasDot + Label);
				}
				if (valueContainingPropertyName.Equals("LabelOnEud") || valueContainingPropertyName.StartsWith("LabelOnEud ")) {
					return valueContainingPropertyName.Replace("LabelOnEud", tableAliasDot + LabelOnEud);
				}
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position ")) {
					return valueContainingPropertyName.Replace("Position", tableAliasDot + Position);
				}
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion ")) {
					return valueContainingPropertyName.Replace("PendingDeletion", tableAliasDot + PendingDeletion);
				}
				if (valueContainingPropertyName.Equals("Type") || valueContainingPropertyName.StartsWith("Type ")) {
					return valueContainingPropertyName.Replace("Type", tableAliasDot + Type);
				}
				throw new NotSupportedException(String.Format(@"A supported property name was not found in ""{0}"".", valueContainingPropertyName));
			}
		}

	  #endregion

	  #region Accessor Operations

		/// <summary>
		///     Returns a <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the specified identifier.
		/// </summary>
		/// <param name="identifier">An Int32 value identifying the unique instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> to be returned.</param>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> used to specify the properties to load.</param>
		/// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the specified identifier.</returns>
        internal virtual IncidentStatus Get(Int32 identifier, IncidentStatusLoadSpan loadSpan) {
			// The identifier and load span are validated before the instance is built, so the
			// query never runs on bad input.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			// A shell instance with only the identifier is built, and Load fills it. A missing row
			// throws EntryNotFoundException.
			IncidentStatus incidentStatus = new IncidentStatus(identifier, loadSpan);
			return this.Load(incidentStatus);
		}

		/// <summary>
		///     Fills in the unloaded properties of the provided instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.  If the identifier is not loaded, the properties will not be filled.
		/// </summary>
		/// <param name="incidentStatus">A <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> whose unloaded properties should be filled.</param>
        internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.IncidentStatusBase incidentStatus) {
			// This goes through the throwing Load overload, so a missing row throws
			// EntryNotFoundException. The returned instance is discarded because the argument is
			// filled in place.
			this.Load(incidentStatus);
		}

		#endregion

	  #region CRUD Operations

		/// <summary>
		///     Persists a newly created <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> instance.
		/// </summary>
		/// <param name="incidentStatus">The <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> instance to be persisted.</param>
		/// <remarks>
		///     After invoking this method, properties on the instance -- such as unique identifiers and "ModifiedOn" properties -- may have been
		///     updated as a side effect of persisting the instance.  To reload the instance from the database, call the Fill method.
		/// </remarks>
        internal virtual void Insert(IncidentStatus incidentStatus) {
			// The public entry point allows one retry after a deadlock.
			Insert(incidentStatus, true);
		}

		/// <summary>
		///     An overloaded version of Insert to persist a newly created <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> instance.
		/// </summary>
		/// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> to be persisted.</param>
        /// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
		private void Insert(IncidentStatus incidentStatus, Boolean reTryOnSqlException) {
			// The load span is required because it decides which columns are written.
			this.ValidateEntity(incidentStatus, "incidentStatus", false);
            this.ValidateLoadSpan(incidentStatus.LoadSpan, "incidentStatus.LoadSpan");
			Int32 identifierOutput = default(Int32);

			try {
				StringBuilder insertStatementBuilder = new StringBuilder("INSERT INTO INCIDENT_STATUSES");

				if (incidentStatus.LoadSpan.IsDirty) {
					insertStatementBuilder.Append(" (");
					StringBuilder valuesPortionBuilder = new StringBuilder(" VALUES (");

					// Only dirty properties become columns. Every other column takes its database
					// default. A null label is sent as DBNull so the column is written as NULL.
					if (incidentStatus.LoadSpan.Label.State == LoadSpanState.Dirty) {
						if (incidentStatus.Label == null) {
							this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, incidentStatus.Label);
						}
						insertStatementBuilder.AppendFormat("[{0}],", "LABEL");
						valuesPortionBuilder.Append("@Label,");
					}
					if (incidentStatus.LoadSpan.LabelOnEud.State == LoadSpanState.Dirty) {
						if (incidentStatus.LabelOnEud == null) {
							this.DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, DBNull.Value);
						}
						else {
							this.DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, incidentStatus.LabelOnEud);
						}
						insertStatementBuilder.AppendFormat("[{0}],", "LABEL_ON_EUD");
						valuesPortionBuilder.Append("@LabelOnEud,");
					}
					if (incidentStatus.LoadSpan.Position.State == LoadSpanState.Dirty) {
						this.DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, incidentStatus.Position);
						insertStatementBuilder.AppendFormat("[{0}],", "POSITION");
						valuesPortionBuilder.Append("@Position,");
					}
					if (incidentStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty) {
						this.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, incidentStatus.PendingDeletion);
						insertStatementBuilder.AppendFormat("[{0}],", "PENDING_DELETION");
						valuesPortionBuilder.Append("@PendingDeletion,");
					}
					if (incidentStatus.LoadSpan.Type.State == LoadSpanState.Dirty) {
						// The enum is sent as its Int32 value, which matches the INT column
						// definition.
						this.DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int32)incidentStatus.Type);
						insertStatementBuilder.AppendFormat("[{0}],", "TYPE");
						valuesPortionBuilder.Append("@Type,");
					}
					// Drops the comma after the last column name and after the last placeholder
					// before the lists are closed.
					insertStatementBuilder.Remove(insertStatementBuilder.Length - 1, 1);
					valuesPortionBuilder.Remove(valuesPortionBuilder.Length - 1, 1);
					valuesPortionBuilder.Append(")");
					insertStatementBuilder.Append(")");
					insertStatementBuilder.Append(valuesPortionBuilder.ToString());
				}
				else {
					insertStatementBuilder.Append(" DEFAULT VALUES");
				}

				this.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// SCOPE_IDENTITY returns the identity created by this INSERT in the same scope, so
				// identities generated by triggers do not leak into the output parameter.
				insertStatementBuilder.Append(" SET @identifier = SCOPE_IDENTITY()");
				this.DataAccessService.Execute(
					CommandType.Text,
					insertStatementBuilder.ToString()
				);
				// The output parameter must be read before the finally block clears the
				// parameters.
				this.DataAccessService.GetParameterValue("@identifier", out identifierOutput);
			}
			catch (SqlException ex) {
				// Error 1205 is SQL Server's deadlock-victim error. Passing false to the recursive
				// call caps the work at one retry. A second failure, or any other SqlException, is
				// rethrown.
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// Parameters are cleared before retrying because the recursive call adds the
					// same names again.
					this.DataAccessService.ClearParameters();
					Insert(incidentStatus, false);
					// The retried call already set the identifier, so returning here skips the
					// assignment below.
					return;
				}
				else {
					throw;
				}
			}
			finally {
				this.DataAccessService.ClearParameters();
			}

			incidentStatus.SetIdentifier(identifierOutput);
		}

		/// <summary>
		///     Persists an existing <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> instance.
		/// </summary>
		/// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> to be persisted.</param>
		/// <remarks>After invoking this method, properties on the instance -- such as "ModifiedOn" -- may have been updated as a side effect of persisting the instance.</remarks>
        internal virtual void Update(IncidentStatus incidentStatus) {
			// The public entry point allows one retry after a deadlock.
			Update(incidentStatus, true);
		}

		/// <summary>
		///     An overloaded version of Update to persist an existing <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> instance.
		/// </summary>
		/// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> to be persisted.</param>
		/// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
		private void Update(IncidentStatus incidentStatus, Boolean reTryOnSqlException) {
			this.ValidateEntity(incidentStatus, "incidentStatus");
			this.ValidateLoadSpan(incidentStatus.LoadSpan, "incidentStatus.LoadSpan");

			// When IsBaseDirty is false, no SQL is sent and no parameters are added.
			if (!incidentStatus.LoadSpan.IsBaseDirty) {
				// Stop the update if none of the dirty properties belong to this entity. 
				return;
			}

			StringBuilder updateStatementBuilder = new StringBuilder("UPDATE INCIDENT_STATUSES SET ");

			try {
				if (incidentStatus.LoadSpan.Label.State == LoadSpanState.Dirty) {
					this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, incidentStatus.Label);
					updateStatementBuilder.AppendFormat("[{0}]{1}", "LABEL", " = @Label,");
				}
				if (incidentStatus.LoadSpan.LabelOnEud.State == LoadSpanState.Dirty) {
					this.DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, incidentStatus.LabelOnEud);
					updateStatementBuilder.AppendFormat("[{0}]{1}", "LABEL_ON_EUD", " = @LabelOnEud,");
				}
				if (incidentStatus.LoadSpan.Position.State == LoadSpanState.Dirty) {
					this.DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, incidentStatus.Position);
					updateStatementBuilder.AppendFormat("[{0}]{1}", "POSITION", " = @Position,");
				}
				if (incidentStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty) {
					this.DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, incidentStatus.PendingDeletion);
					updateStatementBuilder.AppendFormat("[{0}]{1}", "PENDING_DELETION", " = @PendingDeletion,");
				}
				if (incidentStatus.LoadSpan.Type.State == LoadSpanState.Dirty) {
					this.DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int32)incidentStatus.Type);
					updateStatementBuilder.AppendFormat("[{0}]{1}", "TYPE", " = @Type,");
				}
				// Removes the comma after the last SET assignment before the WHERE clause is
				// appended.
				updateStatementBuilder.Remove(updateStatementBuilder.Length - 1, 1);
				updateStatementBuilder.Append(" WHERE ID = @identifier");

				// Named parameters bind by name, so adding @identifier after the SET parameters
				// has no effect on binding.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentStatus.Identifier);

				this.DataAccessService.Execute(
					CommandType.Text,
					updateStatementBuilder.ToString()
				);
			}
			catch (SqlException ex) {
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					this.DataAccessService.ClearParameters();
					// The retry runs with false, so at most one extra attempt is made. The finally
					// block then clears the parameters a second time.
					Update(incidentStatus, false);
				}
				else {
					throw;
				}
			}
			finally {
				this.DataAccessService.ClearParameters();
			}
		}

		#endregion

	  #region Internal Methods

		/// <summary>
		///     Loads an instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the provided instance.
		/// </summary>
		/// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> whose properties will be loaded.</param>
		/// <returns>A fully populated instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.</returns>
		protected IncidentStatus Load(Fenvolia.cSupport.Entities.Generated.IncidentStatusBase incidentStatus) {
			this.ValidateEntity(incidentStatus, "incidentStatus");

			EntityQuery entityQuery = new EntityQuery();
			// @identifier is added to the shared parameter list before the query runs and is
			// cleared in finally. Any parameters already present when this is called are cleared
			// as well.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try {
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentStatus.Identifier);
				// This returns from inside try, so the finally block clears @identifier only after
				// the reader has been fully consumed and closed.
				return Load(incidentStatus, entityQuery);
			}
			finally {
				this.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		///     An overloaded version of Load that loads an instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the provided instance
		///     based on the provided arbitrary <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
		/// </summary>
		/// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> whose properties will be loaded.</param>
		/// <param name="entityQuery">An <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
		/// <returns>A fully populated instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.</returns>
		protected IncidentStatus Load(Fenvolia.cSupport.Entities.Generated.IncidentStatusBase incidentStatus, EntityQuery entityQuery) {
            // The public overload allows one retry after a deadlock.
            return Load(incidentStatus, entityQuery, true);
		}

        /// <summary>
        ///     An overloaded version of Load that loads an instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the provided instance
        ///     based on the provided arbitrary <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
        /// </summary>
        /// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> whose properties will be loaded.</param>
        /// <param name="entityQuery">An <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
        /// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
        /// <returns>A fully populated instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.</returns>
		private IncidentStatus Load(Fenvolia.cSupport.Entities.Generated.IncidentStatusBase incidentStatus, EntityQuery entityQuery, Boolean reTryOnSqlException) {
			this.ValidateEntity(incidentStatus, "incidentStatus");
			IDataReader reader = null;

			try {
				reader = GetReader(incidentStatus.LoadSpan, entityQuery);
				if (reader != null && reader.Read()) {
					return LoadFromReader((IncidentStatus)incidentStatus, reader);
				}
				// A missing row here throws instead of returning null. The exception is not a
				// SqlException, so it is never retried and always reaches the caller.
				EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", incidentStatus.Identifier.ToString());
				throw ex;
			}
			catch (SqlException ex) {
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry opens a new
					// one.
					if (reader != null) {
						reader.Close();
					}
					return Load(incidentStatus, entityQuery, false);
				}
				throw;
			}
			finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

        /// <summary>
        /// An overloaded version of Load that loads an instance of Fenvolia.cSupport.Entities.IncidentStatus matching the provided loadSpan
        /// based on the provided arbitrary Fenvolia.Data.Access.EntityQuery.
        /// </summary>
        /// <param name="loadSpan">An instance of Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery object used to specify what the query should return and criteria that it should match.</param>
        /// <returns>An instance of Fenvolia.cSupport.Entities.IncidentStatus.</returns>
		protected IncidentStatus Load(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery) {
			// The public overload allows one retry after a deadlock.
			return Load(loadSpan, entityQuery, true);
		}

        /// <summary>
        /// An overloaded version of Load that loads an instance of Fenvolia.cSupport.Entities.IncidentStatus matching the provided loadSpan
        /// based on the provided arbitrary Fenvolia.Data.Access.EntityQuery.
        /// </summary>
        /// <param name="loadSpan">An instance of Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery object used to specify what the query should return and criteria that it should match.</param>
        /// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
        /// <returns>An instance of Fenvolia.cSupport.Entities.IncidentStatus.</returns>
        private IncidentStatus Load(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException) {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			try {
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read()) {
					// A new instance is built from the ID in the row, so the returned object is
					// never the one the caller passed in.
					return LoadFromReader(new IncidentStatus(DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				// Unlike the entity-based overload, an empty result here returns null.
				return null;
			}
			catch (SqlException ex) {
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null) {
						reader.Close();
					}
					return Load(loadSpan, entityQuery, false);
				}
				throw;
			}
			finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

        /// <summary>
        ///     Returns a collection of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the conditions defined in the provided <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> to used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
        /// <returns>A paginated <see cref="Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection" /> that contains discreet instances of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> based on the provided <see cref="Fenvolia.cSupport.EntityQuery" />.</returns>
		protected virtual IncidentStatusCollection LoadCollection(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery) {
			// A null query falls back to a 30-second command timeout.
			if (entityQuery != null) {
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

        /// <summary>
        ///     Returns a collection of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the conditions defined in the provided <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> to used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
        /// <param name="commandTimeout">An integer value denoting the amount of time in seconds before the command should time out.</param>
        /// <returns>A paginated <see cref="Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection" /> that contains discreet instances of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> based on the provided <see cref="Fenvolia.cSupport.EntityQuery" />.</returns>
		protected virtual IncidentStatusCollection LoadCollection(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout) {
			// The public overload allows one retry after a deadlock.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

        /// <summary>
        ///     Returns a collection of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the conditions defined in the provided <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> to used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
        /// <param name="commandTimeout">An integer value denoting the amount of time in seconds before the command should time out.</param>
        /// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
        /// <returns>A paginated <see cref="Fenvolia.cSupport.Entities.Collections.IncidentStatusCollection" /> that contains discreet instances of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> based on the provided <see cref="Fenvolia.cSupport.EntityQuery" />.</returns>
		private IncidentStatusCollection LoadCollection(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout, Boolean reTryOnSqlException) {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// An empty result returns an empty collection, never null.
			IncidentStatusCollection incidentStatusCollection = new IncidentStatusCollection();

			try {
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read()) {
					// IsLoading is true only while rows read from the database are being added.
					incidentStatusCollection.IsLoading = true;
					IncidentStatus incidentStatusLocal = null;
					do {
						// Each row gets its own instance built from that row's ID, sharing the
						// same load span.
						incidentStatusLocal = new IncidentStatus(DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentStatusCollection.Add(LoadFromReader(incidentStatusLocal, reader));
					} while (reader.Read());
					incidentStatusCollection.IsLoading = false;
				}
				return incidentStatusCollection;
			}
			catch (SqlException ex) {
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					if (reader != null) {
						reader.Close();
					}
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				throw;
			}
			finally {
				if (reader != null) {
					reader.Close();
				}
			}
		}

		/// <summary>
		///     A method that returns an integer value for the number of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> objects contained within a discreet data store matching
		///     the provided entityQuery.
		/// </summary>
		/// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery representing criteria for this data retrieval.</param>
		/// <returns>The number of IncidentStatus objects contained within the underlying data store matching the provided where clause.</returns>
		internal Int32 GetCollectionCount(EntityQuery entityQuery, Boolean includePendingDeletion) {
			// With no query, the count uses a 30-second command timeout.
			if (entityQuery != null) {
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, includePendingDeletion, 30);
		}

        /// <summary>
        /// A method that returns an integer value for the number of Fenvolia.cSupport.Entities.IncidentStatus objects contained within a discreet data store matching
        /// the provided entityQuery.
        /// </summary>
        /// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery representing criteria for this data retrieval.</param>
        /// <param name="commandTimeout">An integer value denoting the amount of time in seconds before the command should time out.</param>
        /// <returns>The number of IncidentStatus objects contained within the underlying data store matching the provided where clause.</returns>
        internal Int32 GetCollectionCount(EntityQuery entityQuery, Boolean includePendingDeletion, Int32 commandTimeout) {
			// The public overload allows one retry after a deadlock.
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

        /// <summary>
        /// A method that returns an integer value for the number of Fenvolia.cSupport.Entities.IncidentStatus objects contained within a discreet data store matching
        /// the provided entityQuery.
        /// </summary>
        /// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery representing criteria for this data retrieval.</param>
        /// <param name="commandTimeout">An integer value denoting the amount of time in seconds before the command should time out.</param>
        /// <param name="reTryOnSqlException">Boolean denoting whether the call should be re-tried if a SQL exception was encountered.</param>
        /// <returns>The number of IncidentStatus objects contained within the underlying data store matching the provided where clause.</returns>
        private Int32 GetCollectionCount(EntityQuery entityQuery, Boolean includePendingDeletion, Int32 commandTimeout, Boolean reTryOnSqlException) {
			StringBuilder selectStatementBuilder = new StringBuilder();
			selectStatementBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Rows flagged for deletion are excluded unless includePendingDeletion is true. With
			// no query, the filter becomes the whole WHERE clause.
			if (!includePendingDeletion) {
				if (entityQuery != null) {
					entityQuery.CustomWhereCondition += String.Format("{0}{1}.{2} != 1 ", String.IsNullOrEmpty(entityQuery.CustomWhereCondition) ? " " : " AND ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
				else {
					selectStatementBuilder.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}

			if (entityQuery != null) {
				// The join and WHERE clause come from the query. Property names in it are mapped
				// to INCIDENT_STATUSES columns through ResolvePropertyName.
				selectStatementBuilder.Append(entityQuery.GetJoinStatement(null));
				selectStatementBuilder.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}

			try {
				// COUNT returns an int in SQL Server, so the scalar is cast straight to Int32. No
				// parameters are added on this path, so the retry has none to clear.
				return (Int32)this.DataAccessService.ExecuteScalar(CommandType.Text, selectStatementBuilder.ToString(), commandTimeout);
			}
			catch (SqlException ex) {
				if (reTryOnSqlException && ex.Number == 1205) {
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				throw;
			}
		}

		/// <summary>
		///     Returns a <see cref="System.Data.IDataReader" /> object populated with the result set of the SQL statement
		///     needed to populate the specified <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the conditions defined
		///     in the provided arbitrary <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
		/// </summary>
		/// <param name="loadSpan">The <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> used to determine the data needed to be retreived.</param>
		/// <param name="entityQuery">A <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
		/// <returns>An instance of <see cref="System.Data.IDataReader" /> populated with the result set of the generated SQL statment.</returns>
        protected IDataReader GetReader(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery) {
			// This overload always uses a 30-second timeout and does not read the query's
			// SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

        /// <summary>
        ///     Returns a <see cref="System.Data.IDataReader" /> object populated with the result set of the SQL statement
        ///     needed to populate the specified <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the conditions defined
        ///     in the provided arbitrary <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" />.
        /// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> to used to specify the data points to retrieve.</param>
        /// <param name="entityQuery">A <see cref="Fenvolia.AssetManagement.Entities.EntityQuery" /> object used to specify what the query should return and criteria that it should match.</param>
        /// <param name="commandTimeout">An integer value denoting the amount of time in seconds before the command should time out.</param>
        /// <returns>An instance of <see cref="System.Data.IDataReader" /> populated with the result set of the generated SQL statment.</returns>
        protected IDataReader GetReader(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout) {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			// The caller owns the returned reader and must close it. Every caller in this class
			// closes it in a finally block.
			String selectStatement = GetSelectStatement(loadSpan, entityQuery);
			this.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		///     A method used to populate a pre-defined instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />
		///     using a <see cref="System.Data.IDataReader" /> that contains the required properties of the entity.  The
		///     state of the instances of the 'incidentStatus' will be synchronized if it is already tracked by the
		///     <see cref="Fenvolia.AssetManagement.Entities.EntityTracker" />.
		/// </summary>
		/// <param name="incidentStatus">The <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> object to be populated with values from the reader.</param>
		/// <param name="reader">A <see cref="System.Data.IDataReader" /> object containing values corresponding to the provided instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.</param>
		/// <returns>An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" />.</returns>
		protected IncidentStatus LoadFromReader(IncidentStatus incidentStatus, IDataReader reader) {
			this.ValidateEntity(incidentStatus, "incidentStatus");

			// When LoadProperties is false, nothing is read and the instance is returned
			// unchanged.
			if (incidentStatus.LoadSpan.LoadProperties) {
				incidentStatus.SetLoadingStatus(true);
				// Dirty properties are skipped so unsaved changes are not overwritten by database
				// values. These conditions must match GetColumnsToSelect, or the reader is asked
				// for a column that was never selected.
				if (incidentStatus.LoadSpan.Label.Load && incidentStatus.LoadSpan.Label.State != LoadSpanState.Dirty) {
					// NULL columns become String.Empty, 0 or false, and Type becomes the enum
					// value 0.
					incidentStatus.Label = DataAccessHelper.GetValueFromReader<String>(reader, DataDefinitionsBase.Label, String.Empty);
				}
				if (incidentStatus.LoadSpan.LabelOnEud.Load && incidentStatus.LoadSpan.LabelOnEud.State != LoadSpanState.Dirty) {
					incidentStatus.LabelOnEud = DataAccessHelper.GetValueFromReader<String>(reader, DataDefinitionsBase.LabelOnEud, String.Empty);
				}
				if (incidentStatus.LoadSpan.Position.Load && incidentStatus.LoadSpan.Position.State != LoadSpanState.Dirty) {
					incidentStatus.Position = DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.Position, 0);
				}
				if (incidentStatus.LoadSpan.PendingDeletion.Load && incidentStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty) {
					incidentStatus.PendingDeletion = DataAccessHelper.GetValueFromReader<Boolean>(reader, DataDefinitionsBase.PendingDeletion, false);
				}
				if (incidentStatus.LoadSpan.Type.Load && incidentStatus.LoadSpan.Type.State != LoadSpanState.Dirty) {
                    incidentStatus.Type = (IncidentStatusTypes)DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.Type, 0);
				}
				incidentStatus.SetLoadingStatus(false);
			}

			return incidentStatus;
		}

		/// <summary>
		///     A method that returns a SQL statement as a string value needed to populate
		///     the instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> matching the
		///     the provided arbitrary Fenvolia.Data.Access.EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The data points to be loaded for an instance of IncidentStatus.</param>
		/// <param name="entityQuery">A Fenvolia.Data.Access.EntityQuery object used to specify what the query should return and criteria that it should match.</param>
		/// <returns>A String value containing the generated SQL statment.</returns>
		protected String GetSelectStatement(IncidentStatusLoadSpan loadSpan, EntityQuery entityQuery) {
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder outerSelectStatementBuilder = new StringBuilder("SELECT ");

			String columnsToSelect = GetColumnsToSelect(loadSpan);
			outerSelectStatementBuilder.Append(columnsToSelect);
			if (entityQuery != null && entityQuery.EnablePaging) {
				// Row numbers follow the requested sort expression. Without one they follow ID, so
				// each page is cut from a defined order.
				outerSelectStatementBuilder.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression)) {
					outerSelectStatementBuilder.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else {
					outerSelectStatementBuilder.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}
				outerSelectStatementBuilder.Append(") as RowNum");
			}
			// The trailing space separates the table name from any join or WHERE text appended
			// next.
			outerSelectStatementBuilder.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null) {
				outerSelectStatementBuilder.Append(entityQuery.GetJoinStatement(null));
				outerSelectStatementBuilder.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			// ORDER BY is added only when not paging. With paging, the sort goes into ROW_NUMBER
			// instead, because SQL Server rejects ORDER BY inside a derived table that has no TOP.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging) {
				outerSelectStatementBuilder.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName)));
			}
			if (entityQuery != null && entityQuery.EnablePaging) {
				outerSelectStatementBuilder.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				// The paged query is wrapped as a derived table aliased with the table name, so
				// the table-qualified column list reused in the outer SELECT still resolves. The
				// outer SELECT omits RowNum. ROW_NUMBER starts at 1, so StartRowIndex 20 and
				// MaximumRows 10 give RowNum BETWEEN 21 AND 30.
				outerSelectStatementBuilder.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return outerSelectStatementBuilder.ToString();
		}

		/// <summary>
		///     A method that returns a SQL statement as String value representing the columns 
		///     to populate the instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> 
		///     of a <see cref="System.Data.IDataReader" />.
		/// </summary>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> to used to specify the data points to retrieve.</param>
        /// <returns>A String value representing the SQL statment for retrieving the needed columns.</returns>
		protected String GetColumnsToSelect(IncidentStatusLoadSpan loadSpan) {
			StringBuilder selectStatementBuilder = new StringBuilder();

			// ID is always selected first, whatever the load span says, because every reader
			// consumer builds its instance from it. Loading Label and Type gives
			// "INCIDENT_STATUSES.ID, INCIDENT_STATUSES.[LABEL], INCIDENT_STATUSES.[TYPE]".
			selectStatementBuilder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Columns are bracketed, and only columns that are marked to load and not dirty are
			// selected.
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty) {
				selectStatementBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if (loadSpan.LabelOnEud.Load && loadSpan.LabelOnEud.State != LoadSpanState.Dirty) {
				selectStatementBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LabelOnEud);
			}
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty) {
				selectStatementBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty) {
				selectStatementBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}
			if (loadSpan.Type.Load && loadSpan.Type.State != LoadSpanState.Dirty) {
				selectStatementBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Type);
			}
			return selectStatementBuilder.ToString();
		}

		/// <summary>
		///     Returns an instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> where the identifier is different, but the Label and Type properties match the provided instance.
		/// </summary>
        /// <param name="incidentStatus">An instance of <see cref="Fenvolia.cSupport.Entities.IncidentStatus" /> whose properties will be checked for duplicates.</param>
        /// <param name="loadSpan">An instance of <see cref="Fenvolia.cSupport.Entities.LoadSpans.IncidentStatusLoadSpan" /> used to specify the data points to retrieve.</param>
        internal virtual IncidentStatus GetDuplicateEntity(IncidentStatus incidentStatus, IncidentStatusLoadSpan loadSpan) {
			this.ValidateEntity(incidentStatus, "incidentStatus", false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;

			StringBuilder whereClauseBuilder = new StringBuilder();
			whereClauseBuilder.Append(DataDefinitionsBase.Identifier);
			// Excluding the instance's own identifier stops an existing status from matching
			// itself.
			whereClauseBuilder.Append(" != @identifier ");
			// This lookup has no deadlock retry, so a SqlException goes straight to the caller.
			try {
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentStatus.Identifier);

				this.DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, incidentStatus.Label);
				// LOWER on both sides makes the label match case-insensitive whatever the column
				// collation is. For example, "Open" matches "OPEN".
				whereClauseBuilder.Append(" AND LOWER(");
				whereClauseBuilder.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				whereClauseBuilder.Append(") = LOWER(@Label)");

				// Type is compared as its Int32 value, so a duplicate must share both the label
				// and the type.
				this.DataAccessService.AddParameter("@Type", DataDefinitionsBase.TypeColumn, (Int32)incidentStatus.Type);
				whereClauseBuilder.Append(" AND ");
				whereClauseBuilder.AppendFormat("[{0}]", DataDefinitionsBase.Type);
				whereClauseBuilder.Append(" = @Type");
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClauseBuilder.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first matching row is returned. The query has no ORDER BY, so SQL
				// Server does not fix which duplicate that is.
				if (reader != null && reader.Read()) {
					IncidentStatus duplicateIncidentStatus = new IncidentStatus(DataAccessHelper.GetValueFromReader<Int32>(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(duplicateIncidentStatus, reader);
				}

				return null;
			}
			finally {
				// Parameters are cleared even when the read throws, so stale values never carry
				// into the next command.
				this.DataAccessService.ClearParameters();
				if (reader != null) {
					reader.Close();
				}
			}
		}

		#endregion

	}
}
