/*
 * Renders the SLA section of a printed work item: a table of scan records, the label and date of
 * an incident's next escalation, and a summary table of its SLA matrices. PopulateSummary drives
 * the summary. It first writes a header row through PopulateHeaderRow, then for each matrix writes
 * a caption row and the rows produced by the increment, reassignment, acknowledgment and closure
 * helpers that the matrix's escalation type selects. The increment, reassignment and closure
 * helpers share one pattern: a level is shown only when its expected date is not
 * DateTime.MinValue, and each shown level goes to CreateSummaryRow or CreateEmergencySummaryRow
 * with its configured level, expected and actual dates and a modification marker. All summary rows
 * are appended to tblSummary in call order, so the header must be written before any matrix rows.
 */
namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using Config = Fenvolia.cSupport.Data.Proxy.Config;

    public partial class PrintWorkItemControl : PrintControl
    {
        /// <summary>
        /// Appends one row to scansTable for each row in the first DataTable of dataSet. Each row
        /// has seven cells: scan date, spacer, title, spacer, machine name, spacer, rep name.
        /// </summary>
        private void FillScansTable(Table scansTable, DataSet dataSet)
        {
            // A null DataSet, a DataSet with no tables, or an empty first table adds nothing and
            // leaves scansTable as it was. Any tables after the first are ignored.
            if (dataSet != null &&
                dataSet.Tables.Count > 0 &&
                dataSet.Tables[0].Rows.Count > 0)
            {
                foreach (DataRow row in dataSet.Tables[0].Rows)
                {
                    TableRow tableRow = new TableRow();
                    TableCell cell = new TableCell();

                    // Text columns get a 1% width with wrapping turned off, so each column shrinks
                    // to its content and stays on one line.
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // A null DT_SCAN leaves the date cell empty but still adds it, which keeps the
                    // remaining cells in their columns.
                    if (!row.IsNull("DT_SCAN"))
                    {
                        var time = (DateTime)row["DT_SCAN"];
                        cell.Text = DateFormatter.FormatDate(time);
                    }
                    tableRow.Cells.Add(cell);

                    // A 1-pixel spacer cell separates each pair of data columns.
                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    tableRow.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    // The text columns are HTML-encoded before being set as cell text. A DBNull
                    // value turns into an empty string through ToString.
                    cell.Text = HttpUtility.HtmlEncode(row["TITLE"].ToString());
                    tableRow.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    tableRow.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    cell.Text = HttpUtility.HtmlEncode(row["MACHINE_NAME"].ToString());
                    tableRow.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Pixel(1);
                    cell.Text = "&nbsp";
                    tableRow.Cells.Add(cell);

                    cell = new TableCell();
                    cell.Width = Unit.Percentage(1);
                    cell.Wrap = false;
                    cell.Text = HttpUtility.HtmlEncode(row["REP_NAME"].ToString());
                    tableRow.Cells.Add(cell);

                    scansTable.Rows.Add(tableRow);
                }
            }
        }

        /// <summary>
        /// Sets ltlNextEscalationEvent and ltlNextEscalationDate from the flags in the incident's
        /// current SLA matrix. The tests run in a fixed order and only the first matching flag
        /// chooses the label, so a value holding both FirstAutoRoute and Closure shows
        /// "Reassignment 1".
        /// </summary>
        public void PopulateNextEscalation(Incident CurrentIncident)
        {
            if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.EscalatedFromLowToMedPriority) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Medium Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.EscalatedFromMedToHighPriority) > 0)
            {
                this.ltlNextEscalationEvent.Text = "High Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.EscalatedFromHighToEmergency) > 0)
            {
                // EscalatedFromHighToEmergency and EmergencyEscalation both produce the label
                // "Emergency Priority".
                this.ltlNextEscalationEvent.Text = "Emergency Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.EmergencyEscalation) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Emergency Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.FirstAutoRoute) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Reassignment 1";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.SecondAutoRoute) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Reassignment 2";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.ThirdAutoRoute) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Reassignment 3";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.FourthAutoRoute) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Reassignment 4";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Closure) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Closure";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if (Config.SysConfig.Incident.Features.AcknowledgementEnabled)
            {
                // Acknowledgment is checked only when the acknowledgement feature is enabled and
                // none of the earlier flags matched. If nothing matches, both literals keep
                // whatever text they already had.
                if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Acknowledgment) > 0)
                {
                    this.ltlNextEscalationEvent.Text = "Acknowledgment";
                    this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
                }
            }

            // Warning is tested apart from the chain and appends to the chosen label. For example,
            // EscalatedFromMedToHighPriority combined with Warning gives "High Priority Warning".
            // If no label was set and the literal was empty, the result is " Warning" with a
            // leading space.
            if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Warning) > 0)
            {
                this.ltlNextEscalationEvent.Text = string.Format("{0} {1}", this.ltlNextEscalationEvent.Text, "Warning");
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }

            // A non-empty date gets a trailing " -", so a formatted date D becomes "D -". An empty
            // date is left empty, with no dangling dash.
            if (this.ltlNextEscalationDate.Text != string.Empty)
            {
                this.ltlNextEscalationDate.Text = string.Format("{0} -", this.ltlNextEscalationDate.Text);
            }
        }

        /// <summary>
        /// Writes the column headings, then one block per matrix, walking the collection from its
        /// last element to its first. With three matrices the blocks come out in index order 2, 1,
        /// 0.
        /// </summary>
        protected void PopulateSummary(ServiceLevelAgreementMatrixCollection matrices)
        {
            PopulateHeaderRow();

            for (int i = matrices.Count - 1; i >= 0; i--)
            {
                ServiceLevelAgreementMatrix matrix = matrices[i];
                // isFirstMatrix is true only on the first pass, which handles the element at Count
                // - 1. It is set before that matrix's rows are built.
                isFirstMatrix = i == matrices.Count - 1;

                TableRow headerRow = new TableRow();
                TableCell cell = new TableCell();
                // The caption row shows "**", then the matrix's formatted creation date and its
                // generation message, spanning all three summary columns.
                cell.Text = string.Format("**{0} {1}",
                                          DateFormatter.FormatDate(matrix.CreatedDate),
                                          matrix.GenerationMessage);
                cell.ColumnSpan = 3;
                headerRow.Cells.Add(cell);
                tblSummary.Rows.Add(headerRow);

                // The escalation type is cast to int and compared with the EscalationTypes
                // constants. Any other value gets only the caption row and no level rows.
                // Acknowledgment and closure rows follow the type-specific rows in every handled
                // case.
                switch ((int)matrix.EscalationType)
                {
                    case EscalationTypes.IncrementPriority:
                        PopulateIncrementSummary(matrix);
                        PopulateAcknowledgmentSummary(matrix);
                        PopulateClosureSummary(matrix);
                        break;
                    case EscalationTypes.Reassignment:
                        PopulateReassignmentSummary(matrix);
                        PopulateAcknowledgmentSummary(matrix);
                        PopulateClosureSummary(matrix);
                        break;
                    case EscalationTypes.None:
                        PopulateAcknowledgmentSummary(matrix);
                        PopulateClosureSummary(matrix);
                        break;
                }

                // A thin dark separator row is added after every block except the one for index 0.
                // Because that block is written last, no separator ends the table.
                if (i != 0)
                {
                    TableRow spacer = new TableRow();
                    spacer.Cells.Add(new TableCell());
                    spacer.Cells[0].ColumnSpan = 3;
                    // The font size and height are both set to 1px so the row draws as a narrow
                    // #444444 line across the three columns.
                    spacer.Cells[0].Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                    spacer.Cells[0].Style.Add(HtmlTextWriterStyle.FontSize, "1px");
                    spacer.Cells[0].Style.Add(HtmlTextWriterStyle.Height, "1px");
                    spacer.Cells[0].Style.Add(HtmlTextWriterStyle.BackgroundColor, "#444444");
                    this.tblSummary.Rows.Add(spacer);
                }
            }
        }

        /// <summary>
        /// Adds the three column headings (Configured Levels, Expected, Actual) as the next row of
        /// tblSummary. PopulateSummary calls it before any matrix rows so the headings come first.
        /// </summary>
        public void PopulateHeaderRow()
        {
            TableRow headerRow = new TableRow();
            TableCell cell = new TableCell();
            TableCell cell1 = new TableCell();
            TableCell cell2 = new TableCell();
            // The headings are underlined with <u> markup inside the cell text and made bold
            // through inline styles.
            cell.Text = "<u>Configured Levels</u>";
            cell.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            cell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");
            cell1.Text = "<u>Expected</u>";
            cell1.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            cell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");
            cell2.Text = "<u>Actual</u>";
            cell2.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            cell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");
            headerRow.Cells.Add(cell);
            headerRow.Cells.Add(cell1);
            headerRow.Cells.Add(cell2);
            this.tblSummary.Rows.Add(headerRow);
        }

        /// <summary>
        /// Adds rows for the priority levels in a fixed order: low warning, low, medium warning,
        /// medium, high warning, high, then the emergency entries. Each level pairs its configured
        /// threshold with the matrix's expected and actual dates.
        /// </summary>
        protected void PopulateIncrementSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool ismodified = false;
            DateTime modDate = DateTime.MinValue;

            // Any ChangeMessage other than the empty string marks every row as modified and passes
            // ModifiedDate along, and that includes a null message. Otherwise modDate stays
            // DateTime.MinValue and ismodified stays false.
            if (matrix.ChangeMessage != string.Empty)
            {
                ismodified = true;
                modDate = matrix.ModifiedDate;
            }

            // DateTime.MinValue in an expected date means the level is not scheduled, so it gets
            // no row.
            if (matrix.LowWarningExpected != DateTime.MinValue)
            {
                // A warning row's configured level is the threshold minus the warning interval.
                // For example, a threshold of 8 with a warning interval of 2 gives 6. The final
                // true marks the row as a warning row.
                CreateSummaryRow("Low Warning",
                         matrix.EffectiveSla.LowPriorityThreshold -
                         matrix.EffectiveSla.LowPriorityWarningInterval,
                         matrix.LowWarningExpected,
                         matrix.LowWarningActual,
                         modDate,
                         ismodified,
                         true);
            }

            if (matrix.LowExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Low",
                         matrix.EffectiveSla.LowPriorityThreshold,
                         matrix.LowExpected,
                         matrix.LowActual,
                         modDate,
                         ismodified,
                         false);
            }

            if (matrix.MediumWarningExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Medium Warning",
                         matrix.EffectiveSla.MediumPriorityThreshold -
                         matrix.EffectiveSla.MediumPriorityWarningInterval,
                         matrix.MediumWarningExpected,
                         matrix.MediumWarningActual,
                         modDate,
                         ismodified,
                         true);
            }

            if (matrix.MediumExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Medium",
                         matrix.EffectiveSla.MediumPriorityThreshold,
                         matrix.MediumExpected,
                         matrix.MediumActual,
                         modDate,
                         ismodified,
                         false);
            }

            if (matrix.HighWarningExpected != DateTime.MinValue)
            {
                CreateSummaryRow("High Warning",
                         matrix.EffectiveSla.HighPriorityThreshold -
                         matrix.EffectiveSla.HighPriorityWarningInterval,
                         matrix.HighWarningExpected,
                         matrix.HighWarningActual,
                         modDate,
                         ismodified,
                         true);
            }

            if (matrix.HighExpected != DateTime.MinValue)
            {
                CreateSummaryRow("High",
                         matrix.EffectiveSla.HighPriorityThreshold,
                         matrix.HighExpected,
                         matrix.HighActual,
                         modDate,
                         ismodified,
                         false);
            }

            // Emergency's use index to add entries.
            int i = 1;
            // The index i is 1-based and increases for every entry, including skipped ones, so it
            // always matches the entry's position in EmergencyEntries. The count passed along is
            // the full collection size, not the number of rows shown.
            foreach (ServiceLevelAgreementMatrixEmergencyEntry entry in matrix.EmergencyEntries)
            {
                // An entry with no expected emergency date is skipped entirely, even if it has a
                // warning date. When it is shown, its warning row comes before its main row.
                if (entry.EmergencyExpected != DateTime.MinValue)
                {
                    if (entry.EmergencyWarningExpected != DateTime.MinValue)
                    {
                        CreateEmergencySummaryRow("Emergency Warning",
                                matrix.EffectiveSla.EmergencyPriorityThreshold -
                                matrix.EffectiveSla.EmergencyPriorityWarningInterval,
                                entry.EmergencyWarningExpected,
                                entry.EmergencyWarningActual,
                                modDate,
                                ismodified,
                                matrix.EmergencyEntries.Count,
                                i,
                                true);
                    }

                    // Every emergency entry uses the same EffectiveSla emergency threshold. Only
                    // the expected and actual dates differ from entry to entry.
                    CreateEmergencySummaryRow("Emergency",
                            matrix.EffectiveSla.EmergencyPriorityThreshold,
                            entry.EmergencyExpected,
                            entry.EmergencyActual,
                            modDate,
                            ismodified,
                            matrix.EmergencyEntries.Count,
                            i,
                            false);
                }

                i++;
            }
        }

        /// <summary>
        /// Adds up to eight rows, one warning row and one main row for each of the four
        /// reassignment stages, in stage order. It uses the same modification and MinValue rules as
        /// the increment summary.
        /// </summary>
        protected void PopulateReassignmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool ismodified = false;
            DateTime modDate = DateTime.MinValue;

            if (matrix.ChangeMessage != string.Empty)
            {
                ismodified = true;
                modDate = matrix.ModifiedDate;
            }

            if (matrix.FirstAutoRouteWarningExpected != DateTime.MinValue)
            {
                // The warning level for each stage is that stage's threshold minus its warning
                // interval, and the final argument true marks the row as a warning row.
                CreateSummaryRow("Reassignment 1 Warning",
                                    matrix.EffectiveSla.FirstAutoRouteThreshold - matrix.EffectiveSla.FirstAutoRouteWarningInterval,
                                    matrix.FirstAutoRouteWarningExpected,
                                    matrix.FirstAutoRouteWarningActual,
                                    modDate,
                                    ismodified,
                                    true);
            }

            if (matrix.FirstAutoRouteExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 1",
                                    matrix.EffectiveSla.FirstAutoRouteThreshold,
                                    matrix.FirstAutoRouteExpected,
                                    matrix.FirstAutoRouteActual,
                                    modDate,
                                    ismodified,
                                    false);
            }

            if (matrix.SecondAutoRouteWarningExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 2 Warning",
                                    matrix.EffectiveSla.SecondAutoRouteThreshold - matrix.EffectiveSla.SecondAutoRouteWarningInterval,
                                    matrix.SecondAutoRouteWarningExpected,
                                    matrix.SecondAutoRouteWarningActual,
                                    modDate,
                                    ismodified,
                                    true);
            }

            if (matrix.SecondAutoRouteExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 2",
                                    matrix.EffectiveSla.SecondAutoRouteThreshold,
                                    matrix.SecondAutoRouteExpected,
                                    matrix.SecondAutoRouteActual,
                                    modDate,
                                    ismodified,
                                    false);
            }

            if (matrix.ThirdAutoRouteWarningExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 3 Warning",
                                    matrix.EffectiveSla.ThirdAutoRouteThreshold - matrix.EffectiveSla.ThirdAutoRouteWarningInterval,
                                    matrix.ThirdAutoRouteWarningExpected,
                                    matrix.ThirdAutoRouteWarningActual,
                                    modDate,
                                    ismodified,
                                    true);
            }

            if (matrix.ThirdAutoRouteExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 3",
                                    matrix.EffectiveSla.ThirdAutoRouteThreshold,
                                    matrix.ThirdAutoRouteExpected,
                                    matrix.ThirdAutoRouteActual,
                                    modDate,
                                    ismodified,
                                    false);
            }

            if (matrix.FourthAutoRouteWarningExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 4 Warning",
                                    matrix.EffectiveSla.FourthAutoRouteThreshold - matrix.EffectiveSla.FourthAutoRouteWarningInterval,
                                    matrix.FourthAutoRouteWarningExpected,
                                    matrix.FourthAutoRouteWarningActual,
                                    modDate,
                                    ismodified,
                                    true);
            }

            if (matrix.FourthAutoRouteExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Reassignment 4",
                                    matrix.EffectiveSla.FourthAutoRouteThreshold,
                                    matrix.FourthAutoRouteExpected,
                                    matrix.FourthAutoRouteActual,
                                    modDate,
                                    ismodified,
                                    false);
            }
        }

        /// <summary>
        /// Adds the closure warning row and the closure row. PopulateSummary calls this for every
        /// handled escalation type, so these rows end each matrix block.
        /// </summary>
        protected void PopulateClosureSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool ismodified = false;
            DateTime modDate = DateTime.MinValue;

            if (matrix.ChangeMessage != string.Empty)
            {
                ismodified = true;
                modDate = matrix.ModifiedDate;
            }

            if (matrix.ClosureWarningExpected != DateTime.MinValue)
            {
                // The closure warning level is ClosureExceededThreshold minus
                // ClosureWarningInterval. For example, a threshold of 40 with an interval of 8
                // gives 32.
                CreateSummaryRow("Closure Warning",
                                 matrix.EffectiveSla.ClosureExceededThreshold -
                                 matrix.EffectiveSla.ClosureWarningInterval,
                                 matrix.ClosureWarningExpected,
                                 matrix.ClosureWarningActual,
                                 modDate,
                                 ismodified,
                                 true);
            }

            // The closure row is shown only when ClosureExpected is set. Whether the warning row
            // appears depends only on its own expected date.
            if (matrix.ClosureExpected != DateTime.MinValue)
            {
                CreateSummaryRow("Closure",
                                 matrix.EffectiveSla.ClosureExceededThreshold,
                                 matrix.ClosureExpected,
                                 matrix.ClosureActual,
                                 modDate,
                                 ismodified,
                                 false);
            }
        }
    }
}
