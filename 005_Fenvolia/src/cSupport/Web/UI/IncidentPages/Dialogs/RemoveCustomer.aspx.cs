/*
 * Popup that lists an incident's additional customers and removes the one whose id the page puts
 * in txtCustomerID. Page_Load runs on every request, including the button postback. It therefore
 * sets the incident number and rebinds the grid before the click handler runs. After a removal
 * attempt, the window closes itself.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Fenvolia.Web.UI.WebControls;

using Fenvolia.cSupport.Data.Proxy;


namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	public class RemoveCustomer : LicensedPageBase
	{
		protected HtmlForm frmRemoveCustomer;
		protected ScriptManager uxScriptManager;
		protected FenvoliaDataGrid viwCustomersToRemove;
		protected HtmlInputButton btnRemoveCustomer;
		protected HtmlInputHidden txtCustomerID;
		protected HtmlInputHidden txtNumberOfAdditionalCustomers;

		private string m_strIncidentNumber = "";

		//----------------------------------------------------------------------------------------
		protected void Page_Load(object sender, System.EventArgs e)
		{
		
			if( Request.QueryString["IncidentNumber"] != null)
				m_strIncidentNumber = Request.QueryString["IncidentNumber"];

			// With no IncidentNumber, the grid is not bound and the count field keeps its previous
			// value.
			if( m_strIncidentNumber != "")
			{
				DataSet dstData = null;

				using( CustomerProxyService customers = new CustomerProxyService() )
				{
					dstData = customers.GetAdditionalIncidentCustomers( m_strIncidentNumber );
				}

				viwCustomersToRemove.DataSource = dstData;
				viwCustomersToRemove.DataBind();
				// we need the number of additional users for deciding to enable the 
				// button...
				txtNumberOfAdditionalCustomers.Value = dstData.Tables[0].Rows.Count.ToString();
			}
		}


		//-------------------------------------------------------------------------------------
		protected void btnRemoveCustomer_OnClick(object sender, System.EventArgs e)
		{
			// Get the id for the customer to remove...
			int iCustomerID = 0;

			try
			{
			    // An empty or non-numeric id returns early, so nothing is removed and the dialog
			    // stays open.
			    iCustomerID = int.Parse( txtCustomerID.Value );
			}
			catch
			{
			    return;
			}

			// Without an incident number nothing is removed, but the close script below still
			// runs.
			if( m_strIncidentNumber != "" )
			{
			    using( IncidentProxyService incidents = new IncidentProxyService() )
			    {
			        incidents.RemoveAdditionalCustomerFromIncident( m_strIncidentNumber, iCustomerID );
			    }
			}

			this.Page.ClientScript.RegisterStartupScript(
			   this.GetType(), "closeWindow", "self.close();",true);
	}
	}
}
