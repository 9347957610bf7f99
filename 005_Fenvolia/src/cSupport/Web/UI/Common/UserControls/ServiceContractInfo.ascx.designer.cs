namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class ServiceContractInfo
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ServiceContract;

        protected global::System.Web.UI.WebControls.Label uxLabel_ServiceContractDisabled;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_None;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Courtesy;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_ServiceContractWithDetails;

        protected global::System.Web.UI.WebControls.Label uxLabel_ServiceContract;

        protected global::System.Web.UI.WebControls.Image uxImage_ServiceContractMoreInfo;

        protected global::Telerik.Web.UI.RadToolTip uxRadToolTip_MoreInfo;

        protected global::System.Web.UI.WebControls.Label uxLabel_ContractIDLabel;

        protected global::System.Web.UI.WebControls.Label uxLabel_ContractID;

        protected global::System.Web.UI.WebControls.Label uxLabel_DurationInfoLabel;

        protected global::System.Web.UI.WebControls.Label uxLabel_DurationInfo;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ViewServiceContractDetails;
    }
}
