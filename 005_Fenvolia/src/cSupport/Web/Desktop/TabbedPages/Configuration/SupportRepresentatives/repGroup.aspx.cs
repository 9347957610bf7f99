/*
 * Edits a support representative group: its name, description, role permissions and membership,
 * shown on tabs. On the first request the group ID comes from the query string and is kept in the
 * hidden txtID field, which postbacks read back; an ID of 0 or below gives an empty form listing
 * every rep, otherwise the stored group is loaded. SaveGroup writes the group through
 * GroupService, then either redirects to the groups list or, when apply-permissions is checked,
 * swaps to a confirmation view listing the group's roles and primary members.
 * uxButton_ApplyPermissions_Click then copies the group's roles to each primary member, and
 * btnDelete_OnClick removes the group unless it still has primary members.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using mivaTix.Framework.Web;
using Fenvolia.cSupport.Web.UI;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Exceptions;
using Fenvolia.cSupport.Web.UI.Common.UserControls;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
    public class RepGroup : Fenvolia.cSupport.Web.UI.LicensedPageBase
    {
        /// <summary>
        /// Identifier of the group being edited, set again on every request; 0 or below means a new
        /// group, and SaveGroup overwrites it with the saved group's identifier.
        /// </summary>
        int groupId;

        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_Main;
        protected RadTabStrip uxRadTabStrip;
        protected RadMultiPage uxRadMultiPage;
        protected RadPageView uxPageViewDetails;
        protected TextBox tbGroup;
        protected System.Web.UI.WebControls.ImageButton uxImageButton_DescriptionSpellCheck;
        protected RadSpell uxRadSpell_Description;
        protected TextBox tbDesc;
        protected RadPageView uxPageViewPermissions;
        protected Permissions permissions;
        protected Panel pnlApplyPermissions;
        protected CheckBox cbApplyPermissions;
        protected RadPageView uxPageViewMembership;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section nonMembersSection;
        protected System.Web.UI.WebControls.ListBox lbNonMembers;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section membersSection;
        protected System.Web.UI.WebControls.ListBox lbMembersDisplay;
        protected HtmlInputSubmit btnSubmit;
        protected HtmlGenericControl idDeleteButton;
        protected System.Web.UI.WebControls.ListBox lbMembers;
        protected System.Web.UI.HtmlControls.HtmlInputHidden txtID;
        protected HtmlInputButton btnDelete;
        protected System.Web.UI.WebControls.PlaceHolder uxPlaceHolder_ApplyGroupPermissions;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section permissionsSection;
        protected HtmlGenericControl idPermissionsFrame;
        protected Fenvolia.cSupport.Web.UI.WebControls.Section groupMembersSection;
        protected System.Web.UI.HtmlControls.HtmlGenericControl idGroupMembersFrame;
        protected System.Web.UI.WebControls.Button uxButton_ApplyPermissions;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Tab index 1 and its page view are shown only when permissions are enabled globally;
            // this runs on every request, postbacks included.
            uxRadTabStrip.Tabs[1].Visible =
            uxPageViewPermissions.Visible = SysConfig.Global.PermissionsEnabled;

            if (IsPostBack)
            {
                // int.Parse throws if the hidden field does not hold a number.
                groupId = int.Parse(txtID.Value);
            }
            else
            {
                // GetQueryStringId returns 0 for a missing, "0" or unparsable ID, so each of these
                // cases leads to CreateGroup.
                groupId = GetQueryStringId();
                txtID.Value = groupId.ToString();
                if (groupId <= 0)
                {
                    CreateGroup();
                }
                else
                {
                    RetrieveGroup();
                    // The delete button and the apply-permissions panel are shown only for an
                    // existing group.
                    idDeleteButton.Visible = true;
                    pnlApplyPermissions.Visible = true;
                }
            }
        }

        /// <summary>
        /// Returns the ID query parameter as an int, or 0 when it is absent, equals "0" or fails to
        /// parse (e.g. "abc" or a value past the Int32 range); a negative value is returned as
        /// parsed.
        /// </summary>
        private int GetQueryStringId()
        {
            string id = Request.QueryString["ID"];
            int result = 0;

            // The non-short-circuit & evaluates both comparisons, which are both fine on null, so
            // the result is the same as with &&.
            if ((id != null) & (id != "0"))
            {
                try
                {
                    result = int.Parse(id);
                }
                catch
                {
                }
            }

            return result;
        }

        /// <summary>
        /// For ID 0 a new Group is made; otherwise the stored group is loaded with name,
        /// description, roles and member details, and then its fields are overwritten from the
        /// form.
        /// </summary>
        protected void SaveGroup(object sender, System.EventArgs e)
        {
            GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
            groupLoadSpan.Name.Load = true;
            groupLoadSpan.Description.Load = true;
            groupLoadSpan.Roles.Load = true;
            groupLoadSpan.SupportRepMembers.DisplayName.Load = true;
            groupLoadSpan.SupportRepMembers.DefaultGroup.Load = true;
            groupLoadSpan.SupportRepMembers.PendingDeletion.Load = true;

            Group group = groupId == 0 ?
                          new Group() : GroupService.Get(groupId, groupLoadSpan);
            // Name and description are trimmed, so surrounding spaces are never saved.
            group.Name = tbGroup.Text.Trim();
            group.Description = tbDesc.Text.Trim();
            group.GroupType = GroupTypes.SupportRepresentative;

            SupportRepresentative rep = null;
            SupportRepresentativeCollection members = new SupportRepresentativeCollection();

            // Membership comes from the selected items of lbMembers, not from lbMembersDisplay;
            // each selected value must parse as an int or Int32.Parse throws, and the new
            // collection replaces the group's members outright.
            foreach (ListItem li in lbMembers.Items)
            {
                if (li.Selected)
                {
                    // Each rep is built from its identifier alone; no other rep fields are loaded
                    // here.
                    rep = new SupportRepresentative(
                        Int32.Parse(li.Value));

                    members.Add(rep);
                }
            }

            group.SupportRepMembers = members;
            // Roles come from the permissions control, which RetrieveGroup filled with the group's
            // stored roles on the first request.
            group.Roles = permissions.Roles;

            try
            {
                GroupService.Save(group);

                // The identifier is read after Save, so a newly created group's ID is in place
                // when InitApplyPermissionsUI runs below.
                groupId = group.Identifier;

                if (cbApplyPermissions.Checked)
                {
                    // Instead of redirecting, the main form is hidden and the confirmation area is
                    // shown and filled by InitApplyPermissionsUI.
                    uxPlaceHolder_ApplyGroupPermissions.Visible = true;
                    uxPlaceHolder_Main.Visible = false;
                    InitApplyPermissionsUI();
                }
                else
                {
                    // Passing true ends the response, so nothing after this runs.
                    Response.Redirect(
                        "Groups.aspx?menuid=repGroups", true);
                }
            }
            catch (DuplicateEntryException ex)
            {
                // On a duplicate name the page stays as it is and shows an alert; the name taken
                // from the exception is JavaScript-encoded before it goes into the script.
                ScriptManager.RegisterClientScriptBlock(this, GetType(),
                    "duplicateEntryJS",
                    "<script language=\"JavaScript\">alert('A group with the name \"" +
                    HttpUtility.JavaScriptStringEncode(Convert.ToString(ex.Parameters.Get("Name"))) +
                    "\" already exists.')</script>", false);
            }
        }

        /// <summary>
        /// Lists every rep returned by the service in both lbNonMembers and lbMembers, bound by
        /// display name and identifier; unlike RetrieveGroup it neither loads nor filters on
        /// PendingDeletion.
        /// </summary>
        private void CreateGroup()
        {
            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
            loadSpan.DisplayName.Load = true;
            SupportRepresentativeCollection reps =
                SupportRepresentativeCollectionService.Get(loadSpan);

            lbNonMembers.DataSource = reps;
            lbNonMembers.DataTextField = "DisplayName";
            lbNonMembers.DataValueField = "Identifier";
            lbNonMembers.DataBind();

            lbMembers.DataSource = reps;
            lbMembers.DataTextField = "DisplayName";
            lbMembers.DataValueField = "Identifier";
            lbMembers.DataBind();
        }

        /// <summary>
        /// Fills the form for an existing group: text fields and permissions from the stored group,
        /// lbMembersDisplay with its current members, lbMembers with all reps, and lbNonMembers
        /// with reps that are neither members nor pending deletion.
        /// </summary>
        private void RetrieveGroup()
        {
            GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
            groupLoadSpan.Name.Load = true;
            groupLoadSpan.Description.Load = true;
            groupLoadSpan.Roles.Load = true;
            groupLoadSpan.SupportRepMembers.DisplayName.Load = true;
            groupLoadSpan.SupportRepMembers.DefaultGroup.Load = true;
            groupLoadSpan.SupportRepMembers.PendingDeletion.Load = true;

            Group group = GroupService.Get(groupId, groupLoadSpan);
            tbGroup.Text = group.Name;
            tbDesc.Text = group.Description;

            // Set the AuthorizationRoles object in  the permissions control.
            permissions.Roles = group.Roles;

            String rep = null;

            // populate member list
            foreach (SupportRepresentative r in group.SupportRepMembers)
            {
                // Members pending deletion are left out of the displayed list.
                if (!r.PendingDeletion)
                {
                    rep = r.DisplayName;
                    // A star marks members whose default group is this group; e.g. a rep named
                    // "Ann" whose DefaultGroup equals this group is listed as "Ann *".
                    if (r.DefaultGroup == group)
                    {
                        rep += " *";
                    }
                    lbMembersDisplay.Items.Add(new
                        ListItem(rep, r.Identifier.ToString()));
                }
            }

            SupportRepresentativeLoadSpan loadSpan = new SupportRepresentativeLoadSpan(false);
            loadSpan.DisplayName.Load = true;
            // PendingDeletion is loaded so that the loop below can leave those reps out.
            loadSpan.PendingDeletion.Load = true;
            SupportRepresentativeCollection allReps =
                SupportRepresentativeCollectionService.Get(loadSpan);

            // lbMembers is bound to every rep, pending deletion included, so that SaveGroup can
            // read any rep's identifier from it.
            lbMembers.DataSource = allReps;
            lbMembers.DataTextField = "DisplayName";
            lbMembers.DataValueField = "Identifier";
            lbMembers.DataBind();

            // list possible group members
            foreach (SupportRepresentative s in allReps)
            {
                // A rep already in the group's member collection is not offered again as a
                // non-member.
                if (!s.PendingDeletion && !group.SupportRepMembers.Contains(s))
                {
                    lbNonMembers.Items.Add(new
                        ListItem(s.DisplayName, s.Identifier.ToString()));
                }
            }
        }

        /// <summary>
        /// Deletes the group named by the query string ID, not by the hidden field; when that ID is
        /// 0 nothing happens and the page stays.
        /// </summary>
        protected void btnDelete_OnClick(object Source, System.EventArgs e)
        {
            int id = GetQueryStringId();

            if (id != 0)
            {
                Group group = null;

                try
                {
                    GroupLoadSpan groupLoadSpan = new GroupLoadSpan(false);
                    groupLoadSpan.GroupType.Load = true;

                    // The group passed to Delete has only its GroupType loaded.
                    group = new Group(id, groupLoadSpan);
                    GroupService.Delete(group);
                }
                catch (FenvoliaException ge)
                {
                    // Only ContainsPrimaryMembers keeps the user on the page. Other
                    // FenvoliaException codes fall through to the redirect, and other exception
                    // types propagate.
                    if (ge.ExceptionCode == ExceptionCodes.ContainsPrimaryMembers)
                    {
                        // Single quotes in the message become %27 so the text fits inside the
                        // quoted unescape(...) argument, and unescape turns them back into quotes
                        // in the browser.
                        ScriptManager.RegisterClientScriptBlock(this, GetType(),
                            "containsPrimaryMembersJS",
                            "<script language=\"JavaScript\">alert(unescape('" +
                            ge.Message.Replace("'", "%27") + "'))</script>", false);
                        return;
                    }
                }

                // Redirect with true ends the response.
                this.Page.Response.Redirect("Groups.aspx?menuid=repGroups", true);
            }
        }

        /// <summary>
        /// Fills the confirmation view shown after a save with apply-permissions checked: a summary
        /// of the group's roles and a list of its primary members. With no primary members, a
        /// startup script shows an alert instead and replaces the page with the groups list.
        /// </summary>
        private void InitApplyPermissionsUI()
        {
            GroupLoadSpan groupLs = new GroupLoadSpan(false);
            groupLs.Roles.Load = true;

            // The group is read again with only its roles loaded, giving the roles just saved.
            Group tmpgroup = GroupService.Get(groupId, groupLs);
            AuthorizationRoles groupRoles = tmpgroup.Roles;

            Control permsSummary = null;
            if (groupRoles != null && groupRoles.Count > 0)
            {
                // GetPermissionsSummary can return null (e.g. when it catches an exception), in
                // which case the frame stays empty.
                permsSummary = GetPermissionsSummary(groupRoles);

                if (permsSummary != null)
                {
                    idPermissionsFrame.Controls.Add(permsSummary);
                }
            }

            SupportRepresentativeLoadSpan sls = new SupportRepresentativeLoadSpan(false);
            sls.DisplayName.Load = true;

            GroupLoadSpan gls = new GroupLoadSpan(false);
            gls.GroupType.Load = true;

            // The same GetPrimaryGroupMembers query is run in uxButton_ApplyPermissions_Click, so
            // the members listed here are the ones roles are later applied to.
            Group g = new Group(groupId, gls);
            SupportRepresentativeCollection members =
                SupportRepresentativeCollectionService.GetPrimaryGroupMembers(g, sls, true);

            if (members.Count > 0)
            {
                permsSummary = GetMembersSummary(members);

                if (permsSummary != null)
                {
                    idGroupMembersFrame.Controls.Add(permsSummary);
                }
            }
            else
            {
                ClientScript.RegisterStartupScript(this.GetType(), "NoPrimaryMembersAlert",
                    "alert('This group has no primary group members.\\r\\n" +
                    "Changes have been saved. Click OK to continue."+
                    "'); document.location.replace('Groups.aspx?menuid=repGroups');", true);
            }
        }

        /// <summary>
        /// Copies the group's current roles onto each primary member, records the update time and
        /// redirects. It returns without changes when groupId is 0 or below, when the group has no
        /// roles, or when it has no primary members; in those cases no redirect happens.
        /// </summary>
        protected void uxButton_ApplyPermissions_Click(object Source, System.EventArgs e)
        {
            GroupProxyService groupProxy = new GroupProxyService();
            RepProxyService repProxy = new RepProxyService();

            if (groupId <= 0)
            {
                return;
            }

            try
            {
                GroupLoadSpan groupLs = new GroupLoadSpan(false);
                groupLs.Roles.Load = true;
                Group tmpgroup = GroupService.Get(groupId, groupLs);
                AuthorizationRoles tmprole = tmpgroup.Roles;

                SupportRepresentativeLoadSpan sls = new SupportRepresentativeLoadSpan(false);
                sls.DisplayName.Load = true;

                GroupLoadSpan gls = new GroupLoadSpan(false);
                gls.GroupType.Load = true;
                gls.Roles.Load = false;

                Group g = new Group(groupId, gls);
                SupportRepresentativeCollection reps =
                    SupportRepresentativeCollectionService.GetPrimaryGroupMembers(g, sls, true);

                // The roles check comes after the member query, so that query runs even when there
                // is nothing to apply.
                if (tmprole == null || tmprole.Count == 0)
                {
                    return;
                }

                if (reps.Count > 0)
                {
                    foreach (SupportRepresentative r in reps)
                    {
                        // SetRepRoles is called once per primary member with the group's role
                        // collection.
                        repProxy.SetRepRoles(r.Identifier, tmprole);
                    }

                    // Set only after every member's roles were written, and only when there was at
                    // least one member.
                    SysConfig.Global.PermissionsLastUpdated = DateTime.Now;
                    // The single-argument Redirect also ends the response.
                    this.Page.Response.Redirect("Groups.aspx?menuid=repGroups");
                }
            }
            finally
            {
                // Runs on each exit from the try block, including its early return and the
                // redirect.
                groupProxy.Dispose();
                repProxy.Dispose();
            }
        }

        /// <summary>
        /// Builds a table with one row per module and access level, whose value is the permission
        /// names joined with "&lt;br&gt;". Roles whose module has no display name or that are not
        /// fully defined are skipped, as are modules whose feature is turned off in SysConfig.
        /// Returns null for null or empty input and on any exception.
        /// </summary>
        private Table GetPermissionsSummary(AuthorizationRoles permissions)
        {
            if (permissions == null)
            {
                return null;
            }

            Table sumTable = new Table();
            sumTable.BackColor = System.Drawing.Color.White;

            try
            {
                // SortedList keeps rows ordered by key string, so rows come out sorted by module
                // name and then access level.
                SortedList sumList = new SortedList();

                if (permissions.Count <= 0)
                {
                    return null;
                }
                else
                {
                    string key = "";

                    foreach (AuthorizationRoleInfo ri in permissions)
                    {
                        if (ri.Module.DisplayName != null &&
                            ri.Module.DisplayName != "" &&
                            ri.IsFullyDefined)
                        {
                            // These checks drop roles for change management, problem management,
                            // purchasing, assets and survey when that feature is disabled.
                            if ((ModuleRoleTypes)ri.Module.EnumValue == ModuleRoleTypes.Changes &&
                                !SysConfig.Global.UseChangeManagement)
                            {
                                continue;
                            }

                            if ((ModuleRoleTypes)ri.Module.EnumValue == ModuleRoleTypes.Problems &&
                                !SysConfig.Global.UseProblemManagement)
                            {
                                continue;
                            }

                            if ((ModuleRoleTypes)ri.Module.EnumValue == ModuleRoleTypes.Purchasing &&
                                !SysConfig.Global.UsePurchasing)
                            {
                                continue;
                            }

                            if ((ModuleRoleTypes)ri.Module.EnumValue == ModuleRoleTypes.Assets &&
                                !SysConfig.Asset.Enabled)
                            {
                                continue;
                            }

                            if ((ModuleRoleTypes)ri.Module.EnumValue == ModuleRoleTypes.Survey &&
                                !SysConfig.Survey.Enabled)
                            {
                                continue;
                            }

                            // E.g. module "Tickets" with access level "Read" gives the key
                            // "Tickets Read"; two roles under it with permissions "View" and
                            // "Edit" give the value "View<br>Edit<br>".
                            key = ri.Module.DisplayName + " " + ri.AccessLevel.DisplayName;

                            if (!sumList.ContainsKey(key))
                            {
                                sumList.Add(key, "");
                            }

                            // An empty permission name still creates the key's row but adds
                            // nothing to its value.
                            if (ri.Permission.DisplayName != "")
                            {
                                sumList[key] = sumList[key] + ri.Permission.DisplayName + "<br>";
                            }
                        }
                    }

                    // If every role was filtered out, one placeholder row is shown instead of an
                    // empty table.
                    if (sumList.Count == 0)
                    {
                        sumList.Add("No Permissions Granted", "");
                    }

                    System.Collections.IDictionaryEnumerator i = sumList.GetEnumerator();

                    while (i.MoveNext())
                    {
                        // Values carry <br> markup and go into the cell Text as they are, so they
                        // render as line breaks.
                        sumTable.Rows.Add(GetPermissionRow(i.Key.ToString(), i.Value.ToString()));
                    }
                }
            }
            catch
            {
                return null;
            }

            return sumTable;
        }

        /// <summary>
        /// Builds a three-cell row: a 20px spacer, the key at 1% width without wrapping, and the
        /// values taking the other 99%. A colon follows the key only when values is not blank, so
        /// the placeholder row shows none.
        /// </summary>
        private TableRow GetPermissionRow(string key, string values)
        {
            TableRow sumRow = new TableRow();
            TableCell sumCell = new TableCell();

            sumCell.Width = Unit.Pixel(20);
            sumCell.Text = "&nbsp;";
            sumRow.Cells.Add(sumCell);

            sumCell = new TableCell();
            sumCell.VerticalAlign = VerticalAlign.Top;
            sumCell.Text = key.Trim();
            sumCell.Width = Unit.Percentage(1);
            sumCell.Wrap = false;
            if (values.Trim() != "")
            {
                sumCell.Text += ":";
            }
            sumRow.Cells.Add(sumCell);

            sumCell = new TableCell();
            sumCell.Text = values;
            sumCell.Width = Unit.Percentage(99);
            sumCell.Wrap = false;
            sumRow.Cells.Add(sumCell);

            return sumRow;
        }

        /// <summary>
        /// Returns a table with one row per rep, a 20px spacer followed by the HTML-encoded display
        /// name; reps with an empty display name are skipped, and an empty collection gives null.
        /// </summary>
        private Table GetMembersSummary(SupportRepresentativeCollection reps)
        {
            if (reps.Count == 0)
            {
                return null;
            }

            Table sumTable = new Table();
            sumTable.BackColor = System.Drawing.Color.White;

            TableRow sumRow = null;
            TableCell sumCell = null;

            foreach (SupportRepresentative r in reps)
            {
                if (r.DisplayName.Length > 0)
                {
                    sumRow = new TableRow();
                    sumCell = new TableCell();
                    sumCell.Width = Unit.Pixel(20);
                    sumCell.Text = "&nbsp;";
                    sumRow.Cells.Add(sumCell);

                    sumCell = new TableCell();
                    sumCell.Width = Unit.Percentage(100);
                    sumCell.Text = HttpUtility.HtmlEncode(r.DisplayName);
                    sumRow.Cells.Add(sumCell);
                    sumTable.Rows.Add(sumRow);
                }
            }

            return sumTable;
        }
    }
}
