/*
 * Sets the number of days after which database event-log entries are purged automatically, and
 * offers an immediate purge of all entries. The first load shows the current setting and hides the
 * clear-all link when the request carries windows=true. Every postback treats the text box as the
 * new value: it saves it, refreshes the cached system configuration and passes the saved text to
 * the client finishSave() function.
 */
using System;
using Fenvolia.Web.UI.WebControls;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Web.UI.Common;

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.dialogs
{
	/// <summary>
	/// Description summary for DatabaseEventPurge.
	/// </summary>
	public class DatabaseEventPurge : LicensedPageBase
	{
		protected System.Web.UI.WebControls.TextBox txtAutoPurge;
		protected System.Web.UI.WebControls.HyperLink clearAllMessages;
		
		private void Page_Load(object sender, System.EventArgs e)
		{

			if(this.IsPostBack)
			{
				int days;
				// Any postback takes this path; an empty or non-integer value such as "ten" only
				// shows an alert and saves nothing.
				if (this.txtAutoPurge.Text.Trim().Length > 0 && int.TryParse(this.txtAutoPurge.Text.Trim(), out days))
				{
					using (ConfigProxyService proxy = new ConfigProxyService())
					{
						proxy.SaveDatabaseEventLogDaysToAutoPurge(days);
						this.Context.Server.MapPath(this.Context.Request.ApplicationPath );
						// The refresh follows the save so that SysConfig.Global, read when the
						// dialog next opens, shows the new day count.
						SysConfig.Refresh();

						this.Page.ClientScript.RegisterStartupScript(GetType(), "savedJS", "<script type=\"text/javascript\" language='javascript'>finishSave('"+ this.txtAutoPurge.Text.Trim() +"');</script>");
					}
				}
				else
				{
					this.Page.ClientScript.RegisterStartupScript(GetType(), "VlaidationMessageJS", "<script type=\"text/javascript\" language='javascript'>alert('Enter the number of days until auto purge.');</script>");
				}
			}
			else
			{
				// The comparison is exact and case-sensitive, so only the value "true" hides the
				// link.
				if (this.Context.Request.Params["windows"] == "true")
				{
					this.clearAllMessages.Visible = false;
				}
				
				this.txtAutoPurge.Text = SysConfig.Global.DatabaseEventLogDaysToAutoPurge.ToString();
			}
		}

        protected void purge_Click(object sender, EventArgs e)
        {
            EventLogEntryService.Purge();
        }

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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
	}
}
