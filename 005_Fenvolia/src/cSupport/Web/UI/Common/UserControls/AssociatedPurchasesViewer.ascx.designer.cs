namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class AssociatedPurchasesViewer
    {
        protected global::System.Web.UI.WebControls.GridView uxGridView_Purchases;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_EntityType;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_EntityId;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_EntityNumber;
    }
}
