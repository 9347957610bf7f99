using System;
using System.Web;
using System.Web.UI;

namespace Fenvolia.Desktop.UserControls.Reports
{
    /// <summary>
    /// The list of SQL Server Reporting Services reports on the report explorer. When the report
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

            base.Render(writer);
        }
    }
}
