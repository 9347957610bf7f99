using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Base class for the ConfigurationItemRelationshipProvider, which provides functionality to retrieve instances of the 
	/// ConfigurationItemRelationship class from an underlying database store such as MS SQL Server.
	///</summary>
	internal abstract class ConfigurationItemRelationshipProviderBase : ProviderBase
	{
		#region Get

		/// <summary>
		/// An overloaded Get method that accepts the primary key and load span definition for the primary entity type and returns the <see cref="ConfigurationItemRelationship"/> class.
		/// </summary>
		/// <param name="identifier"> A <see cref="System.Int32"/> instance  that represents an argument of the primary  key for the <see cref="ConfigurationItemRelationship"/> entity.</param>
		/// <param name="loadSpan">A <see cref="ConfigurationItemRelationshipLoadSpan">loadSpan</see> with the definition for how to load the <see cref="ConfigurationItemRelationship"/> entity.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		internal virtual ConfigurationItemRelationship Get(int identifier, ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			ValidateIdentifier( identifier );
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// The new entity carries only the key and the load span until Load fills it.
			ConfigurationItemRelationship configurationItemRelationship = new ConfigurationItemRelationship(identifier, loadSpan);

			// A missing row raises EntryNotFoundException instead of returning null.
			return Load(configurationItemRelationship);
		}

		/// <summary>
		/// An overloaded Fill method that takes a <see cref="ConfigurationItemRelationship"/> entity instance.
		/// </summary>
		/// <param name="configurationItemRelationship">The <see cref="ConfigurationItemRelationship"/> entity instance to fill.</param>
		internal virtual void Fill(ConfigurationItemRelationshipBase configurationItemRelationship)
		{
			// Fills the supplied instance in place, using the same identifier lookup as Get.
			this.Load(configurationItemRelationship);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts the values of the supplied entity into the underlying persistence storage as a new entry.
		/// </summary>
		/// <param name="configurationItemRelationship">An instance of <see cref="ConfigurationItemRelationship"/> that represents the values to insert.</param>
		internal virtual void Insert(ConfigurationItemRelationship configurationItemRelationship)
		{
			// Public inserts always allow one retry after a deadlock.
			this.Insert(configurationItemRelationship, true);
		}

		/// <summary>
		/// Inserts the values of the supplied entity into the underlying persistence storage as a new entry. If the supplied
		/// reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the two insert methods. The parameter is explicitly exposed so that
		/// if the stored procedures themselves are looping through a predefined number of attempts for a higher
		/// level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="configurationItemRelationship">An instance of <see cref="ConfigurationItemRelationship"/> that represents the values to insert.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL Server error occurs (e.g. deadlock or connection error).</param>
		private void Insert(ConfigurationItemRelationship configurationItemRelationship, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship", false);
			ValidateLoadSpan( configurationItemRelationship.LoadSpan, "configurationItemRelationship.LoadSpan" );

			int identifier = 0;

			try
			{
				StringBuilder commandText = new StringBuilder("INSERT INTO CMDB_RELATIONSHIPS");

				if( configurationItemRelationship.LoadSpan.IsDirty )
				{
					commandText.Append(" (");

					StringBuilder paramClause = new StringBuilder(" VALUES (");

					// Only dirty properties are written, so columns the caller never set keep
					// their database defaults.
					if( configurationItemRelationship.LoadSpan.Label.State == LoadSpanState.Dirty )
					{
						// DBNull.Value stores NULL. Only the string properties can be null here.
						if( configurationItemRelationship.Label == null )
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemRelationship.Label);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LabelColumn.ColumnName);
						paramClause.Append("@Label,");
					}

					if( configurationItemRelationship.LoadSpan.OppositeLabel.State == LoadSpanState.Dirty )
					{
						if( configurationItemRelationship.OppositeLabel == null )
						{
							DataAccessService.AddParameter("@OppositeLabel", DataDefinitionsBase.OppositeLabelColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OppositeLabel", DataDefinitionsBase.OppositeLabelColumn, configurationItemRelationship.OppositeLabel);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLabelColumn.ColumnName);
						paramClause.Append("@OppositeLabel,");
					}

					if( configurationItemRelationship.LoadSpan.LineColor.State == LoadSpanState.Dirty )
					{
						if( configurationItemRelationship.LineColor == null )
						{
							DataAccessService.AddParameter("@LineColor", DataDefinitionsBase.LineColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LineColor", DataDefinitionsBase.LineColorColumn, configurationItemRelationship.LineColor);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineColorColumn.ColumnName);
						paramClause.Append("@LineColor,");
					}

					if( configurationItemRelationship.LoadSpan.OppositeLineColor.State == LoadSpanState.Dirty )
					{
						if( configurationItemRelationship.OppositeLineColor == null )
						{
							DataAccessService.AddParameter("@OppositeLineColor", DataDefinitionsBase.OppositeLineColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OppositeLineColor", DataDefinitionsBase.OppositeLineColorColumn, configurationItemRelationship.OppositeLineColor);
						}

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineColorColumn.ColumnName);
						paramClause.Append("@OppositeLineColor,");
					}

					if( configurationItemRelationship.LoadSpan.LineStyle.State == LoadSpanState.Dirty )
					{
						// An int has no null case, so the value is passed as it is.
						DataAccessService.AddParameter("@LineStyle", DataDefinitionsBase.LineStyleColumn, configurationItemRelationship.LineStyle);

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineStyleColumn.ColumnName);
						paramClause.Append("@LineStyle,");
					}

					if( configurationItemRelationship.LoadSpan.OppositeLineStyle.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@OppositeLineStyle", DataDefinitionsBase.OppositeLineStyleColumn, configurationItemRelationship.OppositeLineStyle);

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineStyleColumn.ColumnName);
						paramClause.Append("@OppositeLineStyle,");
					}

					if( configurationItemRelationship.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
					{
						DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemRelationship.PendingDeletion);

						commandText.AppendFormat("[{0}],", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn.ColumnName);
						paramClause.Append("@PendingDeletion,");
					}

					// Drops the trailing comma left by the last column. paramClause is trimmed the
					// same way, so the column list and value list stay the same length and in the
					// same order.
					commandText.Remove(commandText.Length - 1, 1);
					paramClause.Remove(paramClause.Length - 1, 1);
					paramClause.Append(")");

					commandText.Append(")");
					commandText.Append(paramClause.ToString());
				}
				else
				{
					// With nothing dirty, every column takes its database default.
					commandText.Append(" DEFAULT VALUES");
				}

                // The output parameter must be registered before Execute so the batch can assign
                // it. The size 4 is the byte width of an Int32.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				// Runs in the same batch, so SCOPE_IDENTITY returns the identity generated by this
				// insert and not one raised by a trigger in another scope.
				commandText.Append(" SET @identifier = SCOPE_IDENTITY()");
				 DataAccessService.Execute(CommandType.Text, commandText.ToString());

                // The value is only available after Execute has completed.
                DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch ( SqlException sqlException )
			{
				// Only error 1205, the deadlock-victim error, is retried. Every other
				// SqlException, and a second 1205 during the retry, is rethrown.
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// Parameters collect on the shared DataAccessService, so they are cleared
					// before the nested call adds them again under the same names.
					DataAccessService.ClearParameters();
					this.Insert(configurationItemRelationship, false);
					// The nested call has already set the identifier on the entity, so the outer
					// call returns without reaching SetIdentifier.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every path, including after the nested retry, so no parameter from this
				// statement is left for the next command.
				DataAccessService.ClearParameters();
			}

			// Reached only after a successful insert. A rethrown exception leaves the entity
			// without an identifier.
			configurationItemRelationship.SetIdentifier(identifier);
		}

		#endregion

		#region Update
		/// <summary>
		/// Updates the supplied entity in the underlying persistence storage.
		/// </summary>
		/// <param name="configurationItemRelationship">An instance of <see cref="ConfigurationItemRelationship"/> that represents the values to update.</param>
		internal virtual void Update(ConfigurationItemRelationship configurationItemRelationship)
		{
			this.Update(configurationItemRelationship, true);
		}

		/// <summary>
		/// Updates the supplied entity in the underlying persistence storage. If the supplied
		/// reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the other Update method. The parameter is explicitly exposed here, and not on the other
		/// Update method, so that if the stored procedures themselves are looping through a predefined number of attempts for a
		/// higher level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="configurationItemRelationship">An instance of <see cref="ConfigurationItemRelationship"/> that represents the values to update.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL server error occurs (e.g. deadlock or connection error).</param>		
		private void Update(ConfigurationItemRelationship configurationItemRelationship, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");
			ValidateLoadSpan(configurationItemRelationship.LoadSpan, "configurationItemRelationship.LoadSpan");

			// There is nothing to write when no column is dirty. Returning here also avoids
			// issuing an UPDATE with an empty SET list.
			if ( !((ConfigurationItemRelationshipLoadSpanBase)configurationItemRelationship.LoadSpan).IsBaseDirty )
			{
				return;
			}

			StringBuilder commandText = new StringBuilder("UPDATE CMDB_RELATIONSHIPS SET ");

			try
			{
				if( configurationItemRelationship.LoadSpan.Label.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemRelationship.Label);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LabelColumn.ColumnName, " = @Label,");
				}

				if( configurationItemRelationship.LoadSpan.OppositeLabel.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@OppositeLabel", DataDefinitionsBase.OppositeLabelColumn, configurationItemRelationship.OppositeLabel);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLabelColumn.ColumnName, " = @OppositeLabel,");
				}

				if( configurationItemRelationship.LoadSpan.LineColor.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@LineColor", DataDefinitionsBase.LineColorColumn, configurationItemRelationship.LineColor);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineColorColumn.ColumnName, " = @LineColor,");
				}

				if( configurationItemRelationship.LoadSpan.OppositeLineColor.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@OppositeLineColor", DataDefinitionsBase.OppositeLineColorColumn, configurationItemRelationship.OppositeLineColor);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineColorColumn.ColumnName, " = @OppositeLineColor,");
				}

				if( configurationItemRelationship.LoadSpan.LineStyle.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@LineStyle", DataDefinitionsBase.LineStyleColumn, configurationItemRelationship.LineStyle);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineStyleColumn.ColumnName, " = @LineStyle,");
				}

				if( configurationItemRelationship.LoadSpan.OppositeLineStyle.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@OppositeLineStyle", DataDefinitionsBase.OppositeLineStyleColumn, configurationItemRelationship.OppositeLineStyle);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineStyleColumn.ColumnName, " = @OppositeLineStyle,");
				}

				if( configurationItemRelationship.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty )
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemRelationship.PendingDeletion);

					commandText.AppendFormat("[{0}]{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn.ColumnName, " = @PendingDeletion,");
				}

				// Drops the trailing comma after the last assignment.
				commandText.Remove(commandText.Length - 1, 1);

				// where clause
				{
					// The WHERE clause must follow the SET list. Without it every row in the table
					// would be updated.
					commandText.Append(" WHERE ID = @identifier");

					DataAccessService.AddParameter("@identifier", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemRelationship.Identifier);
				}

				 DataAccessService.Execute(CommandType.Text, commandText.ToString());
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish( string.Format( "A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage( sqlException ) ), LogEntryLevel.Error );

					// Cleared first so the nested call can add @identifier and the column
					// parameters again without duplicates.
					DataAccessService.ClearParameters();
					this.Update(configurationItemRelationship, false);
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

		#region Load

		#region Load(ConfigurationItemRelationshipBase configurationItemRelationship)

		/// <summary>
		/// Loads an entity with values from the datasource
		/// </summary>
		/// <param name="configurationItemRelationship">The <see cref="ConfigurationItemRelationship"/> entity instance to fill.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		protected ConfigurationItemRelationship Load(ConfigurationItemRelationshipBase configurationItemRelationship)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

			EntityQuery query = new EntityQuery();

			// The identifier is passed as a parameter and is not embedded in the statement text.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn);

			try
			{
				// The parameter must exist before the select runs. It is removed only in the
				// finally block, so it stays available if Load retries.
				DataAccessService.AddParameter("@identifier", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn, configurationItemRelationship.Identifier);

				return this.Load(configurationItemRelationship, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load(ConfigurationItemRelationshipBase configurationItemRelationship, EntityQuery entityQuery)

		/// <summary>
		/// An overloaded Load method that accepts an <see cref="ConfigurationItemRelationship"/> entity instance and an instance of an EntityQuery.
		/// Inner and outer joins are determined by the value of the ConfigurationItemRelationship load span. This establishes the foreign/primary key 
		/// restrictions in the WHERE clause.
		/// </summary>
		/// <param name="configurationItemRelationship">The <see cref="ConfigurationItemRelationship"/> that was passed in to be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to use in our WHERE clause.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		protected ConfigurationItemRelationship Load(ConfigurationItemRelationshipBase configurationItemRelationship, EntityQuery entityQuery)
		{
			return this.Load(configurationItemRelationship, entityQuery, true);
		}

		/// <summary>
		/// An overloaded Load method that accepts an <see cref="ConfigurationItemRelationship"/> entity instance and an instance of an EntityQuery.
		/// Inner and outer joins are determined by the value of the ConfigurationItemRelationship load span. This establishes the foreign/primary key 
		/// restrictions in the WHERE clause. If the supplied reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the other Load method. The parameter is explicitly exposed here, and not on the other
		/// Load method, so that if a stored procedure is used and that stored procedure is programmed to loop through a predefined number of attempts for a
		/// higher level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="configurationItemRelationship">The <see cref="ConfigurationItemRelationship"/> that was passed in to be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to use in our WHERE clause.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL server error occurs (e.g. deadlock or connection error).</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		private ConfigurationItemRelationship Load(ConfigurationItemRelationshipBase configurationItemRelationship, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

			IDataReader reader = null;

			try
			{
				reader = GetReader(configurationItemRelationship.LoadSpan,  entityQuery);

				if ( reader != null && reader.Read() )
				{
					// The supplied entity is filled and returned. It must actually be a
					// ConfigurationItemRelationship, or this cast fails.
					return LoadFromReader((ConfigurationItemRelationship)configurationItemRelationship, reader);
				}
				else
				{
					// A missing row is an error here, unlike the load-span overload, which returns
					// null.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					((FenvoliaException)exception).AdditionalInformation.Add("Identifier", configurationItemRelationship.Identifier.ToString());

					throw exception;
				}
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					// The failed reader is closed before the retry opens a new one on the same
					// data access service.
					if ( reader != null )
					{
						reader.Close();
					}

					// No parameters are cleared here, because the @identifier added by the caller
					// must still be present when the retry runs the select again.
					return Load(configurationItemRelationship, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
				}
			}
		}

		#endregion

		#region Load(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)

		/// <summary>
		/// An overloaded Load method that accepts an <see cref="ConfigurationItemRelationship"/> entity instance and an instance of an EntityQuery.
		/// Inner and outer joins are determined by the value of the ConfigurationItemRelationship load span. This establishes the foreign/primary key 
		/// restrictions in the WHERE clause.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to use in our WHERE clause.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		protected ConfigurationItemRelationship Load(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// An overloaded Load method that accepts an <see cref="ConfigurationItemRelationship"/> entity instance and an instance of an EntityQuery.
		/// Inner and outer joins are determined by the value of the ConfigurationItemRelationship load span. This establishes the foreign/primary key 
		/// restrictions in the WHERE clause. If the supplied reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the other Load method. The parameter is explicitly exposed here, and not on the other
		/// Load method, so that if a stored procedure is used and that stored procedure is programmed to loop through a predefined number of attempts for a
		/// higher level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to use in our WHERE clause.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL server error occurs (e.g. deadlock or connection error).</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		private ConfigurationItemRelationship Load(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ( reader != null && reader.Read() )
				{
					// Only the first row is used; any further rows are ignored.
					ConfigurationItemRelationship configurationItemRelationship = new ConfigurationItemRelationship( DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn.ColumnName, 0), loadSpan );

					return LoadFromReader(configurationItemRelationship, reader);
				}
				else
				{
					// No matching row gives null rather than an exception.
					return null;
				}
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					if ( reader != null )
					{
						reader.Close();
					}

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region LoadCollection(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)

		/// <summary>
		/// A method that returns a <see cref="ConfigurationItemRelationshipCollection"/> matching the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query for loading the <see cref="ConfigurationItemRelationshipCollection"/>.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationshipCollection"/> class.</returns>
		protected virtual ConfigurationItemRelationshipCollection LoadCollection(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if ( entityQuery != null )
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// Without a query there is no SqlTimeout to read, so 30 is used.
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// A method that returns a <see cref="ConfigurationItemRelationshipCollection"/> matching the supplied EntityQuery.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query for loading the <see cref="ConfigurationItemRelationshipCollection"/>.</param>
		/// <param name="commandTimeout">The amount of time to wait for the database operation to complete.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationshipCollection"/> class.</returns>
		protected virtual ConfigurationItemRelationshipCollection LoadCollection(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// A method that returns a <see cref="ConfigurationItemRelationshipCollection"/> matching the supplied EntityQuery. If the supplied
		/// reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the other LoadCollection method. The parameter is explicitly exposed here, and not on the other
		/// LoadCollection method, so that if a stored procedure is used and that stored procedure is programmed to loop through a predefined number of attempts for a
		/// higher level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query for loading the <see cref="ConfigurationItemRelationshipCollection"/>.</param>
		/// <param name="commandTimeout">The amount of time to wait for the database operation to complete.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL server error occurs (e.g. deadlock or connection error).</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationshipCollection"/> class.</returns>
		private ConfigurationItemRelationshipCollection LoadCollection(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			// The load span is checked before any database work, because every step below depends
			// on it.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ConfigurationItemRelationshipCollection configurationItemRelationshipCollection = new ConfigurationItemRelationshipCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if ( reader != null && reader.Read() )
				{
					// IsLoading is set only while rows are added, and it is reset once the reader
					// is exhausted.
					configurationItemRelationshipCollection.IsLoading = true;

					ConfigurationItemRelationship configurationItemRelationship = null;
					do
					{
						configurationItemRelationship = new ConfigurationItemRelationship( DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn.ColumnName, 0), loadSpan);

						configurationItemRelationshipCollection.Add(LoadFromReader(configurationItemRelationship, reader));
					}
					while ( reader.Read() );

					configurationItemRelationshipCollection.IsLoading = false;
				}

				return configurationItemRelationshipCollection;
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					if ( reader != null )
					{
						reader.Close();
					}

					// The retry keeps the same timeout as the first attempt.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if ( reader != null )
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region GetCollectionCount

		/// <summary>
		/// A method that returns the number of rows matching the supplied query.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to return the count for.</param>
		/// <param name="includePendingDeletion">True to include entries pending deletion.</param>
		/// <returns>A <see cref="int"/> instance that represents the returned count value.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			if ( entityQuery != null )
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}

		/// <summary>
		/// A method that returns the number of rows matching the supplied query.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to return the count for.</param>
		/// <param name="commandTimeout">The amount of time to wait for the database operation to complete.</param>
		/// <param name="includePendingDeletion">True to include entries pending deletion.</param>
		/// <returns>A <see cref="int"/> instance that represents the returned count value.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}

		/// <summary>
		/// A method that returns the number of rows matching the supplied query. If the supplied
		/// reTryOnSqlException argument is true, the database operation will be re-executed once if a recoverable SQL Server
		/// exception is encountered (e.g. deadlock or connection error). This argument will normally always be true,
		/// which is the reason for the other GetCollectionCount method. The parameter is explicitly exposed here, and not on the other
		/// GetCollectionCount method, so that if a stored procedure is used and that stored procedure is programmed to loop through a predefined number of attempts for a
		/// higher level of control, the provider retry can be set to false so that only one new retry loop occurs rather than two.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> instance that represents the query to return the count for.</param>
		/// <param name="commandTimeout">The amount of time to wait for the database operation to complete.</param>
		/// <param name="includePendingDeletion">True to include entries pending deletion.</param>
		/// <param name="reTryOnSqlException">True if a failed database operation should be re-tried once if a recoverable SQL server error occurs (e.g. deadlock or connection error).</param>
		/// <returns>A <see cref="int"/> instance that represents the returned count value.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder commandText = new StringBuilder();
			commandText.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn);
			string originalCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;

			if ( !includePendingDeletion )
			{
				if (entityQuery != null)
				{
					// With a query present the filter joins the query's custom condition, so
					// GetResolvedWhereClause emits it along with the rest of the WHERE clause.
					// The caller's condition is restored once the statement text has been built.
					string pendingFilter = string.Format(" {0}.{1} != 1 ", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn);
					if (string.IsNullOrEmpty(originalCondition))
					{
						entityQuery.CustomWhereCondition = pendingFilter;
					}
					else
					{
						entityQuery.CustomWhereCondition = "(" + originalCondition + ") AND" + pendingFilter;
					}
				}
				else
				{
					// Without a query there is no other WHERE clause, so the filter is written
					// directly. Rows whose flag is NULL fail the != 1 comparison and are not
					// counted.
					commandText.AppendFormat(" WHERE {0}.{1} != 1 ", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn);
				}
			}

			// Joins must follow the FROM clause and come before the WHERE clause, which is why
			// they are appended first.
			if (entityQuery != null)
			{
				try
				{
					commandText.Append( entityQuery.GetJoinStatement(null) );
					commandText.Append( entityQuery.GetResolvedWhereClause( new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.ResolvePropertyName) ) );
				}
				finally
				{
					entityQuery.CustomWhereCondition = originalCondition;
				}
			}

			try
			{
				// COUNT returns an int in SQL Server, so the unboxing cast matches the scalar
				// type.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, commandText.ToString(), commandTimeout);
			}
			catch ( SqlException sqlException )
			{
				if ( reTryOnSqlException && sqlException.Number == 1205 )
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					// The count query adds no parameters and opens no reader, so there is nothing
					// to release before the retry.
					return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region GetReader

		#region GetReader(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)

		/// <summary>
		/// Method to get an IDataReader that represents the ConfigurationItemRelationship
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		protected IDataReader GetReader(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-entity loads come through here, so they always use 30 and ignore
			// entityQuery.SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}

		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		protected IDataReader GetReader(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string commandText = GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open; callers close it in their finally blocks.
			DataAccessService.Execute(CommandType.Text, commandText, out reader, commandTimeout);

			return reader;
		}
		#endregion

		#endregion

		#region LoadFromReader
		/// <summary>
		/// Loads the supplied <see cref="ConfigurationItemRelationship"/> with the available data in the supplied IDataReader.
		/// </summary>
		/// <param name="configurationItemRelationship">The ConfigurationItemRelationship entity that should be loaded with the supplied persistence information.</param>
		/// <param name="reader">The source persistence mechanism to load the ConfigurationItemRelationship entity with.</param>
		/// <returns>An instance of the <see cref="ConfigurationItemRelationship"/> class.</returns>
		protected ConfigurationItemRelationship LoadFromReader(ConfigurationItemRelationship configurationItemRelationship, IDataReader reader)
		{
			ValidateEntity(configurationItemRelationship, "configurationItemRelationship");

			// When the load span requests no properties, the entity keeps only its identifier and
			// load span.
			if ( configurationItemRelationship.LoadSpan.LoadProperties )
			{
				// Marks the entity as loading while the values below are assigned, and clears the
				// mark afterwards.
				configurationItemRelationship.SetLoadingStatus(true);

				// Dirty properties are skipped so that a reload does not overwrite values the
				// caller has changed but not yet saved. This condition must match
				// GetColumnsToSelect, because a column that was not selected cannot be read.
				if( configurationItemRelationship.LoadSpan.Label.Load && configurationItemRelationship.LoadSpan.Label.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.Label = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LabelColumn.ColumnName, string.Empty);
				}

				if( configurationItemRelationship.LoadSpan.OppositeLabel.Load && configurationItemRelationship.LoadSpan.OppositeLabel.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.OppositeLabel = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLabelColumn.ColumnName, string.Empty);
				}

				if( configurationItemRelationship.LoadSpan.LineColor.Load && configurationItemRelationship.LoadSpan.LineColor.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.LineColor = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineColorColumn.ColumnName, string.Empty);
				}

				if( configurationItemRelationship.LoadSpan.OppositeLineColor.Load && configurationItemRelationship.LoadSpan.OppositeLineColor.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.OppositeLineColor = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineColorColumn.ColumnName, string.Empty);
				}

				if( configurationItemRelationship.LoadSpan.LineStyle.Load && configurationItemRelationship.LoadSpan.LineStyle.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.LineStyle = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineStyleColumn.ColumnName, 0);
				}

				if( configurationItemRelationship.LoadSpan.OppositeLineStyle.Load && configurationItemRelationship.LoadSpan.OppositeLineStyle.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.OppositeLineStyle = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineStyleColumn.ColumnName, 0);
				}

				if( configurationItemRelationship.LoadSpan.PendingDeletion.Load && configurationItemRelationship.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty )
				{
					configurationItemRelationship.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn.ColumnName, false);
				}

				configurationItemRelationship.SetLoadingStatus(false);
			}

			return configurationItemRelationship;
		}
		#endregion

		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Method to get select statment
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		protected string GetSelectStatement(ConfigurationItemRelationshipLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder commandText = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);

			commandText.Append(columnsToSelect);

			#region paging

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// RowNum is computed in the inner query, after its WHERE clause, so numbering
				// covers only the matching rows.
				commandText.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// ROW_NUMBER requires an ORDER BY. Without a sort expression the identifier gives
				// a unique order, so consecutive pages do not repeat rows.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					commandText.Append(string.Format("{0}.{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn));
				}
				else
				{
					commandText.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.ResolvePropertyName)));
				}

				commandText.Append(") as RowNum");
			}

			#endregion paging

			// The trailing space separates the table name from the join or WHERE text appended
			// next.
			commandText.AppendFormat(" FROM {0} ", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				commandText.Append( entityQuery.GetJoinStatement(null) );
				commandText.Append( entityQuery.GetResolvedWhereClause( new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.ResolvePropertyName) ) );
			}

			// A paged query carries its order inside ROW_NUMBER instead. SQL Server rejects ORDER
			// BY in a derived table without TOP, so ORDER BY is only added when paging is off.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				commandText.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression( new EntityQuery.ResolvePropertyNameDelegate(ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.ResolvePropertyName) ));
			}

			#region paging

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the whole inner query, RowNum included, so the outer SELECT can filter on
				// RowNum. The outer column list leaves RowNum out, so the reader sees the same
				// columns as an unpaged query.
				commandText.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// Row numbers start at 1 while StartRowIndex starts at 0, so StartRowIndex 20 with
				// MaximumRows 10 gives RowNum BETWEEN 21 AND 30. The derived table is aliased with
				// the table name so the table-qualified column list reused in the outer SELECT
				// still resolves.
				commandText.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			#endregion paging

			return commandText.ToString();
		}

		/// <summary>
		/// Method to get columns for selection
		/// </summary>
		/// <param name="loadSpan">The <see cref="ConfigurationItemRelationshipLoadSpan"/> that defines how this should be loaded.</param>
		protected string GetColumnsToSelect(ConfigurationItemRelationshipLoadSpan loadSpan)
		{
			StringBuilder commandText = new StringBuilder();

			// The identifier is always selected, whatever the load span says, because the load
			// paths build the entity from it.
			commandText.AppendFormat("{0}.{1}", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.IdentifierColumn);

			// Same rule as in LoadFromReader: a column is selected only when it is requested and
			// not dirty.
			if( loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LabelColumn.ColumnName);
			}

			if( loadSpan.OppositeLabel.Load && loadSpan.OppositeLabel.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLabelColumn.ColumnName);
			}

			if( loadSpan.LineColor.Load && loadSpan.LineColor.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineColorColumn.ColumnName);
			}

			if( loadSpan.OppositeLineColor.Load && loadSpan.OppositeLineColor.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineColorColumn.ColumnName);
			}

			if( loadSpan.LineStyle.Load && loadSpan.LineStyle.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineStyleColumn.ColumnName);
			}

			if( loadSpan.OppositeLineStyle.Load && loadSpan.OppositeLineStyle.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineStyleColumn.ColumnName);
			}

			if( loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty )
			{
				commandText.AppendFormat(", {0}.[{1}]", ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table, ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletionColumn.ColumnName);
			}

			return commandText.ToString();
		}
		#endregion

		#region Table Definition

		/// <summary>
		/// Column names and sizes for the table. The ColumnInfo entries size the parameters, and
		/// the string constants are used when resolving property names.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The name of the table in the underlying persistence storage that represents the ConfigurationItemRelationship entity
			/// </summary>
			public const string Table = "CMDB_RELATIONSHIPS";

			// Column related fields

			/// <summary>
			/// Identifier
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			/// <summary>
			/// The constant repeats the ColumnInfo name for use by ResolvePropertyName, so the two
			/// must change together.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Label
			/// </summary>
			public static readonly ColumnInfo LabelColumn = new ColumnInfo("LABEL", ParameterType.String, 50);
			public const string Label = "LABEL";

			/// <summary>
			/// OppositeLabel
			/// </summary>
			public static readonly ColumnInfo OppositeLabelColumn = new ColumnInfo("OPPOSITE_LABEL", ParameterType.String, 50);
			public const string OppositeLabel = "OPPOSITE_LABEL";

			/// <summary>
			/// LineColor
			/// </summary>
			public static readonly ColumnInfo LineColorColumn = new ColumnInfo("LINE_COLOR", ParameterType.String, 7);
			public const string LineColor = "LINE_COLOR";

			/// <summary>
			/// OppositeLineColor
			/// </summary>
			public static readonly ColumnInfo OppositeLineColorColumn = new ColumnInfo("OPPOSITE_LINE_COLOR", ParameterType.String, 7);
			public const string OppositeLineColor = "OPPOSITE_LINE_COLOR";

			/// <summary>
			/// LineStyle
			/// </summary>
			public static readonly ColumnInfo LineStyleColumn = new ColumnInfo("LINE_STYLE", ParameterType.Int32, 4);
			public const string LineStyle = "LINE_STYLE";

			/// <summary>
			/// OppositeLineStyle
			/// </summary>
			public static readonly ColumnInfo OppositeLineStyleColumn = new ColumnInfo("OPPOSITE_LINE_STYLE", ParameterType.Int32, 4);
			public const string OppositeLineStyle = "OPPOSITE_LINE_STYLE";

			/// <summary>
			/// PendingDeletion
			/// </summary>
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo("PENDING_DELETION", ParameterType.Boolean, 1);
			public const string PendingDeletion = "PENDING_DELETION";

			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Without an alias, the table name qualifies the column, which matches the FROM
				// clause these queries use.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Table;
				}

				string tableNameDotPrefix = tableAlias + ".";

				// First check for Identifier
				if( valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier ") )
				{
					return valueContainingPropertyName.Replace( "Identifier", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Identifier );
				}

				// Then check for any additional properties
				// Label
				if( valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label ") )
				{
					// For example, "Label ASC" with no alias becomes "CMDB_RELATIONSHIPS.LABEL
					// ASC".
					return valueContainingPropertyName.Replace( "Label", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.Label );
				}

				// OppositeLabel
				if( valueContainingPropertyName.Equals("OppositeLabel") || valueContainingPropertyName.StartsWith("OppositeLabel ") )
				{
					return valueContainingPropertyName.Replace( "OppositeLabel", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLabel );
				}

				// LineColor
				if( valueContainingPropertyName.Equals("LineColor") || valueContainingPropertyName.StartsWith("LineColor ") )
				{
					return valueContainingPropertyName.Replace( "LineColor", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineColor );
				}

				// OppositeLineColor
				if( valueContainingPropertyName.Equals("OppositeLineColor") || valueContainingPropertyName.StartsWith("OppositeLineColor ") )
				{
					return valueContainingPropertyName.Replace( "OppositeLineColor", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineColor );
				}

				// LineStyle
				if( valueContainingPropertyName.Equals("LineStyle") || valueContainingPropertyName.StartsWith("LineStyle ") )
				{
					return valueContainingPropertyName.Replace( "LineStyle", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.LineStyle );
				}

				// OppositeLineStyle
				if( valueContainingPropertyName.Equals("OppositeLineStyle") || valueContainingPropertyName.StartsWith("OppositeLineStyle ") )
				{
					return valueContainingPropertyName.Replace( "OppositeLineStyle", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.OppositeLineStyle );
				}

				// PendingDeletion
				if( valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion ") )
				{
					return valueContainingPropertyName.Replace( "PendingDeletion", tableNameDotPrefix + ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.PendingDeletion );
				}

				// If we did not find a match, so throw and exception
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion

		#region Constructor

		protected ConfigurationItemRelationshipProviderBase() { }
		#endregion
	}
}
