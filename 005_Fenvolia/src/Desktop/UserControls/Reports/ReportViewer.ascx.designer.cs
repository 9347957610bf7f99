namespace Fenvolia.Desktop.UserControls.Reports
{
    public partial class ReportViewer
    {
        protected global::System.Web.UI.WebControls.Label uxReportTitle;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
    }
}
