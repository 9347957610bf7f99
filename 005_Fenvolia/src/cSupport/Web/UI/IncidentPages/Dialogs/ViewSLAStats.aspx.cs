/*
 * Shows SLA statistics for one incident in a dialog. Page_Load loads the statistics DataSet into a
 * field and passes it, with the route and escalation counts from the query string, to the
 * SlaStatistics control. It then fills the last-updated text from the same DataSet.
 */
namespace Fenvolia.cSupport.Web.UI.IncidentPages.dialogs
{
    using System;
    using System.Data;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Data.Proxy;

    public partial class ViewSLAStats : LicensedPageBase
    {
        protected HtmlForm frmViewSLAStat;

        /// <summary>
        /// Shared by LoadSLAStatistics, Page_Load's binding and GetLastUpdateDate; it stays null
        /// when loading fails.
        /// </summary>
        private DataSet dsSLAStat;

        protected Literal ltlStatsUpdated;
        protected Literal ltlTimeAtEmergencyPriority;
        protected Literal ltlTimeAtHighPriority;
        protected Literal ltlTimeAtMediumPriority;
        protected Literal ltlTimeAtLowPriority;
        protected Literal ltlTimeInSuspendedStatus;

        protected Literal ltlTimeInOpenStatus;
        protected Literal ltlNumberOfRoutes;
        protected Literal ltlNumberOfEscalations;

        protected HtmlTable SLAStatTable;
        protected HtmlTable formTable;

        protected HtmlTableRow trTimeInOpenStatus;

        protected HtmlTableRow trTimeInSuspendedStatus;

        protected HtmlTableRow trTimeAtEmergencyPriority;

        protected HtmlTableRow trTimeAtHighPriority;
        protected HtmlTableRow trTimeAtMediumPriority;
        protected HtmlTableRow trTimeAtLowPriority;
        protected Fenvolia.cSupport.Web.UI.Common.UserControls.SlaStatistics slaStats;

        protected void Page_Load(object sender, EventArgs e)
        {
            int incidentIDentifier = 0;

            try
            {
                // A missing or non-numeric IncidentID, or a failed load, is swallowed; the control
                // is then bound with a null data source.
                incidentIDentifier = int.Parse(Request.QueryString["IncidentID"]);
                LoadSLAStatistics(incidentIDentifier);
            }
            catch
            {
                incidentIDentifier = 0;
            }

            // The counts are passed through as raw query strings and are not parsed or checked
            // here.
            this.slaStats.RouteCount = this.Request.QueryString["RouteCount"];
            this.slaStats.EscalationCount = this.Request.QueryString["EscalationCount"];
            this.slaStats.DataSource = dsSLAStat;
            this.slaStats.DataBind();

            UpdateInformativeText();
        }

        ///<summary>
        /// Will load the SLA statistics for the incident with the given identifier.
        ///</summary>
        ///<param name="incidentIdentifier">Incident identifier to load.</param>
        private void LoadSLAStatistics(int incidentIdentifier)
        {
            // The proxy is disposed right after the call, while the DataSet lives on in the field.
            using (StatisticsProxyService proxy = new StatisticsProxyService())
            {
                // Get the SLA Statistics for the incident from the database.
                dsSLAStat = proxy.GetSLAStatsForIncident(incidentIdentifier);
            }
        }

        private DateTime GetLastUpdateDate()
        {
            DateTime dtmLastUpdate = DateTime.MinValue;

            if (dsSLAStat != null &&
                dsSLAStat.Tables[0] != null &&
                dsSLAStat.Tables[0].Rows != null)
            {
                // Sorting the view by UPDATED descending puts the newest row at index 0.
                dsSLAStat.Tables[0].DefaultView.Sort = @"UPDATED DESC";

                try
                {
                    // An empty table or an unconvertible value lands in the catch and leaves
                    // MinValue.
                    dtmLastUpdate = Convert.ToDateTime(dsSLAStat.Tables[0].DefaultView[0]["UPDATED"]);
                }
                catch { }
            }

            return dtmLastUpdate;
        }

        private void UpdateInformativeText()
        {
            DateTime dtmLastUpdate = GetLastUpdateDate();

            // MinValue means no date was found, so the literal keeps its declared text.
            if (dtmLastUpdate != DateTime.MinValue)
            {
                this.ltlStatsUpdated.Text = DateFormatter.FormatDate(dtmLastUpdate, Fenvolia.Web.DateFormat.Fenvolia24HourDateAndTime);
            }
        }
    }
}
