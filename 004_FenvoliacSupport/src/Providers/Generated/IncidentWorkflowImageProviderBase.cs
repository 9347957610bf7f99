#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Providers.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class provides the means to access the 'IncidentWorkflowImage' entity.
	/// </summary>
	internal abstract class IncidentWorkflowImageProviderBase : ProviderBase
	{
		#region Get
		
		/// <summary>
		/// Gets a single IncidentWorkflowImage entity.
		/// </summary>
		/// <param name="identifier">The identifier of the entity being retrieved.</param>
		/// <param name="loadSpan">The load span options for the entity being retrieved.</param>
		/// <returns>The specified IncidentWorkflowImage entity.</returns>
		internal virtual IncidentWorkflowImage Get(int identifier, IncidentWorkflowImageLoadSpan loadSpan)
		{
			// Builds an entity with only its identifier, then fills it; EntryNotFoundException is
			// thrown when no row has that ID.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IncidentWorkflowImage incidentWorkflowImage = new IncidentWorkflowImage(identifier, loadSpan);
			
			return Load(incidentWorkflowImage);
		}
		
		/// <summary>
		///	Re-fills the properties of the existing supplied IncidentWorkflowImage entity based on its identifier
		///	and the current load span of that entity.
		/// </summary>
		/// <remarks>
		/// This call can be used after setting the load span of an existing IncidentWorkflowImage entity.
		///	For instance if an IncidentWorkflowImage entity was returned with the default IncidentWorkflowImageLoadSpan (no child
		/// entities or lazy loaded properties), then the load span can be chanaged on that entity and the fill method
		///	called again to get access to child entities and lazy loaded properties of that entity.
		/// </remarks>
		internal virtual void Fill(IncidentWorkflowImageBase incidentWorkflowImage)
		{
			// Only the columns allowed by the entity's current load span are read, and dirty
			// properties are left as they are.
			Load(incidentWorkflowImage);
		}
		#endregion Get
		
		#region Insert
		
		/// <summary>
		/// Inserts an IncidentWorkflowImage entity.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage entity to insert.</param>
		internal virtual void Insert(IncidentWorkflowImage incidentWorkflowImage)
		{
			Insert(incidentWorkflowImage, true);
		}

		/// <summary>
		/// Inserts an IncidentWorkflowImage entity.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage entity to insert.</param>
		/// <param name="reTryOnSqlException">Indicates if the call to Insert
		/// should be re-issued if its first execution fails with a SqlException
		/// indicating a Deadlock or connection error.</param>
		private void Insert(IncidentWorkflowImage incidentWorkflowImage, bool reTryOnSqlException)
		{
			// Without a dirty property the row is inserted with the table defaults, and the new
			// identity is still returned.
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage", false);
			ValidateLoadSpan(incidentWorkflowImage.LoadSpan, "incidentWorkflowImage.LoadSpan");
			
			int identifier = 0;
			try
			{
				StringBuilder insertStatement = new StringBuilder("INSERT INTO INCIDENT_WORKFLOW_IMAGES");
				
				if (incidentWorkflowImage.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");
					
					if (incidentWorkflowImage.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for an unset date and is stored as NULL;
						// LoadFromReader reads NULL back as DateTime.MinValue, so the value
						// round-trips.
						if (incidentWorkflowImage.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentWorkflowImage.CreatedDate);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDateColumn.Name);
						values.Append("@CreatedDate,");
					}
					
					if (incidentWorkflowImage.LoadSpan.CompleatedDate.State == LoadSpanState.Dirty)
					{
						if (incidentWorkflowImage.CompleatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CompleatedDate", DataDefinitionsBase.CompleatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CompleatedDate", DataDefinitionsBase.CompleatedDateColumn, incidentWorkflowImage.CompleatedDate);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CompleatedDateColumn.Name);
						values.Append("@CompleatedDate,");
					}
					
					if (incidentWorkflowImage.LoadSpan.ImageMimeType.State == LoadSpanState.Dirty)
					{
						if (incidentWorkflowImage.ImageMimeType == null)
						{
							DataAccessService.AddParameter("@ImageMimeType", DataDefinitionsBase.ImageMimeTypeColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ImageMimeType", DataDefinitionsBase.ImageMimeTypeColumn, incidentWorkflowImage.ImageMimeType);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImageMimeTypeColumn.Name);
						values.Append("@ImageMimeType,");
					}
					
					if (incidentWorkflowImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
					{
						if (incidentWorkflowImage.ImageData == null)
						{
							DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, incidentWorkflowImage.ImageData);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImageDataColumn.Name);
						values.Append("@ImageData,");
					}
					
					if (incidentWorkflowImage.LoadSpan.Image.State == LoadSpanState.Dirty)
					{
						if (incidentWorkflowImage.Image == null)
						{
							DataAccessService.AddParameter("@Image", DataDefinitionsBase.ImageColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Image", DataDefinitionsBase.ImageColumn, incidentWorkflowImage.Image);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImageColumn.Name);
						values.Append("@Image,");
					}
					
					if (incidentWorkflowImage.LoadSpan.Incident.State == LoadSpanState.Dirty)
					{
						// A missing Incident, or one that has not been saved yet and so has no
						// identifier, is stored as a NULL foreign key.
						if (((EntityBase)incidentWorkflowImage.Incident) == null || incidentWorkflowImage.Incident.IsNew)
						{
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, incidentWorkflowImage.Incident.Identifier);
						}
						
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IncidentIdentifierColumn.Name);
						values.Append("@IncidentIdentifier,");
					}
					
					// Every column and value above ends in a comma, so the last character of each
					// list is dropped before closing the brackets.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					
					values.Append(")");
					insertStatement.Append(")");
					
					insertStatement.Append(values.ToString());
				}
				else
				{
					insertStatement.Append(" DEFAULT VALUES");
				}
				
				// The output parameter is a 4-byte Int32, matching the ID column.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the identity created in this batch's scope, not one
				// created by a trigger, and the same batch hands it back through the output
				// parameter.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Only SQL Server error 1205 (chosen as deadlock victim) is retried, and only
				// once, because the nested call passes false. Any other SqlException, or a second
				// deadlock, is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					// The parameters added by the failed attempt are cleared so the nested Insert
					// can add the same names again.
					DataAccessService.ClearParameters();
	
					// The nested call sets the identifier on the entity itself, so this call
					// returns at once and skips its own SetIdentifier.
					Insert(incidentWorkflowImage, false);
					return;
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
			
			// This is reached only when the INSERT ran without an exception; identifier holds the
			// value written to the @identifier output parameter.
			incidentWorkflowImage.SetIdentifier(identifier);
		}
		
		#endregion Insert
		
		#region Update
		
		/// <summary>
		/// Updates an IncidentWorkflowImage entity.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage entity to update.</param>
		internal virtual void Update(IncidentWorkflowImage incidentWorkflowImage)
		{
			Update(incidentWorkflowImage, true);
		}
		/// <summary>
		/// Updates an IncidentWorkflowImage entity.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage entity to update.</param>
		/// <param name="reTryOnSqlException">Indicates if the call to Update
		/// should be re-issued if its first execution fails with a SqlException
		/// indicating a Deadlock or connection error.</param>
		private void Update(IncidentWorkflowImage incidentWorkflowImage, bool reTryOnSqlException)
		{
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");
			ValidateLoadSpan(incidentWorkflowImage.LoadSpan, "incidentWorkflowImage.LoadSpan");
			
			// If none of the persisted properties is dirty, no UPDATE is sent.
			if (!incidentWorkflowImage.LoadSpan.IsBaseDirty)
			{
				return;
			}
			
			StringBuilder updateStatement = new StringBuilder("UPDATE INCIDENT_WORKFLOW_IMAGES SET ");
			
			try
			{
				if (incidentWorkflowImage.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowImage.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incidentWorkflowImage.CreatedDate);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDateColumn.Name, " = @CreatedDate,");
				}
				
				if (incidentWorkflowImage.LoadSpan.CompleatedDate.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowImage.CompleatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CompleatedDate", DataDefinitionsBase.CompleatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CompleatedDate", DataDefinitionsBase.CompleatedDateColumn, incidentWorkflowImage.CompleatedDate);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompleatedDateColumn.Name, " = @CompleatedDate,");
				}
				
				if (incidentWorkflowImage.LoadSpan.ImageMimeType.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ImageMimeType", DataDefinitionsBase.ImageMimeTypeColumn, incidentWorkflowImage.ImageMimeType);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImageMimeTypeColumn.Name, " = @ImageMimeType,");
				}
				
				if (incidentWorkflowImage.LoadSpan.ImageData.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowImage.ImageData == null)
					{
						DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ImageData", DataDefinitionsBase.ImageDataColumn, incidentWorkflowImage.ImageData);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImageDataColumn.Name, " = @ImageData,");
				}
				
				if (incidentWorkflowImage.LoadSpan.Image.State == LoadSpanState.Dirty)
				{
					if (incidentWorkflowImage.Image == null)
					{
						DataAccessService.AddParameter("@Image", DataDefinitionsBase.ImageColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Image", DataDefinitionsBase.ImageColumn, incidentWorkflowImage.Image);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImageColumn.Name, " = @Image,");
				}
				
				if (incidentWorkflowImage.LoadSpan.Incident.State == LoadSpanState.Dirty)
				{
					if (((EntityBase)incidentWorkflowImage.Incident) == null || incidentWorkflowImage.Incident.IsNew)
					{
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@IncidentIdentifier", DataDefinitionsBase.IncidentIdentifierColumn, incidentWorkflowImage.Incident.Identifier);
					}
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IncidentIdentifierColumn.Name, " = @IncidentIdentifier,");
				}
				
				// This drops the trailing comma left by the last "column = @parameter," pair.
				updateStatement.Remove(updateStatement.Length - 1, 1);
			
				// The row is matched on its primary key, so at most one row changes.
				updateStatement.Append(" WHERE ID = @identifier");
				
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentWorkflowImage.Identifier);
				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					DataAccessService.ClearParameters();
	
					// A single retry after a deadlock; the nested call passes false, so a second
					// deadlock is rethrown.
					Update(incidentWorkflowImage, false);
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
		
		#endregion Update
		
		#region Load Methods
		
		/// <summary>
		/// Fully loads an IncidentWorkflowImage.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage to load.</param>
		/// <returns>The specified IncidentWorkflowImage entity.</returns>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception>
		protected IncidentWorkflowImage Load(IncidentWorkflowImageBase incidentWorkflowImage)
		{
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");
		
			EntityQuery entityQuery = new EntityQuery();
			
			// The condition is qualified with the table name so that it stays unambiguous when the
			// query adds joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentWorkflowImage.Identifier);
				
				return Load(incidentWorkflowImage, entityQuery);
			}
			finally
			{
				// Parameters are shared by the DataAccessService, so @identifier is cleared on
				// every exit, including after an exception.
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Fully loads an IncidentWorkflowImage.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage to load.</param>
		/// <param name="entityQuery">The custom query to use when loading the entity.</param>
		/// <returns>The specified IncidentWorkflowImage entity.</returns>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception>
		protected IncidentWorkflowImage Load(IncidentWorkflowImageBase incidentWorkflowImage, EntityQuery entityQuery)
		{
			return Load(incidentWorkflowImage, entityQuery, true);
		}
		/// <summary>
		/// Fully loads an IncidentWorkflowImage.
		/// </summary>
		/// <param name="incidentWorkflowImage">The IncidentWorkflowImage to load.</param>
		/// <param name="entityQuery">The custom query to use when loading the entity.</param>
		/// <param name="reTryOnSqlException">Indicates if the call to Load
		/// should be re-issued if its first execution fails with a SqlException
		/// indicating a Deadlock or connection error.</param>
		/// <returns>The specified IncidentWorkflowImage entity.</returns>
		/// <exception cref="EntryNotFoundException">No entry was found for the supplied identifier.</exception>
		private IncidentWorkflowImage Load(IncidentWorkflowImageBase incidentWorkflowImage, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");
		
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(incidentWorkflowImage.LoadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// The cast assumes the supplied entity is an IncidentWorkflowImage; the same
					// instance is filled and returned.
					return LoadFromReader((IncidentWorkflowImage)incidentWorkflowImage, reader);
				}
				else
				{
					// The identifier is attached to the exception so the missing row can be
					// traced.
					EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					notFoundException.AdditionalInformation.Add("Identifier", incidentWorkflowImage.Identifier.ToString());
					throw notFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					// Cleanup before attempting re-issue.
					if (reader != null)
					{
						reader.Close();
					}
					
					// The retry does not clear parameters, so the @identifier added by the calling
					// Load is still in place for the re-issued query; it is cleared only in that
					// caller's finally block.
					return Load(incidentWorkflowImage, entityQuery, false);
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
		/// Fully loads an IncidentWorkflowImage based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">The IncidentWorkflowImageLoadSpan to use when loading the IncidentWorkflowImage.</param>
		/// <param name="entityQuery">The custom query to use when loading the entity.</param>
		/// <returns>a IncidentWorkflowImage</returns>
		protected IncidentWorkflowImage Load(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		/// <summary>
		/// Fully loads an IncidentWorkflowImage based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">The IncidentWorkflowImageLoadSpan to use when loading the IncidentWorkflowImage.</param>
		/// <param name="entityQuery">The custom query to use when loading the entity.</param>
		/// <param name="reTryOnSqlException">Indicates if the call to Load
		/// should be re-issued if its first execution fails with a SqlException
		/// indicating a Deadlock or connection error.</param>
		/// <returns>a IncidentWorkflowImage</returns>
		private IncidentWorkflowImage Load(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// ID is always selected by GetColumnsToSelect; 0 is only the fallback the
					// helper returns for a missing value.
					int identifier = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
					return LoadFromReader(new IncidentWorkflowImage(identifier, loadSpan), reader);
				}
				else
				{
					// Unlike the entity overload, no match here gives null rather than
					// EntryNotFoundException.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					// Cleanup before attempting re-issue.
					if (reader != null)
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
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		/// <summary>
		/// Fully loads an <see cref="IncidentWorkflowImageCollection"/> based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">The <see cref="IncidentWorkflowImageLoadSpan"/> to use when loading the <see cref="IncidentWorkflowImageCollection"/>.</param>
		/// <param name="entityQuery">The custom query to use when loading the entities.</param>
		/// <returns>a <see cref="IncidentWorkflowImageCollection"/>.</returns>
		protected virtual IncidentWorkflowImageCollection LoadCollection(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without a query, the 30-second default timeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		/// <summary>
		/// Fully loads an <see cref="IncidentWorkflowImageCollection"/> based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">The <see cref="IncidentWorkflowImageLoadSpan"/> to use when loading the <see cref="IncidentWorkflowImageCollection"/>.</param>
		/// <param name="entityQuery">The custom query to use when loading the entities.</param>
		/// <param name="commandTimeout">The command timeout to use when executing the query.</param>
		/// <returns>a <see cref="IncidentWorkflowImageCollection"/>.</returns>
		protected virtual IncidentWorkflowImageCollection LoadCollection(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Fully loads an <see cref="IncidentWorkflowImageCollection"/> based on the specified load span.
		/// </summary>
		/// <param name="loadSpan">The <see cref="IncidentWorkflowImageLoadSpan"/> to use when loading the <see cref="IncidentWorkflowImageCollection"/>.</param>
		/// <param name="entityQuery">The custom query to use when loading the entities.</param>
		/// <param name="commandTimeout">The command timeout to use when executing the query.</param>
		/// <param name="reTryOnSqlException">Indicates if the call to LoadCollection
		/// should be re-issued if its first execution fails with a SqlException
		/// indicating a Deadlock or connection error.</param>
		/// <returns>a <see cref="IncidentWorkflowImageCollection"/>.</returns>
		private IncidentWorkflowImageCollection LoadCollection(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			IDataReader reader = null;
			// An empty result gives an empty collection, never null.
			IncidentWorkflowImageCollection incidentWorkflowImageCollection = new IncidentWorkflowImageCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				
				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are added, and only when there is at least
					// one row.
					incidentWorkflowImageCollection.IsLoading = true;
					
					IncidentWorkflowImage incidentWorkflowImage = null;
					
					do
					{
						int identifier = DataAccessHelper.GetValueFromReader(reader, "ID", 0);
						incidentWorkflowImage = new IncidentWorkflowImage(identifier, loadSpan);
						incidentWorkflowImageCollection.Add(LoadFromReader(incidentWorkflowImage, reader));
					} while (reader.Read());
					
					incidentWorkflowImageCollection.IsLoading = false;
				}
				
				return incidentWorkflowImageCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);
					
					// Cleanup before attempting re-issue.
					if (reader != null)
					{
						reader.Close();
					}
					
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
				{
					reader.Close();
				}
			}
		}
		#endregion Load Methods
		
		#region Count Methods
		
		/// <summary>
		/// Executes a count based on the supplied entity query.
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
		/// <summary>
		/// Executes a count based on the supplied entity query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Executes a count based on the supplied entity query.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			// Counts ID with the same joins and WHERE clause as the select, but with no sorting or
			// paging, so the count matches the full filtered set.
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar can be unboxed directly.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Error);

					// The re-issued count keeps any parameters the caller added, because this
					// method never clears them.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion Count Methods
		
		#region Reader Methods
		
		/// <summary>
		/// Gets a data reader over the IncidentWorkflowImage rows selected by the specified load span and query.
		/// </summary>
		/// <param name="loadSpan">The <see cref="IncidentWorkflowImageLoadSpan"/> that determines the columns to select.</param>
		/// <param name="entityQuery">The custom query to use when selecting the rows.</param>
		/// <returns>an <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Uses a 30-second command timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Gets a data reader over the IncidentWorkflowImage rows selected by the specified load span and query.
		/// </summary>
		/// <param name="loadSpan">The <see cref="IncidentWorkflowImageLoadSpan"/> that determines the columns to select.</param>
		/// <param name="entityQuery">The custom query to use when selecting the rows.</param>
		/// <param name="commandTimeout">The command timeout to use when executing the query.</param>
		/// <returns>an <see cref="IDataReader"/>.</returns>
		protected IDataReader GetReader(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			IDataReader reader = null;
			
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			
			return reader;
		}
		
		/// <summary>
		/// Copies the columns selected for the entity's load span from the reader's current row
		/// into the entity and returns the same instance. It does nothing when the load span does
		/// not load properties.
		/// </summary>
		protected IncidentWorkflowImage LoadFromReader(IncidentWorkflowImage incidentWorkflowImage, IDataReader reader)
		{
			ValidateEntity(incidentWorkflowImage, "incidentWorkflowImage");
			
			if (incidentWorkflowImage.LoadSpan.LoadProperties)
			{
				// The loading status brackets the assignments below, keeping them apart from
				// ordinary property changes on the entity.
				incidentWorkflowImage.SetLoadingStatus(true);
				
				// A property whose load span state is Dirty is skipped, so a Fill does not
				// overwrite changes that have not been saved. This Load/Dirty test must stay the
				// same as the one in GetColumnsToSelect, or a column would be read here that was
				// never selected.
				if (incidentWorkflowImage.LoadSpan.CreatedDate.Load && incidentWorkflowImage.LoadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentWorkflowImage.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", System.DateTime.MinValue);
				}
				
				if (incidentWorkflowImage.LoadSpan.CompleatedDate.Load && incidentWorkflowImage.LoadSpan.CompleatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentWorkflowImage.CompleatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_COMPLEATED", System.DateTime.MinValue);
				}
				
				if (incidentWorkflowImage.LoadSpan.ImageMimeType.Load && incidentWorkflowImage.LoadSpan.ImageMimeType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentWorkflowImage.ImageMimeType = DataAccessHelper.GetValueFromReader(reader, "IMAGE_MIME_TYPE", string.Empty);
				}
				
				if (incidentWorkflowImage.LoadSpan.ImageData.Load && incidentWorkflowImage.LoadSpan.ImageData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentWorkflowImage.ImageData = DataAccessHelper.GetValueFromReader(reader, "IMAGE_DATA", (byte[])null);
				}
				
				if (incidentWorkflowImage.LoadSpan.Image.Load && incidentWorkflowImage.LoadSpan.Image.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					incidentWorkflowImage.Image = DataAccessHelper.GetValueFromReader(reader, "IMAGE", (byte[])null);
				}
				
				int foreignIdentifierHolder = 0;
				if (incidentWorkflowImage.LoadSpan.Incident.Load && incidentWorkflowImage.LoadSpan.Incident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					foreignIdentifierHolder = DataAccessHelper.GetValueFromReader(reader, "ID_INCIDENT", 0);
					
					// An Incident object is replaced only when the stored identifier differs, so
					// an Incident that is already loaded with the same identifier is kept. A zero
					// or NULL ID_INCIDENT gives an empty Incident rather than null.
					if (foreignIdentifierHolder > 0)
					{
						if (foreignIdentifierHolder != incidentWorkflowImage.Incident.Identifier)
						{
							incidentWorkflowImage.Incident = new Fenvolia.cSupport.Entities.Incident(foreignIdentifierHolder);
						}
					}
					else
					{
						incidentWorkflowImage.Incident = new Fenvolia.cSupport.Entities.Incident();
					}
				}
				
				incidentWorkflowImage.SetLoadingStatus(false);
			}
			
			return incidentWorkflowImage;
		}
		
		#endregion Reader Methods
		
		#region Helper Methods
		
		/// <summary>
		/// Builds the SELECT for a load span and optional query: columns, optional ROW_NUMBER for
		/// paging, joins, WHERE, then either ORDER BY or the paging wrapper.
		/// </summary>
		protected string GetSelectStatement(IncidentWorkflowImageLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder query = new StringBuilder("SELECT ");
			
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			query.Append(columnsToSelect);
	
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// ROW_NUMBER() needs an ORDER BY, so with no sort expression the rows are numbered
				// by ID to give stable pages.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				query.Append(") as RowNum");
			}
			
			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is only appended when not paging, because SQL Server rejects ORDER BY
			// inside a derived table without TOP; when paging, the order comes from the
			// ROW_NUMBER() OVER clause instead.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

				// The inner query is wrapped as a derived table aliased with the table name, so
				// the table-qualified column list from GetColumnsToSelect still resolves in the
				// outer SELECT and RowNum is left out of the result. ROW_NUMBER is 1-based, so
				// with StartRowIndex 20 and MaximumRows 10 this keeps rows 21 to 30.
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}
		
		/// <summary>
		/// Lists the columns to select, always starting with the table-qualified ID so that callers
		/// can read "ID" from every row.
		/// </summary>
		protected string GetColumnsToSelect(IncidentWorkflowImageLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			
			if (loadSpan.CompleatedDate.Load && loadSpan.CompleatedDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompleatedDate);
			}
			
			if (loadSpan.ImageMimeType.Load && loadSpan.ImageMimeType.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImageMimeType);
			}
			
			if (loadSpan.ImageData.Load && loadSpan.ImageData.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImageData);
			}
			
			if (loadSpan.Image.Load && loadSpan.Image.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Image);
			}
			
			if (loadSpan.Incident.Load && loadSpan.Incident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IncidentIdentifier);
			}
			
			return columnsToSelect.ToString();
		}
		
		#endregion Helper Methods
		
		#region Shared Data Definitions
		
		/// <summary>
		/// Table and column names for INCIDENT_WORKFLOW_IMAGES, plus resolvers that turn entity
		/// property names in sort and filter expressions into qualified columns and joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Table Info
			
			/// <summary>
			/// Specifies the name of the table being used to persist IncidentWorkflowImage entities.
			/// </summary>
			public const string Table = "INCIDENT_WORKFLOW_IMAGES";
			
			#endregion Table Info
			
			#region Columns
			
			/// <summary>
			/// Specifies the name of the Identifier column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string Identifier = "ID";
			
			/// <summary>
			/// Specifies the information about the Identifier column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
				
			/// <summary>
			/// Specifies the name of the CreatedDate column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			
			/// <summary>
			/// Specifies the information about the CreatedDate column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime);
				
			/// <summary>
			/// Specifies the name of the CompleatedDate column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string CompleatedDate = "DT_COMPLEATED";
			
			/// <summary>
			/// Specifies the information about the CompleatedDate column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo CompleatedDateColumn = new ColumnInfo("DT_COMPLEATED", ParameterType.DateTime);
				
			/// <summary>
			/// Specifies the name of the ImageMimeType column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string ImageMimeType = "IMAGE_MIME_TYPE";
			
			/// <summary>
			/// Specifies the information about the ImageMimeType column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo ImageMimeTypeColumn = new ColumnInfo("IMAGE_MIME_TYPE", ParameterType.String, 50);
				
			/// <summary>
			/// Specifies the name of the ImageData column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string ImageData = "IMAGE_DATA";
			
			/// <summary>
			/// Specifies the information about the ImageData column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo ImageDataColumn = new ColumnInfo("IMAGE_DATA", ParameterType.Binary);
				
			/// <summary>
			/// Specifies the name of the Image column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string Image = "IMAGE";
			
			/// <summary>
			/// Specifies the information about the Image column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo ImageColumn = new ColumnInfo("IMAGE", ParameterType.Binary);
				
			/// <summary>
			/// Specifies the name of the IncidentIdentifier column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public const string IncidentIdentifier = "ID_INCIDENT";
			
			/// <summary>
			/// Specifies the information about the IncidentIdentifier column for the INCIDENT_WORKFLOW_IMAGES table.
			/// </summary>
			public static readonly ColumnInfo IncidentIdentifierColumn = new ColumnInfo("ID_INCIDENT", ParameterType.Int32);
				
			#endregion
			
			#region Property Name Resolver
			
			/// <summary>
			/// Replaces the property name contained in the supplied value
			/// with the matching qualified column name.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the base table itself.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				string tableName = tableAlias + ".";
				
				// Object
				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier));
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableName + Identifier);
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableName + CreatedDate);
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("CompleatedDate") || valueContainingPropertyName.StartsWith("CompleatedDate "))
				{
					return valueContainingPropertyName.Replace("CompleatedDate", tableName + CompleatedDate);
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("ImageMimeType") || valueContainingPropertyName.StartsWith("ImageMimeType "))
				{
					return valueContainingPropertyName.Replace("ImageMimeType", tableName + ImageMimeType);
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("ImageData") || valueContainingPropertyName.StartsWith("ImageData "))
				{
					return valueContainingPropertyName.Replace("ImageData", tableName + ImageData);
				}
				// Primitive
				else if (valueContainingPropertyName.Equals("Image") || valueContainingPropertyName.StartsWith("Image "))
				{
					return valueContainingPropertyName.Replace("Image", tableName + Image);
				}
				else
				{
					// An unknown property name ends the query build with an exception instead of
					// passing raw text into the SQL.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
		
			/// <summary>
			/// Adds the joins required to sort or filter using the supplied propertyName.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// Properties that are not on Incident need no join, so nothing is added for them.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				// Object
				if (valueContainingPropertyName.StartsWith("Incident."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", IncidentIdentifier);
					// The join is added only once, however many sort or filter terms refer to
					// Incident, because any existing join already contains the alias.
					if (joins.TrueForAll(delegate(string value) { return value.Contains(joinTableAlias) == false; }))
					{
						// LEFT OUTER is the default, so images without an incident are still
						// returned. For example: " LEFT OUTER JOIN INCIDENTS AS
						// INCIDENTS__ID_INCIDENT ON INCIDENT_WORKFLOW_IMAGES.ID_INCIDENT =
						// INCIDENTS__ID_INCIDENT.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							(innerJoin == false ? "LEFT OUTER" : "INNER"),
							"INCIDENTS",
							joinTableAlias,
							tableAlias,
							IncidentIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Incident.", string.Empty);
					// The Incident definitions get the join alias, so joins for deeper properties
					// chain from the joined row.
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			
			#endregion
		}
		
		#endregion Shared Data Definitions
	}
}
