namespace Fenvolia.Common.userControls
{
    public partial class CompanyInfo
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Company;
        protected global::System.Web.UI.WebControls.Label uxLabel_CompanyDisabled;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_CompanyWithDetails;
        protected global::System.Web.UI.WebControls.Label uxLabel_Company;
        protected global::System.Web.UI.WebControls.Image uxImage_CompanyMoreInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Unassigned;
        protected global::Telerik.Web.UI.RadToolTip uxRadToolTip_MoreInfo;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_PhoneLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_Phone;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address1;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_AddressLabel1;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_Address1;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Address23;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_AddressLabel23;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_Address23;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_CityStateZip;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_CityStateZipLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_CityStateZip;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Country;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_CountryLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreCompanyInfo_Country;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ViewCompanyDetails;
    }
}
