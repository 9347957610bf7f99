/*
 * Shows and saves the signed-in support representative's own settings. On the first request the
 * page fills its lists from configuration, the rep's permitted queries and the rep's dashboards,
 * then selects the stored preference values. It keeps the login name and the referring URL in view
 * state for later postbacks. On submit it re-checks the current password if one was typed, builds
 * a new preferences object from the controls, saves it, syncs favorite queries and reloads the
 * cached rep. It then redirects back. A dropdown in each dashboard grid row changes that
 * dashboard's position.
 */
using System;
using System.Globalization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.Desktop.MasterPages;
using mivaTix.Framework.Web;
using Config = Fenvolia.cSupport.Data.Proxy.Config;

namespace Fenvolia.cSupport.Web.Desktop.TabbedPages
{
	public partial class Preferences : Fenvolia.cSupport.Web.UI.LicensedPageBase
	{
		/// <summary>
		/// Shown inside a single-quoted JavaScript alert, so the text must not contain a single
		/// quote or the startup script will not run.
		/// </summary>
		private const string INVALID_PASSWORD_MSG = "The password you entered in the Current Password field is incorrect.";

		/// <summary>
		/// Control contents come from view state on postbacks, so loading happens only on the first
		/// request. InitFields must run before LoadCurrentRepSettings, because the latter selects
		/// items the former adds.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack)
			{
				((Fenvolia.Desktop.MasterPages.Site)Page.Master).ShowPageMenu = false;
				InitFields();
				LoadCurrentRepSettings();
				// Captured only on the first request; on a postback the referrer would be this
				// page itself. An empty string stands in for a missing referrer so that
				// RedirectToPreviousPage can call ToString on it.
				ViewState["pageReferrer"] = (Page.Request.UrlReferrer == null ? string.Empty : Page.Request.UrlReferrer.PathAndQuery);
				uxDiv_Help.Visible = !Config.SysConfig.License.IsAssetManagementOnly;
			}
		}

		/// <summary>
		/// Binds the option lists only. Selecting the rep's stored values is left to
		/// LoadCurrentRepSettings.
		/// </summary>
		private void InitFields()
		{
			// The branch taken here sets the placeholder visibility that LoadCurrentRepSettings
			// and SavePreferences later check before they touch the time zone list.
			if (Environment.OSVersion.Version > new Version(5, 1))
			{
				// The value field is the key name. Loading finds the stored zone by that key, and
				// saving indexes TimeZoneCollection with the selected value.
				uxDropDownList_DisplayTimeZone.DataSource = Config.SysConfig.Global.TimeZoneCollection.Values;
				uxDropDownList_DisplayTimeZone.DataTextField = "Name";
				uxDropDownList_DisplayTimeZone.DataValueField = "KeyName";
				uxDropDownList_DisplayTimeZone.DataBind();
			}
			else
			{
				uxPlaceHolder_TimeZoneSettings.Visible = false;
				uxPlaceHolder_TimeZoneNote.Visible = false;
			}

			// Item values are the enum's short values as strings. SavePreferences parses them back
			// and matches them against the same casts.
			uxDropDownList_ToolbarMode.Items.Add(new ListItem("Popup", ((short)ToolbarMode.Popup).ToString()));
			uxDropDownList_ToolbarMode.Items.Add(new ListItem("Always Show", ((short)ToolbarMode.Always).ToString()));
			uxDropDownList_ToolbarMode.Items.Add(new ListItem("Never Show", ((short)ToolbarMode.Never).ToString()));

			//Initialize favorite views
			var loadSpan = new QueryLoadSpan(false);
			// Only the display name and module are loaded, which is enough to build the list and
			// check permission.
			loadSpan.DisplayName.Load = true;
			loadSpan.Module.Load = true;

			// ListItemCollection.Contains matches items by text and value. A query returned twice
			// is therefore listed once, and its selection is set only on the first pass.
			foreach (Query query in QueryCollectionService.Get(loadSpan, CurrentRepProxyService.SupportRepresentative))
			{
				if (QueryService.HasPermission(query, CurrentRepProxyService.SupportRepresentative))
				{
					ListItem listItem = new ListItem(query.DisplayName, query.Identifier.ToString());

					if (!uxListBox_FavoriteViews.Items.Contains(listItem))
					{
						uxListBox_FavoriteViews.Items.Add(listItem);

						//Update the selection on the favorites list.
						if (CurrentRepProxyService.SupportRepresentative.FavoriteQueries.Contains(query))
						{
							// Preselects the rep's current favorites. SavePreferences compares the
							// final selection against this same favorites collection to decide
							// what to add or remove.
							listItem.Selected = true;
						}
					}
				}
			}

			//Initialize default dashboards
			foreach (NewDashboard dashboard in CurrentRepProxyService.SupportRepresentative.Dashboards)
			{
				// Values are dashboard identifiers, which SavePreferences turns back into a
				// NewDashboard with Int32.Parse.
				uxDropDownList_DefaultDesktopTab.Items.Add(new ListItem(dashboard.Name, dashboard.Identifier.ToString()));
			}
		}

		/// <summary>
		/// When no preferences come back, every control keeps its default. "repUserName" is then
		/// never put in view state, so SavePreferences works with an empty login name.
		/// </summary>
		private void LoadCurrentRepSettings()
		{
			int repId = CurrentRepProxyService.SupportRepresentative.Identifier;

			using (RepProxyService proxyService = new RepProxyService())
			{
				SupportRepresentativePreferences preferences = proxyService.GetPreferencesForRep(repId);

				if (preferences != null)
				{
					//This is used on SavePreferences for updating the password if necessary.
					ViewState["repUserName"] = preferences.LoginName;

					//General
					if (uxPlaceHolder_TimeZoneSettings.Visible)
					{
						// Guarded by visibility because the list is bound only when the time zone
						// section is shown. A stored key with no matching item leaves the default
						// selection.
						ListItem listItemTimeZone = uxDropDownList_DisplayTimeZone.Items.FindByValue(preferences.TimeZone.KeyName);
						if (listItemTimeZone != null)
						{
							uxDropDownList_DisplayTimeZone.ClearSelection();
							listItemTimeZone.Selected = true;
						}
					}

					// If the stored default dashboard is no longer among the rep's dashboards, no
					// item is found and the first item stays selected.
					ListItem listItemDashboard = uxDropDownList_DefaultDesktopTab.Items.FindByValue(preferences.DefaultDashboard.Identifier.ToString());
					if (listItemDashboard != null)
					{
						uxDropDownList_DefaultDesktopTab.ClearSelection();
						listItemDashboard.Selected = true;
					}

					// The stored mode is matched against one of the three items InitFields added.
					uxDropDownList_ToolbarMode.Items.FindByValue(((short)preferences.EnabledToolbarMode).ToString()).Selected = true;

					uxCheckBox_EnableTab.Checked = preferences.EnableTab;
					// Shown as free text. On save, short.TryParse leaves EntriesPerViewPage unset
					// for input such as "abc" or "40000".
					uxTextBox_PageViewSize.Text = preferences.EntriesPerViewPage.ToString();

					//Signature
					uxEditor_SignatureBlock.Html = preferences.SignatureBlock;

					//Views
					uxPlaceHolder_ShowConfigTab.Visible = CurrentRepProxyService.IsAdmin;
					// Visibility only hides the option. The checkboxes below are still filled and
					// are saved whether or not they are visible.
					uxPlaceHolder_UseSilverlightCharts.Visible = SysConfig.Global.UseSilverlightCharts;
					uxPlaceHolder_ShowReportsTab.Visible = CurrentRepProxyService.IsInRole(ModuleRoleTypes.Reports);

					uxCheckBox_ShowConfigTab.Checked = preferences.ShowConfigTab;
					uxCheckBox_UseSilverlightCharts.Checked = preferences.UseSilverlightCharts;
					uxCheckBox_ShowReportsTab.Checked = preferences.ShowReportsTab;

					// Item values are the integer form of the location enum, the same form
					// SavePreferences casts back.
					ListItem createToolbarLocationItem = uxDropDownList_CreateToolbarLocation.Items.FindByValue(((int)preferences.DesktopCreateToolbarLocation).ToString());
					if (createToolbarLocationItem != null)
					{
						uxDropDownList_CreateToolbarLocation.ClearSelection();
						createToolbarLocationItem.Selected = true;
					}

					//Normalize the current toolbar values
					string[] currentToolBarItems = preferences.DesktopCreateToolbarSettings.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
					// Holds only the type part of each entry, so InitInactiveToolBarItems can test
					// membership by the same string the inactive list uses as item value.
					List<string> desktopToolbarSettings = new List<string>();
					foreach (string desktopToolbarItem in currentToolBarItems)
					{
						desktopToolbarSettings.Add(desktopToolbarItem.Split(new[] { '|' })[0]);
					}

					// EntityTypes members serve as integer case labels below, so ToString gives
					// the number string found in the setting. Each condition here must stay in
					// step with the matching case in the switch. Otherwise an entity can end up
					// missing from both lists or shown in both.
					InitInactiveToolBarItems(!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New), EntityTypes.Incident.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New), EntityTypes.Problem.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New), EntityTypes.Change.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests), EntityTypes.Purchase.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New), EntityTypes.Customer.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New), EntityTypes.Company.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New), EntityTypes.Asset.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Use_Multiple_Asset_Wizard), EntityTypes.AssetWizard.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan), EntityTypes.DynamicAssetScan.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan), EntityTypes.AssetScanComparison.ToString(), desktopToolbarSettings);
					// Unlike its neighbours, this entry casts to int before ToString, and the
					// License Profile case below does the same.
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New), ((int)EntityTypes.LicenseProfile).ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New), EntityTypes.Headline.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Create_New_FAQs), EntityTypes.FAQ.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(!Config.SysConfig.License.IsAssetManagementOnly && Config.SysConfig.Global.UseServiceContracts && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New), EntityTypes.ServiceContract.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Create), EntityTypes.ConfigurationItem.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Global.UseServiceCatalogs, EntityTypes.ServiceCatalog.ToString(), desktopToolbarSettings);
					InitInactiveToolBarItems(Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products), EntityTypes.Product.ToString(), desktopToolbarSettings);
					// Knowledge entries depend only on the licence, with no role check.
					InitInactiveToolBarItems(!Config.SysConfig.License.IsAssetManagementOnly, EntityTypes.KnowledgeEntry.ToString(), desktopToolbarSettings);

					//Active Toolbar Items and Short Cut Keys
					foreach (string desktopToolbarItem in currentToolBarItems)
					{
						string[] option = desktopToolbarItem.Split(new[] { '|' });
						// Entries are re-split here to keep each shortcut. A first part that is
						// not a number makes int.Parse throw. A number with no case adds nothing.
						switch (int.Parse(option[0]))
						{
							case EntityTypes.Incident:
								if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Incident_Create_New))
								{
									// Active items are added in the stored order, which is the
									// order the toolbar setting lists them in.
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Incident", EntityTypes.Incident.ToString()));
								}
								break;
							case EntityTypes.Problem:
								if (Config.SysConfig.Global.UseProblemManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Problem_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Problem", EntityTypes.Problem.ToString()));
								}
								break;
							case EntityTypes.Change:
								if (Config.SysConfig.Global.UseChangeManagement && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Change_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Change", EntityTypes.Change.ToString()));
								}
								break;
							case EntityTypes.Purchase:
								if (Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Requests))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Purchase", EntityTypes.Purchase.ToString()));
								}
								break;
							case EntityTypes.Customer:
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Customer", EntityTypes.Customer.ToString()));
								}
								break;
							case EntityTypes.Company:
								if (CurrentRepProxyService.IsInRole(PermissionRoleTypes.Customer_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Company", EntityTypes.Company.ToString()));
								}
								break;
							case EntityTypes.Asset:
								if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Asset", EntityTypes.Asset.ToString()));
								}
								break;
							case EntityTypes.Product:
								if (Config.SysConfig.Asset.Enabled && Config.SysConfig.Global.UsePurchasing && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Purchasing_Author_Products))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Product", EntityTypes.Product.ToString()));
								}
								break;
							case EntityTypes.KnowledgeEntry:
								if (!Config.SysConfig.License.IsAssetManagementOnly)
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Knowledge Entry", EntityTypes.KnowledgeEntry.ToString()));
								}
								break;
							case EntityTypes.AssetWizard:
								if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Use_Multiple_Asset_Wizard))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Asset Wizard", EntityTypes.AssetWizard.ToString()));
								}
								break;
							case EntityTypes.DynamicAssetScan:
								if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Dynamic Asset Scan", EntityTypes.DynamicAssetScan.ToString()));
								}
								break;
							case EntityTypes.AssetScanComparison:
								if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Asset_Scan))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Asset Scan Comparison", EntityTypes.AssetScanComparison.ToString()));
								}
								break;
							case EntityTypes.LicenseProfile:
								if (Config.SysConfig.Asset.Enabled && CurrentRepProxyService.IsInRole(PermissionRoleTypes.License_Management_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("License Profile", ((int)EntityTypes.LicenseProfile).ToString()));
								}
								break;
							case EntityTypes.Headline:
								if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Headline_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Headline", EntityTypes.Headline.ToString()));
								}
								break;
							case EntityTypes.FAQ:
								if (!Config.SysConfig.License.IsAssetManagementOnly && CurrentRepProxyService.IsInRole(PermissionRoleTypes.FAQ_Create_New_FAQs))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("FAQ", EntityTypes.FAQ.ToString()));
								}
								break;
							case EntityTypes.ServiceContract:
								if (!Config.SysConfig.License.IsAssetManagementOnly && Config.SysConfig.Global.UseServiceContracts && CurrentRepProxyService.IsInRole(PermissionRoleTypes.Service_Contract_Author_Create_New))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Service Contract", EntityTypes.ServiceContract.ToString()));
								}
								break;
							case EntityTypes.ConfigurationItem:
								if (Config.SysConfig.Global.UseCMDB && CurrentRepProxyService.IsInRole(PermissionRoleTypes.ConfigurationItem_Create))
								{
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Configuration Item", EntityTypes.ConfigurationItem.ToString()));
								}
								break;
							case EntityTypes.ServiceCatalog:
								if (Config.SysConfig.Global.UseServiceCatalogs)
								{
									// The service catalog entity is labelled "Service Request" in
									// the list.
									uxListBox_ActiveToolbarItems.Items.Add(new ListItem("Service Request", EntityTypes.ServiceCatalog.ToString()));
								}
								break;
						}

						// The shortcut box is found by an id ending in the entity number; for
						// "20|K" that is uxTextBox_ShortCutKey_20. This runs even when the case
						// above skipped the entity. An entry with an empty shortcut part leaves
						// the box untouched.
						if (option.Length > 1 && !string.IsNullOrEmpty(option[1]))
						{
							((TextBox)uxSection_ShortCutKeys.FindControl(string.Format("uxTextBox_ShortCutKey_{0}", option[0]))).Text = option[1];
						}
					}
				}
			}
		}
		/// <summary>
		/// Disables rather than removes the inactive item, so it stays in the markup but cannot be
		/// picked. The item for the value must exist, since the FindByValue result is used
		/// directly. An allowed entity that is not yet active keeps its item enabled.
		/// </summary>
		private void InitInactiveToolBarItems(bool requiredForEnabled, string value, List<string> desktopToolbarSettings)
		{
			if (requiredForEnabled)
			{
				//already in the currently assigned list, don't add to the available list.
				if (desktopToolbarSettings.Contains(value))
				{
					// An entity already on the active toolbar is kept out of the available list,
					// so it cannot be added twice.
					uxListBox_InactiveToolbarItems.Items.FindByValue(value).Enabled = false;
				}
			}
			else
			{
				//never add
				uxListBox_InactiveToolbarItems.Items.FindByValue(value).Enabled = false;
			}
		}

		/// <summary>
		/// Reads every control into a fresh preferences object and saves it as a whole. Password
		/// handling comes first because a failed check stops the save entirely.
		/// </summary>
		private void SavePreferences()
		{
			//Setup the values
			string loginName = "";
			// Both password fields are trimmed, so surrounding spaces never reach the hash.
			string curPassword = uxTextBox_CurrentPassword.Text.Trim();
			string newPassword = uxTextBox_NewPassword.Text.Trim();
			// The repId == 0 check below skips everything for an unset rep.
			int repId = CurrentRepProxyService.SupportRepresentative.Identifier;

			//Invalid rep, don't perform the update.
			if (repId == 0)
			{ return; }

			//If the rep's login name exists, update the value.
			if (ViewState["repUserName"] != null)
			{
				// An empty login name remains when the settings load found no preferences.
				loginName = ViewState["repUserName"].ToString();
			}

			using (RepProxyService proxyService = new RepProxyService())
			{
				//Generate the password
				if (curPassword.Length > 0)
				{
					if (ViewState["repUserName"] != null)
					{
						loginName = ViewState["repUserName"].ToString();
					}
					
					// AuthenticateRep receives this MD5 hash from FormsAuthentication, not the
					// typed text.
					curPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(curPassword, "md5");

					//Authenticate
					bool isAuthenticated = proxyService.AuthenticateRep(loginName, curPassword);

					//If not authenticated, return the error.
					if (!isAuthenticated)
					{
						// Returning here saves none of the other preferences either.
						ScriptManager.RegisterStartupScript(this, GetType(), "invalidPasswordJS", "alert('" + INVALID_PASSWORD_MSG + "');", true);
						uxTextBox_CurrentPassword.Focus();
						return;
					}
					
					// A new password is taken only when it is non-empty and the confirmation text
					// equals it exactly. Otherwise the empty string tells the code below to leave
					// the stored password alone.
					if (!string.IsNullOrEmpty(newPassword) && uxTextBox_ConfirmPassword.Text == newPassword)
					{
						newPassword = FormsAuthentication.HashPasswordForStoringInConfigFile(newPassword, "md5");
					}
					else
					{
						newPassword = string.Empty;
					}
				}
				else
				{
					// Without a current password, no password change is attempted even if the
					// new-password fields were filled.
					newPassword = string.Empty;
				}

				//Create a new Rep Preferences Object
				SupportRepresentativePreferences prefs = new SupportRepresentativePreferences();
				prefs.LoginName = loginName;

				short pageViewAmount;
				// Parsed with the invariant culture, so "25" gives 25 whatever the request
				// culture.
				if (short.TryParse(uxTextBox_PageViewSize.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out pageViewAmount))
				{ prefs.EntriesPerViewPage = pageViewAmount; }

				prefs.LoginName = loginName;

                if (uxPlaceHolder_TimeZoneSettings.Visible)
                {
                    // The selected value is a time zone key name, bound in InitFields. When the
                    // section is hidden, the local zone is saved instead of any stored one.
                    prefs.TimeZone = Config.SysConfig.Global.TimeZoneCollection[uxDropDownList_DisplayTimeZone.SelectedValue];
                }
                else
                {
                    prefs.TimeZone = Fenvolia.Globalization.WorldTimeZone.LocalTimeZone;
                }
				// Password is set only when a hashed new password exists, so an empty value leaves
				// it unset on the new object.
				if (newPassword.Length > 0) { prefs.Password = newPassword; }
				prefs.SignatureBlock = uxEditor_SignatureBlock.Html;
				// The dropdown values are identifiers; only the identifier is set on the new
				// dashboard object.
				prefs.DefaultDashboard = new NewDashboard(Int32.Parse(uxDropDownList_DefaultDesktopTab.SelectedValue));

				//Toolbar Mode
				switch (int.Parse(uxDropDownList_ToolbarMode.SelectedValue))
				{
					// The cases use the same short casts as the item values. Any other parsed
					// number falls to the default and saves Popup.
					case (short)ToolbarMode.Popup:
						prefs.EnabledToolbarMode = ToolbarMode.Popup;
						break;
					case (short)ToolbarMode.Always:
						prefs.EnabledToolbarMode = ToolbarMode.Always;
						break;
					case (short)ToolbarMode.Never:
						prefs.EnabledToolbarMode = ToolbarMode.Never;
						break;
					default:
						prefs.EnabledToolbarMode = ToolbarMode.Popup;
						break;
				}

				prefs.EnableTab = uxCheckBox_EnableTab.Checked;
				prefs.ShowConfigTab = uxCheckBox_ShowConfigTab.Checked;
				prefs.UseSilverlightCharts = uxCheckBox_UseSilverlightCharts.Checked;
				prefs.ShowReportsTab = uxCheckBox_ShowReportsTab.Checked;

				//Get the Settings
				prefs.DesktopCreateToolbarSettings = uxHiddenField_DesktopCreateToolbarSettings.Value.TrimEnd(new[] { ':' });
				// The hidden field's trailing ':' separators were stripped above, so the saved
				// string keeps the "type|key:type|key" form that LoadCurrentRepSettings splits.
				prefs.DesktopCreateToolbarLocation = (DesktopCreateToolbarLocations)int.Parse(uxDropDownList_CreateToolbarLocation.SelectedValue);

				//Save the values
				proxyService.SavePreferencesForRep(repId, prefs);

				//Favorite Views
				QueryCollection repFavorites = CurrentRepProxyService.SupportRepresentative.FavoriteQueries;
				// Only changes are written: selected queries not yet favorites are added, and
				// deselected favorites are removed. Matching depends on how
				// QueryCollection.Contains compares a new Query built from the identifier.
				int queryId;
				foreach (ListItem listItem in uxListBox_FavoriteViews.Items)
				{
					queryId = Int32.Parse(listItem.Value);

					if (listItem.Selected && !repFavorites.Contains(new Query(queryId)))
					{
						QueryService.AddFavoriteQueryForRep(new Query(queryId), new SupportRepresentative(repId));
					}
					else if (!listItem.Selected && repFavorites.Contains(new Query(queryId)))
					{
						QueryService.RemoveFavoriteQueryForRep(new Query(queryId), new SupportRepresentative(repId));
					}
				}

				// Pushes the new zone and reloads the cached rep, so later requests, and the
				// redirect's default dashboard, see the saved values.
				CurrentRepProxyService.TimeZone = prefs.TimeZone;
				CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);
			}
		}

		/// <summary>
		/// Redirects even when SavePreferences returned early.
		/// </summary>
		protected void uxButton_Submit_Click(object sender, EventArgs e)
		{
			SavePreferences();
			RedirectToPreviousPage();
		}

		protected void uxButton_Cancel_Click(object sender, EventArgs e)
		{
			RedirectToPreviousPage();
		}

		/// <summary>
		/// Goes back to the captured referrer unless it is empty or points at the login or
		/// preferences page. In those cases it goes to the rep's default dashboard.
		/// "/Desktop/Login.aspx?r=1" lowercases to contain "login.aspx", so it leads to the
		/// dashboard.
		/// </summary>
		private void RedirectToPreviousPage()
		{
			if (string.IsNullOrEmpty(ViewState["pageReferrer"].ToString()) ||
				ViewState["pageReferrer"].ToString().ToLower().Contains("login.aspx") ||
				ViewState["pageReferrer"].ToString().ToLower().Contains("preferences.aspx"))
			{
				// Uses the default dashboard of the rep reloaded after saving, so a changed
				// default takes effect at once.
				Response.Redirect(ResolveUrl(Utilities.GetDesktopTabUrl(CurrentRepProxyService.SupportRepresentative.DefaultDashboard)));
			}
			else
			{
				Response.Redirect(ResolveUrl(ViewState["pageReferrer"].ToString()));
			}
		}

		protected void uxObjectDataSource_Tabs_Selecting(object sender, ObjectDataSourceSelectingEventArgs e)
		{
			// Passes the rep's dashboards into the static select method below, which has no access
			// to page state.
			e.InputParameters.Add("dashboards", CurrentRepProxyService.SupportRepresentative.Dashboards);
		}

		/// <summary>
		/// Sorts the given collection in place when a sort expression is supplied and returns that
		/// same collection. With no expression, the existing order is kept.
		/// </summary>
		public static NewDashboardCollection uxObjectDataSource_Tabs_Select(NewDashboardCollection dashboards, string sortExpression)
		{
			if (!string.IsNullOrEmpty(sortExpression))
			{
				dashboards.Sort(sortExpression);
			}

			return dashboards;
		}

		protected void uxDropDownList_Position_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The dropdown sits in a grid row, so naming containers lead from the dropdown to its
			// row and then to the grid.
			DropDownList ddl = sender as DropDownList;
			GridViewRow gridViewRow = ddl.NamingContainer as GridViewRow;
			Fenvolia.Web.UI.WebControls.FenvoliaGridView gridView = gridViewRow.NamingContainer as Fenvolia.Web.UI.WebControls.FenvoliaGridView;

			// Data keys give the dashboard identifier and its current position. The dropdown gives
			// the new position. The rep is reloaded and the grid rebound afterwards, so the list
			// shows the new order.
			NewDashboardService.UpdateDashboardPosition(new NewDashboard(Int32.Parse(gridView.DataKeys[gridViewRow.RowIndex]["Identifier"].ToString())),
				Int32.Parse(gridView.DataKeys[gridViewRow.RowIndex]["Position"].ToString()),
				Int32.Parse(ddl.SelectedValue),
				new SupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier));

			//Update the REP's collection.
			CurrentRepProxyService.ResetSupportRepresentative(CurrentRepProxyService.SupportRepresentative.Identifier);

			//Rebind the Grid
			uxGridView_Tabs.DataBind();
		}
	}
}
