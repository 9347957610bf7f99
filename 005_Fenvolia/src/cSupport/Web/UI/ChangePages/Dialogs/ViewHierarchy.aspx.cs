/*
 * Shows a change's workflow hierarchy as a Telerik tree, read-only. Page_Load takes the change ID
 * from the query string on the first request, and LoadHierarchy loads that change with its
 * workflow hierarchy, adding one root node per top-level item. AddItemToTree then fills each node
 * and recurses into child items. A node's text shows the linked change's description and status,
 * or the item name when no change is linked, plus any dependency. The current change is bold,
 * changes the rep may open become javascript links, template items are italic, and each node's
 * Value holds the item Guid.
 */
using System;
using System.Web;
using Fenvolia.cSupport.Entities;
using Fenvolia.cSupport.Data.Proxy;
using Fenvolia.cSupport.Data.Proxy.Config;
using Fenvolia.cSupport.Entities.Collections;
using Fenvolia.cSupport.Entities.LoadSpans;
using Fenvolia.cSupport.Services;
using Fenvolia.Web;
using Telerik.Web.UI;

namespace Fenvolia.cSupport.Web.UI.ChangePages.Dialogs
{
	public partial class ViewHierarchy : LicensedPageBase
	{
		protected void Page_Load(object sender, EventArgs e)
		{
			if (!IsPostBack && !String.IsNullOrEmpty(Request.QueryString["ID"]))
			{
				// int.Parse throws if ID is present but not an integer; an absent or empty ID
				// leaves the tree empty.
				LoadHierarchy(int.Parse(Request.QueryString["ID"]));
			}
		}

		private void LoadHierarchy(int id)
		{
			var change = ChangeWorkflowService.GetByChangeId(id, new ChangeWorkflowLoadSpan(true));
			// When the change comes back as new, no nodes are added.
			if (!change.IsNew)
			{
				foreach (var workflowItem in change.WorkflowHierarchy.Items)
				{
					RadTreeNode node = new RadTreeNode();
					AddItemToTree(node, workflowItem, change.WorkflowHierarchy, id);
					uxTreeView_Hierarchy.Nodes.Add(node);
				}
			}
		}

		private void AddItemToTree(RadTreeNode node, WorkflowItem item, ChangeWorkflowHierarchy hierarchy, int changeId)
		{
			// The span is rebuilt on every recursive call. It loads the description for
			// GetNodeText and the status label for the suffix. It also loads the category, its
			// parent, and both sets of access groups and group types, so CanGroupsAccessCategory
			// has what it reads.
			ChangeLoadSpan childCopyLoadSpan = new ChangeLoadSpan(false);
			childCopyLoadSpan.Description.Load = true;

			childCopyLoadSpan.Category.Load = true;
			childCopyLoadSpan.Category.GroupsWithAccess.Load = true;
			childCopyLoadSpan.Category.GroupsWithAccess.GroupType.Load = true;
			childCopyLoadSpan.Category.Parent.Load = true;
			childCopyLoadSpan.Category.Parent.GroupsWithAccess.Load = true;
			childCopyLoadSpan.Category.Parent.GroupsWithAccess.GroupType.Load = true;

			childCopyLoadSpan.Status.Label.Load = true;
			// An item with ChangeId 0 has no change to fetch, so only its HTML-encoded name is
			// shown.
			if (item.ChangeId != 0)
			{
				var childChange = ChangeService.Get(item.ChangeId, childCopyLoadSpan);
				if (item.ChangeId == changeId)
				{
					node.Text = String.Format("<b>{0} - {1}</b> (Current)", GetNodeText(item, childChange), childChange.Status.Label);
					node.ContentCssClass = "BlackText";
				}
				else if (!SysConfig.Incident.Categories.Enabled || CategoryService.CanGroupsAccessCategory(childChange.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative))
				{
					node.Text = String.Format("<a href=\"javascript:openChange({0})\">{1} - {2}</a>", item.ChangeId.ToString(), GetNodeText(item, childChange), childChange.Status.Label);
				}
				else
				{
					node.Text = String.Format("{0} - {1}", GetNodeText(item, childChange), childChange.Status.Label);
				}
			}
			else
			{
				node.Text = HttpUtility.HtmlEncode(item.Name);
				node.ContentCssClass = "BlackText";
			}

			// A dependency costs a second ChangeService.Get and appends "(Depends on closure of
			// …)" using the same three-way formatting as the item itself. A Guid that FindItem
			// cannot resolve adds nothing.
			if (item.DependsUponWorkflowItemGuid != Guid.Empty)
			{
				WorkflowItem dependencyItem = hierarchy.FindItem(item.DependsUponWorkflowItemGuid);
				if (dependencyItem != null)
				{
					string dependencyItemName = String.Empty;
					if (dependencyItem.ChangeId != 0)
					{
						var childChange = ChangeService.Get(dependencyItem.ChangeId, childCopyLoadSpan);
						if (dependencyItem.ChangeId == changeId)
						{
							dependencyItemName = String.Format("<b>{0} - {1}</b> (Current)", GetNodeText(dependencyItem, childChange), childChange.Status.Label);
						}
						else if (!SysConfig.Incident.Categories.Enabled || CategoryService.CanGroupsAccessCategory(childChange.Category, CurrentRepProxyService.SupportRepresentative.Groups, GroupTypes.SupportRepresentative))
						{
							dependencyItemName = String.Format("<a href=\"javascript:openChange({0})\">{1} - {2}</a>", dependencyItem.ChangeId.ToString(), GetNodeText(dependencyItem, childChange), childChange.Status.Label);
						}
						else
						{
							dependencyItemName = String.Format("{0} - {1}", GetNodeText(dependencyItem, childChange), childChange.Status.Label);
						}
					}
					else
					{
						dependencyItemName = HttpUtility.HtmlEncode(dependencyItem.Name);
					}

					node.Text = String.Format("{0} (Depends on closure of {1})", node.Text, dependencyItemName);
				}
			}

			if (item.TemplateId != 0)
			{
				// Italics wrap the whole text built so far, including the dependency suffix.
				node.Text = String.Format("<i>{0}</i>", node.Text);
			}

			node.Value = item.Guid.ToString();
			node.Expanded = true;

			// Recurse through the child items
			foreach (WorkflowItem childItem in item.ChildItems)
			{
				RadTreeNode childNode = new RadTreeNode();
				AddItemToTree(childNode, childItem, hierarchy, changeId);
				node.Nodes.Add(childNode);
			}
		}

		/// <summary>
		/// Template items show their encoded name. Other items show their description with HTML
		/// removed, cut to 50 characters, so an 80-character description keeps characters 0 to 49.
		/// </summary>
		private string GetNodeText(WorkflowItem item, Change change)
		{
			if (item.TemplateId == 0)
			{
				string text = HtmlUtility.RemoveHtmlFromText(change.Description, Page.Server);
				if (text.Length > 50)
				{
					return text.Substring(0, 50);
				}
				else
				{
					return text;
				}
			}
			else
			{
				return HttpUtility.HtmlEncode(item.Name);
			}
		}
	}
}
