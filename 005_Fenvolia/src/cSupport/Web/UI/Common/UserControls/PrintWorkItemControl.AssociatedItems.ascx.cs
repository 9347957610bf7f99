/*
 * Builds the printable tables for a work item's associated records, custom fields and history. The
 * three FillAssociatedWorkItemsTable overloads gather related items from a problem, a change or an
 * incident and pass each one to GetAssociatedWorkItemRow, which flattens it to seven strings for
 * GetTableRow. Configuration items get the same cell layout, built inline. LoadCustomFieldValues
 * turns a custom-field DataTable into label/value HTML rows. LoadHistoryFieldValues fetches a
 * problem's audit, work and correspondence history through services, copies each into a DataTable
 * and binds it to its grid.
 */
using System;
using System.Collections.Generic;

using System.Data;

using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.Collections;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {
        #region Generic Methods

        /// <summary>
        /// Adds rows in group order: incidents first, then purchases, then changes, each group in
        /// collection order with no sorting. Null or empty collections are skipped, so a problem
        /// with no associations leaves the table unchanged.
        /// </summary>
        private void FillAssociatedWorkItemsTable(Table associatedWorkItemsTable, Problem problem)
        {
            TableRow associatedWorkItemRow;
            if (problem.AssociatedIncidents != null && problem.AssociatedIncidents.Count > 0)
            {
                foreach (var associatedIncident in problem.AssociatedIncidents)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedIncident);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
            if (problem.AssociatedPurchases != null && problem.AssociatedPurchases.Count > 0)
            {
                foreach (var associatedPurchase in problem.AssociatedPurchases)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedPurchase);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
            if (problem.AssociatedChanges != null && problem.AssociatedChanges.Count > 0)
            {
                foreach (var associatedChange in problem.AssociatedChanges)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedChange);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
        }

        /// <summary>
        /// Same pattern as the problem overload, with groups in the order incidents, purchases,
        /// problems and no sorting across groups.
        /// </summary>
        private void FillAssociatedWorkItemsTable(Table associatedWorkItemsTable, Change change)
        {
            TableRow associatedWorkItemRow;
            if (change.AssociatedIncidents != null && change.AssociatedIncidents.Count > 0)
            {
                foreach (var associatedIncident in change.AssociatedIncidents)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedIncident);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
            if (change.AssociatedPurchases != null && change.AssociatedPurchases.Count > 0)
            {
                foreach (var associatedPurchase in change.AssociatedPurchases)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedPurchase);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
            if (change.AssociatedProblems != null && change.AssociatedProblems.Count > 0)
            {
                foreach (var associatedProblem in change.AssociatedProblems)
                {
                    associatedWorkItemRow = GetAssociatedWorkItemRow(associatedProblem);
                    associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
                }
            }
        }

        /// <summary>
        /// Puts a narrow spacer cell between each pair of value cells, so N values give 2N-1 cells;
        /// the seven work-item values give 13 cells. No spacer follows the last value.
        /// </summary>
        private TableRow GetTableRow(List<string> columnValues)
        {
            var dataRow = new TableRow();
            TableCell tableCell;
            for (int index = 0; index < columnValues.Count; index++)
            {
                tableCell = new TableCell();
                // Values are HTML-encoded, so markup in a field prints as text.
                tableCell.Text = HttpUtility.HtmlEncode(columnValues[index]);
                dataRow.Cells.Add(tableCell);
                if (index != columnValues.Count - 1)
                {
                    tableCell = new TableCell();
                    tableCell.Width = Unit.Pixel(1);
                    // The spacer text is set unencoded so it renders as a non-breaking space
                    // rather than literal characters.
                    tableCell.Text = "&nbsp";
                    dataRow.Cells.Add(tableCell);
                }
            }
            return dataRow;
        }

        /// <summary>
        /// Column order is number, entity name, customer, assignee, status, priority and created
        /// date. Customer and Assignee are dereferenced directly, so both must be non-null.
        /// </summary>
        private TableRow GetAssociatedWorkItemRow(IWorkItem workItem)
        {
            var columnValues = new List<string>();
            columnValues.Add(workItem.Number);
            columnValues.Add(workItem.EntityName);
            columnValues.Add(workItem.Customer.DisplayName);
            columnValues.Add(workItem.Assignee.DisplayName);
            columnValues.Add(workItem.StatusLabel);
            columnValues.Add(workItem.Priority.ToString());
            columnValues.Add(workItem.CreatedDate.ToString());
            return GetTableRow(columnValues);
        }

        /// <summary>
        /// Unlike the problem and change overloads, this merges problems, changes and purchases
        /// into one list and orders it by creation date, so mixed types appear interleaved
        /// chronologically.
        /// </summary>
        private void FillAssociatedWorkItemsTable(Table associatedWorkItemsTable, Incident incident)
        {
            TableRow associatedWorkItemRow;
            var workItems = new List<IWorkItem>();
            if (incident.RelatedProblem != null && incident.RelatedProblem.Count > 0)
            {
                foreach (var problem in incident.RelatedProblem)
                    workItems.Add(problem);
            }
            if (incident.AssociatedChanges != null && incident.AssociatedChanges.Count > 0)
            {
                foreach (var change in incident.AssociatedChanges)
                    workItems.Add(change);
            }
            if (incident.AssociatedPurchases != null && incident.AssociatedPurchases.Count > 0)
            {
                foreach (var purchase in incident.AssociatedPurchases)
                    workItems.Add(purchase);
            }
            // The comparer is given the property by name as a string, so renaming CreatedDate on
            // the work-item types would need this string changed too.
            workItems.Sort(new GenericComparer<IWorkItem>(GenericComparer<IWorkItem>.SortDirection.Ascending, "CreatedDate"));
            foreach (var workItem in workItems)
            {
                associatedWorkItemRow = GetAssociatedWorkItemRow(workItem);
                associatedWorkItemsTable.Rows.Add(associatedWorkItemRow);
            }
        }

        /// <summary>
        /// Each row has the same three-cell shape as a two-value GetTableRow row: encoded name,
        /// 1-pixel spacer, encoded type name.
        /// </summary>
        private void FillAssociatedConfigurationItemsTable(Table table, ConfigurationItemCollection items)
        {
            foreach (ConfigurationItem configurationItem in items)
            {
                var tableRow = new TableRow();
                var tableCell = new TableCell();
                tableCell.Text = HttpUtility.HtmlEncode(configurationItem.Name);
                tableRow.Cells.Add(tableCell);
                tableCell = new TableCell();
                tableCell.Width = Unit.Pixel(1);
                tableCell.Text = "&nbsp";
                tableRow.Cells.Add(tableCell);
                tableCell = new TableCell();
                tableCell.Text = HttpUtility.HtmlEncode(configurationItem.Type.Name);
                tableRow.Cells.Add(tableCell);
                table.Rows.Add(tableRow);
            }
        }

        /// <summary>
        /// This method loads any custom field values contained in the
        ///  datatable into the specified collection of the control.
        /// </summary>
        /// <param name="srcTable"></param>
        /// <param name="collection"></param>
        private void LoadCustomFieldValues(DataTable srcTable
                , ControlCollection collection)
        {

            // One row is built per custom field; a fresh row is created at the end of each pass so
            // fields never share a row.
            HtmlTableRow row = null;
            HtmlTableCell cell = null;

            string label = "";
            string data = "";
            row = new HtmlTableRow();
            // Render custom fields out in the proper sort order
            var sortedView = new DataView(srcTable);
            // ToTable below copies the rows in this sorted order, so fields render by ascending
            // POS regardless of their order in srcTable.
            sortedView.Sort = "POS ASC";

            foreach (DataRow customFieldRow in sortedView.ToTable().Rows)
            {
                label = customFieldRow["LABEL"].ToString();
                // Ensures exactly one trailing colon: "Color" becomes "Color:" while "Size:" stays
                // as it is.
                if (!label.EndsWith(":")) { label += ":"; }

                cell = new HtmlTableCell("td");
                // The label cell is narrow and unwrapped while the data cell takes the remaining
                // width, keeping labels in one column.
                cell.NoWrap = true;
                cell.Width = "1%";
                cell.InnerText = label;
                row.Cells.Add(cell);

                cell = new HtmlTableCell("td");
                cell.Width = "99%";

                // if currency we need to denote the currency type to format correctly
                if (int.Parse(customFieldRow["TYPE"].ToString()) == 9)
                {
                    // With a current-culture symbol of "$" and DATA "12.50", the cell shows
                    // "$12.50"; the symbol is prepended as-is, not placed by the culture's
                    // currency pattern. A TYPE value that is not an integer makes int.Parse throw.
                    data = NumberFormatInfo.CurrentInfo.CurrencySymbol;
                    data += customFieldRow["DATA"].ToString();
                }
                else
                {
                    data = customFieldRow["DATA"].ToString();
                }
                // Adds a space after each comma so list-like values such as "a,b,c" print as "a,
                // b, c" and can wrap. InnerText encodes the result.
                cell.InnerText = data.Replace(",", ", ");
                row.Cells.Add(cell);

                if (row != null)
                {
                    collection.Add(row);
                }

                row = new HtmlTableRow();
            }
        }

        private void LoadHistoryFieldValues(Problem currentProblem)
        {
            // The customer-work, SLA and approval sections are always hidden for problems; only
            // the three grids bound below are filled.
            uxPlaceHolder_CustomerWorkHistory.Visible = false;
            uxPlaceHolder_SlaHistory.Visible = false;
            uxPlaceHolder_ApprovalHistory.Visible = false;

            ProblemAuditHistoryLoadSpan auditSpan = new ProblemAuditHistoryLoadSpan(true);
            // Owner display names are requested in each load span because every history row reads
            // Owner.DisplayName for FULL_NAME.
            auditSpan.Owner.DisplayName.Load = true;

            // Load problem audit history
            ProblemAuditHistoryCollection auditHistory = ProblemAuditHistoryCollectionService.Get(auditSpan, currentProblem.Number);

            ProblemWorkHistoryLoadSpan workHistorySpan = new ProblemWorkHistoryLoadSpan(true);
            workHistorySpan.Owner.DisplayName.Load = true;

            // Load problem work history
            ProblemWorkHistoryCollection workHistory = ProblemWorkHistoryCollectionService.Get(workHistorySpan, currentProblem.Number);

            ProblemCorrespondenceHistoryLoadSpan correspondenceSpan = new ProblemCorrespondenceHistoryLoadSpan(true);
            correspondenceSpan.Owner.DisplayName.Load = true;

            // load problem correspondence history
            ProblemCorrespondenceHistoryCollection correspondenceHistory = ProblemCorrespondenceHistoryCollectionService.Get(correspondenceSpan, currentProblem.Number);

            // Create dataset and tables
            var historyData = new DataSet();
            DataTable auditHistoryTable = new DataTable();
            DataTable workHistoryTable = new DataTable();
            System.Data.DataTable corresHistoryTable = new DataTable();

            historyData.Tables.Add(auditHistoryTable);
            historyData.Tables.Add(workHistoryTable);
            historyData.Tables.Add(corresHistoryTable);

            // All three history tables take their DT_CREATED and TIME_WORKED column types from the
            // first audit entry (or object when there is none).
            Type createdDateType = auditHistory.Count > 0 ? auditHistory[0].CreatedDate.GetType() : typeof(object);
            Type timeWorkedType = auditHistory.Count > 0 ? auditHistory[0].TimeWorked.GetType() : typeof(object);

            // Add columns to audit history table
            auditHistoryTable.Columns.Add("DT_CREATED", createdDateType);
            // Columns added without a type default to string.
            auditHistoryTable.Columns.Add("ENTRY");
            auditHistoryTable.Columns.Add("FULL_NAME");
            auditHistoryTable.Columns.Add("TIME_WORKED", timeWorkedType);

            // Add columns to work history table
            workHistoryTable.Columns.Add("DT_CREATED", createdDateType);
            workHistoryTable.Columns.Add("ENTRY");
            workHistoryTable.Columns.Add("FULL_NAME");
            workHistoryTable.Columns.Add("TIME_WORKED", timeWorkedType);

            // Add columns to correspondence history table
            corresHistoryTable.Columns.Add("DT_CREATED", createdDateType);
            corresHistoryTable.Columns.Add("ENTRY");
            corresHistoryTable.Columns.Add("FULL_NAME");
            corresHistoryTable.Columns.Add("TIME_WORKED", timeWorkedType);

            //Add values to tables
            foreach (ProblemAuditHistory auditRow in auditHistory)
            {
                // Columns must all exist before NewRow, since the new row takes the table's schema
                // at creation.
                DataRow newRow = auditHistoryTable.NewRow();
                newRow["DT_CREATED"] = auditRow.CreatedDate;

                newRow["ENTRY"] = auditRow.Entry;
                newRow["FULL_NAME"] = auditRow.Owner.DisplayName;
                newRow["TIME_WORKED"] = auditRow.TimeWorked;
                auditHistoryTable.Rows.Add(newRow);
            }
            // Set data source
            idAuditHistory.DataSourceTable = auditHistoryTable;
            idAuditHistory.DataBind();

            foreach (ProblemWorkHistory workRow in workHistory)
            {
                DataRow newRow = workHistoryTable.NewRow();
                newRow["DT_CREATED"] = workRow.CreatedDate;
                newRow["ENTRY"] = workRow.Entry;
                newRow["FULL_NAME"] = workRow.Owner.DisplayName;
                newRow["TIME_WORKED"] = workRow.TimeWorked;
                workHistoryTable.Rows.Add(newRow);
            }
            // Set data source
            idWorkHistory.DataSourceTable = workHistoryTable;
            idWorkHistory.DataBind();

            foreach (ProblemCorrespondenceHistory corresRow in correspondenceHistory)
            {
                DataRow newRow = corresHistoryTable.NewRow();
                newRow["DT_CREATED"] = corresRow.CreatedDate;
                newRow["ENTRY"] = corresRow.Entry;
                newRow["FULL_NAME"] = corresRow.Owner.DisplayName;
                newRow["TIME_WORKED"] = corresRow.TimeWorked;
                corresHistoryTable.Rows.Add(newRow);
            }

            // Set data source
            idCorrespondenceHistory.DataSourceTable = corresHistoryTable;
            idCorrespondenceHistory.DataBind();
        }
        #endregion Generic Methods
    }
}
