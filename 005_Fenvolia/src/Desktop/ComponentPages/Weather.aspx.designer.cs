namespace Fenvolia.Desktop.ComponentPages
{
    public partial class Weather
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel uxupn_Weather;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Content;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ServiceError;
        protected global::System.Web.UI.WebControls.Label uxLabel_ServiceError;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ZipCodeError;
        protected global::System.Web.UI.WebControls.Label uxLabel_ZipCodeError;
        protected global::System.Web.UI.WebControls.DataList uxdl_Forecast;
        protected global::Fenvolia.Desktop.UserControls.PortalComponentConfiguration uxConfiguration;
        protected global::System.Web.UI.WebControls.Button uxButton_Configuration;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxHidden_PortalId;
        protected global::System.Web.UI.WebControls.Button uxbtn_Refresh;
    }
}
