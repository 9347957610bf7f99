/*
 * Reads and writes rows of the PURCHASE_NOTIFY_QUEUE table for purchase notification entities. It
 * builds SQL text at runtime and runs it through the shared DataAccessService. The nested
 * DataDefinitionsBase maps property names to columns and join clauses, and EntityQuery takes its
 * methods as callbacks so filters and sort expressions can name properties, including those of the
 * related purchase and the two support representatives. Each entity's load span decides which
 * columns are selected and read back, and which are written: only dirty properties go into INSERT
 * and UPDATE statements, and dirty properties are never selected or overwritten on load. Every
 * statement path retries once when SQL Server reports error 1205, logging a warning first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

using PurchaseNotificationEntity = Fenvolia.cSupport.Entities.PurchaseNotification;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	///	Definition for PurchaseNotificationProviderBase class.
	/// </summary>
	internal abstract class PurchaseNotificationProviderBase : ProviderBase
	{
        /// <summary>
        /// Holds the table and column names, the typed column descriptors used when binding
        /// parameters, and the two callbacks EntityQuery uses to turn property paths into column
        /// references and join clauses.
        /// </summary>
        internal class DataDefinitionsBase
        {
            public const string Table = "PURCHASE_NOTIFY_QUEUE";

			/// <summary>
			/// The first five constants are this table's own scalar columns. The three below hold
			/// the identifiers of the related purchase and of the authoring and initiating support
			/// representatives, and AddJoinsForPropertyName joins them to the ID column of those
			/// tables.
			/// </summary>
			public const string Identifier = "ID";
			public const string DateCreated = "DT_CREATED";
			public const string Message = "MESSAGE";
			public const string PurchaseNumber = "PURCHASE_NUMBER";
			public const string PurchaseEvent = "TYPE";

			public const string PurchaseIdentifier = "ID_PURCHASE";
			public const string AuthorIdentifier = "ID_AUTHOR";
			public const string InitiatingSupportRepIdentifier = "ID_INITIATING_REP";

            /// <summary>
            /// Each descriptor pairs a column with the parameter type
            /// DataAccessService.AddParameter binds it as. PURCHASE_NUMBER is a fixed-length ANSI
            /// column of length 10, and TYPE stores the PurchaseEvent enum as an Int32.
            /// </summary>
            public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
            public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime);
            public static readonly ColumnInfo MessageColumn = new ColumnInfo("MESSAGE", ParameterType.AnsiString);
            public static readonly ColumnInfo PurchaseNumberColumn = new ColumnInfo("PURCHASE_NUMBER", ParameterType.AnsiStringFixedLength, 10);
            public static readonly ColumnInfo PurchaseEventColumn = new ColumnInfo("TYPE", ParameterType.Int32);

			public static readonly ColumnInfo PurchaseIdentifierColumn = new ColumnInfo("ID_PURCHASE", ParameterType.Int32);
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int32);
			public static readonly ColumnInfo InitiatingSupportRepIdentifierColumn = new ColumnInfo("ID_INITIATING_REP", ParameterType.Int32);

            /// <summary>
            /// Rewrites a property name, optionally followed by text such as a sort direction, into
            /// a qualified column reference. With no alias, "DateCreated DESC" becomes
            /// "PURCHASE_NOTIFY_QUEUE.DT_CREATED DESC", and with alias "X" it becomes "X.DT_CREATED
            /// DESC". Dotted paths are delegated to the related table's resolver.
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                if (String.IsNullOrEmpty(tableAlias))
                    tableAlias = Table;

                string ownTableName = tableAlias + ".";

				// Navigation prefixes are tested first. The alias passed on, "<related
				// table>__<foreign key column>", must match the alias AddJoinsForPropertyName
				// gives the joined table, or the resolved column would name a table missing from
				// the FROM clause.
				if (valueContainingPropertyName.StartsWith("Purchase."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", String.Empty);
					return PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", PurchaseProviderBase.DataDefinitionsBase.Table, PurchaseIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, InitiatingSupportRepIdentifier));
				}
                // The name must match exactly or be followed by a space, so "Identifier" and
                // "Identifier ASC" match but "IdentifierX" does not. "PurchaseNumber" never
                // reaches the "Purchase." branch above because that branch needs the dot.
                // String.Replace swaps every occurrence of the name in the value.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                    return valueContainingPropertyName.Replace("Identifier", ownTableName + Identifier);


				if (valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
                    return valueContainingPropertyName.Replace("DateCreated", ownTableName + DateCreated);
				if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
                    return valueContainingPropertyName.Replace("Message", ownTableName + Message);
				if (valueContainingPropertyName.Equals("PurchaseNumber") || valueContainingPropertyName.StartsWith("PurchaseNumber "))
                    return valueContainingPropertyName.Replace("PurchaseNumber", ownTableName + PurchaseNumber);
				if (valueContainingPropertyName.Equals("PurchaseEvent") || valueContainingPropertyName.StartsWith("PurchaseEvent "))
                    return valueContainingPropertyName.Replace("PurchaseEvent", ownTableName + PurchaseEvent);

                // A foreign-key property given without a dotted path, such as plain "Author", ends
                // here as well, since only dotted paths into the related entity are resolved.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds to the caller's list the JOIN clauses that a dotted property path needs, so the
            /// resolved names from ResolvePropertyName have tables to refer to. innerJoin selects
            /// INNER over LEFT OUTER for every join added in this call and in the nested calls it
            /// makes.
            /// </summary>
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
            {
				if (String.IsNullOrEmpty(tableAlias))
					tableAlias = Table;
                
 				if (valueContainingPropertyName.StartsWith("Purchase."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", PurchaseProviderBase.DataDefinitionsBase.Table, PurchaseIdentifier);
					// The alias is compared by substring against every join already in the list,
					// so two properties on the same related entity produce one JOIN, not two
					// clauses that reuse the alias.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", PurchaseProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PurchaseIdentifier, Identifier));
					
					// After the prefix is stripped, the rest of the path goes to the related
					// table's own AddJoinsForPropertyName with the new alias as its table. This
					// lets a path such as "Purchase.X.Y" chain a further join off the purchase
					// join.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Purchase.", String.Empty);
					PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
				if (valueContainingPropertyName.StartsWith("Author."))
                {
                    // Author and InitiatingSupportRep both join the support representative table.
                    // They get different aliases because the foreign-key column name is part of
                    // each alias, so both joins can appear in one query.
                    string joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AuthorIdentifier, Identifier));
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", String.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
                {
                    string joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, InitiatingSupportRepIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, InitiatingSupportRepIdentifier, Identifier));
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", String.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
                }
            }
        }

		#region Get, Fill, Insert and Update/Save methods

		/// <summary>
		/// Get an PurchaseNotification.
		/// </summary>
		/// <param name="identifier">The PurchaseNotification identifier.</param>
		/// <param name="loadSpan">The load span used to control which properties are loaded.</param>
		/// <returns>Loaded PurchaseNotification or null.</returns>
		internal virtual PurchaseNotificationEntity Get(int identifier, PurchaseNotificationLoadSpan loadSpan)
		{
            // Builds a new entity that carries only the identifier and load span, then fills it
            // from the database. When no row has that identifier, the shared Load throws
            // EntryNotFoundException instead of returning.
            ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			PurchaseNotificationEntity purchaseNotification = new PurchaseNotificationEntity(identifier, loadSpan);
			return Load(purchaseNotification);
		}

		/// <summary>
		/// Fills an existing PurchaseNotification object from the Datasource.
		/// </summary>
		/// <param name="purchaseNotification">The PurchaseNotification object to fill.</param>
		internal virtual void Fill(PurchaseNotificationBase purchaseNotification)
		{
            // The object passed in must be a PurchaseNotificationEntity, because LoadFromReader
            // casts it to that type. Properties the load span marks dirty keep their in-memory
            // values.
            Load(purchaseNotification);
 		}

		/// <summary>
		/// Inserts a PurchaseNotification.
		/// </summary>
		/// <param name="purchaseNotification">The <see cref="PurchaseNotificationEntity">PurchaseNotification</see> instance to insert.</param>
		internal virtual void Insert(PurchaseNotificationEntity purchaseNotification)
		{
            // Callers get one automatic retry. The private overload passes false on its retry so a
            // second failure propagates.
            Insert(purchaseNotification, true);
		}

        /// <summary>
        /// Writes a new row and stores the database-generated identity on the entity. The INSERT is
        /// assembled from the dirty properties of the load span, and each value is bound as a named
        /// parameter.
        /// </summary>
        private void Insert(PurchaseNotificationEntity purchaseNotification, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseNotification, "purchaseNotification", false);
            ValidateLoadSpan(purchaseNotification.LoadSpan, "purchaseNotification.LoadSpan");

            Int32 newIdentifier = 0;
            try
            {
                StringBuilder insertStatement = new StringBuilder("INSERT INTO PURCHASE_NOTIFY_QUEUE");

                // When the span is dirty, each dirty property adds a column name to the column
                // list and a matching parameter to the VALUES list. The two lists must be appended
                // in the same order so each column lines up with its value.
                if (purchaseNotification.LoadSpan.IsDirty)
                {
                    insertStatement.Append(" (");
						
					StringBuilder valueStatement = new StringBuilder(" VALUES (");
                    
					if (purchaseNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is written as NULL.
						// LoadFromReader maps NULL back to MinValue, so the value round-trips.
						if (purchaseNotification.DateCreated == DateTime.MinValue)
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, purchaseNotification.DateCreated);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.DateCreated);
						valueStatement.Append("@DateCreated,");
	                }
					if (purchaseNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						if (purchaseNotification.Message == null)
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, purchaseNotification.Message);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						valueStatement.Append("@Message,");
	                }
					if (purchaseNotification.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
					{
						if (purchaseNotification.PurchaseNumber == null)
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseNotification.PurchaseNumber);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseNumber);
						valueStatement.Append("@PurchaseNumber,");
	                }
					if (purchaseNotification.LoadSpan.PurchaseEvent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PurchaseEvent", DataDefinitionsBase.PurchaseEventColumn, (Int32)purchaseNotification.PurchaseEvent);
							
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseEvent);
						valueStatement.Append("@PurchaseEvent,");
	                }
					if (purchaseNotification.LoadSpan.Purchase.State == LoadSpanState.Dirty)
					{
						// A related entity that is null, or new and so not yet saved, is written
						// as a NULL foreign key, because it has no database identifier to store.
						if (purchaseNotification.Purchase == null || purchaseNotification.Purchase.IsNew)
							DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value); 
						else
							DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseNotification.Purchase.Identifier);
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PurchaseIdentifier);
						valueStatement.Append("@PurchaseIdentifier,");
	                }
					if (purchaseNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (purchaseNotification.Author == null || purchaseNotification.Author.IsNew)
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value); 
						else
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, purchaseNotification.Author.Identifier);
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						valueStatement.Append("@AuthorIdentifier,");
	                }
					if (purchaseNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
					{
						if (purchaseNotification.InitiatingSupportRep == null || purchaseNotification.InitiatingSupportRep.IsNew)
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value); 
						else
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, purchaseNotification.InitiatingSupportRep.Identifier);
	
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.InitiatingSupportRepIdentifier);
						valueStatement.Append("@InitiatingSupportRepIdentifier,");
	                }

				    // Strips the trailing comma from both lists before closing them. With only
				    // Message and PurchaseEvent dirty, the result is "INSERT INTO
				    // PURCHASE_NOTIFY_QUEUE ([MESSAGE],[TYPE]) VALUES (@Message,@PurchaseEvent)".
				    insertStatement.Remove(insertStatement.Length - 1, 1);
                    valueStatement.Remove(valueStatement.Length - 1, 1);
                    valueStatement.Append(")");
                    insertStatement.Append(")");
                    insertStatement.Append(valueStatement.ToString());
                }
                else
                {
                    // With nothing dirty, the row is inserted with every column at its database
                    // default.
                    insertStatement.Append(" DEFAULT VALUES");
                }

                // The identity is returned through an output parameter set in the same batch.
                // SCOPE_IDENTITY gives the identity made in this scope, so identities from
                // triggers are not picked up.
                DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

                DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
                DataAccessService.GetParameterValue("@identifier", out newIdentifier);

            }
            catch (SqlException ex)
            {
                // SQL Server error number 1205 marks the deadlock victim. Only that number is
                // retried, and only while reTryOnSqlException is true, so there is at most one
                // retry. All other SQL errors are rethrown unchanged.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters(); // Must clear out old parameters since names can not be reused.
                    Insert(purchaseNotification, false);
                    // The return is needed: in this frame newIdentifier is still 0. Without it,
                    // the SetIdentifier call below would overwrite the identifier the retried call
                    // has just stored.
                    return;
                }
                else
                {
                    throw;
                }
            }
            finally
            {
                // Runs on success, failure and retry alike, so parameters never leak into the next
                // statement run through DataAccessService.
                DataAccessService.ClearParameters();
            }
            // Runs only after a successful execute, since rethrown exceptions skip it.
            purchaseNotification.SetIdentifier(newIdentifier);
        }

		/// <summary>
		/// Updates a PurchaseNotification.
		/// </summary>
		/// <param name="purchaseNotification">The (modified) purchaseNotification.</param>
		internal virtual void Update(PurchaseNotificationEntity purchaseNotification)
		{
            // Uses the same one-retry pattern as Insert.
            Update(purchaseNotification, true);
		}

        /// <summary>
        /// Writes only the dirty properties of an existing row, matched by its identifier.
        /// </summary>
        private void Update(PurchaseNotificationEntity purchaseNotification, bool reTryOnSqlException)
        {
            ValidateEntity(purchaseNotification, "purchaseNotification");
            ValidateLoadSpan(purchaseNotification.LoadSpan, "purchaseNotification.LoadSpan");

            // Returns early when no mapped column is dirty, so no UPDATE is sent that would have
            // an empty SET list.
            if (!((PurchaseNotificationLoadSpanBase)purchaseNotification.LoadSpan).IsBaseDirty)
				return;

            StringBuilder updateStatement = new StringBuilder("UPDATE PURCHASE_NOTIFY_QUEUE SET ");
			try
			{
				if (purchaseNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
				{
					if (purchaseNotification.DateCreated == DateTime.MinValue)
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, purchaseNotification.DateCreated);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateCreated, " = @DateCreated,");
				}
				if (purchaseNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, purchaseNotification.Message);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}
				if (purchaseNotification.LoadSpan.PurchaseNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PurchaseNumber", DataDefinitionsBase.PurchaseNumberColumn, purchaseNotification.PurchaseNumber);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseNumber, " = @PurchaseNumber,");
				}
				if (purchaseNotification.LoadSpan.PurchaseEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PurchaseEvent", DataDefinitionsBase.PurchaseEventColumn, (Int32)purchaseNotification.PurchaseEvent);
						
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseEvent, " = @PurchaseEvent,");
				}
				if (purchaseNotification.LoadSpan.Purchase.State == LoadSpanState.Dirty)
				{
					// A related entity that has not been saved is written as a NULL foreign key.
					// Otherwise its identifier is stored.
					if (purchaseNotification.Purchase.IsNew)
						DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, DBNull.Value); 
					else
						DataAccessService.AddParameter("@PurchaseIdentifier", DataDefinitionsBase.PurchaseIdentifierColumn, purchaseNotification.Purchase.Identifier);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PurchaseIdentifier, " = @PurchaseIdentifier,");
				}
				if (purchaseNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if (purchaseNotification.Author.IsNew)
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value); 
					else
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, purchaseNotification.Author.Identifier);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}
				if (purchaseNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
				{
					if (purchaseNotification.InitiatingSupportRep.IsNew)
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value); 
					else
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, purchaseNotification.InitiatingSupportRep.Identifier);
					
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitiatingSupportRepIdentifier, " = @InitiatingSupportRepIdentifier,");
				}
						
                updateStatement.Remove(updateStatement.Length - 1, 1); // Remove trailing comma
                // The row is matched on the entity's identifier, bound as @identifier after the
                // SET parameters.
                updateStatement.Append(" WHERE ID = @identifier");

                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseNotification.Identifier);

                DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
            }
            catch (SqlException ex)
            {
                // Same rule as Insert: error 1205 gets one retry with a fresh parameter set, and
                // anything else is rethrown.
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    DataAccessService.ClearParameters(); // Must clear out old parameters since names can not be reused.
                    Update(purchaseNotification, false);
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

		#region Private Methods

		#region Load

		protected PurchaseNotificationEntity Load(PurchaseNotificationBase purchaseNotification)
		{
			ValidateEntity(purchaseNotification, "purchaseNotification");

			EntityQuery entityQuery = new EntityQuery();
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
                // Only this method clears @identifier, in its finally block. The parameter
                // therefore stays bound if the inner Load retries after a deadlock, and the
                // retried SELECT still finds it.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchaseNotification.Identifier);
				return Load(purchaseNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		} 

		protected PurchaseNotificationEntity Load(PurchaseNotificationBase purchaseNotification, EntityQuery entityQuery)
		{
            return Load(purchaseNotification, entityQuery, true);
		}

		/// <summary>
		/// Reads the first row the query returns into the given entity. An empty result is an error
		/// here, unlike the load-span overload below, which returns null.
		/// </summary>
		private PurchaseNotificationEntity Load(PurchaseNotificationBase purchaseNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(purchaseNotification, "purchaseNotification");

			IDataReader reader = null;
			try
			{
                reader = GetReader(purchaseNotification.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
					return LoadFromReader((PurchaseNotificationEntity)purchaseNotification, reader);
				else
				{
					// The identifier is attached as additional information so the exception shows
					// which row was missing.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", purchaseNotification.Identifier.ToString());			
					throw ex;
				}
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    // The reader is closed before the retry opens a new one.
                    if (reader != null)
                        reader.Close();
                    return Load(purchaseNotification, entityQuery, false);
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

		#region LoadCollection
		/// <summary>
		/// Builds a new entity from the first row the query returns, or returns null when no row
		/// matches. Any further rows are ignored.
		/// </summary>
		protected PurchaseNotificationEntity Load(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
            return Load(loadSpan, entityQuery, true);
        }

        private PurchaseNotificationEntity Load(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
                reader = GetReader(loadSpan, entityQuery);
				// The entity is built from the row's ID column with the given load span, so
				// GetColumnsToSelect's unconditional ID column is what makes this work.
				if (reader != null && reader.Read())
					return LoadFromReader(new PurchaseNotificationEntity(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				else
					return null;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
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

		/// <summary>
		/// Takes the command timeout from the query, or uses 30 when there is no query.
		/// </summary>
		protected virtual PurchaseNotificationCollection LoadCollection(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		protected virtual PurchaseNotificationCollection LoadCollection(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Turns every row into a new entity that shares the given load span. When no row matches,
        /// an empty collection is returned, not null.
        /// </summary>
        private PurchaseNotificationCollection LoadCollection(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			PurchaseNotificationCollection collection = new PurchaseNotificationCollection();
			try
			{
                reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while the rows are being added, and is reset after
					// the last row.
					collection.IsLoading = true;
					PurchaseNotificationEntity purchaseNotification = null;
					do
					{
						purchaseNotification = new PurchaseNotificationEntity(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collection.Add(LoadFromReader(purchaseNotification, reader));
					}
					while (reader.Read());
					collection.IsLoading = false;
				}
				// Return is inside the try block, so the finally below still closes the reader.
				return collection;
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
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

		#region GetCollectionCount

		/// <summary>
		/// Uses the query's SqlTimeout as the command timeout, or 30 when there is no query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// Counts IDs with the same joins and WHERE clause a collection load would use, but
			// without paging or ordering. So the count matches the total rows before any page is
			// taken.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

            try
            {
                // ExecuteScalar returns the COUNT as an object, which is unboxed to Int32 here.
                return (Int32)DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
            }
            catch (SqlException ex)
            {
                if (reTryOnSqlException && ex.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)), LogEntryLevel.Warning);
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }
                else
                {
                    throw;
                }
            }
		}

		#endregion

		#endregion

		#region Public (Internal) Methods

		#region GetReader
		/// <summary>
		/// This overload always uses a timeout of 30, so single-entity loads through it do not take
		/// entityQuery.SqlTimeout.
		/// </summary>
		protected IDataReader GetReader(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The open reader is passed back to the caller, who must close it. Each Load and
			// LoadCollection method does so in a finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}
		#endregion

		#region LoadFromReader

		/// <summary>
		/// Copies the current reader row into the entity for each property the load span wants
		/// loaded, and returns the same instance. When LoadProperties is false, the entity is
		/// returned with only its identifier.
		/// </summary>
		protected PurchaseNotificationEntity LoadFromReader(PurchaseNotificationEntity purchaseNotification, IDataReader reader)
		{
			ValidateEntity(purchaseNotification, "purchaseNotification");

			if (purchaseNotification.LoadSpan.LoadProperties)
			{
				Int32 foreignKeyValue = 0;
                // SetLoadingStatus brackets the property assignments and is set back to false
                // after the last one.
                purchaseNotification.SetLoadingStatus(true);

				// Dirty properties are skipped, so unsaved in-memory changes survive a reload.
				// GetColumnsToSelect leaves out the same columns, so any column read here is in
				// the result set. A NULL column becomes the default given, such as
				// DateTime.MinValue or String.Empty.
				if (purchaseNotification.LoadSpan.DateCreated.Load && purchaseNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
					purchaseNotification.DateCreated = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateCreated, DateTime.MinValue);
				if (purchaseNotification.LoadSpan.Message.Load && purchaseNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
					purchaseNotification.Message = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Message, String.Empty);
				if (purchaseNotification.LoadSpan.PurchaseNumber.Load && purchaseNotification.LoadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
					purchaseNotification.PurchaseNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseNumber, String.Empty);
				if (purchaseNotification.LoadSpan.PurchaseEvent.Load && purchaseNotification.LoadSpan.PurchaseEvent.State != LoadSpanState.Dirty)
					purchaseNotification.PurchaseEvent = (PurchaseNotificationEvent)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseEvent, 0);
				if (purchaseNotification.LoadSpan.Purchase.Load && purchaseNotification.LoadSpan.Purchase.State != LoadSpanState.Dirty)
				{
					// A NULL foreign key reads as 0. Any value of 0 or less replaces the related
					// entity with a new, unsaved instance, which Insert and Update write back as
					// NULL.
					foreignKeyValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PurchaseIdentifier, 0);
					
					if (foreignKeyValue > 0)
					{
						// When the stored key equals the current related entity's identifier, that
						// object is kept, so data already loaded into it is not thrown away.
						// Otherwise it is replaced with a new instance that carries only the key.
						if (foreignKeyValue != purchaseNotification.Purchase.Identifier)
							purchaseNotification.Purchase = new Purchase(foreignKeyValue);
					}
					else
						purchaseNotification.Purchase = new Purchase();
				}
				if (purchaseNotification.LoadSpan.Author.Load && purchaseNotification.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					foreignKeyValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);
					
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != purchaseNotification.Author.Identifier)
							purchaseNotification.Author = new SupportRepresentative(foreignKeyValue);
					}
					else
						purchaseNotification.Author = new SupportRepresentative();
				}
				if (purchaseNotification.LoadSpan.InitiatingSupportRep.Load && purchaseNotification.LoadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
				{
					foreignKeyValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitiatingSupportRepIdentifier, 0);
					
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != purchaseNotification.InitiatingSupportRep.Identifier)
							purchaseNotification.InitiatingSupportRep = new SupportRepresentative(foreignKeyValue);
					}
					else
						purchaseNotification.InitiatingSupportRep = new SupportRepresentative();
				}

                purchaseNotification.SetLoadingStatus(false);
			}
			return purchaseNotification;
		}
		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Builds the SELECT for the load span's columns, adding EntityQuery's joins, WHERE clause,
		/// sort and paging when a query is given. A null query selects every row of the table,
		/// unordered.
		/// </summary>
		protected string GetSelectStatement(PurchaseNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");
			
			string statementColumns = GetColumnsToSelect(loadSpan);		
			selectStatement.Append(statementColumns);
			
            if (entityQuery != null && entityQuery.EnablePaging)
			{
                // When paging, the sort goes into ROW_NUMBER instead of an ORDER BY. With no sort
                // expression, rows are numbered by ID so the pages stay stable.
                selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
                selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// This ORDER BY is added only when not paging. The paged query is ordered by RowNum in
			// the outer SELECT instead.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));


			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the inner query in a derived table aliased with the table's own name, so
				// the qualified column list selects the same columns again. With StartRowIndex 20
				// and MaximumRows 10, the filter is "RowNum BETWEEN 21 AND 30", that is the 21st
				// to 30th rows.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", statementColumns));
                selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", 
					DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}
		#endregion

		#region GetColumnsToSelect
		/// <summary>
		/// Always selects the ID column first, then each column the load span wants loaded and has
		/// not marked dirty. With only Message wanted, the result is "PURCHASE_NOTIFY_QUEUE.ID,
		/// PURCHASE_NOTIFY_QUEUE.[MESSAGE]".
		/// </summary>
		protected string GetColumnsToSelect(PurchaseNotificationLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();
			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
            // These conditions must stay the same as those in LoadFromReader. If a column is read
            // there but not selected here, the reader lookup would ask for a column that is not in
            // the result set.
            if (loadSpan.DateCreated.Load && loadSpan.DateCreated.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateCreated);
			if (loadSpan.Message.Load && loadSpan.Message.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			if (loadSpan.PurchaseNumber.Load && loadSpan.PurchaseNumber.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseNumber);
			if (loadSpan.PurchaseEvent.Load && loadSpan.PurchaseEvent.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseEvent);
			if (loadSpan.Purchase.Load && loadSpan.Purchase.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PurchaseIdentifier);
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			if (loadSpan.InitiatingSupportRep.Load && loadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitiatingSupportRepIdentifier);

			return columnsToSelect.ToString();
		}

		#endregion
		
		#endregion

		#endregion
	}
}
