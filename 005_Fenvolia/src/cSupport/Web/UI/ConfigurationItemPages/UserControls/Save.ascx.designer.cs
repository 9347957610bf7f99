namespace Fenvolia.cSupport.Web.UI.ConfigurationItemPages.UserControls
{
    public partial class Save
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog uxFenvoliaDialog_SaveConfigurationItem;
        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_Details;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_StatusChangedReason;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_StatusChangedReason;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_StatusChangedReason;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl uxDiv_WorkHistory;
        protected global::System.Web.UI.WebControls.Label uxLabel_WorkHisory;
        protected global::Telerik.Web.UI.RadSpell uxRadSpell_WorkHistoryEntry;
        protected global::System.Web.UI.WebControls.TextBox uxTextBox_WorkHistoryEntry;
        protected global::System.Web.UI.WebControls.Button uxButton_Continue;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
