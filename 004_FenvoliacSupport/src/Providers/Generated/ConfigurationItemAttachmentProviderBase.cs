/*
 * Maps attachment entities to the CONFIGURATION_ITEM_ATTACHMENTS table by building SQL text at run
 * time and running it through DataAccessService. The entity's load span picks the columns: those
 * marked to load and not Dirty are selected and read back, and those marked Dirty are written by
 * insert and update. Parameters are added to DataAccessService before each command and cleared in
 * a finally block, so no parameter carries over into the next statement. Each public operation
 * goes through a private overload with a retry flag; on SQL Server error 1205 it logs the error
 * and runs the same operation once more with retrying turned off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Providers;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is an abstact class used to manage 
	/// <see cref="ConfigurationItemAttachmentBase"/> entities.
	/// </summary>
	/// <remarks>
	/// Perform all interactions with <see cref="ConfigurationItemAttachment"/> entities using the
	/// <see cref="ConfigurationItemAttachmentCollection"/> and <see cref="ConfigurationItemAttachment"/>
	/// classes.
	/// </remarks>
	internal abstract class ConfigurationItemAttachmentProviderBase 
		:
		ProviderBase
	{
		#region Public Methods
	
		/// <summary>
		/// Retrieves an instance of the <see cref="ConfigurationItemAttachment"/> 
		/// using the supplied identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the requested item.</param>
		/// <param name="loadSpan">A load span containg the properties to load.</param>
		/// <returns></returns>
		internal virtual ConfigurationItemAttachment Get(int identifier, ConfigurationItemAttachmentLoadSpan loadSpan)
		{
			
			// Both checks run before any entity or SQL is built, so a bad identifier or load span
			// fails without touching the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// The new entity carries only the identifier and the load span; Load fills in the
			// selected columns, or throws EntryNotFoundException when no row has this identifier.
			ConfigurationItemAttachment configurationItemAttachment = new ConfigurationItemAttachment(identifier, loadSpan);
			return this.Load((ConfigurationItemAttachmentBase)configurationItemAttachment);
		}

		/// <summary>
		/// Fills an entity the caller already holds, in place. Load later casts it to
		/// ConfigurationItemAttachment, so a different runtime type fails with
		/// InvalidCastException.
		/// </summary>
		internal virtual void Fill(ConfigurationItemAttachmentBase configurationItemAttachment)
		{
			this.Load(configurationItemAttachment);
		}
		
		/// <summary>
		/// Inserts a new instance of <see cref="ConfigurationItemAttachment"/>.
		/// </summary>
		/// <param name="configurationItemAttachment">The <see cref="ConfigurationItemAttachment"/> 
		/// object being inserting.</param>
		internal virtual void Insert(ConfigurationItemAttachment configurationItemAttachment)
		{
			// Passing true allows one retry after error 1205; the retry itself passes false, so a
			// second error 1205 is thrown to the caller.
			this.Insert(configurationItemAttachment, true);
		}
		
		private void Insert(ConfigurationItemAttachment configurationItemAttachment, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemAttachment, "configurationItemAttachment", false);
			ValidateLoadSpan(configurationItemAttachment.LoadSpan, "configurationItemAttachment.LoadSpan");
			
			// Stays 0 unless the output parameter is read back after a successful execute.
			int identifier = 0;
			
			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO ");
				sqlStatement.Append(DataDefinitionsBase.Table);
				
				// Only Dirty properties get a column and a parameter. When nothing is dirty, the
				// DEFAULT VALUES branch inserts a row made of column defaults only.
				if (configurationItemAttachment.LoadSpan.IsDirty)
				{
					sqlStatement.Append(" (");
					StringBuilder sqlValuesClause = new StringBuilder(" VALUES (");

					// Each dirty property adds three things in step: a parameter, a bracketed
					// column name ending in a comma, and a matching placeholder ending in a comma.
					// The column list and the VALUES list therefore stay in the same order.
					if (configurationItemAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value, so the column is stored as SQL
						// NULL.
						if (configurationItemAttachment.FileName == null)
						{
							DataAccessService.AddParameter(
								"@FileName",
								DataDefinitionsBase.FileNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@FileName",
								DataDefinitionsBase.FileNameColumn, configurationItemAttachment.FileName);

						}
						sqlStatement.AppendFormat(
							"[{0}],", DataDefinitionsBase.FileName);
						sqlValuesClause.Append("@FileName,");
					}
					if (configurationItemAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
					{
						if (configurationItemAttachment.FileType == null)
						{
							DataAccessService.AddParameter(
								"@FileType",
								DataDefinitionsBase.FileTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@FileType",
								DataDefinitionsBase.FileTypeColumn, configurationItemAttachment.FileType);

						}
						sqlStatement.AppendFormat(
							"[{0}],", DataDefinitionsBase.FileType);
						sqlValuesClause.Append("@FileType,");
					}
					// FileSize is an int and cannot be null, so it is always sent as its value,
					// including 0.
					if (configurationItemAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(
							"@FileSize",
							DataDefinitionsBase.FileSizeColumn, configurationItemAttachment.FileSize);
						
						sqlStatement.AppendFormat(
							"[{0}],", DataDefinitionsBase.FileSize);
						sqlValuesClause.Append("@FileSize,");
					}
					if (configurationItemAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
					{
						if (configurationItemAttachment.FileData == null)
						{
							DataAccessService.AddParameter(
								"@FileData",
								DataDefinitionsBase.FileDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@FileData",
								DataDefinitionsBase.FileDataColumn, configurationItemAttachment.FileData);
							
						}
						sqlStatement.AppendFormat(
							"[{0}],", DataDefinitionsBase.FileData);
						sqlValuesClause.Append("@FileData,");
					}
					if (configurationItemAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is treated as "no value" and is stored as SQL NULL, not as an
						// all-zero GUID.
						if (configurationItemAttachment.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter(
								"@Guid",
								DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(
								"@Guid",
								DataDefinitionsBase.GuidColumn, configurationItemAttachment.Guid);
							
						}
						sqlStatement.AppendFormat(
							"[{0}],", DataDefinitionsBase.Guid);
						sqlValuesClause.Append("@Guid,");
					}

					// Drops the trailing comma left by the last column and placeholder. With
					// FileName and FileSize dirty, the result is "INSERT INTO
					// CONFIGURATION_ITEM_ATTACHMENTS ([FILE_NAME],[FILE_SIZE]) VALUES
					// (@FileName,@FileSize)".
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					sqlValuesClause.Remove(sqlValuesClause.Length - 1, 1);
					sqlValuesClause.Append(")");

					sqlStatement.Append(")");
					sqlStatement.Append(sqlValuesClause.ToString());
				}
				else
				{
					sqlStatement.Append(" DEFAULT VALUES");
				}
				
				// The output parameter and the SET statement go into the same batch, so
				// SCOPE_IDENTITY() returns the identity created by this INSERT in this scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				// Every parameter added above belongs to this one command and is cleared in the
				// finally block below.
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
				
				// Reads the new identity into identifier; it is applied to the entity only after
				// the finally block has cleared the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is SQL Server's deadlock-victim error; any other SqlException, or a
				// second 1205 during the retry, is rethrown unchanged.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The parameters must be cleared before the retry, because the retry adds the
					// same parameter names again from the start.
					DataAccessService.ClearParameters();
					// The retry sets the identifier on the entity itself, so this call returns at
					// once and does not reach SetIdentifier with identifier still 0.
					this.Insert(configurationItemAttachment, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so the shared parameter list is
				// always empty when Insert returns.
				DataAccessService.ClearParameters();
			}
			
			configurationItemAttachment.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates an instance of <see cref="ConfigurationItemAttachment"/>.
		/// </summary>
		/// <param name="configurationItemAttachment">The <see cref="ConfigurationItemAttachment"/> 
		/// object being updated.</param>
		internal virtual void Update(ConfigurationItemAttachment configurationItemAttachment)
		{
			this.Update(configurationItemAttachment, true);
		}
		
		private void Update(ConfigurationItemAttachment configurationItemAttachment, bool reTryOnSqlException)
		{
			// Unlike Insert, this passes no third argument, so the entity is checked with the
			// method's default setting.
			ValidateEntity(configurationItemAttachment, "configurationItemAttachment");
			ValidateLoadSpan(configurationItemAttachment.LoadSpan, "configurationItemAttachment.LoadSpan");
			
			// When no base property is dirty, no SQL is built or run and the method returns
			// without touching the database.
			if (((ConfigurationItemAttachmentLoadSpanBase)configurationItemAttachment.LoadSpan).IsBaseDirty == false)
			{
				return;
			}
			
			StringBuilder sqlStatement = new StringBuilder("UPDATE ");
			sqlStatement.Append(DataDefinitionsBase.Table);
			sqlStatement.Append(" SET ");
			
			try
			{
				// Each dirty property adds one "[COLUMN] = @Param," assignment and its parameter.
				// Unlike Insert, FileName, FileType and FileSize are passed as they are, and only
				// FileData and Guid map null or Guid.Empty to DBNull.Value.
				if (configurationItemAttachment.LoadSpan.FileName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@FileName",
						DataDefinitionsBase.FileNameColumn, configurationItemAttachment.FileName);
					sqlStatement.AppendFormat(
						"[{0}]{1}",
						DataDefinitionsBase.FileName,
						" = @FileName,");
				}
				if (configurationItemAttachment.LoadSpan.FileType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@FileType",
						DataDefinitionsBase.FileTypeColumn, configurationItemAttachment.FileType);
					sqlStatement.AppendFormat(
						"[{0}]{1}",
						DataDefinitionsBase.FileType,
						" = @FileType,");
				}
				if (configurationItemAttachment.LoadSpan.FileSize.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(
						"@FileSize",
						DataDefinitionsBase.FileSizeColumn, configurationItemAttachment.FileSize);
					sqlStatement.AppendFormat(
						"[{0}]{1}",
						DataDefinitionsBase.FileSize,
						" = @FileSize,");
				}
				if (configurationItemAttachment.LoadSpan.FileData.State == LoadSpanState.Dirty)
				{
					if (configurationItemAttachment.FileData == null)
					{
						DataAccessService.AddParameter(
							"@FileData",
							DataDefinitionsBase.FileDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(
							"@FileData",
							DataDefinitionsBase.FileDataColumn, configurationItemAttachment.FileData);
					}
					sqlStatement.AppendFormat(
						"[{0}]{1}",
						DataDefinitionsBase.FileData,
						" = @FileData,");
				}
				if (configurationItemAttachment.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (configurationItemAttachment.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter(
							"@Guid",
							DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(
							"@Guid",
							DataDefinitionsBase.GuidColumn, configurationItemAttachment.Guid);
					}
					sqlStatement.AppendFormat(
						"[{0}]{1}",
						DataDefinitionsBase.Guid,
						" = @Guid,");
				}

				// Drops the trailing comma. For example, with FileSize and Guid dirty, the result
				// is "UPDATE CONFIGURATION_ITEM_ATTACHMENTS SET [FILE_SIZE] =
				// @FileSize,[CONFIGURATION_ITEM_GUID] = @Guid WHERE ID = @identifier".
				sqlStatement.Remove(sqlStatement.Length - 1, 1);
				sqlStatement.AppendFormat(
					" WHERE {0} = @identifier", DataDefinitionsBase.Identifier);
				
				// The key parameter is added last, but it is still part of the same command and is
				// cleared in the finally block with the others.
				DataAccessService.AddParameter(
					"@identifier",
					DataDefinitionsBase.IdentifierColumn, configurationItemAttachment.Identifier);
				
				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The parameters are cleared before the retry, which rebuilds the full
					// statement and all its parameters. Nothing follows the catch block, so no
					// return is needed here.
					DataAccessService.ClearParameters();
					this.Update(configurationItemAttachment, false);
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



		#endregion Public Methods
		
		#region Protected Methods

		/// <summary>
		/// Loads an instance of <see cref="ConfigurationItemAttachment"/>.
		/// </summary>
		/// <param name="configurationItemAttachment">This parameter contains our record's identifier
		/// used to retrieve the configurationItemAttachment detail.</param>
		protected ConfigurationItemAttachment Load(ConfigurationItemAttachmentBase configurationItemAttachment)
		{
			ValidateEntity(configurationItemAttachment, "configurationItemAttachment");
			
			EntityQuery entityQuery = new EntityQuery();
			// The filter refers to @identifier, which is added below and stays on
			// DataAccessService while the reader is opened through the overloads that follow.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier",
				DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				DataAccessService.AddParameter(
					"@identifier", 
					DataDefinitionsBase.IdentifierColumn,
					configurationItemAttachment.Identifier);
				
				// A retry inside this call keeps @identifier, because only the finally block here
				// clears it, after the read has finished.
				return this.Load(configurationItemAttachment, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		protected ConfigurationItemAttachment Load(ConfigurationItemAttachmentBase configurationItemAttachment, 
			EntityQuery entityQuery)
		{
			return this.Load(configurationItemAttachment, entityQuery, true);
		}
		
		private ConfigurationItemAttachment Load(ConfigurationItemAttachmentBase configurationItemAttachment, 
			EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemAttachment, "configurationItemAttachment");

			IDataReader reader = null;
			
			try
			{
				// Selects only the columns the entity's load span asks for, so the reader and
				// LoadFromReader read matching columns.
				reader = this.GetReader(configurationItemAttachment.LoadSpan, entityQuery);

				// Only the first row is used. Any further rows that match the filter are ignored.
				if (reader != null && reader.Read())
				{
					// The cast means the entity must be a ConfigurationItemAttachment at runtime,
					// even though the parameter type is the base class.
					return this.LoadFromReader((ConfigurationItemAttachment) configurationItemAttachment, reader);
				}
				else
				{
					// A missing row is reported as an exception carrying the identifier. The
					// load-span overload of Load returns null in the same case.
					EntryNotFoundException entityDeletedException 
						= new EntryNotFoundException("No entry was found for the supplied Identifier.");
					entityDeletedException.AdditionalInformation.Add("Identifier", configurationItemAttachment.Identifier.ToString());
					throw entityDeletedException;
				}
			}
			catch (SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
				
					// Closes the failed reader before the retry opens a new one; the finally block
					// closes it again on the way out.
					if (reader != null)
					{
						reader.Close();
					}
				
					// The retry reuses the same entity and query; passing false means a second
					// error 1205 is thrown.
					return this.Load(configurationItemAttachment, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs on every path, so the reader never outlives this method. Callers get
				// entities, not open readers.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		protected ConfigurationItemAttachment Load(ConfigurationItemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		
		private ConfigurationItemAttachment Load(ConfigurationItemAttachmentLoadSpan loadSpan,
			EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				// Used when no entity exists yet: the entity is built from whatever row the query
				// returns first.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new entity's identifier is read from the ID column, with 0 when the
					// value is missing; the row's other columns are then copied by LoadFromReader.
					return this.LoadFromReader(
						new ConfigurationItemAttachment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// No matching row gives null here, not an exception, so callers must check the
					// result.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
				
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
		/// Loads a collection of <see cref="ConfigurationItemAttachment"/> objects from the datasource.
		/// </summary>
		/// <param name="entityQuery">A <see cref="EntityQuery"/> instance that is used to help build the filter, 
		/// sort, and pageindex parameters used to retrive a subset of data.</param>
		/// <returns>A <see cref="ConfigurationItemAttachmentCollection"/> instance.</returns>
		protected virtual ConfigurationItemAttachmentCollection LoadCollection(
			ConfigurationItemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// When a query is given, its SqlTimeout is used. Without a query there is no filter
			// and the fixed 30-second timeout applies.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			
			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		protected virtual ConfigurationItemAttachmentCollection LoadCollection(
			ConfigurationItemAttachmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		private ConfigurationItemAttachmentCollection LoadCollection(
			ConfigurationItemAttachmentLoadSpan loadSpan, EntityQuery entityQuery,
			int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Created before the query runs, so a result with no rows returns this empty
			// collection, never null.
			ConfigurationItemAttachmentCollection coll = new ConfigurationItemAttachmentCollection();
			
			IDataReader reader = null;
			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and reset after the loop. It is not
					// reset if a row fails to load, because the exception leaves this block early.
					coll.IsLoading = true;


					ConfigurationItemAttachment dummyConfigurationItemAttachment = null;
					
					do
					{
						// Each row gets a fresh entity sharing the caller's load span. The
						// entity's key comes from the ID column, with 0 when the value is missing.
						dummyConfigurationItemAttachment = new ConfigurationItemAttachment(
							DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0),
							loadSpan);
						
						coll.Add(this.LoadFromReader(dummyConfigurationItemAttachment, reader));
					} while (reader.Read());
					coll.IsLoading = false;
				}

				return coll;
			}
			catch (SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
				
					if (reader != null)
					{
						reader.Close();
					}

					// The retry starts over with a new empty collection, so entities added before
					// the error are not kept.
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

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			
			// Without a query the count covers the whole table and uses the fixed 30-second
			// timeout.
			return this.GetCollectionCount(entityQuery, 30);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlStatement = new StringBuilder();
			// Counts the ID column with the same joins and WHERE clause as GetSelectStatement, but
			// with no paging or ordering, so it gives the total that paging works over.
			sqlStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier
				);
			if (entityQuery != null)
			{
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(
					entityQuery.GetResolvedWhereClause(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

				try
				{
					// The scalar result is unboxed to int, which matches COUNT's int result type
					// in SQL Server.
					return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlStatement.ToString(), commandTimeout);
				}
				catch (SqlException sqlException)
				{
					if(reTryOnSqlException && sqlException.Number == 1205)
					{
						LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
				
						// Nothing is added to DataAccessService here, so there are no parameters
						// to clear before the retry.
						return this.GetCollectionCount(entityQuery, commandTimeout, false);
					}
					else
					{
						throw;
					}
				}
		}
		
		protected IDataReader GetReader(ConfigurationItemAttachmentLoadSpan loadSpan, 
			EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds and ignores entityQuery.SqlTimeout; the
			// timeout-taking overload is the one that honours it.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(ConfigurationItemAttachmentLoadSpan loadSpan, 
			EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			string sqlStatement = this.GetSelectStatement(loadSpan, entityQuery);

				// The reader comes back open. Every caller in this class closes it in a finally
				// block, and any new caller must do the same.
				DataAccessService.Execute(CommandType.Text, sqlStatement,
					out reader, commandTimeout);

			return reader;
		}

		protected ConfigurationItemAttachment LoadFromReader(
			ConfigurationItemAttachment configurationItemAttachment, IDataReader reader)
		{
			ValidateEntity(configurationItemAttachment, "configurationItemAttachment");
			
			// When LoadProperties is false, the entity is returned with only the identifier it was
			// built with.
			if (configurationItemAttachment.LoadSpan.LoadProperties)
			{
				// Assignments made between these two SetLoadingStatus calls happen while the
				// entity is flagged as loading.
				configurationItemAttachment.SetLoadingStatus(true);
				
				// The same Load and not-Dirty test that GetColumnsToSelect uses, so only columns
				// present in the reader are read, and unsaved changes to Dirty properties are not
				// overwritten by database values.
				if (configurationItemAttachment.LoadSpan.FileName.Load && 
					configurationItemAttachment.LoadSpan.FileName.State != LoadSpanState.Dirty)
				{
					// A NULL or missing FILE_NAME becomes String.Empty, so a loaded FileName is
					// never null.
					configurationItemAttachment.FileName = DataAccessHelper.GetValueFromReader(
						reader, DataDefinitionsBase.FileName, String.Empty);
					
				}
				if (configurationItemAttachment.LoadSpan.FileType.Load && 
					configurationItemAttachment.LoadSpan.FileType.State != LoadSpanState.Dirty)
				{
					configurationItemAttachment.FileType = DataAccessHelper.GetValueFromReader(
						reader, DataDefinitionsBase.FileType, String.Empty);
					
				}
				if (configurationItemAttachment.LoadSpan.FileSize.Load && 
					configurationItemAttachment.LoadSpan.FileSize.State != LoadSpanState.Dirty)
				{
					// A NULL FILE_SIZE becomes 0.
					configurationItemAttachment.FileSize = DataAccessHelper.GetValueFromReader(
						reader, DataDefinitionsBase.FileSize, 0);
					
				}
				if (configurationItemAttachment.LoadSpan.FileData.Load && 
					configurationItemAttachment.LoadSpan.FileData.State != LoadSpanState.Dirty)
				{
					// A NULL FILE_DATA becomes null. The cast to byte[] fails if the column holds
					// anything other than binary data.
					configurationItemAttachment.FileData = (byte[]) DataAccessHelper.GetValueFromReader(
						reader, DataDefinitionsBase.FileData, null);
					
				}
				if (configurationItemAttachment.LoadSpan.Guid.Load && 
					configurationItemAttachment.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					// A NULL CONFIGURATION_ITEM_GUID becomes Guid.Empty, which Insert and Update
					// in turn write back as NULL.
					configurationItemAttachment.Guid = DataAccessHelper.GetValueFromReader(
						reader, DataDefinitionsBase.Guid, Guid.Empty);
					
				}

				configurationItemAttachment.SetLoadingStatus(false);
			}

			return configurationItemAttachment;
		}
		
		protected string GetSelectStatement(ConfigurationItemAttachmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			//------------
			//Make sure the list of fields to load isn't empty
			//------------
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sqlStatement = new StringBuilder("SELECT ");
			
			//------------
			//Build the list of fields to select from the database
			//------------
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);
			// The same column list is reused by the paging wrapper below, so the inner and outer
			// queries return the same columns.
			sqlStatement.Append(columnsToSelect);
			
			//------------
			//Add the RowNum column to the field list if we are paging
			//------------
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging on, the sort order goes inside ROW_NUMBER, and the final ordering is
				// by RowNum.
				sqlStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				// Without a sort expression, rows are numbered by table.ID, so pages stay in a
				// fixed key order.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					//Use the Identifer to sort the dataset by default
					sqlStatement.Append(
						String.Format("{0}.{1}", 
						DataDefinitionsBase.Table,
						DataDefinitionsBase.Identifier));
				}
				else
				{
					// Property names in the sort expression are turned into table-qualified column
					// names by ResolvePropertyName; an unknown name throws NotSupportedException.
					sqlStatement.Append(
						entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				
				sqlStatement.Append(") as RowNum");
			}

			//------------
			//Add the from clause and open the main where clause
			//------------
			sqlStatement.AppendFormat(" FROM {0} ",
				DataDefinitionsBase.Table);			

			//------------
			//Resolve the EntityQuery filter and sort expression parameters with the table names
			//------------
			if (entityQuery != null)
			{
				// Joins and the resolved WHERE clause go after FROM, and before the ORDER BY or
				// paging wrapper added below.
				sqlStatement.Append(entityQuery.GetJoinStatement(null));
				sqlStatement.Append(
					entityQuery.GetResolvedWhereClause(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//------------
			//Order the results for normal query behavior
			//------------
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				// A plain ORDER BY is added only when not paging, because a derived table used for
				// paging cannot carry its own ORDER BY.
				sqlStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(
					new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			//------------
			//Page the results if neccessary
			//------------
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the query as a derived table aliased with the table's own name, so the
				// table-qualified columns in columnsToSelect still resolve in the outer SELECT.
				sqlStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				
				// StartRowIndex is zero-based and RowNum is one-based. For StartRowIndex 20 and
				// MaximumRows 10, the range is BETWEEN 21 AND 30, giving one page of 10 rows.
				sqlStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString()
					);
			}
			
			return sqlStatement.ToString();
		}
		
		protected string GetColumnsToSelect(ConfigurationItemAttachmentLoadSpan loadSpan)
		{
			StringBuilder columnsToSelector = new StringBuilder();

			// The ID column is always selected first and unbracketed, whatever the load span says,
			// because every loader reads the key from it.
			columnsToSelector.AppendFormat("{0}.{1}",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier);			
			
			// Dirty properties are left out, because LoadFromReader never reads them and their
			// in-memory values must win.
			if (loadSpan.FileName.Load && loadSpan.FileName.State != LoadSpanState.Dirty)
			{
				columnsToSelector.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileName);
			}
			if (loadSpan.FileType.Load && loadSpan.FileType.State != LoadSpanState.Dirty)
			{
				columnsToSelector.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileType);
			}
			if (loadSpan.FileSize.Load && loadSpan.FileSize.State != LoadSpanState.Dirty)
			{
				columnsToSelector.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileSize);
			}
			if (loadSpan.FileData.Load && loadSpan.FileData.State != LoadSpanState.Dirty)
			{
				columnsToSelector.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.FileData);
			}
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToSelector.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.Guid);
			}			
			
			return columnsToSelector.ToString();
		}

		#endregion Protected Methods

		/// <summary>
		/// Holds the column names, their parameter type and size information, and the table name
		/// used by every statement above. The const strings are used in SQL text, and the
		/// ColumnInfo fields describe the parameters bound to those columns.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The const string beside each ColumnInfo repeats its column name, so a rename must
			/// change both.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public const string Identifier = "ID";
			public static readonly ColumnInfo FileNameColumn = new ColumnInfo("FILE_NAME", ParameterType.String, 255);
			public const string FileName = "FILE_NAME";
			public static readonly ColumnInfo FileTypeColumn = new ColumnInfo("FILE_TYPE", ParameterType.String, 255);
			public const string FileType = "FILE_TYPE";
			public static readonly ColumnInfo FileSizeColumn = new ColumnInfo("FILE_SIZE", ParameterType.Int32, 4);
			public const string FileSize = "FILE_SIZE";
			public static readonly ColumnInfo FileDataColumn = new ColumnInfo("FILE_DATA", ParameterType.Binary);
			public const string FileData = "FILE_DATA";
			public static readonly ColumnInfo GuidColumn = new ColumnInfo("CONFIGURATION_ITEM_GUID", ParameterType.Guid, 16);
			public const string Guid = "CONFIGURATION_ITEM_GUID";
			/// <summary>
			/// Used both as the table name in FROM, INSERT and UPDATE, and as the alias for the
			/// paging derived table.
			/// </summary>
			public const string Table = "CONFIGURATION_ITEM_ATTACHMENTS";

			/// <summary>
			/// Converts an EntityQuery property reference into an aliased column reference, for
			/// example "FileName DESC" with no alias becomes
			/// "CONFIGURATION_ITEM_ATTACHMENTS.FILE_NAME DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which matches how the table
				// is named in FROM.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}
				string tableAliasDot = tableAlias + ".";

				// Matches the whole name or the name followed by a space, such as "Identifier
				// ASC". "IdentifierX" matches nothing and falls through to the exception.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace changes every occurrence of the property name in the value, not only
					// the leading one.
					return valueContainingPropertyName.Replace("Identifier", tableAliasDot + DataDefinitionsBase.Identifier);
				}
				if (valueContainingPropertyName.Equals("FileName") || valueContainingPropertyName.StartsWith("FileName "))
				{
					return valueContainingPropertyName.Replace("FileName", tableAliasDot + DataDefinitionsBase.FileName);
				}
				if (valueContainingPropertyName.Equals("FileType") || valueContainingPropertyName.StartsWith("FileType "))
				{
					return valueContainingPropertyName.Replace("FileType", tableAliasDot + DataDefinitionsBase.FileType);
				}
				if (valueContainingPropertyName.Equals("FileSize") || valueContainingPropertyName.StartsWith("FileSize "))
				{
					return valueContainingPropertyName.Replace("FileSize", tableAliasDot + DataDefinitionsBase.FileSize);
				}
				if (valueContainingPropertyName.Equals("FileData") || valueContainingPropertyName.StartsWith("FileData "))
				{
					return valueContainingPropertyName.Replace("FileData", tableAliasDot + DataDefinitionsBase.FileData);
				}
				if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableAliasDot + DataDefinitionsBase.Guid);
				}
				// Any property without a column mapping, including an empty string, stops query
				// building with NotSupportedException.
				throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
	}
}
