using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Fenvolia.cSupport.Entities;
using Jint;
using Telerik.Web.UI;
using Xunit;
using WebControls = System.Web.UI.WebControls;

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
				"Desktop/TabbedPages/Configuration/AssetManagement/AssetIntegration.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/Integration.aspx",
				"Desktop/TabbedPages/Configuration/CMDB/CIGroup.aspx",
				"Desktop/TabbedPages/Configuration/AssetManagement/ScanMaintenance.aspx",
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
				"Desktop/TabbedPages/Configuration/Administration/EventLogPage.aspx",
				"Desktop/TabbedPages/Configuration/Administration/Diagnostics.aspx",
				"Desktop/TabbedPages/Configuration/Administration/ImageManagement.aspx",
				"Desktop/TabbedPages/Configuration/Administration/ImageManagementDetails.aspx",
				"Desktop/TabbedPages/Configuration/ChangeManagement/WorkflowTemplates.aspx",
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
				supplied.Add(Attribute(dataSource, "SortParameterName"));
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
		/// The configuration menu opens only pages that open without an ID: the end-user desktop theme builder
		/// stops without the ID its designer passes, so the menu has no entry for it.
		/// </summary>
		[Fact]
		public void ConfigurationMenuOpensNoPageThatNeedsAnId()
		{
			XElement menu = XElement.Load(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Resources", "Data", "Configuration", "Menu.xml"));
			string builder = File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia", "src", "Desktop", "TabbedPages", "Configuration", "CustomerManagement", "EudThemeBuilder.aspx.cs"));
			Assert.Contains("string.IsNullOrEmpty(Request[\"ID\"])", builder);
			Assert.DoesNotContain(menu.Descendants("menuItem"), item => ((string)item.Attribute("url")).Contains("/EudThemeBuilder.aspx"));
		}

		/// <summary>
		/// The configuration home's tiles (each section with its links) and icons (a section's entries): each
		/// list's ItemDataBound handler is wired and its template holds the link that the handler fills, the
		/// tiles' also the repeater of the section's links, each bound to its entry's text and page.
		/// </summary>
		[Fact]
		public void ConfigurationHomeListsHoldTheLinksTheirItemDataBoundFills()
		{
			string tiles = Element(Markup("Desktop/UserControls/Configuration/ConfigurationTiles.ascx"), "uxDataListConfiguration");
			Assert.Equal("DataListConfiguration_ItemDataBound", Attribute(tiles, "OnItemDataBound"));
			Assert.Contains("ID=\"uxHyperLinkSimpleImageButton\"", tiles);
			string links = Element(tiles, "uxRepeaterHyperlinks");
			Assert.Contains("NavigateUrl='<%# Eval(\"Value.Url\") %>' Text='<%# Eval(\"Key\") %>'", links);
			string icons = Element(Markup("Desktop/UserControls/Configuration/ConfigurationIcons.ascx"), "uxRepeaterMenu");
			Assert.Equal("RepeaterMenu_ItemDataBound", Attribute(icons, "OnItemDataBound"));
			Assert.Contains("ID=\"uxHyperlinkSimpleImageButton\"", icons);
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
		[InlineData("Desktop/TabbedPages/Configuration/AssetManagement/Types.aspx", "txtCustFieldCollID", "0")]
		[InlineData("Desktop/TabbedPages/Configuration/AssetManagement/ScanDefinitions.aspx", "uxHiddenField_Identifier", "0")]
		public void ParsedFieldsStartAsNumbers(string page, string field, string value)
		{
			string tag = Element(Markup(page), field);
			Assert.Equal(value, Attribute(tag, "Value") ?? Attribute(tag, "value"));
		}

		/// <summary>
		/// A purchase template's requested by, recipient and bill to, chosen into their customer's or rep's
		/// field, show their names at once (the recipient's customer through its own handler, which fills them too).
		/// </summary>
		[Fact]
		public void PurchaseTemplatePeopleShowTheirNamesWhenChosen()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx");
			foreach (string field in new[] { "CustomerRequestedById", "RepRequestedById", "RepRecipientId", "CustomerBillToId", "RepBillToId" })
			{
				Assert.Equal("uxHiddenField_ImportantPerson_ValueChanged", Attribute(Element(markup, "uxHiddenField_" + field), "OnValueChanged"));
			}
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
		/// The agents' asset type mapping: its link opens the dialog, which holds Close and the update panel that a template's
		/// choice refreshes (so conditional) around the grid and the current asset type. A row names its asset type and
		/// template, its template link puts the asset type in that field and opens the template picker (whose choice posts
		/// inside its own update panel), and its Clear passes the asset type to the clear command.
		/// </summary>
		[Fact]
		public void AgentsAssetTypeMappingChoosesAndClearsEachTypesTemplate()
		{
			string agents = Markup("Desktop/TabbedPages/Configuration/Administration/Agents.aspx");
			string dialog = Element(agents, "uxDialog_AssetTypeMapping"), panel = Element(dialog, "uxUpdatePanel_AssetTypeMapping"), grid = Element(panel, "uxGridView_AssetTypeCITemplateMapping");
			Assert.Equal("Conditional", Attribute(panel, "UpdateMode"));
			Assert.Contains("ID=\"uxHiddenField_CurrentAssetType\"", panel);
			Assert.Contains("ID=\"uxButton_CloseAssetTypeMappingDialog\"", dialog);
			Assert.Contains("ID=\"uxConfigurationItemSelect_AssetTypeMappingSelection\"", Element(Element(agents, "uxDialog_ConfigurationItemTemplateSelect"), "uxUpdatePanel_ConfigurationItemTemplateSelect"));
			Assert.Contains("<%# Eval(\"Key.Type\") %>", grid);
			Assert.Contains("onclick=\"document.getElementById('<%# uxHiddenField_CurrentAssetType.ClientID %>').value = '<%# Eval(\"Key.Identifier\") %>'; FenvoliaDialog.open('<%# uxDialog_ConfigurationItemTemplateSelect.ClientID %>');", grid);
			Assert.Contains("Eval(\"Value.Name\")", grid);
			Assert.Contains("<asp:LinkButton ID=\"uxLinkButton_ClearCITemplate\" runat=\"server\" CommandArgument='<%# Eval(\"Key.Identifier\") %>' OnCommand=\"uxLinkButton_ClearCITemplate_Command\"", grid);
			var page = new ClientScript("var opened = []; var FenvoliaDialog = { P_uxDialog_AssetTypeMapping: {}, open: function (id) { opened.push(id); } };");
			page.Run(Regex.Match(agents, "<script type=\"text/javascript\">([\\s\\S]*?)</script>").Groups[1].Value);
			Assert.False(page.Run("(function () { " + Attribute(Element(agents, "uxLinkButton_CIAutoCreateAssetTypeMapping"), "OnClientClick") + " })()").AsBoolean());
			Assert.Equal("P_uxDialog_AssetTypeMapping", page.Run("opened.join()").AsString());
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
		[InlineData("Desktop/TabbedPages/Configuration/CustomerManagement/CompanyRelationshipLabels.aspx", "uxLinkButton_DeleteLabel", "uxLinkButton_Delete_Click")]
		[InlineData("Desktop/UserControls/Configuration/IncidentManagement/CategoriesTreeView.ascx", "uxLinkButton_AddEudAccessSingle", "uxLinkButton_AddEUDAccess_Click")]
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
		[InlineData("SupportRepresentatives.aspx", "lbGroupInDisplay", "lbGroupIn", "uxButton_SaveImage")]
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
		[InlineData("Desktop/TabbedPages/Configuration/ChangeManagement/EditWorkflowItem.aspx", "Format", 2, "uxPageViewFormat")]
		[InlineData("Desktop/TabbedPages/Configuration/ChangeManagement/ChangeTemplates.aspx", "Format", 2, "uxPageViewFormat")]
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
		/// Every recipient list the agreement's save reads holds recipients: each value one IncidentNotificationRecipient
		/// bit, among them the customer and CC bits that the code strips while others to notify is off, and a list box
		/// takes several, as the code selects each bit of the mask.
		/// </summary>
		[Fact]
		public void AgreementRecipientListsHoldTheRecipientsTheCodeReads()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx");
			string code = string.Concat(Directory.GetFiles(Path.Combine(ClientScript.Repo, "005_Fenvolia", "src", "cSupport", "Web", "Desktop", "TabbedPages", "Configuration", "SLAManagement"), "*.cs").Select(File.ReadAllText));
			var bits = typeof(IncidentNotificationRecipient).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral && f.FieldType == typeof(int)).Select(f => (int)f.GetValue(null)).Where(v => v != 0).ToList();
			var lists = Regex.Matches(code, "GetSelectedNotifRecipients\\(\\s*((?:ux|lb)\\w+)\\)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
			Assert.Equal(88, lists.Count);
			foreach (string list in lists)
			{
				string element = Element(markup, list);
				var values = ItemValues(element).Select(int.Parse).ToList();
				Assert.All(values, v => Assert.Contains(v, bits));
				Assert.Subset(new HashSet<int>(values), new HashSet<int> { IncidentNotificationRecipient.Customer, IncidentNotificationRecipient.IncidentCustomerOthers, IncidentNotificationRecipient.IncidentAssigneeOthers });
				Assert.True(!element.StartsWith("<asp:ListBox") || Attribute(element, "SelectionMode") == "Multiple", list);
			}
		}

		/// <summary>
		/// The agreement's View Summary shows the summary alone, whose labels (all in its panel) name the change
		/// recipients ticked in the view that was shown, "No recipients selected." where none is; the plain lists,
		/// which the save reads while View All is hidden, hold the same ticks.
		/// </summary>
		[Fact]
		public void AgreementSummaryNamesTheRecipientsTicked()
		{
			string tab = Element(Markup("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx"), "uxPageViewChangeNotifications");
			Assert.Equal("uxLinkButton_ViewSummary_Click", Attribute(Element(tab, "uxLinkButton_ViewSummary"), "OnClick"));
			string code = File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia", "src", "cSupport", "Web", "Desktop", "TabbedPages", "Configuration", "SLAManagement", "ServiceLevelAgreementPage.Helpers.aspx.cs"));
			Assert.All(Regex.Matches(code, "BuildSummary\\(\\w+, (\\w+)\\)").Cast<Match>(), label => Assert.Contains("ID=\"" + label.Groups[1].Value + "\"", Element(tab, "uxPanel_SelectionSummary")));

			// The tab's panels, lists, labels and boxes as its markup declares them.
			var page = new Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.SLAManagement.ServiceLevelAgreementPage();
			Func<string, FieldInfo> field = id => page.GetType().GetField(id, BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Match tag in Regex.Matches(tab, "<asp:(Panel|CheckBoxList|Label|TextBox) ID=\"(\\w+)\"[^>]*>"))
			{
				WebControls.WebControl made = tag.Groups[1].Value == "Panel" ? new WebControls.Panel { Visible = Attribute(tag.Value, "Visible") != "false" }
					: tag.Groups[1].Value == "Label" ? new WebControls.Label { Text = Attribute(tag.Value, "Text") }
					: tag.Groups[1].Value == "TextBox" ? (WebControls.WebControl)new WebControls.TextBox() : new WebControls.CheckBoxList();
				foreach (Match item in Regex.Matches(made is WebControls.CheckBoxList ? Element(tab, tag.Groups[2].Value) : "", "<asp:ListItem Value=\"(\\d+)\" Text=\"([^\"]*)\""))
				{
					((WebControls.CheckBoxList)made).Items.Add(new WebControls.ListItem(System.Net.WebUtility.HtmlDecode(item.Groups[2].Value), item.Groups[1].Value));
				}
				field(tag.Groups[2].Value).SetValue(page, made);
			}
			T Control<T>(string id) => (T)field(id).GetValue(page);
			Action<string> click = handler => page.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, new object[] { page, EventArgs.Empty });

			// Ticked in the single view, then in View All, then summed up from View All.
			Control<WebControls.CheckBoxList>("uxCheckBoxList_Creation").Items.FindByText("Author").Selected = true;
			click("uxLinkButton_ViewAll_Click");
			Control<WebControls.CheckBoxList>("uxCheckBoxList_DueDate1").Items.FindByText("Customer").Selected = true;
			Control<WebControls.CheckBoxList>("uxCheckBoxList_DueDate1").Items.FindByText("Assignee (via email)").Selected = true;
			click("uxLinkButton_ViewSummary_Click");

			Assert.Equal(new[] { false, false, true }, new[] { "uxPanel_ViewSingle", "uxPanel_ViewAll", "uxPanel_SelectionSummary" }.Select(p => Control<WebControls.Panel>(p).Visible));
			Assert.Equal("Author", Control<WebControls.Label>("uxLabel_CreationSelectionSummary").Text);
			Assert.Equal("Customer, Assignee (via email)", Control<WebControls.Label>("uxLabel_DueDateSelectionSummary").Text);
			Assert.Equal("No recipients selected.", Control<WebControls.Label>("uxLabel_ClosedSelectionSummary").Text);
			Assert.Equal(new[] { "2", "4" }, Control<WebControls.CheckBoxList>("uxCheckBoxList_DueDate").Items.Cast<WebControls.ListItem>().Where(i => i.Selected).Select(i => i.Value));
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
		/// The designer's service catalog, change template and purchase template lists, which its code binds to the
		/// entities themselves, show each one's name and hold its identifier, which a link's save parses as its template.
		/// </summary>
		[Fact]
		public void DesktopDesignerCatalogAndTemplateListsShowNamesAndHoldIdentifiers()
		{
			string navigator = Markup("Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx");
			var lists = new Dictionary<string, EntityBase>
			{
				{ "NavigatorItemServiceCatalogDropDownList", new ServiceCatalog { Name = "Hardware" } },
				{ "NavigatorItemChangeTemplateDropDownList", new ChangeTemplate { Name = "Hardware" } },
				{ "NavigatorItemChangeHierarchyTemplateDropDownList", new ChangeTemplate { Name = "Hardware" } },
				{ "NavigatorItemPurchaseTemplateDropDownList", new PurchaseTemplate { Name = "Hardware" } },
			};
			foreach (var list in lists)
			{
				string tag = Element(navigator, list.Key);
				var dropDown = new System.Web.UI.WebControls.DropDownList { DataTextField = Attribute(tag, "DataTextField"), DataValueField = Attribute(tag, "DataValueField") };
				dropDown.DataSource = new[] { list.Value };
				dropDown.DataBind();
				Assert.Equal("Hardware", dropDown.Items[0].Text);
				Assert.Equal(list.Value.Identifier, int.Parse(dropDown.Items[0].Value));
			}
		}

		/// <summary>
		/// The designer's Known Issues link, whose Detail Page Title the form shows: the title typed there is what the
		/// link keeps once another node is clicked or the menu is saved.
		/// </summary>
		[Fact]
		public void DesktopDesignerKeepsTheDetailPageTitleOfAKnownIssuesLink()
		{
			Type type = typeof(Fenvolia.Desktop.UserControls.Configuration.CustomerManagement.EUDNavigatorTreeView);
			object navigator = Activator.CreateInstance(type);
			var item = new Fenvolia.cSupport.DomainObjects.EudNavigatorItem { Type = Fenvolia.cSupport.DomainObjects.EudNavigatorItemType.KnownIssues };
			string known = ((int)Fenvolia.cSupport.DomainObjects.EudNavigatorItemType.KnownIssues).ToString();
			var controls = new Dictionary<string, object>
			{
				{ "_lastSelectednavigatorItem", item },
				{ "NavigatorItemLabelTextBox", new WebControls.TextBox { Text = "Known Issues" } },
				{ "NavigatorItemTargetDropDownList", new WebControls.DropDownList { Items = { "0" } } },
				{ "uxRadComboBox_Icon", new RadComboBox() },
				{ "NavigatorItemPageTitleTextBox", new WebControls.TextBox { Text = "Known Issues" } },
				{ "NavigatorItemDetailPageTitleTextBox", new WebControls.TextBox { Text = "Outage" } },
				{ "NavigatorItemTypeDropDownList", new WebControls.DropDownList { Items = { known } } },
				{ "uxToggleButtonNavigatorItemEnabled", new Fenvolia.Desktop.UserControls.Configuration.ToggleButton() },
			};
			foreach (var control in controls)
			{
				type.GetField(control.Key, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(navigator, control.Value);
			}

			type.GetMethod("UpdateLastSelectedNavigatorItem", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(navigator, null);

			Assert.Equal("Outage", item.DetailPageTitle);
		}

		/// <summary>
		/// The configuration-item type's relationship and status grids: the Position column is a drop-down
		/// of the positions 1 to the grid's row count (its own data source's), the row's position chosen, that
		/// posts back to the handler moving the row from the position it keeps as a data key.
		/// </summary>
		[Theory]
		[InlineData("uxGridView_Relationships", "uxDropDownList_Position")]
		[InlineData("uxGridView_Statuses", "uxDropDownList_StatusPosition")]
		public void ConfigurationItemTypePositionListsMoveTheirRow(string grid, string list)
		{
			string markup = Element(Markup("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx"), grid);
			Assert.Contains("Position", Attribute(markup, "DataKeyNames").Split(','));
			string position = Regex.Match(markup, "<asp:TemplateField HeaderText=\"Position\"[\\s\\S]*?</asp:TemplateField>").Value;
			string tag = Regex.Match(position, "<asp:DropDownList ID=\"" + list + "\"[^\\n]*?/>").Value;
			Assert.Equal("true", Attribute(tag, "AutoPostBack"));
			Assert.Equal(list + "_SelectedIndexChanged", Attribute(tag, "OnSelectedIndexChanged"));
			Assert.Contains("Enumerable.Range(1, ((ICollection)" + Attribute(markup, "DataSourceID") + ".Select()).Count)", tag);
			Assert.Contains("SelectedValue='<%# Eval(\"Position\") %>'", tag);
		}

		/// <summary>
		/// The configuration-item type's icon picker: each image item made in code carries, from the picker's
		/// item template, a delete button whose command argument is the item's value (the image's identifier)
		/// and that shows as the item's DisplayValue says (hidden for the default images).
		/// </summary>
		[Fact]
		public void ConfigurationItemTypeIconsCarryTheirDeleteButton()
		{
			string picker = Element(Markup("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx"), "uxRadComboBox_Icon");
			string button = Regex.Match(picker, "<ItemTemplate>.*(<asp:ImageButton ID=\"uxImageButton_DeleteImage\".*?/>).*</ItemTemplate>").Groups[1].Value;
			Assert.NotNull(typeof(RadComboBox).GetProperty("ItemTemplate"));
			Assert.Contains("OnCommand=\"uxImageButton_DeleteImage_OnCommand\"", button);
			Assert.Contains("CommandArgument='<%# Container.Value %>'", button);
			Assert.Contains("Container.Attributes[\"DisplayValue\"]", button);
		}

		/// <summary>
		/// A change template's or workflow step's mapping list and category picker post back from a new
		/// one too: the route method that every postback parses starts at Default (-1), a mapping's link
		/// hands its row's Identifier to uxGridView_Mapping_Command and the picker's choice reaches
		/// CategorySelection_ValueChanged.
		/// </summary>
		[Theory]
		[InlineData("ChangeTemplates.aspx")]
		[InlineData("EditWorkflowItem.aspx")]
		public void ChangeTemplateMappingAndCategoryPostBackFromANewOne(string page)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/ChangeManagement/" + page);
			Assert.Contains("<asp:ListItem Value=\"-1\" Selected=\"True\">", Element(markup, "rbRouteMethod"));
			string select = Regex.Match(Element(markup, "uxGridView_Mappings"), "<asp:LinkButton ID=\"uxLinkButton_SelectMapping\".*?/>").Value;
			Assert.Contains(" OnCommand=\"uxGridView_Mapping_Command\"", select);
			Assert.Contains(" CommandArgument='<%# Eval(\"Identifier\") %>'", select);
			Assert.Equal("CategorySelection_ValueChanged", Attribute(Element(markup, "uxCategorySelect"), "OnCategorySelectionChanged"));
		}

		/// <summary>
		/// A category picker's root with children opens (its node takes the ExpandMode of its CategoryNode), and
		/// so does a child with children: an opened node's children come from its NodeExpand handler.
		/// </summary>
		[Fact]
		public void CategoryPickerRootsAndChildrenWithChildrenOpen()
		{
			string tree = Element(Markup("Common/userControls/CategorySelect.ascx"), "uxTreeView_Categories");
			Assert.Contains("<telerik:RadTreeNodeBinding ExpandModeField=\"ExpandMode\" />", tree);
			Assert.Equal("uxTreeView_Categories_NodeExpand", Attribute(tree, "OnNodeExpand"));
		}

		/// <summary>
		/// A work item without a category writes its picker's field back as 0 on a partial postback, while the browser
		/// keeps it empty: the next postback's change of the field to none names no category (and the save goes on).
		/// </summary>
		[Fact]
		public void CategoryPickerFieldChangedToNoneNamesNoCategory()
		{
			var picker = new Fenvolia.Common.userControls.CategorySelect();
			var field = new System.Web.UI.WebControls.HiddenField { Value = "" };
			picker.GetType().GetField("CategorySelect_uxHiddenFieldCategoryID", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(picker, field);

			Assert.Null(Record.Exception(() => picker.GetType().GetMethod("CategorySelect_uxHiddenFieldCategoryID_ValueChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(picker, new object[] { field, EventArgs.Empty })));
		}

		/// <summary>
		/// The category list picker chooses several categories: its CategorySelect is multi-selecting, and each
		/// click (or tick of its box) adds the category to the list that Submit reads (a second click takes it
		/// off) without posting; the picker sits in the dialog's update panel, so opening a node keeps it open.
		/// </summary>
		[Fact]
		public void MultiCategoryPickerKeepsEachCategoryClicked()
		{
			string picker = Element(Element(Markup("Desktop/UserControls/Configuration/CustomerManagement/uxMultiCategorySelector.ascx"), "uxUpdatePanelFenvoliaDialogS"), "uxcs_Categories");
			Assert.Equal("true", Attribute(picker, "AllowMultiSelection"));
			Assert.Equal("CategorySelect.NodeClicking", Attribute(Element(Markup("Common/userControls/CategorySelect.ascx"), "uxTreeView_Categories"), "OnClientNodeChecked"));
			var page = new ClientScript("var fields = { c_CategorySelect_HiddenFieldAllowMultipleSelection: { value: 'true' } }, cancelled = [];" +
				"var document = { getElementById: function (id) { return fields[id] || (fields[id] = { value: '' }); } };" +
				"function click(id) { CategorySelect.NodeClicking({ get_id: function () { return 'c_uxTreeView_Categories'; } }, { set_cancel: function (c) { cancelled.push(c); }, get_node: function () {" +
				" return { get_value: function () { return id; }, get_text: function () { return id; }, get_element: function () { return { querySelector: function () { return null; } }; } }; } }); }",
				"005_Fenvolia/web/Common/userControls/CategorySelect.ascx.js");
			Assert.Equal("9,12 true,true,true,true", page.Run("click('4'); click('9'); click('12'); click('4'); fields.c_CategorySelect_uxHiddenFieldMultCategoryIDs.value + ' ' + cancelled.join()").AsString());
		}

		/// <summary>
		/// The relationship labels are edited in their row: its Edit link opens the Label and Position
		/// boxes whose new values the RowUpdating handler saves under the row's Identifier, and the data
		/// source's Selected handler adds the new label's row.
		/// </summary>
		[Fact]
		public void RelationshipLabelsAreEditedInTheirRow()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/CustomerManagement/CompanyRelationshipLabels.aspx");
			string grid = Element(markup, "uxGridView_Labels");
			Assert.Equal("uxGridView_RelationshipLabels_RowUpdating", Attribute(grid, "OnRowUpdating"));
			Assert.Equal("Identifier", Attribute(grid, "DataKeyNames"));
			Assert.Equal(new[] { "Label", "Position" }, Regex.Matches(grid, "<asp:BoundField DataField=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Contains("<asp:CommandField ShowEditButton=\"true\"", grid);
			Assert.Equal("uxObjectDataSource_Labels_Selected", Attribute(Element(markup, "uxObjectDataSource_RelationshipLabels"), "OnSelected"));
		}

		/// <summary>
		/// The theme builder's preview follows each edit: every colour picker the page holds and the box
		/// beside it post their change to ColorChanged, the header height and navigation width to ValueChanged.
		/// </summary>
		[Fact]
		public void ThemeBuilderEditsPostBackToThePreview()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx");
			var pickers = typeof(Fenvolia.Desktop.TabbedPages.Configuration.CustomerManagement.EudThemeBuilder).GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(RadColorPicker)).ToList();
			Assert.Equal(12, pickers.Count);
			foreach (string colour in pickers.Select(f => f.Name.Substring("uxRadColorPicker_".Length)))
			{
				foreach (string tag in new[] { Element(markup, "uxRadColorPicker_" + colour), Element(markup, "uxTextBox_" + colour) })
				{
					Assert.Equal("true", Attribute(tag, "AutoPostBack"));
					Assert.Equal("ColorChanged", Attribute(tag, "OnColorChanged") ?? Attribute(tag, "OnTextChanged"));
				}
			}
			foreach (string box in new[] { "uxTextBox_HeaderHeight", "uxTextBox_NavigationWidth" })
			{
				Assert.Equal("true", Attribute(Element(markup, box), "AutoPostBack"));
				Assert.Equal("ValueChanged", Attribute(Element(markup, box), "OnTextChanged"));
			}
		}

		/// <summary>
		/// The theme builder's Manage Single lists the sections in the order its handler reads them (header,
		/// title, breadcrumb, body, navigation section, navigation link), posts a choice back, and each
		/// section's place holder holds that section's settings.
		/// </summary>
		[Fact]
		public void ThemeBuilderManageSingleShowsTheChosenSection()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx"), list = Element(markup, "uxDropDownList_ManageStyles");
			Assert.Equal("Header,Title,Breadcrumb,Body,NavigationSection,NavigationLink", string.Join(",", ItemValues(list)));
			Assert.Equal("true", Attribute(list, "AutoPostBack"));
			Assert.Contains(list, Element(markup, "uxPlaceHolder_ManageStyle"));
			foreach (string[] section in new[] { new[] { "Header", "uxTextBox_HeaderHeight" }, new[] { "Title", "uxTextBox_TitleFont" }, new[] { "Breadcrumb", "uxTextBox_BreadcrumbBG" }, new[] { "Body", "uxTextBox_BodyBG" }, new[] { "NavigationSection", "uxTextBox_NavBG" }, new[] { "NavigationLink", "uxTextBox_NavContentFont" } })
			{
				Assert.Contains("ID=\"" + section[1] + "\"", Element(markup, "uxPlaceHolder_" + section[0]));
			}
		}

		/// <summary>
		/// The theme builder publishes a saved theme through the client endpoint FileUploadServiceEndPoint:
		/// web.config holds it for the upload contract, named so that Type.GetType finds the contract (Mono's
		/// WCF otherwise scans every loaded assembly and fails on the business layer's workflow types).
		/// </summary>
		[Fact]
		public void ThemeBuilderFindsTheUploadServiceEndpoint()
		{
			XElement config = XElement.Load(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "web.config"));
			XElement endpoint = config.Elements("system.serviceModel").Elements("client").Elements("endpoint").Single(e => (string)e.Attribute("name") == "FileUploadServiceEndPoint");
			var contract = typeof(Fenvolia.cSupport.Web.FileUploadService.IFileUploadService).GetCustomAttribute<System.ServiceModel.ServiceContractAttribute>();
			Assert.Equal(contract.ConfigurationName, (string)endpoint.Attribute("contract"));
			Assert.Equal(typeof(Fenvolia.cSupport.Web.FileUploadService.IFileUploadService), Type.GetType(contract.ConfigurationName));
		}

		/// <summary>The client scripts written in a page's markup.</summary>
		private static string Scripts(string path)
		{
			return string.Join("\n", Regex.Matches(Markup(path), "<script type=\"text/javascript\">(.*?)</script>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Groups[1].Value));
		}

		/// <summary>
		/// A custom field saved in a collection made for it (an asset type's first field): the dialog hands
		/// that collection to the list that opened it, which shows it and gives it to its page's txtCustFieldCollID.
		/// </summary>
		[Fact]
		public void CustomFieldCollectionMadeForAListReachesTheListAndItsPage()
		{
			var dialog = new ClientScript("var handed = null, closed = false; window.opener = { showCustomFieldCollection: function (id) { handed = id; } }; window.close = function () { closed = true; };" +
				"var document = { getElementById: function () { return { value: '7', options: [1] }; } };");
			dialog.Run(Scripts("Configuration/Options/dialogs/EditCustomField.aspx"));
			Assert.Equal("7 true", dialog.Run("finishOK(); handed + ' ' + closed").AsString());
			var list = new ClientScript("var page = { id: 'ctl00_P_txtCustFieldCollID', value: '0' }; parent = { document: { getElementsByTagName: function () { return [page]; } } };" +
				"var location = { pathname: '/Rep/Configuration/Options/Resources/CustomFieldsIframe.aspx', search: '?ID=0&height=330', href: '' };");
			list.Run(Scripts("Configuration/Options/Resources/CustomFieldsIframe.aspx"));
			Assert.Equal("7 /Rep/Configuration/Options/Resources/CustomFieldsIframe.aspx?ID=7&height=330", list.Run("showCustomFieldCollection('7'); page.value + ' ' + location.href").AsString());
		}

		/// <summary>The assets chosen in an asset group's Add Assets dialog go to New Assets, which posts them.</summary>
		[Fact]
		public void AssetsChosenForAGroupArePostedByNewAssets()
		{
			var group = new ClientScript("var field = { value: '' }, button = { clicks: 0, click: function () { this.clicks++; } };" +
				"var document = { querySelector: function (s) { return s.indexOf('txtNewAssets') > 0 ? field : s.indexOf('btnNewAssets') > 0 ? button : null; } };");
			group.Run(Scripts("Desktop/TabbedPages/Configuration/AssetManagement/AssetGroup.aspx"));
			Assert.Equal("4,9 1", group.Run("handleAssetSelection('4,9'); field.value + ' ' + button.clicks").AsString());
		}

		/// <summary>
		/// The configuration-item statuses' grid: its rows keyed by identifier for the row selector that
		/// Delete reads and the Edit command whose row key the editing handler reads.
		/// </summary>
		[Fact]
		public void ConfigurationItemStatusesAreKeyedForEditAndDelete()
		{
			string grid = Element(Markup("Desktop/TabbedPages/Configuration/CMDB/CustomStatuses.aspx"), "uxGridView_AllStatuses");
			Assert.Equal("Identifier", Attribute(grid, "DataKeyNames"));
			Assert.Equal("Identifier", Attribute(grid, "RowSelectorDataKeyName"));
			Assert.Equal("true", Attribute(grid, "AutoGenerateRowSelector"));
			Assert.Contains("CommandName=\"Edit\"", grid);
			Assert.Equal("uxGridView_AllStatuses_RowEditing", Attribute(grid, "OnRowEditing"));
		}

		/// <summary>
		/// A navigator node dropped on another: NodeDrop is told how it was dropped and the item it left
		/// (-1 for the root), and the node moves under the one it was dropped on, but not under itself.
		/// </summary>
		[Fact]
		public void NavigatorNodeDroppedMovesUnderItsTarget()
		{
			var navigator = new ClientScript(@"
var fields = { uxActualDropPosition: { value: '' }, uxDraggedNodeOriginalParentNodeValue: { value: '' } }, moves = [], committed = 0;
var document = { readyState: 'complete', querySelector: function (s) { var m = /_(\w+)""\]$/.exec(s); return m ? fields[m[1]] || null : null; } };
var tree = { trackChanges: function () { moves = []; }, commitChanges: function () { committed = moves.length; } };
function node(value, parent) { var n = { get_value: function () { return value; }, get_parent: function () { return parent; } }; n.get_nodes = function () { return { add: function (c) { moves.push(c.get_value() + '>' + value); } }; }; return n; }
var root = node('-1', tree), a = node('A', root), b = node('B', root), link = node('L', a);
function drop(source, dest) { var cancel = false; navigatorNodeDropping(tree, { get_sourceNode: function () { return source; }, get_destNode: function () { return dest; }, get_dropPosition: function () { return 'over'; }, set_cancel: function (c) { cancel = c; } }); return cancel; }",
				"005_Fenvolia/web/Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx.js");
			Assert.Equal("false over A L>B 1", navigator.Run("var c = drop(link, b); c + ' ' + fields.uxActualDropPosition.value + ' ' + fields.uxDraggedNodeOriginalParentNodeValue.value + ' ' + moves.join() + ' ' + committed").AsString());
			Assert.Equal("-1", navigator.Run("drop(a, b); fields.uxDraggedNodeOriginalParentNodeValue.value").AsString());
			Assert.True(navigator.Run("moves = []; drop(a, link) && moves.length == 0").AsBoolean());
		}

		/// <summary>
		/// A serial approval cycle's approvers take their order from a drop-down in the column the code
		/// hides for concurrent cycles (Columns[1]): it posts back to the handler that updates its row and
		/// binds the Sequence whose old and new values the updating handler reads, and the grid has no data
		/// key that the data source's Update(sequence) would not take. FenvoliaGridView updates that row
		/// though it isn't in edit mode, with the order bound to it as old value and the one chosen as new.
		/// </summary>
		[Fact]
		public void ApproverOrderListUpdatesItsRow()
		{
			string grid = Element(Markup("Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx"), "uxGridView_Approvers");
			Assert.Matches("<Columns>\\s*<asp:TemplateField [^\\n]*ID=\"uxDropDownList_Order\"[^\\n]*SelectedValue='<%# Bind\\(\"Sequence\"\\) %>' AutoPostBack=\"true\" OnSelectedIndexChanged=\"uxDropDownList_Order_SelectedIndexChanged\"", grid);
			Assert.Null(Attribute(grid, "DataKeyNames"));

			var gridView = new Fenvolia.Web.UI.WebControls.FenvoliaGridView { AutoGenerateColumns = false, DataSource = new[] { new { Sequence = 1 }, new { Sequence = 2 }, new { Sequence = 3 } } };
			gridView.Columns.Add(new System.Web.UI.WebControls.TemplateField { ItemTemplate = new System.Web.UI.CompiledBindableTemplateBuilder(cell =>
			{
				var order = new System.Web.UI.WebControls.DropDownList { ID = "order", DataSource = new[] { 1, 2, 3 } };
				order.DataBinding += (sender, e) => order.SelectedValue = System.Web.UI.DataBinder.Eval(((System.Web.UI.WebControls.GridViewRow)order.NamingContainer).DataItem, "Sequence").ToString();
				cell.Controls.Add(order);
			}, cell => new System.Collections.Specialized.OrderedDictionary { { "Sequence", ((System.Web.UI.WebControls.DropDownList)cell.FindControl("order")).SelectedValue } }) });
			gridView.DataBind();
			((System.Web.UI.WebControls.DropDownList)gridView.Rows[2].FindControl("order")).SelectedValue = "1";
			System.Web.UI.WebControls.GridViewUpdateEventArgs updating = null;
			gridView.RowUpdating += (sender, e) => updating = e;
			gridView.UpdateRow(2, false);
			Assert.Equal(new object[] { "3", "1" }, new[] { updating.OldValues["Sequence"], updating.NewValues["Sequence"] });
		}

		/// <summary>
		/// A diagnosis report: the title and comments of a new one in the create placeholder, a report made or
		/// opened with its print, e-mail and delete in the view placeholder, hidden until the page shows it.
		/// </summary>
		[Fact]
		public void DiagnosticsShowsTheNewReportFormOrTheReport()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/Administration/Diagnostics.aspx");
			string create = Element(markup, "uxPlaceHolder_Create"), view = Element(markup, "uxPlaceHolder_View");
			Assert.All(new[] { "uxTextBox_Title", "uxTextBox_Comments", "uxButton_Create" }, id => Assert.Contains("ID=\"" + id + "\"", create));
			Assert.All(new[] { "uxLinkButton_Delete", "tdDiagnosisReport", "tdDiagnosisTable", "uxHiddenField_EmailTo", "uxButton_SendEmail" }, id => Assert.Matches("(?i)\\bid=\"" + id + "\"", view));
			Assert.Equal("false", Attribute(view, "Visible"));
		}

		/// <summary>
		/// Custom numbers: the generation method leads with automatic ("1"), as the save reads item 0; the
		/// date prefixes and suffixes are the fix types' values; each list the load selects in starts with a selection.
		/// </summary>
		[Fact]
		public void CustomNumberListsHoldTheValuesTheCodeReads()
		{
			string control = Markup("Desktop/UserControls/Configuration/CustomNumberConfig.ascx");
			Assert.Equal(new[] { "1", "0" }, ItemValues(Element(control, "uxRBLCustomNumberGenMethod")));
			foreach (string list in new[] { "uxRBLPrefix", "uxRBLSuffix" })
			{
				Assert.Equal(new[] { CustomNumberFixTypes.DayMonthYear, CustomNumberFixTypes.MonthYear, CustomNumberFixTypes.Year }.Select(v => v.ToString()), ItemValues(Element(control, list)));
			}
			foreach (string list in new[] { "uxRBLCustomNumberGenMethod", "uxRBLPrefixType", "uxSuffixType", "uxRBLPrefix", "uxRBLSuffix" })
			{
				Assert.Contains("Selected=\"True\"", Element(control, list));
			}
		}

		/// <summary>
		/// Images: Add Folder and Insert Image open the upload dialog on the tree's selected folder, which shows
		/// the folder or the image panel and takes that folder; the tree edits, drags and drops.
		/// </summary>
		[Fact]
		public void ImageDialogOpensOnTheSelectedFolder()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/Administration/ImageManagement.aspx");
			string tree = Element(markup, "uxTreeView_ImageDirectories");
			Assert.Equal("true true", Attribute(tree, "EnableDragAndDrop") + " " + Attribute(tree, "AllowNodeEditing"));
			Assert.Equal("return openImageDialog('folder');", Attribute(Element(markup, "uxLinkButton_AddFolder"), "OnClientClick"));
			var page = new ClientScript("var opened, cSupportRoot = '/Rep/', document = { querySelector: function () { return { getAttribute: function () { return '7'; } }; } };" +
				"window.open = function (url) { opened = url; };" + Scripts("Desktop/TabbedPages/Configuration/Administration/ImageManagement.aspx"));
			string url = page.Run("openImageDialog('folder'); opened").AsString();
			Assert.Equal("/Rep/EditorDialogs/FENVOLIAUploadDialog.aspx?mode=folder&folder=7", url);
			string dialog = Markup("EditorDialogs/FENVOLIAUploadDialog.aspx");
			var shown = new ClientScript("var fields = {}, loaded; window.location = { search: '" + url.Substring(url.IndexOf('?')) + "' }; window.addEventListener = function (e, f) { loaded = f; };" +
				"var document = { querySelector: function (s) { var id = /\\$=\"(\\w+)\"/.exec(s)[1]; return fields[id] || (fields[id] = { value: '', style: {} }); } };" +
				Scripts("EditorDialogs/FENVOLIAUploadDialog.aspx"));
			Assert.Equal("7 none", shown.Run("loaded(); fields.uxHiddenField_SelectedFolder.value + ' ' + fields.uxPanel_Image.style.display").AsString());
			Assert.Contains("ID=\"uxTextBox_FolderName\"", Element(dialog, "uxPanel_Folder"));
			Assert.Contains("ID=\"RadUpload1\"", Element(dialog, "uxPanel_Image"));
		}

		/// <summary>
		/// Workflow templates: after Add Existing (or Insert Existing) on the selected item, the next item
		/// clicked is not opened but posted with the selected one and the mode by Add Insert.
		/// </summary>
		[Fact]
		public void WorkflowItemClickedAfterAddExistingIsPostedWithTheSelectedOne()
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/ChangeManagement/WorkflowTemplates.aspx");
			Assert.Equal("workflowNodeClicking", Attribute(Element(markup, "uxTreeView_Hierarchy"), "OnClientNodeClicking"));
			Assert.Equal("uxButton_AddInsert_Click", Attribute(Element(markup, "uxButton_AddInsert"), "OnClick"));
			var page = new ClientScript("var fields = {}, clicked = [], selected = { getAttribute: function () { return 'g1'; }, textContent: 'Build' };" +
				"function field(id) { return fields[id] || (fields[id] = { value: '', style: {}, click: function () { clicked.push(id); } }); }" +
				"var document = { querySelector: function (s) { return s.indexOf('rtSelected') > 0 ? selected : field(/\\$=\"(\\w+)\"/.exec(s)[1]); } }; window.addEventListener = function () { };" +
				Scripts("Desktop/TabbedPages/Configuration/ChangeManagement/WorkflowTemplates.aspx"));
			page.Run("var cancelled; workflowAddInsertExisting('add'); workflowNodeClicking(null, { get_node: function () { return { get_value: function () { return 'g2'; } }; }, set_cancel: function (c) { cancelled = c; } });");
			Assert.Equal("add g1 g2 true uxButton_AddInsert", page.Run("[fields.uxHiddenField_AddInsertMode.value, fields.uxHiddenField_PreviouslySelectedNode.value, fields.uxHiddenField_SelectedNode.value, cancelled, clicked.join()].join(' ')").AsString());
		}

		/// <summary>
		/// Customer groups: New Customer Group opens a new group, whose Add opens the customer (or, with Companies
		/// chosen, the company) dialog; the members picked there join those the page keeps, and it posts back.
		/// </summary>
		[Fact]
		public void CustomerGroupMembersPickedJoinTheKeptMembers()
		{
			Assert.Contains("<a href=\"javascript:openCustomerGroups(0);\">", Markup("Desktop/UserControls/Configuration/Groups.ascx"));
			var group = new ClientScript("var cSupportRoot = '/Rep/', opened = '', posted = '', companies = { checked: false }, customers = { name: 'P$txtCustomers', value: '1' };" +
				"var cSupport = { openWindow: function (url) { opened = url; } }; function __doPostBack(target) { posted = target; }" +
				"var document = { querySelector: function (s) { return s.indexOf('chgToCompany') > 0 ? companies : s.indexOf('txtCustomers') > 0 ? customers : null; } };");
			group.Run(Scripts("Desktop/TabbedPages/Configuration/CustomerManagement/CustomerGroup.aspx"));
			Assert.Equal("/Rep/Common/dialogs/MultipleCustomerSelect.aspx 1,4,9 P$txtCustomers", group.Run("addGroupMembers(); cSupportReturn('4,9'); opened + ' ' + customers.value + ' ' + posted").AsString());
			Assert.Contains("btnDelete", Attribute(Element(Markup("Desktop/TabbedPages/Configuration/CustomerManagement/CustomerGroup.aspx"), "lblDeleteCustomerGroup"), "href"));
		}

		/// <summary>
		/// Surveys: a new survey opens its dialog without an ID (ID 0 is read as a saved one), and the survey
		/// dialog sends the IDs of the survey's questions in their order from its opening on and as they move.
		/// </summary>
		[Fact]
		public void SurveyDialogSendsItsQuestionsAndANewSurveyHasNoID()
		{
			var list = new ClientScript("var cSupportRoot = '/Rep/', opened = ''; var cSupport = { openWindow: function (url) { opened = url; } };");
			list.Run(Scripts("Desktop/TabbedPages/Configuration/CustomerManagement/Surveys.aspx"));
			Assert.Equal("/Rep/Configuration/Options/dialogs/editsurvey.aspx", list.Run("openSurvey(0); opened").AsString());
			var dialog = new ClientScript("var lists = { lbAllQuestions: { options: [{ value: '7' }] }, lbSelectedQuestions: { options: [{ value: '3' }, { value: '5' }] }, txtSelectedQuestionIDs: { value: '' } };" +
				"var document = { getElementById: function (id) { return lists[id]; } };" +
				"function moveMembers(from, to) { lists[to].options.push(lists[from].options.pop()); }");
			dialog.Run(Scripts("Configuration/Options/dialogs/editsurvey.aspx"));
			Assert.Equal("3,5", dialog.Run("lists.txtSelectedQuestionIDs.value").AsString());
			Assert.Equal("3,5,7", dialog.Run("moveQuestions('lbAllQuestions', 'lbSelectedQuestions'); lists.txtSelectedQuestionIDs.value").AsString());
		}

		/// <summary>
		/// Directory integration: a source of the synchronization order opens in its position dialog, whose
		/// list holds one position for each customer source; the directory and CRM passwords open the
		/// password dialog on their kind.
		/// </summary>
		[Fact]
		public void DirectoryIntegrationOpensItsPositionAndPasswordDialogs()
		{
			string page = Markup("Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx");
			Assert.Contains("'NABSyncPassword', 0, 0);", Attribute(Element(page, "hlNabSyncPassword"), "NavigateUrl"));
			Assert.Contains("'CRMSQLPassword', 0, 0);", Attribute(Element(page, "hlCRMSQLPassword"), "NavigateUrl"));
			Assert.Equal("openSyncPosition", Attribute(Element(page, "viwSyncOrder"), "RowClick"));
			Assert.Contains("EditCustomerSyncPosition.aspx?ID=", Scripts("Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx"));
			int sources = Enum.GetValues(typeof(Fenvolia.cSupport.Data.Proxy.CustomerDataSource)).Length;
			Assert.Equal(Enumerable.Range(1, sources).Select(p => p.ToString()), ItemValues(Element(Markup("Configuration/Options/dialogs/EditCustomerSyncPosition.aspx"), "ddlPos")));
		}

		/// <summary>
		/// The configuration items ticked in a configuration-item group's Add Configuration Items dialog (its
		/// list multiple-select, as its OK reads the ticked rows) come back to New Configuration Items, which posts them.
		/// </summary>
		[Fact]
		public void ConfigurationItemsChosenForAGroupArePostedByNewConfigurationItems()
		{
			Assert.Equal("true", Attribute(Element(Markup("Configuration/Options/dialogs/SelectConfigurationItems.aspx"), "uxConfigurationItemSelect"), "MultipleSelect"));
			var group = new ClientScript("var field = { value: '' }, button = { clicks: 0, click: function () { this.clicks++; } };" +
				"var document = { querySelector: function (s) { return s.indexOf('txtNewConfigurationItems') > 0 ? field : s.indexOf('btnNewConfigurationItems') > 0 ? button : null; } };");
			group.Run(Scripts("Desktop/TabbedPages/Configuration/CMDB/CIGroup.aspx"));
			Assert.Equal("1,2 1", group.Run("cSupportReturn('1,2'); field.value + ' ' + button.clicks").AsString());
		}

		/// <summary>
		/// An approval cycle's delete: OK stands disabled until a replacement cycle or None is chosen, which its
		/// handlers enable it for (OK with neither finds no chosen replacement).
		/// </summary>
		[Fact]
		public void ApprovalCycleDeleteOkWaitsForAChoice()
		{
			Assert.Equal("false", Attribute(Element(Markup("Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycleDelete.aspx"), "uxButton_Ok"), "Enabled"));
		}

		/// <summary>A module's custom fields page opens on its own kind's tab of the custom fields control (StartTab, a tab's Value).</summary>
		[Theory]
		[InlineData("AssetManagement/CustomFields.aspx", "Assets")]
		[InlineData("CMDB/CustomFields.aspx", "CMDB")]
		[InlineData("ChangeManagement/CustomFields.aspx", "Changes")]
		[InlineData("CustomerManagement/CustomerCustomFields.aspx", "Customers")]
		[InlineData("CustomerManagement/CompanyCustomFields.aspx", "Companies")]
		public void CustomFieldsPagesOpenOnTheirKindsTab(string page, string text)
		{
			string start = Attribute(Element(Markup("Desktop/TabbedPages/Configuration/" + page), "uxCustomFields"), "StartTab");
			Assert.Contains("<telerik:RadTab Text=\"" + text + "\" Value=\"" + start + "\" />", Markup("Common/userControls/CustomFieldsConfiguration.ascx"));
		}

		/// <summary>
		/// A group's list of the groups with access to it: rows keyed by identifier for the row selector that
		/// Remove Group Access Group reads, each showing the group's name and description; Delete Group stands in the
		/// block that the page shows only for a saved group.
		/// </summary>
		[Theory]
		[InlineData("CMDB/CIGroup.aspx")]
		[InlineData("AssetManagement/AssetGroup.aspx")]
		public void GroupAccessIsKeyedForRemoveAndDeleteShowsForSavedGroups(string page)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/" + page), grid = Element(markup, "uxGridView_GroupAccess");
			Assert.Contains("<input type=\"button\" id=\"btnDeleteGroup\"", Element(markup, "idDeleteGroupButton"));
			Assert.Equal("false", Attribute(Element(markup, "idDeleteGroupButton"), "visible"));
			Assert.Matches("DataKeyNames=\"Identifier\" RowSelectorDataKeyName=\"Identifier\" AutoGenerateRowSelector=\"true\" AutoGenerateColumns=\"false\"", grid);
			Assert.Equal(new[] { "Name", "Description" }, Regex.Matches(grid, "<asp:BoundField DataField=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
		}

		/// <summary>
		/// A group's Add Group Access Group opens the page's group access dialog, which holds the group picker and
		/// Add Groups With Access, and puts the dialog back into the form (jQuery UI moves it out) so that they post.
		/// </summary>
		[Theory]
		[InlineData("CMDB/CIGroup.aspx")]
		[InlineData("AssetManagement/AssetGroup.aspx")]
		public void AddGroupAccessGroupOpensTheDialogWithThePickerInTheForm(string page)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/" + page), dialog = Element(markup, "uxFenvoliaDialog_GroupAccess");
			Assert.Contains("<uc:GroupSelect ID=\"uxGroupSelect_GroupsWithAccess\"", dialog);
			Assert.Contains("<asp:Button ID=\"uxButton_AddGroupsWithAccess\"", dialog);
			var group = new ClientScript("var opened = [], moved = []; function $(x) { return x; }" +
				"var FenvoliaDialog = { open: function (id) { opened.push(id); }, P_uxFenvoliaDialog_Other: {}, P_uxFenvoliaDialog_GroupAccess: { parent: function () { return { appendTo: function (to) { moved.push(to); } }; } } };");
			group.Run(Scripts("Desktop/TabbedPages/Configuration/" + page));
			string click = Attribute(Element(markup, "uxLinkButton_AddGroupAccessGroup"), "OnClientClick");
			Assert.Equal("false P_uxFenvoliaDialog_GroupAccess form:first", group.Run("(function () { " + click + " })() + ' ' + opened + ' ' + moved").AsString());
		}

		/// <summary>
		/// The dialogs that the pages' code or script opens hold, nested in them, the controls that are their part (jQuery
		/// UI makes the dialog of the panel's contents). Opened by the page's startup script before the document is ready,
		/// a dialog opens once it has been made, and one whose controls post puts itself back into the form.
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx", "uxFenvoliaDialog_AddConfigurationItemTypeImage", "uxTextBox_IconName uxFileUpload_Icon uxButton_SaveIcon uxButton_CancelIcon uxValidator_ImageName", "open,form:first")]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx", "uxFenvoliaDialog_AddRelationships", "uxGridView_AllRelationships uxButton_AddRelationship uxButton_CancelAddRelationship", "open,form:first")]
		[InlineData("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx", "uxFenvoliaDialog_AddStatuses", "uxGridView_AllStatuses uxButton_AddStatus uxButton_CancelAddStatus", "open,form:first")]
		[InlineData("Desktop/TabbedPages/Configuration/Administration/Agents.aspx", "uxDialog_ConfigurationItemTemplateSelect", "uxConfigurationItemSelect_AssetTypeMappingSelection uxButton_CancelConfigurationItemTemplateSelection", "open,form:first")]
		[InlineData("Incident/UserControls/Save.ascx", "uxFenvoliaDialog_SaveIncident", "uxDropDownList_IncidentStatus uxEditor_IncidentResolution txtWorkHistoryComment uxButton_Cancel uxHiddenField_SaveToKbaseDecision", "open,form:first")]
		[InlineData("Change/UserControls/Save.ascx", "uxFenvoliaDialog_SaveChange", "uxTextBox_WorkHistoryEntry uxRadioButtonList_UpdateChildChanges uxButton_Continue uxButton_Cancel", "open,form:first")]
		[InlineData("Problem/UserControls/Save.ascx", "uxFenvoliaDialog_SaveProblem", "uxEditor_IncidentResolution txtWorkHistoryComment uxButton_Continue uxButton_Cancel", "open,form:first")]
		[InlineData("Purchase/UserControls/SavePurchase.ascx", "dialogSavePurchase", "ddlStatus txtWorkHistoryComment btnCustomerHistoryOK btnCancel", "open,form:first")]
		[InlineData("ConfigurationItem/UserControls/Save.ascx", "uxFenvoliaDialog_SaveConfigurationItem", "uxTextBox_StatusChangedReason uxTextBox_WorkHistoryEntry uxButton_Continue", "open,form:first")]
		[InlineData("Incident/Default.aspx", "uxFenvoliaDialog_OpenIncidentsPrompt", "uxButton_ShowOpenIncidents uxButton_HideOpenIncidentsPrompt", "open")]
		public void DialogsHoldTheirControls(string page, string dialog, string controls, string opened)
		{
			string held = Element(Markup(page), dialog);
			Assert.All(controls.Split(' '), c => Assert.Matches("<[\\w:]+ [^>]*\\b(ID|id)=\"" + c + "\"", held));
			// The block FenvoliaDialog.cs writes (the control declared, made on ready), then the startup script's open.
			var client = new ClientScript("var ready = [], calls = []; function $(x) { if (typeof x == 'function') { ready.push(x); } return typeof x == 'string' ? x : { parent: function () { return { appendTo: function (to) { calls.push(to); } }; } }; }",
				"007_Fenvolia/src/Web/UI/WebControls/Resources/FenvoliaDialog.js");
			client.Run("FenvoliaDialog.D = null; $(function () { FenvoliaDialog.D = { dialog: function (a) { calls.push(a); (" + (Attribute(held, "OnDialogOpen") ?? "null") + " || function () { }).call({}); } }; });");
			Assert.Equal(opened, client.Run("FenvoliaDialog.open('D'); ready.forEach(function (f) { f(); }); calls.join()").AsString());
		}

		/// <summary>
		/// The customer's and rep's Add Avatar Image and a catalog entry's Add Entry Image open, without posting back, the
		/// page's image dialog (under a master page, the one whose client ID ends with its ID), which holds the upload.
		/// </summary>
		[Theory]
		[InlineData("Customer/Default.aspx", "uxLinkButton_AddAvatarImage", "uxFenvoliaDialog_AddAvatarImage", "")]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", "uxLinkButton_AddAvatarImage", "uxFenvoliaDialog_AddAvatarImage", "P_")]
		[InlineData("Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx", "uxLinkButton_AddEntryImage", "uxFenvoliaDialog_AddServiceCatalogEntryImage", "P_")]
		public void ImageLinkOpensTheImageDialogHoldingTheUpload(string page, string link, string dialog, string prefix)
		{
			string markup = Markup(page);
			Assert.Contains("<asp:FileUpload ID=\"uxFileUpload_Image\"", Element(markup, dialog));
			var script = new ClientScript("var opened = []; var FenvoliaDialog = { open: function (id) { opened.push(id); }, P_uxFenvoliaDialog_Other: {}, " + prefix + dialog + ": {} };");
			script.Run(Scripts(page));
			string click = Attribute(Element(markup, link), "OnClientClick");
			Assert.Equal("false " + prefix + dialog, script.Run("(function () { " + click + " })() + ' ' + opened").AsString());
		}

		/// <summary>
		/// An integration definition's Default Owner opens the customer picker (or, for a rep owner, the rep
		/// picker), whose choice goes to the owner's hidden field and to Owner Change, which shows its name.
		/// </summary>
		[Theory]
		[InlineData("AssetManagement/AssetIntegrationDefinition.aspx", false, "cSupportReturn(1, 7)", "uxHiddenField_OwnerId", "Common/dialogs/SelectCustomer.aspx?source=config")]
		[InlineData("CMDB/IntegrationDefinition.aspx", false, "cSupportReturn(1, 7)", "uxHiddenField_CustomerOwnerId", "Common/dialogs/SelectCustomer.aspx?source=config")]
		[InlineData("CMDB/IntegrationDefinition.aspx", true, "setDefaultOwner(7, 'Ann')", "uxHiddenField_RepOwnerId", "Configuration/Options/dialogs/SelectSupportRep.aspx")]
		public void IntegrationDefaultOwnerIsPickedIntoItsField(string page, bool rep, string choice, string field, string picker)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/" + page);
			Assert.Equal("return pickDefaultOwner();", Attribute(Element(markup, "uxLinkButton_DefaultOwner"), "OnClientClick"));
			var definition = new ClientScript("var fields = {}, clicks = 0, opened = null, rep = { checked: " + rep.ToString().ToLower() + " }, cSupportRoot = '/Rep/', cSupport = { openWindow: function (url) { opened = url; } };" +
				"var document = { readyState: 'complete', querySelector: function (s) { var id = /_(\\w+)\"\\]$/.exec(s)[1]; return id == 'uxRadioButtonList_OwnerMapType_1' ? rep : id == 'uxButton_OwnerChange' ? { click: function () { clicks++; } } : /^uxHiddenField_/.test(id) ? (fields[id] = fields[id] || { value: '0' }) : null; } };");
			definition.Run(Scripts("Desktop/TabbedPages/Configuration/" + page));
			Assert.Equal("false /Rep/" + picker, definition.Run("pickDefaultOwner() + ' ' + opened").AsString());
			Assert.Equal("7 1", definition.Run(choice + "; fields['" + field + "'].value + ' ' + clicks").AsString());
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

		/// <summary>
		/// The CI type's Save and its icon's Save Icon posted as a browser posts them (the button, the
		/// boxes and the file chosen) to a page of the markup's validators, the controls they validate and
		/// the button: Save passes with a name while the icon's box holds any file, Save Icon with a name
		/// and an image, and a .txt chosen as the icon is refused.
		/// </summary>
		[Theory]
		[InlineData("uxButton_Save", "uxTextBox_Name", "notes.txt", true)]
		[InlineData("uxButton_SaveIcon", "uxTextBox_IconName", "router.PNG", true)]
		[InlineData("uxButton_SaveIcon", "uxTextBox_IconName", "notes.txt", false)]
		public void ConfigurationItemTypeSaveAndIconUploadPassTheirValidators(string button, string name, string file, bool valid)
		{
			string markup = Markup("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx");
			List<string> validators = Regex.Matches(markup, "<asp:\\w+Validator [^>]*>").Cast<Match>().Select(m => m.Value).ToList();
			var page = new System.Web.UI.Page { EnableEventValidation = false };
			foreach (string id in validators.Select(v => Attribute(v, "ControlToValidate")).Concat(validators.Select(v => Attribute(v, "ID"))).Concat(new[] { button }).Distinct())
			{
				// The control of the tag, with the properties its attributes set (events and runat aside).
				string tag = Element(markup, id);
				var control = (System.Web.UI.Control)Activator.CreateInstance(typeof(System.Web.UI.WebControls.Button).Assembly.GetType("System.Web.UI.WebControls." + Regex.Match(tag, "^<asp:(\\w+)").Groups[1].Value, true));
				foreach (Match attribute in Regex.Matches(tag.Substring(0, tag.IndexOf('>')), "(\\w+)=\"([^\"]*)\"").Cast<Match>().Where(m => m.Groups[1].Value != "runat" && !m.Groups[1].Value.StartsWith("On")))
				{
					PropertyInfo property = control.GetType().GetProperty(attribute.Groups[1].Value);
					property.SetValue(control, System.ComponentModel.TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(attribute.Groups[2].Value));
				}
				page.Controls.Add(control);
			}
			bool? passed = null;
			// The click is raised after the button's group is validated; the page is not rendered after it.
			((System.Web.UI.WebControls.Button)page.FindControl(button)).Click += delegate { passed = page.IsValid; page.Visible = false; };
			string boundary = "----h45", body = string.Concat(new[] { "__EVENTTARGET", button, name }.Select(f => "--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f + "\"\r\n\r\n" + (f == name ? "Router" : string.Empty) + "\r\n"))
				+ "--" + boundary + "\r\nContent-Disposition: form-data; name=\"uxFileUpload_Icon\"; filename=\"" + file + "\"\r\nContent-Type: application/octet-stream\r\n\r\nfile\r\n--" + boundary + "--\r\n";

			((System.Web.IHttpHandler)page).ProcessRequest(new System.Web.HttpContext(new PostedForm("Desktop/TabbedPages/Configuration/CMDB/CIType.aspx", "multipart/form-data; boundary=" + boundary, body)));

			Assert.Equal(valid, passed);
		}

		/// <summary>A browser's POST of a form to the page.</summary>
		private class PostedForm : CapturedRequest
		{
			private readonly string contentType;
			private readonly byte[] body;

			public PostedForm(string page, string contentType, string body) : base(page, string.Empty)
			{
				this.contentType = contentType;
				this.body = System.Text.Encoding.UTF8.GetBytes(body);
			}

			public override string GetHttpVerbName() { return "POST"; }

			public override string GetKnownRequestHeader(int index)
			{
				return index == HeaderContentType ? this.contentType : index == HeaderContentLength ? this.body.Length.ToString() : base.GetKnownRequestHeader(index);
			}

			public override byte[] GetPreloadedEntityBody() { return this.body; }

			public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		}
	}
}
