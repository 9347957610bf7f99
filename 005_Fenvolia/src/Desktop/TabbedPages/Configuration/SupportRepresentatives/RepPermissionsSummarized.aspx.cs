/*
 * Builds a summary table of reps and their permissions. Each rep gets two rows: a grey header row
 * with a link to the rep and the primary group, then a white row holding a nested table of
 * permissions. Permissions come from three flag columns plus a serialized role list. Roles whose
 * modules are switched off or not licensed are filtered out. Errors while building a row make that
 * row, and with it what follows it, disappear rather than fail the page.
 */
using System;
using System.Data;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections;

using mivaTix.Framework.Web;

using Fenvolia.cSupport.DomainObjects;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.Desktop.TabbedPages.Configuration.SupportRepresentatives
{
	public class RepPermissionsSummarized : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		protected System.Web.UI.WebControls.Table tblReps;

		protected void Page_Load(object sender, EventArgs e)
		{
			PopulateRepsTable();
		}

		protected void PopulateRepsTable()
		{
			RepProxyService repSvc = new RepProxyService();
			// Passing true to GetRepConfigView; only the first table of the result is used, and a
			// null result leaves the table empty.
			DataSet reps = repSvc.GetRepConfigView(true);

			if (reps == null)
				return;

			TableRow repRow;
			foreach (DataRow repData in reps.Tables[0].Rows)
			{
				// A rep whose header row fails is dropped entirely, including its permissions row;
				// if only the permissions row fails, the rep's header row is still shown.
				repRow = GetTableRowForRep(repData);
				if (repRow != null)
				{
					tblReps.Rows.Add(repRow);
					repRow = GetTableRowForPermissions(repData);
					if (repRow != null)
					{
						tblReps.Rows.Add(repRow);
					}
				}
			}
		}


		private TableRow GetTableRowForRep(DataRow repData)
		{
			if (repData == null)
				return null;

			TableRow repRow = new TableRow();
			repRow.BackColor = Color.FromArgb(245, 245, 245);

			TableCell cell = null;

			try
			{
				HyperLink repLink = new HyperLink();
				// The link text is the HTML-encoded first name, with the last name appended only
				// when it is not null.
				repLink.Text = HttpUtility.HtmlEncode(repData["FNAME"].ToString());
				if (!repData.IsNull("LNAME"))
					repLink.Text += " " + HttpUtility.HtmlEncode(repData["LNAME"].ToString());

				// The link runs the client-side openRep function with the rep's id instead of
				// navigating to a page.
				repLink.NavigateUrl = string.Format("javascript:openRep({0});", repData["ID"].ToString());


				cell = new TableCell();
				cell.Controls.Add(repLink);
				repRow.Cells.Add(cell);


				cell = new TableCell();
				cell.Text = HttpUtility.HtmlEncode(repData["PRIMARY_GROUP"].ToString());
				repRow.Cells.Add(cell);

				return repRow;
			}
			catch { return null; }
		}
		/// <summary>
		/// A SortedList keyed by label makes the permission rows come out in key order, not in the
		/// order they are added.
		/// </summary>
		private TableRow GetTableRowForPermissions(DataRow repData)
		{
			if (repData == null)
				return null;

			try
			{
				SortedList permList = new SortedList();
				TableCell cell = null;

				#region permissions
				// Flag columns are compared by their string form; a true boolean prints as "True",
				// and null or false values do not match.
				if (repData["IS_ADMIN"].ToString().Equals("True"))
				{
					permList.Add("Configuration", "Administrator");
				}

				if (repData["IS_KB_ADMIN"].ToString().Equals("True"))
				{
					permList.Add("Knowledge", "Approver");
				}

				if (repData["ALLOW_INC_DATA_OVERRIDE"].ToString().Equals("True"))
				{
					permList.Add("Data Override", "Allowed");
				}

				if (!repData.IsNull("ROLES"))
				{
					// ROLES holds the serialized role list as bytes, which
					// AuthorizationRoles.DeserializeRoles turns back into role entries.
					byte[] rolesData = (byte[])repData["ROLES"];
					AuthorizationRoles roles = new AuthorizationRoles();
					roles.DeserializeRoles(rolesData);

					if (roles.Count > 0)
					{
						string currRole = "";

						foreach (AuthorizationRoleInfo role in roles)
						{
							#region role permission

							// Only roles with a non-empty module display name that are fully
							// defined are listed.
							if ((role.Module.DisplayName != null) &&
								(role.Module.DisplayName != "") &&
								(role.IsFullyDefined))
							{
								// Modules switched off in configuration are hidden. An
								// asset-management-only license also hides Incidents, Reports,
								// FAQs, Headlines, ServiceContracts and Survey.
								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Changes &&
									!SysConfig.Global.UseChangeManagement)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Problems &&
									!SysConfig.Global.UseProblemManagement)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Purchasing &&
									!SysConfig.Global.UsePurchasing)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Assets &&
									!SysConfig.Asset.Enabled)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.ConfigurationItems &&
									 !SysConfig.Global.UseCMDB)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Incidents &&
									SysConfig.License.IsAssetManagementOnly)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Reports &&
									SysConfig.License.IsAssetManagementOnly)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.FAQs &&
									SysConfig.License.IsAssetManagementOnly)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Headlines &&
									SysConfig.License.IsAssetManagementOnly)
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.ServiceContracts &&
									(SysConfig.License.IsAssetManagementOnly || !SysConfig.Global.UseServiceContracts))
								{
									continue; // skip module
								}

								if (((ModuleRoleTypes)role.Module.EnumValue) == ModuleRoleTypes.Survey &&
									(SysConfig.License.IsAssetManagementOnly || !SysConfig.Survey.Enabled))
								{
									continue; // skip module
								}


								// Entries are grouped by module display name plus access level,
								// and each permission name is appended with a line break. For
								// example, two roles in module M at level L with permissions P1
								// and P2 give key "M L" with value "P1<br />P2<br />".
								currRole = role.Module.DisplayName + " " + role.AccessLevel.DisplayName;
								if (!permList.ContainsKey(currRole))
								{
									permList.Add(currRole, "");
								}
								if (role.Permission.DisplayName != "")
								{
									permList[currRole] += role.Permission.DisplayName + "<br />";
								}
							}

							#endregion
						}
					}
				}

				// Guarantees at least one row, so a rep with nothing granted still shows an
				// explicit line.
				if (permList.Count == 0)
				{
					permList.Add("No Permissions Granted", "");
				}

				IDictionaryEnumerator Enumerator = permList.GetEnumerator();
				Table permTable = new Table();

				while (Enumerator.MoveNext())
				{
					permTable.Rows.Add(GetPermissionRow(Enumerator.Key.ToString(), Enumerator.Value.ToString()));
				}
				#endregion

				TableRow permRow = new TableRow();
				permRow.BackColor = Color.White;
				cell = new TableCell();
				// Spans the two columns of the rep header row so the nested permission table sits
				// under both the name and the group.
				cell.ColumnSpan = 2;
				cell.Controls.Add(permTable);
				permRow.Cells.Add(cell);

				return permRow;
			}
			catch { return null; }
		}

		/// <summary>
		/// Renders one permission line: a 20-pixel spacer, the trimmed label, and the values. The
		/// values are not encoded, because they carry the &lt;br /&gt; separators.
		/// </summary>
		private TableRow GetPermissionRow(string key, string values)
		{
			TableRow row = new TableRow();

			TableCell cell = new TableCell();
			cell.Width = Unit.Pixel(20);
			cell.Text = "&nbsp;";
			row.Cells.Add(cell);

			cell = new TableCell();
			cell.VerticalAlign = VerticalAlign.Top;
			// The colon is added only when there are values; "Configuration" with "Administrator"
			// gives "Configuration:", while "No Permissions Granted" with an empty value shows no
			// colon.
			cell.Text = key.Trim();
			if (values.Trim() != "")
				cell.Text += ":";
			row.Cells.Add(cell);

			cell = new TableCell();
			cell.Text = values;
			row.Cells.Add(cell);

			return row;
		}
	}
}
