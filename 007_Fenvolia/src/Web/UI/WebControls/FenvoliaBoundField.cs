/*
 * Subclasses the framework's BoundField unchanged, adding only its toolbox markup template.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaBoundField  runat=server></{0}:FenvoliaBoundField >")]
    public class FenvoliaBoundField : BoundField
    {
    }
}
