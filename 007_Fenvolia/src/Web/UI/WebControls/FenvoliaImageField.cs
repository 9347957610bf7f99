/*
 * Subclasses ImageField unchanged, adding only the markup template the toolbox inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaImageField runat=server></{0}:FenvoliaImageField>")]
    public class FenvoliaImageField : ImageField
    {
    }
}
