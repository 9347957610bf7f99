/*
 * Reads and writes rows of the ACKNOWLEDGMENTS table for Acknowledgment entities. It builds SQL
 * text by hand and passes values as named parameters through the shared DataAccessService. A load
 * span decides which columns are read and written: GetColumnsToSelect and LoadFromReader both use
 * the same Load-and-not-Dirty test, so the reader always holds the columns LoadFromReader asks
 * for, while Insert and Update write only Dirty columns. Parameters build up on DataAccessService
 * between AddParameter and Execute, so the methods that add them clear them in a finally block.
 * Each database call retries once when SQL Server reports error 1205, and the nested
 * DataDefinitionsBase turns EntityQuery property names into columns and joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides the data access methods for Fenvolia.cSupport.Entities.Acknowledgment.
	/// </summary>
	internal abstract class AcknowledgmentProviderBase : ProviderBase
	{
		#region public Get methods and overloads

		/// <summary>
		/// Gets an instance of Fenvolia.cSupport.Entities.Acknowledgment.
		/// </summary>
		/// <param name="identifier">The value for the Identifier</param>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>An instance of the requested Fenvolia.cSupport.Entities.Acknowledgment, or null if it was not found.</returns>
		internal virtual Acknowledgment Get(int identifier, AcknowledgmentLoadSpan loadSpan)
		{
			// Both checks run before any entity or SQL is built, so bad input fails before the
			// database is touched.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The new entity carries only the key and the load span; Load fills it in place and
			// throws EntryNotFoundException, rather than returning null, when no row has that key.
			Fenvolia.cSupport.Entities.Acknowledgment acknowledgment = new Fenvolia.cSupport.Entities.Acknowledgment(identifier, loadSpan);
			return Load(acknowledgment);
		}

		/// <summary>
		/// Loads into an entity the caller already holds. LoadFromReader returns that same object,
		/// so the result can be dropped; a missing row still throws through Load.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.AcknowledgmentBase acknowledgment)
		{
			Load(acknowledgment);
		}

		#endregion
		#region public Save methods and overloads

		/// <summary>
		/// Inserts the supplied instance of Fenvolia.cSupport.Entities.Acknowledgment into the data store.
		/// </summary>
		/// <param name="acknowledgment">The Fenvolia.cSupport.Entities.Acknowledgment to be inserted.</param>
                internal virtual void Insert(Acknowledgment acknowledgment)
		{
			// Public entry point: the first attempt may be retried once.
			Insert(acknowledgment, true);
		}

		private void Insert(Acknowledgment acknowledgment, bool reTryOnSqlException)
		{
			ValidateEntity(acknowledgment, "acknowledgment", false);
			ValidateLoadSpan(acknowledgment.LoadSpan, "acknowledgment.LoadSpan");
			
			// Stays 0 until the output parameter is read after a successful Execute.
			int identifier = default(Int32);
			
			try
			{
				StringBuilder sql = new StringBuilder("INSERT INTO ACKNOWLEDGMENTS");
				
				// When the load span reports nothing dirty, the column and value lists are skipped
				// and the else branch inserts DEFAULT VALUES instead.
				if(acknowledgment.LoadSpan.IsDirty)
				{
					// Column names go to sql and parameter names go to values in matching order,
					// each followed by a comma that is trimmed below. Example with only RouteDate
					// and AcknowledgmentDate dirty: INSERT INTO ACKNOWLEDGMENTS
					// ([DT_ROUTE],[DT_ACKNOWLEDGMENT]) VALUES (@RouteDate,@AcknowledgmentDate).
					sql.Append(" (");
					
					StringBuilder values = new StringBuilder(" VALUES (");
					
					if(acknowledgment.LoadSpan.RouteDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for no date and is written as NULL.
						// LoadFromReader passes MinValue as the default when it reads this column
						// back.
						if(acknowledgment.RouteDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@RouteDate", DataDefinitionsBase.RouteDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RouteDate", DataDefinitionsBase.RouteDateColumn, acknowledgment.RouteDate);
						}
						
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RouteDate);
						values.Append("@RouteDate,");
					}
					
					if(acknowledgment.LoadSpan.AcknowledgmentDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if(acknowledgment.AcknowledgmentDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@AcknowledgmentDate", DataDefinitionsBase.AcknowledgmentDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AcknowledgmentDate", DataDefinitionsBase.AcknowledgmentDateColumn, acknowledgment.AcknowledgmentDate);
						}
						
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AcknowledgmentDate);
						values.Append("@AcknowledgmentDate,");
					}
					
					if(acknowledgment.LoadSpan.LastWarningSentDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						if(acknowledgment.LastWarningSentDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@LastWarningSentDate", DataDefinitionsBase.LastWarningSentDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LastWarningSentDate", DataDefinitionsBase.LastWarningSentDateColumn, acknowledgment.LastWarningSentDate);
						}
						
						sql.AppendFormat("[{0}],", DataDefinitionsBase.LastWarningSentDate);
						values.Append("@LastWarningSentDate,");
					}
					
					if(acknowledgment.LoadSpan.AcknowledgmentRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// A missing or not yet saved representative has no usable key, so the
						// foreign key is written as NULL. The related entity itself is never
						// inserted here.
						if(acknowledgment.AcknowledgmentRep == null || acknowledgment.AcknowledgmentRep.IsNew)
						{
							DataAccessService.AddParameter("@AcknowledgmentRepIdentifier", DataDefinitionsBase.AcknowledgmentRepIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AcknowledgmentRepIdentifier", DataDefinitionsBase.AcknowledgmentRepIdentifierColumn, acknowledgment.AcknowledgmentRep.Identifier);
						}
						
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AcknowledgmentRepIdentifier);
						values.Append("@AcknowledgmentRepIdentifier,");
					}
					
					if(acknowledgment.LoadSpan.AcknowledgmentIncident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
					{
						// Same rule as for the representative: a null or new incident gives a NULL
						// foreign key.
						if(acknowledgment.AcknowledgmentIncident == null || acknowledgment.AcknowledgmentIncident.IsNew)
						{
							DataAccessService.AddParameter("@AcknowledgmentIncidentIdentifier", DataDefinitionsBase.AcknowledgmentIncidentIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AcknowledgmentIncidentIdentifier", DataDefinitionsBase.AcknowledgmentIncidentIdentifierColumn, acknowledgment.AcknowledgmentIncident.Identifier);
						}
						
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AcknowledgmentIncidentIdentifier);
						values.Append("@AcknowledgmentIncidentIdentifier,");
					}
										
					// trim off the last ','
					sql.Remove(sql.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					
					// close it out
					values.Append(")");
					sql.Append(")");
					
					// add the values statement
					sql.Append(values.ToString());
				}
				else
				{
					// nothing to insert, so we'll use the defaults
					sql.Append(" DEFAULT VALUES");
				}
				
				
				// The Int32 output parameter of size 4 receives the key. SCOPE_IDENTITY returns
				// the identity value created in this batch's scope.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());

				// pull out the output parameter
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// 1205 is SQL Server's deadlock-victim error number. Only the first attempt
				// retries; the recursive call passes false, so a second 1205, and any other
				// SqlException, is rethrown.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
					
					// The parameters from the failed attempt must be removed before the retry adds
					// them again under the same names.
					DataAccessService.ClearParameters();
					Insert(acknowledgment, false);
					// The retry has already called SetIdentifier with the real key. Returning here
					// skips the call below, which would otherwise overwrite it with this attempt's
					// local value, still 0.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after the retry too, so the parameter list is empty whichever way the
				// method exits.
				DataAccessService.ClearParameters();
			}
			
			// finish it off
			acknowledgment.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the supplied instance of Fenvolia.cSupport.Entities.Acknowledgment in the data store.
		/// </summary>
		/// <param name="acknowledgment">The Fenvolia.cSupport.Entities.Acknowledgment to be updated.</param>
                internal virtual void Update(Acknowledgment acknowledgment)
		{
			// First attempt; it may be retried once on error 1205.
			Update(acknowledgment, true);
		}

		private void Update(Acknowledgment acknowledgment, bool reTryOnSqlException)
		{
			ValidateEntity(acknowledgment, "acknowledgment");
			ValidateLoadSpan(acknowledgment.LoadSpan, "acknowledgment.LoadSpan");
			
			// When IsBaseDirty is false, no SQL is sent and no parameters are added.
			if(!acknowledgment.LoadSpan.IsBaseDirty)
			{
				// nothing to save
				return;
			}
							
			// Each dirty column appends "[column] = @param," and the last comma is trimmed.
			// Example with only LastWarningSentDate dirty: UPDATE ACKNOWLEDGMENTS SET
			// [DT_LAST_WARN_SENT] = @LastWarningSentDate WHERE ID = @identifier.
			StringBuilder sql = new StringBuilder("UPDATE ACKNOWLEDGMENTS SET ");
			
			try
			{
				if(acknowledgment.LoadSpan.RouteDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Same MinValue-to-NULL rule as Insert.
					if(acknowledgment.RouteDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@RouteDate", DataDefinitionsBase.RouteDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@RouteDate", DataDefinitionsBase.RouteDateColumn, acknowledgment.RouteDate);
					}
					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteDate, " = @RouteDate,");
				}
					
				if(acknowledgment.LoadSpan.AcknowledgmentDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if(acknowledgment.AcknowledgmentDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@AcknowledgmentDate", DataDefinitionsBase.AcknowledgmentDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AcknowledgmentDate", DataDefinitionsBase.AcknowledgmentDateColumn, acknowledgment.AcknowledgmentDate);
					}
					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcknowledgmentDate, " = @AcknowledgmentDate,");
				}
					
				if(acknowledgment.LoadSpan.LastWarningSentDate.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if(acknowledgment.LastWarningSentDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@LastWarningSentDate", DataDefinitionsBase.LastWarningSentDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LastWarningSentDate", DataDefinitionsBase.LastWarningSentDateColumn, acknowledgment.LastWarningSentDate);
					}
					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastWarningSentDate, " = @LastWarningSentDate,");
				}
					
				if(acknowledgment.LoadSpan.AcknowledgmentRep.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Clearing the representative, or setting an unsaved one, writes NULL to the
					// foreign key.
					if(acknowledgment.AcknowledgmentRep == null || acknowledgment.AcknowledgmentRep.IsNew)
					{
						DataAccessService.AddParameter("@AcknowledgmentRepIdentifier", DataDefinitionsBase.AcknowledgmentRepIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AcknowledgmentRepIdentifier", DataDefinitionsBase.AcknowledgmentRepIdentifierColumn, acknowledgment.AcknowledgmentRep.Identifier);
					}
					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcknowledgmentRepIdentifier, " = @AcknowledgmentRepIdentifier,");
				}
					
				if(acknowledgment.LoadSpan.AcknowledgmentIncident.State == Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					if(acknowledgment.AcknowledgmentIncident == null || acknowledgment.AcknowledgmentIncident.IsNew)
					{
						DataAccessService.AddParameter("@AcknowledgmentIncidentIdentifier", DataDefinitionsBase.AcknowledgmentIncidentIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AcknowledgmentIncidentIdentifier", DataDefinitionsBase.AcknowledgmentIncidentIdentifierColumn, acknowledgment.AcknowledgmentIncident.Identifier);
					}
					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AcknowledgmentIncidentIdentifier, " = @AcknowledgmentIncidentIdentifier,");
				}
					
				// trim off last ,
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ID = @identifier");
				
				// The row is matched by the entity's current Identifier, bound as an Int32 through
				// IdentifierColumn.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, acknowledgment.Identifier);
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// Only one retry: the inner call passes false.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
					
					DataAccessService.ClearParameters();
					// No return is needed because nothing follows the catch block, and the finally
					// below clears the parameters again.
					Update(acknowledgment, false);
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
		#region protected Provider Implementation
		protected Acknowledgment Load(Fenvolia.cSupport.Entities.Generated.AcknowledgmentBase acknowledgment)
		{
			ValidateEntity(acknowledgment, "acknowledgment");
			
			EntityQuery entityQuery = new EntityQuery();
			// A new EntityQuery holds only this condition, so no joins, sort or paging apply.
			entityQuery.CustomWhereCondition = string.Format(
					"{0}.{1} = @identifier",
					"ACKNOWLEDGMENTS",
					"ID");
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, acknowledgment.Identifier);
				return Load(acknowledgment, entityQuery);
			}
			finally
			{
				// Removes @identifier even when the load throws EntryNotFoundException.
				DataAccessService.ClearParameters();
			}
		}
		
		protected Acknowledgment Load(Fenvolia.cSupport.Entities.Generated.AcknowledgmentBase acknowledgment, EntityQuery entityQuery)
		{
                    return Load(acknowledgment, entityQuery, true);
		}
		
		/// <summary>
		/// Fills the supplied entity from the first row and ignores any further rows. An empty
		/// result throws EntryNotFoundException carrying the identifier, unlike the load-span
		/// overload below, which returns null.
		/// </summary>
		private Acknowledgment Load(Fenvolia.cSupport.Entities.Generated.AcknowledgmentBase acknowledgment, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(acknowledgment, "acknowledgment");
			
			IDataReader reader = null;
			
			try
			{
				// The entity's own load span picks the columns, so they match what LoadFromReader
				// will read for this entity.
				reader = GetReader(acknowledgment.LoadSpan, entityQuery);
				
				if(reader != null && reader.Read())
				{
					// The cast needs the AcknowledgmentBase instance to be an Acknowledgment; any
					// other subclass would raise InvalidCastException.
					return LoadFromReader((Fenvolia.cSupport.Entities.Acknowledgment)acknowledgment, reader);
				}
				else
				{
					Fenvolia.Exceptions.EntryNotFoundException ex = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", acknowledgment.Identifier.ToString());
					throw ex;
				}
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
						
					// The failed attempt's reader is closed before the retry opens another one.
					if(reader != null)
					{
						reader.Close();
					}
					
					// For the by-key path, @identifier is still present on the retry, because the
					// calling Load clears it only in its own finally, after this whole chain
					// returns.
					return Load(acknowledgment, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		
		protected Acknowledgment Load(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Creates a new entity from the first row's ID column, with 0 as the default, and the
		/// given load span. Returns null when the query yields no row.
		/// </summary>
		private Acknowledgment Load(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if(reader != null && reader.Read())
				{
					// ID is always the first selected column, so the key is there whatever else
					// the load span selects.
					return LoadFromReader(new Fenvolia.cSupport.Entities.Acknowledgment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
						
					if(reader != null)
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
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Uses the query's SqlTimeout when a query is given, otherwise 30.
		/// </summary>
		protected virtual AcknowledgmentCollection LoadCollection(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		protected virtual AcknowledgmentCollection LoadCollection(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Builds one Acknowledgment per row, all sharing the same loadSpan instance. An empty
		/// result returns an empty collection, not null.
		/// </summary>
		private AcknowledgmentCollection LoadCollection(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
		
			IDataReader reader = null;
			
			AcknowledgmentCollection collection = new AcknowledgmentCollection();
		
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				
				if(reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and reset after the last one, before
					// the collection is returned.
					collection.IsLoading = true;
					Fenvolia.cSupport.Entities.Acknowledgment acknowledgment = null;
					
					do
					{
						// Each row gets a new entity keyed by that row's ID before LoadFromReader
						// fills the other columns.
						acknowledgment = new Fenvolia.cSupport.Entities.Acknowledgment(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(acknowledgment, reader));
					}while(reader.Read());

					collection.IsLoading = false;
				}
				
				return collection;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
						
					if(reader != null)
					{
						reader.Close();
					}

					// The retry builds a new collection, so rows read before the failure are not
					// kept.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Counts matching rows without loading them. It uses the same join and where builders as
		/// GetSelectStatement, but no sort or paging.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if(entityQuery != null)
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
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{			
			StringBuilder sql = new StringBuilder();
			
			// set the select statment
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "ACKNOWLEDGMENTS", "ID");
			
			// add tables necessary for the where clause.
			if(entityQuery != null)
			{
				// Joins are appended before the WHERE text because the where clause may name join
				// aliases.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			try
			{
				// execute it against the database
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// There is no reader or parameter to clean up, so the retry is a plain recursive
				// call.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)),
						Fenvolia.LoggingManagement.LogEntryLevel.Error);
					
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion
		#region Protected Methods and Functions
		
		/// <summary>
		/// Uses a default command timeout of 30.
		/// </summary>
		protected IDataReader GetReader(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		protected IDataReader GetReader(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			
			string sqlStatement = GetSelectStatement(loadSpan, entityQuery);
			// The reader is returned open; each Load and LoadCollection overload closes it in its
			// own finally.
			DataAccessService.Execute(CommandType.Text, sqlStatement, out reader, commandTimeout);
			
			return reader;
		}
		
		/// <summary>
		/// Gets the Fenvolia.cSupport.Entities.Acknowledgment from the supplied IDataReader.
		/// </summary>
		/// <param name="acknowledgment">The instance to be loaded with the data from the IDataReader.</param>
		/// <param name="reader">An IDataReader with the necessary info to populate the instance.</param>
		/// <returns>An instance of the requested Fenvolia.cSupport.Entities.Acknowledgment, or null if it was not found.</returns>
		protected Fenvolia.cSupport.Entities.Acknowledgment LoadFromReader(Fenvolia.cSupport.Entities.Acknowledgment acknowledgment, IDataReader reader)
		{
			// Copies each selected column into the entity and skips properties the span marks
			// Dirty, so unsaved edits are not overwritten. When LoadProperties is false, the
			// entity is returned unchanged. These tests mirror GetColumnsToSelect, so every column
			// read here was selected.
			ValidateEntity(acknowledgment, "acknowledgment");
			
			if(acknowledgment.LoadSpan.LoadProperties)
			{
				// we will flag this instance to ignore change events, because it's not being edited.
				acknowledgment.SetLoadingStatus(true);
				
				if(acknowledgment.LoadSpan.RouteDate.Load && acknowledgment.LoadSpan.RouteDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// DateTime.MinValue is the default, the same value that Insert and Update
					// write as NULL.
					acknowledgment.RouteDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteDate, DateTime.MinValue);
				}
				
				if(acknowledgment.LoadSpan.AcknowledgmentDate.Load && acknowledgment.LoadSpan.AcknowledgmentDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					acknowledgment.AcknowledgmentDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AcknowledgmentDate, DateTime.MinValue);
				}
				
				if(acknowledgment.LoadSpan.LastWarningSentDate.Load && acknowledgment.LoadSpan.LastWarningSentDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					acknowledgment.LastWarningSentDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastWarningSentDate, DateTime.MinValue);
				}
				
				// Shared by both foreign keys; each block assigns it before use.
				int identifier = 0;
				
				if(acknowledgment.LoadSpan.AcknowledgmentRep.Load && acknowledgment.LoadSpan.AcknowledgmentRep.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AcknowledgmentRepIdentifier, 0);
					// A positive key replaces the representative only when it differs, so an
					// existing instance with the same key is kept. A key of zero or less,
					// including the default 0, sets a new empty instance rather than null.
					if(identifier > 0)
					{
						if(identifier != acknowledgment.AcknowledgmentRep.Identifier)
						{
							acknowledgment.AcknowledgmentRep = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						acknowledgment.AcknowledgmentRep = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
				
				if(acknowledgment.LoadSpan.AcknowledgmentIncident.Load && acknowledgment.LoadSpan.AcknowledgmentIncident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
				{
					// Same rule as for the representative, applied to the incident key.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AcknowledgmentIncidentIdentifier, 0);
					if(identifier > 0)
					{
						if(identifier != acknowledgment.AcknowledgmentIncident.Identifier)
						{
							acknowledgment.AcknowledgmentIncident = new Fenvolia.cSupport.Entities.Incident(identifier);
						}
					}
					else
					{
						acknowledgment.AcknowledgmentIncident = new Fenvolia.cSupport.Entities.Incident();
					}
				}
				
				// Cleared only after every assignment, so none of the assignments above raises a
				// change event.
				acknowledgment.SetLoadingStatus(false);
			}
			return acknowledgment;
		}	
		
		/// <summary>
		/// Builds SELECT columns FROM ACKNOWLEDGMENTS, then the query's joins and where. Without
		/// paging, a sort expression becomes a trailing ORDER BY. With paging, it moves into
		/// ROW_NUMBER() OVER(...) and the whole statement is wrapped in an outer SELECT that
		/// filters on RowNum.
		/// </summary>
		protected string GetSelectStatement(AcknowledgmentLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sql = new StringBuilder("SELECT ");
			
			string columns = GetColumnsToSelect(loadSpan);
			sql.Append(columns);
			
			// check for paging - adds an anoying ROW_NUMBER()
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				
				// need to sort
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// ROW_NUMBER needs an ordering, so the key column is used when no sort
					// expression is given.
					sql.Append(string.Format("{0}.{1}", "ACKNOWLEDGMENTS", "ID"));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
								
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", "ACKNOWLEDGMENTS");
			
			// add tables necessary for the where clause.
			if(entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
						
			// ORDER BY is left out when paging, because the order is already inside OVER and the
			// outer query sorts by RowNum.
			if(entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// if paging, add the outer query
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				// The derived table is aliased ACKNOWLEDGMENTS, so the table-qualified column list
				// still resolves, and reselecting that list drops RowNum from the result. Example:
				// StartRowIndex 20 and MaximumRows 10 give BETWEEN 21 AND 30, since StartRowIndex
				// counts from 0 and RowNum from 1.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columns));
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", "ACKNOWLEDGMENTS", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());				
			}
			
			return sql.ToString();
		}

		/// <summary>
		/// Always starts with the key column, then adds each column whose span entry is Load and
		/// not Dirty. Example: a span loading only RouteDate and AcknowledgmentRep gives
		/// ACKNOWLEDGMENTS.ID, ACKNOWLEDGMENTS.[DT_ROUTE], ACKNOWLEDGMENTS.[ID_ACKNOWLEDGMENT_REP].
		/// </summary>
		protected string GetColumnsToSelect(AcknowledgmentLoadSpan loadSpan)
		{
			StringBuilder sqlBuilder = new StringBuilder();
			
			sqlBuilder.AppendFormat("{0}.{1}", "ACKNOWLEDGMENTS", "ID");
			
			if(loadSpan.RouteDate.Load && loadSpan.RouteDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sqlBuilder.AppendFormat(", {0}.[{1}]", "ACKNOWLEDGMENTS", "DT_ROUTE");
			}
			
			if(loadSpan.AcknowledgmentDate.Load && loadSpan.AcknowledgmentDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sqlBuilder.AppendFormat(", {0}.[{1}]", "ACKNOWLEDGMENTS", "DT_ACKNOWLEDGMENT");
			}
			
			if(loadSpan.LastWarningSentDate.Load && loadSpan.LastWarningSentDate.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sqlBuilder.AppendFormat(", {0}.[{1}]", "ACKNOWLEDGMENTS", "DT_LAST_WARN_SENT");
			}
			
			if(loadSpan.AcknowledgmentRep.Load && loadSpan.AcknowledgmentRep.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sqlBuilder.AppendFormat(", {0}.[{1}]", "ACKNOWLEDGMENTS", "ID_ACKNOWLEDGMENT_REP");
			}
			
			if(loadSpan.AcknowledgmentIncident.Load && loadSpan.AcknowledgmentIncident.State != Fenvolia.cSupport.Entities.LoadSpans.LoadSpanState.Dirty)
			{
				sqlBuilder.AppendFormat(", {0}.[{1}]", "ACKNOWLEDGMENTS", "ID_INCIDENT");
			}
			
			return sqlBuilder.ToString();
		}

		#endregion
		#region internal DataDefinitionsBase
		
		/// <summary>
		/// Column names and typed parameter definitions for ACKNOWLEDGMENTS, plus the two static
		/// methods that EntityQuery is given to resolve property names and collect joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "ACKNOWLEDGMENTS";
			public const string Identifier = "ID";
			public const string RouteDate = "DT_ROUTE";
			public const string AcknowledgmentDate = "DT_ACKNOWLEDGMENT";
			public const string LastWarningSentDate = "DT_LAST_WARN_SENT";
			public const string AcknowledgmentRepIdentifier = "ID_ACKNOWLEDGMENT_REP";
			public const string AcknowledgmentIncidentIdentifier = "ID_INCIDENT";
			
			/// <summary>
			/// Each ColumnInfo pairs a column name with the parameter type used when Insert, Update
			/// and Load bind values for it.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			public static readonly ColumnInfo RouteDateColumn = new ColumnInfo(RouteDate, ParameterType.DateTime);
			public static readonly ColumnInfo AcknowledgmentDateColumn = new ColumnInfo(AcknowledgmentDate, ParameterType.DateTime);
			public static readonly ColumnInfo LastWarningSentDateColumn = new ColumnInfo(LastWarningSentDate, ParameterType.DateTime);
			public static readonly ColumnInfo AcknowledgmentRepIdentifierColumn = new ColumnInfo(AcknowledgmentRepIdentifier, ParameterType.Int32);
			public static readonly ColumnInfo AcknowledgmentIncidentIdentifierColumn = new ColumnInfo(AcknowledgmentIncidentIdentifier, ParameterType.Int32);

			/// <summary>
			/// Maps a property name, either alone or followed by a space and more text such as a
			/// sort direction, to a column qualified by tableAlias, which defaults to
			/// ACKNOWLEDGMENTS. Example: "RouteDate DESC" with no alias becomes
			/// "ACKNOWLEDGMENTS.DT_ROUTE DESC".
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string prefix = tableAlias + ".";

				// The prefix is stripped, and the related provider resolves the rest against the
				// alias table__ID_ACKNOWLEDGMENT_REP. That is the same alias
				// AddJoinsForPropertyName gives the join, so the column refers to the joined
				// table.
				if(valueContainingPropertyName.StartsWith("AcknowledgmentRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AcknowledgmentRep.", string.Empty);
					
					return SupportRepresentativeProviderBase.DataDefinitionsBase.
						ResolvePropertyName(valueContainingPropertyName, 
						string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AcknowledgmentRepIdentifier));
				}
				
				// Same delegation for the incident, using the alias table__ID_INCIDENT.
				if(valueContainingPropertyName.StartsWith("AcknowledgmentIncident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AcknowledgmentIncident.", string.Empty);
					
					return IncidentProviderBase.DataDefinitionsBase.
						ResolvePropertyName(valueContainingPropertyName, 
						string.Format("{0}__{1}", IncidentProviderBase.DataDefinitionsBase.Table, AcknowledgmentIncidentIdentifier));
				}

				// Requiring an exact match or a trailing space stops a longer name that starts
				// with the same word from matching. Replace rewrites every occurrence of the name
				// in the string.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
				}

				if(valueContainingPropertyName.Equals("RouteDate") || valueContainingPropertyName.StartsWith("RouteDate "))
				{
					return valueContainingPropertyName.Replace("RouteDate", prefix + RouteDate);
				}

				if(valueContainingPropertyName.Equals("AcknowledgmentDate") || valueContainingPropertyName.StartsWith("AcknowledgmentDate "))
				{
					return valueContainingPropertyName.Replace("AcknowledgmentDate", prefix + AcknowledgmentDate);
				}

				if(valueContainingPropertyName.Equals("LastWarningSentDate") || valueContainingPropertyName.StartsWith("LastWarningSentDate "))
				{
					return valueContainingPropertyName.Replace("LastWarningSentDate", prefix + LastWarningSentDate);
				}

				// Unknown names reach this throw, and so do bare AcknowledgmentRep or
				// AcknowledgmentIncident with no property after the dot.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Adds a join for each related table a dotted path passes through, then hands the rest
			/// of the path to that table's provider with the new alias, so deeper paths add more
			/// joins; plain column names add nothing. Example: "AcknowledgmentRep.X" with no alias
			/// and innerJoin false adds " LEFT OUTER JOIN T AS T__ID_ACKNOWLEDGMENT_REP ON
			/// ACKNOWLEDGMENTS.ID_ACKNOWLEDGMENT_REP = T__ID_ACKNOWLEDGMENT_REP.ID", where T is the
			/// representative table.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
					
				if(valueContainingPropertyName.StartsWith("AcknowledgmentRep."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AcknowledgmentRepIdentifier);
					
					// A join is added only if no existing entry contains its alias, so a path used
					// in both the where and the sort is joined once.
					if(joins.TrueForAll(delegate(string value){return !value.Contains(joinTableAlias);}))
					{
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AcknowledgmentRepIdentifier, Identifier));
					}
					
					// The prefix is removed so the related provider sees a path relative to its
					// own table.
					valueContainingPropertyName = valueContainingPropertyName.Replace("AcknowledgmentRep.", string.Empty);
					
					SupportRepresentativeProviderBase.DataDefinitionsBase.
						AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if(valueContainingPropertyName.StartsWith("AcknowledgmentIncident."))
				{
					string joinTableAlias = string.Format("{0}__{1}", IncidentProviderBase.DataDefinitionsBase.Table, AcknowledgmentIncidentIdentifier);
					
					// The same check-once rule applies to the incident join.
					if(joins.TrueForAll(delegate(string value){return !value.Contains(joinTableAlias);}))
					{
						joins.Add(
							string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							IncidentProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AcknowledgmentIncidentIdentifier, Identifier));
					}
					
					// The prefix is removed before the incident provider adds any deeper joins.
					valueContainingPropertyName = valueContainingPropertyName.Replace("AcknowledgmentIncident.", string.Empty);
					
					IncidentProviderBase.DataDefinitionsBase.
						AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion
	}
}
