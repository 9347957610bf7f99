/*
 * Reads and writes rows of the CHANGE_TEMPLATES table for ChangeTemplate entities. It builds
 * parameterized SQL text from a load span that records which properties to fetch and which ones
 * hold unsaved edits. Inserts and updates write only the dirty columns. Selects pick their columns
 * through GetColumnsToSelect and copy them back through LoadFromReader, so those two methods must
 * apply the same tests. Parameters collect on the shared DataAccessService, so each command adds
 * its parameters before it executes, and each method that adds them clears them in a finally
 * block. Each database call retries once after SQL Server error 1205, and the nested
 * DataDefinitionsBase maps property paths to columns and joins.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides base methods to retrieve <see cref="Fenvolia.cSupport.Entities.ChangeTemplate"/> instances from a database. 
	/// </summary>
	internal abstract class ChangeTemplateProviderBase : ProviderBase
	{
		/// <summary>
		/// Creates an entity that holds only the identifier and the load span, then fills it
		/// through Load, which queries by CHANGE_TEMPLATES.ID. When no row exists, Load throws
		/// EntryNotFoundException instead of returning null. Callers that want null for a missing
		/// row use the Load overload that takes a load span and a query.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.ChangeTemplate Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan)
		{
			// Both checks run before the entity is constructed, so an invalid identifier or span
			// never reaches the SQL builders below.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			
			Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate = new Fenvolia.cSupport.Entities.ChangeTemplate(identifier, loadSpan);
			return Load(changeTemplate);
		}

		/// <summary>
		/// Refreshes an entity that already exists, in place. Load returns the same instance cast
		/// to ChangeTemplate, so ignoring its result loses nothing; properties the span marks dirty
		/// keep their unsaved values.
		/// </summary>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.ChangeTemplateBase changeTemplate)
		{
			Load(changeTemplate);
		}


		#region IINSERT
		/// <summary>
		/// Public entry point. It allows one retry; the private overload calls itself with false,
		/// so a statement runs at most twice.
		/// </summary>
		internal virtual void Insert(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate)
		{
			Insert(changeTemplate, true);
		}
		
		private void Insert(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplate, "changeTemplate", false);
			ValidateLoadSpan(changeTemplate.LoadSpan, "changeTemplate.LoadSpan");

			// Stays 0 unless the statement runs on this call. The retry path returns before
			// SetIdentifier, and a rethrow skips it, so the entity only receives a key that was
			// actually read back.
			int identifierOutputValue = 0;
			try
			{
				////Generate a high speed insert if no columns are found to be dirty.
				StringBuilder sqlInsertStatement = new StringBuilder("INSERT INTO CHANGE_TEMPLATES");

				// When the span reports nothing dirty, the statement becomes "INSERT INTO
				// CHANGE_TEMPLATES DEFAULT VALUES", so every column takes its database default and
				// no column parameters are added.
				if (changeTemplate.LoadSpan.IsDirty)
				{
					// The opening parenthesis of the column list goes on here. The VALUES clause
					// is kept in a separate builder and appended only after both lists lose their
					// trailing commas.
					sqlInsertStatement.Append(" (");
					StringBuilder sqlValuesStatement = new StringBuilder(" VALUES (");

					// String properties follow one pattern, here and for Reason, Description,
					// Results, Header and Footer. A null value is sent as DBNull so the column
					// stores NULL, and any other value is sent as it is.
					if (changeTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Name == null)
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, changeTemplate.Name);
						}

						// The column name is written as a literal that matches
						// DataDefinitionsBase.Name. If a column is renamed, this literal and the
						// constant must change together.
						sqlInsertStatement.AppendFormat("[{0}],", "NAME");
						sqlValuesStatement.Append("@Name,");
					}

					if (changeTemplate.LoadSpan.Reason.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Reason == null)
						{
							DataAccessService.AddParameter("@Reason", DataDefinitionsBase.ReasonColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Reason", DataDefinitionsBase.ReasonColumn, changeTemplate.Reason);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "REASON");
						sqlValuesStatement.Append("@Reason,");
					}

					if (changeTemplate.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Description == null)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, changeTemplate.Description);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "DESCRIPTION");
						sqlValuesStatement.Append("@Description,");
					}

					if (changeTemplate.LoadSpan.Results.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Results == null)
						{
							DataAccessService.AddParameter("@Results", DataDefinitionsBase.ResultsColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Results", DataDefinitionsBase.ResultsColumn, changeTemplate.Results);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "RESULTS");
						sqlValuesStatement.Append("@Results,");
					}

					// Boolean and integer properties are value types, so they go straight to
					// AddParameter with no null branch.
					if (changeTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, changeTemplate.AvailableToCustomers);

						sqlInsertStatement.AppendFormat("[{0}],", "AVAILABLE_TO_CUSTOMERS");
						sqlValuesStatement.Append("@AvailableToCustomers,");
					}

					if (changeTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, changeTemplate.AvailableToReps);

						sqlInsertStatement.AppendFormat("[{0}],", "AVAILABLE_TO_REPS");
						sqlValuesStatement.Append("@AvailableToReps,");
					}

					if (changeTemplate.LoadSpan.DisplayCallScript.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DisplayCallScript", DataDefinitionsBase.DisplayCallScriptColumn, changeTemplate.DisplayCallScript);

						sqlInsertStatement.AppendFormat("[{0}],", "DISPLAY_CALL_SCRIPT");
						sqlValuesStatement.Append("@DisplayCallScript,");
					}

					if (changeTemplate.LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.Dirty)
					{
						// This property writes to the SCHEDULE_IMP_DAYS column. Property names and
						// column names differ for several fields, so the pairs in
						// DataDefinitionsBase are the reference for each mapping.
						DataAccessService.AddParameter("@DefaultScheduledImplementationInterval", DataDefinitionsBase.DefaultScheduledImplementationIntervalColumn, changeTemplate.DefaultScheduledImplementationInterval);

						sqlInsertStatement.AppendFormat("[{0}],", "SCHEDULE_IMP_DAYS");
						sqlValuesStatement.Append("@DefaultScheduledImplementationInterval,");
					}

					if (changeTemplate.LoadSpan.DefaultReviewInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DefaultReviewInterval", DataDefinitionsBase.DefaultReviewIntervalColumn, changeTemplate.DefaultReviewInterval);

						sqlInsertStatement.AppendFormat("[{0}],", "REVIEW_DAYS");
						sqlValuesStatement.Append("@DefaultReviewInterval,");
					}

					if (changeTemplate.LoadSpan.DefaultDueInterval.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DefaultDueInterval", DataDefinitionsBase.DefaultDueIntervalColumn, changeTemplate.DefaultDueInterval);

						sqlInsertStatement.AppendFormat("[{0}],", "DUE_DAYS");
						sqlValuesStatement.Append("@DefaultDueInterval,");
					}

					if (changeTemplate.LoadSpan.IsWorkflowTemplate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsWorkflowTemplate", DataDefinitionsBase.IsWorkflowTemplateColumn, changeTemplate.IsWorkflowTemplate);

						sqlInsertStatement.AppendFormat("[{0}],", "IS_WORKFLOW_TEMPLATE");
						sqlValuesStatement.Append("@IsWorkflowTemplate,");
					}

					// Guid.Empty is stored as NULL. On load a NULL GUID comes back as Guid.Empty
					// (see LoadFromReader), so an empty GUID survives a save and reload unchanged.
					if (changeTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Guid == Guid.Empty)
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeTemplate.Guid);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "GUID");
						sqlValuesStatement.Append("@Guid,");
					}

					if (changeTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Header == null)
						{
							DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, changeTemplate.Header);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "HEADER");
						sqlValuesStatement.Append("@Header,");
					}

					if (changeTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Footer == null)
						{
							DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, changeTemplate.Footer);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "FOOTER");
						sqlValuesStatement.Append("@Footer,");
					}

					if (changeTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
					{
						// AppendText is a boolean flag stored in APPEND_TEXT, not text. Its
						// ColumnInfo declares it Boolean with size 1.
						DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, changeTemplate.AppendText);

						sqlInsertStatement.AppendFormat("[{0}],", "APPEND_TEXT");
						sqlValuesStatement.Append("@AppendText,");
					}

					if (changeTemplate.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
					{
						// Enums are stored as their integer value. LoadFromReader casts the
						// integer back and uses -1 when the column is NULL.
						DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)changeTemplate.RouteMethod);

						sqlInsertStatement.AppendFormat("[{0}],", "LOAD_BALANCED_ROUTE_METHOD");
						sqlValuesStatement.Append("@RouteMethod,");
					}

					if (changeTemplate.LoadSpan.DefaultAssigneeOption.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DefaultAssigneeOption", DataDefinitionsBase.DefaultAssigneeOptionColumn, (int)changeTemplate.DefaultAssigneeOption);

						sqlInsertStatement.AppendFormat("[{0}],", "ASSIGNEE_OPTION");
						sqlValuesStatement.Append("@DefaultAssigneeOption,");
					}

					if (changeTemplate.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
					{
						// For a related entity, a null reference or one that IsNew writes NULL
						// into the foreign key, because a new entity has no stored identifier yet.
						// Otherwise its Identifier goes into ID_DEFAULT_MAPPING. The remaining
						// relation blocks follow the same rule.
						if (changeTemplate.DefaultMapping == null || changeTemplate.DefaultMapping.IsNew)
						{
							DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, changeTemplate.DefaultMapping.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_DEFAULT_MAPPING");
						sqlValuesStatement.Append("@DefaultMappingIdentifier,");
					}

					if (changeTemplate.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.DefaultStatus == null || changeTemplate.DefaultStatus.IsNew)
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, changeTemplate.DefaultStatus.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_STATUS");
						sqlValuesStatement.Append("@DefaultStatusIdentifier,");
					}

					if (changeTemplate.LoadSpan.DefaultChangeType.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.DefaultChangeType == null || changeTemplate.DefaultChangeType.IsNew)
						{
							DataAccessService.AddParameter("@DefaultChangeTypeIdentifier", DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@DefaultChangeTypeIdentifier", DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, changeTemplate.DefaultChangeType.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_CHANGE_TYPE");
						sqlValuesStatement.Append("@DefaultChangeTypeIdentifier,");
					}

					// The assignee is stored by identifier in ID_ASSIGNEE. ResolvePropertyName and
					// AddJoinsForPropertyName map this relation to the REPS table.
					if (changeTemplate.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Assignee == null || changeTemplate.Assignee.IsNew)
						{
							DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, changeTemplate.Assignee.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_ASSIGNEE");
						sqlValuesStatement.Append("@AssigneeIdentifier,");
					}

					// AssigneeGroup and LoadBalancedRouteGroup both point at the same groups
					// table, but through separate foreign keys: ID_ASSIGNEE_GROUP and
					// ID_LOAD_BALANCED_ROUTE_GROUP.
					if (changeTemplate.LoadSpan.AssigneeGroup.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.AssigneeGroup == null || changeTemplate.AssigneeGroup.IsNew)
						{
							DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, changeTemplate.AssigneeGroup.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_ASSIGNEE_GROUP");
						sqlValuesStatement.Append("@AssigneeGroupIdentifier,");
					}

					if (changeTemplate.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.ServiceLevelAgreement == null || changeTemplate.ServiceLevelAgreement.IsNew)
						{
							DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, changeTemplate.ServiceLevelAgreement.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_SLA");
						sqlValuesStatement.Append("@ServiceLevelAgreementIdentifier,");
					}

					if (changeTemplate.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.Category == null || changeTemplate.Category.IsNew)
						{
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, changeTemplate.Category.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_CATEGORY");
						sqlValuesStatement.Append("@CategoryIdentifier,");
					}

					if (changeTemplate.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.LoadBalancedRouteGroup == null || changeTemplate.LoadBalancedRouteGroup.IsNew)
						{
							DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, changeTemplate.LoadBalancedRouteGroup.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_LOAD_BALANCED_ROUTE_GROUP");
						sqlValuesStatement.Append("@LoadBalancedRouteGroupIdentifier,");
					}

					if (changeTemplate.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Dirty)
					{
						if (changeTemplate.LoadBalancedRouteLocation == null || changeTemplate.LoadBalancedRouteLocation.IsNew)
						{
							DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, DBNull.Value);
						}
						else
						{
							DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, changeTemplate.LoadBalancedRouteLocation.Identifier);
						}

						sqlInsertStatement.AppendFormat("[{0}],", "ID_LOAD_BALANCED_ROUTE_LOCATION");
						sqlValuesStatement.Append("@LoadBalancedRouteLocationIdentifier,");
					}

					// Drops the trailing comma from the column list. For example, "INSERT INTO
					// CHANGE_TEMPLATES ([NAME],[REASON]," becomes "INSERT INTO CHANGE_TEMPLATES
					// ([NAME],[REASON]".
					sqlInsertStatement.Remove(sqlInsertStatement.Length - 1, 1);

					// Drops the VALUES list's trailing comma the same way, then closes it. With
					// Name and Reason dirty it reads " VALUES (@Name,@Reason)".
					sqlValuesStatement.Remove(sqlValuesStatement.Length - 1, 1);
					sqlValuesStatement.Append(")");

					// Closes the column list and then appends the VALUES clause. With Name and
					// Reason dirty the text is "INSERT INTO CHANGE_TEMPLATES ([NAME],[REASON])
					// VALUES (@Name,@Reason)".
					sqlInsertStatement.Append(")");
					sqlInsertStatement.Append(sqlValuesStatement.ToString());
				}
				else
				{
					sqlInsertStatement.Append(" DEFAULT VALUES");
				}

				// Declares @identifier as a 4-byte Int32 output parameter. The appended SET
				// statement fills it in the same batch. SCOPE_IDENTITY() is limited to the current
				// scope, so it returns the key generated by this INSERT.
				DataAccessService.AddParameter("@identifier", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
				sqlInsertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");
				DataAccessService.Execute(CommandType.Text, sqlInsertStatement.ToString());
				// Copies the output value into the local. SetIdentifier uses it only after the
				// finally block has cleared the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifierOutputValue);
			}
			catch (SqlException sqlException)
			{
				// Error 1205 is the error SQL Server raises when it picks a session as a deadlock
				// victim, and only that number is retried. Parameters are cleared first because
				// the nested call adds every parameter again, including the @identifier output.
				// The nested call passes false, so a second failure is rethrown. The return skips
				// SetIdentifier here, since the nested call has already set the key.
				if (reTryOnSqlException  && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Insert(changeTemplate, false);
					return;
				}
				else
				{
					// Any other SqlException, or a second 1205, propagates unchanged. The finally
					// block still clears the parameters first.
					throw;
				}
			}
			finally
			{
				// Runs on success, on rethrow and after a retry, so DataAccessService always
				// starts the next command with no leftover parameters.
				DataAccessService.ClearParameters();
			}
			// Assigns the database-generated key. From here on the entity refers to the stored
			// row.
			changeTemplate.SetIdentifier(identifierOutputValue);
		}
		#endregion

		#region IUPDATE
		/// <summary>
		/// Public entry point with one retry allowed, matching Insert.
		/// </summary>
		internal virtual void Update(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate)
		{
			Update(changeTemplate, true);
		}
		
		private void Update(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplate, "changeTemplate");
			ValidateLoadSpan(changeTemplate.LoadSpan, "changeTemplate.LoadSpan");
			// When the span reports no base changes, the method returns before building SQL or
			// touching parameters, so the database is not contacted.
			if(!changeTemplate.LoadSpan.IsBaseDirty)
			{
				return;
			}

			StringBuilder sqlUpdateStatement = new StringBuilder("UPDATE CHANGE_TEMPLATES SET ");
			
			try
			{
				if (changeTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
				{
					// The string value goes to AddParameter unchanged. Any conversion of null for
					// Name, Reason, Description, Results, Header or Footer on this path is left to
					// DataAccessService.
					DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, changeTemplate.Name);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "NAME", " = @Name,");
				}

				if (changeTemplate.LoadSpan.Reason.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Reason", DataDefinitionsBase.ReasonColumn, changeTemplate.Reason);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "REASON", " = @Reason,");
				}

				if (changeTemplate.LoadSpan.Description.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, changeTemplate.Description);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "DESCRIPTION", " = @Description,");
				}

				if (changeTemplate.LoadSpan.Results.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Results", DataDefinitionsBase.ResultsColumn, changeTemplate.Results);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "RESULTS", " = @Results,");
				}

				if (changeTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, changeTemplate.AvailableToCustomers);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "AVAILABLE_TO_CUSTOMERS", " = @AvailableToCustomers,");
				}

				if (changeTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, changeTemplate.AvailableToReps);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "AVAILABLE_TO_REPS", " = @AvailableToReps,");
				}

				if (changeTemplate.LoadSpan.DisplayCallScript.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DisplayCallScript", DataDefinitionsBase.DisplayCallScriptColumn, changeTemplate.DisplayCallScript);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "DISPLAY_CALL_SCRIPT", " = @DisplayCallScript,");
				}

				if (changeTemplate.LoadSpan.DefaultScheduledImplementationInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultScheduledImplementationInterval", DataDefinitionsBase.DefaultScheduledImplementationIntervalColumn, changeTemplate.DefaultScheduledImplementationInterval);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "SCHEDULE_IMP_DAYS", " = @DefaultScheduledImplementationInterval,");
				}

				if (changeTemplate.LoadSpan.DefaultReviewInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultReviewInterval", DataDefinitionsBase.DefaultReviewIntervalColumn, changeTemplate.DefaultReviewInterval);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "REVIEW_DAYS", " = @DefaultReviewInterval,");
				}

				if (changeTemplate.LoadSpan.DefaultDueInterval.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultDueInterval", DataDefinitionsBase.DefaultDueIntervalColumn, changeTemplate.DefaultDueInterval);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "DUE_DAYS", " = @DefaultDueInterval,");
				}

				if (changeTemplate.LoadSpan.IsWorkflowTemplate.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@IsWorkflowTemplate", DataDefinitionsBase.IsWorkflowTemplateColumn, changeTemplate.IsWorkflowTemplate);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "IS_WORKFLOW_TEMPLATE", " = @IsWorkflowTemplate,");
				}

				// Same NULL mapping for Guid.Empty as in Insert, so an empty GUID written here
				// also reads back as Guid.Empty.
				if (changeTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.Guid == Guid.Empty)
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, changeTemplate.Guid);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "GUID", " = @Guid,");
				}

				if (changeTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, changeTemplate.Header);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "HEADER", " = @Header,");
				}

				if (changeTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, changeTemplate.Footer);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "FOOTER", " = @Footer,");
				}

				if (changeTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, changeTemplate.AppendText);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "APPEND_TEXT", " = @AppendText,");
				}

				if (changeTemplate.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)changeTemplate.RouteMethod);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "LOAD_BALANCED_ROUTE_METHOD", " = @RouteMethod,");
				}

				if (changeTemplate.LoadSpan.DefaultAssigneeOption.State == LoadSpanState.Dirty)
				{
					DataAccessService.AddParameter("@DefaultAssigneeOption", DataDefinitionsBase.DefaultAssigneeOptionColumn, (int)changeTemplate.DefaultAssigneeOption);
					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ASSIGNEE_OPTION", " = @DefaultAssigneeOption,");
				}

				if (changeTemplate.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
				{
					// A related entity that IsNew has no stored identifier, so the foreign key is
					// set to NULL. Otherwise the row points at the related entity's Identifier.
					// Every relation below repeats this rule.
					if (changeTemplate.DefaultMapping.IsNew)
					{
						DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, changeTemplate.DefaultMapping.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_DEFAULT_MAPPING", " = @DefaultMappingIdentifier,");
				}

				if (changeTemplate.LoadSpan.DefaultStatus.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.DefaultStatus.IsNew)
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultStatusIdentifier", DataDefinitionsBase.DefaultStatusIdentifierColumn, changeTemplate.DefaultStatus.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_STATUS", " = @DefaultStatusIdentifier,");
				}

				if (changeTemplate.LoadSpan.DefaultChangeType.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.DefaultChangeType.IsNew)
					{
						DataAccessService.AddParameter("@DefaultChangeTypeIdentifier", DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@DefaultChangeTypeIdentifier", DataDefinitionsBase.DefaultChangeTypeIdentifierColumn, changeTemplate.DefaultChangeType.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_CHANGE_TYPE", " = @DefaultChangeTypeIdentifier,");
				}

				if (changeTemplate.LoadSpan.Assignee.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.Assignee.IsNew)
					{
						DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, changeTemplate.Assignee.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_ASSIGNEE", " = @AssigneeIdentifier,");
				}

				if (changeTemplate.LoadSpan.AssigneeGroup.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.AssigneeGroup.IsNew)
					{
						DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, changeTemplate.AssigneeGroup.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_ASSIGNEE_GROUP", " = @AssigneeGroupIdentifier,");
				}

				if (changeTemplate.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.ServiceLevelAgreement.IsNew)
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, changeTemplate.ServiceLevelAgreement.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_SLA", " = @ServiceLevelAgreementIdentifier,");
				}

				if (changeTemplate.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.Category.IsNew)
					{
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, changeTemplate.Category.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_CATEGORY", " = @CategoryIdentifier,");
				}

				if (changeTemplate.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.LoadBalancedRouteGroup.IsNew)
					{
						DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, changeTemplate.LoadBalancedRouteGroup.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_LOAD_BALANCED_ROUTE_GROUP", " = @LoadBalancedRouteGroupIdentifier,");
				}

				if (changeTemplate.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Dirty)
				{
					if (changeTemplate.LoadBalancedRouteLocation.IsNew)
					{
						DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, DBNull.Value);
					}
					else
					{
						DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, changeTemplate.LoadBalancedRouteLocation.Identifier);
					}

					sqlUpdateStatement.AppendFormat("[{0}]{1}", "ID_LOAD_BALANCED_ROUTE_LOCATION", " = @LoadBalancedRouteLocationIdentifier,");
				}

				// Removes the comma after the last assignment. For example "UPDATE
				// CHANGE_TEMPLATES SET [NAME] = @Name,[REASON] = @Reason," loses its final
				// character before the WHERE clause is appended.
				sqlUpdateStatement.Remove(sqlUpdateStatement.Length - 1, 1);
			
				// The row filter uses the unqualified ID column. Its value is the @identifier
				// parameter added on the next line, and the parameter must be present before
				// Execute runs.
				sqlUpdateStatement.Append(" WHERE ID = @identifier");
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplate.Identifier);
				DataAccessService.Execute(CommandType.Text, sqlUpdateStatement.ToString());
			}
			catch (SqlException sqlException)
			{
				// Same single retry on error 1205 as Insert, with parameters cleared so the nested
				// call can add them again. Nothing follows the try block, so no return is needed
				// after the retry.
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					DataAccessService.ClearParameters();
					Update(changeTemplate, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Clears the parameters on every path, including after the nested retry has
				// already cleared its own.
				DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region ILOADING

		protected Fenvolia.cSupport.Entities.ChangeTemplate Load(Fenvolia.cSupport.Entities.Generated.ChangeTemplateBase changeTemplate)
		{
			ValidateEntity(changeTemplate, "changeTemplate");
			
			EntityQuery query = new EntityQuery();
			// The condition is qualified with the table name because the select may join related
			// tables that also have an ID column.
			query.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplate.Identifier);
				return Load(changeTemplate, query);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Public form of the entity-filling load, with one retry allowed.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeTemplate Load(Fenvolia.cSupport.Entities.Generated.ChangeTemplateBase changeTemplate, EntityQuery entityQuery)
		{
			return Load(changeTemplate, entityQuery, true);
		}
		
		/// <summary>
		/// Fills the given entity from the first row returned. Any further rows are ignored. The
		/// entity must actually be a ChangeTemplate, since it is cast before LoadFromReader
		/// receives it.
		/// </summary>
		private Fenvolia.cSupport.Entities.ChangeTemplate Load(Fenvolia.cSupport.Entities.Generated.ChangeTemplateBase changeTemplate, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(changeTemplate, "changeTemplate");

			IDataReader reader = null;
			try
			{
				// The reader's columns come from the entity's own load span, so only requested,
				// non-dirty properties are fetched.
				reader = GetReader(changeTemplate.LoadSpan, entityQuery);

				if(reader != null && reader.Read())
				{
					return LoadFromReader((Fenvolia.cSupport.Entities.ChangeTemplate)changeTemplate, reader);
				}

				// An empty result throws EntryNotFoundException carrying the identifier in
				// AdditionalInformation. It is not a SqlException, so it passes the catch below,
				// and the finally block still closes the reader.
				throw new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.") { AdditionalInformation = { {"Identifier", changeTemplate.Identifier.ToString()} } };
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The first reader is closed before the retry, so it is not held open while
					// the second query runs. The finally block closes it again on the way out.
					if (reader != null)
					{
						reader.Close();
					}

					return Load(changeTemplate, entityQuery, false);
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
		/// Public form of the span-based single load. It returns the first matching row as a new
		/// entity, or null when the query matches nothing.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeTemplate Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return Load(loadSpan, entityQuery, true);
		}
		
		/// <summary>
		/// Unlike the entity overload, this one creates the entity from the row itself and returns
		/// null instead of throwing when no row matches. It suits queries whose match may not
		/// exist.
		/// </summary>
		private Fenvolia.cSupport.Entities.ChangeTemplate Load(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if(reader != null && reader.Read())
				{
					// ID is always the first selected column (see GetColumnsToSelect). A NULL
					// value would give 0 here, and the new entity is built with that identifier
					// and the requested span.
					int loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
					return LoadFromReader(new Fenvolia.cSupport.Entities.ChangeTemplate(loadedIdentifier, loadSpan), reader);
				}
				else
				{
					return null;
				}
			}
			catch(SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// The retry runs the same query with retries off, so this method issues at
					// most two selects.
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

		#region IGETCOLLECTION
		/// <summary>
		/// Takes the command timeout from entityQuery.SqlTimeout. When there is no query it uses
		/// 30, which is also GetReader's fixed default.
		/// </summary>
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeTemplateCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection(loadSpan, entityQuery, 30);
		}
		
		protected virtual Fenvolia.cSupport.Entities.Collections.ChangeTemplateCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Reads every row into a new ChangeTemplateCollection. A query with no matches returns an
		/// empty collection, never null. This differs from the single-row loads, which return null
		/// or throw.
		/// </summary>
		private Fenvolia.cSupport.Entities.Collections.ChangeTemplateCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			Fenvolia.cSupport.Entities.Collections.ChangeTemplateCollection collection = new Fenvolia.cSupport.Entities.Collections.ChangeTemplateCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read happens in this test, so the do/while loop processes the current
				// row before it advances. A result of N rows yields exactly N entities.
				if(reader != null && reader.Read())
				{
					// The flag is set only for the bulk add and reset once the loop has finished.
					collection.IsLoading = true;
					Fenvolia.cSupport.Entities.ChangeTemplate entity = null;
		
					do
					{
						int loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
						// Each row gets a new entity constructed with its own ID and with the
						// loadSpan argument given to this method.
						entity = new Fenvolia.cSupport.Entities.ChangeTemplate(loadedIdentifier, loadSpan);
		
						collection.Add(LoadFromReader(entity, reader));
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
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}

					// The retry builds a new collection from scratch, so any entities added before
					// the deadlock are discarded along with the first collection.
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
		
		/// <summary>
		/// Counts the rows matching a query, using the query's SqlTimeout or 30 when the query is
		/// null, as LoadCollection does.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}

			return GetCollectionCount(entityQuery, 30);
		}
		
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}
		
		/// <summary>
		/// Issues "SELECT COUNT(CHANGE_TEMPLATES.ID) FROM CHANGE_TEMPLATES" plus the query's joins
		/// and WHERE clause, with no ORDER BY or paging, so the count covers every match. This
		/// method adds and clears no parameters, so any parameters the resolved WHERE clause names
		/// must already be on DataAccessService.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sqlCountStatement = new StringBuilder();
			sqlCountStatement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if(entityQuery != null)
			{
				// Joins come before the WHERE clause so that conditions on related properties,
				// such as "Category.Name", can refer to the joined table aliases.
				sqlCountStatement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlCountStatement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int, so unboxing the scalar result with an int cast matches the
				// value the server sends back.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, sqlCountStatement.ToString(), commandTimeout);
			}
			catch (SqlException sqlException)
			{
				if (reTryOnSqlException && sqlException.Number == 1205)
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);

					// Retries once with the same statement text. There are no parameters of its
					// own to clear first.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Uses a fixed timeout of 30. The collection path passes entityQuery.SqlTimeout through
		/// the three-argument overload instead.
		/// </summary>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Executes the generated select and returns the open reader. The caller owns it and must
		/// close it, and each caller in this class does so in a finally block.
		/// </summary>
		protected IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			string sqlQuery = GetSelectStatement(loadSpan, entityQuery);
			DataAccessService.Execute(CommandType.Text, sqlQuery, out reader, commandTimeout);
			return reader;
		}
		
		/// <summary>
		/// Copies selected columns from the current reader row into the entity and returns that
		/// same instance. When the span's LoadProperties is false, nothing is read and the entity
		/// keeps only what its constructor set.
		/// </summary>
		protected Fenvolia.cSupport.Entities.ChangeTemplate LoadFromReader(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate, IDataReader reader)
		{
			ValidateEntity(changeTemplate, "changeTemplate");

			if(changeTemplate.LoadSpan.LoadProperties)
			{
				// The property assignments below are bracketed by SetLoadingStatus(true) and, at
				// the end, SetLoadingStatus(false).
				changeTemplate.SetLoadingStatus(true);

				// A property is read only if the span asks for it and it is not dirty. This is the
				// same test GetColumnsToSelect uses, so every column read here is in the result,
				// and unsaved edits are never overwritten by stored values.
				if (changeTemplate.LoadSpan.Name.Load && changeTemplate.LoadSpan.Name.State != LoadSpanState.Dirty)
				{
					// NULL columns fall back to type defaults: string.Empty for text, false for
					// flags, 0 for intervals, Guid.Empty for the GUID and -1 for the two enums.
					changeTemplate.Name = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, string.Empty);
				}
				if (changeTemplate.LoadSpan.Reason.Load && changeTemplate.LoadSpan.Reason.State != LoadSpanState.Dirty)
				{
					changeTemplate.Reason = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Reason, string.Empty);
				}
				if (changeTemplate.LoadSpan.Description.Load && changeTemplate.LoadSpan.Description.State != LoadSpanState.Dirty)
				{
					changeTemplate.Description = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Description, string.Empty);
				}
				if (changeTemplate.LoadSpan.Results.Load && changeTemplate.LoadSpan.Results.State != LoadSpanState.Dirty)
				{
					changeTemplate.Results = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Results, string.Empty);
				}
				if (changeTemplate.LoadSpan.AvailableToCustomers.Load && changeTemplate.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
				{
					changeTemplate.AvailableToCustomers = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToCustomers, false);
				}
				if (changeTemplate.LoadSpan.AvailableToReps.Load && changeTemplate.LoadSpan.AvailableToReps.State != LoadSpanState.Dirty)
				{
					changeTemplate.AvailableToReps = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToReps, false);
				}
				if (changeTemplate.LoadSpan.DisplayCallScript.Load && changeTemplate.LoadSpan.DisplayCallScript.State != LoadSpanState.Dirty)
				{
					changeTemplate.DisplayCallScript = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DisplayCallScript, false);
				}
				if (changeTemplate.LoadSpan.DefaultScheduledImplementationInterval.Load && changeTemplate.LoadSpan.DefaultScheduledImplementationInterval.State != LoadSpanState.Dirty)
				{
					changeTemplate.DefaultScheduledImplementationInterval = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultScheduledImplementationInterval, 0);
				}
				if (changeTemplate.LoadSpan.DefaultReviewInterval.Load && changeTemplate.LoadSpan.DefaultReviewInterval.State != LoadSpanState.Dirty)
				{
					changeTemplate.DefaultReviewInterval = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultReviewInterval, 0);
				}
				if (changeTemplate.LoadSpan.DefaultDueInterval.Load && changeTemplate.LoadSpan.DefaultDueInterval.State != LoadSpanState.Dirty)
				{
					changeTemplate.DefaultDueInterval = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultDueInterval, 0);
				}
				if (changeTemplate.LoadSpan.IsWorkflowTemplate.Load && changeTemplate.LoadSpan.IsWorkflowTemplate.State != LoadSpanState.Dirty)
				{
					changeTemplate.IsWorkflowTemplate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsWorkflowTemplate, false);
				}
				if (changeTemplate.LoadSpan.Guid.Load && changeTemplate.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					changeTemplate.Guid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}
				if (changeTemplate.LoadSpan.Header.Load && changeTemplate.LoadSpan.Header.State != LoadSpanState.Dirty)
				{
					changeTemplate.Header = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Header, string.Empty);
				}
				if (changeTemplate.LoadSpan.Footer.Load && changeTemplate.LoadSpan.Footer.State != LoadSpanState.Dirty)
				{
					changeTemplate.Footer = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Footer, string.Empty);
				}
				if (changeTemplate.LoadSpan.AppendText.Load && changeTemplate.LoadSpan.AppendText.State != LoadSpanState.Dirty)
				{
					changeTemplate.AppendText = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AppendText, false);
				}
				if (changeTemplate.LoadSpan.RouteMethod.Load && changeTemplate.LoadSpan.RouteMethod.State != LoadSpanState.Dirty)
				{
					// The stored integer is cast straight to IncidentRouteMethod. A NULL column
					// becomes -1 cast to the enum, whether or not that value is a named member.
					changeTemplate.RouteMethod = (Fenvolia.cSupport.Entities.IncidentRouteMethod)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteMethod, -1);
				}
				if (changeTemplate.LoadSpan.DefaultAssigneeOption.Load && changeTemplate.LoadSpan.DefaultAssigneeOption.State != LoadSpanState.Dirty)
				{
					changeTemplate.DefaultAssigneeOption = (Fenvolia.cSupport.Entities.DefaultAssignee)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultAssigneeOption, -1);
				}

				// A single local is reused for each relation's foreign key value below.
				int loadedIdentifier;
				if (changeTemplate.LoadSpan.DefaultMapping.Load && changeTemplate.LoadSpan.DefaultMapping.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultMappingIdentifier, 0);

					// A positive key different from the current related entity's Identifier
					// replaces it with a new UrgencyImpactMapping built from that key. An equal
					// key keeps the existing object and whatever it already holds. A NULL or 0 key
					// gives a new parameterless instance. For example, with a row value of 7, a
					// current Identifier of 7 keeps the object, while a current Identifier of 3
					// replaces it with UrgencyImpactMapping(7).
					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.DefaultMapping.Identifier)
						{
							changeTemplate.DefaultMapping = new Fenvolia.cSupport.Entities.UrgencyImpactMapping(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.DefaultMapping = new Fenvolia.cSupport.Entities.UrgencyImpactMapping();
					}
				}

				if (changeTemplate.LoadSpan.DefaultStatus.Load && changeTemplate.LoadSpan.DefaultStatus.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultStatusIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.DefaultStatus.Identifier)
						{
							// Only the key is known at this point. The replacement ChangeStatus is
							// constructed from the identifier alone, and no CHANGE_STATUSES
							// columns are read from this reader.
							changeTemplate.DefaultStatus = new Fenvolia.cSupport.Entities.ChangeStatus(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.DefaultStatus = new Fenvolia.cSupport.Entities.ChangeStatus();
					}
				}

				if (changeTemplate.LoadSpan.DefaultChangeType.Load && changeTemplate.LoadSpan.DefaultChangeType.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultChangeTypeIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.DefaultChangeType.Identifier)
						{
							changeTemplate.DefaultChangeType = new Fenvolia.cSupport.Entities.CustomChangeType(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.DefaultChangeType = new Fenvolia.cSupport.Entities.CustomChangeType();
					}
				}

				if (changeTemplate.LoadSpan.Assignee.Load && changeTemplate.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.Assignee.Identifier)
						{
							changeTemplate.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}

				if (changeTemplate.LoadSpan.AssigneeGroup.Load && changeTemplate.LoadSpan.AssigneeGroup.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeGroupIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.AssigneeGroup.Identifier)
						{
							// The two group relations are filled separately, each from its own
							// foreign key column, so AssigneeGroup and LoadBalancedRouteGroup can
							// point at different groups.
							changeTemplate.AssigneeGroup = new Fenvolia.cSupport.Entities.Group(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.AssigneeGroup = new Fenvolia.cSupport.Entities.Group();
					}
				}

				if (changeTemplate.LoadSpan.ServiceLevelAgreement.Load && changeTemplate.LoadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceLevelAgreementIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.ServiceLevelAgreement.Identifier)
						{
							changeTemplate.ServiceLevelAgreement = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.ServiceLevelAgreement = new Fenvolia.cSupport.Entities.ServiceLevelAgreement();
					}
				}

				if (changeTemplate.LoadSpan.Category.Load && changeTemplate.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.Category.Identifier)
						{
							changeTemplate.Category = new Fenvolia.cSupport.Entities.Category(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.Category = new Fenvolia.cSupport.Entities.Category();
					}
				}

				if (changeTemplate.LoadSpan.LoadBalancedRouteGroup.Load && changeTemplate.LoadSpan.LoadBalancedRouteGroup.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LoadBalancedRouteGroupIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.LoadBalancedRouteGroup.Identifier)
						{
							changeTemplate.LoadBalancedRouteGroup = new Fenvolia.cSupport.Entities.Group(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.LoadBalancedRouteGroup = new Fenvolia.cSupport.Entities.Group();
					}
				}

				if (changeTemplate.LoadSpan.LoadBalancedRouteLocation.Load && changeTemplate.LoadSpan.LoadBalancedRouteLocation.State != LoadSpanState.Dirty)
				{
					loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LoadBalancedRouteLocationIdentifier, 0);

					if (loadedIdentifier > 0)
					{
						if (loadedIdentifier != changeTemplate.LoadBalancedRouteLocation.Identifier)
						{
							changeTemplate.LoadBalancedRouteLocation = new Fenvolia.cSupport.Entities.Location(loadedIdentifier);
						}
					}
					else
					{
						changeTemplate.LoadBalancedRouteLocation = new Fenvolia.cSupport.Entities.Location();
					}
				}

				changeTemplate.SetLoadingStatus(false);
			}
			// Returns the same instance that was passed in, which lets the callers build an entity
			// and return it in one expression.
			return changeTemplate;
		}
		
		/// <summary>
		/// Produces the full select text. Unpaged, it is "SELECT cols FROM CHANGE_TEMPLATES
		/// &lt;joins&gt;&lt;where&gt; ORDER BY &lt;sort&gt;". Paged, that query gains a ROW_NUMBER
		/// column and is wrapped in an outer select that keeps one window of rows.
		/// </summary>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan, EntityQuery entityQuery)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder sqlQuery = new StringBuilder("SELECT ");

			// The column list is computed once because paging uses it twice: inside the inner
			// select and again in the outer wrapper.
			string columnsToSelect = GetColumnsToSelect(loadSpan);
			sqlQuery.Append(columnsToSelect);

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				sqlQuery.Append(", ROW_NUMBER() OVER(ORDER BY ");
				//The row_number function requires and order by clause. If the entityQuery did not specify a sort, we will defalut order the function by the Identifier column so the row numbers will be populated.
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					// Sorting by CHANGE_TEMPLATES.ID gives ROW_NUMBER a stable order, so
					// consecutive pages neither overlap nor skip rows.
					sqlQuery.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// Property names in the sort expression are turned into column references by
					// ResolvePropertyName. For example "Name DESC" becomes "CHANGE_TEMPLATES.NAME
					// DESC".
					sqlQuery.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				sqlQuery.Append(") as RowNum");
			}
			// The trailing space separates the table name from the join text appended next.
			sqlQuery.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			
			if (entityQuery != null)
			{
				sqlQuery.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sqlQuery.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// When paging, the sort is applied through ROW_NUMBER and the outer ORDER BY RowNum,
			// so the inner query gets no ORDER BY of its own.
			if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				sqlQuery.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Wraps the numbered query in a derived table aliased CHANGE_TEMPLATES, so the
				// outer column list, which is qualified with that table name, still resolves. With
				// StartRowIndex 20 and MaximumRows 10 the filter becomes "RowNum BETWEEN 21 AND
				// 30", the 21st to the 30th rows in sort order.
				sqlQuery.Insert(0, string.Format("SELECT {0} FROM (", columnsToSelect));
				sqlQuery.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, entityQuery.StartRowIndex + 1, entityQuery.StartRowIndex + entityQuery.MaximumRows);
			}
			return sqlQuery.ToString();
		}
		
		/// <summary>
		/// Starts with CHANGE_TEMPLATES.ID because every reader path builds its entities from that
		/// column. Then it appends ", CHANGE_TEMPLATES.[COL]" for each property the span requests
		/// and has not dirtied. A span that requests nothing selects ID alone.
		/// </summary>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan)
		{
			StringBuilder columnsToSelect = new StringBuilder();

			columnsToSelect.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			
			// This test must stay identical to the matching test in LoadFromReader. Otherwise a
			// property would be read from a column that was never selected, or a selected column
			// would be ignored.
			if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
			}
			if (loadSpan.Reason.Load && loadSpan.Reason.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Reason);
			}
			if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			}
			if (loadSpan.Results.Load && loadSpan.Results.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Results);
			}
			if (loadSpan.AvailableToCustomers.Load && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);
			}
			if (loadSpan.AvailableToReps.Load && loadSpan.AvailableToReps.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToReps);
			}
			if (loadSpan.DisplayCallScript.Load && loadSpan.DisplayCallScript.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DisplayCallScript);
			}
			if (loadSpan.DefaultScheduledImplementationInterval.Load && loadSpan.DefaultScheduledImplementationInterval.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultScheduledImplementationInterval);
			}
			if (loadSpan.DefaultReviewInterval.Load && loadSpan.DefaultReviewInterval.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultReviewInterval);
			}
			if (loadSpan.DefaultDueInterval.Load && loadSpan.DefaultDueInterval.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultDueInterval);
			}
			if (loadSpan.IsWorkflowTemplate.Load && loadSpan.IsWorkflowTemplate.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsWorkflowTemplate);
			}
			if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			if (loadSpan.Header.Load && loadSpan.Header.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Header);
			}
			if (loadSpan.Footer.Load && loadSpan.Footer.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Footer);
			}
			if (loadSpan.AppendText.Load && loadSpan.AppendText.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AppendText);
			}
			if (loadSpan.RouteMethod.Load && loadSpan.RouteMethod.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteMethod);
			}
			if (loadSpan.DefaultAssigneeOption.Load && loadSpan.DefaultAssigneeOption.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultAssigneeOption);
			}
			// Relations select only their foreign key column. LoadFromReader turns that key into
			// an entity built from the identifier alone.
			if (loadSpan.DefaultMapping.Load && loadSpan.DefaultMapping.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultMappingIdentifier);
			}
			if (loadSpan.DefaultStatus.Load && loadSpan.DefaultStatus.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultStatusIdentifier);
			}
			if (loadSpan.DefaultChangeType.Load && loadSpan.DefaultChangeType.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultChangeTypeIdentifier);
			}
			if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
			}
			if (loadSpan.AssigneeGroup.Load && loadSpan.AssigneeGroup.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeGroupIdentifier);
			}
			if (loadSpan.ServiceLevelAgreement.Load && loadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceLevelAgreementIdentifier);
			}
			if (loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
			}
			if (loadSpan.LoadBalancedRouteGroup.Load && loadSpan.LoadBalancedRouteGroup.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LoadBalancedRouteGroupIdentifier);
			}
			if (loadSpan.LoadBalancedRouteLocation.Load && loadSpan.LoadBalancedRouteLocation.State != LoadSpanState.Dirty)
			{
				columnsToSelect.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LoadBalancedRouteLocationIdentifier);
			}

			return columnsToSelect.ToString();
		}

		#endregion
		
		#region IDUPLICATEENTITY

		/// <summary>
		/// Looks for another template whose name matches this one's, ignoring case. It returns the
		/// first such row loaded with the given span, or null when no other row has that name.
		/// </summary>
		internal virtual Fenvolia.cSupport.Entities.ChangeTemplate GetDuplicateEntity(Fenvolia.cSupport.Entities.ChangeTemplate changeTemplate, Fenvolia.cSupport.Entities.LoadSpans.ChangeTemplateLoadSpan loadSpan)
		{
			ValidateEntity(changeTemplate, "changeTemplate", false);
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;

			// The finished condition reads "ID != @identifier  AND LOWER([NAME]) = LOWER(@Name)".
			// The first part keeps a stored template from matching its own row.
			StringBuilder customWhereCondition = new StringBuilder();
			customWhereCondition.Append(DataDefinitionsBase.Identifier);
			customWhereCondition.Append(" != @identifier ");

			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, changeTemplate.Identifier);

				// Name goes in as it is, and LOWER on both sides performs the case-insensitive
				// comparison in the database. For example "Patch" and "PATCH" match.
				DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, changeTemplate.Name);

				customWhereCondition.Append(" AND LOWER(");
				customWhereCondition.AppendFormat("[{0}]", DataDefinitionsBase.Name);
				customWhereCondition.Append(") = LOWER(@Name)");
				
				EntityQuery query = new EntityQuery();
				query.CustomWhereCondition = customWhereCondition.ToString();

				// The query carries only the custom condition, so the select has no joins, sort or
				// paging, and the 30 timeout applies.
				reader = GetReader(loadSpan, query);
				// Only the first matching row is read, even if several other templates share the
				// name.
				if(reader != null && reader.Read())
				{
					int loadedIdentifier = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0);
					Fenvolia.cSupport.Entities.ChangeTemplate foundChangeTemplate = new Fenvolia.cSupport.Entities.ChangeTemplate(loadedIdentifier, loadSpan);
					return LoadFromReader(foundChangeTemplate, reader);
				}
			}
			finally
			{
				// Clears the parameters and closes the reader on every path. No deadlock retry
				// surrounds this query, so a SqlException propagates after this cleanup.
				DataAccessService.ClearParameters();
				if(reader != null)
				{
					reader.Close();
				}
			}
			return null;
		}

		#endregion

		#region DataDefinitionsBase
		
		/// <summary>
		/// Holds the table name, the column names keyed by property, and the ColumnInfo descriptors
		/// passed with each parameter. It also holds two helpers that turn property paths from an
		/// EntityQuery into column references and joins, delegating to other providers' definitions
		/// for related entities.
		/// </summary>
		internal class DataDefinitionsBase
		{
			/// <summary>
			/// Serves as the FROM table, as the default alias in both helpers and as the alias of
			/// the paging derived table.
			/// </summary>
			public const string Table = "CHANGE_TEMPLATES";
			public const string Identifier = "ID";
			public const string Name = "NAME";
			public const string Reason = "REASON";
			public const string Description = "DESCRIPTION";
			public const string Results = "RESULTS";
			public const string AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
			public const string AvailableToReps = "AVAILABLE_TO_REPS";
			public const string DisplayCallScript = "DISPLAY_CALL_SCRIPT";
			public const string DefaultScheduledImplementationInterval = "SCHEDULE_IMP_DAYS";
			public const string DefaultReviewInterval = "REVIEW_DAYS";
			public const string DefaultDueInterval = "DUE_DAYS";
			public const string IsWorkflowTemplate = "IS_WORKFLOW_TEMPLATE";
			public const string Guid = "GUID";
			public const string Header = "HEADER";
			public const string Footer = "FOOTER";
			public const string AppendText = "APPEND_TEXT";
			public const string RouteMethod = "LOAD_BALANCED_ROUTE_METHOD";
			public const string DefaultAssigneeOption = "ASSIGNEE_OPTION";
			public const string DefaultMappingIdentifier = "ID_DEFAULT_MAPPING";
			public const string DefaultStatusIdentifier = "ID_STATUS";
			public const string DefaultChangeTypeIdentifier = "ID_CHANGE_TYPE";
			public const string AssigneeIdentifier = "ID_ASSIGNEE";
			public const string AssigneeGroupIdentifier = "ID_ASSIGNEE_GROUP";
			public const string ServiceLevelAgreementIdentifier = "ID_SLA";
			public const string CategoryIdentifier = "ID_CATEGORY";
			public const string LoadBalancedRouteGroupIdentifier = "ID_LOAD_BALANCED_ROUTE_GROUP";
			public const string LoadBalancedRouteLocationIdentifier = "ID_LOAD_BALANCED_ROUTE_LOCATION";
			/// <summary>
			/// Each descriptor pairs a column with its parameter type. Where a third argument is
			/// given it is the size, for example 50 for NAME, 100 for REASON and 4 for the integer
			/// intervals. DESCRIPTION, RESULTS, HEADER, FOOTER and the identifier columns carry
			/// none.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo NameColumn = new Fenvolia.Data.Access.ColumnInfo(Name, Fenvolia.Data.Access.ParameterType.StringVariable, 50);
			public static readonly Fenvolia.Data.Access.ColumnInfo ReasonColumn = new Fenvolia.Data.Access.ColumnInfo(Reason, Fenvolia.Data.Access.ParameterType.StringVariable, 100);
			public static readonly Fenvolia.Data.Access.ColumnInfo DescriptionColumn = new Fenvolia.Data.Access.ColumnInfo(Description, Fenvolia.Data.Access.ParameterType.String);
			public static readonly Fenvolia.Data.Access.ColumnInfo ResultsColumn = new Fenvolia.Data.Access.ColumnInfo(Results, Fenvolia.Data.Access.ParameterType.String);
			public static readonly Fenvolia.Data.Access.ColumnInfo AvailableToCustomersColumn = new Fenvolia.Data.Access.ColumnInfo(AvailableToCustomers, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AvailableToRepsColumn = new Fenvolia.Data.Access.ColumnInfo(AvailableToReps, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo DisplayCallScriptColumn = new Fenvolia.Data.Access.ColumnInfo(DisplayCallScript, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultScheduledImplementationIntervalColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultScheduledImplementationInterval, Fenvolia.Data.Access.ParameterType.Int32, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultReviewIntervalColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultReviewInterval, Fenvolia.Data.Access.ParameterType.Int32, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultDueIntervalColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultDueInterval, Fenvolia.Data.Access.ParameterType.Int32, 4);
			public static readonly Fenvolia.Data.Access.ColumnInfo IsWorkflowTemplateColumn = new Fenvolia.Data.Access.ColumnInfo(IsWorkflowTemplate, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo GuidColumn = new Fenvolia.Data.Access.ColumnInfo(Guid, Fenvolia.Data.Access.ParameterType.Guid, 16);
			public static readonly Fenvolia.Data.Access.ColumnInfo HeaderColumn = new Fenvolia.Data.Access.ColumnInfo(Header, Fenvolia.Data.Access.ParameterType.String);
			public static readonly Fenvolia.Data.Access.ColumnInfo FooterColumn = new Fenvolia.Data.Access.ColumnInfo(Footer, Fenvolia.Data.Access.ParameterType.String);
			public static readonly Fenvolia.Data.Access.ColumnInfo AppendTextColumn = new Fenvolia.Data.Access.ColumnInfo(AppendText, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo RouteMethodColumn = new Fenvolia.Data.Access.ColumnInfo(RouteMethod, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultAssigneeOptionColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultAssigneeOption, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultMappingIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultMappingIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultStatusIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultStatusIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo DefaultChangeTypeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(DefaultChangeTypeIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssigneeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(AssigneeIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssigneeGroupIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(AssigneeGroupIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo ServiceLevelAgreementIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(ServiceLevelAgreementIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo CategoryIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CategoryIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo LoadBalancedRouteGroupIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(LoadBalancedRouteGroupIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			public static readonly Fenvolia.Data.Access.ColumnInfo LoadBalancedRouteLocationIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(LoadBalancedRouteLocationIdentifier, Fenvolia.Data.Access.ParameterType.Int32);

			/// <summary>
			/// Rewrites an expression that begins with a property name, such as "Name" or "Name
			/// ASC", into a column reference qualified with the table alias. Paths that start with
			/// a relation name and a dot are handed to that relation's definitions under the same
			/// alias AddJoinsForPropertyName gives the joined table.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					// An empty alias means the main table, so unqualified sorts and filters refer
					// to CHANGE_TEMPLATES columns.
					tableAlias = Table;
				}

				string tableReference = tableAlias + ".";
				
				//check for key properties that indicate a column from a joined table
				if (valueContainingPropertyName.StartsWith("DefaultMapping."))
				{
					// Removes the relation prefix before delegating, so "DefaultMapping.Name"
					// reaches the mapping definitions as "Name". Replace removes every occurrence
					// of the prefix, not just the leading one.
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
					// The alias "URGENCY_IMPACT_MAPPING__ID_DEFAULT_MAPPING" is built the same way
					// as the join alias in AddJoinsForPropertyName. This is what makes the
					// resolved column match the joined table.
					return Fenvolia.cSupport.Providers.Generated.UrgencyImpactMappingProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultStatus.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", DefaultStatusIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("DefaultChangeType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultChangeType.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.CustomChangeTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_TYPES", DefaultChangeTypeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AssigneeIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("AssigneeGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssigneeGroup.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", AssigneeGroupIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SLA", ServiceLevelAgreementIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("LoadBalancedRouteGroup."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteGroup.", string.Empty);
					// The alias here is GROUPS__ID_LOAD_BALANCED_ROUTE_GROUP, not the
					// GROUPS__ID_ASSIGNEE_GROUP used above. The two group relations can therefore
					// be joined and filtered in the same query without clashing.
					return Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", LoadBalancedRouteGroupIdentifier));
				}
				if (valueContainingPropertyName.StartsWith("LoadBalancedRouteLocation."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteLocation.", string.Empty);
					return Fenvolia.cSupport.Providers.Generated.LocationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "LOCATIONS", LoadBalancedRouteLocationIdentifier));
				}
				//end key properties check

				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					// Matches only the exact name or the name followed by a space, so a longer
					// property name with the same start does not fall into this branch. With no
					// alias, "Identifier DESC" becomes "CHANGE_TEMPLATES.ID DESC".
					return valueContainingPropertyName.Replace("Identifier", tableReference + Identifier);
				}
				else if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
				{
					// "Name ASC" becomes "CHANGE_TEMPLATES.NAME ASC", or "X.NAME ASC" when alias X
					// is passed in by a parent table's definitions.
					return valueContainingPropertyName.Replace("Name", tableReference + Name);
				}
				else if (valueContainingPropertyName.Equals("Reason") || valueContainingPropertyName.StartsWith("Reason "))
				{
					return valueContainingPropertyName.Replace("Reason", tableReference + Reason);
				}
				else if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
				{
					return valueContainingPropertyName.Replace("Description", tableReference + Description);
				}
				else if (valueContainingPropertyName.Equals("Results") || valueContainingPropertyName.StartsWith("Results "))
				{
					return valueContainingPropertyName.Replace("Results", tableReference + Results);
				}
				else if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
				{
					return valueContainingPropertyName.Replace("AvailableToCustomers", tableReference + AvailableToCustomers);
				}
				else if (valueContainingPropertyName.Equals("AvailableToReps") || valueContainingPropertyName.StartsWith("AvailableToReps "))
				{
					return valueContainingPropertyName.Replace("AvailableToReps", tableReference + AvailableToReps);
				}
				else if (valueContainingPropertyName.Equals("DisplayCallScript") || valueContainingPropertyName.StartsWith("DisplayCallScript "))
				{
					return valueContainingPropertyName.Replace("DisplayCallScript", tableReference + DisplayCallScript);
				}
				else if (valueContainingPropertyName.Equals("DefaultScheduledImplementationInterval") || valueContainingPropertyName.StartsWith("DefaultScheduledImplementationInterval "))
				{
					return valueContainingPropertyName.Replace("DefaultScheduledImplementationInterval", tableReference + DefaultScheduledImplementationInterval);
				}
				else if (valueContainingPropertyName.Equals("DefaultReviewInterval") || valueContainingPropertyName.StartsWith("DefaultReviewInterval "))
				{
					return valueContainingPropertyName.Replace("DefaultReviewInterval", tableReference + DefaultReviewInterval);
				}
				else if (valueContainingPropertyName.Equals("DefaultDueInterval") || valueContainingPropertyName.StartsWith("DefaultDueInterval "))
				{
					return valueContainingPropertyName.Replace("DefaultDueInterval", tableReference + DefaultDueInterval);
				}
				else if (valueContainingPropertyName.Equals("IsWorkflowTemplate") || valueContainingPropertyName.StartsWith("IsWorkflowTemplate "))
				{
					return valueContainingPropertyName.Replace("IsWorkflowTemplate", tableReference + IsWorkflowTemplate);
				}
				else if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", tableReference + Guid);
				}
				else if (valueContainingPropertyName.Equals("Header") || valueContainingPropertyName.StartsWith("Header "))
				{
					return valueContainingPropertyName.Replace("Header", tableReference + Header);
				}
				else if (valueContainingPropertyName.Equals("Footer") || valueContainingPropertyName.StartsWith("Footer "))
				{
					return valueContainingPropertyName.Replace("Footer", tableReference + Footer);
				}
				else if (valueContainingPropertyName.Equals("AppendText") || valueContainingPropertyName.StartsWith("AppendText "))
				{
					return valueContainingPropertyName.Replace("AppendText", tableReference + AppendText);
				}
				else if (valueContainingPropertyName.Equals("RouteMethod") || valueContainingPropertyName.StartsWith("RouteMethod "))
				{
					return valueContainingPropertyName.Replace("RouteMethod", tableReference + RouteMethod);
				}
				else if (valueContainingPropertyName.Equals("DefaultAssigneeOption") || valueContainingPropertyName.StartsWith("DefaultAssigneeOption "))
				{
					return valueContainingPropertyName.Replace("DefaultAssigneeOption", tableReference + DefaultAssigneeOption);
				}
				else
				{
					// Anything not matched above throws, including a relation name with no
					// dot-suffixed property and any misspelled property. An unsupported sort or
					// filter therefore fails before SQL is sent.
					throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
				}
			}
			
			/// <summary>
			/// Adds the joins a property path needs to the shared joins list. Relation prefixes
			/// produce "INNER JOIN" or "LEFT OUTER JOIN" clauses that link tableAlias's foreign key
			/// to the related table's ID under a "TABLE__FKCOLUMN" alias. Plain column names add
			/// nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				
				// Holds the alias of the table joined in the current branch. Some branches pass it
				// on as the parent alias for joins further down the path.
				string joinTableAlias = null;

				//check for key properties that indicate a joined table is needed
				if (valueContainingPropertyName.StartsWith("DefaultMapping."))
				{
					joinTableAlias = string.Format("{0}__{1}", "URGENCY_IMPACT_MAPPING", DefaultMappingIdentifier);
					// Skips the join when any existing entry already contains this alias. Several
					// conditions on the same relation then share one join.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// With innerJoin false this produces " LEFT OUTER JOIN
						// URGENCY_IMPACT_MAPPING AS URGENCY_IMPACT_MAPPING__ID_DEFAULT_MAPPING ON
						// CHANGE_TEMPLATES.ID_DEFAULT_MAPPING =
						// URGENCY_IMPACT_MAPPING__ID_DEFAULT_MAPPING.ID". A left outer join keeps
						// templates whose foreign key is NULL.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "URGENCY_IMPACT_MAPPING", joinTableAlias, tableAlias, DefaultMappingIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", string.Empty);
					// Passes the rest of the path along with the joined alias as the new parent.
					// Any deeper joins then hang off the joined table rather than off
					// CHANGE_TEMPLATES.
					Fenvolia.cSupport.Providers.Generated.UrgencyImpactMappingProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("DefaultStatus."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", DefaultStatusIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// This branch adds the CHANGE_STATUSES join only. The rest of the path is
						// not passed on to another definitions class.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_STATUSES", joinTableAlias, tableAlias, DefaultStatusIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("DefaultChangeType."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CHANGE_TYPES", DefaultChangeTypeIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_TYPES", joinTableAlias, tableAlias, DefaultChangeTypeIdentifier, Identifier));
					}
				}
				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					joinTableAlias = string.Format("{0}__{1}", "REPS", AssigneeIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// The assignee joins the REPS table on ID_ASSIGNEE under the alias
						// REPS__ID_ASSIGNEE, which is the alias ResolvePropertyName uses for
						// "Assignee." paths.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AssigneeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("AssigneeGroup."))
				{
					joinTableAlias = string.Format("{0}__{1}", "GROUPS", AssigneeGroupIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Joins the groups table under GROUPS__ID_ASSIGNEE_GROUP. The dedupe test
						// looks for this full alias, so it does not block the separate
						// load-balanced route group join.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, AssigneeGroupIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("AssigneeGroup.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
				{
					joinTableAlias = string.Format("{0}__{1}", "SLA", ServiceLevelAgreementIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SLA", joinTableAlias, tableAlias, ServiceLevelAgreementIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("Category."))
				{
					joinTableAlias = string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CATEGORIES", joinTableAlias, tableAlias, CategoryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("LoadBalancedRouteGroup."))
				{
					joinTableAlias = string.Format("{0}__{1}", "GROUPS", LoadBalancedRouteGroupIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, LoadBalancedRouteGroupIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteGroup.", string.Empty);
					Fenvolia.cSupport.Providers.Generated.GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if (valueContainingPropertyName.StartsWith("LoadBalancedRouteLocation."))
				{
					joinTableAlias = string.Format("{0}__{1}", "LOCATIONS", LoadBalancedRouteLocationIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Like the DefaultStatus and DefaultChangeType branches, this one adds
						// only its own LOCATIONS join and passes nothing further down the path.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "LOCATIONS", joinTableAlias, tableAlias, LoadBalancedRouteLocationIdentifier, Identifier));
					}
				}
				//end key properties check
			}
		}
		#endregion

	}
}
