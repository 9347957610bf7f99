namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CompanySelect
    {
        protected global::System.Web.UI.WebControls.Panel uxPanel_CompanySearch;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_CompanySearchColumn;

        protected global::System.Web.UI.WebControls.DropDownList uxDropDownListCompanySearchType;

        protected global::System.Web.UI.WebControls.TextBox uxTextBox_CompanySearch;

        protected global::System.Web.UI.WebControls.Button uxButton_CompanySearch;

        protected global::System.Web.UI.WebControls.Button uxButton_CompanyShowAll;

        protected global::System.Web.UI.WebControls.CheckBox uxCheckBox_SearchWithinResults;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridViewWrapper;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_Companies;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_Companies;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IncludeCloseJavascript;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_PrimaryCompany;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_IsAddCompanyDialog;
    }
}
