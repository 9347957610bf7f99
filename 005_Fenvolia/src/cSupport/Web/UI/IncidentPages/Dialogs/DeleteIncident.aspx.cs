/*
 * Runs the single-incident delete dialog for the incident whose id comes from the ID query value.
 * On the first request, Page_Load loads that incident's number and checks, in order, for hierarchy
 * children, generated scheduled tickets and a source link. The first match shows its prompt row;
 * with no match, the incident is deleted at once and the client finishDeletion call is registered.
 * Every request reloads the incident field, and the button handlers act on it or re-read the ID
 * query value, then register the same finishing script.
 */
using System;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	public class DeleteIncident : LicensedPageBase
	{	
		#region Private Members

		private const string DELETE_MESSAGE = "Would you like to delete all of the incidents in the hierarchy under the incident number <a href=\"javascript:openIncident({0})\">{1}</a>?<br /><br />Select Yes to delete all of the incidents under this incident in the hierarchy.<br /><br />Select No to preserve the hierarchical structure for the existing incidents. Incidents will not be created for the remaining dependencies.";
		private const string DELETE_SCHEDULE_MESSAGE = "Would you like to delete all of the scheduled tickets generated from schedule <a href=\"javascript:openIncident({0})\">{1}</a>?  No further tickets will be generated.  Existing open and closed tickets created from this schedule will not be affected.<br /><br />Select Yes to delete all of the tickets generated from this schedule.<br /><br />Select No to change the status of all of the scheduled tickets generated from this schedule to an open status.<br /><br />Select Cancel to cancel deletion of this schedule.";
		private const string DELETE_SOURCE_INCIDENT_MESSAGE = "Incident number <a href=\"javascript:openIncident({0})\">{1}</a> is a source to either a problem or change record.<br /><br />Deleting the incident will only remove the relationship from the other record.";

		#endregion

		#region Web Controls

		protected System.Web.UI.HtmlControls.HtmlForm frmDeleteIncident;
		protected System.Web.UI.ScriptManager uxScriptManager;
		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteChildren;
		protected System.Web.UI.WebControls.Literal ltlDeleteChildren;
		protected System.Web.UI.WebControls.Button btnDeleteEntryAndChildren;
		protected System.Web.UI.WebControls.Button btnDeleteEntryOnly;
		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteScheduledTickets;
		protected System.Web.UI.WebControls.Literal ltlScheduledTickets;
		protected System.Web.UI.WebControls.Button btnDeleteScheduledChildren;
		protected System.Web.UI.WebControls.Button btnDeleteScheduleOnly;
		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteSourceIncidents;
		protected System.Web.UI.WebControls.Literal ltlSourceIncidents;
		protected System.Web.UI.WebControls.Button btnDeleteSourceIncidents;

		#endregion

		#region Private Members

		/// <summary>
		/// Rebuilt on every request in Page_Load, so button handlers on a postback use the id
		/// reloaded from the query string.
		/// </summary>
		private Incident incident;

		#endregion

		#region Event Handlers

		#region Page_Load

		/// <summary>
		/// Prompts or deletes only on the first request; postbacks just reload the incident so the
		/// button handlers can use it.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if(!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
			{
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
			}

			try
			{
				// Loads only the Number column, which is all the prompt text needs.
				string idString = Request.QueryString["ID"];
				IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
				loadSpan.Number.Load = true;

				incident = new Incident(int.Parse(idString), loadSpan);
			}
			catch
			{
				// A missing or non-numeric ID lands here, and the empty Incident stands in for it.
				incident = new Incident();
			}

			// The IsNew check skips all prompts and deletion when nothing was loaded.
			if(!Page.IsPostBack && !incident.IsNew)
			{
				using(IncidentProxyService proxyService = new IncidentProxyService())
				{
					bool isSource = IncidentService.IsSourceIncident(new Incident(incident.Identifier));

					// The cases are ordered: hierarchy children win over scheduled tickets, which
					// win over a source link; the source text is appended to the first two.
					if(proxyService.DoesIncidentHaveChildren(incident.Identifier))
					{
						trDeleteChildren.Visible = true;

						ltlDeleteChildren.Text = string.Format(DELETE_MESSAGE, incident.Identifier, incident.Number);
						if(isSource)
						{
							ltlDeleteChildren.Text = string.Format("{0}<br /><br />{1}", ltlDeleteChildren.Text, 
								string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, incident.Identifier, incident.Number));
						}
					}
					else if(IncidentCollectionService.GetBaseIncidentChildCount(incident) > 0)
					{
						trDeleteScheduledTickets.Visible = true;
						ltlScheduledTickets.Text = string.Format(DELETE_SCHEDULE_MESSAGE, incident.Identifier, incident.Number);

						if(isSource)
						{
							ltlScheduledTickets.Text = string.Format("{0}<br /><br />{1}", ltlScheduledTickets.Text, 
								string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, incident.Identifier, incident.Number));
						}
					}
					else if(isSource)
					{
						trDeleteSourceIncidents.Visible = true;
						ltlSourceIncidents.Text = string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, incident.Identifier, incident.Number);
					}
					else
					{
						// No children found.  Just delete the entry
						try
						{
							// Direct delete with no children flag; an incident that is already
							// gone is ignored, and the dialog finishes either way.
							proxyService.DeleteIncident(incident.Identifier, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
						}
						catch(Fenvolia.Exceptions.EntryNotFoundException)
						{
							// Do nothing
						}

						this.Page.ClientScript.RegisterStartupScript(this.GetType(), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
					}
				}
			}
		}

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// Deletes the incident, with or without its hierarchy children, then registers the
		/// finishing script. An id of 0 does nothing and registers no script.
		/// </summary>
		private void DeleteIncidentTicket(int id, bool removeChildren)
		{
			if(id != 0)
			{
				using(IncidentProxyService proxyService = new IncidentProxyService())
				{
					try
					{
						proxyService.DeleteIncident(id, removeChildren, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
					}
					catch(Fenvolia.Exceptions.EntryNotFoundException)
					{
						// Do nothing
					}

					this.Page.ClientScript.RegisterStartupScript(this.GetType(), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
				}
			}
		}

		#endregion

		#region protected void btnDeleteEntryAndChildren_Click(object sender, System.EventArgs e)
		protected void btnDeleteEntryAndChildren_Click(object sender, System.EventArgs e)
		{
			// "Yes" on the hierarchy prompt removes the children as well.
			DeleteIncidentTicket(incident.Identifier, true);
		}
		#endregion

		#region protected void btnDeleteEntryOnly_Click(object sender, System.EventArgs e)
		protected void btnDeleteEntryOnly_Click(object sender, System.EventArgs e)
		{
			// "No" on the hierarchy prompt keeps the child incidents.
			DeleteIncidentTicket(incident.Identifier, false);
		}
		#endregion

		/// <summary>
		/// "No" on the schedule prompt opens the generated tickets. It parses the ID query value
		/// directly instead of using the loaded incident field.
		/// </summary>
		protected void btnDeleteScheduleOnly_Click(object sender, EventArgs e)
		{
			string idString = Request.QueryString["ID"];

			SchedulingService schedulingService = new SchedulingService();
			schedulingService.OpenAllChildren(new Incident(int.Parse(idString)));

			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
		}

		/// <summary>
		/// "Yes" on the schedule prompt deletes every ticket generated from this schedule, then
		/// finishes the dialog.
		/// </summary>
		protected void btnDeleteScheduledChildren_Click(object sender, EventArgs e)
		{
			string idString = Request.QueryString["ID"];

			SchedulingService schedulingService = new SchedulingService();
			schedulingService.DeleteAllChildren(new Incident(int.Parse(idString)));

			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "startupJS", "<script language=\"JavaScript\">finishDeletion();</script>");
		}
	}
}
