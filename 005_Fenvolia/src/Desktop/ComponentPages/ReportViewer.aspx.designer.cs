namespace Fenvolia.Desktop.ComponentPages
{
    public partial class ReportViewer
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;
        protected global::System.Web.UI.WebControls.Panel uxPanel_MainContent;
        protected global::System.Web.UI.WebControls.LinkButton uxlbtn_Parameters;
        protected global::System.Web.UI.WebControls.Panel uxpn_ReportViewer;
        protected global::System.Web.UI.WebControls.Panel uxPanelMessage;
        protected global::System.Web.UI.WebControls.Label uxLabel_Error;
        protected global::Microsoft.Reporting.WebForms.ReportViewer ReportViewer1;
        protected global::System.Web.UI.WebControls.Panel uxpn_Parameters;
        protected global::System.Web.UI.WebControls.Label uxChooseParamsLabel;
        protected global::System.Web.UI.WebControls.PlaceHolder uxParametersHolder;
        protected global::System.Web.UI.WebControls.Button uxbtn_ParametersOk;
        protected global::System.Web.UI.WebControls.Button uxbtn_ParametersCancel;
        protected global::System.Web.UI.WebControls.Panel uxpn_Reports;
        protected global::System.Web.UI.WebControls.Label uxLabel_Report;
        protected global::Telerik.Web.UI.RadComboBox uxRadComboBox_Queries;
        protected global::System.Web.UI.WebControls.Label uxLabel_Height;
        protected global::System.Web.UI.WebControls.DropDownList uxddl_NewComponentHeight;
        protected global::System.Web.UI.WebControls.Label uxLabelWidth;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_Width;
        protected global::System.Web.UI.WebControls.Label uxLabelName;
        protected global::System.Web.UI.WebControls.TextBox uxTextBoxName;
        protected global::System.Web.UI.WebControls.Label uxLabel_NewComponentRefresh;
        protected global::System.Web.UI.WebControls.TextBox uxtb_NewComponentRefresh;
        protected global::System.Web.UI.WebControls.Label uxLabel_Min;
        protected global::System.Web.UI.WebControls.Button uxbtn_Oks;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_ReportPath;
        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
    }
}
