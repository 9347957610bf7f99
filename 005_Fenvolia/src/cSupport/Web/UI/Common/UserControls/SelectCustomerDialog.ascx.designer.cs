namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class SelectCustomerDialog
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SelectCustomer;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_SelectCustomer;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_ViewSelection;
        protected global::System.Web.UI.WebControls.RadioButton rdoSearchExistingCustomers;
        protected global::System.Web.UI.WebControls.RadioButton rdoAddNewCustomer;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_CustomerList;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.CustomerSelect uxCustomerSelect;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow uxtr_AddNewCustomer;
        protected global::System.Web.UI.WebControls.Label lblCustomerFirstName;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerFirstName;
        protected global::System.Web.UI.WebControls.Label lblCustomerLastName;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerLastName;
        protected global::System.Web.UI.WebControls.Label lblCustomerNumber;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerNumber;
        protected global::System.Web.UI.WebControls.Label lblCustomerLocation;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerLocation;
        protected global::System.Web.UI.WebControls.Label lblCustomerDepartment;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerDepartment;
        protected global::System.Web.UI.WebControls.HyperLink selectCompany;
        protected global::System.Web.UI.WebControls.Label lblCustomerCompany;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerCompany;
        protected global::System.Web.UI.WebControls.Label lblCustomerPhone;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerPhone;
        protected global::System.Web.UI.WebControls.Label lblCustomerEmail;
        protected global::System.Web.UI.WebControls.TextBox txtCustomerEmail;
        protected global::System.Web.UI.HtmlControls.HtmlTableRow trOKCancelButtons;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnOK;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_SelectServiceCatalog;
        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.ServiceCatalogSelect uxServiceCatalogSelect;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.WebControls.HiddenField txtCustomerID;
        protected global::System.Web.UI.WebControls.HiddenField txtCompanyID;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtSource;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden boolPromptedScreen;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Finish;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_InitiatedFrom;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_NoNewCustomer;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_ServiceCatalogID;
        protected global::System.Web.UI.WebControls.Button uxButton_ShowDialog;
        protected global::System.Web.UI.WebControls.Button uxButton_AdvanceToServiceCatalogSelection;
        protected global::System.Web.UI.WebControls.Button uxButton_Ok;
    }
}
