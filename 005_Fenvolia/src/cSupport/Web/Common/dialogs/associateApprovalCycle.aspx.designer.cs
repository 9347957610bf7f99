namespace Fenvolia.cSupport.Web.Common.dialogs
{
    public partial class AssociateApprovalCycle
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label uxLabelAssociateApprovalCycle;
        protected global::Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButtonAssociateApprovalCyle;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_ApprovalCycle;
        protected global::System.Web.UI.WebControls.Panel uxPanelPurchasingApprovalCycleDetails;
        protected global::System.Web.UI.WebControls.Label uxLabelAssociatePurchasingApprovalCycle;
        protected global::Fenvolia.Desktop.UserControls.Configuration.ToggleButton uxToggleButtonAssociatePurchasingApprovalCyle;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_PurchasingApprovalCycle;
        protected global::System.Web.UI.WebControls.Button uxButton_Submit;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_SelectedIdentifiers;
    }
}
