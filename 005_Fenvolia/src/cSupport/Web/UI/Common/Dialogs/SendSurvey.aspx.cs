/*
 * Dialog page that lists surveys and sends the chosen one to customers. On the first load, flagged
 * by the hidden txtIsInitialLoad field, Page_Load copies the posted identifiers and module into
 * hidden fields and builds a confirmation message showing their count. On every request it binds
 * the grid to the surveys of the categoryID query value, or to uncategorized surveys, and closes
 * the window if there are none. The send handler takes its targets from an IncidentID or
 * CustomerID query value when one is given, otherwise from SelectedIdentifiers and Module. It
 * reads the survey row and calls SurveyRequestHandler.Send once per identifier.
 */
namespace Fenvolia.cSupport.Web.UI.Common.dialogs
{
    #region using

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using Fenvolia.Web.UI.WebControls;
    using Fenvolia.cSupport.Data.Proxy;
    using Fenvolia.Exceptions;
    using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
    using Fenvolia.cSupport.Facade.AgentServices.Survey;
    using Fenvolia.cSupport;
    using Fenvolia.cSupport.Entities;
    #endregion

    public class SendSurvey : ActionPageBase
	{
		#region Declarations
		/// <summary>
		/// {0} is filled with the number of SelectedIdentifiers.
		/// </summary>
		private const string CUSTOMER_CONFIRM_MESSAGE = "Click OK to send the survey to the {0} selected customer(s).";
		private const string INCIDENT_CONFIRM_MESSAGE = "Click OK to send the survey to the customers associated with the {0} selected incident(s).";

		protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid dgSurveys;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSurveyId;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsInitialLoad;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtConfirmMessage;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtSelectedIdentifiers;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtModule;
		protected System.Web.UI.HtmlControls.HtmlInputButton btnSurveySelected;
		#endregion

		#region Page Load
		private void Page_Load(object sender, System.EventArgs e)
        {
            // The hidden field is compared as the string "True" and then set to "False", so later
            // posts of this page skip this block.
            if (txtIsInitialLoad.Value == "True")
			{
				txtIsInitialLoad.Value = "False";
                if (SelectedIdentifiers != null)
				{
					// The posted values are copied into this page's own hidden fields so they
					// travel with its later posts.
					txtSelectedIdentifiers.Value = Request.Form["txtSelectedIdentifiers"];
					txtModule.Value = Request.Form["txtModule"];

                    // Only Incident and Customer get a message; for any other module
                    // txtConfirmMessage is left unchanged.
                    if (Module == QueryEngineModule.Incident)
					{
						txtConfirmMessage.Value = string.Format(INCIDENT_CONFIRM_MESSAGE,
							SelectedIdentifiers.Length.ToString());
					}
                    else if (Module == QueryEngineModule.Customer)
					{
						txtConfirmMessage.Value = string.Format(CUSTOMER_CONFIRM_MESSAGE,
							SelectedIdentifiers.Length.ToString());
					}
				}
			}
			
			using (SurveyProxyService surveyProxyService = new SurveyProxyService())
			{
				// A missing or non-numeric categoryID makes int.Parse throw; the empty catch
				// swallows this and leaves 0, which selects uncategorized surveys below.
				int categoryId = 0;
				try
				{
					categoryId = int.Parse(Request.QueryString["categoryID"]);
				}
				catch{}

			
				// The category list is used only when categories are enabled in the system
				// configuration and the id is positive.
				if (Fenvolia.cSupport.Data.Proxy.Config.SysConfig.Incident.Categories.Enabled && categoryId > 0)
				{
					this.dgSurveys.DataSource = surveyProxyService.GetSurveysForaCategory(categoryId);
				}
				else 
				{
					this.dgSurveys.DataSource = surveyProxyService.GetUncategorizedSurveys();
				}
			}

			// Binding runs on every request, postbacks included, so the grid is reloaded each
			// time.
			this.dgSurveys.DataBind();

			// An empty result registers a script that alerts the user and closes the window.
			if (this.dgSurveys.DataSourceView.Count == 0)
			{
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(),"noResultsJS", "<script type=\"text/javascript\" language=\"JavaScript\">alert('No active surveys found.');self.close();</script>");
			}
		}
		#endregion

		#region btnSurveySelected_ServerClick
        /// <summary>
        /// Send Survey Button on Surveys screen clicked.
        /// </summary>
		private void btnSurveySelected_ServerClick(object sender, System.EventArgs e)
		{
            // IncidentID takes precedence over CustomerID; if neither is present,
            // SelectedIdentifiers and Module keep the values they already hold.
            if (Request.QueryString["IncidentID"] != null)
            {
                SelectedIdentifiers = new string[] { Request.QueryString["IncidentID"].ToString() };
                Module = QueryEngineModule.Incident;
            }
            else if (Request.QueryString["CustomerID"] != null)
            {
                SelectedIdentifiers = new string[] { Request.QueryString["CustomerID"].ToString() };
                Module = QueryEngineModule.Customer;
            }
            
            using (SurveyRequestHandler surveyRequestHandler = new SurveyRequestHandler())
			{
				using (SurveyProxyService surveyProxyService = new SurveyProxyService())
				{
                    bool allowCreateHistoryEntry;
					// int.Parse throws if the hidden survey id is empty or non-numeric, and
					// Rows[0] is read directly, so the survey must exist.
					int surveyId = int.Parse(this.txtSurveyId.Value);
					DataSet ds = surveyProxyService.GetSurvey(surveyId);
					DataRow dr = ds.Tables[0].Rows[0];

					SurveyRequestData surveyRequestData = new SurveyRequestData();
					surveyRequestData.Survey.ID = surveyId;
					// A NULL ANONYMOUS column counts as not anonymous.
					if (dr.IsNull("ANONYMOUS"))
						surveyRequestData.Survey.Anonymous = false;
					else
						surveyRequestData.Survey.Anonymous = (bool)dr["ANONYMOUS"];
					// Method carries the Html MailFormat value cast to int.
					surveyRequestData.Method = (int)System.Web.Mail.MailFormat.Html;
					surveyRequestData.Survey.Title = Convert.ToString(dr["TITLE"]);
					surveyRequestData.Survey.MessageSubject = dr["MESSAGE_SUBJECT"].ToString();
					surveyRequestData.Survey.MessageBody = dr["MESSAGE_BODY"].ToString();
					surveyRequestData.ID_Sender = Fenvolia.cSupport.Data.Proxy.CurrentRepProxyService.SupportRepresentative.Identifier;

                    // One surveyRequestData object is reused and changed for each identifier;
                    // fields the loop does not set carry over from one recipient to the next.
                    foreach (string selectedIdentifier in this.SelectedIdentifiers)
                    {
                        if (Module == QueryEngineModule.Customer)
                        {
                            allowCreateHistoryEntry = true;
                            surveyRequestData.ID_Recipient = Int32.Parse(selectedIdentifier);
                            // Customer sends have no incident, so the incident id is 0 and the
                            // incident number is empty.
                            surveyRequestData.ID_Incident = 0;
                            surveyRequestData.IncidentNumber = "";
                        }
                        else if (Module == QueryEngineModule.Incident)
                        {
                            // For incidents the recipient is the incident's customer, found by id,
                            // and a new proxy is opened for each identifier.
                            using (IncidentProxyService incidentProxyService = new IncidentProxyService())
                            {
                                allowCreateHistoryEntry = true;
                                surveyRequestData.ID_Incident = Int32.Parse(selectedIdentifier);
                                DataSet dsIncident = incidentProxyService.GetIncidentByID(surveyRequestData.ID_Incident);
                                surveyRequestData.IncidentNumber = dsIncident.Tables[0].Rows[0]["NUMBER"].ToString();
                                // The cast needs ID_CUSTOMER to hold a non-null int.
                                surveyRequestData.ID_Recipient = (int)dsIncident.Tables[0].Rows[0]["ID_CUSTOMER"];
                            }
                        }
                        else
                            throw new FenvoliaException("Invalid ViewDefinitionModuleType for sending survey.");

                        // second parameter to Send defines whether an incident history entry gets automatically created
                        surveyRequestHandler.Send(surveyRequestData, allowCreateHistoryEntry);
                    }
				}
			}

			// The close script is registered only after every Send returns; if an exception
			// escapes the loop, it is not registered.
			Page.ClientScript.RegisterStartupScript(this.GetType(),"CloseWindow", "<script type=\"text/javascript\" language=\"JavaScript\">javascript:window.close();</script>");
		}
		#endregion btnSurveySelected_ServerClick

		#region OnInit Method
		/// <summary>
		/// The handlers are wired before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}

		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			btnSurveySelected.ServerClick +=new EventHandler(btnSurveySelected_ServerClick);
		}
		#endregion
	}
}
