namespace Fenvolia.Desktop.UserControls.Configuration
{
    public partial class Breadcrumb
    {
        protected global::System.Web.UI.WebControls.PlaceHolder uxPlaceHolder;

        protected global::System.Web.UI.WebControls.ImageButton uxImageButtonHelp;
    }
}
