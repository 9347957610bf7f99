using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Configuration
{
    internal sealed partial class Utilities
    {
        /// <summary>
        /// The inline styles of the report's plain cells and underlined heading cells, the same
        /// strings the cell builders write.
        /// </summary>
        private const string CssTableCellConstant = "FONT-SIZE: 8pt; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif";
        private const string CssHeaderConstant = "FONT-WEIGHT: bold; FONT-SIZE: 8pt; MARGIN-BOTTOM: 0px; FONT-FAMILY: Tahoma, Arial, Helvetica, Sans-Serif; TEXT-DECORATION: underline";

        /// <summary>
        /// Builds the diagnosis report (licence, the DLLs in the application's bin folder, support
        /// centers, the statuses of each module, change types, rules and the workflow template
        /// hierarchy) and returns it as HTML. An error while building gives an empty string,
        /// which the callers treat as a failed report.
        /// </summary>
        internal string GenerateDiagnosisTable(DiagnosisReportsProxyService diagnosisReportsProxyService, Page page)
        {
            try
            {
                HtmlTable diagnosisReport = new HtmlTable();
                diagnosisReport.Width = "100%";
                diagnosisReport.Border = 0;

                AddReportSection(diagnosisReport, GetLicenseTable());

                HtmlTable cSupportDLLsTable;
                if (RendercSupportDLLsTable(out cSupportDLLsTable, "c.Support DLLs", page.Server.MapPath("~/bin"), true, "No DLLs found."))
                {
                    AddReportSection(diagnosisReport, cSupportDLLsTable);
                }

                AddSupportCentersReport(diagnosisReport);
                AddIncidentStatusesReport(diagnosisReport);
                AddProblemStatusesReport(diagnosisReport);
                AddChangeStatusesReport(diagnosisReport);
                AddServiceContractStatusesReport(diagnosisReport);
                AddPurchaseStatusesReport(diagnosisReport);
                AddConfigurationItemStatusesReport(diagnosisReport);
                AddChangeTypeReport(diagnosisReport);
                AddRulesReport(diagnosisReport);
                AddReportSection(diagnosisReport, RenderTemplateHierarchy());

                using (StringWriter stringWriter = new StringWriter())
                using (HtmlTextWriter htmlTextWriter = new HtmlTextWriter(stringWriter))
                {
                    diagnosisReport.RenderControl(htmlTextWriter);
                    return stringWriter.ToString();
                }
            }
            catch (Exception ex)
            {
                Fenvolia.Exceptions.ExceptionManager.Publish(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Nests a section's table in one cell of the report spanning its three columns. A null
        /// section, such as the licence table when the licence fails, is left out.
        /// </summary>
        private void AddReportSection(HtmlTable diagnosisReport, HtmlTable section)
        {
            if (section == null)
            {
                return;
            }
            HtmlTableRow contentRow = new HtmlTableRow();
            HtmlTableCell contentCell = new HtmlTableCell("td");
            contentCell.Attributes.Add("style", CssTableCellConstant);
            contentCell.ColSpan = 3;
            contentCell.Controls.Add(section);
            contentRow.Cells.Add(contentCell);
            diagnosisReport.Rows.Add(contentRow);
        }

        /// <summary>
        /// The end user desktop themes kept in the database, by name, each as an item whose text
        /// and value are the theme's name.
        /// </summary>
        internal List<ListItem> EudThemes()
        {
            EudThemeLoadSpan loadSpan = new EudThemeLoadSpan(false);
            loadSpan.Name.Load = true;

            List<ListItem> themes = new List<ListItem>();
            foreach (EudTheme theme in EudThemeCollectionService.Get(loadSpan))
            {
                themes.Add(new ListItem(theme.Name, theme.Name));
            }
            themes.Sort((a, b) => string.Compare(a.Text, b.Text, StringComparison.OrdinalIgnoreCase));
            return themes;
        }

        /// <summary>
        /// Takes the control adapters of the requesting browser out for this request, keeping them
        /// so that EnableAdapters can put them back.
        /// </summary>
        internal void DisableAdapters()
        {
            IDictionary adapters = HttpContext.Current.Request.Browser.Adapters;
            _originalAdapters = new Hashtable(adapters);
            adapters.Clear();
        }

        /// <summary>
        /// Puts back the adapters that DisableAdapters took out.
        /// </summary>
        internal void EnableAdapters()
        {
            IDictionary adapters = HttpContext.Current.Request.Browser.Adapters;
            foreach (DictionaryEntry adapter in _originalAdapters)
            {
                adapters[adapter.Key] = adapter.Value;
            }
            _originalAdapters.Clear();
        }
    }
}
