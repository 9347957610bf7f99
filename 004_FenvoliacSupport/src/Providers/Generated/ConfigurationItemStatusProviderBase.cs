using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides methods for loading, inserting, updating and deleting
	/// <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instances.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("FENVOLIA Software Code Generator", "1.5.0.0")]
	internal abstract partial class ConfigurationItemStatusProviderBase : ProviderBase
	{
		#region Get

		/// <summary>
		/// Gets a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance. 
		/// </summary>
		/// <param name="identifier">The <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.Identifier"/> property.</param>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/>.</returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemStatus Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			var configurationItemStatus = new Fenvolia.cSupport.Entities.ConfigurationItemStatus(identifier, loadSpan);
			return this.Load(configurationItemStatus as Fenvolia.cSupport.Entities.Generated.ConfigurationItemStatusBase);
		}
		
		#region Fill

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance. 
		/// </summary>
		/// <remarks>
		/// After this method executes there can be no assumption that
		/// the properties have been set.  Always reference the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property 
		/// to see what values were loaded.
		/// </remarks>
		/// <param name="configurationItemStatus">
		/// The <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.Identifier"/> property must be specificed as well as the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property.
		/// </param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ConfigurationItemStatusBase configurationItemStatus)
		{
			this.Load(configurationItemStatus);
		}
		#endregion

		#endregion

		#region Insert
		
		/// <summary>
		/// Inserts a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.
		/// </summary>
		/// <remarks>
		/// All properties must be set to the desired values before executing this method.
		/// After this method executes the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.Identifier"/> property is set.
		/// </remarks>
		/// <param name="configurationItemStatus">The object to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
		    Insert(configurationItemStatus, true);
		}

		private void Insert(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus", false);
			ValidateLoadSpan(configurationItemStatus.LoadSpan, "configurationItemStatus.LoadSpan");
			int identifier = 0;

			try
			{
				StringBuilder _insertStatement = new StringBuilder("INSERT INTO CMDB_STATUSES");
				if (configurationItemStatus.LoadSpan.IsDirty)
				{
					_insertStatement.Append(" (");
                    StringBuilder _setValues = new StringBuilder(" VALUES (");
					
                    if (configurationItemStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
                    {
                        if (configurationItemStatus.Label == null)
                        {
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemStatus.Label);
                        }
                        _insertStatement.AppendFormat("[{0}],", "LABEL");
                        _setValues.Append("@Label,");
                    }
						
                    if (configurationItemStatus.LoadSpan.LabelOnEud.State == LoadSpanState.Dirty)
                    {
                        if (configurationItemStatus.LabelOnEud == null)
                        {
                            DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, configurationItemStatus.LabelOnEud);
                        }
                        _insertStatement.AppendFormat("[{0}],", "LABEL_ON_EUD");
                        _setValues.Append("@LabelOnEud,");
                    }
						
                    if (configurationItemStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemStatus.PendingDeletion);
                        _insertStatement.AppendFormat("[{0}],", "PENDING_DELETION");
                        _setValues.Append("@PendingDeletion,");
                    }
						

					_insertStatement.Remove(_insertStatement.Length - 1, 1);
					_setValues.Remove(_setValues.Length - 1, 1);
					_setValues.Append(")");
					_insertStatement.Append(")");
					_insertStatement.Append(_setValues.ToString());
				}
				else
				{
					_insertStatement.Append(" DEFAULT VALUES");				
				}
				
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				_insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, _insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    DataAccessService.ClearParameters();
                    Insert(configurationItemStatus, false);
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

			configurationItemStatus.SetIdentifier(identifier);
		}
		#endregion

		#region Update

		/// <summary>
		/// Updates a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.
		/// </summary>
		/// <remarks>
		/// All properties must be set to the desired values before executing this method.
		/// </remarks>
		/// <param name="configurationItemStatus">The object to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus)
		{
		    Update(configurationItemStatus, true);
		}

		private void Update(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");
			ValidateLoadSpan(configurationItemStatus.LoadSpan, "configurationItemStatus.LoadSpan");
            if (configurationItemStatus.LoadSpan.IsBaseDirty == false) return;
			StringBuilder _updateStatement = new StringBuilder("UPDATE CMDB_STATUSES SET ");

			try
			{
				
				if (configurationItemStatus.LoadSpan.Label.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemStatus.Label);
					_updateStatement.AppendFormat("[{0}]{1}", "LABEL", " = @Label,");
				}
					
				if (configurationItemStatus.LoadSpan.LabelOnEud.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@LabelOnEud", DataDefinitionsBase.LabelOnEudColumn, configurationItemStatus.LabelOnEud);
					_updateStatement.AppendFormat("[{0}]{1}", "LABEL_ON_EUD", " = @LabelOnEud,");
				}
					
				if (configurationItemStatus.LoadSpan.PendingDeletion.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PendingDeletion", DataDefinitionsBase.PendingDeletionColumn, configurationItemStatus.PendingDeletion);
					_updateStatement.AppendFormat("[{0}]{1}", "PENDING_DELETION", " = @PendingDeletion,");
				}
					
				_updateStatement.Remove(_updateStatement.Length - 1, 1);
				
				_updateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemStatus.Identifier);
				DataAccessService.Execute(CommandType.Text, _updateStatement.ToString());
			}
			catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    DataAccessService.ClearParameters();
                    Update(configurationItemStatus, false);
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

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.
		/// </summary>
		/// <remarks>
		/// After this method executes there can be no assumption that
		/// the properties have been set.  Always reference the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property
		/// to see what values were loaded.
		/// </remarks>
		/// <param name="configurationItemStatus">
		/// The <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.Identifier"/> property must be specificed as well as the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property.
		/// </param>
		/// <returns>The loaded instance.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemStatus Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemStatusBase configurationItemStatus)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");
			var _query = new EntityQuery();
      		_query.CustomWhereCondition = $"{DataDefinitionsBase.Table}.{DataDefinitionsBase.Identifier} = @identifier";
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemStatus.Identifier);
				return Load(configurationItemStatus, _query);
			}
			finally {
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.
		/// </summary>
		/// <remarks>
		/// After this method executes there can be no assumption that
		/// the properties have been set.  Always reference the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property
		/// to see what values were loaded.
		/// </remarks>
		/// <param name="configurationItemStatus">
		/// The <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.Identifier"/> property must be specificed as well as the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property.
		/// </param>
		/// <param name="entityQuery">The entity query to use for the select statement.</param>
		/// <returns>The loaded instance.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemStatus Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemStatusBase configurationItemStatus, EntityQuery entityQuery)
		{
			return Load(configurationItemStatus, entityQuery, true);
		}
		
		private Fenvolia.cSupport.Entities.ConfigurationItemStatus Load(Fenvolia.cSupport.Entities.Generated.ConfigurationItemStatusBase configurationItemStatus, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");
			IDataReader _reader = null;

			try
			{
				_reader = GetReader(configurationItemStatus.LoadSpan, entityQuery);
				
				if (_reader != null && _reader.Read())
				{
					return LoadFromReader(configurationItemStatus as Fenvolia.cSupport.Entities.ConfigurationItemStatus, _reader);
				}

				var expt = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				expt.AdditionalInformation.Add("Identifier", configurationItemStatus.Identifier.ToString());
				throw expt;
			}
            catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    return Load(configurationItemStatus, entityQuery, false);
                }
                throw;
            }
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan"/> that specifies what properties to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <remarks>
		/// After this method executes there can be no assumption that
		/// the properties have been set.  Always reference the <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus.LoadSpan"/> property
		/// to see what values were loaded.
		/// </remarks>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/>.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemStatus Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		private Fenvolia.cSupport.Entities.ConfigurationItemStatus Load(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader _reader = null;

			try
			{
				_reader = GetReader(loadSpan, entityQuery);

				if (_reader != null && _reader.Read())
				{
					return LoadFromReader(new Fenvolia.cSupport.Entities.ConfigurationItemStatus(DataAccessHelper.GetValueFromReader(_reader, DataDefinitionsBase.Identifier, 0), loadSpan), _reader);
				}
				else
				{
					return null;
				}
			}
            catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    return Load(loadSpan, entityQuery, false);
                }
                throw;
            }
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instances.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <remarks>The collection is empty if none found.</remarks>
		/// <returns>A collection instance that contains <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instances.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemStatusCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery)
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
		
		/// <summary>
		/// Loads a collection of <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instances.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <param name="commandTimeout">Timeout value</param>
		/// <remarks>The collection is empty if none found.</remarks>
		/// <returns>A collection instance that contains <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instances.</returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.ConfigurationItemStatusCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		private Fenvolia.cSupport.Entities.Collections.ConfigurationItemStatusCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader _reader = null;
			var _rtn = new Fenvolia.cSupport.Entities.Collections.ConfigurationItemStatusCollection();

			try
			{
				_reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (_reader != null && _reader.Read())
				{
					_rtn.IsLoading = true;

					Fenvolia.cSupport.Entities.ConfigurationItemStatus _lc = null;
					do
					{
						_lc = new Fenvolia.cSupport.Entities.ConfigurationItemStatus(DataAccessHelper.GetValueFromReader(_reader, DataDefinitionsBase.Identifier, 0), loadSpan);

				        _rtn.Add(LoadFromReader(_lc, _reader));
					} while (_reader.Read());
					_rtn.IsLoading = false;
				}

				return _rtn;
			}
            catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    if (_reader != null)
                    {
                        _reader.Close();
                    }

                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }
                throw;
            }
			finally
			{
				if (_reader != null)
				{
					_reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Gets the count of rows that would be returned if this query were used with a load collection method.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <param name="includePendingDeletion">Specifies if the count should include entries that are pending deletion.</param>
		/// <remarks>The count of rows that would have been returned if the collection was loaded with this query.</remarks>
		/// <returns>The count for the query.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion)
		{
			
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, includePendingDeletion, 30);
			}
		}
		
		/// <summary>
		/// Gets the count of rows that would be returned if this query were used with a load collection method.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <param name="includePendingDeletion">Specifies if the count should include entries that are pending deletion.</param>
		/// <param name="commandTimeout">Timeout value</param>
		/// <remarks>The count of rows that would have been returned if the collection was loaded with this query.</remarks>
		/// <returns>The count for the query.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, bool includePendingDeletion, int commandTimeout, bool reTryOnSqlException)
		{
			var _builder = new StringBuilder();
			_builder.AppendFormat("SELECT COUNT({0}.{2}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			string _originalCondition = entityQuery != null ? entityQuery.CustomWhereCondition : null;
			if (!includePendingDeletion)
			{
				if (entityQuery != null)
				{
					string _pendingCondition = string.Format(" {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
					entityQuery.CustomWhereCondition = string.IsNullOrEmpty(_originalCondition) ? _pendingCondition : "(" + _originalCondition + ") AND" + _pendingCondition;
				}
				else
				{
					_builder.AppendFormat(" WHERE {0}.{1} != 1 ", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
				}
			}
			if (entityQuery != null) 
			{
				_builder.Append(entityQuery.GetJoinStatement(null));
				_builder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
				entityQuery.CustomWhereCondition = _originalCondition;
			}
			try
			{
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, _builder.ToString(), commandTimeout);
			}
            catch (SqlException expt)
            {
                if (reTryOnSqlException && expt.Number == 1205)
                {
                    LoggingManager.Publish(
                                string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
                                        System.Environment.NewLine,
                                        ExceptionManager.BuildMessage(expt)),
                                LogEntryLevel.Warning);

                    return GetCollectionCount(entityQuery, includePendingDeletion, commandTimeout, false);
                }
                throw;
            }
		}
		
		/// <summary>
		/// Gets a IDataReader that contains the results of a select statement for the table.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <returns>A <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Gets a IDataReader that contains the results of a select statement for the table.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <param name="commandTimeout">Timeout value</param>
		/// <returns>A <see cref="IDataReader"/> instance.</returns>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader _result = null;
			string _selectStatement = this.GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, _selectStatement, out _result, commandTimeout);
			
			return _result;
		}
		
		/// <summary>
		/// Loads a <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance from  DataReader.
		/// </summary>
		/// <returns>A <see cref="Fenvolia.cSupport.Entities.ConfigurationItemStatus"/> instance.</returns>
		protected Fenvolia.cSupport.Entities.ConfigurationItemStatus LoadFromReader(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus, IDataReader reader)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus");

			if (configurationItemStatus.LoadSpan.LoadProperties)
			{
				configurationItemStatus.SetLoadingStatus(true);
				
				if (configurationItemStatus.LoadSpan.Label.Load && configurationItemStatus.LoadSpan.Label.State != LoadSpanState.Dirty) 
				{
					
					configurationItemStatus.Label = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Label, string.Empty);
					
				}
					
				if (configurationItemStatus.LoadSpan.LabelOnEud.Load && configurationItemStatus.LoadSpan.LabelOnEud.State != LoadSpanState.Dirty) 
				{
					
					configurationItemStatus.LabelOnEud = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LabelOnEud, string.Empty);
					
				}
					
				if (configurationItemStatus.LoadSpan.PendingDeletion.Load && configurationItemStatus.LoadSpan.PendingDeletion.State != LoadSpanState.Dirty) 
				{
					
					configurationItemStatus.PendingDeletion = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PendingDeletion, false);
					
				}
					
				configurationItemStatus.SetLoadingStatus(false);
			}

			return configurationItemStatus;
		}
		
		/// <summary>
		/// Returns a SQL statement that is suitable to load the records from the database.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance to use for the select statement.</param>
		/// <returns>A SQL statement.</returns>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			var _result = new StringBuilder("SELECT ");

			string _loadSpanColumns = GetColumnsToSelect(loadSpan);
			_result.Append(_loadSpanColumns);			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				_result.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					_result.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					_result.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				_result.Append(") as RowNum");
			}
			_result.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				_result.Append(entityQuery.GetJoinStatement(null));
				_result.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				_result.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				_result.Insert(0, string.Format("SELECT {0} FROM (", _loadSpanColumns));
				
				_result.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table, 
					(entityQuery.StartRowIndex + 1).ToString(), 
					(entityQuery.StartRowIndex + (entityQuery.MaximumRows)).ToString());
			}
			return _result.ToString();
		}
		
		/// <summary>
		/// Returns a comma delimited string of table columns relavent to the supplied load span.
		/// </summary>
		/// <param name="loadSpan">A <see cref="Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan"/> containing settings that specify which columns should be returned in the result.</param>
		/// <returns>A string of columns.</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan)
		{
			var _columns = new StringBuilder();
			

			_columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
				
			if (loadSpan.Label.Load && loadSpan.Label.State != LoadSpanState.Dirty)
			{
				_columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Label);
			}

				
			if (loadSpan.LabelOnEud.Load && loadSpan.LabelOnEud.State != LoadSpanState.Dirty)
			{
				_columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LabelOnEud);
			}

				
			if (loadSpan.PendingDeletion.Load && loadSpan.PendingDeletion.State != LoadSpanState.Dirty)
			{
				_columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PendingDeletion);
			}

			return _columns.ToString();
		}

		/// <summary>
		/// Get a localized ConfigurationItemStatus instance if there is any duplicate data in the database .
		/// </summary>
		/// <param name="configurationItemStatus">The object to compare.</param>
		/// <returns>Return null if no duplicate data is found.</returns>
		internal virtual Fenvolia.cSupport.Entities.ConfigurationItemStatus GetDuplicateEntity(Fenvolia.cSupport.Entities.ConfigurationItemStatus configurationItemStatus, Fenvolia.cSupport.Entities.LoadSpans.ConfigurationItemStatusLoadSpan loadSpan)
		{
			ValidateEntity(configurationItemStatus, "configurationItemStatus", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader _reader = null;
			var _sb = new StringBuilder();

			_sb.Append(DataDefinitionsBase.Identifier);
			_sb.Append(" != @identifier ");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemStatus.Identifier);
				DataAccessService.AddParameter("@Label", DataDefinitionsBase.LabelColumn, configurationItemStatus.Label);
				_sb.Append(" AND LOWER(");
				_sb.AppendFormat("[{0}]", DataDefinitionsBase.Label);
				_sb.Append(") = LOWER(@Label)");
				_sb.AppendFormat(" AND {0} != 1", DataDefinitionsBase.PendingDeletion);
				var _query = new EntityQuery();
				_query.CustomWhereCondition = _sb.ToString();

				_reader = GetReader(loadSpan, _query);
				
				if (_reader != null && _reader.Read())
				{
					var _configurationItemStatus = new Fenvolia.cSupport.Entities.ConfigurationItemStatus(DataAccessHelper.GetValueFromReader(_reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(_configurationItemStatus, _reader);
				}

				return null;
			}
			finally
			{
				DataAccessService.ClearParameters();
				
				if (_reader != null)
				{
					_reader.Close();
				}
			}
		}
		#endregion

		#region DataDefinitionsBase
		internal class DataDefinitionsBase
		{
			public const string Table = "CMDB_STATUSES";
			public const string Identifier = "ID";
			public const string Label = "LABEL";
			public const string LabelOnEud = "LABEL_ON_EUD";
			public const string PendingDeletion = "PENDING_DELETION";
			
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);				
			public static readonly ColumnInfo LabelColumn = new ColumnInfo(Label, ParameterType.String, 20);				
			public static readonly ColumnInfo LabelOnEudColumn = new ColumnInfo(LabelOnEud, ParameterType.String, 20);				
			public static readonly ColumnInfo PendingDeletionColumn = new ColumnInfo(PendingDeletion, ParameterType.Boolean, 1);				
			
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string _tableColumnPrefix = tableAlias + ".";

				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", _tableColumnPrefix + Identifier);
				}
				
				if (valueContainingPropertyName.Equals("Label") || valueContainingPropertyName.StartsWith("Label "))
				{
					return valueContainingPropertyName.Replace("Label", _tableColumnPrefix + Label);
				}
				
				if (valueContainingPropertyName.Equals("LabelOnEud") || valueContainingPropertyName.StartsWith("LabelOnEud "))
				{
					return valueContainingPropertyName.Replace("LabelOnEud", _tableColumnPrefix + LabelOnEud);
				}
				
				if (valueContainingPropertyName.Equals("PendingDeletion") || valueContainingPropertyName.StartsWith("PendingDeletion "))
				{
					return valueContainingPropertyName.Replace("PendingDeletion", _tableColumnPrefix + PendingDeletion);
				}
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
		}
		#endregion
	}
}
