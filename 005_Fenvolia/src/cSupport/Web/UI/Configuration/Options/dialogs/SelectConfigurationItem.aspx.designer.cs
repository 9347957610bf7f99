namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
    public partial class SelectConfigurationItem
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.ScriptManager ScriptManager;
        protected global::System.Web.UI.WebControls.Label uxLabel_Header;
        protected global::Fenvolia.cSupport.Web.UI.Common.UserControls.ConfigurationItemSelect uxConfigurationItemSelect;
        protected global::System.Web.UI.WebControls.Button uxButton_OK;
        protected global::System.Web.UI.WebControls.Button uxButton_Cancel;
    }
}
