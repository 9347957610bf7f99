/*
 * Maps Change entities to and from rows of the CHANGES table. It builds SQL text at run time and
 * sends entity values as named parameters through the shared DataAccessService. A load span drives
 * every step: for each property, its Load flag and Dirty state decide which columns
 * GetColumnsToSelect puts in the SELECT list, which values LoadFromReader copies back, and which
 * columns Insert and Update write, so those four places must stay in step. Reads run from
 * GetSelectStatement through GetReader to LoadFromReader, and EntityQuery supplies joins, filters,
 * sorting and paging that the nested DataDefinitionsBase turns from property paths into aliased
 * column names. Parameters collect on DataAccessService until a command runs and are cleared in
 * finally blocks. Insert, Update, the Load overloads, LoadCollection and GetCollectionCount retry
 * once when SQL Server reports error 1205.
 */
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Text;
using System.Xml.Serialization;
using Fenvolia.Data.Access;
using Fenvolia.Exceptions;
using Fenvolia.LoggingManagement;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Providers;
using Fenvolia.cSupport.Entities.Generated;

namespace Fenvolia.cSupport.Providers.Generated
{
	/// <summary>
	/// Provides database services for the <see cref="Change" /> class.
	/// </summary>
	internal abstract class ChangeProviderBase : ProviderBase
	{
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="ChangeProviderBase" /> class.
		/// </summary>
		protected ChangeProviderBase() { }
		#endregion

		#region Methods
		/// <summary>
		/// Gets the change with the supplied identifier.
		/// </summary>
		internal virtual Change Get(int identifier, ChangeLoadSpan loadSpan)
		{
			// Both checks come from ProviderBase and run before the Change is built or any SQL is
			// sent, so a rejected identifier or span never reaches the database or adds a
			// parameter to DataAccessService.
			ValidateIdentifier(identifier);
			ValidateLoadSpan(loadSpan, "loadSpan");
			// The new Change holds only the identifier and the span. Load fills the other
			// properties in place from the matching row, and throws EntryNotFoundException when no
			// row has this ID, so Get does not return null for a missing row.
			Change change = new Change(identifier, loadSpan);
			// The cast picks the single-argument Load(ChangeBase) overload. That overload adds the
			// @identifier parameter, filters on CHANGES.ID, clears the parameter afterwards and
			// returns the same object it was given.
			return Load((ChangeBase)change);
		}

		/// <summary>
		/// Fills the supplied change from the database.
		/// </summary>
		internal virtual void Fill(ChangeBase change)
		{
			// The returned reference is the object that was passed in, so discarding it loses
			// nothing, because the fill happens in place. The argument must be a Change at run
			// time, because the private Load casts it to Change before calling LoadFromReader. A
			// plain ChangeBase of another type would fail at that cast after the query has already
			// run.
			Load(change);
		}

		/// <summary>
		/// Inserts the supplied change.
		/// </summary>
		internal virtual void Insert(Change change)
		{
			// The public entry point starts with retries allowed. The private overload passes
			// false on its second attempt, so a second deadlock is rethrown instead of recursing
			// again.
			Insert(change, true);
		}

		private void Insert(Change change, bool reTryOnSqlException)
		{
			// The entity check passes a third argument of false, unlike the two-argument call in
			// Update. The span is validated on its own because every column decision below reads
			// change.LoadSpan.
			ValidateEntity(change, "change", false);
			ValidateLoadSpan(change.LoadSpan, "change.LoadSpan");
			// Stays 0 until the output parameter is read after a successful Execute. It is copied
			// to the entity only after the finally block has cleared the parameters.
			int identifier = 0;
			try
			{
				try
				{
					// The column names and the placeholders are built in two separate builders,
					// side by side, so the n-th bracketed column always pairs with the n-th @ name
					// when the two are joined at the end.
					StringBuilder statement = new StringBuilder("INSERT INTO CHANGES");
					// When the span reports nothing dirty, the whole column and VALUES section is
					// skipped and the row is created from column defaults instead.
					if (change.LoadSpan.IsDirty)
					{
						statement.Append(" (");
						StringBuilder values = new StringBuilder(" VALUES (");
						// Each block below adds the parameter, the bracketed column and the
						// placeholder together, so adding, removing or reordering a property must
						// keep all three inside the same block. A null string is sent as
						// DBNull.Value rather than as an empty string. NumberColumn declares
						// VarChar with size 10.
						if (change.LoadSpan.Number.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, change.Number == null ? (object)DBNull.Value : change.Number);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Number);
							values.Append("@Number,");
						}
						if (change.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
						{
							// DateTime.MinValue is written as NULL and any other date is written
							// as given. LoadFromReader turns a NULL back into MinValue, so an
							// unset date survives a save and reload unchanged. Every date column
							// in Insert and Update uses this mapping, and each is declared as
							// DateTime of size 8.
							DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, change.CreatedDate == DateTime.MinValue ? (object)DBNull.Value : change.CreatedDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
							values.Append("@CreatedDate,");
						}
						if (change.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
						{
							// Same MinValue-to-NULL rule for DT_MODIFIED. Insert writes it only
							// when the span marks it dirty, so a value the caller never set is
							// left to the column default.
							DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, change.ModifiedDate == DateTime.MinValue ? (object)DBNull.Value : change.ModifiedDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedDate);
							values.Append("@ModifiedDate,");
						}
						if (change.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, change.ClosedDate == DateTime.MinValue ? (object)DBNull.Value : change.ClosedDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ClosedDate);
							values.Append("@ClosedDate,");
						}
						if (change.LoadSpan.AuthorizationDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@AuthorizationDate", DataDefinitionsBase.AuthorizationDateColumn, change.AuthorizationDate == DateTime.MinValue ? (object)DBNull.Value : change.AuthorizationDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorizationDate);
							values.Append("@AuthorizationDate,");
						}
						if (change.LoadSpan.ScheduleImplementationDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ScheduleImplementationDate", DataDefinitionsBase.ScheduleImplementationDateColumn, change.ScheduleImplementationDate == DateTime.MinValue ? (object)DBNull.Value : change.ScheduleImplementationDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleImplementationDate);
							values.Append("@ScheduleImplementationDate,");
						}
						if (change.LoadSpan.ActualImplementationDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ActualImplementationDate", DataDefinitionsBase.ActualImplementationDateColumn, change.ActualImplementationDate == DateTime.MinValue ? (object)DBNull.Value : change.ActualImplementationDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ActualImplementationDate);
							values.Append("@ActualImplementationDate,");
						}
						if (change.LoadSpan.ReviewDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ReviewDate", DataDefinitionsBase.ReviewDateColumn, change.ReviewDate == DateTime.MinValue ? (object)DBNull.Value : change.ReviewDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ReviewDate);
							values.Append("@ReviewDate,");
						}
						if (change.LoadSpan.DueDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@DueDate", DataDefinitionsBase.DueDateColumn, change.DueDate == DateTime.MinValue ? (object)DBNull.Value : change.DueDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.DueDate);
							values.Append("@DueDate,");
						}
						if (change.LoadSpan.Reason.State == LoadSpanState.Dirty)
						{
							// Reason is declared NVarChar of size 100, and a null Reason goes in
							// as NULL. Description and Results below use the same null rule with
							// NVarCharMax columns.
							DataAccessService.AddParameter("@Reason", DataDefinitionsBase.ReasonColumn, change.Reason == null ? (object)DBNull.Value : change.Reason);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Reason);
							values.Append("@Reason,");
						}
						if (change.LoadSpan.Description.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, change.Description == null ? (object)DBNull.Value : change.Description);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Description);
							values.Append("@Description,");
						}
						if (change.LoadSpan.Results.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@Results", DataDefinitionsBase.ResultsColumn, change.Results == null ? (object)DBNull.Value : change.Results);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Results);
							values.Append("@Results,");
						}
						if (change.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
						{
							// Integers and booleans such as RouteCount are sent as they are,
							// without a NULL mapping, so 0 is stored as 0.
							// MissedEmergencyEscalationsCount below follows the same rule.
							DataAccessService.AddParameter("@RouteCount", DataDefinitionsBase.RouteCountColumn, change.RouteCount);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.RouteCount);
							values.Append("@RouteCount,");
						}
						if (change.LoadSpan.LastEscalationDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, change.LastEscalationDate == DateTime.MinValue ? (object)DBNull.Value : change.LastEscalationDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.LastEscalationDate);
							values.Append("@LastEscalationDate,");
						}
						if (change.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@MissedEmergencyEscalationsCount", DataDefinitionsBase.MissedEmergencyEscalationsCountColumn, change.MissedEmergencyEscalationsCount);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.MissedEmergencyEscalationsCount);
							values.Append("@MissedEmergencyEscalationsCount,");
						}
						if (change.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Dirty)
						{
							// The bit flags (SlaPriorityWarningSent,
							// SlaAutoReassignmentWarningSent, IsCurrentApprovalCycleAdHoc,
							// ScheduledConversionWarningSent, IsCourtesyTicket,
							// FromServiceCatalog) are declared as Bit of size 1 and written
							// directly, so false is stored as 0 and never as NULL.
							DataAccessService.AddParameter("@SlaPriorityWarningSent", DataDefinitionsBase.SlaPriorityWarningSentColumn, change.SlaPriorityWarningSent);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.SlaPriorityWarningSent);
							values.Append("@SlaPriorityWarningSent,");
						}
						if (change.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@SlaAutoReassignmentWarningSent", DataDefinitionsBase.SlaAutoReassignmentWarningSentColumn, change.SlaAutoReassignmentWarningSent);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.SlaAutoReassignmentWarningSent);
							values.Append("@SlaAutoReassignmentWarningSent,");
						}
						if (change.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
						{
							// Guid.Empty is written as NULL. This mirrors LoadFromReader, which
							// reads a NULL APPROVAL_WORKFLOW_GUID back as Guid.Empty. The column
							// is declared UniqueIdentifier of size 16.
							DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, change.CurrentApprovalWorkflowGuid == Guid.Empty ? (object)DBNull.Value : change.CurrentApprovalWorkflowGuid);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalWorkflowGuid);
							values.Append("@CurrentApprovalWorkflowGuid,");
						}
						if (change.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, change.IsCurrentApprovalCycleAdHoc);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
							values.Append("@IsCurrentApprovalCycleAdHoc,");
						}
						if (change.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ScheduledConversionWarningSent", DataDefinitionsBase.ScheduledConversionWarningSentColumn, change.ScheduledConversionWarningSent);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ScheduledConversionWarningSent);
							values.Append("@ScheduledConversionWarningSent,");
						}
						if (change.LoadSpan.GeneratedDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, change.GeneratedDate == DateTime.MinValue ? (object)DBNull.Value : change.GeneratedDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.GeneratedDate);
							values.Append("@GeneratedDate,");
						}
						if (change.LoadSpan.ConversionDate.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ConversionDate", DataDefinitionsBase.ConversionDateColumn, change.ConversionDate == DateTime.MinValue ? (object)DBNull.Value : change.ConversionDate);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ConversionDate);
							values.Append("@ConversionDate,");
						}
						if (change.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@IsCourtesyTicket", DataDefinitionsBase.IsCourtesyTicketColumn, change.IsCourtesyTicket);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.IsCourtesyTicket);
							values.Append("@IsCourtesyTicket,");
						}
						if (change.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
						{
							// CustomNumber is declared VarChar of size 15, wider than the 10 of
							// Number. A null value is stored as NULL, like the other strings in
							// Insert.
							DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, change.CustomNumber == null ? (object)DBNull.Value : change.CustomNumber);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CustomNumber);
							values.Append("@CustomNumber,");
						}
						if (change.LoadSpan.FromServiceCatalog.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@FromServiceCatalog", DataDefinitionsBase.FromServiceCatalogColumn, change.FromServiceCatalog);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.FromServiceCatalog);
							values.Append("@FromServiceCatalog,");
						}
						if (change.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
						{
							// AssociatedCost is a decimal sent to a column declared SmallMoney. No
							// NULL mapping applies, so a zero cost is written as 0.
							DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, change.AssociatedCost);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCost);
							values.Append("@AssociatedCost,");
						}
						if (change.LoadSpan.AutoRouteLevel.State == LoadSpanState.Dirty)
						{
							// Enum properties are cast to int because their columns are declared
							// Int. LoadFromReader casts back to the enum type and reads a NULL as
							// -1. Priority, the three exceeded statuses and Source below use the
							// same cast.
							DataAccessService.AddParameter("@AutoRouteLevel", DataDefinitionsBase.AutoRouteLevelColumn, (int)change.AutoRouteLevel);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AutoRouteLevel);
							values.Append("@AutoRouteLevel,");
						}
						if (change.LoadSpan.Priority.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)change.Priority);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Priority);
							values.Append("@Priority,");
						}
						if (change.LoadSpan.ScheduleImplementationExceededStatus.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ScheduleImplementationExceededStatus", DataDefinitionsBase.ScheduleImplementationExceededStatusColumn, (int)change.ScheduleImplementationExceededStatus);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ScheduleImplementationExceededStatus);
							values.Append("@ScheduleImplementationExceededStatus,");
						}
						if (change.LoadSpan.ReviewExceededStatus.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ReviewExceededStatus", DataDefinitionsBase.ReviewExceededStatusColumn, (int)change.ReviewExceededStatus);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ReviewExceededStatus);
							values.Append("@ReviewExceededStatus,");
						}
						if (change.LoadSpan.DueExceededStatus.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@DueExceededStatus", DataDefinitionsBase.DueExceededStatusColumn, (int)change.DueExceededStatus);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.DueExceededStatus);
							values.Append("@DueExceededStatus,");
						}
						if (change.LoadSpan.Source.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)change.Source);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.Source);
							values.Append("@Source,");
						}
						if (change.LoadSpan.ChangeType.State == LoadSpanState.Dirty)
						{
							// A related entity is stored as its Identifier. A null reference, or
							// one whose IsNew is true, writes NULL, so a related object that has
							// not been inserted yet is saved with no link rather than with an
							// unassigned ID. Every foreign-key block below uses this test.
							DataAccessService.AddParameter("@ChangeTypeIdentifier", DataDefinitionsBase.ChangeTypeIdentifierColumn, change.ChangeType == null || change.ChangeType.IsNew ? (object)DBNull.Value : change.ChangeType.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ChangeTypeIdentifier);
							values.Append("@ChangeTypeIdentifier,");
						}
						if (change.LoadSpan.Assignee.State == LoadSpanState.Dirty)
						{
							// Assignee, PreviousAssignee, Author, ModifiedBy, ClosedBy and
							// Authorizer each write their own foreign-key column, even when
							// several point at the same related object.
							DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, change.Assignee == null || change.Assignee.IsNew ? (object)DBNull.Value : change.Assignee.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AssigneeIdentifier);
							values.Append("@AssigneeIdentifier,");
						}
						if (change.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, change.PreviousAssignee == null || change.PreviousAssignee.IsNew ? (object)DBNull.Value : change.PreviousAssignee.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.PreviousAssigneeIdentifier);
							values.Append("@PreviousAssigneeIdentifier,");
						}
						if (change.LoadSpan.Author.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, change.Author == null || change.Author.IsNew ? (object)DBNull.Value : change.Author.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
							values.Append("@AuthorIdentifier,");
						}
						if (change.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, change.ModifiedBy == null || change.ModifiedBy.IsNew ? (object)DBNull.Value : change.ModifiedBy.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedByIdentifier);
							values.Append("@ModifiedByIdentifier,");
						}
						if (change.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, change.ClosedBy == null || change.ClosedBy.IsNew ? (object)DBNull.Value : change.ClosedBy.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ClosedByIdentifier);
							values.Append("@ClosedByIdentifier,");
						}
						if (change.LoadSpan.Authorizer.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@AuthorizerIdentifier", DataDefinitionsBase.AuthorizerIdentifierColumn, change.Authorizer == null || change.Authorizer.IsNew ? (object)DBNull.Value : change.Authorizer.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.AuthorizerIdentifier);
							values.Append("@AuthorizerIdentifier,");
						}
						if (change.LoadSpan.CustomerAuthorizer.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@CustomerAuthorizerIdentifier", DataDefinitionsBase.CustomerAuthorizerIdentifierColumn, change.CustomerAuthorizer == null || change.CustomerAuthorizer.IsNew ? (object)DBNull.Value : change.CustomerAuthorizer.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerAuthorizerIdentifier);
							values.Append("@CustomerAuthorizerIdentifier,");
						}
						if (change.LoadSpan.Customer.State == LoadSpanState.Dirty)
						{
							// Customer and CustomerAuthorizer both hold customer records but are
							// stored in separate columns, ID_CUSTOMER and ID_CUSTOMER_AUTHORIZER.
							DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, change.Customer == null || change.Customer.IsNew ? (object)DBNull.Value : change.Customer.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CustomerIdentifier);
							values.Append("@CustomerIdentifier,");
						}
						if (change.LoadSpan.Company.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, change.Company == null || change.Company.IsNew ? (object)DBNull.Value : change.Company.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CompanyIdentifier);
							values.Append("@CompanyIdentifier,");
						}
						if (change.LoadSpan.Category.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, change.Category == null || change.Category.IsNew ? (object)DBNull.Value : change.Category.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CategoryIdentifier);
							values.Append("@CategoryIdentifier,");
						}
						if (change.LoadSpan.Group.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, change.Group == null || change.Group.IsNew ? (object)DBNull.Value : change.Group.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.GroupIdentifier);
							values.Append("@GroupIdentifier,");
						}
						if (change.LoadSpan.Status.State == LoadSpanState.Dirty)
						{
							// The status link is written like any other foreign key. Insert does
							// not look at what the status means; it stores only the identifier.
							DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, change.Status == null || change.Status.IsNew ? (object)DBNull.Value : change.Status.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.StatusIdentifier);
							values.Append("@StatusIdentifier,");
						}
						if (change.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, change.SourceIncident == null || change.SourceIncident.IsNew ? (object)DBNull.Value : change.SourceIncident.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.SourceIncidentIdentifier);
							values.Append("@SourceIncidentIdentifier,");
						}
						if (change.LoadSpan.SourceProblem.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, change.SourceProblem == null || change.SourceProblem.IsNew ? (object)DBNull.Value : change.SourceProblem.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.SourceProblemIdentifier);
							values.Append("@SourceProblemIdentifier,");
						}
						if (change.LoadSpan.SourcePurchase.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, change.SourcePurchase == null || change.SourcePurchase.IsNew ? (object)DBNull.Value : change.SourcePurchase.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.SourcePurchaseIdentifier);
							values.Append("@SourcePurchaseIdentifier,");
						}
						if (change.LoadSpan.Impact.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, change.Impact == null || change.Impact.IsNew ? (object)DBNull.Value : change.Impact.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ImpactIdentifier);
							values.Append("@ImpactIdentifier,");
						}
						if (change.LoadSpan.Urgency.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, change.Urgency == null || change.Urgency.IsNew ? (object)DBNull.Value : change.Urgency.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.UrgencyIdentifier);
							values.Append("@UrgencyIdentifier,");
						}
						if (change.LoadSpan.Template.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, change.Template == null || change.Template.IsNew ? (object)DBNull.Value : change.Template.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.TemplateIdentifier);
							values.Append("@TemplateIdentifier,");
						}
						if (change.LoadSpan.Workflow.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@WorkflowIdentifier", DataDefinitionsBase.WorkflowIdentifierColumn, change.Workflow == null || change.Workflow.IsNew ? (object)DBNull.Value : change.Workflow.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.WorkflowIdentifier);
							values.Append("@WorkflowIdentifier,");
						}
						if (change.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, change.StaticEffectiveSla == null || change.StaticEffectiveSla.IsNew ? (object)DBNull.Value : change.StaticEffectiveSla.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.StaticEffectiveSlaIdentifier);
							values.Append("@StaticEffectiveSlaIdentifier,");
						}
						if (change.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
						{
							DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, change.CurrentApprovalCycle == null || change.CurrentApprovalCycle.IsNew ? (object)DBNull.Value : change.CurrentApprovalCycle.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalCycleIdentifier);
							values.Append("@CurrentApprovalCycleIdentifier,");
						}
						if (change.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
						{
							// Last conditional block. Any new column must be added before the
							// trailing-comma removal below, and in both the column builder and the
							// values builder.
							DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, change.ServiceContract == null || change.ServiceContract.IsNew ? (object)DBNull.Value : change.ServiceContract.Identifier);
							statement.AppendFormat("[{0}],", DataDefinitionsBase.ServiceContractIdentifier);
							values.Append("@ServiceContractIdentifier,");
						}
						// Each block left a trailing comma. These two removals drop the last one
						// from the column list and from the VALUES list before the closing
						// parentheses are added.
						statement.Remove(statement.Length - 1, 1);
						values.Remove(values.Length - 1, 1);
						values.Append(")");
						statement.Append(")");
						// At this point the text reads INSERT INTO CHANGES ([col1],[col2]) VALUES
						// (@p1,@p2), and the parameters for those placeholders are already on
						// DataAccessService.
						statement.Append(values.ToString());
					}
					else
					{
						// Produces INSERT INTO CHANGES DEFAULT VALUES, which lets the database
						// supply every column of the new row.
						statement.Append(" DEFAULT VALUES");
					}
					// The output parameter is registered after all value parameters.
					// SCOPE_IDENTITY returns the identity produced by the INSERT in the same batch
					// and scope, so identities created by triggers on other tables do not leak
					// into the result.
					DataAccessService.AddParameter("@identifier", ParameterDirection.Output, ParameterType.Int, 4);
					statement.Append(" SET @identifier = SCOPE_IDENTITY()");
					DataAccessService.Execute(CommandType.Text, statement.ToString());
					// Copies the output value into the local variable. It is used only after the
					// finally block, once Execute has succeeded.
					DataAccessService.GetParameterValue("@identifier", out identifier);
				}
				catch (SqlException exception)
				{
					// 1205 is the SQL Server error number for a transaction chosen as a deadlock
					// victim. Only that number leads to a retry, and only while
					// reTryOnSqlException is still true, so at most two attempts are made.
					if (reTryOnSqlException && exception.Number == 1205)
					{
						// The warning is logged before the retry, so a logged entry does not mean
						// the second attempt failed. That outcome shows as a rethrown exception.
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
						// The failed attempt's parameters are cleared first, because the nested
						// call re-adds every one of them. Keeping them would register names such
						// as @Number and @identifier twice.
						DataAccessService.ClearParameters();
						// The nested call sets the identifier on the entity itself. This frame
						// therefore returns straight away, after its finally block runs, instead
						// of reaching SetIdentifier with its own local value, which is still 0.
						Insert(change, false);
						return;
					}
					else
					{
						// Any other SQL error, or a deadlock on the second attempt, propagates
						// unchanged after the finally block clears the parameters.
						throw;
					}
				}
			}
			finally
			{
				// Runs on success, on rethrow and on the retry path alike, so no parameter from
				// this INSERT is left for the next command sent through DataAccessService.
				DataAccessService.ClearParameters();
			}
			// Reached only after a successful attempt in this frame. It gives the entity the
			// identity the database assigned.
			change.SetIdentifier(identifier);
		}

		/// <summary>
		/// Updates the changed columns of the supplied change.
		/// </summary>
		internal virtual void Update(Change change)
		{
			// Same single-retry scheme as Insert: true here, false on the nested second attempt.
			Update(change, true);
		}

		private void Update(Change change, bool reTryOnSqlException)
		{
			ValidateEntity(change, "change");
			ValidateLoadSpan(change.LoadSpan, "change.LoadSpan");
			// IsBaseDirty is read through a cast to ChangeLoadSpanBase. When it is false the
			// method returns before any parameter is added or any statement is sent, so an
			// unchanged entity costs no round trip.
			if (!((ChangeLoadSpanBase)change.LoadSpan).IsBaseDirty)
			{
				return;
			}
			// The statement starts as UPDATE CHANGES SET and each dirty block appends its own
			// assignment followed by a comma.
			StringBuilder statement = new StringBuilder("UPDATE CHANGES SET ");
			try
			{
				try
				{
					// Unlike Insert, string values here go to AddParameter as they are, so a null
					// Number is passed as null rather than as DBNull.Value. Reason, Description,
					// Results and CustomNumber below follow the same pattern.
					if (change.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, change.Number);
						statement.AppendFormat("[{0}] = @Number,", DataDefinitionsBase.Number);
					}
					if (change.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// Date columns keep the MinValue-to-NULL mapping used by Insert, so
						// clearing a date on the entity to DateTime.MinValue clears the column.
						DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, change.CreatedDate == DateTime.MinValue ? (object)DBNull.Value : change.CreatedDate);
						statement.AppendFormat("[{0}] = @CreatedDate,", DataDefinitionsBase.CreatedDate);
					}
					if (change.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, change.ModifiedDate == DateTime.MinValue ? (object)DBNull.Value : change.ModifiedDate);
						statement.AppendFormat("[{0}] = @ModifiedDate,", DataDefinitionsBase.ModifiedDate);
					}
					if (change.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, change.ClosedDate == DateTime.MinValue ? (object)DBNull.Value : change.ClosedDate);
						statement.AppendFormat("[{0}] = @ClosedDate,", DataDefinitionsBase.ClosedDate);
					}
					if (change.LoadSpan.AuthorizationDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AuthorizationDate", DataDefinitionsBase.AuthorizationDateColumn, change.AuthorizationDate == DateTime.MinValue ? (object)DBNull.Value : change.AuthorizationDate);
						statement.AppendFormat("[{0}] = @AuthorizationDate,", DataDefinitionsBase.AuthorizationDate);
					}
					if (change.LoadSpan.ScheduleImplementationDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleImplementationDate", DataDefinitionsBase.ScheduleImplementationDateColumn, change.ScheduleImplementationDate == DateTime.MinValue ? (object)DBNull.Value : change.ScheduleImplementationDate);
						statement.AppendFormat("[{0}] = @ScheduleImplementationDate,", DataDefinitionsBase.ScheduleImplementationDate);
					}
					if (change.LoadSpan.ActualImplementationDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ActualImplementationDate", DataDefinitionsBase.ActualImplementationDateColumn, change.ActualImplementationDate == DateTime.MinValue ? (object)DBNull.Value : change.ActualImplementationDate);
						statement.AppendFormat("[{0}] = @ActualImplementationDate,", DataDefinitionsBase.ActualImplementationDate);
					}
					if (change.LoadSpan.ReviewDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReviewDate", DataDefinitionsBase.ReviewDateColumn, change.ReviewDate == DateTime.MinValue ? (object)DBNull.Value : change.ReviewDate);
						statement.AppendFormat("[{0}] = @ReviewDate,", DataDefinitionsBase.ReviewDate);
					}
					if (change.LoadSpan.DueDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DueDate", DataDefinitionsBase.DueDateColumn, change.DueDate == DateTime.MinValue ? (object)DBNull.Value : change.DueDate);
						statement.AppendFormat("[{0}] = @DueDate,", DataDefinitionsBase.DueDate);
					}
					if (change.LoadSpan.Reason.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Reason", DataDefinitionsBase.ReasonColumn, change.Reason);
						statement.AppendFormat("[{0}] = @Reason,", DataDefinitionsBase.Reason);
					}
					if (change.LoadSpan.Description.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Description", DataDefinitionsBase.DescriptionColumn, change.Description);
						statement.AppendFormat("[{0}] = @Description,", DataDefinitionsBase.Description);
					}
					if (change.LoadSpan.Results.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Results", DataDefinitionsBase.ResultsColumn, change.Results);
						statement.AppendFormat("[{0}] = @Results,", DataDefinitionsBase.Results);
					}
					if (change.LoadSpan.RouteCount.State == LoadSpanState.Dirty)
					{
						// Integer counts and bit flags are written directly, so false and 0
						// overwrite whatever the row held.
						DataAccessService.AddParameter("@RouteCount", DataDefinitionsBase.RouteCountColumn, change.RouteCount);
						statement.AppendFormat("[{0}] = @RouteCount,", DataDefinitionsBase.RouteCount);
					}
					if (change.LoadSpan.LastEscalationDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@LastEscalationDate", DataDefinitionsBase.LastEscalationDateColumn, change.LastEscalationDate == DateTime.MinValue ? (object)DBNull.Value : change.LastEscalationDate);
						statement.AppendFormat("[{0}] = @LastEscalationDate,", DataDefinitionsBase.LastEscalationDate);
					}
					if (change.LoadSpan.MissedEmergencyEscalationsCount.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@MissedEmergencyEscalationsCount", DataDefinitionsBase.MissedEmergencyEscalationsCountColumn, change.MissedEmergencyEscalationsCount);
						statement.AppendFormat("[{0}] = @MissedEmergencyEscalationsCount,", DataDefinitionsBase.MissedEmergencyEscalationsCount);
					}
					if (change.LoadSpan.SlaPriorityWarningSent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SlaPriorityWarningSent", DataDefinitionsBase.SlaPriorityWarningSentColumn, change.SlaPriorityWarningSent);
						statement.AppendFormat("[{0}] = @SlaPriorityWarningSent,", DataDefinitionsBase.SlaPriorityWarningSent);
					}
					if (change.LoadSpan.SlaAutoReassignmentWarningSent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SlaAutoReassignmentWarningSent", DataDefinitionsBase.SlaAutoReassignmentWarningSentColumn, change.SlaAutoReassignmentWarningSent);
						statement.AppendFormat("[{0}] = @SlaAutoReassignmentWarningSent,", DataDefinitionsBase.SlaAutoReassignmentWarningSent);
					}
					if (change.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty clears the column to NULL, as in Insert.
						DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, change.CurrentApprovalWorkflowGuid == Guid.Empty ? (object)DBNull.Value : change.CurrentApprovalWorkflowGuid);
						statement.AppendFormat("[{0}] = @CurrentApprovalWorkflowGuid,", DataDefinitionsBase.CurrentApprovalWorkflowGuid);
					}
					if (change.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, change.IsCurrentApprovalCycleAdHoc);
						statement.AppendFormat("[{0}] = @IsCurrentApprovalCycleAdHoc,", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
					}
					if (change.LoadSpan.ScheduledConversionWarningSent.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduledConversionWarningSent", DataDefinitionsBase.ScheduledConversionWarningSentColumn, change.ScheduledConversionWarningSent);
						statement.AppendFormat("[{0}] = @ScheduledConversionWarningSent,", DataDefinitionsBase.ScheduledConversionWarningSent);
					}
					if (change.LoadSpan.GeneratedDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@GeneratedDate", DataDefinitionsBase.GeneratedDateColumn, change.GeneratedDate == DateTime.MinValue ? (object)DBNull.Value : change.GeneratedDate);
						statement.AppendFormat("[{0}] = @GeneratedDate,", DataDefinitionsBase.GeneratedDate);
					}
					if (change.LoadSpan.ConversionDate.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ConversionDate", DataDefinitionsBase.ConversionDateColumn, change.ConversionDate == DateTime.MinValue ? (object)DBNull.Value : change.ConversionDate);
						statement.AppendFormat("[{0}] = @ConversionDate,", DataDefinitionsBase.ConversionDate);
					}
					if (change.LoadSpan.IsCourtesyTicket.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@IsCourtesyTicket", DataDefinitionsBase.IsCourtesyTicketColumn, change.IsCourtesyTicket);
						statement.AppendFormat("[{0}] = @IsCourtesyTicket,", DataDefinitionsBase.IsCourtesyTicket);
					}
					if (change.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, change.CustomNumber);
						statement.AppendFormat("[{0}] = @CustomNumber,", DataDefinitionsBase.CustomNumber);
					}
					if (change.LoadSpan.FromServiceCatalog.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@FromServiceCatalog", DataDefinitionsBase.FromServiceCatalogColumn, change.FromServiceCatalog);
						statement.AppendFormat("[{0}] = @FromServiceCatalog,", DataDefinitionsBase.FromServiceCatalog);
					}
					if (change.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, change.AssociatedCost);
						statement.AppendFormat("[{0}] = @AssociatedCost,", DataDefinitionsBase.AssociatedCost);
					}
					if (change.LoadSpan.AutoRouteLevel.State == LoadSpanState.Dirty)
					{
						// Enum values are written as their int value, as in Insert.
						DataAccessService.AddParameter("@AutoRouteLevel", DataDefinitionsBase.AutoRouteLevelColumn, (int)change.AutoRouteLevel);
						statement.AppendFormat("[{0}] = @AutoRouteLevel,", DataDefinitionsBase.AutoRouteLevel);
					}
					if (change.LoadSpan.Priority.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Priority", DataDefinitionsBase.PriorityColumn, (int)change.Priority);
						statement.AppendFormat("[{0}] = @Priority,", DataDefinitionsBase.Priority);
					}
					if (change.LoadSpan.ScheduleImplementationExceededStatus.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ScheduleImplementationExceededStatus", DataDefinitionsBase.ScheduleImplementationExceededStatusColumn, (int)change.ScheduleImplementationExceededStatus);
						statement.AppendFormat("[{0}] = @ScheduleImplementationExceededStatus,", DataDefinitionsBase.ScheduleImplementationExceededStatus);
					}
					if (change.LoadSpan.ReviewExceededStatus.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ReviewExceededStatus", DataDefinitionsBase.ReviewExceededStatusColumn, (int)change.ReviewExceededStatus);
						statement.AppendFormat("[{0}] = @ReviewExceededStatus,", DataDefinitionsBase.ReviewExceededStatus);
					}
					if (change.LoadSpan.DueExceededStatus.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@DueExceededStatus", DataDefinitionsBase.DueExceededStatusColumn, (int)change.DueExceededStatus);
						statement.AppendFormat("[{0}] = @DueExceededStatus,", DataDefinitionsBase.DueExceededStatus);
					}
					if (change.LoadSpan.Source.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@Source", DataDefinitionsBase.SourceColumn, (int)change.Source);
						statement.AppendFormat("[{0}] = @Source,", DataDefinitionsBase.Source);
					}
					if (change.LoadSpan.ChangeType.State == LoadSpanState.Dirty)
					{
						// A related entity whose IsNew is true is written as NULL, otherwise as
						// its Identifier. This block reads change.ChangeType.IsNew directly, so it
						// expects a non-null ChangeType whenever that span entry is dirty. The
						// other foreign-key blocks below read their properties the same way.
						DataAccessService.AddParameter("@ChangeTypeIdentifier", DataDefinitionsBase.ChangeTypeIdentifierColumn, change.ChangeType.IsNew ? (object)DBNull.Value : change.ChangeType.Identifier);
						statement.AppendFormat("[{0}] = @ChangeTypeIdentifier,", DataDefinitionsBase.ChangeTypeIdentifier);
					}
					if (change.LoadSpan.Assignee.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AssigneeIdentifier", DataDefinitionsBase.AssigneeIdentifierColumn, change.Assignee.IsNew ? (object)DBNull.Value : change.Assignee.Identifier);
						statement.AppendFormat("[{0}] = @AssigneeIdentifier,", DataDefinitionsBase.AssigneeIdentifier);
					}
					if (change.LoadSpan.PreviousAssignee.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@PreviousAssigneeIdentifier", DataDefinitionsBase.PreviousAssigneeIdentifierColumn, change.PreviousAssignee.IsNew ? (object)DBNull.Value : change.PreviousAssignee.Identifier);
						statement.AppendFormat("[{0}] = @PreviousAssigneeIdentifier,", DataDefinitionsBase.PreviousAssigneeIdentifier);
					}
					if (change.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, change.Author.IsNew ? (object)DBNull.Value : change.Author.Identifier);
						statement.AppendFormat("[{0}] = @AuthorIdentifier,", DataDefinitionsBase.AuthorIdentifier);
					}
					if (change.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, change.ModifiedBy.IsNew ? (object)DBNull.Value : change.ModifiedBy.Identifier);
						statement.AppendFormat("[{0}] = @ModifiedByIdentifier,", DataDefinitionsBase.ModifiedByIdentifier);
					}
					if (change.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, change.ClosedBy.IsNew ? (object)DBNull.Value : change.ClosedBy.Identifier);
						statement.AppendFormat("[{0}] = @ClosedByIdentifier,", DataDefinitionsBase.ClosedByIdentifier);
					}
					if (change.LoadSpan.Authorizer.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@AuthorizerIdentifier", DataDefinitionsBase.AuthorizerIdentifierColumn, change.Authorizer.IsNew ? (object)DBNull.Value : change.Authorizer.Identifier);
						statement.AppendFormat("[{0}] = @AuthorizerIdentifier,", DataDefinitionsBase.AuthorizerIdentifier);
					}
					if (change.LoadSpan.CustomerAuthorizer.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CustomerAuthorizerIdentifier", DataDefinitionsBase.CustomerAuthorizerIdentifierColumn, change.CustomerAuthorizer.IsNew ? (object)DBNull.Value : change.CustomerAuthorizer.Identifier);
						statement.AppendFormat("[{0}] = @CustomerAuthorizerIdentifier,", DataDefinitionsBase.CustomerAuthorizerIdentifier);
					}
					if (change.LoadSpan.Customer.State == LoadSpanState.Dirty)
					{
						// The customer and customer-authorizer links are updated independently;
						// changing one never touches the other column.
						DataAccessService.AddParameter("@CustomerIdentifier", DataDefinitionsBase.CustomerIdentifierColumn, change.Customer.IsNew ? (object)DBNull.Value : change.Customer.Identifier);
						statement.AppendFormat("[{0}] = @CustomerIdentifier,", DataDefinitionsBase.CustomerIdentifier);
					}
					if (change.LoadSpan.Company.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CompanyIdentifier", DataDefinitionsBase.CompanyIdentifierColumn, change.Company.IsNew ? (object)DBNull.Value : change.Company.Identifier);
						statement.AppendFormat("[{0}] = @CompanyIdentifier,", DataDefinitionsBase.CompanyIdentifier);
					}
					if (change.LoadSpan.Category.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CategoryIdentifier", DataDefinitionsBase.CategoryIdentifierColumn, change.Category.IsNew ? (object)DBNull.Value : change.Category.Identifier);
						statement.AppendFormat("[{0}] = @CategoryIdentifier,", DataDefinitionsBase.CategoryIdentifier);
					}
					if (change.LoadSpan.Group.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@GroupIdentifier", DataDefinitionsBase.GroupIdentifierColumn, change.Group.IsNew ? (object)DBNull.Value : change.Group.Identifier);
						statement.AppendFormat("[{0}] = @GroupIdentifier,", DataDefinitionsBase.GroupIdentifier);
					}
					if (change.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, change.Status.IsNew ? (object)DBNull.Value : change.Status.Identifier);
						statement.AppendFormat("[{0}] = @StatusIdentifier,", DataDefinitionsBase.StatusIdentifier);
					}
					if (change.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, change.SourceIncident.IsNew ? (object)DBNull.Value : change.SourceIncident.Identifier);
						statement.AppendFormat("[{0}] = @SourceIncidentIdentifier,", DataDefinitionsBase.SourceIncidentIdentifier);
					}
					if (change.LoadSpan.SourceProblem.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, change.SourceProblem.IsNew ? (object)DBNull.Value : change.SourceProblem.Identifier);
						statement.AppendFormat("[{0}] = @SourceProblemIdentifier,", DataDefinitionsBase.SourceProblemIdentifier);
					}
					if (change.LoadSpan.SourcePurchase.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@SourcePurchaseIdentifier", DataDefinitionsBase.SourcePurchaseIdentifierColumn, change.SourcePurchase.IsNew ? (object)DBNull.Value : change.SourcePurchase.Identifier);
						statement.AppendFormat("[{0}] = @SourcePurchaseIdentifier,", DataDefinitionsBase.SourcePurchaseIdentifier);
					}
					if (change.LoadSpan.Impact.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ImpactIdentifier", DataDefinitionsBase.ImpactIdentifierColumn, change.Impact.IsNew ? (object)DBNull.Value : change.Impact.Identifier);
						statement.AppendFormat("[{0}] = @ImpactIdentifier,", DataDefinitionsBase.ImpactIdentifier);
					}
					if (change.LoadSpan.Urgency.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@UrgencyIdentifier", DataDefinitionsBase.UrgencyIdentifierColumn, change.Urgency.IsNew ? (object)DBNull.Value : change.Urgency.Identifier);
						statement.AppendFormat("[{0}] = @UrgencyIdentifier,", DataDefinitionsBase.UrgencyIdentifier);
					}
					if (change.LoadSpan.Template.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, change.Template.IsNew ? (object)DBNull.Value : change.Template.Identifier);
						statement.AppendFormat("[{0}] = @TemplateIdentifier,", DataDefinitionsBase.TemplateIdentifier);
					}
					if (change.LoadSpan.Workflow.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@WorkflowIdentifier", DataDefinitionsBase.WorkflowIdentifierColumn, change.Workflow.IsNew ? (object)DBNull.Value : change.Workflow.Identifier);
						statement.AppendFormat("[{0}] = @WorkflowIdentifier,", DataDefinitionsBase.WorkflowIdentifier);
					}
					if (change.LoadSpan.StaticEffectiveSla.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@StaticEffectiveSlaIdentifier", DataDefinitionsBase.StaticEffectiveSlaIdentifierColumn, change.StaticEffectiveSla.IsNew ? (object)DBNull.Value : change.StaticEffectiveSla.Identifier);
						statement.AppendFormat("[{0}] = @StaticEffectiveSlaIdentifier,", DataDefinitionsBase.StaticEffectiveSlaIdentifier);
					}
					if (change.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, change.CurrentApprovalCycle.IsNew ? (object)DBNull.Value : change.CurrentApprovalCycle.Identifier);
						statement.AppendFormat("[{0}] = @CurrentApprovalCycleIdentifier,", DataDefinitionsBase.CurrentApprovalCycleIdentifier);
					}
					if (change.LoadSpan.ServiceContract.State == LoadSpanState.Dirty)
					{
						DataAccessService.AddParameter("@ServiceContractIdentifier", DataDefinitionsBase.ServiceContractIdentifierColumn, change.ServiceContract.IsNew ? (object)DBNull.Value : change.ServiceContract.Identifier);
						// Last dirty block. New columns must be added above the comma removal that
						// follows.
						statement.AppendFormat("[{0}] = @ServiceContractIdentifier,", DataDefinitionsBase.ServiceContractIdentifier);
					}
					// Drops the trailing comma left by the last assignment before the WHERE clause
					// is added.
					statement.Remove(statement.Length - 1, 1);
					statement.Append(" WHERE ID = @identifier");
					// The key parameter is added after all SET parameters. Its name matches the
					// @identifier in the WHERE clause appended on the line above.
					DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, change.Identifier);
					// The number of affected rows is not checked, so an ID with no matching row
					// completes without an error from this method.
					DataAccessService.Execute(CommandType.Text, statement.ToString());
				}
				catch (SqlException exception)
				{
					// Same deadlock rule as Insert: error 1205 on the first attempt only.
					if (reTryOnSqlException && exception.Number == 1205)
					{
						LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
						// Clearing before the nested call avoids duplicate parameter names. The
						// nested call rebuilds the statement from the same dirty state, because
						// nothing in this method marks properties clean.
						DataAccessService.ClearParameters();
						Update(change, false);
					}
					else
					{
						throw;
					}
				}
			}
			finally
			{
				// Runs on every exit path, including after the nested retry returns, so no SET or
				// key parameter is left on DataAccessService.
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied change by its identifier.
		/// </summary>
		protected Change Load(ChangeBase change)
		{
			// Single-row load by primary key. The where condition refers to @identifier by name,
			// so that parameter must be on DataAccessService when the nested Load runs its SELECT.
			ValidateEntity(change, "change");
			EntityQuery entityQuery = new EntityQuery();
			// Produces CHANGES.ID = @identifier. The table prefix keeps the ID reference
			// unambiguous when the query also joins other tables that have an ID column.
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			try
			{
				// The parameter is added here and cleared in this method's finally block, not
				// inside the nested Load. That lets it survive the nested deadlock retry, which
				// runs the same SELECT again and needs it.
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, change.Identifier);
				return Load(change, entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads the supplied change using the supplied query.
		/// </summary>
		protected Change Load(ChangeBase change, EntityQuery entityQuery)
		{
			// Starts with retries allowed. The private overload does the work.
			return Load(change, entityQuery, true);
		}

		/// <summary>
		/// Reads only the first row; any further rows are ignored. The passed object is filled in
		/// place and returned.
		/// </summary>
		private Change Load(ChangeBase change, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateEntity(change, "change");
			IDataReader reader = null;
			try
			{
				// GetReader uses the span stored on the entity, so its Load flags decide the
				// columns. It also uses the fixed timeout of 30 rather than
				// entityQuery.SqlTimeout.
				reader = GetReader(change.LoadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The cast needs the ChangeBase to be a Change at run time.
					return LoadFromReader((Change)change, reader);
				}
				// No row, or a null reader, ends in EntryNotFoundException. The entity's
				// identifier is added to AdditionalInformation under the key Identifier, to help
				// trace which lookup failed.
				EntryNotFoundException notFoundException = new EntryNotFoundException("No entry was found for the supplied Identifier.");
				notFoundException.AdditionalInformation.Add("Identifier", change.Identifier.ToString());
				throw notFoundException;
			}
			catch (SqlException exception)
			{
				// EntryNotFoundException is not a SqlException, so it passes through this catch
				// unchanged, and the finally block still closes the reader.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// The reader is closed before retrying so the second SELECT does not run while
					// it is still open. The finally block of this frame still holds the same
					// reference and closes it again after the retry returns.
					if (reader != null)
					{
						reader.Close();
					}
					// Parameters are not cleared before retrying, because the @identifier added by
					// the caller is still needed by the second SELECT.
					return Load(change, entityQuery, false);
				}
				throw;
			}
			finally
			{
				// Closes the reader on every exit, including the successful return and the
				// not-found throw.
				if (reader != null)
				{
					reader.Close();
				}
			}
		}

		/// <summary>
		/// Loads the first change matching the supplied query.
		/// </summary>
		protected Change Load(ChangeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Returns null when no row matches, whereas the ChangeBase overload throws, so callers
			// must test the result.
			return Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Creates a new Change from the ID of the first row and the given span, then fills it.
		/// Parameters named in the query's conditions must already be on DataAccessService, because
		/// this method adds none.
		/// </summary>
		private Change Load(ChangeLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			try
			{
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					// The identifier falls back to 0 if the ID column is NULL. GetColumnsToSelect
					// always puts CHANGES.ID first, so the column is always present.
					return LoadFromReader(new Change(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				return null;
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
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

		/// <summary>
		/// Loads all changes matching the supplied query.
		/// </summary>
		protected virtual ChangeCollection LoadCollection(ChangeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null query is allowed and means no joins, filter, sort or paging. The timeout then
			// falls back to 30; otherwise the query's own SqlTimeout is used.
			if (entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			return LoadCollection(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Loads all changes matching the supplied query with the supplied command timeout.
		/// </summary>
		protected virtual ChangeCollection LoadCollection(ChangeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			return LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Reads every row into a new ChangeCollection. An empty result returns an empty
		/// collection, never null.
		/// </summary>
		private ChangeCollection LoadCollection(ChangeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// Created before the try, so this same instance is returned empty when the reader has
			// no rows.
			ChangeCollection changes = new ChangeCollection();
			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);
				if (reader != null && reader.Read())
				{
					// IsLoading is set before the first add and cleared after the last row. How
					// the collection uses the flag is decided by ChangeCollection.
					changes.IsLoading = true;
					Change change = null;
					// A do-while is used because the Read in the if test has already moved to the
					// first row; a plain while loop would skip that row.
					do
					{
						// Each row gets its own Change, built from that row's ID and the same
						// loadSpan argument, so every item is filled from the same set of columns.
						change = new Change(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						changes.Add(LoadFromReader(change, reader));
					}
					while (reader.Read());
					changes.IsLoading = false;
				}
				return changes;
			}
			catch (SqlException exception)
			{
				// On a deadlock the partly filled collection is dropped. The retry builds a new
				// collection from scratch, so rows read before the failure are not duplicated.
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					if (reader != null)
					{
						reader.Close();
					}
					// The retry keeps the caller's timeout and query.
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

		/// <summary>
		/// Counts the changes matching the supplied query.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// Same null-query rule as LoadCollection: without a query every row is counted, with
			// timeout 30.
			if (entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			return GetCollectionCount(entityQuery, 30);
		}

		/// <summary>
		/// Counts the changes matching the supplied query with the supplied command timeout.
		/// </summary>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Builds SELECT COUNT(CHANGES.ID) FROM CHANGES followed by whatever joins and WHERE text
		/// the query resolves. Sort and paging settings are not applied, so the count covers all
		/// matching rows regardless of the page requested.
		/// </summary>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			StringBuilder statement = new StringBuilder();
			statement.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				// Joins are appended before the WHERE text because the resolved conditions may
				// name aliases such as REPS__ID_ASSIGNEE that only the joins introduce.
				statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			try
			{
				// COUNT returns int in SQL Server, so the unboxing cast matches the scalar's type.
				// Any parameters the query's conditions need must already be on DataAccessService.
				return (int)DataAccessService.ExecuteScalar(CommandType.Text, statement.ToString(), commandTimeout);
			}
			catch (SqlException exception)
			{
				if (reTryOnSqlException && exception.Number == 1205)
				{
					LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, ExceptionManager.BuildMessage(exception)), LogEntryLevel.Warning);
					// The nested call rebuilds the statement text. No parameters are cleared here
					// because this method adds none.
					return GetCollectionCount(entityQuery, commandTimeout, false);
				}
				throw;
			}
		}

		/// <summary>
		/// Opens a reader over the changes matching the supplied query.
		/// </summary>
		protected IDataReader GetReader(ChangeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixed timeout of 30, used by both Load paths and by GetDuplicateEntity.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Opens a reader over the changes matching the supplied query with the supplied command timeout.
		/// </summary>
		protected IDataReader GetReader(ChangeLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			// The whole statement, with columns, joins, filter, sort and paging, comes from
			// GetSelectStatement. The reader is handed back open, and the caller must close it.
			string selectStatement = GetSelectStatement(loadSpan, entityQuery);
			// Parameters already on DataAccessService, such as @identifier or @Number, are used by
			// this execution. Callers test the returned reader for null before reading.
			DataAccessService.Execute(CommandType.Text, selectStatement, out reader, commandTimeout);
			return reader;
		}

		/// <summary>
		/// Copies the current row of the reader into the supplied change.
		/// </summary>
		protected Change LoadFromReader(Change change, IDataReader reader)
		{
			// Copies the current row into the entity and returns the same object. Each value is
			// read by column name, so the columns read here must match those selected by
			// GetColumnsToSelect for the same span, or a read will ask for a column the reader
			// does not have.
			ValidateEntity(change, "change");
			// With LoadProperties false nothing is read and the entity comes back unchanged.
			if (change.LoadSpan.LoadProperties)
			{
				// The loading status is switched on before the assignments and off after the last
				// one, so the entity can tell these assignments apart from user edits.
				change.SetLoadingStatus(true);
				// Dirty properties are skipped so unsaved edits on the entity are not overwritten
				// by database values. GetColumnsToSelect leaves the same columns out of the
				// SELECT. A NULL string comes back as string.Empty, not null.
				if (change.LoadSpan.Number.Load && change.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					change.Number = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, string.Empty);
				}
				if (change.LoadSpan.CreatedDate.Load && change.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					// A NULL date becomes DateTime.MinValue, the value that Insert and Update
					// write back as NULL.
					change.CreatedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ModifiedDate.Load && change.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					change.ModifiedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ClosedDate.Load && change.LoadSpan.ClosedDate.State != LoadSpanState.Dirty)
				{
					change.ClosedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedDate, DateTime.MinValue);
				}
				if (change.LoadSpan.AuthorizationDate.Load && change.LoadSpan.AuthorizationDate.State != LoadSpanState.Dirty)
				{
					change.AuthorizationDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorizationDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ScheduleImplementationDate.Load && change.LoadSpan.ScheduleImplementationDate.State != LoadSpanState.Dirty)
				{
					change.ScheduleImplementationDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleImplementationDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ActualImplementationDate.Load && change.LoadSpan.ActualImplementationDate.State != LoadSpanState.Dirty)
				{
					change.ActualImplementationDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ActualImplementationDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ReviewDate.Load && change.LoadSpan.ReviewDate.State != LoadSpanState.Dirty)
				{
					change.ReviewDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReviewDate, DateTime.MinValue);
				}
				if (change.LoadSpan.DueDate.Load && change.LoadSpan.DueDate.State != LoadSpanState.Dirty)
				{
					change.DueDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DueDate, DateTime.MinValue);
				}
				if (change.LoadSpan.Reason.Load && change.LoadSpan.Reason.State != LoadSpanState.Dirty)
				{
					// Reason, Description, Results and CustomNumber all read NULL as string.Empty.
					// Saving such an entity again therefore sends an empty string, not NULL,
					// through Insert's null test.
					change.Reason = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Reason, string.Empty);
				}
				if (change.LoadSpan.Description.Load && change.LoadSpan.Description.State != LoadSpanState.Dirty)
				{
					change.Description = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Description, string.Empty);
				}
				if (change.LoadSpan.Results.Load && change.LoadSpan.Results.State != LoadSpanState.Dirty)
				{
					change.Results = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Results, string.Empty);
				}
				if (change.LoadSpan.RouteCount.Load && change.LoadSpan.RouteCount.State != LoadSpanState.Dirty)
				{
					// A NULL count reads as 0. The bit flags further down read NULL as false.
					change.RouteCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RouteCount, 0);
				}
				if (change.LoadSpan.LastEscalationDate.Load && change.LoadSpan.LastEscalationDate.State != LoadSpanState.Dirty)
				{
					change.LastEscalationDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.LastEscalationDate, DateTime.MinValue);
				}
				if (change.LoadSpan.MissedEmergencyEscalationsCount.Load && change.LoadSpan.MissedEmergencyEscalationsCount.State != LoadSpanState.Dirty)
				{
					change.MissedEmergencyEscalationsCount = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.MissedEmergencyEscalationsCount, 0);
				}
				if (change.LoadSpan.SlaPriorityWarningSent.Load && change.LoadSpan.SlaPriorityWarningSent.State != LoadSpanState.Dirty)
				{
					change.SlaPriorityWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaPriorityWarningSent, false);
				}
				if (change.LoadSpan.SlaAutoReassignmentWarningSent.Load && change.LoadSpan.SlaAutoReassignmentWarningSent.State != LoadSpanState.Dirty)
				{
					change.SlaAutoReassignmentWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SlaAutoReassignmentWarningSent, false);
				}
				if (change.LoadSpan.CurrentApprovalWorkflowGuid.Load && change.LoadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
				{
					// A NULL APPROVAL_WORKFLOW_GUID reads back as Guid.Empty, which Insert and
					// Update write as NULL again.
					change.CurrentApprovalWorkflowGuid = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalWorkflowGuid, Guid.Empty);
				}
				if (change.LoadSpan.IsCurrentApprovalCycleAdHoc.Load && change.LoadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
				{
					change.IsCurrentApprovalCycleAdHoc = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc, false);
				}
				if (change.LoadSpan.ScheduledConversionWarningSent.Load && change.LoadSpan.ScheduledConversionWarningSent.State != LoadSpanState.Dirty)
				{
					change.ScheduledConversionWarningSent = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduledConversionWarningSent, false);
				}
				if (change.LoadSpan.GeneratedDate.Load && change.LoadSpan.GeneratedDate.State != LoadSpanState.Dirty)
				{
					change.GeneratedDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GeneratedDate, DateTime.MinValue);
				}
				if (change.LoadSpan.ConversionDate.Load && change.LoadSpan.ConversionDate.State != LoadSpanState.Dirty)
				{
					change.ConversionDate = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ConversionDate, DateTime.MinValue);
				}
				if (change.LoadSpan.IsCourtesyTicket.Load && change.LoadSpan.IsCourtesyTicket.State != LoadSpanState.Dirty)
				{
					change.IsCourtesyTicket = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsCourtesyTicket, false);
				}
				if (change.LoadSpan.CustomNumber.Load && change.LoadSpan.CustomNumber.State != LoadSpanState.Dirty)
				{
					change.CustomNumber = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomNumber, string.Empty);
				}
				if (change.LoadSpan.FromServiceCatalog.Load && change.LoadSpan.FromServiceCatalog.State != LoadSpanState.Dirty)
				{
					change.FromServiceCatalog = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FromServiceCatalog, false);
				}
				if (change.LoadSpan.AssociatedCost.Load && change.LoadSpan.AssociatedCost.State != LoadSpanState.Dirty)
				{
					// A NULL cost reads back as 0.0m.
					change.AssociatedCost = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedCost, 0.0m);
				}
				// TotalTimeWorked and CurrentWorkflowGroup come from subqueries in
				// GetColumnsToSelect and have no stored column to write. They are therefore tested
				// only for Load, never for Dirty, and neither Insert nor Update touches them.
				if (change.LoadSpan.TotalTimeWorked.Load)
				{
					// Reads the column aliased TotalTimeWorked. For a change with no work-history
					// rows, SUM returns NULL, which is read here as 0.
					change.TotalTimeWorked = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TotalTimeWorked, 0);
				}
				if (change.LoadSpan.CurrentWorkflowGroup.Load)
				{
					// Reads the GUID of the newest workflow-group relationship row (TOP(1) by
					// descending ID), or Guid.Empty when the change has none.
					change.CurrentWorkflowGroup = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentWorkflowGroup, Guid.Empty);
				}
				if (change.LoadSpan.AutoRouteLevel.Load && change.LoadSpan.AutoRouteLevel.State != LoadSpanState.Dirty)
				{
					// Enum columns are read as int, with -1 for NULL, and then cast. C# allows
					// that cast whether or not the enum defines a member for the value.
					change.AutoRouteLevel = (IncidentAutoRouteLevel)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AutoRouteLevel, -1);
				}
				if (change.LoadSpan.Priority.Load && change.LoadSpan.Priority.State != LoadSpanState.Dirty)
				{
					change.Priority = (IncidentPriority)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Priority, -1);
				}
				if (change.LoadSpan.ScheduleImplementationExceededStatus.Load && change.LoadSpan.ScheduleImplementationExceededStatus.State != LoadSpanState.Dirty)
				{
					// The three exceeded-status columns share the
					// IncidentClosureNotificationStatus type, each read from its own column.
					change.ScheduleImplementationExceededStatus = (IncidentClosureNotificationStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ScheduleImplementationExceededStatus, -1);
				}
				if (change.LoadSpan.ReviewExceededStatus.Load && change.LoadSpan.ReviewExceededStatus.State != LoadSpanState.Dirty)
				{
					change.ReviewExceededStatus = (IncidentClosureNotificationStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ReviewExceededStatus, -1);
				}
				if (change.LoadSpan.DueExceededStatus.Load && change.LoadSpan.DueExceededStatus.State != LoadSpanState.Dirty)
				{
					change.DueExceededStatus = (IncidentClosureNotificationStatus)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.DueExceededStatus, -1);
				}
				if (change.LoadSpan.Source.Load && change.LoadSpan.Source.State != LoadSpanState.Dirty)
				{
					change.Source = (IncidentSource)DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Source, -1);
				}
				// Scratch variable reused by every related-entity block below.
				int relatedIdentifier = 0;
				if (change.LoadSpan.ChangeType.Load && change.LoadSpan.ChangeType.State != LoadSpanState.Dirty)
				{
					// Foreign-key rule: 0 or less, including NULL read as 0, replaces the property
					// with a new empty entity. A different positive ID replaces it with a new
					// entity holding only that ID. An equal ID keeps the existing object and
					// anything already loaded on it.
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ChangeTypeIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.ChangeType = new CustomChangeType();
					}
					else if (relatedIdentifier != change.ChangeType.Identifier)
					{
						// Example: if ChangeType currently has Identifier 4 and the row holds 7, a
						// new CustomChangeType(7) is assigned. If the row holds 4, the existing
						// object is kept as it is.
						change.ChangeType = new CustomChangeType(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Assignee.Load && change.LoadSpan.Assignee.State != LoadSpanState.Dirty)
				{
					// Assignee, PreviousAssignee, Author, ModifiedBy, ClosedBy and Authorizer each
					// become SupportRepresentative objects built from their own column, so two of
					// them with the same ID are still separate instances.
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssigneeIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Assignee = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.Assignee.Identifier)
					{
						change.Assignee = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.PreviousAssignee.Load && change.LoadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.PreviousAssigneeIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.PreviousAssignee = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.PreviousAssignee.Identifier)
					{
						change.PreviousAssignee = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Author.Load && change.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Author = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.Author.Identifier)
					{
						change.Author = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.ModifiedBy.Load && change.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedByIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.ModifiedBy = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.ModifiedBy.Identifier)
					{
						change.ModifiedBy = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.ClosedBy.Load && change.LoadSpan.ClosedBy.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedByIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.ClosedBy = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.ClosedBy.Identifier)
					{
						change.ClosedBy = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Authorizer.Load && change.LoadSpan.Authorizer.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorizerIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Authorizer = new SupportRepresentative();
					}
					else if (relatedIdentifier != change.Authorizer.Identifier)
					{
						change.Authorizer = new SupportRepresentative(relatedIdentifier);
					}
				}
				if (change.LoadSpan.CustomerAuthorizer.Load && change.LoadSpan.CustomerAuthorizer.State != LoadSpanState.Dirty)
				{
					// CustomerAuthorizer and Customer both become Customer objects from their own
					// columns.
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerAuthorizerIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.CustomerAuthorizer = new Customer();
					}
					else if (relatedIdentifier != change.CustomerAuthorizer.Identifier)
					{
						change.CustomerAuthorizer = new Customer(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Customer.Load && change.LoadSpan.Customer.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Customer = new Customer();
					}
					else if (relatedIdentifier != change.Customer.Identifier)
					{
						change.Customer = new Customer(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Company.Load && change.LoadSpan.Company.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CompanyIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Company = new Company();
					}
					else if (relatedIdentifier != change.Company.Identifier)
					{
						change.Company = new Company(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Category.Load && change.LoadSpan.Category.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CategoryIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Category = new Category();
					}
					else if (relatedIdentifier != change.Category.Identifier)
					{
						change.Category = new Category(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Group.Load && change.LoadSpan.Group.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.GroupIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Group = new Group();
					}
					else if (relatedIdentifier != change.Group.Identifier)
					{
						change.Group = new Group(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Status.Load && change.LoadSpan.Status.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StatusIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						// A change with no status row, or a NULL status column, receives a new
						// empty ChangeStatus rather than null.
						change.Status = new ChangeStatus();
					}
					else if (relatedIdentifier != change.Status.Identifier)
					{
						change.Status = new ChangeStatus(relatedIdentifier);
					}
				}
				if (change.LoadSpan.SourceIncident.Load && change.LoadSpan.SourceIncident.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceIncidentIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						// The source incident, problem and purchase links follow the same rule,
						// each creating its own entity type.
						change.SourceIncident = new Incident();
					}
					else if (relatedIdentifier != change.SourceIncident.Identifier)
					{
						change.SourceIncident = new Incident(relatedIdentifier);
					}
				}
				if (change.LoadSpan.SourceProblem.Load && change.LoadSpan.SourceProblem.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceProblemIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.SourceProblem = new Problem();
					}
					else if (relatedIdentifier != change.SourceProblem.Identifier)
					{
						change.SourceProblem = new Problem(relatedIdentifier);
					}
				}
				if (change.LoadSpan.SourcePurchase.Load && change.LoadSpan.SourcePurchase.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourcePurchaseIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.SourcePurchase = new Purchase();
					}
					else if (relatedIdentifier != change.SourcePurchase.Identifier)
					{
						change.SourcePurchase = new Purchase(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Impact.Load && change.LoadSpan.Impact.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ImpactIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Impact = new Impact();
					}
					else if (relatedIdentifier != change.Impact.Identifier)
					{
						change.Impact = new Impact(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Urgency.Load && change.LoadSpan.Urgency.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.UrgencyIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Urgency = new Urgency();
					}
					else if (relatedIdentifier != change.Urgency.Identifier)
					{
						change.Urgency = new Urgency(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Template.Load && change.LoadSpan.Template.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TemplateIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Template = new ChangeTemplate();
					}
					else if (relatedIdentifier != change.Template.Identifier)
					{
						change.Template = new ChangeTemplate(relatedIdentifier);
					}
				}
				if (change.LoadSpan.Workflow.Load && change.LoadSpan.Workflow.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.WorkflowIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.Workflow = new ChangeWorkflow();
					}
					else if (relatedIdentifier != change.Workflow.Identifier)
					{
						change.Workflow = new ChangeWorkflow(relatedIdentifier);
					}
				}
				if (change.LoadSpan.StaticEffectiveSla.Load && change.LoadSpan.StaticEffectiveSla.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StaticEffectiveSlaIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						// The StaticEffectiveSla link becomes a ServiceLevelAgreement built from
						// the ID_SLA column.
						change.StaticEffectiveSla = new ServiceLevelAgreement();
					}
					else if (relatedIdentifier != change.StaticEffectiveSla.Identifier)
					{
						change.StaticEffectiveSla = new ServiceLevelAgreement(relatedIdentifier);
					}
				}
				if (change.LoadSpan.CurrentApprovalCycle.Load && change.LoadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalCycleIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.CurrentApprovalCycle = new ApprovalCycle();
					}
					else if (relatedIdentifier != change.CurrentApprovalCycle.Identifier)
					{
						change.CurrentApprovalCycle = new ApprovalCycle(relatedIdentifier);
					}
				}
				if (change.LoadSpan.ServiceContract.Load && change.LoadSpan.ServiceContract.State != LoadSpanState.Dirty)
				{
					relatedIdentifier = DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ServiceContractIdentifier, 0);
					if (relatedIdentifier <= 0)
					{
						change.ServiceContract = new ServiceContract();
					}
					else if (relatedIdentifier != change.ServiceContract.Identifier)
					{
						change.ServiceContract = new ServiceContract(relatedIdentifier);
					}
				}
				// Turns the loading status back off once every requested property has been
				// assigned.
				change.SetLoadingStatus(false);
			}
			// The same instance is returned whether or not anything was read.
			return change;
		}

		/// <summary>
		/// Builds the SELECT statement for the supplied load span and query.
		/// </summary>
		protected string GetSelectStatement(ChangeLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Builds SELECT columns FROM CHANGES with joins, WHERE and ORDER BY. When paging is
			// on, the whole statement is wrapped in an outer query that filters on ROW_NUMBER.
			ValidateLoadSpan(loadSpan, "loadSpan");
			StringBuilder statement = new StringBuilder("SELECT ");
			// The column list is kept in a variable because paging reuses it for the outer SELECT.
			string columns = GetColumnsToSelect(loadSpan);
			statement.Append(columns);
			// With paging, a RowNum column numbers the rows in the requested sort order, or by
			// CHANGES.ID when no sort expression is set, so the page boundaries follow a fixed
			// order.
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				statement.Append(", ROW_NUMBER() OVER(ORDER BY ");
				if (string.IsNullOrEmpty(entityQuery.SortExpression))
				{
					statement.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
				}
				else
				{
					// The sort expression is resolved from property names through
					// ResolvePropertyName, for example CreatedDate DESC becomes CHANGES.DT_CREATED
					// DESC.
					statement.Append(entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
				}
				statement.Append(") as RowNum");
			}
			statement.AppendFormat(" FROM {0} ", DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				// Joins come before the WHERE text so the aliases they introduce are in scope for
				// it. The delegates let EntityQuery turn property paths into aliases and column
				// names through DataDefinitionsBase.
				statement.Append(entityQuery.GetJoinStatement(new EntityQuery.AddJoinsForPropertyNameDelegate(DataDefinitionsBase.AddJoinsForPropertyName)));
				statement.Append(entityQuery.GetResolvedWhereClause(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			// ORDER BY is added only when paging is off. With paging, the order is given inside
			// ROW_NUMBER and again by ORDER BY RowNum in the outer query, and SQL Server rejects
			// ORDER BY inside a derived table that has no TOP.
			if (entityQuery != null && !string.IsNullOrEmpty(entityQuery.SortExpression) && !entityQuery.EnablePaging)
			{
				statement.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(new EntityQuery.ResolvePropertyNameDelegate(DataDefinitionsBase.ResolvePropertyName)));
			}
			if (entityQuery != null && entityQuery.EnablePaging)
			{
				// Paging wraps the inner query. The outer SELECT reuses the same column list, and
				// the derived table is aliased CHANGES, so columns written as CHANGES.x still
				// resolve against it.
				statement.Insert(0, string.Format("SELECT {0} FROM (", columns));
				// StartRowIndex is zero-based and RowNum is one-based. Example: StartRowIndex 20
				// and MaximumRows 10 give WHERE RowNum BETWEEN 21 AND 30. The two numbers are
				// written into the text rather than passed as parameters.
				statement.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
			}
			return statement.ToString();
		}

		/// <summary>
		/// Builds the column list for the supplied load span.
		/// </summary>
		protected string GetColumnsToSelect(ChangeLoadSpan loadSpan)
		{
			// Builds the comma-separated column list. It always starts with CHANGES.ID, so every
			// row carries the identifier that the loaders read first.
			StringBuilder columns = new StringBuilder();
			columns.AppendFormat("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);
			// Each stored column is selected only when its span entry is set to Load and is not
			// Dirty. LoadFromReader applies the same test before reading, so a dirty property is
			// neither fetched nor overwritten. Names are bracketed and prefixed with the table, as
			// in CHANGES.[NUMBER].
			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
			}
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
			}
			if (loadSpan.ClosedDate.Load && loadSpan.ClosedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedDate);
			}
			if (loadSpan.AuthorizationDate.Load && loadSpan.AuthorizationDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorizationDate);
			}
			if (loadSpan.ScheduleImplementationDate.Load && loadSpan.ScheduleImplementationDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleImplementationDate);
			}
			if (loadSpan.ActualImplementationDate.Load && loadSpan.ActualImplementationDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ActualImplementationDate);
			}
			if (loadSpan.ReviewDate.Load && loadSpan.ReviewDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReviewDate);
			}
			if (loadSpan.DueDate.Load && loadSpan.DueDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DueDate);
			}
			if (loadSpan.Reason.Load && loadSpan.Reason.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Reason);
			}
			if (loadSpan.Description.Load && loadSpan.Description.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Description);
			}
			if (loadSpan.Results.Load && loadSpan.Results.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Results);
			}
			if (loadSpan.RouteCount.Load && loadSpan.RouteCount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RouteCount);
			}
			if (loadSpan.LastEscalationDate.Load && loadSpan.LastEscalationDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.LastEscalationDate);
			}
			if (loadSpan.MissedEmergencyEscalationsCount.Load && loadSpan.MissedEmergencyEscalationsCount.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.MissedEmergencyEscalationsCount);
			}
			if (loadSpan.SlaPriorityWarningSent.Load && loadSpan.SlaPriorityWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaPriorityWarningSent);
			}
			if (loadSpan.SlaAutoReassignmentWarningSent.Load && loadSpan.SlaAutoReassignmentWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SlaAutoReassignmentWarningSent);
			}
			if (loadSpan.CurrentApprovalWorkflowGuid.Load && loadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentApprovalWorkflowGuid);
			}
			if (loadSpan.IsCurrentApprovalCycleAdHoc.Load && loadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
			}
			if (loadSpan.ScheduledConversionWarningSent.Load && loadSpan.ScheduledConversionWarningSent.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduledConversionWarningSent);
			}
			if (loadSpan.GeneratedDate.Load && loadSpan.GeneratedDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GeneratedDate);
			}
			if (loadSpan.ConversionDate.Load && loadSpan.ConversionDate.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ConversionDate);
			}
			if (loadSpan.IsCourtesyTicket.Load && loadSpan.IsCourtesyTicket.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsCourtesyTicket);
			}
			if (loadSpan.CustomNumber.Load && loadSpan.CustomNumber.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomNumber);
			}
			if (loadSpan.FromServiceCatalog.Load && loadSpan.FromServiceCatalog.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FromServiceCatalog);
			}
			if (loadSpan.AssociatedCost.Load && loadSpan.AssociatedCost.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCost);
			}
			if (loadSpan.TotalTimeWorked.Load)
			{
				// Calculated column: the sum of TIME_WORKED over CHANGE_WORK_HISTORY rows whose
				// CHANGE_NUMBER equals this change's NUMBER. It is aliased TotalTimeWorked to
				// match the constant LoadFromReader reads.
				columns.Append(", (SELECT SUM(TIME_WORKED) FROM CHANGE_WORK_HISTORY WHERE CHANGE_NUMBER = CHANGES.NUMBER) AS TotalTimeWorked");
			}
			if (loadSpan.CurrentWorkflowGroup.Load)
			{
				// Calculated column: the WORKFLOW_GROUP_GUID of this change's relationship row
				// with the highest ID, aliased CurrentWorkflowGroup to match the constant
				// LoadFromReader reads.
				columns.Append(", (SELECT TOP(1) WORKFLOW_GROUP_GUID FROM CHANGE_WORKFLOW_GROUP_RELATIONSHIP WHERE ID_CHANGE = CHANGES.ID ORDER BY ID DESC) AS CurrentWorkflowGroup");
			}
			if (loadSpan.AutoRouteLevel.Load && loadSpan.AutoRouteLevel.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AutoRouteLevel);
			}
			if (loadSpan.Priority.Load && loadSpan.Priority.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Priority);
			}
			if (loadSpan.ScheduleImplementationExceededStatus.Load && loadSpan.ScheduleImplementationExceededStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ScheduleImplementationExceededStatus);
			}
			if (loadSpan.ReviewExceededStatus.Load && loadSpan.ReviewExceededStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ReviewExceededStatus);
			}
			if (loadSpan.DueExceededStatus.Load && loadSpan.DueExceededStatus.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.DueExceededStatus);
			}
			if (loadSpan.Source.Load && loadSpan.Source.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Source);
			}
			// Related entities are selected as their foreign-key columns only. LoadFromReader
			// builds entities holding just those IDs, and nothing from the related tables is
			// fetched here.
			if (loadSpan.ChangeType.Load && loadSpan.ChangeType.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ChangeTypeIdentifier);
			}
			if (loadSpan.Assignee.Load && loadSpan.Assignee.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssigneeIdentifier);
			}
			if (loadSpan.PreviousAssignee.Load && loadSpan.PreviousAssignee.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.PreviousAssigneeIdentifier);
			}
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorIdentifier);
			}
			if (loadSpan.ModifiedBy.Load && loadSpan.ModifiedBy.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedByIdentifier);
			}
			if (loadSpan.ClosedBy.Load && loadSpan.ClosedBy.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedByIdentifier);
			}
			if (loadSpan.Authorizer.Load && loadSpan.Authorizer.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AuthorizerIdentifier);
			}
			if (loadSpan.CustomerAuthorizer.Load && loadSpan.CustomerAuthorizer.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerAuthorizerIdentifier);
			}
			if (loadSpan.Customer.Load && loadSpan.Customer.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomerIdentifier);
			}
			if (loadSpan.Company.Load && loadSpan.Company.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CompanyIdentifier);
			}
			if (loadSpan.Category.Load && loadSpan.Category.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CategoryIdentifier);
			}
			if (loadSpan.Group.Load && loadSpan.Group.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.GroupIdentifier);
			}
			if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StatusIdentifier);
			}
			if (loadSpan.SourceIncident.Load && loadSpan.SourceIncident.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SourceIncidentIdentifier);
			}
			if (loadSpan.SourceProblem.Load && loadSpan.SourceProblem.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SourceProblemIdentifier);
			}
			if (loadSpan.SourcePurchase.Load && loadSpan.SourcePurchase.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.SourcePurchaseIdentifier);
			}
			if (loadSpan.Impact.Load && loadSpan.Impact.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ImpactIdentifier);
			}
			if (loadSpan.Urgency.Load && loadSpan.Urgency.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.UrgencyIdentifier);
			}
			if (loadSpan.Template.Load && loadSpan.Template.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.TemplateIdentifier);
			}
			if (loadSpan.Workflow.Load && loadSpan.Workflow.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.WorkflowIdentifier);
			}
			if (loadSpan.StaticEffectiveSla.Load && loadSpan.StaticEffectiveSla.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.StaticEffectiveSlaIdentifier);
			}
			if (loadSpan.CurrentApprovalCycle.Load && loadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentApprovalCycleIdentifier);
			}
			if (loadSpan.ServiceContract.Load && loadSpan.ServiceContract.State != LoadSpanState.Dirty)
			{
				columns.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ServiceContractIdentifier);
			}
			// Example: a span that loads only Number and Priority, neither dirty, gives
			// CHANGES.ID, CHANGES.[NUMBER], CHANGES.[PRIORITY].
			return columns.ToString();
		}

		/// <summary>
		/// Gets another change with the same number as the supplied change, if any.
		/// </summary>
		internal virtual Change GetDuplicateEntity(Change change, ChangeLoadSpan loadSpan)
		{
			// Looks for another row whose NUMBER equals the change's Number, ignoring case, while
			// excluding the change's own ID. It returns the first such row loaded with loadSpan,
			// or null if there is none.
			ValidateEntity(change, "change", false);
			ValidateLoadSpan(loadSpan, "loadSpan");
			IDataReader reader = null;
			StringBuilder condition = new StringBuilder();
			// The condition becomes ID != @identifier AND LOWER([NUMBER]) = LOWER(@Number), so the
			// change's own row is never reported as its own duplicate.
			condition.Append(DataDefinitionsBase.Identifier);
			condition.Append(" != @identifier ");
			try
			{
				DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, change.Identifier);
				// Number is passed without DBNull mapping. Applying LOWER to both sides makes the
				// match case-insensitive whatever the column collation; for example, a stored AB12
				// matches a Number of ab12.
				DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, change.Number);
				condition.Append(" AND LOWER(");
				condition.AppendFormat("[{0}]", DataDefinitionsBase.Number);
				condition.Append(") = LOWER(@Number)");
				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = condition.ToString();
				// GetReader sends the query with the two parameters added above and the timeout of
				// 30. This method has no deadlock retry.
				reader = GetReader(loadSpan, entityQuery);
				if (reader != null && reader.Read())
				{
					Change duplicate = new Change(DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					// Only the first duplicate is loaded, so when several rows share the number,
					// which one comes back depends on the order the database returns them in.
					return LoadFromReader(duplicate, reader);
				}
				return null;
			}
			finally
			{
				// Parameters are cleared and the reader closed on every path, including when a
				// duplicate is returned.
				DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}
		#endregion

		#region DataDefinitionsBase
		/// <summary>
		/// Encapsulates the table and column names related to the <see cref="Change" /> class.
		/// </summary>
		internal class DataDefinitionsBase
		{
			#region Constructors
			/// <summary>
			/// Initializes a new instance of the <see cref="DataDefinitionsBase" /> class.
			/// </summary>
			public DataDefinitionsBase() { }
			#endregion

			#region Table Structure
			/// <summary>
			/// Represents the name of the data table used to persist the <see cref="Change"/> class.
			/// </summary>
			public const string Table = "CHANGES";


			/// <summary>
			/// Represents the Identifier column.
			/// </summary>
			public const string Identifier = "ID";

			/// <summary>
			/// Represents the Number column.
			/// </summary>
			public const string Number = "NUMBER";

			/// <summary>
			/// Represents the CreatedDate column.
			/// </summary>
			public const string CreatedDate = "DT_CREATED";

			/// <summary>
			/// Represents the ModifiedDate column.
			/// </summary>
			public const string ModifiedDate = "DT_MODIFIED";

			/// <summary>
			/// Represents the ClosedDate column.
			/// </summary>
			public const string ClosedDate = "DT_CLOSED";

			/// <summary>
			/// Represents the AuthorizationDate column.
			/// </summary>
			public const string AuthorizationDate = "DT_AUTHORIZATION";

			/// <summary>
			/// Represents the ScheduleImplementationDate column.
			/// </summary>
			public const string ScheduleImplementationDate = "DT_SCHEDULE_IMPLEMENTATION";

			/// <summary>
			/// Represents the ActualImplementationDate column.
			/// </summary>
			public const string ActualImplementationDate = "DT_ACTUAL_IMPLEMENTATION";

			/// <summary>
			/// Represents the ReviewDate column.
			/// </summary>
			public const string ReviewDate = "DT_REVIEW";

			/// <summary>
			/// Represents the DueDate column.
			/// </summary>
			public const string DueDate = "DT_DUE";

			/// <summary>
			/// Represents the Reason column.
			/// </summary>
			public const string Reason = "REASON";

			/// <summary>
			/// Represents the Description column.
			/// </summary>
			public const string Description = "DESCRIPTION";

			/// <summary>
			/// Represents the Results column.
			/// </summary>
			public const string Results = "RESULTS";

			/// <summary>
			/// Represents the RouteCount column.
			/// </summary>
			public const string RouteCount = "ROUTE_COUNT";

			/// <summary>
			/// Represents the LastEscalationDate column.
			/// </summary>
			public const string LastEscalationDate = "DT_ESC_LAST_OCCUR";

			/// <summary>
			/// Represents the MissedEmergencyEscalationsCount column.
			/// </summary>
			public const string MissedEmergencyEscalationsCount = "ESC_OFFENSE_COUNT_EMERGENCY";

			/// <summary>
			/// Represents the SlaPriorityWarningSent column.
			/// </summary>
			public const string SlaPriorityWarningSent = "SLA_PRIORITY_WARN_SENT";

			/// <summary>
			/// Represents the SlaAutoReassignmentWarningSent column.
			/// </summary>
			public const string SlaAutoReassignmentWarningSent = "SLA_AUTO_REASSIGN_WARN_SENT";

			/// <summary>
			/// Represents the CurrentApprovalWorkflowGuid column.
			/// </summary>
			public const string CurrentApprovalWorkflowGuid = "APPROVAL_WORKFLOW_GUID";

			/// <summary>
			/// Represents the IsCurrentApprovalCycleAdHoc column.
			/// </summary>
			public const string IsCurrentApprovalCycleAdHoc = "IS_CURRENT_APPROVAL_CYCLE_AD_HOC";

			/// <summary>
			/// Represents the ScheduledConversionWarningSent column.
			/// </summary>
			public const string ScheduledConversionWarningSent = "SCH_WARN_SENT";

			/// <summary>
			/// Represents the GeneratedDate column.
			/// </summary>
			public const string GeneratedDate = "DT_GENERATED";

			/// <summary>
			/// Represents the ConversionDate column.
			/// </summary>
			public const string ConversionDate = "DT_CONVERSION";

			/// <summary>
			/// Represents the IsCourtesyTicket column.
			/// </summary>
			public const string IsCourtesyTicket = "IS_COURTESY_TICKET";

			/// <summary>
			/// Represents the CustomNumber column.
			/// </summary>
			public const string CustomNumber = "CUSTOM_NUMBER";

			/// <summary>
			/// Represents the FromServiceCatalog column.
			/// </summary>
			public const string FromServiceCatalog = "FROM_SERVICE_CATALOG";

			/// <summary>
			/// Represents the AssociatedCost column.
			/// </summary>
			public const string AssociatedCost = "ASSOCIATED_COST";

			/// <summary>
			/// Represents the AutoRouteLevel column.
			/// </summary>
			public const string AutoRouteLevel = "LEVEL_AR";

			/// <summary>
			/// Represents the Priority column.
			/// </summary>
			public const string Priority = "PRIORITY";

			/// <summary>
			/// Represents the ScheduleImplementationExceededStatus column.
			/// </summary>
			public const string ScheduleImplementationExceededStatus = "SCHEDULE_IMP_WARN_SENT";

			/// <summary>
			/// Represents the ReviewExceededStatus column.
			/// </summary>
			public const string ReviewExceededStatus = "REVIEW_WARN_SENT";

			/// <summary>
			/// Represents the DueExceededStatus column.
			/// </summary>
			public const string DueExceededStatus = "DUE_WARN_SENT";

			/// <summary>
			/// Represents the Source column.
			/// </summary>
			public const string Source = "SOURCE";

			/// <summary>
			/// Represents the ChangeTypeIdentifier column.
			/// </summary>
			public const string ChangeTypeIdentifier = "ID_CHANGE_TYPE";

			/// <summary>
			/// Represents the AssigneeIdentifier column.
			/// </summary>
			public const string AssigneeIdentifier = "ID_ASSIGNEE";

			/// <summary>
			/// Represents the PreviousAssigneeIdentifier column.
			/// </summary>
			public const string PreviousAssigneeIdentifier = "ID_ASSIGNEE_OLD";

			/// <summary>
			/// Represents the AuthorIdentifier column.
			/// </summary>
			public const string AuthorIdentifier = "ID_AUTHOR";

			/// <summary>
			/// Represents the ModifiedByIdentifier column.
			/// </summary>
			public const string ModifiedByIdentifier = "ID_MODIFIED_BY";

			/// <summary>
			/// Represents the ClosedByIdentifier column.
			/// </summary>
			public const string ClosedByIdentifier = "ID_CLOSED_BY";

			/// <summary>
			/// Represents the AuthorizerIdentifier column.
			/// </summary>
			public const string AuthorizerIdentifier = "ID_AUTHORIZER";

			/// <summary>
			/// Represents the CustomerAuthorizerIdentifier column.
			/// </summary>
			public const string CustomerAuthorizerIdentifier = "ID_CUSTOMER_AUTHORIZER";

			/// <summary>
			/// Represents the CustomerIdentifier column.
			/// </summary>
			public const string CustomerIdentifier = "ID_CUSTOMER";

			/// <summary>
			/// Represents the CompanyIdentifier column.
			/// </summary>
			public const string CompanyIdentifier = "ID_COMPANY";

			/// <summary>
			/// Represents the CategoryIdentifier column.
			/// </summary>
			public const string CategoryIdentifier = "ID_CATEGORY";

			/// <summary>
			/// Represents the GroupIdentifier column.
			/// </summary>
			public const string GroupIdentifier = "ID_GROUP";

			/// <summary>
			/// Represents the StatusIdentifier column.
			/// </summary>
			public const string StatusIdentifier = "ID_STATUS";

			/// <summary>
			/// Represents the SourceIncidentIdentifier column.
			/// </summary>
			public const string SourceIncidentIdentifier = "ID_SOURCE_INCIDENT";

			/// <summary>
			/// Represents the SourceProblemIdentifier column.
			/// </summary>
			public const string SourceProblemIdentifier = "ID_SOURCE_PROBLEM";

			/// <summary>
			/// Represents the SourcePurchaseIdentifier column.
			/// </summary>
			public const string SourcePurchaseIdentifier = "ID_SOURCE_PURCHASE";

			/// <summary>
			/// Represents the ImpactIdentifier column.
			/// </summary>
			public const string ImpactIdentifier = "ID_IMPACT";

			/// <summary>
			/// Represents the UrgencyIdentifier column.
			/// </summary>
			public const string UrgencyIdentifier = "ID_URGENCY";

			/// <summary>
			/// Represents the TemplateIdentifier column.
			/// </summary>
			public const string TemplateIdentifier = "ID_TEMPLATE";

			/// <summary>
			/// Represents the WorkflowIdentifier column.
			/// </summary>
			public const string WorkflowIdentifier = "ID_WORKFLOW";

			/// <summary>
			/// Represents the StaticEffectiveSlaIdentifier column.
			/// </summary>
			public const string StaticEffectiveSlaIdentifier = "ID_SLA";

			/// <summary>
			/// Represents the CurrentApprovalCycleIdentifier column.
			/// </summary>
			public const string CurrentApprovalCycleIdentifier = "ID_CURRENT_APPROVAL_CYCLE";

			/// <summary>
			/// Represents the ServiceContractIdentifier column.
			/// </summary>
			public const string ServiceContractIdentifier = "ID_SERVICE_CONTRACT";

			/// <summary>
			/// Represents the TotalTimeWorked calculated column.
			/// </summary>
			public const string TotalTimeWorked = "TotalTimeWorked";

			/// <summary>
			/// Represents the CurrentWorkflowGroup calculated column.
			/// </summary>
			public const string CurrentWorkflowGroup = "CurrentWorkflowGroup";

			/// <summary>
			/// Represents the Identifier column.
			/// </summary>
			public static readonly ColumnInfo IdentifierColumn = new ColumnInfo("ID", ParameterType.Int);

			/// <summary>
			/// Represents the Number column.
			/// </summary>
			public static readonly ColumnInfo NumberColumn = new ColumnInfo("NUMBER", ParameterType.VarChar, 10);

			/// <summary>
			/// Represents the CreatedDate column.
			/// </summary>
			public static readonly ColumnInfo CreatedDateColumn = new ColumnInfo("DT_CREATED", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ModifiedDate column.
			/// </summary>
			public static readonly ColumnInfo ModifiedDateColumn = new ColumnInfo("DT_MODIFIED", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ClosedDate column.
			/// </summary>
			public static readonly ColumnInfo ClosedDateColumn = new ColumnInfo("DT_CLOSED", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the AuthorizationDate column.
			/// </summary>
			public static readonly ColumnInfo AuthorizationDateColumn = new ColumnInfo("DT_AUTHORIZATION", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ScheduleImplementationDate column.
			/// </summary>
			public static readonly ColumnInfo ScheduleImplementationDateColumn = new ColumnInfo("DT_SCHEDULE_IMPLEMENTATION", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ActualImplementationDate column.
			/// </summary>
			public static readonly ColumnInfo ActualImplementationDateColumn = new ColumnInfo("DT_ACTUAL_IMPLEMENTATION", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ReviewDate column.
			/// </summary>
			public static readonly ColumnInfo ReviewDateColumn = new ColumnInfo("DT_REVIEW", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the DueDate column.
			/// </summary>
			public static readonly ColumnInfo DueDateColumn = new ColumnInfo("DT_DUE", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the Reason column.
			/// </summary>
			public static readonly ColumnInfo ReasonColumn = new ColumnInfo("REASON", ParameterType.NVarChar, 100);

			/// <summary>
			/// Represents the Description column.
			/// </summary>
			public static readonly ColumnInfo DescriptionColumn = new ColumnInfo("DESCRIPTION", ParameterType.NVarCharMax);

			/// <summary>
			/// Represents the Results column.
			/// </summary>
			public static readonly ColumnInfo ResultsColumn = new ColumnInfo("RESULTS", ParameterType.NVarCharMax);

			/// <summary>
			/// Represents the RouteCount column.
			/// </summary>
			public static readonly ColumnInfo RouteCountColumn = new ColumnInfo("ROUTE_COUNT", ParameterType.Int, 4);

			/// <summary>
			/// Represents the LastEscalationDate column.
			/// </summary>
			public static readonly ColumnInfo LastEscalationDateColumn = new ColumnInfo("DT_ESC_LAST_OCCUR", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the MissedEmergencyEscalationsCount column.
			/// </summary>
			public static readonly ColumnInfo MissedEmergencyEscalationsCountColumn = new ColumnInfo("ESC_OFFENSE_COUNT_EMERGENCY", ParameterType.Int, 4);

			/// <summary>
			/// Represents the SlaPriorityWarningSent column.
			/// </summary>
			public static readonly ColumnInfo SlaPriorityWarningSentColumn = new ColumnInfo("SLA_PRIORITY_WARN_SENT", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the SlaAutoReassignmentWarningSent column.
			/// </summary>
			public static readonly ColumnInfo SlaAutoReassignmentWarningSentColumn = new ColumnInfo("SLA_AUTO_REASSIGN_WARN_SENT", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the CurrentApprovalWorkflowGuid column.
			/// </summary>
			public static readonly ColumnInfo CurrentApprovalWorkflowGuidColumn = new ColumnInfo("APPROVAL_WORKFLOW_GUID", ParameterType.UniqueIdentifier, 16);

			/// <summary>
			/// Represents the IsCurrentApprovalCycleAdHoc column.
			/// </summary>
			public static readonly ColumnInfo IsCurrentApprovalCycleAdHocColumn = new ColumnInfo("IS_CURRENT_APPROVAL_CYCLE_AD_HOC", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the ScheduledConversionWarningSent column.
			/// </summary>
			public static readonly ColumnInfo ScheduledConversionWarningSentColumn = new ColumnInfo("SCH_WARN_SENT", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the GeneratedDate column.
			/// </summary>
			public static readonly ColumnInfo GeneratedDateColumn = new ColumnInfo("DT_GENERATED", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the ConversionDate column.
			/// </summary>
			public static readonly ColumnInfo ConversionDateColumn = new ColumnInfo("DT_CONVERSION", ParameterType.DateTime, 8);

			/// <summary>
			/// Represents the IsCourtesyTicket column.
			/// </summary>
			public static readonly ColumnInfo IsCourtesyTicketColumn = new ColumnInfo("IS_COURTESY_TICKET", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the CustomNumber column.
			/// </summary>
			public static readonly ColumnInfo CustomNumberColumn = new ColumnInfo("CUSTOM_NUMBER", ParameterType.VarChar, 15);

			/// <summary>
			/// Represents the FromServiceCatalog column.
			/// </summary>
			public static readonly ColumnInfo FromServiceCatalogColumn = new ColumnInfo("FROM_SERVICE_CATALOG", ParameterType.Bit, 1);

			/// <summary>
			/// Represents the AssociatedCost column.
			/// </summary>
			public static readonly ColumnInfo AssociatedCostColumn = new ColumnInfo("ASSOCIATED_COST", ParameterType.SmallMoney);

			/// <summary>
			/// Represents the AutoRouteLevel column.
			/// </summary>
			public static readonly ColumnInfo AutoRouteLevelColumn = new ColumnInfo("LEVEL_AR", ParameterType.Int);

			/// <summary>
			/// Represents the Priority column.
			/// </summary>
			public static readonly ColumnInfo PriorityColumn = new ColumnInfo("PRIORITY", ParameterType.Int);

			/// <summary>
			/// Represents the ScheduleImplementationExceededStatus column.
			/// </summary>
			public static readonly ColumnInfo ScheduleImplementationExceededStatusColumn = new ColumnInfo("SCHEDULE_IMP_WARN_SENT", ParameterType.Int);

			/// <summary>
			/// Represents the ReviewExceededStatus column.
			/// </summary>
			public static readonly ColumnInfo ReviewExceededStatusColumn = new ColumnInfo("REVIEW_WARN_SENT", ParameterType.Int);

			/// <summary>
			/// Represents the DueExceededStatus column.
			/// </summary>
			public static readonly ColumnInfo DueExceededStatusColumn = new ColumnInfo("DUE_WARN_SENT", ParameterType.Int);

			/// <summary>
			/// Represents the Source column.
			/// </summary>
			public static readonly ColumnInfo SourceColumn = new ColumnInfo("SOURCE", ParameterType.Int);

			/// <summary>
			/// Represents the ChangeTypeIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ChangeTypeIdentifierColumn = new ColumnInfo("ID_CHANGE_TYPE", ParameterType.Int);

			/// <summary>
			/// Represents the AssigneeIdentifier column.
			/// </summary>
			public static readonly ColumnInfo AssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE", ParameterType.Int);

			/// <summary>
			/// Represents the PreviousAssigneeIdentifier column.
			/// </summary>
			public static readonly ColumnInfo PreviousAssigneeIdentifierColumn = new ColumnInfo("ID_ASSIGNEE_OLD", ParameterType.Int);

			/// <summary>
			/// Represents the AuthorIdentifier column.
			/// </summary>
			public static readonly ColumnInfo AuthorIdentifierColumn = new ColumnInfo("ID_AUTHOR", ParameterType.Int);

			/// <summary>
			/// Represents the ModifiedByIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ModifiedByIdentifierColumn = new ColumnInfo("ID_MODIFIED_BY", ParameterType.Int);

			/// <summary>
			/// Represents the ClosedByIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ClosedByIdentifierColumn = new ColumnInfo("ID_CLOSED_BY", ParameterType.Int);

			/// <summary>
			/// Represents the AuthorizerIdentifier column.
			/// </summary>
			public static readonly ColumnInfo AuthorizerIdentifierColumn = new ColumnInfo("ID_AUTHORIZER", ParameterType.Int);

			/// <summary>
			/// Represents the CustomerAuthorizerIdentifier column.
			/// </summary>
			public static readonly ColumnInfo CustomerAuthorizerIdentifierColumn = new ColumnInfo("ID_CUSTOMER_AUTHORIZER", ParameterType.Int);

			/// <summary>
			/// Represents the CustomerIdentifier column.
			/// </summary>
			public static readonly ColumnInfo CustomerIdentifierColumn = new ColumnInfo("ID_CUSTOMER", ParameterType.Int);

			/// <summary>
			/// Represents the CompanyIdentifier column.
			/// </summary>
			public static readonly ColumnInfo CompanyIdentifierColumn = new ColumnInfo("ID_COMPANY", ParameterType.Int);

			/// <summary>
			/// Represents the CategoryIdentifier column.
			/// </summary>
			public static readonly ColumnInfo CategoryIdentifierColumn = new ColumnInfo("ID_CATEGORY", ParameterType.Int);

			/// <summary>
			/// Represents the GroupIdentifier column.
			/// </summary>
			public static readonly ColumnInfo GroupIdentifierColumn = new ColumnInfo("ID_GROUP", ParameterType.Int);

			/// <summary>
			/// Represents the StatusIdentifier column.
			/// </summary>
			public static readonly ColumnInfo StatusIdentifierColumn = new ColumnInfo("ID_STATUS", ParameterType.Int);

			/// <summary>
			/// Represents the SourceIncidentIdentifier column.
			/// </summary>
			public static readonly ColumnInfo SourceIncidentIdentifierColumn = new ColumnInfo("ID_SOURCE_INCIDENT", ParameterType.Int);

			/// <summary>
			/// Represents the SourceProblemIdentifier column.
			/// </summary>
			public static readonly ColumnInfo SourceProblemIdentifierColumn = new ColumnInfo("ID_SOURCE_PROBLEM", ParameterType.Int);

			/// <summary>
			/// Represents the SourcePurchaseIdentifier column.
			/// </summary>
			public static readonly ColumnInfo SourcePurchaseIdentifierColumn = new ColumnInfo("ID_SOURCE_PURCHASE", ParameterType.Int);

			/// <summary>
			/// Represents the ImpactIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ImpactIdentifierColumn = new ColumnInfo("ID_IMPACT", ParameterType.Int);

			/// <summary>
			/// Represents the UrgencyIdentifier column.
			/// </summary>
			public static readonly ColumnInfo UrgencyIdentifierColumn = new ColumnInfo("ID_URGENCY", ParameterType.Int);

			/// <summary>
			/// Represents the TemplateIdentifier column.
			/// </summary>
			public static readonly ColumnInfo TemplateIdentifierColumn = new ColumnInfo("ID_TEMPLATE", ParameterType.Int);

			/// <summary>
			/// Represents the WorkflowIdentifier column.
			/// </summary>
			public static readonly ColumnInfo WorkflowIdentifierColumn = new ColumnInfo("ID_WORKFLOW", ParameterType.Int);

			/// <summary>
			/// Represents the StaticEffectiveSlaIdentifier column.
			/// </summary>
			public static readonly ColumnInfo StaticEffectiveSlaIdentifierColumn = new ColumnInfo("ID_SLA", ParameterType.Int);

			/// <summary>
			/// Represents the CurrentApprovalCycleIdentifier column.
			/// </summary>
			public static readonly ColumnInfo CurrentApprovalCycleIdentifierColumn = new ColumnInfo("ID_CURRENT_APPROVAL_CYCLE", ParameterType.Int);

			/// <summary>
			/// Represents the ServiceContractIdentifier column.
			/// </summary>
			public static readonly ColumnInfo ServiceContractIdentifierColumn = new ColumnInfo("ID_SERVICE_CONTRACT", ParameterType.Int);
			#endregion

			#region Methods
			/// <summary>
			/// Turns a property path from an EntityQuery into SQL column text. A path with a
			/// relation prefix goes to that entity's provider, with the alias built the same way
			/// AddJoinsForPropertyName names the join. A plain name, alone or followed by a space
			/// and more text such as a sort direction, becomes alias.column. Anything else raises
			/// NotSupportedException.
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// An empty alias means the CHANGES table itself. When this method is reached
				// through another provider, it receives that provider's join alias instead.
				if (String.IsNullOrEmpty(tableAlias))
				{
					tableAlias = Table;
				}
				string tableAndColumnNamePrefix = tableAlias + ".";
				// Relation prefixes are tested before plain names, so a path such as Status.X is
				// never taken for a plain property.
				if (valueContainingPropertyName.StartsWith("ChangeType."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ChangeType.", string.Empty);
					// The alias format is TABLE__FKCOLUMN, here CHANGE_TYPES__ID_CHANGE_TYPE. It
					// must equal the alias AddJoinsForPropertyName gives the join, or the resolved
					// column names a table that is not in the FROM clause.
					return CustomChangeTypeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_TYPES", ChangeTypeIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// Example: Assignee.X is resolved as X by SupportRepresentativeProviderBase
					// against the alias REPS__ID_ASSIGNEE.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AssigneeIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					// PreviousAssignee uses the same REPS table under its own alias,
					// REPS__ID_ASSIGNEE_OLD, so both relations can appear in one query.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", PreviousAssigneeIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					// The trailing dot keeps Author. and Authorizer. apart: a path starting
					// Authorizer. does not start with Author., so it falls through to its own
					// branch further down.
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AuthorIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", ModifiedByIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", ClosedByIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Authorizer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Authorizer.", string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "REPS", AuthorizerIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("CustomerAuthorizer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerAuthorizer.", string.Empty);
					// CustomerAuthorizer. and Customer. both go through CustomerProviderBase with
					// different aliases. The trailing dot keeps CustomerAuthorizer.X from matching
					// the Customer. test.
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", CustomerAuthorizerIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CUSTOMERS", CustomerIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Company."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "COMPANIES", CompanyIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Category."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					return CategoryProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Group."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					return GroupProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "GROUPS", GroupIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.", string.Empty);
					// Status paths go to ChangeStatusProviderBase under the alias
					// CHANGE_STATUSES__ID_STATUS.
					return ChangeStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_STATUSES", StatusIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.", string.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "INCIDENTS", SourceIncidentIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SourceProblem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceProblem.", string.Empty);
					return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PROBLEMS", SourceProblemIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("SourcePurchase."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourcePurchase.", string.Empty);
					return PurchaseProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "PURCHASES", SourcePurchaseIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Impact.", string.Empty);
					return ImpactProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "IMPACT", ImpactIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Urgency.", string.Empty);
					return UrgencyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "URGENCY", UrgencyIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Template."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					return ChangeTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_TEMPLATES", TemplateIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("Workflow."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Workflow.", string.Empty);
					return ChangeWorkflowProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "CHANGE_WORKFLOWS", WorkflowIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("StaticEffectiveSla."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("StaticEffectiveSla.", string.Empty);
					// StaticEffectiveSla paths go to ServiceLevelAgreementProviderBase under the
					// alias SLA__ID_SLA, built from the table name SLA and the column ID_SLA.
					return ServiceLevelAgreementProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SLA", StaticEffectiveSlaIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.", string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "APPROVAL_CYCLES", CurrentApprovalCycleIdentifier));
				}

				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					return ServiceContractProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}", "SERVICE_CONTRACTS", ServiceContractIdentifier));
				}

				// Plain names match only exactly or when followed by a space, so Identifier DESC
				// qualifies but IdentifierX does not. Replace then puts in the qualified column;
				// with no alias, Identifier DESC becomes CHANGES.ID DESC.
				if (valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier", tableAndColumnNamePrefix + Identifier);
				}

				if (valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					// Example: Number ASC with the alias REPS__ID_AUTHOR would become
					// REPS__ID_AUTHOR.NUMBER ASC, but at the top level it becomes CHANGES.NUMBER
					// ASC.
					return valueContainingPropertyName.Replace("Number", tableAndColumnNamePrefix + Number);
				}

				if (valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate", tableAndColumnNamePrefix + CreatedDate);
				}

				if (valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate", tableAndColumnNamePrefix + ModifiedDate);
				}

				if (valueContainingPropertyName.Equals("ClosedDate") || valueContainingPropertyName.StartsWith("ClosedDate "))
				{
					return valueContainingPropertyName.Replace("ClosedDate", tableAndColumnNamePrefix + ClosedDate);
				}

				if (valueContainingPropertyName.Equals("AuthorizationDate") || valueContainingPropertyName.StartsWith("AuthorizationDate "))
				{
					return valueContainingPropertyName.Replace("AuthorizationDate", tableAndColumnNamePrefix + AuthorizationDate);
				}

				if (valueContainingPropertyName.Equals("ScheduleImplementationDate") || valueContainingPropertyName.StartsWith("ScheduleImplementationDate "))
				{
					return valueContainingPropertyName.Replace("ScheduleImplementationDate", tableAndColumnNamePrefix + ScheduleImplementationDate);
				}

				if (valueContainingPropertyName.Equals("ActualImplementationDate") || valueContainingPropertyName.StartsWith("ActualImplementationDate "))
				{
					return valueContainingPropertyName.Replace("ActualImplementationDate", tableAndColumnNamePrefix + ActualImplementationDate);
				}

				if (valueContainingPropertyName.Equals("ReviewDate") || valueContainingPropertyName.StartsWith("ReviewDate "))
				{
					return valueContainingPropertyName.Replace("ReviewDate", tableAndColumnNamePrefix + ReviewDate);
				}

				if (valueContainingPropertyName.Equals("DueDate") || valueContainingPropertyName.StartsWith("DueDate "))
				{
					return valueContainingPropertyName.Replace("DueDate", tableAndColumnNamePrefix + DueDate);
				}

				if (valueContainingPropertyName.Equals("Reason") || valueContainingPropertyName.StartsWith("Reason "))
				{
					return valueContainingPropertyName.Replace("Reason", tableAndColumnNamePrefix + Reason);
				}

				if (valueContainingPropertyName.Equals("Description") || valueContainingPropertyName.StartsWith("Description "))
				{
					return valueContainingPropertyName.Replace("Description", tableAndColumnNamePrefix + Description);
				}

				if (valueContainingPropertyName.Equals("Results") || valueContainingPropertyName.StartsWith("Results "))
				{
					return valueContainingPropertyName.Replace("Results", tableAndColumnNamePrefix + Results);
				}

				if (valueContainingPropertyName.Equals("RouteCount") || valueContainingPropertyName.StartsWith("RouteCount "))
				{
					return valueContainingPropertyName.Replace("RouteCount", tableAndColumnNamePrefix + RouteCount);
				}

				if (valueContainingPropertyName.Equals("LastEscalationDate") || valueContainingPropertyName.StartsWith("LastEscalationDate "))
				{
					return valueContainingPropertyName.Replace("LastEscalationDate", tableAndColumnNamePrefix + LastEscalationDate);
				}

				if (valueContainingPropertyName.Equals("MissedEmergencyEscalationsCount") || valueContainingPropertyName.StartsWith("MissedEmergencyEscalationsCount "))
				{
					return valueContainingPropertyName.Replace("MissedEmergencyEscalationsCount", tableAndColumnNamePrefix + MissedEmergencyEscalationsCount);
				}

				if (valueContainingPropertyName.Equals("SlaPriorityWarningSent") || valueContainingPropertyName.StartsWith("SlaPriorityWarningSent "))
				{
					return valueContainingPropertyName.Replace("SlaPriorityWarningSent", tableAndColumnNamePrefix + SlaPriorityWarningSent);
				}

				if (valueContainingPropertyName.Equals("SlaAutoReassignmentWarningSent") || valueContainingPropertyName.StartsWith("SlaAutoReassignmentWarningSent "))
				{
					return valueContainingPropertyName.Replace("SlaAutoReassignmentWarningSent", tableAndColumnNamePrefix + SlaAutoReassignmentWarningSent);
				}

				if (valueContainingPropertyName.Equals("CurrentApprovalWorkflowGuid") || valueContainingPropertyName.StartsWith("CurrentApprovalWorkflowGuid "))
				{
					return valueContainingPropertyName.Replace("CurrentApprovalWorkflowGuid", tableAndColumnNamePrefix + CurrentApprovalWorkflowGuid);
				}

				if (valueContainingPropertyName.Equals("IsCurrentApprovalCycleAdHoc") || valueContainingPropertyName.StartsWith("IsCurrentApprovalCycleAdHoc "))
				{
					return valueContainingPropertyName.Replace("IsCurrentApprovalCycleAdHoc", tableAndColumnNamePrefix + IsCurrentApprovalCycleAdHoc);
				}

				if (valueContainingPropertyName.Equals("ScheduledConversionWarningSent") || valueContainingPropertyName.StartsWith("ScheduledConversionWarningSent "))
				{
					return valueContainingPropertyName.Replace("ScheduledConversionWarningSent", tableAndColumnNamePrefix + ScheduledConversionWarningSent);
				}

				if (valueContainingPropertyName.Equals("GeneratedDate") || valueContainingPropertyName.StartsWith("GeneratedDate "))
				{
					return valueContainingPropertyName.Replace("GeneratedDate", tableAndColumnNamePrefix + GeneratedDate);
				}

				if (valueContainingPropertyName.Equals("ConversionDate") || valueContainingPropertyName.StartsWith("ConversionDate "))
				{
					return valueContainingPropertyName.Replace("ConversionDate", tableAndColumnNamePrefix + ConversionDate);
				}

				if (valueContainingPropertyName.Equals("IsCourtesyTicket") || valueContainingPropertyName.StartsWith("IsCourtesyTicket "))
				{
					return valueContainingPropertyName.Replace("IsCourtesyTicket", tableAndColumnNamePrefix + IsCourtesyTicket);
				}

				// CustomNumber cannot fall into the Number branch above, because that test needs
				// Number on its own or followed by a space.
				if (valueContainingPropertyName.Equals("CustomNumber") || valueContainingPropertyName.StartsWith("CustomNumber "))
				{
					return valueContainingPropertyName.Replace("CustomNumber", tableAndColumnNamePrefix + CustomNumber);
				}

				if (valueContainingPropertyName.Equals("FromServiceCatalog") || valueContainingPropertyName.StartsWith("FromServiceCatalog "))
				{
					return valueContainingPropertyName.Replace("FromServiceCatalog", tableAndColumnNamePrefix + FromServiceCatalog);
				}

				if (valueContainingPropertyName.Equals("AssociatedCost") || valueContainingPropertyName.StartsWith("AssociatedCost "))
				{
					return valueContainingPropertyName.Replace("AssociatedCost", tableAndColumnNamePrefix + AssociatedCost);
				}

				if (valueContainingPropertyName.Equals("AutoRouteLevel") || valueContainingPropertyName.StartsWith("AutoRouteLevel "))
				{
					return valueContainingPropertyName.Replace("AutoRouteLevel", tableAndColumnNamePrefix + AutoRouteLevel);
				}

				if (valueContainingPropertyName.Equals("Priority") || valueContainingPropertyName.StartsWith("Priority "))
				{
					// Example: ResolvePropertyName("Priority DESC", null) returns CHANGES.PRIORITY
					// DESC.
					return valueContainingPropertyName.Replace("Priority", tableAndColumnNamePrefix + Priority);
				}

				if (valueContainingPropertyName.Equals("ScheduleImplementationExceededStatus") || valueContainingPropertyName.StartsWith("ScheduleImplementationExceededStatus "))
				{
					return valueContainingPropertyName.Replace("ScheduleImplementationExceededStatus", tableAndColumnNamePrefix + ScheduleImplementationExceededStatus);
				}

				if (valueContainingPropertyName.Equals("ReviewExceededStatus") || valueContainingPropertyName.StartsWith("ReviewExceededStatus "))
				{
					return valueContainingPropertyName.Replace("ReviewExceededStatus", tableAndColumnNamePrefix + ReviewExceededStatus);
				}

				if (valueContainingPropertyName.Equals("DueExceededStatus") || valueContainingPropertyName.StartsWith("DueExceededStatus "))
				{
					return valueContainingPropertyName.Replace("DueExceededStatus", tableAndColumnNamePrefix + DueExceededStatus);
				}

				// Source is reached only after the SourceIncident., SourceProblem. and
				// SourcePurchase. tests have failed, and its own test needs an exact match or a
				// following space.
				if (valueContainingPropertyName.Equals("Source") || valueContainingPropertyName.StartsWith("Source "))
				{
					return valueContainingPropertyName.Replace("Source", tableAndColumnNamePrefix + Source);
				}

				// Raised for any name with no stored column here, including the calculated
				// TotalTimeWorked and CurrentWorkflowGroup, and relation names given without a
				// dotted property.
				throw new NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}

			/// <summary>
			/// Appends the JOIN clauses a property path needs. Each relation joins its foreign-key
			/// column on tableAlias to the related table's ID under the alias TABLE__FKCOLUMN, as
			/// INNER or LEFT OUTER depending on innerJoin. Most relations then pass the rest of the
			/// path to the related provider, so deeper joins start from that alias. The list is
			/// changed in place, and plain property names add nothing.
			/// </summary>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, List<string> joins, bool innerJoin, string tableAlias)
			{
				if (String.IsNullOrEmpty(tableAlias))
				{
					// Same empty-alias default as ResolvePropertyName, so at the top level the
					// joins and the column references both start from CHANGES.
					tableAlias = Table;
				}
				// ChangeType, Status, Impact, Urgency and Workflow add only their direct join and
				// do not pass on the rest of the path.
				if (valueContainingPropertyName.StartsWith("ChangeType."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CHANGE_TYPES", ChangeTypeIdentifier);
					// The lambda checks every existing entry, and the join is added only when no
					// entry mentions the alias, so a relation used by both a filter and a sort is
					// joined once.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Example: ChangeType.X with innerJoin false and no alias adds " LEFT
						// OUTER JOIN CHANGE_TYPES AS CHANGE_TYPES__ID_CHANGE_TYPE ON
						// CHANGES.ID_CHANGE_TYPE = CHANGE_TYPES__ID_CHANGE_TYPE.ID".
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_TYPES", joinTableAlias, tableAlias, ChangeTypeIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("Assignee."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", AssigneeIdentifier);
					// This check looks for the alias between " AS " and a space because
					// REPS__ID_ASSIGNEE is a substring of REPS__ID_ASSIGNEE_OLD. A plain Contains
					// would find the PreviousAssignee join and skip this one. Author, whose alias
					// lies inside REPS__ID_AUTHORIZER, and Customer, whose alias lies inside
					// CUSTOMERS__ID_CUSTOMER_AUTHORIZER, use the same framed check.
					if (joins.TrueForAll(value => !value.Contains(" AS " + joinTableAlias + " ")))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AssigneeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Assignee.", string.Empty);
					// The nested call receives the shortened path and this join's alias, so any
					// joins it adds start from REPS__ID_ASSIGNEE rather than from CHANGES.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("PreviousAssignee."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", PreviousAssigneeIdentifier);
					// A plain Contains is enough here, because REPS__ID_ASSIGNEE_OLD does not
					// occur inside any other alias built in this method.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, PreviousAssigneeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("PreviousAssignee.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Author."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", AuthorIdentifier);
					// Framed check, as for Assignee: REPS__ID_AUTHOR occurs inside
					// REPS__ID_AUTHORIZER, and a plain Contains would skip this join once the
					// Authorizer join exists.
					if (joins.TrueForAll(value => !value.Contains(" AS " + joinTableAlias + " ")))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AuthorIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", ModifiedByIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, ModifiedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", ClosedByIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, ClosedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Authorizer."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "REPS", AuthorizerIdentifier);
					// REPS__ID_AUTHORIZER contains no other alias built here, so a plain Contains
					// is enough.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AuthorizerIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Authorizer.", string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CustomerAuthorizer."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", CustomerAuthorizerIdentifier);
					// CUSTOMERS__ID_CUSTOMER_AUTHORIZER is checked with plain Contains; the
					// Customer join's text does not contain it.
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerAuthorizerIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerAuthorizer.", string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Customer."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CUSTOMERS", CustomerIdentifier);
					// Framed check, because CUSTOMERS__ID_CUSTOMER occurs inside the
					// CustomerAuthorizer alias.
					if (joins.TrueForAll(value => !value.Contains(" AS " + joinTableAlias + " ")))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Customer.", string.Empty);
					// The customer's own joins are added by CustomerProviderBase, starting from
					// CUSTOMERS__ID_CUSTOMER.
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Company."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "COMPANIES", CompanyIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COMPANIES", joinTableAlias, tableAlias, CompanyIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Company.", string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Category."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CATEGORIES", CategoryIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CATEGORIES", joinTableAlias, tableAlias, CategoryIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Category.", string.Empty);
					CategoryProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Group."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "GROUPS", GroupIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "GROUPS", joinTableAlias, tableAlias, GroupIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Group.", string.Empty);
					GroupProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Status."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CHANGE_STATUSES", StatusIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						// Status adds its direct join only; ResolvePropertyName still hands the
						// property to ChangeStatusProviderBase under the same alias.
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_STATUSES", joinTableAlias, tableAlias, StatusIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "INCIDENTS", SourceIncidentIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, SourceIncidentIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.", string.Empty);
					// SourceIncident passes on to IncidentProviderBase with the alias
					// INCIDENTS__ID_SOURCE_INCIDENT, so paths into the incident's own relations
					// get their joins too.
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("SourceProblem."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "PROBLEMS", SourceProblemIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEMS", joinTableAlias, tableAlias, SourceProblemIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceProblem.", string.Empty);
					ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("SourcePurchase."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "PURCHASES", SourcePurchaseIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASES", joinTableAlias, tableAlias, SourcePurchaseIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourcePurchase.", string.Empty);
					PurchaseProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Impact."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "IMPACT", ImpactIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "IMPACT", joinTableAlias, tableAlias, ImpactIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("Urgency."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "URGENCY", UrgencyIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "URGENCY", joinTableAlias, tableAlias, UrgencyIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("Template."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CHANGE_TEMPLATES", TemplateIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_TEMPLATES", joinTableAlias, tableAlias, TemplateIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.", string.Empty);
					// Template passes the rest of the path to ChangeTemplateProviderBase under the
					// alias CHANGE_TEMPLATES__ID_TEMPLATE.
					ChangeTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("Workflow."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "CHANGE_WORKFLOWS", WorkflowIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGE_WORKFLOWS", joinTableAlias, tableAlias, WorkflowIdentifier, Identifier));
					}
				}

				if (valueContainingPropertyName.StartsWith("StaticEffectiveSla."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "SLA", StaticEffectiveSlaIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SLA", joinTableAlias, tableAlias, StaticEffectiveSlaIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("StaticEffectiveSla.", string.Empty);
					// StaticEffectiveSla passes on to ServiceLevelAgreementProviderBase under the
					// alias SLA__ID_SLA.
					ServiceLevelAgreementProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "APPROVAL_CYCLES", CurrentApprovalCycleIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, CurrentApprovalCycleIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.", string.Empty);
					// CurrentApprovalCycle passes on to ApprovalCycleProviderBase under the alias
					// APPROVAL_CYCLES__ID_CURRENT_APPROVAL_CYCLE.
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if (valueContainingPropertyName.StartsWith("ServiceContract."))
				{
					string joinTableAlias = string.Format("{0}__{1}", "SERVICE_CONTRACTS", ServiceContractIdentifier);
					if (joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "SERVICE_CONTRACTS", joinTableAlias, tableAlias, ServiceContractIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ServiceContract.", string.Empty);
					// ServiceContract is the last relation tested. A path that matches no prefix
					// leaves the list unchanged, with no exception.
					ServiceContractProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			#endregion
		}
		#endregion
	}
}
