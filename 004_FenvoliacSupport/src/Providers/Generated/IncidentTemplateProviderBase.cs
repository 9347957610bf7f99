/*
 * Maps incident templates to rows of the INCIDENT_TEMPLATES table by building SQL text at run time
 * and running it through the shared DataAccessService. Reads go from GetColumnsToSelect through
 * GetSelectStatement and GetReader to LoadFromReader, and the load span decides which columns are
 * read and which in-memory edits are kept. Writes turn only the dirty properties into column lists
 * and named parameters. Parameters are staged on DataAccessService before Execute and cleared in
 * finally blocks, so the order add, execute, clear must be kept. Insert, Update, the Load
 * overloads, LoadCollection and GetCollectionCount retry once on SQL Server error 1205, and the
 * nested DataDefinitionsBase turns property names into column and join text for queries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text;

using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.Data.Access;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
    /// <summary>
    ///  Provides a strongly-typed base class for <see cref="IncidentTemplate"/> data access.
    /// </summary>		
    internal abstract class IncidentTemplateProviderBase : ProviderBase
    {
        /// <summary>
        /// Gets the incident template with the supplied identifier.
        /// </summary>
        internal virtual IncidentTemplate Get(int identifier, IncidentTemplateLoadSpan loadSpan)
        {
            // Validation comes before anything else, so a bad identifier or load span fails before
            // an entity is built or any parameter is staged on DataAccessService.
            ValidateIdentifier(identifier);
            ValidateLoadSpan(loadSpan, "loadSpan");

            // The fresh entity carries only the identifier and the requested span. Load then reads
            // the row by ID and fills what the span asks for, and throws EntryNotFoundException
            // when no row has that ID instead of returning null.
            IncidentTemplate incidentTemplate = new IncidentTemplate(identifier, loadSpan);
            return Load(incidentTemplate);
        }

        /// <summary>
        /// Fills the supplied incident template from the data source.
        /// </summary>
        internal virtual void Fill(IncidentTemplateBase incidentTemplate)
        {
            // Fill reuses the caller's object instead of creating one, so properties whose span
            // state is Dirty keep their in-memory values. The return value of Load is dropped
            // because Load fills and returns that same reference.
            Load(incidentTemplate);
        }

        /// <summary>
        /// Inserts the supplied incident template and assigns its new identifier.
        /// </summary>
        internal virtual void Insert(IncidentTemplate incidentTemplate)
        {
            // The public entry point allows one retry. The private overload passes false on its
            // second attempt, so a second deadlock is rethrown instead of recursing again.
            Insert(incidentTemplate, true);
        }

        /// <summary>
        /// Builds one INSERT batch from the dirty properties, reads the new identity through an
        /// output parameter and stores it on the entity. reTryOnSqlException is true on the first
        /// attempt and false on the retry.
        /// </summary>
        private void Insert(IncidentTemplate incidentTemplate, bool reTryOnSqlException)
        {
            ValidateEntity(incidentTemplate, "incidentTemplate", false);
            // The load span is validated on its own because the INSERT text depends entirely on
            // its per-property states.
            ValidateLoadSpan(incidentTemplate.LoadSpan, "incidentTemplate.LoadSpan");

            // identifier stays 0 unless GetParameterValue runs after a successful Execute. On the
            // retry branch this frame returns before SetIdentifier, because the nested call has
            // already set the identifier.
            int identifier = 0;

            // The outer try/finally clears parameters whether the insert succeeds, retries or
            // throws. The inner try catches only SqlException, so other exceptions pass straight
            // out through the finally.
            try
            {
                try
                {
                    // Only values travel as parameters. The table and column names are written
                    // into the text from the DataDefinitionsBase constants.
                    StringBuilder statement = new StringBuilder("INSERT INTO INCIDENT_TEMPLATES");

                    // When no property is dirty the statement becomes INSERT INTO
                    // INCIDENT_TEMPLATES DEFAULT VALUES, and the table supplies every column from
                    // its own defaults.
                    if (incidentTemplate.LoadSpan.IsDirty)
                    {
                        // Column names and placeholders are built in two parallel buffers. Each
                        // dirty block appends to both in the same order, so the nth column lines
                        // up with the nth placeholder.
                        statement.Append(" (");
                        StringBuilder values = new StringBuilder(" VALUES (");

                        // A property is written only when its span state is Dirty. Unloaded or
                        // unchanged properties are left out of the column list, so the database
                        // defaults apply to them.
                        if (incidentTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
                        {
                            // Guid.Empty is treated as no value and stored as SQL NULL. Any other
                            // Guid is bound with GuidColumn, declared as a Guid of size 16.
                            if (incidentTemplate.Guid == Guid.Empty)
                            {
                                DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentTemplate.Guid);
                            }
                            // Every column and placeholder is followed by a comma that the Remove
                            // calls after the last block strip off. A new column block has to go
                            // before those calls and must append to both buffers.
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
                            values.Append("@Guid,");
                        }

                        if (incidentTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
                        {
                            // A null Name is bound as DBNull so the column is stored as SQL NULL.
                            // An empty string is not null and is stored as an empty value.
                            if (incidentTemplate.Name == null)
                            {
                                DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, incidentTemplate.Name);
                            }
                            // The bracketed column name pairs with the @Name placeholder added to
                            // the values buffer in the same block.
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.Name);
                            values.Append("@Name,");
                        }

                        if (incidentTemplate.LoadSpan.IssueDescription.State == LoadSpanState.Dirty)
                        {
                            // IssueDescriptionColumn is declared as Text with no size, unlike
                            // Name, which is VarChar of 50. The null rule is the same as for Name.
                            if (incidentTemplate.IssueDescription == null)
                            {
                                DataAccessService.AddParameter("@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, incidentTemplate.IssueDescription);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.IssueDescription);
                            values.Append("@IssueDescription,");
                        }

                        // IssueResolution follows the same null-to-DBNull rule as IssueDescription
                        // and uses the same Text column type.
                        if (incidentTemplate.LoadSpan.IssueResolution.State == LoadSpanState.Dirty)
                        {
                            if (incidentTemplate.IssueResolution == null)
                            {
                                DataAccessService.AddParameter("@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, incidentTemplate.IssueResolution);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.IssueResolution);
                            values.Append("@IssueResolution,");
                        }

                        // Value-type properties such as this integer cannot be null, so they are
                        // bound as they are, with no DBNull branch.
                        if (incidentTemplate.LoadSpan.DaysToFollowup.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@DaysToFollowup", DataDefinitionsBase.DaysToFollowupColumn, incidentTemplate.DaysToFollowup);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.DaysToFollowup);
                            values.Append("@DaysToFollowup,");
                        }

                        // Boolean flags bind to Boolean columns of size 1. false is written as a
                        // real value, not as NULL.
                        if (incidentTemplate.LoadSpan.FollowupEnabled.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@FollowupEnabled", DataDefinitionsBase.FollowupEnabledColumn, incidentTemplate.FollowupEnabled);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.FollowupEnabled);
                            values.Append("@FollowupEnabled,");
                        }

                        if (incidentTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, incidentTemplate.AvailableToCustomers);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToCustomers);
                            values.Append("@AvailableToCustomers,");
                        }

                        // AvailableToReps is handled like AvailableToCustomers. They are separate
                        // columns, so one can change without the other.
                        if (incidentTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, incidentTemplate.AvailableToReps);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AvailableToReps);
                            values.Append("@AvailableToReps,");
                        }

                        // AutoClose is a plain Boolean column. Only the dirty state, not the
                        // value, decides whether it appears in the statement.
                        if (incidentTemplate.LoadSpan.AutoClose.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@AutoClose", DataDefinitionsBase.AutoCloseColumn, incidentTemplate.AutoClose);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AutoClose);
                            values.Append("@AutoClose,");
                        }

                        // AutoRecordTime is handled like the other Boolean flags, with size 1 per
                        // AutoRecordTimeColumn.
                        if (incidentTemplate.LoadSpan.AutoRecordTime.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@AutoRecordTime", DataDefinitionsBase.AutoRecordTimeColumn, incidentTemplate.AutoRecordTime);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AutoRecordTime);
                            values.Append("@AutoRecordTime,");
                        }

                        // Hours and minutes are two separate Int32 columns. Nothing here converts
                        // between them, so a value of 90 minutes is stored as 90 in
                        // TIME_WORKED_MINUTES.
                        if (incidentTemplate.LoadSpan.TimeWorkedHours.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@TimeWorkedHours", DataDefinitionsBase.TimeWorkedHoursColumn, incidentTemplate.TimeWorkedHours);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.TimeWorkedHours);
                            values.Append("@TimeWorkedHours,");
                        }

                        // Minutes are stored as given, with no range check here. Whatever limit
                        // applies is left to the entity or the database.
                        if (incidentTemplate.LoadSpan.TimeWorkedMinutes.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@TimeWorkedMinutes", DataDefinitionsBase.TimeWorkedMinutesColumn, incidentTemplate.TimeWorkedMinutes);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.TimeWorkedMinutes);
                            values.Append("@TimeWorkedMinutes,");
                        }

                        // DisplayCallScript is another Boolean flag, bound with size 1.
                        if (incidentTemplate.LoadSpan.DisplayCallScript.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@DisplayCallScript", DataDefinitionsBase.DisplayCallScriptColumn, incidentTemplate.DisplayCallScript);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.DisplayCallScript);
                            values.Append("@DisplayCallScript,");
                        }

                        // ShortDescriptionColumn is declared as VarChar of 100. Null becomes
                        // DBNull as with the other string columns.
                        if (incidentTemplate.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
                        {
                            if (incidentTemplate.ShortDescription == null)
                            {
                                DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, incidentTemplate.ShortDescription);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.ShortDescription);
                            values.Append("@ShortDescription,");
                        }

                        // Header and Footer are Text columns, and both use the null-to-DBNull
                        // rule.
                        if (incidentTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
                        {
                            if (incidentTemplate.Header == null)
                            {
                                DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, incidentTemplate.Header);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.Header);
                            values.Append("@Header,");
                        }

                        // Footer mirrors Header, writing to the FOOTER column.
                        if (incidentTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
                        {
                            if (incidentTemplate.Footer == null)
                            {
                                DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, incidentTemplate.Footer);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.Footer);
                            values.Append("@Footer,");
                        }

                        // AppendText is a Boolean here, not text, per AppendTextColumn.
                        if (incidentTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
                        {
                            DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, incidentTemplate.AppendText);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AppendText);
                            values.Append("@AppendText,");
                        }

                        if (incidentTemplate.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
                        {
                            // The enum is cast to int because RouteMethodColumn is Int32. The
                            // stored number is the member's underlying value, and LoadFromReader
                            // casts it back. The property maps to the LOAD_BALANCED_ROUTE_METHOD
                            // column.
                            DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)incidentTemplate.RouteMethod);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.RouteMethod);
                            values.Append("@RouteMethod,");
                        }

                        if (incidentTemplate.LoadSpan.Priority.State == LoadSpanState.Dirty)
                        {
                            // Priority is stored in the same way as RouteMethod: the underlying
                            // int of the enum goes into PRIORITY.
                            DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)incidentTemplate.Priority);
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.Priority);
                            values.Append("@Priority,");
                        }

                        if (incidentTemplate.LoadSpan.OpenStatus.State == LoadSpanState.Dirty)
                        {
                            // A related entity that is null or still new has no row to point at,
                            // so the foreign key is written as NULL. Otherwise its Identifier is
                            // stored in ID_OPEN_STATUS. Object.ReferenceEquals is used so the null
                            // test ignores any equality operator the entity type defines.
                            if (Object.ReferenceEquals(incidentTemplate.OpenStatus, null) || incidentTemplate.OpenStatus.IsNew)
                            {
                                DataAccessService.AddParameter("@OpenStatusIdentifier", DataDefinitionsBase.OpenStatusIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@OpenStatusIdentifier", DataDefinitionsBase.OpenStatusIdentifierColumn, incidentTemplate.OpenStatus.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.OpenStatusIdentifier);
                            values.Append("@OpenStatusIdentifier,");
                        }

                        // Same rule as OpenStatus, written to ID_CLOSED_STATUS. Both are
                        // IncidentStatus references kept in separate columns.
                        if (incidentTemplate.LoadSpan.ClosedStatus.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.ClosedStatus, null) || incidentTemplate.ClosedStatus.IsNew)
                            {
                                DataAccessService.AddParameter("@ClosedStatusIdentifier", DataDefinitionsBase.ClosedStatusIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@ClosedStatusIdentifier", DataDefinitionsBase.ClosedStatusIdentifierColumn, incidentTemplate.ClosedStatus.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.ClosedStatusIdentifier);
                            values.Append("@ClosedStatusIdentifier,");
                        }

                        // Assignee references a SupportRepresentative. A null or new one leaves
                        // ID_ASSIGNEE NULL, so the related entity must be saved before this insert
                        // for the link to be stored.
                        if (incidentTemplate.LoadSpan.Assignee.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.Assignee, null) || incidentTemplate.Assignee.IsNew)
                            {
                                DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, incidentTemplate.Assignee.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeIdentifier);
                            values.Append("@AssigneeIdentifier,");
                        }

                        // AssigneeGroup points at a Group row through ID_ASSIGNEE_GROUP, with the
                        // same null-or-new rule.
                        if (incidentTemplate.LoadSpan.AssigneeGroup.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.AssigneeGroup, null) || incidentTemplate.AssigneeGroup.IsNew)
                            {
                                DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, incidentTemplate.AssigneeGroup.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeGroupIdentifier);
                            values.Append("@AssigneeGroupIdentifier,");
                        }

                        // The service level agreement link is written to ID_SLA, and a null or new
                        // agreement becomes NULL.
                        if (incidentTemplate.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.ServiceLevelAgreement, null) || incidentTemplate.ServiceLevelAgreement.IsNew)
                            {
                                DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, incidentTemplate.ServiceLevelAgreement.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceLevelAgreementIdentifier);
                            values.Append("@ServiceLevelAgreementIdentifier,");
                        }

                        // Category follows the same rule and writes ID_CATEGORY.
                        if (incidentTemplate.LoadSpan.Category.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.Category, null) || incidentTemplate.Category.IsNew)
                            {
                                DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, incidentTemplate.Category.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.CategoryIdentifier);
                            values.Append("@CategoryIdentifier,");
                        }

                        // LoadBalancedRouteGroup is a second Group link, stored in
                        // ID_LOAD_BALANCED_ROUTE_GROUP, separate from AssigneeGroup.
                        if (incidentTemplate.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.LoadBalancedRouteGroup, null) || incidentTemplate.LoadBalancedRouteGroup.IsNew)
                            {
                                DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, incidentTemplate.LoadBalancedRouteGroup.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.LoadBalancedRouteGroupIdentifier);
                            values.Append("@LoadBalancedRouteGroupIdentifier,");
                        }

                        // LoadBalancedRouteLocation links to a Location row through
                        // ID_LOAD_BALANCED_ROUTE_LOCATION.
                        if (incidentTemplate.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.LoadBalancedRouteLocation, null) || incidentTemplate.LoadBalancedRouteLocation.IsNew)
                            {
                                DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, incidentTemplate.LoadBalancedRouteLocation.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.LoadBalancedRouteLocationIdentifier);
                            values.Append("@LoadBalancedRouteLocationIdentifier,");
                        }

                        // DefaultMapping links to an UrgencyImpactMapping through
                        // ID_DEFAULT_MAPPING. It is the last block before both lists are closed.
                        if (incidentTemplate.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
                        {
                            if (Object.ReferenceEquals(incidentTemplate.DefaultMapping, null) || incidentTemplate.DefaultMapping.IsNew)
                            {
                                DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
                            }
                            else
                            {
                                DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, incidentTemplate.DefaultMapping.Identifier);
                            }
                            statement.AppendFormat("[{0}],", DataDefinitionsBase.DefaultMappingIdentifier);
                            values.Append("@DefaultMappingIdentifier,");
                        }

                        // Strips the trailing comma from both lists. Example with Name and
                        // Priority dirty: the statement ends '([NAME],[PRIORITY],' and values is '
                        // VALUES (@Name,@Priority,'. After the removals and closing parentheses
                        // the text is 'INSERT INTO INCIDENT_TEMPLATES ([NAME],[PRIORITY]) VALUES
                        // (@Name,@Priority)'.
                        statement.Remove(statement.Length - 1, 1);
                        values.Remove(values.Length - 1, 1);
                        values.Append(")");
                        statement.Append(")");
                        // The values buffer is appended last so the column list comes before the
                        // VALUES clause, as SQL requires.
                        statement.Append(values.ToString());
                    }
                    else
                    {
                        // With DEFAULT VALUES no value parameters are staged, so @identifier below
                        // is the only parameter in the batch.
                        statement.Append(" DEFAULT VALUES");
                    }

                    // @identifier is an Int32 output parameter of size 4. SCOPE_IDENTITY() in the
                    // same batch returns the identity generated by this INSERT in this scope, so
                    // identities created by triggers on other tables do not leak in.
                    DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int32, 4);
                    statement.Append(" SET @identifier = SCOPE_IDENTITY()");
                    // The INSERT and the SET run as one command text. Splitting them into two
                    // Execute calls would leave SCOPE_IDENTITY outside the scope of the insert.
                    DataAccessService.Execute(CommandType.Text, statement.ToString());
                    // Copies the output value into identifier. This line is inside the try, so it
                    // is skipped if Execute throws.
                    DataAccessService.GetParameterValue("@identifier", out identifier);
                }
                catch (SqlException exception)
                {
                    // SQL Server error 1205 marks this session as the deadlock victim, and its
                    // statement is rolled back. Only that number, and only on the first attempt,
                    // leads to a retry. Every other SqlException is rethrown with throw; so its
                    // stack trace is kept.
                    if (reTryOnSqlException && exception.Number == 1205)
                    {
                        // The warning is logged before retrying, so a deadlock that then succeeds
                        // still leaves a trace. The exception text is built by ExceptionManager.
                        LoggingManager.Publish(String.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                        // Parameters from the failed attempt are cleared before the nested call,
                        // because that call stages every value parameter and @identifier again
                        // from scratch.
                        DataAccessService.ClearParameters();
                        // The nested call runs with false. It sets the identifier on success and
                        // clears parameters in its own finally.
                        Insert(incidentTemplate, false);
                        // Returning here skips SetIdentifier below, where identifier is still 0
                        // from the failed attempt. The outer finally still runs.
                        return;
                    }
                    else
                    {
                        // Non-deadlock errors and a second deadlock end up here. The finally still
                        // clears parameters, and SetIdentifier is not reached.
                        throw;
                    }
                }
            }
            finally
            {
                // Clearing in finally stops staged parameters from carrying over into the next
                // statement run through the shared DataAccessService.
                DataAccessService.ClearParameters();
            }

            // The entity gets its new key only after a successful attempt. Update later builds
            // WHERE ID = @identifier from this Identifier.
            incidentTemplate.SetIdentifier(identifier);
        }

        /// <summary>
        /// Updates the changed properties of the supplied incident template.
        /// </summary>
        internal virtual void Update(IncidentTemplate incidentTemplate)
        {
            // Uses the same single-retry setup as Insert: the private overload is called with true
            // and calls itself with false.
            Update(incidentTemplate, true);
        }

        /// <summary>
        /// Builds an UPDATE that sets only the dirty columns of the row whose ID equals the
        /// entity's Identifier. It returns without touching the database when nothing is dirty.
        /// </summary>
        private void Update(IncidentTemplate incidentTemplate, bool reTryOnSqlException)
        {
            // Validation comes before the dirty check, so an invalid entity or span throws even
            // when there is nothing to save.
            ValidateEntity(incidentTemplate, "incidentTemplate");
            ValidateLoadSpan(incidentTemplate.LoadSpan, "incidentTemplate.LoadSpan");

            // IsBaseDirty is declared on IncidentTemplateLoadSpanBase, so the span is cast to that
            // type, and a span of any other type throws InvalidCastException. The early return
            // avoids sending 'UPDATE INCIDENT_TEMPLATES SET' with no assignments.
            if (!((IncidentTemplateLoadSpanBase)incidentTemplate.LoadSpan).IsBaseDirty)
            {
                return;
            }

            // Assignments are appended as '[COLUMN] = @Param,'. The last comma is removed before
            // WHERE is added.
            StringBuilder statement = new StringBuilder("UPDATE INCIDENT_TEMPLATES SET ");

            try
            {
                try
                {
                    // The span state alone decides whether a column is written. No comparison with
                    // the stored value is made, so a dirty property set back to its old value is
                    // still sent.
                    if (incidentTemplate.LoadSpan.Guid.State == LoadSpanState.Dirty)
                    {
                        // Guid keeps the insert rule: Guid.Empty is written as NULL, any other
                        // value as itself.
                        if (incidentTemplate.Guid == Guid.Empty)
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@Guid", DataDefinitionsBase.GuidColumn, incidentTemplate.Guid);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
                    }

                    if (incidentTemplate.LoadSpan.Name.State == LoadSpanState.Dirty)
                    {
                        // Each dirty property adds one assignment and one parameter with the same
                        // name. When a column is added, the two must be added together or the
                        // statement will reference an unbound parameter.
                        DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, incidentTemplate.Name);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Name, " = @Name,");
                    }

                    if (incidentTemplate.LoadSpan.IssueDescription.State == LoadSpanState.Dirty)
                    {
                        // IssueDescription is bound as Text, per IssueDescriptionColumn.
                        DataAccessService.AddParameter("@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, incidentTemplate.IssueDescription);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IssueDescription, " = @IssueDescription,");
                    }

                    if (incidentTemplate.LoadSpan.IssueResolution.State == LoadSpanState.Dirty)
                    {
                        // IssueResolution is bound as Text as well.
                        DataAccessService.AddParameter("@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, incidentTemplate.IssueResolution);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IssueResolution, " = @IssueResolution,");
                    }

                    if (incidentTemplate.LoadSpan.DaysToFollowup.State == LoadSpanState.Dirty)
                    {
                        // Integer and Boolean columns are bound with the sizes declared in
                        // DataDefinitionsBase: 4 for Int32 and 1 for Boolean.
                        DataAccessService.AddParameter("@DaysToFollowup", DataDefinitionsBase.DaysToFollowupColumn, incidentTemplate.DaysToFollowup);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DaysToFollowup, " = @DaysToFollowup,");
                    }

                    if (incidentTemplate.LoadSpan.FollowupEnabled.State == LoadSpanState.Dirty)
                    {
                        // Boolean flags are written whether true or false; only the dirty state
                        // gates them.
                        DataAccessService.AddParameter("@FollowupEnabled", DataDefinitionsBase.FollowupEnabledColumn, incidentTemplate.FollowupEnabled);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FollowupEnabled, " = @FollowupEnabled,");
                    }

                    if (incidentTemplate.LoadSpan.AvailableToCustomers.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AvailableToCustomers", DataDefinitionsBase.AvailableToCustomersColumn, incidentTemplate.AvailableToCustomers);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToCustomers, " = @AvailableToCustomers,");
                    }

                    if (incidentTemplate.LoadSpan.AvailableToReps.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AvailableToReps", DataDefinitionsBase.AvailableToRepsColumn, incidentTemplate.AvailableToReps);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AvailableToReps, " = @AvailableToReps,");
                    }

                    // AutoClose is assigned only when dirty, like the other flags.
                    if (incidentTemplate.LoadSpan.AutoClose.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AutoClose", DataDefinitionsBase.AutoCloseColumn, incidentTemplate.AutoClose);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoClose, " = @AutoClose,");
                    }

                    if (incidentTemplate.LoadSpan.AutoRecordTime.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AutoRecordTime", DataDefinitionsBase.AutoRecordTimeColumn, incidentTemplate.AutoRecordTime);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoRecordTime, " = @AutoRecordTime,");
                    }

                    // Hours and minutes update independently. Changing only minutes leaves
                    // TIME_WORKED_HOURS untouched.
                    if (incidentTemplate.LoadSpan.TimeWorkedHours.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@TimeWorkedHours", DataDefinitionsBase.TimeWorkedHoursColumn, incidentTemplate.TimeWorkedHours);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TimeWorkedHours, " = @TimeWorkedHours,");
                    }

                    if (incidentTemplate.LoadSpan.TimeWorkedMinutes.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@TimeWorkedMinutes", DataDefinitionsBase.TimeWorkedMinutesColumn, incidentTemplate.TimeWorkedMinutes);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TimeWorkedMinutes, " = @TimeWorkedMinutes,");
                    }

                    if (incidentTemplate.LoadSpan.DisplayCallScript.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@DisplayCallScript", DataDefinitionsBase.DisplayCallScriptColumn, incidentTemplate.DisplayCallScript);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DisplayCallScript, " = @DisplayCallScript,");
                    }

                    if (incidentTemplate.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
                    {
                        // ShortDescription binds with ShortDescriptionColumn, declared as VarChar
                        // of 100.
                        DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, incidentTemplate.ShortDescription);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ShortDescription, " = @ShortDescription,");
                    }

                    if (incidentTemplate.LoadSpan.Header.State == LoadSpanState.Dirty)
                    {
                        // Header and Footer bind as Text.
                        DataAccessService.AddParameter("@Header", DataDefinitionsBase.HeaderColumn, incidentTemplate.Header);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Header, " = @Header,");
                    }

                    if (incidentTemplate.LoadSpan.Footer.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@Footer", DataDefinitionsBase.FooterColumn, incidentTemplate.Footer);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Footer, " = @Footer,");
                    }

                    if (incidentTemplate.LoadSpan.AppendText.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@AppendText", DataDefinitionsBase.AppendTextColumn, incidentTemplate.AppendText);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AppendText, " = @AppendText,");
                    }

                    // Enums are cast to int here as well, so the stored value round-trips through
                    // the (IncidentRouteMethod) cast in LoadFromReader.
                    if (incidentTemplate.LoadSpan.RouteMethod.State == LoadSpanState.Dirty)
                    {
                        DataAccessService.AddParameter("@RouteMethod", DataDefinitionsBase.RouteMethodColumn, (int)incidentTemplate.RouteMethod);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteMethod, " = @RouteMethod,");
                    }

                    if (incidentTemplate.LoadSpan.Priority.State == LoadSpanState.Dirty)
                    {
                        // Priority is cast to its underlying int for the Int32 PRIORITY column.
                        DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)incidentTemplate.Priority);
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Priority, " = @Priority,");
                    }

                    // For links, IsNew decides between NULL and the related Identifier. This
                    // branch reads OpenStatus.IsNew directly, so a dirty OpenStatus must hold an
                    // object. A fresh IncidentStatus() is how LoadFromReader represents an empty
                    // link.
                    if (incidentTemplate.LoadSpan.OpenStatus.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.OpenStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@OpenStatusIdentifier", DataDefinitionsBase.OpenStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@OpenStatusIdentifier", DataDefinitionsBase.OpenStatusIdentifierColumn, incidentTemplate.OpenStatus.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.OpenStatusIdentifier, " = @OpenStatusIdentifier,");
                    }

                    // ClosedStatus uses the same IsNew test, so a dirty ClosedStatus must hold an
                    // object as well.
                    if (incidentTemplate.LoadSpan.ClosedStatus.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.ClosedStatus.IsNew)
                        {
                            DataAccessService.AddParameter("@ClosedStatusIdentifier", DataDefinitionsBase.ClosedStatusIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ClosedStatusIdentifier", DataDefinitionsBase.ClosedStatusIdentifierColumn, incidentTemplate.ClosedStatus.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedStatusIdentifier, " = @ClosedStatusIdentifier,");
                    }

                    // A new SupportRepresentative clears ID_ASSIGNEE to NULL. A saved one writes
                    // its Identifier.
                    if (incidentTemplate.LoadSpan.Assignee.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.Assignee.IsNew)
                        {
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, incidentTemplate.Assignee.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeIdentifier, " = @AssigneeIdentifier,");
                    }

                    // AssigneeGroup is cleared or set through the Group's IsNew state.
                    if (incidentTemplate.LoadSpan.AssigneeGroup.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.AssigneeGroup.IsNew)
                        {
                            DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@AssigneeGroupIdentifier", DataDefinitionsBase.AssigneeGroupIdentifierColumn, incidentTemplate.AssigneeGroup.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeGroupIdentifier, " = @AssigneeGroupIdentifier,");
                    }

                    // ID_SLA is written from the agreement's Identifier unless the agreement is
                    // new.
                    if (incidentTemplate.LoadSpan.ServiceLevelAgreement.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.ServiceLevelAgreement.IsNew)
                        {
                            DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@ServiceLevelAgreementIdentifier", DataDefinitionsBase.ServiceLevelAgreementIdentifierColumn, incidentTemplate.ServiceLevelAgreement.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceLevelAgreementIdentifier, " = @ServiceLevelAgreementIdentifier,");
                    }

                    // ID_CATEGORY is handled the same way as the other links.
                    if (incidentTemplate.LoadSpan.Category.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.Category.IsNew)
                        {
                            DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, incidentTemplate.Category.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CategoryIdentifier, " = @CategoryIdentifier,");
                    }

                    // LoadBalancedRouteGroup is set independently of AssigneeGroup even though
                    // both point at Group rows.
                    if (incidentTemplate.LoadSpan.LoadBalancedRouteGroup.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.LoadBalancedRouteGroup.IsNew)
                        {
                            DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LoadBalancedRouteGroupIdentifier", DataDefinitionsBase.LoadBalancedRouteGroupIdentifierColumn, incidentTemplate.LoadBalancedRouteGroup.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LoadBalancedRouteGroupIdentifier, " = @LoadBalancedRouteGroupIdentifier,");
                    }

                    // The Location link follows the same IsNew rule.
                    if (incidentTemplate.LoadSpan.LoadBalancedRouteLocation.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.LoadBalancedRouteLocation.IsNew)
                        {
                            DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@LoadBalancedRouteLocationIdentifier", DataDefinitionsBase.LoadBalancedRouteLocationIdentifierColumn, incidentTemplate.LoadBalancedRouteLocation.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LoadBalancedRouteLocationIdentifier, " = @LoadBalancedRouteLocationIdentifier,");
                    }

                    // DefaultMapping is the last assignment built before the trailing comma is
                    // removed.
                    if (incidentTemplate.LoadSpan.DefaultMapping.State == LoadSpanState.Dirty)
                    {
                        if (incidentTemplate.DefaultMapping.IsNew)
                        {
                            DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, DBNull.Value);
                        }
                        else
                        {
                            DataAccessService.AddParameter("@DefaultMappingIdentifier", DataDefinitionsBase.DefaultMappingIdentifierColumn, incidentTemplate.DefaultMapping.Identifier);
                        }
                        statement.AppendFormat("[{0}]{1}", DataDefinitionsBase.DefaultMappingIdentifier, " = @DefaultMappingIdentifier,");
                    }

                    // Removes the trailing comma. Example with Name and AutoClose dirty: 'UPDATE
                    // INCIDENT_TEMPLATES SET [NAME] = @Name,[AUTO_CLOSE] = @AutoClose,' loses its
                    // last comma and then gains ' WHERE ID = @identifier'.
                    statement.Remove(statement.Length - 1, 1);
                    statement.Append(" WHERE ID = @identifier");
                    // @identifier is staged after the SET parameters. Named parameters do not
                    // depend on order, but this one must be staged before Execute.
                    DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentTemplate.Identifier);
                    // Runs the UPDATE with everything staged above. Unlike Insert, no value is
                    // read back.
                    DataAccessService.Execute(CommandType.Text, statement.ToString());
                }
                catch (SqlException exception)
                {
                    // Same deadlock rule as Insert: error 1205 on the first attempt triggers one
                    // retry, and anything else is rethrown.
                    if (reTryOnSqlException && exception.Number == 1205)
                    {
                        LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                        // Parameters are cleared before the retry because the nested Update stages
                        // every SET parameter and @identifier again.
                        DataAccessService.ClearParameters();
                        // After the nested call returns, control falls through to this frame's
                        // finally, which clears parameters again.
                        Update(incidentTemplate, false);
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            finally
            {
                // The finally clears the staged SET parameters and @identifier after success,
                // retry or failure.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the supplied incident template by its identifier.
        /// </summary>
        protected IncidentTemplate Load(IncidentTemplateBase incidentTemplate)
        {
            // Fetches the single row whose ID equals the entity's Identifier through the
            // query-based overload. @identifier is staged for the custom WHERE condition.
            ValidateEntity(incidentTemplate, "incidentTemplate");

            EntityQuery entityQuery = new EntityQuery();
            // The condition is qualified with the table name, giving 'INCIDENT_TEMPLATES.ID =
            // @identifier', so it stays unambiguous if the statement ever carries joins.
            entityQuery.CustomWhereCondition = String.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            try
            {
                // The parameter is staged before the overload runs the SELECT. GetReader takes no
                // parameters itself and relies on the ones already held by DataAccessService.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentTemplate.Identifier);
                // The deadlock retry inside the overload reruns with @identifier still staged,
                // because nothing on that path clears parameters.
                return Load(incidentTemplate, entityQuery);
            }
            finally
            {
                // Parameters are cleared only after the reader work, including any retry, has
                // finished.
                DataAccessService.ClearParameters();
            }
        }

        /// <summary>
        /// Loads the supplied incident template using the supplied query.
        /// </summary>
        protected IncidentTemplate Load(IncidentTemplateBase incidentTemplate, EntityQuery entityQuery)
        {
            // Delegates with retry enabled. A caller passing its own query must stage any
            // parameters the query text refers to first.
            return Load(incidentTemplate, entityQuery, true);
        }

        /// <summary>
        /// Fills and returns the supplied entity from the first row the query yields, ignoring any
        /// further rows. When there is no row at all it throws EntryNotFoundException carrying the
        /// Identifier.
        /// </summary>
        private IncidentTemplate Load(IncidentTemplateBase incidentTemplate, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            ValidateEntity(incidentTemplate, "incidentTemplate");

            IDataReader reader = null;

            try
            {
                // The entity's own load span chooses the columns. This GetReader overload uses the
                // fixed timeout value 30, not entityQuery.SqlTimeout.
                reader = GetReader(incidentTemplate.LoadSpan, entityQuery);

                // A null reader is handled the same as an empty result.
                if (reader != null && reader.Read())
                {
                    // The cast needs the argument to be an IncidentTemplate at run time, even
                    // though the parameter type is IncidentTemplateBase; any other subclass throws
                    // InvalidCastException here.
                    return LoadFromReader((IncidentTemplate)incidentTemplate, reader);
                }

                // Reached only when no row came back. The identifier is added to
                // AdditionalInformation as text so the log shows which key was missing.
                EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
                notFoundException.AdditionalInformation.Add("Identifier", incidentTemplate.Identifier.ToString());
                throw notFoundException;
            }
            catch (SqlException exception)
            {
                // A deadlock on the first attempt retries once; any other error, or a repeat, is
                // rethrown.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    // The reader from the failed attempt is closed before the retry opens a new
                    // one.
                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry builds and runs the SELECT again with the same query and entity.
                    // This frame's finally then closes the old reader reference again.
                    return Load(incidentTemplate, entityQuery, false);
                }

                throw;
            }
            finally
            {
                // Closing in finally releases the reader on success, on the not-found throw and on
                // rethrown errors alike.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads the first incident template matching the supplied query.
        /// </summary>
        protected IncidentTemplate Load(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Unlike the entity overload, this one creates the entity from the row and returns
            // null when nothing matches instead of throwing.
            return Load(loadSpan, entityQuery, true);
        }

        /// <summary>
        /// Returns a new entity built from the first matching row with the supplied span, or null
        /// when no row matches. A deadlock on the first attempt reruns the whole read once.
        /// </summary>
        private IncidentTemplate Load(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
        {
            // Only the span is validated, because there is no entity yet.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;

            try
            {
                reader = GetReader(loadSpan, entityQuery);

                if (reader != null && reader.Read())
                {
                    // The ID column is read first, falling back to 0, so the new entity is
                    // constructed with its key and the caller's span before LoadFromReader fills
                    // its other properties.
                    return LoadFromReader(new IncidentTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
                }

                // null signals no match, and callers must check for it.
                return null;
            }
            catch (SqlException exception)
            {
                // The retry rule matches the other Load overloads.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry reuses the same span and query, so parameters the query needs must
                    // still be staged, which they are because nothing here clears them.
                    return Load(loadSpan, entityQuery, false);
                }

                throw;
            }
            finally
            {
                if (reader != null)
                {
                    // The reader is closed on every exit path.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Loads all incident templates matching the supplied query.
        /// </summary>
        protected virtual IncidentTemplateCollection LoadCollection(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // When a query is supplied its SqlTimeout is used. With a null query the timeout falls
            // back to 30.
            if (entityQuery != null)
            {
                return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
            }

            // A null query is passed on. GetSelectStatement then builds a SELECT of the span's
            // columns with no join, WHERE or ORDER BY, which returns every row of the table.
            return LoadCollection(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Loads all incident templates matching the supplied query using the supplied command timeout.
        /// </summary>
        protected virtual IncidentTemplateCollection LoadCollection(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // Delegates with retry enabled, keeping the caller's timeout for both attempts.
            return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Reads every row of the query into a new collection, one entity per row, all sharing the
        /// supplied span.
        /// </summary>
        private IncidentTemplateCollection LoadCollection(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            // The span is validated before the collection is built or the query runs.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // The collection is created before the query runs, so an empty result returns an empty
            // collection rather than null.
            IncidentTemplateCollection collection = new IncidentTemplateCollection();

            try
            {
                // This path passes commandTimeout through, unlike the single-row Load overloads.
                reader = GetReader(loadSpan, entityQuery, commandTimeout);

                if (reader != null && reader.Read())
                {
                    // IsLoading is set while rows are added and reset afterwards. It is touched
                    // only when at least one row exists.
                    collection.IsLoading = true;
                    IncidentTemplate incidentTemplate = null;

                    do
                    {
                        // Each row gets its own entity built from its ID, but all of them share
                        // the same loadSpan instance, so every item loads the same set of columns.
                        incidentTemplate = new IncidentTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                        // LoadFromReader returns the entity it filled, so the filled object is
                        // what goes into the collection.
                        collection.Add(LoadFromReader(incidentTemplate, reader));
                    }
                    while (reader.Read());

                    collection.IsLoading = false;
                }

                // The collection is returned whether it holds rows or is empty.
                return collection;
            }
            catch (SqlException exception)
            {
                // Deadlock handling matches the other read paths.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);

                    if (reader != null)
                    {
                        reader.Close();
                    }

                    // The retry starts a fresh collection, so rows read before the deadlock are
                    // not added twice.
                    return LoadCollection(loadSpan, entityQuery, commandTimeout, false);
                }

                throw;
            }
            finally
            {
                if (reader != null)
                {
                    // The reader is closed on every exit path.
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Gets the number of incident templates matching the supplied query.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery)
        {
            // Timeout selection mirrors LoadCollection: the query's SqlTimeout, or 30 when the
            // query is null.
            if (entityQuery != null)
            {
                return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
            }

            return GetCollectionCount(entityQuery, 30);
        }

        /// <summary>
        /// Gets the number of incident templates matching the supplied query using the supplied command timeout.
        /// </summary>
        internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
        {
            // Delegates with retry enabled.
            return GetCollectionCount(entityQuery, commandTimeout, true);
        }

        /// <summary>
        /// Counts matching rows with SELECT COUNT over the ID column, adding the query's joins and
        /// WHERE clause but no ORDER BY or paging.
        /// </summary>
        private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
        {
            StringBuilder statement = new StringBuilder();
            // Example: with a null query the text is 'SELECT COUNT(INCIDENT_TEMPLATES.ID) FROM
            // INCIDENT_TEMPLATES'.
            statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            if (entityQuery != null)
            {
                // Joins are appended before the WHERE clause because conditions on related
                // properties refer to the aliases that AddJoinsForPropertyName creates.
                statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            try
            {
                // The scalar is unboxed to int; COUNT returns int in SQL Server, so the cast
                // matches. Any parameters the query's condition needs must already be staged,
                // since none are added here.
                return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
            }
            catch (SqlException exception)
            {
                // The retry rule is the same as elsewhere: error 1205 on the first attempt only.
                if (reTryOnSqlException && exception.Number == 1205)
                {
                    LoggingManager.Publish(String.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
                    // No parameters are staged or cleared in this method, so the retry reuses
                    // whatever the caller staged.
                    return GetCollectionCount(entityQuery, commandTimeout, false);
                }

                throw;
            }
        }

        /// <summary>
        /// Executes the select statement for the supplied query and returns the reader.
        /// </summary>
        protected IDataReader GetReader(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // Uses the fixed timeout 30. Callers that want the query's SqlTimeout call the
            // three-argument overload.
            return GetReader(loadSpan, entityQuery, 30);
        }

        /// <summary>
        /// Executes the select statement for the supplied query using the supplied command timeout and returns the reader.
        /// </summary>
        protected IDataReader GetReader(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
        {
            // The span is validated again here because GetReader is protected and can be reached
            // without the callers' checks.
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // The statement carries no values except the paging bounds. Any parameters it
            // references come from those staged on DataAccessService.
            string statement = GetSelectStatement(loadSpan, entityQuery);
            // Execute hands back the open reader through the out argument. The caller owns it and
            // must close it, as the callers in this class do in their finally blocks.
            DataAccessService.Execute(CommandType.Text, statement, out reader, commandTimeout);
            return reader;
        }

        /// <summary>
        /// Fills the supplied incident template from the current row of the reader.
        /// </summary>
        protected IncidentTemplate LoadFromReader(IncidentTemplate incidentTemplate, IDataReader reader)
        {
            // The entity must pass validation before any row data is copied into it.
            ValidateEntity(incidentTemplate, "incidentTemplate");

            // When the span's LoadProperties is false, the row is ignored and the entity is
            // returned holding only what it already had.
            if (incidentTemplate.LoadSpan.LoadProperties)
            {
                // The entity is marked as loading while properties are assigned from the row. The
                // mark is cleared once all assignments are done.
                incidentTemplate.SetLoadingStatus(true);

                // A column is copied only when the span asks for it and the property is not Dirty,
                // the same test GetColumnsToSelect uses. A dirty property keeps its unsaved value,
                // and its column was not selected anyway, so the two tests must stay in step.
                if (incidentTemplate.LoadSpan.Guid.Load && incidentTemplate.LoadSpan.Guid.State != LoadSpanState.Dirty)
                {
                    // Guid.Empty is the value passed as fallback, matching the insert rule that
                    // stores Guid.Empty as NULL.
                    incidentTemplate.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
                }

                if (incidentTemplate.LoadSpan.Name.Load && incidentTemplate.LoadSpan.Name.State != LoadSpanState.Dirty)
                {
                    // String columns pass String.Empty as the fallback, so a NULL NAME comes back
                    // as an empty string, not null.
                    incidentTemplate.Name = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Name, String.Empty);
                }

                if (incidentTemplate.LoadSpan.IssueDescription.Load && incidentTemplate.LoadSpan.IssueDescription.State != LoadSpanState.Dirty)
                {
                    // IssueDescription falls back to String.Empty as well.
                    incidentTemplate.IssueDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IssueDescription, String.Empty);
                }

                if (incidentTemplate.LoadSpan.IssueResolution.Load && incidentTemplate.LoadSpan.IssueResolution.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.IssueResolution = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IssueResolution, String.Empty);
                }

                if (incidentTemplate.LoadSpan.DaysToFollowup.Load && incidentTemplate.LoadSpan.DaysToFollowup.State != LoadSpanState.Dirty)
                {
                    // Integer columns pass 0 as the fallback.
                    incidentTemplate.DaysToFollowup = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DaysToFollowup, 0);
                }

                if (incidentTemplate.LoadSpan.FollowupEnabled.Load && incidentTemplate.LoadSpan.FollowupEnabled.State != LoadSpanState.Dirty)
                {
                    // Boolean columns pass false as the fallback.
                    incidentTemplate.FollowupEnabled = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FollowupEnabled, false);
                }

                if (incidentTemplate.LoadSpan.AvailableToCustomers.Load && incidentTemplate.LoadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.AvailableToCustomers = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToCustomers, false);
                }

                if (incidentTemplate.LoadSpan.AvailableToReps.Load && incidentTemplate.LoadSpan.AvailableToReps.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.AvailableToReps = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AvailableToReps, false);
                }

                if (incidentTemplate.LoadSpan.AutoClose.Load && incidentTemplate.LoadSpan.AutoClose.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.AutoClose = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoClose, false);
                }

                if (incidentTemplate.LoadSpan.AutoRecordTime.Load && incidentTemplate.LoadSpan.AutoRecordTime.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.AutoRecordTime = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoRecordTime, false);
                }

                if (incidentTemplate.LoadSpan.TimeWorkedHours.Load && incidentTemplate.LoadSpan.TimeWorkedHours.State != LoadSpanState.Dirty)
                {
                    // Hours and minutes are read separately with 0 as the fallback for each.
                    incidentTemplate.TimeWorkedHours = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TimeWorkedHours, 0);
                }

                if (incidentTemplate.LoadSpan.TimeWorkedMinutes.Load && incidentTemplate.LoadSpan.TimeWorkedMinutes.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.TimeWorkedMinutes = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TimeWorkedMinutes, 0);
                }

                if (incidentTemplate.LoadSpan.DisplayCallScript.Load && incidentTemplate.LoadSpan.DisplayCallScript.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.DisplayCallScript = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DisplayCallScript, false);
                }

                if (incidentTemplate.LoadSpan.ShortDescription.Load && incidentTemplate.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
                {
                    // ShortDescription, Header and Footer follow the String.Empty rule.
                    incidentTemplate.ShortDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShortDescription, String.Empty);
                }

                if (incidentTemplate.LoadSpan.Header.Load && incidentTemplate.LoadSpan.Header.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.Header = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Header, String.Empty);
                }

                if (incidentTemplate.LoadSpan.Footer.Load && incidentTemplate.LoadSpan.Footer.State != LoadSpanState.Dirty)
                {
                    incidentTemplate.Footer = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Footer, String.Empty);
                }

                if (incidentTemplate.LoadSpan.AppendText.Load && incidentTemplate.LoadSpan.AppendText.State != LoadSpanState.Dirty)
                {
                    // AppendText is read as a Boolean, matching how it is written.
                    incidentTemplate.AppendText = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AppendText, false);
                }

                if (incidentTemplate.LoadSpan.RouteMethod.Load && incidentTemplate.LoadSpan.RouteMethod.State != LoadSpanState.Dirty)
                {
                    // -1 is the fallback for the route method, and it is cast to
                    // IncidentRouteMethod whether or not the enum defines that value, since C#
                    // enum casts do no range check.
                    incidentTemplate.RouteMethod = (IncidentRouteMethod)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteMethod, -1);
                }

                if (incidentTemplate.LoadSpan.Priority.Load && incidentTemplate.LoadSpan.Priority.State != LoadSpanState.Dirty)
                {
                    // Priority uses the same -1 fallback and unchecked enum cast.
                    incidentTemplate.Priority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Priority, -1);
                }

                // relatedIdentifier is shared by every foreign-key block below and reassigned
                // before each use.
                int relatedIdentifier = 0;

                if (incidentTemplate.LoadSpan.OpenStatus.Load && incidentTemplate.LoadSpan.OpenStatus.State != LoadSpanState.Dirty)
                {
                    // 0 is the fallback, so a NULL foreign key reads as 0 and goes to the else
                    // branch below.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.OpenStatusIdentifier, 0);

                    // Worked example: OpenStatus currently holds IncidentStatus 7. A row value of
                    // 7 keeps that object and anything already loaded on it; 9 replaces it with
                    // new IncidentStatus(9); NULL or 0 replaces it with new IncidentStatus().
                    if (relatedIdentifier > 0)
                    {
                        // Comparing identifiers keeps a matching reference instead of swapping it
                        // for a bare object carrying only the key.
                        if (relatedIdentifier != incidentTemplate.OpenStatus.Identifier)
                        {
                            incidentTemplate.OpenStatus = new IncidentStatus(relatedIdentifier);
                        }
                    }
                    else
                    {
                        // When the column is NULL or 0 the property is set to a fresh object
                        // rather than null.
                        incidentTemplate.OpenStatus = new IncidentStatus();
                    }
                }

                if (incidentTemplate.LoadSpan.ClosedStatus.Load && incidentTemplate.LoadSpan.ClosedStatus.State != LoadSpanState.Dirty)
                {
                    // ClosedStatus is resolved from ID_CLOSED_STATUS with the same keep, replace
                    // or reset rule.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedStatusIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.ClosedStatus.Identifier)
                        {
                            // Only the key is set on the new status; its other properties are not
                            // read here.
                            incidentTemplate.ClosedStatus = new IncidentStatus(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.ClosedStatus = new IncidentStatus();
                    }
                }

                if (incidentTemplate.LoadSpan.Assignee.Load && incidentTemplate.LoadSpan.Assignee.State != LoadSpanState.Dirty)
                {
                    // Assignee uses the same rule and builds SupportRepresentative objects.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.Assignee.Identifier)
                        {
                            // A changed assignee key replaces the reference with a representative
                            // carrying only that key.
                            incidentTemplate.Assignee = new SupportRepresentative(relatedIdentifier);
                        }
                    }
                    else
                    {
                        // No assignee in the row leaves a fresh SupportRepresentative in place.
                        incidentTemplate.Assignee = new SupportRepresentative();
                    }
                }

                if (incidentTemplate.LoadSpan.AssigneeGroup.Load && incidentTemplate.LoadSpan.AssigneeGroup.State != LoadSpanState.Dirty)
                {
                    // AssigneeGroup is resolved into Group objects.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeGroupIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.AssigneeGroup.Identifier)
                        {
                            incidentTemplate.AssigneeGroup = new Group(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.AssigneeGroup = new Group();
                    }
                }

                if (incidentTemplate.LoadSpan.ServiceLevelAgreement.Load && incidentTemplate.LoadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
                {
                    // The SLA key from ID_SLA becomes a ServiceLevelAgreement reference.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceLevelAgreementIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.ServiceLevelAgreement.Identifier)
                        {
                            incidentTemplate.ServiceLevelAgreement = new ServiceLevelAgreement(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.ServiceLevelAgreement = new ServiceLevelAgreement();
                    }
                }

                if (incidentTemplate.LoadSpan.Category.Load && incidentTemplate.LoadSpan.Category.State != LoadSpanState.Dirty)
                {
                    // Category follows the same three-way rule.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.Category.Identifier)
                        {
                            incidentTemplate.Category = new Category(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.Category = new Category();
                    }
                }

                if (incidentTemplate.LoadSpan.LoadBalancedRouteGroup.Load && incidentTemplate.LoadSpan.LoadBalancedRouteGroup.State != LoadSpanState.Dirty)
                {
                    // LoadBalancedRouteGroup also produces Group objects, independent of
                    // AssigneeGroup.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LoadBalancedRouteGroupIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.LoadBalancedRouteGroup.Identifier)
                        {
                            incidentTemplate.LoadBalancedRouteGroup = new Group(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.LoadBalancedRouteGroup = new Group();
                    }
                }

                if (incidentTemplate.LoadSpan.LoadBalancedRouteLocation.Load && incidentTemplate.LoadSpan.LoadBalancedRouteLocation.State != LoadSpanState.Dirty)
                {
                    // The location key becomes a Location reference.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LoadBalancedRouteLocationIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.LoadBalancedRouteLocation.Identifier)
                        {
                            incidentTemplate.LoadBalancedRouteLocation = new Location(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.LoadBalancedRouteLocation = new Location();
                    }
                }

                if (incidentTemplate.LoadSpan.DefaultMapping.Load && incidentTemplate.LoadSpan.DefaultMapping.State != LoadSpanState.Dirty)
                {
                    // DefaultMapping is resolved last, into UrgencyImpactMapping objects.
                    relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DefaultMappingIdentifier, 0);

                    if (relatedIdentifier > 0)
                    {
                        if (relatedIdentifier != incidentTemplate.DefaultMapping.Identifier)
                        {
                            incidentTemplate.DefaultMapping = new UrgencyImpactMapping(relatedIdentifier);
                        }
                    }
                    else
                    {
                        incidentTemplate.DefaultMapping = new UrgencyImpactMapping();
                    }
                }

                // The loading mark is cleared only after every property and link has been
                // assigned.
                incidentTemplate.SetLoadingStatus(false);
            }

            // The same object that was passed in is returned, so callers may use the return value
            // or keep their own reference.
            return incidentTemplate;
        }

        /// <summary>
        /// Builds the select statement for the supplied load span and query.
        /// </summary>
        protected string GetSelectStatement(IncidentTemplateLoadSpan loadSpan, EntityQuery entityQuery)
        {
            // The statement is built from the span and the optional query: columns, optional row
            // numbering, joins, WHERE, then ORDER BY or a paging wrapper.
            ValidateLoadSpan(loadSpan, "loadSpan");

            StringBuilder statement = new StringBuilder("SELECT ");
            // The column list is kept in a variable because paging repeats it in the outer SELECT.
            string columns = GetColumnsToSelect(loadSpan);
            statement.Append(columns);

            // Paging adds a ROW_NUMBER column ordered by the resolved sort expression, or by
            // INCIDENT_TEMPLATES.ID when none is given, because ROW_NUMBER needs an ORDER BY.
            if (entityQuery != null && entityQuery.EnablePaging)
            {
                statement.Append(", ROW_NUMBER() OVER(ORDER BY ");

                if (String.IsNullOrEmpty(entityQuery.SortExpression))
                {
                    statement.Append(String.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
                }
                else
                {
                    statement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
                }

                // The row number is aliased RowNum so the outer query can filter and order on it.
                statement.Append(") as RowNum");
            }

            // The spaces around the table name keep it apart from the join and WHERE text appended
            // next.
            statement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

            if (entityQuery != null)
            {
                // Joins are resolved through AddJoinsForPropertyName before the WHERE clause,
                // which may use their aliases through ResolvePropertyName.
                statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
                statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            // ORDER BY is added only without paging. With paging, the order comes from ROW_NUMBER
            // and the outer ORDER BY RowNum.
            if (entityQuery != null && !String.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
            {
                statement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
            }

            if (entityQuery != null && entityQuery.EnablePaging)
            {
                // Wraps the inner query as 'SELECT cols FROM (inner) as INCIDENT_TEMPLATES WHERE
                // RowNum BETWEEN a AND b ORDER BY RowNum'. The derived table reuses the table name
                // as its alias, so the table-qualified names in cols still resolve against it.
                statement.Insert(0, String.Format("SELECT {0} FROM (", columns));
                // RowNum starts at 1 while StartRowIndex starts at 0. Example: StartRowIndex 20
                // and MaximumRows 10 give BETWEEN 21 AND 30; StartRowIndex 0 and MaximumRows 0
                // give BETWEEN 1 AND 0, which selects no rows.
                statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
            }

            // The resulting text is returned for GetReader to execute with whatever parameters are
            // staged.
            return statement.ToString();
        }

        /// <summary>
        /// Builds the list of columns to select for the supplied load span.
        /// </summary>
        protected string GetColumnsToSelect(IncidentTemplateLoadSpan loadSpan)
        {
            // ID is put first regardless of the span, since the paths that build entities from
            // rows read it.
            StringBuilder columns = new StringBuilder();
            columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

            // Each column uses the same Load-and-not-Dirty test as LoadFromReader. If
            // LoadFromReader read a column left out here, the reader would be asked for a column
            // it does not have.
            if (loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
            {
                // Names are bracketed, qualified and separated by ', ', for example ',
                // INCIDENT_TEMPLATES.[GUID]'.
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
            }

            if (loadSpan.Name.Load && loadSpan.Name.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Name);
            }

            if (loadSpan.IssueDescription.Load && loadSpan.IssueDescription.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IssueDescription);
            }

            if (loadSpan.IssueResolution.Load && loadSpan.IssueResolution.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IssueResolution);
            }

            if (loadSpan.DaysToFollowup.Load && loadSpan.DaysToFollowup.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DaysToFollowup);
            }

            if (loadSpan.FollowupEnabled.Load && loadSpan.FollowupEnabled.State != LoadSpanState.Dirty)
            {
                // FollowupEnabled is selected under the same test as the other flags.
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FollowupEnabled);
            }

            if (loadSpan.AvailableToCustomers.Load && loadSpan.AvailableToCustomers.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToCustomers);
            }

            if (loadSpan.AvailableToReps.Load && loadSpan.AvailableToReps.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AvailableToReps);
            }

            if (loadSpan.AutoClose.Load && loadSpan.AutoClose.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoClose);
            }

            if (loadSpan.AutoRecordTime.Load && loadSpan.AutoRecordTime.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoRecordTime);
            }

            if (loadSpan.TimeWorkedHours.Load && loadSpan.TimeWorkedHours.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TimeWorkedHours);
            }

            if (loadSpan.TimeWorkedMinutes.Load && loadSpan.TimeWorkedMinutes.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TimeWorkedMinutes);
            }

            if (loadSpan.DisplayCallScript.Load && loadSpan.DisplayCallScript.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DisplayCallScript);
            }

            if (loadSpan.ShortDescription.Load && loadSpan.ShortDescription.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShortDescription);
            }

            if (loadSpan.Header.Load && loadSpan.Header.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Header);
            }

            if (loadSpan.Footer.Load && loadSpan.Footer.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Footer);
            }

            if (loadSpan.AppendText.Load && loadSpan.AppendText.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AppendText);
            }

            if (loadSpan.RouteMethod.Load && loadSpan.RouteMethod.State != LoadSpanState.Dirty)
            {
                // The RouteMethod property selects the LOAD_BALANCED_ROUTE_METHOD column.
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteMethod);
            }

            if (loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Priority);
            }

            // For links only the foreign-key column is selected, here ID_OPEN_STATUS.
            // LoadFromReader turns it into a reference object carrying just that key.
            if (loadSpan.OpenStatus.Load && loadSpan.OpenStatus.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.OpenStatusIdentifier);
            }

            if (loadSpan.ClosedStatus.Load && loadSpan.ClosedStatus.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedStatusIdentifier);
            }

            if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
            {
                // ID_ASSIGNEE is selected for the Assignee link.
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
            }

            if (loadSpan.AssigneeGroup.Load && loadSpan.AssigneeGroup.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeGroupIdentifier);
            }

            if (loadSpan.ServiceLevelAgreement.Load && loadSpan.ServiceLevelAgreement.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceLevelAgreementIdentifier);
            }

            if (loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
            }

            if (loadSpan.LoadBalancedRouteGroup.Load && loadSpan.LoadBalancedRouteGroup.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LoadBalancedRouteGroupIdentifier);
            }

            if (loadSpan.LoadBalancedRouteLocation.Load && loadSpan.LoadBalancedRouteLocation.State != LoadSpanState.Dirty)
            {
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LoadBalancedRouteLocationIdentifier);
            }

            if (loadSpan.DefaultMapping.Load && loadSpan.DefaultMapping.State != LoadSpanState.Dirty)
            {
                // ID_DEFAULT_MAPPING is the last possible column.
                columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DefaultMappingIdentifier);
            }

            // Example: a span loading only Name and Priority, neither dirty, gives
            // 'INCIDENT_TEMPLATES.ID, INCIDENT_TEMPLATES.[NAME], INCIDENT_TEMPLATES.[PRIORITY]'.
            return columns.ToString();
        }

        /// <summary>
        /// Gets another incident template with the same name as the supplied one, if any.
        /// </summary>
        internal virtual IncidentTemplate GetDuplicateEntity(IncidentTemplate incidentTemplate, IncidentTemplateLoadSpan loadSpan)
        {
            // Both the entity and the span are checked before any parameter is staged.
            ValidateEntity(incidentTemplate, "incidentTemplate", false);
            ValidateLoadSpan(loadSpan, "loadSpan");

            IDataReader reader = null;
            // The condition starts with 'ID != @identifier ', so the entity's own row is excluded
            // and a saved template does not count as its own duplicate.
            StringBuilder condition = new StringBuilder();
            condition.Append(DataDefinitionsBase.Identifier);
            condition.Append(" != @identifier ");

            try
            {
                // The entity's Identifier is bound for the exclusion test.
                DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incidentTemplate.Identifier);
                // @Name is bound with NameColumn, VarChar of 50.
                DataAccessService.AddParameter("@Name", DataDefinitionsBase.NameColumn, incidentTemplate.Name);

                // Comparing LOWER of both sides makes the match case-insensitive whatever the
                // column collation, so 'Printer' and 'PRINTER' count as duplicates. The full
                // condition reads 'ID != @identifier  AND LOWER([NAME]) = LOWER(@Name)'.
                condition.Append(" AND LOWER(");
                condition.AppendFormat("[{0}]", DataDefinitionsBase.Name);
                condition.Append(") = LOWER(@Name)");

                EntityQuery entityQuery = new EntityQuery();
                // The condition is passed as the query's custom WHERE condition; the query has no
                // sort or paging.
                entityQuery.CustomWhereCondition = condition.ToString();

                // GetReader uses the fixed timeout 30, and this method has no deadlock retry,
                // unlike the Load overloads.
                reader = GetReader(loadSpan, entityQuery);

                // Only the first match is returned; further duplicates are not read.
                if (reader != null && reader.Read())
                {
                    // The duplicate is built from its own ID and the caller's span, separate from
                    // the entity being checked.
                    IncidentTemplate duplicate = new IncidentTemplate(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
                    return LoadFromReader(duplicate, reader);
                }

                // null means no other template has the same name, compared without regard to case.
                return null;
            }
            finally
            {
                // Parameters are cleared before the reader is closed. Both happen on success, on
                // no match and on errors.
                DataAccessService.ClearParameters();

                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Holds the column names and ColumnInfo bindings used by the statements above, plus two
        /// static helpers that EntityQuery calls through delegates. One helper turns property names
        /// into column text, and the other adds the joins those names need. Both build the alias
        /// '{joined table}__{foreign key column}', and the two must match for joined columns to
        /// resolve.
        /// </summary>
        internal class DataDefinitionsBase
        {
	        /// <summary>
	        ///	DataAccessService definition for database table INCIDENT_TEMPLATES.
	        /// </summary>
            public const string Table = "INCIDENT_TEMPLATES";

	        /// <summary>
	        ///	DataAccessService definition for database column ID.
	        /// </summary>
	        public const string Identifier = "ID";
            /// <summary>
	        ///	DataAccessService definition for database column GUID.
	        /// </summary>
	        public const string Guid = "GUID";
    
    
            /// <summary>
	        ///	DataAccessService definition for database column NAME.
	        /// </summary>
	        public const string Name = "NAME";
            /// <summary>
	        ///	DataAccessService definition for database column PROBLEM.
	        /// </summary>
	        public const string IssueDescription = "PROBLEM";
            /// <summary>
	        ///	DataAccessService definition for database column RESOLUTION.
	        /// </summary>
	        public const string IssueResolution = "RESOLUTION";
            /// <summary>
	        ///	DataAccessService definition for database column DAYS_TO_FOLLOWUP.
	        /// </summary>
	        public const string DaysToFollowup = "DAYS_TO_FOLLOWUP";
            /// <summary>
	        ///	DataAccessService definition for database column FOLLOWUP_ENABLED.
	        /// </summary>
	        public const string FollowupEnabled = "FOLLOWUP_ENABLED";
            /// <summary>
	        ///	DataAccessService definition for database column AVAILABLE_TO_CUSTOMERS.
	        /// </summary>
	        public const string AvailableToCustomers = "AVAILABLE_TO_CUSTOMERS";
            /// <summary>
	        ///	DataAccessService definition for database column AVAILABLE_TO_REPS.
	        /// </summary>
	        public const string AvailableToReps = "AVAILABLE_TO_REPS";
            /// <summary>
	        ///	DataAccessService definition for database column AUTO_CLOSE.
	        /// </summary>
	        public const string AutoClose = "AUTO_CLOSE";
            /// <summary>
	        ///	DataAccessService definition for database column AUTO_RECORD_TIME.
	        /// </summary>
	        public const string AutoRecordTime = "AUTO_RECORD_TIME";
            /// <summary>
	        ///	DataAccessService definition for database column TIME_WORKED_HOURS.
	        /// </summary>
	        public const string TimeWorkedHours = "TIME_WORKED_HOURS";
            /// <summary>
	        ///	DataAccessService definition for database column TIME_WORKED_MINUTES.
	        /// </summary>
	        public const string TimeWorkedMinutes = "TIME_WORKED_MINUTES";
            /// <summary>
	        ///	DataAccessService definition for database column DISPLAY_CALL_SCRIPT.
	        /// </summary>
	        public const string DisplayCallScript = "DISPLAY_CALL_SCRIPT";
            /// <summary>
	        ///	DataAccessService definition for database column SHORT_DESCRIPTION.
	        /// </summary>
	        public const string ShortDescription = "SHORT_DESCRIPTION";
            /// <summary>
	        ///	DataAccessService definition for database column HEADER.
	        /// </summary>
	        public const string Header = "HEADER";
            /// <summary>
	        ///	DataAccessService definition for database column FOOTER.
	        /// </summary>
	        public const string Footer = "FOOTER";
            /// <summary>
	        ///	DataAccessService definition for database column APPEND_TEXT.
	        /// </summary>
	        public const string AppendText = "APPEND_TEXT";
            
            /// <summary>
	        ///	DataAccessService definition for database column LOAD_BALANCED_ROUTE_METHOD.
	        /// </summary>
	        public const string RouteMethod = "LOAD_BALANCED_ROUTE_METHOD";
            /// <summary>
	        ///	DataAccessService definition for database column PRIORITY.
	        /// </summary>
	        public const string Priority = "PRIORITY";
            /// <summary>
	        ///	DataAccessService definition for database column ID_OPEN_STATUS.
	        /// </summary>
	        public const string OpenStatusIdentifier = "ID_OPEN_STATUS";
            /// <summary>
	        ///	DataAccessService definition for database column ID_CLOSED_STATUS.
	        /// </summary>
	        public const string ClosedStatusIdentifier = "ID_CLOSED_STATUS";
            /// <summary>
	        ///	DataAccessService definition for database column ID_ASSIGNEE.
	        /// </summary>
	        public const string AssigneeIdentifier = "ID_ASSIGNEE";
            /// <summary>
	        ///	DataAccessService definition for database column ID_ASSIGNEE_GROUP.
	        /// </summary>
	        public const string AssigneeGroupIdentifier = "ID_ASSIGNEE_GROUP";
            /// <summary>
	        ///	DataAccessService definition for database column ID_SLA.
	        /// </summary>
	        public const string ServiceLevelAgreementIdentifier = "ID_SLA";
            /// <summary>
	        ///	DataAccessService definition for database column ID_CATEGORY.
	        /// </summary>
	        public const string CategoryIdentifier = "ID_CATEGORY";
            /// <summary>
	        ///	DataAccessService definition for database column ID_LOAD_BALANCED_ROUTE_GROUP.
	        /// </summary>
	        public const string LoadBalancedRouteGroupIdentifier = "ID_LOAD_BALANCED_ROUTE_GROUP";
            /// <summary>
	        ///	DataAccessService definition for database column ID_LOAD_BALANCED_ROUTE_LOCATION.
	        /// </summary>
	        public const string LoadBalancedRouteLocationIdentifier = "ID_LOAD_BALANCED_ROUTE_LOCATION";
            /// <summary>
	        ///	DataAccessService definition for database column ID_DEFAULT_MAPPING.
	        /// </summary>
	        public const string DefaultMappingIdentifier = "ID_DEFAULT_MAPPING";
            
	        /// <summary>
	        ///	DataAccessService definition for database column ID.
	        /// </summary>
	        public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int32);

	        /// <summary>
	        ///	DataAccessService definition for database column GUID.
	        /// </summary>
	        public static readonly ColumnInfo GuidColumn = new ColumnInfo("GUID", ParameterType.Guid, 16);
    
	        /// <summary>
	        ///	DataAccessService definition for database column NAME.
	        /// </summary>
	        public static readonly ColumnInfo NameColumn = new ColumnInfo("NAME", ParameterType.VarChar, 50);
            /// <summary>
	        ///	DataAccessService definition for database column PROBLEM.
	        /// </summary>
	        public static readonly ColumnInfo IssueDescriptionColumn = new ColumnInfo("PROBLEM", ParameterType.Text);
            /// <summary>
	        ///	DataAccessService definition for database column RESOLUTION.
	        /// </summary>
	        public static readonly ColumnInfo IssueResolutionColumn = new ColumnInfo("RESOLUTION", ParameterType.Text);
            /// <summary>
	        ///	DataAccessService definition for database column DAYS_TO_FOLLOWUP.
	        /// </summary>
	        public static readonly ColumnInfo DaysToFollowupColumn = new ColumnInfo("DAYS_TO_FOLLOWUP", ParameterType.Int32, 4);
            /// <summary>
	        ///	DataAccessService definition for database column FOLLOWUP_ENABLED.
	        /// </summary>
	        public static readonly ColumnInfo FollowupEnabledColumn = new ColumnInfo("FOLLOWUP_ENABLED", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column AVAILABLE_TO_CUSTOMERS.
	        /// </summary>
	        public static readonly ColumnInfo AvailableToCustomersColumn = new ColumnInfo("AVAILABLE_TO_CUSTOMERS", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column AVAILABLE_TO_REPS.
	        /// </summary>
	        public static readonly ColumnInfo AvailableToRepsColumn = new ColumnInfo("AVAILABLE_TO_REPS", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column AUTO_CLOSE.
	        /// </summary>
	        public static readonly ColumnInfo AutoCloseColumn = new ColumnInfo("AUTO_CLOSE", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column AUTO_RECORD_TIME.
	        /// </summary>
	        public static readonly ColumnInfo AutoRecordTimeColumn = new ColumnInfo("AUTO_RECORD_TIME", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column TIME_WORKED_HOURS.
	        /// </summary>
	        public static readonly ColumnInfo TimeWorkedHoursColumn = new ColumnInfo("TIME_WORKED_HOURS", ParameterType.Int32, 4);
            /// <summary>
	        ///	DataAccessService definition for database column TIME_WORKED_MINUTES.
	        /// </summary>
	        public static readonly ColumnInfo TimeWorkedMinutesColumn = new ColumnInfo("TIME_WORKED_MINUTES", ParameterType.Int32, 4);
            /// <summary>
	        ///	DataAccessService definition for database column DISPLAY_CALL_SCRIPT.
	        /// </summary>
	        public static readonly ColumnInfo DisplayCallScriptColumn = new ColumnInfo("DISPLAY_CALL_SCRIPT", ParameterType.Boolean, 1);
            /// <summary>
	        ///	DataAccessService definition for database column SHORT_DESCRIPTION.
	        /// </summary>
	        public static readonly ColumnInfo ShortDescriptionColumn = new ColumnInfo("SHORT_DESCRIPTION", ParameterType.VarChar, 100);
            /// <summary>
	        ///	DataAccessService definition for database column HEADER.
	        /// </summary>
	        public static readonly ColumnInfo HeaderColumn = new ColumnInfo("HEADER", ParameterType.Text);
            /// <summary>
	        ///	DataAccessService definition for database column FOOTER.
	        /// </summary>
	        public static readonly ColumnInfo FooterColumn = new ColumnInfo("FOOTER", ParameterType.Text);
            /// <summary>
	        ///	DataAccessService definition for database column APPEND_TEXT.
	        /// </summary>
	        public static readonly ColumnInfo AppendTextColumn = new ColumnInfo("APPEND_TEXT", ParameterType.Boolean, 1);
            
	        /// <summary>
	        ///	DataAccessService definition for database column LOAD_BALANCED_ROUTE_METHOD.
	        /// </summary>
	        public static readonly ColumnInfo RouteMethodColumn = new ColumnInfo("LOAD_BALANCED_ROUTE_METHOD", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column PRIORITY.
	        /// </summary>
	        public static readonly ColumnInfo PriorityColumn = new ColumnInfo("PRIORITY", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_OPEN_STATUS.
	        /// </summary>
	        public static readonly ColumnInfo OpenStatusIdentifierColumn = new ColumnInfo("ID_OPEN_STATUS", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_CLOSED_STATUS.
	        /// </summary>
	        public static readonly ColumnInfo ClosedStatusIdentifierColumn = new ColumnInfo("ID_CLOSED_STATUS", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_ASSIGNEE.
	        /// </summary>
	        public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_ASSIGNEE_GROUP.
	        /// </summary>
	        public static readonly ColumnInfo AssigneeGroupIdentifierColumn = new ColumnInfo("ID_ASSIGNEE_GROUP", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_SLA.
	        /// </summary>
	        public static readonly ColumnInfo ServiceLevelAgreementIdentifierColumn = new ColumnInfo("ID_SLA", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_CATEGORY.
	        /// </summary>
	        public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_LOAD_BALANCED_ROUTE_GROUP.
	        /// </summary>
	        public static readonly ColumnInfo LoadBalancedRouteGroupIdentifierColumn = new ColumnInfo("ID_LOAD_BALANCED_ROUTE_GROUP", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_LOAD_BALANCED_ROUTE_LOCATION.
	        /// </summary>
	        public static readonly ColumnInfo LoadBalancedRouteLocationIdentifierColumn = new ColumnInfo("ID_LOAD_BALANCED_ROUTE_LOCATION", ParameterType.Int32);
            /// <summary>
	        ///	DataAccessService definition for database column ID_DEFAULT_MAPPING.
	        /// </summary>
	        public static readonly ColumnInfo DefaultMappingIdentifierColumn = new ColumnInfo("ID_DEFAULT_MAPPING", ParameterType.Int32);

            
            /// <summary>
            /// Resolves the name of the column in the data source using the supplied property name..
            /// </summary>
            public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
            {
                // A missing alias means the property belongs to this table itself. Nested calls
                // from other providers pass their join alias instead.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // The prefix ends in a dot so replacements yield 'alias.COLUMN'.
                String tableAliasPrefix = tableAlias + ".";

                // Related paths drop their prefix and hand the rest to the related provider's
                // resolver with the alias '{status table}__ID_OPEN_STATUS', the same alias
                // AddJoinsForPropertyName gives the joined table. Example: 'OpenStatus.Name' is
                // resolved as 'Name' against that alias.
                if (valueContainingPropertyName.StartsWith("OpenStatus."))
                {
                    // String.Replace removes every occurrence of the prefix in the text, not only
                    // the leading one.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("OpenStatus.", String.Empty);
                    return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, OpenStatusIdentifier)); 
                }

                // ClosedStatus joins the same status table under a different alias, so conditions
                // on the two links stay separate.
                if (valueContainingPropertyName.StartsWith("ClosedStatus."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedStatus.", String.Empty);
                    return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, ClosedStatusIdentifier)); 
                }

                // Assignee paths go to the representative resolver under the alias built with
                // ID_ASSIGNEE.
                if (valueContainingPropertyName.StartsWith("Assignee."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", String.Empty);
                    return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier)); 
                }

                // 'AssigneeGroup.' does not start with 'Assignee.', so the two prefixes cannot
                // catch each other's paths.
                if (valueContainingPropertyName.StartsWith("AssigneeGroup."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("AssigneeGroup.", String.Empty);
                    return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, AssigneeGroupIdentifier)); 
                }

                // Agreement paths resolve against the alias built with ID_SLA.
                if (valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", String.Empty);
                    return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, ServiceLevelAgreementIdentifier)); 
                }

                // Category paths resolve against the alias built with ID_CATEGORY.
                if (valueContainingPropertyName.StartsWith("Category."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", String.Empty);
                    return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", CategoryProviderBase.DataDefinitionsBase.Table, CategoryIdentifier)); 
                }

                // LoadBalancedRouteGroup uses the group resolver like AssigneeGroup, but under a
                // different alias, so both can appear in one query.
                if (valueContainingPropertyName.StartsWith("LoadBalancedRouteGroup."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteGroup.", String.Empty);
                    return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, LoadBalancedRouteGroupIdentifier)); 
                }

                // Location paths resolve against the alias built with
                // ID_LOAD_BALANCED_ROUTE_LOCATION.
                if (valueContainingPropertyName.StartsWith("LoadBalancedRouteLocation."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteLocation.", String.Empty);
                    return LocationProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", LocationProviderBase.DataDefinitionsBase.Table, LoadBalancedRouteLocationIdentifier)); 
                }

                // Mapping paths resolve against the alias built with ID_DEFAULT_MAPPING.
                if (valueContainingPropertyName.StartsWith("DefaultMapping."))
                {
                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", String.Empty);
                    return UrgencyImpactMappingProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, String.Format("{0}__{1}", UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table, DefaultMappingIdentifier)); 
                }

                // Own properties match either the bare name or the name followed by a space, which
                // lets sort text such as 'Identifier DESC' through. 'IdentifierX' matches neither
                // and falls through.
                if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
                {
                    // Example with no alias: 'Identifier DESC' becomes 'INCIDENT_TEMPLATES.ID
                    // DESC'.
                    return valueContainingPropertyName.Replace("Identifier", tableAliasPrefix + Identifier);
                }

                if (valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
                {
                    // Example: 'Guid' becomes 'INCIDENT_TEMPLATES.GUID'.
                    return valueContainingPropertyName.Replace("Guid", tableAliasPrefix + Guid);
                }

                if (valueContainingPropertyName.Equals("Name") || valueContainingPropertyName.StartsWith("Name "))
                {
                    // Example: 'Name ASC' becomes 'INCIDENT_TEMPLATES.NAME ASC'. Unlike
                    // GetColumnsToSelect, the column is not bracketed.
                    return valueContainingPropertyName.Replace("Name", tableAliasPrefix + Name);
                }

                if (valueContainingPropertyName.Equals("IssueDescription") || valueContainingPropertyName.StartsWith("IssueDescription "))
                {
                    // The IssueDescription property maps to the PROBLEM column.
                    return valueContainingPropertyName.Replace("IssueDescription", tableAliasPrefix + IssueDescription);
                }

                if (valueContainingPropertyName.Equals("IssueResolution") || valueContainingPropertyName.StartsWith("IssueResolution "))
                {
                    // The IssueResolution property maps to RESOLUTION.
                    return valueContainingPropertyName.Replace("IssueResolution", tableAliasPrefix + IssueResolution);
                }

                if (valueContainingPropertyName.Equals("DaysToFollowup") || valueContainingPropertyName.StartsWith("DaysToFollowup "))
                {
                    // DaysToFollowup maps to DAYS_TO_FOLLOWUP.
                    return valueContainingPropertyName.Replace("DaysToFollowup", tableAliasPrefix + DaysToFollowup);
                }

                if (valueContainingPropertyName.Equals("FollowupEnabled") || valueContainingPropertyName.StartsWith("FollowupEnabled "))
                {
                    return valueContainingPropertyName.Replace("FollowupEnabled", tableAliasPrefix + FollowupEnabled);
                }

                if (valueContainingPropertyName.Equals("AvailableToCustomers") || valueContainingPropertyName.StartsWith("AvailableToCustomers "))
                {
                    return valueContainingPropertyName.Replace("AvailableToCustomers", tableAliasPrefix + AvailableToCustomers);
                }

                if (valueContainingPropertyName.Equals("AvailableToReps") || valueContainingPropertyName.StartsWith("AvailableToReps "))
                {
                    return valueContainingPropertyName.Replace("AvailableToReps", tableAliasPrefix + AvailableToReps);
                }

                if (valueContainingPropertyName.Equals("AutoClose") || valueContainingPropertyName.StartsWith("AutoClose "))
                {
                    return valueContainingPropertyName.Replace("AutoClose", tableAliasPrefix + AutoClose);
                }

                if (valueContainingPropertyName.Equals("AutoRecordTime") || valueContainingPropertyName.StartsWith("AutoRecordTime "))
                {
                    return valueContainingPropertyName.Replace("AutoRecordTime", tableAliasPrefix + AutoRecordTime);
                }

                if (valueContainingPropertyName.Equals("TimeWorkedHours") || valueContainingPropertyName.StartsWith("TimeWorkedHours "))
                {
                    // Hours and minutes resolve to their own columns, so each can be sorted on
                    // separately.
                    return valueContainingPropertyName.Replace("TimeWorkedHours", tableAliasPrefix + TimeWorkedHours);
                }

                if (valueContainingPropertyName.Equals("TimeWorkedMinutes") || valueContainingPropertyName.StartsWith("TimeWorkedMinutes "))
                {
                    return valueContainingPropertyName.Replace("TimeWorkedMinutes", tableAliasPrefix + TimeWorkedMinutes);
                }

                if (valueContainingPropertyName.Equals("DisplayCallScript") || valueContainingPropertyName.StartsWith("DisplayCallScript "))
                {
                    return valueContainingPropertyName.Replace("DisplayCallScript", tableAliasPrefix + DisplayCallScript);
                }

                if (valueContainingPropertyName.Equals("ShortDescription") || valueContainingPropertyName.StartsWith("ShortDescription "))
                {
                    // ShortDescription maps to SHORT_DESCRIPTION.
                    return valueContainingPropertyName.Replace("ShortDescription", tableAliasPrefix + ShortDescription);
                }

                if (valueContainingPropertyName.Equals("Header") || valueContainingPropertyName.StartsWith("Header "))
                {
                    return valueContainingPropertyName.Replace("Header", tableAliasPrefix + Header);
                }

                if (valueContainingPropertyName.Equals("Footer") || valueContainingPropertyName.StartsWith("Footer "))
                {
                    return valueContainingPropertyName.Replace("Footer", tableAliasPrefix + Footer);
                }

                if (valueContainingPropertyName.Equals("AppendText") || valueContainingPropertyName.StartsWith("AppendText "))
                {
                    // AppendText maps to APPEND_TEXT.
                    return valueContainingPropertyName.Replace("AppendText", tableAliasPrefix + AppendText);
                }

                if (valueContainingPropertyName.Equals("RouteMethod") || valueContainingPropertyName.StartsWith("RouteMethod "))
                {
                    // The RouteMethod property maps to LOAD_BALANCED_ROUTE_METHOD, so
                    // 'RouteMethod' becomes 'INCIDENT_TEMPLATES.LOAD_BALANCED_ROUTE_METHOD'.
                    return valueContainingPropertyName.Replace("RouteMethod", tableAliasPrefix + RouteMethod);
                }

                if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
                {
                    // Priority is the last property this resolver recognises.
                    return valueContainingPropertyName.Replace("Priority", tableAliasPrefix + Priority);
                }

                // Any other text ends here with NotSupportedException naming the input. This
                // includes a link name without a dot, such as 'Category'.
                throw new NotSupportedException(String.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
            }

            /// <summary>
            /// Adds any joins that may be necessary to resolve the supplied property name.
            /// </summary>           
            public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, Boolean innerJoin, string tableAlias)
            {
                // The parent alias defaults to the table name, matching the default in
                // ResolvePropertyName.
                if (String.IsNullOrEmpty(tableAlias))
                {
                    tableAlias = Table;
                }

                // joinTableAlias is captured by the TrueForAll lambdas, so it is assigned before
                // each check.
                String joinTableAlias = null;

                if (valueContainingPropertyName.StartsWith("OpenStatus."))
                {
                    // The alias is the status table name, two underscores, then ID_OPEN_STATUS.
                    joinTableAlias = String.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, OpenStatusIdentifier);

                    // A join is added only if no existing join text already contains the alias, so
                    // several conditions on OpenStatus paths share one join.
                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        // The text is ' INNER JOIN t AS a ON parent.ID_OPEN_STATUS = a.ID', or
                        // LEFT OUTER JOIN when innerJoin is false; LEFT OUTER keeps templates
                        // whose link is NULL. The joined key column is taken from this class's
                        // Identifier constant.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", IncidentStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, OpenStatusIdentifier, Identifier));
                    }
                }

                if (valueContainingPropertyName.StartsWith("ClosedStatus."))
                {
                    // ClosedStatus gets its own alias, so the status table can be joined twice
                    // without a name clash.
                    joinTableAlias = String.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, ClosedStatusIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        // The join condition uses ID_CLOSED_STATUS from the parent alias.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", IncidentStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ClosedStatusIdentifier, Identifier));
                    }
                }

                if (valueContainingPropertyName.StartsWith("Assignee."))
                {
                    // The Assignee alias is built from the representative table and ID_ASSIGNEE.
                    joinTableAlias = String.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        // The join is added once per alias, like the status joins.
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssigneeIdentifier, Identifier));
                    }

                    // The prefix is stripped so the remainder can be passed on.
                    valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", String.Empty);
                    // The representative provider adds joins for the remainder using the new alias
                    // as parent, which lets a path such as 'Assignee.X.Y' chain one join per
                    // level.
                    SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }

                if (valueContainingPropertyName.StartsWith("AssigneeGroup."))
                {
                    // AssigneeGroup gets a Group alias built with ID_ASSIGNEE_GROUP.
                    joinTableAlias = String.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, AssigneeGroupIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssigneeGroupIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("AssigneeGroup.", String.Empty);
                    // Deeper group paths are resolved by the group provider from this alias.
                    GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }

                if (valueContainingPropertyName.StartsWith("ServiceLevelAgreement."))
                {
                    // The agreement alias is built with ID_SLA.
                    joinTableAlias = String.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, ServiceLevelAgreementIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ServiceLevelAgreementIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceLevelAgreement.", String.Empty);
                    // Deeper agreement paths continue in the agreement provider.
                    ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }

                if (valueContainingPropertyName.StartsWith("Category."))
                {
                    // The Category alias is built with ID_CATEGORY.
                    joinTableAlias = String.Format("{0}__{1}", CategoryProviderBase.DataDefinitionsBase.Table, CategoryIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CategoryProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CategoryIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", String.Empty);
                    // Deeper category paths continue in the category provider from this alias.
                    CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }

                if (valueContainingPropertyName.StartsWith("LoadBalancedRouteGroup."))
                {
                    // A second Group alias, built with ID_LOAD_BALANCED_ROUTE_GROUP, keeps this
                    // join apart from AssigneeGroup.
                    joinTableAlias = String.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, LoadBalancedRouteGroupIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, LoadBalancedRouteGroupIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("LoadBalancedRouteGroup.", String.Empty);
                    // Deeper paths continue in the group provider under this alias.
                    GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }

                if (valueContainingPropertyName.StartsWith("LoadBalancedRouteLocation."))
                {
                    // The location alias is built with ID_LOAD_BALANCED_ROUTE_LOCATION.
                    joinTableAlias = String.Format("{0}__{1}", LocationProviderBase.DataDefinitionsBase.Table, LoadBalancedRouteLocationIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", LocationProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, LoadBalancedRouteLocationIdentifier, Identifier));
                    }
                }

                if (valueContainingPropertyName.StartsWith("DefaultMapping."))
                {
                    // The mapping alias is built with ID_DEFAULT_MAPPING.
                    joinTableAlias = String.Format("{0}__{1}", UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table, DefaultMappingIdentifier);

                    if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
                    {
                        joins.Add(String.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", UrgencyImpactMappingProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, DefaultMappingIdentifier, Identifier));
                    }

                    valueContainingPropertyName = valueContainingPropertyName.Replace("DefaultMapping.", String.Empty);
                    // Deeper mapping paths continue in the mapping provider from this alias.
                    UrgencyImpactMappingProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias); 
                }
            }
            
        }
    }
}
