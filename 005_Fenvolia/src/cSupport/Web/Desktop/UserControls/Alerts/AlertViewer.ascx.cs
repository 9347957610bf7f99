/*
 * Lists the current representative's alerts in a paged grid fed by an ObjectDataSource whose
 * static select and count methods always filter by assignee. In dashboard mode they also keep only
 * met, dashboard-routed alerts not yet alerted via the dashboard. The Selecting handler passes the
 * instance flags into those static methods. When adding, Selected inserts a blank alert at index 0
 * and DataBound opens that row for editing. RowUpdating saves the title, while the acknowledge,
 * reinstate and delete buttons act on the selected keys and then rebind. AlertsCountChanged is
 * raised when anything changed so the host can refresh its totals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.Alerts
{
	public partial class AlertViewer : UserControl
	{
		/// <summary>
		/// Raised after acknowledge or delete changed at least one alert, or once on load when a
		/// host has set fireCountChanged.
		/// </summary>
		public event EventHandler AlertsCountChanged;
		/// <summary>
		/// Read by Page_Load and the data source handlers, so a host must set it before the control
		/// loads.
		/// </summary>
		private bool dashboardViewer;
		/// <summary>
		/// True only within the request where Add was clicked; it is not persisted, so the next
		/// postback binds without the blank row.
		/// </summary>
		private bool _addAlert = false;
		/// <summary>
		/// Consumed in Page_Load and reset to false only when a handler is attached; with no
		/// subscriber it stays set.
		/// </summary>
		public bool fireCountChanged = false;
		
		public bool DashboardViewer
		{
			get { return dashboardViewer; }
			set { dashboardViewer = value; }
		}

		/// <summary>
		/// Layout and permission visibility are reapplied on every request, while the help button
		/// is configured only on the first load.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			// Register client scripting
			if (!Page.ClientScript.IsClientScriptIncludeRegistered("AlertViewerJavascript"))
			{
				Page.ClientScript.RegisterClientScriptInclude("AlertViewerJavascript", ResolveClientUrl("~/Desktop/UserControls/Alerts/AlertViewer.ascx.js"));
			}

			// Set view options
			uxPanel_Reinstate.Visible = uxPanel_ColorKey.Visible = !DashboardViewer;
			// The dashboard shows 3 rows per page and the full view shows 25.
			uxGridView_Alerts.PageSize = DashboardViewer ? 3 : 25;
			uxGridView_Alerts.PagerSettings.Position = PagerPosition.Bottom;
						
			// Permission checking
			uxLinkButton_DeleteAlert.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Shared);
			uxPanel_Add.Visible = CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Create_Private) || CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Create_Shared);					


            // The flag is reset inside the subscriber check, so it survives until some handler is
            // attached.
            if (fireCountChanged)
				if (AlertsCountChanged != null)
				{
					AlertsCountChanged(null, null);
					fireCountChanged = false;
				}

			if (Page.IsPostBack) return;

			// When the license is asset-management only, the help button is hidden rather than
			// wired to the help window.
			if (Config.SysConfig.License.IsAssetManagementOnly)
			{
				uxImageButtonHelp.Visible = false;
			}
			else
			{
				uxImageButtonHelp.OnClientClick = "cSupport.Help.showHelpWindow(15, '" + this.ResolveClientUrl("~/help") + "'); return false;";
			}			
		}

		/// <summary>
		/// Selected has already inserted the blank alert at index 0, so setting EditIndex 0 opens
		/// the new row for editing.
		/// </summary>
		protected void uxGridView_Alerts_DataBound(object sender, EventArgs e)
		{
			if (_addAlert)
			{
				uxGridView_Alerts.EditIndex = 0;
			}
		}

		/// <summary>
		/// Every key read here must be listed among the grid's DataKeyNames; the flag values are
		/// cast straight to bool.
		/// </summary>
		protected void uxGridView_Alerts_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// Get DataKey information.
				GridView grid = sender as GridView;
				bool awaitingDashboardAck = (bool)grid.DataKeys[e.Row.RowIndex]["AwaitingDashboardAcknowledgment"];
				bool dashboardAcknowledged = (bool)grid.DataKeys[e.Row.RowIndex]["DashboardAcknowledged"];
				bool isSuspended = (bool)grid.DataKeys[e.Row.RowIndex]["Suspended"];
				bool isAuthor = (bool)grid.DataKeys[e.Row.RowIndex]["IsAuthor"];
				bool isNew = (bool)grid.DataKeys[e.Row.RowIndex]["IsNew"];
				// AuthorIdentifier and QueryModule go through ToString and int.Parse, so they
				// parse whether the key holds a number or text.
				int authorId = int.Parse((sender as GridView).DataKeys[e.Row.RowIndex]["AuthorIdentifier"].ToString());
				bool columnExists = (bool)grid.DataKeys[e.Row.RowIndex]["ColumnExists"];
				bool isTotalAlert = (bool)grid.DataKeys[e.Row.RowIndex]["IsTotalAlert"];
				bool isShared = (bool)grid.DataKeys[e.Row.RowIndex]["IsShared"];
				QueryEngineModule queryModule = (QueryEngineModule)int.Parse((sender as GridView).DataKeys[e.Row.RowIndex]["QueryModule"].ToString());

				Label dateMet = (Label)e.Row.FindControl("uxLabel_DateMetItemTemplate");

				// Highlight awaiting ack, and unmet alerts
				if (!DashboardViewer)
				{
					// Red marks a non-total alert whose column is missing and takes precedence
					// over the acknowledgment and suspension colors.
					if (isTotalAlert == false && columnExists == false)
					{
						e.Row.BackColor = System.Drawing.Color.Red;
					}
					else if (awaitingDashboardAck || isSuspended)
					{
						// Suspended rows get one color and rows awaiting acknowledgment get
						// another; the met date is shown for both.
						e.Row.BackColor = System.Drawing.ColorTranslator.FromHtml((!isSuspended) ? "#ffc321" : "#aad970");
						dateMet.Visible = true;
					}

					// Hides the met date on every row that is neither awaiting acknowledgment nor
					// suspended.
					if (awaitingDashboardAck == false && isSuspended == false)
					{
						dateMet.Visible = false;
					}
				}

				HyperLink title = (HyperLink)e.Row.FindControl("uxHyperLink_TitleItemTemplate");
				Label titleLabel = (Label)e.Row.FindControl("uxLabel_TitleItemTemplate");
				Label reinstatementDate = (Label)e.Row.FindControl("uxLabel_ReinstatementDateItemTemplate");

				// Requires permission on the alert's query module, plus either authorship or a
				// shared alert together with the Alert_Edit_Shared role. For example, a rep
				// viewing a shared alert by another author gets true only with that role; an
				// unshared alert by another author always gives false.
				bool canSeeRowContents = (QueryService.HasPermission(queryModule, CurrentRepProxyService.SupportRepresentative)) && (authorId == CurrentRepProxyService.SupportRepresentative.Identifier || (authorId != CurrentRepProxyService.SupportRepresentative.Identifier && isShared != false && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Edit_Shared)));

				// The title is a clickable link only in the full view and only for rows the rep
				// may open; otherwise it is plain text.
				if (DashboardViewer || !canSeeRowContents)
				{
					title.Visible = false;
					titleLabel.Visible = true;
				}
				else
				{
					title.Visible = true;
					titleLabel.Visible = false;
				}


				// The reinstatement date is shown only for suspended alerts.
				if (isSuspended)
				{
					reinstatementDate.Visible = true;					
				}
				else
				{
					reinstatementDate.Visible = false;
				}
			}
		}

		/// <summary>
		/// Runs after the select returns. The blank alert owned by the current rep becomes row 0,
		/// and the color key shows only in the full view when at least one row exists.
		/// </summary>
		protected void uxObjectDataSource_Alerts_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			if (e.ReturnValue is AlertCollection)
			{
				AlertCollection list = (AlertCollection)e.ReturnValue;

				// Should we be adding a new alert?
				if (_addAlert)
				{
					Alert a = new Alert();
					a.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
					list.Insert(0, a);
				}

				uxPanel_ColorKey.Visible = !DashboardViewer && list.Count > 0;
			}
		}

		/// <summary>
		/// The select and count methods are static and cannot read instance state, so both flags
		/// are passed as parameters; the Contains checks avoid adding a key twice.
		/// </summary>
		protected void uxObjectDataSource_Alerts_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// _addAlert is used here to allow the editing of a newly added alert row.
			if (!e.InputParameters.Contains("addAlert"))
			{
				e.InputParameters.Add("addAlert", _addAlert);
			}

			if (!e.InputParameters.Contains("dashboardViewer"))
			{
				e.InputParameters.Add("dashboardViewer", DashboardViewer);
			}
		}

		/// <summary>
		/// Builds a paged query from the grid's sort expression, start index and page size. The
		/// blank row for adding is inserted later in Selected.
		/// </summary>
		public static AlertCollection uxObjectDataSource_Alerts_Select(bool addAlert, bool dashboardViewer, string sortExpression, int maximumRows, int startRowIndex)
		{
			EntityQuery query = new EntityQuery();
			query.EnablePaging = true;
			query.SortExpression = sortExpression;
			query.StartRowIndex = startRowIndex;
			query.MaximumRows = maximumRows;

			AlertLoadSpan loadSpan = new AlertLoadSpan(true);

			List<EntityQuery.SearchFilter> filters = new List<EntityQuery.SearchFilter>();
			filters.Add(new EntityQuery.SearchFilterCriteria("Assignee.Identifier", EntityQuery.SearchFilterCondition.Is, CurrentRepProxyService.SupportRepresentative.Identifier));

			// Dashboard mode keeps alerts that are met, set to alert via the dashboard, and not
			// yet alerted there.
			if (dashboardViewer == true)
			{
				filters.Add(new EntityQuery.SearchFilterCriteria("Met", EntityQuery.SearchFilterCondition.IsTrue, null));
				filters.Add(new EntityQuery.SearchFilterCriteria("AlertViaDashboard", EntityQuery.SearchFilterCondition.IsTrue, null));
				filters.Add(new EntityQuery.SearchFilterCriteria("AlertedViaDashboard", EntityQuery.SearchFilterCondition.IsFalse, null));				
			}

			query.SearchFilters = filters;

			return AlertCollectionService.Get(query, loadSpan);
		}

		/// <summary>
		/// Applies the same filters as the select, so the pager's total matches the rows returned.
		/// </summary>
		public static int uxObjectDataSource_Alerts_SelectCount(bool addAlert, bool dashboardViewer)
		{
			EntityQuery query = new EntityQuery();
			List<EntityQuery.SearchFilter> filters = new List<EntityQuery.SearchFilter>();

			filters.Add(new EntityQuery.SearchFilterCriteria("Assignee.Identifier", EntityQuery.SearchFilterCondition.Is, CurrentRepProxyService.SupportRepresentative.Identifier));

			if (dashboardViewer == true)
			{
				filters.Add(new EntityQuery.SearchFilterCriteria("Met", EntityQuery.SearchFilterCondition.IsTrue, null));
				filters.Add(new EntityQuery.SearchFilterCriteria("AlertViaDashboard", EntityQuery.SearchFilterCondition.IsTrue, null));
				filters.Add(new EntityQuery.SearchFilterCriteria("AlertedViaDashboard", EntityQuery.SearchFilterCondition.IsFalse, null));
			}

			query.SearchFilters = filters;

			// Adds one for the inserted blank row; for example, 24 stored alerts while adding
			// gives 25.
			return AlertCollectionService.GetCount(query) + (addAlert ? 1 : 0);
		}

		/// <summary>
		/// A blank or whitespace title cancels the update and shows a browser alert.
		/// </summary>
		protected void uxGridView_Alerts_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			// Ensure a name of some sort exists to make each alert unique
			if (e.NewValues["Title"] == null || e.NewValues["Title"].ToString().Trim().Length == 0)
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "titleRequired", "alert('A title is required.');", true);
				return;
			}

			AlertLoadSpan loadSpan = new AlertLoadSpan(true);
			// Title is loaded explicitly alongside the span's defaults so the saved alert carries
			// it.
			loadSpan.Title.Load = true;

			int alertId = int.Parse(e.Keys["Identifier"].ToString());
			Alert alert;

			// An Identifier of 0 comes from the blank row inserted while adding, so a new alert
			// authored by the current rep is built instead of loaded.
			if (alertId != 0)
			{
				alert = AlertService.Get(int.Parse(e.Keys["Identifier"].ToString()), loadSpan);
			}
			else
			{
				// We're adding a new alert.
				alert = new Alert();
				alert.Author = new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			}

			alert.Title = (e.NewValues["Title"] != null ? e.NewValues["Title"].ToString() : String.Empty);

			// For a duplicate, the title from the exception is JavaScript-encoded so quotes cannot
			// break the alert script. Any other failure cancels the update and shows a generic
			// message.
			try
			{
				AlertService.Save(alert);
			}
			catch (Exceptions.DuplicateEntryException Ex)
			{
				ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "duplicateTitle", String.Format("alert('An alert with the title \"{0}\" already exists.');", HttpUtility.JavaScriptStringEncode(Convert.ToString(Ex.Parameters.Get("Title")))), true);
				return;
			}
			catch
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "saveFailed", "alert('The alert could not be saved.');", true);
				return;
			}
		}

		public static void uxObjectDataSource_Alerts_Update(string Title, int Identifier)
		{

		}


		/// <summary>
		/// Changes only alerts awaiting acknowledgment. Each is marked as alerted via the
		/// dashboard, met is cleared, and it is rescheduled from now by its interval in minutes;
		/// for example, an interval of 60 at 10:00 gives 11:00.
		/// </summary>
		protected void uxLinkButton_AcknowledgeAlert_Click(object sender, EventArgs e)
		{
			bool fireTotalChange = false;
			foreach (string key in uxGridView_Alerts.RowSelector.SelectedValues)
			{
				// Acknowledge the selected alert
				AlertLoadSpan loadSpan = new AlertLoadSpan();
				loadSpan.AwaitingDashboardAcknowledgment.Load = true;
				loadSpan.AlertedViaDashboard.Load = true;
				loadSpan.ReinstatementDate.Load = true;
				loadSpan.ReinstatementInterval.Load = true;
				loadSpan.Met.Load = true;
				Alert alert = AlertService.Get(int.Parse(key), loadSpan);

				if (alert.AwaitingDashboardAcknowledgment == true)
				{
					alert.AlertedViaDashboard = true;
					alert.ReinstatementDate = DateTime.Now.AddMinutes(alert.ReinstatementInterval);
					alert.Met = false;
					AlertService.Save(alert);
					fireTotalChange = true;
				}
			}
			// Selection and edit mode are cleared before rebinding so no stale edit row or checked
			// keys remain.
			uxGridView_Alerts.RowSelector.SelectedValues.Clear();
			uxGridView_Alerts.EditIndex = -1;
			uxGridView_Alerts.DataBind();
			// The count event fires only if at least one alert was actually acknowledged.
			if (AlertsCountChanged != null)
			{
				if (fireTotalChange)
				{
					AlertsCountChanged(sender, e);
				}				
			}			
		}

		/// <summary>
		/// Changes only suspended alerts. It clears all three alerted flags and met, and resets
		/// ReinstatementDate to DateTime.MinValue. No count event is raised here.
		/// </summary>
		protected void uxLinkButton_ReinstateAlert_Click(object sender, EventArgs e)
		{
			foreach (string key in uxGridView_Alerts.RowSelector.SelectedValues)
			{
				// Reinstate the selected alert
				AlertLoadSpan loadSpan = new AlertLoadSpan();
				loadSpan.Suspended.Load = true;
				loadSpan.AlertedViaDashboard.Load = true;
				loadSpan.AlertedViaEmail.Load = true;
				loadSpan.AlertedViaPager.Load = true;
				loadSpan.ReinstatementDate.Load = true;
				loadSpan.Met.Load = true;
				Alert alert = AlertService.Get(int.Parse(key), loadSpan);

				if (alert.Suspended == true)
				{
					alert.AlertedViaDashboard = false;
					alert.AlertedViaEmail = false;
					alert.AlertedViaPager = false;
					alert.ReinstatementDate = DateTime.MinValue;
					alert.Met = false;
					AlertService.Save(alert);
				}
			}
			uxGridView_Alerts.RowSelector.SelectedValues.Clear();
			uxGridView_Alerts.EditIndex = -1;
			uxGridView_Alerts.DataBind();			
		}

		/// <summary>
		/// An alert is deleted if it is the rep's own unshared alert and the rep has
		/// Alert_Delete_Private, or if it is shared and the rep has Alert_Delete_Shared. Others are
		/// skipped and reported together in one message.
		/// </summary>
		protected void uxLinkButton_DeleteAlert_Click(object sender, EventArgs e)
		{
			bool notDeleted = false;
			bool fireTotalChange = false;
			foreach (string key in uxGridView_Alerts.RowSelector.SelectedValues)
			{
				AlertLoadSpan loadSpan = new AlertLoadSpan();
				loadSpan.Author.Load = true;
				loadSpan.Assignee.Load = true;
				loadSpan.IsShared.Load = true;
				Alert alert = AlertService.Get(int.Parse(key), loadSpan);

				if ((alert.Author == CurrentRepProxyService.SupportRepresentative && alert.IsShared == false && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Private)) ||
					(alert.IsShared == true && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Alert_Delete_Shared)))
				{
					AlertService.Delete(alert);
					fireTotalChange = true;
				}
				else
				{
					notDeleted = true;
				}
			}

			if (notDeleted)
			{
				ScriptManager.RegisterClientScriptBlock(this.Page, GetType(), "notAllDeleted", "alert('You do not have permission to delete all of these alerts.');", true);
			}

			uxGridView_Alerts.RowSelector.SelectedValues.Clear();
			uxGridView_Alerts.DataBind();
			if (AlertsCountChanged != null)
			{
				if (fireTotalChange)
				{
					AlertsCountChanged(sender, e);
				}				
			}			
		}

		/// <summary>
		/// Within this one request, DataBind makes Selecting pass the flag, Selected insert the
		/// blank row and DataBound open row 0 for editing.
		/// </summary>
		protected void uxLinkButton_AddAlert_Click(object sender, EventArgs e)
		{
			// Allow the binding to happen normally whether it be a new alert or the row update
			_addAlert = true;
			uxGridView_Alerts.DataBind();
		}
	}
}
