using System;
using System.Web.UI.WebControls;
using Telerik.Web.UI;
using System.Web.UI;

namespace Fenvolia.cSupport.Web.UI.WebControls
{
	/// <summary>
	/// Telerik RadMenu wrapper to expose desired custom properties / methods
	/// </summary>
	[ToolboxData("<{0}:FenvoliaRadMenu runat=server></{0}:FenvoliaRadMenu>")]
	public class FenvoliaRadMenu : RadMenu
	{
		#region Properties

		private bool renderLogo;
		/// <summary>
		/// Render iSupport Logo
		/// </summary>
		public bool RenderLogo
		{
			get { return renderLogo; }
			set { renderLogo = value; }
		}

    private bool useHideMenuScript;
    /// <summary>
    /// Script hides a menu.
    /// </summary>
    public bool UseHideMenuScript
    {
      get { return useHideMenuScript; }
      set { useHideMenuScript = value; }
    }

		#endregion

    /// <summary>
    /// Constructor
    /// </summary>
    public FenvoliaRadMenu()
    {
    }

    /// <summary>
    /// Runs the derived class's OnLoad event.
    /// </summary>
    /// <param name="e">A System.EventArgs object that contains the event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      // HideMenu takes the item text and the menu's client ID. $find needs the ASP.NET AJAX client
      // library on the page.
      if (this.UseHideMenuScript)
      {
        string script =
@"
function HideMenu(itemName, menu)
{
    var item = $find(menu).findItemByText(itemName);
    if(item)
    {
        item.close();
    }
}";

        // GetCurrent returns null when the page has no ScriptManager.
        ScriptManager sMgr = ScriptManager.GetCurrent(Page);

        //not every page has an instance of ScriptManager, ex pages that use popUp.master or master page doesn't have an instance
        if (sMgr == null)
        {
          //page want to register script on client in absence of ScriptManager, so using ClientScriptManager
          if (!Page.ClientScript.IsClientScriptBlockRegistered("hideMenuFunction"))
          {
            //this require script content 
            if ((Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "scriptFormat") == false)
                  && (Page.ClientScript.IsStartupScriptRegistered(this.GetType(), "scriptFormat") == false))
            {
              // Ok to render the formatting script block    
              Page.ClientScript.RegisterClientScriptBlock(
                this.GetType(), "hideMenuFunction", script, true);
            }
          }
        }
        else
	      {
          //this will register script with the AJAX ScriptManager
          //this register script content inside script tag
          ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "hideMenuFunction", script, true);  
	      }
      }

      base.OnLoad(e);
    }

		#region Control Rendering

		/// <summary>
		/// The logo is rendered after the menu's own items, inside the control's outer tag.
		/// </summary>
		protected override void RenderContents(HtmlTextWriter writer)
		{
			//Render default contents 
			base.RenderContents(writer);

			//Render logo
			if (this.RenderLogo == true)
			{
				//Instantiate image object
				Image imgLogo = new Image();

				//The amount of pixels shifted to the right if the image is aligned to the right of the control. 
				imgLogo.ImageAlign = ImageAlign.Right;
				imgLogo.Style[HtmlTextWriterStyle.PaddingTop] = "2px";

				//Set image properties
				imgLogo.ImageUrl = this.ResolveUrl("~/Common/image/logo_isupport_white.png");
				// The "~" is resolved against the application root by the menu, as the image
				// has no parent control.
				imgLogo.AlternateText = "iSupport logo";

				//Render logo
				imgLogo.RenderControl(writer);
			}
		}

		#endregion
  }
}
