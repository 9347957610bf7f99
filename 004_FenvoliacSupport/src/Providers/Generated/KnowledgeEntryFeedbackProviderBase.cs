/*
 * Reads and writes rows of the KBASE_FEEDBACK table for KnowledgeEntryFeedback entities by
 * building SQL text at run time and running it through DataAccessService. The load span on each
 * entity decides which columns are selected, inserted or updated: dirty properties are written,
 * and properties marked to load but not dirty are read. Public entry points (Get, Fill, Insert,
 * Update, LoadCollection, GetCollectionCount) validate their input, then pass down to private
 * overloads that retry once when SQL Server reports a deadlock. Query parameters sit on the shared
 * DataAccessService between AddParameter and Execute, so every path clears them in a finally
 * block. DataDefinitionsBase turns property paths such as "Customer.Name" into table-qualified
 * columns and JOIN clauses for filters and sorting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

using Fenvolia.cSupport;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// The <see cref="KnowledgeEntryFeedbackProviderBase"/> is the base class for the <see cref="KnowledgeEntryFeedbackProvider"/> class (in the Providers folder).
	/// </summary>
	internal abstract class KnowledgeEntryFeedbackProviderBase : ProviderBase
	{
		#region Data Definition Class
		// **INFO
		// This inner class defines the identifier and names of the tables and columns used by this data
		// access layer to interface to the SQL data source. Use it in place of literals whenever you need to 
		// reference tables and columns (ex: to build SQL statements dynamically). This is built into the base
		// class template to provide sharing of constants by the derived data access layer.
		
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Insert, Update and GetCollectionCount also write the table and ID column names as
			/// literals in their SQL, so renaming a constant here does not change those statements.
			/// </summary>
			public const string Table = "KBASE_FEEDBACK";
			
			/// <summary>
			/// LoadFromReader reads the columns by their literal names ("ENTRY", "DT_CREATED" and
			/// so on), not through these constants, so a renamed column has to be changed in both
			/// places.
			/// </summary>
			public const string Identifier = "ID";
			public const string Entry = "ENTRY";
			public const string CreatedDate = "DT_CREATED";
			public const string Rating = "RATING";
			public const string KnowledgeEntryIdentifier = "ID_KBASE";
			public const string CustomerIdentifier = "ID_CUSTOMER";
			public const string SupportRepresentativeIdentifier = "ID_REP";

			/// <summary>
			/// These descriptors give AddParameter the column name and parameter type, and a size
			/// for the date and rating columns, when a value is bound.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			public static readonly ColumnInfo EntryColumn = new ColumnInfo("ENTRY", ParameterType.String);
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);
			public static readonly ColumnInfo RatingColumn = new ColumnInfo("RATING", ParameterType.Int32, 4);
			public static readonly ColumnInfo KnowledgeEntryIdentifierColumn = new ColumnInfo("ID_KBASE", ParameterType.Int32);
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int32);
			public static readonly ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Int32);

			/// <summary>
			/// Maps a property name, which may be followed by more text such as a sort direction,
			/// to a qualified column for use in WHERE and ORDER BY clauses. Navigation prefixes are
			/// stripped and passed to the related provider's DataDefinitionsBase, so a path can
			/// cross several tables.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, columns are qualified with the table name itself, which is
				// how the main table is named in the FROM clause.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				// For example, the alias "KBASE_FEEDBACK" becomes the prefix "KBASE_FEEDBACK.".
				string tableAliasForPropertyName = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);
				
					// The alias built here, table name plus "__" plus the foreign key column, has
					// to match the alias that AddJoinsForPropertyName gives the joined table, or
					// the resolved column would point at a table that is not in the query.
					return KnowledgeEntryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", KnowledgeEntryProviderBase.DataDefinitionsBase.Table, KnowledgeEntryIdentifier));
				}
				else if(valueContainingPropertyName.StartsWith("Customer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
				
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier));
				}
				else if(valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
				
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, SupportRepresentativeIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") ||
					valueContainingPropertyName.StartsWith("Identifier "))
				{
					// For example, "Identifier DESC" with no alias becomes "KBASE_FEEDBACK.ID
					// DESC".
					return valueContainingPropertyName.Replace("Identifier", tableAliasForPropertyName + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Entry") ||
					valueContainingPropertyName.StartsWith("Entry "))
				{
					return valueContainingPropertyName.Replace("Entry", tableAliasForPropertyName + Entry);
				}
				else if (valueContainingPropertyName.Equals("CreatedDate") ||
					valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasForPropertyName + CreatedDate);
				}
				else if (valueContainingPropertyName.Equals("Rating") ||
					valueContainingPropertyName.StartsWith("Rating "))
				{
					// For example, "Rating ASC" with alias "F" becomes "F.RATING ASC".
					return valueContainingPropertyName.Replace("Rating", tableAliasForPropertyName + Rating);
				}
				else
				{
					// Any name not listed above throws here, including the foreign key columns,
					// which can only be reached through the KnowledgeEntry., Customer. or
					// SupportRepresentative. paths.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds to the shared joins list the JOIN clauses that a property path needs, then
			/// recurses into the related provider with the joined table's alias so that deeper
			/// paths add their own joins. Paths with no navigation prefix add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// The default alias is the bare table name, the same one ResolvePropertyName falls
				// back to.
				if (string.IsNullOrEmpty(tableAlias))
					tableAlias = Table;

				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					string joinTableAlias = string.Format("{0}__{1}", KnowledgeEntryProviderBase.DataDefinitionsBase.Table, KnowledgeEntryIdentifier);

					// A join is added only if no existing entry already contains its alias, so
					// several filters or sort keys on the same related table share one JOIN.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// innerJoin selects INNER or LEFT OUTER. The result reads " LEFT OUTER
						// JOIN <related table> AS <related table>__ID_KBASE ON
						// KBASE_FEEDBACK.ID_KBASE = <related table>__ID_KBASE.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", KnowledgeEntryProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, KnowledgeEntryIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);

					// The rest of the path is passed on with the new alias, so a path such as
					// "KnowledgeEntry.X.Y" can join through a further table.
					KnowledgeEntryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier);

					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Same join shape as above, joined on ID_CUSTOMER.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);

					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, SupportRepresentativeIdentifier);

					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Same join shape as above, joined on ID_REP.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, SupportRepresentativeIdentifier, Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);

					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}

		#endregion
		
		#region Accessor Methods
		
		/// <summary>
		/// Builds an entity from the identifier and load span, then fills it from its row. Load
		/// throws EntryNotFoundException when no row has that ID.
		/// </summary>
		internal virtual KnowledgeEntryFeedback Get(int identifier, KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			// Both checks run before any SQL is built, so bad input fails without touching the
			// database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			var knowledgeEntryFeedback = new KnowledgeEntryFeedback(identifier, loadSpan);

			return Load(knowledgeEntryFeedback);
		}
		
		#endregion
		
		#region Fill Methods
		
		/// <summary>
		/// Reloads an existing entity in place from its row, by its Identifier and its own load
		/// span.
		/// </summary>
		internal virtual void Fill(KnowledgeEntryFeedbackBase knowledgeEntryFeedback)
		{
			Load(knowledgeEntryFeedback);
		}
		
		#endregion
		
		#region Insert Methods
		
		/// <summary>
		/// Public entry point, which allows one retry after a deadlock.
		/// </summary>
		internal virtual void Insert(KnowledgeEntryFeedback knowledgeEntryFeedback)
		{
			Insert(knowledgeEntryFeedback, true);
		}
		
		/// <summary>
		/// Builds an INSERT that covers only the dirty properties, runs it and reads back the new
		/// identity. The retry flag is false on the second attempt, which stops further recursion.
		/// </summary>
		private void Insert(KnowledgeEntryFeedback knowledgeEntryFeedback, bool reTryOnSqlException)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback", false);
			ValidateLoadSpan(knowledgeEntryFeedback.LoadSpan, "knowledgeEntryFeedback.LoadSpan");

			int identifier = 0;

			try
			{
				StringBuilder query = new StringBuilder("INSERT INTO KBASE_FEEDBACK");

				// If any property is dirty, a column list and a matching VALUES list are built.
				// Otherwise the row is inserted with the table defaults.
				if (knowledgeEntryFeedback.LoadSpan.IsDirty)
				{
					query.Append(" (");

					StringBuilder valuesStatement = new StringBuilder(" VALUES (");

					// Each dirty property adds a parameter, a column name and a placeholder in the
					// same order, so the two lists line up.
					if (knowledgeEntryFeedback.LoadSpan.Entry.State == LoadSpanState.Dirty)
					{
						// A null Entry is stored as SQL NULL. When read back, LoadFromReader turns
						// that NULL into string.Empty.
						if (knowledgeEntryFeedback.Entry == null)
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, knowledgeEntryFeedback.Entry);
						}

						query.AppendFormat("[{0}],", DataDefinitionsBase.Entry);

						valuesStatement.Append("@Entry,");
					}
					if (knowledgeEntryFeedback.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for no date and is stored as NULL.
						// LoadFromReader maps NULL back to DateTime.MinValue, so the value
						// survives a round trip.
						if (knowledgeEntryFeedback.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntryFeedback.CreatedDate);
						}

						query.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);

						valuesStatement.Append("@CreatedDate,");
					}
					if (knowledgeEntryFeedback.LoadSpan.Rating.State == LoadSpanState.Dirty)
					{
						// Rating is an int and always bound as its value, with no NULL mapping.
						DataAccessService.AddParameter("@Rating", DataDefinitionsBase.RatingColumn, knowledgeEntryFeedback.Rating);

						query.AppendFormat("[{0}],", DataDefinitionsBase.Rating);

						valuesStatement.Append("@Rating,");
					}
					if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
					{
						// A missing reference, or one that has not been saved yet and so has no
						// database identifier, is written as NULL.
						if (knowledgeEntryFeedback.KnowledgeEntry == null || knowledgeEntryFeedback.KnowledgeEntry.IsNew)
						{
							DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, knowledgeEntryFeedback.KnowledgeEntry.Identifier);
						}

						query.AppendFormat("[{0}],", DataDefinitionsBase.KnowledgeEntryIdentifier);

						valuesStatement.Append("@KnowledgeEntryIdentifier,");
					}
					if (knowledgeEntryFeedback.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntryFeedback.Customer == null || knowledgeEntryFeedback.Customer.IsNew)
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, knowledgeEntryFeedback.Customer.Identifier);
						}

						query.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);

						valuesStatement.Append("@CustomerIdentifier,");
					}
					if (knowledgeEntryFeedback.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntryFeedback.SupportRepresentative == null || knowledgeEntryFeedback.SupportRepresentative.IsNew)
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, knowledgeEntryFeedback.SupportRepresentative.Identifier);
						}

						query.AppendFormat("[{0}],", DataDefinitionsBase.SupportRepresentativeIdentifier);

						valuesStatement.Append("@SupportRepresentativeIdentifier,");
					}

					// Each column and placeholder was added with a trailing comma, so the last one
					// is removed. With Entry and Rating dirty the text becomes "INSERT INTO
					// KBASE_FEEDBACK ([ENTRY],[RATING]) VALUES (@Entry,@Rating)".
					query.Remove(query.Length - 1, 1);
					valuesStatement.Remove(valuesStatement.Length - 1, 1);

					valuesStatement.Append(")");

					query.Append(")");
					query.Append(valuesStatement.ToString());
				}
				else
				{
					query.Append(" DEFAULT VALUES");
				}

				// The output parameter and SCOPE_IDENTITY() run in the same batch as the INSERT,
				// so the value read is the identity created by this statement.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				query.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, query.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is SQL Server's deadlock-victim error. Only that error, and only on
				// the first attempt, leads to a retry. Every other error is rethrown.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Parameters from the failed attempt are cleared before the retry adds them
					// again, so no name is bound twice.
					DataAccessService.ClearParameters();

					Insert(knowledgeEntryFeedback, false);

					// The nested call already sets the identifier, so this return skips the
					// SetIdentifier below.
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
			
			// Reached only after a successful execute. The identifier stays 0 if the output
			// parameter was not read.
			knowledgeEntryFeedback.SetIdentifier(identifier);
		}		
		
		#endregion
		
		#region Update Methods
		
		/// <summary>
		/// Public entry point, which allows one retry after a deadlock.
		/// </summary>
		internal virtual void Update(KnowledgeEntryFeedback knowledgeEntryFeedback)
		{
			Update(knowledgeEntryFeedback, true);
		}
		
		private void Update(KnowledgeEntryFeedback knowledgeEntryFeedback, bool reTryOnSqlException)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");
			ValidateLoadSpan(knowledgeEntryFeedback.LoadSpan, "knowledgeEntryFeedback.LoadSpan");

			// If no base property is dirty, the method returns before any SQL is built or any
			// parameter is added.
			if (!((KnowledgeEntryFeedbackLoadSpanBase)knowledgeEntryFeedback.LoadSpan).IsBaseDirty)
				return;

			// Dirty columns are appended as "[COL] = @Param," pairs. The trailing comma is removed
			// before the WHERE clause.
			var query = new StringBuilder("UPDATE KBASE_FEEDBACK SET ");
		
			try
			{
				if (knowledgeEntryFeedback.LoadSpan.Entry.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryFeedback.Entry == null)
					{
						DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Entry", DataDefinitionsBase.EntryColumn, knowledgeEntryFeedback.Entry);
					}

					// The NULL mappings for Entry, CreatedDate and the references follow the same
					// rules as in Insert.
					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Entry, " = @Entry,");
				}
				if (knowledgeEntryFeedback.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryFeedback.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntryFeedback.CreatedDate);
					}

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (knowledgeEntryFeedback.LoadSpan.Rating.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Rating", DataDefinitionsBase.RatingColumn, knowledgeEntryFeedback.Rating);

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.Rating, " = @Rating,");
				}
				if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryFeedback.KnowledgeEntry == null || knowledgeEntryFeedback.KnowledgeEntry.IsNew)
					{
						DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, knowledgeEntryFeedback.KnowledgeEntry.Identifier);
					}

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.KnowledgeEntryIdentifier, " = @KnowledgeEntryIdentifier,");
				}
				if (knowledgeEntryFeedback.LoadSpan.Customer.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryFeedback.Customer == null || knowledgeEntryFeedback.Customer.IsNew)
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, knowledgeEntryFeedback.Customer.Identifier);
					}

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
				}
				if (knowledgeEntryFeedback.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryFeedback.SupportRepresentative == null || knowledgeEntryFeedback.SupportRepresentative.IsNew)
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, knowledgeEntryFeedback.SupportRepresentative.Identifier);
					}

					query.AppendFormat("[{0}]{1}", DataDefinitionsBase.SupportRepresentativeIdentifier, " = @SupportRepresentativeIdentifier,");
				}

				// For example, "UPDATE KBASE_FEEDBACK SET [RATING] = @Rating," becomes "...
				// [RATING] = @Rating" before the WHERE clause is added.
				query.Remove(query.Length - 1, 1);

				query.Append(" WHERE ID = @identifier");

				// The row is found by the entity's own Identifier, bound as @identifier.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryFeedback.Identifier);

				DataAccessService.Execute(CommandType.Text, query.ToString());
			}
			catch (SqlException sqlException)
			{
				// The retry works as in Insert: only deadlock error 1205 on the first attempt is
				// retried, and parameters are cleared before the second run.
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();

					Update(knowledgeEntryFeedback, false);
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
		
		#region Load Methods
		
		protected KnowledgeEntryFeedback Load(KnowledgeEntryFeedbackBase knowledgeEntryFeedback)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");

			var entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryFeedback.Identifier);

				return Load(knowledgeEntryFeedback, entityQuery);
			}
			finally
			{
				// The parameter is cleared whether the load succeeds, finds nothing or throws.
				DataAccessService.ClearParameters();
			}
		}
		
		protected KnowledgeEntryFeedback Load(KnowledgeEntryFeedbackBase knowledgeEntryFeedback, EntityQuery entityQuery)
		{
			return Load(knowledgeEntryFeedback, entityQuery, true);
		}

		/// <summary>
		/// Runs the SELECT and copies the first row into the given entity. The entity is cast to
		/// KnowledgeEntryFeedback, so a caller has to pass that type or a type derived from it.
		/// </summary>
		private KnowledgeEntryFeedback Load(KnowledgeEntryFeedbackBase knowledgeEntryFeedback, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");

			IDataReader reader = null;

			try
			{
				reader = GetReader(knowledgeEntryFeedback.LoadSpan, entityQuery);

				// Only the first row is used. A null reader or an empty result counts as not
				// found.
				if ((reader != null) && reader.Read())
				{
					return LoadFromReader((KnowledgeEntryFeedback)knowledgeEntryFeedback, reader);
				}
				else
				{
					// The missing identifier is attached to the exception so that callers and logs
					// can see which row was requested.
					var exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", knowledgeEntryFeedback.Identifier.ToString());
					throw exception;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// The reader from the failed attempt is closed before a new one is opened. The
					// finally block below closes the final reader.
					if (reader != null)
						reader.Close();

					return Load(knowledgeEntryFeedback, entityQuery, false);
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

		protected KnowledgeEntryFeedback Load(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Unlike the overload that takes an entity, this one returns null when no row matches
		/// instead of throwing.
		/// </summary>
		private KnowledgeEntryFeedback Load(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if ((reader != null) && reader.Read())
				{
					// A new entity is created from the row's ID, with 0 if the column is NULL, and
					// the caller's load span.
					return LoadFromReader(new KnowledgeEntryFeedback(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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
		/// Uses the query's own SqlTimeout, or 30 seconds when no query is given.
		/// </summary>
		protected virtual KnowledgeEntryFeedbackCollection LoadCollection(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery)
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

		protected virtual KnowledgeEntryFeedbackCollection LoadCollection(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every matching row into a new collection. When no row matches, the empty
		/// collection is returned rather than null.
		/// </summary>
		private KnowledgeEntryFeedbackCollection LoadCollection(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			KnowledgeEntryFeedbackCollection knowledgeEntryFeedbackCollection = new KnowledgeEntryFeedbackCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if ((reader != null) && reader.Read())
				{
					// IsLoading stays true while the rows are added and is set back to false after
					// the last one.
					knowledgeEntryFeedbackCollection.IsLoading = true;

					KnowledgeEntryFeedback knowledgeEntryFeedback = null;

					do
					{
						// Each row gets its own entity, and all of them share the same load span
						// instance.
						knowledgeEntryFeedback = new KnowledgeEntryFeedback(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						knowledgeEntryFeedbackCollection.Add(LoadFromReader(knowledgeEntryFeedback, reader));
					}
					while (reader.Read());

					knowledgeEntryFeedbackCollection.IsLoading = false;
				}

				return knowledgeEntryFeedbackCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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

		
		/// <summary>
		/// Uses the query's SqlTimeout, or 30 seconds when no query is given.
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

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Counts matching rows with the same joins and WHERE resolution as the SELECT, but without
		/// ORDER BY or paging, so the count ignores StartRowIndex and MaximumRows.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder query = new StringBuilder();
			query.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is cast straight to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, query.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && (sqlException.Number == 1205))
				{
					// There is no reader or parameter to clean up here, so the retry simply runs
					// the query again.
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		protected IDataReader GetReader(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses a 30-second timeout and ignores entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// The caller owns the returned reader and has to close it. Each Load method does so in
			// its finally block.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}
		
		/// <summary>
		/// Copies the selected columns of the current row into the entity. The columns it reads are
		/// chosen by the same load-span test as GetColumnsToSelect, so every column read here was
		/// selected.
		/// </summary>
		protected KnowledgeEntryFeedback LoadFromReader(KnowledgeEntryFeedback knowledgeEntryFeedback, IDataReader reader)
		{
			ValidateEntity(knowledgeEntryFeedback, "knowledgeEntryFeedback");
			
			// When LoadProperties is false the entity is returned unchanged, with only the
			// identifier it was built with.
			if (knowledgeEntryFeedback.LoadSpan.LoadProperties)
			{
				// The loading status is set before the assignments and cleared after them.
				knowledgeEntryFeedback.SetLoadingStatus(true);

				// Dirty properties are skipped so that unsaved changes in memory are not
				// overwritten by the stored values.
				if (knowledgeEntryFeedback.LoadSpan.Entry.Load && knowledgeEntryFeedback.LoadSpan.Entry.State != LoadSpanState.Dirty)
				{
					knowledgeEntryFeedback.Entry = DataAccessHelper.GetValueFromReader(reader, "ENTRY", string.Empty);
				}
				if (knowledgeEntryFeedback.LoadSpan.CreatedDate.Load && knowledgeEntryFeedback.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					knowledgeEntryFeedback.CreatedDate = DataAccessHelper.GetValueFromReader(reader, "DT_CREATED", DateTime.MinValue);
				}
				if (knowledgeEntryFeedback.LoadSpan.Rating.Load && knowledgeEntryFeedback.LoadSpan.Rating.State != LoadSpanState.Dirty)
				{
					knowledgeEntryFeedback.Rating = DataAccessHelper.GetValueFromReader(reader, "RATING", 0);
				}

				int tempIdentifier = 0;

				if (knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.Load && knowledgeEntryFeedback.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
				{
					// For references only the foreign key is read, and the related entity is
					// created with that identifier only.
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_KBASE", 0);

					if (tempIdentifier > 0)
					{
						// An existing related object with the same identifier is kept. It is
						// replaced only when the key differs.
						if (tempIdentifier != knowledgeEntryFeedback.KnowledgeEntry.Identifier)
							knowledgeEntryFeedback.KnowledgeEntry = new KnowledgeEntry(tempIdentifier);
					}
					else
					{
						// A NULL or zero key gives an empty new related entity rather than null.
						knowledgeEntryFeedback.KnowledgeEntry = new KnowledgeEntry();
					}
				}
				if (knowledgeEntryFeedback.LoadSpan.Customer.Load && knowledgeEntryFeedback.LoadSpan.Customer.State != LoadSpanState.Dirty)
				{
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_CUSTOMER", 0);

					if (tempIdentifier > 0)
					{
						if (tempIdentifier != knowledgeEntryFeedback.Customer.Identifier)
							knowledgeEntryFeedback.Customer = new Customer(tempIdentifier);
					}
					else
					{
						knowledgeEntryFeedback.Customer = new Customer();
					}
				}
				if (knowledgeEntryFeedback.LoadSpan.SupportRepresentative.Load && knowledgeEntryFeedback.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
				{
					tempIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_REP", 0);

					if (tempIdentifier > 0)
					{
						if (tempIdentifier != knowledgeEntryFeedback.SupportRepresentative.Identifier)
							knowledgeEntryFeedback.SupportRepresentative = new SupportRepresentative(tempIdentifier);
					}
					else
					{
						knowledgeEntryFeedback.SupportRepresentative = new SupportRepresentative();
					}
				}

				knowledgeEntryFeedback.SetLoadingStatus(false);
			}

			return knowledgeEntryFeedback;
		}

		/// <summary>
		/// Builds the full SELECT: columns, FROM, joins and WHERE from the query, then either ORDER
		/// BY or, with paging, a ROW_NUMBER wrapper.
		/// </summary>
		protected string GetSelectStatement(KnowledgeEntryFeedbackLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder query = new StringBuilder("SELECT ");
			
			string columnsToSelect = GetColumnsToSelect(loadSpan);

			query.Append(columnsToSelect);

			if (entityQuery != null 
				&& entityQuery.EnablePaging)
			{
				// With paging, a RowNum column is numbered by the sort expression, or by ID when
				// none is given, so that pages are cut in a fixed order.
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					query.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					query.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				query.Append(") as RowNum");
			}

			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				query.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				query.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging, because a paged query is ordered by RowNum in
			// the outer SELECT.
			if (entityQuery != null 
				&& (!string.IsNullOrEmpty(entityQuery.SortExpression))
				&& !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null
				&& entityQuery.EnablePaging)
			{
				// The inner query is wrapped as "SELECT <columns> FROM (<inner>) as
				// KBASE_FEEDBACK" so the outer query can filter on RowNum. The outer column list
				// repeats the inner one, so RowNum is not returned.
				query.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				// StartRowIndex is zero-based and RowNum starts at 1. With StartRowIndex 20 and
				// MaximumRows 10 the filter is "RowNum BETWEEN 21 AND 30".
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
					(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// ID is always selected, because the loaders read it to build each entity. Each other
		/// column is added only if its property is marked to load and is not dirty, the same test
		/// LoadFromReader uses.
		/// </summary>
		protected string GetColumnsToSelect(KnowledgeEntryFeedbackLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Entry.Load && loadSpan.Entry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Entry);
			}
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.Rating.Load && loadSpan.Rating.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Rating);
			}
			if (loadSpan.KnowledgeEntry.Load && loadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.KnowledgeEntryIdentifier);
			}
			if (loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
			}
			if (loadSpan.SupportRepresentative.Load && loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SupportRepresentativeIdentifier);
			}
		
			return columnsToSelect.ToString();
		}

		#endregion
	}
}
