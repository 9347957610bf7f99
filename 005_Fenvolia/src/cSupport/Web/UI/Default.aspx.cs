/*
 * Entry page that redirects straight to the desktop tab of the representative's default dashboard.
 * The constructor hooks Init, Init hooks Load, and Load issues the redirect, so the page itself
 * renders nothing.
 */
using System;
using System.Web.UI;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web;

namespace Fenvolia.cSupport.Web.UI
{
	/// <summary>
	/// Summary description for CDefault.
	/// </summary>
	public class CDefault : Page
	{
    public CDefault()
    {
      Page.Init += new EventHandler( Page_Init );
    }

    private void Page_Load( object sender, EventArgs e )
    {
      Response.Redirect( ResolveUrl( Utilities.GetDesktopTabUrl( CurrentRepProxyService.SupportRepresentative.DefaultDashboard ) ) );
    }

    private void Page_Init( object sender, EventArgs e )
    {
      InitializeComponent();
    }

    private void InitializeComponent()
    {
      this.Load += new EventHandler( this.Page_Load );
    }
  }
}
