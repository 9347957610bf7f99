/*
 * Changes the position of one customer sync source in the sync order. On first load the source ID
 * comes from the ID query parameter and is copied into a hidden field, and the source's name and
 * current position are shown. On postback the ID is read back from that hidden field, since
 * m_Identifier does not survive between requests. Submit sends the identifier and the chosen
 * position to UpdateSyncOrder and then runs the client UpdateParent() function.
 */
using System;
using Fenvolia.Web.UI.WebControls;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	/// <summary>
	/// Description summary for EditCustomerSyncPosition.
	/// </summary>
	public class EditCustomerSyncPosition : LicensedPageBase
	{
		protected System.Web.UI.WebControls.Label lblSource;
		protected System.Web.UI.WebControls.TextBox txtSource;
		protected System.Web.UI.WebControls.Label lblPos;
		protected System.Web.UI.WebControls.DropDownList ddlPos;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSubmit;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
		/// <summary>
		/// Zero means no usable identifier: a missing or unparsable ID leaves it 0, and then both
		/// LoadUI and the submit handler do nothing.
		/// </summary>
		private int m_Identifier;

		private void Page_Load(object sender, System.EventArgs e)
		{
			if (IsPostBack)
			{
				try
				{
					// Page_Load runs before the button's ServerClick event, so the submit handler
					// sees the identifier restored here.
					m_Identifier = Int32.Parse(txtID.Value);
				}
				catch {}
			}
			else
			{
				try
				{
					m_Identifier = Int32.Parse(Request.QueryString["ID"]);
					txtID.Value = m_Identifier.ToString();
				}
				catch {}

				LoadUI();
			}
		}

		#region Load UI
		private void LoadUI()
		{
			using (CustomerProxyService proxy = new CustomerProxyService())
			{
				if (m_Identifier != 0)
				{
					CustomerSyncSource syncSource = proxy.GetSyncSourceByID(m_Identifier);

					if (syncSource != null)
					{


						// Souce is cast to CustomerDataSource; a value with no matching case
						// leaves txtSource unchanged.
						switch ((CustomerDataSource)syncSource.Souce)
						{
							case CustomerDataSource.DirectEntry:
								txtSource.Text = "Direct Entry";
								break;
							case CustomerDataSource.EUD:
								txtSource.Text = "End User Registration";
								break;
							case CustomerDataSource.EmailIncident:
								txtSource.Text = "Email Submitted Incident";
								break;
                            case CustomerDataSource.AD:
                                txtSource.Text = "Active Directory";
                                break;
                            case CustomerDataSource.CRM:
                                txtSource.Text = "Microsoft CRM";
                                break;
                            case CustomerDataSource.RDB:
                                txtSource.Text = "RDB";
                                break;
                            case CustomerDataSource.NAB:
                                txtSource.Text = "Domino Directory";
                                break;
                            case CustomerDataSource.LDAP:
                                txtSource.Text = "LDAP";
                                break;
						}
			


						// The position is matched against the drop-down item values as text; for
						// example, position 3 selects the item whose value is "3".
						SetSelectedListItem(ddlPos, syncSource.Position.ToString());
					}
				}
			}
		}

		private void SetSelectedListItem (ListControl control, string itemValueToSelect)
		{
			ListItem item = control.Items.FindByValue(itemValueToSelect);
			// Clearing the current selection first keeps a single-select list from having two
			// selected items; if no item matches, nothing is explicitly selected and the list
			// falls back to showing its first item.
			control.SelectedItem.Selected = false;

			if (item != null)
			{
				item.Selected = true;
			}
		}
		#endregion

		#region Button Clicks
		private void btnSubmit_ServerClick(object sender, System.EventArgs e)
		{
			using (CustomerProxyService proxy = new CustomerProxyService())
			{
				if (m_Identifier !=0)
				{
					// The new object carries only the identifier and the chosen position; every
					// other property keeps its default when it is passed to UpdateSyncOrder.
					CustomerSyncSource syncSource = new CustomerSyncSource();

					syncSource.Identifier = m_Identifier;
					syncSource.Position = Int32.Parse(ddlPos.SelectedValue);

					proxy.UpdateSyncOrder(syncSource);

					// With addScriptTags true, the call is wrapped in script tags, and registering
					// through ScriptManager also works during partial-page postbacks.
					ScriptManager.RegisterStartupScript(this.Page, this.Page.GetType(), "updateParentScript", "UpdateParent();", true);
				}
			}
		}
		#endregion


		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.btnSubmit.ServerClick += new EventHandler(this.btnSubmit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
