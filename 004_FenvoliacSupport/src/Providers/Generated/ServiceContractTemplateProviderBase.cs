namespace Fenvolia.cSupport.Providers.Generated
{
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
	using Fenvolia.cSupport.Providers;
	using Fenvolia.cSupport.Services;
	using LoadSpans = Fenvolia.cSupport.Entities.LoadSpans;
	
	/// <summary>
	/// The base class for managing ServiceContractTemplate objects.
	/// </summary>
	internal abstract class ServiceContractTemplateProviderBase : ProviderBase
	{
		#region Public Methods (4) 

		#region Get 

		/// <summary>
		/// Retrieves a <see cref="ServiceContractTemplate" /> instance with a matching identifier and load span using the supplied filter.
		/// </summary>
		/// <param name="identifier">Unique identifier.</param>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <returns>A single <see cref="ServiceContractTemplate" /> object.</returns>
		internal virtual ServiceContractTemplate Get(int identifier, LoadSpans.ServiceContractTemplateLoadSpan loadSpan)
		{
			// Get never returns null. Load throws EntryNotFoundException when no row matches the
			// identifier.
			this.ValidateIdentifier(identifier);

			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			// A fresh entity is built from the identifier and load span, so the load span alone
			// decides which columns are selected.
			ServiceContractTemplate entity = new ServiceContractTemplate(identifier, loadSpan);
			return this.Load(entity);
		}

		#endregion Get 
		#region Fill 

		/// <summary>
		/// Fills an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="serviceContractTemplate">The object to fill.</param>
		internal virtual void Fill(Entities.Generated.ServiceContractTemplateBase serviceContractTemplate)
		{
			// Fills the passed object in place. Throws EntryNotFoundException when its identifier
			// has no row.
			this.Load(serviceContractTemplate);
		}
		
		#endregion Fill 
		#region Insert 

		/// <summary>
		/// Inserts the supplied <see cref="ServiceContractTemplate" /> as a new enty in the database.
		/// </summary>		
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate" /> to add.</param>
		internal virtual void Insert(ServiceContractTemplate serviceContractTemplate)
		{
			// Entry point that allows exactly one retry after a deadlock.
			this.Insert(serviceContractTemplate, true);
		}
		
		/// <summary>
		/// Inserts the supplied <see cref="ServiceContractTemplate" /> as a new enty in the database.
		/// </summary>		
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate" /> to add.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the insert statment one more time.</param>
		private void Insert(ServiceContractTemplate serviceContractTemplate, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate", false);
			
			this.ValidateLoadSpan(serviceContractTemplate.LoadSpan, "serviceContractTemplate.LoadSpan");

			int identifier = 0;

			try
			{	
				// With only Name and DaysOpen dirty, the batch reads: INSERT INTO
				// SERVICE_CONTRACT_TEMPLATES ([NAME],[DAYS_ENABLED]) VALUES (@Name,@DaysOpen) SET
				// @identifier = SCOPE_IDENTITY(). Columns not listed take their database defaults.
				StringBuilder entrySql = new StringBuilder("INSERT INTO " + DataDefinitionsBase.Table);
				
				// Only fill in data for dirty properties to avoid SQL Exceptions
				// related to fields specifying a Default constraint of NULL.
				if (serviceContractTemplate.LoadSpan.IsDirty)
				{
					entrySql.Append(" (");
					// Column names and parameter placeholders are built in two buffers in the same
					// order. INSERT pairs them by position, so every dirty block must append to
					// both buffers.
					StringBuilder bindSql = new StringBuilder(" VALUES (");						
					if (serviceContractTemplate.LoadSpan.EnableAutomatedReminder.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@EnableAutomatedReminder", DataDefinitionsBase.EnableAutomatedReminderColumn, serviceContractTemplate.EnableAutomatedReminder);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.EnableAutomatedReminderColumn.ColumnName);
						bindSql.Append("@EnableAutomatedReminder,");
					}
					
					if (serviceContractTemplate.LoadSpan.Comments.State == LoadSpans.LoadSpanState.Dirty)
					{
						// A null reference is bound as DBNull.Value so the column is written as
						// SQL NULL.
						if (serviceContractTemplate.Comments == null)
						{
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, serviceContractTemplate.Comments);
						}
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.CommentsColumn.ColumnName);
						bindSql.Append("@Comments,");
					}
					
					if (serviceContractTemplate.LoadSpan.DurationCount.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DurationCount", DataDefinitionsBase.DurationCountColumn, serviceContractTemplate.DurationCount);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.DurationCountColumn.ColumnName);
						bindSql.Append("@DurationCount,");
					}
					
					if (serviceContractTemplate.LoadSpan.DurationStartInterval.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DurationStartInterval", DataDefinitionsBase.DurationStartIntervalColumn, serviceContractTemplate.DurationStartInterval);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.DurationStartIntervalColumn.ColumnName);
						bindSql.Append("@DurationStartInterval,");
					}
					
					if (serviceContractTemplate.LoadSpan.DurationEndInterval.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DurationEndInterval", DataDefinitionsBase.DurationEndIntervalColumn, serviceContractTemplate.DurationEndInterval);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.DurationEndIntervalColumn.ColumnName);
						bindSql.Append("@DurationEndInterval,");
					}
					
					if (serviceContractTemplate.LoadSpan.Name.State == LoadSpans.LoadSpanState.Dirty)
					{
						// Same null handling as for Comments.
						if (serviceContractTemplate.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceContractTemplate.Name);
						}
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.NameColumn.ColumnName);
						bindSql.Append("@Name,");
					}
					
					if (serviceContractTemplate.LoadSpan.AvailableToReps.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, serviceContractTemplate.AvailableToReps);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToRepsColumn.ColumnName);
						bindSql.Append("@AvailableToReps,");
					}
					
					if (serviceContractTemplate.LoadSpan.ReminderValueOne.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReminderValueOne", DataDefinitionsBase.ReminderValueOneColumn, serviceContractTemplate.ReminderValueOne);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.ReminderValueOneColumn.ColumnName);
						bindSql.Append("@ReminderValueOne,");
					}
					
					if (serviceContractTemplate.LoadSpan.ReminderValueTwo.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReminderValueTwo", DataDefinitionsBase.ReminderValueTwoColumn, serviceContractTemplate.ReminderValueTwo);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.ReminderValueTwoColumn.ColumnName);
						bindSql.Append("@ReminderValueTwo,");
					}
					
					if (serviceContractTemplate.LoadSpan.SundayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SundayStartTime", DataDefinitionsBase.SundayStartTimeColumn, serviceContractTemplate.SundayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.SundayStartTimeColumn.ColumnName);
						bindSql.Append("@SundayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.SundayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SundayEndTime", DataDefinitionsBase.SundayEndTimeColumn, serviceContractTemplate.SundayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.SundayEndTimeColumn.ColumnName);
						bindSql.Append("@SundayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.MondayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MondayStartTime", DataDefinitionsBase.MondayStartTimeColumn, serviceContractTemplate.MondayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.MondayStartTimeColumn.ColumnName);
						bindSql.Append("@MondayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.MondayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MondayEndTime", DataDefinitionsBase.MondayEndTimeColumn, serviceContractTemplate.MondayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.MondayEndTimeColumn.ColumnName);
						bindSql.Append("@MondayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.TuesdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TuesdayStartTime", DataDefinitionsBase.TuesdayStartTimeColumn, serviceContractTemplate.TuesdayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.TuesdayStartTimeColumn.ColumnName);
						bindSql.Append("@TuesdayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.TuesdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TuesdayEndTime", DataDefinitionsBase.TuesdayEndTimeColumn, serviceContractTemplate.TuesdayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.TuesdayEndTimeColumn.ColumnName);
						bindSql.Append("@TuesdayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.WednesdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WednesdayStartTime", DataDefinitionsBase.WednesdayStartTimeColumn, serviceContractTemplate.WednesdayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WednesdayStartTimeColumn.ColumnName);
						bindSql.Append("@WednesdayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.WednesdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WednesdayEndTime", DataDefinitionsBase.WednesdayEndTimeColumn, serviceContractTemplate.WednesdayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WednesdayEndTimeColumn.ColumnName);
						bindSql.Append("@WednesdayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.ThursdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThursdayStartTime", DataDefinitionsBase.ThursdayStartTimeColumn, serviceContractTemplate.ThursdayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.ThursdayStartTimeColumn.ColumnName);
						bindSql.Append("@ThursdayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.ThursdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ThursdayEndTime", DataDefinitionsBase.ThursdayEndTimeColumn, serviceContractTemplate.ThursdayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.ThursdayEndTimeColumn.ColumnName);
						bindSql.Append("@ThursdayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.FridayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FridayStartTime", DataDefinitionsBase.FridayStartTimeColumn, serviceContractTemplate.FridayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.FridayStartTimeColumn.ColumnName);
						bindSql.Append("@FridayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.FridayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FridayEndTime", DataDefinitionsBase.FridayEndTimeColumn, serviceContractTemplate.FridayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.FridayEndTimeColumn.ColumnName);
						bindSql.Append("@FridayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.SaturdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SaturdayStartTime", DataDefinitionsBase.SaturdayStartTimeColumn, serviceContractTemplate.SaturdayStartTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.SaturdayStartTimeColumn.ColumnName);
						bindSql.Append("@SaturdayStartTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.SaturdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SaturdayEndTime", DataDefinitionsBase.SaturdayEndTimeColumn, serviceContractTemplate.SaturdayEndTime);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.SaturdayEndTimeColumn.ColumnName);
						bindSql.Append("@SaturdayEndTime,");
					}
					
					if (serviceContractTemplate.LoadSpan.DaysOpen.State == LoadSpans.LoadSpanState.Dirty)
					{
						// Enum properties are bound as their int value because their columns are
						// Int32. LoadFromReader casts them back the same way.
						DataAccessService.AddParameter("@DaysOpen", DataDefinitionsBase.DaysOpenColumn, (int)serviceContractTemplate.DaysOpen);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.DaysOpenColumn.ColumnName);
						bindSql.Append("@DaysOpen,");
					}
					
					if (serviceContractTemplate.LoadSpan.ContractType.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ContractType", DataDefinitionsBase.ContractTypeColumn, (int)serviceContractTemplate.ContractType);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.ContractTypeColumn.ColumnName);
						bindSql.Append("@ContractType,");
					}
					
					if (serviceContractTemplate.LoadSpan.DurationCountType.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DurationCountType", DataDefinitionsBase.DurationCountTypeColumn, (int)serviceContractTemplate.DurationCountType);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.DurationCountTypeColumn.ColumnName);
						bindSql.Append("@DurationCountType,");
					}
					
					if (serviceContractTemplate.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContractTemplate.WhoToNotifyOnInitialSave);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn.ColumnName);
						bindSql.Append("@WhoToNotifyOnInitialSave,");
					}
					
					if (serviceContractTemplate.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContractTemplate.WhoToNotifyOnDurationChange);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn.ColumnName);
						bindSql.Append("@WhoToNotifyOnDurationChange,");
					}
					
					if (serviceContractTemplate.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContractTemplate.WhoToNotifyOnContractDecremented);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn.ColumnName);
						bindSql.Append("@WhoToNotifyOnContractDecremented,");
					}
					
					if (serviceContractTemplate.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContractTemplate.WhoToNotifyOnStatusChange);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn.ColumnName);
						bindSql.Append("@WhoToNotifyOnStatusChange,");
					}
					
					if (serviceContractTemplate.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpans.LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContractTemplate.WhoToNotifyOnAutomatedReminder);
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn.ColumnName);
						bindSql.Append("@WhoToNotifyOnAutomatedReminder,");
					}
					
					// The Status object is stored only as its identifier, in the ID_STATUS column.
					if (serviceContractTemplate.LoadSpan.Status.State == LoadSpans.LoadSpanState.Dirty)
					{
						// A status that is null or not yet saved has no row to reference, so the
						// foreign key column is written as NULL.
						if (serviceContractTemplate.Status == null || serviceContractTemplate.Status.IsNew)
						{
							DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, serviceContractTemplate.Status.Identifier);
						}
						entrySql.AppendFormat("[{0}],", DataDefinitionsBase.StatusIdentifierColumn.ColumnName);
						bindSql.Append("@StatusIdentifier,");
					}
					
					// Every fragment ends with a comma, so the last character of each buffer is a
					// surplus comma. It is removed before both lists are closed and joined.
					entrySql.Remove(entrySql.Length - 1, 1);
					bindSql.Remove(bindSql.Length - 1, 1);
					bindSql.Append(")");
					entrySql.Append(")");
					entrySql.Append(bindSql.ToString());
				}
				else
				{
					// With no dirty property there is no column list at all. An empty list would
					// not be valid SQL, so DEFAULT VALUES inserts a row in which every column
					// takes its default.
					entrySql.Append(" DEFAULT VALUES");
				}
				
				// Output parameter of four bytes, matching the Int32 identity column. The SET
				// appended on the next line fills it within the same batch.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
				// SCOPE_IDENTITY() returns the identity generated by this INSERT in the current
				// scope, so identity values produced by triggers do not end up in @identifier.
				entrySql.Append(" SET @identifier = SCOPE_IDENTITY()");
				
				DataAccessService.Execute(CommandType.Text, entrySql.ToString());
				
				// The identifier is only read after Execute returns. If the statement throws, this
				// line is not reached.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					// 1205 is the SQL Server error number for a transaction chosen as deadlock
					// victim. Any other SqlException is rethrown at once. The insert is sent once
					// more with retry switched off, so a second deadlock reaches the caller.
					LoggingManager.Publish(message, LogEntryLevel.Error);
					
					// Clear Parameters to allow reuse otherwise they will not be refreshed.
					DataAccessService.ClearParameters();
					
					// Execute Insert SQL without deadlock handling in final version.
					this.Insert(serviceContractTemplate, false);
					return;
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
					throw;
				}
			}
			finally
			{
				// Runs after success, after a rethrow and after the retry returns. No parameter of
				// this statement stays registered for the next command.
				DataAccessService.ClearParameters();
			}
			
			serviceContractTemplate.SetIdentifier(identifier);
		}
		
		#endregion Insert 
		#region Update 

		/// <summary>
		/// Updates the current <see cref="ServiceContractTemplate" /> object in the database.
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate" /> to update.</param>
		internal virtual void Update(ServiceContractTemplate serviceContractTemplate)
		{
			// Entry point that allows exactly one retry after a deadlock.
			this.Update(serviceContractTemplate, true);
		}
		
		/// <summary>
		/// Updates the current <see cref="ServiceContractTemplate" /> object in the database.
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate" /> to update.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the update statment one more time.</param>
		private void Update(ServiceContractTemplate serviceContractTemplate, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			
			this.ValidateLoadSpan(serviceContractTemplate.LoadSpan, "serviceContractTemplate.LoadSpan");

			// When IsBaseDirty is false the method returns before any SQL is built. Nothing
			// reaches the database, and no parameter is registered or cleared.
			if (!serviceContractTemplate.LoadSpan.IsBaseDirty)
			{
				// nothing to update
				return;
			}
			
			// With Name and DaysOpen dirty the statement reads: UPDATE SERVICE_CONTRACT_TEMPLATES
			// SET [NAME] = @Name,[DAYS_ENABLED] = @DaysOpen WHERE ID = @identifier. Properties
			// that are not dirty keep their stored values.
			StringBuilder entrySql = new StringBuilder("UPDATE " + DataDefinitionsBase.Table + " SET ");

			try
			{
				if (serviceContractTemplate.LoadSpan.EnableAutomatedReminder.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@EnableAutomatedReminder", DataDefinitionsBase.EnableAutomatedReminderColumn, serviceContractTemplate.EnableAutomatedReminder);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.EnableAutomatedReminderColumn.ColumnName, " = @EnableAutomatedReminder,");
				}
				
				if (serviceContractTemplate.LoadSpan.Comments.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, serviceContractTemplate.Comments);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CommentsColumn.ColumnName, " = @Comments,");
				}
				
				if (serviceContractTemplate.LoadSpan.DurationCount.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DurationCount", DataDefinitionsBase.DurationCountColumn, serviceContractTemplate.DurationCount);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DurationCountColumn.ColumnName, " = @DurationCount,");
				}
				
				if (serviceContractTemplate.LoadSpan.DurationStartInterval.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DurationStartInterval", DataDefinitionsBase.DurationStartIntervalColumn, serviceContractTemplate.DurationStartInterval);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DurationStartIntervalColumn.ColumnName, " = @DurationStartInterval,");
				}
				
				if (serviceContractTemplate.LoadSpan.DurationEndInterval.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DurationEndInterval", DataDefinitionsBase.DurationEndIntervalColumn, serviceContractTemplate.DurationEndInterval);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DurationEndIntervalColumn.ColumnName, " = @DurationEndInterval,");
				}
				
				if (serviceContractTemplate.LoadSpan.Name.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceContractTemplate.Name);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.NameColumn.ColumnName, " = @Name,");
				}
				
				if (serviceContractTemplate.LoadSpan.AvailableToReps.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, serviceContractTemplate.AvailableToReps);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToRepsColumn.ColumnName, " = @AvailableToReps,");
				}
				
				if (serviceContractTemplate.LoadSpan.ReminderValueOne.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReminderValueOne", DataDefinitionsBase.ReminderValueOneColumn, serviceContractTemplate.ReminderValueOne);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReminderValueOneColumn.ColumnName, " = @ReminderValueOne,");
				}
				
				if (serviceContractTemplate.LoadSpan.ReminderValueTwo.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ReminderValueTwo", DataDefinitionsBase.ReminderValueTwoColumn, serviceContractTemplate.ReminderValueTwo);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ReminderValueTwoColumn.ColumnName, " = @ReminderValueTwo,");
				}
				
				if (serviceContractTemplate.LoadSpan.SundayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SundayStartTime", DataDefinitionsBase.SundayStartTimeColumn, serviceContractTemplate.SundayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SundayStartTimeColumn.ColumnName, " = @SundayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.SundayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SundayEndTime", DataDefinitionsBase.SundayEndTimeColumn, serviceContractTemplate.SundayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SundayEndTimeColumn.ColumnName, " = @SundayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.MondayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MondayStartTime", DataDefinitionsBase.MondayStartTimeColumn, serviceContractTemplate.MondayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MondayStartTimeColumn.ColumnName, " = @MondayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.MondayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@MondayEndTime", DataDefinitionsBase.MondayEndTimeColumn, serviceContractTemplate.MondayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.MondayEndTimeColumn.ColumnName, " = @MondayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.TuesdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TuesdayStartTime", DataDefinitionsBase.TuesdayStartTimeColumn, serviceContractTemplate.TuesdayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TuesdayStartTimeColumn.ColumnName, " = @TuesdayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.TuesdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@TuesdayEndTime", DataDefinitionsBase.TuesdayEndTimeColumn, serviceContractTemplate.TuesdayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TuesdayEndTimeColumn.ColumnName, " = @TuesdayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.WednesdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WednesdayStartTime", DataDefinitionsBase.WednesdayStartTimeColumn, serviceContractTemplate.WednesdayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WednesdayStartTimeColumn.ColumnName, " = @WednesdayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.WednesdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WednesdayEndTime", DataDefinitionsBase.WednesdayEndTimeColumn, serviceContractTemplate.WednesdayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WednesdayEndTimeColumn.ColumnName, " = @WednesdayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.ThursdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThursdayStartTime", DataDefinitionsBase.ThursdayStartTimeColumn, serviceContractTemplate.ThursdayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThursdayStartTimeColumn.ColumnName, " = @ThursdayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.ThursdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ThursdayEndTime", DataDefinitionsBase.ThursdayEndTimeColumn, serviceContractTemplate.ThursdayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ThursdayEndTimeColumn.ColumnName, " = @ThursdayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.FridayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FridayStartTime", DataDefinitionsBase.FridayStartTimeColumn, serviceContractTemplate.FridayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FridayStartTimeColumn.ColumnName, " = @FridayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.FridayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@FridayEndTime", DataDefinitionsBase.FridayEndTimeColumn, serviceContractTemplate.FridayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FridayEndTimeColumn.ColumnName, " = @FridayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.SaturdayStartTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SaturdayStartTime", DataDefinitionsBase.SaturdayStartTimeColumn, serviceContractTemplate.SaturdayStartTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SaturdayStartTimeColumn.ColumnName, " = @SaturdayStartTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.SaturdayEndTime.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@SaturdayEndTime", DataDefinitionsBase.SaturdayEndTimeColumn, serviceContractTemplate.SaturdayEndTime);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SaturdayEndTimeColumn.ColumnName, " = @SaturdayEndTime,");
				}
				
				if (serviceContractTemplate.LoadSpan.DaysOpen.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DaysOpen", DataDefinitionsBase.DaysOpenColumn, (int)serviceContractTemplate.DaysOpen);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DaysOpenColumn.ColumnName, " = @DaysOpen,");
				}
				
				if (serviceContractTemplate.LoadSpan.ContractType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@ContractType", DataDefinitionsBase.ContractTypeColumn, (int)serviceContractTemplate.ContractType);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ContractTypeColumn.ColumnName, " = @ContractType,");
				}
				
				if (serviceContractTemplate.LoadSpan.DurationCountType.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DurationCountType", DataDefinitionsBase.DurationCountTypeColumn, (int)serviceContractTemplate.DurationCountType);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.DurationCountTypeColumn.ColumnName, " = @DurationCountType,");
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnInitialSave.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnInitialSave", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn, (int)serviceContractTemplate.WhoToNotifyOnInitialSave);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn.ColumnName, " = @WhoToNotifyOnInitialSave,");
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnDurationChange.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnDurationChange", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn, (int)serviceContractTemplate.WhoToNotifyOnDurationChange);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn.ColumnName, " = @WhoToNotifyOnDurationChange,");
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnContractDecremented.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnContractDecremented", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn, (int)serviceContractTemplate.WhoToNotifyOnContractDecremented);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn.ColumnName, " = @WhoToNotifyOnContractDecremented,");
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnStatusChange.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnStatusChange", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn, (int)serviceContractTemplate.WhoToNotifyOnStatusChange);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn.ColumnName, " = @WhoToNotifyOnStatusChange,");
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnAutomatedReminder.State == LoadSpans.LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@WhoToNotifyOnAutomatedReminder", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn, (int)serviceContractTemplate.WhoToNotifyOnAutomatedReminder);
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn.ColumnName, " = @WhoToNotifyOnAutomatedReminder,");
				}
				
				if (serviceContractTemplate.LoadSpan.Status.State == LoadSpans.LoadSpanState.Dirty)
				{
					// A status that is not yet saved has no identifier to store and is written as
					// NULL.
					if (serviceContractTemplate.Status.IsNew)
					{
						DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, serviceContractTemplate.Status.Identifier);
					}
					entrySql.AppendFormat("[{0}]{1}", DataDefinitionsBase.StatusIdentifierColumn.ColumnName, " = @StatusIdentifier,");
				}

				// Drops the comma left by the last SET fragment before the WHERE clause is
				// appended.
				entrySql.Remove(entrySql.Length - 1, 1);
				entrySql.Append(" WHERE " + DataDefinitionsBase.IdentifierColumn.ColumnName + " = @identifier");
				
				// The row is addressed by the entity's own identifier. The parameter is added
				// after the SET parameters, which does not matter because SqlClient binds
				// parameters by name.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractTemplate.Identifier);
				
				DataAccessService.Execute(CommandType.Text, entrySql.ToString());
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					// Same deadlock rule as in Insert: only error 1205 triggers a single second
					// attempt, and that attempt runs with retry switched off.
					LoggingManager.Publish(message, LogEntryLevel.Error);
					
					// Clear Parameters to allow reuse otherwise they will not be refreshed.
					DataAccessService.ClearParameters();
					
					// Execute Update SQL without deadlock handling in final version.
					this.Update(serviceContractTemplate, false);
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
					throw;
				}
			}
			finally
			{
				// Clears the parameters on every path, including after the retry has run.
				DataAccessService.ClearParameters();
			}
		}
		
		#endregion Update 

		#endregion Public Methods 

		#region Protected Methods (12) 

		#region Load 

		/// <summary>
		/// Loads an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="serviceContractTemplate">The object to fill.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from a matching record.</returns>
		protected ServiceContractTemplate Load(Entities.Generated.ServiceContractTemplateBase serviceContractTemplate)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			
			EntityQuery entityQuery = new EntityQuery();
			
			// The key is qualified with the table name, giving SERVICE_CONTRACT_TEMPLATES.ID =
			// @identifier. This keeps it unambiguous when the query adds joins.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter must be registered before the reader runs. It stays registered
				// through the inner Load, including its deadlock retry, and is cleared only here
				// once loading has ended.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractTemplate.Identifier);
				
				return this.Load(serviceContractTemplate, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}
		
		/// <summary>
		/// Loads an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="serviceContractTemplate">The object to fill.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from a matching record.</returns>
		protected ServiceContractTemplate Load(Entities.Generated.ServiceContractTemplateBase serviceContractTemplate, EntityQuery entityQuery)
		{
			return this.Load(serviceContractTemplate, entityQuery, true);
		}
		
		/// <summary>
		/// Loads an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="serviceContractTemplate">The object to fill.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the select statment one more time.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from a matching record.</returns>
		private ServiceContractTemplate Load(Entities.Generated.ServiceContractTemplateBase serviceContractTemplate, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			
			IDataReader reader = null;

			try
			{
				reader = this.GetReader(serviceContractTemplate.LoadSpan, entityQuery);
				
				// No matching row raises EntryNotFoundException carrying the identifier. The
				// load-span overload returns null instead.
				if (reader != null && reader.Read())
				{
					// The cast throws InvalidCastException if the object passed is a
					// ServiceContractTemplateBase but not a ServiceContractTemplate.
					return this.LoadFromReader((ServiceContractTemplate)serviceContractTemplate, reader);
				}
				else
				{
					EntryNotFoundException exceptionToThrow = new EntryNotFoundException("No entry was found for the supplied Identifier.");
					exceptionToThrow.AdditionalInformation.Add("Identifier", serviceContractTemplate.Identifier.ToString());
					throw exceptionToThrow;
				}
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Error);
					
					// The reader from the failed attempt is closed before the query is sent again.
					// Parameters are not cleared here because the second attempt still needs the
					// @identifier registered by the caller.
					if (reader != null)
					{
						reader.Close();
					}

					// Execute Select SQL without deadlock handling in final version.
					return this.Load(serviceContractTemplate, entityQuery, false);
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
					throw;
				}
			}
			finally
			{
				// Closes the reader on every path, including after EntryNotFoundException is
				// thrown.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		
		/// <summary>
		/// Loads an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="loadSpan">The specific data values to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from a matching record.</returns>
		protected ServiceContractTemplate Load(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return this.Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Loads an existing <see cref="ServiceContractTemplate" /> with values from a matching record.
		/// </summary>
		/// <param name="loadSpan">The specific data values to load.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the select statment one more time.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from a matching record.</returns>
		private ServiceContractTemplate Load(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				reader = this.GetReader(loadSpan, entityQuery);
				
				if (reader != null && reader.Read())
				{
					// Only the first row is used and further matching rows are ignored. The
					// identifier is read before the entity exists, which is why GetColumnsToSelect
					// always selects it.
					ServiceContractTemplate serviceContractTemplate = new ServiceContractTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IdentifierColumn.ColumnName, 0), loadSpan);

					return this.LoadFromReader(serviceContractTemplate, reader);
				}
				else
				{
					// No match returns null rather than throwing.
					return null;
				}
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Error);
					
					// The failed reader is closed before the retry. Any parameters the caller
					// registered stay in place for the second attempt.
					if (reader != null)
					{
						reader.Close();
					}

					// Execute Select SQL without deadlock handling in final version.
					return this.Load(loadSpan, entityQuery, false);
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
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
		
		#endregion Load 
		#region LoadCollection 

		/// <summary>
		/// Retrieves a <see cref="ServiceContractTemplateCollection" /> of filled objects, using the <see cref="EntityQuery" /> to apply filter criteria.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>A <see cref="ServiceContractTemplateCollection" /> of <see cref="ServiceContractTemplate" /> objects.</returns>
		protected virtual ServiceContractTemplateCollection LoadCollection(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. Otherwise the query's own
			// SqlTimeout is used.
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
		/// Retrieves a <see cref="ServiceContractTemplateCollection" /> of filled objects, using the <see cref="EntityQuery" /> to apply filter criteria.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="commandTimeout">The timeout to use with this IDataReader, default is 30s.</param>
		/// <returns>A <see cref="ServiceContractTemplateCollection" /> of <see cref="ServiceContractTemplate" /> objects.</returns>
		protected virtual ServiceContractTemplateCollection LoadCollection(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Retrieves a <see cref="ServiceContractTemplateCollection" /> of filled objects, using the <see cref="EntityQuery" /> to apply filter criteria.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="commandTimeout">The timeout to use with this IDataReader, default is 30s.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the select statment one more time.</param>
		/// <returns>A <see cref="ServiceContractTemplateCollection" /> of <see cref="ServiceContractTemplate" /> objects.</returns>
		private ServiceContractTemplateCollection LoadCollection(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			// The collection is created up front, so a query without rows returns an empty
			// collection, never null.
			ServiceContractTemplateCollection entityCollection = new ServiceContractTemplateCollection();

			try
			{
				reader = this.GetReader(loadSpan, entityQuery, commandTimeout);
				
				if (reader != null && reader.Read())
				{
					// IsLoading is set while rows are added and reset afterwards. Both steps only
					// happen when at least one row exists.
					entityCollection.IsLoading = true;
					
					ServiceContractTemplate newEntity = null;
					// do/while is used because the Read() in the condition above has already
					// positioned the reader on the first row.
					do
					{
						newEntity = new ServiceContractTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IdentifierColumn.ColumnName, 0), loadSpan);
						
						entityCollection.Add(this.LoadFromReader(newEntity, reader));
					}
					while (reader.Read());
					
					entityCollection.IsLoading = false;
				}
				
				return entityCollection;
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					LoggingManager.Publish(message, LogEntryLevel.Error);
					
					// The failed reader is closed before the retry. The same load span, query and
					// timeout are used for the second attempt.
					if (reader != null)
					{
						reader.Close();
					}

					// Execute Select SQL without deadlock handling in final version.
					return this.LoadCollection(loadSpan, entityQuery, commandTimeout, false);
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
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
		
		#endregion LoadCollection 
		#region GetCollectionCount 

		/// <summary>
		/// Gets a count of instances that match the criteria set within the provided <see cref="EntityQuery" />.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>A <see cref="Int32" /> value.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// A null query falls back to a 30-second command timeout. Otherwise the query's own
			// SqlTimeout is used.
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
		/// Gets a count of instances that match the criteria set within the provided <see cref="EntityQuery" />.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="commandTimeout">The timeout to use with this IDataReader, default is 30s.</param>
		/// <returns>A <see cref="Int32" /> value.</returns>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Gets a count of instances that match the criteria set within the provided <see cref="EntityQuery" />.
		/// </summary>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="commandTimeout">The timeout to use with this IDataReader, default is 30s.</param>
		/// <param name="reTryOnSqlException">If true, a SQL exception occurs, retry the select statment one more time.</param>
		/// <returns>A <see cref="Int32" /> value.</returns>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sql = new StringBuilder();
			
			// Uses the same joins and WHERE clause as the select, without sort or paging, so the
			// result is the total across all pages. Example: SELECT
			// COUNT(SERVICE_CONTRACT_TEMPLATES.ID) FROM SERVICE_CONTRACT_TEMPLATES followed by any
			// joins and conditions.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar unboxes directly to int.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				// Is it a deadlock?
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					// Deadlock occured (Just log exception)
					string message = string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException));
					// Nothing is cleared before the retry because this method registers no
					// parameters of its own. Parameters the caller registered remain for the
					// second attempt.
					LoggingManager.Publish(message, LogEntryLevel.Error);

					// Execute Select SQL without deadlock handling in final version.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					// throw the exception again so it can be handled using the standard mechanisms
					throw;
				}
			}
		}
		
		#endregion GetCollectionCount 
		#region GetReader 

		/// <summary>
		/// Gets an <see cref="IDataReader" /> that iterates through the collection retrieved using the supplied <see cref="EntityQuery" />.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>An <see cref="IDataReader" />.</returns>
		protected IDataReader GetReader(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// This overload always uses 30 seconds, whatever SqlTimeout the query carries.
			// LoadCollection passes the query's timeout through the other overload.
			return this.GetReader(loadSpan, entityQuery, 30);
		}
		
		/// <summary>
		/// Gets an <see cref="IDataReader" /> that iterates through the collection retrieved using the supplied <see cref="EntityQuery" />.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <param name="commandTimeout">The timeout to use with this IDataReader, default is 30s.</param>
		/// <returns>An <see cref="IDataReader" />.</returns>
		protected IDataReader GetReader(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			IDataReader reader = null;
			string sql = this.GetSelectStatement(loadSpan, entityQuery);
			
			// The reader is returned open, and the caller owns it. Every caller in this class
			// closes it in a finally block.
			DataAccessService.Execute(CommandType.Text, sql, out reader, commandTimeout);
			
			return reader;
		}
		
		/// <summary>
		/// Loads a <see cref="ServiceContractTemplate" /> from an <see cref="IDataReader" />.
		/// </summary>
		/// <param name="serviceContractTemplate">The <see cref="ServiceContractTemplate" /> to fill.</param>
		/// <param name="reader">An <see cref="IDataReader" /> that represents an table element.</param>
		/// <returns>The <see cref="ServiceContractTemplate" /> passed in, filled with values from the <see cref="IDataReader" />.</returns>
		protected ServiceContractTemplate LoadFromReader(ServiceContractTemplate serviceContractTemplate, IDataReader reader)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate");
			
			// When the load span does not ask for properties, the entity is returned unchanged and
			// no column other than the identifier is read.
			if (serviceContractTemplate.LoadSpan.LoadProperties)
			{
				// Every property assignment sits between SetLoadingStatus(true) and
				// SetLoadingStatus(false). A new property must be assigned inside this pair like
				// the others.
				serviceContractTemplate.SetLoadingStatus(true);
				
				// Each condition in this method must match the one in GetColumnsToSelect exactly.
				// A property is read only when it was selected, meaning it is in the load span and
				// not dirty. Dirty properties are skipped so that unsaved edits on the entity are
				// not overwritten by stored values.
				if (serviceContractTemplate.LoadSpan.EnableAutomatedReminder.Load && serviceContractTemplate.LoadSpan.EnableAutomatedReminder.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.EnableAutomatedReminder = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EnableAutomatedReminderColumn.ColumnName, false);
				}
				
				if (serviceContractTemplate.LoadSpan.Comments.Load && serviceContractTemplate.LoadSpan.Comments.State != LoadSpans.LoadSpanState.Dirty)
				{
					// Comments and Name are read with string.Empty as the default argument, not
					// null.
					serviceContractTemplate.Comments = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CommentsColumn.ColumnName, string.Empty);
				}
				
				if (serviceContractTemplate.LoadSpan.DurationCount.Load && serviceContractTemplate.LoadSpan.DurationCount.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.DurationCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DurationCountColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.DurationStartInterval.Load && serviceContractTemplate.LoadSpan.DurationStartInterval.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.DurationStartInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DurationStartIntervalColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.DurationEndInterval.Load && serviceContractTemplate.LoadSpan.DurationEndInterval.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.DurationEndInterval = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DurationEndIntervalColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.Name.Load && serviceContractTemplate.LoadSpan.Name.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.NameColumn.ColumnName, string.Empty);
				}
				
				if (serviceContractTemplate.LoadSpan.AvailableToReps.Load && serviceContractTemplate.LoadSpan.AvailableToReps.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.AvailableToReps = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToRepsColumn.ColumnName, false);
				}
				
				if (serviceContractTemplate.LoadSpan.ReminderValueOne.Load && serviceContractTemplate.LoadSpan.ReminderValueOne.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.ReminderValueOne = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReminderValueOneColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.ReminderValueTwo.Load && serviceContractTemplate.LoadSpan.ReminderValueTwo.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.ReminderValueTwo = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReminderValueTwoColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.SundayStartTime.Load && serviceContractTemplate.LoadSpan.SundayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.SundayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SundayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.SundayEndTime.Load && serviceContractTemplate.LoadSpan.SundayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.SundayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SundayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.MondayStartTime.Load && serviceContractTemplate.LoadSpan.MondayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.MondayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MondayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.MondayEndTime.Load && serviceContractTemplate.LoadSpan.MondayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.MondayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MondayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.TuesdayStartTime.Load && serviceContractTemplate.LoadSpan.TuesdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.TuesdayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TuesdayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.TuesdayEndTime.Load && serviceContractTemplate.LoadSpan.TuesdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.TuesdayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TuesdayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WednesdayStartTime.Load && serviceContractTemplate.LoadSpan.WednesdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WednesdayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WednesdayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WednesdayEndTime.Load && serviceContractTemplate.LoadSpan.WednesdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WednesdayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WednesdayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.ThursdayStartTime.Load && serviceContractTemplate.LoadSpan.ThursdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.ThursdayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThursdayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.ThursdayEndTime.Load && serviceContractTemplate.LoadSpan.ThursdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.ThursdayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ThursdayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.FridayStartTime.Load && serviceContractTemplate.LoadSpan.FridayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.FridayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FridayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.FridayEndTime.Load && serviceContractTemplate.LoadSpan.FridayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.FridayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FridayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.SaturdayStartTime.Load && serviceContractTemplate.LoadSpan.SaturdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.SaturdayStartTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SaturdayStartTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.SaturdayEndTime.Load && serviceContractTemplate.LoadSpan.SaturdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.SaturdayEndTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SaturdayEndTimeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.DaysOpen.Load && serviceContractTemplate.LoadSpan.DaysOpen.State != LoadSpans.LoadSpanState.Dirty)
				{
					// DAYS_ENABLED holds the int value of the WeekDays property, written as
					// (int)DaysOpen by Insert and Update. Casting the int back restores the enum.
					serviceContractTemplate.DaysOpen = (WeekDays)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DaysOpenColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.ContractType.Load && serviceContractTemplate.LoadSpan.ContractType.State != LoadSpans.LoadSpanState.Dirty)
				{
					// ContractType is the only enum here read with -1 instead of 0 as the default
					// argument, so that default maps to (ServiceContractType)(-1).
					serviceContractTemplate.ContractType = (ServiceContractType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ContractTypeColumn.ColumnName, -1);
				}
				
				if (serviceContractTemplate.LoadSpan.DurationCountType.Load && serviceContractTemplate.LoadSpan.DurationCountType.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.DurationCountType = (DurationCountType)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DurationCountTypeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnInitialSave.Load && serviceContractTemplate.LoadSpan.WhoToNotifyOnInitialSave.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WhoToNotifyOnInitialSave = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnDurationChange.Load && serviceContractTemplate.LoadSpan.WhoToNotifyOnDurationChange.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WhoToNotifyOnDurationChange = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnContractDecremented.Load && serviceContractTemplate.LoadSpan.WhoToNotifyOnContractDecremented.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WhoToNotifyOnContractDecremented = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnStatusChange.Load && serviceContractTemplate.LoadSpan.WhoToNotifyOnStatusChange.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WhoToNotifyOnStatusChange = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn.ColumnName, 0);
				}
				
				if (serviceContractTemplate.LoadSpan.WhoToNotifyOnAutomatedReminder.Load && serviceContractTemplate.LoadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpans.LoadSpanState.Dirty)
				{
					serviceContractTemplate.WhoToNotifyOnAutomatedReminder = (IncidentNotificationRecipient)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn.ColumnName, 0);
				}
				
				// statusIdentifier stays 0 when Status is not loaded or is dirty. In that case the
				// Status property is left untouched.
				int statusIdentifier = 0;

				if (serviceContractTemplate.LoadSpan.Status.Load && serviceContractTemplate.LoadSpan.Status.State != LoadSpans.LoadSpanState.Dirty)
				{
					statusIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StatusIdentifierColumn.ColumnName, 0);

					// A positive identifier refers to a stored status. Zero or less, including the
					// default 0, yields an empty ServiceContractStatus rather than null.
					if (statusIdentifier > 0)
					{
						// A Status instance that already carries the stored identifier is kept as
						// it is, together with anything already loaded on it.
						if (statusIdentifier != serviceContractTemplate.Status.Identifier)
						{
							// Status property has changed, so it needs to be updated
							serviceContractTemplate.Status = new ServiceContractStatus(statusIdentifier);
						}
					}
					else
					{
						serviceContractTemplate.Status = new ServiceContractStatus();
					}
				}
				
				serviceContractTemplate.SetLoadingStatus(false);
			}

			
			return serviceContractTemplate;
		}

		#endregion LoadFromReader 

		#region GetSelectStatement 

		/// <summary>
		/// Builds the SQL select statement for the supplied load span and query.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <param name="entityQuery">The <see cref="EntityQuery" /> to apply as a filter when executing the DB query.</param>
		/// <returns>A single formatted string representing SQL query, for use with GetReader, inclusive of any dynamicly supplied filters.</returns>
		protected string GetSelectStatement(LoadSpans.ServiceContractTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");
			
			// Unpaged shape: SELECT <columns> FROM SERVICE_CONTRACT_TEMPLATES <joins><where> ORDER
			// BY <sort>. Paged shape: SELECT <columns> FROM (SELECT <columns>, ROW_NUMBER()
			// OVER(ORDER BY <sort or ID>) as RowNum FROM SERVICE_CONTRACT_TEMPLATES
			// <joins><where>) as SERVICE_CONTRACT_TEMPLATES WHERE RowNum BETWEEN a AND b.
			StringBuilder sql = new StringBuilder("SELECT ");
			
			string columsToSelect = this.GetColumnsToSelect(loadSpan);
			sql.Append(columsToSelect);
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
				// ROW_NUMBER() requires an ORDER BY. Without a sort expression the unique primary
				// key is used, so the numbering, and with it the content of each page, is the same
				// on every call.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					sql.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sql.Append(") as RowNum");
			}

			sql.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			// Joins are appended before the WHERE clause because conditions on Status.* properties
			// refer to the alias that the join introduces.
			if (entityQuery != null)
			{
				// Where clause
				sql.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sql.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the sort order already sits inside ROW_NUMBER() OVER. SQL Server does
			// not accept a plain ORDER BY inside a derived table, so ORDER BY is only appended to
			// unpaged queries.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// The paged query becomes a derived table. The inner SELECT computes RowNum and
				// the outer SELECT repeats the same column list. Every column in that list is
				// prefixed with the table name, so the derived table is aliased with the table
				// name on the next line to keep those references resolvable.
				sql.Insert(0, string.Format("SELECT {0} FROM (", columsToSelect));
				// ROW_NUMBER counts from 1 while StartRowIndex counts from 0, so the lower bound
				// gets +1. BETWEEN includes both bounds. With StartRowIndex 20 and MaximumRows 10
				// the filter is RowNum BETWEEN 21 AND 30, which is exactly ten rows.
				sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, entityQuery.StartRowIndex + 1, (entityQuery.StartRowIndex + entityQuery.MaximumRows));
			}

			return sql.ToString();
		}
		
		/// <summary>
		/// Retrieves the formatted list of property columns to be used for a select statement within the GetSelectStatment method.
		/// </summary>
		/// <param name="loadSpan">The <see cref="ServiceContractTemplateLoadSpan" /> to use when loading the object.</param>
		/// <returns>A single formatted string representing a comma-delineated list of columns to be passed to a SQL Select statement.</returns>
		protected string GetColumnsToSelect(LoadSpans.ServiceContractTemplateLoadSpan loadSpan)
		{
			// The identifier column always comes first. Load, LoadCollection and
			// GetDuplicateEntity read it from the reader to construct each entity. Each column is
			// table-qualified, e.g. SERVICE_CONTRACT_TEMPLATES.ID,
			// SERVICE_CONTRACT_TEMPLATES.[NAME].
			StringBuilder columsToSelect = new StringBuilder();

			// Always add the PK since we are sorting on this column
			columsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			// Same condition as in LoadFromReader. A dirty property is not selected because the
			// value held on the entity wins over the stored one.
			if (loadSpan.EnableAutomatedReminder.Load && loadSpan.EnableAutomatedReminder.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EnableAutomatedReminderColumn.ColumnName);
			}
			
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CommentsColumn.ColumnName);
			}
			
			if (loadSpan.DurationCount.Load && loadSpan.DurationCount.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationCountColumn.ColumnName);
			}
			
			if (loadSpan.DurationStartInterval.Load && loadSpan.DurationStartInterval.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationStartIntervalColumn.ColumnName);
			}
			
			if (loadSpan.DurationEndInterval.Load && loadSpan.DurationEndInterval.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationEndIntervalColumn.ColumnName);
			}
			
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.NameColumn.ColumnName);
			}
			
			if (loadSpan.AvailableToReps.Load && loadSpan.AvailableToReps.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToRepsColumn.ColumnName);
			}
			
			if (loadSpan.ReminderValueOne.Load && loadSpan.ReminderValueOne.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderValueOneColumn.ColumnName);
			}
			
			if (loadSpan.ReminderValueTwo.Load && loadSpan.ReminderValueTwo.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReminderValueTwoColumn.ColumnName);
			}
			
			if (loadSpan.SundayStartTime.Load && loadSpan.SundayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.SundayEndTime.Load && loadSpan.SundayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SundayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.MondayStartTime.Load && loadSpan.MondayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.MondayEndTime.Load && loadSpan.MondayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MondayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.TuesdayStartTime.Load && loadSpan.TuesdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.TuesdayEndTime.Load && loadSpan.TuesdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TuesdayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.WednesdayStartTime.Load && loadSpan.WednesdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.WednesdayEndTime.Load && loadSpan.WednesdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WednesdayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.ThursdayStartTime.Load && loadSpan.ThursdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.ThursdayEndTime.Load && loadSpan.ThursdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ThursdayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.FridayStartTime.Load && loadSpan.FridayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.FridayEndTime.Load && loadSpan.FridayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FridayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.SaturdayStartTime.Load && loadSpan.SaturdayStartTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayStartTimeColumn.ColumnName);
			}
			
			if (loadSpan.SaturdayEndTime.Load && loadSpan.SaturdayEndTime.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SaturdayEndTimeColumn.ColumnName);
			}
			
			if (loadSpan.DaysOpen.Load && loadSpan.DaysOpen.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DaysOpenColumn.ColumnName);
			}
			
			if (loadSpan.ContractType.Load && loadSpan.ContractType.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ContractTypeColumn.ColumnName);
			}
			
			if (loadSpan.DurationCountType.Load && loadSpan.DurationCountType.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DurationCountTypeColumn.ColumnName);
			}
			
			if (loadSpan.WhoToNotifyOnInitialSave.Load && loadSpan.WhoToNotifyOnInitialSave.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn.ColumnName);
			}
			
			if (loadSpan.WhoToNotifyOnDurationChange.Load && loadSpan.WhoToNotifyOnDurationChange.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn.ColumnName);
			}
			
			if (loadSpan.WhoToNotifyOnContractDecremented.Load && loadSpan.WhoToNotifyOnContractDecremented.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn.ColumnName);
			}
			
			if (loadSpan.WhoToNotifyOnStatusChange.Load && loadSpan.WhoToNotifyOnStatusChange.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn.ColumnName);
			}
			
			if (loadSpan.WhoToNotifyOnAutomatedReminder.Load && loadSpan.WhoToNotifyOnAutomatedReminder.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn.ColumnName);
			}
			
			if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpans.LoadSpanState.Dirty)
			{
				columsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifierColumn.ColumnName);
			}

			return columsToSelect.ToString();
		}

		#endregion GetSelectStatement 
		#region GetDuplicateEntity 

		/// <summary>
		/// Returns a ServiceContractTemplate object if one finds an entry with the same unique values (pk, name etc) as the one passed in.
		/// </summary>
		/// <param name="serviceContractTemplate">The object to compare to.</param>
		/// <param name="loadSpan">The load span that describes what to load on this entity.</param>
		/// <returns>An object if found, null if not found.</returns>
		internal virtual ServiceContractTemplate GetDuplicateEntity(ServiceContractTemplate serviceContractTemplate, LoadSpans.ServiceContractTemplateLoadSpan loadSpan)
		{
			this.ValidateEntity(serviceContractTemplate, "serviceContractTemplate", false);

			this.ValidateLoadSpan(loadSpan, "loadSpan");

			EntityQuery entityQuery = new EntityQuery();
			IDataReader reader = null;

			StringBuilder whereClause = new StringBuilder();
			// Excludes the entity's own row, so saving a template under its own name is not
			// reported as a duplicate.
			whereClause.Append(DataDefinitionsBase.IdentifierColumn.ColumnName);
			whereClause.Append(" != @identifier ");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, serviceContractTemplate.Identifier);
				
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, serviceContractTemplate.Name);
				// LOWER on both sides makes the name comparison case-insensitive regardless of the
				// column's collation. For example, 'Gold' and 'GOLD' match.
				whereClause.Append(" AND LOWER([");
				whereClause.Append(DataDefinitionsBase.NameColumn.ColumnName);
				whereClause.Append("])");
				whereClause.Append(" = LOWER(@Name)");

				// The finished condition reads: ID != @identifier  AND LOWER([NAME]) =
				// LOWER(@Name).
				entityQuery.CustomWhereCondition = whereClause.ToString();
				
				// Uses the 30-second overload. Only the first matching row is returned, even if
				// several other templates share the name.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					ServiceContractTemplate duplicateEntity = new ServiceContractTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IdentifierColumn.ColumnName, 0), loadSpan);
					return this.LoadFromReader(duplicateEntity, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Parameters are cleared and the reader closed on every path, including when no
				// duplicate is found.
				DataAccessService.ClearParameters();
				
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion GetDuplicateEntity 

		#endregion Protected Methods 
		#region Internal Data Definitions 

		/// <summary>
		/// Column metadata for SERVICE_CONTRACT_TEMPLATES. The const strings are used in SQL text
		/// built by string formatting. The ColumnInfo fields are passed to AddParameter together
		/// with each value. Both must name the same column.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// The table the <see cref="ServiceContractTemplate" /> object is mapped to.
			/// </summary>
			public const string Table = "SERVICE_CONTRACT_TEMPLATES";
			/// <summary>
			/// The name of the column the <see cref="ServiceContractTemplate" /> object's unique identifier is mapped to.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's unique identifier is mapped to.
			/// </summary>
			public readonly static ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the EnableAutomatedReminder property is mapped to.
			/// </summary>
			public const string EnableAutomatedReminder = "ENABLE_AUTOMATED_REMINDER";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's EnableAutomatedReminder is mapped to.
			/// </summary>
			public readonly static ColumnInfo EnableAutomatedReminderColumn = new ColumnInfo("ENABLE_AUTOMATED_REMINDER", ParameterType.Boolean, 1);
			
			/// <summary>
			/// The name of the column the Comments property is mapped to.
			/// </summary>
			public const string Comments = "COMMENTS";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's Comments is mapped to.
			/// </summary>
			public readonly static ColumnInfo CommentsColumn = new ColumnInfo("COMMENTS", ParameterType.String);
			
			/// <summary>
			/// The name of the column the DurationCount property is mapped to.
			/// </summary>
			public const string DurationCount = "DURATION_COUNT";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's DurationCount is mapped to.
			/// </summary>
			public readonly static ColumnInfo DurationCountColumn = new ColumnInfo("DURATION_COUNT", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the DurationStartInterval property is mapped to.
			/// </summary>
			public const string DurationStartInterval = "DURATION_START_INTERVAL";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's DurationStartInterval is mapped to.
			/// </summary>
			public readonly static ColumnInfo DurationStartIntervalColumn = new ColumnInfo("DURATION_START_INTERVAL", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the DurationEndInterval property is mapped to.
			/// </summary>
			public const string DurationEndInterval = "DURATION_END_INTERVAL";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's DurationEndInterval is mapped to.
			/// </summary>
			public readonly static ColumnInfo DurationEndIntervalColumn = new ColumnInfo("DURATION_END_INTERVAL", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the Name property is mapped to.
			/// </summary>
			public const string Name = "NAME";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's Name is mapped to.
			/// </summary>
			public readonly static ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.AnsiString, 50);
			
			/// <summary>
			/// The name of the column the AvailableToReps property is mapped to.
			/// </summary>
			public const string AvailableToReps = "AVAILABLE_TO_REPS";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's AvailableToReps is mapped to.
			/// </summary>
			public readonly static ColumnInfo AvailableToRepsColumn = new ColumnInfo("AVAILABLE_TO_REPS", ParameterType.Boolean, 1);
			
			/// <summary>
			/// The name of the column the ReminderValueOne property is mapped to.
			/// </summary>
			public const string ReminderValueOne = "REMINDER_VALUE_ONE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's ReminderValueOne is mapped to.
			/// </summary>
			public readonly static ColumnInfo ReminderValueOneColumn = new ColumnInfo("REMINDER_VALUE_ONE", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the ReminderValueTwo property is mapped to.
			/// </summary>
			public const string ReminderValueTwo = "REMINDER_VALUE_TWO";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's ReminderValueTwo is mapped to.
			/// </summary>
			public readonly static ColumnInfo ReminderValueTwoColumn = new ColumnInfo("REMINDER_VALUE_TWO", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the SundayStartTime property is mapped to.
			/// </summary>
			public const string SundayStartTime = "SUN_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's SundayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo SundayStartTimeColumn = new ColumnInfo("SUN_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the SundayEndTime property is mapped to.
			/// </summary>
			public const string SundayEndTime = "SUN_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's SundayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo SundayEndTimeColumn = new ColumnInfo("SUN_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the MondayStartTime property is mapped to.
			/// </summary>
			public const string MondayStartTime = "MON_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's MondayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo MondayStartTimeColumn = new ColumnInfo("MON_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the MondayEndTime property is mapped to.
			/// </summary>
			public const string MondayEndTime = "MON_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's MondayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo MondayEndTimeColumn = new ColumnInfo("MON_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the TuesdayStartTime property is mapped to.
			/// </summary>
			public const string TuesdayStartTime = "TUE_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's TuesdayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo TuesdayStartTimeColumn = new ColumnInfo("TUE_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the TuesdayEndTime property is mapped to.
			/// </summary>
			public const string TuesdayEndTime = "TUE_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's TuesdayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo TuesdayEndTimeColumn = new ColumnInfo("TUE_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the WednesdayStartTime property is mapped to.
			/// </summary>
			public const string WednesdayStartTime = "WED_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WednesdayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo WednesdayStartTimeColumn = new ColumnInfo("WED_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the WednesdayEndTime property is mapped to.
			/// </summary>
			public const string WednesdayEndTime = "WED_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WednesdayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo WednesdayEndTimeColumn = new ColumnInfo("WED_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the ThursdayStartTime property is mapped to.
			/// </summary>
			public const string ThursdayStartTime = "THU_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's ThursdayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo ThursdayStartTimeColumn = new ColumnInfo("THU_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the ThursdayEndTime property is mapped to.
			/// </summary>
			public const string ThursdayEndTime = "THU_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's ThursdayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo ThursdayEndTimeColumn = new ColumnInfo("THU_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the FridayStartTime property is mapped to.
			/// </summary>
			public const string FridayStartTime = "FRI_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's FridayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo FridayStartTimeColumn = new ColumnInfo("FRI_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the FridayEndTime property is mapped to.
			/// </summary>
			public const string FridayEndTime = "FRI_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's FridayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo FridayEndTimeColumn = new ColumnInfo("FRI_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the SaturdayStartTime property is mapped to.
			/// </summary>
			public const string SaturdayStartTime = "SAT_TIME_START";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's SaturdayStartTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo SaturdayStartTimeColumn = new ColumnInfo("SAT_TIME_START", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the SaturdayEndTime property is mapped to.
			/// </summary>
			public const string SaturdayEndTime = "SAT_TIME_END";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's SaturdayEndTime is mapped to.
			/// </summary>
			public readonly static ColumnInfo SaturdayEndTimeColumn = new ColumnInfo("SAT_TIME_END", ParameterType.Int32, 4);
			
			/// <summary>
			/// The name of the column the DaysOpen property is mapped to.
			/// </summary>
			public const string DaysOpen = "DAYS_ENABLED";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's DaysOpen is mapped to.
			/// </summary>
			public readonly static ColumnInfo DaysOpenColumn = new ColumnInfo("DAYS_ENABLED", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the ContractType property is mapped to.
			/// </summary>
			public const string ContractType = "SERVICE_CONTRACT_TYPE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's ContractType is mapped to.
			/// </summary>
			public readonly static ColumnInfo ContractTypeColumn = new ColumnInfo("SERVICE_CONTRACT_TYPE", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the DurationCountType property is mapped to.
			/// </summary>
			public const string DurationCountType = "DURATION_COUNT_TYPE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's DurationCountType is mapped to.
			/// </summary>
			public readonly static ColumnInfo DurationCountTypeColumn = new ColumnInfo("DURATION_COUNT_TYPE", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the WhoToNotifyOnInitialSave property is mapped to.
			/// </summary>
			public const string WhoToNotifyOnInitialSave = "NOTIFY_ON_INITIAL_SAVE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WhoToNotifyOnInitialSave is mapped to.
			/// </summary>
			public readonly static ColumnInfo WhoToNotifyOnInitialSaveColumn = new ColumnInfo("NOTIFY_ON_INITIAL_SAVE", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the WhoToNotifyOnDurationChange property is mapped to.
			/// </summary>
			public const string WhoToNotifyOnDurationChange = "NOTIFY_ON_DURATION_CHANGE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WhoToNotifyOnDurationChange is mapped to.
			/// </summary>
			public readonly static ColumnInfo WhoToNotifyOnDurationChangeColumn = new ColumnInfo("NOTIFY_ON_DURATION_CHANGE", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the WhoToNotifyOnContractDecremented property is mapped to.
			/// </summary>
			public const string WhoToNotifyOnContractDecremented = "NOTIFY_ON_CONTRACT_DECREMENTED";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WhoToNotifyOnContractDecremented is mapped to.
			/// </summary>
			public readonly static ColumnInfo WhoToNotifyOnContractDecrementedColumn = new ColumnInfo("NOTIFY_ON_CONTRACT_DECREMENTED", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the WhoToNotifyOnStatusChange property is mapped to.
			/// </summary>
			public const string WhoToNotifyOnStatusChange = "NOTIFY_ON_STATUS_CHANGE";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WhoToNotifyOnStatusChange is mapped to.
			/// </summary>
			public readonly static ColumnInfo WhoToNotifyOnStatusChangeColumn = new ColumnInfo("NOTIFY_ON_STATUS_CHANGE", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the WhoToNotifyOnAutomatedReminder property is mapped to.
			/// </summary>
			public const string WhoToNotifyOnAutomatedReminder = "NOTIFY_ON_AUTOMATED_REMINDER";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's WhoToNotifyOnAutomatedReminder is mapped to.
			/// </summary>
			public readonly static ColumnInfo WhoToNotifyOnAutomatedReminderColumn = new ColumnInfo("NOTIFY_ON_AUTOMATED_REMINDER", ParameterType.Int32);
			
			/// <summary>
			/// The name of the column the Status property is mapped to.
			/// </summary>
			public const string StatusIdentifier = "ID_STATUS";
			/// <summary>
			/// The column that the <see cref="ServiceContractTemplate" /> object's Status is mapped to.
			/// </summary>
			public readonly static ColumnInfo StatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int32);
			
			/// <summary>
			/// Performs a translation of a property to the correct alias and database column name.
			/// </summary>
			/// <param name="valueContainingPropertyName">A single property name, may also contain an order by portion.</param>
			/// <param name="tableAlias">The current table alias to use when resolving foreign key constraints.</param>
			/// <returns>A single formatted string for the database column that matches the property used to represent the source table and column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the main table, so columns are qualified as
				// SERVICE_CONTRACT_TEMPLATES.<column>.
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				string columnName = tableAlias + ".";
				// Properties of the related status are resolved by the status provider against the
				// alias '<status table>__ID_STATUS'. AddJoinsForPropertyName gives the join
				// exactly that alias. The two must stay in step, or the resolved column names an
				// alias the query does not contain.
				if (valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);
					return ServiceContractStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, ServiceContractStatusProviderBase.DataDefinitionsBase.Table + "__" + ServiceContractTemplateProviderBase.DataDefinitionsBase.StatusIdentifier);
				}

				// A branch matches only the bare property name or the name followed by a space, as
				// in 'Name DESC'. This keeps 'DurationCount' from capturing 'DurationCountType
				// ASC'. Replace then swaps in the qualified column, so 'Name DESC' becomes
				// 'SERVICE_CONTRACT_TEMPLATES.NAME DESC'.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", columnName + DataDefinitionsBase.IdentifierColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("EnableAutomatedReminder") || valueContainingPropertyName.StartsWith("EnableAutomatedReminder "))
				{
					return valueContainingPropertyName.Replace("EnableAutomatedReminder", columnName + DataDefinitionsBase.EnableAutomatedReminderColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments", columnName + DataDefinitionsBase.CommentsColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("DurationCount") || valueContainingPropertyName.StartsWith("DurationCount "))
				{
					return valueContainingPropertyName.Replace("DurationCount", columnName + DataDefinitionsBase.DurationCountColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("DurationStartInterval") || valueContainingPropertyName.StartsWith("DurationStartInterval "))
				{
					return valueContainingPropertyName.Replace("DurationStartInterval", columnName + DataDefinitionsBase.DurationStartIntervalColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("DurationEndInterval") || valueContainingPropertyName.StartsWith("DurationEndInterval "))
				{
					return valueContainingPropertyName.Replace("DurationEndInterval", columnName + DataDefinitionsBase.DurationEndIntervalColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					return valueContainingPropertyName.Replace("Name", columnName + DataDefinitionsBase.NameColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("AvailableToReps") || valueContainingPropertyName.StartsWith("AvailableToReps "))
				{
					return valueContainingPropertyName.Replace("AvailableToReps", columnName + DataDefinitionsBase.AvailableToRepsColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("ReminderValueOne") || valueContainingPropertyName.StartsWith("ReminderValueOne "))
				{
					return valueContainingPropertyName.Replace("ReminderValueOne", columnName + DataDefinitionsBase.ReminderValueOneColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("ReminderValueTwo") || valueContainingPropertyName.StartsWith("ReminderValueTwo "))
				{
					return valueContainingPropertyName.Replace("ReminderValueTwo", columnName + DataDefinitionsBase.ReminderValueTwoColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("SundayStartTime") || valueContainingPropertyName.StartsWith("SundayStartTime "))
				{
					return valueContainingPropertyName.Replace("SundayStartTime", columnName + DataDefinitionsBase.SundayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("SundayEndTime") || valueContainingPropertyName.StartsWith("SundayEndTime "))
				{
					return valueContainingPropertyName.Replace("SundayEndTime", columnName + DataDefinitionsBase.SundayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("MondayStartTime") || valueContainingPropertyName.StartsWith("MondayStartTime "))
				{
					return valueContainingPropertyName.Replace("MondayStartTime", columnName + DataDefinitionsBase.MondayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("MondayEndTime") || valueContainingPropertyName.StartsWith("MondayEndTime "))
				{
					return valueContainingPropertyName.Replace("MondayEndTime", columnName + DataDefinitionsBase.MondayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("TuesdayStartTime") || valueContainingPropertyName.StartsWith("TuesdayStartTime "))
				{
					return valueContainingPropertyName.Replace("TuesdayStartTime", columnName + DataDefinitionsBase.TuesdayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("TuesdayEndTime") || valueContainingPropertyName.StartsWith("TuesdayEndTime "))
				{
					return valueContainingPropertyName.Replace("TuesdayEndTime", columnName + DataDefinitionsBase.TuesdayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WednesdayStartTime") || valueContainingPropertyName.StartsWith("WednesdayStartTime "))
				{
					return valueContainingPropertyName.Replace("WednesdayStartTime", columnName + DataDefinitionsBase.WednesdayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WednesdayEndTime") || valueContainingPropertyName.StartsWith("WednesdayEndTime "))
				{
					return valueContainingPropertyName.Replace("WednesdayEndTime", columnName + DataDefinitionsBase.WednesdayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("ThursdayStartTime") || valueContainingPropertyName.StartsWith("ThursdayStartTime "))
				{
					return valueContainingPropertyName.Replace("ThursdayStartTime", columnName + DataDefinitionsBase.ThursdayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("ThursdayEndTime") || valueContainingPropertyName.StartsWith("ThursdayEndTime "))
				{
					return valueContainingPropertyName.Replace("ThursdayEndTime", columnName + DataDefinitionsBase.ThursdayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("FridayStartTime") || valueContainingPropertyName.StartsWith("FridayStartTime "))
				{
					return valueContainingPropertyName.Replace("FridayStartTime", columnName + DataDefinitionsBase.FridayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("FridayEndTime") || valueContainingPropertyName.StartsWith("FridayEndTime "))
				{
					return valueContainingPropertyName.Replace("FridayEndTime", columnName + DataDefinitionsBase.FridayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("SaturdayStartTime") || valueContainingPropertyName.StartsWith("SaturdayStartTime "))
				{
					return valueContainingPropertyName.Replace("SaturdayStartTime", columnName + DataDefinitionsBase.SaturdayStartTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("SaturdayEndTime") || valueContainingPropertyName.StartsWith("SaturdayEndTime "))
				{
					return valueContainingPropertyName.Replace("SaturdayEndTime", columnName + DataDefinitionsBase.SaturdayEndTimeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("DaysOpen") || valueContainingPropertyName.StartsWith("DaysOpen "))
				{
					return valueContainingPropertyName.Replace("DaysOpen", columnName + DataDefinitionsBase.DaysOpenColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("ContractType") || valueContainingPropertyName.StartsWith("ContractType "))
				{
					return valueContainingPropertyName.Replace("ContractType", columnName + DataDefinitionsBase.ContractTypeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("DurationCountType") || valueContainingPropertyName.StartsWith("DurationCountType "))
				{
					return valueContainingPropertyName.Replace("DurationCountType", columnName + DataDefinitionsBase.DurationCountTypeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WhoToNotifyOnInitialSave") || valueContainingPropertyName.StartsWith("WhoToNotifyOnInitialSave "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnInitialSave", columnName + DataDefinitionsBase.WhoToNotifyOnInitialSaveColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WhoToNotifyOnDurationChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnDurationChange "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnDurationChange", columnName + DataDefinitionsBase.WhoToNotifyOnDurationChangeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WhoToNotifyOnContractDecremented") || valueContainingPropertyName.StartsWith("WhoToNotifyOnContractDecremented "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnContractDecremented", columnName + DataDefinitionsBase.WhoToNotifyOnContractDecrementedColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WhoToNotifyOnStatusChange") || valueContainingPropertyName.StartsWith("WhoToNotifyOnStatusChange "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnStatusChange", columnName + DataDefinitionsBase.WhoToNotifyOnStatusChangeColumn.ColumnName);
				}
				if (valueContainingPropertyName.Equals("WhoToNotifyOnAutomatedReminder") || valueContainingPropertyName.StartsWith("WhoToNotifyOnAutomatedReminder "))
				{
					return valueContainingPropertyName.Replace("WhoToNotifyOnAutomatedReminder", columnName + DataDefinitionsBase.WhoToNotifyOnAutomatedReminderColumn.ColumnName);
				}

				// Any other name throws NotSupportedException instead of producing SQL. Equals and
				// StartsWith compare case-sensitively here, so 'name' falls through to this line.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>
			/// Performs matching join logic based on the supplied property name.
			/// </summary>
			/// <param name="valueContainingPropertyName">A single property name, may also contain an order by portion.</param>
			/// <param name="joins">The existing <see cref="List&lt;string&gt;" /> containing all the join strings.</param>
			/// <param name="tableAlias">The current table alias to use when resolving foreign key constraints.</param>
			/// <param name="innerJoin">Indicates whether the new join will be an inner join (when true) or left outer (when false).</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = DataDefinitionsBase.Table;
				}

				// Only Status.* properties need a join. All other properties live on the main
				// table and add nothing.
				if (valueContainingPropertyName.StartsWith("Status."))
				{
					string joinTableAlias = ServiceContractStatusProviderBase.DataDefinitionsBase.Table + "__" + ServiceContractTemplateProviderBase.DataDefinitionsBase.StatusIdentifier;
					// The join is added once per alias, so several Status.* conditions or sort
					// terms share a single join.
					if (joins.TrueForAll(delegate(string value) { return !value.Contains(joinTableAlias); }))
					{
						// Example with no alias given: ' LEFT OUTER JOIN <status table> AS <status
						// table>__ID_STATUS ON SERVICE_CONTRACT_TEMPLATES.ID_STATUS = <status
						// table>__ID_STATUS.ID'. Passing innerJoin as true gives INNER instead.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", (innerJoin ? "INNER" : "LEFT OUTER"), ServiceContractStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ServiceContractTemplateProviderBase.DataDefinitionsBase.StatusIdentifier, DataDefinitionsBase.Identifier));
					}
				}
			}
		}
		
		#endregion Internal Data Definitions
		
	}
}
