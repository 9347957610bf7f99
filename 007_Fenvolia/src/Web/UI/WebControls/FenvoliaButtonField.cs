/*
 * Subclasses ButtonField unchanged, adding only the markup template the toolbox inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaButtonField runat=server></{0}:FenvoliaButtonField>")]
    public class FenvoliaButtonField : ButtonField
    {
    }
}
