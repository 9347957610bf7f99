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
		/// the row's identifier, as do the directory integration's synchronization order.
		/// </summary>
		[Fact]
		public void ConfigurationListsHaveTheirRowSelectorAndViews()
		{
			string list = Element(Markup("Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx"), "viwConfigDocuments");
			Assert.Contains("<fwc:RowSelectorColumn", list);
			XElement views = XElement.Load(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Common", "data", "FenvoliaDataGridViews.xml"));
			Assert.Equal("~/Common/data/FenvoliaDataGridViews.xml", Attribute(list, "SourceXML"));
			foreach (string key in new[] { "APPROVAL_CYCLES", "SERVICE_CATALOGS", "CI_RELATIONSHIPS", "CI_TYPES", "SYNC_ORDER" })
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
	}
}
