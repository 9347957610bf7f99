#region Using Directives

using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data;
using Fenvolia.Data.Access;
using Fenvolia.LoggingManagement;
using Fenvolia.Exceptions;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provider for the SERVICE_CONTRACT_NOTIFY_QUEUE table. Every statement is built as SQL text,
	/// with parameters added to DataAccessService and cleared after each call. Each call is retried
	/// once after a deadlock.
	/// </summary>
	internal abstract class ServiceContractNotificationProviderBase : ProviderBase
	{
		/// <summary>
		/// Gets a ServiceContractNotification entity based upon the supplied identifier.
		/// </summary>
		/// <param name="identifier">The unique identifier to use for the retrieval.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an EntryNotFoundException is thrown instead.</returns>
		internal virtual ServiceContractNotification Get(int identifier, ServiceContractNotificationLoadSpan loadSpan)
		{
			// Validates first, then loads a new entity built from the identifier and span. A
			// missing row surfaces as EntryNotFoundException from Load.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");

			ServiceContractNotification serviceContractNotification = new ServiceContractNotification(identifier, loadSpan);

			return this.Load(serviceContractNotification);
		}

		/// <summary>
		/// Fills the supplied ServiceContractNotification entity with values from the database.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity based upon the Identifier that you would like to retrieve values for.</param>
		internal virtual void Fill(Entities.Generated.ServiceContractNotificationBase serviceContractNotification)
		{
			this.Load(serviceContractNotification);
		}

		/// <summary>
		/// Inserts a ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to insert.</param>
		internal virtual void Insert(ServiceContractNotification serviceContractNotification)
		{
			this.Insert(serviceContractNotification, true);
		}
		/// <summary>
		/// Inserts a ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to insert.</param>
		/// <param name="reTryOnSqlException">Determines if the insert should be retried once, when a deadlock exception occurs.</param>
		private void Insert(ServiceContractNotification serviceContractNotification, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractNotification, "serviceContractNotification", false);
			ValidateLoadSpan(serviceContractNotification.LoadSpan, "serviceContractNotification.LoadSpan");

			int identifier = 0;

			try
			{
				StringBuilder sb = new StringBuilder("INSERT INTO SERVICE_CONTRACT_NOTIFY_QUEUE");

				// With nothing dirty, the statement becomes "INSERT INTO
				// SERVICE_CONTRACT_NOTIFY_QUEUE DEFAULT VALUES", so every column takes its
				// database default.
				if (serviceContractNotification.LoadSpan.IsDirty)
				{
					sb.Append(" (");
					StringBuilder values = new StringBuilder(" VALUES (");

					if (serviceContractNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue stands for "no date" and is written as NULL.
						// LoadFromReader turns a NULL back into DateTime.MinValue, so the value
						// round-trips.
						if (serviceContractNotification.DateCreated == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, serviceContractNotification.DateCreated);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.DateCreated);
						values.Append("@DateCreated,");
					}

					if (serviceContractNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
					{
						// A null message is written as NULL. LoadFromReader reads NULL back as
						// string.Empty, not null.
						if (serviceContractNotification.Message == null)
						{
							base.DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, serviceContractNotification.Message);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.Message);
						values.Append("@Message,");
					}

					if (serviceContractNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is written as NULL and read back as Guid.Empty.
						if (serviceContractNotification.Guid == Guid.Empty)
						{
							base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractNotification.Guid);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						values.Append("@Guid,");
					}

					if (serviceContractNotification.LoadSpan.ServiceContractEvent.State == LoadSpanState.Dirty)
					{
						// The event enum is stored as its integer value and is cast back from int
						// when read.
						base.DataAccessService.AddParameter("@ServiceContractEvent", DataDefinitionsBase.ServiceContractEventColumn, (int)serviceContractNotification.ServiceContractEvent);

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ServiceContractEvent);
						values.Append("@ServiceContractEvent,");
					}

					if (serviceContractNotification.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
					{
						// A missing contract, or one whose IsNew is true, has no stored identifier
						// to reference, so the foreign key is written as NULL.
						if (serviceContractNotification.ServiceContract == null || serviceContractNotification.ServiceContract.IsNew)
						{
							base.DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractNotification.ServiceContract.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.ServiceContractIdentifier);
						values.Append("@ServiceContractIdentifier,");
					}

					if (serviceContractNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (serviceContractNotification.Author == null || serviceContractNotification.Author.IsNew)
						{
							base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, serviceContractNotification.Author.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						values.Append("@AuthorIdentifier,");
					}

					if (serviceContractNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
					{
						if (serviceContractNotification.InitiatingSupportRep == null || serviceContractNotification.InitiatingSupportRep.IsNew)
						{
							base.DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, serviceContractNotification.InitiatingSupportRep.Identifier);
						}

						sb.AppendFormat("[{0}],", DataDefinitionsBase.InitiatingSupportRepIdentifier);
						values.Append("@InitiatingSupportRepIdentifier,");
					}

					// Each column and each placeholder was appended with a trailing comma, so the
					// last one is dropped before both lists are closed.
					sb.Remove(sb.Length - 1, 1);
					values.Remove(values.Length - 1, 1);

					values.Append(")");
					sb.Append(")");

					// With only DateCreated and Message dirty, the text so far is "INSERT INTO
					// SERVICE_CONTRACT_NOTIFY_QUEUE ([DT_CREATED],[MESSAGE]) VALUES
					// (@DateCreated,@Message)".
					sb.Append(values.ToString());
				}
				else
				{
					sb.Append(" DEFAULT VALUES");
				}

				base.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
				// SCOPE_IDENTITY returns the identity generated in this batch's own scope, so
				// identity values created by triggers on the table do not end up in @identifier.
				sb.Append(" SET @identifier = SCOPE_IDENTITY()");

				base.DataAccessService.Execute(CommandType.Text, sb.ToString());

				// The output value must be read here, before the finally block clears the
				// parameters.
				base.DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException ex)
			{
				// Only SQL Server error 1205, where this session was chosen as deadlock victim, is
				// retried. Every other SqlException is rethrown unchanged.
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// Parameters from the failed attempt are cleared so the retried call adds its
					// own set from scratch, instead of adding every name a second time.
					DataAccessService.ClearParameters();
					// The retry passes false, so there is at most one more attempt, and a second
					// deadlock is rethrown to the caller.
					this.Insert(serviceContractNotification, false);
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Parameters are cleared on every exit, including after a rethrow, so the next
				// command on DataAccessService starts with none.
				base.DataAccessService.ClearParameters();
			}

			serviceContractNotification.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates a ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to Update.</param>
		internal virtual void Update(ServiceContractNotification serviceContractNotification)
		{
			this.Update(serviceContractNotification, true);
		}
		/// <summary>
		/// Updates a ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to Update.</param>
		/// <param name="reTryOnSqlException">Determines if the update should be retried once, when a deadlock exception occurs.</param>
		private void Update(ServiceContractNotification serviceContractNotification, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractNotification, "serviceContractNotification");
			ValidateLoadSpan(serviceContractNotification.LoadSpan, "serviceContractNotification.LoadSpan");

			// Returns without any database call when no base property is dirty. Otherwise the SET
			// list below would be empty.
			if (!serviceContractNotification.LoadSpan.IsBaseDirty)
			{
				// Nothing in the entity was dirty, return out of this method.
				return;
			}

			StringBuilder sb = new StringBuilder("UPDATE SERVICE_CONTRACT_NOTIFY_QUEUE SET ");

			try
			{
				if (serviceContractNotification.LoadSpan.DateCreated.State == LoadSpanState.Dirty)
				{
					if (serviceContractNotification.DateCreated == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@DateCreated", DataDefinitionsBase.DateCreatedColumn, serviceContractNotification.DateCreated);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.DateCreated, " = @DateCreated,");
				}

				if (serviceContractNotification.LoadSpan.Message.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@Message", DataDefinitionsBase.MessageColumn, serviceContractNotification.Message);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.Message, " = @Message,");
				}

				if (serviceContractNotification.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (serviceContractNotification.Guid == Guid.Empty)
					{
						base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, serviceContractNotification.Guid);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}

				if (serviceContractNotification.LoadSpan.ServiceContractEvent.State == LoadSpanState.Dirty)
				{
					base.DataAccessService.AddParameter("@ServiceContractEvent", DataDefinitionsBase.ServiceContractEventColumn, (int)serviceContractNotification.ServiceContractEvent);

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceContractEvent, " = @ServiceContractEvent,");
				}

				if (serviceContractNotification.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
				{
					if (serviceContractNotification.ServiceContract.IsNew)
					{
						base.DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, serviceContractNotification.ServiceContract.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceContractIdentifier, " = @ServiceContractIdentifier,");
				}

				if (serviceContractNotification.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if (serviceContractNotification.Author.IsNew)
					{
						base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, serviceContractNotification.Author.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}

				if (serviceContractNotification.LoadSpan.InitiatingSupportRep.State == LoadSpanState.Dirty)
				{
					if (serviceContractNotification.InitiatingSupportRep.IsNew)
					{
						base.DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter("@InitiatingSupportRepIdentifier", DataDefinitionsBase.InitiatingSupportRepIdentifierColumn, serviceContractNotification.InitiatingSupportRep.Identifier);
					}

					sb.AppendFormat("[{0}]{1}", DataDefinitionsBase.InitiatingSupportRepIdentifier, " = @InitiatingSupportRepIdentifier,");
				}

				// Drops the comma after the last assignment. With only Message dirty, the
				// statement becomes "UPDATE SERVICE_CONTRACT_NOTIFY_QUEUE SET [MESSAGE] = @Message
				// WHERE ID = @identifier".
				sb.Remove(sb.Length - 1, 1);

				sb.Append(" WHERE ID = @identifier");

				// The parameter name must match the one in the WHERE clause above.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractNotification.Identifier);

				base.DataAccessService.Execute(CommandType.Text, sb.ToString());
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					DataAccessService.ClearParameters();
					this.Update(serviceContractNotification, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				base.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to Load.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an EntryNotFoundException is thrown instead.</returns>
		protected ServiceContractNotification Load(Entities.Generated.ServiceContractNotificationBase serviceContractNotification)
		{
			ValidateEntity(serviceContractNotification, "serviceContractNotification");

			EntityQuery entityQuery = new EntityQuery();
			// The condition refers to @identifier, which has to be on DataAccessService before the
			// select runs.
			entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractNotification.Identifier);

				// The @identifier parameter stays on DataAccessService until the finally below.
				// The deadlock retry inside Load does not clear parameters, so the retried select
				// still finds it there.
				return this.Load(serviceContractNotification, entityQuery);
			}
			finally
			{
				base.DataAccessService.ClearParameters();
			}
		}
		/// <summary>
		/// Loads the supplied ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to Load.</param>
		/// <param name="entityQuery">The EntityQuery object to use for the retrieval.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an EntryNotFoundException is thrown instead.</returns>
		protected ServiceContractNotification Load(Entities.Generated.ServiceContractNotificationBase serviceContractNotification, EntityQuery entityQuery)
		{
			return Load(serviceContractNotification, entityQuery, true);
		}
		/// <summary>
		/// Loads the supplied ServiceContractNotification entity.
		/// </summary>
		/// <param name="serviceContractNotification">The ServiceContractNotification entity to Load.</param>
		/// <param name="entityQuery">The EntityQuery object to use for the retrieval.</param>
		/// <param name="reTryOnSqlException">Determines if the load should be retried once, when a deadlock exception occurs.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an EntryNotFoundException is thrown instead.</returns>
		private ServiceContractNotification Load(Entities.Generated.ServiceContractNotificationBase serviceContractNotification, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(serviceContractNotification, "serviceContractNotification");

			IDataReader reader = null;

			try
			{
				// The entity's load span is cast to ServiceContractNotificationLoadSpan, so a span
				// of any other type throws InvalidCastException here.
				reader = this.GetReader(serviceContractNotification.LoadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The caller's entity is filled in place and returned. That is why Fill can
					// ignore the return value.
					return this.LoadFromReader((ServiceContractNotification)serviceContractNotification, reader);
				}
				else
				{
					// A null reader and an empty result both end here. This exception is not a
					// SqlException, so it is never retried.
					EntryNotFoundException exception = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exception.AdditionalInformation.Add("Identifier", serviceContractNotification.Identifier.ToString());

					throw exception;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// The reader from the failed attempt is closed before the retry opens its own.
					// The finally below closes this same reader again once the retry returns.
					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(serviceContractNotification, entityQuery, false);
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
		/// Loads a ServiceContractNotification entity.
		/// </summary>
		/// <param name="loadSpan">Specifies what properties should be populated on the entity</param>
		/// <param name="entityQuery">The EntityQuery object to use for the retrieval.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an null reference is returned instead.</returns>
		protected ServiceContractNotification Load(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		/// <summary>
		/// Loads a ServiceContractNotification entity.
		/// </summary>
		/// <param name="loadSpan">Specifies what properties should be populated on the entity</param>
		/// <param name="entityQuery">The EntityQuery object to use for the retrieval.</param>
		/// <param name="reTryOnSqlException">Determines if the load should be retried once, when a deadlock exception occurs.</param>
		/// <returns>A ServiceContractNotification entity containing the specified fields from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// If the entry was not found, an null reference is returned instead.</returns>
		private ServiceContractNotification Load(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new entity takes its identifier from the ID column, or 0 when that
					// column is NULL.
					return this.LoadFromReader(new ServiceContractNotification(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// Unlike the entity overload, an empty result yields null here rather than
					// EntryNotFoundException.
					return null;
				}
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return this.Load(loadSpan, entityQuery, false);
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
		/// Populates a ServiceContractNotificationCollection that contains all of the ServiceContractNotification entities from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		/// <returns>A ServiceContractNotificationCollection that contains ServiceContractNotification entities with populated properties as defined by the supplied LoadSpan.</returns>
		protected virtual ServiceContractNotificationCollection LoadCollection(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A query's own SqlTimeout is used when one is given. Without a query, the command
			// timeout is 30 seconds.
			if (entityQuery != null)
			{
				return this.LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.LoadCollection(loadSpan, entityQuery, 30);
			}
		}
		/// <summary>
		/// Populates a ServiceContractNotificationCollection that contains all of the ServiceContractNotification entities from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		/// <returns>A ServiceContractNotificationCollection that contains ServiceContractNotification entities with populated properties as defined by the supplied LoadSpan.</returns>
		protected virtual ServiceContractNotificationCollection LoadCollection(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Populates a ServiceContractNotificationCollection that contains all of the ServiceContractNotification entities from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		/// <returns>A ServiceContractNotificationCollection that contains ServiceContractNotification entities with populated properties as defined by the supplied LoadSpan.</returns>
		private ServiceContractNotificationCollection LoadCollection(
			ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			ServiceContractNotificationCollection serviceContractNotificationCollection = new ServiceContractNotificationCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);

				// An empty result returns an empty collection, never null.
				if (reader != null && reader.Read())
				{
					// IsLoading is true only while rows from the reader are being added.
					serviceContractNotificationCollection.IsLoading = true;

					ServiceContractNotification serviceContractNotification = null;

					do
					{
						// Every entity in the collection shares the same loadSpan instance.
						serviceContractNotification = new ServiceContractNotification(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);

						serviceContractNotificationCollection.Add(this.LoadFromReader(serviceContractNotification, reader));
					}
					while (reader.Read());

					serviceContractNotificationCollection.IsLoading = false;
				}

				return serviceContractNotificationCollection;
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					if (reader != null)
					{
						reader.Close();
					}

					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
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
		/// Returns the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object that contains criteria for the query.</param>
		/// <returns>An integer value equal to the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if (entityQuery != null)
			{
				return this.GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return this.GetCollectionCount(entityQuery, 30);
			}
		}
		/// <summary>
		/// Returns the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object that contains criteria for the query.</param>
		/// <param name="commandTimeout">The length of time (in seconds) to wait while executing the SQL command before ending the attempt and generating an error.</param>
		/// <returns>An integer value equal to the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		/// <summary>
		/// Returns the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.
		/// </summary>
		/// <param name="entityQuery">An EntityQuery object that contains criteria for the query.</param>
		/// <param name="commandTimeout">The length of time (in seconds) to wait while executing the SQL command before ending the attempt and generating an error.</param>
		/// <param name="reTryOnSqlException">Determines if the load should be retried once, when a deadlock exception occurs.</param>
		/// <returns>An integer value equal to the number of ServiceContractNotification entities that would be contained within a collection returned by the LoadCollection method.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sb = new StringBuilder();
			// Uses the same joins and where clause as GetSelectStatement but ignores sort and
			// paging. With paging on, this counts every matching row, not one page. With no query,
			// it is "SELECT COUNT(SERVICE_CONTRACT_NOTIFY_QUEUE.ID) FROM
			// SERVICE_CONTRACT_NOTIFY_QUEUE".
			sb.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if (entityQuery != null)
			{
				sb.Append(
					entityQuery.GetJoinStatement(
						new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));

				sb.Append(
					entityQuery.GetResolvedWhereClause(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				return (int)base.DataAccessService.ExecuteScalar(CommandType.Text, sb.ToString(), commandTimeout);
			}
			catch (SqlException ex)
			{
				if (reTryOnSqlException && ex.Number == 1205) // 1205 = Deadlock
				{
					LoggingManager.Publish(
						String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(ex)),
						Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// This command adds no parameters, so nothing needs clearing before the retry.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}


		/// <summary>
		/// Returns a DataReader that contains all of the ServiceContractNotification entities from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		/// <returns>A IDataReader object that contains the results of the spcified LoadSpan.</returns>
		protected IDataReader GetReader(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Every Load overload comes through here, so single-entity loads always run with a
			// 30-second timeout, whatever the query's SqlTimeout.
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		/// <summary>
		/// Returns a DataReader that contains all of the ServiceContractNotification entities from the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		/// <returns>A IDataReader object that contains the results of the spcified LoadSpan.</returns>
		protected IDataReader GetReader(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			string selectStatement = this.GetSelectStatement(loadSpan, entityQuery);

			// The reader is returned open, and the caller owns it. Every Load and LoadCollection
			// here closes it in its finally block.
			base.DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);

			return reader;
		}


		/// <summary>
		/// Populates a ServiceContractNotification entity's properties with the data from a IDataReader.
		/// </summary>
		/// <param name="reader">A IDataReader object that is ready to be read from (the Read method has already been called at least once).</param>
		protected ServiceContractNotification LoadFromReader(ServiceContractNotification serviceContractNotification, IDataReader reader)
		{
			ValidateEntity(serviceContractNotification, "serviceContractNotification");

			// When the span's LoadProperties is false, the entity is returned untouched.
			if (serviceContractNotification.LoadSpan.LoadProperties)
			{
				serviceContractNotification.SetLoadingStatus(true);

                // A property that is dirty on the entity is never overwritten from the reader, so
                // unsaved changes survive a reload. These Load/Dirty tests must stay identical to
                // the ones in GetColumnsToSelect. A column read here but not selected there is
                // absent from the reader.
                if (serviceContractNotification.LoadSpan.DateCreated.Load &&
					serviceContractNotification.LoadSpan.DateCreated.State != LoadSpanState.Dirty)
				{
					serviceContractNotification.DateCreated = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DateCreated, DateTime.MinValue);
				}

                if (serviceContractNotification.LoadSpan.Message.Load &&
					serviceContractNotification.LoadSpan.Message.State != LoadSpanState.Dirty)
				{
					serviceContractNotification.Message = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Message, string.Empty);
				}

                if (serviceContractNotification.LoadSpan.Guid.Load &&
					serviceContractNotification.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					serviceContractNotification.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}

                if (serviceContractNotification.LoadSpan.ServiceContractEvent.Load &&
					serviceContractNotification.LoadSpan.ServiceContractEvent.State != LoadSpanState.Dirty)
				{
					serviceContractNotification.ServiceContractEvent = (ServiceContractNotificationEvent)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceContractEvent, 0);
				}

				// identifier is reused in turn for each of the three foreign keys below.
				int identifier = 0;

                if (serviceContractNotification.LoadSpan.ServiceContract.Load &&
					serviceContractNotification.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceContractIdentifier, 0);

					// A positive key replaces the attached contract only when the identifiers
					// differ, so a contract already attached with the same key is kept as it is. A
					// NULL or 0 key attaches a fresh ServiceContract().
					if (identifier > 0)
					{
						if (identifier != serviceContractNotification.ServiceContract.Identifier)
						{
							serviceContractNotification.ServiceContract = new ServiceContract(identifier);
						}
					}
					else
					{
						serviceContractNotification.ServiceContract = new ServiceContract();
					}
				}

                // Same rules as the contract above: a changed positive key attaches a new
                // SupportRepresentative, and NULL or 0 attaches an empty one.
                if (serviceContractNotification.LoadSpan.Author.Load &&
					serviceContractNotification.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != serviceContractNotification.Author.Identifier)
						{
							serviceContractNotification.Author = new SupportRepresentative(identifier);
						}
					}
					else
					{
						serviceContractNotification.Author = new SupportRepresentative();
					}
				}

                if (serviceContractNotification.LoadSpan.InitiatingSupportRep.Load &&
					serviceContractNotification.LoadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.InitiatingSupportRepIdentifier, 0);

					if (identifier > 0)
					{
						if (identifier != serviceContractNotification.InitiatingSupportRep.Identifier)
						{
							serviceContractNotification.InitiatingSupportRep = new SupportRepresentative(identifier);
						}
					}
					else
					{
						serviceContractNotification.InitiatingSupportRep = new SupportRepresentative();
					}
				}

				serviceContractNotification.SetLoadingStatus(false);
			}

			return serviceContractNotification;
		}

		/// <summary>
		/// Returns the query that should be executed in order to get the appropriate data.
		/// </summary>
		/// <returns>A string that represents a query that retrieves data from the SERVICE_CONTRACT_NOTIFY_QUEUE table.</returns>
		protected string GetSelectStatement(ServiceContractNotificationLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			StringBuilder selectStatement = new StringBuilder("SELECT ");

			string columnsToSelect = GetColumnsToSelect(loadSpan);
			selectStatement.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				selectStatement.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if (String.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// Without a sort expression, row numbers follow ID, so pages are ordered by
					// identifier.
					selectStatement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					selectStatement.Append(entityQuery.GetResolvedSortExpression(
						new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				selectStatement.Append(") as RowNum");
			}

			selectStatement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if (entityQuery != null)
			{
				selectStatement.Append(
					entityQuery.GetJoinStatement(
						new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));

				selectStatement.Append(entityQuery.GetResolvedWhereClause(
					new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// ORDER BY is only appended when paging is off. With paging, the sort expression goes
			// into ROW_NUMBER() OVER instead, because SQL Server rejects a plain ORDER BY inside
			// the derived table that paging builds below.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				selectStatement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(
					new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the ranked query in a derived table aliased with the table name
				// itself. The outer column list is qualified with that same name, so it resolves
				// against the derived table. StartRowIndex is zero-based and ROW_NUMBER starts at
				// 1: StartRowIndex 20 with MaximumRows 10 gives "WHERE RowNum BETWEEN 21 AND 30".
				selectStatement.Insert(0, String.Format("SELECT {0} FROM (", columnsToSelect));
				selectStatement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return selectStatement.ToString();
		}
		/// <summary>
		/// Returns the columns that should be populated in the DataReader based upon the supplied load span.
		/// </summary>
		/// <returns>A string that represents the list of columns that should be selected from the database.</returns>
		protected string GetColumnsToSelect(ServiceContractNotificationLoadSpan loadSpan)
		{
			StringBuilder columns = new StringBuilder();
			// The ID column is always selected first, whatever the load span says. The load-span
			// Load and LoadCollection read it to construct each entity.
			columns.AppendFormat("{0}.{1}",
				DataDefinitionsBase.Table,
				DataDefinitionsBase.Identifier);

            if (loadSpan.DateCreated.Load &&
				loadSpan.DateCreated.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.DateCreated);
			}

            if (loadSpan.Message.Load &&
				loadSpan.Message.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.Message);
			}

            if (loadSpan.Guid.Load &&
				loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.Guid);
			}

            if (loadSpan.ServiceContractEvent.Load &&
				loadSpan.ServiceContractEvent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.ServiceContractEvent);
			}

            if (loadSpan.ServiceContract.Load &&
				loadSpan.ServiceContract.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.ServiceContractIdentifier);
			}

            if (loadSpan.Author.Load &&
				loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.AuthorIdentifier);
			}

            if (loadSpan.InitiatingSupportRep.Load &&
				loadSpan.InitiatingSupportRep.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]",
					DataDefinitionsBase.Table,
					DataDefinitionsBase.InitiatingSupportRepIdentifier);
			}

			return columns.ToString();
		}

		#region Data Definitions
		/// <summary>
		/// Defines the database columns that are used in conjunction with the SERVICE_CONTRACT_NOTIFY_QUEUE table.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The table that this service is correlated to.
			/// </summary>
			public const string Table = "SERVICE_CONTRACT_NOTIFY_QUEUE";

			/// <summary>
			/// The Identifier field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string Identifier = "ID";
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, ParameterType.Int);
			/// <summary>
			/// The DateCreated field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string DateCreated = "DT_CREATED";
			public static readonly ColumnInfo DateCreatedColumn = new ColumnInfo(DateCreated, ParameterType.DateTime);
			/// <summary>
			/// The Message field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string Message = "MESSAGE";
			public static readonly ColumnInfo MessageColumn = new ColumnInfo(Message, ParameterType.String);
			/// <summary>
			/// The Guid field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string Guid = "GUID";
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, ParameterType.Guid, 16);
			/// <summary>
			/// The ServiceContractEvent field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string ServiceContractEvent = "TYPE";
			public static readonly ColumnInfo ServiceContractEventColumn = new ColumnInfo(ServiceContractEvent, ParameterType.Int);
			/// <summary>
			/// The ServiceContractIdentifier field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";
			public static readonly ColumnInfo ServiceContractIdentifierColumn = new ColumnInfo(ServiceContractIdentifier, ParameterType.Int);
			/// <summary>
			/// The AuthorIdentifier field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string AuthorIdentifier = "ID_AUTHOR";
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo(AuthorIdentifier, ParameterType.Int);
			/// <summary>
			/// The InitiatingSupportRepIdentifier field/column in the SERVICE_CONTRACT_NOTIFY_QUEUE table.
			/// </summary>
			public const string InitiatingSupportRepIdentifier = "ID_INITIATING_REP";
			public static readonly ColumnInfo InitiatingSupportRepIdentifierColumn = new ColumnInfo(InitiatingSupportRepIdentifier, ParameterType.Int);

			/// <summary>
			/// Translates a property name into a column reference. Any text after the name and a
			/// space, such as a sort direction, is kept. "Message DESC" with no alias gives
			/// "SERVICE_CONTRACT_NOTIFY_QUEUE.MESSAGE DESC". "Author.&lt;property&gt;" is handed to
			/// the representative provider with the alias REPS__ID_AUTHOR. Names that match none of
			/// the branches throw NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string propertyAlias = tableAlias + ".";

				// The trailing dot keeps "ServiceContractEvent" from being routed to the contract
				// provider. The alias handed on must be the same string AddJoinsForPropertyName
				// builds, or the resolved column names a table alias that no join declares.
				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", String.Empty);
					return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "SERVICE_CONTRACTS", DataDefinitionsBase.ServiceContractIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier));
				}
				else if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", String.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", "REPS", DataDefinitionsBase.InitiatingSupportRepIdentifier));
				}
				else if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Replace swaps every occurrence of the name in the string, not only the
					// leading one. "Identifier DESC" becomes "SERVICE_CONTRACT_NOTIFY_QUEUE.ID
					// DESC".
					return valueContainingPropertyName.Replace("Identifier", propertyAlias + DataDefinitionsBase.Identifier);
				}
				else if (valueContainingPropertyName.Equals("DateCreated") || valueContainingPropertyName.StartsWith("DateCreated "))
				{
					return valueContainingPropertyName.Replace("DateCreated", propertyAlias + DataDefinitionsBase.DateCreated);
				}
				else if (valueContainingPropertyName.Equals("Message") || valueContainingPropertyName.StartsWith("Message "))
				{
					return valueContainingPropertyName.Replace("Message", propertyAlias + DataDefinitionsBase.Message);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", propertyAlias + DataDefinitionsBase.Guid);
				}
				else if (valueContainingPropertyName.Equals("ServiceContractEvent") || valueContainingPropertyName.StartsWith("ServiceContractEvent "))
				{
					return valueContainingPropertyName.Replace("ServiceContractEvent", propertyAlias + DataDefinitionsBase.ServiceContractEvent);
				}
				else
				{
					throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}

			/// <summary>
			/// Adds the joins that a dotted property path needs. Each related entity gets the alias
			/// "&lt;table&gt;__&lt;foreign key column&gt;", so Author and InitiatingSupportRep both
			/// join REPS without colliding, as REPS__ID_AUTHOR and REPS__ID_INITIATING_REP. Names
			/// without one of these prefixes add no join.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					// Create a containing table alias and add it to the list of joins for this service...
					string joinTableAlias = String.Format("{0}__{1}", "SERVICE_CONTRACTS", DataDefinitionsBase.ServiceContractIdentifier);

					// A join whose text already contains this alias is not added again, so sorting
					// and filtering on the same related entity share one join.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// This produces, for example, " LEFT OUTER JOIN SERVICE_CONTRACTS AS
						// SERVICE_CONTRACTS__ID_SERVICE_CONTRACT ON
						// SERVICE_CONTRACT_NOTIFY_QUEUE.ID_SERVICE_CONTRACT =
						// SERVICE_CONTRACTS__ID_SERVICE_CONTRACT.ID". LEFT OUTER keeps
						// notifications whose foreign key is NULL, while INNER drops them.
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "SERVICE_CONTRACTS", joinTableAlias, tableAlias, DataDefinitionsBase.ServiceContractIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", String.Empty);
					// The rest of the path is passed on with the new alias, so deeper levels join
					// from the joined table.
					ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					// Create a containing table alias and add it to the list of joins for this service...
					string joinTableAlias = String.Format("{0}__{1}", "REPS", DataDefinitionsBase.AuthorIdentifier);

					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.AuthorIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", String.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("InitiatingSupportRep."))
				{
					// Create a containing table alias and add it to the list of joins for this service...
					string joinTableAlias = String.Format("{0}__{1}", "REPS", DataDefinitionsBase.InitiatingSupportRepIdentifier);

					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), "REPS", joinTableAlias, tableAlias, DataDefinitionsBase.InitiatingSupportRepIdentifier, DataDefinitionsBase.Identifier));
					}

					valueContainingPropertyName = valueContainingPropertyName.Replace("InitiatingSupportRep.", String.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
		}
		#endregion
	}
}
