namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.Data.Access;
	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;
	using Collections = Fenvolia.cSupport.Entities.Collections;
	
	/// <summary>
	/// Builds and runs the SQL for the DASHBOARDS table. Parameters are registered on the shared
	/// DataAccessService before each statement runs. Every operation that adds them clears them in
	/// a finally, so one statement's parameters do not carry into the next.
	/// </summary>
	internal abstract class NewDashboardProviderBase : ProviderBase
	{
		#region GET
		
		/// <summary>
		/// Gets an entity of type <see cref="NewDashboard"/> having the 
		/// provided entity identifier.
		/// </summary>
		/// <param name="identifier">Identifier</param>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <returns>An entity of type <see cref="NewDashboard"/>
		/// having the provided identifier; otherwise, <c>null</c>.</returns>
		internal virtual Entities.NewDashboard Get(int identifier, Entities.LoadSpans.NewDashboardLoadSpan loadSpan)
		{
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			// A missing row ends in EntryNotFoundException thrown from Load.
			Entities.NewDashboard newDashboard = new Entities.NewDashboard(identifier, loadSpan);
			return Load(newDashboard);
		}
		
		/// <summary>
		/// Fills a new instance of <see cref="NewDashboardBase"/>.
		/// </summary>
		/// <param name="newDashboard">A new instance of <see cref="NewDashboardBase"/>.</param>
		internal virtual void Fill(Entities.Generated.NewDashboardBase newDashboard)
		{
			// The instance passed in is filled in place. It must be a NewDashboard at runtime
			// because of the cast in Load.
			Load(newDashboard);
		}
		
		#endregion
		
		#region INSERT
		
		/// <summary>
		/// Inserts a <see cref="NewDashboard"/> entity as a new record.
		/// </summary>
		/// <param name="newDashboard">Entity to insert as a new record.</param>
		internal virtual void Insert(Entities.NewDashboard newDashboard)
		{
			Insert(newDashboard, true);
		}
		
		/// <summary>
		/// Inserts a <see cref="NewDashboard"/> entity as a new record.
		/// </summary>
		/// <param name="newDashboard">Entity to insert as a new record.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		private void Insert(Entities.NewDashboard newDashboard, bool reTryOnSqlException)
		{
			ValidateEntity(newDashboard, "newDashboard", false);
			ValidateLoadSpan(newDashboard.LoadSpan, "newDashboard.LoadSpan");
			
			int identity = 0;

			try
			{
				// Example: with only Name and IsDefault dirty, the text becomes "INSERT INTO
				// DASHBOARDS ([NAME],[IS_DEFAULT]) VALUES (@Name,@IsDefault) SET @identifier =
				// SCOPE_IDENTITY()".
				StringBuilder insertString = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				
				// Only dirty properties become columns, so columns not set on the entity take
				// their database defaults. With nothing dirty, DEFAULT VALUES is used, since an
				// empty column list is not valid SQL.
				if (newDashboard.LoadSpan.IsDirty)
				{
					insertString.Append(" (");
					
					StringBuilder valueString = new StringBuilder(" VALUES (");
					
					if (newDashboard.LoadSpan.Name.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (newDashboard.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, newDashboard.Name);
						}
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.Name);
						valueString.Append("@Name,");
					}
					
					if (newDashboard.LoadSpan.TeamDashboard.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TeamDashboard", DataDefinitionsBase.TeamDashboardColumn, newDashboard.TeamDashboard);
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.TeamDashboard);
						valueString.Append("@TeamDashboard,");
					}
					
					if (newDashboard.LoadSpan.IsViewTab.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsViewTab", DataDefinitionsBase.IsViewTabColumn, newDashboard.IsViewTab);
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.IsViewTab);
						valueString.Append("@IsViewTab,");
					}
					
					if (newDashboard.LoadSpan.IsDefault.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, newDashboard.IsDefault);
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.IsDefault);
						valueString.Append("@IsDefault,");
					}
					
					if (newDashboard.LoadSpan.DashboardLayout.State == LoadSpans.LoadSpanState.Dirty)
					{
						if (newDashboard.DashboardLayout == null)
						{
							DataAccessService.AddParameter("@DashboardLayout", DataDefinitionsBase.DashboardLayoutColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DashboardLayout", DataDefinitionsBase.DashboardLayoutColumn, newDashboard.DashboardLayout);
						}
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.DashboardLayout);
						valueString.Append("@DashboardLayout,");
					}
					
					if (newDashboard.LoadSpan.Author.State == LoadSpans.LoadSpanState.Dirty)
					{
						// An author that is not yet saved has no stored identifier, so it is
						// written as NULL, the same as a missing author.
						if (newDashboard.Author == null || newDashboard.Author.IsNew)
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, newDashboard.Author.Identifier);
						}
						
						insertString.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						valueString.Append("@AuthorIdentifier,");
					}
					
					// remove last ,
					insertString.Remove(insertString.Length-1, 1);
					// Every column and value fragment ends with a comma, so exactly one trailing
					// character is removed from each list.
					valueString.Remove(valueString.Length-1, 1);

                    valueString.Append(")");
					insertString.Append(")");

					insertString.Append(valueString.ToString());
				}
				else // insert into [Table] default values
				{
					insertString.Append(" DEFAULT VALUES");
				}

				// The output parameter receives the identity created by this INSERT.
				// SCOPE_IDENTITY() returns only an identity made in this scope, so one created by
				// a trigger on the table is not picked up.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				insertString.Append(" SET @identifier = SCOPE_IDENTITY()");

                // execute transaction
				DataAccessService.Execute(CommandType.Text, insertString.ToString());
				DataAccessService.GetParameterValue("@identifier", out identity);
			}
			catch (SqlException sqlException)
			{
				// 1205 is the error number SQL Server raises for the chosen deadlock victim. Every
				// other SqlException, and a deadlock during the retry, is rethrown.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// Parameters are cleared before the retry because the second call registers
					// the same names again from the entity.
					DataAccessService.ClearParameters();
					// Passing false limits the retry to one attempt; a second deadlock is
					// rethrown.
					Insert(newDashboard, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// clear parameters after each transaction
				DataAccessService.ClearParameters();
			}
			
			newDashboard.SetIdentifier(identity);
		}
		
		#endregion
		
		#region UPDATE

		/// <summary>
		/// Updates a <see cref="NewDashboard"/> entity.
		/// </summary>
		/// <param name="newDashboard">Entity to update.</param>
		internal virtual void Update(Entities.NewDashboard newDashboard)
		{
			Update(newDashboard, true);
		}
		
		/// <summary>
		/// Updates a <see cref="NewDashboard"/> entity.
		/// </summary>
		/// <param name="newDashboard">Entity to update.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		private void Update(Entities.NewDashboard newDashboard, bool reTryOnSqlException)
		{
			ValidateEntity(newDashboard, "newDashboard");
			ValidateLoadSpan(newDashboard.LoadSpan, "newDashboard.LoadSpan");

			// When no base property is dirty, the method returns without building a statement or
			// touching the parameters.
			if (!newDashboard.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder updateString = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");
			
			try
			{
				if (newDashboard.LoadSpan.Name.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, newDashboard.Name);
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
				}
				
				if (newDashboard.LoadSpan.TeamDashboard.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TeamDashboard", DataDefinitionsBase.TeamDashboardColumn, newDashboard.TeamDashboard);
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.TeamDashboard, " = @TeamDashboard,");
				}
				
				if (newDashboard.LoadSpan.IsViewTab.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsViewTab", DataDefinitionsBase.IsViewTabColumn, newDashboard.IsViewTab);
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsViewTab, " = @IsViewTab,");
				}
				
				if (newDashboard.LoadSpan.IsDefault.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsDefault", DataDefinitionsBase.IsDefaultColumn, newDashboard.IsDefault);
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsDefault, " = @IsDefault,");
				}
				
				if (newDashboard.LoadSpan.DashboardLayout.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DashboardLayout", DataDefinitionsBase.DashboardLayoutColumn, newDashboard.DashboardLayout);
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.DashboardLayout, " = @DashboardLayout,");
				}
				
				if (newDashboard.LoadSpan.Author.State == LoadSpans.LoadSpanState.Dirty)
				{
					// As in Insert, an unsaved author is written as NULL.
					if (newDashboard.Author.IsNew)
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, newDashboard.Author.Identifier);
					}
					
					updateString.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}
				
				// remove last ,
				updateString.Remove(updateString.Length-1, 1);

				updateString.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");
				
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, newDashboard.Identifier);
				
				DataAccessService.Execute(CommandType.Text, updateString.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					DataAccessService.ClearParameters();
					Update(newDashboard, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// clear parameters after each transaction
				DataAccessService.ClearParameters();
			}
		}
		
		#endregion

		#region LOAD

		/// <summary>
		/// Loads a <see cref="NewDashboard"/> entity &amp; overrides all 
		/// properties.
		/// </summary>
		/// <param name="newDashboard">Entity to load.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		protected NewDashboard Load(Entities.Generated.NewDashboardBase newDashboard)
		{
			ValidateEntity(newDashboard, "newDashboard");

			EntityQuery entityQuery = new EntityQuery();
				
			// The condition is qualified with the table name so it stays unambiguous once joins
			// bring in other tables that have an ID column.
			entityQuery.CustomWhereCondition = DataDefinitionsBase.Table + "." + DataDefinitionsBase.Identifier + " = @identifier";
			
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, newDashboard.Identifier);
				
				return Load(newDashboard, entityQuery);
			}
			finally
			{
				// clear parameters after each transaction
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a <see cref="NewDashboard"/> entity &amp; overrides all 
		/// properties.
		/// </summary>
		/// <param name="newDashboard">Entity to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		protected NewDashboard Load(Entities.Generated.NewDashboardBase newDashboard, EntityQuery entityQuery)
		{
			return Load(newDashboard, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="NewDashboard"/> entity &amp; overrides all 
		/// properties.
		/// </summary>
		/// <param name="newDashboard">Entity to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		private NewDashboard Load(Entities.Generated.NewDashboardBase newDashboard, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(newDashboard, "newDashboard");
			
			IDataReader reader = null;
			
			try
			{
				reader = GetReader(newDashboard.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The cast requires the instance passed in to be a NewDashboard at runtime;
					// any other NewDashboardBase fails here with InvalidCastException.
					return LoadFromReader((NewDashboard)newDashboard, reader);
				}
				
				// The overload taking only a load span returns null for a missing row. Here a
				// missing row is an error, because a specific identifier was requested.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", newDashboard.Identifier.ToString());
				
				throw entryNotFoundException;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					// The first reader is closed so its result set is released before the
					// statement runs again.
					if (reader != null)
					{
						reader.Close();
					}

					// Unlike Insert and Update, this retry neither clears nor re-adds parameters.
					// The caller's @identifier is cleared only in the caller's own finally, after
					// this method returns.
					return Load(newDashboard, entityQuery, false);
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
		/// Loads a <see cref="NewDashboard"/> entity &amp; overrides all 
		/// properties.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		protected NewDashboard Load(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="NewDashboard"/> entity &amp; overrides all 
		/// properties.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		private NewDashboard Load(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			
			try
			{
        reader = GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					return LoadFromReader(new NewDashboard(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan), reader);
				}
				
				// No matching row yields null rather than an exception.
				return null;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
					if (reader != null)
					{
						reader.Close();
					}
					
					// The retry leaves parameters as they are, so a query that uses
					// caller-registered parameters runs with the same ones again.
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
		/// Internal Gets a Collection of <see cref="NewDashboard"/> entities by parameters specified in the various arguments.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <returns>A populated collection of type <see cref="Collections.NewDashboardCollection"/>.</returns>
		protected virtual Collections.NewDashboardCollection LoadCollection(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout; otherwise the query's
			// SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			
			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Internal Gets a Collection of <see cref="NewDashboard"/> entities by parameters specified in the various arguments.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="commandTimeout">Sets the timeout before terminating the attempt 
		/// to execute a command and generating an error.</param>
		/// <returns>A populated collection of type <see cref="Collections.NewDashboardCollection"/>.</returns>
		protected virtual Collections.NewDashboardCollection LoadCollection(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Internal Gets a Collection of <see cref="NewDashboard"/> entities by parameters specified in the various arguments.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="commandTimeout">Sets the timeout before terminating the attempt 
		/// to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		/// <returns>A populated collection of type <see cref="Collections.NewDashboardCollection"/>.</returns>
		private Collections.NewDashboardCollection LoadCollection(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			Collections.NewDashboardCollection newDashboardCollection = new Collections.NewDashboardCollection();
			
			try
			{
        reader = GetReader(loadSpan, entityQuery, commandTimeout);

				if (reader != null && reader.Read())
				{
					// IsLoading is set only while rows from a non-empty result are added. An empty
					// result returns an empty collection, not null.
					newDashboardCollection.IsLoading = true;

					NewDashboard newDashboard;
					
					do
					{
						// Each row's ID column gives the entity identifier; the fallback value is
						// 0.
						newDashboard = new NewDashboard(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
						newDashboardCollection.Add(LoadFromReader(newDashboard, reader));
					} while (reader.Read());
					
					newDashboardCollection.IsLoading = false;
				}
				
				return newDashboardCollection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					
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
		
		#endregion
		
		#region GET COLLECTION COUNT
		
		/// <summary>
		/// Returns a <see cref="int"/> indicating how many records are expected to be returned.
		/// </summary>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <returns>an <see cref="int"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same timeout rule as LoadCollection: 30 seconds when no query is given.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			
			return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Returns a <see cref="int"/> indicating how many records are expected to be returned.
		/// </summary>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="commandTimeout">Sets the timeout before terminating the attempt 
		/// to execute a command and generating an error.</param>
		/// <returns>an <see cref="int"/>.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a <see cref="int"/> indicating how many records are expected to be returned.
		/// </summary>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <param name="commandTimeout">Sets the timeout before terminating the attempt 
		/// to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">Indication of whether to retry this
		/// transaction if a SQL exception/deadlock (1205) occurs.</param>
		/// <returns>The number of records.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder countStringBuilder = new StringBuilder();

			// COUNT uses the same joins and where clause as the select but no paging or sort, so
			// it gives the total across all pages.
			countStringBuilder.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				countStringBuilder.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				countStringBuilder.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, countStringBuilder.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion
		
		#region GET READER

		protected IDataReader GetReader(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Loads of a single record always use a 30-second timeout.
			return GetReader(loadSpan, entityQuery, 30);
		}

		protected IDataReader GetReader(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;

			string selectString = GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(CommandType.Text, selectString, out reader, commandTimeout);
			
			// The reader is returned open. Every caller here closes it in a finally.
			return reader;
		}

		#endregion

		#region LOAD FROM READER

		/// <summary>
		/// Loads an entity of type <see cref="NewDashboard"/>
		/// from a <see cref="IDataReader" />.
		/// </summary>
		/// <param name="newDashboard">Entity to load.</param>
		/// <param name="reader">A populated <see cref="IDataReader"/>. The <see cref="newDashboard"/> will be
		/// loaded with values from this reader.</param>
		/// <returns>A populated entity of type <see cref="NewDashboard"/>.</returns>
		protected NewDashboard LoadFromReader(NewDashboard newDashboard, IDataReader reader)
		{
			ValidateEntity(newDashboard, "newDashboard");
			
			// When the span does not load properties, the entity is returned unchanged.
			if (newDashboard.LoadSpan.LoadProperties)
			{
				newDashboard.SetLoadingStatus(true);
				
				// Properties whose span state is Dirty are neither selected (see
				// GetColumnsToSelect) nor read here, so reloading an entity keeps its unsaved
				// edits. These conditions must stay the same as those in GetColumnsToSelect, or a
				// value is read from a column the query did not return.
				if (newDashboard.LoadSpan.Name.Load && newDashboard.LoadSpan.Name.State != LoadSpans.LoadSpanState.Dirty)
				{
					newDashboard.Name = DataAccessHelper.GetValueFromReader(reader, "NAME", string.Empty);
				}
				
				if (newDashboard.LoadSpan.TeamDashboard.Load && newDashboard.LoadSpan.TeamDashboard.State != LoadSpans.LoadSpanState.Dirty)
				{
					newDashboard.TeamDashboard = DataAccessHelper.GetValueFromReader(reader, "TEAM_DASHBOARD", false);
				}
				
				if (newDashboard.LoadSpan.IsViewTab.Load && newDashboard.LoadSpan.IsViewTab.State != LoadSpans.LoadSpanState.Dirty)
				{
					newDashboard.IsViewTab = DataAccessHelper.GetValueFromReader(reader, "IS_VIEW_TAB", false);
				}
				
				if (newDashboard.LoadSpan.IsDefault.Load && newDashboard.LoadSpan.IsDefault.State != LoadSpans.LoadSpanState.Dirty)
				{
					newDashboard.IsDefault = DataAccessHelper.GetValueFromReader(reader, "IS_DEFAULT", false);
				}
				
				if (newDashboard.LoadSpan.DashboardLayout.Load && newDashboard.LoadSpan.DashboardLayout.State != LoadSpans.LoadSpanState.Dirty)
				{
					newDashboard.DashboardLayout = DataAccessHelper.GetValueFromReader(reader, "DASHBOARD_LAYOUT", string.Empty);
				}
				
				// RepCount is a computed count with no column of its own, so it has no dirty state
				// and is read whenever the span asks for it.
				if (newDashboard.LoadSpan.RepCount.Load)
				{
					newDashboard.RepCount = DataAccessHelper.GetValueFromReader(reader, "RepCount", 0);
				}
				
				int authorIdentifier = 0;

				if (newDashboard.LoadSpan.Author.Load && newDashboard.LoadSpan.Author.State != LoadSpans.LoadSpanState.Dirty)
				{
					authorIdentifier = DataAccessHelper.GetValueFromReader(reader, "ID_AUTHOR", 0);
					
					if (authorIdentifier  > 0)
					{
						// If the row has the same author identifier as the current Author, that
						// instance is kept, so author data already loaded on it is not discarded.
						if (authorIdentifier != newDashboard.Author.Identifier)
						{
							newDashboard.Author = new SupportRepresentative(authorIdentifier);
						}
					}
					else
					{
						// A zero or NULL author column (the reader default is 0) yields an empty
						// SupportRepresentative. Author is therefore never null once this branch
						// has run.
						newDashboard.Author = new SupportRepresentative();
					}
				}

				newDashboard.SetLoadingStatus(false);
			}
			
			return newDashboard;
		}
		
		#endregion

		#region SELECT STATEMENT

		/// <summary>
		/// Gets a SQL SELECT statement for returning records from this table.
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <param name="entityQuery">Specifies the criteria used to filter the request.</param>
		/// <returns>A <see cref="string"/> representing an executable SELECT statement.</returns>
		protected string GetSelectStatement(Entities.LoadSpans.NewDashboardLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			StringBuilder sb = new StringBuilder("SELECT ");

			string columns = GetColumnsToSelect(loadSpan);
			
			sb.Append(columns);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sb.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// With no sort expression the rows are numbered by identifier, because
				// ROW_NUMBER() requires an ORDER BY.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sb.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sb.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}

				// The row number is exposed as RowNum so the outer wrapper added below can filter
				// on it.
				sb.Append(") as RowNum");
			}
			
			sb.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sb.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sb.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			// SQL Server rejects ORDER BY inside a derived table without TOP. When paging, the
			// sort is therefore applied only through the ROW_NUMBER() OVER clause above.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sb.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// When paging, the statement built so far becomes a derived table, and the outer
				// query repeats the same column list. The derived table is aliased with the table
				// name, so "DASHBOARDS.ID" and the other table-qualified columns still resolve in
				// the outer SELECT.
				sb.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// RowNum starts at 1 while StartRowIndex starts at 0: StartRowIndex 20 with
				// MaximumRows 10 gives BETWEEN 21 AND 30.
				sb.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sb.ToString();
		}

		/// <summary>
		/// Gets a comma delimited list of columns to select in a query. NOTE: Do not pre-pend "SELECT".
		/// </summary>
		/// <param name="loadSpan">Span of properties to load.</param>
		/// <returns>A <see cref="string"/> of columns in comma-delimited format.</returns>
		protected string GetColumnsToSelect(Entities.LoadSpans.NewDashboardLoadSpan loadSpan)
		{
			StringBuilder columnsStringBuilder = new StringBuilder();

			// The identifier is always selected first, because every load builds the entity from
			// the ID column.
			columnsStringBuilder.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			
			if (loadSpan.TeamDashboard.Load && loadSpan.TeamDashboard.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TeamDashboard);
			}
			
			if (loadSpan.IsViewTab.Load && loadSpan.IsViewTab.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsViewTab);
			}
			
			if (loadSpan.IsDefault.Load && loadSpan.IsDefault.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsDefault);
			}
			
			if (loadSpan.DashboardLayout.Load && loadSpan.DashboardLayout.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DashboardLayout);
			}
			
			if (loadSpan.RepCount.Load)
			{
				// The subquery counts the REP_DASHBOARDS rows that point to each dashboard. It
				// names DASHBOARDS.ID directly, so it correlates with the outer table. When
				// paging, it correlates with the derived table that carries the same alias.
				columnsStringBuilder.Append(", (SELECT COUNT(*) FROM REP_DASHBOARDS WHERE ID_DASHBOARD = DASHBOARDS.ID) AS RepCount");
			}
			
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpans.LoadSpanState.Dirty)
			{
				columnsStringBuilder.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			}
			
			return columnsStringBuilder.ToString();
		}
		
		#endregion
		
		#region CHECK FOR DUPLICATE

		/// <summary>
		/// Gets a duplicate <see cref="NewDashboard"/> entity by checking for certain cases or rules.
		/// </summary>
		/// <param name="newDashboard">Entity to check against the database.</param>
		/// <param name="loadSpan">Span of properties to load when retrieving the duplicate.</param>
		/// <returns>An duplicate entity if found; otherwise null.</returns>
		internal virtual NewDashboard GetDuplicateEntity(Entities.NewDashboard newDashboard, Entities.LoadSpans.NewDashboardLoadSpan loadSpan)
		{
			ValidateEntity(newDashboard, "newDashboard", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			StringBuilder duplicateStringBuilder = new StringBuilder();
			
			// Excluding the entity's own identifier keeps a saved dashboard from being reported as
			// its own duplicate.
			duplicateStringBuilder.Append(DataDefinitionsBase.Identifier);
			duplicateStringBuilder.Append(" != @identifier ");
				
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, newDashboard.Identifier);
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, newDashboard.Name);
				
				// LOWER on both sides makes the name comparison ignore case, whatever the column
				// collation.
				duplicateStringBuilder.Append(" AND LOWER(");
				duplicateStringBuilder.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				duplicateStringBuilder.Append(") = LOWER(@Name)");
									
				// Unlike the loads above, this read is not retried on deadlock. A SqlException
				// propagates after the parameters are cleared and the reader is closed.
				EntityQuery entityQuery = new EntityQuery();
					
				entityQuery.CustomWhereCondition = duplicateStringBuilder.ToString();

        reader = GetReader(loadSpan, entityQuery);

				// Only the first matching row is returned, even when several dashboards share the
				// name.
				if (reader != null && reader.Read())
				{
					NewDashboard duplicateNewDashboard = new NewDashboard(DataAccessHelper.GetValueFromReader(reader, "ID", 0), loadSpan);
					return LoadFromReader(duplicateNewDashboard, reader);
				}
				
				return null;
			}
			finally
			{
				// clear parameters after each transaction
				DataAccessService.ClearParameters();
				
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		#endregion
		
		#region DATA DEFINITIONS

		internal class DataDefinitionsBase
		{
			/// <summary>
			/// DASHBOARDS Table
			/// </summary>
			public const string Table = "DASHBOARDS";
			
			/// <summary>
			/// ID Field
			/// </summary>
			public const string Identifier = "ID";
			
			/// <summary>
			/// NAME Field
			/// </summary>
			public const string Name = "NAME";
			
			/// <summary>
			/// TEAM_DASHBOARD Field
			/// </summary>
			public const string TeamDashboard = "TEAM_DASHBOARD";
			
			/// <summary>
			/// IS_VIEW_TAB Field
			/// </summary>
			public const string IsViewTab = "IS_VIEW_TAB";
			
			/// <summary>
			/// IS_DEFAULT Field
			/// </summary>
			public const string IsDefault = "IS_DEFAULT";
			
			/// <summary>
			/// DASHBOARD_LAYOUT Field
			/// </summary>
			public const string DashboardLayout = "DASHBOARD_LAYOUT";
			
			/// <summary>
			/// ID_AUTHOR Field
			/// </summary>
			public const string AuthorIdentifier = "ID_AUTHOR";
			
			/// <summary>
			/// RepCount Field
			/// </summary>
			public const string RepCount = "RepCount";

			/// <summary>
			/// Resolves a property name with a table name and alias.
			/// </summary>
			/// <param name="valueContainingPropertyName">Property name and related value containing the property name.</param>
			/// <param name="tableAlias">Characters representing the current table.</param>
			/// <returns>Fully qualified property name &amp; the defined value, which uses a table alias instead of the full table name as a prefix .</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// A null or empty alias falls back to the table name, so unaliased expressions get
				// the "DASHBOARDS." prefix.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string prefix = tableAlias + ".";

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);

					// The alias "<representative table>__ID_AUTHOR" must match the one
					// AddJoinsForPropertyName gives the join. Otherwise the resolved column refers
					// to a table that is not in the query.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Matching the bare name or the name followed by a space lets a sort direction
					// pass through. "Name DESC" becomes "DASHBOARDS.NAME DESC". Replace rewrites
					// every occurrence of the property name in the value.
					return valueContainingPropertyName.Replace("Identifier", prefix + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", prefix + Name);
				}
				else if (valueContainingPropertyName.Equals("TeamDashboard") || valueContainingPropertyName.StartsWith("TeamDashboard "))
				{
					return valueContainingPropertyName.Replace("TeamDashboard", prefix + TeamDashboard);
				}
				else if (valueContainingPropertyName.Equals("IsViewTab") || valueContainingPropertyName.StartsWith("IsViewTab "))
				{
					return valueContainingPropertyName.Replace("IsViewTab", prefix + IsViewTab);
				}
				else if (valueContainingPropertyName.Equals("IsDefault") || valueContainingPropertyName.StartsWith("IsDefault "))
				{
					return valueContainingPropertyName.Replace("IsDefault", prefix + IsDefault);
				}
				else if (valueContainingPropertyName.Equals("DashboardLayout") || valueContainingPropertyName.StartsWith("DashboardLayout "))
				{
					return valueContainingPropertyName.Replace("DashboardLayout", prefix + DashboardLayout);
				}
				
				// Any name not listed above throws, including RepCount, even though it can be
				// selected.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Makes sure that all joins are added if a property name requires it.
			/// </summary>
			/// <param name="valueContainingPropertyName">Default value belonging to a property name.</param>
			/// <param name="joins">A string containing any potential joins.</param>
			/// <param name="innerJoin">Indicator of whether to use an inner join.</param>
			/// <param name="tableAlias">Characters representing the current table.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// Only Author.* paths need a join; names of this table's own columns add nothing.
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier);
					
					// The join is added only if no existing join mentions the alias, so several
					// Author.* properties in one query share a single join.
					if (joins.TrueForAll(delegate(string value) { return ! value.Contains(joinTableAlias); }))
					{
						// Example, with innerJoin false and no alias: " LEFT OUTER JOIN <table> AS
						// <table>__ID_AUTHOR ON DASHBOARDS.ID_AUTHOR = <table>__ID_AUTHOR.ID". The
						// joined table's key is written with this class's Identifier constant.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AuthorIdentifier, Identifier));
					}
					
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					// The remainder after "Author." is passed on, so a deeper path can add the
					// representative table's own joins against the new alias.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			
			/// <summary>
			/// ID Column
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);
			
			/// <summary>
			/// NAME Column
			/// </summary>
			public static readonly ColumnInfo NameColumn = new ColumnInfo(Name, ParameterType.AnsiString, 50);
			
			/// <summary>
			/// TEAM_DASHBOARD Column
			/// </summary>
			public static readonly ColumnInfo TeamDashboardColumn = new ColumnInfo(TeamDashboard, ParameterType.Boolean, 1);
			
			/// <summary>
			/// IS_VIEW_TAB Column
			/// </summary>
			public static readonly ColumnInfo IsViewTabColumn = new ColumnInfo(IsViewTab, ParameterType.Boolean, 1);
			
			/// <summary>
			/// IS_DEFAULT Column
			/// </summary>
			public static readonly ColumnInfo IsDefaultColumn = new ColumnInfo(IsDefault, ParameterType.Boolean, 1);
			
			/// <summary>
			/// DASHBOARD_LAYOUT Column
			/// </summary>
			public static readonly ColumnInfo DashboardLayoutColumn = new ColumnInfo(DashboardLayout, ParameterType.String);
			
			/// <summary>
			/// ID_AUTHOR Column
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo(AuthorIdentifier, ParameterType.Int32);
		}
		
		#endregion
	}
}
