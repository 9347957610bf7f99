namespace Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement
{
    public partial class ManageEudCustomFieldAccess
    {
        protected global::Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.ManageEudCustomFieldAccess uxEndUserDesktopPage;
    }
}
