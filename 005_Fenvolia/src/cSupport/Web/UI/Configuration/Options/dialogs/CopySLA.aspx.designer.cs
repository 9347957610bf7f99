namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
    public partial class CopySLA
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.ValidationSummary uxValidationSummary;

        protected global::System.Web.UI.WebControls.Label Label1;

        protected global::System.Web.UI.WebControls.TextBox txtNewSLA;

        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        protected global::System.Web.UI.WebControls.CustomValidator slaValidator;

        protected global::System.Web.UI.WebControls.DropDownList dllExistingSLAList;

        protected global::System.Web.UI.HtmlControls.HtmlInputSubmit btnSave;
    }
}
