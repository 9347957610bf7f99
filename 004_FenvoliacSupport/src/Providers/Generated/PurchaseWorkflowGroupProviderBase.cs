/*
 * Reads and writes rows of PURCHASE_WORKFLOW_GROUP_RELATIONSHIP, which links a workflow group GUID
 * to a purchase identifier, by building SQL text and running it through the inherited
 * DataAccessService. Each public-facing Insert, Update, Load, LoadCollection and
 * GetCollectionCount delegates to a private overload that takes a retry flag. On SQL Server error
 * 1205 (deadlock victim) that overload logs a warning and calls itself once more with the flag
 * off. Parameters pile up on DataAccessService between AddParameter and Execute, so the write and
 * by-identifier load paths clear them in finally blocks. Reads go GetSelectStatement, then
 * GetReader, then LoadFromReader, with the load span choosing which columns are selected and
 * copied, and DataDefinitionsBase turning property names into qualified columns and joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Data.SqlClient;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.Collections;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provider base for a <see cref="PurchaseWorkflowGroup"/>.
	/// </summary>
	internal abstract class PurchaseWorkflowGroupProviderBase : ProviderBase
	{
        #region Protected Inner Class: DataDefinitionsBase
        
        /// <summary>
        /// Maps entity property names to this table's columns and supplies the name-resolving and
        /// join-building callbacks that EntityQuery uses when it writes WHERE, ORDER BY and JOIN
        /// text.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "PURCHASE_WORKFLOW_GROUP_RELATIONSHIP";
            public const string Identifier = "ID";
            public const string WorkflowGroupGuid = "WORKFLOW_GROUP_GUID";
            public const string PurchaseIdentifier = "ID_PURCHASE";

            public static readonly ColumnInfo IdentifierColumn = new
ColumnInfo("ID", ParameterType.Int32);

            /// <summary>
            /// The size 16 is the byte length of a GUID.
            /// </summary>
            public static readonly ColumnInfo WorkflowGroupGuidColumn = new
ColumnInfo("WORKFLOW_GROUP_GUID", ParameterType.Guid, 16);

            public static readonly ColumnInfo PurchaseIdentifierColumn = new
ColumnInfo("ID_PURCHASE", ParameterType.Int32);

            /// <summary>
            /// Rewrites a property reference from a sort or filter term into a qualified column,
            /// keeping any text after a space. For example, "Identifier DESC" with no alias becomes
            /// "PURCHASE_WORKFLOW_GROUP_RELATIONSHIP.ID DESC". Names matching none of the branches
            /// throw NotSupportedException.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A null or empty alias falls back to the table name, so the column is always
                // qualified.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                string resolvedPropertyName = tableAlias + ".";

                // Paths into the related purchase lose their "Purchase." prefix and are resolved
                // by the purchase provider against the alias "PURCHASES__ID_PURCHASE".
                // AddJoinsForPropertyName gives the joined table this same alias.
                if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", String.Empty);
                    return PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "PURCHASES", PurchaseIdentifier));
                }
                else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // The exact-name-or-trailing-space test keeps names that merely begin with
                    // "Identifier" out of this branch.
                    return valueContainingPropertyName.Replace("Identifier", resolvedPropertyName + Identifier);
                }
                else if (valueContainingPropertyName.Equals("WorkflowGroupGuid") || valueContainingPropertyName.StartsWith("WorkflowGroupGuid "))
                {
                    return valueContainingPropertyName.Replace("WorkflowGroupGuid", resolvedPropertyName + WorkflowGroupGuid);
                }
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds the JOIN needed for a "Purchase." path and then recurses into the purchase
            /// provider for deeper paths. Other names add nothing. For example, no alias and
            /// innerJoin false give " LEFT OUTER JOIN PURCHASES AS PURCHASES__ID_PURCHASE ON
            /// PURCHASE_WORKFLOW_GROUP_RELATIONSHIP.ID_PURCHASE = PURCHASES__ID_PURCHASE.ID".
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
                string joinTableAlias;

                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    joinTableAlias = String.Format("{0}__{1}", "PURCHASES", PurchaseIdentifier);
                    // A join is added only when no existing entry mentions the alias, so several
                    // "Purchase." properties share one join.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASES", joinTableAlias, tableAlias, PurchaseIdentifier, Identifier));
                    }
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", String.Empty);
                    // The joined alias becomes the parent alias, so deeper joins hang off the
                    // purchases table.
                    PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }
        #endregion

        #region Protected/Internal Methods: Gets

        /// <summary>
        /// Builds an entity carrying the identifier and load span and fills it from the database.
        /// Load throws EntryNotFoundException when no row has that identifier.
        /// </summary>
        internal virtual PurchaseWorkflowGroup Get(int identifier, PurchaseWorkflowGroupLoadSpan loadSpan)
		{
            ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PurchaseWorkflowGroup purchaseWorkflowGroup = new PurchaseWorkflowGroup(identifier, loadSpan);

			return this.Load(purchaseWorkflowGroup);
		}

        /// <summary>
        /// Reloads an existing entity in place, using its own identifier and load span.
        /// </summary>
        internal virtual void Fill(PurchaseWorkflowGroupBase purchaseWorkflowGroup)
        {
            this.Load(purchaseWorkflowGroup);
        }

        #endregion

        #region Protected/Internal Methods: Inserts

        internal virtual void Insert(PurchaseWorkflowGroup purchaseWorkflowGroup)
        {
            Insert(purchaseWorkflowGroup, true);
        }

        private void Insert(PurchaseWorkflowGroup purchaseWorkflowGroup, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup", false);
            this.ValidateLoadSpan(purchaseWorkflowGroup.LoadSpan, "purchaseWorkflowGroup.LoadSpan");
            
            int identifier = 0;
            try
            {
                StringBuilder insert = new StringBuilder("INSERT INTO PURCHASE_WORKFLOW_GROUP_RELATIONSHIP");
                if (purchaseWorkflowGroup.LoadSpan.IsDirty)
                {
                    insert.Append(" (");
                    StringBuilder values = new StringBuilder(" VALUES (");
                    if (purchaseWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
                    {
                        // Guid.Empty is written as NULL rather than as a GUID value.
                        if (purchaseWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, purchaseWorkflowGroup.WorkflowGroupGuid);
                        }
                        insert.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowGroupGuid);
                        values.Append("@WorkflowGroupGuid,");
                    }
                    if (purchaseWorkflowGroup.LoadSpan.Purchase.State == LoadSpanState.Dirty)
                    {
                        // A missing purchase, or one not yet saved, has no usable identifier, so
                        // the foreign key is written as NULL.
                        if (purchaseWorkflowGroup.Purchase == null || purchaseWorkflowGroup.Purchase.IsNew)
                        {
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseWorkflowGroup.Purchase.Identifier);
                        }
                        insert.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseIdentifier);
                        values.Append("@PurchaseIdentifier,");
                    }

                    // Every column and value was appended with a trailing comma; removing the last
                    // one closes both lists.
                    insert.Remove(insert.Length - 1, 1);
                    values.Remove(values.Length - 1, 1);

                    values.Append(")");
                    insert.Append(")");
                    insert.Append(values.ToString());
                }
                else
                {
                    // With no dirty fields, the row is created from column defaults only.
                    insert.Append(" DEFAULT VALUES");
                }

                // The output parameter receives the identity made by this INSERT. SCOPE_IDENTITY
                // keeps identities created by triggers out of it.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insert.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, insert.ToString());
                DataAccessService.GetParameterValue("@identifier", out identifier);
            }
            catch (SqlException sqlException)
            {
                // 1205 is the SQL Server deadlock-victim error. Parameters are cleared so the
                // second attempt can add them again, and that attempt passes false, so a second
                // failure is rethrown.
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    Insert(purchaseWorkflowGroup, false);
                    // The nested call has already set the identifier, so this attempt returns
                    // before its own SetIdentifier.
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
            purchaseWorkflowGroup.SetIdentifier(identifier);
        }

        #endregion

        #region Protected/Internal Methods: Updates

        internal virtual void Update(PurchaseWorkflowGroup purchaseWorkflowGroup)
        {
            Update(purchaseWorkflowGroup, true);
        }

        private void Update(PurchaseWorkflowGroup purchaseWorkflowGroup, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");
            this.ValidateLoadSpan(purchaseWorkflowGroup.LoadSpan, "purchaseWorkflowGroup.LoadSpan");

            // When the load span reports no base changes, the method returns before any parameter
            // is added or any SQL is sent.
            if (((Entities.LoadSpans.Generated.PurchaseWorkflowGroupLoadSpanBase)purchaseWorkflowGroup.LoadSpan).IsBaseDirty == false)
            {
                return;
            }

            StringBuilder update = new StringBuilder("UPDATE PURCHASE_WORKFLOW_GROUP_RELATIONSHIP SET ");

            try
            {
                if (purchaseWorkflowGroup.LoadSpan.WorkflowGroupGuid.State == LoadSpanState.Dirty)
                {
                    if (purchaseWorkflowGroup.WorkflowGroupGuid == Guid.Empty)
                    {
                        DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@WorkflowGroupGuid", DataDefinitionsBase.WorkflowGroupGuidColumn, purchaseWorkflowGroup.WorkflowGroupGuid);
                    }
                    update.AppendFormat("[{0}]{1}", DataDefinitionsBase.WorkflowGroupGuid, " = @WorkflowGroupGuid,");
                }
                if (purchaseWorkflowGroup.LoadSpan.Purchase.State == LoadSpanState.Dirty)
                {
                    if (purchaseWorkflowGroup.Purchase.IsNew)
                    {
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value);
                    }
                    else
                    {
                        DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseWorkflowGroup.Purchase.Identifier);
                    }
                    update.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseIdentifier, " = @PurchaseIdentifier,");
                }

                // Drops the trailing comma left by the last SET assignment.
                update.Remove(update.Length - 1, 1);
                update.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseWorkflowGroup.Identifier);
                DataAccessService.Execute(CommandType.Text, update.ToString());
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
                    DataAccessService.ClearParameters();
                    // The second attempt passes false, so a repeated deadlock propagates.
                    Update(purchaseWorkflowGroup, false);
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

        #region Protected Methods

        protected PurchaseWorkflowGroup Load(PurchaseWorkflowGroupBase purchaseWorkflowGroup)
		{
			this.ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");
			
            EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier",
DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseWorkflowGroup.Identifier);
                return Load(purchaseWorkflowGroup, entityQuery);
            }
            finally
            {
                DataAccessService.ClearParameters();
            }
		}
		
		protected PurchaseWorkflowGroup Load(PurchaseWorkflowGroupBase purchaseWorkflowGroup, EntityQuery entityQuery)
		{
            return Load(purchaseWorkflowGroup, entityQuery, true);
        }

        /// <summary>
        /// Loads the first row matching the query into the given entity. Unlike the load-span
        /// overload, it throws EntryNotFoundException instead of returning null when nothing
        /// matches.
        /// </summary>
        private PurchaseWorkflowGroup Load(PurchaseWorkflowGroupBase purchaseWorkflowGroup, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");
			
            IDataReader reader = null;

            try
            {
                reader = GetReader(purchaseWorkflowGroup.LoadSpan, entityQuery);

				if (reader != null)
                {
                    if (reader.Read())
                    {
                        // The cast requires the passed base instance to be a
                        // PurchaseWorkflowGroup.
                        return LoadFromReader((PurchaseWorkflowGroup)purchaseWorkflowGroup, reader);
                    }
                }
				throw new EntryNotFoundException("No entry was found for the supplied Identifier.")
                {
                    AdditionalInformation = { { "Identifier", purchaseWorkflowGroup.Identifier.ToString() } }
                };
			}
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
                    // The current reader is closed before the retry opens a new one.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    return Load(purchaseWorkflowGroup, entityQuery, false);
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

		protected PurchaseWorkflowGroup Load(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Creates a new entity from the first matching row, taking its identifier from the ID
        /// column (0 when missing). Returns null when no row matches.
        /// </summary>
        private PurchaseWorkflowGroup Load(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

				if (reader != null)
                {
                    if (reader.Read())
                    {
                        return LoadFromReader(new PurchaseWorkflowGroup(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                    }
                }
                return null;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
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
        /// A null query gets a 30-second command timeout; otherwise the query's own SqlTimeout is
        /// used.
        /// </summary>
        protected virtual PurchaseWorkflowGroupCollection LoadCollection(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
        {
            return LoadCollection(loadSpan, entityQuery, entityQuery == null ? 30 : entityQuery.SqlTimeout);
        }
            
        protected virtual PurchaseWorkflowGroupCollection LoadCollection(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads every row into a new collection. An empty result gives an empty collection, not
        /// null.
        /// </summary>
        private PurchaseWorkflowGroupCollection LoadCollection(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            this.ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            PurchaseWorkflowGroupCollection purchaseWorkflowGroupCollection = new PurchaseWorkflowGroupCollection();

            try
            {
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading stays true while rows are added and is reset only after the last
                    // row.
                    purchaseWorkflowGroupCollection.IsLoading = true;

                    PurchaseWorkflowGroup purchaseWorkflowGroup = null;

                    // The first Read already happened in the if, so a do-while handles that row
                    // before reading again.
                    do
                    {
                        purchaseWorkflowGroup = new PurchaseWorkflowGroup(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        purchaseWorkflowGroupCollection.Add(LoadFromReader(purchaseWorkflowGroup, reader));
                    }
                    while (reader.Read());

                    purchaseWorkflowGroupCollection.IsLoading = false;
                }

                return purchaseWorkflowGroupCollection;
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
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

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
            // As with LoadCollection, a null query gets a 30-second timeout.
            return GetCollectionCount(entityQuery, entityQuery == null ? 30 : entityQuery.SqlTimeout);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Counts IDs using the same joins and WHERE clause as a select, with no sorting or paging.
        /// With no query it is "SELECT COUNT(PURCHASE_WORKFLOW_GROUP_RELATIONSHIP.ID) FROM
        /// PURCHASE_WORKFLOW_GROUP_RELATIONSHIP".
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
			StringBuilder sql = new StringBuilder();

            sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
                sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
						
			try
			{
                // SQL COUNT returns an int, so the boxed scalar unboxes directly to int.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
            }
            catch (SqlException sqlException)
            {
                if (reTryOnSqlException && sqlException.Number == 1205) // Deadlock or Connection Number
                {
                    LoggingManagement.LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LoggingManagement.LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
		}

		/// <summary>
		/// Uses a fixed 30-second timeout, whatever the query's SqlTimeout is.
		/// </summary>
		protected IDataReader GetReader(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{
            return GetReader(loadSpan, entityQuery, 30);
        }

        protected IDataReader GetReader(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
            string sql = this.GetSelectStatement(loadSpan, entityQuery);
			
			// The reader comes back open; the Load and LoadCollection callers close it in their
			// finally blocks.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			return reader;
		}
		/// <summary>
		/// Copies the selected columns into the entity while its loading status is set. Fields that
		/// were not requested, or that are Dirty, are skipped, so unsaved changes survive a reload.
		/// These conditions must match GetColumnsToSelect, or a column would be read that the
		/// SELECT did not return.
		/// </summary>
		protected PurchaseWorkflowGroup LoadFromReader(PurchaseWorkflowGroup purchaseWorkflowGroup, IDataReader reader)
		{
			this.ValidateEntity(purchaseWorkflowGroup, "purchaseWorkflowGroup");
			
			if (purchaseWorkflowGroup.LoadSpan.LoadProperties)
			{
				purchaseWorkflowGroup.SetLoadingStatus(true);
				
				if(purchaseWorkflowGroup.LoadSpan.WorkflowGroupGuid.Load && purchaseWorkflowGroup.LoadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
                {
                    purchaseWorkflowGroup.WorkflowGroupGuid = DataAccessHelper.GetValueFromReader(reader, "WORKFLOW_GROUP_GUID", Guid.Empty);
                }
				if (purchaseWorkflowGroup.LoadSpan.Purchase.Load && purchaseWorkflowGroup.LoadSpan.Purchase.State != LoadSpanState.Dirty)
				{
					// A NULL or missing column reads as 0.
					int purchaseIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_PURCHASE", 0);
						
					if (purchaseIdentifier > 0)
					{
						// An existing Purchase with the same identifier is kept, so its loaded
						// state is not replaced.
						if (purchaseIdentifier != purchaseWorkflowGroup.Purchase.Identifier)
						{								
							purchaseWorkflowGroup.Purchase = new Purchase(purchaseIdentifier);
						}
					}
					else
                    {
                        // A non-positive identifier leaves the entity with an empty, unsaved
                        // Purchase.
                        purchaseWorkflowGroup.Purchase = new Purchase();
                    }
				}
				
				purchaseWorkflowGroup.SetLoadingStatus(false);
			}
			return purchaseWorkflowGroup;
		}
		
		/// <summary>
		/// Builds the SELECT from the load span's columns plus the query's joins, WHERE clause,
		/// sort and paging.
		/// </summary>
		protected string GetSelectStatement(PurchaseWorkflowGroupLoadSpan loadSpan, EntityQuery entityQuery)
		{			
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
            StringBuilder sql = new StringBuilder("SELECT ");
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			
			sql.Append(columnsToSelect);
			
		    // With paging, rows are numbered by ROW_NUMBER in the sort expression's order, or by
		    // ID when there is none.
		    if (entityQuery != null && entityQuery.EnablePaging)
			{
                sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
                    sql.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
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
                sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
                sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			// ORDER BY is added only without paging. With paging, the order comes from ROW_NUMBER
			// and the outer ORDER BY RowNum.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
                sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The inner query is wrapped and aliased with the table name, so the
				// table-qualified names in columnsToSelect still resolve. StartRowIndex is
				// zero-based: with StartRowIndex 20 and MaximumRows 10 the filter is BETWEEN 21
				// AND 30.
				sql.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
                sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }
			
			return sql.ToString();
		}

        /// <summary>
        /// ID always comes first, and other columns are added under the same conditions
        /// LoadFromReader checks. With only the GUID requested and clean, the result is
        /// "PURCHASE_WORKFLOW_GROUP_RELATIONSHIP.ID,
        /// PURCHASE_WORKFLOW_GROUP_RELATIONSHIP.[WORKFLOW_GROUP_GUID]".
        /// </summary>
        protected string GetColumnsToSelect(PurchaseWorkflowGroupLoadSpan loadSpan)
		{
			StringBuilder sql = new StringBuilder();
			
            sql.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if(loadSpan.WorkflowGroupGuid.Load && loadSpan.WorkflowGroupGuid.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowGroupGuid);
            }
			if (loadSpan.Purchase.Load && loadSpan.Purchase.State != LoadSpanState.Dirty)
            {
                sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseIdentifier);
            }
			
			return sql.ToString();
		}
        #endregion
	}
}
