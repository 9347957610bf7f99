/*
 * Subclasses CommandField unchanged, adding only the markup template the toolbox inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaCommandField runat=server></{0}:FenvoliaCommandField>")]
    public class FenvoliaCommandField : CommandField
    {
    }
}
