using System;
using System.Web;
using System.Web.UI;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.ReportingService;
using CatalogItem = Fenvolia.cSupport.Web.ObjectDataSources.CatalogItem;

namespace Fenvolia.Desktop.UserControls.Reports
{
    /// <summary>
    /// The list of SQL Server Reporting Services reports on the report explorer: the folders and
    /// reports under the configured root folder, each report a link to the report page. When the report
    /// builder is not enabled, the explorer's menu asks it to show a message saying so in place of
    /// launching the builder (see SQLReportMenu).
    /// </summary>
    public partial class SQLReportList : UserControl
    {
        private const string ShowMessageKey = "SQLReportList.ShowMessage";

        /// <summary>
        /// The message shown when <see cref="ShowMessage"/> is set.
        /// </summary>
        public const string ReportBuilderDisabledMessage = "The SQL report builder is not enabled. Ask your administrator to enable it in the global configuration.";

        /// <summary>
        /// Shows the report-builder message above the list. Kept in the view state, so it stays
        /// shown on later postbacks of the page.
        /// </summary>
        public bool ShowMessage
        {
            get
            {
                object value = ViewState[ShowMessageKey];
                return value != null && (bool)value;
            }
            set { ViewState[ShowMessageKey] = value; }
        }

        /// <summary>
        /// Writes the message, when asked for, before the list itself.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (ShowMessage)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, "message");
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.Write(HttpUtility.HtmlEncode(ReportBuilderDisabledMessage));
                writer.RenderEndTag();
            }

            RenderFolder(writer, "/" + SysConfig.Global.SqlReportServerRootFolder);
            base.Render(writer);
        }

        /// <summary>
        /// Writes the folders (each with its own list) and reports under a folder of the catalog;
        /// a report links to the report page on its path.
        /// </summary>
        /// <param name="writer">The writer of the control's output.</param>
        /// <param name="folderPath">The folder, for example "/c.Support".</param>
        private void RenderFolder(HtmlTextWriter writer, string folderPath)
        {
            writer.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach (CatalogItem item in CatalogItem.Get(folderPath, String.Empty))
            {
                string name = item.Path.Substring(item.Path.LastIndexOf('/') + 1);
                if (item.Type == ItemTypeEnum.Folder)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Li);
                    writer.Write(HttpUtility.HtmlEncode(name));
                    RenderFolder(writer, item.Path);
                    writer.RenderEndTag();
                }
                else if (item.Type == ItemTypeEnum.Report)
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Li);
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl("~/Desktop/TabbedPages/Reports/Report.aspx") + "?ItemPath=" + HttpUtility.UrlEncode(item.Path));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                    writer.Write(HttpUtility.HtmlEncode(name));
                    writer.RenderEndTag();
                    writer.RenderEndTag();
                }
            }
            writer.RenderEndTag();
        }
    }
}
