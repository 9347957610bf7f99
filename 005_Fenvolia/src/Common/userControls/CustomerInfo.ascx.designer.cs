namespace Fenvolia.Common.userControls
{
    public partial class CustomerInfo
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Customer;
        protected global::System.Web.UI.WebControls.Label uxLabel_CustomerDisabled;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_CustomerWithDetails;
        protected global::System.Web.UI.WebControls.Label uxLabel_Customer;
        protected global::System.Web.UI.WebControls.Image uxImage_CustomerMoreInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Unassigned;
        protected global::Telerik.Web.UI.RadToolTip uxRadToolTip_MoreInfo;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Email;
        protected global::System.Web.UI.WebControls.Label uxLabel_EmailDisabled;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Email;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_PhoneLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Phone;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address1;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_AddressLabel1;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Address1;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address23;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_AddressLabel23;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Address23;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CityStateZip;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_CityStateZipLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_CityStateZip;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Country;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_CountryLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Country;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Company;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_CompanyLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCustomerInfo_Company;
        protected global::System.Web.UI.WebControls.Panel uxPanel_CustomerHistory;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_OpenTickets;
        protected global::System.Web.UI.WebControls.Label uxLabel_OpenCount;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Suspended;
        protected global::System.Web.UI.WebControls.Label uxLabel_SuspendedCount;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ClosedTickets;
        protected global::System.Web.UI.WebControls.Label uxLabel_ClosedCount;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Reopened;
        protected global::System.Web.UI.WebControls.Label uxLabel_ReopenedCount;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ViewCustomerDetails;
    }
}
