/*
 * Template that, when instantiated, adds one centred div to the container holding an install link
 * image and a notice offering either to install the plugin and restart the browser or to turn the
 * charting integration off.
 */
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Fenvolia.Desktop.ComponentPages
{
	public class SilverlightNotInstalledTemplate : ITemplate
	{
        public void InstantiateIn(Control container)
        {
            // The fragments are joined into one string and assigned as raw InnerHtml, so the
            // markup renders as written.
            StringBuilder builder = new StringBuilder();
            builder.Append("<a href=\"http://go.microsoft.com/fwlink/?LinkID=124807\" style=\"text-decoration: none;\">");
            builder.Append("<img src=\"http://go.microsoft.com/fwlink/?LinkId=108181\" alt=\"Get Microsoft Silverlight\" style=\"border-style: none\"/>");
            builder.Append("</a>");
            builder.Append("<br/>Click on the graphic to install Microsoft® Silverlight™; for enhanced charting capabilities.");
            builder.Append("<br/>You'll need to restart the browser after installation.");
            builder.Append("<br/>If you do not wish to install Microsoft® Silverlight™;");
            // Calls disableSilverlightCharts in the browser, which the hosting page's script has
            // to define.
            builder.Append(" <a href=\"javascript:disableSilverlightCharts();\">click here</a>");
            builder.Append(" to disable iSupport's Silverlight™ integration in Preferences.");

            HtmlGenericControl div = new HtmlGenericControl("div");
            div.Style.Add(HtmlTextWriterStyle.TextAlign, "center");
            div.ID = "HalfColorableGaugeInstallMessage";
            div.InnerHtml = builder.ToString();

            container.Controls.Add(div);
        }
    }
}
