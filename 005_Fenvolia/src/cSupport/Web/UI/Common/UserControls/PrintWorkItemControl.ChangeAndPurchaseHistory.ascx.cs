/*
 * Fills the printable history grids of a work-item print control for either a change or a
 * purchase. Each overload fetches every history kind for the item's Number through a collection
 * service, with a load span that also requests the owner's display name. It then copies each entry
 * into its own DataTable with the same four columns and binds that table to the matching grid
 * field. Both overloads write to the same grid fields, so if both run on one instance, the later
 * call decides what each grid shows. Only the change overload has an SLA history; the purchase
 * overload hides the SLA placeholder instead.
 */
using System;
using Fenvolia.cSupport.Entities;
using System.Data;
using Fenvolia.cSupport.Services;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Utilities;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
	public partial class PrintWorkItemControl : Fenvolia.cSupport.Web.UI.Common.UserControls.PrintControl
	{
		#region Methods
		#region LoadHistoryFieldValues
		/// <summary>
		/// Change overload: fetches six histories keyed by currentChange.Number and binds each to
		/// its grid. A null currentChange throws NullReferenceException at the first fetch, before
		/// any grid is touched.
		/// </summary>
		private void LoadHistoryFieldValues(Change currentChange)
		{
			// Each of the six fetches follows one pattern: build the span, turn on
			// Owner.DisplayName loading, then call the service with the change number. The row
			// loops below read Owner.DisplayName, so a new history kind added here needs the same
			// flag.
			ChangeAuditHistoryLoadSpan changeAuditHistoryLoadSpan = new ChangeAuditHistoryLoadSpan(true);
			changeAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeAuditHistoryCollection changeAuditHistories = ChangeAuditHistoryCollectionService.Get(changeAuditHistoryLoadSpan, currentChange.Number);

			ChangeWorkHistoryLoadSpan changeWorkHistoryLoadSpan = new ChangeWorkHistoryLoadSpan(true);
			changeWorkHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeWorkHistoryCollection changeWorkHistories = ChangeWorkHistoryCollectionService.Get(changeWorkHistoryLoadSpan, currentChange.Number);

			ChangeApprovalHistoryLoadSpan changeApprovalHistoryLoadSpan = new ChangeApprovalHistoryLoadSpan(true);
			changeApprovalHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeApprovalHistoryCollection changeApprovalHistories = ChangeApprovalHistoryCollectionService.Get(changeApprovalHistoryLoadSpan, currentChange.Number);

			ChangeCorrespondenceHistoryLoadSpan changeCorrespondenceHistoryLoadSpan = new ChangeCorrespondenceHistoryLoadSpan(true);
			changeCorrespondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeCorrespondenceHistoryCollection changeCorrespondenceHistories = ChangeCorrespondenceHistoryCollectionService.Get(changeCorrespondenceHistoryLoadSpan, currentChange.Number);

			ChangeSLAHistoryLoadSpan changeSLAHistoryLoadSpan = new ChangeSLAHistoryLoadSpan(true);
			changeSLAHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeSLAHistoryCollection changeSLAHistories = ChangeSLAHistoryCollectionService.Get(changeSLAHistoryLoadSpan, currentChange.Number);

			ChangeCustomerWorkHistoryLoadSpan changeCustomerWorkHistoryLoadSpan = new ChangeCustomerWorkHistoryLoadSpan(true);
			changeCustomerWorkHistoryLoadSpan.Owner.DisplayName.Load = true;
			ChangeCustomerWorkHistoryCollection changeCustomerWorkHistories = ChangeCustomerWorkHistoryCollectionService.Get(changeCustomerWorkHistoryLoadSpan, currentChange.Number);

			//Create data sets for each data source
			DataSet ds = new DataSet();
			// One table per history kind; none is shared, so filling one table never affects
			// another grid.
			DataTable auditTable = new DataTable();
			DataTable workTable = new DataTable();
			DataTable approvalTable = new DataTable();
			DataTable correspondenceTable = new DataTable();
			DataTable slaTable = new DataTable();
			DataTable customerWorkTable = new DataTable();

			//Add them all to the dataset
			ds.Tables.Add(auditTable);
			ds.Tables.Add(workTable);
			ds.Tables.Add(approvalTable);
			ds.Tables.Add(correspondenceTable);
			ds.Tables.Add(slaTable);
			ds.Tables.Add(customerWorkTable);

			// The DT_CREATED and TIME_WORKED column types come from the runtime types of the first
			// audit entry (or are object when there is none), and every history's CreatedDate
			// and TimeWorked values must convert to those types when rows are filled.
			Type dataType = changeAuditHistories.Count > 0 ? changeAuditHistories[0].CreatedDate.GetType() : typeof(object);
			// Example: if the first audit entry's CreatedDate is a DateTime, DT_CREATED is a
			// DateTime column in all six tables, and a work entry whose CreatedDate is some other
			// type must convert or its assignment throws. With zero audit entries, both columns
			// are typed object and any value is accepted as is.
			Type timeType = changeAuditHistories.Count > 0 ? changeAuditHistories[0].TimeWorked.GetType() : typeof(object);
			//Add columns to all the datatables
			#region
			auditTable.Columns.Add("DT_CREATED", dataType);
			// Columns added without a type default to string, so ENTRY and FULL_NAME are string
			// columns in every table.
			auditTable.Columns.Add("ENTRY");
			auditTable.Columns.Add("FULL_NAME");
			auditTable.Columns.Add("TIME_WORKED", timeType);

			// Every table gets the same four column names in the same order, so each fill loop
			// below writes its row the same way.
			workTable.Columns.Add("DT_CREATED", dataType);
			workTable.Columns.Add("ENTRY");
			workTable.Columns.Add("FULL_NAME");
			workTable.Columns.Add("TIME_WORKED", timeType);

			approvalTable.Columns.Add("DT_CREATED", dataType);
			approvalTable.Columns.Add("ENTRY");
			approvalTable.Columns.Add("FULL_NAME");
			approvalTable.Columns.Add("TIME_WORKED", timeType);

			correspondenceTable.Columns.Add("DT_CREATED", dataType);
			correspondenceTable.Columns.Add("ENTRY");
			correspondenceTable.Columns.Add("FULL_NAME");
			correspondenceTable.Columns.Add("TIME_WORKED", timeType);

			slaTable.Columns.Add("DT_CREATED", dataType);
			slaTable.Columns.Add("ENTRY");
			slaTable.Columns.Add("FULL_NAME");
			slaTable.Columns.Add("TIME_WORKED", timeType);

			customerWorkTable.Columns.Add("DT_CREATED", dataType);
			customerWorkTable.Columns.Add("ENTRY");
			customerWorkTable.Columns.Add("FULL_NAME");
			customerWorkTable.Columns.Add("TIME_WORKED", timeType);
			#endregion

			//Add all the values from the audits
			#region
			foreach (ChangeAuditHistory cah in changeAuditHistories)
			{
				// NewRow gives a detached row that has this table's schema; it joins the table
				// only at Rows.Add. If an assignment fails to convert, the exception leaves the
				// table with just the rows added before it, and the grid is never bound.
				DataRow dr = auditTable.NewRow();
				dr["DT_CREATED"] = cah.CreatedDate;
				dr["ENTRY"] = cah.Entry;
				// Owner is dereferenced for every entry, so an entry with a null Owner throws
				// NullReferenceException here.
				dr["FULL_NAME"] = cah.Owner.DisplayName;
				dr["TIME_WORKED"] = cah.TimeWorked;

				auditTable.Rows.Add(dr);
			}
			// The grid is given the table only after every row has been added, and DataBind
			// follows the assignment. With no entries, the grid still gets a table that has
			// columns but no rows.
			idAuditHistory.DataSourceTable = auditTable;
			idAuditHistory.DataBind();
			#endregion

			#region

			// Work history uses the same copy-then-bind steps as the audit block, with its own
			// table and grid.
			foreach (ChangeWorkHistory cwh in changeWorkHistories)
			{
				DataRow dr = workTable.NewRow();
				dr["DT_CREATED"] = cwh.CreatedDate;
				dr["ENTRY"] = cwh.Entry;
				dr["FULL_NAME"] = cwh.Owner.DisplayName;
				dr["TIME_WORKED"] = cwh.TimeWorked;

				workTable.Rows.Add(dr);
			}
			idWorkHistory.DataSourceTable = workTable;
			idWorkHistory.DataBind();
			#endregion

			#region
			// Approval entries fill approvalTable; the loop variable name repeats the audit one
			// but is scoped to this loop.
			foreach (ChangeApprovalHistory cah in changeApprovalHistories)
			{
				DataRow dr = approvalTable.NewRow();
				dr["DT_CREATED"] = cah.CreatedDate;
				dr["ENTRY"] = cah.Entry;
				dr["FULL_NAME"] = cah.Owner.DisplayName;
				dr["TIME_WORKED"] = cah.TimeWorked;

				approvalTable.Rows.Add(dr);
			}
			idApprovalHistory.DataSourceTable = approvalTable;
			idApprovalHistory.DataBind();
			#endregion

			#region
			// Correspondence entries go to their own table and grid, in the same four-column
			// layout.
			foreach (ChangeCorrespondenceHistory cch in changeCorrespondenceHistories)
			{
				DataRow dr = correspondenceTable.NewRow();
				dr["DT_CREATED"] = cch.CreatedDate;
				dr["ENTRY"] = cch.Entry;
				dr["FULL_NAME"] = cch.Owner.DisplayName;
				dr["TIME_WORKED"] = cch.TimeWorked;

				correspondenceTable.Rows.Add(dr);
			}
			idCorrespondenceHistory.DataSourceTable = correspondenceTable;
			idCorrespondenceHistory.DataBind();
			#endregion

			#region
			// SLA history exists only on this change path; the purchase overload has no SLA
			// collection and hides uxPlaceHolder_SlaHistory instead of binding idSLAHistory.
			foreach (ChangeSLAHistory csh in changeSLAHistories)
			{
				DataRow dr = slaTable.NewRow();
				dr["DT_CREATED"] = csh.CreatedDate;
				dr["ENTRY"] = csh.Entry;
				dr["FULL_NAME"] = csh.Owner.DisplayName;
				dr["TIME_WORKED"] = csh.TimeWorked;

				slaTable.Rows.Add(dr);
			}
			idSLAHistory.DataSourceTable = slaTable;
			idSLAHistory.DataBind();
			#endregion

			#region
			// Customer work history is the last of the six blocks; the blocks do not depend on one
			// another, so their order only sets which grid is bound first.
			foreach (ChangeCustomerWorkHistory cwh in changeCustomerWorkHistories)
			{
				DataRow dr = customerWorkTable.NewRow();
				dr["DT_CREATED"] = cwh.CreatedDate;
				dr["ENTRY"] = cwh.Entry;
				dr["FULL_NAME"] = cwh.Owner.DisplayName;
				dr["TIME_WORKED"] = cwh.TimeWorked;

				customerWorkTable.Rows.Add(dr);
			}
			idCustomerWorkHistory.DataSourceTable = customerWorkTable;
			idCustomerWorkHistory.DataBind();
			#endregion
		}

		/// <summary>
		/// Purchase overload: the same steps as the change overload for five histories keyed by
		/// currentPurchase.Number, with no SLA history. A null currentPurchase throws
		/// NullReferenceException at the first fetch, after the SLA placeholder has already been
		/// hidden.
		/// </summary>
		private void LoadHistoryFieldValues(Purchase currentPurchase)
		{
			// Runs before any fetch, so the SLA section is hidden even if a later fetch or bind
			// throws; idSLAHistory itself is not bound in this overload.
			uxPlaceHolder_SlaHistory.Visible = false;
			// Owner.DisplayName loading is enabled on every purchase span because each row loop
			// reads Owner.DisplayName.
			PurchaseAuditHistoryLoadSpan purchaseAuditHistoryLoadSpan = new PurchaseAuditHistoryLoadSpan(true);
			purchaseAuditHistoryLoadSpan.Owner.DisplayName.Load = true;
			PurchaseAuditHistoryCollection purchaseAuditHistories = PurchaseAuditHistoryCollectionService.Get(purchaseAuditHistoryLoadSpan, currentPurchase.Number);

			PurchaseWorkHistoryLoadSpan purchaseWorkHistoryLoadSpan = new PurchaseWorkHistoryLoadSpan(true);
			purchaseWorkHistoryLoadSpan.Owner.DisplayName.Load = true;
			PurchaseWorkHistoryCollection purchaseWorkHistories = PurchaseWorkHistoryCollectionService.Get(purchaseWorkHistoryLoadSpan, currentPurchase.Number);

			PurchaseCustomerWorkHistoryLoadSpan purchaseCustomerWorkHistoryLoadSpan = new PurchaseCustomerWorkHistoryLoadSpan(true);
			purchaseCustomerWorkHistoryLoadSpan.Owner.DisplayName.Load = true;
			PurchaseCustomerWorkHistoryCollection purchaseCustomerWorkHistories = PurchaseCustomerWorkHistoryCollectionService.Get(purchaseCustomerWorkHistoryLoadSpan, currentPurchase.Number);

			PurchaseApprovalHistoryLoadSpan purchaseApprovalHistoryLoadSpan = new PurchaseApprovalHistoryLoadSpan(true);
			purchaseApprovalHistoryLoadSpan.Owner.DisplayName.Load = true;
			PurchaseApprovalHistoryCollection purchaseApprovalHistories = PurchaseApprovalHistoryCollectionService.Get(purchaseApprovalHistoryLoadSpan, currentPurchase.Number);

			PurchaseCorrespondenceHistoryLoadSpan purchaseCorrespondenceHistoryLoadSpan = new PurchaseCorrespondenceHistoryLoadSpan(true);
			purchaseCorrespondenceHistoryLoadSpan.Owner.DisplayName.Load = true;
			PurchaseCorrespondenceHistoryCollection purchaseCorrespondenceHistories = PurchaseCorrespondenceHistoryCollectionService.Get(purchaseCorrespondenceHistoryLoadSpan, currentPurchase.Number);

			//Create data sets for each data source
			DataSet ds = new DataSet();
			// Customer work is created and added third here but fifth in the change overload; each
			// table is used only by its own loop and grid, so this order changes nothing in the
			// output.
			DataTable purchaseAuditTable = new DataTable();
			DataTable purchaseWorkTable = new DataTable();
			DataTable purchaseCustomerWorkTable = new DataTable();
			DataTable purchaseApprovalTable = new DataTable();
			DataTable purchaseCorrespondenceTable = new DataTable();

			//Add them all to the dataset
			ds.Tables.Add(purchaseAuditTable);
			ds.Tables.Add(purchaseWorkTable);
			ds.Tables.Add(purchaseCustomerWorkTable);
			ds.Tables.Add(purchaseApprovalTable);
			ds.Tables.Add(purchaseCorrespondenceTable);

			// As in the change overload, column types come from the first purchase audit entry (or
			// are object when there is none). All five purchase histories must match these
			// types.
			Type dataType = purchaseAuditHistories.Count > 0 ? purchaseAuditHistories[0].CreatedDate.GetType() : typeof(object);
			// Example: with no purchase audit entries, both typed columns are object, so a work
			// entry's CreatedDate and TimeWorked go in without conversion; with one or more audit
			// entries, every other history must match their types.
			Type timeType = purchaseAuditHistories.Count > 0 ? purchaseAuditHistories[0].TimeWorked.GetType() : typeof(object);
			//Add columns to all the datatables
			#region
			purchaseAuditTable.Columns.Add("DT_CREATED", dataType);
			purchaseAuditTable.Columns.Add("ENTRY");
			purchaseAuditTable.Columns.Add("FULL_NAME");
			purchaseAuditTable.Columns.Add("TIME_WORKED", timeType);

			purchaseWorkTable.Columns.Add("DT_CREATED", dataType);
			purchaseWorkTable.Columns.Add("ENTRY");
			purchaseWorkTable.Columns.Add("FULL_NAME");
			purchaseWorkTable.Columns.Add("TIME_WORKED", timeType);

			purchaseCustomerWorkTable.Columns.Add("DT_CREATED", dataType);
			purchaseCustomerWorkTable.Columns.Add("ENTRY");
			purchaseCustomerWorkTable.Columns.Add("FULL_NAME");
			purchaseCustomerWorkTable.Columns.Add("TIME_WORKED", timeType);

			purchaseApprovalTable.Columns.Add("DT_CREATED", dataType);
			purchaseApprovalTable.Columns.Add("ENTRY");
			purchaseApprovalTable.Columns.Add("FULL_NAME");
			purchaseApprovalTable.Columns.Add("TIME_WORKED", timeType);

			purchaseCorrespondenceTable.Columns.Add("DT_CREATED", dataType);
			purchaseCorrespondenceTable.Columns.Add("ENTRY");
			purchaseCorrespondenceTable.Columns.Add("FULL_NAME");
			purchaseCorrespondenceTable.Columns.Add("TIME_WORKED", timeType);
			#endregion

			//Add all the values from the audits
			foreach (PurchaseAuditHistory pah in purchaseAuditHistories)
			{
				// Each purchase row is copied the same way as on the change path: build the
				// detached row, set the four columns, then add it.
				DataRow dr = purchaseAuditTable.NewRow();
				dr["DT_CREATED"] = pah.CreatedDate;
				dr["ENTRY"] = pah.Entry;
				dr["FULL_NAME"] = pah.Owner.DisplayName;
				dr["TIME_WORKED"] = pah.TimeWorked;

				purchaseAuditTable.Rows.Add(dr);
			}
			// These are the same grid fields the change overload binds, so the purchase tables
			// take their place.
			idAuditHistory.DataSourceTable = purchaseAuditTable;
			idAuditHistory.DataBind();

			foreach (PurchaseWorkHistory pwh in purchaseWorkHistories)
			{
				DataRow dr = purchaseWorkTable.NewRow();
				dr["DT_CREATED"] = pwh.CreatedDate;
				dr["ENTRY"] = pwh.Entry;
				dr["FULL_NAME"] = pwh.Owner.DisplayName;
				dr["TIME_WORKED"] = pwh.TimeWorked;

				purchaseWorkTable.Rows.Add(dr);
			}
			idWorkHistory.DataSourceTable = purchaseWorkTable;
			idWorkHistory.DataBind();

			// Customer work is bound before approval here, unlike the change overload; each block
			// reads only its own collection, so the order has no effect on the data shown.
			foreach (PurchaseCustomerWorkHistory pcwh in purchaseCustomerWorkHistories)
			{
				DataRow dr = purchaseCustomerWorkTable.NewRow();
				dr["DT_CREATED"] = pcwh.CreatedDate;
				dr["ENTRY"] = pcwh.Entry;
				dr["FULL_NAME"] = pcwh.Owner.DisplayName;
				dr["TIME_WORKED"] = pcwh.TimeWorked;

				purchaseCustomerWorkTable.Rows.Add(dr);
			}
			idCustomerWorkHistory.DataSourceTable = purchaseCustomerWorkTable;
			idCustomerWorkHistory.DataBind();

			// The approval loop reuses the variable name pah from the audit loop, which is legal
			// because each foreach variable is scoped to its own loop.
			foreach (PurchaseApprovalHistory pah in purchaseApprovalHistories)
			{
				DataRow dr = purchaseApprovalTable.NewRow();
				dr["DT_CREATED"] = pah.CreatedDate;
				dr["ENTRY"] = pah.Entry;
				dr["FULL_NAME"] = pah.Owner.DisplayName;
				dr["TIME_WORKED"] = pah.TimeWorked;

				purchaseApprovalTable.Rows.Add(dr);
			}
			idApprovalHistory.DataSourceTable = purchaseApprovalTable;
			idApprovalHistory.DataBind();

			// The final block binds the correspondence grid; after it, every grid except
			// idSLAHistory holds purchase data.
			foreach (PurchaseCorrespondenceHistory pch in purchaseCorrespondenceHistories)
			{
				DataRow dr = purchaseCorrespondenceTable.NewRow();
				dr["DT_CREATED"] = pch.CreatedDate;
				dr["ENTRY"] = pch.Entry;
				dr["FULL_NAME"] = pch.Owner.DisplayName;
				dr["TIME_WORKED"] = pch.TimeWorked;

				purchaseCorrespondenceTable.Rows.Add(dr);
			}
			idCorrespondenceHistory.DataSourceTable = purchaseCorrespondenceTable;
			idCorrespondenceHistory.DataBind();
		}
		#endregion


		#endregion
	}
}
