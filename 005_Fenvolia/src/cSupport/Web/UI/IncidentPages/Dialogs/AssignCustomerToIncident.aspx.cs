/*
 * Copies the query-string customer ID into a hidden field on first load; the button click then
 * links that customer to the incident in the hidden ticket-number field through the incident
 * proxy.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using Fenvolia.cSupport.Data;
using Fenvolia.cSupport.Web.UI;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
  public partial class AssignCustomerToIncident : LicensedPageBase
  {

    protected void Page_Load(object sender, EventArgs e)
    {
      // Only on the first request, so a posted-back ID is kept.
      if (!this.Page.IsPostBack)
      {
		  txtCustomerID.Value = Request.QueryString.Get("id");
      }
    }

    protected void btnAddAdditionalCustomer_OnClick(object sender, EventArgs e)
    {
		int intCustomerID;

		try
		{
			intCustomerID = int.Parse(txtCustomerID.Value);
		}
		catch
		{
			// A missing or non-numeric ID ends the click with no call and no message.
			return;
		}

		// An empty ticket number skips the call.
		if (txtTicketNumber.Value != "")
		{
			Fenvolia.cSupport.Data.Proxy.IncidentProxyService proxy = new Fenvolia.cSupport.Data.Proxy.IncidentProxyService();
			try
			{
				proxy.AddAdditionalCustomerToIncident(txtTicketNumber.Value, intCustomerID);
			}
			finally
			{
				// Disposed in finally, so the proxy is released even if the call throws.
				proxy.Dispose();
			}
		}
    }
  }
}
