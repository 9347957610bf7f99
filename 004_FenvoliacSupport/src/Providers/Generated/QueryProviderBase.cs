/*
 * Reads and writes rows of the QUERIES table as Query entities through a shared DataAccessService.
 * Reads go from Load or LoadCollection through GetReader. GetReader builds SQL with
 * GetSelectStatement and GetColumnsToSelect, then LoadFromReader copies the current row into the
 * entity. Insert and Update write only the properties whose load-span state is Dirty. Parameters
 * are added to DataAccessService before the statement that uses them runs, and are cleared in
 * finally blocks, so an @identifier added by one method is visible to every SQL call made before
 * it is cleared. Each database operation except GetDuplicateEntity catches SQL Server error 1205
 * (deadlock victim), logs a warning and runs itself once more with retrying switched off.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;

namespace Fenvolia.cSupport.Providers.Generated
{
	internal abstract partial class QueryProviderBase : ProviderBase
	{
        #region Methods

		#region Get

		/// <summary>
		/// Retrieves an entity with the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the kind of entity to retrieve.</param>
		/// <param name="loadSpan">Specifies the properties of the entity to load.</param>
		/// <returns>Query that has the identifier.</returns>
		internal virtual Query Get(int identifier, QueryLoadSpan loadSpan)
		{
			// Both checks run before any SQL is built, so an invalid identifier or load span fails
			// without touching the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			// A new entity carries only the identifier and the requested load span. Load then
			// selects the columns that span marks for loading and fills them.
			Query query = new Query(identifier, loadSpan);

			// Raises EntryNotFoundException when no row has the identifier, instead of returning
			// null.
			return Load(query);
		}

		#endregion

		#region Fill

		/// <summary>
		/// Fills the specified query entity with the properties that are specified by its load span.
		/// </summary>
		/// <param name="query">The query entity to fill.</param>
		internal virtual void Fill(QueryBase query)
		{
			// The result is not needed: LoadFromReader fills the same object it is given and
			// returns it. The object is cast to Query inside Load, so it must be a Query at run
			// time.
			Load(query);
		}

		#endregion

		#region Insert

		/// <summary>
		/// Inserts an entity into the database.
		/// </summary>
		/// <param name="query">The <see cref="Query"/> that is being inserted.</param>
		internal virtual void Insert(Query query)
		{
			// Starts with retrying enabled, so one deadlock on the first attempt leads to exactly
			// one more attempt.
			Insert(query, true);
		}

		private void Insert(Query query, bool reTryOnSqlException)
		{
			ValidateEntity(query, "query", false);
			ValidateLoadSpan(query.LoadSpan, "query.LoadSpan");

			// Stays 0 if the output parameter is never read. The retry path returns before the
			// SetIdentifier call that uses it, so that 0 is not applied.
			int newIdentifier = 0;
			try
			{
				StringBuilder sqlStatement = new StringBuilder("INSERT INTO QUERIES");

				// When no property is dirty, the statement is "INSERT INTO QUERIES DEFAULT VALUES"
				// and the database supplies every column value.
				if (query.LoadSpan.IsDirty)
				{
					#region Dirty

					sqlStatement.Append(" (");

					// Column names and parameter names are built in two builders in the same
					// order, so the n-th column in the list lines up with the n-th value in
					// VALUES.
					StringBuilder valueNames = new StringBuilder(" VALUES (");

					#region ViewName

					if (query.LoadSpan.ViewName.State == LoadSpanState.Dirty)
					{
						// A null string is sent as DBNull.Value so the column receives SQL NULL
						// instead of an error for a null parameter value.
						if (query.ViewName == null)
						{
							DataAccessService.AddParameter("@ViewName", DataDefinitionsBase.ViewNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ViewName", DataDefinitionsBase.ViewNameColumn, query.ViewName);
						}

						sqlStatement.AppendFormat("[{0}],", "VIEW_NAME");

						valueNames.Append("@ViewName,");
					}

					#endregion
					#region BaseViewName

					if (query.LoadSpan.BaseViewName.State == LoadSpanState.Dirty)
					{
						if (query.BaseViewName == null)
						{
							DataAccessService.AddParameter("@BaseViewName", DataDefinitionsBase.BaseViewNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@BaseViewName", DataDefinitionsBase.BaseViewNameColumn, query.BaseViewName);
						}

						sqlStatement.AppendFormat("[{0}],", "BASE_VIEW_NAME");

						valueNames.Append("@BaseViewName,");
					}

					#endregion
					#region DisplayName

					if (query.LoadSpan.DisplayName.State == LoadSpanState.Dirty)
					{
						if (query.DisplayName == null)
						{
							DataAccessService.AddParameter("@DisplayName", DataDefinitionsBase.DisplayNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DisplayName", DataDefinitionsBase.DisplayNameColumn, query.DisplayName);
						}

						sqlStatement.AppendFormat("[{0}],", "NAME");

						valueNames.Append("@DisplayName,");
					}

					#endregion
					#region Query

					if (query.LoadSpan.Query.State == LoadSpanState.Dirty)
					{
						if (query.Query == null)
						{
							DataAccessService.AddParameter("@Query", DataDefinitionsBase.QueryColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Query", DataDefinitionsBase.QueryColumn, query.Query);
						}

						sqlStatement.AppendFormat("[{0}],", "SERIALIZED_QUERY");

						valueNames.Append("@Query,");
					}

					#endregion
					#region Categorized

					// Boolean properties cannot be null, so their value is passed directly with no
					// DBNull branch.
					if (query.LoadSpan.Categorized.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Categorized", DataDefinitionsBase.CategorizedColumn, query.Categorized);

						sqlStatement.AppendFormat("[{0}],", "CATEGORIZED");

						valueNames.Append("@Categorized,");
					}

					#endregion
					#region TeamQuery

					if (query.LoadSpan.TeamQuery.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TeamQuery", DataDefinitionsBase.TeamQueryColumn, query.TeamQuery);

						sqlStatement.AppendFormat("[{0}],", "TEAM_QUERY");

						valueNames.Append("@TeamQuery,");
					}

					#endregion
					#region PermissionsAssigneeColumnName

					if (query.LoadSpan.PermissionsAssigneeColumnName.State == LoadSpanState.Dirty)
					{
						if (query.PermissionsAssigneeColumnName == null)
						{
							DataAccessService.AddParameter("@PermissionsAssigneeColumnName", DataDefinitionsBase.PermissionsAssigneeColumnNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PermissionsAssigneeColumnName", DataDefinitionsBase.PermissionsAssigneeColumnNameColumn, query.PermissionsAssigneeColumnName);
						}

						sqlStatement.AppendFormat("[{0}],", "PERMISSIONS_ASSIGNEE_COLUMN_NAME");

						valueNames.Append("@PermissionsAssigneeColumnName,");
					}

					#endregion
					#region PermissionsAuthorColumnName

					if (query.LoadSpan.PermissionsAuthorColumnName.State == LoadSpanState.Dirty)
					{
						if (query.PermissionsAuthorColumnName == null)
						{
							DataAccessService.AddParameter("@PermissionsAuthorColumnName", DataDefinitionsBase.PermissionsAuthorColumnNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PermissionsAuthorColumnName", DataDefinitionsBase.PermissionsAuthorColumnNameColumn, query.PermissionsAuthorColumnName);
						}

						sqlStatement.AppendFormat("[{0}],", "PERMISSIONS_AUTHOR_COLUMN_NAME");

						valueNames.Append("@PermissionsAuthorColumnName,");
					}

					#endregion
					#region PermissionsGroupColumnName

					if (query.LoadSpan.PermissionsGroupColumnName.State == LoadSpanState.Dirty)
					{
						if (query.PermissionsGroupColumnName == null)
						{
							DataAccessService.AddParameter("@PermissionsGroupColumnName", DataDefinitionsBase.PermissionsGroupColumnNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PermissionsGroupColumnName", DataDefinitionsBase.PermissionsGroupColumnNameColumn, query.PermissionsGroupColumnName);
						}

						sqlStatement.AppendFormat("[{0}],", "PERMISSIONS_GROUP_COLUMN_NAME");

						valueNames.Append("@PermissionsGroupColumnName,");
					}

					#endregion
					#region PermissionsLocationColumnName

					if (query.LoadSpan.PermissionsLocationColumnName.State == LoadSpanState.Dirty)
					{
						if (query.PermissionsLocationColumnName == null)
						{
							DataAccessService.AddParameter("@PermissionsLocationColumnName", DataDefinitionsBase.PermissionsLocationColumnNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@PermissionsLocationColumnName", DataDefinitionsBase.PermissionsLocationColumnNameColumn, query.PermissionsLocationColumnName);
						}

						sqlStatement.AppendFormat("[{0}],", "PERMISSIONS_LOCATION_COLUMN_NAME");

						valueNames.Append("@PermissionsLocationColumnName,");
					}

					#endregion
					#region IsCustom

					if (query.LoadSpan.IsCustom.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsCustom", DataDefinitionsBase.IsCustomColumn, query.IsCustom);

						sqlStatement.AppendFormat("[{0}],", "IS_CUSTOM");

						valueNames.Append("@IsCustom,");
					}

					#endregion
					#region RowHighlightColumn

					if (query.LoadSpan.RowHighlightColumn.State == LoadSpanState.Dirty)
					{
						if (query.RowHighlightColumn == null)
						{
							DataAccessService.AddParameter("@RowHighlightColumn", DataDefinitionsBase.RowHighlightColumnColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RowHighlightColumn", DataDefinitionsBase.RowHighlightColumnColumn, query.RowHighlightColumn);
						}

						sqlStatement.AppendFormat("[{0}],", "ROW_HIGHLIGHT_COLUMN");

						valueNames.Append("@RowHighlightColumn,");
					}

					#endregion
					#region RowHighlightCondition

					if (query.LoadSpan.RowHighlightCondition.State == LoadSpanState.Dirty)
					{
						if (query.RowHighlightCondition == null)
						{
							DataAccessService.AddParameter("@RowHighlightCondition", DataDefinitionsBase.RowHighlightConditionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RowHighlightCondition", DataDefinitionsBase.RowHighlightConditionColumn, query.RowHighlightCondition);
						}

						sqlStatement.AppendFormat("[{0}],", "ROW_HIGHLIGHT_CONDITION");

						valueNames.Append("@RowHighlightCondition,");
					}

					#endregion
					#region RowHighlightColor

					if (query.LoadSpan.RowHighlightColor.State == LoadSpanState.Dirty)
					{
						if (query.RowHighlightColor == null)
						{
							DataAccessService.AddParameter("@RowHighlightColor", DataDefinitionsBase.RowHighlightColorColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RowHighlightColor", DataDefinitionsBase.RowHighlightColorColumn, query.RowHighlightColor);
						}

						sqlStatement.AppendFormat("[{0}],", "ROW_HIGHLIGHT_COLOR");

						valueNames.Append("@RowHighlightColor,");
					}

					#endregion
					#region StaticQuickSearchFields

					if (query.LoadSpan.StaticQuickSearchFields.State == LoadSpanState.Dirty)
					{
						if (query.StaticQuickSearchFields == null)
						{
							DataAccessService.AddParameter("@StaticQuickSearchFields", DataDefinitionsBase.StaticQuickSearchFieldsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StaticQuickSearchFields", DataDefinitionsBase.StaticQuickSearchFieldsColumn, query.StaticQuickSearchFields);
						}

						sqlStatement.AppendFormat("[{0}],", "STATIC_QUICK_SEARCH_FIELDS");

						valueNames.Append("@StaticQuickSearchFields,");
					}

					#endregion
					#region Enabled

					if (query.LoadSpan.Enabled.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Enabled", DataDefinitionsBase.EnabledColumn, query.Enabled);

						sqlStatement.AppendFormat("[{0}],", "ENABLED");

						valueNames.Append("@Enabled,");
					}

					#endregion
					#region RepGroupAccessTable

					if (query.LoadSpan.RepGroupAccessTable.State == LoadSpanState.Dirty)
					{
						if (query.RepGroupAccessTable == null)
						{
							DataAccessService.AddParameter("@RepGroupAccessTable", DataDefinitionsBase.RepGroupAccessTableColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@RepGroupAccessTable", DataDefinitionsBase.RepGroupAccessTableColumn, query.RepGroupAccessTable);
						}

						sqlStatement.AppendFormat("[{0}],", "REP_GROUP_ACCESS_TABLE");

						valueNames.Append("@RepGroupAccessTable,");
					}

					#endregion
					#region CategoryGroupAccessColumnName

					if (query.LoadSpan.CategoryGroupAccessColumnName.State == LoadSpanState.Dirty)
					{
						if (query.CategoryGroupAccessColumnName == null)
						{
							DataAccessService.AddParameter("@CategoryGroupAccessColumnName", DataDefinitionsBase.CategoryGroupAccessColumnNameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CategoryGroupAccessColumnName", DataDefinitionsBase.CategoryGroupAccessColumnNameColumn, query.CategoryGroupAccessColumnName);
						}

						sqlStatement.AppendFormat("[{0}],", "CATEGORY_GROUP_ACCESS_COLUMN_NAME");

						valueNames.Append("@CategoryGroupAccessColumnName,");
					}

					#endregion
					#region ModifiedDate

					if (query.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is treated as "no date" and stored as NULL;
						// LoadFromReader uses MinValue as its fallback, so an unset date keeps the
						// same form on both sides.
						if (query.ModifiedDate == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, query.ModifiedDate);
						}

						sqlStatement.AppendFormat("[{0}],", "DT_MODIFIED");

						valueNames.Append("@ModifiedDate,");
					}

					#endregion
					#region Subfolder

					if (query.LoadSpan.Subfolder.State == LoadSpanState.Dirty)
					{
						if (query.Subfolder == null)
						{
							DataAccessService.AddParameter("@Subfolder", DataDefinitionsBase.SubfolderColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Subfolder", DataDefinitionsBase.SubfolderColumn, query.Subfolder);
						}

						sqlStatement.AppendFormat("[{0}],", "SUBFOLDER");

						valueNames.Append("@Subfolder,");
					}

					#endregion
					#region Module

					if (query.LoadSpan.Module.State == LoadSpanState.Dirty)
					{
						// The enum is converted to its integer value to match the Int32 column
						// definition.
						DataAccessService.AddParameter("@Module", DataDefinitionsBase.ModuleColumn, (int)query.Module);

						sqlStatement.AppendFormat("[{0}],", "MODULE");

						valueNames.Append("@Module,");
					}

					#endregion
					#region Author

					if (query.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						// An author that is missing or not yet saved has no usable identifier, so
						// the foreign key is written as NULL.
						if (query.Author == null || query.Author.IsNew)
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, query.Author.Identifier);
						}

						sqlStatement.AppendFormat("[{0}],", "ID_AUTHOR");

						valueNames.Append("@AuthorIdentifier,");
					}

					#endregion

					// Each column and each parameter was appended with a trailing comma; removing
					// it here makes a list such as "([VIEW_NAME],[ENABLED]) VALUES
					// (@ViewName,@Enabled)". This assumes at least one property above appended
					// text; with none, the removal would take away the opening parenthesis
					// instead.
					sqlStatement.Remove(sqlStatement.Length - 1, 1);
					valueNames.Remove(valueNames.Length - 1, 1);
					valueNames.Append(")");

					sqlStatement.Append(")");
					sqlStatement.Append(valueNames.ToString());

					#endregion
				}
				else
				{
					sqlStatement.Append(" DEFAULT VALUES");
				}

				// An output parameter of type Int32 and size 4 receives the new row's key from the
				// SET statement appended below.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);

				// Runs in the same batch as the INSERT. SCOPE_IDENTITY returns the identity
				// produced in this scope, not one produced by a trigger on another table.
				sqlStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());

				// Has to run before the finally block clears the parameters, because the output
				// value is read from the parameter collection.
				DataAccessService.GetParameterValue("@identifier", out newIdentifier);
			}
			catch (SqlException sqlException)
			{
				// Parameters are cleared before the retry because the retry adds the same names
				// again. The early return keeps this outer call from reaching SetIdentifier with
				// its own newIdentifier, which is still 0 after the failure, and overwriting the
				// key set by the retry.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					Insert(query, false);
					return;
				}
				else
				{
					// Any other SQL error, or a deadlock on the retry, propagates unchanged.
					throw;
				}
			}
			finally
			{
				// Runs on success, failure and after a retry, so no parameter from this insert
				// stays behind for the next statement on the shared DataAccessService.
				DataAccessService.ClearParameters();
			}

			// The generated key is given to the entity only after a successful execute.
			query.SetIdentifier(newIdentifier);
		}

		#endregion

		#region Update

		/// <summary>
		/// Updates the specified entity.
		/// </summary>
		/// <param name="query">The entity that is being updated.</param>
		internal virtual void Update(Query query)
		{
			// Starts with retrying enabled; the private overload runs at most twice.
			Update(query, true);
		}

		private void Update(Query query, bool reTryOnSqlException)
		{
			ValidateEntity(query, "query");
			ValidateLoadSpan(query.LoadSpan, "query.LoadSpan");

			// When no column-backed property is dirty, the method returns without SQL and without
			// adding parameters. This check also keeps the comma removal below from operating on
			// "UPDATE QUERIES SET ".
			if (!((QueryLoadSpanBase)query.LoadSpan).IsBaseDirty) return;

			StringBuilder sqlStatement = new StringBuilder("UPDATE QUERIES SET ");

			try
			{
				#region ViewName

				if (query.LoadSpan.ViewName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ViewName", DataDefinitionsBase.ViewNameColumn, query.ViewName);

					// Each dirty property appends "[COLUMN] = @Param,". With DisplayName and
					// Enabled dirty, the statement becomes "UPDATE QUERIES SET [NAME] =
					// @DisplayName,[ENABLED] = @Enabled WHERE ID = @identifier".
					sqlStatement.AppendFormat("[{0}]{1}", "VIEW_NAME", " = @ViewName,");
				}

				#endregion
				#region BaseViewName

				if (query.LoadSpan.BaseViewName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@BaseViewName", DataDefinitionsBase.BaseViewNameColumn, query.BaseViewName);

					sqlStatement.AppendFormat("[{0}]{1}", "BASE_VIEW_NAME", " = @BaseViewName,");
				}

				#endregion
				#region DisplayName

				if (query.LoadSpan.DisplayName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DisplayName", DataDefinitionsBase.DisplayNameColumn, query.DisplayName);

					sqlStatement.AppendFormat("[{0}]{1}", "NAME", " = @DisplayName,");
				}

				#endregion
				#region Query

				if (query.LoadSpan.Query.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Query", DataDefinitionsBase.QueryColumn, query.Query);

					sqlStatement.AppendFormat("[{0}]{1}", "SERIALIZED_QUERY", " = @Query,");
				}

				#endregion
				#region Categorized

				if (query.LoadSpan.Categorized.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Categorized", DataDefinitionsBase.CategorizedColumn, query.Categorized);

					sqlStatement.AppendFormat("[{0}]{1}", "CATEGORIZED", " = @Categorized,");
				}

				#endregion
				#region TeamQuery

				if (query.LoadSpan.TeamQuery.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TeamQuery", DataDefinitionsBase.TeamQueryColumn, query.TeamQuery);

					sqlStatement.AppendFormat("[{0}]{1}", "TEAM_QUERY", " = @TeamQuery,");
				}

				#endregion
				#region PermissionsAssigneeColumnName

				if (query.LoadSpan.PermissionsAssigneeColumnName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PermissionsAssigneeColumnName", DataDefinitionsBase.PermissionsAssigneeColumnNameColumn, query.PermissionsAssigneeColumnName);

					sqlStatement.AppendFormat("[{0}]{1}", "PERMISSIONS_ASSIGNEE_COLUMN_NAME", " = @PermissionsAssigneeColumnName,");
				}

				#endregion
				#region PermissionsAuthorColumnName

				if (query.LoadSpan.PermissionsAuthorColumnName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PermissionsAuthorColumnName", DataDefinitionsBase.PermissionsAuthorColumnNameColumn, query.PermissionsAuthorColumnName);

					sqlStatement.AppendFormat("[{0}]{1}", "PERMISSIONS_AUTHOR_COLUMN_NAME", " = @PermissionsAuthorColumnName,");
				}

				#endregion
				#region PermissionsGroupColumnName

				if (query.LoadSpan.PermissionsGroupColumnName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PermissionsGroupColumnName", DataDefinitionsBase.PermissionsGroupColumnNameColumn, query.PermissionsGroupColumnName);

					sqlStatement.AppendFormat("[{0}]{1}", "PERMISSIONS_GROUP_COLUMN_NAME", " = @PermissionsGroupColumnName,");
				}

				#endregion
				#region PermissionsLocationColumnName

				if (query.LoadSpan.PermissionsLocationColumnName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@PermissionsLocationColumnName", DataDefinitionsBase.PermissionsLocationColumnNameColumn, query.PermissionsLocationColumnName);

					sqlStatement.AppendFormat("[{0}]{1}", "PERMISSIONS_LOCATION_COLUMN_NAME", " = @PermissionsLocationColumnName,");
				}

				#endregion
				#region IsCustom

				if (query.LoadSpan.IsCustom.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsCustom", DataDefinitionsBase.IsCustomColumn, query.IsCustom);

					sqlStatement.AppendFormat("[{0}]{1}", "IS_CUSTOM", " = @IsCustom,");
				}

				#endregion
				#region RowHighlightColumn

				if (query.LoadSpan.RowHighlightColumn.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RowHighlightColumn", DataDefinitionsBase.RowHighlightColumnColumn, query.RowHighlightColumn);

					sqlStatement.AppendFormat("[{0}]{1}", "ROW_HIGHLIGHT_COLUMN", " = @RowHighlightColumn,");
				}

				#endregion
				#region RowHighlightCondition

				if (query.LoadSpan.RowHighlightCondition.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RowHighlightCondition", DataDefinitionsBase.RowHighlightConditionColumn, query.RowHighlightCondition);

					sqlStatement.AppendFormat("[{0}]{1}", "ROW_HIGHLIGHT_CONDITION", " = @RowHighlightCondition,");
				}

				#endregion
				#region RowHighlightColor

				if (query.LoadSpan.RowHighlightColor.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RowHighlightColor", DataDefinitionsBase.RowHighlightColorColumn, query.RowHighlightColor);

					sqlStatement.AppendFormat("[{0}]{1}", "ROW_HIGHLIGHT_COLOR", " = @RowHighlightColor,");
				}

				#endregion
				#region StaticQuickSearchFields

				if (query.LoadSpan.StaticQuickSearchFields.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@StaticQuickSearchFields", DataDefinitionsBase.StaticQuickSearchFieldsColumn, query.StaticQuickSearchFields);

					sqlStatement.AppendFormat("[{0}]{1}", "STATIC_QUICK_SEARCH_FIELDS", " = @StaticQuickSearchFields,");
				}

				#endregion
				#region Enabled

				if (query.LoadSpan.Enabled.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Enabled", DataDefinitionsBase.EnabledColumn, query.Enabled);

					sqlStatement.AppendFormat("[{0}]{1}", "ENABLED", " = @Enabled,");
				}

				#endregion
				#region RepGroupAccessTable

				if (query.LoadSpan.RepGroupAccessTable.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RepGroupAccessTable", DataDefinitionsBase.RepGroupAccessTableColumn, query.RepGroupAccessTable);

					sqlStatement.AppendFormat("[{0}]{1}", "REP_GROUP_ACCESS_TABLE", " = @RepGroupAccessTable,");
				}

				#endregion
				#region CategoryGroupAccessColumnName

				if (query.LoadSpan.CategoryGroupAccessColumnName.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@CategoryGroupAccessColumnName", DataDefinitionsBase.CategoryGroupAccessColumnNameColumn, query.CategoryGroupAccessColumnName);

					sqlStatement.AppendFormat("[{0}]{1}", "CATEGORY_GROUP_ACCESS_COLUMN_NAME", " = @CategoryGroupAccessColumnName,");
				}

				#endregion
				#region ModifiedDate

				if (query.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					// Uses the same MinValue-to-NULL rule as Insert, so clearing the date stores
					// NULL.
					if (query.ModifiedDate == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, query.ModifiedDate);
					}

					sqlStatement.AppendFormat("[{0}]{1}", "DT_MODIFIED", " = @ModifiedDate,");
				}

				#endregion
				#region Subfolder

				if (query.LoadSpan.Subfolder.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Subfolder", DataDefinitionsBase.SubfolderColumn, query.Subfolder);

					sqlStatement.AppendFormat("[{0}]{1}", "SUBFOLDER", " = @Subfolder,");
				}

				#endregion
				#region Module

				if (query.LoadSpan.Module.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Module", DataDefinitionsBase.ModuleColumn, (int)query.Module);

					sqlStatement.AppendFormat("[{0}]{1}", "MODULE", " = @Module,");
				}

				#endregion
				#region Author

				if (query.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					// Query.Author is dereferenced directly, so it must be non-null when its state
					// is Dirty. An unsaved author writes a NULL foreign key.
					if (query.Author.IsNew)
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, query.Author.Identifier);
					}

					sqlStatement.AppendFormat("[{0}]{1}", "ID_AUTHOR", " = @AuthorIdentifier,");
				}

				#endregion

				// Drops the trailing comma left by the last assignment before the WHERE clause is
				// added.
				sqlStatement.Remove(sqlStatement.Length - 1, 1);

				sqlStatement.Append(" WHERE ID = @identifier");

				// Added after the column parameters; order does not matter because parameters are
				// matched by name.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, query.Identifier);

				DataAccessService.Execute(CommandType.Text, sqlStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Nothing follows the try block except finally, so the retried call's outcome is
				// the method's outcome.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					Update(query, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Also runs after a successful retry, whose own finally has already cleared the
				// parameters; clearing an empty set again is harmless to the result.
				DataAccessService.ClearParameters();
			}
		}

		#endregion

		#region Load

		#region query

		/// <summary>
		/// Loads the <paramref name="query"/> with its default load properties.
		/// </summary>
		/// <param name="query">The <see cref="Query">entity</see> to load.</param>
		protected Query Load(QueryBase query)
		{
			ValidateEntity(query, "query");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is written with the literal table name so that it matches the FROM
			// clause built by GetSelectStatement.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", "QUERIES", "ID");

			try
			{
				// The parameter must exist before the inner Load executes, because the WHERE
				// condition refers to it. The inner overload never clears parameters, so
				// @identifier is still present if it retries after a deadlock.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, query.Identifier);

				return Load(query, entityQuery);
			}
			finally
			{
				// Clears parameters only after the inner Load has read the row and closed its
				// reader.
				DataAccessService.ClearParameters();
			}
		}

		#endregion
		#region query, entityQuery

		/// <summary>
		/// Loads the specified <paramref name="query"/> using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Query">entity</see> to load.</param>
		/// <param name="entityQuery">The query to use when loading the entity.</param>
		/// <exception cref="EntryNotFoundException">No entry was found for the identifier of the entity.</exception>
		protected Query Load(QueryBase query, EntityQuery entityQuery)
		{
			// Fixes retrying on for the first attempt.
			return Load(query, entityQuery, true);
		}

		/// <summary>
		/// Loads the specified <paramref name="query"/> using the supplied <paramref name="entityQuery"/>.
		/// </summary>
		/// <param name="query">The <see cref="Query">entity</see> to load.</param>
		/// <param name="entityQuery">The query to use when loading the entity.</param>
		/// <exception cref="EntryNotFoundException">No entry was found for the identifier of the entity.</exception>
		private Query Load(QueryBase query, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(query, "query");

			IDataReader reader = null;

			try
			{
				// Uses the load span stored on the entity, so only the properties it marks as
				// loadable and not dirty are selected.
				reader = GetReader(query.LoadSpan, entityQuery);

				// Only the first row is used; any other rows matching the condition are ignored.
				if (reader != null && reader.Read())
				{
					return LoadFromReader((Query)query, reader);
				}

				// The identifier is attached as additional information so the failure can be
				// traced to the entity. This exception is not a SqlException, so the catch below
				// lets it pass.
				EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				exception.AdditionalInformation.Add("Identifier", query.Identifier.ToString());

				throw exception;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						// The reader is closed before retrying so the retry does not start while
						// this result set is still open.
						reader.Close();
					}

					// The retry passes false, so a second deadlock is rethrown instead of causing
					// another attempt.
					return Load(query, entityQuery, false);
				}

				throw;
			}
			finally
			{
				// Closes the reader after LoadFromReader has finished with the row, whether the
				// method returned, threw or retried.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		#endregion
		#region loadSpan, entityQuery

		/// <summary>
		/// Loads the first <see cref="Query">Query</see> returned by the supplied query.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">The query to use when loading the entity.</param>
		/// <returns><c>Null</c> is returned when there are no results to load a Query.  Otherwise, 
		/// a valid Query is returned.</returns>
		protected Query Load(QueryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixes retrying on for the first attempt.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads the first <see cref="Query">Query</see> returned by the supplied query.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">The query to use when loading the entity.</param>
		/// <returns><c>Null</c> is returned when there are no results to load a Query.  Otherwise, 
		/// a valid Query is returned.</returns>
		private Query Load(QueryLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Unlike the entity overload, this one creates a new Query from the row's ID
					// column with 0 as the fallback value, and returns null instead of throwing
					// when no row is read.
					return LoadFromReader(new Query(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}

				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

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

		#endregion
		#region LoadCollection

		#region loadSpan, entityQuery

		/// <summary>
		/// Loads a <see cref="QueryCollection">collection</see> of <see cref="Query">Query</see> objects.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery">query</see> to use when loading the collection.</param>
		/// <returns>A <see cref="QueryCollection">collection</see> of valid <see cref="Query">Query</see> objects.</returns>
		protected virtual QueryCollection LoadCollection(QueryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null entityQuery falls back to a 30-second command timeout; otherwise the query's
			// own SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		#endregion
		#region loadSpan, entityQuery, commandTimeout

		/// <summary>
		/// Loads a <see cref="QueryCollection">collection</see> of <see cref="Query">Query</see> objects.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery">query</see> to use when loading the collection.</param>
		/// <param name="commandTimeout">Indicates the wait time in seconds for a command to execute.</param>
		/// <returns>A <see cref="QueryCollection">collection</see> of valid <see cref="Query">Query</see> objects.</returns>
		protected virtual QueryCollection LoadCollection(QueryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		private QueryCollection LoadCollection(QueryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// Created before the query runs, so a result with no rows returns an empty collection
			// instead of null.
			QueryCollection collection = new QueryCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows are added and is reset after the last one.
					// A result with no rows never sets it.
					collection.IsLoading = true;

					Query item = null;

					do
					{
						// Every item shares the same loadSpan instance, and its identifier comes
						// from the ID column that GetColumnsToSelect always selects.
						item = new Query(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);

						collection.Add(LoadFromReader(item, reader));
					} while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					// A retry builds a new collection, so no item from the failed attempt ends up
					// in the result.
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

		#endregion
		#region GetCollectionCount

		#region entityQuery

		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				// A null entityQuery counts every row with a 30-second timeout; otherwise its
				// SqlTimeout is used.
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		#endregion
		#region entityQuery, commandTimeout

		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();

			// With no entityQuery the statement is just "SELECT COUNT(QUERIES.ID) FROM QUERIES".
			// Sorting and paging are never applied to the count.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", "QUERIES", "ID");

			if (entityQuery != null)
			{
				// Joins are added before the WHERE clause because resolved conditions on Author
				// properties refer to the join alias. The same DataDefinitionsBase delegates as
				// GetSelectStatement are used, so the count filters rows the same way the select
				// does.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// The scalar returned for COUNT is cast straight to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(
						string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}",
						Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);

					// Unlike Insert and Update, no parameters are cleared before retrying, because
					// this method never adds any.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}

				throw;
			}
		}

		#endregion

		#endregion
		#region GetReader

		#region loadSpan, entityQuery

		/// <summary>
		/// Returns an <see cref="IDataReader">IDataReader</see> interface based on the specified properties and query.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">Defines the logic to use when querying for data.</param>
		/// <returns>Valid <see cref="IDataReader">IDataReader</see> interface if query results are returned.  Otherwise, null is returned.</returns>
		protected IDataReader GetReader(QueryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Always passes 30 seconds. LoadCollection and GetCollectionCount are the paths that
			// pass entityQuery.SqlTimeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		#endregion
		#region loadSpan, entityQuery, commandTimeout

		/// <summary>
		/// Returns an <see cref="IDataReader">IDataReader</see> interface based on the specified properties and query.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">Defines the logic to use when querying for data.</param>
		/// <param name="commandTimeout">Indicates the wait time in seconds for a command to execute.</param>
		/// <returns>Valid <see cref="IDataReader">IDataReader</see> interface if query results are returned.  Otherwise, null is returned.</returns>
		protected IDataReader GetReader(QueryLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The statement is built before Execute, so any parameters the caller added for its
			// conditions must already be present.
			string sql = GetSelectStatement(loadSpan, entityQuery);

			// The reader comes back through the out argument and may be null. Callers test for
			// null and close the reader themselves.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
            return reader;
		}

		#endregion

		#endregion
		#region LoadFromReader

		/// <summary>
		/// Populates the specified entity with the values from the current row in the supplied data reader.
		/// </summary>
		/// <param name="query">The <see cref="Query">entity</see> that should be loaded.</param>
		/// <param name="reader">The data reader to load the <paramref name="query"/> with.</param>
		/// <returns>The supplied <paramref name="query"/>.</returns>
		protected Query LoadFromReader(Query query, IDataReader reader)
		{
			ValidateEntity(query, "query");

			// When the span loads no properties, the entity is returned unchanged and the row is
			// not read.
			if (query.LoadSpan.LoadProperties)
			{
				// Loading status is on while values are copied from the row and switched off at
				// the end. If a read below throws, the switch-off at the end is not reached.
				query.SetLoadingStatus(true);

				#region ViewName

				// Every property uses the same test as GetColumnsToSelect. A dirty value is left
				// in place so unsaved edits survive the load, and its column is not in the result,
				// so the two tests must stay identical or the reader would be asked for a missing
				// column.
				if (query.LoadSpan.ViewName.Load && query.LoadSpan.ViewName.State != LoadSpanState.Dirty)
				{
					// string.Empty is passed as the fallback value for this string column.
					query.ViewName = DataAccessHelper.GetValueFromReader(reader, "VIEW_NAME", string.Empty);
				}

				#endregion
				#region BaseViewName

				if (query.LoadSpan.BaseViewName.Load && query.LoadSpan.BaseViewName.State != LoadSpanState.Dirty)
				{
					query.BaseViewName = DataAccessHelper.GetValueFromReader(reader, "BASE_VIEW_NAME", string.Empty);
				}

				#endregion
				#region DisplayName

				if (query.LoadSpan.DisplayName.Load && query.LoadSpan.DisplayName.State != LoadSpanState.Dirty)
				{
					query.DisplayName = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);
				}

				#endregion
				#region Query

				if (query.LoadSpan.Query.Load && query.LoadSpan.Query.State != LoadSpanState.Dirty)
				{
					query.Query = DataAccessHelper.GetValueFromReader(reader, "SERIALIZED_QUERY", string.Empty);
				}

				#endregion
				#region Categorized

				if (query.LoadSpan.Categorized.Load && query.LoadSpan.Categorized.State != LoadSpanState.Dirty)
				{
					query.Categorized = DataAccessHelper.GetValueFromReader(reader, "CATEGORIZED", false);
				}

				#endregion
				#region TeamQuery

				if (query.LoadSpan.TeamQuery.Load && query.LoadSpan.TeamQuery.State != LoadSpanState.Dirty)
				{
					query.TeamQuery = DataAccessHelper.GetValueFromReader(reader, "TEAM_QUERY", false);
				}

				#endregion
				#region PermissionsAssigneeColumnName

				if (query.LoadSpan.PermissionsAssigneeColumnName.Load && query.LoadSpan.PermissionsAssigneeColumnName.State != LoadSpanState.Dirty)
				{
					query.PermissionsAssigneeColumnName = DataAccessHelper.GetValueFromReader(reader, "PERMISSIONS_ASSIGNEE_COLUMN_NAME", string.Empty);
				}

				#endregion
				#region PermissionsAuthorColumnName

				if (query.LoadSpan.PermissionsAuthorColumnName.Load && query.LoadSpan.PermissionsAuthorColumnName.State != LoadSpanState.Dirty)
				{
					query.PermissionsAuthorColumnName = DataAccessHelper.GetValueFromReader(reader, "PERMISSIONS_AUTHOR_COLUMN_NAME", string.Empty);
				}

				#endregion
				#region PermissionsGroupColumnName

				if (query.LoadSpan.PermissionsGroupColumnName.Load && query.LoadSpan.PermissionsGroupColumnName.State != LoadSpanState.Dirty)
				{
					query.PermissionsGroupColumnName = DataAccessHelper.GetValueFromReader(reader, "PERMISSIONS_GROUP_COLUMN_NAME", string.Empty);
				}

				#endregion
				#region PermissionsLocationColumnName

				if (query.LoadSpan.PermissionsLocationColumnName.Load && query.LoadSpan.PermissionsLocationColumnName.State != LoadSpanState.Dirty)
				{
					query.PermissionsLocationColumnName = DataAccessHelper.GetValueFromReader(reader, "PERMISSIONS_LOCATION_COLUMN_NAME", string.Empty);
				}

				#endregion
				#region IsCustom

				if (query.LoadSpan.IsCustom.Load && query.LoadSpan.IsCustom.State != LoadSpanState.Dirty)
				{
					query.IsCustom = DataAccessHelper.GetValueFromReader(reader, "IS_CUSTOM", false);
				}

				#endregion
				#region RowHighlightColumn

				if (query.LoadSpan.RowHighlightColumn.Load && query.LoadSpan.RowHighlightColumn.State != LoadSpanState.Dirty)
				{
					query.RowHighlightColumn = DataAccessHelper.GetValueFromReader(reader, "ROW_HIGHLIGHT_COLUMN", string.Empty);
				}

				#endregion
				#region RowHighlightCondition

				if (query.LoadSpan.RowHighlightCondition.Load && query.LoadSpan.RowHighlightCondition.State != LoadSpanState.Dirty)
				{
					query.RowHighlightCondition = DataAccessHelper.GetValueFromReader(reader, "ROW_HIGHLIGHT_CONDITION", string.Empty);
				}

				#endregion
				#region RowHighlightColor

				if (query.LoadSpan.RowHighlightColor.Load && query.LoadSpan.RowHighlightColor.State != LoadSpanState.Dirty)
				{
					query.RowHighlightColor = DataAccessHelper.GetValueFromReader(reader, "ROW_HIGHLIGHT_COLOR", string.Empty);
				}

				#endregion
				#region StaticQuickSearchFields

				if (query.LoadSpan.StaticQuickSearchFields.Load && query.LoadSpan.StaticQuickSearchFields.State != LoadSpanState.Dirty)
				{
					query.StaticQuickSearchFields = DataAccessHelper.GetValueFromReader(reader, "STATIC_QUICK_SEARCH_FIELDS", string.Empty);
				}

				#endregion
				#region Enabled

				if (query.LoadSpan.Enabled.Load && query.LoadSpan.Enabled.State != LoadSpanState.Dirty)
				{
					query.Enabled = DataAccessHelper.GetValueFromReader(reader, "ENABLED", false);
				}

				#endregion
				#region RepGroupAccessTable

				if (query.LoadSpan.RepGroupAccessTable.Load && query.LoadSpan.RepGroupAccessTable.State != LoadSpanState.Dirty)
				{
					query.RepGroupAccessTable = DataAccessHelper.GetValueFromReader(reader, "REP_GROUP_ACCESS_TABLE", string.Empty);
				}

				#endregion
				#region CategoryGroupAccessColumnName

				if (query.LoadSpan.CategoryGroupAccessColumnName.Load && query.LoadSpan.CategoryGroupAccessColumnName.State != LoadSpanState.Dirty)
				{
					query.CategoryGroupAccessColumnName = DataAccessHelper.GetValueFromReader(reader, "CATEGORY_GROUP_ACCESS_COLUMN_NAME", string.Empty);
				}

				#endregion
				#region ModifiedDate

				if (query.LoadSpan.ModifiedDate.Load && query.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					// MinValue is the fallback here, the same value Insert and Update write as
					// NULL.
					query.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, "DT_MODIFIED", DateTime.MinValue);
				}
				
				#endregion
				#region Subfolder

				if (query.LoadSpan.Subfolder.Load && query.LoadSpan.Subfolder.State != LoadSpanState.Dirty)
				{
					query.Subfolder = DataAccessHelper.GetValueFromReader(reader, "SUBFOLDER", string.Empty);
				}

				#endregion
				#region Module

				if (query.LoadSpan.Module.Load && query.LoadSpan.Module.State != LoadSpanState.Dirty)
				{
					// -1 is the fallback value, cast to QueryEngineModule along with whatever
					// integer the row holds.
					query.Module = (QueryEngineModule)DataAccessHelper.GetValueFromReader(reader, "MODULE", -1);
				}

				#endregion
				#region Author

				// Starts at 0 so that when Author is not loaded, neither branch below runs and the
				// existing Author is kept.
				int authorIdentifier = 0;
				if (query.LoadSpan.Author.Load && query.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					authorIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);

					if (authorIdentifier > 0)
					{
						// query.Author is read here, so it must be non-null when the row has a
						// positive author ID. If the identifier matches, the current instance is
						// kept so any data already loaded into it stays.
						if (authorIdentifier != query.Author.Identifier)
						{
							query.Author = new SupportRepresentative(authorIdentifier);
						}
					}
					else
					{
						// A zero or negative author ID, which includes the 0 fallback, gives a new
						// empty SupportRepresentative instead of null.
						query.Author = new SupportRepresentative();
					}
				}

				#endregion

				query.SetLoadingStatus(false);
			}

			return query;
		}

		#endregion
		#region GetSelectStatement

		/// <summary>
		/// Returns a SELECT SQL statement that can be used to query the database using a supplied query.
		/// </summary>
		/// <param name="loadSpan">Specifies the properties to have values loaded for.</param>
		/// <param name="entityQuery">Defines the logic to use when querying for data.</param>
		/// <returns>a SELECT SQL statement that can be used to query the database using a supplied query.</returns>
		protected string GetSelectStatement(QueryLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Without paging, the result is "SELECT <columns> FROM QUERIES <joins><where>" plus an
			// optional ORDER BY.
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder sql = new StringBuilder("SELECT ");

			// Stored in a variable because paging reuses the same column list in the outer SELECT.
			string columns = GetColumnsToSelect(loadSpan);

			sql.Append(columns);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// With paging, row numbers follow the resolved sort expression, or QUERIES.ID when
				// no sort is given, so the pages always have a fixed order.
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", "QUERIES", "ID"));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", "QUERIES");

			if (entityQuery != null)
			{
				// Joins come before the WHERE clause because conditions on Author properties refer
				// to the join alias.
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// ORDER BY is added only without paging. With paging, the order is carried by
			// ROW_NUMBER and the outer ORDER BY RowNum, since SQL Server rejects ORDER BY in a
			// derived table without TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps what has been built so far as a derived table, giving "SELECT <columns>
				// FROM (SELECT <columns>, ROW_NUMBER() ... as RowNum FROM QUERIES ...) as QUERIES
				// WHERE RowNum BETWEEN ...". The derived table is aliased QUERIES so the outer
				// column references still resolve.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columns));

				// StartRowIndex is zero-based and RowNum is one-based. For example, StartRowIndex
				// 20 and MaximumRows 10 give "BETWEEN 21 AND 30", both ends inclusive.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					"QUERIES", (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());

			}   

			return sql.ToString();
		}

		#endregion
		#region GetColumnsToSelect

		/// <summary>
		/// Returns the columns to select for a <see cref="LoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">A <see cref="LoadSpan"/> that indicates which columns/entity properties to load.</param>
		/// <returns>The columns to select for a <see cref="LoadSpan">LoadSpan</see>.</returns>
		protected string GetColumnsToSelect(QueryLoadSpan loadSpan)
		{
			StringBuilder columns = new System.Text.StringBuilder();

			// ID is always selected, because Load, LoadCollection and GetDuplicateEntity read it
			// to build the entity even when no other property is requested.
			columns.AppendFormat("{0}.{1}", "QUERIES", "ID");

			// Columns are qualified with the table name and bracketed. A property that is dirty is
			// left out so its unsaved value is not overwritten; LoadFromReader applies the same
			// test.
			if (loadSpan.ViewName.Load && loadSpan.ViewName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "VIEW_NAME");
			}
			if (loadSpan.BaseViewName.Load && loadSpan.BaseViewName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "BASE_VIEW_NAME");
			}
			if (loadSpan.DisplayName.Load && loadSpan.DisplayName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "NAME");
			}
			if (loadSpan.Query.Load && loadSpan.Query.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "SERIALIZED_QUERY");
			}
			if (loadSpan.Categorized.Load && loadSpan.Categorized.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "CATEGORIZED");
			}
			if (loadSpan.TeamQuery.Load && loadSpan.TeamQuery.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "TEAM_QUERY");
			}
			if (loadSpan.PermissionsAssigneeColumnName.Load && loadSpan.PermissionsAssigneeColumnName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "PERMISSIONS_ASSIGNEE_COLUMN_NAME");
			}
			if (loadSpan.PermissionsAuthorColumnName.Load && loadSpan.PermissionsAuthorColumnName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "PERMISSIONS_AUTHOR_COLUMN_NAME");
			}
			if (loadSpan.PermissionsGroupColumnName.Load && loadSpan.PermissionsGroupColumnName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "PERMISSIONS_GROUP_COLUMN_NAME");
			}
			if (loadSpan.PermissionsLocationColumnName.Load && loadSpan.PermissionsLocationColumnName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "PERMISSIONS_LOCATION_COLUMN_NAME");
			}
			if (loadSpan.IsCustom.Load && loadSpan.IsCustom.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "IS_CUSTOM");
			}
			if (loadSpan.RowHighlightColumn.Load && loadSpan.RowHighlightColumn.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "ROW_HIGHLIGHT_COLUMN");
			}
			if (loadSpan.RowHighlightCondition.Load && loadSpan.RowHighlightCondition.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "ROW_HIGHLIGHT_CONDITION");
			}
			if (loadSpan.RowHighlightColor.Load && loadSpan.RowHighlightColor.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "ROW_HIGHLIGHT_COLOR");
			}
			if (loadSpan.StaticQuickSearchFields.Load && loadSpan.StaticQuickSearchFields.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "STATIC_QUICK_SEARCH_FIELDS");
			}
			if (loadSpan.Enabled.Load && loadSpan.Enabled.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "ENABLED");
			}
			if (loadSpan.RepGroupAccessTable.Load && loadSpan.RepGroupAccessTable.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "REP_GROUP_ACCESS_TABLE");
			}
			if (loadSpan.CategoryGroupAccessColumnName.Load && loadSpan.CategoryGroupAccessColumnName.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "CATEGORY_GROUP_ACCESS_COLUMN_NAME");
			}
			if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "DT_MODIFIED");
			}
			if (loadSpan.Subfolder.Load && loadSpan.Subfolder.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "SUBFOLDER");
			}
			if (loadSpan.Module.Load && loadSpan.Module.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "MODULE");
			}
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", "QUERIES", "ID_AUTHOR");
			}

			// With ViewName and Enabled loadable and clean, the result is "QUERIES.ID,
			// QUERIES.[VIEW_NAME], QUERIES.[ENABLED]".
			return columns.ToString();
		}

		#endregion

		#region GetDuplicateEntity

		/// <summary>
		/// <para>Retrieves an 'entity' that is a duplicate of the one that 
		/// was supplied to this method if a precise duplicate exists in the database.  A duplicate entity is one
		/// that has the same values for all of the supplied property/value pairs as
		/// the supplied entity.</para>
		/// </summary>
		/// <param name="query">The <see cref="Query">entity</see> to compare values to in order to determine
		/// if a duplicate entity exists in the database.</param>
		/// <param name="loadSpan">Specifies the properties of the entity to load.</param>
		/// <returns>Returns null a duplicate entity does not exist in the database.  Otherwise, 
		/// a valid <see cref="Query">Query</see> entity is returned.</returns>
		internal virtual Query GetDuplicateEntity(Query query, QueryLoadSpan loadSpan)
		{
			ValidateEntity(query, "query", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			StringBuilder customWhereCondition = new StringBuilder();

			// Builds the condition "ID != @identifier", which excludes the row of the entity
			// passed in. The column name is unqualified.
			customWhereCondition.Append("ID");
			customWhereCondition.Append(" != @identifier ");

			try
			{
				// The parameter is added before GetReader runs the statement that refers to it.
				// This method has no deadlock retry.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, query.Identifier);

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = customWhereCondition.ToString();

				reader = GetReader(loadSpan, entityQuery);

				// Only the first row read is loaded and returned; when no row is read, the method
				// returns null.
				if (reader != null && reader.Read())
				{
					Query data = new Query(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(data, reader);
				}

				return null;
			}
			finally
			{
				// Parameters are cleared first and the reader is closed afterwards; both run
				// whether a row was found or an exception was thrown.
				DataAccessService.ClearParameters();

				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion
		#endregion
	}
}
