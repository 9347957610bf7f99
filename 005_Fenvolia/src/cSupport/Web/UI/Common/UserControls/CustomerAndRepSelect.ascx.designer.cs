namespace Fenvolia.cSupport.Web.UI.Common.UserControls {

    public partial class CustomerAndRepSelect {
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Height;
        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Width;
        protected global::System.Web.UI.WebControls.RadioButtonList uxRadioButtonList_SelectionType;
        protected RepSelect uxRepSelect;
        protected CustomerSelect uxCustomerSelect;
        protected ConfigurationItemContactSelect uxCIContactSelect;
    }
}
