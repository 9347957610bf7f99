using System;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Fenvolia.cSupport.Web.UI.Common.UserControls;


namespace Fenvolia.Desktop.MasterPages
{
	public partial class Site : System.Web.UI.MasterPage
	{
		/// <summary>
		/// Validate to make sure this page has attributes we need and invoke the base onInit method
		/// </summary>
		/// <param name="e"></param>
		protected override void OnInit(EventArgs e)
		{
			// The stylesheet link goes into Page.Header. A head without runat=server fails here
			// instead of silently losing the style.
			if (Page.Header == null)
			{
				throw new Exception("The head tag of the page must have runat=\"server\"");
			}
			string cssTag = "{1}<link href=\"{0}\"  rel=\"stylesheet\" type=\"text/css\"/>";
			LiteralControl control = new LiteralControl(string.Format(cssTag,
				ResolveUrl("~/Common/Style/Desktop.css"),
				System.Environment.NewLine));
			Page.Header.Controls.Add(control);

			// Index 0 puts the banner ahead of all other form content.
			Page.Form.Controls.AddAt(0, new AssetManagementBanner());
			base.OnInit(e);
		}

		/// <summary>
		/// Whether we should show the page menu or not.
		/// </summary>
		public bool ShowPageMenu {
			set {
				this.uxPlaceHolder_PageMenu.Visible = value;
			}
		}
	}
}
