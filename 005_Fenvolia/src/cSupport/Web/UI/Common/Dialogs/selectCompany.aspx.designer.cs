namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
    public partial class SelectCompany
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm selectCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_ViewSelection;
        protected global::System.Web.UI.WebControls.RadioButton searchExistingCompanies;
        protected global::System.Web.UI.WebControls.RadioButton addNewCompany;
        protected global::System.Web.UI.WebControls.RadioButton noCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_SearchExistingCompanies1;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CompanySelect uxCompanySelect;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_AddNewCompany;
        protected global::System.Web.UI.WebControls.Label lblCompany;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
        protected global::System.Web.UI.WebControls.Label lblCompanyNumber;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyNumber;
        protected global::System.Web.UI.WebControls.Label lblCompanyPhone;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyPhone;
        protected global::System.Web.UI.WebControls.Label lblCompanyLocation;
        protected global::System.Web.UI.WebControls.TextBox txtCompanyLocation;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_NoCompany;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOKCancelButtons;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCompanyID;
    }
}
