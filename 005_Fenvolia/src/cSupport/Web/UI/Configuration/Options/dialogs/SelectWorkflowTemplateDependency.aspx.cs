#region using ...

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities.LoadSpans;

#endregion

namespace Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs
{
	/// <summary>
	/// Summary description for SelectWorkflowTemplateDependency.
	/// </summary>
	public class SelectWorkflowTemplateDependency : LicensedPageBase
	{

		#region Form Controls ...

		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedTemplateID;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnCopyTemplate;
		protected System.Web.UI.HtmlControls.HtmlTable tblHierarchy;

		#endregion

		#region Private Member Variables ...

		private int _templateID = -1;
		private int _currentDependencyID = -1; // -1 means that no template is currently assigned as a dependency

		#endregion

		#region Page Load ...

		private void Page_Load(object sender, System.EventArgs e)
		{
			// Try to get the values from the QueryString...
			string idStr = Request.QueryString["ForTemplateID"];
			string depID = Request.QueryString["CurrentDependencyID"];

			// A missing or non-numeric ForTemplateID closes the popup and skips rendering.
			try
			{
				this._templateID = Int32.Parse(idStr);
			}
			catch
			{
				// Invalid ID, Close this browser...
				this._templateID = 0;
                Page.ClientScript.RegisterStartupScript(this.GetType(), "closeWindowJS", "<script type=\"text/javascript\" language=\"JavaScript\">self.close()</script>");				
				return;
			}
			
			// CurrentDependencyID is optional. When it is missing or does not parse, 0 is used and
			// then compared against every row ID.
			try
			{
				this._currentDependencyID = Int32.Parse(depID);
			}
			catch
			{
				// Thats ok... they can pass Null or -1 to say it is unassigned...
                _currentDependencyID = 0;
			}
			
			// Render the tree and select if applicable...
			this.RenderTemplateHierarchy();
		}

		#endregion

		#region RenderTemplateHierarchy ...

		/// <summary>
		/// Renders one table row per template in the tree for _templateID. The reader's columns are
		/// read by position as ID, name, depth and child flag, so the query must keep that order.
		/// </summary>
		private void RenderTemplateHierarchy()
		{
			// First, get the Proxy...
            WorkflowTemplateProxyService proxy = new WorkflowTemplateProxyService();
			IDataReader myData = null;

			// Declare our HtmlElmentes...
			HtmlTableRow tr = null;
			HtmlTableCell tdItem = null;

			// Declare our temporary variables...
			int ID = -1;
			string strName = "";
			string strStyle = "";
			// Depth drives the indent at 20px per level plus 3px, so depth 2 gives 43px.
			int nDepth = -1;
			// Toggled after each row to alternate the backgrounds; the first row is light gray.
			bool bStrike = false;
			bool bIsChild = false;
			
			try
			{
				// Get the Data...
				myData = proxy.GetTreeForTemplate(this._templateID);

				while (myData.Read())
				{
					// Get the Values...
					ID = myData.GetInt32(0);
					strName = myData.GetString(1);
					nDepth = myData.GetInt32(2);
					bIsChild = myData.GetBoolean(3);
					
					// Build our strings...
					strStyle = ID.ToString();
					
					// Create the new Rows and Cells...
					tr = new HtmlTableRow();
					tdItem = new HtmlTableCell("td");

					// Set up the ID Values of these Cells...
					tdItem.ID = "template" + strStyle;

					#region Row/In Row Attributes

					// Finally, set up the Row Properties...
					if (bStrike)
					{
						// If the Row is selected, set the Background to White...
						tr.BgColor = "#FFFFFF";
					}
					else
					{
						// If the Row is not selected, set the Background to a light gray...
						tr.BgColor = "#F5F5F5";
					}

					// Set the font type...
					tdItem.Style.Add("font-style", "normal");
					tdItem.Style.Add("font-weight", "normal");
					tdItem.Style.Add("font-size", "10pt");
					tdItem.Style.Add("line-height", "normal");
					tdItem.Style.Add("font-family", "Tahoma");

					// Set the indent...
					tdItem.Style.Add("padding-left", ((nDepth * 20) + 3) + "px");

					#endregion

					#region Behaviors and Attributes

					// Select it if it is the current dependency...
					if (this._currentDependencyID == ID)
					{
						// The current dependency is marked as selected and gets no click handler.
						tdItem.Attributes.Add("class", "clsSelected");
					}
					else
					{
						if (bIsChild)
						{
							// Rows flagged as children are disabled and get no click handler, so
							// they cannot be picked.
							tr.Disabled = true;
							tdItem.Attributes.Add("class", "clsDisabled");
						}
						else
						{
							// The name goes into a single-quoted script literal, so it is
							// JavaScript-encoded. The ID is numeric and goes in as is.
							tdItem.Attributes.Add("onclick", "selectTemplate(" + strStyle + ", '" + HttpUtility.JavaScriptStringEncode(strName) + "')");
							tdItem.Attributes.Add("class", "clsUnselected");
							tr.ID = "trTemplate" + strStyle;
						}						
					};

					#endregion

					#region Add the Cells and Rows ...

					tdItem.InnerText = strName;
					tr.Cells.Add(tdItem);
					tblHierarchy.Rows.Add(tr);

					#endregion
					
					// Toggle striking for the next line...
					bStrike = !bStrike;
				}				
			}
			finally
			{
				// The reader is closed before the proxy is disposed, and both happen even if
				// reading or rendering throws.
				if (myData != null)
				{
					// Close the connection...
					myData.Close();
				}
				
				// Clean up the Object...
				proxy.Dispose();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
