namespace Fenvolia.cSupport.Providers.Generated
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Text;
	using System.Collections.Generic;

	using Fenvolia.Exceptions;
	using Fenvolia.LoggingManagement;
	using Fenvolia.Data.Access;
	using Fenvolia.cSupport;
	using Fenvolia.cSupport.Entities;
	using Fenvolia.cSupport.Entities.Collections;
	using Fenvolia.cSupport.Entities.LoadSpans;

	/// <summary>
	/// Provides access to the database for storing / rertrieving information for <see cref="ChangeNotification"/> entities.
	/// </summary>
	internal abstract class ChangeNotificationProviderBase : ProviderBase
	{
		#region Get methods

		/// <summary>
		/// Retrieves an <see cref="ChangeNotification"/> based upon the <see cref="ChangeNotification.Identifier"/> and the passed in <see cref="ChangeNotificationLoadSpan"/>.
		/// </summary>
		/// <param name="identifier"><see cref="ChangeNotification.Identifier"/> of the entity to retrieve.</param>
		/// <param name="loadSpan">Allows you to control what properties are loaded.</param>
		/// <returns>A populated instance of the <see cref="ChangeNotification"/> class.</returns>
		internal virtual ChangeNotification Get(int identifier, ChangeNotificationLoadSpan loadSpan)
		{
			// When no row has this identifier, Load throws EntryNotFoundException.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ChangeNotification entity = new ChangeNotification(identifier, loadSpan);
			return Load(entity);
		}

		/// <summary>
		/// Used to populate an existing entity with the data for another row in the table.
		/// it assumes you are using the same identifier and does not change it.
		/// </summary>
		/// <param name="changeNotification">Populated with the new values for the entity.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ChangeNotificationBase changeNotification)
		{
			// The entity's Identifier selects the row. Only properties in its load span that are
			// not dirty are replaced.
			Load(changeNotification);
		}

		#endregion

		#region Insert methods

		/// <summary>
		/// Inserts an  entity based upon its <see cref="Entities.EntityBase.IsNew"/> status.
		/// </summary>
		/// <remarks>
		/// When this overload is called, this class will call itself passing along a bool indicating that
		/// it should be retried once.
		/// </remarks>
		/// <param name="changeNotification">The entity being inserted.</param>
		internal virtual void Insert(ChangeNotification changeNotification)
		{
			// Public inserts always allow one retry after a deadlock.
			Insert(changeNotification, true);
		}

		/// <summary>
		/// Inserts an  entity based upon its <see cref="Entities.EntityBase.IsNew"/> status.
		/// </summary>
		/// <remarks>
		/// If <paramref name="reTryOnSqlException"/> is true, it will be retried
		/// once, if a SqlException caused by a deadlock is thrown.
		/// </remarks>
		/// <param name="reTryOnSqlException">If true, will retry the insert if a SqlException is thrown.</param>
		/// <param name="changeNotification">The entity being inserted.</param>
		private void Insert(ChangeNotification changeNotification, Boolean reTryOnSqlException)
		{
			System.Int32 identifier = 0;

			ValidateEntity(changeNotification, "changeNotification", false);
			ValidateLoadSpan(changeNotification.LoadSpan, "changeNotification.LoadSpan");

			//
			// Create SQL statement.
			//
			try
			{
				// Only dirty properties become columns, so the database supplies the values for
				// all the others.
				StringBuilder sql = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);

				if (changeNotification.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (changeNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is written as NULL. This also
						// keeps it outside SQL Server's datetime range. On load, NULL comes back
						// as DateTime.MinValue.
						if (changeNotification.DateCreated == DateTime.MinValue)
						{
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, changeNotification.DateCreated);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.DateCreated);
						values.Append("@DateCreated,");
					}

					if (changeNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						if (changeNotification.Message == null)
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, changeNotification.Message);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						values.Append("@Message,");
					}

					if (changeNotification.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
					{
						if (changeNotification.ChangeNumber == null)
						{
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeNotification.ChangeNumber);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.ChangeNumber);
						values.Append("@ChangeNumber,");
					}

					// The event is sent as its long value (the struct itself does not convert) in an Int64 parameter, matching the TYPE column.
					if (changeNotification.LoadSpan.ChangeEvent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ChangeEvent", DataDefinitionsBase.ChangeEventColumn, (long)changeNotification.ChangeEvent);

						sql.AppendFormat("[{0}],", DataDefinitionsBase.ChangeEvent);
						values.Append("@ChangeEvent,");
					}

					if (changeNotification.LoadSpan.Change.State == LoadSpanState.Dirty)
					{
						// An unsaved related entity has no key yet, so it is stored as NULL, the
						// same as a missing reference.
						if (changeNotification.Change == null || changeNotification.Change.IsNew)
						{
							DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, changeNotification.Change.Identifier);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.ChangeIdentifier);
						values.Append("@ChangeIdentifier,");
					}

					if (changeNotification.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
						if (changeNotification.Assignee == null || changeNotification.Assignee.IsNew)
						{
							DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, changeNotification.Assignee.Identifier);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeIdentifier);
						values.Append("@AssigneeIdentifier,");
					}

					if (changeNotification.LoadSpan.OldAssignee.State == LoadSpanState.Dirty)
					{
						if (changeNotification.OldAssignee == null || changeNotification.OldAssignee.IsNew)
						{
							DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, changeNotification.OldAssignee.Identifier);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.OldAssigneeIdentifier);
						values.Append("@OldAssigneeIdentifier,");
					}

					if (changeNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (changeNotification.Author == null || changeNotification.Author.IsNew)
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, changeNotification.Author.Identifier);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						values.Append("@AuthorIdentifier,");
					}

					if (changeNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
					{
						if (changeNotification.InitiatingSupportRep == null || changeNotification.InitiatingSupportRep.IsNew)
						{
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, changeNotification.InitiatingSupportRep.Identifier);
						}

						sql.AppendFormat("[{0}],", DataDefinitionsBase.InitiatingSupportRepIdentifier);
						values.Append("@InitiatingSupportRepIdentifier,");
					}

					// This removes the trailing comma left by the last column and by the last
					// parameter. The branch only runs when the load span is dirty, so at least one
					// column is expected to have been appended.
					sql.Remove(sql.Length - 1, 1);
					values.Remove(values.Length - 1, 1);
					values.Append(")");
					sql.Append(")");
					sql.Append(values.ToString());
				}
				else
				{
					// With no dirty property, a row is still inserted, taking every column's
					// default value.
					sql.Append(" DEFAULT VALUES");
				}

				// get new identifier
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// The identity is read in the same batch as the INSERT. SCOPE_IDENTITY returns the
				// key made by this statement's scope, not one made by a trigger.
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				DataAccessService.Execute(CommandType.Text, sql.ToString());

				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is SQL Server's deadlock-victim error, and only that error is
				// retried. The retry passes false, so a second deadlock is rethrown and at most
				// two attempts are made.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The retry rebuilds every parameter, so the set is emptied first. Otherwise
					// each name would be added a second time.
					DataAccessService.ClearParameters();
					Insert(changeNotification, false);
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

			changeNotification.SetIdentifier(identifier);
		}


		#endregion

		#region Update methods

		/// <summary>
		/// Updates an existing  entity based upon its <see cref="Entities.EntityBase.IsNew"/> status.
		/// </summary>
		/// <remarks>
		/// When this overload is called, this class will call itself passing along a bool indicating that
		/// it should be retried once.
		/// </remarks>
		/// <param name="changeNotification">The entity being updated.</param>
		internal virtual void Update(ChangeNotification changeNotification)
		{
			Update(changeNotification, true);
		}

		/// <summary>
		/// Updates an existing  entity based upon its <see cref="Entities.EntityBase.IsNew"/> status.
		/// </summary>
		/// <remarks>
		/// If <paramref name="reTryOnSqlException"/> is true, it will be retried
		/// once, if a SqlException caused by a deadlock is thrown.
		/// </remarks>
		/// <param name="reTryOnSqlException">If true, will retry the update if an SqlException is thrown.</param>
		/// <param name="changeNotification">The entity being updated.</param>
		private void Update(ChangeNotification changeNotification, Boolean reTryOnSqlException)
		{
			ValidateEntity(changeNotification, "changeNotification");
			ValidateLoadSpan(changeNotification.LoadSpan, "changeNotification.LoadSpan");

			// When no base property is dirty, nothing is sent and no parameters are added.
			if (!changeNotification.LoadSpan.IsBaseDirty)
			{
				return;
			}

			// Create a string that contains the update sql
			StringBuilder sql = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");


			//
			// Build field updates
			//
			try
			{
				// Only dirty properties appear in the SET list.
				if (changeNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
				{
					if (changeNotification.DateCreated == DateTime.MinValue)
					{
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, changeNotification.DateCreated);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateCreated, " = @DateCreated,");
				}

				if (changeNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, changeNotification.Message);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}

				if (changeNotification.LoadSpan.ChangeNumber.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeNumber", DataDefinitionsBase.ChangeNumberColumn, changeNotification.ChangeNumber);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeNumber, " = @ChangeNumber,");
				}

				if (changeNotification.LoadSpan.ChangeEvent.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ChangeEvent", DataDefinitionsBase.ChangeEventColumn, (long)changeNotification.ChangeEvent);

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeEvent, " = @ChangeEvent,");
				}

				if (changeNotification.LoadSpan.Change.State == LoadSpanState.Dirty)
				{
					if (changeNotification.Change.IsNew)
					{
						DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ChangeIdentifier", DataDefinitionsBase.ChangeIdentifierColumn, changeNotification.Change.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ChangeIdentifier, " = @ChangeIdentifier,");
				}

				if (changeNotification.LoadSpan.Assignee.State == LoadSpanState.Dirty)
				{
					if (changeNotification.Assignee.IsNew)
					{
						DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, changeNotification.Assignee.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeIdentifier, " = @AssigneeIdentifier,");
				}

				if (changeNotification.LoadSpan.OldAssignee.State == LoadSpanState.Dirty)
				{
					if (changeNotification.OldAssignee.IsNew)
					{
						DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@OldAssigneeIdentifier", DataDefinitionsBase.OldAssigneeIdentifierColumn, changeNotification.OldAssignee.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.OldAssigneeIdentifier, " = @OldAssigneeIdentifier,");
				}

				if (changeNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if (changeNotification.Author.IsNew)
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, changeNotification.Author.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}

				if (changeNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
				{
					if (changeNotification.InitiatingSupportRep.IsNew)
					{
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, changeNotification.InitiatingSupportRep.Identifier);
					}

					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitiatingSupportRepIdentifier, " = @InitiatingSupportRepIdentifier,");
				}

				// This removes the trailing comma after the last SET assignment.
				sql.Remove(sql.Length - 1, 1);

				// Only the row whose ID matches the entity's Identifier is changed.
				sql.Append(" WHERE " + DataDefinitionsBase.Identifier + " = @identifier");

				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeNotification.Identifier);

				DataAccessService.Execute(CommandType.Text, sql.ToString());
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(changeNotification, false);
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
		/// Loads an <see cref="ChangeNotification"/> from the database based upon the identifier on the passed in 
		/// <see cref="ChangeNotification"/> using the <see cref="ChangeNotificationLoadSpan"/> found on it.
		/// </summary>
		/// <param name="changeNotification">The <see cref="ChangeNotification"/> to load.</param>
		/// <returns>Returns a reference to the passed in entity.</returns>
		protected ChangeNotification Load(Fenvolia.cSupport.Entities.Generated.ChangeNotificationBase changeNotification)
		{
			ValidateEntity(changeNotification, "changeNotification");

			EntityQuery entityQuery = new EntityQuery();
			// The condition is qualified with the table name because joins from the query could
			// bring in other tables that also have an ID column.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// Parameters live on DataAccessService between calls. This one has to be added
				// before the query runs and cleared afterwards, even when the load throws.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeNotification.Identifier);

				return Load(changeNotification, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads an <see cref="ChangeNotification"/> from the database that matches the supplied <see cref="EntityQuery"/>
		/// using the <see cref="ChangeNotificationLoadSpan"/> found on the passed in <see cref="ChangeNotification"/>.
		/// </summary>
		/// <param name="changeNotification">The <see cref="ChangeNotification"/> to load.</param>
		/// <param name="entityQuery"><see cref="EntityQuery"/> that describes the <see cref="ChangeNotification"/> you are wanting to load.</param>
		/// <returns>Returns a reference to the passed in entity.</returns>
		/// <exception cref="EntryNotFoundException">No <see cref="ChangeNotification"/> was found that 
		/// matched the supplied <see cref="EntityQuery"/>.</exception>
		/// <remarks>This method should not be used to load a collection.
		/// It overwrites all the properties on the entity that are passed in.  If properties are not included in the load span,
		/// they are reset to defaults, so this method would not be appropriate for loading a collection.</remarks>
		protected ChangeNotification Load(Fenvolia.cSupport.Entities.Generated.ChangeNotificationBase changeNotification, EntityQuery entityQuery)
		{
			return Load(changeNotification, entityQuery, true);
		}

		/// <summary>
		/// Loads an <see cref="ChangeNotification"/> from the database that matches the supplied <see cref="EntityQuery"/>
		/// using the <see cref="ChangeNotificationLoadSpan"/> found on the passed in <see cref="ChangeNotification"/>.
		/// </summary>
		/// <param name="changeNotification">The <see cref="ChangeNotification"/> to load.</param>
		/// <param name="entityQuery"><see cref="EntityQuery"/> that describes the <see cref="ChangeNotification"/> you are wanting to load.</param>
		/// <param name="reTryOnSqlException">If true, will retry the select statement once, if a SqlException is thrown.</param>
		/// <returns>Returns a reference to the passed in entity.</returns>
		/// <exception cref="EntryNotFoundException">No <see cref="ChangeNotification"/> was found that 
		/// matched the supplied <see cref="EntityQuery"/>.</exception>
		/// <remarks>This method should not be used to load a collection.
		/// It overwrites all the properties on the entity that are passed in.  If properties are not included in the load span,
		/// they are reset to defaults, so this method would not be appropriate for loading a collection.</remarks>
		private ChangeNotification Load(Fenvolia.cSupport.Entities.Generated.ChangeNotificationBase changeNotification, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateEntity(changeNotification, "changeNotification");

			IDataReader reader = null;
			ChangeNotification loaded = null;

			//
			// Load the database row
			//
			try
			{
				reader = GetReader(changeNotification.LoadSpan, entityQuery);

				if (null != reader && reader.Read())
				{
					loaded = LoadFromReader((ChangeNotification)changeNotification, reader);
				}
				else
				{
					// Loading into an existing entity treats a missing row as an error, while the
					// overload that takes only a load span returns null.
					EntryNotFoundException ex = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					ex.AdditionalInformation.Add("Identifier", changeNotification.Identifier.ToString());
					throw ex;
				}
			}
			catch (SqlException sqlException)
			{
				// Parameters are not cleared before this retry, so an @identifier added by the
				// caller is still bound for the second attempt.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					// The first reader is closed before retrying, so it is not left open during
					// the second attempt.
					if (reader != null) { reader.Close(); }
					return Load(changeNotification, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}

			return loaded;
		}

		/// <summary>
		/// Loads an <see cref="ChangeNotification"/> from the database based upon the <see cref="EntityQuery"/>
		/// and the <see cref="ChangeNotificationLoadSpan"/> that is passed in.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> to use when loading the class.</param>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		/// <returns>Returns null if no <see cref="ChangeNotification"/> was found that matched the 
		/// <see cref="EntityQuery"/> supplied.</returns>
		protected ChangeNotification Load(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads an <see cref="ChangeNotification"/> from the database based upon the <see cref="EntityQuery"/>
		/// and the <see cref="ChangeNotificationLoadSpan"/> that is passed in.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> to use when loading the class.</param>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		/// <param name="reTryOnSqlException">If true, will retry the select statement once, if a SqlException is thrown.</param>
		/// <returns>Returns null if no <see cref="ChangeNotification"/> was found that matched the 
		/// <see cref="EntityQuery"/> supplied.</returns>
		private ChangeNotification Load(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			//
			// Load the database row
			//
			try
			{
				reader = GetReader(loadSpan, entityQuery);

				if (null != reader && reader.Read())
				{
					// The key is read first so the new entity can be built with it before the
					// other columns are filled in.
					System.Int32 identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);

					ChangeNotification changeNotification = new ChangeNotification(identifier, loadSpan);
					return LoadFromReader(changeNotification, reader);
				}
				else
				{
					// No matching row gives null here instead of an exception.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> to use when loading the class.</param>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		protected virtual ChangeNotificationCollection LoadCollection(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query means no filter, sort or paging, and the default timeout.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return LoadCollection(loadSpan, entityQuery, EntityQuery.DEFAULT_SQL_COMMAND_TIMEOUT);
			}
		}

		/// <summary>
		/// Loads a collection of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> to use when loading the class.</param>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to run.</param>
		protected virtual ChangeNotificationCollection LoadCollection(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a collection of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> to use when loading the class.</param>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to run.</param>
		/// <param name="reTryOnSqlException">If true, will retry the select statement once, if a SqlException is thrown.</param>
		private ChangeNotificationCollection LoadCollection(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, Boolean reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			ChangeNotificationCollection collection = new ChangeNotificationCollection();

			//
			// Load the entity collection
			//
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// No rows give an empty collection, never null. IsLoading is set only while rows
				// are being added.
				if (null != reader && reader.Read())
				{
					collection.IsLoading = true;

					ChangeNotification changeNotification = null;
					do
					{
						// Each row becomes a new entity that shares the same load span.
						System.Int32 identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
						changeNotification = new ChangeNotification(identifier, loadSpan);
						collection.Add(LoadFromReader(changeNotification, reader));
					}
					while (reader.Read());

					collection.IsLoading = false;
				}

				return collection;
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Warning);
					if (reader != null) { reader.Close(); }
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if (null != reader)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns a Count of a collection of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, EntityQuery.DEFAULT_SQL_COMMAND_TIMEOUT);
			}
		}

		/// <summary>
		/// Returns a Count of a collection  of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a Count of a collection of <see cref="ChangeNotification"/> from the database based on the 
		/// supplied <see cref="EntityQuery"/>.
		/// </summary>
		/// <param name="entityQuery">Entity query that will yield the expected results.</param>
		/// <param name="commandTimeout">The amount of time in seconds to wait for the command to run.</param>
		/// <param name="reTryOnSqlException">If true, will retry the select statement once, if a SqlException is thrown.</param>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, Boolean reTryOnSqlException)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();
			// Only joins and the WHERE clause are applied. Sorting and paging do not change a
			// count.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns a SQL int, so the cast matches the scalar type. No parameters are
				// added here, so any filter values must already be part of the resolved WHERE
				// clause.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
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

		#region Utility methods

		/// <summary>
		/// Returns an <see cref="IDataReader"/> containing the results of a SQL Select based 
		/// on the passed in <see cref="EntityQuery"/> and <see cref="ChangeNotificationLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Instructions on what should be loaded.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to apply when querying data store.</param>
		protected IDataReader GetReader(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Loads through this overload always use the default timeout, not the query's
			// SqlTimeout.
			return GetReader(loadSpan, entityQuery, EntityQuery.DEFAULT_SQL_COMMAND_TIMEOUT);
		}

		/// <summary>
		/// Returns an <see cref="IDataReader"/> containing the results of a SQL Select based 
		/// on the passed in <see cref="EntityQuery"/> and <see cref="ChangeNotificationLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">Instructions on what should be loaded.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery"/> to apply when querying data store.</param>
		/// <param name="commandTimeout">The amount of time to wait for the data store to return results.</param>
		protected IDataReader GetReader(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery, Int32 commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string sql = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads the passed in <see cref="ChangeNotification"/> with values from the <paramref name="reader"/>, based on
		/// the <see cref="ChangeNotificationLoadSpan"/> found on the entity.
		/// </summary>
		/// <param name="changeNotification">The <see cref="ChangeNotification"/> to load.</param>
		/// <param name="reader"><see cref="IDataReader"/> that contains the first row of data
		/// representing the entity being loaded.</param>
		protected ChangeNotification LoadFromReader(ChangeNotification changeNotification, IDataReader reader)
		{
			ValidateEntity(changeNotification, "changeNotification");

			// Properties are assigned only between SetLoadingStatus(true) and
			// SetLoadingStatus(false).
			if (changeNotification.LoadSpan.LoadProperties)
			{
				changeNotification.SetLoadingStatus(true);

				// A dirty property is never overwritten, so unsaved edits survive a reload.
				// GetColumnsToSelect leaves these columns out of the query for the same reason.
				if (changeNotification.LoadSpan.DateCreated.Load
					&& changeNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
				{
					changeNotification.DateCreated = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateCreated, DateTime.MinValue);
				}

				if (changeNotification.LoadSpan.Message.Load
					&& changeNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					changeNotification.Message = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Message, string.Empty);
				}

				if (changeNotification.LoadSpan.ChangeNumber.Load
					&& changeNotification.LoadSpan.ChangeNumber.State != LoadSpanState.Dirty)
				{
					changeNotification.ChangeNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeNumber, string.Empty);
				}

				if (changeNotification.LoadSpan.ChangeEvent.Load
					&& changeNotification.LoadSpan.ChangeEvent.State != LoadSpanState.Dirty)
				{
					// A NULL TYPE value reads back as the event value 0; the bigint is read as a long, which the struct converts from.
					changeNotification.ChangeEvent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeEvent, 0L);
				}

				// One variable is reused to hold each reference's key in turn.
				System.Int32 identifier = 0;

				if (changeNotification.LoadSpan.Change.Load
					&& changeNotification.LoadSpan.Change.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeIdentifier, 0);
					// A key of 0 or NULL gives an empty, new related entity. A key matching the
					// current reference keeps the existing instance and whatever was already
					// loaded on it. Any other key replaces the reference with one that holds only
					// that key.
					if (identifier > 0)
					{
						if (identifier != changeNotification.Change.Identifier)
						{
							changeNotification.Change = new Change(identifier);
						}
					}
					else
					{
						changeNotification.Change = new Change();
					}
				}

				if (changeNotification.LoadSpan.Assignee.Load
					&& changeNotification.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != changeNotification.Assignee.Identifier)
						{
							changeNotification.Assignee = new SupportRepresentative(identifier);
						}
					}
					else
					{
						changeNotification.Assignee = new SupportRepresentative();
					}
				}

				if (changeNotification.LoadSpan.OldAssignee.Load
					&& changeNotification.LoadSpan.OldAssignee.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OldAssigneeIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != changeNotification.OldAssignee.Identifier)
						{
							changeNotification.OldAssignee = new SupportRepresentative(identifier);
						}
					}
					else
					{
						changeNotification.OldAssignee = new SupportRepresentative();
					}
				}

				if (changeNotification.LoadSpan.Author.Load
					&& changeNotification.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != changeNotification.Author.Identifier)
						{
							changeNotification.Author = new SupportRepresentative(identifier);
						}
					}
					else
					{
						changeNotification.Author = new SupportRepresentative();
					}
				}

				if (changeNotification.LoadSpan.InitiatingSupportRep.Load
					&& changeNotification.LoadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitiatingSupportRepIdentifier, 0);
					if (identifier > 0)
					{
						if (identifier != changeNotification.InitiatingSupportRep.Identifier)
						{
							changeNotification.InitiatingSupportRep = new SupportRepresentative(identifier);
						}
					}
					else
					{
						changeNotification.InitiatingSupportRep = new SupportRepresentative();
					}
				}

				changeNotification.SetLoadingStatus(false);
			}

			return changeNotification;
		}

		/// <summary>
		/// Returns a SQL string that can be used to return information for the <see cref="ChangeNotification"/>
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> used to determine what should be loaded.</param>
		/// <param name="entityQuery">An <see cref="EntityQuery"/> that determines what data should be loaded.</param>
		protected string GetSelectStatement(ChangeNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			// Create a string that contains the select sql
			StringBuilder sql = new StringBuilder("SELECT ");

			// The column list is kept so the paging wrapper can select the same columns.
			string columnNames = GetColumnsToSelect(loadSpan);
			sql.Append(columnNames);


			// Add row number if EntityQuery is enabled for paging
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");

				// OVER requires an ORDER BY, so with no sort expression the rows are numbered by
				// ID.
				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				// RowNum is the alias that the paging WHERE filters on.
				sql.Append(") as RowNum");
			}

			// Add From portion of string
			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only when paging is off. When paging is on, the sort
			// expression goes into ROW_NUMBER's OVER clause instead, since SQL Server rejects
			// ORDER BY inside a derived table that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			

			// Add paging wrapper to main SQL statement
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The outer SELECT reuses the same column list, so RowNum is left out of the
				// returned columns. Each name carries the CHANGE_NOTIFY_QUEUE prefix, which is why
				// the derived table takes that name as its alias below.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columnNames));

				// Paging keeps row numbers StartRowIndex + 1 through StartRowIndex + MaximumRows,
				// because ROW_NUMBER starts at 1. For example, StartRowIndex 20 and MaximumRows 10
				// give BETWEEN 21 AND 30, the third page of ten. The derived table is aliased with
				// the table name, so the table-qualified column names in the outer SELECT still
				// resolve.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum",
					 DataDefinitionsBase.Table,
					(entityQuery.StartRowIndex + 1).ToString(),
                    (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return sql.ToString();
		}

		/// <summary>
		/// Extracts the names of the columns to include in the query based upon the supplied
		/// <see cref="ChangeNotificationLoadSpan"/>.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ChangeNotificationLoadSpan"/> dictating
		/// what columns to include.</param>
		/// <returns>A comma delimited string ready for inclusion in a SELECT statement.</returns>
		protected string GetColumnsToSelect(ChangeNotificationLoadSpan loadSpan)
		{
			StringBuilder columnNames = new StringBuilder();

			// ID is always selected first, whatever the load span says, because every loader reads
			// it to build the entity.
			columnNames.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// A column is selected only when its property is in the load span and not dirty. This
			// must stay in step with the same test in LoadFromReader, or the reader is asked for a
			// column that was never selected.
			if (loadSpan.DateCreated.Load
			 && loadSpan.DateCreated.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DateCreated);
			}

			if (loadSpan.Message.Load
			 && loadSpan.Message.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Message);
			}

			if (loadSpan.ChangeNumber.Load
			 && loadSpan.ChangeNumber.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeNumber);
			}

			if (loadSpan.ChangeEvent.Load
			 && loadSpan.ChangeEvent.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeEvent);
			}

			if (loadSpan.Change.Load
			 && loadSpan.Change.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeIdentifier);
			}

			if (loadSpan.Assignee.Load
			 && loadSpan.Assignee.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
			}

			if (loadSpan.OldAssignee.Load
			 && loadSpan.OldAssignee.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OldAssigneeIdentifier);
			}

			if (loadSpan.Author.Load
			 && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			}

			if (loadSpan.InitiatingSupportRep.Load
			 && loadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
			{
				columnNames.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.InitiatingSupportRepIdentifier);
			}

			return columnNames.ToString();
		}

		#endregion

		#region Class DataDefinitionsBase

		/// <summary>
		/// Table and column names, plus the name-resolution and join callbacks that EntityQuery
		/// calls through delegates. Other providers call these same members when a path runs
		/// through a reference to this table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The name of the database table that contains the data for objects
			/// that inherit from <see cref="ChangeNotification"/>.
			/// </summary>
			public const string Table = "CHANGE_NOTIFY_QUEUE";

			/// <summary>
			/// The name of the [ID] column.
			/// </summary>
			/// <value>ID</value>
			public const string Identifier = "ID";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID] column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int32);

			/// <summary>
			/// The name of the [DT_CREATED] column.
			/// </summary>
			/// <value>DT_CREATED</value>
			public const string DateCreated = "DT_CREATED";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [DT_CREATED] column.
			/// </summary>
			public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo(DateCreated, ParameterType.DateTime);

			/// <summary>
			/// The name of the [MESSAGE] column.
			/// </summary>
			/// <value>MESSAGE</value>
			public const string Message = "MESSAGE";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [MESSAGE] column.
			/// </summary>
			public static readonly ColumnInfo MessageColumn = new ColumnInfo(Message, ParameterType.String);

			/// <summary>
			/// The name of the [CHANGE_NUMBER] column.
			/// </summary>
			/// <value>CHANGE_NUMBER</value>
			public const string ChangeNumber = "CHANGE_NUMBER";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [CHANGE_NUMBER] column.
			/// </summary>
			public static readonly ColumnInfo ChangeNumberColumn = new ColumnInfo(ChangeNumber, ParameterType.AnsiString, 10);

			/// <summary>
			/// The name of the [TYPE] column.
			/// </summary>
			/// <value>TYPE</value>
			public const string ChangeEvent = "TYPE";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [TYPE] column.
			/// </summary>
			public static readonly ColumnInfo ChangeEventColumn = new ColumnInfo(ChangeEvent, ParameterType.Int64);

			/// <summary>
			/// The name of the [ID_CHANGE] column.
			/// </summary>
			/// <value>ID_CHANGE</value>
			public const string ChangeIdentifier = "ID_CHANGE";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID_CHANGE] column.
			/// </summary>
			public static readonly ColumnInfo ChangeIdentifierColumn = new ColumnInfo(ChangeIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the [ID_REP] column.
			/// </summary>
			/// <value>ID_REP</value>
			public const string AssigneeIdentifier = "ID_REP";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID_REP] column.
			/// </summary>
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo(AssigneeIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the [ID_OLD_REP] column.
			/// </summary>
			/// <value>ID_OLD_REP</value>
			public const string OldAssigneeIdentifier = "ID_OLD_REP";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID_OLD_REP] column.
			/// </summary>
			public static readonly ColumnInfo OldAssigneeIdentifierColumn = new ColumnInfo(OldAssigneeIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the [ID_AUTHOR] column.
			/// </summary>
			/// <value>ID_AUTHOR</value>
			public const string AuthorIdentifier = "ID_AUTHOR";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID_AUTHOR] column.
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo(AuthorIdentifier, ParameterType.Int32);

			/// <summary>
			/// The name of the [ID_INITIATING_REP] column.
			/// </summary>
			/// <value>ID_INITIATING_REP</value>
			public const string InitiatingSupportRepIdentifier = "ID_INITIATING_REP";

			/// <summary>
			/// The <see cref="ColumnInfo"/> object that contains information about the [ID_INITIATING_REP] column.
			/// </summary>
			public static readonly ColumnInfo InitiatingSupportRepIdentifierColumn = new ColumnInfo(InitiatingSupportRepIdentifier, ParameterType.Int32);

			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// With no alias given, columns are qualified with the table name itself, which is
				// what the top-level SELECT and WHERE use.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				string tableName = tableAlias + ".";

				// "ChangeNumber" and "ChangeEvent" do not start with "Change." because of the dot,
				// so they fall through to this table's own columns below. A prefixed path is
				// stripped and handed to the related provider. The alias passed along is the
				// related table name, two underscores, then the foreign-key column, as in "<change
				// table>__ID_CHANGE". It must match the alias that AddJoinsForPropertyName
				// creates, or the resolved name points at a table that was never joined.
				if (valueContainingPropertyName.StartsWith("Change."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					// The value passed on has the prefix removed, so the related provider resolves
					// the rest of the path against its own columns.
					return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.ChangeProviderBase.DataDefinitionsBase.Table, ChangeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("OldAssignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("OldAssignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OldAssigneeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, InitiatingSupportRepIdentifier));
				}


				// A name must equal a property or be followed by a space, so a trailing direction
				// such as "DateCreated DESC" becomes "CHANGE_NOTIFY_QUEUE.DT_CREATED DESC". A
				// reference name without a dot, such as "Assignee", matches nothing here and
				// throws NotSupportedException. A null name throws from StartsWith before any
				// check.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableName + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
				{
					return valueContainingPropertyName.Replace("DateCreated", tableName + DataDefinitionsBase.DateCreated);
				}
				else if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", tableName + DataDefinitionsBase.Message);
				}
				else if (valueContainingPropertyName.Equals("ChangeNumber") || valueContainingPropertyName.StartsWith("ChangeNumber "))
				{
					return valueContainingPropertyName.Replace("ChangeNumber", tableName + DataDefinitionsBase.ChangeNumber);
				}
				else if (valueContainingPropertyName.Equals("ChangeEvent") || valueContainingPropertyName.StartsWith("ChangeEvent "))
				{
					return valueContainingPropertyName.Replace("ChangeEvent", tableName + DataDefinitionsBase.ChangeEvent);
				}
				else
				{
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// innerJoin picks INNER or LEFT OUTER for every join added in this call, nested ones
			/// included. A name with no known prefix adds nothing and does not throw.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				// Each prefix check below tests the name as left by any earlier check.
				string joinTableAlias = null;

				// Each reference gets its own alias built from its foreign-key column. Assignee,
				// OldAssignee, Author and InitiatingSupportRep all point at the same table, yet
				// each is joined separately. The join matches this table's foreign key to the
				// joined table's ID column, using this class's Identifier constant.
				if (valueContainingPropertyName.StartsWith("Change."))
				{
					joinTableAlias = String.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.ChangeProviderBase.DataDefinitionsBase.Table, ChangeIdentifier);
					// A join is added only once per alias, even when several filter or sort terms
					// go through the same reference. The check looks for the alias as a substring
					// of the joins already in the list.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							Fenvolia.cSupport.Providers.Generated.ChangeProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							ChangeIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Change.", string.Empty);
					// Nested paths recurse with the new alias as the parent, so a deeper reference
					// is joined from the joined table rather than from this one.
					ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					joinTableAlias = String.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							AssigneeIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("OldAssignee."))
				{
					joinTableAlias = String.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, OldAssigneeIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							OldAssigneeIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("OldAssignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Author."))
				{
					joinTableAlias = String.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							AuthorIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					joinTableAlias = String.Format("{0}__{1}", Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table, InitiatingSupportRepIdentifier);
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}",
							innerJoin ? "INNER" : "LEFT OUTER",
							Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.Table,
							joinTableAlias,
							tableAlias,
							InitiatingSupportRepIdentifier,
							Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

			}
		}

		#endregion
	}
}
