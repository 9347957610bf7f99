namespace Fenvolia.cSupport.Web.UI.HeadlinePages
{
    public partial class HeadlinePage
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm frmHeadline;

        protected global::System.Web.UI.ScriptManager ScriptManager;

        protected global::System.Web.UI.UpdatePanel updatePanel_MenuAndToolbar;

        protected global::Fenvolia.cSupport.Web.UI.WebControls.FenvoliaRadMenu uxRadMenu;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Save;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_SaveAndClose;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_Print;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxToolbar_NewHeadline;

        protected global::Telerik.Web.UI.RadTabStrip uxRadTabStrip;

        protected global::Telerik.Web.UI.RadMultiPage uxRadMultiPage;

        protected global::Telerik.Web.UI.RadPageView uxPageView_Details;

        protected global::System.Web.UI.WebControls.CheckBox rdoTech;

        protected global::System.Web.UI.WebControls.CheckBox rdoUser;

        protected global::System.Web.UI.WebControls.Label uxLabel_Expiration;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;

        protected global::Telerik.Web.UI.RadDatePicker uxdp_Expiration;

        protected global::Telerik.Web.UI.RadCalendar uxrc_SharedCalendar;

        protected global::System.Web.UI.WebControls.TextBox tbMessage;

        protected global::Telerik.Web.UI.RadSpell uxRadSpell_Message;

        protected global::System.Web.UI.WebControls.Label lblDetails;

        protected global::System.Web.UI.WebControls.TextBox txtDetails;

        protected global::Telerik.Web.UI.RadSpell uxRadSpell_Details;

        protected global::Telerik.Web.UI.RadPageView uxPageView_History;

        protected global::System.Web.UI.UpdatePanel UpdatePanel_History;

        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.HistoryViewer uxHistoryViewer;

        protected global::Telerik.Web.UI.RadPageView uxPageView_GroupAccess;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanelGroupAccess;

        protected global::System.Web.UI.WebControls.Panel uxAccessGroupsGrid;

        protected global::System.Web.UI.WebControls.Panel optionsPanel;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_AddGroup;

        protected global::System.Web.UI.WebControls.LinkButton uxLinkButton_RemoveGroup;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_GridFrame;

        protected global::Fenvolia.Web.UI.WebControls.FenvoliaGridView uxGridView_PermissionGroups;

        protected global::System.Web.UI.WebControls.ObjectDataSource uxObjectDataSource_GroupPermissions;

        protected global::System.Web.UI.WebControls.Panel uxPanel_AddGroups;

        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.GroupSelect uxGroupSelect;

        protected global::System.Web.UI.UpdatePanel updatePanel_Buttons;

        protected global::System.Web.UI.WebControls.Panel uxPanel_Buttons;

        protected global::System.Web.UI.WebControls.Panel uxPanel_Add;

        protected global::System.Web.UI.WebControls.Button uxButton_AddGroup;

        protected global::System.Web.UI.WebControls.Button uxButton_CancelAdd;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_HiddenFields;

        protected global::System.Web.UI.WebControls.HiddenField uxHiddenField_Identifier;

        protected global::System.Web.UI.WebControls.Button uxButton_Save;

        protected global::System.Web.UI.WebControls.Button uxButton_Delete;

        protected global::System.Web.UI.WebControls.Button uxButton_SaveAndClose;
    }
}
