/*
 * Runs a multi-incident delete dialog that works through a comma-separated list of incident ids
 * one postback at a time. Page_Load restores the still-unprocessed ids from a hidden field, or
 * seeds it from the RelatedIds query value or the inherited SelectedIdentifiers. Each button calls
 * PerformDeletion with a different flag set. PerformDeletion deletes ids in order until one has
 * hierarchy children, scheduled children or source links. It then shows the matching prompt row,
 * stops, and writes the ids still left back to the hidden field so the next button click resumes
 * from that id. When every id has been handled, it registers the client call to finishDeletion.
 */
using System;
using System.Collections;
using System.Data;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Services;

namespace Fenvolia.cSupport.Web.UI.IncidentPages.Dialogs
{
	using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;

	public class Delete : ActionPageBase
	{
		#region Private Members

		/// <summary>
		/// Prompt for an incident with hierarchy children: {0} is the raw id passed to the client
		/// openIncident link, and {1} is the displayed incident number.
		/// </summary>
		private const string DELETE_MESSAGE = "Would you like to delete all of the incidents in the hierarchy under the incident number <a href=\"javascript:openIncident({0})\">{1}</a>?<br /><br />Select Yes to delete all of the incidents under this incident in the hierarchy.<br /><br />Select No to preserve the hierarchical structure for the existing incidents. Incidents will not be created for the remaining dependencies.";
		/// <summary>
		/// Prompt for a schedule incident that has generated tickets; it uses the same {0} id / {1}
		/// number placeholders as DELETE_MESSAGE.
		/// </summary>
		private const string DELETE_SCHEDULE_MESSAGE = "Would you like to delete all of the scheduled tickets generated from schedule <a href=\"javascript:openIncident({0})\">{1}</a>?  No further tickets will be generated.  Existing open and closed tickets created from this schedule will not be affected.<br /><br />Select Yes to delete all of the tickets generated from this schedule.<br /><br />Select No to change the status of all of the scheduled tickets generated from this schedule to an open status.<br /><br />Select Cancel to cancel deletion of this schedule.";
		/// <summary>
		/// Appended below either prompt above when the incident is a source record, or shown alone
		/// when that is the only reason to ask.
		/// </summary>
		private const string DELETE_SOURCE_INCIDENT_MESSAGE = "Incident number <a href=\"javascript:openIncident({0})\">{1}</a> is a source to either a problem or change record.<br /><br />Deleting the incident will only remove the relationship from the other record.";

		#endregion

		#region Web Controls

		protected System.Web.UI.HtmlControls.HtmlForm frmDelete;
		protected System.Web.UI.ScriptManager uxScript_Manager;
		protected System.Web.UI.HtmlControls.HtmlTableRow trConfirmDelete;
		protected System.Web.UI.WebControls.Label lblConfirmDelete;
		protected System.Web.UI.WebControls.Button btnConfirmDelete;
		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteChildren;
		protected System.Web.UI.WebControls.Literal ltlDeleteChildren;
		protected System.Web.UI.WebControls.Button btnDeleteEntryAndChildren;
		protected System.Web.UI.WebControls.Button btnDeleteEntryOnly;
		/// <summary>
		/// When checked, the choice made on the hierarchy prompt is kept for every later id in the
		/// batch instead of applying to one id only.
		/// </summary>
		protected System.Web.UI.WebControls.CheckBox chkApplyToAll;

		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteScheduledTickets;
		protected System.Web.UI.WebControls.Literal ltlScheduledTickets;
		protected System.Web.UI.WebControls.Button btnDeleteScheduledChildren;
		protected System.Web.UI.WebControls.Button btnDeleteScheduleOnly;
		protected System.Web.UI.WebControls.CheckBox chkApplyToAllScheduled;

		protected System.Web.UI.HtmlControls.HtmlTableRow trDeleteSourceIncidents;
		protected System.Web.UI.WebControls.Literal ltlSourceIncidents;
		protected System.Web.UI.WebControls.Button btnDeleteSourceIncidents;

		/// <summary>
		/// Comma-separated ids still waiting to be processed; it round-trips through postbacks so
		/// that each prompt resumes where the last one stopped.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtUnprocessedIdentifiers;
		/// <summary>
		/// Marker read on each request: a value of "True" keeps the prompt rows as they were
		/// rendered, and any other value hides them all before PerformDeletion may show one again.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtIsInitialLoad;

		#endregion

		#region Event Handlers

		#region Page_Load

		/// <summary>
		/// Checks permission, resets prompt visibility, then rebuilds SelectedIdentifiers from the
		/// hidden field, so the button handlers that run after it see only the ids that are still
		/// unprocessed.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Redirect with endResponse true stops the request, so nothing below runs for a user
			// without delete rights.
			if(!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Delete))
			{
				Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
			}

			// Flips the marker to "False" so that the next postback falls into the branch that
			// hides the rows.
			if(this.txtIsInitialLoad.Value == "True")
			{
				this.txtIsInitialLoad.Value = "False";
			}
			else
			{
				trConfirmDelete.Visible = false;
				trDeleteChildren.Visible = false;
				trDeleteScheduledTickets.Visible = false;
				trDeleteSourceIncidents.Visible = false;
			}

			// Only the first request reads RelatedIds; on postbacks the hidden field is the source
			// of the remaining ids.
			if(!IsPostBack && Request.QueryString["RelatedIds"] != null)
			{
				this.txtUnprocessedIdentifiers.Value = Request.QueryString["RelatedIds"].ToString();
			}

			// For example, "12,15,20" becomes three ids, which replace the inherited selection.
			if(this.txtUnprocessedIdentifiers.Value.Length > 0)
			{
				SelectedIdentifiers = this.txtUnprocessedIdentifiers.Value.Split(new char[] { ',' });
			}
			else
			{
				// If the field is empty, it is seeded from the inherited selection so that later
				// postbacks carry it.
				this.txtUnprocessedIdentifiers.Value = string.Join(",", SelectedIdentifiers);
			}
		}

		#endregion

		#region btnDeleteEntryAndChildren_Click

		protected void btnDeleteEntryAndChildren_Click(object sender, System.EventArgs e)
		{
			// "Yes" on the hierarchy prompt deletes the current id together with its children.
			PerformDeletion(true, true, chkApplyToAll.Checked, false);
		}

		#endregion

		#region btnDeleteEntryOnly_Click

		protected void btnDeleteEntryOnly_Click(object sender, System.EventArgs e)
		{
			// "No" on the hierarchy prompt deletes only the current id and keeps the children.
			PerformDeletion(true, false, chkApplyToAll.Checked, false);
		}

		#endregion

		#region btnConfirmDelete_Click

		protected void btnConfirmDelete_Click(object sender, System.EventArgs e)
		{
			// All flags false: every id is first checked and either deleted directly or made to
			// stop on a prompt.
			PerformDeletion(false, false, false, false);
		}

		#endregion

		#region btnDeleteScheduleOnly_Click

		protected void btnDeleteScheduleOnly_Click(object sender, System.EventArgs e)
		{
			// "No" on the schedule prompt opens the generated tickets instead of deleting them.
			PerformDeletion(true, false, chkApplyToAllScheduled.Checked, true);
		}

		#endregion

		#region btnDeleteScheduledChildren_Click

		protected void btnDeleteScheduledChildren_Click(object sender, System.EventArgs e)
		{
			// "Yes" on the schedule prompt deletes every ticket generated from the schedule.
			PerformDeletion(true, true, chkApplyToAllScheduled.Checked, true);
		}

		#endregion

		#endregion

		#region Methods

		/// <summary>
		/// The flags decide the branch for the first id. When applyToAllIncidents is false, they
		/// are cleared after that id, so the rest go through the checking branch. Trace with ids
		/// 12,15,20 and all flags false: 12 has no children and no source link, so it is deleted.
		/// 15 has children, so its prompt is shown, the loop breaks, and "15,20" is saved. Clicking
		/// Yes then deletes 15 with its children, clears the flags, and checks 20.
		/// </summary>
		protected void PerformDeletion(bool deleteCurrentIncident, bool deleteChildren, bool applyToAllIncidents, bool deleteSchedules)
		{
            if(SelectedIdentifiers != null && SelectedIdentifiers.Length > 0)
            {
                using(IncidentProxyService proxyService = new IncidentProxyService())
                {
                    // Working copy of the ids. Entries are removed as they are handled, and
                    // whatever remains is saved for the next postback.
                    ArrayList incidentsToProcess = new ArrayList(SelectedIdentifiers);

                    foreach(string idString in SelectedIdentifiers)
                    {
                        // Hierarchy "Yes": deletes the id and its children, and an id that no
                        // longer exists is ignored.
                        if(deleteCurrentIncident && deleteChildren && !deleteSchedules)
                        {
                            try
                            {
                                proxyService.DeleteIncident(int.Parse(idString), true, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                            }
                            catch(Fenvolia.Exceptions.EntryNotFoundException)
                            {
                                // Do nothing
                            }
                        }
                        else if(deleteCurrentIncident && !deleteChildren && !deleteSchedules)
                        {
                            try
                            {
                                proxyService.DeleteIncident(int.Parse(idString), false, new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                            }
                            catch(Fenvolia.Exceptions.EntryNotFoundException)
                            {
                                // Do nothing
                            }
                        }
                        else if(deleteCurrentIncident && deleteSchedules)
                        {
                            SchedulingService schedulingService = new SchedulingService();

                            if(deleteChildren)
                            {
                                schedulingService.DeleteAllChildren(new Incident(int.Parse(idString)));
                            }
                            else
                            {
                                schedulingService.OpenAllChildren(new Incident(int.Parse(idString)));
                            }
                        }
                        else
                        {
                            // Checking branch, reached when no deletion flag is set. The first
                            // matching case shows a prompt and breaks, and the order of the cases
                            // decides which prompt wins.
                            bool isSource = IncidentService.IsSourceIncident(new Incident(int.Parse(idString)));

                            if(proxyService.DoesIncidentHaveChildren(int.Parse(idString)))
                            {
                                DataSet data = proxyService.GetIncidentByID(idString);

                                // If no row is found for the id, continue skips the flag reset and
                                // removal below, so this id stays in the unprocessed list.
                                if(data == null || data.Tables.Count <= 0 || data.Tables[0].Rows.Count <= 0)
                                {
                                    continue; 
                                }

                                ltlDeleteChildren.Text = string.Format(DELETE_MESSAGE, idString, data.Tables[0].Rows[0]["NUMBER"].ToString());
                                trDeleteChildren.Visible = true;

                                if(isSource)
                                {
                                    ltlDeleteChildren.Text = string.Format("{0}<br /><br />{1}", 
                                        ltlDeleteChildren.Text, 
                                        string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, idString, data.Tables[0].Rows[0]["NUMBER"].ToString()));
                                }

                                // Break leaves the current id and all later ids in
                                // incidentsToProcess, so the button clicked next starts from this
                                // id.
                                break;
                            }
                            else if(IncidentCollectionService.GetBaseIncidentChildCount(new Incident(int.Parse(idString))) > 0)
                            {
                                // Loads only the Number column for the prompt text.
                                IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
                                loadSpan.Number.Load = true;

                                Incident incident = IncidentService.Get(int.Parse(idString), loadSpan);
                                // An IsNew result means nothing was loaded for this id, so it is
                                // skipped and left unremoved.
                                if(incident.IsNew)
                                {
                                    continue; 
                                }

                                ltlScheduledTickets.Text = string.Format(DELETE_SCHEDULE_MESSAGE, idString, incident.Number);
                                trDeleteScheduledTickets.Visible = true;

                                if(isSource)
                                {
                                    ltlScheduledTickets.Text = string.Format("{0}<br /><br />{1}", 
                                        ltlScheduledTickets.Text, 
                                        string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, idString, incident.Number));
                                }

                                break;
                            }
                            else if(isSource)
                            {
                                // Source-only case: the prompt row holds only the source message
                                // and uses the loaded Identifier as the link id.
                                IncidentLoadSpan loadSpan = new IncidentLoadSpan(false);
                                loadSpan.Number.Load = true;

                                Incident incident = IncidentService.Get(int.Parse(idString), loadSpan);
                                if(incident.IsNew)
                                {
                                    continue; 
                                }

                                trDeleteSourceIncidents.Visible = true;

                                ltlSourceIncidents.Text = string.Format(DELETE_SOURCE_INCIDENT_MESSAGE, incident.Identifier, incident.Number);

                                break;
                            }
                            else
                            {
                                // No children and no source link, so the id is deleted without
                                // asking.
                                try
                                {
                                    proxyService.DeleteIncident(int.Parse(idString), new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));
                                }
                                catch(Fenvolia.Exceptions.EntryNotFoundException)
                                {
                                    // Do nothing
                                }
                            }
                        }

                        // Clearing the flags makes the answer count for this one id only; the next
                        // id is checked again and may raise its own prompt.
                        if(!applyToAllIncidents)
                        {
                            deleteChildren = false;
                            deleteCurrentIncident = false;
                            deleteSchedules = false;
                        }

                        // Reached only when the branch above neither broke nor continued.
                        incidentsToProcess.Remove(idString);
                    }

                    // An empty list means every id was handled, so the client finishDeletion call
                    // is registered; otherwise the remaining ids are saved for the next prompt.
                    if(incidentsToProcess.Count == 0)
                    {
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "closeWindowJS", "<script language=\"JavaScript\">finishDeletion();</script>");
                    }
                    else
                    {
                        string[] ids = (string[])incidentsToProcess.ToArray(typeof(string));
                        this.txtUnprocessedIdentifiers.Value = string.Join(",", ids);
                    }
                }
            }
		}

		#endregion
	}
}
