namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Text;
	using System.Data;
	using System.Data.SqlClient;
	using System.Collections.Generic;
	using System.ServiceModel;
	using System.Security.Principal;

	using Fenvolia.Data;
	using Fenvolia.Data.Access;
	using Fenvolia.LoggingManagement;
	using Fenvolia.Exceptions;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Generated;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;
	using Fenvolia.cSupport.Providers;
	
	/// <summary>
	/// This class is the base class for any <see cref="FrequentlyAskedQuestionTopicProvider"/> implementation.
	/// It exposes public methods that allow you to Get and <see cref="FrequentlyAskedQuestionTopic"/> and persist changes back
	/// to the data source. It is also responsible for building <see cref="FrequentlyAskedQuestionTopicCollection"/>'s.
	/// </summary>
    internal abstract class FrequentlyAskedQuestionTopicProviderBase : ProviderBase
	{
		
		#region methods

		#region Get Methods

		/// <summary>
		/// This method will retrieve a <see cref="FrequentlyAskedQuestionTopic"/> instance.
		/// </summary>
		/// <param name="identifier">Int32.</param>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> value to use to retrieve the object from the data source.</param>
		/// <returns>An <see cref="FrequentlyAskedQuestionTopic"/> object.</returns>
		/// <remarks>If the entity can not be retrieved from the data source then an <see cref="EntryNotFoundException"/> will be thrown.</remarks>
		internal virtual FrequentlyAskedQuestionTopic Get(int identifier, FrequentlyAskedQuestionTopicLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Construct the entity
    		FrequentlyAskedQuestionTopic instance = new FrequentlyAskedQuestionTopic(identifier, loadSpan);

			// Throws EntryNotFoundException when no row matches instead of returning null. The
			// Load overload taking a load span returns null.
			return Load(instance);
		}
				
		/// <summary>
		/// Fills in the properties of the suppllied <see cref="FrequentlyAskedQuestionTopic"/> object 
		/// with the values from the data source.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> instance to be populated with the results of the requested data.</param>
		/// <remarks>If the entity can not be retrieved from the data source then an <see cref="EntryNotFoundException"/> will be thrown.</remarks>
		internal virtual void Fill(FrequentlyAskedQuestionTopicBase frequentlyAskedQuestionTopic)
		{
			Load(frequentlyAskedQuestionTopic);
		}
		
		#endregion
		
		#region Insert Methods
		
		/// <summary>
		/// This method will persist a new <see cref="FrequentlyAskedQuestionTopic"/> instance in the data source.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> instance to be inserted into the data source.</param>
		/// <remarks>This method will always cause a new row to be inserted into the data source.</remarks>
		internal virtual void Insert(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
		{
			Insert(frequentlyAskedQuestionTopic, true);
		}

		private void Insert(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic, bool reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic", false);			
			ValidateLoadSpan(frequentlyAskedQuestionTopic.LoadSpan, "frequentlyAskedQuestionTopic.LoadSpan");

			int newId = 0;

			try
			{
				#region Construct the Insert Command
	
				StringBuilder cmd = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				
				if (frequentlyAskedQuestionTopic.LoadSpan.IsDirty)
				{
					cmd.Append(" (");
					
					StringBuilder valueList = new StringBuilder(" VALUES (");

					if (frequentlyAskedQuestionTopic.LoadSpan.Label.State == LoadSpanState.Dirty)
					{
	
						if (frequentlyAskedQuestionTopic.Label == null)
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);				
						}
						else 
						{
							DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, frequentlyAskedQuestionTopic.Label);
						}
												
						cmd.AppendFormat("[{0}],", DataDefinitionsBase.Label);                            
						valueList.Append("@Label,");
					}
					if (frequentlyAskedQuestionTopic.LoadSpan.Position.State == LoadSpanState.Dirty)
					{
	
						DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, frequentlyAskedQuestionTopic.Position);
												
						cmd.AppendFormat("[{0}],", DataDefinitionsBase.Position);                            
						valueList.Append("@Position,");
					}
					// Strips the trailing comma that each column append leaves, turning "
					// ([LABEL],[POS]," into " ([LABEL],[POS]"; the same is done to the value list.
					cmd.Remove(cmd.Length - 1, 1);
					valueList.Remove(valueList.Length - 1, 1);
					valueList.Append(")");
					cmd.Append(")");
					
					cmd.Append(valueList.ToString());		
				}
				else
				{
					// With no dirty property, the row takes every column's default.
					cmd.Append(" DEFAULT VALUES");
				}

                // Add parameter and return new ID
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);				
                // The assignment runs in the same batch as the INSERT, because SCOPE_IDENTITY()
                // only sees identities created in the current scope. A typical batch is "INSERT
                // INTO FAQ_TOPICS ([LABEL],[POS]) VALUES (@Label,@Position) SET @identifier =
                // SCOPE_IDENTITY()".
                cmd.Append(" SET @identifier = SCOPE_IDENTITY()");										
				
				#endregion
				
				DataAccessService.Execute(CommandType.Text, cmd.ToString());				
                DataAccessService.GetParameterValue("@identifier", out newId);
			}
			catch (SqlException sx)
			{
				// 1205 is the SQL Server error number for a transaction chosen as deadlock victim.
				// Only the first attempt retries; the recursive call passes false, so a second
				// deadlock or any other SqlException is rethrown.
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					// Cleared before the retry because the recursive call registers the same
					// parameter names again.
					DataAccessService.ClearParameters();
					Insert(frequentlyAskedQuestionTopic, false);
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
			
			frequentlyAskedQuestionTopic.SetIdentifier(newId);
		}
		
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// This method persists the state of the supplied <see cref="FrequentlyAskedQuestionTopic"/> instance.  
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> object to persist to the data source.</param>
		/// <remarks>This method will only update the columns in the database for those properties that have been changed. If no properties were changed then no columns will be updated.</remarks>
		internal virtual void Update(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic)
		{
			Update(frequentlyAskedQuestionTopic, true);
		}
		
		private void Update(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic, bool reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");
			ValidateLoadSpan(frequentlyAskedQuestionTopic.LoadSpan, "frequentlyAskedQuestionTopic.LoadSpan");
			// When nothing is dirty, no statement is sent at all.
			if (!frequentlyAskedQuestionTopic.LoadSpan.IsBaseDirty) return;
                
			StringBuilder cmd = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			
			// Construct the Update statement based on which properties are marked dirty.
			try
			{

			// LABEL -
			if (frequentlyAskedQuestionTopic.LoadSpan.Label.State == LoadSpanState.Dirty)
			{

				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, frequentlyAskedQuestionTopic.Label);
				cmd.AppendFormat("[{0}]{1}", DataDefinitionsBase.Label, " = @Label,");
			}
			// Position -
			if (frequentlyAskedQuestionTopic.LoadSpan.Position.State == LoadSpanState.Dirty)
			{

				DataAccessService.AddParameter("@Position", DataDefinitionsBase.PositionColumn, frequentlyAskedQuestionTopic.Position);
				cmd.AppendFormat("[{0}]{1}", DataDefinitionsBase.Position, " = @Position,");
			}
				// Strips the trailing comma, giving for example "UPDATE FAQ_TOPICS SET [POS] =
				// @Position WHERE ID = @identifier".
				cmd.Remove(cmd.Length - 1, 1);
				// The literal ID must match DataDefinitionsBase.Identifier; renaming that constant
				// requires changing this text too.
				cmd.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestionTopic.Identifier);
			
				DataAccessService.Execute(CommandType.Text, cmd.ToString());
			
			}
			catch (SqlException sx)
			{
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(frequentlyAskedQuestionTopic, false);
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
		
		#region Load From Data Source
		
		/// <summary>
		/// This method gets an Entity from the data source using the supplied information.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> object that will 
		/// be populated with data from the data source.</param>
		/// <returns>An instance of <see cref="FrequentlyAskedQuestionTopic"/>.</returns>
		/// <remarks>If the entity can not be retrieved from the data source then an <see cref="EntryNotFoundException"/> will be thrown.</remarks>
		protected FrequentlyAskedQuestionTopic Load(FrequentlyAskedQuestionTopicBase frequentlyAskedQuestionTopic)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");
			
		    // Create query using a custom where clause.
            EntityQuery query = new EntityQuery();
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				// This parameter stays registered through the inner Load, including its deadlock
				// retry, because only this method's finally block clears it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestionTopic.Identifier);

				return Load(frequentlyAskedQuestionTopic, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// This method gets an Entity from the data source using the supplied information.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> object that will 
		/// be populated with data from the data source.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested resource.</param>
		/// <returns>An instance of <see cref="FrequentlyAskedQuestionTopic"/>.</returns>
		/// <remarks>If the entity can not be retrieved from the data source then an <see cref="EntryNotFoundException"/> will be thrown.</remarks>
		protected FrequentlyAskedQuestionTopic Load(FrequentlyAskedQuestionTopicBase frequentlyAskedQuestionTopic, EntityQuery entityQuery)
		{
            return Load(frequentlyAskedQuestionTopic, entityQuery, true);	
		}
		
		private FrequentlyAskedQuestionTopic Load(FrequentlyAskedQuestionTopicBase frequentlyAskedQuestionTopic, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");

			IDataReader reader = null;

			try
			{
                reader = GetReader(frequentlyAskedQuestionTopic.LoadSpan, entityQuery);
				// A null reader is treated the same as no row and ends in EntryNotFoundException.
				if ((reader != null) && (reader.Read()))
				{
					// The cast requires the instance to be a FrequentlyAskedQuestionTopic. Any
					// other subclass of FrequentlyAskedQuestionTopicBase passed to Fill or Load
					// throws InvalidCastException.
					return LoadFromReader((FrequentlyAskedQuestionTopic)frequentlyAskedQuestionTopic, reader);
				}

				// if the entry was not found then throw an Exception
				EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				ex.AdditionalInformation.Add("Identifier", frequentlyAskedQuestionTopic.Identifier.ToString());
				throw ex;
			}
			catch (SqlException sx)
			{
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					// Closed before the retry opens a new reader on the same data access service;
					// the finally block closes it again.
					if (reader != null) reader.Close();
					return Load(frequentlyAskedQuestionTopic, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
        
		/// <summary>
		/// This method gets an Entity from the data source using the supplied information.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the entity.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested resource.</param>
		/// <returns>An instance of <see cref="FrequentlyAskedQuestionTopic"/> or <see langword="null"/> if a record is not found.</returns>
		protected FrequentlyAskedQuestionTopic Load(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery)
		{
            return Load(loadSpan, entityQuery, true);
		}

		private FrequentlyAskedQuestionTopic Load(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					return LoadFromReader(new FrequentlyAskedQuestionTopic(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sx)
			{
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
        
		/// <summary>
		/// This method uses the supplied <see cref="EntityQuery"/> to get a collection of <see cref="FrequentlyAskedQuestionTopicCollection"/> 
		/// that meet the specifications of the <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the collection entities.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested entities.</param>
		/// <returns>A collection of <see cref="FrequentlyAskedQuestionTopic"/> instances.<br />
		/// If no instances are found then an empty collection will be returned.</returns>
		protected virtual FrequentlyAskedQuestionTopicCollection LoadCollection(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout.
			if (entityQuery != null)
			return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// This method uses the supplied <see cref="EntityQuery"/> to get a collection of <see cref="FrequentlyAskedQuestionTopicCollection"/> 
		/// that meet the specifications of the <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the collection entities.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested entities.</param>
		/// <param name="commandTimeout">An <i>Int32</i> representing the time in seconds to wait while trying to execute the command before terminating the attempt and generating an error.</param>
		/// <returns>A collection of <see cref="FrequentlyAskedQuestionTopic"/> instances.<br />
		/// If no instances are found then an empty collection will be returned.</returns>
		protected virtual FrequentlyAskedQuestionTopicCollection LoadCollection(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		private FrequentlyAskedQuestionTopicCollection LoadCollection(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			FrequentlyAskedQuestionTopicCollection coll = new FrequentlyAskedQuestionTopicCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if ((reader != null) && (reader.Read()))
				{
					// IsLoading is only set when at least one row exists. An empty result returns
					// an empty collection, never null.
					coll.IsLoading = true;
					FrequentlyAskedQuestionTopic entity = null;
					do
					{
						entity = new FrequentlyAskedQuestionTopic(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
	
						coll.Add(LoadFromReader(entity, reader));
					} while (reader.Read());
					coll.IsLoading = false;
				}
				return coll;
			}
			catch (SqlException sx)
			{
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					if (reader != null) reader.Close();
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (reader != null) reader.Close();
			}
		}
		
		#endregion
		
		#region Count Methods
        
		/// <summary>
		/// This method uses the supplied <see cref="EntityQuery"/> to count the number of <see cref="FrequentlyAskedQuestionTopic"/> objects
		/// that meet the specifications of the <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that is used to restrict the information returned from the count.</param>
		/// <returns>A count of <see cref="FrequentlyAskedQuestionTopic"/>s that match the specifications of the supplied <see cref="EntityQuery"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
			return GetCollectionCount(entityQuery, 30);
		}
		
		/// <summary>
		/// This method uses the supplied <see cref="EntityQuery"/> to count the number of <see cref="FrequentlyAskedQuestionTopic"/> objects
		/// that meet the specifications of the <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that is used to restrict the information returned from the count.</param>
		/// <param name="commandTimeout">An <i>Int32</i> representing the time in seconds to wait while trying to execute the command before terminating the attempt and generating an error.</param>
		/// <returns>A count of <see cref="FrequentlyAskedQuestionTopic"/>s that match the specifications of the supplied <see cref="EntityQuery"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder cmd = new StringBuilder();
			// Paging and sort are ignored, so the count covers every matching row across all
			// pages.
			cmd.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Construct Join Statement if an EntityQuery is supplied.
			if (entityQuery != null)
			{
				cmd.Append(entityQuery.GetJoinStatement(null));
				cmd.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, cmd.ToString(), commandTimeout);
			}
			catch (SqlException sx)
			{
				if (reTryOnSqlException && sx.Number == 1205)
				{
					LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sx)), LogEntryLevel.Warning);
					// No reader or parameters are touched before the retry, so parameters the
					// caller registered for the where clause are still in place.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Helper Methods

		/// <summary>
		/// This method executes the select statement and returns an <see cref="IDataReader"/> over its results.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the entity.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested resource.</param>
		/// <returns>The <see cref="IDataReader"/> that has the results of the select.</returns>
		protected IDataReader GetReader(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always uses 30 seconds, so single-entity loads ignore the query's SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// This method executes the select statement and returns an <see cref="IDataReader"/> over its results.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the entity.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested resource.</param>
		/// <param name="commandTimeout">An <i>Int32</i> representing the time in seconds to wait while trying to execute the command before terminating the attempt and generating an error.</param>
		/// <returns>The <see cref="IDataReader"/> that has the results of the select.</returns>
		protected IDataReader GetReader(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string cmdTxt = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, cmdTxt, out reader, commandTimeout);
			return reader;
		}
		
		/// <summary>
		/// This method takes the results from the data reader and initializes the supplied <see cref="FrequentlyAskedQuestionTopic"/> instance.
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> object that needs to be populated from the supplied <see cref="IDataReader"/>.</param>
		/// <param name="reader">The <see cref="IDataReader"/> containing the data used to initialize the supplied <see cref="FrequentlyAskedQuestionTopic"/> instance.</param>
		protected FrequentlyAskedQuestionTopic LoadFromReader(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic, IDataReader reader)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic");
			// A property already marked Dirty is never overwritten from the reader, so unsaved
			// changes survive a reload. These conditions must stay identical to those in
			// GetColumnsToSelect, or the reader is asked for a column that was not selected.
			if (frequentlyAskedQuestionTopic.LoadSpan.LoadProperties)
			{
				frequentlyAskedQuestionTopic.SetLoadingStatus(true);
				if (frequentlyAskedQuestionTopic.LoadSpan.Label.Load && frequentlyAskedQuestionTopic.LoadSpan.Label.State != LoadSpanState.Dirty)
				{
					// A NULL LABEL is read as an empty string and a NULL POS as 0, so a topic
					// inserted with a null Label comes back with "".
					frequentlyAskedQuestionTopic.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
				}
				if (frequentlyAskedQuestionTopic.LoadSpan.Position.Load && frequentlyAskedQuestionTopic.LoadSpan.Position.State != LoadSpanState.Dirty)
				{
					frequentlyAskedQuestionTopic.Position = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Position, 0);
				}

				frequentlyAskedQuestionTopic.SetLoadingStatus(false);
			}
			return frequentlyAskedQuestionTopic;
		}

		/// <summary> 
		/// This method returns the select statement given a set of conditions.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the entity.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that defines the conditions and sort used to return the requested resource.</param>
		/// <returns>A select SQL statement.</returns>
		protected string GetSelectStatement(FrequentlyAskedQuestionTopicLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder cmd = new StringBuilder("SELECT ");
            string columnsToSelect = GetColumnsToSelect(loadSpan);
			cmd.Append(columnsToSelect);

			// Add the Row_Number column in case paging is enabled
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				cmd.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					cmd.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					cmd.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				cmd.Append(") as RowNum");
			}

			cmd.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			// Construct Join Statement if an EntityQuery is supplied.
			if (entityQuery != null)
			{
				cmd.Append(entityQuery.GetJoinStatement(null));
				cmd.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// Construct Sort statement.
			if (entityQuery != null && (!string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging))
			{
				cmd.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			// Wrap the whole select statement if paging is enabled
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Insert at the beginning
				cmd.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));

				// Append at the end
				cmd.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return cmd.ToString();
		}
		
		/// <summary> 
		/// This method returns the list of columns to select for the supplied load span.
		/// </summary>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that defines the span of properties to load for the entity.</param>
		/// <returns>A comma separated list of columns.</returns>
		protected string GetColumnsToSelect(FrequentlyAskedQuestionTopicLoadSpan loadSpan)
		{
			StringBuilder cmd = new StringBuilder();
			// ID is always selected because every load path reads it to construct the entity.
			cmd.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty) 
			{
				cmd.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}
			if (loadSpan.Position.Load && loadSpan.Position.State != LoadSpanState.Dirty) 
			{
				cmd.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Position);
			}
			return cmd.ToString();
		}
		
		#endregion Helper Methods

		#region Duplication Methods
		
		/// <summary>
		/// This method retrieves a <see cref="FrequentlyAskedQuestionTopic"/> from the data source that is the same
		/// as the supplied instance. The returned <see cref="FrequentlyAskedQuestionTopic"/> is loaded using the <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> specified by 
		/// the <paramref name="loadSpan"/> parameter
		/// </summary>
		/// <param name="frequentlyAskedQuestionTopic">The <see cref="FrequentlyAskedQuestionTopic"/> instance being compared to the data source.</param>
		/// <param name="loadSpan">The <see cref="FrequentlyAskedQuestionTopicLoadSpan"/> that indicates which properties to populate in the returned object.</param>
		/// <returns>A new <see cref="FrequentlyAskedQuestionTopic"/> that matches the supplied <see cref="FrequentlyAskedQuestionTopic"/> instance.</returns>
		internal virtual FrequentlyAskedQuestionTopic GetDuplicateEntity(FrequentlyAskedQuestionTopic frequentlyAskedQuestionTopic, FrequentlyAskedQuestionTopicLoadSpan loadSpan)
		{
			ValidateEntity(frequentlyAskedQuestionTopic, "frequentlyAskedQuestionTopic", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// Construct Where Clause for duplicate checking.
			StringBuilder whereClause = new StringBuilder();
			// Excludes the topic's own row, so a saved topic never reports itself as its own
			// duplicate.
			whereClause.Append(string.Format("{0} != @identifier ", DataDefinitionsBase.Identifier));
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, frequentlyAskedQuestionTopic.Identifier);

				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, frequentlyAskedQuestionTopic.Label);
				// LOWER on both sides makes the match case-insensitive: "Billing" and "billing"
				// count as duplicates. Only the first matching row is returned.
				whereClause.Append(string.Format(" AND LOWER([{0}])", DataDefinitionsBase.Label));
				whereClause.Append(" = LOWER(@Label)");

				// Construct Custom Query
				EntityQuery query = new EntityQuery();
                query.CustomWhereCondition = whereClause.ToString();

				reader = GetReader(loadSpan, query);
				if ((reader != null) && (reader.Read()))
				{
					FrequentlyAskedQuestionTopic dupEntity = new FrequentlyAskedQuestionTopic(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

					return LoadFromReader(dupEntity, reader);
				}
				
				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();
				if (reader != null) reader.Close();
			}
		}

		#endregion Duplication Methods

		#endregion methods

		#region Data Definitions

		/// <summary>
		/// Holds the table and column definitions used to persist <see cref="FrequentlyAskedQuestionTopic"/> instances.
		/// </summary>
		internal class DataDefinitionsBase
		{
			public const string Table = "FAQ_TOPICS";
			public const string Identifier = "ID";
			public const string Label = "LABEL";
			public const string Position = "POS";

			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			/// <summary>
			/// Label parameters are declared as varchar of length 50.
			/// </summary>
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.VarChar, 50);
			public static readonly ColumnInfo PositionColumn = new ColumnInfo(Position, ParameterType.Int, 4);

			/// <summary>
			/// Replaces the property name contained in the supplied value with the qualified column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">A value that starts with a property name.</param>
			/// <param name="tableAlias">The alias of the table; when empty the table name is used.</param>
			/// <returns>The value with the property name replaced by the qualified column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string prefix = tableAlias + ".";

				// Matches the bare name or the name followed by a space, so "Position DESC"
				// becomes "FAQ_TOPICS.POS DESC", or "t.POS DESC" with alias "t". "Positions"
				// matches none and throws.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
				}
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", prefix + Label);
				}
				if (valueContainingPropertyName.Equals("Position") || valueContainingPropertyName.StartsWith("Position "))
				{
					return valueContainingPropertyName.Replace("Position", prefix + Position);
				}

				// Sort and where expressions may name only Identifier, Label or Position.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}

		#endregion Data Definitions
	}
}
