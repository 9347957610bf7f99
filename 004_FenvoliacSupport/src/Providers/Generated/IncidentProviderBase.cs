/*
 * Reads and writes Incident entities in the INCIDENTS table of a SQL Server database by building
 * parameterized SQL text at run time. Insert and Update write only the columns whose load-span
 * entry is Dirty. Get, Fill, the Load overloads, LoadCollection and GetDuplicateEntity read rows
 * through GetReader, GetSelectStatement and GetColumnsToSelect, and LoadFromReader maps each row
 * back onto an entity. The methods that add parameters share the base class's single
 * DataAccessService parameter set, so they add their parameters just before executing and clear
 * them in a finally block. Insert, Update, the Load overloads, LoadCollection and
 * GetCollectionCount each retry once on SQL error 1205, and the nested DataDefinitionsBase turns
 * property names into column names and join clauses.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;

using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// This class is the base provider for Incident.
	/// </summary>
	internal abstract class IncidentProviderBase : ProviderBase
	{
		/// <summary>
		/// Returns the "Incident" from the database.
		/// </summary>
		/// <param name="identifier">Primary key of the Incident</param>
		/// <param name="loadSpan">Incident load span.</param>
		/// <returns></returns>
		internal virtual Fenvolia.cSupport.Entities.Incident Get( int identifier, IncidentLoadSpan loadSpan )
		{
			// The identifier is checked before any entity is built or SQL is run, so an invalid
			// key fails here rather than in the database.
			ValidateIdentifier(identifier);
			ValidateLoadSpan( loadSpan, "loadSpan" );

			// The new entity carries both the key and the load span, because Load reads the span
			// back from the entity to decide which columns to select and assign.
			Fenvolia.cSupport.Entities.Incident incident = new Fenvolia.cSupport.Entities.Incident(identifier, loadSpan);

			// Load fills and returns this same instance, selecting by "INCIDENTS.ID =
			// @identifier". When no row matches, it throws EntryNotFoundException instead of
			// returning null.
			return Load(incident);
		}

		/// <summary>
		/// Fills the "Incident".
		/// </summary>
		/// <param name="incident">Incident in which to fill.</param>
		internal virtual void Fill( Fenvolia.cSupport.Entities.Generated.IncidentBase incident )
		{
			// The instance passed in is filled in place, so the returned reference is not needed.
			// A missing row throws EntryNotFoundException here, just as it does in Get.
			Load(incident);
		}
		#region Inserts

		/// <summary>
		/// Inserts an "Incident" into the database.
		/// </summary>
		/// <param name="incident">Incident in which to insert.</param>
		internal virtual void Insert( Fenvolia.cSupport.Entities.Incident incident )
		{
			// Callers reach only this overload. It passes true, so a deadlock can trigger at most
			// one extra attempt, and that inner attempt passes false.
			Insert(incident, true);
		}

		/// <summary>
		/// Inserts an "Incident" into the database.
		/// </summary>
		/// <param name="incident">Incident in which to insert.</param>
		/// <param name="reTryOnSqlException">The insert should be reTryed if a SQL deadlock or connection error occurs.</param>
		private void Insert( Fenvolia.cSupport.Entities.Incident incident, bool reTryOnSqlException )
		{
			// This uses the same three-argument validation form as GetDuplicateEntity, while
			// Update and the loads use the two-argument form. The load span is checked next
			// because every dirty test below reads it.
			ValidateEntity(incident, "incident", false);
			ValidateLoadSpan(incident.LoadSpan, "incident.LoadSpan");

			// The key stays 0 until the output parameter is read after a successful execute. It is
			// applied to the entity only at the end of the method.
			int identifier = 0;

			try
			{
				// For example, with only Priority and Status dirty, the finished text is "INSERT
				// INTO INCIDENTS ([PRIORITY],[ID_STATUS]) VALUES (@Priority,@StatusIdentifier) SET
				// @identifier = SCOPE_IDENTITY()".
				StringBuilder insertStatement = new StringBuilder("INSERT INTO INCIDENTS");
				// If the span holds no dirty value, the else branch inserts a row made only of
				// column defaults. The table's identity column still yields a new key in that
				// case.
				if( incident.LoadSpan.IsDirty )
				{
					insertStatement.Append(" (");

					// The column list and the VALUES list are built side by side. Each dirty block
					// appends to both in the same order, so column n always pairs with parameter
					// n.
					StringBuilder values = new StringBuilder(" VALUES (");

					// A column enters the statement only when its span entry is Dirty. Columns
					// that were never set are left to the table's defaults rather than written as
					// blanks.
					if( incident.LoadSpan.Guid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty is stored as NULL. LoadFromReader reads NULL back as
						// Guid.Empty, so an empty Guid round-trips unchanged.
						if(incident.Guid == Guid.Empty)
						{
							base.DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, incident.Guid);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Guid);
						values.Append("@Guid,");
					}
					// Plain integer and boolean columns have no empty marker, so their value is
					// always written as is, including 0 or false.
					if( incident.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@RouteCount", DataDefinitionsBase.RouteCountColumn, incident.RouteCount);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.RouteCount);
						values.Append("@RouteCount,");
					}
					if( incident.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue means "no date" and is written as NULL. LoadFromReader
						// passes the same DateTime.MinValue when reading this column back.
						if(incident.ClosedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@ClosedDate", DataDefinitionsBase.ClosedDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ClosedDate", DataDefinitionsBase.ClosedDateColumn, incident.ClosedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosedDate);
						values.Append("@ClosedDate,");
					}
					if( incident.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						if(incident.CreatedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incident.CreatedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						values.Append("@CreatedDate,");
					}
					// FollowupDateColumn declares this parameter as Date with size 4, while the
					// other date columns in this method use DateTime with size 8.
					if( incident.LoadSpan.FollowupDate.State == LoadSpanState.Dirty)
					{
						if(incident.FollowupDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@FollowupDate", DataDefinitionsBase.FollowupDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@FollowupDate", DataDefinitionsBase.FollowupDateColumn, incident.FollowupDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.FollowupDate);
						values.Append("@FollowupDate,");
					}
					if( incident.LoadSpan.LastEscalationDate.State == LoadSpanState.Dirty)
					{
						if(incident.LastEscalationDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, incident.LastEscalationDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.LastEscalationDate);
						values.Append("@LastEscalationDate,");
					}
					if( incident.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						if(incident.ModifiedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, incident.ModifiedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedDate);
						values.Append("@ModifiedDate,");
					}
					// A null string is written as NULL. On reading, LoadFromReader passes
					// string.Empty for this column, so a saved null can come back as an empty
					// string.
					if( incident.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if(incident.Number == null)
						{
							base.DataAccessService.AddParameter( "@Number", DataDefinitionsBase.NumberColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@Number", DataDefinitionsBase.NumberColumn, incident.Number);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Number);
						values.Append("@Number,");
					}
					if( incident.LoadSpan.IssueDescription.State == LoadSpanState.Dirty)
					{
						if(incident.IssueDescription == null)
						{
							base.DataAccessService.AddParameter( "@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, incident.IssueDescription);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IssueDescription);
						values.Append("@IssueDescription,");
					}
					if( incident.LoadSpan.IssueResolution.State == LoadSpanState.Dirty)
					{
						if(incident.IssueResolution == null)
						{
							base.DataAccessService.AddParameter( "@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, incident.IssueResolution);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IssueResolution);
						values.Append("@IssueResolution,");
					}
					// The warning flags are booleans and are sent without a NULL case, so false is
					// stored as a real value.
					if( incident.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@SlaPriorityWarningSent", DataDefinitionsBase.SlaPriorityWarningSentColumn, incident.SlaPriorityWarningSent);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SlaPriorityWarningSent);
						values.Append("@SlaPriorityWarningSent,");
					}
					if( incident.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@SlaAutoReassignmentWarningSent", DataDefinitionsBase.SlaAutoReassignmentWarningSentColumn, incident.SlaAutoReassignmentWarningSent);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SlaAutoReassignmentWarningSent);
						values.Append("@SlaAutoReassignmentWarningSent,");
					}
					if( incident.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@ScheduledConversionWarningSent", DataDefinitionsBase.ScheduledConversionWarningSentColumn, incident.ScheduledConversionWarningSent);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledConversionWarningSent);
						values.Append("@ScheduledConversionWarningSent,");
					}
					// Both escalation counters are written as Int32 values of size 4, as their
					// column definitions declare.
					if( incident.LoadSpan.MissedEscalationsCount.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@MissedEscalationsCount", DataDefinitionsBase.MissedEscalationsCountColumn, incident.MissedEscalationsCount);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.MissedEscalationsCount);
						values.Append("@MissedEscalationsCount,");
					}
					if( incident.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@MissedEmergencyEscalationsCount", DataDefinitionsBase.MissedEmergencyEscalationsCountColumn, incident.MissedEmergencyEscalationsCount);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.MissedEmergencyEscalationsCount);
						values.Append("@MissedEmergencyEscalationsCount,");
					}
					if( incident.LoadSpan.GeneratedDate.State == LoadSpanState.Dirty)
					{
						if(incident.GeneratedDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, incident.GeneratedDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.GeneratedDate);
						values.Append("@GeneratedDate,");
					}
					if( incident.LoadSpan.ConversionDate.State == LoadSpanState.Dirty)
					{
						if(incident.ConversionDate == DateTime.MinValue)
						{
							base.DataAccessService.AddParameter( "@ConversionDate", DataDefinitionsBase.ConversionDateColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ConversionDate", DataDefinitionsBase.ConversionDateColumn, incident.ConversionDate);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ConversionDate);
						values.Append("@ConversionDate,");
					}
					// This Guid follows the same rule as Guid: Guid.Empty becomes NULL.
					if( incident.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
					{
						if(incident.CurrentApprovalWorkflowGuid == Guid.Empty)
						{
							base.DataAccessService.AddParameter( "@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, incident.CurrentApprovalWorkflowGuid);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalWorkflowGuid);
						values.Append("@CurrentApprovalWorkflowGuid,");
					}
					if( incident.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, incident.IsCurrentApprovalCycleAdHoc);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
						values.Append("@IsCurrentApprovalCycleAdHoc,");
					}
					if( incident.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
					{
						if(incident.ShortDescription == null)
						{
							base.DataAccessService.AddParameter( "@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, incident.ShortDescription);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ShortDescription);
						values.Append("@ShortDescription,");
					}
					if( incident.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
					{
						if(incident.CustomNumber == null)
						{
							base.DataAccessService.AddParameter( "@CustomNumber", DataDefinitionsBase.CustomNumberColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CustomNumber", DataDefinitionsBase.CustomNumberColumn, incident.CustomNumber);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomNumber);
						values.Append("@CustomNumber,");
					}
					if( incident.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@IsCourtesyTicket", DataDefinitionsBase.IsCourtesyTicketColumn, incident.IsCourtesyTicket);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.IsCourtesyTicket);
						values.Append("@IsCourtesyTicket,");
					}
					if( incident.LoadSpan.AutoRouteLevel.State == LoadSpanState.Dirty)
					{
								// Enum properties are cast to int because their columns are
								// declared Int32. LoadFromReader casts the integer back to the
								// enum and passes -1 for this column when reading it.
								base.DataAccessService.AddParameter( "@AutoRouteLevel", DataDefinitionsBase.AutoRouteLevelColumn, (int)incident.AutoRouteLevel);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AutoRouteLevel);
						values.Append("@AutoRouteLevel,");
					}
					if( incident.LoadSpan.Priority.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@Priority", DataDefinitionsBase.PriorityColumn, (int)incident.Priority);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Priority);
						values.Append("@Priority,");
					}
					if( incident.LoadSpan.Source.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@Source", DataDefinitionsBase.SourceColumn, (int)incident.Source);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.Source);
						values.Append("@Source,");
					}
					if( incident.LoadSpan.SlaClosureNotificationStatus.State == LoadSpanState.Dirty)
					{
								base.DataAccessService.AddParameter( "@SlaClosureNotificationStatus", DataDefinitionsBase.SlaClosureNotificationStatusColumn, (int)incident.SlaClosureNotificationStatus);
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.SlaClosureNotificationStatus);
						values.Append("@SlaClosureNotificationStatus,");
					}
					// A related entity is stored only as its foreign-key identifier. A null
					// reference, or an entity that is still new and has no identifier of its own,
					// is written as NULL.
					if( incident.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
						if(incident.Assignee == null || incident.Assignee.IsNew )
						{
							base.DataAccessService.AddParameter( "@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, incident.Assignee.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeIdentifier);
						values.Append("@AssigneeIdentifier,");
					}
					if( incident.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
					{
						if(incident.PreviousAssignee == null || incident.PreviousAssignee.IsNew )
						{
							base.DataAccessService.AddParameter( "@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, incident.PreviousAssignee.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.PreviousAssigneeIdentifier);
						values.Append("@PreviousAssigneeIdentifier,");
					}
					// Author, ModifiedBy and ClosedBy, like Assignee and PreviousAssignee, are
					// loaded as SupportRepresentative. Each one still has its own column
					// (ID_AUTHOR, ID_MODIFIED_BY, ID_CLOSED_BY).
					if( incident.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if(incident.Author == null || incident.Author.IsNew )
						{
							base.DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, incident.Author.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						values.Append("@AuthorIdentifier,");
					}
					if( incident.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
					{
						if(incident.ModifiedBy == null || incident.ModifiedBy.IsNew )
						{
							base.DataAccessService.AddParameter( "@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, incident.ModifiedBy.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedByIdentifier);
						values.Append("@ModifiedByIdentifier,");
					}
					if( incident.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
					{
						if(incident.ClosedBy == null || incident.ClosedBy.IsNew )
						{
							base.DataAccessService.AddParameter( "@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, incident.ClosedBy.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ClosedByIdentifier);
						values.Append("@ClosedByIdentifier,");
					}
					// Customer and Company keys go to ID_CUSTOMER and ID_COMPANY. A new, unsaved
					// Customer is therefore inserted as NULL and is not linked by this statement.
					if( incident.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						if(incident.Customer == null || incident.Customer.IsNew )
						{
							base.DataAccessService.AddParameter( "@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, incident.Customer.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);
						values.Append("@CustomerIdentifier,");
					}
					if( incident.LoadSpan.Company.State == LoadSpanState.Dirty)
					{
						if(incident.Company == null || incident.Company.IsNew )
						{
							base.DataAccessService.AddParameter( "@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, incident.Company.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CompanyIdentifier);
						values.Append("@CompanyIdentifier,");
					}
					if( incident.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						if(incident.Category == null || incident.Category.IsNew )
						{
							base.DataAccessService.AddParameter( "@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, incident.Category.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CategoryIdentifier);
						values.Append("@CategoryIdentifier,");
					}
					if( incident.LoadSpan.Group.State == LoadSpanState.Dirty)
					{
						if(incident.Group == null || incident.Group.IsNew )
						{
							base.DataAccessService.AddParameter( "@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, incident.Group.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.GroupIdentifier);
						values.Append("@GroupIdentifier,");
					}
					if( incident.LoadSpan.Template.State == LoadSpanState.Dirty)
					{
						if(incident.Template == null || incident.Template.IsNew )
						{
							base.DataAccessService.AddParameter( "@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, incident.Template.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.TemplateIdentifier);
						values.Append("@TemplateIdentifier,");
					}
					if( incident.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
						if(incident.Status == null || incident.Status.IsNew )
						{
							base.DataAccessService.AddParameter( "@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, incident.Status.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.StatusIdentifier);
						values.Append("@StatusIdentifier,");
					}
					if( incident.LoadSpan.CurrentSlaMatrix.State == LoadSpanState.Dirty)
					{
						if(incident.CurrentSlaMatrix == null || incident.CurrentSlaMatrix.IsNew )
						{
							base.DataAccessService.AddParameter( "@CurrentSlaMatrixIdentifier", DataDefinitionsBase.CurrentSlaMatrixIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CurrentSlaMatrixIdentifier", DataDefinitionsBase.CurrentSlaMatrixIdentifierColumn, incident.CurrentSlaMatrix.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentSlaMatrixIdentifier);
						values.Append("@CurrentSlaMatrixIdentifier,");
					}
					if( incident.LoadSpan.CurrentAcknowledgment.State == LoadSpanState.Dirty)
					{
						if(incident.CurrentAcknowledgment == null || incident.CurrentAcknowledgment.IsNew )
						{
							base.DataAccessService.AddParameter( "@CurrentAcknowledgmentIdentifier", DataDefinitionsBase.CurrentAcknowledgmentIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CurrentAcknowledgmentIdentifier", DataDefinitionsBase.CurrentAcknowledgmentIdentifierColumn, incident.CurrentAcknowledgment.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentAcknowledgmentIdentifier);
						values.Append("@CurrentAcknowledgmentIdentifier,");
					}
					if( incident.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
					{
						if(incident.CurrentApprovalCycle == null || incident.CurrentApprovalCycle.IsNew )
						{
							base.DataAccessService.AddParameter( "@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, incident.CurrentApprovalCycle.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalCycleIdentifier);
						values.Append("@CurrentApprovalCycleIdentifier,");
					}
					// StaticEffectiveSla is stored in the column named ID_SLA. ResolvePropertyName
					// and AddJoinsForPropertyName use this same column to build the "__ID_SLA"
					// alias.
					if( incident.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Dirty)
					{
						if(incident.StaticEffectiveSla == null || incident.StaticEffectiveSla.IsNew )
						{
							base.DataAccessService.AddParameter( "@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, incident.StaticEffectiveSla.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.StaticEffectiveSlaIdentifier);
						values.Append("@StaticEffectiveSlaIdentifier,");
					}
					if( incident.LoadSpan.Impact.State == LoadSpanState.Dirty)
					{
						if(incident.Impact == null || incident.Impact.IsNew )
						{
							base.DataAccessService.AddParameter( "@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, incident.Impact.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ImpactIdentifier);
						values.Append("@ImpactIdentifier,");
					}
					if( incident.LoadSpan.Urgency.State == LoadSpanState.Dirty)
					{
						if(incident.Urgency == null || incident.Urgency.IsNew )
						{
							base.DataAccessService.AddParameter( "@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, incident.Urgency.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.UrgencyIdentifier);
						values.Append("@UrgencyIdentifier,");
					}
					if( incident.LoadSpan.EmailServerAccount.State == LoadSpanState.Dirty)
					{
						if(incident.EmailServerAccount == null || incident.EmailServerAccount.IsNew )
						{
							base.DataAccessService.AddParameter( "@EmailServerAccountIdentifier", DataDefinitionsBase.EmailServerAccountIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@EmailServerAccountIdentifier", DataDefinitionsBase.EmailServerAccountIdentifierColumn, incident.EmailServerAccount.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.EmailServerAccountIdentifier);
						values.Append("@EmailServerAccountIdentifier,");
					}
					// This is the last optional column, so after it both builders end with a
					// comma, which the next lines remove.
					if( incident.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
					{
						if(incident.ServiceContract == null || incident.ServiceContract.IsNew )
						{
							base.DataAccessService.AddParameter( "@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
						}
						else
						{
							base.DataAccessService.AddParameter( "@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, incident.ServiceContract.Identifier);
						}
						insertStatement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceContractIdentifier);
						values.Append("@ServiceContractIdentifier,");
					}

					// Remove the trailing comma and finish writing the sql statement.
					insertStatement.Remove(insertStatement.Length-1, 1);
					// Stripping one trailing character from each builder turns
					// "[PRIORITY],[ID_STATUS]," into "[PRIORITY],[ID_STATUS]" and
					// "@Priority,@StatusIdentifier," into "@Priority,@StatusIdentifier".
					values.Remove(values.Length-1, 1);
					values.Append(")");
					insertStatement.Append(")");
					// The VALUES text is appended only after both lists are closed. The result
					// reads "INSERT INTO INCIDENTS (...) VALUES (...)".
					insertStatement.Append(values.ToString());
				}
				else
				{
					// DEFAULT VALUES is the SQL Server form for inserting a row without naming any
					// columns.
					insertStatement.Append(" DEFAULT VALUES");
				}

				// The output parameter is registered before execution so the batch can assign it.
				// Int32 with size 4 matches the integer identity the batch returns.
				base.DataAccessService.AddParameter("@identifier", ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int32, 4);
				// This is appended after both branches, so it runs as a second statement in the
				// same batch. SCOPE_IDENTITY returns the identity created in this scope, not one
				// created by a trigger.
				insertStatement.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The INSERT and the SET run as a single text command, which keeps SCOPE_IDENTITY
				// in the same scope as the insert.
				base.DataAccessService.Execute(CommandType.Text, insertStatement.ToString());

				// The generated key is copied into the local variable here. It is applied to the
				// entity only after the finally block has cleared the parameters.
				DataAccessService.GetParameterValue("@identifier", out identifier);
			}
			catch( SqlException sqlException )
			{
				// Only error number 1205, which SQL Server raises when it picks a session as a
				// deadlock victim, is retried, and only while the flag is true. All other errors
				// are rethrown.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					//Deadlock or connection error... rerty the insert one more time...
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// The parameters must be cleared before retrying, because the inner call adds
					// every parameter again while rebuilding the statement from the entity.
					base.DataAccessService.ClearParameters();

					// The retry passes false, so a second deadlock is rethrown rather than retried
					// again.
					Insert(incident, false);
					// Returning here skips SetIdentifier in this frame, because the inner call has
					// already set the identifier. The finally block still runs and clears the
					// parameters once more.
					return;
				}
				else
				{
					// A bare throw rethrows the original SqlException with its stack trace intact.
					throw;
				}
			}
			finally
			{
				// This runs on success, on retry and on failure alike, so the shared parameter set
				// is empty for the next call on this provider.
				base.DataAccessService.ClearParameters();
			}

			// The identifier is set only when no exception escaped, after the parameters are
			// cleared. A failed insert leaves the entity's key untouched.
			incident.SetIdentifier( identifier );
		}
		#endregion

		#region Updates

		/// <summary>
		/// Updates an "Incident".
		/// </summary>
		/// <param name="incident">Incident in which to update.</param>
		internal virtual void Update( Fenvolia.cSupport.Entities.Incident incident )
		{
			// This overload allows one retry after a deadlock, mirroring Insert.
			Update(incident, true);
		}

		/// <summary>
		/// Updates an "Incident".
		/// </summary>
		/// <param name="incident">Incident in which to update.</param>
		/// <param name="reTryOnSqlException">The insert should be reTryed if a SQL deadlock or connection error occurs.</param>
		private void Update( Fenvolia.cSupport.Entities.Incident incident, bool reTryOnSqlException )
		{
			// The entity and its span are validated before the dirty check, so an invalid entity
			// fails even when there is nothing to write.
			ValidateEntity(incident, "incident");
			ValidateLoadSpan(incident.LoadSpan, "incident.LoadSpan");

			// If the span reports nothing dirty, no SQL runs and no parameters are added. Callers
			// can therefore call Update freely on unchanged entities.
			if(!incident.LoadSpan.IsBaseDirty) return;

			// The builder is created outside the try block. A retry builds its own builder inside
			// the recursive call, so this one is not reused.
			StringBuilder updateStatement = new StringBuilder("UPDATE INCIDENTS SET ");
			try
			{
				// Each dirty column adds one "[COLUMN] = @Param," fragment. For example, Priority
				// and Status give "[PRIORITY] = @Priority,[ID_STATUS] = @StatusIdentifier,".
				if( incident.LoadSpan.Guid.State == LoadSpanState.Dirty)
				{
					if(incident.Guid == Guid.Empty)
					{
						base.DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@Guid", DataDefinitionsBase.GuidColumn, incident.Guid);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Guid, " = @Guid,");
				}
				if( incident.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@RouteCount", DataDefinitionsBase.RouteCountColumn, incident.RouteCount);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.RouteCount, " = @RouteCount,");
				}
				// Date columns use the same DateTime.MinValue-to-NULL rule as in Insert, so a date
				// can be cleared by setting it to DateTime.MinValue.
				if( incident.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
				{
					if(incident.ClosedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@ClosedDate", DataDefinitionsBase.ClosedDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ClosedDate", DataDefinitionsBase.ClosedDateColumn, incident.ClosedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedDate, " = @ClosedDate,");
				}
				if( incident.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					if(incident.CreatedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@CreatedDate", DataDefinitionsBase.CreatedDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CreatedDate", DataDefinitionsBase.CreatedDateColumn, incident.CreatedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if( incident.LoadSpan.FollowupDate.State == LoadSpanState.Dirty)
				{
					if(incident.FollowupDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@FollowupDate", DataDefinitionsBase.FollowupDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@FollowupDate", DataDefinitionsBase.FollowupDateColumn, incident.FollowupDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.FollowupDate, " = @FollowupDate,");
				}
				if( incident.LoadSpan.LastEscalationDate.State == LoadSpanState.Dirty)
				{
					if(incident.LastEscalationDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, incident.LastEscalationDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.LastEscalationDate, " = @LastEscalationDate,");
				}
				if( incident.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					if(incident.ModifiedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, incident.ModifiedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedDate, " = @ModifiedDate,");
				}
				// The Number value goes straight to AddParameter with no null branch here.
				// GetDuplicateEntity compares this column case-insensitively.
				if( incident.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@Number", DataDefinitionsBase.NumberColumn, incident.Number);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
				}
				if( incident.LoadSpan.IssueDescription.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@IssueDescription", DataDefinitionsBase.IssueDescriptionColumn, incident.IssueDescription);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IssueDescription, " = @IssueDescription,");
				}
				if( incident.LoadSpan.IssueResolution.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@IssueResolution", DataDefinitionsBase.IssueResolutionColumn, incident.IssueResolution);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IssueResolution, " = @IssueResolution,");
				}
				if( incident.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@SlaPriorityWarningSent", DataDefinitionsBase.SlaPriorityWarningSentColumn, incident.SlaPriorityWarningSent);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SlaPriorityWarningSent, " = @SlaPriorityWarningSent,");
				}
				if( incident.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@SlaAutoReassignmentWarningSent", DataDefinitionsBase.SlaAutoReassignmentWarningSentColumn, incident.SlaAutoReassignmentWarningSent);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SlaAutoReassignmentWarningSent, " = @SlaAutoReassignmentWarningSent,");
				}
				if( incident.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@ScheduledConversionWarningSent", DataDefinitionsBase.ScheduledConversionWarningSentColumn, incident.ScheduledConversionWarningSent);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ScheduledConversionWarningSent, " = @ScheduledConversionWarningSent,");
				}
				if( incident.LoadSpan.MissedEscalationsCount.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@MissedEscalationsCount", DataDefinitionsBase.MissedEscalationsCountColumn, incident.MissedEscalationsCount);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MissedEscalationsCount, " = @MissedEscalationsCount,");
				}
				if( incident.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@MissedEmergencyEscalationsCount", DataDefinitionsBase.MissedEmergencyEscalationsCountColumn, incident.MissedEmergencyEscalationsCount);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.MissedEmergencyEscalationsCount, " = @MissedEmergencyEscalationsCount,");
				}
				if( incident.LoadSpan.GeneratedDate.State == LoadSpanState.Dirty)
				{
					if(incident.GeneratedDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, incident.GeneratedDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GeneratedDate, " = @GeneratedDate,");
				}
				if( incident.LoadSpan.ConversionDate.State == LoadSpanState.Dirty)
				{
					if(incident.ConversionDate == DateTime.MinValue)
					{
						base.DataAccessService.AddParameter( "@ConversionDate", DataDefinitionsBase.ConversionDateColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ConversionDate", DataDefinitionsBase.ConversionDateColumn, incident.ConversionDate);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ConversionDate, " = @ConversionDate,");
				}
				if( incident.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
				{
					if(incident.CurrentApprovalWorkflowGuid == Guid.Empty)
					{
						base.DataAccessService.AddParameter( "@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, incident.CurrentApprovalWorkflowGuid);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentApprovalWorkflowGuid, " = @CurrentApprovalWorkflowGuid,");
				}
				if( incident.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, incident.IsCurrentApprovalCycleAdHoc);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc, " = @IsCurrentApprovalCycleAdHoc,");
				}
				if( incident.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, incident.ShortDescription);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ShortDescription, " = @ShortDescription,");
				}
				if( incident.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@CustomNumber", DataDefinitionsBase.CustomNumberColumn, incident.CustomNumber);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomNumber, " = @CustomNumber,");
				}
				if( incident.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@IsCourtesyTicket", DataDefinitionsBase.IsCourtesyTicketColumn, incident.IsCourtesyTicket);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsCourtesyTicket, " = @IsCourtesyTicket,");
				}
				// Enum columns are written as their integer values, just as in Insert.
				if( incident.LoadSpan.AutoRouteLevel.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@AutoRouteLevel", DataDefinitionsBase.AutoRouteLevelColumn, (int)incident.AutoRouteLevel);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AutoRouteLevel, " = @AutoRouteLevel,");
				}
				if( incident.LoadSpan.Priority.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@Priority", DataDefinitionsBase.PriorityColumn, (int)incident.Priority);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Priority, " = @Priority,");
				}
				if( incident.LoadSpan.Source.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@Source", DataDefinitionsBase.SourceColumn, (int)incident.Source);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.Source, " = @Source,");
				}
				if( incident.LoadSpan.SlaClosureNotificationStatus.State == LoadSpanState.Dirty)
				{
							base.DataAccessService.AddParameter( "@SlaClosureNotificationStatus", DataDefinitionsBase.SlaClosureNotificationStatusColumn, (int)incident.SlaClosureNotificationStatus);
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.SlaClosureNotificationStatus, " = @SlaClosureNotificationStatus,");
				}
				// A related entity that is still new has no identifier, so its foreign key is set
				// to NULL. Otherwise the key is set to the related entity's Identifier.
				if( incident.LoadSpan.Assignee.State == LoadSpanState.Dirty)
				{
					if(incident.Assignee.IsNew )
					{
						base.DataAccessService.AddParameter( "@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, incident.Assignee.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssigneeIdentifier, " = @AssigneeIdentifier,");
				}
				if( incident.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
				{
					if(incident.PreviousAssignee.IsNew )
					{
						base.DataAccessService.AddParameter( "@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, incident.PreviousAssignee.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.PreviousAssigneeIdentifier, " = @PreviousAssigneeIdentifier,");
				}
				if( incident.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					if(incident.Author.IsNew )
					{
						base.DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, incident.Author.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}
				if( incident.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
				{
					if(incident.ModifiedBy.IsNew )
					{
						base.DataAccessService.AddParameter( "@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, incident.ModifiedBy.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedByIdentifier, " = @ModifiedByIdentifier,");
				}
				if( incident.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
				{
					if(incident.ClosedBy.IsNew )
					{
						base.DataAccessService.AddParameter( "@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, incident.ClosedBy.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedByIdentifier, " = @ClosedByIdentifier,");
				}
				if( incident.LoadSpan.Customer.State == LoadSpanState.Dirty)
				{
					if(incident.Customer.IsNew )
					{
						base.DataAccessService.AddParameter( "@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, incident.Customer.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerIdentifier, " = @CustomerIdentifier,");
				}
				if( incident.LoadSpan.Company.State == LoadSpanState.Dirty)
				{
					if(incident.Company.IsNew )
					{
						base.DataAccessService.AddParameter( "@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, incident.Company.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CompanyIdentifier, " = @CompanyIdentifier,");
				}
				if( incident.LoadSpan.Category.State == LoadSpanState.Dirty)
				{
					if(incident.Category.IsNew )
					{
						base.DataAccessService.AddParameter( "@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, incident.Category.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CategoryIdentifier, " = @CategoryIdentifier,");
				}
				if( incident.LoadSpan.Group.State == LoadSpanState.Dirty)
				{
					if(incident.Group.IsNew )
					{
						base.DataAccessService.AddParameter( "@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, incident.Group.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.GroupIdentifier, " = @GroupIdentifier,");
				}
				if( incident.LoadSpan.Template.State == LoadSpanState.Dirty)
				{
					if(incident.Template.IsNew )
					{
						base.DataAccessService.AddParameter( "@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, incident.Template.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.TemplateIdentifier, " = @TemplateIdentifier,");
				}
				if( incident.LoadSpan.Status.State == LoadSpanState.Dirty)
				{
					if(incident.Status.IsNew )
					{
						base.DataAccessService.AddParameter( "@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, incident.Status.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.StatusIdentifier, " = @StatusIdentifier,");
				}
				if( incident.LoadSpan.CurrentSlaMatrix.State == LoadSpanState.Dirty)
				{
					if(incident.CurrentSlaMatrix.IsNew )
					{
						base.DataAccessService.AddParameter( "@CurrentSlaMatrixIdentifier", DataDefinitionsBase.CurrentSlaMatrixIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CurrentSlaMatrixIdentifier", DataDefinitionsBase.CurrentSlaMatrixIdentifierColumn, incident.CurrentSlaMatrix.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentSlaMatrixIdentifier, " = @CurrentSlaMatrixIdentifier,");
				}
				if( incident.LoadSpan.CurrentAcknowledgment.State == LoadSpanState.Dirty)
				{
					if(incident.CurrentAcknowledgment.IsNew )
					{
						base.DataAccessService.AddParameter( "@CurrentAcknowledgmentIdentifier", DataDefinitionsBase.CurrentAcknowledgmentIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CurrentAcknowledgmentIdentifier", DataDefinitionsBase.CurrentAcknowledgmentIdentifierColumn, incident.CurrentAcknowledgment.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentAcknowledgmentIdentifier, " = @CurrentAcknowledgmentIdentifier,");
				}
				if( incident.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
				{
					if(incident.CurrentApprovalCycle.IsNew )
					{
						base.DataAccessService.AddParameter( "@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, incident.CurrentApprovalCycle.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentApprovalCycleIdentifier, " = @CurrentApprovalCycleIdentifier,");
				}
				if( incident.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Dirty)
				{
					if(incident.StaticEffectiveSla.IsNew )
					{
						base.DataAccessService.AddParameter( "@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, incident.StaticEffectiveSla.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.StaticEffectiveSlaIdentifier, " = @StaticEffectiveSlaIdentifier,");
				}
				if( incident.LoadSpan.Impact.State == LoadSpanState.Dirty)
				{
					if(incident.Impact.IsNew )
					{
						base.DataAccessService.AddParameter( "@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, incident.Impact.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ImpactIdentifier, " = @ImpactIdentifier,");
				}
				if( incident.LoadSpan.Urgency.State == LoadSpanState.Dirty)
				{
					if(incident.Urgency.IsNew )
					{
						base.DataAccessService.AddParameter( "@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, incident.Urgency.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.UrgencyIdentifier, " = @UrgencyIdentifier,");
				}
				if( incident.LoadSpan.EmailServerAccount.State == LoadSpanState.Dirty)
				{
					if(incident.EmailServerAccount.IsNew )
					{
						base.DataAccessService.AddParameter( "@EmailServerAccountIdentifier", DataDefinitionsBase.EmailServerAccountIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@EmailServerAccountIdentifier", DataDefinitionsBase.EmailServerAccountIdentifierColumn, incident.EmailServerAccount.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.EmailServerAccountIdentifier, " = @EmailServerAccountIdentifier,");
				}
				if( incident.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
				{
					if(incident.ServiceContract.IsNew )
					{
						base.DataAccessService.AddParameter( "@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, DBNull.Value);
					}
					else
					{
						base.DataAccessService.AddParameter( "@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, incident.ServiceContract.Identifier);
					}
					updateStatement.AppendFormat("[{0}]{1}", DataDefinitionsBase.ServiceContractIdentifier, " = @ServiceContractIdentifier,");
				}

				// Remove the trailing comma and write the actual where clause.
				updateStatement.Remove(updateStatement.Length-1, 1);
				// For example, the finished text reads "UPDATE INCIDENTS SET [PRIORITY] =
				// @Priority,[ID_STATUS] = @StatusIdentifier WHERE ID = @identifier".
				updateStatement.Append(" WHERE ID = @identifier");

				// The key parameter is added after the SET parameters. It comes from the entity,
				// so an entity whose identifier has not been set updates no row.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incident.Identifier);

				base.DataAccessService.Execute(CommandType.Text, updateStatement.ToString());
			}

			catch( SqlException sqlException )
			{
				// The same single retry on error 1205 as in Insert.
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// The parameters are cleared so the recursive call can add them again from the
					// entity without duplicates.
					base.DataAccessService.ClearParameters();

					// Nothing follows the try block in this method, so no return is needed after
					// the retry. The finally block still clears the parameters.
					Update(incident, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// This clears on every exit path, including the retry path, so no parameters are
				// left behind in the shared service.
				base.DataAccessService.ClearParameters();
			}
		}
		#endregion

		#region Loads

		/// <summary>
		/// Returns an "Incident" with all fields populated into a specific instance based on its identifier.
		/// </summary>
		/// <param name="incident">Incident in which to load.</param>
		/// <returns></returns>
		protected Fenvolia.cSupport.Entities.Incident Load( Fenvolia.cSupport.Entities.Generated.IncidentBase incident )
		{
			// Get and Fill both reach this method. The entity must already carry its identifier
			// and load span.
			ValidateEntity(incident, "incident");

			// A fresh query carries only the key condition. It has no joins, sort or paging, so
			// GetSelectStatement builds a plain SELECT for a single row.
			EntityQuery loadEntityQuery = new EntityQuery();

			// This expands to "INCIDENTS.ID = @identifier", which refers to the parameter added
			// just below.
			loadEntityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter must be added before the nested Load executes the query. The
				// private retry path does not clear parameters, so the same @identifier is still
				// in place for a second attempt.
				base.DataAccessService.AddParameter( "@identifier", DataDefinitionsBase.IdentifierColumn, incident.Identifier);
				// The selected row is copied into this same instance. If no row matches,
				// EntryNotFoundException passes through the finally block unchanged.
				return Load(incident, loadEntityQuery);
			}
			finally
			{
				// The parameters are cleared here rather than in the nested Load, so they stay in
				// place until both the first attempt and any retry have finished.
				base.DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Returns an "Incident" with all fields populated into a specific instance based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="incident">Incident in which to load.</param>
		/// <param name="entityQuery">Query used to load the provided instance.</param>
		/// <returns></returns>
		protected Fenvolia.cSupport.Entities.Incident Load( Fenvolia.cSupport.Entities.Generated.IncidentBase incident, EntityQuery entityQuery )
		{
			// This wrapper enables a single retry after a deadlock for query-based loads into an
			// existing instance.
			return Load( incident, entityQuery, true );
		}

		/// <summary>
		/// Returns an "Incident" with all fields populated into a specific instance based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="incident">Incident in which to load.</param>
		/// <param name="entityQuery">Query used to load the provided instance.</param>
		/// <param name="reTryOnSqlException">The query should be reTryed if a SQL deadlock or connection error occurs.</param>
		/// <returns></returns>
		private Fenvolia.cSupport.Entities.Incident Load( Fenvolia.cSupport.Entities.Generated.IncidentBase incident, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			ValidateEntity(incident, "incident");

			IDataReader reader = null;
			
			try
			{
				// The columns to select come from the entity's own load span, so LoadFromReader
				// below finds exactly the columns it will assign.
				reader = GetReader(incident.LoadSpan, entityQuery);
				
				// Only the first row is used. Any further rows the query returns are ignored, and
				// the reader is closed in the finally block.
				if(reader != null && reader.Read())
				{
					// The instance is cast to Incident. An IncidentBase that is not an Incident
					// would fail here with an InvalidCastException.
					return LoadFromReader((Fenvolia.cSupport.Entities.Incident)incident, reader);
				}

				// Finding no row is treated as an error, unlike the load-span overload, which
				// returns null. The identifier is attached to the exception so the log shows which
				// key was missing.
				EntryNotFoundException entryNotFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				entryNotFoundException.AdditionalInformation.Add("Identifier", incident.Identifier.ToString() );
				throw entryNotFoundException;
			}
			catch( SqlException sqlException )
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// The first reader is closed before retrying so the new query does not run
					// while the first reader is still open.
					if(reader != null)
					{
						reader.Close();
					}

					// The retry passes false, and its result or exception becomes this call's
					// outcome. This frame's finally block closes the first reader once more.
					return Load(incident, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// The reader is closed on every path, including when EntryNotFoundException is
				// thrown after a successful query.
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns an "Incident" with all fields populated based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <returns></returns>
		protected Fenvolia.cSupport.Entities.Incident Load( Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			// This wrapper enables one retry for loads that create a new instance from a query.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Returns an "Incident" with all fields populated based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <param name="reTryOnSqlException">The query should be reTryed if a SQL deadlock or connection error occurs.</param>
		/// <returns></returns>
		private Fenvolia.cSupport.Entities.Incident Load( Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException )
		{
			// Only the load span is validated, because no entity exists yet.
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				
				if(reader != null && reader.Read())
				{
					// The entity's identifier is read from the row's ID column, which
					// GetColumnsToSelect always selects first. The entity is then filled from the
					// same row.
					return LoadFromReader( new Fenvolia.cSupport.Entities.Incident(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}

				// No matching row gives null here, where the entity overload throws instead.
				// Callers must check the result.
				return null;
			}
			catch( SqlException sqlException )
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					if(reader != null)
					{
						reader.Close();
					}

					// This is the single retry. Parameters the caller added are still in place
					// because this method never clears them.
					return Load(loadSpan, entityQuery, false);
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

        #region Collection Loads

		/// <summary>
		/// Returns an "Incident" "IncidentCollection" with all fields populated based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <returns></returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.IncidentCollection LoadCollection( Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			// The query's own SqlTimeout is used when a query exists. With no query, the load
			// falls back to 30, the same default GetReader uses.
			if( entityQuery != null )
			{
				return LoadCollection( loadSpan, entityQuery, entityQuery.SqlTimeout);
			}

			return LoadCollection( loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns an "Incident" "IncidentCollection" with all fields populated based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error.</param>
		/// <returns></returns>
		protected virtual Fenvolia.cSupport.Entities.Collections.IncidentCollection LoadCollection( Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// The timeout is passed through unchanged, and one retry after a deadlock is enabled.
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true );
		}

		/// <summary>
		/// Returns an "Incident" "IncidentCollection" with all fields populated based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">The query should be reTryed if a SQL deadlock or connection error occurs.</param>
		/// <returns></returns>
		private Fenvolia.cSupport.Entities.Collections.IncidentCollection LoadCollection( Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException )
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			// The collection is created before the query runs, so an empty result returns an empty
			// collection rather than null.
			Fenvolia.cSupport.Entities.Collections.IncidentCollection incidentCollection = new Fenvolia.cSupport.Entities.Collections.IncidentCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				// The first Read is done here so the do-while loop below processes that row before
				// advancing. A loop that called Read first would skip a row.
				if(reader != null && reader.Read())
				{
					// IsLoading is set only when at least one row exists, and it is reset after
					// the last Add. An exception thrown from inside the loop leaves it set.
					incidentCollection.IsLoading = true;

					Fenvolia.cSupport.Entities.Incident incident = null;
					do
					{
						// Each row gets its own entity, built from the row's ID and sharing the
						// same loadSpan instance as every other row.
						incident = new Fenvolia.cSupport.Entities.Incident(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						incidentCollection.Add( LoadFromReader( incident, reader ) );

					} while(reader.Read());

					incidentCollection.IsLoading = false;
				}

				// The collection holds one entity per row, in the order the reader returned them.
				// That order comes from the query's sort or paging.
				return incidentCollection;
			}
			catch( SqlException sqlException )
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);
					
					if(reader != null)
					{
						reader.Close();
					}

					// The retry rebuilds a new collection from scratch, so rows read before the
					// deadlock are not kept.
					return LoadCollection(loadSpan, entityQuery, commandTimeout, false );
				}
				else
				{
					throw;
				}
			}
			finally
			{
				if(reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Returns a collection count for the "Incident" based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <returns></returns>
		internal int GetCollectionCount( EntityQuery entityQuery)
		{
			if( entityQuery != null )
			{
				// As in LoadCollection, the query's SqlTimeout is used when a query is given, and
				// 30 is used otherwise.
				return GetCollectionCount( entityQuery, entityQuery.SqlTimeout);
			}
			
			return GetCollectionCount( entityQuery, 30);
		}

		/// <summary>
		/// Returns a collection count for the "Incident" based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error.</param>
		/// <returns></returns>
		internal int GetCollectionCount( EntityQuery entityQuery, int commandTimeout)
		{
			// This wrapper enables one retry after a deadlock for counts.
			return GetCollectionCount( entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Returns a collection count for the "Incident" based on a query.
		/// See the "EntityQuery" class.
		/// </summary>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <param name="commandTimeout">Wait time before terminating the attempt to execute a command and generating an error.</param>
		/// <param name="reTryOnSqlException">The query should be reTryed if a SQL deadlock or connection error occurs.</param>
		/// <returns></returns>
		private int GetCollectionCount( EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder sb = new StringBuilder();
			// With no query this is "SELECT COUNT(INCIDENTS.ID) FROM INCIDENTS", which counts
			// every row.
			sb.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			if( entityQuery != null )
			{
				// The joins go in before the where clause, because conditions on related
				// properties use the joined aliases that AddJoinsForPropertyName creates.
				sb.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				sb.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			try
			{
				// COUNT returns an int in SQL Server, so the scalar is cast to int directly. No
				// parameters are added, so there is nothing to clear afterwards.
				return (int)base.DataAccessService.ExecuteScalar(CommandType.Text, sb.ToString(), commandTimeout );
			}
			catch( SqlException sqlException )
			{
				if(reTryOnSqlException && sqlException.Number == 1205)
				{
					LoggingManager.Publish( string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(sqlException)), LogEntryLevel.Informational);

					// This retry needs no cleanup, because no reader or parameters were created by
					// this method.
					return GetCollectionCount( entityQuery, commandTimeout, false );
				}
				else
				{
					throw;
				}
			}
		}
		#endregion
        
		#region Loads Misc.

		/// <summary>
		/// Returns typed "IDataReader" of a "Incident" using the "IncidentLoadSpan".
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Used to query the instance.</param>
		/// <returns></returns>
		protected IDataReader GetReader( IncidentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			// When no timeout is given, 30 seconds is used.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Returns typed "IDataReader" of a "Incident" using the "IncidentLoadSpan".
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Used to query the instance.</param>
		/// <param name="commandTimeout">Time to wait in seconds before aborting command.</param>
		/// <returns></returns>
		protected IDataReader GetReader( IncidentLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");

			IDataReader reader = null;
			
			// The whole SQL text is built before execution. Any parameters it refers to must
			// already have been added by the caller.
			string query = GetSelectStatement(loadSpan, entityQuery);
			
			// The reader comes back through an out argument. Every caller shown here closes it in
			// a finally block.
			base.DataAccessService.Execute(CommandType.Text, query, out reader, commandTimeout );
			
			return reader;
		}
		#endregion

		#region Loads From IDataReader

		/// <summary>
		/// Fills required fields of the "Incident" constructor from an open "IDataReader".
		/// </summary>
		/// <param name="incident">Incident in which to load.</param>
		/// <param name="reader">Open "IDataReader" to select fields from.</param>
		/// <returns></returns>
		protected Fenvolia.cSupport.Entities.Incident LoadFromReader( Fenvolia.cSupport.Entities.Incident incident, IDataReader reader )
		{
			ValidateEntity(incident, "incident");

			// If the span says no properties should be loaded, the entity is returned with only
			// the identifier it was built with.
			if(incident.LoadSpan.LoadProperties)
			{
				// The loading status is switched on before any property is assigned and switched
				// off after the last one.
				incident.SetLoadingStatus(true);

            	// A field is assigned only if the span asks to load it and it has no unsaved
            	// change. A Dirty value the caller set is kept, because GetColumnsToSelect did not
            	// select that column.
            	if(incident.LoadSpan.Guid.Load && incident.LoadSpan.Guid.State != LoadSpanState.Dirty)
				{
					incident.Guid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Guid, Guid.Empty);
				}
            	if(incident.LoadSpan.RouteCount.Load && incident.LoadSpan.RouteCount.State != LoadSpanState.Dirty)
				{
					incident.RouteCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteCount, 0);
				}
            	if(incident.LoadSpan.ClosedDate.Load && incident.LoadSpan.ClosedDate.State != LoadSpanState.Dirty)
				{
					// DateTime.MinValue is passed for this column, the same value the write paths
					// turn into NULL, so a missing date round-trips as MinValue.
					incident.ClosedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.CreatedDate.Load && incident.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					incident.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.FollowupDate.Load && incident.LoadSpan.FollowupDate.State != LoadSpanState.Dirty)
				{
					incident.FollowupDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FollowupDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.LastEscalationDate.Load && incident.LoadSpan.LastEscalationDate.State != LoadSpanState.Dirty)
				{
					incident.LastEscalationDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastEscalationDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.ModifiedDate.Load && incident.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					incident.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.Number.Load && incident.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					// string.Empty is passed for this column, so a NULL Number is read as an empty
					// string rather than null.
					incident.Number = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, string.Empty);
				}
            	if(incident.LoadSpan.IssueDescription.Load && incident.LoadSpan.IssueDescription.State != LoadSpanState.Dirty)
				{
					incident.IssueDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IssueDescription, string.Empty);
				}
            	if(incident.LoadSpan.IssueResolution.Load && incident.LoadSpan.IssueResolution.State != LoadSpanState.Dirty)
				{
					incident.IssueResolution = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IssueResolution, string.Empty);
				}
            	if(incident.LoadSpan.SlaPriorityWarningSent.Load && incident.LoadSpan.SlaPriorityWarningSent.State != LoadSpanState.Dirty)
				{
					// Boolean flags are read with false passed as the value.
					incident.SlaPriorityWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaPriorityWarningSent, false);
				}
            	if(incident.LoadSpan.SlaAutoReassignmentWarningSent.Load && incident.LoadSpan.SlaAutoReassignmentWarningSent.State != LoadSpanState.Dirty)
				{
					incident.SlaAutoReassignmentWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaAutoReassignmentWarningSent, false);
				}
            	if(incident.LoadSpan.ScheduledConversionWarningSent.Load && incident.LoadSpan.ScheduledConversionWarningSent.State != LoadSpanState.Dirty)
				{
					incident.ScheduledConversionWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledConversionWarningSent, false);
				}
            	if(incident.LoadSpan.MissedEscalationsCount.Load && incident.LoadSpan.MissedEscalationsCount.State != LoadSpanState.Dirty)
				{
					incident.MissedEscalationsCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MissedEscalationsCount, 0);
				}
            	if(incident.LoadSpan.MissedEmergencyEscalationsCount.Load && incident.LoadSpan.MissedEmergencyEscalationsCount.State != LoadSpanState.Dirty)
				{
					incident.MissedEmergencyEscalationsCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MissedEmergencyEscalationsCount, 0);
				}
            	if(incident.LoadSpan.GeneratedDate.Load && incident.LoadSpan.GeneratedDate.State != LoadSpanState.Dirty)
				{
					incident.GeneratedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GeneratedDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.ConversionDate.Load && incident.LoadSpan.ConversionDate.State != LoadSpanState.Dirty)
				{
					incident.ConversionDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConversionDate, DateTime.MinValue);
				}
            	if(incident.LoadSpan.CurrentApprovalWorkflowGuid.Load && incident.LoadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
				{
					incident.CurrentApprovalWorkflowGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalWorkflowGuid, Guid.Empty);
				}
            	if(incident.LoadSpan.IsCurrentApprovalCycleAdHoc.Load && incident.LoadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
				{
					incident.IsCurrentApprovalCycleAdHoc = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc, false);
				}
            	if(incident.LoadSpan.ShortDescription.Load && incident.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
				{
					incident.ShortDescription = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShortDescription, string.Empty);
				}
            	if(incident.LoadSpan.CustomNumber.Load && incident.LoadSpan.CustomNumber.State != LoadSpanState.Dirty)
				{
					incident.CustomNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomNumber, string.Empty);
				}
				if(incident.LoadSpan.IsCourtesyTicket.Load && incident.LoadSpan.IsCourtesyTicket.State != LoadSpanState.Dirty)
				{
					incident.IsCourtesyTicket = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsCourtesyTicket, false);
				}
				// TotalTimeWorked, CreatedRelatedProblem and CurrentWorkflowGroup come from
				// subqueries and are never written by Insert or Update. For that reason only their
				// Load flag is checked, with no Dirty check.
				if(incident.LoadSpan.TotalTimeWorked.Load)
				{
					incident.TotalTimeWorked = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TotalTimeWorked, 0);
				}
				if(incident.LoadSpan.CreatedRelatedProblem.Load)
				{
					incident.CreatedRelatedProblem = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedRelatedProblem, false);
				}
				if (incident.LoadSpan.CurrentWorkflowGroup.Load)
				{
					// The value comes from the most recent workflow-group row, and Guid.Empty is
					// passed for this column.
					incident.CurrentWorkflowGroup = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentWorkflowGroup, Guid.Empty);
				}

            	if(incident.LoadSpan.AutoRouteLevel.Load && incident.LoadSpan.AutoRouteLevel.State != LoadSpanState.Dirty)
				{
					// -1 is passed for enum columns, and the integer read is cast straight to the
					// enum type.
					incident.AutoRouteLevel = (Fenvolia.cSupport.Entities.IncidentAutoRouteLevel)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoRouteLevel, -1);
				}
            	if(incident.LoadSpan.Priority.Load && incident.LoadSpan.Priority.State != LoadSpanState.Dirty)
				{
					incident.Priority = (Fenvolia.cSupport.Entities.IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Priority, -1);
				}
            	if(incident.LoadSpan.Source.Load && incident.LoadSpan.Source.State != LoadSpanState.Dirty)
				{
					incident.Source = (Fenvolia.cSupport.Entities.IncidentSource)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, -1);
				}
            	if(incident.LoadSpan.SlaClosureNotificationStatus.Load && incident.LoadSpan.SlaClosureNotificationStatus.State != LoadSpanState.Dirty)
				{
					incident.SlaClosureNotificationStatus = (Fenvolia.cSupport.Entities.IncidentClosureNotificationStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaClosureNotificationStatus, -1);
				}
            	// One scratch variable serves every foreign-key block below. Each block overwrites
            	// it before using it.
            	int identifier = 0;
            	if(incident.LoadSpan.Assignee.Load && incident.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					// The foreign key is read as an int, with 0 passed for this column.
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);

					if(identifier > 0 )
					{
						// If the key matches the entity already referenced, that object is kept
						// along with any data already loaded into it. A different key replaces it
						// with a new SupportRepresentative built from that identifier.
						if(identifier != incident.Assignee.Identifier)
						{
							incident.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						// A key of 0 or less, including NULL read as 0, is replaced by a new empty
						// SupportRepresentative. This is the same kind of new entity that Insert
						// and Update write back as NULL.
						incident.Assignee = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
            	if(incident.LoadSpan.PreviousAssignee.Load && incident.LoadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PreviousAssigneeIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.PreviousAssignee.Identifier)
						{
							incident.PreviousAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						incident.PreviousAssignee = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
            	if(incident.LoadSpan.Author.Load && incident.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Author.Identifier)
						{
							incident.Author = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						incident.Author = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
            	if(incident.LoadSpan.ModifiedBy.Load && incident.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedByIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.ModifiedBy.Identifier)
						{
							incident.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						incident.ModifiedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
            	if(incident.LoadSpan.ClosedBy.Load && incident.LoadSpan.ClosedBy.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedByIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.ClosedBy.Identifier)
						{
							incident.ClosedBy = new Fenvolia.cSupport.Entities.SupportRepresentative(identifier);
						}
					}
					else
					{
						incident.ClosedBy = new Fenvolia.cSupport.Entities.SupportRepresentative();
					}
				}
            	// Each related type is built with its own class, so Customer and Company get
            	// Customer and Company objects rather than SupportRepresentative.
            	if(incident.LoadSpan.Customer.Load && incident.LoadSpan.Customer.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Customer.Identifier)
						{
							incident.Customer = new Fenvolia.cSupport.Entities.Customer(identifier);
						}
					}
					else
					{
						incident.Customer = new Fenvolia.cSupport.Entities.Customer();
					}
				}
            	if(incident.LoadSpan.Company.Load && incident.LoadSpan.Company.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CompanyIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Company.Identifier)
						{
							incident.Company = new Fenvolia.cSupport.Entities.Company(identifier);
						}
					}
					else
					{
						incident.Company = new Fenvolia.cSupport.Entities.Company();
					}
				}
            	if(incident.LoadSpan.Category.Load && incident.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Category.Identifier)
						{
							incident.Category = new Fenvolia.cSupport.Entities.Category(identifier);
						}
					}
					else
					{
						incident.Category = new Fenvolia.cSupport.Entities.Category();
					}
				}
            	if(incident.LoadSpan.Group.Load && incident.LoadSpan.Group.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GroupIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Group.Identifier)
						{
							incident.Group = new Fenvolia.cSupport.Entities.Group(identifier);
						}
					}
					else
					{
						incident.Group = new Fenvolia.cSupport.Entities.Group();
					}
				}
            	if(incident.LoadSpan.Template.Load && incident.LoadSpan.Template.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TemplateIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Template.Identifier)
						{
							incident.Template = new Fenvolia.cSupport.Entities.IncidentTemplate(identifier);
						}
					}
					else
					{
						incident.Template = new Fenvolia.cSupport.Entities.IncidentTemplate();
					}
				}
            	if(incident.LoadSpan.Status.Load && incident.LoadSpan.Status.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StatusIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Status.Identifier)
						{
							incident.Status = new Fenvolia.cSupport.Entities.IncidentStatus(identifier);
						}
					}
					else
					{
						incident.Status = new Fenvolia.cSupport.Entities.IncidentStatus();
					}
				}
            	// The same keep, replace or empty rule applies to each remaining foreign key,
            	// using the entity type that matches its column.
            	if(incident.LoadSpan.CurrentSlaMatrix.Load && incident.LoadSpan.CurrentSlaMatrix.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentSlaMatrixIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.CurrentSlaMatrix.Identifier)
						{
							incident.CurrentSlaMatrix = new Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix(identifier);
						}
					}
					else
					{
						incident.CurrentSlaMatrix = new Fenvolia.cSupport.Entities.ServiceLevelAgreementMatrix();
					}
				}
            	if(incident.LoadSpan.CurrentAcknowledgment.Load && incident.LoadSpan.CurrentAcknowledgment.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentAcknowledgmentIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.CurrentAcknowledgment.Identifier)
						{
							incident.CurrentAcknowledgment = new Fenvolia.cSupport.Entities.Acknowledgment(identifier);
						}
					}
					else
					{
						incident.CurrentAcknowledgment = new Fenvolia.cSupport.Entities.Acknowledgment();
					}
				}
            	if(incident.LoadSpan.CurrentApprovalCycle.Load && incident.LoadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalCycleIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.CurrentApprovalCycle.Identifier)
						{
							incident.CurrentApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle(identifier);
						}
					}
					else
					{
						incident.CurrentApprovalCycle = new Fenvolia.cSupport.Entities.ApprovalCycle();
					}
				}
            	if(incident.LoadSpan.StaticEffectiveSla.Load && incident.LoadSpan.StaticEffectiveSla.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StaticEffectiveSlaIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.StaticEffectiveSla.Identifier)
						{
							incident.StaticEffectiveSla = new Fenvolia.cSupport.Entities.ServiceLevelAgreement(identifier);
						}
					}
					else
					{
						incident.StaticEffectiveSla = new Fenvolia.cSupport.Entities.ServiceLevelAgreement();
					}
				}
            	if(incident.LoadSpan.Impact.Load && incident.LoadSpan.Impact.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImpactIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Impact.Identifier)
						{
							incident.Impact = new Fenvolia.cSupport.Entities.Impact(identifier);
						}
					}
					else
					{
						incident.Impact = new Fenvolia.cSupport.Entities.Impact();
					}
				}
            	if(incident.LoadSpan.Urgency.Load && incident.LoadSpan.Urgency.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UrgencyIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.Urgency.Identifier)
						{
							incident.Urgency = new Fenvolia.cSupport.Entities.Urgency(identifier);
						}
					}
					else
					{
						incident.Urgency = new Fenvolia.cSupport.Entities.Urgency();
					}
				}
            	if(incident.LoadSpan.EmailServerAccount.Load && incident.LoadSpan.EmailServerAccount.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.EmailServerAccountIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.EmailServerAccount.Identifier)
						{
							incident.EmailServerAccount = new Fenvolia.cSupport.Entities.EmailServerAccount(identifier);
						}
					}
					else
					{
						incident.EmailServerAccount = new Fenvolia.cSupport.Entities.EmailServerAccount();
					}
				}
            	if(incident.LoadSpan.ServiceContract.Load && incident.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
				{
					identifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceContractIdentifier, 0);

					if(identifier > 0 )
					{
						if(identifier != incident.ServiceContract.Identifier)
						{
							incident.ServiceContract = new Fenvolia.cSupport.Entities.ServiceContract(identifier);
						}
					}
					else
					{
						incident.ServiceContract = new Fenvolia.cSupport.Entities.ServiceContract();
					}
				}
				// The loading status is reset here, so property assignments made after this line
				// are no longer made while loading.
				incident.SetLoadingStatus(false);
			}

			// The same instance is returned so callers can chain, as the Load overloads and
			// GetDuplicateEntity do.
			return incident;
		}
		#endregion

		#region GetSelectStatement

		/// <summary>
		/// Returns select statement that corresponds to a specific Incident instance.
		/// </summary>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <param name="entityQuery">Query used to load the instance.</param>
		/// <returns></returns>
		protected string GetSelectStatement( IncidentLoadSpan loadSpan, EntityQuery entityQuery )
		{
			ValidateLoadSpan( loadSpan, "loadSpan" );

			StringBuilder query = new StringBuilder("SELECT ");

			// The column list is kept in a variable because paging repeats it in the outer SELECT.
			string columns = GetColumnsToSelect(loadSpan);

			query.Append(columns);

			// When paging, a ROW_NUMBER column is added to the inner select, numbered by the
			// requested sort or by ID when no sort is given.
			if(entityQuery != null && entityQuery.EnablePaging)
			{
				query.Append(", ROW_NUMBER() OVER(ORDER BY ");

				if( string.IsNullOrEmpty(entityQuery.SortExpression) )
				{
					// Without a sort expression, rows are numbered by primary key, so the order of
					// pages is still fixed.
					query.Append( string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier) );
				}
				else
				{
					// The sort is resolved to column names through ResolvePropertyName. Sorting by
					// an unknown property throws NotSupportedException.
					query.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}

				query.Append(") as RowNum");
			}

			// The spaces on both sides of the table name let join text follow directly.
			query.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);

			if( entityQuery != null )
			{
				// The joins come from property names used in the query and go before the where
				// clause that refers to them.
				query.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				query.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			// A plain ORDER BY is added only when not paging. With paging, the sort lives inside
			// OVER() and the outer query orders by RowNum.
			if( entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				query.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}

			if( entityQuery != null && entityQuery.EnablePaging)
			{
				// Inserting at position 0 wraps everything built so far as a derived table. The
				// outer SELECT repeats the same column list.
				query.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based. With StartRowIndex 20 and MaximumRows 10, this
				// gives "RowNum BETWEEN 21 AND 30". The derived table is aliased INCIDENTS so the
				// repeated "INCIDENTS." column names still resolve.
				query.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(),(entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}

			return query.ToString();
		}

		/// <summary>
		/// Returns the columns to select for the specified load span.
		/// Does not include the beginning SELECT statment.
		/// </summary>
		/// <param name="loadSpan"></param>
		/// <returns></returns>
		protected string GetColumnsToSelect( IncidentLoadSpan loadSpan )
		{
			StringBuilder columns = new StringBuilder();

			// The primary key is always selected first and without brackets. The load overloads
			// and LoadCollection read it to build new entities.
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Each condition here must stay the same as the matching one in LoadFromReader. A
			// column read there but not selected here would not be present in the reader.
			if(loadSpan.Guid.Load && loadSpan.Guid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Guid);
			}
			if(loadSpan.RouteCount.Load && loadSpan.RouteCount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteCount);
			}
			if(loadSpan.ClosedDate.Load && loadSpan.ClosedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedDate);
			}
			if(loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if(loadSpan.FollowupDate.Load && loadSpan.FollowupDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FollowupDate);
			}
			if(loadSpan.LastEscalationDate.Load && loadSpan.LastEscalationDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastEscalationDate);
			}
			if(loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
			}
			if(loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
			}
			if(loadSpan.IssueDescription.Load && loadSpan.IssueDescription.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IssueDescription);
			}
			if(loadSpan.IssueResolution.Load && loadSpan.IssueResolution.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IssueResolution);
			}
			if(loadSpan.SlaPriorityWarningSent.Load && loadSpan.SlaPriorityWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaPriorityWarningSent);
			}
			if(loadSpan.SlaAutoReassignmentWarningSent.Load && loadSpan.SlaAutoReassignmentWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaAutoReassignmentWarningSent);
			}
			if(loadSpan.ScheduledConversionWarningSent.Load && loadSpan.ScheduledConversionWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledConversionWarningSent);
			}
			if(loadSpan.MissedEscalationsCount.Load && loadSpan.MissedEscalationsCount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MissedEscalationsCount);
			}
			if(loadSpan.MissedEmergencyEscalationsCount.Load && loadSpan.MissedEmergencyEscalationsCount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MissedEmergencyEscalationsCount);
			}
			if(loadSpan.GeneratedDate.Load && loadSpan.GeneratedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GeneratedDate);
			}
			if(loadSpan.ConversionDate.Load && loadSpan.ConversionDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConversionDate);
			}
			if(loadSpan.CurrentApprovalWorkflowGuid.Load && loadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentApprovalWorkflowGuid);
			}
			if(loadSpan.IsCurrentApprovalCycleAdHoc.Load && loadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
			}
			if(loadSpan.ShortDescription.Load && loadSpan.ShortDescription.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShortDescription);
			}
			if(loadSpan.CustomNumber.Load && loadSpan.CustomNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomNumber);
			}
			if(loadSpan.IsCourtesyTicket.Load && loadSpan.IsCourtesyTicket.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsCourtesyTicket);
			}
			if(loadSpan.TotalTimeWorked.Load)
			{
				// The total is the sum of work-history time for rows whose INCIDENT_NUMBER equals
				// this incident's NUMBER. It is NULL when there are no such rows.
				columns.Append(string.Concat(", (SELECT SUM(TIME_WORKED) FROM REP_WORK_HISTORY WHERE INCIDENT_NUMBER = INCIDENTS.NUMBER) AS ", DataDefinitionsBase.TotalTimeWorked));
			}
			if(loadSpan.CreatedRelatedProblem.Load)
			{
				// CAST to BIT turns the count of problems sourced from this incident into 1 when
				// any exist, so a count of 3 gives 1 and 0 gives 0.
				columns.Append(string.Concat(", (SELECT CAST((SELECT COUNT(ID) FROM PROBLEMS WHERE ID_SOURCE_INCIDENT = INCIDENTS.ID) AS BIT)) AS ", DataDefinitionsBase.CreatedRelatedProblem));
			}
			if (loadSpan.CurrentWorkflowGroup.Load)
			{
				// TOP(1) with ORDER BY ID DESC picks the relationship row with the highest ID. An
				// incident with no such row yields NULL.
				columns.Append(string.Concat(", (SELECT TOP(1) WORKFLOW_GROUP_GUID FROM INCIDENT_WORKFLOW_GROUP_RELATIONSHIP WHERE ID_INCIDENT = INCIDENTS.ID ORDER BY ID DESC) AS ", DataDefinitionsBase.CurrentWorkflowGroup));
			}
			if(loadSpan.AutoRouteLevel.Load && loadSpan.AutoRouteLevel.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoRouteLevel);
			}
			if(loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Priority);
			}
			if(loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			}
			if(loadSpan.SlaClosureNotificationStatus.Load && loadSpan.SlaClosureNotificationStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaClosureNotificationStatus);
			}
			// Related entities are selected only as their foreign-key columns. LoadFromReader
			// turns each key into a related entity object holding that identifier.
			if(loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
			}
			if(loadSpan.PreviousAssignee.Load && loadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PreviousAssigneeIdentifier);
			}
			if(loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			}
			if(loadSpan.ModifiedBy.Load && loadSpan.ModifiedBy.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedByIdentifier);
			}
			if(loadSpan.ClosedBy.Load && loadSpan.ClosedBy.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedByIdentifier);
			}
			if(loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
			}
			if(loadSpan.Company.Load && loadSpan.Company.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyIdentifier);
			}
			if(loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
			}
			if(loadSpan.Group.Load && loadSpan.Group.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GroupIdentifier);
			}
			if(loadSpan.Template.Load && loadSpan.Template.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TemplateIdentifier);
			}
			if(loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifier);
			}
			if(loadSpan.CurrentSlaMatrix.Load && loadSpan.CurrentSlaMatrix.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentSlaMatrixIdentifier);
			}
			if(loadSpan.CurrentAcknowledgment.Load && loadSpan.CurrentAcknowledgment.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentAcknowledgmentIdentifier);
			}
			if(loadSpan.CurrentApprovalCycle.Load && loadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentApprovalCycleIdentifier);
			}
			if(loadSpan.StaticEffectiveSla.Load && loadSpan.StaticEffectiveSla.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StaticEffectiveSlaIdentifier);
			}
			if(loadSpan.Impact.Load && loadSpan.Impact.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImpactIdentifier);
			}
			if(loadSpan.Urgency.Load && loadSpan.Urgency.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UrgencyIdentifier);
			}
			if(loadSpan.EmailServerAccount.Load && loadSpan.EmailServerAccount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.EmailServerAccountIdentifier);
			}
			if(loadSpan.ServiceContract.Load && loadSpan.ServiceContract.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceContractIdentifier);
			}

			// The result has no leading "SELECT". For example, with only Priority requested it is
			// "INCIDENTS.ID, INCIDENTS.[PRIORITY]".
			return columns.ToString();
		}
		#endregion

		#region GetDuplicateEntity

		/// <summary>
		/// Returns an instance of a Incident based off of known duplicate keys...
		/// Only the first match is returned.
		/// </summary>
		/// <param name="incident"></param>
		/// <param name="loadSpan">Used to specify the fields to load.</param>
		/// <returns></returns>
		internal virtual Fenvolia.cSupport.Entities.Incident GetDuplicateEntity(Fenvolia.cSupport.Entities.Incident incident, Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
		{
			// This uses the same validation form as Insert, so an incident that has not been saved
			// yet can be checked before inserting it.
			ValidateEntity(incident, "incident", false);
			ValidateLoadSpan( loadSpan, "loadSpan" );

			IDataReader reader = null;

			StringBuilder customWhereClause = new StringBuilder();

			// Excluding the incident's own ID keeps an already saved incident from matching
			// itself.
			customWhereClause.Append(string.Concat(DataDefinitionsBase.Identifier, " != @identifier "));

			try
			{
				// Both parameters are added before GetReader runs the query, and the finally block
				// clears them.
				base.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, incident.Identifier);
				base.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, incident.Number);
				// With the lines below, the full condition reads "ID != @identifier  AND
				// LOWER([NUMBER]) = LOWER(@Number)", which matches Number case-insensitively.
				customWhereClause.Append(" AND LOWER(");

				customWhereClause.AppendFormat("[{0}]", DataDefinitionsBase.Number);
				customWhereClause.Append(") = LOWER(@Number)");

				EntityQuery entityQuery = new EntityQuery();

				// Only the custom condition is set, so the query has no joins, sort or paging.
				entityQuery.CustomWhereCondition = customWhereClause.ToString();

				reader = GetReader(loadSpan, entityQuery);
				
				// Only the first matching row is loaded. With no sort, which duplicate comes first
				// is up to the database.
				if(reader != null && reader.Read())
				{
					// The returned entity is a new instance built from the duplicate row's ID, not
					// the incident that was passed in.
					Fenvolia.cSupport.Entities.Incident returnIncident = new Fenvolia.cSupport.Entities.Incident(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return LoadFromReader(returnIncident, reader);
				}

				// Null means no other incident has the same Number.
				return null;
			}
			finally
			{
				// Parameters and the reader are cleaned up on every exit. Unlike the other reads,
				// this method does not retry on a deadlock.
				base.DataAccessService.ClearParameters();
				if(reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		/// <summary>
		/// This class stores the data definitions referenced many places inside this assembly.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constants
			/// <summary>
			/// Represents the name of the table.
			/// </summary>
			public const string Table = "INCIDENTS";
			/// <summary>
			/// Represents the primary key column.
			/// </summary>
			public const string Identifier = "ID";
			/// <summary>
			/// Represents the "Guid" column.
			/// </summary>
			public const string Guid = "GUID";
			/// <summary>
			/// Represents the "RouteCount" column.
			/// </summary>
			public const string RouteCount = "ROUTE_COUNT";
			/// <summary>
			/// Represents the "ClosedDate" column.
			/// </summary>
			public const string ClosedDate = "DT_CLOSED";
			/// <summary>
			/// Represents the "CreatedDate" column.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";
			/// <summary>
			/// Represents the "FollowupDate" column.
			/// </summary>
			public const string FollowupDate = "DT_FOLLOWUP";
			/// <summary>
			/// Represents the "LastEscalationDate" column.
			/// </summary>
			public const string LastEscalationDate = "DT_ESC_LAST_OCCUR";
			/// <summary>
			/// Represents the "ModifiedDate" column.
			/// </summary>
			public const string ModifiedDate = "DT_MODIFIED";
			/// <summary>
			/// Represents the "Number" column.
			/// </summary>
			public const string Number = "NUMBER";
			/// <summary>
			/// Represents the "IssueDescription" column.
			/// </summary>
			public const string IssueDescription = "PROBLEM";
			/// <summary>
			/// Represents the "IssueResolution" column.
			/// </summary>
			public const string IssueResolution = "RESOLUTION";
			/// <summary>
			/// Represents the "SlaPriorityWarningSent" column.
			/// </summary>
			public const string SlaPriorityWarningSent = "SLA_PRIORITY_WARN_SENT";
			/// <summary>
			/// Represents the "SlaAutoReassignmentWarningSent" column.
			/// </summary>
			public const string SlaAutoReassignmentWarningSent = "SLA_AUTO_REASSIGN_WARN_SENT";
			/// <summary>
			/// Represents the "ScheduledConversionWarningSent" column.
			/// </summary>
			public const string ScheduledConversionWarningSent = "SCH_WARN_SENT";
			/// <summary>
			/// Represents the "MissedEscalationsCount" column.
			/// </summary>
			public const string MissedEscalationsCount = "ESC_OFFENSE_COUNT";
			/// <summary>
			/// Represents the "MissedEmergencyEscalationsCount" column.
			/// </summary>
			public const string MissedEmergencyEscalationsCount = "ESC_OFFENSE_COUNT_EMERGENCY";
			/// <summary>
			/// Represents the "GeneratedDate" column.
			/// </summary>
			public const string GeneratedDate = "DT_GENERATED";
			/// <summary>
			/// Represents the "ConversionDate" column.
			/// </summary>
			public const string ConversionDate = "DT_CONVERSION";
			/// <summary>
			/// Represents the "CurrentApprovalWorkflowGuid" column.
			/// </summary>
			public const string CurrentApprovalWorkflowGuid = "APPROVAL_WORKFLOW_GUID";
			/// <summary>
			/// Represents the "IsCurrentApprovalCycleAdHoc" column.
			/// </summary>
			public const string IsCurrentApprovalCycleAdHoc = "IS_CURRENT_APPROVAL_CYCLE_AD_HOC";
			/// <summary>
			/// Represents the "ShortDescription" column.
			/// </summary>
			public const string ShortDescription = "SHORT_DESCRIPTION";
			/// <summary>
			/// Represents the "CustomNumber" column.
			/// </summary>
			public const string CustomNumber = "CUSTOM_NUMBER";
			/// <summary>
			/// Represents the "IsCourtesyTicket" column.
			/// </summary>
			public const string IsCourtesyTicket = "IS_COURTESY_TICKET";
			/// <summary>
			/// Represents the "AutoRouteLevel" column.
			/// </summary>
			public const string AutoRouteLevel = "LEVEL_AR";
			/// <summary>
			/// Represents the "Priority" column.
			/// </summary>
			public const string Priority = "PRIORITY";
			/// <summary>
			/// Represents the "Source" column.
			/// </summary>
			public const string Source = "SOURCE";
			/// <summary>
			/// Represents the "SlaClosureNotificationStatus" column.
			/// </summary>
			public const string SlaClosureNotificationStatus = "SLA_CLOSE_WARN_SENT";
			/// <summary>
			/// Represents the "AssigneeIdentifier" column.
			/// </summary>
			public const string AssigneeIdentifier = "ID_ASSIGNEE";
			/// <summary>
			/// Represents the "PreviousAssigneeIdentifier" column.
			/// </summary>
			public const string PreviousAssigneeIdentifier = "ID_ASSIGNEE_OLD";
			/// <summary>
			/// Represents the "AuthorIdentifier" column.
			/// </summary>
			public const string AuthorIdentifier = "ID_AUTHOR";
			/// <summary>
			/// Represents the "ModifiedByIdentifier" column.
			/// </summary>
			public const string ModifiedByIdentifier = "ID_MODIFIED_BY";
			/// <summary>
			/// Represents the "ClosedByIdentifier" column.
			/// </summary>
			public const string ClosedByIdentifier = "ID_CLOSED_BY";
			/// <summary>
			/// Represents the "CustomerIdentifier" column.
			/// </summary>
			public const string CustomerIdentifier = "ID_CUSTOMER";
			/// <summary>
			/// Represents the "CompanyIdentifier" column.
			/// </summary>
			public const string CompanyIdentifier = "ID_COMPANY";
			/// <summary>
			/// Represents the "CategoryIdentifier" column.
			/// </summary>
			public const string CategoryIdentifier = "ID_CATEGORY";
			/// <summary>
			/// Represents the "GroupIdentifier" column.
			/// </summary>
			public const string GroupIdentifier = "ID_GROUP";
			/// <summary>
			/// Represents the "TemplateIdentifier" column.
			/// </summary>
			public const string TemplateIdentifier = "ID_TEMPLATE";
			/// <summary>
			/// Represents the "StatusIdentifier" column.
			/// </summary>
			public const string StatusIdentifier = "ID_STATUS";
			/// <summary>
			/// Represents the "CurrentSlaMatrixIdentifier" column.
			/// </summary>
			public const string CurrentSlaMatrixIdentifier = "ID_CURRENT_SLA_MATRIX";
			/// <summary>
			/// Represents the "CurrentAcknowledgmentIdentifier" column.
			/// </summary>
			public const string CurrentAcknowledgmentIdentifier = "ID_CURRENT_ACKNOWLEDGMENT";
			/// <summary>
			/// Represents the "CurrentApprovalCycleIdentifier" column.
			/// </summary>
			public const string CurrentApprovalCycleIdentifier = "ID_CURRENT_APPROVAL_CYCLE";
			/// <summary>
			/// Represents the "StaticEffectiveSlaIdentifier" column.
			/// </summary>
			public const string StaticEffectiveSlaIdentifier = "ID_SLA";
			/// <summary>
			/// Represents the "ImpactIdentifier" column.
			/// </summary>
			public const string ImpactIdentifier = "ID_IMPACT";
			/// <summary>
			/// Represents the "UrgencyIdentifier" column.
			/// </summary>
			public const string UrgencyIdentifier = "ID_URGENCY";
			/// <summary>
			/// Represents the "EmailServerAccountIdentifier" column.
			/// </summary>
			public const string EmailServerAccountIdentifier = "ID_EMAIL_SERVER_ACCOUNT";
			/// <summary>
			/// Represents the "ServiceContractIdentifier" column.
			/// </summary>
			public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";
			/// <summary>
			/// Represents the "TotalTimeWorked" column.
			/// </summary>
			public const string TotalTimeWorked = "TotalTimeWorked";
			/// <summary>
			/// Represents the "CreatedRelatedProblem" column.
			/// </summary>
			public const string CreatedRelatedProblem = "CreatedRelatedProblem";
			/// <summary>
			/// Represents the "CurrentWorkflowGroup" column.
			/// </summary>
			public const string CurrentWorkflowGroup = "CurrentWorkflowGroup";
			#endregion

			#region Data Definition
			/// <summary>
			/// "IdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "GuidColumn" column info.
			/// </summary>
			public static readonly ColumnInfo GuidColumn = new ColumnInfo(Guid, Fenvolia.Data.Access.ParameterType.Guid, 16);
			/// <summary>
			/// "RouteCountColumn" column info.
			/// </summary>
			public static readonly ColumnInfo RouteCountColumn = new ColumnInfo(RouteCount, Fenvolia.Data.Access.ParameterType.Int32, 4);
			/// <summary>
			/// "ClosedDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ClosedDateColumn = new ColumnInfo(ClosedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "CreatedDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo(CreatedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "FollowupDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo FollowupDateColumn = new ColumnInfo(FollowupDate, Fenvolia.Data.Access.ParameterType.Date, 4);
			/// <summary>
			/// "LastEscalationDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo LastEscalationDateColumn = new ColumnInfo(LastEscalationDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "ModifiedDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo(ModifiedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "NumberColumn" column info.
			/// </summary>
			public static readonly ColumnInfo NumberColumn = new ColumnInfo(Number, Fenvolia.Data.Access.ParameterType.String, 10);
			/// <summary>
			/// "IssueDescriptionColumn" column info.
			/// </summary>
			public static readonly ColumnInfo IssueDescriptionColumn = new ColumnInfo(IssueDescription, Fenvolia.Data.Access.ParameterType.Text);
			/// <summary>
			/// "IssueResolutionColumn" column info.
			/// </summary>
			public static readonly ColumnInfo IssueResolutionColumn = new ColumnInfo(IssueResolution, Fenvolia.Data.Access.ParameterType.Text);
			/// <summary>
			/// "SlaPriorityWarningSentColumn" column info.
			/// </summary>
			public static readonly ColumnInfo SlaPriorityWarningSentColumn = new ColumnInfo(SlaPriorityWarningSent, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			/// <summary>
			/// "SlaAutoReassignmentWarningSentColumn" column info.
			/// </summary>
			public static readonly ColumnInfo SlaAutoReassignmentWarningSentColumn = new ColumnInfo(SlaAutoReassignmentWarningSent, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			/// <summary>
			/// "ScheduledConversionWarningSentColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ScheduledConversionWarningSentColumn = new ColumnInfo(ScheduledConversionWarningSent, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			/// <summary>
			/// "MissedEscalationsCountColumn" column info.
			/// </summary>
			public static readonly ColumnInfo MissedEscalationsCountColumn = new ColumnInfo(MissedEscalationsCount, Fenvolia.Data.Access.ParameterType.Int32, 4);
			/// <summary>
			/// "MissedEmergencyEscalationsCountColumn" column info.
			/// </summary>
			public static readonly ColumnInfo MissedEmergencyEscalationsCountColumn = new ColumnInfo(MissedEmergencyEscalationsCount, Fenvolia.Data.Access.ParameterType.Int32, 4);
			/// <summary>
			/// "GeneratedDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo GeneratedDateColumn = new ColumnInfo(GeneratedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "ConversionDateColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ConversionDateColumn = new ColumnInfo(ConversionDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			/// <summary>
			/// "CurrentApprovalWorkflowGuidColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CurrentApprovalWorkflowGuidColumn = new ColumnInfo(CurrentApprovalWorkflowGuid, Fenvolia.Data.Access.ParameterType.Guid, 16);
			/// <summary>
			/// "IsCurrentApprovalCycleAdHocColumn" column info.
			/// </summary>
			public static readonly ColumnInfo IsCurrentApprovalCycleAdHocColumn = new ColumnInfo(IsCurrentApprovalCycleAdHoc, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			/// <summary>
			/// "ShortDescriptionColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ShortDescriptionColumn = new ColumnInfo(ShortDescription, Fenvolia.Data.Access.ParameterType.AnsiString, 100);
			/// <summary>
			/// "CustomNumberColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CustomNumberColumn = new ColumnInfo(CustomNumber, Fenvolia.Data.Access.ParameterType.String, 15);
			/// <summary>
			/// "IsCourtesyTicketColumn" column info.
			/// </summary>
			public static readonly ColumnInfo IsCourtesyTicketColumn = new ColumnInfo(IsCourtesyTicket, Fenvolia.Data.Access.ParameterType.Boolean, 1);
			/// <summary>
			/// "AutoRouteLevelColumn" column info.
			/// </summary>
			public static readonly ColumnInfo AutoRouteLevelColumn = new ColumnInfo(AutoRouteLevel, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "PriorityColumn" column info.
			/// </summary>
			public static readonly ColumnInfo PriorityColumn = new ColumnInfo(Priority, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "SourceColumn" column info.
			/// </summary>
			public static readonly ColumnInfo SourceColumn = new ColumnInfo(Source, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "SlaClosureNotificationStatusColumn" column info.
			/// </summary>
			public static readonly ColumnInfo SlaClosureNotificationStatusColumn = new ColumnInfo(SlaClosureNotificationStatus, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "AssigneeIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo(AssigneeIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "PreviousAssigneeIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo PreviousAssigneeIdentifierColumn = new ColumnInfo(PreviousAssigneeIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "AuthorIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo(AuthorIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "ModifiedByIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ModifiedByIdentifierColumn = new ColumnInfo(ModifiedByIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "ClosedByIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ClosedByIdentifierColumn = new ColumnInfo(ClosedByIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CustomerIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo(CustomerIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CompanyIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CompanyIdentifierColumn = new ColumnInfo(CompanyIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CategoryIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo(CategoryIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "GroupIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo(GroupIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "TemplateIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo TemplateIdentifierColumn = new ColumnInfo(TemplateIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "StatusIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo StatusIdentifierColumn = new ColumnInfo(StatusIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CurrentSlaMatrixIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CurrentSlaMatrixIdentifierColumn = new ColumnInfo(CurrentSlaMatrixIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CurrentAcknowledgmentIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CurrentAcknowledgmentIdentifierColumn = new ColumnInfo(CurrentAcknowledgmentIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "CurrentApprovalCycleIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo CurrentApprovalCycleIdentifierColumn = new ColumnInfo(CurrentApprovalCycleIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "StaticEffectiveSlaIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo StaticEffectiveSlaIdentifierColumn = new ColumnInfo(StaticEffectiveSlaIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "ImpactIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ImpactIdentifierColumn = new ColumnInfo(ImpactIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "UrgencyIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo UrgencyIdentifierColumn = new ColumnInfo(UrgencyIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "EmailServerAccountIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo EmailServerAccountIdentifierColumn = new ColumnInfo(EmailServerAccountIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			/// <summary>
			/// "ServiceContractIdentifierColumn" column info.
			/// </summary>
			public static readonly ColumnInfo ServiceContractIdentifierColumn = new ColumnInfo(ServiceContractIdentifier, Fenvolia.Data.Access.ParameterType.Int32);
			#endregion

			#region ResolvePropertyName
			/// <summary>
			/// Replaces the short class property name to full table column name.
			/// If no matching property is found, a NotSupportedException is thrown.
			/// </summary>
			/// <param name="valueContainingPropertyName">Value containing the property name.</param>
			/// <param name="tableAlias">Table alias or null if no alias is being used.</param>
			/// <returns>A string containing a table column name.</returns>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the base table, so unprefixed names resolve to
				// "INCIDENTS.<column>".
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				// For example, "Priority DESC" with no alias becomes "INCIDENTS.PRIORITY DESC".
				string fullName = tableAlias + ".";

				// Navigation prefixes are checked before plain properties, and the first match
				// returns. A dotted name is never read as a local column.
				if(valueContainingPropertyName.StartsWith("Assignee."))
				{
					// Replace removes the prefix, leaving the related entity's property name, so
					// "Assignee.X" becomes "X".
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// The alias "<table>__ID_ASSIGNEE" is the same one AddJoinsForPropertyName
					// gives the join, so the resolved column refers to the joined table.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier));
				}
				// "PreviousAssignee." does not start with "Assignee.", so the branch above cannot
				// catch it, even though both use the same related table under different aliases.
				if(valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, PreviousAssigneeIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ModifiedByIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ClosedByIdentifier));
				}
				// Customer and the branches below call their own provider's resolver, each with an
				// alias built from the foreign-key column.
				if(valueContainingPropertyName.StartsWith("Customer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Company."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CompanyIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Category."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", CategoryProviderBase.DataDefinitionsBase.Table, CategoryIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Group."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, GroupIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Template."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					return IncidentTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", IncidentTemplateProviderBase.DataDefinitionsBase.Table, TemplateIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);
					return IncidentStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, StatusIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("CurrentSlaMatrix."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentSlaMatrix.", string.Empty);
					return ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.Table, CurrentSlaMatrixIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("CurrentAcknowledgment."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentAcknowledgment.", string.Empty);
					return AcknowledgmentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", AcknowledgmentProviderBase.DataDefinitionsBase.Table, CurrentAcknowledgmentIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.", string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, CurrentApprovalCycleIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("StaticEffectiveSla."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("StaticEffectiveSla.", string.Empty);
					return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, StaticEffectiveSlaIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Impact."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Impact.", string.Empty);
					return ImpactProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ImpactProviderBase.DataDefinitionsBase.Table, ImpactIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("Urgency."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Urgency.", string.Empty);
					return UrgencyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", UrgencyProviderBase.DataDefinitionsBase.Table, UrgencyIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("EmailServerAccount."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("EmailServerAccount.", string.Empty);
					return EmailServerAccountProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", EmailServerAccountProviderBase.DataDefinitionsBase.Table, EmailServerAccountIdentifier));
				}
				if(valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", ServiceContractProviderBase.DataDefinitionsBase.Table, ServiceContractIdentifier));
				}

				// A name matches either exactly or when followed by a space, which lets a sort
				// direction such as "Identifier DESC" pass through. The property name is then
				// swapped for the column name.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", fullName + Identifier);
				}
				if(valueContainingPropertyName.Equals("Guid") || valueContainingPropertyName.StartsWith("Guid "))
				{
					return valueContainingPropertyName.Replace("Guid", fullName + Guid);
				}
				if(valueContainingPropertyName.Equals("RouteCount") || valueContainingPropertyName.StartsWith("RouteCount "))
				{
					return valueContainingPropertyName.Replace("RouteCount", fullName + RouteCount);
				}
				if(valueContainingPropertyName.Equals("ClosedDate") || valueContainingPropertyName.StartsWith("ClosedDate "))
				{
					return valueContainingPropertyName.Replace("ClosedDate", fullName + ClosedDate);
				}
				if(valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", fullName + CreatedDate);
				}
				if(valueContainingPropertyName.Equals("FollowupDate") || valueContainingPropertyName.StartsWith("FollowupDate "))
				{
					return valueContainingPropertyName.Replace("FollowupDate", fullName + FollowupDate);
				}
				if(valueContainingPropertyName.Equals("LastEscalationDate") || valueContainingPropertyName.StartsWith("LastEscalationDate "))
				{
					return valueContainingPropertyName.Replace("LastEscalationDate", fullName + LastEscalationDate);
				}
				if(valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate", fullName + ModifiedDate);
				}
				if(valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					// Only an exact "Number" or a name starting with "Number " reaches this
					// branch. "CustomNumber" is handled by its own check further down.
					return valueContainingPropertyName.Replace("Number", fullName + Number);
				}
				if(valueContainingPropertyName.Equals("IssueDescription") || valueContainingPropertyName.StartsWith("IssueDescription "))
				{
					return valueContainingPropertyName.Replace("IssueDescription", fullName + IssueDescription);
				}
				if(valueContainingPropertyName.Equals("IssueResolution") || valueContainingPropertyName.StartsWith("IssueResolution "))
				{
					return valueContainingPropertyName.Replace("IssueResolution", fullName + IssueResolution);
				}
				if(valueContainingPropertyName.Equals("SlaPriorityWarningSent") || valueContainingPropertyName.StartsWith("SlaPriorityWarningSent "))
				{
					return valueContainingPropertyName.Replace("SlaPriorityWarningSent", fullName + SlaPriorityWarningSent);
				}
				if(valueContainingPropertyName.Equals("SlaAutoReassignmentWarningSent") || valueContainingPropertyName.StartsWith("SlaAutoReassignmentWarningSent "))
				{
					return valueContainingPropertyName.Replace("SlaAutoReassignmentWarningSent", fullName + SlaAutoReassignmentWarningSent);
				}
				if(valueContainingPropertyName.Equals("ScheduledConversionWarningSent") || valueContainingPropertyName.StartsWith("ScheduledConversionWarningSent "))
				{
					return valueContainingPropertyName.Replace("ScheduledConversionWarningSent", fullName + ScheduledConversionWarningSent);
				}
				if(valueContainingPropertyName.Equals("MissedEscalationsCount") || valueContainingPropertyName.StartsWith("MissedEscalationsCount "))
				{
					return valueContainingPropertyName.Replace("MissedEscalationsCount", fullName + MissedEscalationsCount);
				}
				if(valueContainingPropertyName.Equals("MissedEmergencyEscalationsCount") || valueContainingPropertyName.StartsWith("MissedEmergencyEscalationsCount "))
				{
					return valueContainingPropertyName.Replace("MissedEmergencyEscalationsCount", fullName + MissedEmergencyEscalationsCount);
				}
				if(valueContainingPropertyName.Equals("GeneratedDate") || valueContainingPropertyName.StartsWith("GeneratedDate "))
				{
					return valueContainingPropertyName.Replace("GeneratedDate", fullName + GeneratedDate);
				}
				if(valueContainingPropertyName.Equals("ConversionDate") || valueContainingPropertyName.StartsWith("ConversionDate "))
				{
					return valueContainingPropertyName.Replace("ConversionDate", fullName + ConversionDate);
				}
				if(valueContainingPropertyName.Equals("CurrentApprovalWorkflowGuid") || valueContainingPropertyName.StartsWith("CurrentApprovalWorkflowGuid "))
				{
					return valueContainingPropertyName.Replace("CurrentApprovalWorkflowGuid", fullName + CurrentApprovalWorkflowGuid);
				}
				if(valueContainingPropertyName.Equals("IsCurrentApprovalCycleAdHoc") || valueContainingPropertyName.StartsWith("IsCurrentApprovalCycleAdHoc "))
				{
					return valueContainingPropertyName.Replace("IsCurrentApprovalCycleAdHoc", fullName + IsCurrentApprovalCycleAdHoc);
				}
				if(valueContainingPropertyName.Equals("ShortDescription") || valueContainingPropertyName.StartsWith("ShortDescription "))
				{
					return valueContainingPropertyName.Replace("ShortDescription", fullName + ShortDescription);
				}
				// The property CustomNumber maps to the column CUSTOM_NUMBER.
				if(valueContainingPropertyName.Equals("CustomNumber") || valueContainingPropertyName.StartsWith("CustomNumber "))
				{
					return valueContainingPropertyName.Replace("CustomNumber", fullName + CustomNumber);
				}
				if(valueContainingPropertyName.Equals("IsCourtesyTicket") || valueContainingPropertyName.StartsWith("IsCourtesyTicket "))
				{
					return valueContainingPropertyName.Replace("IsCourtesyTicket", fullName + IsCourtesyTicket);
				}
				if(valueContainingPropertyName.Equals("AutoRouteLevel") || valueContainingPropertyName.StartsWith("AutoRouteLevel "))
				{
					return valueContainingPropertyName.Replace("AutoRouteLevel", fullName + AutoRouteLevel);
				}
				if(valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
				{
					return valueContainingPropertyName.Replace("Priority", fullName + Priority);
				}
				if(valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
				{
					return valueContainingPropertyName.Replace("Source", fullName + Source);
				}
				if(valueContainingPropertyName.Equals("SlaClosureNotificationStatus") || valueContainingPropertyName.StartsWith("SlaClosureNotificationStatus "))
				{
					return valueContainingPropertyName.Replace("SlaClosureNotificationStatus", fullName + SlaClosureNotificationStatus);
				}

				// No property-name match throws, so a misspelled sort or filter fails here rather
				// than producing invalid SQL. TotalTimeWorked, CreatedRelatedProblem and
				// CurrentWorkflowGroup have no branch here and also throw.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".",valueContainingPropertyName));
			}
			#endregion

			#region AddJoinsForPropertyName
			/// <summary>
			/// Evalutates the property name and determines if any joins need to be added to support the query.
			/// </summary>
			/// <param name="valueContainingPropertyName">Value containing the property name.</param>
			/// <param name="joins">Join list.</param>
			/// <param name="innerJoin">True to inner join the table.  False to left outer join the table.</param>
			/// <param name="tableAlias">Alias to use for the join.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				// An empty alias means the joins start from INCIDENTS. Nested calls pass the alias
				// of the table joined one level up.
				if(string.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}

				if(valueContainingPropertyName.StartsWith("Assignee."))
				{
					// The alias joins the related table name and the foreign-key column with "__",
					// so two relations to the same table, such as Assignee and PreviousAssignee,
					// get separate aliases.
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AssigneeIdentifier);
					// A join is skipped when any join already in the list joins under the alias.
					// That keeps several conditions or sort terms on the same relation from
					// joining it twice, and REPS__ID_ASSIGNEE_OLD does not stand for REPS__ID_ASSIGNEE.
					if(joins.TrueForAll( delegate( string value) { return value.Contains(" AS " + joinTableAlias + " ") == false; }))
					{
						// For example, with innerJoin false this adds " LEFT OUTER JOIN <rep
						// table> AS <rep table>__ID_ASSIGNEE ON INCIDENTS.ID_ASSIGNEE = <rep
						// table>__ID_ASSIGNEE.<its key column>".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AssigneeIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
					}
					// Once the prefix is removed, the rest of the name is passed on, so a longer
					// path can add joins for tables further down the chain.
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// The related provider receives the new alias as its tableAlias, so its joins
					// start from this joined table rather than from INCIDENTS.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, PreviousAssigneeIdentifier);
					// Here the test checks for the alias text anywhere in the existing joins
					// rather than for " AS alias ".
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, PreviousAssigneeIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("Author."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, AuthorIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, AuthorIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ModifiedByIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ModifiedByIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					string joinTableAlias = string.Format("{0}__{1}", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, ClosedByIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", SupportRepresentativeProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ClosedByIdentifier, SupportRepresentativeProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// Each remaining branch follows the same pattern: build the alias, add the join
				// once, then hand the rest of the name to the related provider.
				if(valueContainingPropertyName.StartsWith("Customer."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CustomerProviderBase.DataDefinitionsBase.Table, CustomerIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CustomerProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CustomerIdentifier, CustomerProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("Company."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CompanyProviderBase.DataDefinitionsBase.Table, CompanyIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CompanyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CompanyIdentifier, CompanyProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("Category."))
				{
					string joinTableAlias = string.Format("{0}__{1}", CategoryProviderBase.DataDefinitionsBase.Table, CategoryIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", CategoryProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CategoryIdentifier, CategoryProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("Group."))
				{
					string joinTableAlias = string.Format("{0}__{1}", GroupProviderBase.DataDefinitionsBase.Table, GroupIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", GroupProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, GroupIdentifier, GroupProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("Template."))
				{
					string joinTableAlias = string.Format("{0}__{1}", IncidentTemplateProviderBase.DataDefinitionsBase.Table, TemplateIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", IncidentTemplateProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, TemplateIdentifier, IncidentTemplateProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					IncidentTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// The Status branch adds only its own join and leaves the name unchanged
				// afterwards.
				if(valueContainingPropertyName.StartsWith("Status."))
				{
					string joinTableAlias = string.Format("{0}__{1}", IncidentStatusProviderBase.DataDefinitionsBase.Table, StatusIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
					joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", IncidentStatusProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, StatusIdentifier, IncidentStatusProviderBase.DataDefinitionsBase.Identifier));
					}
				}
				if(valueContainingPropertyName.StartsWith("CurrentSlaMatrix."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.Table, CurrentSlaMatrixIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CurrentSlaMatrixIdentifier, ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentSlaMatrix.", string.Empty);
					ServiceLevelAgreementMatrixProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("CurrentAcknowledgment."))
				{
					string joinTableAlias = string.Format("{0}__{1}", AcknowledgmentProviderBase.DataDefinitionsBase.Table, CurrentAcknowledgmentIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", AcknowledgmentProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CurrentAcknowledgmentIdentifier, AcknowledgmentProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentAcknowledgment.", string.Empty);
					AcknowledgmentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ApprovalCycleProviderBase.DataDefinitionsBase.Table, CurrentApprovalCycleIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ApprovalCycleProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, CurrentApprovalCycleIdentifier, ApprovalCycleProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.", string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				if(valueContainingPropertyName.StartsWith("StaticEffectiveSla."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, StaticEffectiveSlaIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ServiceLevelAgreementProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, StaticEffectiveSlaIdentifier, ServiceLevelAgreementProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("StaticEffectiveSla.", string.Empty);
					ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// The Impact and Urgency branches, like Status, add one join and pass nothing
				// further on.
				if(valueContainingPropertyName.StartsWith("Impact."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ImpactProviderBase.DataDefinitionsBase.Table, ImpactIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ImpactProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ImpactIdentifier, ImpactProviderBase.DataDefinitionsBase.Identifier));
					}
				}
				if(valueContainingPropertyName.StartsWith("Urgency."))
				{
					string joinTableAlias = string.Format("{0}__{1}", UrgencyProviderBase.DataDefinitionsBase.Table, UrgencyIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", UrgencyProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, UrgencyIdentifier, UrgencyProviderBase.DataDefinitionsBase.Identifier));
					}
				}
				if(valueContainingPropertyName.StartsWith("EmailServerAccount."))
				{
					string joinTableAlias = string.Format("{0}__{1}", EmailServerAccountProviderBase.DataDefinitionsBase.Table, EmailServerAccountIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", EmailServerAccountProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, EmailServerAccountIdentifier, EmailServerAccountProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("EmailServerAccount.", string.Empty);
					EmailServerAccountProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
				// ServiceContract is the last prefix. A name that matches no prefix adds no join
				// and leaves the list as it was.
				if(valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					string joinTableAlias = string.Format("{0}__{1}", ServiceContractProviderBase.DataDefinitionsBase.Table, ServiceContractIdentifier);
					if(joins.TrueForAll( delegate( string value) { return value.Contains(joinTableAlias) == false; }))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", ServiceContractProviderBase.DataDefinitionsBase.Table, joinTableAlias, tableAlias, ServiceContractIdentifier, ServiceContractProviderBase.DataDefinitionsBase.Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					// Because the list is shared and changed in place, joins added by the nested
					// call appear after this one, in dependency order.
					ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion
		}
    }
}
