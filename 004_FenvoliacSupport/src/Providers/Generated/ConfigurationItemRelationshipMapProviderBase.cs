using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///	The presence of this class is to provide a foundation for generated provider 
	/// classes.  If no changes to a provider are needed then the generated version of the service 
	/// can be skipped.
	/// </summary>
	internal abstract class ConfigurationItemRelationshipMapProviderBase : ProviderBase
	{						
		#region Data Definitions

		/// <summary>
		///	This is simply a extra layer on the underlying DataAccessService providing a layer of encapsulation
		///	and making the already easy to use DataAccessService class easier to use by needing to know fewer inputs.
		///	This class is required due to the fact that multiple entities may be contained in a single table.
		/// </summary>
		internal class DataDefinitionsBase
		{
		    #region Column Info
			
			/// <summary>
			/// Each ColumnInfo name must match the column name constant below, because both are
			/// used to address the same columns.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo RelationshipIdentifierColumn = new ColumnInfo("ID_CMDB_RELATIONSHIP", ParameterType.Int32);
			public static readonly ColumnInfo ParentConfigurationItemIdentifierColumn = new ColumnInfo("ID_CONFIGURATION_ITEM_PARENT", ParameterType.Int32);
			public static readonly ColumnInfo ChildConfigurationItemIdentifierColumn = new ColumnInfo("ID_CONFIGURATION_ITEM_CHILD", ParameterType.Int32);
						
			#endregion
					
            #region Table / Column Names

			public const string Table = "CONFIGURATION_ITEM_RELATIONSHIP_MAP";

			public const string Identifier = "ID";
			public const string RelationshipIdentifier = "ID_CMDB_RELATIONSHIP";
			public const string ParentConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM_PARENT";
			public const string ChildConfigurationItemIdentifier = "ID_CONFIGURATION_ITEM_CHILD";
			
			#endregion
			
			#region ResolvePropertyName()
			
			/// <summary>
			/// Returns the entity property name resolved to be fully qualifed - typically inclusive
			/// of its table name.  This allows this value to be used in SQL queries with multiple tables where
			/// column names may be the same in mulitple tables.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// The entity property name to resolve, or may possibly contain the property name.  This could include 
			/// SQL such as "Order By {PropertyName} DESC".
			/// </param>
			/// <param name="tableAlias">
			/// The tableAlias to use when building a fully qualified column name.  This can be used if the same
			/// table is used more than once in a single query.
			/// </param>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name. For example, "Identifier
				// DESC" becomes "CONFIGURATION_ITEM_RELATIONSHIP_MAP.ID DESC".
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string fullyQualifiedColumnNameFormat = tableAlias + ".";
				
				// A prefixed property is passed to the related provider with its prefix removed.
				// The alias passed along must equal the one AddJoinsForPropertyName gives the
				// joined table, such as "CMDB_RELATIONSHIPS__ID_CMDB_RELATIONSHIP".
				if (valueContainingPropertyName.StartsWith("Relationship."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Relationship.", string.Empty);
					return ConfigurationItemRelationshipProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CMDB_RELATIONSHIPS", RelationshipIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("ParentConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ParentConfigurationItem.", string.Empty);
					// Parent and child both join CONFIGURATION_ITEMS. Their aliases differ only by
					// the foreign key column, which keeps the two joins apart, for example
					// "CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM_PARENT".
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ParentConfigurationItemIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("ChildConfigurationItem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChildConfigurationItem.", string.Empty);
					return ConfigurationItemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ChildConfigurationItemIdentifier));
				}
								
				// Only "Identifier" on its own or followed by a space, such as "Identifier DESC",
				// is accepted. Any other name throws NotSupportedException, and a null value
				// throws on StartsWith.
				if (valueContainingPropertyName.Equals("Identifier") ||
					valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", fullyQualifiedColumnNameFormat + Identifier);
				}				
				
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			#endregion
			
			#region AddJoinsForPropertyName()
			
			/// <summary>
			/// This method determines if the <paramref name="propertyName"/> passed requires joins to be added 
			/// to the passed in joins collection.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// A null or empty alias falls back to the table name, and the ON clause is built
				// against that alias.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				string joinTableAlias;
				
				if (valueContainingPropertyName.StartsWith("Relationship."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CMDB_RELATIONSHIPS", RelationshipIdentifier);
					// A join is added only when no existing entry already contains its alias.
					// Several properties on the same related item therefore share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// An INNER join drops map rows whose foreign key is NULL. LEFT OUTER keeps
						// them, with NULL values from the joined table.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CMDB_RELATIONSHIPS", joinTableAlias, tableAlias, RelationshipIdentifier, Identifier));
					}
				}
				
				if (valueContainingPropertyName.StartsWith("ParentConfigurationItem."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ParentConfigurationItemIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// This yields " LEFT OUTER JOIN CONFIGURATION_ITEMS AS
						// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM_PARENT ON
						// CONFIGURATION_ITEM_RELATIONSHIP_MAP.ID_CONFIGURATION_ITEM_PARENT =
						// CONFIGURATION_ITEMS__ID_CONFIGURATION_ITEM_PARENT.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, ParentConfigurationItemIdentifier, Identifier));
					}					
					valueContainingPropertyName = valueContainingPropertyName.Replace("ParentConfigurationItem.", string.Empty);
					// The rest of the property path is passed on with the joined alias, so the
					// related provider can add deeper joins.
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("ChildConfigurationItem."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CONFIGURATION_ITEMS", ChildConfigurationItemIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CONFIGURATION_ITEMS", joinTableAlias, tableAlias, ChildConfigurationItemIdentifier, Identifier));
					}					
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChildConfigurationItem.", string.Empty);
					ConfigurationItemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}				
			}			
			
			#endregion
		}
		
		#endregion
		
		#region Public Methods

		#region Get(...)
		
		internal virtual ConfigurationItemRelationshipMap Get(int identifier, ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// The entity is created with the requested key and load span, then filled by Load.
			// Load throws EntryNotFoundException if no row has that key.
			ConfigurationItemRelationshipMap configurationItemRelationshipMap = new ConfigurationItemRelationshipMap(identifier, loadSpan);
			return Load(configurationItemRelationshipMap);
		}
		
		internal virtual void Fill(ConfigurationItemRelationshipMapBase configurationItemRelationshipMap)
		{
			Load(configurationItemRelationshipMap);
		}
		
		#endregion

		#region Insert(...)

		internal virtual void Insert(ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			// The first attempt allows a single retry after error 1205. The retried call passes
			// false, so the retry happens at most once.
			Insert(configurationItemRelationshipMap, true);
		}
		
		private void Insert(ConfigurationItemRelationshipMap configurationItemRelationshipMap, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap", false);
			ValidateLoadSpan(configurationItemRelationshipMap.LoadSpan, "configurationItemRelationshipMap.LoadSpan");
			
			int identifier = 0;
			
			try
			{
				StringBuilder sql = new StringBuilder("INSERT INTO ");
				sql.Append(DataDefinitionsBase.Table);
				if (configurationItemRelationshipMap.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder sqlValues = new StringBuilder(" VALUES (");
					if (configurationItemRelationshipMap.LoadSpan.Relationship.State == LoadSpanState.Dirty)
					{
						// A missing reference, or one not yet saved (IsNew), is written as NULL
						// because it has no usable key.
						if (configurationItemRelationshipMap.Relationship == null || configurationItemRelationshipMap.Relationship.IsNew)
						{
							DataAccessService.AddParameter("@RelationshipIdentifier", DataDefinitionsBase.RelationshipIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RelationshipIdentifier", DataDefinitionsBase.RelationshipIdentifierColumn, configurationItemRelationshipMap.Relationship.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RelationshipIdentifier);
						sqlValues.Append("@RelationshipIdentifier,");						
					}
					if (configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State == LoadSpanState.Dirty)
					{
						if (configurationItemRelationshipMap.ParentConfigurationItem == null || configurationItemRelationshipMap.ParentConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ParentConfigurationItemIdentifier", DataDefinitionsBase.ParentConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ParentConfigurationItemIdentifier", DataDefinitionsBase.ParentConfigurationItemIdentifierColumn, configurationItemRelationshipMap.ParentConfigurationItem.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ParentConfigurationItemIdentifier);
						sqlValues.Append("@ParentConfigurationItemIdentifier,");						
					}
					if (configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State == LoadSpanState.Dirty)
					{
						if (configurationItemRelationshipMap.ChildConfigurationItem == null || configurationItemRelationshipMap.ChildConfigurationItem.IsNew)
						{
							DataAccessService.AddParameter("@ChildConfigurationItemIdentifier", DataDefinitionsBase.ChildConfigurationItemIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChildConfigurationItemIdentifier", DataDefinitionsBase.ChildConfigurationItemIdentifierColumn, configurationItemRelationshipMap.ChildConfigurationItem.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ChildConfigurationItemIdentifier);
						sqlValues.Append("@ChildConfigurationItemIdentifier,");						
					}
				
					// Each dirty column appended a trailing comma to both the column list and the
					// value list. The last comma is dropped from each before the lists are closed.
					sql.Remove(sql.Length - 1, 1);
					sqlValues.Remove(sqlValues.Length - 1, 1);
					sqlValues.Append(")");
					sql.Append(")");
					sql.Append(sqlValues.ToString());
				}
				else
				{
					// When no reference is dirty, the row is inserted with column defaults only,
					// and the identity is still returned.
					sql.Append(" DEFAULT VALUES");
				}
				// The output parameter is 4 bytes wide, matching Int32, and is read back after
				// Execute.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// The new key is read in the same batch. SCOPE_IDENTITY returns only the identity
				// generated in this scope, not one generated by a trigger on another table.
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					// The retry adds every parameter again under the same names, so the ones from
					// the failed attempt are cleared first.
					DataAccessService.ClearParameters();
					Insert(configurationItemRelationshipMap, false);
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
					  
			configurationItemRelationshipMap.SetIdentifier(identifier);			
		}
		
		#endregion
		
		#region Update(...)
		
		internal virtual void Update(ConfigurationItemRelationshipMap configurationItemRelationshipMap)
		{
			Update(configurationItemRelationshipMap, true);
		}
		
		private void Update(ConfigurationItemRelationshipMap configurationItemRelationshipMap, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");
			ValidateLoadSpan(configurationItemRelationshipMap.LoadSpan, "configurationItemRelationshipMap.LoadSpan");

			// Nothing is executed when no base column is dirty, so an UPDATE with an empty SET
			// list is never built.
			if (!configurationItemRelationshipMap.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder sql = new StringBuilder("UPDATE ");
			sql.Append(DataDefinitionsBase.Table);
			sql.Append(" SET ");			

			try
			{
				
				if (configurationItemRelationshipMap.LoadSpan.Relationship.State == LoadSpanState.Dirty)
				{
					// A reference that is not yet saved (IsNew) is written as NULL because it has
					// no usable key.
					if (configurationItemRelationshipMap.Relationship.IsNew)
					{
						DataAccessService.AddParameter("@RelationshipIdentifier", DataDefinitionsBase.RelationshipIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@RelationshipIdentifier", DataDefinitionsBase.RelationshipIdentifierColumn, configurationItemRelationshipMap.Relationship.Identifier);
					}					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RelationshipIdentifier, " = @RelationshipIdentifier,");					
				}				
				if (configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State == LoadSpanState.Dirty)
				{
					if (configurationItemRelationshipMap.ParentConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ParentConfigurationItemIdentifier", DataDefinitionsBase.ParentConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ParentConfigurationItemIdentifier", DataDefinitionsBase.ParentConfigurationItemIdentifierColumn, configurationItemRelationshipMap.ParentConfigurationItem.Identifier);
					}					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ParentConfigurationItemIdentifier, " = @ParentConfigurationItemIdentifier,");					
				}				
				if (configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State == LoadSpanState.Dirty)
				{
					if (configurationItemRelationshipMap.ChildConfigurationItem.IsNew)
					{
						DataAccessService.AddParameter("@ChildConfigurationItemIdentifier", DataDefinitionsBase.ChildConfigurationItemIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChildConfigurationItemIdentifier", DataDefinitionsBase.ChildConfigurationItemIdentifierColumn, configurationItemRelationshipMap.ChildConfigurationItem.Identifier);
					}					
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChildConfigurationItemIdentifier, " = @ChildConfigurationItemIdentifier,");					
				}
				
				// Drops the trailing comma left by the last dirty column before the WHERE clause
				// is added.
				sql.Remove(sql.Length - 1, 1);
				sql.Append(" WHERE ");
				sql.AppendFormat("{0} = @identifier", DataDefinitionsBase.Identifier);
				
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemRelationshipMap.Identifier);
				
				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					// The retry rebuilds the SET list and adds every parameter again under the
					// same names, so the ones from the failed attempt are cleared first.
					DataAccessService.ClearParameters();
					Update(configurationItemRelationshipMap, false);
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
		
		#endregion
		
		#region Protected methods

		#region Load(...)

		/// <summary>
		/// Loads given entity with its data from the database by Identifier.
		/// </summary>
		/// <returns>
		/// The entity passed in, filled with data from the database.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// if no entry (row) is found in the database
		/// </exception>
		protected ConfigurationItemRelationshipMap Load(ConfigurationItemRelationshipMapBase configurationItemRelationshipMap)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");
			
			// The condition uses the fully qualified table name, so it still works when the query
			// contains joins that have their own ID column.
			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter is added before the SELECT is built and run, and it is cleared in
				// finally, including after a retry.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, configurationItemRelationshipMap.Identifier);
				return Load(configurationItemRelationshipMap, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Loads given entity with its data from the database using the EntityQuery passed in.
		/// Used for merge operations, etc.
		/// </summary>
		/// <returns>
		/// The fully loaded entity passed in (by reference).
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// if no entry (row) is found in the database
		/// </exception>
		protected ConfigurationItemRelationshipMap Load(ConfigurationItemRelationshipMapBase configurationItemRelationshipMap, EntityQuery entityQuery)
		{
			return Load(configurationItemRelationshipMap, entityQuery, true);
		}
		
		private ConfigurationItemRelationshipMap Load(ConfigurationItemRelationshipMapBase configurationItemRelationshipMap, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");
			
			IDataReader reader = null;
			try
			{
				reader = GetReader(configurationItemRelationshipMap.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					return LoadFromReader((ConfigurationItemRelationshipMap)configurationItemRelationshipMap, reader);
				}
				
				// if we've made it this far than no entry was found for given Identifier, throw exception
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", configurationItemRelationshipMap.Identifier.ToString());
				throw exception;
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					// The reader from the failed attempt is closed before the retry so it is not
					// still open while the second read runs. It may be closed again in finally.
					if (reader != null)
					{
						reader.Close();
					}
					// Parameters are deliberately left in place here. Load(entity) added
					// @identifier before calling, and the retried SELECT still needs it. That
					// caller clears the parameters itself.
					return Load(configurationItemRelationshipMap, entityQuery, false);
				}
				throw;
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
		/// Loads an entity with its data from the database using the supplied <paramref name="loadSpan"/> to
		/// determine which properties are loaded (see LoadSpan concerns above).  This method is useful for 
		/// merge / ezMerge methods or in other cases where minimal data loads are required.  
		/// </summary>
		/// <returns>
		/// A Entity Domain Object with the LoadSpan's properties populated.
		/// </returns>
		/// <exception cref="EntryNotFoundException">
		/// if no entry (row) is found in the database
		/// </exception>
		protected ConfigurationItemRelationshipMap Load(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		private ConfigurationItemRelationshipMap Load(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{					
					// load up the entity and return it
					return LoadFromReader(new ConfigurationItemRelationshipMap(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				
				// if we've made it this far than no entry was found for given Identifier, return null
				return null;
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					if (reader != null)
					{
						reader.Close();
					}
					return Load(loadSpan, entityQuery, false);
				}
				throw;
			}
			finally 
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		#endregion
		
		#region LoadCollection(...)
		
		/// <summary>
		/// Loads a collection of entities with their data from the database using the 
		/// supplied <paramref name="loadSpan"/> to determine which properties are loaded (see LoadSpan concerns above).  
		/// <paramref name="entityQuery"/> is utilized to filter or control the subset of data queried. 
		/// </summary>
		/// <returns>
		/// Collection of Configuration Item Relationship Map Entity Domain Objects with the LoadSpan's properties populated. 
		/// </returns>
		protected virtual ConfigurationItemRelationshipMapCollection LoadCollection(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			// Without a query the default timeout of 30 seconds is used. With a query, its
			// SqlTimeout is used.
			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Loads a collection of entities with their data from the database using the 
		/// supplied <paramref name="loadSpan"/> to determine which properties are loaded (see LoadSpan concerns above).  
		/// <paramref name="entityQuery"/> is utilized to filter or control the subset of data queried. 
		/// The <paramref name="commandTimeout"/> is the SQL command timeout specified in seconds.	 
		/// </summary>
		/// <returns>
		/// Collection of Configuration Item Relationship Map Entity Domain Objects with the LoadSpan's properties populated. 
		/// </returns>
		protected virtual ConfigurationItemRelationshipMapCollection LoadCollection(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		private ConfigurationItemRelationshipMapCollection LoadCollection(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			ConfigurationItemRelationshipMapCollection configurationItemRelationshipMapCollection = new ConfigurationItemRelationshipMapCollection();
			
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				// An empty result returns an empty collection, and IsLoading is never set.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are being added, and it is reset once the
					// last row has been read.
					configurationItemRelationshipMapCollection.IsLoading = true;
					ConfigurationItemRelationshipMap configurationItemRelationshipMap = null;
					do
					{
						configurationItemRelationshipMap = new ConfigurationItemRelationshipMap(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						configurationItemRelationshipMapCollection.Add(LoadFromReader(configurationItemRelationshipMap, reader));
					} while (reader.Read());
					configurationItemRelationshipMapCollection.IsLoading = false;
				}
				return configurationItemRelationshipMapCollection;
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					if (reader != null)
					{
						reader.Close();
					}
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				throw;
			}
			finally
			{
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		#endregion
		
		#region GetCollectionCount(...)
		
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			// Without a query the default timeout of 30 seconds is used, and every row in the
			// table is counted.
			return GetCollectionCount(entityQuery, 30);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			// COUNT returns an SQL Server int, so the scalar is unboxed as int.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause, because that clause may refer to the
				// aliases the joins introduce.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			try
			{
				// On a 1205 error the count is run once more with the same SQL. The retry does not
				// rebuild the statement and does not clear the parameters.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				// errors 1205 are SQL deadlock or connection timeout, retry this entire method once if this error occurs
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);		
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}
		
		#endregion
		
		#region GetReader(...)

		protected IDataReader GetReader(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}
		
		protected IDataReader GetReader(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			
			string sql = GetSelectStatement(loadSpan, entityQuery);
			
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}
		
		#endregion
		
		#region LoadFromReader(...)

		protected ConfigurationItemRelationshipMap LoadFromReader(ConfigurationItemRelationshipMap configurationItemRelationshipMap, IDataReader reader)
		{
			ValidateEntity(configurationItemRelationshipMap, "configurationItemRelationshipMap");
			
			// When the load span does not load properties, the entity is returned with only what
			// it already held.
			if (configurationItemRelationshipMap.LoadSpan.LoadProperties)
			{
				configurationItemRelationshipMap.SetLoadingStatus(true);
				
				int foreignKeyTemp = 0;

				#region Load up Relationship with required keys
				
				// This condition must match the one in GetColumnsToSelect. Only columns that pass
				// it are selected, so reading any other column here would fail on the reader.
				// Dirty references are skipped so that values not yet saved are not overwritten by
				// what is stored.
				if (configurationItemRelationshipMap.LoadSpan.Relationship.Load &&
					configurationItemRelationshipMap.LoadSpan.Relationship.State != LoadSpanState.Dirty)
				{												
					foreignKeyTemp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RelationshipIdentifier, 0);
					// A NULL column comes back as the default 0, so both 0 and NULL leave a new,
					// empty ConfigurationItemRelationship. A referenced instance is replaced only
					// when its Identifier differs, so an instance already holding the same key is
					// kept.
					if (foreignKeyTemp > 0)
					{
						// see if we already have a valid instance for entity...
						if (foreignKeyTemp != configurationItemRelationshipMap.Relationship.Identifier)
						{
							// we don't have Relationship...
							configurationItemRelationshipMap.Relationship = new ConfigurationItemRelationship(foreignKeyTemp);
						}
					}
					else
					{
						configurationItemRelationshipMap.Relationship = new ConfigurationItemRelationship();
					}
				}
				
				#endregion
				#region Load up ParentConfigurationItem with required keys
				
				if (configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.Load &&
					configurationItemRelationshipMap.LoadSpan.ParentConfigurationItem.State != LoadSpanState.Dirty)
				{												
					foreignKeyTemp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ParentConfigurationItemIdentifier, 0);
					if (foreignKeyTemp > 0)
					{
						// see if we already have a valid instance for entity...
						if (foreignKeyTemp != configurationItemRelationshipMap.ParentConfigurationItem.Identifier)
						{
							// we don't have ParentConfigurationItem...
							configurationItemRelationshipMap.ParentConfigurationItem = new ConfigurationItem(foreignKeyTemp);
						}
					}
					else
					{
						configurationItemRelationshipMap.ParentConfigurationItem = new ConfigurationItem();
					}
				}
				
				#endregion
				#region Load up ChildConfigurationItem with required keys
				
				if (configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.Load &&
					configurationItemRelationshipMap.LoadSpan.ChildConfigurationItem.State != LoadSpanState.Dirty)
				{												
					foreignKeyTemp = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChildConfigurationItemIdentifier, 0);
					if (foreignKeyTemp > 0)
					{
						// see if we already have a valid instance for entity...
						if (foreignKeyTemp != configurationItemRelationshipMap.ChildConfigurationItem.Identifier)
						{
							// we don't have ChildConfigurationItem...
							configurationItemRelationshipMap.ChildConfigurationItem = new ConfigurationItem(foreignKeyTemp);
						}
					}
					else
					{
						configurationItemRelationshipMap.ChildConfigurationItem = new ConfigurationItem();
					}
				}
				
				#endregion

				configurationItemRelationshipMap.SetLoadingStatus(false);
			}
			
			return configurationItemRelationshipMap;
		}
		
		#endregion
		
		#region GetSelectStatement(...)

		protected string GetSelectStatement(ConfigurationItemRelationshipMapLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sql.Append(columnsToSelect);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// ROW_NUMBER needs an ORDER BY. With no sort expression the key column is used, so
				// paging still numbers every row.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				sql.Append(") as RowNum");
			}
			
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				// Joins are appended before the WHERE clause, because that clause may refer to the
				// aliases the joins introduce.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// ORDER BY is added only when paging is off. When paging is on, the sort expression
			// goes into ROW_NUMBER() OVER(...) instead, because SQL Server rejects ORDER BY inside
			// a derived table that has no TOP.
			if (entityQuery != null && (!string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging))
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the whole query in an outer SELECT and keeps rows by RowNum. The
				// derived table is aliased with the table name, so the same "TABLE.COLUMN" list
				// from GetColumnsToSelect still resolves in the outer SELECT. For example,
				// StartRowIndex 20 and MaximumRows 10 give "RowNum BETWEEN 21 AND 30".
				// StartRowIndex is zero-based, while ROW_NUMBER starts at 1.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		protected string GetColumnsToSelect(ConfigurationItemRelationshipMapLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			
			// The key column is always selected, because callers read it to construct each entity.
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// A reference column is selected only when it is requested and not dirty. This
			// condition must stay in step with LoadFromReader.
			if (loadSpan.Relationship.Load && loadSpan.Relationship.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RelationshipIdentifier);
			}
			if (loadSpan.ParentConfigurationItem.Load && loadSpan.ParentConfigurationItem.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ParentConfigurationItemIdentifier);
			}
			if (loadSpan.ChildConfigurationItem.Load && loadSpan.ChildConfigurationItem.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChildConfigurationItemIdentifier);
			}
			
			return columnsToSelect.ToString();
		}
		
		#endregion
		
		#endregion
	}
}
