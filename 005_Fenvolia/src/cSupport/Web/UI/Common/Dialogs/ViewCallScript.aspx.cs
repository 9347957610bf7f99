/*
 * Dialog page that shows the call script for a category and can post it to a work history. On the
 * first request Page_Load closes the window if CategoryID is missing; otherwise it loads the
 * script through LoadCallScript. The text is editable and OK is visible only when Mode is not
 * "ReadOnly" and posting from call scripts is enabled. btnOK_onClick wraps the text, edited or
 * not, in START/END SCRIPT markers and saves it as a problem, incident or change history entry for
 * the current rep, then registers a script that refreshes the history and closes the window.
 */
namespace Fenvolia.cSupport.Web.UI.Common.Dialogs
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.cSupport.Entities;
    using Fenvolia.cSupport.Entities.Collections;
    using Fenvolia.cSupport.Entities.LoadSpans;
    using Fenvolia.cSupport.Services;
    using Config = Fenvolia.cSupport.Data.Proxy.Config;

	public class ViewCallScript : LicensedPageBase
	{
		#region Declarations
		/// <summary>
		/// Written straight into the response, ahead of the page markup.
		/// </summary>
		private const string CLOSE_WINDOW_JS = "<script language=\"JavaScript\">self.close();</script>";
		private const string NO_CALL_SCRIPT_MSG = "There is not a call script associated with this categorization.";

		protected System.Web.UI.WebControls.TextBox txtCallScript;
		protected System.Web.UI.WebControls.Button btnOK;
		#endregion


		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			if (!this.Page.IsPostBack)
			{
                string categoryId = Request.QueryString["CategoryID"];
                string mode = Request.QueryString["Mode"];

				int categoryID = 0;
                // A missing CategoryID closes the window, while a non-numeric one falls back to 0
                // below.
                if (categoryId == null)
				{
					Response.Write(CLOSE_WINDOW_JS);
					return;
				}
				try
				{
					categoryID = int.Parse(categoryId);
				}
				catch (FormatException)
				{
					categoryID = 0;
				}
				finally
				{
					// The finally block runs after a successful parse or a FormatException, so the
					// script is loaded for the parsed id or for 0. An OverflowException is not
					// caught: the finally still loads category 0, and the exception then
					// propagates.
					this.LoadCallScript(categoryID);
				}

                if (mode == null)
                {
                    // A missing Mode is treated as "Edit".
                    mode = "Edit";
                }

                // Editing needs both a Mode other than "ReadOnly" and the PostFromCallScripts
                // setting; otherwise the box is read-only and OK is hidden.
                if (mode != "ReadOnly" && Config.SysConfig.Incident.WorkHistory.PostFromCallScripts)
                {
                    txtCallScript.ReadOnly = false;
                    btnOK.Visible = true;
                }
                else
                {
                    txtCallScript.ReadOnly = true;
                    txtCallScript.CssClass = "clsReadOnly";
                    btnOK.Visible = false;
                }
			}
		}
		#endregion Page_Load
		#region LoadCallScript
		private void LoadCallScript(int intCategoryID)
		{
			string strCallScript = ""; //default

			using (CategoryProxyService client = new CategoryProxyService())
			{
				strCallScript = client.GetCategoryCallScript(intCategoryID);
			}

			// An empty script triggers an alert and a window close, and the text box is left
			// unset.
			if ( strCallScript == "")
			{
				Response.Write("<script language=\"JavaScript\">alert('There is not a call script associated with this categorization.');</script>");
				Response.Write(CLOSE_WINDOW_JS);
				return;
			}

			txtCallScript.Text = strCallScript;
		}
		#endregion Load LoadCallScript

		#region OK button click
		protected void btnOK_onClick(object sender, EventArgs e) 
		{
			string incidentNumber = Request.QueryString["IncidentNumber"];
			string problemNumber = Request.QueryString["ProblemNumber"];
            string changeNumber = Request.QueryString["ChangeNumber"];
            string mode = Request.QueryString["Mode"];
            int repId = 0;
			HistoryProxyService proxyService = null;
			HistoryEntryData data = null;

            if (mode == null)
            {
                mode = "Edit";
            }

            // Mode is checked again on the server, so a ReadOnly request saves nothing even if OK
            // is posted.
            if (mode == "ReadOnly")
            {
                Response.Write(CLOSE_WINDOW_JS);
                return;
            }

            if (incidentNumber == null && problemNumber == null && changeNumber == null)
			{
				Response.Write(CLOSE_WINDOW_JS);
				return;
			}

			// The problem branch runs first and returns, so a ProblemNumber wins over
			// IncidentNumber and ChangeNumber.
			if (problemNumber != null)
			{
				repId = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;

				// With no current rep id, the window closes without saving.
				if (repId == 0)
				{
					Response.Write(CLOSE_WINDOW_JS);
					return;
				}
                
                ProblemWorkHistory entity = new ProblemWorkHistory();
                entity.CreatedDate = DateTime.Now;
                entity.ProblemNumber = problemNumber;
                entity.Owner = new SupportRepresentative(repId);
                // The saved entry is the box text between "*** START SCRIPT ***" and "*** END
                // SCRIPT ***" lines, joined with CRLF.
                entity.Entry = "*** START SCRIPT ***" + "\r\n" + txtCallScript.Text + "\r\n*** END SCRIPT ***";
                ProblemWorkHistoryService.Save(entity);

                // The startup script calls refreshIncidentWorkHistory on the page before closing
                // it.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshProblemHistory", "<script language=\"JavaScript\">refreshIncidentWorkHistory();self.close();</script>");
                return;
			}

			if (incidentNumber != null) 
			{
				repId = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;

				// The entry is built before the rep check, but nothing is saved when repId is 0.
				data = new HistoryEntryData();

				data.DateCreated = DateTime.Now;
				data.IncidentNumber = incidentNumber;
				data.RepID = repId;
				data.Entry = "*** START SCRIPT ***" + "\r\n" + txtCallScript.Text + "\r\n*** END SCRIPT ***"; 

				if (repId == 0)
				{
					Response.Write(CLOSE_WINDOW_JS);
					return;
				}

                // Incident entries are saved through the history proxy under
                // HistoryTypes.IncidentRep.
                using (proxyService = new HistoryProxyService())
                {
                    proxyService.SaveEntryToHistory(HistoryTypes.IncidentRep, data);
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshIncidentHistory", "<script language=\"JavaScript\">refreshIncidentWorkHistory();self.close();</script>");
                }
            }
            else if (changeNumber != null)
            {
                // This branch is reached only when there is neither a problem number nor an
                // incident number.
                repId = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;

                if (repId == 0)
                {
                    Response.Write(CLOSE_WINDOW_JS);
                    return;
                }
                
                ChangeWorkHistory entity = new ChangeWorkHistory();
                entity.CreatedDate = DateTime.Now;
                entity.ChangeNumber = changeNumber;
                entity.Owner = new SupportRepresentative(repId);
                entity.Entry = "*** START SCRIPT ***" + "\r\n" + txtCallScript.Text + "\r\n*** END SCRIPT ***";
                ChangeWorkHistoryService.Save(entity);

                Page.ClientScript.RegisterStartupScript(this.GetType(), "refreshProblemHistory", "<script language=\"JavaScript\">refreshIncidentWorkHistory();self.close();</script>");
            }
		}
		#endregion OK button click

		#region OnInit Method
		/// <summary>
		/// Load is wired to Page_Load before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
