namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class CIGroup
    {
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;
        protected global::Telerik.Web.UI.RadPageView uxPageViewDetails;
        protected global::System.Web.UI.WebControls.TextBox tbGroup;
        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_tbDesc;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_tbDesc;
        protected global::System.Web.UI.WebControls.TextBox tbDesc;
        protected global::Telerik.Web.UI.RadPageView uxPageViewMembership;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Membership;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButtonAddConfigurationItems;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButtonRemoveConfigurationItems;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDataGrid viwConfigurationItemGroups;
        protected global::Telerik.Web.UI.RadPageView uxPageViewSupportRepMembership;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddGroupAccessGroup;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveGroupAccessGroup;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_GroupAccess;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_GroupAccess;
        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSubmit;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl idDeleteGroupButton;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_GroupAccess;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect_GroupsWithAccess;
        protected global::System.Web.UI.WebControls.Button uxButton_AddGroupsWithAccess;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
        protected global::System.Web.UI.HtmlControls.HtmlInputHidden txtNewConfigurationItems;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnNewConfigurationItems;
        protected global::System.Web.UI.HtmlControls.HtmlInputButton btnDeleteGroup;
    }
}
