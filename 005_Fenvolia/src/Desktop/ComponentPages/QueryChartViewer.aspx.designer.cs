namespace Fenvolia.Desktop.ComponentPages
{
    public partial class QueryChartViewer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager scriptManager;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Content;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_NotificationBar;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl VisifireChartContainer;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_AspNetChart;
        protected global::System.Web.UI.DataVisualization.Charting.Chart uxChart;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;
        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ChartColumn;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ChartColumn2;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ChartFilterColumn;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_QueryId;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_DatePart;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsCloudChart;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsSilverlightChart;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsVisifireChart;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AspNetChartHeight;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_AspNetChartWidth;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ClickedResizeButton;
        protected global::System.Web.UI.WebControls.Button uxButton_ResizeAspNetChart;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Configuration;
        protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_NeedsSilverlightPostBack;
        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;
        protected global::System.Web.UI.WebControls.Button uxButton_DisableSilverlightCharts;
    }
}
