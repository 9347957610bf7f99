namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class MultipleCompanySelect
    {
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxCompanySelect;
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager;
        protected global::System.Web.UI.UpdatePanel UpdatePanel;
        protected global::System.Web.UI.WebControls.Panel uxPanel_ExistingCompany;
        protected global::System.Web.UI.WebControls.Button uxButton_OK;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ServiceContractContactType;
    }
}
