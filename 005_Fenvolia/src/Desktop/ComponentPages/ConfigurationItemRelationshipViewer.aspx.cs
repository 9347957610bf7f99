/*
 * Shows a configuration item and its parent and child relationships in a relationship viewer
 * control, taking the item id, portal id and flags from the query string. Page_Load routes each
 * request: with neither IsConfigured nor SelectedConfigurationItemId it shows a notice, on a first
 * request with IsConfigured true it opens the portal configuration panel through the configuration
 * button's handler, and otherwise it loads the item and hands it to the viewer.
 * LoadConfigurationItem is shared by the page load, the configuration toggle and the refresh
 * button, and turns a missing role or missing item into a notice plus a hidden viewer. Choosing
 * another item inside the viewer refocuses it on the id carried by the event.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Entities.LoadSpans.Generated;
using Fenvolia.cSupport.Services;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Web.UI.WebControls;
using Fenvolia.Desktop.UserControls;
using Fenvolia.Exceptions;
using Telerik.Web.UI;

namespace Fenvolia.Desktop.ComponentPages
{
	/// <summary>
	/// Summary description for ConfigurationItemRelationshipViewer
	/// </summary>
	public partial class ConfigurationItemRelationshipViewer : cSupport.Web.UI.LicensedPageBase
	{
		/// <summary>
		/// Set only from IsConfigured on a first request; as an instance field it starts false
		/// again on every request, so postbacks never reopen the configuration panel by themselves.
		/// </summary>
		bool showConfiguration = false;

		/// <summary>
		/// Page_Load
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
			uxHidden_PortalId.Value = Request.QueryString["PortalId"];

			// The script variable holds the hidden field's client id, not the portal id, so client
			// code must read the value from that element.
			ScriptManager.RegisterStartupScript(this, this.GetType(), "queryViewerJavascriptVariables",
				String.Format("var PortalId = '{0}';", uxHidden_PortalId.ClientID), true);

			if (Page.IsPostBack == false && !String.IsNullOrEmpty(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"])))
			{
				// Boolean.Parse accepts only true or false in any letter case; any other text
				// throws a FormatException.
				showConfiguration = Boolean.Parse(HttpUtility.UrlDecode(Request.QueryString["IsConfigured"]));
			}

			// On postbacks showConfiguration is always false, so a SelectedConfigurationItemId is
			// needed on every request after the first one.
			if (showConfiguration == false && String.IsNullOrEmpty(Request.QueryString["SelectedConfigurationItemId"]))
			{
				uxDiv_NotificationBar.Visible = true;
				uxConfigurationItemRelationshipViewer.CssClass = "hideRelationshipViewer";
				uxDiv_NotificationBar.InnerHtml = "Select a configuration item.";
				return;
			}

			// Show Configuration, if enabled.
			if (showConfiguration)
			{
				// Runs the toggle directly; this reaches its show branch only while
				// uxConfiguration is hidden, and the early return skips loading any item.
				this.uxButton_Configuration_Click(new object(), new EventArgs());
				showConfiguration = false;
				return;
			}

			// This placeholder is replaced by the out value when loading runs; on a postback
			// without FullScreen nothing is loaded, and the viewer is not reassigned below either.
			ConfigurationItem configurationItem = new ConfigurationItem();

			if (IsPostBack == false || !String.IsNullOrEmpty(Request.QueryString["FullScreen"]))
			{
				if (LoadConfigurationItem(out configurationItem) == false)
					return;
			}

			if (!String.IsNullOrEmpty(Request.QueryString["FullScreen"]))
			{
				// Load full screen
				if (!String.IsNullOrEmpty(uxHidden_PortalId.Value))
				{
					PortalComponentLoadSpan ls = new PortalComponentLoadSpan(false);
					ls.Name.Load = true;

					// Int32.Parse throws if PortalId is not a number; only the component's name is
					// fetched, which is all the title needs.
					this.Page.Title = PortalComponentService.Get(Int32.Parse(uxHidden_PortalId.Value), ls).Name;
				}
				else
					this.Page.Title = "Configuration Item Relationship Viewer";
			}

			if (IsPostBack == false)
			{
				// The item lookup checks the role too, so staff without the role see the
				// authorization notice rather than a missing-item notice.
				if (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.ConfigurationItem_View) == false)
				{
					uxDiv_NotificationBar.Visible = true;
					uxDiv_NotificationBar.InnerHtml = "You are not authorized to view configuration items.";
					uxConfigurationItemRelationshipViewer.CssClass = "hideRelationshipViewer";
					return;
				}

				// Reached only on a first request, so a FullScreen postback loads the item but
				// does not refocus the viewer here.
				uxConfigurationItemRelationshipViewer.FocusedConfigurationItem = configurationItem;
			}
		}

		/// <summary>
		/// A rep without the viewer role and EntryNotFoundException are turned into a notice and false. A missing or non-numeric
		/// SelectedConfigurationItemId throws from Int32.Parse.
		/// </summary>
		private bool LoadConfigurationItem(out ConfigurationItem configurationItem)
		{
			if (CurrentRepProxyService.IsInRole(global::mivaTix.Framework.Web.PermissionRoleTypes.ConfigurationItem_View) == false)
			{
				uxDiv_NotificationBar.Visible = true;
				uxDiv_NotificationBar.InnerHtml = "You are not authorized to view configuration items.";
				uxConfigurationItemRelationshipViewer.CssClass = "hideRelationshipViewer";
				configurationItem = null;

				return false;
			}

			try
			{
				// The span lists which properties are fetched: the item's name, type image and
				// avatars, every relationship property, and the name, type name, type image and
				// avatars of each parent and child item.
				ConfigurationItemLoadSpan ls = new ConfigurationItemLoadSpan(false);
				ls.Name.Load = true;

				ls.Type.DefaultRelationshipImage.Load = true;
				ls.AssociatedCustomer.AvatarImage.Load = true;
				ls.AssociatedRep.AvatarImage.Load = true;

				ls.Relationships.Relationship.LoadAllProperties();

				ls.Relationships.ParentConfigurationItem.Name.Load = true;
				ls.Relationships.ParentConfigurationItem.Type.Name.Load = true;
				ls.Relationships.ParentConfigurationItem.Type.DefaultRelationshipImage.Load = true;
				ls.Relationships.ParentConfigurationItem.AssociatedCustomer.AvatarImage.Load = true;
				ls.Relationships.ParentConfigurationItem.AssociatedRep.AvatarImage.Load = true;

				ls.Relationships.ChildConfigurationItem.Name.Load = true;
				ls.Relationships.ChildConfigurationItem.Type.Name.Load = true;
				ls.Relationships.ChildConfigurationItem.Type.DefaultRelationshipImage.Load = true;
				ls.Relationships.ChildConfigurationItem.AssociatedCustomer.AvatarImage.Load = true;
				ls.Relationships.ChildConfigurationItem.AssociatedRep.AvatarImage.Load = true;

				configurationItem = ConfigurationItemService.Get(
					Int32.Parse(Request.QueryString["SelectedConfigurationItemId"]), ls);

				return true;
			}
			catch (EntryNotFoundException)
			{
				uxDiv_NotificationBar.Visible = true;
				uxDiv_NotificationBar.InnerHtml = "The requested configuration item longer exists.";
				uxConfigurationItemRelationshipViewer.CssClass = "hideRelationshipViewer";
				configurationItem = null;

				return false;
			}
		}

		/// <summary>
		/// uxButton_Configuration_Click
		/// </summary>
		protected void uxButton_Configuration_Click(object sender, EventArgs e)
		{
			if (!uxConfiguration.Visible)
			{
				uxConfiguration.Visible = true;
				uxPanel_Content.Visible = false;
				uxUpdatePanel_Viewer.Visible = false;

				// Int32.Parse throws here if the page was opened without a numeric PortalId.
				uxConfiguration.PortalId = Int32.Parse(uxHidden_PortalId.Value);
				uxConfiguration.ToggleConfiguration();
			}
			else
			{
				// Closing the configuration panel reloads the item from the query string, so
				// changes saved in the panel show up in the viewer.
				uxUpdatePanel_Viewer.Visible = true;
				uxConfiguration.Visible = false;
				uxPanel_Content.Visible = true;

				ConfigurationItem configurationItem = new ConfigurationItem();

				if (LoadConfigurationItem(out configurationItem) == false)
					return;

				uxConfigurationItemRelationshipViewer.FocusedConfigurationItem = configurationItem;
			}
		}

		/// <summary>
		/// uxbtn_Refresh_Click
		/// </summary>
		protected void uxbtn_Refresh_Click(object sender, EventArgs e)
		{
			// Reloads the id in the URL, so after a selection inside the viewer, Refresh returns
			// to the item named by SelectedConfigurationItemId rather than the item last selected.
			ConfigurationItem configurationItem = new ConfigurationItem();

			if (LoadConfigurationItem(out configurationItem) == false)
				return;

			uxConfigurationItemRelationshipViewer.FocusedConfigurationItem = configurationItem;
		}

		/// <summary>
		/// uxConfigurationItemRelationshipViewer_SelectedConfigurationItemChanged
		/// </summary>
		protected void uxConfigurationItemRelationshipViewer_SelectedConfigurationItemChanged(
			object sender, ConfigurationItemRelationshipViewerEventArgs e)
		{
			// load minimum datasets required for parent control objects.
			ConfigurationItemLoadSpan ls = new ConfigurationItemLoadSpan(false);
			// This span matches the one in LoadConfigurationItem except that the parent and child
			// type names are not fetched.
			ls.Name.Load = true;

			ls.Type.DefaultRelationshipImage.Load = true;
			ls.AssociatedCustomer.AvatarImage.Load = true;
			ls.AssociatedRep.AvatarImage.Load = true;

			ls.Relationships.Relationship.LoadAllProperties();

			ls.Relationships.ChildConfigurationItem.Name.Load = true;
			ls.Relationships.ChildConfigurationItem.Type.DefaultRelationshipImage.Load = true;
			ls.Relationships.ChildConfigurationItem.AssociatedCustomer.AvatarImage.Load = true;
			ls.Relationships.ChildConfigurationItem.AssociatedRep.AvatarImage.Load = true;

			ls.Relationships.ParentConfigurationItem.Name.Load = true;
			ls.Relationships.ParentConfigurationItem.Type.DefaultRelationshipImage.Load = true;
			ls.Relationships.ParentConfigurationItem.AssociatedCustomer.AvatarImage.Load = true;
			ls.Relationships.ParentConfigurationItem.AssociatedRep.AvatarImage.Load = true;

			uxConfigurationItemRelationshipViewer.FocusedConfigurationItem = ConfigurationItemService.Get(
				e.SelectedConfigurationItemIdentifier, ls);
		}
	}
}
