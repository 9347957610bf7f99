namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class Relationship
    {
        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;
        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage1;
        protected global::Telerik.Web.UI.RadPageView uxPageViewBasics;
        protected global::System.Web.UI.WebControls.Label uxLabel_LabelA;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_LabelA;
        protected global::System.Web.UI.WebControls.Label uxLabel_LineStyleA;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_LineStyleA;
        protected global::System.Web.UI.WebControls.Label uxLabel_LineColorA;
        protected global::Telerik.Web.UI.RadColorPicker uxColorPicker_LineColorA;
        protected global::System.Web.UI.WebControls.Label uxLabel_LabelB;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_LabelB;
        protected global::System.Web.UI.WebControls.Label uxLabel_LineStyleB;
        protected global::System.Web.UI.WebControls.DropDownList uxDropDownList_LineStyleB;
        protected global::System.Web.UI.WebControls.Label uxLabel_LineColorB;
        protected global::Telerik.Web.UI.RadColorPicker uxColorPicker_LineColorB;
        protected global::Telerik.Web.UI.RadPageView uxPageViewRelationships;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_NoMembership;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_NonMembers;
        protected global::Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_Membership;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_MembersDisplay;
        protected global::System.Web.UI.WebControls.ListBox uxListBox_Members;
        protected global::System.Web.UI.WebControls.Button uxButton_Save;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
