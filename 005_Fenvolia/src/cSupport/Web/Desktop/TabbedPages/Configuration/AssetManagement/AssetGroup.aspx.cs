/*
 * Edits one asset group across postbacks by keeping the group object in the ASP.NET session, under
 * a key unique to this page instance and stored in view state. On the first GET the group is
 * loaded by the ID query value, or created empty if there is none. On later requests it is read
 * back from the session and refreshed from the name and description boxes the first time it is
 * read. Handlers change asset members and groups with access on that cached object and rebind the
 * grids. Only Save and Delete call GroupService, and both then redirect to the groups list.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Fenvolia.Exceptions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.AssetManagement
{
	public partial class AssetGroup : LicensedPageBase
	{
		#region Fields

		/// <summary>
		/// View state key that holds this page instance's session key.
		/// </summary>
		private const string SESSION_KEY = "Fenvolia.cSupport.SessionKey";

		private ListDictionary _sessionItems = null;
		private Fenvolia.cSupport.Entities.Group _currentGroup = null;

		#endregion

		#region Properties

		/// <summary>
		/// Gives each page instance its own GUID string, made on first read and carried in view
		/// state, so two open copies of the page keep separate session entries.
		/// </summary>
		private string SessionKey
		{
			get
			{
				if ((ViewState[SESSION_KEY] as string) == null)
				{
					Guid g = Guid.NewGuid();
					ViewState.Add(SESSION_KEY, g.ToString());
				}
				return ViewState[SESSION_KEY] as string;
			}
		}

		/// <summary>
		/// Cached per request; if the session slot is empty or holds another type, such as after
		/// the session expired, a new ListDictionary is created and stored.
		/// </summary>
		private ListDictionary SessionItems
		{
			get
			{
				if (_sessionItems == null)
				{
					if (Session[this.SessionKey] is System.Collections.Specialized.ListDictionary)
					{
						_sessionItems = Session[this.SessionKey] as ListDictionary;
					}
					else
					{
						Session[this.SessionKey] = _sessionItems = new ListDictionary();
					}
				}
				return _sessionItems;
			}
		}

		public Fenvolia.cSupport.Entities.Group CurrentGroup
		{
			// A GET with no ID makes a new group. A postback whose session entry is gone redirects
			// with endResponse true, which ends the request before the lines after the redirect
			// run.
			get
			{
				if (_currentGroup == null)
				{
					if (this.Page.IsPostBack == false)
					{
						if (Request.QueryString["ID"] != null)
						{
							// Loads only the fields the page shows: group name, type and
							// description, access group names, and each member asset's name,
							// location, tag number and type.
							GroupLoadSpan span = new GroupLoadSpan(false);
							{
								span.Name.Load = true;
								span.GroupType.Load = true;
								span.Description.Load = true;

								span.GroupsWithAccess.Name.Load = true;
								span.AssetMembers.Name.Load = true;
								span.AssetMembers.Location.Load = true;
								span.AssetMembers.TagNumber.Load = true;
								span.AssetMembers.Type.Type.Load = true;
							}
							// Int32.Parse throws if the ID query value is not a whole number.
							_currentGroup = GroupService.Get(Int32.Parse(Request.QueryString["ID"]), span);
						}
						else
						{
							_currentGroup = new Fenvolia.cSupport.Entities.Group();
						}
						SessionItems["CurrentGroup"] = _currentGroup;
					}
					else
					{
						if (SessionItems["CurrentGroup"] is Fenvolia.cSupport.Entities.Group)
						{
							_currentGroup = SessionItems["CurrentGroup"] as Fenvolia.cSupport.Entities.Group;
						}
						else
						{
							this.Response.Redirect("~/ErrorPages/CustomError.aspx?Error=SessionExpired&URL=" + HttpUtility.UrlEncode(Request.Url.PathAndQuery), true);
						}

						// Copies the form values into the cached group on every postback so Save
						// writes what the user typed; the group type is always forced to Asset.
						_currentGroup.GroupType = GroupTypes.Asset;
						_currentGroup.Name = tbGroup.Text;
						_currentGroup.Description = tbDesc.Text;
					}
				}
				return _currentGroup;
			}
			set
			{
				_currentGroup = value;
				// Also stores the new value in the session so later postbacks see it.
				SessionItems["CurrentGroup"] = _currentGroup;
			}
		}

		#endregion

		#region Event Handlers

		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				uxLinkButtonRemoveAssets.OnClientClick = "return confirm('Remove selected assets from the group?');";

				// Only a saved group fills the text boxes, preselects its access groups and shows
				// the delete button.
				if (CurrentGroup.IsNew == false)
				{
					tbGroup.Text = this.CurrentGroup.Name;
					tbDesc.Text = this.CurrentGroup.Description;

					uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(this.CurrentGroup.GroupsWithAccess);

					idDeleteGroupButton.Visible = true;
				}
			}

			// Runs on every request, so the grid always shows the session copy's members.
			this.BindAssetsView();
		}

		#endregion

		#region Helper Methods

		private void BindAssetsView()
		{
			viwAssetGroups.DataSource = this.CurrentGroup.AssetMembers;
			viwAssetGroups.DataBind();
		}

		#endregion

		protected void btnDeleteGroup_OnServerClick(Object Source, System.EventArgs e)
		{
			// A new, unsaved group has nothing to delete, but the page still redirects.
			if (!CurrentGroup.IsNew)
			{
				GroupService.Delete(CurrentGroup);
			}

			Response.Redirect("Groups.aspx?menuid=assetGroups", true);
		}

		protected void btnSubmit_OnServerClick(object sender, EventArgs e)
		{
			try
			{
				// If Save throws DuplicateEntryException, the redirect is skipped and an alert
				// names the duplicate, encoded for JavaScript.
				GroupService.Save(this.CurrentGroup);

				Response.Redirect("Groups.aspx?menuid=assetGroups", true);
			}
			catch (DuplicateEntryException duex)
			{
				ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "duplicateEntryJS", "<script language=\"JavaScript\">alert('A group with the name \"" + HttpUtility.JavaScriptStringEncode(duex.Parameters.Get("Name")) + "\" already exists.')</script>", false);
			}
		}

		protected void uxLinkButtonAddAssets_Click(System.Object sender, System.EventArgs e)
		{
            // Builds the exclude list from the current member identifiers; members 4 and 9 give
            // "4,9" once the trailing comma is removed.
            StringBuilder excludeIdString = new StringBuilder();
            
            foreach (Fenvolia.cSupport.Entities.Asset asset in CurrentGroup.AssetMembers)
            {
              excludeIdString.Append(asset.Identifier + ",");
            }

            if (excludeIdString.Length > 0)
            {
              excludeIdString.Remove(excludeIdString.Length - 1, 1);
            }

            string exclude = excludeIdString.ToString();

            {
				StringBuilder scriptString = new StringBuilder();
				scriptString.AppendLine("<script language=\"JavaScript\">");
				// Opens the asset picker with the current members passed as exclude.
				scriptString.AppendLine(string.Format("cSupport.openWindow('../../../../Configuration/options/dialogs/SelectAsset.aspx?source=AssetGroups.aspx&exclude={0}', 660, 350, 'winSelectAsset', false, false, true, false, false, false, false);", exclude));
				scriptString.AppendLine("</script>");

				ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "uxLinkButtonAddAssets_Click", scriptString.ToString(), false);
			}

		}

		protected void uxLinkButtonRemoveAssets_Click(System.Object sender, System.EventArgs e)
		{
			// Does nothing when the grid has no rows.
			if ((viwAssetGroups.DataSource != null) &&
				(viwAssetGroups.DataSourceView.Count > 0))
			{
				RowSelectorColumn selectCol = RowSelectorColumn.FindColumn(viwAssetGroups);
				foreach (string identifiers in selectCol.SelectedIdentifiers)
				{
					int assetID = 0;
					// Skips values that are not numbers and zero; an Asset holding only the ID is
					// used to find and remove the member.
					if (Int32.TryParse(identifiers, out assetID)
						&& assetID != 0)
					{
						Fenvolia.cSupport.Entities.Asset asset = new Fenvolia.cSupport.Entities.Asset(assetID);
						if (this.CurrentGroup.AssetMembers.Contains(asset))
						{
							this.CurrentGroup.AssetMembers.Remove(asset);
						}
					}
				}
				BindAssetsView();
			}
		}



		protected void btnNewAssets_OnServerClick(object sender, System.EventArgs e)
		{
			// Ignores blank input.
			if (txtNewAssets.Value.Trim() == string.Empty)
				return;
            
            // Expects comma-separated IDs, e.g. "12,15". Each nonzero numeric ID becomes an Asset
            // built with the load span below, and IDs already in the group are not added again.
            string[] hovers = txtNewAssets.Value.Split(new char[]{','});
            AssetLoadSpan loadSpan = new AssetLoadSpan();
            
            loadSpan.Name.Load = true;
            loadSpan.Location.Load = true;
            loadSpan.TagNumber.Load = true;
            loadSpan.Type.Type.Load = true;

            foreach (string ident in hovers ) 
            {
                int id = 0;
                
                if (int.TryParse (ident, out id) && id != 0)
	            {
	                Fenvolia.cSupport.Entities.Asset asset = new Fenvolia.cSupport.Entities.Asset (id, loadSpan);
                    
	                if (!CurrentGroup.AssetMembers.Contains(asset))
	                {
	                  CurrentGroup.AssetMembers.Add (asset);
	                }
	            }
            }
            
			BindAssetsView();



		}

		protected void uxButton_AddGroupsWithAccess_Click(object sender, System.EventArgs e)
		{
			// Merges the picked groups into the access list and clears the pick. The picker's
			// preselection is then reset to match the list before the grid rebinds.
			CurrentGroup.GroupsWithAccess.Merge(uxGroupSelect_GroupsWithAccess.SelectedGroups);
			uxGroupSelect_GroupsWithAccess.SelectedGroups.Clear();

			uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Clear();
			uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(CurrentGroup.GroupsWithAccess);
			uxGridView_GroupAccess.DataBind();
		}

		protected void uxLinkButton_RemoveGroupAccessGroup_Click(object sender, System.EventArgs e)
		{
			foreach (string identifiers in uxGridView_GroupAccess.RowSelector.SelectedValues)
			{
				// Int32.Parse throws on a selected value that is not numeric.
				CurrentGroup.GroupsWithAccess.Remove(new Fenvolia.cSupport.Entities.Group(Int32.Parse(identifiers)));
			}

			uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Clear();
			uxGroupSelect_GroupsWithAccess.PreSelectedGroups.Merge(CurrentGroup.GroupsWithAccess);
			uxGridView_GroupAccess.DataBind();
		}

		protected void uxObjectDataSource_GroupAccess_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Passes the cached access list as the groups argument of the select method below.
			e.InputParameters.Add("groups", CurrentGroup.GroupsWithAccess);
		}

		/// <summary>
		/// Sorts the given collection in place only when a sort expression is given, and returns
		/// that same collection.
		/// </summary>
		public static GroupCollection uxObjectDataSource_GroupAccess_Select(GroupCollection groups, string sortExpression)
		{
			if (sortExpression != null && sortExpression != string.Empty)
			{
				groups.Sort(sortExpression);
			}
			return groups;
		}

	}
}
