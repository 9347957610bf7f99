namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public partial class CustomerGroup
    {
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected global::Telerik.Web.UI.RadPageView uxPageViewDetails;
        protected global::System.Web.UI.WebControls.TextBox tbGroup;
        protected global::System.Web.UI.WebControls.DropDownList ddlLocation;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_DescriptionSpellCheck;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_Description;
        protected global::System.Web.UI.WebControls.TextBox tbDesc;
        protected global::Telerik.Web.UI.RadPageView uxPageViewMembership;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lblCreateCustomerGroup;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor lblDeleteCustomerGroup;
        protected global::System.Web.UI.WebControls.RadioButton chgToCustomer;
        protected global::System.Web.UI.WebControls.RadioButton chgToCompany;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwCustomerGroups;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idDeleteButton;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCustomers;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtCompanies;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtRelatedCompCust;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtAddComp;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnAdd;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDelete;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDeleteEntry;
    }
}
