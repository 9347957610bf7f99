namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractSelect
    {
        protected global::System.Web.UI.WebControls.Panel uxPanel_ServiceContractSearch;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_ServiceContractSearchColumn;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownListServiceContractSearchType;

        protected global::System.Web.UI.WebControls.TextBox uxTextBox_ServiceContractSearch;

        protected global::System.Web.UI.WebControls.Button uxButton_ServiceContractSearch;

        protected global::System.Web.UI.WebControls.Button uxButton_ServiceContractShowAll;

        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_ServiceContracts;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_ServiceContracts;
    }
}
