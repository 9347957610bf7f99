namespace Fenvolia.cSupport.Web.UI.Common.UserControls
{
    public partial class CustomFieldsPanel
    {
        protected global::System.Web.UI.UpdateProgress xuUpdateProgress_CustomFieldsPanel;

        protected global::System.Web.UI.UpdatePanel uxUpdatePanel_CustomFieldsPanel;

        protected global::System.Web.UI.WebControls.Label uxLabel_ValidationSummary;

        protected global::System.Web.UI.WebControls.Table uxTable_CustomFields;

        protected global::System.Web.UI.WebControls.Button uxButton_Next;

        protected global::System.Web.UI.WebControls.Button uxButton_Submit;

        protected global::System.Web.UI.WebControls.Button uxButton_Click;
    }
}
