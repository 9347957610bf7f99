/*
 * Renders a dialog for one incident, picked by the ID query-string value, that shows each SLA
 * matrix recorded for it and its SLA history. Page_Load builds a load span naming the incident,
 * status and matrix fields to fetch, loads the incident through IncidentService, then fills the
 * summary table and points the history viewer and two popup links at that incident.
 * PopulateSummary walks the matrices from the last in the collection to the first and, by
 * escalation type, calls the Populate helpers. Each helper adds rows through CreateSummaryRow or
 * CreateEmergencySummaryRow. Those row builders share page fields: the incident status, the
 * isFirstMatrix flag and a colorRow toggle that shades alternate rows. A radio list switches the
 * view between the summary tables and the history viewer.
 */
#region

using System;
using System.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Enums;
using Fenvolia.cSupport.Services;
using Config = Fenvolia.cSupport.Data.Proxy.Config;
using HistoryTypes = Fenvolia.cSupport.Enums.HistoryTypes;

#endregion

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    /// <summary>
    /// Dialog that shows the effective SLA history of an incident.
    /// </summary>
    public class EffectiveSla : LicensedPageBase
    {
        #region Controls

        /// <summary>
        /// Server controls bound to the page markup; the code below fills tblSummary and
        /// hoursOfOpTable, sets slaName and the two links, and toggles visibility between the
        /// summary group and divHistoryViewer.
        /// </summary>
        protected System.Web.UI.WebControls.Literal ltlWindowTitle;
        protected System.Web.UI.WebControls.Literal ltlDialogTitle;
        protected System.Web.UI.WebControls.Label lblFiltered;
        protected System.Web.UI.WebControls.Label numberLbl;
        protected System.Web.UI.WebControls.Table hoursOfOpTable;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divHistoryViewer;
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm frmEffectiveSLA;
        protected System.Web.UI.ScriptManager ScriptManager;
        protected System.Web.UI.UpdatePanel updatePanel;
        protected System.Web.UI.WebControls.Label slaName;
        protected System.Web.UI.HtmlControls.HtmlTableRow uxtr_ViewSelection;
        protected System.Web.UI.WebControls.RadioButtonList rblSelection;
        protected System.Web.UI.WebControls.HyperLink linkHoursOfOp;
        protected System.Web.UI.WebControls.HyperLink linkPrint;
        protected System.Web.UI.WebControls.Table tblSummaryHeader;
        /// <summary>
        /// Shown and hidden together with tblSummary and tblSummaryHeader in SelectionChanged, so
        /// the three always share one visibility state.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlGenericControl idViewFrame;
        protected System.Web.UI.WebControls.Table tblSummary;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div1;
        /// <summary>
        /// Configured and loaded at the end of Page_Load with the incident number and the SLA
        /// history type; SelectionChanged shows it through divHistoryViewer.
        /// </summary>
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;

        #endregion

        #region Declarations

        /// <summary>
        /// Set in Page_Load before PopulateSummary runs; the row builders read status.Type, so both
        /// fields must be assigned before any summary row is created.
        /// </summary>
        protected global::Fenvolia.cSupport.Entities.Collections.ServiceLevelAgreementMatrixCollection matrices;
        protected global::Fenvolia.cSupport.Entities.IncidentStatus status;
        /// <summary>
        /// isFirstMatrix marks the matrix PopulateSummary is rendering first, colorRow alternates
        /// shading of summary rows, and colorDayRow alternates shading of hours-of-operation rows;
        /// all three start false on each request.
        /// </summary>
        protected bool isFirstMatrix, colorRow, colorDayRow;

        #endregion

        #region Local Methods

        /// <summary>
        /// Page load event, once page has been loaded this function is called.
        /// </summary>
        /// <param name="sender">Calling Object</param>
        /// <param name="e">Expected Event Arguments</param>
        protected void Page_Load(Object sender, EventArgs e)
        {
            /*
			 * PART I
			 * build the load span describing which incident and SLA
			 * properties are loaded from the database
			 */
            var als = new IncidentLoadSpan(false);
            // Every property of the current matrix's SLA is loaded, plus each day's start and end
            // times and the name of the incident's effective SLA, which SetSlaLabel and the hours
            // link use.
            als.CurrentSlaMatrix.EffectiveSla.LoadAllProperties();
            als.CurrentSlaMatrix.EscalationType.Load = true;
            als.Number.Load = true;
            als.EffectiveSla.EscalationType.Load = true;
            als.EffectiveSla.Name.Load = true;
            als.EffectiveSla.SundayStartTime.Load = true;
            als.EffectiveSla.SundayEndTime.Load = true;
            als.EffectiveSla.MondayStartTime.Load = true;
            als.EffectiveSla.MondayEndTime.Load = true;
            als.EffectiveSla.TuesdayStartTime.Load = true;
            als.EffectiveSla.TuesdayEndTime.Load = true;
            als.EffectiveSla.WednesdayStartTime.Load = true;
            als.EffectiveSla.WednesdayEndTime.Load = true;
            als.EffectiveSla.ThursdayStartTime.Load = true;
            als.EffectiveSla.ThursdayEndTime.Load = true;
            als.EffectiveSla.FridayStartTime.Load = true;
            als.EffectiveSla.FridayEndTime.Load = true;
            als.EffectiveSla.SaturdayStartTime.Load = true;
            als.EffectiveSla.SaturdayEndTime.Load = true;
            // The status type is what CreateSummaryRow and CreateEmergencySummaryRow compare
            // against Resolved and Closed when deciding how to render the first matrix.
            als.Status.Type.Load = true;
            als.Status.Label.Load = true;

            // The effective SLA of every matrix is fully loaded because the summary helpers read
            // its thresholds and warning intervals to label each row's duration.
            als.AllSlaMatrices.EffectiveSla.LoadAllProperties();
            // SetAllSlaMatricesLoadSpan adds the per-matrix date and message fields to the same
            // span object and returns it, so ils and als are one instance.
            var ils = SetAllSlaMatricesLoadSpan(als);


            // load the incident
            var incident = IncidentService.Get(
                int.Parse(this.Request.QueryString["ID"]),
                ils);

            // The ID query-string value must parse as an integer; int.Parse throws when it is
            // missing or not numeric, before any of these assignments run.
            this.matrices = incident.AllSlaMatrices;
            this.status = incident.Status;
            // Resetting the flags here ties the row shading and first-matrix test to this request
            // only.
            this.colorRow = this.colorDayRow = this.isFirstMatrix = false;
            // SetSlaLabel must run before the hours-of-operation link is built, because that link
            // carries slaName.Text as its NAME parameter.
            this.SetSlaLabel(incident.EffectiveSla.Name, incident.CurrentSlaMatrix.EscalationType);

            // populate summary
            this.PopulateSummary();

            //setup History 
            uxHistoryViewer.EntityType = SupportedHistoryEntities.Incident;
            // The viewer is given the entity type, history type and incident number before
            // LoadHistory, which it needs to know which history to fetch.
            uxHistoryViewer.HistoryType = HistoryTypes.SLAHistory;
            uxHistoryViewer.EntityNumber = incident.Number;
            uxHistoryViewer.LoadHistory();
            // set onclick events for link buttons 
            linkHoursOfOp.NavigateUrl = string.Format(
                "javascript:cSupport.openWindow( 'HoursOfOperation.aspx?ID={0}&" +
                "NAME={1}', 250, 315, 'winHoursOfOperationDialog', false, false, false, false, false, false, false );",
                incident.EffectiveSla.Identifier, EncodeForScriptUrl(slaName.Text));
            // Both links open a popup through the cSupport.openWindow script; the hours link
            // passes the effective SLA's identifier and encoded label, while the print link passes
            // the incident's own identifier.
            linkPrint.NavigateUrl = string.Format(
                "javascript:cSupport.openWindow( 'PrintSla.aspx?ID={0}', " +
                "600, 400, 'winPrintSlaDialog', false, false, true, false, true, false, true );",
                incident.Identifier);
        }

        /// <summary>
        /// The value is URL-encoded for the query string, escaped for a quoted script string, and
        /// then each percent sign is doubled. Browsers percent-decode a javascript: URL before
        /// running it, so without the last step the query-string escapes would be undone. For
        /// example, "A&amp;B" becomes "A%26B", then "A%2526B", and the script sees "A%26B" again. A
        /// null value yields an empty string.
        /// </summary>
        private static string EncodeForScriptUrl(string value)
        {
            // query-string encode, then escape for a quoted script string inside a javascript: URL
            return HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(value ?? string.Empty))
                .Replace("%", "%25");
        }

        /// <summary>
        /// Builds the label from the SLA name and the current matrix's escalation type, for example
        /// "Gold" with Priority gives "Gold Priority SLA"; any other type gives just "Gold SLA".
        /// </summary>
        public void SetSlaLabel(string name, EscalationTypes type)
        {
            if (type == EscalationTypes.Priority)
                slaName.Text = name + " Priority SLA";
            else if (type == EscalationTypes.Reassignment)
                slaName.Text = name + " Reassignment SLA";
            else if (type == EscalationTypes.Closure)
                slaName.Text = name + " Closure SLA";
            else
                slaName.Text = name + " SLA";
        }

        public void SelectionChanged(object sender, EventArgs e)
        {
            // A selected value of "Summary" shows the summary tables and hides the history; any
            // other value shows only the history viewer.
            if (rblSelection.Items[rblSelection.SelectedIndex].Value == "Summary")
            {
                this.tblSummary.Visible = true;
                this.tblSummaryHeader.Visible = true;
                this.idViewFrame.Visible = true;
                this.divHistoryViewer.Visible = false;
            }
            else
            {
                this.tblSummary.Visible = false;
                this.tblSummaryHeader.Visible = false;
                this.idViewFrame.Visible = false;
                this.divHistoryViewer.Visible = true;
            }
        }

        protected void PopulateSummary()
        {
            // Each matrix contributes a header row spanning three columns and then three-cell rows
            // whose widths of 40.5, 27.75 and 31.75 percent add up to 100.
            this.tblSummary.Width = System.Web.UI.WebControls.Unit.Percentage(97.3);
            // Walking backwards renders the last matrix in the collection first. If there are
            // three matrices, they appear in index order 2, 1, 0, and only index 2 is treated as
            // the first matrix.
            for (int i = this.matrices.Count - 1; i >= 0; i--)
            {
                // Shading restarts for each matrix, so every matrix's first summary row is
                // unshaded.
                this.colorRow = false;
                this.colorDayRow = false;
                // CreateSummaryRow uses this flag with the incident status; only the matrix
                // rendered first can have its rows reduced because the incident is resolved or
                // closed.
                this.isFirstMatrix = ((i == (this.matrices.Count - 1)) ? true : false);

                var matrix = matrices[i];

                System.Web.UI.WebControls.TableRow tableRow = new System.Web.UI.WebControls.TableRow();
                System.Web.UI.WebControls.TableCell tableCell = new System.Web.UI.WebControls.TableCell();

                // create date stamp cell
                tableCell.Text = string.Format(
                    "**{0} {1}",
                    DateFormatter.FormatDate(matrix.CreatedDate),
                    matrix.GenerationMessage);

                // add cell to row and row to table
                tableRow.Style.Add(System.Web.UI.HtmlTextWriterStyle.BorderStyle, "Solid");
                tableRow.Style.Add(System.Web.UI.HtmlTextWriterStyle.BorderColor, "transparent");

                // The header spans all three columns of the summary rows beneath it and shows the
                // matrix creation date followed by its generation message.
                tableCell.ColumnSpan = 3;
                tableRow.Cells.Add(tableCell);
                this.tblSummary.Rows.Add(tableRow);

                // Each escalation type adds its own rows and then the acknowledgment and closure
                // rows in that order; a matrix of any other type gets only its header row.
                switch ((int)matrix.EscalationType)
                {
                    // Closure matrices have no increment or reassignment stages, so only
                    // acknowledgment and closure rows follow the header.
                    case EscalationTypes.Closure:
                        // only add the acknowledgment summary if enabled
                        this.PopulateAcknowledgmentSummary(matrix);
                        // then add the closure
                        this.PopulateClosureSummary(matrix);
                        break;
                    // Priority matrices list their low, medium, high and emergency stages before
                    // acknowledgment and closure.
                    case EscalationTypes.Priority:
                        // populate increment summary (acknowledgment, low-emergency, closure)
                        this.PopulateIncrementSummary(matrix);
                        this.PopulateAcknowledgmentSummary(matrix);
                        this.PopulateClosureSummary(matrix);
                        break;
                    // Reassignment matrices list up to four route stages before acknowledgment and
                    // closure.
                    case EscalationTypes.Reassignment:
                        // populate reassignment summary (acknowledment, routes 1-4, closure)
                        this.PopulateReassignmentSummary(matrix);
                        this.PopulateAcknowledgmentSummary(matrix);
                        this.PopulateClosureSummary(matrix);
                        break;
                }

                // if this is not the last summary then add a spacer
                if (i != 0)
                {
                    // A thin dark row separates one matrix's block from the next; index 0 is
                    // rendered last, so it gets none.
                    System.Web.UI.WebControls.TableRow spacer = new System.Web.UI.WebControls.TableRow();
                    spacer.Cells.Add(new System.Web.UI.WebControls.TableCell());
                    spacer.Cells[0].ColumnSpan = 3;
                    spacer.Cells[0].Style.Add(System.Web.UI.HtmlTextWriterStyle.TextAlign, "center");
                    spacer.Cells[0].Style.Add(System.Web.UI.HtmlTextWriterStyle.FontSize, "1px");
                    spacer.Cells[0].Style.Add(System.Web.UI.HtmlTextWriterStyle.Height, "2px");
                    spacer.Cells[0].Style.Add(System.Web.UI.HtmlTextWriterStyle.BackgroundColor, "#444444");
                    this.tblSummary.Rows.Add(spacer);
                }
            }
        }

        protected void PopulateIncrementSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool isChanged = false;
            // A non-empty ChangeMessage marks the matrix as changed. That flag reaches
            // CreateSummaryRow as matrixClosed, which then adds only rows that have an actual
            // date. changedDate is passed along as well.
            DateTime changedDate = DateTime.MinValue;

            // determine if the matrix was modified
            if (matrix.ChangeMessage != string.Empty)
            {
                isChanged = true;
                changedDate = matrix.ModifiedDate;
            }

            // add low warning sumamry
            if (matrix.LowWarningExpected != DateTime.MinValue)
            {
                // Each stage gets a row only when its expected date was set, with
                // DateTime.MinValue meaning none. A warning row's duration is the threshold minus
                // the warning interval; a threshold of 240 with an interval of 30 gives 210, shown
                // as 3.5 hrs.
                this.CreateSummaryRow(
                    "Low Warning",
                    (matrix.EffectiveSla.LowPriorityThreshold - matrix.EffectiveSla.LowPriorityWarningInterval),
                    matrix.LowWarningExpected,
                    matrix.LowWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add low summary
            if (matrix.LowExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Low",
                    matrix.EffectiveSla.LowPriorityThreshold,
                    matrix.LowExpected,
                    matrix.LowActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // add medium warning summary
            if (matrix.MediumWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Medium Warning",
                    (matrix.EffectiveSla.MediumPriorityThreshold - matrix.EffectiveSla.MediumPriorityWarningInterval),
                    matrix.MediumWarningExpected,
                    matrix.MediumWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add medium summary
            if (matrix.MediumExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Medium",
                    matrix.EffectiveSla.MediumPriorityThreshold,
                    matrix.MediumExpected,
                    matrix.MediumActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // add high warning summary
            if (matrix.HighWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "High Warning",
                    (matrix.EffectiveSla.HighPriorityThreshold - matrix.EffectiveSla.HighPriorityWarningInterval),
                    matrix.HighWarningExpected,
                    matrix.HighWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add high summary
            if (matrix.HighExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "High",
                    matrix.EffectiveSla.HighPriorityThreshold,
                    matrix.HighExpected,
                    matrix.HighActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // create emergency summaries
            int i = 1;
            // i counts every entry, including skipped ones, and max is the full list count. With
            // three entries where the second has no expected date, the rows read "1 out of 3" and
            // "3 out of 3".
            foreach (var entry in matrix.EmergencyEntries)
            {
                // An entry with no expected emergency date adds no rows at all, not even a warning
                // row.
                if (entry.EmergencyExpected != System.DateTime.MinValue)
                {
                    // The warning row comes before its emergency row, and only when the entry has
                    // its own warning date.
                    if (entry.EmergencyWarningExpected != System.DateTime.MinValue)
                    {
                        // add emergency warning summary
                        this.CreateEmergencySummaryRow(
                            "Emergency Warning",
                            (matrix.EffectiveSla.EmergencyPriorityThreshold -
                             matrix.EffectiveSla.EmergencyPriorityWarningInterval),
                            entry.EmergencyWarningExpected,
                            entry.EmergencyWarningActual,
                            changedDate,
                            isChanged,
                            matrix.EmergencyEntries.Count,
                            i,
                            true);
                    }

                    // add emergency summary
                    this.CreateEmergencySummaryRow(
                        "Emergency",
                        matrix.EffectiveSla.EmergencyPriorityThreshold,
                        entry.EmergencyExpected,
                        entry.EmergencyActual,
                        changedDate,
                        isChanged,
                        matrix.EmergencyEntries.Count,
                        i,
                        false);
                }

                // The counter advances even for skipped entries, so the occurrence shown is the
                // entry's position in the list.
                i++;
            }
        }

        /// <summary>
        /// Follows the same pattern as PopulateIncrementSummary for the four auto-route stages,
        /// adding a warning row and then a route row for each stage whose expected date is set, in
        /// route order.
        /// </summary>
        protected void PopulateReassignmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool isChanged = false;
            DateTime changedDate = DateTime.MinValue;
            // determine if the matrix was modified
            if (matrix.ChangeMessage != string.Empty)
            {
                isChanged = true;
                changedDate = matrix.ModifiedDate;
            }

            // add first route warning summary
            if (matrix.FirstAutoRouteWarningExpected != DateTime.MinValue)
            {
                // Warning durations are the route threshold minus its warning interval; route rows
                // show the threshold itself, both treated as minutes by CreateSummaryRow.
                this.CreateSummaryRow(
                    "Reassignment 1 Warning",
                    (matrix.EffectiveSla.FirstAutoRouteThreshold - matrix.EffectiveSla.FirstAutoRouteWarningInterval),
                    matrix.FirstAutoRouteWarningExpected,
                    matrix.FirstAutoRouteWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add first route summary
            if (matrix.FirstAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 1",
                    matrix.EffectiveSla.FirstAutoRouteThreshold,
                    matrix.FirstAutoRouteExpected,
                    matrix.FirstAutoRouteActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // add second route warning summary
            if (matrix.SecondAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 2 Warning",
                    (matrix.EffectiveSla.SecondAutoRouteThreshold - matrix.EffectiveSla.SecondAutoRouteWarningInterval),
                    matrix.SecondAutoRouteWarningExpected,
                    matrix.SecondAutoRouteWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add second route summary
            if (matrix.SecondAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 2",
                    matrix.EffectiveSla.SecondAutoRouteThreshold,
                    matrix.SecondAutoRouteExpected,
                    matrix.SecondAutoRouteActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // add third route warning summary
            if (matrix.ThirdAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 3 Warning",
                    (matrix.EffectiveSla.ThirdAutoRouteThreshold - matrix.EffectiveSla.ThirdAutoRouteWarningInterval),
                    matrix.ThirdAutoRouteWarningExpected,
                    matrix.ThirdAutoRouteWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add third route summary
            if (matrix.ThirdAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 3",
                    matrix.EffectiveSla.ThirdAutoRouteThreshold,
                    matrix.ThirdAutoRouteExpected,
                    matrix.ThirdAutoRouteActual,
                    changedDate,
                    isChanged,
                    false);
            }

            // add fourth route warning summary
            if (matrix.FourthAutoRouteWarningExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 4 Warning",
                    (matrix.EffectiveSla.FourthAutoRouteThreshold - matrix.EffectiveSla.FourthAutoRouteWarningInterval),
                    matrix.FourthAutoRouteWarningExpected,
                    matrix.FourthAutoRouteWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add fourth route summary
            if (matrix.FourthAutoRouteExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Reassignment 4",
                    matrix.EffectiveSla.FourthAutoRouteThreshold,
                    matrix.FourthAutoRouteExpected,
                    matrix.FourthAutoRouteActual,
                    changedDate,
                    isChanged,
                    false);
            }
        }

        /// <summary>
        /// Adds the closure warning row and then the closure row, each only when its expected date
        /// is set, using the SLA's closure threshold and warning interval.
        /// </summary>
        protected void PopulateClosureSummary(ServiceLevelAgreementMatrix matrix)
        {
            bool isChanged = false;
            DateTime changedDate = DateTime.MinValue;

            // determine if the matrix was modified
            if (matrix.ChangeMessage != string.Empty)
            {
                isChanged = true;
                changedDate = matrix.ModifiedDate;
            }

            // add closure warning summary
            if (matrix.ClosureWarningExpected != DateTime.MinValue)
            {
                // For example, a closure threshold of 480 with a warning interval of 60 gives 420,
                // which CreateSummaryRow shows as 7 hrs.
                this.CreateSummaryRow(
                    "Closure Warning",
                    (matrix.EffectiveSla.ClosureExceededThreshold - matrix.EffectiveSla.ClosureWarningInterval),
                    matrix.ClosureWarningExpected,
                    matrix.ClosureWarningActual,
                    changedDate,
                    isChanged,
                    true);
            }

            // add closure summary
            if (matrix.ClosureExpected != DateTime.MinValue)
            {
                this.CreateSummaryRow(
                    "Closure",
                    matrix.EffectiveSla.ClosureExceededThreshold,
                    matrix.ClosureExpected,
                    matrix.ClosureActual,
                    changedDate,
                    isChanged,
                    false);
            }
        }

        /// <summary>
        /// Adds nothing unless acknowledgement is enabled in system configuration, so the same
        /// matrix can render different rows under different configuration.
        /// </summary>
        protected void PopulateAcknowledgmentSummary(ServiceLevelAgreementMatrix matrix)
        {
            // check if acknowledgement summary is allowed
            if (Config.SysConfig.Incident.Features.AcknowledgementEnabled)
            {
                bool isChanged = false;
                DateTime changedDate = DateTime.MinValue;

                // determine if the matrix was modified
                if (matrix.ChangeMessage != string.Empty)
                {
                    isChanged = true;
                    changedDate = matrix.ModifiedDate;
                }

                // add acknowledgment summary
                if (matrix.AcknowledgmentExpected != DateTime.MinValue)
                {
                    // This is the only caller passing allowMet as true, so acknowledgment is the
                    // only row that can be labelled Met; its actual date is compared with the
                    // expected date.
                    this.CreateSummaryRow(
                        "Acknowledgment",
                        matrix.EffectiveSla.AcknowledgmentExceededThreshold,
                        matrix.AcknowledgmentExpected,
                        matrix.AcknowledgmentActual,
                        changedDate,
                        isChanged,
                        false,
                        true);
                }
            }
        }

        /// <summary>
        /// Convenience overload that passes allowMet as false, so a non-warning row with an actual
        /// date is labelled Missed.
        /// </summary>
        protected void CreateSummaryRow(string escalation, int escalationDuration, DateTime expected,
                                        DateTime actual,
                                        DateTime closedDate, bool matrixClosed, bool isWarning)
        {
            CreateSummaryRow(escalation, escalationDuration, expected, actual, closedDate, matrixClosed, isWarning,
                             false);
        }


        /// <summary>
        /// Builds one three-cell row with the stage label and duration, the expected date and the
        /// actual date. The row is added to tblSummary directly rather than returned.
        /// </summary>
        protected void CreateSummaryRow(string escalation, int escalationDuration, DateTime expected,
                                        DateTime actual,
                                        DateTime closedDate, bool matrixClosed, bool isWarning, bool allowMet)
        {
            System.Web.UI.WebControls.TableRow tableRow = new System.Web.UI.WebControls.TableRow();
            System.Web.UI.WebControls.TableCell cellEscalation = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cellExpected = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cellActual = new System.Web.UI.WebControls.TableCell();

            // create escalation cell
            cellEscalation.Text = string.Format(
                "&nbsp;&nbsp;&nbsp;{0}: {1} hrs",
                escalation,
                Math.Round((double)escalationDuration / 60, 2));
            // The duration is treated as minutes and shown in hours rounded to two places, for
            // example 100 gives 1.67 hrs.
            cellEscalation.Width = System.Web.UI.WebControls.Unit.Percentage(40.5);

            // create expected cell
            cellExpected.Width = System.Web.UI.WebControls.Unit.Percentage(27.75);

            // create actual cell
            cellActual.Width = System.Web.UI.WebControls.Unit.Percentage(31.75);

            // format row
            tableRow.Style.Add(System.Web.UI.HtmlTextWriterStyle.BorderColor, "#transparent");

            // color alternating rows
            if (this.colorRow)
            {
                cellEscalation.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                cellExpected.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                cellActual.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            }
            // The shading flag flips on every call, before the decision below about whether a row
            // is added.
            this.colorRow = (this.colorRow == true) ? false : true;

            // determine weather to display expected only or hide
            if (matrixClosed ||
                ((this.isFirstMatrix &&
                 (status.Type == IncidentStatusTypes.Resolved || status.Type == IncidentStatusTypes.Closed))))
            {
                // In a changed matrix, or the first matrix of a resolved or closed incident, a
                // stage only appears once it has an actual date; stages never reached are left
                // out.
                if (actual != System.DateTime.MinValue)
                {
                    // only present actual
                    // don't tack Met/Missed on warning summaries
                    cellExpected.Text = DateFormatter.FormatDate(expected);
                    // Warning rows show just the actual date. Other rows get a Met or Missed
                    // suffix, and only when allowMet is true is it decided by comparison.
                    if (!isWarning)
                    {
                        // Met requires the actual to be strictly earlier than the expected date;
                        // an equal time shows Missed.
                        if (allowMet)
                        {
                            cellActual.Text = string.Format(
                                "{0} {1}",
                                DateFormatter.FormatDate(actual),
                                ((actual < expected) ? "Met" : "Missed"));
                        }
                        else
                            cellActual.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        cellActual.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                    tableRow.Cells.Add(cellEscalation);
                    tableRow.Cells.Add(cellExpected);
                    tableRow.Cells.Add(cellActual);
                    this.tblSummary.Rows.Add(tableRow);
                }
            }
            else
            {
                // present both 

                cellExpected.Text = DateFormatter.FormatDate(expected);
                // Otherwise the row is always added with its expected date, and the actual cell
                // stays empty until an actual date exists.
                if (actual > System.DateTime.MinValue)
                {
                    if (!isWarning)
                    {
                        if (allowMet)
                        {
                            cellActual.Text = string.Format(
                                "{0} {1}",
                                DateFormatter.FormatDate(actual),
                                ((actual < expected) ? "Met" : "Missed"));
                        }
                        else
                            cellActual.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    }
                    else
                    {
                        cellActual.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                    }
                }

                // Cell order must match the header's three columns: escalation, expected, actual.
                tableRow.Cells.Add(cellEscalation);
                tableRow.Cells.Add(cellExpected);
                tableRow.Cells.Add(cellActual);
                this.tblSummary.Rows.Add(tableRow);
            }
        }

        /// <summary>
        /// Works like CreateSummaryRow for emergency entries but adds an occurrence count to
        /// non-warning labels and never labels a row Met.
        /// </summary>
        protected void CreateEmergencySummaryRow(string escalation, int escalationDuration, DateTime expected,
                                                 DateTime actual,
                                                 DateTime closedDate, bool matrixClosed, int max, int occurrence,
                                                 bool isWarning)
        {
            System.Web.UI.WebControls.TableRow tableRow = new System.Web.UI.WebControls.TableRow();
            System.Web.UI.WebControls.TableCell cellEscalation = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cellExpected = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cellActual = new System.Web.UI.WebControls.TableCell();

            // create escalation cell
            cellEscalation.Text = string.Format(
                "&nbsp;&nbsp;&nbsp;{0}: {1} hrs",
                escalation,
                Math.Round((double)escalationDuration / 60, 2));
            // Only the emergency row itself carries the occurrence line, so the warning row above
            // it shows just its duration.
            if (!isWarning)
            {
                // For example, the second of three entries reads "Emergency: 2 hrs" followed by a
                // line "2 out of 3 occurrences".
                cellEscalation.Text = string.Format(
                    "{0}" + "<br />&nbsp;&nbsp;&nbsp;{1} out of {2}" + " occurrences",
                    cellEscalation.Text,
                    occurrence,
                    max);
            }
            cellEscalation.Width = System.Web.UI.WebControls.Unit.Percentage(40.5);

            // create expected cell
            cellExpected.Width = System.Web.UI.WebControls.Unit.Percentage(27.75);

            // create actual cell
            cellActual.Width = System.Web.UI.WebControls.Unit.Percentage(31.75);

            // format row
            tableRow.Style.Add(System.Web.UI.HtmlTextWriterStyle.BorderColor, "#transparent");

            // color alternating rows
            if (this.colorRow)
            {
                cellEscalation.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                cellExpected.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                cellActual.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
            }
            this.colorRow = (this.colorRow == true) ? false : true;

            // determine weather to display expected only or hide
            if (matrixClosed ||
                ((this.isFirstMatrix &&
                 (status.Type == IncidentStatusTypes.Resolved || status.Type == IncidentStatusTypes.Closed))))
            {
                // The same rule as CreateSummaryRow applies: in a changed matrix, or the first
                // matrix of a resolved or closed incident, only entries with an actual date get a
                // row.
                if (actual != System.DateTime.MinValue)
                {
                    cellExpected.Text = DateFormatter.FormatDate(expected);
                    if (!isWarning)
                        cellActual.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    else
                        cellActual.Text = string.Format("{0}", DateFormatter.FormatDate(actual));

                    tableRow.Cells.Add(cellEscalation);
                    tableRow.Cells.Add(cellExpected);
                    tableRow.Cells.Add(cellActual);
                    this.tblSummary.Rows.Add(tableRow);
                }
            }
            else
            {
                // present both
                cellExpected.Text = DateFormatter.FormatDate(expected);
                // Otherwise the row is always added, and the actual cell stays empty until an
                // actual date exists.
                if (actual > System.DateTime.MinValue)
                {
                    if (!isWarning)
                        cellActual.Text = string.Format("{0} Missed", DateFormatter.FormatDate(actual));
                    else
                        cellActual.Text = string.Format("{0}", DateFormatter.FormatDate(actual));
                }

                tableRow.Cells.Add(cellEscalation);
                tableRow.Cells.Add(cellExpected);
                tableRow.Cells.Add(cellActual);
                this.tblSummary.Rows.Add(tableRow);
            }
        }

        /// <summary>
        /// Adds one row to hoursOfOpTable for each day whose bit is set in DaysOpen, in
        /// Sunday-to-Saturday order; days whose bit is clear get no row.
        /// </summary>
        public void PopulateHoursOfOperation(ServiceLevelAgreement sla)
        {
            // check if the incident queues sla is open on sunday
            if (((int)sla.DaysOpen & WeekDays.Sunday) > 0)
                // add sunday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Sunday", sla.SundayStartTime, sla.SundayEndTime));

            // check if the incident queues sla is open on monday
            if (((int)sla.DaysOpen & WeekDays.Monday) > 0)
                // add monday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Monday", sla.MondayStartTime, sla.MondayEndTime));

            // check if the incident queues sla is open on tuesday
            if (((int)sla.DaysOpen & WeekDays.Tuesday) > 0)
                // add tuesday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Tuesday", sla.TuesdayStartTime, sla.TuesdayEndTime));

            // check if the incident queues sla is open on wednesday
            if (((int)sla.DaysOpen & WeekDays.Wednesday) > 0)
                // add wednesday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Wednesday", sla.WednesdayStartTime, sla.WednesdayEndTime));

            // check if the incident queues sla is open on thursday
            if (((int)sla.DaysOpen & WeekDays.Thursday) > 0)
                // add thursday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Thursday", sla.ThursdayStartTime, sla.ThursdayEndTime));

            // check if the incident queues sla is open on friday
            if (((int)sla.DaysOpen & WeekDays.Friday) > 0)
                // add friday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Friday", sla.FridayStartTime, sla.FridayEndTime));

            // check if the incident queues sla is open on saturday
            if (((int)sla.DaysOpen & WeekDays.Saturday) > 0)
                // add saturday row
                this.hoursOfOpTable.Rows.Add(
                    CreateHoursOfOperationRow("Saturday", sla.SaturdayStartTime, sla.SaturdayEndTime));
        }

        /// <summary>
        /// Creates a new table row and initilizes its cells to represent the incident 
        /// queues hours of operation for a day in the week.
        /// </summary>
        /// <param name="day">The day in the week</param>
        /// <param name="start">The start time that the incident queue is open</param>
        /// <param name="end">The end time that the incident queue is open</param>
        /// <returns>A TableRow representing the incident queues hours of operations</returns>
        public System.Web.UI.WebControls.TableRow CreateHoursOfOperationRow(string day, int start, int end)
        {
            // create the table row and its cells
            System.Web.UI.WebControls.TableRow tableRow = new System.Web.UI.WebControls.TableRow();
            // Day, start and end cells; the start and end times are integers in HHMM form.
            System.Web.UI.WebControls.TableCell cDay = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cStart = new System.Web.UI.WebControls.TableCell();
            System.Web.UI.WebControls.TableCell cEnd = new System.Web.UI.WebControls.TableCell();

            // add styling for the table cells
            cDay.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
            cDay.Style.Add(System.Web.UI.HtmlTextWriterStyle.FontWeight, "bold");
            tableRow.Style.Add(System.Web.UI.HtmlTextWriterStyle.BorderColor, "#transparent");

            // toggle row color between colored and non-colored
            if (this.colorDayRow)
            {
                // The colorDayRow flag alternates, so consecutive day rows switch between a darker
                // day cell with shaded time cells and a lighter day cell with plain time cells.
                cDay.BackColor = System.Drawing.Color.FromArgb(200, 200, 200);
                cStart.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                cEnd.BackColor = System.Drawing.Color.FromArgb(245, 245, 245);
                this.colorDayRow = false;
            }
            else
            {
                cDay.BackColor = System.Drawing.Color.FromArgb(222, 222, 222);
                this.colorDayRow = true;
            }


            // assign text to the table cells
            cDay.Text = day;
            // A time of zero or below leaves the cell blank instead of showing midnight.
            if (start > 0)
                cStart.Text = Get12HourTimeFrom24HourTime(start.ToString());
            if (end > 0)
                cEnd.Text = Get12HourTimeFrom24HourTime(end.ToString());

            // add the cells to the row
            tableRow.Cells.Add(cDay);
            tableRow.Cells.Add(cStart);
            tableRow.Cells.Add(cEnd);

            // return the row
            return tableRow;
        }

        /// <summary>
        /// Returns a standard 12 hout time from a 24 hour time
        /// </summary>
        /// <param name="time">24 hour time</param>
        /// <returns>12 hour time</returns>
        private string Get12HourTimeFrom24HourTime(string time)
        {
            // Converts an HHMM integer string to a padded 12-hour time, for example "1730" gives
            // "05:30 PM" and "30" gives "12:30 AM".
            int i = 0;
            int hours = 0;
            int minutes = 0;
            System.Text.StringBuilder sb = new System.Text.StringBuilder(8);
            string ampm = "";

            // A value that does not parse returns an empty string instead of throwing.
            try
            {
                // convert the string to an integer
                i = int.Parse(time);
            }
            catch
            {
                return "";
            }

            // get the hours and the minutes remaining
            hours = (i / 100);
            // Integer division and remainder split HHMM, so 945 gives 9 hours and 45 minutes.
            minutes = (i % 100);

            /*
			 * PART II
			 * check the time
			 */
            if (hours > 12)
            {
                // Hours above 12 map to afternoon, so 17 becomes 5 PM.
                hours -= 12;
                ampm = "PM";
            }
            else if (hours == 12)
            {
                ampm = "PM";
            }
            else if (hours == 0)
            {
                // Hour zero shows as 12 AM; noon keeps 12 and is marked PM.
                hours += 12;
                ampm = "AM";
            }
            else
            {
                ampm = "AM";
            }

            /*
			 * PART III
			 * create the string to display to the user and return it
			 */
            if (hours < 10)
                sb.Append("0");
            // Both hours and minutes are padded to two digits, giving strings like "09:05 AM".
            sb.Append(hours.ToString());
            sb.Append(":");

            if (minutes < 10)
                sb.Append("0");
            sb.Append(minutes.ToString());

            sb.Append(" ");
            sb.Append(ampm);

            return sb.ToString();
        }


        /// <summary>
        /// Flags every matrix field the summary helpers read, including the expected, actual and
        /// warning dates, the emergency entries and the messages. A field read in those helpers
        /// needs a matching line here.
        /// </summary>
        public global::Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan SetAllSlaMatricesLoadSpan(
            global::Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan loadSpan)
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
            loadSpan.AllSlaMatrices.CreatedDate.Load = true;
            loadSpan.AllSlaMatrices.EffectiveSla.Load = true;
            loadSpan.AllSlaMatrices.ModifiedDate.Load = true;
            loadSpan.AllSlaMatrices.ChangeMessage.Load = true;
            loadSpan.AllSlaMatrices.GenerationMessage.Load = true;
            loadSpan.AllSlaMatrices.AcknowledgmentActual.Load = true;
            loadSpan.AllSlaMatrices.AcknowledgmentExpected.Load = true;
            // Returns the same span it was given after marking it.
            return loadSpan;
        }

        #endregion
    }
}
