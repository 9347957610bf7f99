#region Namespaces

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
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// The base class for <see cref="KnowledgeEntryAuditHistoryProvider"/> providing all data persistence mechanisms and rules as
  /// specified in <see cref="KnowledgeEntryAuditHistory"/>.
	/// </summary>
	internal abstract class KnowledgeEntryAuditHistoryProviderBase : ProviderBase
	{
		#region Class DataDefinitionsBase

		/// <summary>
		/// A data definitions class that represents details of the data store definition.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Properties

			/// <summary>
			/// The name of the underlaying table in the data store.
			/// </summary>
			public const string Table = "KBASE_AUDIT_HISTORY";

			#endregion

			#region Column Definitions

			/// <summary>
			/// Gets the column info object representing the Identifier column.
			/// </summary>
			public static readonly ColumnInfo @IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// Gets the column info object representing the CreatedDate column.
			/// </summary>
			public static readonly ColumnInfo @CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// Gets the column info object representing the Entry column.
			/// </summary>
			public static readonly ColumnInfo @EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);

			#endregion

			#region Foreign Key Column Definitions

			/// <summary>
			/// Gets the column info object representing the OwnerIdentifier foreign key column.
			/// </summary>
			public static readonly ColumnInfo @OwnerIdentifierColumn = new ColumnInfo("ID_OWNER", ParameterType.Int32);

			/// <summary>
			/// Gets the column info object representing the KnowledgeEntryIdentifier foreign key column.
			/// </summary>
			public static readonly ColumnInfo @KnowledgeEntryIdentifierColumn = new ColumnInfo("ID_KBASE", ParameterType.Int32);

			#endregion

			#region Reference Properties

			/// <summary>
			/// The name of the primary identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// The entry created date.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// The entry message.
			/// </summary>
			public const string Entry = "ENTRY";

			/// <summary>
			/// The support representative owner.
			/// </summary>
			public const string OwnerIdentifier = "ID_OWNER";

			/// <summary>
			/// The knowledge entry.
			/// </summary>
			public const string KnowledgeEntryIdentifier = "ID_KBASE";

			#endregion

			#region Methods

			/// <summary>
			/// Resovles the arbitrary property name normally found in a WHERE clause to a fully qualified database column.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// The arbitary property name as a string value that will get resolved.
			/// </param>
			/// <param name="tableAlias">
			/// The table alias to be used as a prefix to the resolved property name.
			/// </param>
			/// <returns>
			/// The resolved database column that corresponds to the supplied <i>propertyName</i>.
			/// </returns>
			/// <example>
			/// <code>
			/// <![CDATA[
			/// string resolvedPropertyName = ResolvePropertyName("Identifier < @identifier");
			/// ]]>
			/// </code>
			/// </example>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, which is the name the
				// generated statements use in their FROM clause.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = @Table;

				string resolvedPropertyName;
				string tablePrefix = (tableAlias + ".");

				#region Property Mappings

				// Related-entity prefixes are checked before this table's own columns. They are
				// handed to the related provider with the same alias that AddJoinsForPropertyName
				// gives the join, so the resolved column refers to that joined table.
				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName
             , string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.@Table, @OwnerIdentifier));
				}
				
				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);
					return KnowledgeEntryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName
             , string.Format("{0}__{1}", KnowledgeEntryProviderBase.DataDefinitionsBase.@Table, @KnowledgeEntryIdentifier));
				}
				
				// A name matches only when it is the whole value or is followed by a space. For
				// example, "Identifier < @identifier" becomes "KBASE_AUDIT_HISTORY.ID <
				// @identifier". "CreatedDate<@d" without the space, or any unknown name, throws
				// NotSupportedException.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
          resolvedPropertyName = valueContainingPropertyName.Replace("Identifier", tablePrefix + @Identifier);
				else if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
          resolvedPropertyName = valueContainingPropertyName.Replace("CreatedDate", tablePrefix + @CreatedDate);
				else if (valueContainingPropertyName.Equals("Entry") || valueContainingPropertyName.StartsWith("Entry "))
          resolvedPropertyName = valueContainingPropertyName.Replace("Entry", tablePrefix + @Entry);
				else				
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));

				#endregion

				return resolvedPropertyName;
			}

			/// <summary>
			/// Construct JOIN statements for incldued properties of <see cref="KnowledgeEntryAuditHistory"/>.
			/// </summary>
			/// <param name="valueContainingPropertyName">
			/// The arbitary property name as a string value.
			/// It can be an arbitary substring until a valid property name has been identified.
			/// </param>
			/// <param name="joins">
			/// The <see cref="List{T}"/> of <see cref="string"/> that constitutes the current join statement.
			/// </param>
			/// <param name="innerJoin">
			/// True if the join statement being built is an INNER JOIN; false if it's an OUTER LEFT JOIN.
			/// </param>
      /// <param name="tableAlias">
      /// Used primarily to define the database objects that are to get joined to the given table.
      /// </param>
			/// <example>
			/// <code>
			/// <![CDATA[
			/// List<string> joins = new List<string>();
			/// AddJoinsForPropertyName("Owner.Identifier = @identifier", joins, false, null);
			/// ]]>
			/// </code>
			/// </example>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = @Table;

				string joinTableAlias;

				#region Property Mappings

				if (valueContainingPropertyName.StartsWith("Owner."))
				{
					joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.@Table, @OwnerIdentifier);

					// A join is added only if no existing join text contains this alias, so
					// several conditions on Owner.* share one join. The alias carries the foreign
					// key column, as in "{representative table}__ID_OWNER", which keeps it apart
					// from any other join to the same table through a different column.
					if (joins.TrueForAll(value => value.Contains(joinTableAlias) == false))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}"
							, innerJoin ? "INNER" : "LEFT OUTER"
							, SupportRepresentativeProviderBase.DataDefinitionsBase.@Table
							, joinTableAlias
							, tableAlias
							, @OwnerIdentifier
							, @Identifier
              ));

					valueContainingPropertyName = valueContainingPropertyName.Replace("Owner.", string.Empty);
					// This recurses with the joined alias as the base, so a nested path such as
					// "Owner.X.Y" can add its own joins onto the owner's table. Names that match
					// neither prefix add no join and raise no error, unlike ResolvePropertyName.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					joinTableAlias = string.Format("{0}__{1}", KnowledgeEntryProviderBase.DataDefinitionsBase.@Table, @KnowledgeEntryIdentifier);

					if (joins.TrueForAll(value => value.Contains(joinTableAlias) == false))
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}"
							, innerJoin ? "INNER" : "LEFT OUTER"
							, KnowledgeEntryProviderBase.DataDefinitionsBase.@Table
							, joinTableAlias
							, tableAlias
							, @KnowledgeEntryIdentifier
							, @Identifier
              ));

					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);
					KnowledgeEntryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				
				#endregion
			}

			#endregion
		}

		#endregion
		
		#region CRUD
		
		#region Get

		/// <summary>
		/// Gets a <see cref="KnowledgeEntryAuditHistory"/> from a data store corresponding to the specified <paramref name="identifier"/>.
		/// </summary>
		/// <param name="identifier">An object supporting a parameterless cast to an <see cref="Int32"/>.</param>
		/// <param name="loadSpan">The load span to use for retrieving the object.</param>
		/// <returns>
		/// Null if an object for the specified <paramref name="identifier"/> is not found
		/// or the instance of a <see cref="KnowledgeEntryAuditHistory"/> using the specified <paramref name="identifier"/>.
		/// </returns>
		internal virtual KnowledgeEntryAuditHistory Get(int identifier, KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			#region Validate Arguments

			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			// The entity is built with the identifier and load span. Load then throws
			// EntryNotFoundException if no row has that identifier.
			KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory(identifier, loadSpan);

			return (Load(knowledgeEntryAuditHistory));
		}

		#endregion
	
		#region Fill

		/// <summary>
		/// Loads the specified <paramref name="knowledgeEntryAuditHistory"/> with the remaining, unloaded properties.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">An instance of <see cref="KnowledgeEntryAuditHistory"/> that represents the desired data object returned.</param>
		/// <remarks>
		/// This method is provided to complete the load of a <see cref="KnowledgeEntryAuditHistory"/> that was
		/// originally loaded with a reduced load span.
		/// </remarks>
		internal virtual void Fill(KnowledgeEntryAuditHistoryBase knowledgeEntryAuditHistory)
		{
			// Fill reloads whatever columns the entity's current load span asks for, leaving dirty
			// properties as they are.
			Load(knowledgeEntryAuditHistory);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts the corresponding data values of the specified <paramref name="knowledgeEntryAuditHistory"/> into a data store.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The object to insert.</param>
		internal virtual void Insert(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory)
		{
			Insert(knowledgeEntryAuditHistory, true);
		}

		/// <summary>
		/// Inserts the corresponding data values of the specified <paramref name="knowledgeEntryAuditHistory"/> into a data store.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The object to insert.</param>
		/// <param name="reTryOnSqlException">
		/// True if the call to insert should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		private void Insert(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory, bool reTryOnSqlException)
		{
			#region Validate Arguments

			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory", false);
			ValidateLoadSpan(knowledgeEntryAuditHistory.LoadSpan, "knowledgeEntryAuditHistory.LoadSpan");
			
			#endregion

			int identifier = 0;

			try
			{
				#region SQL COMMAND CONSTRUCTION

				StringBuilder insertStatement = new StringBuilder("INSERT INTO KBASE_AUDIT_HISTORY");

				if (knowledgeEntryAuditHistory.LoadSpan.IsDirty)
				{
					insertStatement.Append(" (");
					StringBuilder valueStatement = new StringBuilder(" VALUES (");

					if (knowledgeEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						#region Set DT_CREATED Parameter

						// DateTime.MinValue is written as NULL, and LoadFromReader reads NULL back
						// as DateTime.MinValue, so the two map onto each other. The SQL Server
						// datetime type also cannot hold that year.
						if (knowledgeEntryAuditHistory.CreatedDate == DateTime.MinValue)
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.@CreatedDateColumn, DBNull.Value);
						else
              DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.@CreatedDateColumn, knowledgeEntryAuditHistory.CreatedDate);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.@CreatedDate);
						valueStatement.Append("@CreatedDate,");

						#endregion
					}

					if (knowledgeEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						#region Set ENTRY Parameter

						if (knowledgeEntryAuditHistory.Entry == null)
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.@EntryColumn, DBNull.Value);
						else
              DataAccessService.AddParameter("@Entry", DataDefinitionsBase.@EntryColumn, knowledgeEntryAuditHistory.Entry);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.@Entry);
						valueStatement.Append("@Entry,");

						#endregion
					}

					if (knowledgeEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
					{
						#region Set ID_OWNER Parameter

						// A missing owner, or one that is still new, has no stored identifier yet,
						// so NULL is written for the foreign key.
						if (knowledgeEntryAuditHistory.Owner == null || knowledgeEntryAuditHistory.Owner.IsNew)
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.@OwnerIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.@OwnerIdentifierColumn, knowledgeEntryAuditHistory.Owner.Identifier);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.@OwnerIdentifier);
						valueStatement.Append("@OwnerIdentifier,");

						#endregion
					}

					if (knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
					{
						#region Set ID_KBASE Parameter

						// As with the owner, a missing or new knowledge entry is stored as NULL.
						if (knowledgeEntryAuditHistory.KnowledgeEntry == null || knowledgeEntryAuditHistory.KnowledgeEntry.IsNew)
							DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.@KnowledgeEntryIdentifierColumn, DBNull.Value);
						else
							DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.@KnowledgeEntryIdentifierColumn, knowledgeEntryAuditHistory.KnowledgeEntry.Identifier);

						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.@KnowledgeEntryIdentifier);
						valueStatement.Append("@KnowledgeEntryIdentifier,");

						#endregion
					}

					// This strips the comma left after the last column name and the last
					// parameter.
					insertStatement.Remove(insertStatement.Length - 1, 1);
					valueStatement.Remove(valueStatement.Length - 1, 1);

          valueStatement.Append(")");
					insertStatement.Append(")");

					insertStatement.Append(valueStatement.ToString());
				}
				else
				{
					// With no dirty property, the row gets only column defaults and its identity.
					insertStatement.Append(@" DEFAULT VALUES");
				}

				// This is a 4-byte Int32 output parameter. SCOPE_IDENTITY returns the identity
				// created by this INSERT in the same scope, not one created by a trigger.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);

				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				#endregion
				
				DataAccessService.Execute(CommandType.Text, insertStatement.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				// SQL Server error 1205 means this session was chosen as a deadlock victim and its
				// statement was rolled back, so running it again is meaningful. Passing false to
				// the retry caps it at one extra attempt. Any other error, or a second deadlock,
				// is rethrown unchanged.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					// This clears the parameters the failed attempt added, because the retry adds
					// the same names again (@CreatedDate, @Entry, @identifier and so on) from the
					// start.
					DataAccessService.ClearParameters();

					Insert(knowledgeEntryAuditHistory, false);
					// The retry has already set the identifier. This return skips the
					// SetIdentifier call below, which would otherwise overwrite it with the 0 this
					// call still holds. The finally block still runs and clears the parameters.
					return;
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
			
			knowledgeEntryAuditHistory.SetIdentifier(identifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates the corresponding data store with the represented values of the supplied <paramref name="knowledgeEntryAuditHistory"/>.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The object to update.</param>
		internal virtual void Update(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory)
		{
			Update(knowledgeEntryAuditHistory, true);
		}

		/// <summary>
		/// Updates the corresponding data store with the represented values of the supplied <paramref name="knowledgeEntryAuditHistory"/>.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">The object to update.</param>
		/// <param name="reTryOnSqlException">
		/// True if the call to update should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		private void Update(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory, bool reTryOnSqlException)
		{
			#region Validate Arguments

			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory");
			ValidateLoadSpan(knowledgeEntryAuditHistory.LoadSpan, "knowledgeEntryAuditHistory.LoadSpan");

			#endregion

			// When no base property is dirty, no statement is sent at all.
			if (knowledgeEntryAuditHistory.LoadSpan.IsBaseDirty == false)
				return;

			StringBuilder updateStatement = new StringBuilder("UPDATE KBASE_AUDIT_HISTORY SET ");
			
			try
			{
				#region SQL COMMAND CONSTRUCTION

				if (knowledgeEntryAuditHistory.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					#region Set DT_CREATED Parameter

					if (knowledgeEntryAuditHistory.CreatedDate == DateTime.MinValue)
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.@CreatedDateColumn, DBNull.Value);
					else
            DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.@CreatedDateColumn, knowledgeEntryAuditHistory.CreatedDate);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.@CreatedDate, " = @CreatedDate,");

					#endregion
				}

				if (knowledgeEntryAuditHistory.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					#region Set ENTRY Parameter

					DataAccessService.AddParameter("@Entry", DataDefinitionsBase.@EntryColumn, knowledgeEntryAuditHistory.Entry);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.@Entry, " = @Entry,");

					#endregion
				}

				if (knowledgeEntryAuditHistory.LoadSpan.Owner.State == LoadSpanState.Dirty)
				{
					#region Set ID_OWNER Parameter

					if (knowledgeEntryAuditHistory.Owner.IsNew)
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.@OwnerIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@OwnerIdentifier", DataDefinitionsBase.@OwnerIdentifierColumn, knowledgeEntryAuditHistory.Owner.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.@OwnerIdentifier, " = @OwnerIdentifier,");

					#endregion
				}

				if (knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
				{
					#region Set ID_KBASE Parameter

					if (knowledgeEntryAuditHistory.KnowledgeEntry.IsNew)
						DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.@KnowledgeEntryIdentifierColumn, DBNull.Value);
					else
						DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.@KnowledgeEntryIdentifierColumn, knowledgeEntryAuditHistory.KnowledgeEntry.Identifier);

					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.@KnowledgeEntryIdentifier, " = @KnowledgeEntryIdentifier,");

					#endregion
				}

				// This removes the comma after the last SET clause.
				updateStatement.Remove(updateStatement.Length - 1, 1);
				updateStatement.Append(" WHERE ID = @identifier");

        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.@IdentifierColumn, knowledgeEntryAuditHistory.Identifier);

				#endregion
				
				#region Synchronize DB

				DataAccessService.Execute(CommandType.Text, updateStatement.ToString());

				#endregion
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					DataAccessService.ClearParameters();

					// No return is needed here, unlike Insert, because nothing follows the try
					// block. The finally block clears the parameters the retry left behind.
					Update(knowledgeEntryAuditHistory, false);
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		
		#endregion

		#region Helpers

		#region Data Access

		#region Load Single

		/// <summary>
		/// Loads the specified <paramref name="knowledgeEntryAuditHistory"/>.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">An instance of <see cref="KnowledgeEntryAuditHistory"/> that represents the desired data object returned.</param>
		/// <returns>The fully or partially populated object as specified by the load span.</returns>
		protected KnowledgeEntryAuditHistory Load(KnowledgeEntryAuditHistoryBase knowledgeEntryAuditHistory)
		{
			#region Validate Arguments

			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory");
			
			#endregion

			EntityQuery entityQuery = new EntityQuery();
			// The identifier column is qualified with the table name, matching the qualified
			// column list the select uses.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", @DataDefinitionsBase.@Table, DataDefinitionsBase.@Identifier);

			try
			{
        // The parameter must exist before Load builds and runs the select, and it stays in place
        // through Load's retry. The finally block clears it only once the reader is closed.
        DataAccessService.AddParameter("@identifier", DataDefinitionsBase.@IdentifierColumn, knowledgeEntryAuditHistory.Identifier);

				return(Load(knowledgeEntryAuditHistory, entityQuery));
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
			
		}

		/// <summary>
		/// Loads the specified <paramref name="knowledgeEntryAuditHistory"/> using the specified <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">
		/// An instance of <see cref="KnowledgeEntryAuditHistory"/> that represents the desired data object returned.
		/// </param>
		/// <param name="entityQuery">
		/// An <see cref="EntityQuery"/> object describing a criteria provider for the current request.
		/// </param>
		/// <returns>The fully or partially populated object as specified by the entity query.</returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if the value returned by the <see cref="KnowledgeEntryAuditHistory.Identifier"/> property of <i>knowledgeEntryAuditHistory</i>
		/// doesn't match any existing data object.
		/// </exception>
		protected KnowledgeEntryAuditHistory Load(KnowledgeEntryAuditHistoryBase knowledgeEntryAuditHistory, EntityQuery entityQuery)
		{
			return Load(knowledgeEntryAuditHistory, entityQuery, true);
		}

		/// <summary>
		/// Loads the specified <paramref name="knowledgeEntryAuditHistory"/> using the specified <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">
		/// An instance of <see cref="KnowledgeEntryAuditHistory"/> that represents the desired data object returned.
		/// </param>
		/// <param name="entityQuery">
		/// An <see cref="EntityQuery"/> object describing a criteria provider for the current request.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// True if the call to load should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		/// <returns>The fully or partially populated object as specified by the entity query.</returns>
		/// <exception cref="EntryNotFoundException">
		/// Thrown if the value returned by the <see cref="KnowledgeEntryAuditHistory.Identifier"/> property of <i>knowledgeEntryAuditHistory</i>
		/// doesn't match any existing data object.
		/// </exception>
		private KnowledgeEntryAuditHistory Load(KnowledgeEntryAuditHistoryBase knowledgeEntryAuditHistory, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Validate Arguments

			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory");
			
			#endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(knowledgeEntryAuditHistory.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast throws InvalidCastException if the entity is only a
					// KnowledgeEntryAuditHistoryBase and not a KnowledgeEntryAuditHistory.
					return LoadFromReader((KnowledgeEntryAuditHistory) knowledgeEntryAuditHistory, reader);
				}
				else
				{
					// When no row exists for the identifier, this overload throws instead of
					// returning null. The load-span overload below returns null in the same case.
					EntryNotFoundException enfe = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					enfe.AdditionalInformation.Add("Identifier", knowledgeEntryAuditHistory.Identifier.ToString());
					throw enfe;
				}
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					if (reader != null)
						reader.Close();

					// Parameters are not cleared before this retry because the caller added
					// @identifier before calling in, and the repeated select needs it again.
					// Insert and Update clear theirs because they add them again themselves.
					return Load(knowledgeEntryAuditHistory, entityQuery, false);
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		/// <summary>
		/// Loads the first <see cref="KnowledgeEntryAuditHistory"/> matching the specified <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the object.</param>
		/// <param name="entityQuery">
		/// An <see cref="EntityQuery"/> object describing a criteria provider for the current request.
		/// </param>
		/// <returns>The fully or partially populated object, or null if no entry matches the entity query.</returns>
		protected KnowledgeEntryAuditHistory Load(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first <see cref="KnowledgeEntryAuditHistory"/> matching the specified <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the object.</param>
		/// <param name="entityQuery">
		/// An <see cref="EntityQuery"/> object describing a criteria provider for the current request.
		/// </param>
		/// <param name="reTryOnSqlException">
		/// True if the call to load should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		/// <returns>The fully or partially populated object, or null if no entry matches the entity query.</returns>
		private KnowledgeEntryAuditHistory Load(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			#region Validate Arguments

			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory(
              DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@Identifier, 0)
            , loadSpan
              );

					return LoadFromReader(knowledgeEntryAuditHistory, reader);
				}

				// No matching row yields null here rather than EntryNotFoundException. Only the
				// first matching row is read.
				return null;
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					if (reader != null)
						reader.Close();

					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
			}
			finally
			{
				if (reader != null)
					reader.Close();
			}
		}

		#endregion

		#region Load Collection

		/// <summary>
		/// Loads a <see cref="KnowledgeEntryAuditHistoryCollection"/> given the specified <see cref="KnowledgeEntryAuditHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the individual <see cref="KnowledgeEntryAuditHistory"/> objects.</param>
		/// <param name="entityQuery">The entity request to execute.</param>
		/// <returns>The fully or partially populated collection of <see cref="KnowledgeEntryAuditHistory"/> objects as specified by the entity query.</returns>
		protected virtual KnowledgeEntryAuditHistoryCollection LoadCollection(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second timeout; otherwise the query's SqlTimeout
			// applies.
			if (entityQuery != null)
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			else
				return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads a <see cref="KnowledgeEntryAuditHistoryCollection"/> given the specified <see cref="KnowledgeEntryAuditHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the individual <see cref="KnowledgeEntryAuditHistory"/> objects.</param>
		/// <param name="entityQuery">The entity request to execute.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute. The default is 30 seconds. A value of 0 indicates no limit (an attempt to execute a command will wait indefinitely).</param>
		/// <returns>The fully or partially populated collection of <see cref="KnowledgeEntryAuditHistory"/> objects as specified by the entity query.</returns>
		protected virtual KnowledgeEntryAuditHistoryCollection LoadCollection(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a <see cref="KnowledgeEntryAuditHistoryCollection"/> given the specified <see cref="KnowledgeEntryAuditHistoryLoadSpan"/> and <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the individual <see cref="KnowledgeEntryAuditHistory"/> objects.</param>
		/// <param name="entityQuery">The entity request to execute.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute. The default is 30 seconds. A value of 0 indicates no limit (an attempt to execute a command will wait indefinitely).</param>
		/// <param name="reTryOnSqlException">
		/// True if the call to load should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		/// <returns>The fully or partially populated collection of <see cref="KnowledgeEntryAuditHistory"/> objects as specified by the entity query.</returns>
		private KnowledgeEntryAuditHistoryCollection LoadCollection(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			#region Validate Arguments

			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			IDataReader reader = null;
			KnowledgeEntryAuditHistoryCollection knowledgeEntryAuditHistoryCollection = new KnowledgeEntryAuditHistoryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows are added. An empty result returns an empty
					// collection without touching it.
					knowledgeEntryAuditHistoryCollection.IsLoading = true;
					KnowledgeEntryAuditHistory knowledgeEntryAuditHistory = null;

					do
					{
						#region Create Child Items

						// Each row's ID is read first to construct the entity. GetColumnsToSelect
						// always selects ID so that this read succeeds.
						knowledgeEntryAuditHistory = new KnowledgeEntryAuditHistory(
              Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@Identifier, 0)
            , loadSpan
              );

						#endregion
						
						knowledgeEntryAuditHistoryCollection.Add(LoadFromReader(knowledgeEntryAuditHistory, reader));
					}
					while (reader.Read());

					knowledgeEntryAuditHistoryCollection.IsLoading = false;
				}

				return knowledgeEntryAuditHistoryCollection;
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					if (reader != null)
						reader.Close();

					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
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
		/// Gets the total count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object describing a criteria provider for the current request.</param>
		/// <returns>An integer representing the count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			else
				return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Gets the total count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object describing a criteria provider for the current request.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute. The default is 30 seconds. A value of 0 indicates no limit (an attempt to execute will wait indefinitely).</param>
		/// <returns>An integer representing the count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets the total count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> object describing a criteria provider for the current request.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute. The default is 30 seconds. A value of 0 indicates no limit (an attempt to execute will wait indefinitely).</param>
		/// <param name="reTryOnSqlException">
		/// True if the call to count should get re-tried once if a <see cref="SqlException"/> is caught; otherwise, false.
		/// </param>
		/// <returns>An integer representing the count of <see cref="KnowledgeEntryAuditHistory"/> objects based on the specified <see cref="EntityQuery"/>.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder selectStatement = new StringBuilder();
			// The count uses the same joins and WHERE clause as the select but no sort or paging,
			// so it gives the total across all pages. Joins are appended first because the WHERE
			// clause may refer to joined aliases.
			selectStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", @DataDefinitionsBase.Table, @DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns a SQL int, which arrives as Int32 and fits the cast.
				return (int) DataAccessService.ExecuteScalar(CommandType.Text, selectStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				#region Error Handling

				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format(
							"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}"
							, Environment.NewLine
							, ExceptionManager.BuildMessage(sqlException)
						)
						, LogEntryLevel.Warning
					);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw; // Just rethrow the original exception.
				}

				#endregion
			}
		}

		#endregion


		#region GetReader

		/// <summary>
		/// Returns an instance of an <see cref="IDataReader"/> using the supplied <paramref name="entityQuery"/>
		/// and query parameters.
		/// </summary>
		/// <param name="loadSpan">The load span to use for limiting the columns that are returned.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> to use for the retrival.</param>
		/// <returns>An <see cref="IDataReader"/> object representing the returned data from the data store.</returns>
		protected IDataReader GetReader(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Single-entity loads always use 30 seconds; only collection loads and counts take the
			// timeout from the query.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an instance of an <see cref="IDataReader"/> using the supplied <paramref name="entityQuery"/>
		/// and query parameters with specified return colum selection mode.
		/// </summary>
		/// <param name="loadSpan">The load span to use for limiting the columns that are returned.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> to use for the retrival.</param>
		/// <param name="commandTimeout">The time in seconds to wait for the command to execute. The default is 30 seconds. A value of 0 indicates no limit (an attempt to execute a command will wait indefinitely).</param>
		/// <returns>An <see cref="IDataReader"/> object representing the returned data from the data store.</returns>
		protected IDataReader GetReader(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			#region Validate Arguments

			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			IDataReader reader = null;

			string select = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, select, out reader, commandTimeout);

			return (reader);
		}

		#endregion

		#region LoadFromReader
	
		/// <summary>
		/// Loads the specified <paramref name="knowledgeEntryAuditHistory"/> from the given <see cref="IDataReader"/> and load span.
		/// </summary>
		/// <param name="knowledgeEntryAuditHistory">An instance of <see cref="KnowledgeEntryAuditHistory"/> that represents the desired data object returned.</param>
		/// <param name="reader">The <see cref="IDataReader"/> that contains the values to load the <paramref name="knowledgeEntryAuditHistory"/> with.</param>
		/// <returns>The fully or partially populated <see cref="KnowledgeEntryAuditHistory"/> object.</returns>
		protected KnowledgeEntryAuditHistory LoadFromReader(KnowledgeEntryAuditHistory knowledgeEntryAuditHistory, IDataReader reader)
		{
			#region Validate Arguments

			ValidateEntity(knowledgeEntryAuditHistory, "knowledgeEntryAuditHistory");
			
			#endregion

			// When LoadProperties is false, the entity is returned with only what its constructor
			// set.
			if (knowledgeEntryAuditHistory.LoadSpan.LoadProperties)
			{
				knowledgeEntryAuditHistory.SetLoadingStatus(true);

				#region Property Assignments

				// Dirty properties are skipped so that unsaved changes are not overwritten by
				// stored values. These conditions must stay identical to those in
				// GetColumnsToSelect, which leaves the same columns out of the SELECT; reading a
				// column that was not selected would fail.
				if (knowledgeEntryAuditHistory.LoadSpan.CreatedDate.Load && knowledgeEntryAuditHistory.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
      		knowledgeEntryAuditHistory.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@CreatedDate, DateTime.MinValue);

				if (knowledgeEntryAuditHistory.LoadSpan.Entry.Load && knowledgeEntryAuditHistory.LoadSpan.Entry.State != LoadSpanState.Dirty)
      		knowledgeEntryAuditHistory.Entry = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@Entry, string.Empty);

				int foreignKeyValue = 0;
				if (knowledgeEntryAuditHistory.LoadSpan.Owner.Load && knowledgeEntryAuditHistory.LoadSpan.Owner.State != LoadSpanState.Dirty)
				{
					foreignKeyValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@OwnerIdentifier, 0);

					// A NULL foreign key reads as 0 and yields an empty SupportRepresentative. An
					// existing Owner with the same identifier is kept, so an owner object that is
					// already loaded is not replaced by a bare one.
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != knowledgeEntryAuditHistory.Owner.Identifier)
            	knowledgeEntryAuditHistory.Owner = new SupportRepresentative(foreignKeyValue);
					}
					else
					{
            knowledgeEntryAuditHistory.Owner = new SupportRepresentative();
					}
				}

				if (knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.Load && knowledgeEntryAuditHistory.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
				{
					foreignKeyValue = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.@KnowledgeEntryIdentifier, 0);

					// The same rule as for Owner applies. NULL or 0 gives an empty KnowledgeEntry,
					// and a matching one that is already present is kept.
					if (foreignKeyValue > 0)
					{
						if (foreignKeyValue != knowledgeEntryAuditHistory.KnowledgeEntry.Identifier)
            	knowledgeEntryAuditHistory.KnowledgeEntry = new KnowledgeEntry(foreignKeyValue);
					}
					else
					{
            knowledgeEntryAuditHistory.KnowledgeEntry = new KnowledgeEntry();
					}
				}

				#endregion

				knowledgeEntryAuditHistory.SetLoadingStatus(false);
			}
			
			return (knowledgeEntryAuditHistory);
		}

		#endregion

		#region SELECT Statement

		/// <summary>
		/// Gets the select statament using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for limiting the columns that are returned.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> to use for the creation of the select statement.</param>
		/// <returns>The SQL select statement.</returns>
		protected string GetSelectStatement(KnowledgeEntryAuditHistoryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			#region Validate Arguments

			ValidateLoadSpan(loadSpan, "loadSpan");
			
			#endregion

			#region Build Select Statement

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			#region Columns to Select

			string columnList = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnList);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Row numbers follow the resolved sort expression. When there is none they follow
				// ID, so pages still have a defined order.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.@Table, DataDefinitionsBase.@Identifier));
				else
					selectStatement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

				selectStatement.Append(") as RowNum");
			}

			#endregion

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.@Table);

			if (entityQuery != null)
			{
				// Joins go after FROM and before the WHERE clause, because resolved conditions may
				// name the joined aliases.
				selectStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the sort goes into ROW_NUMBER() OVER instead, because SQL Server
			// rejects ORDER BY inside a derived table that has no TOP. ORDER BY is therefore
			// appended only to unpaged queries.
			if (entityQuery != null && string.IsNullOrEmpty(entityQuery.SortExpression) == false && entityQuery.EnablePaging == false)
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the statement as a derived table aliased with the table's own name,
				// so the table-qualified names in the column list still resolve in the outer
				// SELECT. StartRowIndex is zero-based while ROW_NUMBER starts at 1. For example,
				// StartRowIndex 20 with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30",
				// which is the 21st to 30th rows.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (", columnList));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum"
					, DataDefinitionsBase.@Table
					, (entityQuery.StartRowIndex + 1).ToString()
					, (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			#endregion

			return (selectStatement.ToString());
		}

		#endregion

		#region Columns to Select
		
		/// <summary>
		/// Returns a list of columns to SELECT given the supplied <paramref name="loadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The load span to use for loading the underlying object.</param>
		/// <returns>The corresponding SELECT columns for the specified <paramref name="loadSpan"/>.</returns>
		protected string GetColumnsToSelect(KnowledgeEntryAuditHistoryLoadSpan loadSpan)
		{
			#region Create SELECT Columns

			StringBuilder sb = new StringBuilder();
			// ID is always selected, and always first, because every loader reads it from the row
			// to build the entity even when no other property is loaded.
			sb.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Columns are qualified with the table name because joined tables can have columns
			// with the same name, such as ID.
			if(loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			
			if(loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			
			if (loadSpan.Owner.Load && loadSpan.Owner.State != LoadSpanState.Dirty)
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OwnerIdentifier);
			
			if (loadSpan.KnowledgeEntry.Load && loadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
				sb.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.KnowledgeEntryIdentifier);
			

			#endregion

			return (sb.ToString());
		}

		#endregion

		#endregion

		#endregion
	}
}
