namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class ToggleButton
    {
        protected global::System.Web.UI.WebControls.Button uxToggleButton;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxOnState;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxTextStyle;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxAutoPostBack;

        protected global::System.Web.UI.HtmlControls.HtmlInputHidden uxOnClientClick;
    }
}
