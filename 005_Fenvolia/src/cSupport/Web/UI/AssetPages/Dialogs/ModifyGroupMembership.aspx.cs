/*
 * Adds the chosen assets to, or removes them from, groups the user picks, with the direction taken
 * from the action query value. On the first request the asset identifiers and the action are
 * stored in ViewState, so postbacks work from those rather than the incoming list. Every request
 * rebinds the grid of groups the user may see and rechecks group access for each asset. If any
 * asset is restricted, a first panel lists those assets and its continue button switches to the
 * group panel. The confirm handler then applies the change to each accessible asset for each
 * selected group.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Services;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Web.Desktop.UserControls.QueryEngine.Actions;
using Fenvolia.Web.UI.WebControls;

namespace Fenvolia.cSupport.Web.UI.AssetPages.Dialogs
{
    public class ModifyGroupMembership : ActionPageBase
    {
        #region Enums
        /// <summary>
        /// This is the direction of the membership change. Add is the default whenever ViewState
        /// holds none or the query value does not parse.
        /// </summary>
        private enum ActionEnum
        {
            Add,
            Remove
        }
        #endregion

        #region Keys

        private const string actionViewStateConstant = "actionViewStateConstant";
        private const string selectedAssetIdentifiersViewStateConstant = "selectedAssetIdentifiersViewStateConstant";

        #endregion

        #region Web controls

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Panel uxRestrictedAccessDialog;
        protected System.Web.UI.WebControls.Label uxLabelRestrictedAssets;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid dg_RestrictedAssets;
        protected System.Web.UI.WebControls.Label uxLabelRestrictedAssetsContinue;
        protected System.Web.UI.WebControls.Button uxButtonRestrictedAssetContinue;
        protected System.Web.UI.WebControls.Panel uxGroupMemebershipDialog;
        protected System.Web.UI.WebControls.Label uxLabelHeader;
        protected System.Web.UI.WebControls.Label uxLabelSelectGroup;
        protected Fenvolia.Web.UI.WebControls.FenvoliaDataGrid uxViewAssetGroups;
        protected System.Web.UI.WebControls.Label uxLabelConfirm;
        protected System.Web.UI.WebControls.Button uxButtonConfirm;

        #endregion

        #region ViewState Members

        /// <summary>
        /// When ViewState holds no list, the getter stores a new empty list there and returns that
        /// same list. Adding to the returned list therefore changes what is saved in ViewState.
        /// </summary>
        protected System.Collections.Generic.List<int> SelectedAssetIdentifiers
        {
            get
            {
                System.Collections.Generic.List<int> selectedAssetIdentifiers = null;

                if (ViewState[selectedAssetIdentifiersViewStateConstant] == null)
                {
                    selectedAssetIdentifiers = new System.Collections.Generic.List<int>();

                    ViewState[selectedAssetIdentifiersViewStateConstant] = selectedAssetIdentifiers;
                }
                else
                {
                    selectedAssetIdentifiers = (System.Collections.Generic.List<int>)ViewState[selectedAssetIdentifiersViewStateConstant];
                }

                return selectedAssetIdentifiers;
            }
            set
            {
                ViewState[selectedAssetIdentifiersViewStateConstant] = value;
            }
        }

        /// <summary>
        /// Reading Action on a fresh page writes Add into ViewState, so that default is kept from
        /// then on.
        /// </summary>
        private ActionEnum Action
        {
            get
            {
                ActionEnum action;

                if (ViewState[actionViewStateConstant] == null)
                {
                    action = ActionEnum.Add;
                    ViewState[actionViewStateConstant] = action;
                }
                else
                {
                    action = (ActionEnum)ViewState[actionViewStateConstant];
                }

                return action;
            }
            set
            {
                ViewState[actionViewStateConstant] = value;
            }
        }

        #endregion

        #region Logic
        /// <summary>
        /// endResponse true ends the request, so the caller's remaining code does not run.
        /// </summary>
        private void DenyPermission()
        {
            Response.Redirect("~/ErrorPages/PermissionDenied.aspx", true);
        }
        #endregion

        #region Width Specific Logic

        #region Events

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Edit))
            {
                DenyPermission();
            }

            // The grid is bound on every request, postbacks included, before any click handler
            // runs.
            uxViewAssetGroups.DataSource = GetGroupsRepCanAccess();
            uxViewAssetGroups.DataBind();

            bool show = false;

            AssetCollection restrictedAssets = new AssetCollection();
            AssetLoadSpan loadSpan = new AssetLoadSpan(true);
            loadSpan.Groups.Load = true;
            loadSpan.Groups.GroupsWithAccess.Load = true;

            // Only the first request reads SelectedIdentifiers. Each id is stored in
            // SelectedAssetIdentifiers whether or not it is restricted, and restricted ones are
            // filtered out later by the confirm handler.
            if (!Page.IsPostBack)
            {
                foreach (string idStr in SelectedIdentifiers)
                {
                    int id = int.Parse(idStr);

                    Asset asset = new Asset(id, loadSpan);

                    if (!CurrentRepProxyService.HasGroupAccess(asset))
                    {
                        restrictedAssets.Add(asset);
                        show = true;
                    }

                    SelectedAssetIdentifiers.Add(id);
                }

                try
                {
                    // The parse ignores case, so "remove" or "REMOVE" give Remove. A missing or
                    // unknown value throws and falls back to Add. A numeric string also parses, so
                    // "1" gives Remove.
                    Action = (ActionEnum)Enum.Parse(typeof(ActionEnum), Request.QueryString["action"], true);
                }
                catch
                {
                    Action = ActionEnum.Add;
                }

                switch (Action)
                {
                    case ActionEnum.Add:
                        uxLabelHeader.Text = "Add Assets to Groups";
                        uxLabelSelectGroup.Text = "Select the groups to which the selected assets should be added.";
                        uxLabelConfirm.Text = "OK to add the selected assets to the selected groups?";
                        uxLabelRestrictedAssetsContinue.Text = "OK to add the remaining assets to the selected groups?";
                        break;

                    case ActionEnum.Remove:
                        uxLabelHeader.Text = "Remove Assets from Groups";
                        uxLabelSelectGroup.Text = "Select the groups from which the selected assets should be removed.";
                        uxLabelConfirm.Text = "OK to remove the selected assets from the selected groups?";
                        uxLabelRestrictedAssetsContinue.Text = "OK to remove the remaining assets from the selected groups?";
                        break;
                }
            }
            else
            {
                // Postbacks rebuild the restricted list from the stored ids, so the restricted
                // panel is styled visible again on each request. The continue handler runs after
                // Load and overrides that style for its own response.
                foreach (int selectedId in SelectedAssetIdentifiers)
                {
                    Asset asset = new Asset(selectedId, loadSpan);

                    if (!CurrentRepProxyService.HasGroupAccess(asset))
                    {
                        restrictedAssets.Add(asset);
                        show = true;
                    }
                }
            }

            if (show)
            {
                uxRestrictedAccessDialog.Style.Add("display", "inline");
                uxGroupMemebershipDialog.Style.Add("display", "none");

                dg_RestrictedAssets.DataSource = restrictedAssets;
                dg_RestrictedAssets.DataBind();
            }
        }

        /// <summary>
        /// Returns all asset groups except those that limit access to a list of groups the current
        /// user belongs to none of. A group with an empty GroupsWithAccess stays. Example: a group
        /// open to groups A and B is kept for a user in B and dropped for a user only in C.
        /// </summary>
        protected GroupCollection GetGroupsRepCanAccess()
        {
            GroupLoadSpan groupLoadSpanNames = new GroupLoadSpan(false);
            groupLoadSpanNames.Name.Load = true;
            groupLoadSpanNames.PendingDeletion.Load = true;
            groupLoadSpanNames.GroupType.Load = true;
            groupLoadSpanNames.GroupsWithAccess.Load = true;
            groupLoadSpanNames.AssetMembers.Load = true;

            GroupCollection allGroups = new GroupCollection();
            allGroups = GroupCollectionService.GetAssetGroups(groupLoadSpanNames, true);

            // for each group, see if it has any groups with access.  if
            // it does and rep isn't member of at least one, remove the
            // group from the list
            GroupCollection removeGroups = new GroupCollection();
            bool found;
            foreach (Group exclusiveGroup in allGroups)
            {
                found = false;

                if (exclusiveGroup.GroupsWithAccess.Count > 0)
                {
                    // check if rep is member of any of those groups
                    foreach (Group repGroup in CurrentRepProxyService.SupportRepresentative.Groups)
                    {
                        // if yes, break out of this loop
                        if (exclusiveGroup.GroupsWithAccess.Contains(repGroup))
                        {
                            found = true;
                            break;
                        }
                    }

                    if (!found)
                    {
                        removeGroups.Add(exclusiveGroup);
                    }
                }
            }

            // Groups are removed after the scan so that allGroups is not changed while it is being
            // enumerated.
            foreach (Group removeGroup in removeGroups)
            {
                allGroups.Remove(removeGroup);
            }

            return allGroups;
        }

        /// <summary>
        /// For each stored asset the user can access, this applies Add or Remove for every group
        /// ticked in the grid, so 2 assets and 3 groups make 6 service calls. Restricted assets are
        /// skipped, and nothing happens when no ids are stored.
        /// </summary>
        protected void uxButtonConfirm_Click(object sender, EventArgs e)
        {
            if (SelectedAssetIdentifiers.Count > 0)
            {
                RowSelectorColumn rowSelectorColumn = RowSelectorColumn.FindColumn(uxViewAssetGroups);

                AssetLoadSpan loadSpan;

                foreach (int id in SelectedAssetIdentifiers)
                {
                    // Each asset is reloaded with its groups, so access is checked against current
                    // data rather than the data from the first request.
                    loadSpan = new AssetLoadSpan(true);
                    loadSpan.Groups.Load = true;
                    loadSpan.Groups.GroupsWithAccess.Load = true;

                    Asset asset = new Asset(id, loadSpan);

                    if (CurrentRepProxyService.HasGroupAccess(asset))
                    {
                        foreach (string groupId in rowSelectorColumn.SelectedIdentifiers)
                        {
                            Group group = new Group(int.Parse(groupId));

                            try
                            {
                                switch (Action)
                                {
                                    case ActionEnum.Add: GroupService.AddMember(asset, group); break;
                                    case ActionEnum.Remove: GroupService.RemoveMember(asset, group); break;
                                }
                            }
                            catch (Exception ex)
                            {
                                // need to escape any escape chars in msg when passing to JS below
                                string exceptionMessage = ex.Message.Replace("\\", "\\\\");
                                string jsString = "<script type=\"text/javascript\">alert('" + exceptionMessage + "');</script>";
                                ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", jsString);
                                // The alert is registered and the exception rethrown. Memberships
                                // already changed in this loop stay changed, and the completion
                                // call below is not reached.
                                throw;
                            }
                        }
                    }
                }

                // This uses the same key as the error script. The true argument makes the
                // framework add the script tags.
                ClientScript.RegisterClientScriptBlock(GetType(), "closeWindowJS", "cSupport.ViewAction.complete();", true);
            }
        }

        /// <summary>
        /// Hides the restricted-assets panel and shows the group selection, so the user can go on
        /// with the accessible assets.
        /// </summary>
        protected void uxButtonRestrictedAssetContinue_Click(object sender, EventArgs e)
        {
            uxRestrictedAccessDialog.Style.Add("display", "none");
            uxGroupMemebershipDialog.Style.Add("display", "inline");
        }
        #endregion

        #endregion
    }
}
