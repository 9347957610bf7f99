namespace Fenvolia.cSupport.Web.UI.Common.userControls
{
    public partial class ExpandField
    {
        protected global::Fenvolia.Web.UI.WebControls.FenvoliaDialog dialog;

        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divEditorBorder;

        protected global::System.Web.UI.WebControls.ImageButton uxImageButton_TxtFieldSpellCheck;

        protected global::Telerik.Web.UI.RadSpell uxRadSpell_TxtField;

        protected global::System.Web.UI.WebControls.TextBox txtTextField;

        protected global::Fenvolia.cSupport.Web.UI.Common.userControls.FENVOLIAEditor fenvoliaTxtField;
    }
}
