/*
 * Renders the printable view of a work item: SLA summary rows go into tblSummary, related and
 * associated work items fill their tables, and a fixed set of placeholders and table rows is
 * hidden. Both summary-row builders read the class's isFirstMatrix and status members to decide
 * whether a matrix counts as closed, which changes whether a row appears when no actual date is
 * recorded. SetAllSlaMatricesLoadSpan flags the SLA matrix fields to load, including the
 * ChangeMessage, ModifiedDate, EffectiveSla and Acknowledgment values that
 * PopulateAcknowledgmentSummary reads. Rows are appended to existing tables, so calling a fill
 * method twice adds duplicate rows.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Configuration;
using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;

namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class PrintWorkItemControl : PrintControl
    {
        #region Methods

        #region Protected Methods

        /// <summary>
        /// Adds at most one acknowledgment row to the summary, and only when the acknowledgement
        /// feature is enabled in system configuration. The threshold comes from the matrix's
        /// effective SLA, in minutes, and allowMet is passed as true so the row can say "Met"
        /// instead of always "Missed".
        /// </summary>
        protected void PopulateAcknowledgmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Features.AcknowledgementEnabled)
            {
                bool matrixClosed = false;
                DateTime matrixClosedDate = DateTime.MinValue;

                // Any change message marks the matrix as closed, with ModifiedDate as its closed
                // date. A null message also counts, since null != String.Empty is true; only an
                // exactly empty string leaves the matrix open.
                if (matrix.ChangeMessage != String.Empty)
                {
                    matrixClosed = true;
                    matrixClosedDate = matrix.ModifiedDate;
                }

                // DateTime.MinValue means no expected acknowledgment time was set, and then no row
                // is added at all.
                if (matrix.AcknowledgmentExpected != DateTime.MinValue)
                {
                    CreateSummaryRow("Acknowledgment", matrix.EffectiveSla.AcknowledgmentExceededThreshold,
                        matrix.AcknowledgmentExpected, matrix.AcknowledgmentActual, matrixClosedDate, matrixClosed, false, true);
                }
            }
        }


        /// <summary>
        /// Keeps allowMet false, so a non-warning row with a recorded actual date always reads
        /// "Missed" and never "Met".
        /// </summary>
        protected void CreateSummaryRow(String escalation, int escalationDuration, DateTime expected, DateTime actual, DateTime closedDate, bool matrixClosed, bool isWarning)
        {
            CreateSummaryRow(escalation, escalationDuration, expected, actual, closedDate, matrixClosed, isWarning, false);
        }

        /// <summary>
        /// Builds a three-cell row: label with threshold, expected date, and actual date with an
        /// optional verdict. Closed matrices get a row only when an actual date exists. Open
        /// matrices always get a row, with the actual cell left blank if nothing is recorded yet.
        /// </summary>
        protected void CreateSummaryRow(String escalation, int escalationDuration, DateTime expected, DateTime actual, DateTime closedDate, bool matrixClosed, bool isWarning, bool allowMet)
        {
            TableRow row = new TableRow();
            TableCell firstCell = new TableCell();
            TableCell expectedCell = new TableCell();
            TableCell actualCell = new TableCell();

            // Converts the duration from minutes to hours, rounded to two places: 90 gives "1.5
            // hrs" and 100 gives "1.67 hrs". The leading non-breaking spaces indent the label
            // under its heading.
            firstCell.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(escalationDuration / 60d, 2));
            // Closed means either the matrix itself is flagged closed, or this is the first matrix
            // and the incident status type is Closed or Resolved.
            if (matrixClosed || (isFirstMatrix && (status.Type == IncidentStatusTypes.Closed || status.Type == IncidentStatusTypes.Resolved)))
            {
                // For a closed matrix with no recorded actual date, the row is built but never
                // added to the table.
                if (actual != DateTime.MinValue)
                {
                    expectedCell.Text = DateFormatter.FormatDate(expected);
                    // Warning rows show only the actual date; the Met/Missed verdict is kept for
                    // the non-warning escalation rows.
                    if (!isWarning)
                    {
                        if (allowMet)
                        {
                            // Only a strictly earlier actual counts as met. With expected 10:00,
                            // an actual of 09:59 gives "Met", while 10:00 or later gives "Missed".
                            actualCell.Text = string.Format("{0} {1}", DateFormatter.FormatDate(actual), actual < expected ? "Met" : "Missed");
                        }
                        else
                        {
                            // Without allowMet the verdict text is fixed, whatever the actual date
                            // is compared with expected.
                            actualCell.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                        }
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                    row.Cells.Add(firstCell);
                    row.Cells.Add(expectedCell);
                    row.Cells.Add(actualCell);
                    tblSummary.Rows.Add(row);
                }
            }
            else
            {
                // For an open matrix the expected date is always shown and the row is always
                // added, even while the actual date is still unset.
                expectedCell.Text = DateFormatter.FormatDate(expected);
                // Nothing is smaller than DateTime.MinValue, so this test matches the != check in
                // the closed branch.
                if (actual > DateTime.MinValue)
                {
                    if (!isWarning)
                    {
                        if (allowMet)
                        {
                            actualCell.Text = string.Format("{0} {1}", DateFormatter.FormatDate(actual), actual < expected ? "Met" : "Missed");
                        }
                        else
                        {
                            actualCell.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                        }
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                }

                row.Cells.Add(firstCell);
                row.Cells.Add(expectedCell);
                row.Cells.Add(actualCell);
                tblSummary.Rows.Add(row);
            }
        }

        /// <summary>
        /// Emergency variant of CreateSummaryRow with the same closed rule and row-adding rules. It
        /// has no allowMet option, so non-warning rows with an actual date always read "Missed". It
        /// also adds an occurrence counter to the label.
        /// </summary>
        protected void CreateEmergencySummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual, DateTime closedDate, bool matrixClosed, int max, int occurrence, bool isWarning)
        {
            TableRow row = new TableRow();
            TableCell firstCell = new TableCell();
            TableCell expectedCell = new TableCell();
            TableCell actualCell = new TableCell();

            firstCell.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(escalationDuration / 60d, 2));

            if (isWarning == false)
            {
                // Appends the count on a second indented line. Escalation "Emergency", 120
                // minutes, occurrence 3 of max 5 renders as "Emergency: 2 hrs", then "3 out of 5
                // occurrences" below it.
                firstCell.Text = string.Format("{0}<br />&nbsp;&nbsp;&nbsp;{1} out of {2} occurrences", firstCell.Text, occurrence, max);
            }

            row.Style.Add(HtmlTextWriterStyle.BorderColor, "#transparent");

            // Same closed test as CreateSummaryRow, relying on the same isFirstMatrix and status
            // members.
            if (matrixClosed || (isFirstMatrix && (status.Type == IncidentStatusTypes.Closed || status.Type == IncidentStatusTypes.Resolved)))
            {
                if (actual != DateTime.MinValue)
                {
                    expectedCell.Text = DateFormatter.FormatDate(expected);
                    if (!isWarning)
                    {
                        actualCell.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                    row.Cells.Add(firstCell);
                    row.Cells.Add(expectedCell);
                    row.Cells.Add(actualCell);
                    tblSummary.Rows.Add(row);
                }
            }
            else
            {
                expectedCell.Text = DateFormatter.FormatDate(expected);
                if (actual > DateTime.MinValue)
                {
                    if (!isWarning)
                    {
                        actualCell.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                }
                // Rows are added in call order, so the caller's ordering decides how emergency
                // rows interleave with the regular summary rows.
                row.Cells.Add(firstCell);
                row.Cells.Add(expectedCell);
                row.Cells.Add(actualCell);
                tblSummary.Rows.Add(row);
            }
        }



        /// <summary>
        /// Sets Load on each listed AllSlaMatrices field of the given span and returns the same
        /// span instance, so the call can be chained when building a query. The fields are grouped
        /// per level: Low, Medium and High priority, four auto-route levels and closure. Each group
        /// has actual and expected values, each in a normal and a warning form, plus the emergency
        /// entries collection.
        /// </summary>
        public IncidentLoadSpan SetAllSlaMatricesLoadSpan(IncidentLoadSpan loadSpan)
        {
            loadSpan.AllSlaMatrices.LowActual.Load = true;
            loadSpan.AllSlaMatrices.LowWarningActual.Load = true;
            loadSpan.AllSlaMatrices.LowExpected.Load = true;
            loadSpan.AllSlaMatrices.LowWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.MediumActual.Load = true;
            loadSpan.AllSlaMatrices.MediumWarningActual.Load = true;
            loadSpan.AllSlaMatrices.MediumExpected.Load = true;
            loadSpan.AllSlaMatrices.MediumWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.HighActual.Load = true;
            loadSpan.AllSlaMatrices.HighWarningActual.Load = true;
            loadSpan.AllSlaMatrices.HighExpected.Load = true;
            loadSpan.AllSlaMatrices.HighWarningExpected.Load = true;

            // Emergency entries are a single collection flag, unlike the fixed actual/expected
            // fields of the other levels.
            loadSpan.AllSlaMatrices.EmergencyEntries.Load = true;

            loadSpan.AllSlaMatrices.FirstAutoRouteActual.Load = true;
            loadSpan.AllSlaMatrices.FirstAutoRouteWarningActual.Load = true;
            loadSpan.AllSlaMatrices.FirstAutoRouteExpected.Load = true;
            loadSpan.AllSlaMatrices.FirstAutoRouteWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.SecondAutoRouteActual.Load = true;
            loadSpan.AllSlaMatrices.SecondAutoRouteExpected.Load = true;
            loadSpan.AllSlaMatrices.SecondAutoRouteWarningActual.Load = true;
            loadSpan.AllSlaMatrices.SecondAutoRouteWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.ThirdAutoRouteActual.Load = true;
            loadSpan.AllSlaMatrices.ThirdAutoRouteWarningActual.Load = true;
            loadSpan.AllSlaMatrices.ThirdAutoRouteExpected.Load = true;
            loadSpan.AllSlaMatrices.ThirdAutoRouteWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.FourthAutoRouteActual.Load = true;
            loadSpan.AllSlaMatrices.FourthAutoRouteWarningActual.Load = true;
            loadSpan.AllSlaMatrices.FourthAutoRouteExpected.Load = true;
            loadSpan.AllSlaMatrices.FourthAutoRouteWarningExpected.Load = true;

            loadSpan.AllSlaMatrices.ClosureActual.Load = true;
            loadSpan.AllSlaMatrices.ClosureWarningActual.Load = true;
            loadSpan.AllSlaMatrices.ClosureExpected.Load = true;
            loadSpan.AllSlaMatrices.ClosureWarningExpected.Load = true;


            // ChangeMessage and ModifiedDate are what PopulateAcknowledgmentSummary uses to decide
            // whether a matrix is closed and when, and EffectiveSla supplies its threshold.
            loadSpan.AllSlaMatrices.NextEscalationDate.Load = true;
            loadSpan.AllSlaMatrices.NextEscalationEvent.Load = true;
            loadSpan.AllSlaMatrices.EscalationType.Load = true;
            loadSpan.AllSlaMatrices.CreatedDate.Load = true;
            loadSpan.AllSlaMatrices.EffectiveSla.Load = true;
            loadSpan.AllSlaMatrices.ModifiedDate.Load = true;
            loadSpan.AllSlaMatrices.ChangeMessage.Load = true;
            loadSpan.AllSlaMatrices.GenerationMessage.Load = true;

            // Acknowledgment
            loadSpan.AllSlaMatrices.AcknowledgmentActual.Load = true;
            loadSpan.AllSlaMatrices.AcknowledgmentExpected.Load = true;
            // The caller gets back the same object it passed in; no copy is made.
            return loadSpan;
        }
        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Sets Visible to false on every listed placeholder and table row, giving a starting
        /// state. Any control listed here stays hidden in the printed output unless code run after
        /// this call sets it visible again.
        /// </summary>
        private void InitializeFieldVisibility()
        {
            uxPlaceHolder_AdditionalHistory.Visible = false;
            uxPlaceHolder_Assets.Visible = false;
            uxPlaceHolder_Assignee.Visible = false;
            uxPlaceHolder_AssociateWorkItems.Visible = false;
            uxPlaceHolder_Attachments.Visible = false;
            uxPlaceHolder_BillTo.Visible = false;
            uxPlaceHolder_Category.Visible = false;
            uxPlaceHolder_Comments.Visible = false;
            uxPlaceHolder_Customer.Visible = false;
            uxPlaceHolder_CustomerCompanyOtn.Visible = false;
            uxPlaceHolder_CustomFields.Visible = false;
            uxPlaceHolder_Description.Visible = false;
            uxPlaceHolder_For.Visible = false;
            uxPlaceHolder_Group.Visible = false;
            uxPlaceHolder_History.Visible = false;
            uxPlaceHolder_LineItems.Visible = false;
            uxPlaceHolder_OTN.Visible = false;
            uxPlaceHolder_Reason.Visible = false;
            uxPlaceHolder_RelatedHierarchy.Visible = false;
            uxPlaceHolder_RelatedIncidents.Visible = false;
            uxPlaceHolder_RequestedBy.Visible = false;
            uxPlaceHolder_Resolution.Visible = false;
            uxPlaceHolder_Results.Visible = false;
            uxPlaceHolder_RootCause.Visible = false;
            uxPlaceHolder_Scans.Visible = false;
            uxPlaceHolder_ServiceContracts.Visible = false;
            uxPlaceHolder_ShortDescription.Visible = false;
            uxPlaceHolder_SLAMatrix.Visible = false;
            uxPlaceHolder_Workaround.Visible = false;
            uxPlaceHolder_EffectiveSla.Visible = false;
            uxPlaceHolder_Headline.Visible = false;
            uxPlaceHolder_FAQ.Visible = false;
            uxPlaceHolder_Group_Access.Visible = false;

            uxTableRow_ActualImplementationDate.Visible = false;
            uxTableRow_AssigneeSplitter.Visible = false;
            uxTableRow_RecipientSplitter.Visible = false;
            uxTableRow_RequestedBySplitter.Visible = false;
            uxTableRow_AuthorizedDate.Visible = false;
            uxTableRow_ChangeType.Visible = false;
            uxTableRow_ClosedDate.Visible = false;
            uxTableRow_ConversionDate.Visible = false;
            uxTableRow_CostCenter.Visible = false;
            uxTableRow_DetailFieldsSplitter.Visible = false;
            uxTableRow_DetailsHeader.Visible = false;
            uxTableRow_DetailsTableSplitter.Visible = false;
            uxTableRow_DueDate.Visible = false;
            uxTableRow_FollowupDate.Visible = false;
            uxTableRow_Imact.Visible = false;
            uxTableRow_JobFunction.Visible = false;
            uxTableRow_ModifiedDate.Visible = false;
            uxTableRow_NextEscalationDate.Visible = false;
            uxTableRow_Number.Visible = false;
            uxTableRow_AltNumber.Visible = false;
            uxTableRow_OpenedDate.Visible = false;
            uxTableRow_Priority.Visible = false;
            uxTableRow_PublishedStatus.Visible = false;
            uxTableRow_RequestNumber.Visible = false;
            uxTableRow_ReviewDate.Visible = false;
            uxTableRow_ScheduledImplementationDate.Visible = false;
            uxTableRow_Status.Visible = false;
            uxTableRow_Urgency.Visible = false;
            uxTableRow_HeadlineAudience.Visible = false;
            uxTableRow_HeadlineExpiration.Visible = false;
            uxTableRow_HeadlineMessage.Visible = false;
            uxTableRow_HeadlineDetails.Visible = false;
            uxTableRow_HeadlineHeader.Visible = false;
            uxTableRow_FAQAnswer.Visible = false;
            uxTableRow_FAQAvailableTo.Visible = false;
            uxTableRow_FAQPosition.Visible = false;
            uxTableRow_FAQQuestion.Visible = false;
            uxTableRow_FAQTopic.Visible = false;
            uxTableRow_FAQHeader.Visible = false;
            // Unlike the other placeholders, this one is reset after the table rows; it is still
            // part of the same baseline.
            uxPlaceHolder_AssociateConfigurationItems.Visible = false;

        }

        /// <summary>
        /// Adds one row per incident with six data columns: number, customer, assignee, status,
        /// priority and created date. Five 1-pixel spacer cells sit between them, for eleven cells
        /// per row. A null or empty collection adds nothing. Data cells are 1% wide and do not
        /// wrap, so each column shrinks to its content.
        /// </summary>
        private void FillRelatedIncidentsTable(Table relatedIncidentsTable, IncidentCollection incidents)
        {
            if (incidents != null && incidents.Count > 0)
            {
                foreach (Incident i in incidents)
                {
                    TableRow row = new TableRow();
                    TableCell cell = new TableCell();

                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // TableCell.Text is written out without encoding, so the free-text values
                    // (number, customer and assignee names, status label) are HTML-encoded before
                    // assignment.
                    cell.Text = HttpUtility.HtmlEncode(i.Number);
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // Customer and Assignee are dereferenced directly, so each incident needs both
                    // loaded to render its row.
                    cell.Text = HttpUtility.HtmlEncode(i.Customer.DisplayName);
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    cell.Text = HttpUtility.HtmlEncode(i.Assignee.DisplayName);
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    cell.Text = HttpUtility.HtmlEncode(i.Status.Label);
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // Priority and the created date are produced by ToString and assigned without
                    // HTML encoding.
                    cell.Text = i.Priority.ToString();
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    row.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // Uses the default DateTime.ToString format for the current culture, not the
                    // DateFormatter used in the SLA summary rows.
                    cell.Text = i.CreatedDate.ToString();
                    row.Cells.Add(cell);

                    relatedIncidentsTable.Rows.Add(row);
                }
            }
        }


        /// <summary>
        /// Appends associated incidents, then problems, then changes, each row built by the
        /// matching GetAssociatedWorkItemRow overload. Each collection is checked separately for
        /// null or empty and skipped if so. The purchase itself is dereferenced, so it must not be
        /// null.
        /// </summary>
        private void FillAssociatedWorkItemsTable(Table associatedWorkItemsTable, Purchase purchase)
        {
            if (purchase.AssociatedIncidents != null && purchase.AssociatedIncidents.Count > 0)
            {
                foreach (Incident i in purchase.AssociatedIncidents)
                {
                    TableRow row = GetAssociatedWorkItemRow(i);
                    associatedWorkItemsTable.Rows.Add(row);
                }
            }

            // Problems always follow all incidents in the table, whatever their dates or numbers.
            if (purchase.AssociatedProblems != null && purchase.AssociatedProblems.Count > 0)
            {
                foreach (Problem p in purchase.AssociatedProblems)
                {
                    TableRow row = GetAssociatedWorkItemRow(p);
                    associatedWorkItemsTable.Rows.Add(row);
                }
            }

            // Changes come last, so the table is grouped by work item type in a fixed order.
            if (purchase.AssociatedChanges != null && purchase.AssociatedChanges.Count > 0)
            {
                foreach (Change ch in purchase.AssociatedChanges)
                {
                    TableRow row = GetAssociatedWorkItemRow(ch);
                    associatedWorkItemsTable.Rows.Add(row);
                }
            }
        }

        #endregion Private Methods
        #endregion Methods
    }
}
