using System.Web.UI;

namespace Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine
{
    /// <summary>
    /// The view (query) designer that the Design and DesignCustom pages host. Its controls and
    /// client script come from its markup (Designer.ascx); the pages only show or hide it (Visible)
    /// according to the representative's query-engine roles.
    /// </summary>
    public class Designer : UserControl
    {
    }
}
