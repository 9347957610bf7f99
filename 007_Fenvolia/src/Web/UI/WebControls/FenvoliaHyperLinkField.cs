/*
 * Subclasses HyperLinkField unchanged, adding only the markup template the designer toolbox
 * inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaHyperLinkField runat=server></{0}:FenvoliaHyperLinkField>")]
    public class FenvoliaHyperLinkField : HyperLinkField
    {
    }
}
