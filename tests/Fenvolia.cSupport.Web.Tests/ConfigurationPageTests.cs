using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Fenvolia.cSupport.Entities;
using Telerik.Web.UI;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The configuration pages' markup against what their code reads from it. A licensed page ends at the
	/// licence check before it renders, so these hold the rules that made the pages answer with an error
	/// behind it, or fail at their save: the lists, grids and data sources the code looks up, the server
	/// handlers the markup names and the values the code parses before it sets them.
	/// </summary>
	public class ConfigurationPageTests
	{
		private static readonly Assembly WebAssembly = typeof(Fenvolia.cSupport.Web.UI.LicensedPageBase).Assembly;

		private static string Markup(string path)
		{
			return File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", path));
		}

		/// <summary>The element whose ID is given, from its opening tag to its closing tag.</summary>
		private static string Element(string markup, string id)
		{
			Match open = Regex.Match(markup, "<([\\w:]+)[^>]*\\b[iI][dD]=\"" + id + "\"[^>]*?(/?)>");
			Assert.True(open.Success, id + " is not in the markup");
			if (open.Groups[2].Value == "/")
			{
				return open.Value;
			}
			string close = "</" + open.Groups[1].Value + ">";
			return markup.Substring(open.Index, markup.IndexOf(close, open.Index, StringComparison.Ordinal) + close.Length - open.Index);
		}

		private static string Attribute(string tag, string name)
		{
			Match value = Regex.Match(tag.Substring(0, tag.IndexOf('>') + 1), "\\b" + name + "=\"([^\"]*)\"");
			return value.Success ? value.Groups[1].Value : null;
		}

		private static IEnumerable<string> ItemValues(string list)
		{
			return Regex.Matches(list, "<asp:ListItem Value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value);
		}

		public static IEnumerable<object[]> Pages()
		{
			return new[]
			{
				"Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx",
				"Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/CIType.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/Relationship.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx",
				"Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegrationDefinition.aspx",
				"Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx",
				"Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx",
				"Desktop/TabbedPages/Configuration/ChangeManagement/ChangeManagement.aspx",
				"Desktop/UserControls/Configuration/Groups.ascx",
				"Desktop/UserControls/Configuration/Purchasing/CostCenter.ascx",
				"Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx",
				"Common/userControls/CostCenterViewer.ascx",
				"Common/userControls/RepSelect.ascx",
				"Desktop/TabbedPages/Configuration/Administration/Agents.aspx",
				"Desktop/TabbedPages/Configuration/Administration/EmailServerAccount.aspx",
				"Desktop/UserControls/Configuration/ImpactUrgency.ascx",
				"Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx",
				"Desktop/TabbedPages/Configuration/IncidentManagement/EditWorkflowTemplate.aspx",
				"Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx",
				"Desktop/TabbedPages/Configuration/Purchasing/Purchasing.aspx",
				"Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx",
				"Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx",
				"Desktop/TabbedPages/Configuration/SupportRepresentatives/repGroup.aspx",
				"Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportCenters.aspx",
				"Desktop/TabbedPages/Configuration/SupportRepresentatives/Locations.aspx",
				"Desktop/TabbedPages/Configuration/Notifications/CorrespondenceTemplates.aspx",
				"Desktop/UserControls/Configuration/SupportRepresentatives/DashboardsPage.ascx",
				"Common/userControls/CustomStatuses.ascx",
				"Common/userControls/JobFunctionViewer.ascx",
				"Common/userControls/TemplateProductViewer.ascx",
				"Desktop/TabbedPages/Configuration/ServiceContractManagement/ServiceContractTemplate.aspx",
				"Desktop/TabbedPages/Configuration/Administration/EmailServerAccounts.aspx",
				"Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycleDelete.aspx",
				"Desktop/TabbedPages/Configuration/AssetManagement/Types.aspx",
				"Desktop/TabbedPages/Configuration/AssetManagement/ScanDefinitions.aspx",
				"Desktop/TabbedPages/Configuration/ChangeManagement/ChangeTemplates.aspx",
				"Desktop/TabbedPages/Configuration/ChangeManagement/EditWorkflowItem.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/CustomStatuses.aspx",
				"Desktop/TabbedPages/Configuration/CustomerManagement/CompanyRelationshipLabels.aspx",
				"Desktop/UserControls/Configuration/CustomerManagement/ManageEudCustomFieldAccess.ascx",
				"Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx",
				"Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx",
			}.Select(p => new object[] { p });
		}

		/// <summary>
		/// The handlers that the markup names are methods of the class it inherits, and each parameter of
		/// its data sources' select methods comes from the markup, the Selecting handler, or the paging and sorting.
		/// </summary>
		[Theory]
		[MemberData(nameof(Pages))]
		public void HandlersAndDataSourceParametersAreTheCodes(string page)
		{
			string markup = Markup(page);
			Type type = WebAssembly.GetType(Regex.Match(markup, "Inherits=\"([\\w.]+)\"").Groups[1].Value, true);
			foreach (Match handler in Regex.Matches(markup, "\\bOn(?!Client)\\w+=\"(\\w+)\""))
			{
				Assert.True(type.GetMethod(handler.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null, page + ": " + handler.Value);
			}
			foreach (Match found in Regex.Matches(markup, "<asp:ObjectDataSource ID=\"(\\w+)\""))
			{
				string dataSource = Element(markup, found.Groups[1].Value);
				var supplied = new HashSet<string>(Regex.Matches(dataSource, "Parameter Name=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value)) { "sortExpression", "maximumRows", "startRowIndex" };
				string selecting = Attribute(dataSource, "OnSelecting");
				if (selecting != null)
				{
					// The handler's own source adds the rest; read from the class's code files.
					string code = string.Concat(Directory.GetFiles(Path.Combine(ClientScript.Repo, "005_Fenvolia", "src"), type.Name + ".*cs", SearchOption.AllDirectories).Select(File.ReadAllText));
					supplied.UnionWith(Regex.Matches(code, "InputParameters\\.Add\\(\\s*\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
				}
				MethodInfo select = WebAssembly.GetType(Attribute(dataSource, "TypeName"), true).GetMethod(Attribute(dataSource, "SelectMethod"));
				Assert.Empty(select.GetParameters().Select(p => p.Name).Except(supplied));
			}
		}

		/// <summary>
		/// The configuration lists (ViewConfigDocuments) name their row selector before they bind, and the
		/// views of the approval cycles, services and configuration-item types and relationships lead with
		/// the row's identifier, as do the directory integration's synchronization order, the sessions and the e-mail rules.
		/// </summary>
		[Fact]
		public void ConfigurationListsHaveTheirRowSelectorAndViews()
		{
			string list = Element(Markup("Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx"), "viwConfigDocuments");
			Assert.Contains("<fwc:RowSelectorColumn", list);
			XElement views = XElement.Load(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Common", "data", "FenvoliaDataGridViews.xml"));
			Assert.Equal("~/Common/data/FenvoliaDataGridViews.xml", Attribute(list, "SourceXML"));
			foreach (string key in new[] { "APPROVAL_CYCLES", "SERVICE_CATALOGS", "CI_RELATIONSHIPS", "CI_TYPES", "SYNC_ORDER", "REPS_FLAT_WITH_ROLES", "SESSIONS", "EMAIL_RULES" })
			{
				XElement view = views.Elements("view").Single(v => (string)v.Attribute("key") == key);
				Assert.Equal("false", (string)view.Elements("column").First().Attribute("visible"));
			}
		}

		/// <summary>
		/// The integration definitions enable, read and save one synchronization item per field of their
		/// kind, looked up by the field's value.
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegrationDefinition.aspx", typeof(AssetImportSynchronizationFields))]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx", typeof(ConfigurationItemIntegrationFields))]
		public void SynchronizationItemsAreTheFieldsOfTheirKind(string page, Type fields)
		{
			var values = fields.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int))
				.Select(f => (int)f.GetRawConstantValue()).Where(v => v > 0).Distinct().Select(v => v.ToString());
			Assert.Equal(values.OrderBy(v => v), ItemValues(Element(Markup(page), "uxCheckBoxList_Synchronization")).OrderBy(v => v));
		}

		/// <summary>
		/// The configuration-item type's notification tree: under its first node, each event's node (found
		/// by the event's value) holds its recipients, the Others one that the code hides among them, each
		/// with the notification choice that the code reads, None by default.
		/// </summary>
		[Fact]
		public void ConfigurationItemTypeTreeHoldsEachEventsRecipients()
		{
			string tree = Element(Markup("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx"), "uxTreeView_CustomNotifications");
			XNamespace telerik = "telerik";
			XElement markup = XElement.Parse(tree.Replace("<telerik:RadTreeView ", "<telerik:RadTreeView xmlns:telerik=\"telerik\" ").Replace("runat=\"server\"", ""));
			Func<XElement, RadTreeNode> node = null;
			node = e =>
			{
				var made = new RadTreeNode((string)e.Attribute("Text"), (string)e.Attribute("Value") ?? "");
				foreach (XElement child in e.Elements("Nodes").Elements(telerik + "RadTreeNode"))
				{
					made.Nodes.Add(node(child));
				}
				return made;
			};
			var view = new RadTreeView();
			view.Nodes.Add(node(markup.Element("Nodes").Element(telerik + "RadTreeNode")));

			foreach (int notificationEvent in new[] { ConfigurationItemNotificationEvent.OnInitialSave, ConfigurationItemNotificationEvent.OnStatusChange, ConfigurationItemNotificationEvent.OnWorkHistoryAdded })
			{
				RadTreeNode others = view.Nodes[0].Nodes.FindNodeByValue(notificationEvent.ToString()).Nodes.FindNodeByValue(((int)ConfigurationItemRecipient.Others).ToString());
				Assert.Equal(notificationEvent.ToString(), others.ParentNode.Value);
			}
			var recipients = markup.Descendants(telerik + "RadTreeNode").Where(n => n.Element("NodeTemplate") != null).ToList();
			Assert.Equal(15, recipients.Count);
			Assert.All(recipients, r => Assert.Equal("uxDropDownList_CustomNotifications", (string)r.Element("NodeTemplate").Element(telerik + "RadComboBox").Attribute("ID")));
			Assert.All(recipients, r => Assert.Equal("0", (string)r.Descendants(telerik + "RadComboBoxItem").Single(i => (string)i.Attribute("Selected") == "true").Attribute("Value")));
		}

		/// <summary>
		/// The group lists: the tab strip holds the tabs that the code hides by position, each grid the name
		/// link that its DataBound handler looks up by row key, and each page shows its own kind of group.
		/// </summary>
		[Fact]
		public void GroupListsHoldTheirTabsNameLinksAndKind()
		{
			string groups = Markup("Desktop/UserControls/Configuration/Groups.ascx");
			Assert.Equal(4, Regex.Matches(Element(groups, "uxRadTabStrip"), "<telerik:RadTab ").Count);
			foreach (string grid in new[] { "uxggv_RepGroups", "uxggv_CustomerGroups", "uxggv_AssetGroups", "uxggv_ConfigurationItemGroups" })
			{
				Assert.Matches("DataKeyNames=\"Identifier\"[^>]*AutoGenerateRowSelector=\"true\"", Element(groups, grid));
				Assert.Contains("<asp:LinkButton ID=\"uxLabel_NameItemTemplate\"", Element(groups, grid));
			}
			foreach (var page in new Dictionary<string, string> { { "AssetManagement", "Asset" }, { "CMDB", "ConfigurationItem" }, { "CustomerManagement", "Customer" } })
			{
				string kind = Attribute(Element(Markup("Desktop/TabbedPages/Configuration/" + page.Key + "/Groups.aspx"), "uxGroup"), "GroupType");
				Assert.Equal(page.Value, kind);
				Assert.True(Enum.IsDefined(typeof(Fenvolia.cSupport.Web.Desktop.UserControls.Configuration.Groups.GroupTypes), kind));
			}
		}

		/// <summary>The fields that the code parses as numbers before anything sets them start as numbers.</summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegrationDefinition.aspx", "uxHiddenField_OwnerId", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx", "uxHiddenField_CustomerOwnerId", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/IntegrationDefinition.aspx", "uxHiddenField_RepOwnerId", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx", "uxHiddenField_MadeUpId", "-1")]
		[InlineData("Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx", "uxHiddenField_EditId", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx", "uxHiddenField_ChildrenCount", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx", "txtAssigneeID", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx", "txtAssigneeGroupID", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx", "txtID", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/EditWorkflowTemplate.aspx", "txtID", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx", "uxHiddenField_CostCenterId", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx", "uxHiddenField_RepBillToId", "0")]
		[InlineData("Desktop/UserControls/Configuration/ToggleButton.ascx", "uxTextStyle", "0")]
		public void ParsedFieldsStartAsNumbers(string page, string field, string value)
		{
			string tag = Element(Markup(page), field);
			Assert.Equal(value, Attribute(tag, "Value") ?? Attribute(tag, "value"));
		}

		/// <summary>
		/// The lists that the code selects by position or parses on every save hold their choices: the
		/// approval cycle's ad hoc ("1", "0") and order (the order types' values) choices, the change
		/// settings' work-history notes in the order of their values, each interval list's minutes.
		/// </summary>
		[Fact]
		public void ListsHoldTheChoicesTheCodeParses()
		{
			string cycle = Markup("Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx");
			Assert.Equal(new[] { "1", "0" }, ItemValues(Element(cycle, "uxRadioButtonList_AdHoc")));
			Assert.Equal(new[] { ApprovalCycleNotificationOrderType.Serial, ApprovalCycleNotificationOrderType.Concurrent }.Select(v => v.ToString()), ItemValues(Element(cycle, "uxRadioButtonList_ApprovalType")));
			Assert.Equal(new[] { CustomerWorkHistoryPostMethod.Disabled, CustomerWorkHistoryPostMethod.Automatically, CustomerWorkHistoryPostMethod.WithReview }.Select(v => v.ToString()),
				ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/ChangeManagement/ChangeManagement.aspx"), "uxRadioButtonList_IncludeWorkHistoryNotes")));
			foreach (var list in new[] { Tuple.Create("CustomerManagement/DirectoryIntegration.aspx", "uxDropDownList_Threshold"), Tuple.Create("AssetManagement/AssetIntegrationDefinition.aspx", "uxDropDownListAssetSyncInterval"), Tuple.Create("CMDB/IntegrationDefinition.aspx", "uxDropDownListSyncInterval") })
			{
				Assert.NotEmpty(ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/" + list.Item1), list.Item2)).Select(int.Parse));
			}
		}

		// Configuration pages, part 1 (administration, approvals, assets, CMDB, changes, customers).

		/// <summary>
		/// The lists whose items the code takes by position stand in the order of their values: the
		/// category depth (index Depth - 1), the e-mail account's route method (index 2 group, 3
		/// location) and priority, and the mapping row's priority (index cast to the priority).
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/Administration/GlobalConfiguration.aspx", "uxDropDownList_CategoryDepth", 1)]
		[InlineData("Desktop/TabbedPages/Configuration/Administration/EmailServerAccount.aspx", "rbRouteMethod", IncidentRouteMethod.None)]
		[InlineData("Desktop/TabbedPages/Configuration/Administration/EmailServerAccount.aspx", "ddlEmailPriority", IncidentPriority.Low)]
		[InlineData("Desktop/UserControls/Configuration/ImpactUrgency.ascx", "uxDropDownList_MappingPriority", IncidentPriority.Low)]
		[InlineData("Desktop/TabbedPages/Configuration/ChangeManagement/ChangeTemplates.aspx", "uxRadioButtonList_DefaultAssignee", DefaultAssignee.Unassigned)]
		[InlineData("Desktop/TabbedPages/Configuration/ChangeManagement/EditWorkflowItem.aspx", "uxRadioButtonList_DefaultAssignee", DefaultAssignee.Unassigned)]
		public void PositionalListsHoldTheirValuesInOrder(string page, string list, int first)
		{
			var values = ItemValues(Element(Markup(page), list)).Select(int.Parse).ToList();
			Assert.True(values.Count > 1);
			Assert.Equal(Enumerable.Range(first, values.Count), values);
		}

		/// <summary>
		/// The agents page: the six tabs that the code hides and renames by position, and every Run
		/// Now button wired to a handler.
		/// </summary>
		[Fact]
		public void AgentsHaveTheirTabsAndRunButtons()
		{
			string agents = Markup("Desktop/TabbedPages/Configuration/Administration/Agents.aspx");
			Assert.Equal(6, Regex.Matches(Element(agents, "uxRadTabStrip"), "<telerik:RadTab ").Count);
			Assert.All(Regex.Matches(agents, "<cs:FenvoliaButton [^>]*>").Cast<Match>(), b => Assert.Contains(" OnClick=\"", b.Value));
		}

		/// <summary>
		/// The impact/urgency mapping grid: after the row selector, the columns that the code hides by
		/// index (5 incident, 6 problem, 7 change default) hold those defaults' boxes, and the edit row
		/// the lists and boxes that the update reads.
		/// </summary>
		[Fact]
		public void MappingGridHoldsTheColumnsAndEditRowItsCodeReads()
		{
			string grid = Element(Markup("Desktop/UserControls/Configuration/ImpactUrgency.ascx"), "uxGridView_Mapping");
			var columns = Regex.Matches(grid, "<asp:TemplateField[\\s\\S]*?</asp:TemplateField>|<asp:(?:BoundField|CommandField)[^>]*/>").Cast<Match>().Select(m => m.Value).ToList();
			columns.Insert(0, "row selector");
			Assert.Contains("uxCheckBox_MappingIsIncidentDefault_Edit", columns[5]);
			Assert.Contains("uxCheckBox_MappingIsProblemDefault_Edit", columns[6]);
			Assert.Contains("uxCheckBox_MappingIsChangeDefault_Edit", columns[7]);
			foreach (string control in new[] { "uxDropDownList_MappingGridImpact", "uxDropDownList_MappingGridUrgency", "uxDropDownList_MappingPriority" })
			{
				Assert.Contains("<EditItemTemplate><asp:DropDownList ID=\"" + control + "\"", grid);
			}
		}

		/// <summary>
		/// Each view that a configuration list names, in its markup or in ViewConfigDocuments' code,
		/// is in FenvoliaDataGridViews.xml and leads with the hidden identifier that its row selector
		/// posts back for the delete (ID for data sets, Identifier for entity lists).
		/// </summary>
		[Fact]
		public void ConfigurationListsNameViewsLedByTheirIdentifier()
		{
			XElement views = XElement.Load(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Common", "data", "FenvoliaDataGridViews.xml"));
			Func<string, XElement> first = key => views.Elements("view").Single(v => (string)v.Attribute("key") == key).Elements("column").First();
			string code = File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia", "src", "cSupport", "Web", "Desktop", "TabbedPages", "Configuration", "ViewConfigDocuments.aspx.cs"));
			var keys = Regex.Matches(code, "ViewKey = (?:SysConfig[^?]*\\? )?\"(\\w+)\"(?: : \"(\\w+)\")?").Cast<Match>().SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).Where(k => k.Length > 0).ToList();
			keys.AddRange(new[] { "SLAS", "SLAS_CHANGE", "SLAS_APPROVALS", "SLAS_CHANGE_APPROVALS" });
			Assert.All(keys, key => Assert.Equal("false", (string)first(key).Attribute("visible")));
			foreach (var list in new[] { Tuple.Create("Administration/EmailServerAccounts.aspx", "emailAccounts"), Tuple.Create("CMDB/CIGroup.aspx", "viwConfigurationItemGroups"), Tuple.Create("AssetManagement/AssetGroup.aspx", "viwAssetGroups"), Tuple.Create("AssetManagement/ScanMaintenance.aspx", "viwOrphanScans"), Tuple.Create("CustomerManagement/Surveys.aspx", "viwQuestions") })
			{
				string grid = Element(Markup("Desktop/TabbedPages/Configuration/" + list.Item1), list.Item2);
				Assert.Equal((string)first(Attribute(grid, "ViewKey")).Element("value"), Regex.Match(grid, "RowSelectorColumn IdentifierField=\"(\\w+)\"").Groups[1].Value);
			}
		}

		// Configuration pages, part 2: incidents, problems, purchasing, agreements, notifications, reps and
		// groups, knowledge.

		/// <summary>The saves and deletes that the pages' buttons run.</summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", "btnSubmit", "SaveData")]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/repGroup.aspx", "btnSubmit", "SaveGroup")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx", "Submit1", "Submit_OnClick")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "btnSubmit", "Submit_OnClick")]
		[InlineData("Desktop/TabbedPages/Configuration/Notifications/CorrespondenceTemplates.aspx", "btnSave", "btnSave_Click")]
		[InlineData("Desktop/TabbedPages/Configuration/Notifications/CorrespondenceTemplates.aspx", "uxButton_Delete", "btnDelete_Click")]
		[InlineData("Common/userControls/CustomStatuses.ascx", "uxLinkButton_IncidentDelete", "uxLinkButton_IncidentDeleteStatus_Click")]
		public void ButtonsRunTheirSaveOrDelete(string page, string button, string handler)
		{
			string tag = Element(Markup(page), button);
			Assert.Equal(handler, Attribute(tag, "OnServerClick") ?? Attribute(tag, "OnClick"));
		}

		/// <summary>The settings saves call Update() on the custom number panel, which only a conditional panel allows.</summary>
		[Theory]
		[InlineData("IncidentManagement/IncidentManagement.aspx")]
		[InlineData("ProblemManagement/ProblemManagement.aspx")]
		[InlineData("Purchasing/Purchasing.aspx")]
		[InlineData("ServiceContractManagement/ServiceContractManagement.aspx")]
		public void CustomNumberPanelUpdatesConditionally(string page)
		{
			Assert.Equal("Conditional", Attribute(Element(Markup("Desktop/TabbedPages/Configuration/" + page), "uxUpdatePanelCustomNumber"), "UpdateMode"));
		}

		/// <summary>
		/// Members of a support center, location or rep group and a rep's groups: the page saves the selected
		/// items of its hidden list of everyone, which selects the members shown before the form posts.
		/// </summary>
		[Theory]
		[InlineData("SupportCenters.aspx", "uxListBox_MembersDisplay", "uxListBox_Members", "uxButton_Submit")]
		[InlineData("Locations.aspx", "uxListBox_MembersDisplay", "uxListBox_Members", "uxButton_Submit")]
		[InlineData("repGroup.aspx", "lbMembersDisplay", "lbMembers", "btnSubmit")]
		[InlineData("SupportRepresentatives.aspx", "lbGroupInDisplay", "lbGroupIn", "btnSubmit")]
		public void MembersShownAreTheMembersSaved(string page, string shown, string all, string submit)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/SupportRepresentatives/" + page);
			Assert.Equal("Multiple", Attribute(Element(markup, all), "SelectionMode"));
			string submitTag = Element(markup, submit);
			Assert.StartsWith("selectMembers('" + shown + "', '" + all + "')", Attribute(submitTag, "OnClientClick") ?? Attribute(submitTag, "onclick"));

			var script = new ClientScript(@"var lists = {};
				function select(id, values, chosen) { var l = lists[id] = { options: [], appendChild: function (o) { if (o.list) { o.list.options.splice(o.list.options.indexOf(o), 1); } o.list = this; this.options.push(o); } };
					values.forEach(function (v) { l.appendChild({ value: v, text: v, selected: chosen.indexOf(v) >= 0 }); }); }
				var document = { getElementsByTagName: function () { return []; }, getElementById: function () { return null; }, querySelector: function (s) { return lists[/""(\w+)""/.exec(s)[1]] || null; } };",
				"005_Fenvolia/web/Common/script/cSupport.js");
			script.Run("select('out', ['3', '4'], ['4']); select('" + shown + "', ['1'], []); select('" + all + "', ['1', '2', '3', '4'], ['2']);" +
				"moveMembers('out', '" + shown + "'); selectMembers('" + shown + "', '" + all + "');");
			Assert.Equal("3|1,4|1,4", script.Run("[lists.out, lists['" + shown + "']].map(function (l) { return l.options.map(function (o) { return o.value; }).join(); }).join('|') + '|' + " +
				"lists['" + all + "'].options.filter(function (o) { return o.selected; }).map(function (o) { return o.value; }).join()").ToString());
		}

		/// <summary>
		/// On a page that holds a validator, Mono writes an input button's server click unencoded as a validating
		/// postback whose double quotes end the onclick attribute: the buttons that validate nothing cause no validation,
		/// the page's own or those of a control that the page hosts (through its master page).
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx")]
		[InlineData("Customer/Default.aspx")]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx", "Common/userControls/SelectCustomerDialog.ascx")]
		public void InputButtonsBesideAValidatorCauseNoValidation(string page, string hostedControl = null)
		{
			string markup = Markup(page);
			Assert.Matches("<asp:\\w+Validator ", markup);
			List<string> buttons = Regex.Matches(hostedControl == null ? markup : Markup(hostedControl), "<input [^>]*\\bOnServerClick=[^>]*>").Cast<Match>().Select(m => m.Value).ToList();
			Assert.NotEmpty(buttons);
			Assert.All(buttons, b => Assert.Equal("false", Attribute(b, "CausesValidation")));
		}

		/// <summary>The tabs the code hides or shows by position or finds by text, over their page views.</summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/EditWorkflowTemplate.aspx", "Format", 2, "uxPageViewFormat")]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx", "Format", 2, "uxPageViewFormat")]
		[InlineData("Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx", "Format", 2, "uxPageViewFormat")]
		[InlineData("Desktop/TabbedPages/Configuration/Notifications/CorrespondenceTemplates.aspx", "Associated Categories", 2, "uxPageViewAssociatedCategories")]
		[InlineData("Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx", "Custom Fields", 1, "uxPageViewCustomFields")]
		[InlineData("Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx", "Others To Notify", 2, "uxPageViewOthersToNotify")]
		[InlineData("Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx", "Rep Skills", 3, "uxPageViewRepSkills")]
		[InlineData("Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx", "Group Access", 4, "uxPageViewGroupAccess")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Incident Acknowledgment", -1, "uxPageViewIncidentAcknowledgment")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Incident Approvals", -1, "uxPageViewIncidentApprovals")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Change Approvals", -1, "uxPageViewChangeApprovals")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Incident Auto-Reassignment", -1, "uxPageViewIncidentAutoReassignment")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Change Auto-Reassignment", -1, "uxPageViewChangeAutoReassignment")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Incident Increment Priority", -1, "uxPageViewIncidentIncrementPriority")]
		[InlineData("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", "Change Increment Priority", -1, "uxPageViewChangeIncrementPriority")]
		public void TabsTheCodeFindsShowTheirPages(string page, string text, int index, string pageView)
		{
			string markup = Markup(page);
			var tabs = Regex.Matches(Element(markup, Regex.Match(markup, "<telerik:RadTabStrip ID=\"(\\w+)\"").Groups[1].Value), "<telerik:RadTab Text=\"([^\"]*)\" PageViewID=\"(\\w+)\"").Cast<Match>().ToList();
			Match tab = index < 0 ? tabs.Single(t => t.Groups[1].Value == text) : tabs[index];
			Assert.Equal(text + " " + pageView, tab.Groups[1].Value + " " + tab.Groups[2].Value);
			Assert.Contains("<telerik:RadPageView ID=\"" + pageView + "\"", markup);
		}

		/// <summary>
		/// The lists whose values the code parses, or selects by position as the value: priorities (Low 0 to
		/// Emergency 3), routing methods, customer work-history posting, e-mail delivery priorities, the SLA's
		/// escalation types.
		/// </summary>
		[Fact]
		public void ListsHoldTheValuesTheirCodeParses()
		{
			string incident = Markup("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx");
			var priorities = new[] { IncidentPriority.Low, IncidentPriority.Medium, IncidentPriority.High, IncidentPriority.Emergency }.Select(p => p.ToString());
			Assert.Equal(priorities, ItemValues(Element(incident, "ddlDefaultPriority")));
			Assert.Equal(priorities, ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/IncidentManagement/EditWorkflowTemplate.aspx"), "ddlPriority")));
			Assert.Equal(priorities, ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx"), "ddlPriority")));
			foreach (string list in new[] { "rbGroupBasedRoutingMethod", "rbLocBasedRoutingMethod", "rbNameBasedRoutingMethod", "rbSkillBasedRoutingMethod", "rbLocationBySkillBasedRoutingMethod" })
			{
				Assert.All(ItemValues(Element(incident, list)), v => Assert.True(Enum.IsDefined(typeof(Fenvolia.cSupport.Data.Proxy.Config.RoutingMethod), int.Parse(v))));
				Assert.Contains("Selected=\"True\"", Element(incident, list));
			}
			var postMethods = new[] { CustomerWorkHistoryPostMethod.Disabled, CustomerWorkHistoryPostMethod.Automatically, CustomerWorkHistoryPostMethod.WithReview }.Select(v => v.ToString());
			Assert.Equal(postMethods, ItemValues(Element(incident, "rbCustomerStatusWH")));
			Assert.Equal(postMethods, ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/Purchasing/Purchasing.aspx"), "uxRadioButtonList_IncludeWorkHistoryNotes")));
			foreach (string page in new[] { "AlertCustomNotification", "AssetCustomNotification", "ConfigurationItemCustomNotification" })
			{
				Assert.Equal(new[] { EmailPriority.High, EmailPriority.Normal, EmailPriority.Low }.Select(v => v.ToString()), ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/Notifications/" + page + ".aspx"), "uxRadioButtonList_DeliveryPriority")));
			}
			Assert.Equal(new[] { EscalationTypes.None, EscalationTypes.Reassignment, EscalationTypes.IncrementPriority }.Select(v => v.ToString()), ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx"), "ddlType")));
		}

		/// <summary>The agreement's open days are the WeekDays flags of the boxes checked, read as the save reads them.</summary>
		[Fact]
		public void AgreementDaysAreTheWeekDaysChecked()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx");
			var page = new Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement.ServiceLevelAgreementPage();
			foreach (string day in new[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" })
			{
				var box = new System.Web.UI.HtmlControls.HtmlInputCheckBox { Value = Attribute(Element(markup, "chk" + day + "Enabled"), "value"), Checked = day == "Mon" || day == "Fri" };
				page.GetType().GetField("chk" + day + "Enabled", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, box);
			}
			int days = (int)page.GetType().GetMethod("GetDaysEnabled", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);
			Assert.Equal(WeekDays.Monday | WeekDays.Friday, days);
		}

		/// <summary>
		/// Custom statuses: each page shows its own kind, and the grids hold the columns the code hides and
		/// widens by position (the end-user label third after the row selector and position) and the type list it reads.
		/// </summary>
		[Theory]
		[InlineData("IncidentManagement", "Incident", "LabelOnEud")]
		[InlineData("ProblemManagement", "Problem", "EudLabel")]
		[InlineData("ChangeManagement", "Change", "EudLabel")]
		[InlineData("Purchasing", "Purchase", "EudLabel")]
		[InlineData("ServiceContractManagement", "ServiceContract", "EudLabel")]
		public void CustomStatusesShowThePagesKind(string folder, string kind, string eudLabel)
		{
			string control = Regex.Match(Markup("Desktop/TabbedPages/Configuration/" + folder + "/CustomStatuses.aspx"), "<uc:CustomStatuses [^>]*>").Value;
			Assert.Equal(kind, Attribute(control, "StatusType"));
			Assert.True(Enum.IsDefined(typeof(Fenvolia.cSupport.Web.UI.Common.UserControls.CustomStatuses.CustomStatusType), kind));
			string grid = Element(Element(Markup("Common/userControls/CustomStatuses.ascx"), "uxPanel_" + kind + "Statuses"), "uxGridView_" + kind + "Statuses");
			Assert.Equal(new[] { "Position", "Label", eudLabel }, Regex.Matches(grid, "DataField=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("ID=\"uxDropDownList_StatusType\"", grid);
		}

		/// <summary>The service contract template page has a control for each one its class reads.</summary>
		[Fact]
		public void ServiceContractTemplatePageHoldsItsFields()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/ServiceContractManagement/ServiceContractTemplate.aspx");
			Type page = WebAssembly.GetType(Regex.Match(markup, "Inherits=\"([\\w.]+)\"").Groups[1].Value, true);
			var fields = page.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => typeof(System.Web.UI.Control).IsAssignableFrom(f.FieldType)).ToList();
			Assert.NotEmpty(fields);
			Assert.All(fields, f => Assert.Contains("ID=\"" + f.Name + "\"", markup));
		}

		/// <summary>The dashboards grid's data keys and edit templates, which its row and update handlers read.</summary>
		[Fact]
		public void DashboardsGridHoldsWhatItsHandlersRead()
		{
			string grid = Element(Markup("Desktop/UserControls/Configuration/SupportRepresentatives/DashboardsPage.ascx"), "uxGridView_Dashboards");
			Assert.Equal(new[] { "Identifier", "IsShared", "IsDefault", "AuthorIdentifier" }, Attribute(grid, "DataKeyNames").Split(','));
			Assert.Equal(new[] { "1", "-1" }, ItemValues(Element(grid, "uxDropDownList_Availability")));
			Assert.Contains("ID=\"uxLinkButton_Access\"", grid);
			Assert.Contains("ID=\"uxCheckBox_IsDefault_EditItemTemplate\"", grid);
		}

		/// <summary>
		/// The Yes/No lists that the code reads as "first item means yes" or by the value "1" lead
		/// with Yes ("1") before No ("0").
		/// </summary>
		[Theory]
		[InlineData("Administration/EmailServerAccount.aspx", "rbUseSSL")]
		[InlineData("AssetManagement/Types.aspx", "rblPCAsset")]
		[InlineData("AssetManagement/Types.aspx", "rbTrackMaintInfo")]
		[InlineData("ChangeManagement/ChangeTemplates.aspx", "uxRadioButtonList_AvailableToReps")]
		[InlineData("ChangeManagement/EditWorkflowItem.aspx", "uxRadioButtonList_AppendText")]
		public void YesNoListsLeadWithYes(string page, string list)
		{
			Assert.Equal(new[] { "1", "0" }, ItemValues(Element(Markup("Desktop/TabbedPages/Configuration/" + page), list)));
		}

		/// <summary>
		/// The custom field dialog offers each field type of this version, whose value the save casts
		/// to CustomFieldType, and its Submit and Delete reach their handlers.
		/// </summary>
		[Fact]
		public void CustomFieldDialogOffersThisVersionsTypes()
		{
			string dialog = Markup("Configuration/Options/dialogs/EditCustomField.aspx");
			Assert.Equal(Enum.GetValues(typeof(Fenvolia.cSupport.Data.Proxy.CustomFieldType)).Cast<int>().Select(v => v.ToString()), ItemValues(Element(dialog, "ddlType")));
			Type page = WebAssembly.GetType("Fenvolia.cSupport.Web.UI.Configuration.Options.Dialogs.EditCustomField", true);
			foreach (Match handler in Regex.Matches(dialog, "onserverclick=\"(\\w+)\""))
			{
				Assert.NotNull(page.GetMethod(handler.Groups[1].Value, BindingFlags.Instance | BindingFlags.NonPublic));
			}
		}

		/// <summary>
		/// The asset type's notification tree: a custom notification choice for the owner and the
		/// others of each event that the code reads from the parent node's value.
		/// </summary>
		[Fact]
		public void AssetTypeTreeHoldsEachEventsRecipients()
		{
			string tree = Element(Markup("Desktop/TabbedPages/Configuration/AssetManagement/Types.aspx"), "uxTreeView_CustomNotifications");
			foreach (int notificationEvent in new[] { AssetNotificationEvent.MaintenanceExpirationReminder, AssetNotificationEvent.WarrantyExpirationReminder, AssetNotificationEvent.LowUnitCount })
			{
				Assert.Matches("Value=\"" + notificationEvent + "\"><Nodes><telerik:RadTreeNode Text=\"\\w+\" Value=\"" + AssetNotificationRecipient.Owner + "\"><NodeTemplate><telerik:RadComboBox ID=\"uxDropDownList_CustomNotifications\"[^\\n]*Value=\"" + AssetNotificationRecipient.Other + "\"><NodeTemplate>", tree);
			}
		}

		/// <summary>
		/// The end-user desktop designer: the component list offers each component type, whose value
		/// Add Component parses to EudPortalComponentType, the work item lists (the designer's and
		/// each component's, which loads the rest while it holds one item) the incidents that the
		/// code does not add, and the hidden panel a new dock starts in lies within the dock layout
		/// whose registered docks the add and Submit save; the navigator's tree panel, which the
		/// navigator's code updates itself, updates on demand, and a new link finds its type (Custom)
		/// and each target among their lists' values; the navigation layout choice posts back for its
		/// preview.
		/// </summary>
		[Fact]
		public void DesktopDesignerAddsDocksTheLayoutRegisters()
		{
			string design = Markup("Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx");
			Assert.Equal(new[] { EudPortalComponentType.Headlines, EudPortalComponentType.Faqs, EudPortalComponentType.KnowledgeSearch, EudPortalComponentType.WorkItemViewer, EudPortalComponentType.URLViewer, EudPortalComponentType.Spacer }.Select(v => v.ToString()),
				ItemValues(Element(design, "uxDropDownListHomePageComponents")));
			Assert.Equal(new[] { WorkItemViewerQueryType.Incidents.ToString() }, ItemValues(Element(design, "uxDropDownListWorkItemType")));
			Assert.Equal(new[] { WorkItemViewerQueryType.Incidents.ToString() }, ItemValues(Element(Markup("Desktop/UserControls/Configuration/CustomerManagement/EudPortalComponentControl.ascx"), "uxDropDownListWorkItemType")));
			Assert.Contains("ID=\"RadDockHiddenUpdatePanel\"", Element(design, "RadDockLayout1"));
			Assert.Equal("true", Attribute(Element(design, "uxRadioButtonListNavigationLayout"), "AutoPostBack"));
			string navigator = Markup("Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx");
			Assert.Equal("Conditional", Attribute(Element(navigator, "uxUpdatePanelNavigationTree"), "UpdateMode"));
			Assert.Contains(((int)Fenvolia.cSupport.DomainObjects.EudNavigatorItemType.Custom).ToString(), ItemValues(Element(navigator, "NavigatorItemTypeDropDownList")));
			Assert.Equal(Enum.GetValues(typeof(Fenvolia.cSupport.DomainObjects.EudNavigatorItemTargetType)).Cast<int>().Select(v => v.ToString()), ItemValues(Element(navigator, "NavigatorItemTargetDropDownList")));
		}

		/// <summary>
		/// The impact/urgency mapping grid hides the default columns that are not in use: their cells are
		/// hidden too, so their AutoPostBack check boxes, never posted, are not read as unchecked on
		/// every postback (which reset the default and rebound the grid under an added or edited row).
		/// </summary>
		[Fact]
		public void HiddenGridColumnsHideTheirCells()
		{
			var grid = new Fenvolia.Web.UI.WebControls.FenvoliaGridView { AutoGenerateColumns = false };
			grid.Columns.Add(new System.Web.UI.WebControls.BoundField { DataField = "Length" });
			grid.Columns.Add(new System.Web.UI.WebControls.CheckBoxField { Visible = false });
			grid.DataSource = new[] { "mapping" };
			grid.DataBind();
			Assert.True(grid.Rows[0].Cells[0].Visible);
			Assert.False(grid.Rows[0].Cells[1].Visible);
		}
	}
}
