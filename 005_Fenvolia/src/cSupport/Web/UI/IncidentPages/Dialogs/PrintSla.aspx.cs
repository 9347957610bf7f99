/*
 * Builds a printable SLA report for one incident. Page_Load reads the incident ID from the query
 * string and loads the incident with a load span that requests the SLA matrix fields the page
 * reads. It then fills the time zone, effective SLA, history grid, summary table and
 * next-escalation literals. PopulateSummary walks every SLA matrix and passes each one to per-type
 * Populate methods, which call CreateSummaryRow or CreateEmergencySummaryRow for each level whose
 * expected date is set. The fields status and isFirstMatrix are shared with the row builders, so
 * they must be set before rows are built; DateTime.MinValue stands for "not set" throughout.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Data.Proxy;

using Telerik.Web.UI;


namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    /// <summary>
    /// Print dialog for an incident's SLA history. ASP.NET assigns the protected control fields
    /// below from the markup controls with matching IDs, so renaming a field also requires renaming
    /// the markup ID.
    /// </summary>
    public class PrintSla : PrintPage
    {
        /// <summary>
        /// Set in Page_Load from the loaded incident and read by both row builders, so it must be
        /// assigned before PopulateSummary runs.
        /// </summary>
        protected IncidentStatus status;
        /// <summary>
        /// Starts false in Page_Load and is overwritten per matrix inside PopulateSummary.
        /// </summary>
        protected bool isFirstMatrix;
        protected HtmlForm frmPrintIncident;
        protected Literal ltlTimeZone;
        protected Literal txtEffectiveSLA;
        protected HtmlTableCell tdNexEscalatin;
        protected Label lblNextEscalation;
        protected Literal ltlNextEscalationDate;
        protected Literal ltlNextEscalationEvent;
        /// <summary>
        /// Gets its date formatter and its data table in Page_Load; the table comes from the SLA
        /// details service, not from the loaded matrices.
        /// </summary>
        protected HistoryGrid idSlaHistory;
        /// <summary>
        /// Receives every summary row in append order: the header, then each matrix's heading,
        /// level rows and separator, always in three columns.
        /// </summary>
        protected Table tblSummary;

        /// <summary>
        /// The order of steps matters: the load span must be complete before IncidentService.Get,
        /// and status must be set before PopulateSummary reads it through the row builders.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Encoded because Literal text is written to the response as raw HTML.
            this.ltlTimeZone.Text = this.Server.HtmlEncode(CurrentRepProxyService.TimeZone.Name);

            IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);

            // These CurrentSlaMatrix properties feed the next-escalation section at the bottom of
            // Page_Load.
            loadSpan.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
            loadSpan.CurrentSlaMatrix.EscalationType.Load = true;
            loadSpan.CurrentSlaMatrix.NextEscalationDate.Load = true;
            loadSpan.CurrentSlaMatrix.NextEscalationEvent.Load = true;
            // Number is passed to GetIncidentSlaDetails, EffectiveSla.Name goes to
            // txtEffectiveSLA, and Status.Type drives every closed-incident check on this page.
            loadSpan.Number.Load = true;
            loadSpan.EffectiveSla.EscalationType.Load = true;
            loadSpan.EffectiveSla.Name.Load = true;
            loadSpan.Status.Type.Load = true;
            loadSpan.Status.Label.Load = true;

            // AllSlaMatrices feeds the summary table; SetAllSlaMatricesLoadSpan adds the remaining
            // matrix flags and returns the same span object.
            loadSpan.AllSlaMatrices.EffectiveSla.LoadAllProperties();
            loadSpan = this.SetAllSlaMatricesLoadSpan(loadSpan);

            // A missing ID makes ToString throw a NullReferenceException and a non-numeric ID
            // makes int.Parse throw a FormatException; nothing here catches either one.
            Incident currentIncident = IncidentService.Get(int.Parse(Request.QueryString["ID"].ToString()), loadSpan);
            IncidentProxyService incidentService = new IncidentProxyService();

            // Must be assigned before PopulateSummary, because CreateSummaryRow and
            // CreateEmergencySummaryRow read this.status.
            this.status = currentIncident.Status;
            this.isFirstMatrix = false;

            // Gives the grid a date formatter for the dates in its table.
            this.idSlaHistory.DateFormatter = new DateFormatter();
            this.txtEffectiveSLA.Text = this.Server.HtmlEncode(currentIncident.EffectiveSla.Name);

            // Only the first table of the returned DataSet is bound. It is looked up by incident
            // number rather than by the query-string ID.
            this.idSlaHistory.DataSourceTable = incidentService.GetIncidentSlaDetails(currentIncident.Number).Tables[0];
            // Builds the whole summary table; it does not touch the next-escalation literals set
            // below.
            this.PopulateSummary(currentIncident.AllSlaMatrices);

            // No next escalation is shown when there is no pending event, when the pending event
            // is closure, or when the incident is closed, whatever the matrix still
            // holds.
            if (currentIncident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.None ||
                currentIncident.CurrentSlaMatrix.NextEscalationEvent == EscalationEvents.Closure ||
                currentIncident.Status.Type == IncidentStatusTypes.Closed)
            {
                // The date is cleared, so no trailing dash is shown; that suffix is only added
                // inside PopulateNextEscalation.
                this.ltlNextEscalationEvent.Text = "None";
                this.ltlNextEscalationDate.Text = string.Empty;
            }
            else
            {
                // Picks the event label from the flags and appends a dash to the date.
                this.PopulateNextEscalation(currentIncident);
            }
        }

        /// <summary>
        /// Walks the collection from the last index down to zero, so the highest-index matrix is
        /// drawn first, directly under the header. With three matrices the indices run 2, 1, 0;
        /// isFirstMatrix is true only for 2, and separators follow 2 and 1 but not 0. An empty
        /// collection leaves just the header row.
        /// </summary>
        protected void PopulateSummary(ServiceLevelAgreementMatrixCollection matrices)
        {
            this.PopulateHeaderRow();

            ServiceLevelAgreementMatrix matrix;
            for (int i = matrices.Count - 1; i >= 0; i--)
            {
                matrix = matrices[i];
                // isFirstMatrix is a field that CreateSummaryRow and CreateEmergencySummaryRow
                // read, so it must be set before the Populate calls below. It is true only for the
                // highest index, which is drawn first. Only that matrix has its pending rows
                // hidden when the incident is closed.
                this.isFirstMatrix = (i == (matrices.Count - 1));
                TableRow row = new TableRow();
                TableCell cell = new TableCell();
                // The heading spans all three columns so it lines up with the header. It shows
                // "**", the matrix creation date and the HTML-encoded generation message.
                cell.Text = string.Format("**{0} {1}", DateFormatter.FormatDate(matrix.CreatedDate), this.Server.HtmlEncode(matrix.GenerationMessage));
                cell.ColumnSpan = 3;
                row.Cells.Add(cell);
                this.tblSummary.Rows.Add(row);

                // Casts to int to compare with the EscalationTypes constants. Any other value
                // produces the heading with no level rows. Priority or reassignment rows come
                // first, then acknowledgment, then closure.
                switch ((int)matrix.EscalationType)
                {
                    case EscalationTypes.None:
                        this.PopulateAcknowledgmentSummary(matrix);
                        this.PopulateClosureSummary(matrix);
                        break;
                    case EscalationTypes.IncrementPriority:
                        this.PopulateIncrementSummary(matrix);
                        this.PopulateAcknowledgmentSummary(matrix);
                        this.PopulateClosureSummary(matrix);
                        break;
                    case EscalationTypes.Reassignment:
                        this.PopulateReassignmentSummary(matrix);
                        this.PopulateAcknowledgmentSummary(matrix);
                        this.PopulateClosureSummary(matrix);
                        break;
                    default:
                        break;
                }

                // Adds a thin dark one-pixel row only between matrices, never after the last one
                // drawn.
                if (i != 0)
                {
                    TableRow lineBreakRow = new TableRow();
                    lineBreakRow.Cells.Add(new TableCell());
                    lineBreakRow.Cells[0].ColumnSpan = 3;
                    lineBreakRow.Cells[0].Style.Add(HtmlTextWriterStyle.TextAlign, "center");
                    lineBreakRow.Cells[0].Style.Add(HtmlTextWriterStyle.FontSize, "1px");
                    lineBreakRow.Cells[0].Style.Add(HtmlTextWriterStyle.Height, "1px");
                    lineBreakRow.Cells[0].Style.Add(HtmlTextWriterStyle.BackgroundColor, "#444444");
                    this.tblSummary.Rows.Add(lineBreakRow);
                }
            }
        }

        /// <summary>
        /// Adds the single header row. Its three cells must stay in the same order as the cells
        /// that CreateSummaryRow and CreateEmergencySummaryRow append. The cell Text includes u
        /// tags because TableCell text is rendered as HTML.
        /// </summary>
        public void PopulateHeaderRow()
        {
            TableRow headerRow = new TableRow();
            TableCell escalationHeaderCell = new TableCell();
            TableCell expectedHeaderCell = new TableCell();
            TableCell actualHeaderCell = new TableCell();

            escalationHeaderCell.Text = "<u>Configured Levels</u>";
            escalationHeaderCell.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            escalationHeaderCell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");
            expectedHeaderCell.Text = "<u>Expected</u>";
            expectedHeaderCell.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            escalationHeaderCell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");
            actualHeaderCell.Text = "<u>Actual</u>";
            actualHeaderCell.Style.Add(HtmlTextWriterStyle.FontWeight, "bold");
            escalationHeaderCell.Style.Add(HtmlTextWriterStyle.FontStyle, "underline");

            headerRow.Cells.Add(escalationHeaderCell);
            headerRow.Cells.Add(expectedHeaderCell);
            headerRow.Cells.Add(actualHeaderCell);
            this.tblSummary.Rows.Add(headerRow);
        }

        /// <summary>
        /// Adds the priority-escalation rows in the order Low warning, Low, Medium warning, Medium,
        /// High warning, High, then the emergency entries. Durations are in minutes: a warning row
        /// shows threshold minus warning interval, so a 240-minute threshold with a 60-minute
        /// interval shows 180 minutes, or 3 hrs.
        /// </summary>
        protected void PopulateIncrementSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool matrixClosed = false;
            DateTime closedDate = DateTime.MinValue;

            // A non-empty change message marks the matrix as closed. A null message also counts,
            // since null != string.Empty. The closed flag decides whether unreached levels are
            // hidden.
            if (matrix.ChangeMessage != string.Empty)
            {
                matrixClosed = true;
                closedDate = matrix.ModifiedDate;
            }

            // Each level gets a row only when its expected date was set, so levels the matrix
            // never scheduled are left out.
            if (matrix.LowWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Low Warning", (matrix.EffectiveSla.LowPriorityThreshold - matrix.EffectiveSla.LowPriorityWarningInterval),
                                      matrix.LowWarningExpected, matrix.LowWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.LowExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Low", matrix.EffectiveSla.LowPriorityThreshold, matrix.LowExpected, matrix.LowActual,
                                      closedDate, matrixClosed, false);
            }

            if (matrix.MediumWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Medium Warning",
                                      (matrix.EffectiveSla.MediumPriorityThreshold - matrix.EffectiveSla.MediumPriorityWarningInterval),
                                      matrix.MediumWarningExpected, matrix.MediumWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.MediumExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Medium", matrix.EffectiveSla.MediumPriorityThreshold, matrix.MediumExpected, matrix.MediumActual,
                                      closedDate, matrixClosed, false);
            }

            if (matrix.HighWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("High Warning",
                                      (matrix.EffectiveSla.HighPriorityThreshold - matrix.EffectiveSla.HighPriorityWarningInterval),
                                      matrix.HighWarningExpected, matrix.HighWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.HighExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("High", matrix.EffectiveSla.HighPriorityThreshold, matrix.HighExpected, matrix.HighActual,
                                      closedDate, matrixClosed, false);
            }

            // The occurrence count is 1-based and advances for every entry, including skipped
            // ones, so each label keeps its entry's position. With three entries where the second
            // has no expected date, the rows read "1 out of 3" and "3 out of 3".
            int occurrence = 1;
            foreach (ServiceLevelAgreementMatrixEmergencyEntry entry in matrix.EmergencyEntries)
            {
                if (entry.EmergencyExpected != DateTime.MinValue)
                {
                    // A warning row is only considered inside an entry that has an expected date,
                    // and it is placed before that entry's main row.
                    if (entry.EmergencyWarningExpected != DateTime.MinValue)
                    {
                        this.CreateEmergencySummaryRow("Emergency Warning",
                                                       (matrix.EffectiveSla.EmergencyPriorityThreshold - matrix.EffectiveSla.EmergencyPriorityWarningInterval),
                                                       entry.EmergencyWarningExpected, entry.EmergencyWarningActual, closedDate,
                                                       matrixClosed, matrix.EmergencyEntries.Count, occurrence, true);
                    }
                    this.CreateEmergencySummaryRow("Emergency", matrix.EffectiveSla.EmergencyPriorityThreshold,
                                                   entry.EmergencyExpected, entry.EmergencyActual, closedDate, matrixClosed,
                                                   matrix.EmergencyEntries.Count, occurrence, false);
                }
                occurrence++;
            }
        }

        /// <summary>
        /// Adds reassignment rows for the four auto-route levels. Each level gets its warning row
        /// first, then its main row, and only when the matching expected date is set. It uses the
        /// same closed-matrix test as the other Populate methods.
        /// </summary>
        protected void PopulateReassignmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool matrixClosed = false;
            DateTime closedDate = DateTime.MinValue;

            if (matrix.ChangeMessage != string.Empty)
            {
                matrixClosed = true;
                closedDate = matrix.ModifiedDate;
            }

            if (matrix.FirstAutoRouteWarningExpected != DateTime.MinValue)
            {
                // The warning duration is the first auto-route threshold minus its warning
                // interval, in minutes.
                this.CreateSummaryRow("Reassignment 1 Warning", (matrix.EffectiveSla.FirstAutoRouteThreshold - matrix.EffectiveSla.FirstAutoRouteWarningInterval),
                                      matrix.FirstAutoRouteWarningExpected, matrix.FirstAutoRouteWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.FirstAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 1", matrix.EffectiveSla.FirstAutoRouteThreshold, matrix.FirstAutoRouteExpected,
                                      matrix.FirstAutoRouteActual, closedDate, matrixClosed, false);
            }

            if (matrix.SecondAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 2 Warning",
                                      (matrix.EffectiveSla.SecondAutoRouteThreshold - matrix.EffectiveSla.SecondAutoRouteWarningInterval),
                                      matrix.SecondAutoRouteWarningExpected, matrix.SecondAutoRouteWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.SecondAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 2", matrix.EffectiveSla.SecondAutoRouteThreshold, matrix.SecondAutoRouteExpected,
                                      matrix.SecondAutoRouteActual, closedDate, matrixClosed, false);
            }

            if (matrix.ThirdAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 3 Warning",
                                      (matrix.EffectiveSla.ThirdAutoRouteThreshold - matrix.EffectiveSla.ThirdAutoRouteWarningInterval),
                                      matrix.ThirdAutoRouteWarningExpected, matrix.ThirdAutoRouteWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.ThirdAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 3", matrix.EffectiveSla.ThirdAutoRouteThreshold, matrix.ThirdAutoRouteExpected,
                                      matrix.ThirdAutoRouteActual, closedDate, matrixClosed, false);
            }

            if (matrix.FourthAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 4 Warning",
                                      (matrix.EffectiveSla.FourthAutoRouteThreshold - matrix.EffectiveSla.FourthAutoRouteWarningInterval),
                                      matrix.FourthAutoRouteWarningExpected, matrix.FourthAutoRouteWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.FourthAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Reassignment 4", matrix.EffectiveSla.FourthAutoRouteThreshold, matrix.FourthAutoRouteExpected,
                                      matrix.FourthAutoRouteActual, closedDate, matrixClosed, false);
            }
        }

        /// <summary>
        /// Adds the closure warning row and the closure row, each only when its expected date is
        /// set. The closed flag comes from the change message, as in the other Populate methods.
        /// </summary>
        protected void PopulateClosureSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool matrixClosed = false;
            DateTime closedDate = DateTime.MinValue;

            if (matrix.ChangeMessage != string.Empty)
            {
                matrixClosed = true;
                closedDate = matrix.ModifiedDate;
            }

            if (matrix.ClosureWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Closure Warning", (matrix.EffectiveSla.ClosureExceededThreshold - matrix.EffectiveSla.ClosureWarningInterval),
                                      matrix.ClosureWarningExpected, matrix.ClosureWarningActual, closedDate, matrixClosed, true);
            }
            if (matrix.ClosureExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow("Closure", matrix.EffectiveSla.ClosureExceededThreshold, matrix.ClosureExpected,
                                      matrix.ClosureActual, closedDate, matrixClosed, false);
            }

        }

        /// <summary>
        /// Adds at most one acknowledgment row and only when the acknowledgement feature is
        /// enabled; there is no warning row for this level.
        /// </summary>
        protected void PopulateAcknowledgmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            if (SysConfig.Incident.Features.AcknowledgementEnabled)
            {
                bool matrixClosed = false;
                DateTime closedDate = DateTime.MinValue;

                if (matrix.ChangeMessage != string.Empty)
                {
                    matrixClosed = true;
                    closedDate = matrix.ModifiedDate;
                }

                if (matrix.AcknowledgmentExpected != DateTime.MinValue)
                {
                    // Passes allowMet as true, so this is the only summary row that can read "Met"
                    // as well as "Missed".
                    this.CreateSummaryRow("Acknowledgment", matrix.EffectiveSla.AcknowledgmentExceededThreshold, matrix.AcknowledgmentExpected,
                                          matrix.AcknowledgmentActual, closedDate, matrixClosed, false, true);
                }
            }
        }

        /// <summary>
        /// With allowMet false, a reached non-warning level always reads "&lt;date&gt; Missed".
        /// </summary>
        protected void CreateSummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual,
                                        DateTime closedDate, bool matrixClosed, bool isWarning)
        {
            this.CreateSummaryRow(escalation, escalationDuration, expected, actual, closedDate, matrixClosed, isWarning, false);
        }

        /// <summary>
        /// Appends one three-cell row for a level. The label converts minutes to hours rounded to
        /// two places, so 90 shows as 1.5 hrs and 100 as 1.67 hrs. Warning rows show only the
        /// actual date; other rows add Met or Missed. closedDate is passed in but does not affect
        /// the output.
        /// </summary>
        protected void CreateSummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual,
            DateTime closedDate, bool matrixClosed, bool isWarning, bool allowMet)
        {
            TableRow row = new TableRow();
            TableCell escalationCell = new TableCell();
            TableCell expectedCell = new TableCell();
            TableCell actualCell = new TableCell();

            escalationCell.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(((double)escalationDuration / 60.0), 2));
            // For a closed matrix, or the top matrix of a closed incident, a level
            // appears only if it was actually reached. In every other case the row is always
            // shown, with an empty Actual cell until the level is reached.
            if (matrixClosed ||
                (isFirstMatrix && this.status.Type == IncidentStatusTypes.Closed))
            {
                // In the closed case a row is written only for a level that was actually reached;
                // otherwise nothing is appended.
                if (actual != DateTime.MinValue)
                {
                    expectedCell.Text = DateFormatter.FormatDate(expected);
                    if (!isWarning)
                    {
                        // Met requires the actual time to be strictly earlier than expected. An
                        // actual time equal to the expected time counts as Missed.
                        actualCell.Text = (allowMet) ? string.Format("{0} {1}", DateFormatter.FormatDate(actual), ((actual < expected) ? "Met" : "Missed"))
                                                     : string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                    row.Cells.Add(escalationCell);
                    row.Cells.Add(expectedCell);
                    row.Cells.Add(actualCell);
                    this.tblSummary.Rows.Add(row);
                }
            }
            else
            {
                expectedCell.Text = DateFormatter.FormatDate(expected);
                // Greater than MinValue is the same test as not equal here, since no DateTime is
                // smaller than MinValue.
                if (actual > DateTime.MinValue)
                {
                    if (!isWarning)
                    {
                        actualCell.Text = (allowMet) ? string.Format("{0} {1}", DateFormatter.FormatDate(actual), ((actual < expected) ? "Met" : "Missed"))
                                                     : string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        actualCell.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                }
                // In the open case the row is always appended, with an empty Actual cell when the
                // level is not reached.
                row.Cells.Add(escalationCell);
                row.Cells.Add(expectedCell);
                row.Cells.Add(actualCell);
                this.tblSummary.Rows.Add(row);
            }
        }

        /// <summary>
        /// Works like CreateSummaryRow for one emergency entry, with two differences. Non-warning
        /// rows add an "n out of max occurrences" line, and a reached non-warning row always reads
        /// Missed, since there is no allowMet path.
        /// </summary>
        protected void CreateEmergencySummaryRow(string escalation, int escalationDuration, DateTime expected, DateTime actual,
            DateTime closedDate, bool matrixClosed, int max, int occurrence, bool isWarning)
        {
            TableRow row = new TableRow();
            TableCell escalationCell = new TableCell();
            TableCell expectedCell = new TableCell();
            TableCell actualCell = new TableCell();

            escalationCell.Text = string.Format("&nbsp;&nbsp;&nbsp;{0}: {1} hrs", escalation, Math.Round(((double)escalationDuration / 60.0), 2));
            if (!isWarning)
            {
                // For the second of three entries with a 60-minute threshold, the label becomes
                // "Emergency: 1 hrs" and then, on a new line, "2 out of 3 occurrences".
                escalationCell.Text = string.Format("{0}<br />&nbsp;&nbsp;&nbsp;{1} out of {2} occurrences", escalationCell.Text, occurrence, max);
            }

            row.Style.Add(HtmlTextWriterStyle.BorderColor, "#transparent");
            // Uses the same hide-unreached rule as CreateSummaryRow, based on matrixClosed,
            // isFirstMatrix and the incident status.
            if (matrixClosed ||
                (isFirstMatrix && this.status.Type == IncidentStatusTypes.Closed))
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
                    row.Cells.Add(escalationCell);
                    row.Cells.Add(expectedCell);
                    row.Cells.Add(actualCell);
                    this.tblSummary.Rows.Add(row);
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
                row.Cells.Add(escalationCell);
                row.Cells.Add(expectedCell);
                row.Cells.Add(actualCell);
                this.tblSummary.Rows.Add(row);
            }
        }

        /// <summary>
        /// Sets the load flag for every matrix property the summary reads: the expected and actual
        /// times for each level, the type, the heading data, and ModifiedDate and ChangeMessage for
        /// the closed test. It changes the span passed in and returns that same instance. A matrix
        /// property newly read by the summary code is requested here.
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
            // The emergency entries are requested as a whole collection; each entry supplies its
            // own expected and actual times.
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
            loadSpan.AllSlaMatrices.NextEscalationDate.Load = true;
            loadSpan.AllSlaMatrices.NextEscalationEvent.Load = true;
            loadSpan.AllSlaMatrices.EscalationType.Load = true;
            // CreatedDate and GenerationMessage supply the per-matrix heading text in
            // PopulateSummary.
            loadSpan.AllSlaMatrices.CreatedDate.Load = true;
            loadSpan.AllSlaMatrices.EffectiveSla.Load = true;
            loadSpan.AllSlaMatrices.ModifiedDate.Load = true;
            loadSpan.AllSlaMatrices.ChangeMessage.Load = true;
            loadSpan.AllSlaMatrices.GenerationMessage.Load = true;
            loadSpan.AllSlaMatrices.AcknowledgmentActual.Load = true;
            loadSpan.AllSlaMatrices.AcknowledgmentExpected.Load = true;

            return loadSpan;
        }

        /// <summary>
        /// Treats NextEscalationEvent as bit flags. The first matching branch in the fixed order
        /// sets the label. A Warning flag then appends " Warning", and a non-empty date gets a
        /// trailing " -". The label names the priority the incident moves to, so a Medium|Warning
        /// event shows "High Priority Warning".
        /// </summary>
        public void PopulateNextEscalation(Incident CurrentIncident)
        {
            if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Low) > 0)
            {
                // The Low flag means the incident is due to move up, so the label names the next
                // priority up.
                this.ltlNextEscalationEvent.Text = "Medium Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Medium) > 0)
            {
                this.ltlNextEscalationEvent.Text = "High Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.High) > 0)
            {
                // Both the High and the Emergency flag show "Emergency Priority".
                this.ltlNextEscalationEvent.Text = "Emergency Priority";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Emergency) > 0)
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
            else if (SysConfig.Incident.Features.AcknowledgementEnabled &&
                    ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Closure) > 0))
            {
                this.ltlNextEscalationEvent.Text = "Closure";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }
            else if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Acknowledgment) > 0)
            {
                this.ltlNextEscalationEvent.Text = "Acknowledgment";
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }

            // Appended to whichever label was chosen above; the date is set again to the same
            // value.
            if ((CurrentIncident.CurrentSlaMatrix.NextEscalationEvent & EscalationEvents.Warning) > 0)
            {
                this.ltlNextEscalationEvent.Text = string.Format("{0} {1}", this.ltlNextEscalationEvent.Text, "Warning");
                this.ltlNextEscalationDate.Text = DateFormatter.FormatDate(CurrentIncident.CurrentSlaMatrix.NextEscalationDate);
            }

            // Adds the " -" separator only when a date was written, so a row with no date shows no
            // stray dash.
            if (this.ltlNextEscalationDate.Text != string.Empty)
            {
                this.ltlNextEscalationDate.Text = string.Format("{0} -", this.ltlNextEscalationDate.Text);
            }
        }
    }
}
