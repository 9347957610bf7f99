/*
 * Creates, edits and deletes a support location: its name, its time zone and the representatives
 * who belong to it. Page_Load works out the location id from the query string or the hidden txtID
 * field. On first load it fills the time zone list and then either binds every rep for a new
 * location or loads an existing one. Submit saves the location with the selected members, then
 * either returns to the locations list or swaps to a second panel. That panel lists the members,
 * and its button copies the location's time zone onto each member rep. The id is written back to
 * txtID so later postbacks act on the saved location.
 */
using System;
using System.Data;
using System.Drawing;
using System.Collections;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using Fenvolia.Exceptions;
using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Globalization;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
	public class Locations : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		#region Declared Variables

		/// <summary>
		/// Starts at -1 but is overwritten on every load by GetQueryStringId, which returns 0 when
		/// no id is found; any value of 0 or less means a new location.
		/// </summary>
		int locationID = -1;

		#region Controls

		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Main;

		protected System.Web.UI.WebControls.Label uxLabel_Name;
		protected System.Web.UI.WebControls.TextBox uxTextBox_Name;

		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_TimeZone;
		protected System.Web.UI.WebControls.Label uxLabel_TimeZone;
		protected System.Web.UI.WebControls.DropDownList uxDropDownList_TimeZone;

		protected Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_NonMembersSection;
		protected System.Web.UI.WebControls.ListBox uxListBox_NonMembers;
		protected System.Web.UI.WebControls.Image uxImage_AddMember;
		protected System.Web.UI.WebControls.Image uxImage_RemoveMember;

		protected Fenvolia.cSupport.Web.UI.WebControls.Section uxSection_MembersSection;
		protected System.Web.UI.WebControls.ListBox uxListBox_MembersDisplay;
		protected System.Web.UI.HtmlControls.HtmlGenericControl timeZoneNote;
		protected System.Web.UI.WebControls.CheckBox uxCheckBox_ApplyTimeZoneToAll;
		protected System.Web.UI.WebControls.Label uxLabel_ApplyTimeZoneToAll;

		protected System.Web.UI.WebControls.Button uxButton_Submit;

		protected System.Web.UI.HtmlControls.HtmlGenericControl idDeleteButton;
		protected System.Web.UI.WebControls.Button uxButton_Delete;

		protected System.Web.UI.WebControls.ListBox uxListBox_Members;

		protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ApplyGroupPermissions;
		protected System.Web.UI.WebControls.Label uxLabel_ApplyPermissions_TimeZone;
		protected Fenvolia.cSupport.Web.UI.WebControls.Section locationMembersSection;
		protected System.Web.UI.HtmlControls.HtmlGenericControl idLocationMembersFrame;
		protected System.Web.UI.WebControls.Button uxButton_ApplyPermissions;
		protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
		#endregion

		#endregion

		#region Page Events

		private void Page_Load(object sender, System.EventArgs e)
		{
			// for postback purposes
			locationID = GetQueryStringId();
			// Mirrors the id into the hidden field so a postback, which may not carry the query
			// string, can recover it in GetQueryStringId.
			txtID.Value = locationID.ToString();

			if (!Page.IsPostBack)
			{
				// The time zone list is filled only when the server OS version is above 5.1;
				// otherwise the time zone controls and the apply-to-all note are hidden, and the
				// dropdown stays empty.
				if (Environment.OSVersion.Version > new Version(5, 1))
				{
					LoadTimeZones();
				}
				else
				{
					// hide for better layout
					uxPlaceHolder_TimeZone.Visible = false;
					timeZoneNote.Visible = false;
				}

				// LoadTimeZones must already have run here, because CreateLocation and
				// RetrieveLocation pick the selected zone by searching the dropdown's items.
				if (locationID <= 0)
				{
					CreateLocation();
				}
				else
				{
					RetrieveLocation();
					idDeleteButton.Visible = true;
				}
			}
		}
		#endregion

		#region Data Retrieval

		// will get querystring id, or if fail(ex. postback, vars lost) use previous value
		private int GetQueryStringId()
		{
			// Query-string values that are missing, "0" or not a number leave id at 0; for
			// example, ?ID=abc with a hidden value of "12" returns 12, and with neither set it
			// returns 0.
			string strID = Request.QueryString["ID"];
			int id = 0;

			// valid string check
			if (((strID != null) & (strID != "0")))
			{
				try
				{
					id = int.Parse(strID);
				}
				catch
				{
				}
			}


			// if we didn't succeed try the hidden text
			if ((id == 0) && !String.IsNullOrEmpty(txtID.Value) && (txtID.Value != "0"))
			{
				// The hidden field only ever holds a value written by this page from an int, so it
				// is parsed directly.
				id = int.Parse(txtID.Value);
			}

			return id;
		}


		// use submit button
		protected void uxButton_Submit_Click(object sender, System.EventArgs e)
		{
			// Builds the member id array from the selected items of uxListBox_Members, skipping
			// any item whose value is "-1".
			ArrayList members = new ArrayList();
			foreach (ListItem li in uxListBox_Members.Items)
			{
				if ((li.Selected) && (li.Value != "-1"))
				{
					members.Add(Convert.ToInt32(li.Value));
				}
			}

			// Unboxes the ArrayList of ints into the int[] that LocationProxyService.Save expects.
			int[] reps = (int[])members.ToArray(typeof(int));

			// If Save raises DuplicateEntryException, the message has its apostrophes turned into
			// %27 before JavaScript encoding, and the browser's unescape turns them back when the
			// alert shows.
			using (LocationProxyService svc = new LocationProxyService())
			{
				try
				{
					Location uxLocation = new Location(locationID);
					uxLocation.Name = uxTextBox_Name.Text;
					// Without the time zone controls, the server's local time zone is saved
					// instead of a user choice.
					if (uxPlaceHolder_TimeZone.Visible)
						uxLocation.TimeZone = SysConfig.Global.TimeZoneCollection[uxDropDownList_TimeZone.SelectedValue];
					else uxLocation.TimeZone = WorldTimeZone.LocalTimeZone;

					// Save returns the location's id, which for a new location replaces the 0 read
					// at load time.
					this.locationID = svc.Save(uxLocation, reps);

					// Only when the note is shown and the box is ticked does the page stay here
					// and switch panels; the new id goes into txtID so the apply button's postback
					// finds the saved location.
					if ((timeZoneNote.Visible) && (uxCheckBox_ApplyTimeZoneToAll.Checked))
					{
						uxPlaceHolder_ApplyGroupPermissions.Visible = true;
						uxPlaceHolder_Main.Visible = false;

						InitApplyPermissions();

						this.txtID.Value = this.locationID.ToString();
					}
					else
					{
						Response.Redirect("../ViewConfigDocuments.aspx?menuid=locations");
					}
				}
				catch (DuplicateEntryException dex)
				{
					// Message in exception needs to be formatted properly for alert script
					this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert(unescape('" + HttpUtility.JavaScriptStringEncode(dex.Message.Replace("'", "%27")) + "'))</script>");
				}
			}
		}

		/// <summary>
		/// Both list boxes are bound to the same full rep list, and the time zone dropdown defaults
		/// to the server's local zone when that key is in the list.
		/// </summary>
		private void CreateLocation()
		{
			DataSet reps;

			using (RepProxyService repProxy = new RepProxyService())
			{
				reps = repProxy.GetAllRepsByFullName();
			}

			uxListBox_NonMembers.DataSource = reps;
			uxListBox_NonMembers.DataTextField = "FULL_NAME";
			uxListBox_NonMembers.DataValueField = "ID";
			uxListBox_NonMembers.DataBind();

			uxListBox_Members.DataSource = reps;
			uxListBox_Members.DataTextField = "FULL_NAME";
			uxListBox_Members.DataValueField = "ID";
			uxListBox_Members.DataBind();

			// set timezone defaults
			ListItem listItem = uxDropDownList_TimeZone.Items.FindByValue(WorldTimeZone.LocalTimeZone.KeyName);
			if (listItem != null)
				listItem.Selected = true;
		}

		private void LoadTimeZones()
		{
			uxDropDownList_TimeZone.DataSource = SysConfig.Global.TimeZoneCollection.Values;
			uxDropDownList_TimeZone.DataTextField = "Name";
			uxDropDownList_TimeZone.DataValueField = "KeyName";
			uxDropDownList_TimeZone.DataBind();
		}

		/// <summary>
		/// Fills the form from the stored location: the name, the matching time zone if present,
		/// the reps not in the location, all reps, and a read-only display of the current members.
		/// </summary>
		private void RetrieveLocation()
		{
			using (LocationProxyService svc = new LocationProxyService())
			using (RepProxyService repSvc = new RepProxyService())
			{
				Location uxLocation = svc.Get(locationID);
				uxTextBox_Name.Text = uxLocation.Name;

				ListItem listItem = uxDropDownList_TimeZone.Items.FindByValue(uxLocation.TimeZone.KeyName);
				if (listItem != null) listItem.Selected = true;

				uxListBox_NonMembers.DataSource = svc.GetLocationNonMembers(locationID);
				uxListBox_NonMembers.DataTextField = "FULL_NAME";
				uxListBox_NonMembers.DataValueField = "ID";
				uxListBox_NonMembers.DataBind();

				uxListBox_Members.DataSource = repSvc.GetAllRepsByFullName();
				uxListBox_Members.DataTextField = "FULL_NAME";
				uxListBox_Members.DataValueField = "ID";
				uxListBox_Members.DataBind();

				uxListBox_MembersDisplay.DataSource = svc.GetLocationMembers(locationID);
				uxListBox_MembersDisplay.DataTextField = "FULL_NAME";
				uxListBox_MembersDisplay.DataValueField = "ID";
				uxListBox_MembersDisplay.DataBind();
			}
		}
		#endregion

		#region Delete Location

		protected void uxButton_Delete_Click(object Source, System.EventArgs e)
		{
			int id = locationID;

			// An id of 0 means there is no stored location to delete.
			if (id != 0)
			{
				using (LocationProxyService svc = new LocationProxyService())
				{
					try
					{
						svc.Delete(id);
						// Passing true ends the response, so nothing after the redirect runs.
						Page.Response.Redirect("../ViewConfigDocuments.aspx?menuid=locations", true);
					}
					catch (FenvoliaConstraintException cex)
					{
						// A constraint failure, raised when the location cannot be deleted, is
						// shown as an alert, and the delete button is hidden for this response.
						Page.ClientScript.RegisterClientScriptBlock(GetType(), "cantDeleteEntryJS",
							"<script language=\"JavaScript\">alert('" + HttpUtility.JavaScriptStringEncode(cex.Message) + "')</script>");
						this.idDeleteButton.Visible = false;
					}
				}
			}
		}
		#endregion

		#region Apply Group Permissions
		protected void uxButton_ApplyPermissions_Click(object sender, EventArgs e)
		{
			// Relies on txtID holding the id saved by the submit handler; with no saved location
			// it does nothing.
			if (locationID <= 0)
				return;

			DataSet reps = null;
			using (LocationProxyService svc = new LocationProxyService())
			{
				Location newLocation = svc.Get(locationID);
				// Members are read again from the service rather than taken from the page, so the
				// saved membership is what gets updated.
				reps = svc.GetLocationMembers(locationID); //must refresh members list
				if (DataProxyService.DataSetContainsRows(reps))
				{
					using (RepProxyService repSvc = new RepProxyService())
					{
						foreach (DataRow rep in reps.Tables[0].Rows)
						{
							int repId = int.Parse(rep["ID"].ToString());
							// Writes the location's time zone key onto each member rep, then
							// resets that rep's cached current-representative data so the new zone
							// is picked up.
							repSvc.SetRepField(repId, "TIME_ZONE_KEY", newLocation.TimeZone.KeyName, true);
							CurrentRepProxyService.ResetSupportRepresentative(repId);
						}
					}

					// The redirect happens only when there were members; with none, the page
					// simply posts back unchanged.
					Response.Redirect("../ViewConfigDocuments.aspx?menuid=locations");
				}
			}
		}

		void InitApplyPermissions()
		{
			DataSet reps = null;
			Location uxLocation = null;

			using (LocationProxyService svc = new LocationProxyService())
			{
				// Shows the saved location's time zone name as the value that will be applied.
				uxLocation = svc.Get(locationID);
				uxLabel_ApplyPermissions_TimeZone.Text = uxLocation.TimeZone.Name;

				reps = svc.GetLocationMembers(locationID);
			}

			if (DataProxyService.DataSetContainsRows(reps))
			{
				System.Web.UI.WebControls.Table membersSummary = GetMembersSummary(reps);

				if (membersSummary != null)
					idLocationMembersFrame.Controls.Add(membersSummary);
			}
			else
			{
				// With no members there is nothing to apply, so a startup script alerts the user
				// and sends the browser back to the locations list.
				ClientScript.RegisterStartupScript(GetType(), "NoMembersAlert", @"alert('This location has no members.\r\nChanges have been saved. Click OK to continue.'); document.location.href = '../ViewConfigDocuments.aspx?menuid=locations';", true);
			}
		}

		private System.Web.UI.WebControls.Table GetMembersSummary(DataSet reps)
		{
			// Returns null for a missing data set, no tables or an empty first table, so the
			// caller adds nothing.
			if ((reps == null) ||
				(reps.Tables.Count <= 0) ||
				(reps.Tables[0].Rows.Count <= 0))
				return null;

			System.Web.UI.WebControls.Table memberTable = new System.Web.UI.WebControls.Table();
			memberTable.BackColor = System.Drawing.Color.White;

			System.Web.UI.WebControls.TableRow row = null;
			System.Web.UI.WebControls.TableCell cell = null;
			foreach (System.Data.DataRow rep in reps.Tables[0].Rows)
			{
				// Rows with a null FULL_NAME are skipped; three members with one null name give a
				// two-row table.
				if ((rep.IsNull("FULL_NAME") == false))
				{
					row = new System.Web.UI.WebControls.TableRow();

					cell = new System.Web.UI.WebControls.TableCell();
					// Each row is a 20-pixel spacer cell followed by the HTML-encoded name
					// stretched to the full width.
					cell.Width = System.Web.UI.WebControls.Unit.Pixel(20);
					cell.Text = "&nbsp;";
					row.Cells.Add(cell);

					cell = new System.Web.UI.WebControls.TableCell();
					cell.Width = System.Web.UI.WebControls.Unit.Percentage(100);
					cell.Text = HttpUtility.HtmlEncode(rep["FULL_NAME"].ToString());
					row.Cells.Add(cell);

					memberTable.Rows.Add(row);
				}
			}

			return memberTable;
		}
		#endregion
	}
}
