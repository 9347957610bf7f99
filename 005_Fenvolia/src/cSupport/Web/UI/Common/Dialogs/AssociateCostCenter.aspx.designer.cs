namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class AssociateCostCenter
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Main;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CostCenterSelect uxCostCenterSelect;
        protected global::System.Web.UI.WebControls.Button uxButton_Submit;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CostCenterId;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_JobFunctionId;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_CostCenterText;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_JobFunctionText;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedIdentifiers;
    }
}
