namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class CustomStatuses
    {
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Statuses;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_AllStatuses;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddStatus;
        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_Delete;
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_AllStatuses;
        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_AllStatuses;
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Status;
        protected global::System.Web.UI.WebControls.Label uxLabel_Label;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_Label;
        protected global::System.Web.UI.WebControls.Label uxLabel_LabelOnEud;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_LabelOnEud;
        protected global::System.Web.UI.WebControls.Panel uxPanel_Membership;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_NoMembership;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_NonMembers;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_Membership;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_MembersDisplay;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_Members;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
