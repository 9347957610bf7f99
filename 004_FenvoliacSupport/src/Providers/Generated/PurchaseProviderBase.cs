/*
 * Maps Purchase entities to the PURCHASES table by building T-SQL text at run time and running it
 * through the inherited DataAccessService. Insert and Update write only the fields whose load-span
 * state is Dirty. Get, Fill, Load, LoadCollection and GetDuplicateEntity select only the columns
 * the load span requests and copy them back through LoadFromReader, which skips dirty fields so
 * unsaved edits survive a reload. DataAccessService keeps one shared parameter list: each
 * operation adds its parameters, executes, and empties the list in a finally block, so parameters
 * from one call are never left behind for the next. Each entry point allows one retry after SQL
 * error 1205 by calling a private overload with its retry flag set to false. The nested
 * DataDefinitionsBase holds the column names, the parameter metadata, and the property-to-column
 * and join resolvers that EntityQuery uses for where, sort and join text.
 */
#pragma warning disable 1591

using System;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Providers.Generated
{
	
	/// <summary>
	/// This class provides access to the <see cref="Purchase"/> business object.
	/// </summary>
	internal abstract class PurchaseProviderBase : ProviderBase
	{
		#region General Methods

		/// <summary>
		/// Returns the <see cref="Purchase"/> object matching the specified identifier.
		/// </summary>
		/// <param name="identifier">The identifier of the <see cref="Purchase"/> to retrieve.</param>
		/// <param name="loadSpan">The elements of the object to load.</param>
		/// <returns>A <see cref="Purchase"/> object.</returns>
		internal virtual Purchase Get(int identifier, Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan)
		{
			// Both checks run before a Purchase is created or any SQL is built, so bad arguments
			// are rejected without touching DataAccessService or its shared parameter list.
			this.ValidateIdentifier(identifier);
			this.ValidateLoadSpan(loadSpan,"loadSpan");

			// The new instance carries only the identifier and the load span. Load(PurchaseBase)
			// queries by that identifier and fills the requested columns into this same object. It
			// throws EntryNotFoundException when no row matches, so Get never returns null for a
			// missing identifier.
			Purchase purchase = new Purchase(identifier, loadSpan);
			return this.Load(purchase);
		}

		/// <summary>
		/// Loads the <see cref="Purchase"/> using the identifier provided.
		/// </summary>
		/// <param name="purchase">A new instance of <see cref="Purchase"/> with the identifier specified.</param>
		internal virtual void Fill(Fenvolia.cSupport.Entities.Generated.PurchaseBase purchase)
		{
			// Fills the caller's own instance in place. Load returns that same object, so dropping
			// the return value loses nothing. A missing row still surfaces to the caller as
			// EntryNotFoundException.
			this.Load(purchase);
		}

		/// <summary>
		/// Inserts a <see cref="Purchase"/> into the database.
		/// </summary>
		/// <param name="purchase">The <see cref="Purchase"/> instance to insert.</param>
		internal virtual void Insert(Fenvolia.cSupport.Entities.Purchase purchase)
		{
			// The internal entry point always allows the single retry. The private overload is
			// re-entered with false, so a second failure in a row is rethrown instead of looping.
			this.Insert(purchase, true);
		}

		/// <summary>
		/// Inserts a <see cref="Purchase"/> into the database.
		/// </summary>
		/// <param name="purchase">The <see cref="Purchase"/> instance to insert.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Insert to be retryed if a SQL exception is thrown.</param>
		private void Insert(Fenvolia.cSupport.Entities.Purchase purchase, bool reTryOnSqlException)
		{
			// Validation runs before the try block, so a validation failure neither triggers the
			// retry nor reaches the finally that clears parameters. The three-argument
			// ValidateEntity form matches GetDuplicateEntity; Update and the Load methods use the
			// two-argument form.
			this.ValidateEntity(purchase, "purchase", false);
			this.ValidateLoadSpan(purchase.LoadSpan,"purchase.LoadSpan");

			// Holds 0 until the output parameter is read after a successful Execute. It is applied
			// to the entity only at the very end, after the finally block has run.
			int identifier = 0;

			try
			{
				// The statement is built as text plus named parameters. Column names come from the
				// DataDefinitionsBase constants, and every field value is sent as a parameter
				// rather than placed in the SQL string.
				System.Text.StringBuilder sql = new System.Text.StringBuilder("INSERT INTO PURCHASES");
				
				// When the load span reports IsDirty, a column list and a matching VALUES list are
				// built side by side. Otherwise the row is created with DEFAULT VALUES, so the
				// database supplies every column.
				if (purchase.LoadSpan.IsDirty)
				{
					sql.Append(" (");
					
					// Kept apart from sql so that column names and placeholders are appended in
					// the same order. Each dirty field adds one entry to each list with a trailing
					// comma, and the last comma is removed once all fields are done.
					System.Text.StringBuilder columnValues = new System.Text.StringBuilder(" VALUES (");
					// Only fields marked Dirty are written, so columns the caller never set keep
					// their database defaults. A null Number is sent as DBNull, so the column gets
					// NULL, not an empty string.
					if (purchase.LoadSpan.Number.State == LoadSpanState.Dirty)
					{
						if (purchase.Number == null)
						{
							this.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, purchase.Number);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.Number);
						columnValues.Append("@Number,");
					}
					if (purchase.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
					{
						// DateTime.MinValue is the marker for an unset date: it is written as
						// NULL. LoadFromReader passes DateTime.MinValue as its read default, so
						// the write side and the read side use the same marker.
						if (purchase.CreatedDate == DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchase.CreatedDate);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CreatedDate);
						columnValues.Append("@CreatedDate,");
					}
					if (purchase.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
					{
						if (purchase.ModifiedDate == DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, purchase.ModifiedDate);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedDate);
						columnValues.Append("@ModifiedDate,");
					}
					if (purchase.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
					{
						// Follows the same MinValue-to-NULL rule as CreatedDate and ModifiedDate.
						// A purchase whose ClosedDate was never set, but is marked dirty, stores
						// NULL in DT_CLOSED.
						if (purchase.ClosedDate == DateTime.MinValue)
						{
							this.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, purchase.ClosedDate);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ClosedDate);
						columnValues.Append("@ClosedDate,");
					}
					// Strings that may be null (ShortDescription, RequestNumber, Comments,
					// CustomNumber) go through the same null-to-DBNull branch as Number. On the
					// read side LoadFromReader passes string.Empty as the default.
					if (purchase.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
					{
						if (purchase.ShortDescription == null)
						{
							this.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, purchase.ShortDescription);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ShortDescription);
						columnValues.Append("@ShortDescription,");
					}
					if (purchase.LoadSpan.RequestNumber.State == LoadSpanState.Dirty)
					{
						if (purchase.RequestNumber == null)
						{
							this.DataAccessService.AddParameter("@RequestNumber", DataDefinitionsBase.RequestNumberColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@RequestNumber", DataDefinitionsBase.RequestNumberColumn, purchase.RequestNumber);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RequestNumber);
						columnValues.Append("@RequestNumber,");
					}
					if (purchase.LoadSpan.Comments.State == LoadSpanState.Dirty)
					{
						if (purchase.Comments == null)
						{
							this.DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchase.Comments);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.Comments);
						columnValues.Append("@Comments,");
					}
					if (purchase.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
					{
						// Guid.Empty stands for "no workflow" and is stored as NULL.
						// LoadFromReader reads this column with Guid.Empty as its default, which
						// keeps the two sides consistent.
						if (purchase.CurrentApprovalWorkflowGuid == Guid.Empty)
						{
							this.DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, purchase.CurrentApprovalWorkflowGuid);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalWorkflowGuid);
						columnValues.Append("@CurrentApprovalWorkflowGuid,");
					}
					// Boolean fields have no null branch: the bool is always sent, so false is
					// stored as false, never as NULL. The same holds for
					// AllItemsReceivedNotificationSent and FromServiceCatalog.
					if (purchase.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, purchase.IsCurrentApprovalCycleAdHoc);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
						columnValues.Append("@IsCurrentApprovalCycleAdHoc,");
					}
					if (purchase.LoadSpan.AllItemsReceivedNotificationSent.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AllItemsReceivedNotificationSent", DataDefinitionsBase.AllItemsReceivedNotificationSentColumn, purchase.AllItemsReceivedNotificationSent);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AllItemsReceivedNotificationSent);
						columnValues.Append("@AllItemsReceivedNotificationSent,");
					}
					if (purchase.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomNumber == null)
						{
							this.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, purchase.CustomNumber);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomNumber);
						columnValues.Append("@CustomNumber,");
					}
					if (purchase.LoadSpan.FromServiceCatalog.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@FromServiceCatalog", DataDefinitionsBase.FromServiceCatalogColumn, purchase.FromServiceCatalog);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.FromServiceCatalog);
						columnValues.Append("@FromServiceCatalog,");
					}
					// The decimal is written as is, including 0. There is no sentinel value for
					// AssociatedCost, unlike the dates and the workflow Guid.
					if (purchase.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
					{
						this.DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, purchase.AssociatedCost);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AssociatedCost);
						columnValues.Append("@AssociatedCost,");
					}
					if (purchase.LoadSpan.ApprovalState.State == LoadSpanState.Dirty)
					{
						// The enum is stored as its int value. LoadFromReader casts it back to
						// ApprovalRequestAction and passes -1 as the read default.
						this.DataAccessService.AddParameter("@ApprovalState", DataDefinitionsBase.ApprovalStateColumn, (int)purchase.ApprovalState);
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ApprovalState);
						columnValues.Append("@ApprovalState,");
					}
					// A reference field stores only the referenced entity's Identifier in its ID_
					// column. A null reference, or one whose IsNew is true, is written as NULL.
					// The referenced entity itself is never inserted here, so its key is stored
					// only once IsNew is false.
					if (purchase.LoadSpan.Author.State == LoadSpanState.Dirty)
					{
						if (purchase.Author == null || purchase.Author.IsNew)
						{
							this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, purchase.Author.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.AuthorIdentifier);
						columnValues.Append("@AuthorIdentifier,");
					}
					if (purchase.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
					{
						if (purchase.ModifiedBy == null || purchase.ModifiedBy.IsNew)
						{
							this.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, purchase.ModifiedBy.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ModifiedByIdentifier);
						columnValues.Append("@ModifiedByIdentifier,");
					}
					if (purchase.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
					{
						if (purchase.ClosedBy == null || purchase.ClosedBy.IsNew)
						{
							this.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, purchase.ClosedBy.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.ClosedByIdentifier);
						columnValues.Append("@ClosedByIdentifier,");
					}
					// Status references a PurchaseStatus but follows the same null-or-IsNew rule
					// as the representative references above. Its key goes into ID_STATUS.
					if (purchase.LoadSpan.Status.State == LoadSpanState.Dirty)
					{
						if (purchase.Status == null || purchase.Status.IsNew)
						{
							this.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, purchase.Status.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.StatusIdentifier);
						columnValues.Append("@StatusIdentifier,");
					}
					if (purchase.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerRequestedBy == null || purchase.CustomerRequestedBy.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, purchase.CustomerRequestedBy.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRequestedByIdentifier);
						columnValues.Append("@CustomerRequestedByIdentifier,");
					}
					if (purchase.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerRecipient == null || purchase.CustomerRecipient.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, purchase.CustomerRecipient.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRecipientIdentifier);
						columnValues.Append("@CustomerRecipientIdentifier,");
					}
					if (purchase.LoadSpan.CustomerBillTo.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerBillTo == null || purchase.CustomerBillTo.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, purchase.CustomerBillTo.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerBillToIdentifier);
						columnValues.Append("@CustomerBillToIdentifier,");
					}
					if (purchase.LoadSpan.RepRequestedBy.State == LoadSpanState.Dirty)
					{
						if (purchase.RepRequestedBy == null || purchase.RepRequestedBy.IsNew)
						{
							this.DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, purchase.RepRequestedBy.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RepRequestedByIdentifier);
						columnValues.Append("@RepRequestedByIdentifier,");
					}
					if (purchase.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
					{
						if (purchase.RepRecipient == null || purchase.RepRecipient.IsNew)
						{
							this.DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, purchase.RepRecipient.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RepRecipientIdentifier);
						columnValues.Append("@RepRecipientIdentifier,");
					}
					if (purchase.LoadSpan.RepBillTo.State == LoadSpanState.Dirty)
					{
						if (purchase.RepBillTo == null || purchase.RepBillTo.IsNew)
						{
							this.DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, purchase.RepBillTo.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.RepBillToIdentifier);
						columnValues.Append("@RepBillToIdentifier,");
					}
					// Every reference block must keep three names in step: the parameter name, the
					// column constant and the placeholder added to columnValues. If one changes
					// without the others, the column list and the VALUES list no longer line up.
					if (purchase.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
					{
						if (purchase.CostCenter == null || purchase.CostCenter.IsNew)
						{
							this.DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, purchase.CostCenter.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CostCenterIdentifier);
						columnValues.Append("@CostCenterIdentifier,");
					}
					if (purchase.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
					{
						if (purchase.JobFunction == null || purchase.JobFunction.IsNew)
						{
							this.DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, purchase.JobFunction.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.JobFunctionIdentifier);
						columnValues.Append("@JobFunctionIdentifier,");
					}
					if (purchase.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
					{
						if (purchase.CurrentApprovalCycle == null || purchase.CurrentApprovalCycle.IsNew)
						{
							this.DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, purchase.CurrentApprovalCycle.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CurrentApprovalCycleIdentifier);
						columnValues.Append("@CurrentApprovalCycleIdentifier,");
					}
					if (purchase.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
					{
						if (purchase.SourceIncident == null || purchase.SourceIncident.IsNew)
						{
							this.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, purchase.SourceIncident.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.SourceIncidentIdentifier);
						columnValues.Append("@SourceIncidentIdentifier,");
					}
					if (purchase.LoadSpan.SourceProblem.State == LoadSpanState.Dirty)
					{
						if (purchase.SourceProblem == null || purchase.SourceProblem.IsNew)
						{
							this.DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, purchase.SourceProblem.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.SourceProblemIdentifier);
						columnValues.Append("@SourceProblemIdentifier,");
					}
					if (purchase.LoadSpan.SourceChange.State == LoadSpanState.Dirty)
					{
						if (purchase.SourceChange == null || purchase.SourceChange.IsNew)
						{
							this.DataAccessService.AddParameter("@SourceChangeIdentifier", DataDefinitionsBase.SourceChangeIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SourceChangeIdentifier", DataDefinitionsBase.SourceChangeIdentifierColumn, purchase.SourceChange.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.SourceChangeIdentifier);
						columnValues.Append("@SourceChangeIdentifier,");
					}
					if (purchase.LoadSpan.SourceAsset.State == LoadSpanState.Dirty)
					{
						if (purchase.SourceAsset == null || purchase.SourceAsset.IsNew)
						{
							this.DataAccessService.AddParameter("@SourceAssetIdentifier", DataDefinitionsBase.SourceAssetIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@SourceAssetIdentifier", DataDefinitionsBase.SourceAssetIdentifierColumn, purchase.SourceAsset.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.SourceAssetIdentifier);
						columnValues.Append("@SourceAssetIdentifier,");
					}
					if (purchase.LoadSpan.Template.State == LoadSpanState.Dirty)
					{
						if (purchase.Template == null || purchase.Template.IsNew)
						{
							this.DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, purchase.Template.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.TemplateIdentifier);
						columnValues.Append("@TemplateIdentifier,");
					}
					// The three company references end the column list. Any new field must be
					// added above the trim step below, to both sql and columnValues, with the same
					// trailing-comma pattern.
					if (purchase.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerRequestedByCompany == null || purchase.CustomerRequestedByCompany.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, purchase.CustomerRequestedByCompany.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRequestedByCompanyIdentifier);
						columnValues.Append("@CustomerRequestedByCompanyIdentifier,");
					}
					if (purchase.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerRecipientCompany == null || purchase.CustomerRecipientCompany.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, purchase.CustomerRecipientCompany.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerRecipientCompanyIdentifier);
						columnValues.Append("@CustomerRecipientCompanyIdentifier,");
					}
					if (purchase.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Dirty)
					{
						if (purchase.CustomerBillToCompany == null || purchase.CustomerBillToCompany.IsNew)
						{
							this.DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, System.DBNull.Value);
						}
						else
						{
							this.DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, purchase.CustomerBillToCompany.Identifier);
						}
						sql.AppendFormat("[{0}],", DataDefinitionsBase.CustomerBillToCompanyIdentifier);
						columnValues.Append("@CustomerBillToCompanyIdentifier,");
					}
					// Removes the trailing comma from both lists. With Number and CreatedDate
					// dirty, sql holds "INSERT INTO PURCHASES ([NUMBER],[DT_CREATED]," and
					// columnValues holds " VALUES (@Number,@CreatedDate,". After trimming and
					// closing, the result is "INSERT INTO PURCHASES ([NUMBER],[DT_CREATED]) VALUES
					// (@Number,@CreatedDate)".
					sql.Remove(sql.Length - 1,1);
					columnValues.Remove(columnValues.Length - 1,1);
					columnValues.Append(")");
					sql.Append(")");
					sql.Append(columnValues.ToString());
				}
				else
				{
					// No dirty fields: the row is inserted with every column at its database
					// default. The identity is still captured by the SET statement appended below.
					sql.Append(" DEFAULT VALUES");
				}

				// An output Int parameter of size 4 that returns the new row's identity to the
				// caller. It is added after all field parameters and before Execute, on both the
				// column-list path and the DEFAULT VALUES path.
				this.DataAccessService.AddParameter("@identifier", System.Data.ParameterDirection.Output, Fenvolia.Data.Access.ParameterType.Int, 4);
				// SCOPE_IDENTITY() returns the last identity created in the current scope, so the
				// value comes from this INSERT and not from inserts made in another scope. The
				// INSERT and the SET are sent together as one batch.
				sql.Append(" SET @identifier = SCOPE_IDENTITY()");

				// The batch runs as CommandType.Text. The output value can be read only after
				// Execute, so GetParameterValue must follow it and must come before
				// ClearParameters in the finally.
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
				DataAccessService.GetParameterValue("@identifier",out identifier);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// Only SQL error 1205, SQL Server's deadlock-victim error, is retried, and only
				// while the flag is still true. Any other SqlException, or a second 1205, is
				// rethrown by the bare throw with its original stack trace.
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error connection error occurred. The insert statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The list is cleared before re-entering because the recursive Insert adds the
					// same parameter names again. Without the clear, those names would appear
					// twice in the shared list.
					this.DataAccessService.ClearParameters();
					this.Insert(purchase, false);
					// The return is needed: without it, control would reach SetIdentifier with
					// identifier still 0 and overwrite the key that the retried Insert has just
					// set.
					return;
				}
				else
				{
					throw;
				}
			}
			finally
			{
				// Runs after success, after a rethrow and after the retry, so the shared parameter
				// list is empty whenever Insert exits.
				DataAccessService.ClearParameters();
			}


			// Reached only after a successful first attempt. The entity takes the identity read
			// from @identifier, which becomes the key later used by Update and Load.
			purchase.SetIdentifier(identifier);

		}

		/// <summary>
		/// Updates a <see cref="Purchase"/> in the database.
		/// </summary>
		/// <param name="purchase">The <see cref="Purchase"/> instance to update.</param>
		internal virtual void Update(Fenvolia.cSupport.Entities.Purchase purchase)
		{
			// Allows one deadlock retry, as Insert does. The private overload receives false on
			// the retry.
			this.Update(purchase, true);
		}

		/// <summary>
		/// Updates a <see cref="Purchase"/> in the database.
		/// </summary>
		/// <param name="purchase">The <see cref="Purchase"/> instance to update.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Update to be retryed if a SQL exception is thrown.</param>
		private void Update(Fenvolia.cSupport.Entities.Purchase purchase, bool reTryOnSqlException)
		{
			// Uses the two-argument ValidateEntity. The entity's Identifier is required, because
			// it is the only thing the WHERE clause below matches on.
			this.ValidateEntity(purchase, "purchase");
			this.ValidateLoadSpan(purchase.LoadSpan,"purchase.LoadSpan");
			
			// Nothing is sent when IsBaseDirty is false. IsBaseDirty here and IsDirty in Insert
			// are separate load-span properties.
			if (!purchase.LoadSpan.IsBaseDirty) return;

			// Each assignment ends with a comma that is trimmed before WHERE. With Number and
			// Comments dirty, the text becomes "UPDATE PURCHASES SET [NUMBER] = @Number,[COMMENTS]
			// = @Comments WHERE ID = @identifier".
			System.Text.StringBuilder sql = new System.Text.StringBuilder("UPDATE PURCHASES SET ");

			try
			{
				if (purchase.LoadSpan.Number.State == LoadSpanState.Dirty)
				{
					// Unlike Insert, Number and the other string fields are passed straight
					// through here, with no null-to-DBNull branch. Dates, the workflow Guid and
					// the references keep their NULL mapping.
					this.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, purchase.Number);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Number, " = @Number,");
				}
				if (purchase.LoadSpan.CreatedDate.State == LoadSpanState.Dirty)
				{
					// The same MinValue-to-NULL rule as Insert applies, so setting a date back to
					// DateTime.MinValue and saving clears the column to NULL.
					if (purchase.CreatedDate == DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CreatedDate", DataDefinitionsBase.CreatedDateColumn, purchase.CreatedDate);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CreatedDate, " = @CreatedDate,");
				}
				if (purchase.LoadSpan.ModifiedDate.State == LoadSpanState.Dirty)
				{
					if (purchase.ModifiedDate == DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ModifiedDate", DataDefinitionsBase.ModifiedDateColumn, purchase.ModifiedDate);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedDate, " = @ModifiedDate,");
				}
				if (purchase.LoadSpan.ClosedDate.State == LoadSpanState.Dirty)
				{
					if (purchase.ClosedDate == DateTime.MinValue)
					{
						this.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ClosedDate", DataDefinitionsBase.ClosedDateColumn, purchase.ClosedDate);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedDate, " = @ClosedDate,");
				}
				if (purchase.LoadSpan.ShortDescription.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@ShortDescription", DataDefinitionsBase.ShortDescriptionColumn, purchase.ShortDescription);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ShortDescription, " = @ShortDescription,");
				}
				if (purchase.LoadSpan.RequestNumber.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@RequestNumber", DataDefinitionsBase.RequestNumberColumn, purchase.RequestNumber);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RequestNumber, " = @RequestNumber,");
				}
				if (purchase.LoadSpan.Comments.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@Comments", DataDefinitionsBase.CommentsColumn, purchase.Comments);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.Comments, " = @Comments,");
				}
				if (purchase.LoadSpan.CurrentApprovalWorkflowGuid.State == LoadSpanState.Dirty)
				{
					// Setting CurrentApprovalWorkflowGuid to Guid.Empty and saving clears
					// APPROVAL_WORKFLOW_GUID to NULL.
					if (purchase.CurrentApprovalWorkflowGuid == Guid.Empty)
					{
						this.DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CurrentApprovalWorkflowGuid", DataDefinitionsBase.CurrentApprovalWorkflowGuidColumn, purchase.CurrentApprovalWorkflowGuid);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentApprovalWorkflowGuid, " = @CurrentApprovalWorkflowGuid,");
				}
				if (purchase.LoadSpan.IsCurrentApprovalCycleAdHoc.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@IsCurrentApprovalCycleAdHoc", DataDefinitionsBase.IsCurrentApprovalCycleAdHocColumn, purchase.IsCurrentApprovalCycleAdHoc);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.IsCurrentApprovalCycleAdHoc, " = @IsCurrentApprovalCycleAdHoc,");
				}
				if (purchase.LoadSpan.AllItemsReceivedNotificationSent.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AllItemsReceivedNotificationSent", DataDefinitionsBase.AllItemsReceivedNotificationSentColumn, purchase.AllItemsReceivedNotificationSent);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AllItemsReceivedNotificationSent, " = @AllItemsReceivedNotificationSent,");
				}
				if (purchase.LoadSpan.CustomNumber.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@CustomNumber", DataDefinitionsBase.CustomNumberColumn, purchase.CustomNumber);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomNumber, " = @CustomNumber,");
				}
				if (purchase.LoadSpan.FromServiceCatalog.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@FromServiceCatalog", DataDefinitionsBase.FromServiceCatalogColumn, purchase.FromServiceCatalog);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.FromServiceCatalog, " = @FromServiceCatalog,");
				}
				if (purchase.LoadSpan.AssociatedCost.State == LoadSpanState.Dirty)
				{
					this.DataAccessService.AddParameter("@AssociatedCost", DataDefinitionsBase.AssociatedCostColumn, purchase.AssociatedCost);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AssociatedCost, " = @AssociatedCost,");
				}
				if (purchase.LoadSpan.ApprovalState.State == LoadSpanState.Dirty)
				{
					// Written as the enum's int value, the same as in Insert.
					this.DataAccessService.AddParameter("@ApprovalState", DataDefinitionsBase.ApprovalStateColumn, (int)purchase.ApprovalState);
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ApprovalState, " = @ApprovalState,");
				}
				if (purchase.LoadSpan.Author.State == LoadSpanState.Dirty)
				{
					// References are read here without the null test that Insert performs, so
					// Update expects a non-null Author whenever its span state is Dirty. An Author
					// whose IsNew is true clears ID_AUTHOR to NULL; any other Author stores its
					// Identifier.
					if (purchase.Author.IsNew)
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@AuthorIdentifier", DataDefinitionsBase.AuthorIdentifierColumn, purchase.Author.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.AuthorIdentifier, " = @AuthorIdentifier,");
				}
				if (purchase.LoadSpan.ModifiedBy.State == LoadSpanState.Dirty)
				{
					if (purchase.ModifiedBy.IsNew)
					{
						this.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ModifiedByIdentifier", DataDefinitionsBase.ModifiedByIdentifierColumn, purchase.ModifiedBy.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ModifiedByIdentifier, " = @ModifiedByIdentifier,");
				}
				if (purchase.LoadSpan.ClosedBy.State == LoadSpanState.Dirty)
				{
					if (purchase.ClosedBy.IsNew)
					{
						this.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@ClosedByIdentifier", DataDefinitionsBase.ClosedByIdentifierColumn, purchase.ClosedBy.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.ClosedByIdentifier, " = @ClosedByIdentifier,");
				}
				if (purchase.LoadSpan.Status.State == LoadSpanState.Dirty)
				{
					if (purchase.Status.IsNew)
					{
						this.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@StatusIdentifier", DataDefinitionsBase.StatusIdentifierColumn, purchase.Status.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.StatusIdentifier, " = @StatusIdentifier,");
				}
				if (purchase.LoadSpan.CustomerRequestedBy.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerRequestedBy.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerRequestedByIdentifier", DataDefinitionsBase.CustomerRequestedByIdentifierColumn, purchase.CustomerRequestedBy.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRequestedByIdentifier, " = @CustomerRequestedByIdentifier,");
				}
				if (purchase.LoadSpan.CustomerRecipient.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerRecipient.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerRecipientIdentifier", DataDefinitionsBase.CustomerRecipientIdentifierColumn, purchase.CustomerRecipient.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRecipientIdentifier, " = @CustomerRecipientIdentifier,");
				}
				if (purchase.LoadSpan.CustomerBillTo.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerBillTo.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerBillToIdentifier", DataDefinitionsBase.CustomerBillToIdentifierColumn, purchase.CustomerBillTo.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerBillToIdentifier, " = @CustomerBillToIdentifier,");
				}
				if (purchase.LoadSpan.RepRequestedBy.State == LoadSpanState.Dirty)
				{
					if (purchase.RepRequestedBy.IsNew)
					{
						this.DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@RepRequestedByIdentifier", DataDefinitionsBase.RepRequestedByIdentifierColumn, purchase.RepRequestedBy.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepRequestedByIdentifier, " = @RepRequestedByIdentifier,");
				}
				if (purchase.LoadSpan.RepRecipient.State == LoadSpanState.Dirty)
				{
					if (purchase.RepRecipient.IsNew)
					{
						this.DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@RepRecipientIdentifier", DataDefinitionsBase.RepRecipientIdentifierColumn, purchase.RepRecipient.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepRecipientIdentifier, " = @RepRecipientIdentifier,");
				}
				if (purchase.LoadSpan.RepBillTo.State == LoadSpanState.Dirty)
				{
					if (purchase.RepBillTo.IsNew)
					{
						this.DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@RepBillToIdentifier", DataDefinitionsBase.RepBillToIdentifierColumn, purchase.RepBillTo.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.RepBillToIdentifier, " = @RepBillToIdentifier,");
				}
				// The order of SET assignments does not matter to the database, but the parameter
				// name in AddParameter must match the placeholder text in the assignment exactly.
				if (purchase.LoadSpan.CostCenter.State == LoadSpanState.Dirty)
				{
					if (purchase.CostCenter.IsNew)
					{
						this.DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CostCenterIdentifier", DataDefinitionsBase.CostCenterIdentifierColumn, purchase.CostCenter.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CostCenterIdentifier, " = @CostCenterIdentifier,");
				}
				if (purchase.LoadSpan.JobFunction.State == LoadSpanState.Dirty)
				{
					if (purchase.JobFunction.IsNew)
					{
						this.DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@JobFunctionIdentifier", DataDefinitionsBase.JobFunctionIdentifierColumn, purchase.JobFunction.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.JobFunctionIdentifier, " = @JobFunctionIdentifier,");
				}
				if (purchase.LoadSpan.CurrentApprovalCycle.State == LoadSpanState.Dirty)
				{
					if (purchase.CurrentApprovalCycle.IsNew)
					{
						this.DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CurrentApprovalCycleIdentifier", DataDefinitionsBase.CurrentApprovalCycleIdentifierColumn, purchase.CurrentApprovalCycle.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CurrentApprovalCycleIdentifier, " = @CurrentApprovalCycleIdentifier,");
				}
				if (purchase.LoadSpan.SourceIncident.State == LoadSpanState.Dirty)
				{
					if (purchase.SourceIncident.IsNew)
					{
						this.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@SourceIncidentIdentifier", DataDefinitionsBase.SourceIncidentIdentifierColumn, purchase.SourceIncident.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceIncidentIdentifier, " = @SourceIncidentIdentifier,");
				}
				if (purchase.LoadSpan.SourceProblem.State == LoadSpanState.Dirty)
				{
					if (purchase.SourceProblem.IsNew)
					{
						this.DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@SourceProblemIdentifier", DataDefinitionsBase.SourceProblemIdentifierColumn, purchase.SourceProblem.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceProblemIdentifier, " = @SourceProblemIdentifier,");
				}
				if (purchase.LoadSpan.SourceChange.State == LoadSpanState.Dirty)
				{
					if (purchase.SourceChange.IsNew)
					{
						this.DataAccessService.AddParameter("@SourceChangeIdentifier", DataDefinitionsBase.SourceChangeIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@SourceChangeIdentifier", DataDefinitionsBase.SourceChangeIdentifierColumn, purchase.SourceChange.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceChangeIdentifier, " = @SourceChangeIdentifier,");
				}
				if (purchase.LoadSpan.SourceAsset.State == LoadSpanState.Dirty)
				{
					if (purchase.SourceAsset.IsNew)
					{
						this.DataAccessService.AddParameter("@SourceAssetIdentifier", DataDefinitionsBase.SourceAssetIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@SourceAssetIdentifier", DataDefinitionsBase.SourceAssetIdentifierColumn, purchase.SourceAsset.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.SourceAssetIdentifier, " = @SourceAssetIdentifier,");
				}
				if (purchase.LoadSpan.Template.State == LoadSpanState.Dirty)
				{
					if (purchase.Template.IsNew)
					{
						this.DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@TemplateIdentifier", DataDefinitionsBase.TemplateIdentifierColumn, purchase.Template.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.TemplateIdentifier, " = @TemplateIdentifier,");
				}
				if (purchase.LoadSpan.CustomerRequestedByCompany.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerRequestedByCompany.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerRequestedByCompanyIdentifier", DataDefinitionsBase.CustomerRequestedByCompanyIdentifierColumn, purchase.CustomerRequestedByCompany.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRequestedByCompanyIdentifier, " = @CustomerRequestedByCompanyIdentifier,");
				}
				if (purchase.LoadSpan.CustomerRecipientCompany.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerRecipientCompany.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerRecipientCompanyIdentifier", DataDefinitionsBase.CustomerRecipientCompanyIdentifierColumn, purchase.CustomerRecipientCompany.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerRecipientCompanyIdentifier, " = @CustomerRecipientCompanyIdentifier,");
				}
				if (purchase.LoadSpan.CustomerBillToCompany.State == LoadSpanState.Dirty)
				{
					if (purchase.CustomerBillToCompany.IsNew)
					{
						this.DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, System.DBNull.Value);
					}
					else
					{
						this.DataAccessService.AddParameter("@CustomerBillToCompanyIdentifier", DataDefinitionsBase.CustomerBillToCompanyIdentifierColumn, purchase.CustomerBillToCompany.Identifier);
					}
					sql.AppendFormat("[{0}]{1}", DataDefinitionsBase.CustomerBillToCompanyIdentifier, " = @CustomerBillToCompanyIdentifier,");
				}
				// Drops the comma after the last assignment, before the WHERE clause is appended.
				sql.Remove(sql.Length - 1, 1);
				// The row is matched only by ID, and @identifier is added after all SET
				// parameters. Execute's result is not examined here, so an Identifier with no
				// matching row passes without any check in this method.
				sql.Append(" WHERE ID = @identifier");
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchase.Identifier);
				DataAccessService.Execute(System.Data.CommandType.Text, sql.ToString());
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				// Same single-retry rule as Insert: only error 1205, and only on the first
				// attempt.
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The update statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					this.DataAccessService.ClearParameters();
					// Unlike Insert there is no return after the retry. Nothing follows the try
					// statement, and the finally then clears the list once more.
					this.Update(purchase, false);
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

		/// <summary>
		/// Loads the specified <see cref="Purchase"/> from the database.
		/// </summary>
		/// <remarks>All columns are selected and all rows are returned.</remarks>
		/// <param name="purchase">The <see cref="Purchase"/> instance to update.</param>
		protected Purchase Load(Fenvolia.cSupport.Entities.Generated.PurchaseBase purchase)
		{
			// Restricts the query to one row by identifier. The condition is qualified with the
			// table name ("PURCHASES.ID = @identifier"), so it cannot clash with an ID column of a
			// joined table.
			this.ValidateEntity(purchase,"purchase");

			EntityQuery entityQuery = new EntityQuery();
			entityQuery.CustomWhereCondition = string.Format("{0}.{1} = @identifier", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier);

			try
			{
				// The parameter is added before the query runs and cleared in finally only after
				// the reader has been consumed. The deadlock retry inside the three-argument Load
				// clears nothing, so the retried query still finds @identifier.
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchase.Identifier);
				return this.Load(purchase,entityQuery);
			}
			finally
			{
				DataAccessService.ClearParameters();
			}
		}

		/// <summary>
		/// Loads a <see cref="Purchase"/> object from the database using the <see cref="EntityQuery"/> instance provided.
		/// </summary>
		/// <remarks>All columns are selected and all rows are returned.</remarks>
		/// <param name="purchase">The <see cref="Purchase"/> instance to update.</param>
		protected Purchase Load(Fenvolia.cSupport.Entities.Generated.PurchaseBase purchase, EntityQuery entityQuery)
		{
			// Allows one retry; the private overload receives false on its retry.
			return this.Load(purchase, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="Purchase"/> object from the database using the <see cref="EntityQuery"/> instance provided.
		/// </summary>
		/// <remarks>All columns are selected and all rows are returned.</remarks>
		/// <param name="purchase">The <see cref="Purchase"/> instance to update.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Load to be retryed if a SQL exception is thrown.</param>
		private Purchase Load(Fenvolia.cSupport.Entities.Generated.PurchaseBase purchase, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Checked again because derived providers can call this protected path directly with
			// their own EntityQuery.
			this.ValidateEntity(purchase,"purchase");

			System.Data.IDataReader reader = null;

			try
			{
				// GetReader is given the entity's own load span, so the columns it selects are
				// exactly the ones LoadFromReader will read for this instance.
				reader = this.GetReader(purchase.LoadSpan, entityQuery);

				// Only the first row is consumed; any further rows are ignored. The cast to
				// Purchase requires that the PurchaseBase passed in is actually a Purchase.
				if (reader != null && reader.Read())
				{
					return this.LoadFromReader((Purchase)purchase, reader);
				}
				else
				{
					// On this path a missing row is an error. The exception records the identifier
					// under "Identifier" in AdditionalInformation. Because it is not a
					// SqlException, it skips the retry and reaches the caller after the finally
					// closes the reader.
					Fenvolia.Exceptions.EntryNotFoundException entryNotFoundException = new Fenvolia.Exceptions.EntryNotFoundException("No entry was found for the supplied Identifier.");
					entryNotFoundException.AdditionalInformation.Add("Identifier", purchase.Identifier.ToString());
					throw entryNotFoundException;
				}
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// The reader from the failed attempt is closed before the retry, so the retry
					// opens its own. The finally then calls Close on that first reader a second
					// time.
					if(reader != null)
					{
						reader.Close();
					}
					return this.Load(purchase,entityQuery,false);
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
		/// Loads a <see cref="Purchase"/> object from the database using the <see cref="EntityQuery"/> instance provided.
		/// </summary>
		/// <remarks>This overload is provided to support paging capabilities.</remarks>
		/// <param name="loadSpan">Describes what columns to query for.</param>
		protected Fenvolia.cSupport.Entities.Purchase Load(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan,EntityQuery entityQuery)
		{
			// Allows one retry for the load-span-only overload.
			return this.Load(loadSpan, entityQuery, true);
		}

		/// <summary>
		/// Loads a <see cref="Purchase"/> object from the database using the <see cref="EntityQuery"/> instance provided.
		/// </summary>
		/// <remarks>This overload is provided to support paging capabilities.</remarks>
		/// <param name="loadSpan">Describes what columns to query for.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Load to be retryed if a SQL exception is thrown.</param>
		private Fenvolia.cSupport.Entities.Purchase Load(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery, bool reTryOnSqlException)
		{
			// Used for paging and custom queries, where no entity exists yet. The identifier is
			// taken from the ID column, which GetColumnsToSelect always puts first.
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;

			try
			{
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// The new Purchase is built from the row's ID (with 0 as the read default) and
					// the caller's load span. That span then decides which columns LoadFromReader
					// copies into it.
					return LoadFromReader(new Purchase(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan), reader);
				}
				else
				{
					// Unlike the entity overload, an empty result returns null instead of
					// throwing, so callers of this path must check for null.
					return null;
				}
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if(reader != null)
					{
						reader.Close();
					}
					// The retry reuses the same loadSpan and entityQuery, so the regenerated SQL
					// is identical to the failed attempt.
					return this.Load(loadSpan,entityQuery,false);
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
		/// Loads a <see cref="PurchaseCollection"/> instance that matches the load span and
		/// entity query specified.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		protected virtual PurchaseCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// A null entityQuery still works. It uses a timeout of 30, and GetSelectStatement then
			// builds a SELECT of the requested columns with no joins, where clause, sort or
			// paging.
			if(entityQuery != null)
			{
				return LoadCollection(loadSpan, entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				// The same value of 30 that GetReader's two-argument overload uses for
				// single-entity loads.
				return LoadCollection(loadSpan, entityQuery, 30);
			}
		}

		/// <summary>
		/// Loads a <see cref="PurchaseCollection"/> instance that matches the load span and
		/// entity query specified.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The time to wait for the command to execute.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		protected virtual PurchaseCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			// Allows one retry; the timeout is passed through unchanged to the retry.
			return this.LoadCollection(loadSpan, entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Loads a <see cref="PurchaseCollection"/> instance that matches the load span and
		/// entity query specified.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <param name="entityQuery">The entity query.</param>
		/// <param name="commandTimeout">The time to wait for the command to execute.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Load to be retryed if a SQL exception is thrown.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		private PurchaseCollection LoadCollection(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			// Created before the query so that an empty result returns an empty collection, never
			// null.
			PurchaseCollection purchases = new PurchaseCollection();

			try
			{
				reader = GetReader(loadSpan, entityQuery, commandTimeout);

				Purchase purchase = null;

				if (reader != null && reader.Read())
				{
					// IsLoading is set true only while rows are being added and is reset after the
					// last one. Rows are added in reader order, which follows the ORDER BY or the
					// RowNum ordering produced by GetSelectStatement.
					purchases.IsLoading = true;
					do
					{
						// Each row gets a new Purchase that shares the same loadSpan instance, so
						// every item is filled from the same set of columns.
						purchase = new Purchase(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
						purchases.Add(LoadFromReader(purchase,reader));
					} while (reader.Read());
					purchases.IsLoading = false;
				}

				return purchases;
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					if(reader != null)
					{
						reader.Close();
					}
					// The retry builds its own collection; any items added during the failed
					// attempt are discarded with the local list.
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
		/// Gets count of rows in the datasource.
		/// </summary>
		/// <param name="entityQuery">An entity query.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		internal int GetCollectionCount(EntityQuery entityQuery)
		{
			// A null entityQuery falls back to a timeout of 30, the same as in LoadCollection.
			if(entityQuery != null)
			{
				return GetCollectionCount(entityQuery, entityQuery.SqlTimeout);
			}
			else
			{
				return GetCollectionCount(entityQuery, 30);
			}
		}

		/// <summary>
		/// Gets count of rows in the datasource.
		/// </summary>
		/// <param name="entityQuery">An entity query.</param>
		/// <param name="commandTimeout">The time to wait for the command to execute.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		internal int GetCollectionCount(EntityQuery entityQuery, int commandTimeout)
		{
			return this.GetCollectionCount(entityQuery, commandTimeout, true);
		}

		/// <summary>
		/// Gets count of rows in the datasource.
		/// </summary>
		/// <param name="entityQuery">An entity query.</param>
		/// <param name="commandTimeout">The time to wait for the command to execute.</param>
		/// <param name="reTryOnSqlException">Flag which causes the Load to be retryed if a SQL exception is thrown.</param>
		/// <remarks>For use with the <see cref="EntityDataSource"/> instance.</remarks>
		private int GetCollectionCount(EntityQuery entityQuery, int commandTimeout, bool reTryOnSqlException)
		{
			System.Text.StringBuilder sql = new System.Text.StringBuilder();

			// Counts PURCHASES.ID over the same joins and where clause a select would use, but
			// ignores load span, sort and paging. The result is the total number of matching rows,
			// for example the 57 a pager needs in order to show rows 21 to 30 of 57.
			sql.AppendFormat("SELECT COUNT({0}.{1}) FROM {0}",DataDefinitionsBase.Table,DataDefinitionsBase.Identifier);
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}

			try
			{
				// ExecuteScalar's object result is cast straight to int. T-SQL COUNT returns int,
				// which matches this cast.
				return (int)DataAccessService.ExecuteScalar(System.Data.CommandType.Text, sql.ToString(), commandTimeout);
			}
			catch(System.Data.SqlClient.SqlException sqlException)
			{
				if(reTryOnSqlException && (sqlException.Number == 1205))
				{
					Fenvolia.LoggingManagement.LoggingManager.Publish(string.Format("A SQL deadlock or connection error occurred. The select statment will be executed one more time.{0}{1}", Environment.NewLine, Fenvolia.Exceptions.ExceptionManager.BuildMessage(sqlException)), Fenvolia.LoggingManagement.LogEntryLevel.Warning);
					// Nothing is cleared before this retry, because this method adds no parameters
					// of its own. Any parameters already in the shared list stay in place for the
					// second attempt.
					return this.GetCollectionCount(entityQuery, commandTimeout, false);
				}
				else
				{
					throw;
				}
			}
		}

		/// <summary>
		/// Executes a select command using the <see cref="EntityQuery"/> provided.
		/// </summary>
		/// <param name="loadSpan">Describes what columns to query for.</param>
		/// <param name="entityQuery">An entity query to use to constrain what rows are returned.</param>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery)
		{
			// Fixed timeout of 30. The single-entity Load paths and GetDuplicateEntity use this
			// overload, so entityQuery.SqlTimeout is not applied to them.
			return GetReader(loadSpan, entityQuery, 30);
		}

		/// <summary>
		/// Executes a select command using the <see cref="EntityQuery"/> provided.
		/// </summary>
		/// <param name="loadSpan">Describes what columns to query for.</param>
		/// <param name="entityQuery">An entity query to use to constrain what rows are returned.</param>
		/// <param name="commandTimeout">The amount of time to wait for the command to execute.</param>
		protected System.Data.IDataReader GetReader(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery, int commandTimeout)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			// The SQL text is generated anew on each call from the load span and query, then run
			// as CommandType.Text. The open reader is returned, and the caller is responsible for
			// closing it, as the Load methods do in their finally blocks.
			string sql = this.GetSelectStatement(loadSpan, entityQuery);

			DataAccessService.Execute(System.Data.CommandType.Text, sql, out reader, commandTimeout);

			return reader;
		}

		/// <summary>
		/// Loads an <see cref="Purchase"/> object from an <see cref="System.Data.IDataReader"/>.
		/// </summary>
		/// <param name="purchase">An <see cref="Purchase"/> instance to fill with the data from the reader.</param>
		/// <param name="reader">A DataReader to read the column values from.</param>
		protected Purchase LoadFromReader(Purchase purchase, System.Data.IDataReader reader)
		{
			this.ValidateEntity(purchase,"purchase");
			
			// When LoadProperties is false, the instance is returned without reading anything from
			// the current row.
			if (purchase.LoadSpan.LoadProperties)
			{
				// All assignments sit between SetLoadingStatus(true) and SetLoadingStatus(false).
				// Any new field read must be placed inside that pair.
				purchase.SetLoadingStatus(true);

				// A field is read only if the span requests it and it is not Dirty. This condition
				// must match GetColumnsToSelect exactly: a dirty column is left out of the SELECT,
				// so reading it would ask the reader for a missing column. Skipping it also keeps
				// the caller's unsaved value.
				if (purchase.LoadSpan.Number.Load && purchase.LoadSpan.Number.State != LoadSpanState.Dirty)
				{
					// string.Empty is passed as the default for the string columns.
					purchase.Number = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Number, string.Empty);
				}
				if (purchase.LoadSpan.CreatedDate.Load && purchase.LoadSpan.CreatedDate.State != LoadSpanState.Dirty)
				{
					purchase.CreatedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CreatedDate, DateTime.MinValue);
				}
				if (purchase.LoadSpan.ModifiedDate.Load && purchase.LoadSpan.ModifiedDate.State != LoadSpanState.Dirty)
				{
					purchase.ModifiedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedDate, DateTime.MinValue);
				}
				if (purchase.LoadSpan.ClosedDate.Load && purchase.LoadSpan.ClosedDate.State != LoadSpanState.Dirty)
				{
					purchase.ClosedDate = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedDate, DateTime.MinValue);
				}
				if (purchase.LoadSpan.ShortDescription.Load && purchase.LoadSpan.ShortDescription.State != LoadSpanState.Dirty)
				{
					purchase.ShortDescription = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ShortDescription, string.Empty);
				}
				if (purchase.LoadSpan.RequestNumber.Load && purchase.LoadSpan.RequestNumber.State != LoadSpanState.Dirty)
				{
					purchase.RequestNumber = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RequestNumber, string.Empty);
				}
				if (purchase.LoadSpan.Comments.Load && purchase.LoadSpan.Comments.State != LoadSpanState.Dirty)
				{
					purchase.Comments = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Comments, string.Empty);
				}
				if (purchase.LoadSpan.CurrentApprovalWorkflowGuid.Load && purchase.LoadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
				{
					purchase.CurrentApprovalWorkflowGuid = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalWorkflowGuid, Guid.Empty);
				}
				if (purchase.LoadSpan.IsCurrentApprovalCycleAdHoc.Load && purchase.LoadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
				{
					purchase.IsCurrentApprovalCycleAdHoc = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc, false);
				}
				if (purchase.LoadSpan.AllItemsReceivedNotificationSent.Load && purchase.LoadSpan.AllItemsReceivedNotificationSent.State != LoadSpanState.Dirty)
				{
					purchase.AllItemsReceivedNotificationSent = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AllItemsReceivedNotificationSent, false);
				}
				if (purchase.LoadSpan.CustomNumber.Load && purchase.LoadSpan.CustomNumber.State != LoadSpanState.Dirty)
				{
					purchase.CustomNumber = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomNumber, string.Empty);
				}
				if (purchase.LoadSpan.FromServiceCatalog.Load && purchase.LoadSpan.FromServiceCatalog.State != LoadSpanState.Dirty)
				{
					purchase.FromServiceCatalog = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.FromServiceCatalog, false);
				}
				if (purchase.LoadSpan.AssociatedCost.Load && purchase.LoadSpan.AssociatedCost.State != LoadSpanState.Dirty)
				{
					purchase.AssociatedCost = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AssociatedCost, 0m);
				}
				// TotalAmount, TotalTimeWorked and CurrentWorkflowGroup are read whenever
				// requested, with no Dirty check. They come from aliased subqueries in
				// GetColumnsToSelect and are never written by Insert or Update.
				if (purchase.LoadSpan.TotalAmount.Load)
				{
					purchase.TotalAmount = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TotalAmount, 0m);
				}
				if (purchase.LoadSpan.TotalTimeWorked.Load)
				{
					purchase.TotalTimeWorked = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TotalTimeWorked, 0);
				}
				if (purchase.LoadSpan.CurrentWorkflowGroup.Load)
				{
					purchase.CurrentWorkflowGroup = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentWorkflowGroup, Guid.Empty);
				}
				if (purchase.LoadSpan.ApprovalState.Load && purchase.LoadSpan.ApprovalState.State != LoadSpanState.Dirty)
				{
					// The stored int is cast back to ApprovalRequestAction, with -1 passed as the
					// read default.
					purchase.ApprovalState = (ApprovalRequestAction)Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ApprovalState, -1);
				}

				// Shared by every reference block below; each block overwrites it before using it.
				int foreignObjectId = 0;

				if (purchase.LoadSpan.Author.Load && purchase.LoadSpan.Author.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.AuthorIdentifier, 0);
					// Only the key is read for a reference. Example: with the current Author at 7,
					// a row value of 7 keeps the existing object, 9 assigns new
					// SupportRepresentative(9), and 0 or less, including the 0 default, assigns an
					// empty new SupportRepresentative().
					if (foreignObjectId > 0)
					{
						// Reads purchase.Author.Identifier, so Author must be non-null whenever
						// this branch runs. Keeping the existing object when the IDs match
						// preserves any data already loaded into it.
						if (foreignObjectId != purchase.Author.Identifier)
						{
							purchase.Author = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.Author = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.ModifiedBy.Load && purchase.LoadSpan.ModifiedBy.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ModifiedByIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.ModifiedBy.Identifier)
						{
							purchase.ModifiedBy = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.ModifiedBy = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.ClosedBy.Load && purchase.LoadSpan.ClosedBy.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.ClosedByIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.ClosedBy.Identifier)
						{
							purchase.ClosedBy = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.ClosedBy = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.Status.Load && purchase.LoadSpan.Status.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.StatusIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.Status.Identifier)
						{
							// The same key rule applied to PurchaseStatus: a changed ID gets a new
							// instance holding only that ID, and a missing ID gets an empty one.
							purchase.Status = new PurchaseStatus(foreignObjectId);
						}
					}
					else
					{
						purchase.Status = new PurchaseStatus();
					}
				}
				if (purchase.LoadSpan.CustomerRequestedBy.Load && purchase.LoadSpan.CustomerRequestedBy.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRequestedByIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerRequestedBy.Identifier)
						{
							purchase.CustomerRequestedBy = new Customer(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerRequestedBy = new Customer();
					}
				}
				if (purchase.LoadSpan.CustomerRecipient.Load && purchase.LoadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRecipientIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerRecipient.Identifier)
						{
							purchase.CustomerRecipient = new Customer(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerRecipient = new Customer();
					}
				}
				if (purchase.LoadSpan.CustomerBillTo.Load && purchase.LoadSpan.CustomerBillTo.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerBillToIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerBillTo.Identifier)
						{
							purchase.CustomerBillTo = new Customer(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerBillTo = new Customer();
					}
				}
				if (purchase.LoadSpan.RepRequestedBy.Load && purchase.LoadSpan.RepRequestedBy.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepRequestedByIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.RepRequestedBy.Identifier)
						{
							purchase.RepRequestedBy = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.RepRequestedBy = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.RepRecipient.Load && purchase.LoadSpan.RepRecipient.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepRecipientIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.RepRecipient.Identifier)
						{
							purchase.RepRecipient = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.RepRecipient = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.RepBillTo.Load && purchase.LoadSpan.RepBillTo.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.RepBillToIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.RepBillTo.Identifier)
						{
							purchase.RepBillTo = new SupportRepresentative(foreignObjectId);
						}
					}
					else
					{
						purchase.RepBillTo = new SupportRepresentative();
					}
				}
				if (purchase.LoadSpan.CostCenter.Load && purchase.LoadSpan.CostCenter.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CostCenterIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CostCenter.Identifier)
						{
							purchase.CostCenter = new CostCenter(foreignObjectId);
						}
					}
					else
					{
						purchase.CostCenter = new CostCenter();
					}
				}
				if (purchase.LoadSpan.JobFunction.Load && purchase.LoadSpan.JobFunction.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.JobFunctionIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.JobFunction.Identifier)
						{
							purchase.JobFunction = new JobFunction(foreignObjectId);
						}
					}
					else
					{
						purchase.JobFunction = new JobFunction();
					}
				}
				if (purchase.LoadSpan.CurrentApprovalCycle.Load && purchase.LoadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CurrentApprovalCycleIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CurrentApprovalCycle.Identifier)
						{
							// CurrentApprovalCycle follows the same pattern with ApprovalCycle, so
							// a reload that moves the purchase to another cycle replaces the
							// object instead of changing the old one.
							purchase.CurrentApprovalCycle = new ApprovalCycle(foreignObjectId);
						}
					}
					else
					{
						purchase.CurrentApprovalCycle = new ApprovalCycle();
					}
				}
				if (purchase.LoadSpan.SourceIncident.Load && purchase.LoadSpan.SourceIncident.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceIncidentIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.SourceIncident.Identifier)
						{
							purchase.SourceIncident = new Incident(foreignObjectId);
						}
					}
					else
					{
						purchase.SourceIncident = new Incident();
					}
				}
				if (purchase.LoadSpan.SourceProblem.Load && purchase.LoadSpan.SourceProblem.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceProblemIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.SourceProblem.Identifier)
						{
							purchase.SourceProblem = new Problem(foreignObjectId);
						}
					}
					else
					{
						purchase.SourceProblem = new Problem();
					}
				}
				if (purchase.LoadSpan.SourceChange.Load && purchase.LoadSpan.SourceChange.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceChangeIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.SourceChange.Identifier)
						{
							purchase.SourceChange = new Change(foreignObjectId);
						}
					}
					else
					{
						purchase.SourceChange = new Change();
					}
				}
				if (purchase.LoadSpan.SourceAsset.Load && purchase.LoadSpan.SourceAsset.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.SourceAssetIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.SourceAsset.Identifier)
						{
							purchase.SourceAsset = new Asset(foreignObjectId);
						}
					}
					else
					{
						purchase.SourceAsset = new Asset();
					}
				}
				if (purchase.LoadSpan.Template.Load && purchase.LoadSpan.Template.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.TemplateIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.Template.Identifier)
						{
							purchase.Template = new PurchaseTemplate(foreignObjectId);
						}
					}
					else
					{
						purchase.Template = new PurchaseTemplate();
					}
				}
				if (purchase.LoadSpan.CustomerRequestedByCompany.Load && purchase.LoadSpan.CustomerRequestedByCompany.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRequestedByCompanyIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerRequestedByCompany.Identifier)
						{
							purchase.CustomerRequestedByCompany = new Company(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerRequestedByCompany = new Company();
					}
				}
				if (purchase.LoadSpan.CustomerRecipientCompany.Load && purchase.LoadSpan.CustomerRecipientCompany.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerRecipientCompanyIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerRecipientCompany.Identifier)
						{
							purchase.CustomerRecipientCompany = new Company(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerRecipientCompany = new Company();
					}
				}
				if (purchase.LoadSpan.CustomerBillToCompany.Load && purchase.LoadSpan.CustomerBillToCompany.State != LoadSpanState.Dirty)
				{
					foreignObjectId = Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.CustomerBillToCompanyIdentifier, 0);
					if (foreignObjectId > 0)
					{
						if (foreignObjectId != purchase.CustomerBillToCompany.Identifier)
						{
							purchase.CustomerBillToCompany = new Company(foreignObjectId);
						}
					}
					else
					{
						purchase.CustomerBillToCompany = new Company();
					}
				}
				// Closes the bracket opened by SetLoadingStatus(true) once every requested field
				// has been copied.
				purchase.SetLoadingStatus(false);
			}
			// Returns the same instance it received, which lets callers write "return
			// LoadFromReader(new Purchase(...), reader)" in one step.
			return purchase;
		}

		/// <summary>
		/// Returns a sql statment using the <see cref="EntityQuery"/> and <see cref="LoadSpan"/> objects provided.
		/// </summary>
		/// <param name="loadSpan">Describes what columns to query for.</param>
		/// <param name="entityQuery">An entity query to use to constrain what rows are returned.</param>
		protected string GetSelectStatement(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan, EntityQuery entityQuery)
		{
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Text.StringBuilder sql = new System.Text.StringBuilder("SELECT ");
			// The column list is built once and reused. It goes into the inner SELECT and, when
			// paging, into the outer wrapper as well.
			string columnsToSelect = this.GetColumnsToSelect(loadSpan);

			sql.Append(columnsToSelect);
			if (entityQuery != null)
			{
				// Paging adds a ROW_NUMBER column ordered by the resolved sort expression, or by
				// PURCHASES.ID when none is given, so every page is cut from a defined order.
				if (entityQuery.EnablePaging)
				{
					sql.Append(", ROW_NUMBER() OVER(ORDER BY ");
					if (string.IsNullOrEmpty(entityQuery.SortExpression))
					{
						sql.Append(string.Format("{0}.{1}", DataDefinitionsBase.Table, DataDefinitionsBase.Identifier));
					}
					else
					{
						// The sort text passes through ResolvePropertyName; for example
						// "CreatedDate DESC" becomes "PURCHASES.DT_CREATED DESC".
						sql.Append(entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
					}
					sql.Append(") as RowNum");
				}
			}

			// FROM is followed by the joins and then the where clause. Both come from EntityQuery
			// through the two resolver callbacks in DataDefinitionsBase.
			sql.AppendFormat(" FROM {0} ",DataDefinitionsBase.Table);
			if (entityQuery != null)
			{
				sql.Append(entityQuery.GetJoinStatement(DataDefinitionsBase.AddJoinsForPropertyName));
				sql.Append(entityQuery.GetResolvedWhereClause(DataDefinitionsBase.ResolvePropertyName));
			}
			if (entityQuery != null)
			{
				// A plain ORDER BY is added only when not paging. When paging, the sort sits
				// inside ROW_NUMBER, and the outer ORDER BY RowNum sets the final order of the
				// page.
				if (!string.IsNullOrEmpty(entityQuery.SortExpression) && !(entityQuery.EnablePaging))
				{
					sql.AppendFormat(" ORDER BY {0}", entityQuery.GetResolvedSortExpression(DataDefinitionsBase.ResolvePropertyName));
				}
			}
			if (entityQuery != null)
			{
				if (entityQuery.EnablePaging)
				{
					// Wraps the query in a derived table named PURCHASES, so the same
					// PURCHASES-qualified column list works in the outer SELECT. StartRowIndex is
					// zero-based and RowNum one-based. With StartRowIndex 20 and MaximumRows 10,
					// the text ends with ") as PURCHASES WHERE RowNum BETWEEN 21 AND 30 ORDER BY
					// RowNum".
					sql.Insert(0,string.Format("SELECT {0} FROM (", columnsToSelect));
					sql.AppendFormat(") as {0} WHERE RowNum BETWEEN {1} AND {2} ORDER BY RowNum", DataDefinitionsBase.Table, (entityQuery.StartRowIndex + 1).ToString(), (entityQuery.StartRowIndex + entityQuery.MaximumRows).ToString());
				}
			}

			return sql.ToString();
		}


		/// <summary>
		/// Gets the columns to select.
		/// </summary>
		/// <param name="loadSpan">The load span.</param>
		/// <returns>A comma separated list of columns (including the table name).</returns>
		protected string GetColumnsToSelect(Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan)
		{
			// PURCHASES.ID is always emitted first, whatever the span requests. The paging,
			// collection and duplicate paths read it to construct each Purchase.
			System.Text.StringBuilder sql = new System.Text.StringBuilder();


			// Append any standard columns.
			sql.AppendFormat("{0}.{1}" ,DataDefinitionsBase.Table,DataDefinitionsBase.Identifier);


			// A requested column is left out when its field is Dirty. This mirrors the condition
			// in LoadFromReader, so the reader only ever holds columns that method is going to
			// read.
			if (loadSpan.Number.Load && loadSpan.Number.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Number);
			}
			if (loadSpan.CreatedDate.Load && loadSpan.CreatedDate.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CreatedDate);
			}
			if (loadSpan.ModifiedDate.Load && loadSpan.ModifiedDate.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ModifiedDate);
			}
			if (loadSpan.ClosedDate.Load && loadSpan.ClosedDate.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ClosedDate);
			}
			if (loadSpan.ShortDescription.Load && loadSpan.ShortDescription.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.ShortDescription);
			}
			if (loadSpan.RequestNumber.Load && loadSpan.RequestNumber.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.RequestNumber);
			}
			if (loadSpan.Comments.Load && loadSpan.Comments.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.Comments);
			}
			if (loadSpan.CurrentApprovalWorkflowGuid.Load && loadSpan.CurrentApprovalWorkflowGuid.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CurrentApprovalWorkflowGuid);
			}
			if (loadSpan.IsCurrentApprovalCycleAdHoc.Load && loadSpan.IsCurrentApprovalCycleAdHoc.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.IsCurrentApprovalCycleAdHoc);
			}
			if (loadSpan.AllItemsReceivedNotificationSent.Load && loadSpan.AllItemsReceivedNotificationSent.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AllItemsReceivedNotificationSent);
			}
			if (loadSpan.CustomNumber.Load && loadSpan.CustomNumber.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.CustomNumber);
			}
			if (loadSpan.FromServiceCatalog.Load && loadSpan.FromServiceCatalog.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.FromServiceCatalog);
			}
			if (loadSpan.AssociatedCost.Load && loadSpan.AssociatedCost.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]", DataDefinitionsBase.Table, DataDefinitionsBase.AssociatedCost);
			}
			if (loadSpan.TotalAmount.Load)
			{
				// A correlated subquery that sums RATE * QUANTITY over the PURCHASE_PRODUCTS rows
				// with this purchase's ID. The result is exposed under the alias TotalAmount,
				// which LoadFromReader reads.
				sql.Append(", (SELECT SUM(RATE * QUANTITY) FROM PURCHASE_PRODUCTS WHERE ID_PURCHASE = PURCHASES.ID) AS TotalAmount");
			}
			if (loadSpan.TotalTimeWorked.Load)
			{
				// Correlated on PURCHASES.NUMBER rather than ID, so work-history rows are matched
				// by purchase number.
				sql.Append(", (SELECT SUM(TIME_WORKED) FROM PURCHASE_WORK_HISTORY WHERE PURCHASE_NUMBER = PURCHASES.NUMBER) AS TotalTimeWorked");
			}
			if (loadSpan.CurrentWorkflowGroup.Load)
			{
				// Picks the WORKFLOW_GROUP_GUID of the relationship row with the highest ID for
				// this purchase, using TOP(1) with ORDER BY ID DESC.
				sql.Append(", (SELECT TOP(1) WORKFLOW_GROUP_GUID FROM PURCHASE_WORKFLOW_GROUP_RELATIONSHIP WHERE ID_PURCHASE = PURCHASES.ID ORDER BY ID DESC) AS CurrentWorkflowGroup");
			}
			if (loadSpan.ApprovalState.Load && loadSpan.ApprovalState.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.ApprovalState);
			}
			// Only the foreign-key column is selected for each reference. LoadFromReader turns
			// that key into an entity holding just the identifier.
			if (loadSpan.Author.Load && loadSpan.Author.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.AuthorIdentifier);
			}
			if (loadSpan.ModifiedBy.Load && loadSpan.ModifiedBy.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.ModifiedByIdentifier);
			}
			if (loadSpan.ClosedBy.Load && loadSpan.ClosedBy.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.ClosedByIdentifier);
			}
			if (loadSpan.Status.Load && loadSpan.Status.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.StatusIdentifier);
			}
			if (loadSpan.CustomerRequestedBy.Load && loadSpan.CustomerRequestedBy.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerRequestedByIdentifier);
			}
			if (loadSpan.CustomerRecipient.Load && loadSpan.CustomerRecipient.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerRecipientIdentifier);
			}
			if (loadSpan.CustomerBillTo.Load && loadSpan.CustomerBillTo.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerBillToIdentifier);
			}
			if (loadSpan.RepRequestedBy.Load && loadSpan.RepRequestedBy.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.RepRequestedByIdentifier);
			}
			if (loadSpan.RepRecipient.Load && loadSpan.RepRecipient.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.RepRecipientIdentifier);
			}
			if (loadSpan.RepBillTo.Load && loadSpan.RepBillTo.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.RepBillToIdentifier);
			}
			if (loadSpan.CostCenter.Load && loadSpan.CostCenter.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CostCenterIdentifier);
			}
			if (loadSpan.JobFunction.Load && loadSpan.JobFunction.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.JobFunctionIdentifier);
			}
			if (loadSpan.CurrentApprovalCycle.Load && loadSpan.CurrentApprovalCycle.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CurrentApprovalCycleIdentifier);
			}
			if (loadSpan.SourceIncident.Load && loadSpan.SourceIncident.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.SourceIncidentIdentifier);
			}
			if (loadSpan.SourceProblem.Load && loadSpan.SourceProblem.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.SourceProblemIdentifier);
			}
			if (loadSpan.SourceChange.Load && loadSpan.SourceChange.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.SourceChangeIdentifier);
			}
			if (loadSpan.SourceAsset.Load && loadSpan.SourceAsset.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.SourceAssetIdentifier);
			}
			if (loadSpan.Template.Load && loadSpan.Template.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.TemplateIdentifier);
			}
			if (loadSpan.CustomerRequestedByCompany.Load && loadSpan.CustomerRequestedByCompany.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerRequestedByCompanyIdentifier);
			}
			if (loadSpan.CustomerRecipientCompany.Load && loadSpan.CustomerRecipientCompany.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerRecipientCompanyIdentifier);
			}
			if (loadSpan.CustomerBillToCompany.Load && loadSpan.CustomerBillToCompany.State != LoadSpanState.Dirty)
			{
				sql.AppendFormat(", {0}.[{1}]" ,DataDefinitionsBase.Table,  DataDefinitionsBase.CustomerBillToCompanyIdentifier);
			}
			// Returns a comma-separated, table-qualified list, for example "PURCHASES.ID,
			// PURCHASES.[NUMBER], PURCHASES.[DT_CREATED]".
			return sql.ToString();
		}

		/// <summary>
		/// Loads an <see cref="Purchase"/> object from the database based on a delegated expression.
		/// </summary>
		/// <param name="purchase">A <see cref="Purchase"/> object.</param>
		/// <param name="loadSpan">Defines what to load.</param>
		/// <returns>An <see cref="Purchase"/> object.</returns>
		internal virtual Purchase GetDuplicateEntity(Purchase purchase, Fenvolia.cSupport.Entities.LoadSpans.PurchaseLoadSpan loadSpan)
		{
			// Looks for a different PURCHASES row whose NUMBER equals this purchase's Number,
			// ignoring case. It returns that row filled per loadSpan, or null when there is none.
			this.ValidateEntity(purchase,"purchase",false);
			this.ValidateLoadSpan(loadSpan, "loadSpan");

			System.Data.IDataReader reader = null;
			System.Text.StringBuilder whereClause = new System.Text.StringBuilder();

			whereClause.Append(DataDefinitionsBase.Identifier);
			// Excludes the entity's own row, so a purchase that is already saved never matches
			// itself.
			whereClause.Append(" != @identifier ");

			try
			{
				this.DataAccessService.AddParameter("@identifier", DataDefinitionsBase.IdentifierColumn, purchase.Identifier);

				// LOWER on both sides makes the comparison case-insensitive whatever the column
				// collation, so "ab12" and "AB12" count as duplicates.
				this.DataAccessService.AddParameter("@Number", DataDefinitionsBase.NumberColumn, purchase.Number);
				whereClause.Append(" AND LOWER(");
				whereClause.AppendFormat("[{0}]", DataDefinitionsBase.Number);
				whereClause.Append(") = LOWER(@Number)");

				EntityQuery entityQuery = new EntityQuery();
				entityQuery.CustomWhereCondition = whereClause.ToString();
				// Runs through GetReader's two-argument overload, with a timeout of 30. The
				// supplied loadSpan picks the columns of the duplicate that is returned.
				reader = this.GetReader(loadSpan, entityQuery);

				if (reader != null && reader.Read())
				{
					// Only the first match is returned. The new instance takes its ID from the
					// row, not from the purchase being checked.
					Purchase foundPurchase = new Purchase(Fenvolia.Data.Access.DataAccessHelper.GetValueFromReader(reader, DataDefinitionsBase.Identifier, 0), loadSpan);
					return this.LoadFromReader(foundPurchase, reader);
				}
				else
				{
					return null;
				}
			}
			finally
			{
				// Clears both parameters and closes the reader. This method has no catch, so a
				// SqlException, 1205 included, goes straight to the caller with no retry.
				this.DataAccessService.ClearParameters();
				if (reader != null)
				{
					reader.Close();
				}
			}
		}



		#endregion  // General Methods

		
		#region DataDefinitionsBase class

		/// <summary>
		/// Holds the PURCHASES schema names used by every statement above, the ColumnInfo parameter
		/// metadata, and two static callbacks. EntityQuery calls those callbacks to turn property
		/// paths into qualified columns and joins.
		/// </summary>
		internal class DataDefinitionsBase
		{
			// Table
			public const string Table = "PURCHASES";
	
			// Columns
			public const string Identifier = "ID";
			/// <summary>
			/// Each constant maps an entity field to its physical column. Changing a value here
			/// changes every generated INSERT, UPDATE, SELECT and resolver result at once.
			/// </summary>
			public const string Number = "NUMBER";
			public const string CreatedDate = "DT_CREATED";
			public const string ModifiedDate = "DT_MODIFIED";
			public const string ClosedDate = "DT_CLOSED";
			public const string ShortDescription = "SHORT_DESCRIPTION";
			public const string RequestNumber = "REQUEST_NUMBER";
			public const string Comments = "COMMENTS";
			public const string CurrentApprovalWorkflowGuid = "APPROVAL_WORKFLOW_GUID";
			public const string IsCurrentApprovalCycleAdHoc = "IS_CURRENT_APPROVAL_CYCLE_AD_HOC";
			public const string AllItemsReceivedNotificationSent = "ALL_ITEMS_RECEIVED_NOTIF_SENT";
			public const string CustomNumber = "CUSTOM_NUMBER";
			public const string FromServiceCatalog = "FROM_SERVICE_CATALOG";
			public const string AssociatedCost = "ASSOCIATED_COST";
			public const string ApprovalState = "APPROVAL_STATE";
			public const string AuthorIdentifier = "ID_AUTHOR";
			public const string ModifiedByIdentifier = "ID_MODIFIED_BY";
			public const string ClosedByIdentifier = "ID_CLOSED_BY";
			public const string StatusIdentifier = "ID_STATUS";
			public const string CustomerRequestedByIdentifier = "ID_CUSTOMER_REQUESTED_BY";
			public const string CustomerRecipientIdentifier = "ID_CUSTOMER_RECIPIENT";
			public const string CustomerBillToIdentifier = "ID_CUSTOMER_BILL_TO";
			public const string RepRequestedByIdentifier = "ID_REP_REQUESTED_BY";
			public const string RepRecipientIdentifier = "ID_REP_RECIPIENT";
			public const string RepBillToIdentifier = "ID_REP_BILL_TO";
			public const string CostCenterIdentifier = "ID_COST_CENTER";
			public const string JobFunctionIdentifier = "ID_JOB_FUNCTION";
			public const string CurrentApprovalCycleIdentifier = "ID_CURRENT_APPROVAL_CYCLE";
			public const string SourceIncidentIdentifier = "ID_SOURCE_INCIDENT";
			public const string SourceProblemIdentifier = "ID_SOURCE_PROBLEM";
			public const string SourceChangeIdentifier = "ID_SOURCE_CHANGE";
			public const string SourceAssetIdentifier = "ID_SOURCE_ASSET";
			public const string TemplateIdentifier = "ID_TEMPLATE";
			public const string CustomerRequestedByCompanyIdentifier = "ID_CUSTOMER_REQUESTED_BY_COMPANY";
			public const string CustomerRecipientCompanyIdentifier = "ID_CUSTOMER_RECIPIENT_COMPANY";
			public const string CustomerBillToCompanyIdentifier = "ID_CUSTOMER_BILL_TO_COMPANY";

			/// <summary>
			/// These are not table columns: they are the AS aliases of the subqueries in
			/// GetColumnsToSelect, and the alias text must equal these constants.
			/// ResolvePropertyName has no branch for them, so they cannot be used in where or sort
			/// text.
			/// </summary>
			public const string TotalAmount = "TotalAmount";
			public const string TotalTimeWorked = "TotalTimeWorked";
			public const string CurrentWorkflowGroup = "CurrentWorkflowGroup";
			
			/// <summary>		
			/// Resolves the physical column name for a logical property name
			/// </summary>
			public static string ResolvePropertyName(string valueContainingPropertyName, string tableAlias)
			{
				// Resolve the table alias for the current table.
				if(string.IsNullOrEmpty(tableAlias))
				{
					// An empty or null alias means the base table, so unprefixed properties
					// resolve to "PURCHASES.<column>".
					tableAlias =  Table;
				}

				// With alias T, "Comments ASC" later becomes "T.COMMENTS ASC".
				string tableAliasPrefix = tableAlias + ".";

				// A dotted path into a related entity is handed on: the navigation prefix is
				// stripped and the rest is resolved by that entity's own resolver against the join
				// alias. For example, "Author.X" resolves X in SupportRepresentativeProviderBase
				// with alias "REPS__ID_AUTHOR". That alias must equal the one
				// AddJoinsForPropertyName gives the join.
				if(valueContainingPropertyName.StartsWith("Author."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", AuthorIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", ModifiedByIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", ClosedByIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Status."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Status.",string.Empty);
					// The Status alias is "PURCHASE_STATUSES__ID_STATUS". It follows the same
					// table-double-underscore-column pattern that AddJoinsForPropertyName uses.
					return PurchaseStatusProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","PURCHASE_STATUSES", StatusIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerRequestedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedBy.",string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","CUSTOMERS", CustomerRequestedByIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerRecipient."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.",string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","CUSTOMERS", CustomerRecipientIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerBillTo."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillTo.",string.Empty);
					return CustomerProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","CUSTOMERS", CustomerBillToIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("RepRequestedBy."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRequestedBy.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", RepRequestedByIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("RepRecipient."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", RepRecipientIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("RepBillTo."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepBillTo.",string.Empty);
					return SupportRepresentativeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","REPS", RepBillToIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CostCenter.",string.Empty);
					return CostCenterProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","COST_CENTERS", CostCenterIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("JobFunction.",string.Empty);
					return JobFunctionProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","JOB_FUNCTIONS", JobFunctionIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.",string.Empty);
					return ApprovalCycleProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","APPROVAL_CYCLES", CurrentApprovalCycleIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.",string.Empty);
					return IncidentProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","INCIDENTS", SourceIncidentIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("SourceProblem."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceProblem.",string.Empty);
					return ProblemProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","PROBLEMS", SourceProblemIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("SourceChange."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceChange.",string.Empty);
					return ChangeProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","CHANGES", SourceChangeIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("SourceAsset."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceAsset.",string.Empty);
					// SourceAsset points at the table ASSET, so its alias is
					// "ASSET__ID_SOURCE_ASSET".
					return AssetProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","ASSET", SourceAssetIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("Template."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.",string.Empty);
					return PurchaseTemplateProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","PURCHASE_TEMPLATES", TemplateIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerRequestedByCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedByCompany.",string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","COMPANIES", CustomerRequestedByCompanyIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerRecipientCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipientCompany.",string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","COMPANIES", CustomerRecipientCompanyIdentifier));
				}

				if(valueContainingPropertyName.StartsWith("CustomerBillToCompany."))
				{
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillToCompany.",string.Empty);
					return CompanyProviderBase.DataDefinitionsBase.ResolvePropertyName(valueContainingPropertyName, string.Format("{0}__{1}","COMPANIES", CustomerBillToCompanyIdentifier));
				}

				// A plain property matches only its exact name or that name followed by a space.
				// So "Number DESC" maps, while "RequestNumber" and "CustomNumber" never reach the
				// Number branch. Replace then puts in the qualified column: "Identifier" becomes
				// "PURCHASES.ID", or "T.ID" with alias T.
				if(valueContainingPropertyName.Equals("Identifier") || valueContainingPropertyName.StartsWith("Identifier "))
				{
					return valueContainingPropertyName.Replace("Identifier",tableAliasPrefix + Identifier);
				}
				
				if(valueContainingPropertyName.Equals("Number") || valueContainingPropertyName.StartsWith("Number "))
				{
					// Example: "Number DESC" becomes "PURCHASES.NUMBER DESC".
					return valueContainingPropertyName.Replace("Number",tableAliasPrefix + Number);
				}
				
				if(valueContainingPropertyName.Equals("CreatedDate") || valueContainingPropertyName.StartsWith("CreatedDate "))
				{
					return valueContainingPropertyName.Replace("CreatedDate",tableAliasPrefix + CreatedDate);
				}
				
				if(valueContainingPropertyName.Equals("ModifiedDate") || valueContainingPropertyName.StartsWith("ModifiedDate "))
				{
					return valueContainingPropertyName.Replace("ModifiedDate",tableAliasPrefix + ModifiedDate);
				}
				
				if(valueContainingPropertyName.Equals("ClosedDate") || valueContainingPropertyName.StartsWith("ClosedDate "))
				{
					return valueContainingPropertyName.Replace("ClosedDate",tableAliasPrefix + ClosedDate);
				}
				
				if(valueContainingPropertyName.Equals("ShortDescription") || valueContainingPropertyName.StartsWith("ShortDescription "))
				{
					return valueContainingPropertyName.Replace("ShortDescription",tableAliasPrefix + ShortDescription);
				}
				
				if(valueContainingPropertyName.Equals("RequestNumber") || valueContainingPropertyName.StartsWith("RequestNumber "))
				{
					return valueContainingPropertyName.Replace("RequestNumber",tableAliasPrefix + RequestNumber);
				}
				
				if(valueContainingPropertyName.Equals("Comments") || valueContainingPropertyName.StartsWith("Comments "))
				{
					return valueContainingPropertyName.Replace("Comments",tableAliasPrefix + Comments);
				}
				
				if(valueContainingPropertyName.Equals("CurrentApprovalWorkflowGuid") || valueContainingPropertyName.StartsWith("CurrentApprovalWorkflowGuid "))
				{
					return valueContainingPropertyName.Replace("CurrentApprovalWorkflowGuid",tableAliasPrefix + CurrentApprovalWorkflowGuid);
				}
				
				if(valueContainingPropertyName.Equals("IsCurrentApprovalCycleAdHoc") || valueContainingPropertyName.StartsWith("IsCurrentApprovalCycleAdHoc "))
				{
					return valueContainingPropertyName.Replace("IsCurrentApprovalCycleAdHoc",tableAliasPrefix + IsCurrentApprovalCycleAdHoc);
				}
				
				if(valueContainingPropertyName.Equals("AllItemsReceivedNotificationSent") || valueContainingPropertyName.StartsWith("AllItemsReceivedNotificationSent "))
				{
					return valueContainingPropertyName.Replace("AllItemsReceivedNotificationSent",tableAliasPrefix + AllItemsReceivedNotificationSent);
				}
				
				if(valueContainingPropertyName.Equals("CustomNumber") || valueContainingPropertyName.StartsWith("CustomNumber "))
				{
					return valueContainingPropertyName.Replace("CustomNumber",tableAliasPrefix + CustomNumber);
				}
				
				if(valueContainingPropertyName.Equals("FromServiceCatalog") || valueContainingPropertyName.StartsWith("FromServiceCatalog "))
				{
					return valueContainingPropertyName.Replace("FromServiceCatalog",tableAliasPrefix + FromServiceCatalog);
				}
				
				if(valueContainingPropertyName.Equals("AssociatedCost") || valueContainingPropertyName.StartsWith("AssociatedCost "))
				{
					return valueContainingPropertyName.Replace("AssociatedCost",tableAliasPrefix + AssociatedCost);
				}
				
				if(valueContainingPropertyName.Equals("ApprovalState") || valueContainingPropertyName.StartsWith("ApprovalState "))
				{
					return valueContainingPropertyName.Replace("ApprovalState",tableAliasPrefix + ApprovalState);
				}

				// Any text that matches no branch, including TotalAmount, TotalTimeWorked and
				// CurrentWorkflowGroup, throws NotSupportedException quoting the input.
				throw new System.NotSupportedException(string.Format("A supported property name was not found in \"{0}\".", valueContainingPropertyName));
			}
			
			/// <summary>		
			/// Adds the necessary table joins to the list based on the property name supplied.
			/// </summary>
			/// <param name="valueContainingPropertyName">The value containing a physical or 
			/// logical reference to a business entity property. This value can also include
			/// other elements such as parenthesese and operators.</param>
			/// <param name="joins">The <see cref="System.Collections.Generic.List{T}"/> to which any new joins will be appended.</param>
			/// <param name="innerJoin">Whether to use an inner join instead of a left outer join.</param>
			/// <param name="tableAlias">Table alias to apply.</param>
			public static void AddJoinsForPropertyName(string valueContainingPropertyName, System.Collections.Generic.List<string> joins, bool innerJoin, string tableAlias)
			{
				// Determine the table alias.
				if(string.IsNullOrEmpty(tableAlias))
				{
					// Same alias default as ResolvePropertyName, so the ON clause is qualified
					// with PURCHASES when no alias is supplied.
					tableAlias =  Table;
				}

				// Determine the table alias to use for the join based on the valueContainingPropertyName
				// We do this because we need to support self joins.
				string joinTableAlias = string.Empty;

				// Builds, for example, " LEFT OUTER JOIN REPS AS REPS__ID_AUTHOR ON
				// PURCHASES.ID_AUTHOR = REPS__ID_AUTHOR.ID", with INNER instead when innerJoin is
				// true. The ON clause uses this class's Identifier constant, "ID", as the related
				// table's key.
				if(valueContainingPropertyName.StartsWith("Author."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", AuthorIdentifier);
					// A join is added only if no entry in the list already contains this alias.
					// Filtering and sorting on the same related entity therefore produce a single
					// join.
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, AuthorIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Author.",string.Empty);
					// The remainder of the path is passed on with this join's alias as the parent.
					// A deeper path then joins from REPS__ID_AUTHOR instead of from PURCHASES.
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ModifiedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", ModifiedByIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, ModifiedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ModifiedBy.",string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("ClosedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", ClosedByIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, ClosedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("ClosedBy.",string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				// Status, CostCenter and JobFunction add only their own join and do not pass the
				// rest of the path on, so a deeper path through them gets no further joins from
				// here.
				if(valueContainingPropertyName.StartsWith("Status."))
				{
					joinTableAlias = string.Format("{0}__{1}","PURCHASE_STATUSES", StatusIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASE_STATUSES", joinTableAlias, tableAlias, StatusIdentifier, Identifier));
					}
				}

				if(valueContainingPropertyName.StartsWith("CustomerRequestedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}","CUSTOMERS", CustomerRequestedByIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerRequestedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedBy.",string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CustomerRecipient."))
				{
					joinTableAlias = string.Format("{0}__{1}","CUSTOMERS", CustomerRecipientIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerRecipientIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipient.",string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CustomerBillTo."))
				{
					joinTableAlias = string.Format("{0}__{1}","CUSTOMERS", CustomerBillToIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CUSTOMERS", joinTableAlias, tableAlias, CustomerBillToIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillTo.",string.Empty);
					CustomerProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("RepRequestedBy."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", RepRequestedByIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, RepRequestedByIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRequestedBy.",string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("RepRecipient."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", RepRecipientIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, RepRecipientIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepRecipient.",string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("RepBillTo."))
				{
					joinTableAlias = string.Format("{0}__{1}","REPS", RepBillToIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "REPS", joinTableAlias, tableAlias, RepBillToIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("RepBillTo.",string.Empty);
					SupportRepresentativeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CostCenter."))
				{
					joinTableAlias = string.Format("{0}__{1}","COST_CENTERS", CostCenterIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COST_CENTERS", joinTableAlias, tableAlias, CostCenterIdentifier, Identifier));
					}
				}

				if(valueContainingPropertyName.StartsWith("JobFunction."))
				{
					joinTableAlias = string.Format("{0}__{1}","JOB_FUNCTIONS", JobFunctionIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "JOB_FUNCTIONS", joinTableAlias, tableAlias, JobFunctionIdentifier, Identifier));
					}
				}

				if(valueContainingPropertyName.StartsWith("CurrentApprovalCycle."))
				{
					joinTableAlias = string.Format("{0}__{1}","APPROVAL_CYCLES", CurrentApprovalCycleIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "APPROVAL_CYCLES", joinTableAlias, tableAlias, CurrentApprovalCycleIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CurrentApprovalCycle.",string.Empty);
					ApprovalCycleProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("SourceIncident."))
				{
					joinTableAlias = string.Format("{0}__{1}","INCIDENTS", SourceIncidentIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "INCIDENTS", joinTableAlias, tableAlias, SourceIncidentIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceIncident.",string.Empty);
					IncidentProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("SourceProblem."))
				{
					joinTableAlias = string.Format("{0}__{1}","PROBLEMS", SourceProblemIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PROBLEMS", joinTableAlias, tableAlias, SourceProblemIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceProblem.",string.Empty);
					ProblemProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("SourceChange."))
				{
					joinTableAlias = string.Format("{0}__{1}","CHANGES", SourceChangeIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "CHANGES", joinTableAlias, tableAlias, SourceChangeIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceChange.",string.Empty);
					ChangeProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("SourceAsset."))
				{
					// Joins the table ASSET, whose name is the singular form, unlike most of the
					// other related tables.
					joinTableAlias = string.Format("{0}__{1}","ASSET", SourceAssetIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "ASSET", joinTableAlias, tableAlias, SourceAssetIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("SourceAsset.",string.Empty);
					AssetProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("Template."))
				{
					joinTableAlias = string.Format("{0}__{1}","PURCHASE_TEMPLATES", TemplateIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "PURCHASE_TEMPLATES", joinTableAlias, tableAlias, TemplateIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("Template.",string.Empty);
					PurchaseTemplateProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CustomerRequestedByCompany."))
				{
					joinTableAlias = string.Format("{0}__{1}","COMPANIES", CustomerRequestedByCompanyIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COMPANIES", joinTableAlias, tableAlias, CustomerRequestedByCompanyIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRequestedByCompany.",string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CustomerRecipientCompany."))
				{
					joinTableAlias = string.Format("{0}__{1}","COMPANIES", CustomerRecipientCompanyIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COMPANIES", joinTableAlias, tableAlias, CustomerRecipientCompanyIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerRecipientCompany.",string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}

				if(valueContainingPropertyName.StartsWith("CustomerBillToCompany."))
				{
					joinTableAlias = string.Format("{0}__{1}","COMPANIES", CustomerBillToCompanyIdentifier);
					if(joins.TrueForAll(value => !value.Contains(joinTableAlias)))
					{
						joins.Add(string.Format(" {0} JOIN {1} AS {2} ON {3}.{4} = {2}.{5}", innerJoin ? "INNER" : "LEFT OUTER", "COMPANIES", joinTableAlias, tableAlias, CustomerBillToCompanyIdentifier, Identifier));
					}
					valueContainingPropertyName = valueContainingPropertyName.Replace("CustomerBillToCompany.",string.Empty);
					CompanyProviderBase.DataDefinitionsBase.AddJoinsForPropertyName(valueContainingPropertyName, joins, innerJoin, joinTableAlias);
				}
			}
			
			// Columns
			public static readonly Fenvolia.Data.Access.ColumnInfo IdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(Identifier, Fenvolia.Data.Access.ParameterType.Int);
			/// <summary>
			/// Each ColumnInfo pairs a column name with the parameter type, and for some columns a
			/// size, that AddParameter uses. NUMBER is fixed-length with size 10, CUSTOM_NUMBER 15,
			/// SHORT_DESCRIPTION 100 and REQUEST_NUMBER 50.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo NumberColumn = new Fenvolia.Data.Access.ColumnInfo(Number, Fenvolia.Data.Access.ParameterType.StringFixedLength, 10);
			public static readonly Fenvolia.Data.Access.ColumnInfo CreatedDateColumn = new Fenvolia.Data.Access.ColumnInfo(CreatedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			public static readonly Fenvolia.Data.Access.ColumnInfo ModifiedDateColumn = new Fenvolia.Data.Access.ColumnInfo(ModifiedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			public static readonly Fenvolia.Data.Access.ColumnInfo ClosedDateColumn = new Fenvolia.Data.Access.ColumnInfo(ClosedDate, Fenvolia.Data.Access.ParameterType.DateTime, 8);
			public static readonly Fenvolia.Data.Access.ColumnInfo ShortDescriptionColumn = new Fenvolia.Data.Access.ColumnInfo(ShortDescription, Fenvolia.Data.Access.ParameterType.String, 100);
			public static readonly Fenvolia.Data.Access.ColumnInfo RequestNumberColumn = new Fenvolia.Data.Access.ColumnInfo(RequestNumber, Fenvolia.Data.Access.ParameterType.String, 50);
			/// <summary>
			/// COMMENTS uses StringLong and ASSOCIATED_COST uses Decimal, both with no size
			/// argument.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo CommentsColumn = new Fenvolia.Data.Access.ColumnInfo(Comments, Fenvolia.Data.Access.ParameterType.StringLong);
			public static readonly Fenvolia.Data.Access.ColumnInfo CurrentApprovalWorkflowGuidColumn = new Fenvolia.Data.Access.ColumnInfo(CurrentApprovalWorkflowGuid, Fenvolia.Data.Access.ParameterType.UniqueIdentifier, 16);
			public static readonly Fenvolia.Data.Access.ColumnInfo IsCurrentApprovalCycleAdHocColumn = new Fenvolia.Data.Access.ColumnInfo(IsCurrentApprovalCycleAdHoc, Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AllItemsReceivedNotificationSentColumn = new Fenvolia.Data.Access.ColumnInfo(AllItemsReceivedNotificationSent, Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomNumberColumn = new Fenvolia.Data.Access.ColumnInfo(CustomNumber, Fenvolia.Data.Access.ParameterType.StringFixedLength, 15);
			public static readonly Fenvolia.Data.Access.ColumnInfo FromServiceCatalogColumn = new Fenvolia.Data.Access.ColumnInfo(FromServiceCatalog, Fenvolia.Data.Access.ParameterType.Bit, 1);
			public static readonly Fenvolia.Data.Access.ColumnInfo AssociatedCostColumn = new Fenvolia.Data.Access.ColumnInfo(AssociatedCost, Fenvolia.Data.Access.ParameterType.Decimal);
			public static readonly Fenvolia.Data.Access.ColumnInfo ApprovalStateColumn = new Fenvolia.Data.Access.ColumnInfo(ApprovalState, Fenvolia.Data.Access.ParameterType.Int);
			/// <summary>
			/// Every foreign-key column is Int, the same type as the int Identifier that Insert and
			/// Update store from the referenced entity.
			/// </summary>
			public static readonly Fenvolia.Data.Access.ColumnInfo AuthorIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(AuthorIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo ModifiedByIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(ModifiedByIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo ClosedByIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(ClosedByIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo StatusIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(StatusIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerRequestedByIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerRequestedByIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerRecipientIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerRecipientIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerBillToIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerBillToIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo RepRequestedByIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(RepRequestedByIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo RepRecipientIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(RepRecipientIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo RepBillToIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(RepBillToIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CostCenterIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CostCenterIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo JobFunctionIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(JobFunctionIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CurrentApprovalCycleIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CurrentApprovalCycleIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo SourceIncidentIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(SourceIncidentIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo SourceProblemIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(SourceProblemIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo SourceChangeIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(SourceChangeIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo SourceAssetIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(SourceAssetIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo TemplateIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(TemplateIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerRequestedByCompanyIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerRequestedByCompanyIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerRecipientCompanyIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerRecipientCompanyIdentifier, Fenvolia.Data.Access.ParameterType.Int);
			public static readonly Fenvolia.Data.Access.ColumnInfo CustomerBillToCompanyIdentifierColumn = new Fenvolia.Data.Access.ColumnInfo(CustomerBillToCompanyIdentifier, Fenvolia.Data.Access.ParameterType.Int);

		}

		#endregion

	}
}
#pragma warning restore 1591
