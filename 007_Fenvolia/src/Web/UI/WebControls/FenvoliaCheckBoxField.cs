/*
 * Subclasses CheckBoxField unchanged, adding only the markup template the toolbox inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaCheckBoxField runat=server></{0}:FenvoliaCheckBoxField>")]
    public class FenvoliaCheckBoxField : CheckBoxField
    {
    }
}
