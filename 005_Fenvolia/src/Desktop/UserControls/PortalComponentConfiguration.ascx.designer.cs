namespace Fenvolia.Desktop.UserControls
{
    public partial class PortalComponentConfiguration
    {
        protected global::System.Web.UI.WebControls.Panel uxPanel_Configuration;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Title;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Width;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Height;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_RefreshInterval;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Parameter;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Parameter1;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Query;
        protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker uxQueryPicker;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Chart;
        protected global::Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.ChartPicker uxChartPicker;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
