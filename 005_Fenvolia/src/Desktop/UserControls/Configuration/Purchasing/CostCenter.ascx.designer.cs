namespace Fenvolia.Desktop.UserControls.Configuration.Purchasing
{
    public partial class CostCenterPage
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_CostCenter;
        protected global::System.Web.UI.WebControls.Label uxLabel_Name;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Name;
        protected global::System.Web.UI.WebControls.Label uxLabel_JobFunctions;
        protected global::System.Web.UI.WebControls.CheckBoxList uxCheckBoxList_JobFunctions;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CustomFields;
        protected global::System.Web.UI.WebControls.Label uxLabel_CustomFields;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl ifrCustomFields;
        protected global::System.Web.UI.WebControls.Button uxButton_Submit;
        protected global::System.Web.UI.WebControls.Button uxButton_Delete;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCustFieldCollID;
    }
}
