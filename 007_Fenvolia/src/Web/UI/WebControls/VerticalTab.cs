/*
 * A named tab whose content is held as a child control, either text wrapped in a LiteralControl or
 * any given control. As a naming container, it scopes the IDs of its children.
 */
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Fenvolia.Web.UI.WebControls
	{
	[ParseChildren(false)]
	[ToolboxData("<{0}:VerticalTab runat=server></{0}:VerticalTab>")]
	[DefaultProperty("Name")]
	[Description("Implements a Tab Control for use with the VerticalTabStrip control.")]
	public class VerticalTab : WebControl, INamingContainer
		{
		private string name;

		public VerticalTab()
			{
			}

		public VerticalTab(string name, string content)
			{
			this.name = name;
			// The text becomes the tab's only child and is rendered as given, without HTML
			// encoding.
			this.Controls.Add(new LiteralControl(content));
			}

		public VerticalTab(string name, Control control)
			{
			this.name = name;
			this.Controls.Add(control);
			}

		[Browsable(true)]
		[Category("Appearance")]
		[DefaultValue("")]
		[Description("Specifies string that will appear as the tab name.")]
		public string Name
			{
			get { return name; }
			set { name = value; }
			}
		}
	}
