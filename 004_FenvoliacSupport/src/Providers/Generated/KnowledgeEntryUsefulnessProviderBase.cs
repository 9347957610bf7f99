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
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base class for any <see cref="KnowledgeEntryUsefulnessProvider"/> implementation. It exposes Public methods through the
	/// provider model for all the non-base implementations. All the logic in this class is based on the schema properties in 
	/// the DatabaseSchema.
	/// </summary>
	internal abstract class KnowledgeEntryUsefulnessProviderBase : ProviderBase
	{
		#region Definitions

		#region Data Definitions
		
		/// <summary>
		/// Provides static references to <see cref="ColumnInfo"/> instances as well
		/// as value-containing names used to formulate SQL statements for the <see cref="KnowledgeEntryUsefulnessProviderBase"/> type.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region ColumnInfo Definitions

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.ID].
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.COMMENTS].
			/// </summary>
			public static readonly ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.StringStandard);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.IS_USEFUL].
			/// </summary>
			public static readonly ColumnInfo IsUsefulColumn = new ColumnInfo("IS_USEFUL", ParameterType.Boolean, 1);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.IS_NOT_USEFUL].
			/// </summary>
			public static readonly ColumnInfo IsNotUsefulColumn = new ColumnInfo("IS_NOT_USEFUL", ParameterType.Boolean, 1);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.DT_CREATED].
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.ID_KBASE].
			/// </summary>
			public static readonly ColumnInfo KnowledgeEntryIdentifierColumn = new ColumnInfo("ID_KBASE", ParameterType.Int32);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.ID_CUSTOMER].
			/// </summary>
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int32);

			/// <summary>
			/// A <see cref="ColumnInfo"/> instance that encapsulates information for the column [KBASE_USEFULNESS.ID_REP].
			/// </summary>
			public static readonly ColumnInfo SupportRepresentativeIdentifierColumn = new ColumnInfo("ID_REP", ParameterType.Int32);
			#endregion

			#region Referencing Constants

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS] table.
			/// </summary>
			public const string Table = "KBASE_USEFULNESS";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.ID] column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.COMMENTS] column.
			/// </summary>
			public const string Comments = "COMMENTS";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.IS_USEFUL] column.
			/// </summary>
			public const string IsUseful = "IS_USEFUL";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.IS_NOT_USEFUL] column.
			/// </summary>
			public const string IsNotUseful = "IS_NOT_USEFUL";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.DT_CREATED] column.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.ID_KBASE] column.
			/// </summary>
			public const string KnowledgeEntryIdentifier = "ID_KBASE";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.ID_CUSTOMER] column.
			/// </summary>
			public const string CustomerIdentifier = "ID_CUSTOMER";

			/// <summary>
			/// A constant value representing the [KBASE_USEFULNESS.ID_REP] column.
			/// </summary>
			public const string SupportRepresentativeIdentifier = "ID_REP";

			#endregion

			#region Methods

			/// <summary>
			/// This method is used to resolve property names to database column or table names. This method replaces all instances of properties with their actual
			/// database equivalent allowing for database agnostic entity queries.
			/// </summary>
			/// <param name="valueContainingPropertyName">A <see cref="String"/> value containing the property name.</param>
			/// <param name="tableAlias">A <see cref="String"/> value containing an alias which will be used in front of column names.</param>
			/// <returns>A <see cref="String"/> value containing a database column or table name.</returns>
			/// <exception cref="NotSupportedException">Thrown if a property name cannot be resolved. This indicates a programming error.</exception>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias falls back to the table name, so columns come out as
				// KBASE_USEFULNESS.x, the same form the select list uses.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}
				string tableAliasPeriodSeparator = tableAlias + ".";

				//
				// Check for properties from reference tables first.
				// 
					
				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);
					// The alias is the target table, two underscores, then the foreign key column,
					// here "KBASE__ID_KBASE". It must match the one AddJoinsForPropertyName
					// declares. For example, "KnowledgeEntry.X" is passed on as "X" with that
					// alias.
					return KnowledgeEntryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "KBASE", KnowledgeEntryIdentifier));
				}
					
				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", CustomerIdentifier));
				}
					
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier));
				}
					

				// A name matches only on its own or followed by a space, so a trailing sort
				// direction passes through. For example, "CreatedDate DESC" with no alias becomes
				// "KBASE_USEFULNESS.DT_CREATED DESC". Replace rewrites every occurrence in the
				// string.
				if ((valueContainingPropertyName.Equals("Identifier")) || 
					(valueContainingPropertyName.StartsWith("Identifier ")))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAliasPeriodSeparator + DataDefinitionsBase.Identifier);
				}

				if ((valueContainingPropertyName.Equals("Comments")) || 
					(valueContainingPropertyName.StartsWith("Comments ")))
				{
					return valueContainingPropertyName.Replace("Comments", tableAliasPeriodSeparator + DataDefinitionsBase.Comments);
				}

				if ((valueContainingPropertyName.Equals("IsUseful")) || 
					(valueContainingPropertyName.StartsWith("IsUseful ")))
				{
					return valueContainingPropertyName.Replace("IsUseful", tableAliasPeriodSeparator + DataDefinitionsBase.IsUseful);
				}

				if ((valueContainingPropertyName.Equals("IsNotUseful")) || 
					(valueContainingPropertyName.StartsWith("IsNotUseful ")))
				{
					return valueContainingPropertyName.Replace("IsNotUseful", tableAliasPeriodSeparator + DataDefinitionsBase.IsNotUseful);
				}

				if ((valueContainingPropertyName.Equals("CreatedDate")) || 
					(valueContainingPropertyName.StartsWith("CreatedDate ")))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAliasPeriodSeparator + DataDefinitionsBase.CreatedDate);
				}


				// Only the five names above and the three prefixes resolve. The foreign key
				// properties themselves are not listed and end up here.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// This method is used to resolve property names to the name of the table where the column is defined. This method is used to resolve names 
			/// to database tables when dynamically building queries during complicated inner joins.
			/// are defined in the primary table of the <see cref="KnowledgeEntryUsefulnessProviderBase"/> type. This method replaces all instances of
			/// properties with their actual database equivalent allowing for database agnostic entity queries.
			/// </summary>
			/// <param name="valueContainingPropertyName">A <see cref="String"/> value containing the property name.</param>
			/// <param name="joins">A <see cref="List{T}"/> of <see cref="String"/> values that defines the JOIN statments.</param>
			/// <param name="innerJoin">A <see cref="Boolean"/> value indicating whether to use an INNER or LEFT OUTER join.</param>
			/// <param name="tableAlias">A <see cref="String"/> value containing an alias which will be used in front of column names.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// This uses the same default as ResolvePropertyName, so the ON clause qualifies
				// this side as KBASE_USEFULNESS when no alias is given. A name without one of the
				// prefixes below adds no join.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				//
				// Check for properties from table references. We must add these references in the where clause, and then not append
				// the constructed statement because it is constructed in a call to another ProviderBase class. Note that we
				// create a SQL association primarily because we want to avoid name collisions and ambiguities in the SQL Where Clause,
				// but in addition to specify an alternate SQL join condition.
				//
				string joinTableAlias;
						
				if (valueContainingPropertyName.StartsWith("KnowledgeEntry."))
				{
					// This alias must be exactly the string ResolvePropertyName builds for the
					// same prefix, or resolved columns would refer to an alias no join declares.
					joinTableAlias = string.Format("{0}__{1}", "KBASE", KnowledgeEntryIdentifier); 
					// Joins are deduplicated by alias, because a second property under the same
					// prefix must not add another JOIN with the same alias, which SQL Server
					// rejects. For example, with innerJoin false and no alias this adds " LEFT
					// OUTER JOIN KBASE AS KBASE__ID_KBASE ON KBASE_USEFULNESS.ID_KBASE =
					// KBASE__ID_KBASE.ID".
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "KBASE", joinTableAlias, tableAlias, KnowledgeEntryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("KnowledgeEntry.", string.Empty);
					// The rest of the path is passed on with the join alias, so deeper paths add
					// their joins relative to KBASE__ID_KBASE rather than to this table.
					KnowledgeEntryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
					
				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", CustomerIdentifier); 
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
					
				if (valueContainingPropertyName.StartsWith("SupportRepresentative."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", SupportRepresentativeIdentifier); 
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, SupportRepresentativeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SupportRepresentative.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
					
			}

			#endregion
		}
		#endregion
		#endregion

		#region Methods

		#region Get
		/// <summary>
		/// This method returns a entity with the supplied identifier.
		/// </summary>
		/// <param name="identifier">A <see cref="System.Int32"/> instance specify what <see cref="KnowledgeEntryUsefulness"/> to return.</param> 
		/// <param name="loadSpan">A <see cref="KnowledgeEntryUsefulnessLoadSpan"/> instance that defines what properties and relationships to load and excluded on the resulting entity.</param>
		/// <returns>A <see cref="KnowledgeEntryUsefulness"/> instance. If the instance is not successfully returned a <see cref="FenvoliaException"/> is thrown. If an instance
		/// is not matched an empty instance with not Identifier is returned.</returns> 
        /// <exception cref="EntryNotFoundException">Thrown if an entry is not found with the supplied identifier.</exception>
		internal virtual KnowledgeEntryUsefulness Get(int identifier, KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			//
			// Validate Arguments
			//
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			//
			// Load entity from DataAccessService
			//
			KnowledgeEntryUsefulness knowledgeEntryUsefulness = new KnowledgeEntryUsefulness(identifier, loadSpan);

			// Load throws EntryNotFoundException when no row matches, so this never returns an
			// unfilled entity.
			return Load(knowledgeEntryUsefulness);
		}

		/// <summary>
		/// This method fills an entitybase with the specific data.
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> instance to fill.</param>
		/// <exception cref="EntryNotFoundException">Thrown if an entry is not found with the supplied identifier.</exception>
		internal virtual void Fill(KnowledgeEntryUsefulnessBase knowledgeEntryUsefulness)
		{
			Load(knowledgeEntryUsefulness);
		}

		#endregion

		#region Insert
				
		/// <summary>
		/// This method persists a <see cref="KnowledgeEntryUsefulness"/> instance to the database. The supplied instance will 
		/// have its Identifier property set upon successful database insertion. The LoadSpan property on the supplied instance must
		/// also be in either the Dirty or New state. If the load span is in the clean state the insert will not be executed. If the 
		/// LoadSpan is in the New state the supplied instance will not be modified upon database insertion, if the LoadSpan state is
		/// Dirty the supplied instance will be updated core properties such as the Identifier property.
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> instance to persist.</param>
		internal virtual void Insert(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
		{
			Insert(knowledgeEntryUsefulness, true);
		}

		/// <summary>
		/// This method persists a <see cref="KnowledgeEntryUsefulness"/> instance to the database. The supplied instance will 
		/// have its Identifier property set upon successful database insertion. The LoadSpan property on the supplied instance must
		/// also be in either the Dirty or New state. If the load span is in the clean state the insert will not be executed. If the 
		/// LoadSpan is in the New state the supplied instance will not be modified upon database insertion, if the LoadSpan state is
		/// Dirty the supplied instance will be updated core properties such as the Identifier property.
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> instance to persist.</param>
		/// <param name="reTryOnSqlException">A <see cref="Boolean"/> value indicating whether to re-try the insertion if a deadlock exception occurs.</param>
		private void Insert(KnowledgeEntryUsefulness knowledgeEntryUsefulness, bool reTryOnSqlException)
		{
			//
			// Validate Arguments
			//
			ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness", false);
			ValidateLoadSpan(knowledgeEntryUsefulness.LoadSpan, "knowledgeEntryUsefulness.LoadSpan");

			//
			// Build INSERT statement and insert entity.
			//
			int identifier = 0;
			try
			{
				StringBuilder sqlProc = new StringBuilder("INSERT INTO KBASE_USEFULNESS");
				if (knowledgeEntryUsefulness.LoadSpan.IsDirty)
				{
					sqlProc.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (knowledgeEntryUsefulness.LoadSpan.Comments.State == LoadSpanState.Dirty)
					{
						// Null is passed as DBNull.Value so the column is written as SQL NULL;
						// ADO.NET does not send a null parameter value as NULL.
						if (knowledgeEntryUsefulness.Comments == null)
						{
							DataAccessService.AddParameter(@"@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(@"@Comments", DataDefinitionsBase.CommentsColumn, knowledgeEntryUsefulness.Comments);
						}
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.Comments);
						values.Append(@"@Comments,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.IsUseful.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(@"@IsUseful", DataDefinitionsBase.IsUsefulColumn, knowledgeEntryUsefulness.IsUseful);
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.IsUseful);
						values.Append(@"@IsUseful,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.IsNotUseful.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter(@"@IsNotUseful", DataDefinitionsBase.IsNotUsefulColumn, knowledgeEntryUsefulness.IsNotUseful);
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.IsNotUseful);
						values.Append(@"@IsNotUseful,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue marks an unset date and is written as NULL, matching
						// the MinValue default LoadFromReader uses for a NULL column.
						if (knowledgeEntryUsefulness.CreatedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter(@"@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(@"@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntryUsefulness.CreatedDate);
						}
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append(@"@CreatedDate,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
					{
						// A related entity that is null or not yet saved has no database key, so
						// the foreign key is written as NULL.
						if (knowledgeEntryUsefulness.KnowledgeEntry == null || knowledgeEntryUsefulness.KnowledgeEntry.IsNew)
						{
							DataAccessService.AddParameter(@"@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(@"@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, knowledgeEntryUsefulness.KnowledgeEntry.Identifier);
						}
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.KnowledgeEntryIdentifier);
						values.Append(@"@KnowledgeEntryIdentifier,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntryUsefulness.Customer == null || knowledgeEntryUsefulness.Customer.IsNew)
						{
							DataAccessService.AddParameter(@"@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(@"@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, knowledgeEntryUsefulness.Customer.Identifier);
						}
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.CustomerIdentifier);
						values.Append(@"@CustomerIdentifier,");
					}
					if (knowledgeEntryUsefulness.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
					{
						if (knowledgeEntryUsefulness.SupportRepresentative == null || knowledgeEntryUsefulness.SupportRepresentative.IsNew)
						{
							DataAccessService.AddParameter(@"@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter(@"@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, knowledgeEntryUsefulness.SupportRepresentative.Identifier);
						}
						sqlProc.AppendFormat(@"[{0}],", DataDefinitionsBase.SupportRepresentativeIdentifier);
						values.Append(@"@SupportRepresentativeIdentifier,");
					}

					// Every column and value was appended with a trailing comma, and the last one
					// is removed before both lists are closed. For example: "INSERT INTO
					// KBASE_USEFULNESS ([IS_USEFUL],[ID_KBASE]) VALUES
					// (@IsUseful,@KnowledgeEntryIdentifier)".
					sqlProc.Remove(sqlProc.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					sqlProc.Append(")");
				
					sqlProc.Append(values.ToString());
				}
				else
				{
					sqlProc.Append(" DEFAULT VALUES");
				}

				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, sizeof(int));
				// The SET runs in the same batch as the INSERT, so SCOPE_IDENTITY returns the ID
				// generated by this statement and not one from a trigger or another session.
				sqlProc.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sqlProc.ToString());
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the insertion if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					// 1205 is the SQL Server error raised for a deadlock victim, whose work is
					// rolled back, so running the statement again does not apply it twice. The
					// retry passes false, so there is at most one extra attempt, and a second
					// deadlock propagates.
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					//
					// Clear query as the outer scope of this method will attempt to clear them also.
					//
					DataAccessService.ClearParameters();

					// Parameters are cleared first because the retry adds every @ name again, and
					// the same name added twice would collide.
					Insert(knowledgeEntryUsefulness, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//
				// You must always clear parameters in the providers!
				//
				DataAccessService.ClearParameters();
			}

			//
			// Set the instance.LoadSpan.Identifier value as it is the auto-incrementing field
			//
			knowledgeEntryUsefulness.SetIdentifier(identifier);
		}
		#endregion

		#region Update
		/// <summary>
		/// This method persists a <see cref="KnowledgeEntryUsefulness"/> instance to the database. The supplied instance will 
		/// have this instances LoadSpan property checked to determine if an update is needed. If there are no changes the update
		/// is not executed. Upon success the supplied instances LoadSpan is reset.
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> instance to persist.</param>
		internal virtual void Update(KnowledgeEntryUsefulness knowledgeEntryUsefulness)
		{
			Update(knowledgeEntryUsefulness, true);
		}

		/// <summary>
		/// This method persists a <see cref="KnowledgeEntryUsefulness"/> instance to the database. The supplied instance will 
		/// have this instances LoadSpan property checked to determine if an update is needed. If there are no changes the update
		/// is not executed. Upon success the supplied instances LoadSpan is reset.
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> instance to persist.</param>
		/// <param name="reTryOnSqlException">A <see cref="Boolean"/> value indicating whether to re-try the update if a deadlock exception occurs.</param>
		private void Update(KnowledgeEntryUsefulness knowledgeEntryUsefulness, bool reTryOnSqlException)
		{
			//
			// Validate Arguments
			//
			ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");
			ValidateLoadSpan(knowledgeEntryUsefulness.LoadSpan, "knowledgeEntryUsefulness.LoadSpan");

			//
			// Check to see if any updates are needed. Check all columns, except the primary key, with a Dirty LoadSpanState.
			// Return if no columns are to be saved.
			//
			if (!knowledgeEntryUsefulness.LoadSpan.IsBaseDirty)
			{
				// This return comes before the try, so no parameters have been added and none need
				// clearing.
				return;
			}

			//
			// Build UPDATE-SET statement.
			//
			StringBuilder sqlProc = new StringBuilder("UPDATE KBASE_USEFULNESS SET ");
			try
			{
				if (knowledgeEntryUsefulness.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(@"@Comments", DataDefinitionsBase.CommentsColumn, knowledgeEntryUsefulness.Comments);
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.IsUseful.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(@"@IsUseful", DataDefinitionsBase.IsUsefulColumn, knowledgeEntryUsefulness.IsUseful);
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.IsUseful, " = @IsUseful,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.IsNotUseful.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter(@"@IsNotUseful", DataDefinitionsBase.IsNotUsefulColumn, knowledgeEntryUsefulness.IsNotUseful);
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.IsNotUseful, " = @IsNotUseful,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryUsefulness.CreatedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter(@"@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(@"@CreatedDate", DataDefinitionsBase.CreatedDateColumn, knowledgeEntryUsefulness.CreatedDate);
					}
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryUsefulness.KnowledgeEntry.IsNew)
					{
						DataAccessService.AddParameter(@"@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(@"@KnowledgeEntryIdentifier", DataDefinitionsBase.KnowledgeEntryIdentifierColumn, knowledgeEntryUsefulness.KnowledgeEntry.Identifier);
					}
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.KnowledgeEntryIdentifier, " = @KnowledgeEntryIdentifier,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.Customer.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryUsefulness.Customer.IsNew)
					{
						DataAccessService.AddParameter(@"@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(@"@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, knowledgeEntryUsefulness.Customer.Identifier);
					}
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
				}
				if (knowledgeEntryUsefulness.LoadSpan.SupportRepresentative.State == LoadSpanState.Dirty)
				{
					if (knowledgeEntryUsefulness.SupportRepresentative.IsNew)
					{
						DataAccessService.AddParameter(@"@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter(@"@SupportRepresentativeIdentifier", DataDefinitionsBase.SupportRepresentativeIdentifierColumn, knowledgeEntryUsefulness.SupportRepresentative.Identifier);
					}
					sqlProc.AppendFormat(@"[{0}]{1}", DataDefinitionsBase.SupportRepresentativeIdentifier, " = @SupportRepresentativeIdentifier,");
				}

				// Each assignment ends with a comma, and the last one is dropped. For example:
				// "UPDATE KBASE_USEFULNESS SET [IS_USEFUL] = @IsUseful WHERE ID = @identifier".
				sqlProc.Remove(sqlProc.Length - 1, 1);
				sqlProc.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter(@"@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryUsefulness.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlProc.ToString());
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the update if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					//
					// Clear query as the outer scope of this method will attempt to clear them also.
					//
					DataAccessService.ClearParameters();

					// Parameters are cleared first because the retry adds every @ name again,
					// including @identifier.
					Update(knowledgeEntryUsefulness, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				//
				// You must always clear parameters in the providers!
				//
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Load - Overloads

		protected KnowledgeEntryUsefulness Load(KnowledgeEntryUsefulnessBase knowledgeEntryUsefulness)
		{
			//
			// Validate Arguments
			//
			ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

			EntityQuery query = new EntityQuery();
			// The condition refers to @identifier, which is added below. It is cleared in finally
			// only after the inner Load, including any retry, has finished.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			try
			{
				//
				// Populate the specific supplied operation.
				//

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, knowledgeEntryUsefulness.Identifier);

				return Load(knowledgeEntryUsefulness, query);
			}
			finally
			{
				//
				// You must always clear parameters in the providers!
				//
				DataAccessService.ClearParameters();
			}
		}
		protected KnowledgeEntryUsefulness Load(KnowledgeEntryUsefulnessBase knowledgeEntryUsefulness, EntityQuery entityQuery)
		{
			return Load(knowledgeEntryUsefulness, entityQuery, true);
		}

		/// <summary>
		/// Fills the supplied instance from the first row matched by entityQuery and retries once
		/// on deadlock.
		/// </summary>
		private KnowledgeEntryUsefulness Load(KnowledgeEntryUsefulnessBase knowledgeEntryUsefulness, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			//
			// Validate Arguments
			//
			ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

			//
			// Load entity from DataAccessService
			//
			IDataReader reader = null;
			try
			{
				reader = GetReader(knowledgeEntryUsefulness.LoadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					//
					// If an entity was found firstly load the reader into the instance, and then load the rest of the asked for foriegn entity associations.
					//
					return LoadFromReader(knowledgeEntryUsefulness as KnowledgeEntryUsefulness, reader);
				}
				else
				{
					// A missing row throws EntryNotFoundException rather than returning null. It
					// is not a SqlException, so it is never retried.
					EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					notFoundException.AdditionalInformation.Add("Identifier", knowledgeEntryUsefulness.Identifier.ToString());

					throw notFoundException;
				}
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the select if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					if (reader != null)
					{
						reader.Close();
					}
					// Parameters are not cleared on this retry. The @identifier added by the
					// one-argument Load must still be present for the second SELECT. The reader is
					// closed first so the retry does not open a new reader while this one is still
					// open.
					return Load(knowledgeEntryUsefulness, entityQuery, false);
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

		protected KnowledgeEntryUsefulness Load(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		private KnowledgeEntryUsefulness Load(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			//
			// Validate Arguments
			//
			ValidateLoadSpan(loadSpan, "loadSpan");

			//
			// Load entity from DataAccessService
			//
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if ((reader != null) && (reader.Read()))
				{
					// The identifier comes from the ID column, which GetColumnsToSelect always
					// includes. No matching row returns null here, unlike the entity-based Load,
					// which throws.
					return LoadFromReader(new KnowledgeEntryUsefulness(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the select if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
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
		#endregion

		#region LoadCollection
		protected virtual KnowledgeEntryUsefulnessCollection LoadCollection(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// With no query, the command timeout defaults to 30 seconds.
			return LoadCollection(loadSpan, entityQuery, (entityQuery == null) ? 30 : entityQuery.SqlTimeout);
		}

		protected virtual KnowledgeEntryUsefulnessCollection LoadCollection(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private KnowledgeEntryUsefulnessCollection LoadCollection(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			//
			// Validate Arguments
			//
			ValidateLoadSpan(loadSpan, "loadSpan");

			//
			// Load entity from DataAccessService
			//
			IDataReader reader = null;
			KnowledgeEntryUsefulnessCollection collectionToReturn = new KnowledgeEntryUsefulnessCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if ((reader != null) && (reader.Read()))
				{
					// IsLoading is set only while rows are being added. An empty result returns an
					// empty collection, never null.
					collectionToReturn.IsLoading = true;
					KnowledgeEntryUsefulness entity = null;
					// A do-while is used because the Read in the if condition has already
					// positioned the reader on the first row.
					do
					{
						//
						// Load the base entity from the database.
						//
						entity = new KnowledgeEntryUsefulness(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						collectionToReturn.Add(LoadFromReader(entity, reader));
					}
					while (reader.Read());

					collectionToReturn.IsLoading = false;
				}

				return collectionToReturn;
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the select if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					if (reader != null)
					{
						reader.Close();
					}
					// The retry builds a fresh collection, so rows read before the deadlock are
					// discarded rather than added twice.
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
			return GetCollectionCount(entityQuery, (entityQuery == null) ? 30 : entityQuery.SqlTimeout);
		}

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			//
			// Build custom SQL
			//
			StringBuilder queryToExecute = new StringBuilder();
			// The count uses the same join and where clauses as the select, but no sort or paging,
			// so it gives the total of matching rows across all pages.
			queryToExecute.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				queryToExecute.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				queryToExecute.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}	
			try
			{
				// COUNT returns int in SQL Server, which is what the cast expects.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, queryToExecute.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				//
				// Check if this exception is a deadlock error and reTryOnSqlException is true. Since this is a new entity we know we can safely retry
				// the select if possible. If the exception is not a deadlock we simply re-throw.
				//
				if (reTryOnSqlException == true && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format(@"A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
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

		#region ProcedureMethods

		protected IDataReader GetReader(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds. The single-entity Load paths go through it, so
			// they do not use the query's SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}
		protected IDataReader GetReader(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
            ValidateLoadSpan(loadSpan, "loadSpan");
	
			IDataReader reader = null;
			// GetSelectStatement adds no parameters. Any the query refers to must already be on
			// DataAccessService, as the one-argument Load does for @identifier.
			string selectStatement = GetSelectStatement(loadSpan,entityQuery);

			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// This method constructs a SQL Select statement for the KnowledgeEntryUsefulness type
		/// and populates the <see cref="DataAccessService"/> instance with the parameters and
		/// parameter values to be used in the query.
		/// </summary>
		/// <param name="loadSpan">A <see cref="KnowledgeEntryUsefulnessLoadSpan"/> instance defining what properties to load and therefor to include in the SELECT statment.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> instance defining the filter statement.</param>
		protected string GetSelectStatement(KnowledgeEntryUsefulnessLoadSpan loadSpan, EntityQuery entityQuery)
		{
 			ValidateLoadSpan(loadSpan, "loadSpan");
  				
			StringBuilder selectStatement = new StringBuilder("SELECT ");
			
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);
										
			//
			// Add the row number column if paging
			//
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// SQL Server does not allow ORDER BY inside a derived table without TOP, so when
				// paging the sort order goes into ROW_NUMBER instead of a trailing ORDER BY.
				// ROW_NUMBER needs an ordering, so ID is used when no sort expression is given.
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					selectStatement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table,DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
				selectStatement.Append(") as RowNum");
			}
			
			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			//
			// Add the join and where clauses
			//
			if (entityQuery != null)
			{
				selectStatement.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				selectStatement.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			
			//
			// Add the sortExpression if not paging otherwise sorting will be handled below
			//
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}",entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}
			
			//
			// At the end append the row_number between start and end row
			//
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps everything built so far in a derived table, because the RowNum
				// alias can only be filtered on from an outer query. The outer column list is the
				// same string as the inner one, so the two cannot drift apart.
				selectStatement.Insert(0, string.Format("SELECT {0} FROM (",columnsToSelect));
				// The derived table takes the table name as its alias so the outer SELECT can
				// reuse columnsToSelect, whose columns are all qualified as KBASE_USEFULNESS.x.
				// StartRowIndex is zero-based and ROW_NUMBER starts at 1. For example,
				// StartRowIndex 20 with MaximumRows 10 gives RowNum BETWEEN 21 AND 30.
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table,(entityQuery.StartRowIndex + 1).ToString(),(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			
			return selectStatement.ToString();
		}

		protected string GetColumnsToSelect(KnowledgeEntryUsefulnessLoadSpan loadSpan)
		{
			StringBuilder columnsToReturn = new StringBuilder();
			columnsToReturn.AppendFormat("{0}.{1}",DataDefinitionsBase.Table,DataDefinitionsBase.Identifier);
			// Dirty properties are left out for the same reason LoadFromReader skips them: the
			// in-memory value is newer than the stored one. ID is always selected because every
			// loader builds its entity from it.
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.Comments);
			}
			if (loadSpan.IsUseful.Load && loadSpan.IsUseful.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.IsUseful);
			}
			if (loadSpan.IsNotUseful.Load && loadSpan.IsNotUseful.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.IsNotUseful);
			}
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.KnowledgeEntry.Load && loadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.KnowledgeEntryIdentifier);
			}
			if (loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.CustomerIdentifier);
			}
			if (loadSpan.SupportRepresentative.Load && loadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
			{
				columnsToReturn.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table,DataDefinitionsBase.SupportRepresentativeIdentifier);
			}
			return columnsToReturn.ToString();
		}
		#endregion

		#region LoadFromReader
		/// <summary>
		/// This method creates a instance of the entity defined in the supplied IDataReader object. This method is slightly different in that it takes 
		/// a LoadSpan object and a KnowledgeEntryUsefulness object and loads the database values from the reader into the supplied instance
		/// </summary>
		/// <param name="knowledgeEntryUsefulness">A <see cref="KnowledgeEntryUsefulness"/> to load with data.</param>
		/// <param name="reader">A <see cref="IDataReader"/> instance open at the row.</param>
		protected KnowledgeEntryUsefulness LoadFromReader(KnowledgeEntryUsefulness knowledgeEntryUsefulness, IDataReader reader)
		{
			//
			// Validate Arguments
			//
			ValidateEntity(knowledgeEntryUsefulness, "knowledgeEntryUsefulness");

			// With LoadProperties false, only the identifier set at construction is kept and the
			// reader is not read.
			if (knowledgeEntryUsefulness.LoadSpan.LoadProperties)
			{
				knowledgeEntryUsefulness.SetLoadingStatus(true);
				// Each property is read only under the same Load and not-Dirty test that
				// GetColumnsToSelect uses to choose columns. The two must stay in step, because
				// values are looked up by column name and a column left out of the SELECT is not
				// in the reader. Dirty properties are skipped so unsaved edits are not overwritten
				// by the stored value.
				if (knowledgeEntryUsefulness.LoadSpan.Comments.Load && knowledgeEntryUsefulness.LoadSpan.Comments.State != LoadSpanState.Dirty)
				{
					// NULL comes back as an empty string, so a stored NULL and an empty comment
					// look the same after loading. The bit columns below read NULL as false.
					knowledgeEntryUsefulness.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
				}
				if (knowledgeEntryUsefulness.LoadSpan.IsUseful.Load && knowledgeEntryUsefulness.LoadSpan.IsUseful.State != LoadSpanState.Dirty)
				{
					knowledgeEntryUsefulness.IsUseful = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsUseful, false);
				}
				if (knowledgeEntryUsefulness.LoadSpan.IsNotUseful.Load && knowledgeEntryUsefulness.LoadSpan.IsNotUseful.State != LoadSpanState.Dirty)
				{
					knowledgeEntryUsefulness.IsNotUseful = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsNotUseful, false);
				}
				if (knowledgeEntryUsefulness.LoadSpan.CreatedDate.Load && knowledgeEntryUsefulness.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// NULL maps to DateTime.MinValue, the same value Insert and Update turn back
					// into NULL, so an unset date survives a round trip.
					knowledgeEntryUsefulness.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				// One variable is reused for all three foreign keys, and each block assigns it
				// before use.
				int foriegnIdentifier = 0;
				if (knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.Load && knowledgeEntryUsefulness.LoadSpan.KnowledgeEntry.State != LoadSpanState.Dirty)
				{
					foriegnIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.KnowledgeEntryIdentifier, 0);
					// A foreign key of 0, or NULL (read as 0), becomes an empty related entity.
					// The same key as the current reference keeps the existing instance and
					// whatever it already holds. A different key replaces it with a new instance
					// that carries only the key.
					if (foriegnIdentifier > 0)
					{
						if (foriegnIdentifier != knowledgeEntryUsefulness.KnowledgeEntry.Identifier)
						{
							knowledgeEntryUsefulness.KnowledgeEntry = new KnowledgeEntry(foriegnIdentifier);
						}
					}
					else
					{
						knowledgeEntryUsefulness.KnowledgeEntry = new KnowledgeEntry();
					}
				}
				if (knowledgeEntryUsefulness.LoadSpan.Customer.Load && knowledgeEntryUsefulness.LoadSpan.Customer.State != LoadSpanState.Dirty)
				{
					foriegnIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerIdentifier, 0);
					if (foriegnIdentifier > 0)
					{
						if (foriegnIdentifier != knowledgeEntryUsefulness.Customer.Identifier)
						{
							knowledgeEntryUsefulness.Customer = new Customer(foriegnIdentifier);
						}
					}
					else
					{
						knowledgeEntryUsefulness.Customer = new Customer();
					}
				}
				if (knowledgeEntryUsefulness.LoadSpan.SupportRepresentative.Load && knowledgeEntryUsefulness.LoadSpan.SupportRepresentative.State != LoadSpanState.Dirty)
				{
					foriegnIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SupportRepresentativeIdentifier, 0);
					if (foriegnIdentifier > 0)
					{
						if (foriegnIdentifier != knowledgeEntryUsefulness.SupportRepresentative.Identifier)
						{
							knowledgeEntryUsefulness.SupportRepresentative = new SupportRepresentative(foriegnIdentifier);
						}
					}
					else
					{
						knowledgeEntryUsefulness.SupportRepresentative = new SupportRepresentative();
					}
				}
				knowledgeEntryUsefulness.SetLoadingStatus(false);
			}
			return knowledgeEntryUsefulness;
		}
		#endregion
	}
}
