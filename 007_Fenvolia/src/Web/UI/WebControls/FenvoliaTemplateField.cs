/*
 * Subclasses TemplateField unchanged, adding only the markup template the toolbox inserts.
 */
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Fenvolia.Web.UI.WebControls
{
    [ToolboxData("<{0}:FenvoliaTemplateField runat=server></{0}:FenvoliaTemplateField>")]
    public class FenvoliaTemplateField : TemplateField
    {
    }
}
