namespace Fenvolia.Desktop.TabbedPages.Configuration.CMDB
{
    public partial class Groups
    {
        protected global::Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups uxGroup;
    }
}
