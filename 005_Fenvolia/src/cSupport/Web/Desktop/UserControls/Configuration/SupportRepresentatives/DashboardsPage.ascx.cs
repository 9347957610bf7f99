/*
 * Lets a user list, add, edit and delete dashboards and choose which groups and support reps can
 * reach a restricted one. The dashboards grid gets its rows from the static select and count
 * methods through an ObjectDataSource. When the add link sets a per-request flag, a blank
 * dashboard is put at row 0 and opened for editing. The access list being edited lives in session
 * as CurrentConfigDashboard: it is loaded when an existing row enters edit mode, changed by the
 * add and remove restriction handlers, and fed to the restrictions grid. RowUpdating copies it
 * onto the saved dashboard. Panel visibility switches between the grid, the availability view and
 * the picker.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.Generated;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.cSupport.Web.ObjectDataSources;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;
using Proxy = Fenvolia.cSupport.Data.Proxy;

namespace Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.SupportRepresentatives
{
	public class DashboardsPage : UserControl
	{
		/// <summary>
		/// Not kept across postbacks. Only the add link sets it, and it is read by Selecting,
		/// Selected and DataBound during the DataBind that follows in the same request.
		/// </summary>
		private bool _addDashboard = false;
		protected GroupSelect uxGroupSelect;
		protected RepSelect uxRepSelect;
		protected UpdatePanel uxUpdatePanel_PurchaseProducts;
		protected Panel uxPanel_Dashboards;
		protected LinkButton uxLinkButton_AddDashboard;
		protected Literal uxLiteral_LinkSpace;
		protected LinkButton uxLinkButton_DeleteDashboard;
		protected FenvoliaGridView uxGridView_Dashboards;
		protected ObjectDataSource uxObjectDataSource_Dashboards;
		protected Panel uxPanel_Availability;
		protected Panel uxPanel_Options;
		protected LinkButton uxLinkButton_AddRestriction;
		protected LinkButton uxLinkButton_RemoveRestriction;
		protected HtmlGenericControl uxDiv_GridFrame;
		protected FenvoliaGridView uxGridView_Restrictions;
		protected ObjectDataSource uxObjectDataSource_Restrictions;
		protected Button uxButton_Finish;
		protected Panel uxPanel_AddRepsOrGroups;
		protected RadioButtonList uxRadioButtonList_RepOrGroup;
		protected Panel uxPanel_Groups;
		protected Panel uxPanel_Reps;
		protected Button uxButton_AddRestriction;
		protected Button uxButton_CancelAdd;

		/// <summary>
		/// Session-backed working copy of the dashboard whose access list is being edited. On first
		/// use the getter creates and stores an empty one. If the stored value cannot be cast, the
		/// slot is cleared and a fresh instance is returned without being stored, so changes made
		/// to it in that request are not kept.
		/// </summary>
		protected NewDashboard CurrentConfigDashboard
		{
			get
			{
				try
				{
					if (Session["CurrentConfigDashboard"] == null)
						Session["CurrentConfigDashboard"] = new NewDashboard();

					return (NewDashboard)Session["CurrentConfigDashboard"];
				}
				catch
				{
					Session["CurrentConfigDashboard"] = null;
				}

				return new NewDashboard();
			}
			set
			{
				Session["CurrentConfigDashboard"] = value;
			}
		}
		protected void Page_Load(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Row 0 is the placeholder that Selected inserted, so EditIndex 0 opens it for editing.
		/// Resetting the working copy makes the restrictions grid start empty for the new
		/// dashboard.
		/// </summary>
		protected void uxGridView_Dashboards_DataBound(object sender, EventArgs e)
		{
			if (_addDashboard)
			{
				uxGridView_Dashboards.EditIndex = 0;
				CurrentConfigDashboard = new NewDashboard();
				uxGridView_Restrictions.DataBind();
			}
		}

		protected void uxGridView_Dashboards_RowDataBound(object sender, GridViewRowEventArgs e)
		{
			if (e.Row.RowType == DataControlRowType.DataRow)
			{
				// These lookups need Identifier, IsShared, IsDefault and AuthorIdentifier among
				// the grid's data keys; the unboxing casts throw if a key is missing or null.
				int identifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["Identifier"];
				bool isShared = (bool)(sender as GridView).DataKeys[e.Row.RowIndex]["IsShared"];
				bool isDefault = (bool)(sender as GridView).DataKeys[e.Row.RowIndex]["IsDefault"];
				int authorIdentifier = (int)(sender as GridView).DataKeys[e.Row.RowIndex]["AuthorIdentifier"];
				
				if ((e.Row.RowState & DataControlRowState.Edit) > 0)
				{
					DropDownList uxDropDownList_Availability = (DropDownList)e.Row.FindControl("uxDropDownList_Availability");
					LinkButton uxLinkButton_Access = (LinkButton)e.Row.FindControl("uxLinkButton_Access");
					
					// Anyone other than the author loses the first availability option, so the
					// author sees more choices than other users.
					if (authorIdentifier != Proxy.CurrentRepProxyService.SupportRepresentative.Identifier)
					{
						uxDropDownList_Availability.Items.RemoveAt(0);
					}
					
					// The index is only set when at least two options remain: shared dashboards
					// get index 1 and the rest get index 0.
					if (uxDropDownList_Availability.Items.Count > 1)
					{
						uxDropDownList_Availability.ClearSelection();
						uxDropDownList_Availability.SelectedIndex = (isShared ? 1 : 0);
					}

					if (uxDropDownList_Availability.Items.Count > 0)
					{
						// The access link shows only for the "-1" option on a dashboard that is
						// not default. Default dashboards hide and disable the dropdown entirely.
						uxLinkButton_Access.Visible = uxDropDownList_Availability.SelectedValue == "-1" && !isDefault;
						uxDropDownList_Availability.Enabled = !isDefault;
						uxDropDownList_Availability.Visible = !isDefault;
					}
					else if (uxDropDownList_Availability.Items.Count == 0)
					{
						uxDropDownList_Availability.Visible = uxLinkButton_Access.Visible = false;
					}
				}

				// Identifier 0 is the new placeholder row, which has nothing stored to load. For
				// an existing row in edit mode, every bind replaces the session copy with the
				// stored access lists and rebinds the restrictions grid.
				if (identifier > 0 && (e.Row.RowState & DataControlRowState.Edit) > 0)
				{
					var loadSpan = new NewDashboardLoadSpan(false);
					loadSpan.Name.Load = true;
					loadSpan.GroupsWithAccess.Name.Load = true;
					loadSpan.SupportRepresentativesWithAccess.DisplayName.Load = true;
					CurrentConfigDashboard = NewDashboardService.Get(identifier, loadSpan);
					uxGridView_Restrictions.DataBind();
				}

				// The first control in cell 1 (the delete control) is always visible to the
				// author; for anyone else it is visible only when the dashboard is shared.
				bool deleteEnabled = authorIdentifier == Proxy.CurrentRepProxyService.SupportRepresentative.Identifier
					? true
					: isShared;

				if (deleteEnabled)
				{
					e.Row.Cells[1].Controls[0].Visible = true;
				}
				else
				{
					e.Row.Cells[1].Controls[0].Visible = false;
				}
			}
		}

		/// <summary>
		/// While adding, this puts an unsaved dashboard at the front of the page's results,
		/// authored by the current rep, with TeamDashboard true and no identifier assigned here.
		/// RowDataBound and RowUpdating treat identifier 0 as this new row.
		/// </summary>
		protected void uxObjectDataSource_Dashboards_Selected(object sender, ObjectDataSourceStatusEventArgs e)
		{
			if (_addDashboard && e.ReturnValue is NewDashboardCollection)
			{
				var collection = (NewDashboardCollection)e.ReturnValue;
				var dashboard = new NewDashboard();
				dashboard.Author = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
				dashboard.TeamDashboard = true;
				collection.Insert(0, dashboard);
			}
		}

		/// <summary>
		/// Passes the flag to the select and count methods' addDashboard parameter. The Contains
		/// check avoids adding a key that is already present, which would throw.
		/// </summary>
		protected void uxObjectDataSource_Dashboards_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			if (!e.InputParameters.Contains("addDashboard"))
				e.InputParameters.Add("addDashboard", _addDashboard);
		}

		/// <summary>
		/// Builds a paged, sorted query and a load span limited to the fields the grid and its data
		/// keys read. The caller's sort, start row and page size go straight into the query.
		/// </summary>
		public static NewDashboardCollection uxObjectDataSource_Dashboards_Select(string sortExpression, int maximumRows, int startRowIndex, bool addDashboard) 
		{
			var query = new EntityQuery();
			query.EnablePaging = true;
			query.SortExpression = sortExpression;
			query.StartRowIndex = startRowIndex;
			query.MaximumRows = maximumRows;

			var loadSpan = new NewDashboardLoadSpan(false);
			loadSpan.Name.Load = true;
			loadSpan.Author.DisplayName.Load = true;
			loadSpan.TeamDashboard.Load = true;
			loadSpan.ComponentCount.Load = true;
			loadSpan.RepCount.Load = true;
			loadSpan.IsShared.Load = true;
			loadSpan.Author.Load = true;
			loadSpan.IsDefault.Load = true;
			return NewDashboardCollectionService.GetAllAvailableDashboardsForAdmin(Proxy.CurrentRepProxyService.SupportRepresentative, loadSpan, query);
		}

		/// <summary>
		/// The extra 1 makes the pager count the placeholder row, so 10 stored dashboards report 11
		/// while adding.
		/// </summary>
		public static int uxObjectDataSource_Dashboards_SelectCount(bool addDashboard)
		{
			return NewDashboardCollectionService.GetAllAvailableDashboardsForAdminCount(Proxy.CurrentRepProxyService.SupportRepresentative) + (addDashboard ? 1 : 0);
		}
        
		protected void uxGridView_Dashboards_RowUpdating(object sender, GridViewUpdateEventArgs e)
		{
			// A name that is missing or only whitespace cancels the update and shows an alert;
			// nothing is saved.
			if (e.NewValues["Name"] == null || e.NewValues["Name"].ToString().Trim().Length == 0)
			{
				e.Cancel = true;
				ScriptManager.RegisterClientScriptBlock(Page, GetType(), "nameRequired", "alert('A name is required.');", true);
			}
			else
			{
				var loadSpan = new NewDashboardLoadSpan(true);
				loadSpan.Name.Load = true;
				int identifier = int.Parse(e.Keys["Identifier"].ToString());
				NewDashboard dashboard;

				// A zero key means the placeholder row, so a new team dashboard is built with the
				// current rep as author.
				if (identifier != 0)
				{
					dashboard = NewDashboardService.Get(int.Parse(e.Keys["Identifier"].ToString()), loadSpan);
				}
				else
				{
					dashboard = new NewDashboard();
					dashboard.TeamDashboard = true;
					dashboard.Author = new SupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
				}

				dashboard.Name = e.NewValues["Name"] != null ? e.NewValues["Name"].ToString() : string.Empty;
				var uxDropDownList_Availability = (DropDownList)uxGridView_Dashboards.Rows[e.RowIndex].FindControl("uxDropDownList_Availability");
				var uxCheckBox_IsDefault_EditItemTemplate = (CheckBox)uxGridView_Dashboards.Rows[e.RowIndex].FindControl("uxCheckBox_IsDefault_EditItemTemplate");
				
				// For "1", TeamDashboard is cleared and both access collections are replaced with
				// empty ones. Their load spans are flagged for loading and set Dirty, so the empty
				// lists are treated as changed when saved.
				if (uxDropDownList_Availability.SelectedValue == "1")
				{
					dashboard.TeamDashboard = false;
					dashboard.LoadSpan.GroupsWithAccess.Load = true;
					dashboard.LoadSpan.SupportRepresentativesWithAccess.Load = true;
					dashboard.GroupsWithAccess = new GroupCollection();
					dashboard.SupportRepresentativesWithAccess = new SupportRepresentativeCollection();
					dashboard.GroupsWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
					dashboard.SupportRepresentativesWithAccess.LoadSpan.SetState(LoadSpanState.Dirty);
				}
				else if (uxDropDownList_Availability.SelectedValue == "-1")
				{
					// For "-1", the session lists are used, and TeamDashboard is true only when
					// both are empty: 0 groups and 0 reps give true, while 1 group gives false.
					dashboard.TeamDashboard = CurrentConfigDashboard.GroupsWithAccess.Count == 0 && CurrentConfigDashboard.SupportRepresentativesWithAccess.Count == 0;
					dashboard.GroupsWithAccess = CurrentConfigDashboard.GroupsWithAccess;
					dashboard.SupportRepresentativesWithAccess = CurrentConfigDashboard.SupportRepresentativesWithAccess;
				}

				dashboard.IsDefault = uxCheckBox_IsDefault_EditItemTemplate.Checked;

				try
				{
					// After saving a restricted dashboard, it is added to the Dashboards list of
					// each named rep and of each member of each named group, unless that list
					// already contains it. A failure for one rep or group is swallowed, so the
					// rest are still processed.
					NewDashboardService.Save(dashboard);

					if (uxDropDownList_Availability.SelectedValue == "-1")
					{
						var rep = new SupportRepresentative();
						var group = new Group();

						foreach (SupportRepresentative repWithAccess in dashboard.SupportRepresentativesWithAccess)
						{
							var repsLoadSpan = new SupportRepresentativeLoadSpan();
							repsLoadSpan.Dashboards.Load = true;
							try
							{
								rep = SupportRepresentativeService.Get(repWithAccess.Identifier, repsLoadSpan);

								if (!rep.Dashboards.Contains(dashboard))
								{
									rep.Dashboards.Add(new NewDashboard(dashboard.Identifier));
									SupportRepresentativeService.Save(rep);
								}
							}
							catch { }
						}

						foreach (Group groupWithAccess in dashboard.GroupsWithAccess)
						{
							var groupsLoadSpan = new GroupLoadSpan();
							groupsLoadSpan.SupportRepMembers.Dashboards.Load = true;
							try
							{
								group = GroupService.Get(groupWithAccess.Identifier, groupsLoadSpan);

								foreach (SupportRepresentative groupMember in group.SupportRepMembers)
								{
									if (!groupMember.Dashboards.Contains(dashboard))
									{
										groupMember.Dashboards.Add(new NewDashboard(dashboard.Identifier));
										SupportRepresentativeService.Save(groupMember);
									}
								}
							}
							catch { }
						}
					}

					// Reloads the current rep so their cached dashboards reflect the save.
					Proxy.CurrentRepProxyService.ResetSupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
				}
				catch (DuplicateEntryException duplicateEx)
				{
					ScriptManager.RegisterClientScriptBlock(Page, GetType(), "duplicateDashboard", string.Format("alert('A tab with the name \"{0}\" already exists.');", HttpUtility.JavaScriptStringEncode(Convert.ToString(duplicateEx.Parameters.Get("Name")))), true);
				}
				catch
				{
					// Any other failure cancels the update, and no message is shown.
					e.Cancel = true;
				}
			}
		}

		public static void uxObjectDataSource_Dashboards_Update(string Name, int Identifier, bool IsShared, int AuthorIdentifier, bool IsDefault)
		{
		}

		/// <summary>
		/// Deletes each selected dashboard, skipping id 0, which is the placeholder row. The global
		/// default and the user's own default are refused with an alert. Everything else needs the
		/// dashboard to be shared or authored by the current rep.
		/// </summary>
		protected void uxLinkButton_DeleteDashboard_Click(object sender, EventArgs e)
		{
			bool deleted = false;

			foreach (string id in uxGridView_Dashboards.RowSelector.SelectedValues)
			{
				if (int.Parse(id) != 0)
				{
					if (Proxy.Config.SysConfig.Global.DefaultDashboard.Identifier == int.Parse(id))
					{
						ScriptManager.RegisterClientScriptBlock(Page, GetType(), "defaultDashboard", string.Format("alert('The \"{0}\" dashboard is currently the default dashboard; you must designate another dashboard as default prior to deleting it.');", HttpUtility.JavaScriptStringEncode(Proxy.Config.SysConfig.Global.DefaultDashboard.Name)), true);
					}
					else if (Proxy.CurrentRepProxyService.SupportRepresentative.DefaultDashboard.Identifier == int.Parse(id))
					{
						ScriptManager.RegisterClientScriptBlock(Page, GetType(), "defaultDashboard", string.Format("alert('The \"{0}\" dashboard is currently your default dashboard; you must designate another dashboard as your default prior to deleting it.');", HttpUtility.JavaScriptStringEncode(Proxy.Config.SysConfig.Global.DefaultDashboard.Name)), true);
					}
					else
					{
						NewDashboardLoadSpan loadSpan = new NewDashboardLoadSpan();
						loadSpan.IsShared.Load = true;
						loadSpan.Author.Load = true;
						loadSpan.SupportRepresentativesWithAccess.Load = true;
						loadSpan.GroupsWithAccess.SupportRepMembers.Load = true;
						var dashboard = NewDashboardService.Get(int.Parse(id), loadSpan);
						var reps = new List<int>();

						if (dashboard.IsShared || dashboard.Author == Proxy.CurrentRepProxyService.SupportRepresentative)
						{
							// Once true, the flag stays true. It records whether any deleted
							// dashboard was in the current rep's own list, which triggers the
							// reload and redirect below.
							if (!deleted)
								deleted = Proxy.CurrentRepProxyService.SupportRepresentative.Dashboards.Contains(dashboard);

							// Run before Delete with zeros and an empty rep.
							NewDashboardService.UpdateDashboardPosition(dashboard, 0, 0, new SupportRepresentative(), true);
						
							// Gathers the ids of reps with direct access and of every member of
							// the groups with access, skipping duplicates, so each affected rep is
							// reset exactly once after the delete.
							foreach (SupportRepresentative rep in dashboard.SupportRepresentativesWithAccess)
							{
								reps.Add(rep.Identifier);
							}

							foreach (Group group in dashboard.GroupsWithAccess)
							{
								foreach (SupportRepresentative rep in group.SupportRepMembers)
								{
									if (!reps.Contains(rep.Identifier))
									{
										reps.Add(rep.Identifier);
									}
								}
							}

							NewDashboardService.Delete(dashboard);

							foreach (int repId in reps)
							{
									Proxy.CurrentRepProxyService.ResetSupportRepresentative(repId);
							}
						}
						else
						{
							ScriptManager.RegisterClientScriptBlock(Page, GetType(), "noPermission", string.Format("alert('You do not have permission to delete the \"{0}\".');", HttpUtility.JavaScriptStringEncode(Proxy.Config.SysConfig.Global.DefaultDashboard.Name)), true);
						}
					}
				}
			}

			if (deleted)
			{
				Proxy.CurrentRepProxyService.ResetSupportRepresentative(Proxy.CurrentRepProxyService.SupportRepresentative.Identifier);
				// The redirect uses endResponse true, so the grid reset below runs only when
				// nothing in the current rep's list was deleted.
				Response.Redirect(Request.Url.ToString(), true);
			}

			// Clears the selection, leaves edit mode and rebinds so deleted rows disappear.
			uxGridView_Dashboards.RowSelector.SelectedValues.Clear();
			uxGridView_Dashboards.EditIndex = -1;
			uxGridView_Dashboards.DataBind();
		}

		/// <summary>
		/// Setting the flag before DataBind makes Selecting, Selected, RowDataBound and DataBound
		/// add and open the placeholder row within this same request.
		/// </summary>
		protected void uxLinkButton_AddDashboard_Click(object sender, EventArgs e)
		{
			_addDashboard = true;
			uxGridView_Dashboards.DataBind();
		}

		/// <summary>
		/// Reads the row being edited through EditIndex, so it expects a row to be in edit mode.
		/// Choosing "1" unchecks and disables the default checkbox; any other value enables it
		/// again without changing its state.
		/// </summary>
		protected void uxDropDownList_Availability_SelectedIndexChanged(object sender, EventArgs e)
		{
			GridViewRow editRow = uxGridView_Dashboards.Rows[uxGridView_Dashboards.EditIndex];
			var uxDropDownList_Availability = sender as DropDownList;
			var uxLinkButton_Access = (LinkButton)editRow.FindControl("uxLinkButton_Access");
			var isDefault = (bool)uxGridView_Dashboards.DataKeys[uxGridView_Dashboards.EditIndex]["IsDefault"];
			int identifier = (int)uxGridView_Dashboards.DataKeys[uxGridView_Dashboards.EditIndex]["Identifier"];
			int authorIdentifier = (int)uxGridView_Dashboards.DataKeys[uxGridView_Dashboards.EditIndex]["AuthorIdentifier"];
			
			uxLinkButton_Access.Visible = uxDropDownList_Availability.SelectedValue == "-1" && !isDefault;
			var uxCheckBox_IsDefault_EditItemTemplate = (CheckBox)editRow.FindControl("uxCheckBox_IsDefault_EditItemTemplate");

			if (uxDropDownList_Availability.SelectedValue == "1")
			{
				uxCheckBox_IsDefault_EditItemTemplate.Checked = false;
				uxCheckBox_IsDefault_EditItemTemplate.Enabled = false;
			}
			else
			{
				uxCheckBox_IsDefault_EditItemTemplate.Enabled = true;
			}
		}

		/// <summary>
		/// Swaps the dashboards grid for the availability view, which edits the session copy.
		/// </summary>
		protected void uxLinkButton_ManageAvailability_Click(object sender, EventArgs e)
		{
			uxPanel_Dashboards.Visible = false;
			uxPanel_Availability.Visible = true;
		}

		/// <summary>
		/// Returns to the grid. The session copy is only saved when the row is updated.
		/// </summary>
		protected void uxButton_Finish_Click(object sender, EventArgs e)
		{
			uxPanel_Availability.Visible = false;
			uxPanel_Dashboards.Visible = true;
		}

		/// <summary>
		/// Each selected value has the form id:type. A type equal to Group's RestrictorType removes
		/// that group id from the session copy, and any other type removes a rep with that id. The
		/// lists are then set Dirty, the selection is cleared and the grid is rebound.
		/// </summary>
		protected void uxLinkButton_RemoveRestriction_Click(object sender, EventArgs e)
		{
			string groupType = new Group().RestrictorType;

			foreach (string id in uxGridView_Restrictions.RowSelector.SelectedValues)
			{
				string[] parts = id.Split(':');

				if (parts[1] == groupType)
				{
					CurrentConfigDashboard.GroupsWithAccess.Remove(new Group(Int32.Parse(parts[0])));
				}
				else
				{
					CurrentConfigDashboard.SupportRepresentativesWithAccess.Remove(new SupportRepresentative(Int32.Parse(parts[0])));
				}
			}

			CurrentConfigDashboard.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);
			CurrentConfigDashboard.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);
			uxGridView_Restrictions.RowSelector.SelectedValues.Clear();
			uxGridView_Restrictions.RowSelector.ClearSelectedRows(uxGridView_Restrictions);
			uxGridView_Restrictions.DataBind();
		}

		/// <summary>
		/// Adds the groups and reps chosen in the pickers to the session copy, with no duplicate
		/// check here, and sets each list Dirty. It then clears the pickers and returns to the
		/// availability view.
		/// </summary>
		protected void uxButton_AddRestriction_Click(object sender, EventArgs e)
		{
			foreach (Group group in uxGroupSelect.SelectedGroups)
			{
				CurrentConfigDashboard.GroupsWithAccess.Add(group);
			}

			CurrentConfigDashboard.LoadSpan.GroupsWithAccess.SetState(LoadSpanState.Dirty);

			foreach (SupportRepresentative rep in uxRepSelect.SelectedReps)
			{
				CurrentConfigDashboard.SupportRepresentativesWithAccess.Add(rep);
			}
			CurrentConfigDashboard.LoadSpan.SupportRepresentativesWithAccess.SetState(LoadSpanState.Dirty);

			uxGroupSelect.SelectedGroups.Clear();
			uxRepSelect.SelectedReps.Clear();
			uxPanel_Availability.Visible = true;
			uxPanel_AddRepsOrGroups.Visible = false;
			uxGridView_Restrictions.DataBind();
		}

		/// <summary>
		/// Pre-selects the current groups and reps in the pickers. Insert(0) puts them in reverse
		/// order.
		/// </summary>
		protected void uxLinkButton_AddRestriction_Click(object sender, EventArgs e)
		{
			uxPanel_AddRepsOrGroups.Visible = true;
			uxPanel_Availability.Visible = false;

			uxGroupSelect.PreSelectedGroups.Clear();

			foreach (Group group in CurrentConfigDashboard.GroupsWithAccess)
			{
				uxGroupSelect.PreSelectedGroups.Insert(0, group);
			}

			uxRepSelect.PreSelectedReps.Clear();

			foreach (SupportRepresentative rep in CurrentConfigDashboard.SupportRepresentativesWithAccess)
			{
				uxRepSelect.PreSelectedReps.Insert(0, rep);
			}
		}

		protected void uxButton_CancelAdd_Click(object sender, EventArgs e)
		{
			uxGroupSelect.SelectedGroups.Clear();
			uxRepSelect.SelectedReps.Clear();
			uxPanel_AddRepsOrGroups.Visible = false;
			uxPanel_Availability.Visible = true;
		}

		/// <summary>
		/// Index 0 shows the group picker; any other index, including -1 when nothing is selected,
		/// shows the rep picker.
		/// </summary>
		protected void uxRadioButtonList_RepOrGroup_SelectedIndexChanged(object sender, EventArgs e)
		{
			uxPanel_Groups.Visible = uxRadioButtonList_RepOrGroup.SelectedIndex == 0;
			uxPanel_Reps.Visible = !uxPanel_Groups.Visible;
		}

		/// <summary>
		/// Select method for the restrictions grid. It sorts the list in place when a sort
		/// expression is given; otherwise the order from Selecting is kept, with groups first and
		/// then reps.
		/// </summary>
		public static List<IAccessRestrictor> Select(List<IAccessRestrictor> restrictions, string sortExpression)
		{
			if (sortExpression != null && sortExpression != string.Empty)
			{
				Utilities<IAccessRestrictor>.Sort(sortExpression, restrictions);
			}

			return restrictions;
		}

		/// <summary>
		/// Builds the restrictions list from the session copy and passes it as the "restrictions"
		/// parameter of Select.
		/// </summary>
		protected void uxObjectDataSource_Restrictions_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			var restrictors = new List<IAccessRestrictor>();

			foreach (Group group in CurrentConfigDashboard.GroupsWithAccess)
			{
				restrictors.Add((IAccessRestrictor)group);
			}

			foreach (SupportRepresentative rep in CurrentConfigDashboard.SupportRepresentativesWithAccess)
			{
				restrictors.Add((IAccessRestrictor)rep);
			}

			e.InputParameters.Add("restrictions", restrictors);
		}
	}
}
