namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls
{
    public partial class DesktopCreateToolbar
    {
        /// <summary>
        /// uxToolbar_QuickCreate control.
        /// </summary>
        protected global::Telerik.Web.UI.RadToolBar uxToolbar_QuickCreate;
    }
}
