namespace Fenvolia.Common.userControls
{
    public partial class AssigneeInfo
    {
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Assignee;
        protected global::System.Web.UI.WebControls.Label uxLabel_AssigneeDisabled;
        protected global::Telerik.Web.UI.RadTreeView uxRadTreeView_Route;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_AssigneeWithDetails;
        protected global::System.Web.UI.WebControls.Label uxLabel_Assignee;
        protected global::System.Web.UI.WebControls.Image uxImage_AssigneeMoreInfo;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_Unassigned;
        protected global::Telerik.Web.UI.RadToolTip uxRadToolTip_MoreInfo;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Group;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreRepInfoGroupLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_MoreRepInfo_Group;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Email;
        protected global::System.Web.UI.WebControls.Label uxLabel_EmailLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_Email;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Pager;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Pager;
        protected global::System.Web.UI.WebControls.Label uxLabel_PagerLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_Pager;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Phone;
        protected global::System.Web.UI.WebControls.Label uxLabel_PhoneLabel;
        protected global::System.Web.UI.WebControls.Label uxLabel_Phone;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_ViewRepDetails;
    }
}
