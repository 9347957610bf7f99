namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ServiceHierarchyDialog
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_ServiceHierarchy;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::System.Web.UI.WebControls.Label uxLabel_TotalTimeWorked;

        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Change;

        protected global::System.Web.UI.WebControls.Label uxLabel_ChangeBox;

        protected global::System.Web.UI.WebControls.Label uxLabel_Change;

        protected global::System.Web.UI.WebControls.Literal uxLiteral_BoxSeparator;

        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Purchase;

        protected global::System.Web.UI.WebControls.Label uxLabel_PurchaseBox;

        protected global::System.Web.UI.WebControls.Label uxLabel_Purchase;

        protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_Hierarchy;

        protected global::System.Web.UI.WebControls.Button uxButton_Close;
    }
}
