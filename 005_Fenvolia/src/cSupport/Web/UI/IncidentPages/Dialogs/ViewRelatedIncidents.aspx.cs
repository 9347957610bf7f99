/*
 * Renders a popup's table of incidents related to one incident, one row per record that the
 * incident proxy returns for a chosen relationship kind. Page_Load picks the incident ID and
 * relationship and hands them to RenderTree: on first load they come from the query string, with
 * the relationship always "hierarchy", and on postback from two hidden fields. RenderTree builds
 * each row's HTML from a truncated summary with its status, indentation by depth, an optional
 * dependency note and italics for workflow incidents. It links only to incidents whose category
 * the current representative's groups may access.
 */
namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
    using System;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using Fenvolia.Web;

    public partial class ViewRelatedIncidents : LicensedPageBase
    {
        protected HtmlForm frmViewRelatedIncidents;
        protected ScriptManager uxScriptManager;
        protected HtmlTable tblHierarchy;
        protected HtmlInputButton btnClose;
        /// <summary>
        /// Holds the incident ID across postbacks; it is set from the query string on first load
        /// and parsed back on postback.
        /// </summary>
        protected HtmlInputHidden txtID;
        /// <summary>
        /// On postback this supplies the relationship kind passed to GetRelatedIncidents; first
        /// load ignores it and uses "hierarchy".
        /// </summary>
        protected HtmlInputHidden rbRelationship;

        protected void Page_Load(object sender, EventArgs e)
        {
            string qsID = this.Request.QueryString["ID"];
            int intID   = 0;
            string relationship = string.Empty;

            if (this.IsPostBack)
            {
                // A missing or non-numeric hidden ID ends the request without rendering, leaving
                // the table as declared.
                try { intID = int.Parse(this.txtID.Value); }
                catch { return; }

                relationship = this.rbRelationship.Value;
            }
            else if (qsID != null)
            {
                try
                {
                    intID = int.Parse(qsID);
                    // Copying the raw query value into the hidden field lets later postbacks
                    // rerender the same incident without the query string.
                    this.txtID.Value = qsID;
                }
                catch { return; }

                relationship = @"hierarchy";
            }
            else { return; }

            this.RenderTree(relationship, intID);
        }

        private void RenderTree(string relationship, int intID)
        {
            Data.Proxy.IncidentProxyService proxy = new Data.Proxy.IncidentProxyService();
            System.Text.StringBuilder cellText;
            HtmlTableRow row = null;
            HtmlTableCell cell = null;
            // Rows are cleared first so the table shows only the rows of this query.
            this.tblHierarchy.Rows.Clear();
            string summary = "", incID = "", depID = "", dependencySummary = "";
            bool isWorkflow = false;

            try
            {
                System.Data.DataSet ds = proxy.GetRelatedIncidents(relationship, intID);

                foreach (System.Data.DataRow rel in ds.Tables[0].Rows)
                {
                    row = new HtmlTableRow();
                    cell = new HtmlTableCell(@"td");
                    cell.Width = @"100%";
                    cell.NoWrap = true;

                    summary = Fenvolia.Web.HtmlUtility.RemoveHtmlFromText(rel["summary"].ToString(), this.Page.Server);
                    // Truncation happens before the status label is added, so an 80-character
                    // summary with the label "Open" becomes its first 50 characters plus " -
                    // Open".
                    if (summary.Length > 50)
                        summary = summary.Substring(0, 50);
                    if (!string.IsNullOrEmpty(rel["STATUS_LABEL"].ToString()))
                        summary = string.Format("{0} - {1}", summary, rel["STATUS_LABEL"].ToString());
                    incID = rel["ID_INCIDENT"].ToString();
                    depID = rel["ID_DEPENDENCY_INCIDENT"].ToString();

                    dependencySummary = rel["DEPENDENCY_SUMMARY"].ToString();
                    if (!string.IsNullOrEmpty(dependencySummary))
                    {
                        dependencySummary = Fenvolia.Web.HtmlUtility.RemoveHtmlFromText(rel["DEPENDENCY_SUMMARY"].ToString(), this.Page.Server);
                        if (dependencySummary.Length > 50)
                            dependencySummary = dependencySummary.Substring(0, 50);
                        if (!string.IsNullOrEmpty(rel["DEPENDENCY_STATUS_LABEL"].ToString()))
                            dependencySummary = string.Format("{0} - {1}", dependencySummary, rel["DEPENDENCY_STATUS_LABEL"].ToString());
                    }

                    // Only these two relationship kinds read IS_WORKFLOW; for any other kind no
                    // row is italicised.
                    if (relationship == @"related" || relationship == @"hierarchy")
                        isWorkflow = (bool)rel["IS_WORKFLOW"];
                    else
                        isWorkflow = false;

                    // IDs are compared as strings; the incident the page was opened for is bolded,
                    // marked "(Current)" and never linked.
                    if (incID == intID.ToString())
                    {
                        cellText = new System.Text.StringBuilder(string.Format(@"<b>{0}</b>", summary));
                        cellText.Append(@" (Current)");
                    }
                    else if (incID == string.Empty)
                        cellText = new System.Text.StringBuilder(summary);
                    else
                    {
                        // Loads the row's incident with its category, the category's access groups
                        // and their types, and the parent category, so the access check below has
                        // what it reads.
                        Entities.LoadSpans.IncidentLoadSpan loadSpan = new Entities.LoadSpans.IncidentLoadSpan(true);
                        loadSpan.Category.LoadAllProperties();
                        loadSpan.Category.GroupsWithAccess.Load = true;
                        loadSpan.Category.GroupsWithAccess.GroupType.Load = true;
                        loadSpan.Category.Parent.LoadAllProperties();

                        Entities.Incident incident = Services.IncidentService.Get(Convert.ToInt32(incID), loadSpan);

                        // The summary becomes a link when categories are switched off or the rep's
                        // groups may access the incident's category; otherwise it stays plain
                        // text.
                        if (!Data.Proxy.Config.SysConfig.Incident.Categories.Enabled || (Services.CategoryService.CanGroupsAccessCategory(incident.Category, Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups, Entities.GroupTypes.SupportRepresentative)))
                            cellText = new System.Text.StringBuilder(string.Format(@"<a href=""javascript:void(window.open('../default.aspx?ID={0}'))"">{1}</a>", incID, summary));
                        else
                            cellText = new System.Text.StringBuilder(summary);
                    }

                    // Depth 1 gets no padding and each level above adds four non-breaking spaces,
                    // so indentation 3 prefixes eight.
                    for (int i = 1; i < (int)rel["indentation"]; i++)
                        cellText.Insert(0, "&nbsp;&nbsp;&nbsp;&nbsp;");

                    if (dependencySummary != @"")
                    {
                        // With no dependency ID the note is plain text, since there is no incident
                        // to link to.
                        if (depID == @"")
                            cellText.Append(string.Format(@" (Depends on closure of {0})", dependencySummary));
                        else
                        {
                            Entities.LoadSpans.IncidentLoadSpan loadSpan = new Entities.LoadSpans.IncidentLoadSpan(true);
                            loadSpan.Category.LoadAllProperties();
                            loadSpan.Category.GroupsWithAccess.Load = true;
                            loadSpan.Category.GroupsWithAccess.GroupType.Load = true;
                            loadSpan.Category.Parent.LoadAllProperties();

                            Entities.Incident incident = Services.IncidentService.Get(Convert.ToInt32(depID), loadSpan);

                            if (!Data.Proxy.Config.SysConfig.Incident.Categories.Enabled || (Services.CategoryService.CanGroupsAccessCategory(incident.Category, Data.Proxy.CurrentRepProxyService.SupportRepresentative.Groups, Entities.GroupTypes.SupportRepresentative)))
                                cellText.Append(string.Format(@" (Depends on closure of <a href=""javascript:void(window.open('../default.aspx?ID={0}'))"">{1}</a>)", depID, dependencySummary));
                            else
                                cellText.Append(string.Format(@" (Depends on closure of {0})", dependencySummary));
                        }
                    }

                    if (isWorkflow)
                    {
                        // The tag is inserted at position 0 after the padding, so the italics wrap
                        // the indentation as well.
                        cellText.Insert(0, @"<i>");
                        cellText.Append(@"</i>");
                    }

                    cell.InnerHtml = cellText.ToString();
                    row.Cells.Add(cell);
                    this.tblHierarchy.Rows.Add(row);
                }
            }
            finally
            {
                // The proxy is disposed whether or not rendering failed; exceptions still
                // propagate to the page.
                if (proxy != null)
                    proxy.Dispose();
            }
        }
    }
}
