using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The markup of the licensed work-item pages, their dialogs and controls against what their code
	/// reads from it: a licensed page ends at the licence check before it renders, so these hold the
	/// rules that made the pages answer with an error behind it (tabs read by position, list items and
	/// tree nodes found by text or value, grid columns, keys and template controls, data source
	/// parameters, server handlers named in markup, and the defaults and nesting the code relies on).
	/// </summary>
	public class PageMarkupTests
	{
		private static readonly Assembly WebAssembly = typeof(Fenvolia.cSupport.Web.UI.LicensedPageBase).Assembly;

		private static string Markup(string path)
		{
			return File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", path));
		}

		/// <summary>A code-behind file, or every class file of a folder, under 005_Fenvolia/src.</summary>
		private static string Code(string path)
		{
			string full = Path.Combine(ClientScript.Repo, "005_Fenvolia", "src", path);
			return Directory.Exists(full) ? string.Concat(Directory.GetFiles(full, "*.cs").Select(File.ReadAllText)) : File.ReadAllText(full);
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
			Match close = Close(markup, open);
			return markup.Substring(open.Index, close.Index + close.Length - open.Index);
		}

		/// <summary>The closing tag of an element, past the elements of its own tag nested in it.</summary>
		private static Match Close(string markup, Match open)
		{
			int depth = 0;
			for (Match next = new Regex("<(/?)" + open.Groups[1].Value + "\\b[^>]*?(/?)>", RegexOptions.IgnoreCase).Match(markup, open.Index); next.Success; next = next.NextMatch())
			{
				depth += next.Groups[1].Value == "/" ? -1 : next.Groups[2].Value == "/" ? 0 : 1;
				if (depth == 0)
				{
					return next;
				}
			}
			return Match.Empty;
		}

		private static string Attribute(string tag, string name)
		{
			Match value = Regex.Match(tag.Substring(0, tag.IndexOf('>') + 1), "\\b" + name + "=\"([^\"]*)\"", RegexOptions.IgnoreCase);
			return value.Success ? value.Groups[1].Value : null;
		}

		[Theory]
		[InlineData("Incident/Default.aspx", "cSupport/Web/UI/IncidentPages")]
		[InlineData("Customer/Default.aspx", "cSupport/Web/UI/CustomerPages")]
		[InlineData("Company/Default.aspx", "cSupport/Web/UI/CompanyPages")]
		[InlineData("Change/Default.aspx", "cSupport/Web/UI/ChangePages")]
		[InlineData("Problem/Default.aspx", "cSupport/Web/UI/ProblemPages")]
		[InlineData("Purchase/Default.aspx", "cSupport/Web/UI/PurchasePages")]
		[InlineData("ServiceContract/Default.aspx", "cSupport/Web/UI/ServiceContractPages")]
		[InlineData("Incident/dialogs/DataOverride.aspx", "cSupport/Web/UI/IncidentPages/Dialogs/DataOverride.aspx.cs")]
		[InlineData("Change/dialogs/DataOverrideChange.aspx", "cSupport/Web/UI/ChangePages/Dialogs/DataOverrideChange.aspx.cs")]
		[InlineData("Problem/dialogs/DataOverrideProblem.aspx", "cSupport/Web/UI/ProblemPages/Dialogs/DataOverrideProblem.aspx.cs")]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", "Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx.cs")]
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/repGroup.aspx", "cSupport/Web/Desktop/TabbedPages/Configuration/SupportRepresentatives/repGroup.aspx.cs")]
		[InlineData("Common/userControls/Permissions.ascx", "cSupport/Web/UI/Common/UserControls/Permissions.ascx.cs")]
		[InlineData("Incident/dialogs/ScheduleIncident.aspx", "cSupport/Web/UI/IncidentPages/Dialogs/ScheduleIncident.aspx.cs")]
		[InlineData("Common/userControls/CategorySelect.ascx", "Common/userControls/CategorySelect.ascx.cs")]
		[InlineData("Asset/Asset.aspx", "cSupport/Web/UI/AssetPages/Asset.aspx.cs")]
		[InlineData("Asset/SoftwareLicense.aspx", "cSupport/Web/UI/AssetPages/SoftwareLicensePage.cs")]
		[InlineData("Asset/AssetCreationWizard.aspx", "cSupport/Web/UI/AssetPages/AssetCreationWizard.aspx.cs")]
		[InlineData("KBase/KnowledgeEntry.aspx", "cSupport/Web/UI/KBasePages/KnowledgeEntryPage.cs")]
		[InlineData("Headlines/Default.aspx", "cSupport/Web/UI/HeadlinePages/HeadlinePage.aspx.cs")]
		[InlineData("Configuration/Wizard.aspx", "cSupport/Web/UI/Configuration/Wizard/Wizard.aspx.cs")]
		[InlineData("Desktop/dialogs/SearchView.aspx", "cSupport/Web/UI/DesktopPages/Dialogs/SearchView.aspx.cs")]
		[InlineData("Desktop/TabbedPages/Alerts/AlertDesigner.aspx", "cSupport/Web/UI/Desktop/TabbedPages/Alerts/AlertDesigner.aspx.cs")]
		[InlineData("Desktop/TabbedPages/Preferences.aspx", "cSupport/Web/Desktop/TabbedPages/Preferences.aspx.cs")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "cSupport/Web/UI/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx.cs")]
		[InlineData("Desktop/UserControls/QueryEngine/Designer.ascx", "cSupport/Web/UI/Desktop/UserControls/QueryEngine/Designer.ascx.cs")]
		[InlineData("Desktop/UserControls/QueryEngine/Viewer.ascx", "cSupport/Web/UI/Desktop/UserControls/QueryEngine/Viewer.ascx.cs")]
		[InlineData("ServiceRequest/Default.aspx", "cSupport/Web/UI/ServiceRequestPages/Default.aspx.cs")]
		[InlineData("Common/dialogs/Route.aspx", "cSupport/Web/UI/Common/Dialogs/Route.aspx.cs")]
		[InlineData("Desktop/TabbedPages/TabbedDock.aspx", "cSupport/Web/Desktop/TabbedPages/TabbedDock.aspx.cs")]
		public void MarkupHoldsTheTabsItemsAndHandlersItsCodeReads(string page, string code)
		{
			string markup = Markup(page), source = Code(code);

			// Each tab strip shows one tab per view of its multi-page, and holds every tab its code reads by position or text.
			foreach (Match strip in Regex.Matches(markup, "<telerik:RadTabStrip ID=\"(\\w+)\""))
			{
				string tabs = Element(markup, strip.Groups[1].Value);
				Assert.Equal(Regex.Matches(Element(markup, Attribute(tabs, "MultiPageID")), "<telerik:RadPageView ").Count, Regex.Matches(tabs, "<telerik:RadTab ").Count);
			}
			foreach (var read in Regex.Matches(source, "(\\w+)\\.Tabs\\[(\\d+)\\]").Cast<Match>().GroupBy(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value)))
			{
				Assert.True(Regex.Matches(Element(markup, read.Key), "<telerik:RadTab ").Count > read.Max(), page + ": " + read.Key + ".Tabs[" + read.Max() + "]");
			}
			foreach (Match found in Regex.Matches(source, "(\\w+)\\.Tabs\\.FindTabByText\\(\"([^\"]+)\"\\)"))
			{
				Assert.Contains("<telerik:RadTab Text=\"" + found.Groups[2].Value + "\"", Element(markup, found.Groups[1].Value));
			}

			// Menus hold each item that their code reads by position.
			foreach (var read in Regex.Matches(source, "(\\w+)\\.Items\\[(\\d+)\\]").Cast<Match>().Where(m => markup.Contains("<telerik:RadMenu ID=\"" + m.Groups[1].Value + "\"")).GroupBy(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value)))
			{
				Assert.True(Regex.Matches(Element(markup, read.Key), "<telerik:RadMenuItem ").Count > read.Max(), page + ": " + read.Key + ".Items[" + read.Max() + "]");
			}

			// List items and tree nodes that the code finds by a written text or value.
			foreach (Match found in Regex.Matches(source, "(\\w+)\\.Items\\.FindBy(Text|Value)\\(\"([^\"]+)\"\\)"))
			{
				Assert.Matches("<asp:ListItem[^>]*\\b" + found.Groups[2].Value + "=\"" + Regex.Escape(found.Groups[3].Value) + "\"", Element(markup, found.Groups[1].Value));
			}
			foreach (Match found in Regex.Matches(source, "(\\w+)\\.Nodes\\[0\\]\\.Nodes\\.FindNodeByText\\(\"([^\"]+)\"\\)"))
			{
				Assert.Contains("<telerik:RadTreeNode Text=\"" + found.Groups[2].Value + "\"", Element(markup, found.Groups[1].Value));
			}

			// The server handlers that the markup names are methods of the class it inherits.
			Type type = WebAssembly.GetType(Regex.Match(markup, "Inherits=\"([\\w.]+)\"").Groups[1].Value, true);
			foreach (Match handler in Regex.Matches(markup, "\\b(?:On\\w+|onserverclick)=\"(\\w+)\"", RegexOptions.IgnoreCase).Cast<Match>().Where(m => !m.Value.StartsWith("OnClient")))
			{
				Assert.NotNull(type.GetMethod(handler.Groups[1].Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic));
			}
		}

		[Theory]
		[InlineData("Common/userControls/AssetViewer.ascx", "cSupport/Web/Common/userControls/AssetViewer.ascx.cs")]
		[InlineData("Common/userControls/ConfigurationItemSelect.ascx", "cSupport/Web/UI/Common/UserControls/ConfigurationItemSelect.ascx.cs")]
		[InlineData("Common/userControls/PurchaseProductViewer.ascx", "cSupport/Web/UI/Common/UserControls/PurchaseProductViewer.ascx.cs")]
		[InlineData("Common/userControls/WorkItemSelect.ascx", "cSupport/Web/UI/Common/UserControls/WorkItemSelect.ascx.cs")]
		[InlineData("Common/userControls/ServiceContractSelect.ascx", "cSupport/Web/UI/Common/UserControls/ServiceContractSelect.ascx.cs")]
		[InlineData("Purchase/Default.aspx", "cSupport/Web/UI/PurchasePages/PurchasePage.Approvals.aspx.cs")]
		[InlineData("Problem/Default.aspx", "cSupport/Web/UI/ProblemPages/ProblemPage.Toolbar.cs")]
		[InlineData("Common/userControls/AssetSelect.ascx", "cSupport/Web/UI/Common/UserControls/AssetSelect.ascx.cs")]
		[InlineData("KBase/dialogs/Feedback.aspx", "cSupport/Web/UI/KBasePages/Dialogs/Feedback.aspx.cs")]
		[InlineData("Asset/SoftwareLicense.aspx", "cSupport/Web/UI/AssetPages/SoftwareLicensePage.cs")]
		[InlineData("Configuration/Wizard.aspx", "cSupport/Web/UI/Configuration/Wizard/Wizard.aspx.cs")]
		[InlineData("Desktop/UserControls/Alerts/AlertViewer.ascx", "cSupport/Web/Desktop/UserControls/Alerts/AlertViewer.ascx.cs")]
		[InlineData("Desktop/TabbedPages/Alerts/AlertDesigner.aspx", "cSupport/Web/UI/Desktop/TabbedPages/Alerts/AlertDesigner.aspx.cs")]
		[InlineData("Desktop/ComponentPages/KnowledgeSearch.aspx", "Desktop/ComponentPages/KnowledgeSearch.aspx.cs")]
		[InlineData("Desktop/ComponentPages/Weather.aspx", "Desktop/ComponentPages/Weather.aspx.cs")]
		[InlineData("Desktop/ComponentPages/Goals.aspx", "Desktop/ComponentPages/Goals.aspx.cs")]
		[InlineData("ServiceContract/Default.aspx", "cSupport/Web/UI/ServiceContractPages")]
		public void GridsHoldTheColumnsKeysAndControlsTheirCodeReads(string control, string code)
		{
			string markup = Markup(control), source = Code(code);

			// FenvoliaGridView puts its row selector before the declared columns; a RemoveAt shifts the later ones down.
			foreach (var read in Regex.Matches(source, "(\\w+)\\.Columns\\[(\\d+)\\]").Cast<Match>().GroupBy(m => m.Groups[1].Value, m => int.Parse(m.Groups[2].Value)))
			{
				string grid = Element(markup, read.Key);
				int columns = 1 + Regex.Matches(grid, "<asp:\\w+Field ").Count - (source.Contains(read.Key + ".Columns.RemoveAt(") ? 1 : 0);
				Assert.True(columns > read.Max(), control + ": " + read.Key + ".Columns[" + read.Max() + "]");
			}
			foreach (Match key in Regex.Matches(source, "\\.DataKeys\\[[^\\]]+\\]\\[\"(\\w+)\"\\]"))
			{
				Assert.Matches("DataKeyNames=\"[^\"]*\\b" + key.Groups[1].Value + "\\b", markup);
			}
			foreach (Match found in Regex.Matches(source, "FindControl\\(\"(\\w+)\"\\)"))
			{
				Assert.Matches("\\b[iI][dD]=\"" + found.Groups[1].Value + "\"", markup);
			}

			// Each parameter of the data source's methods comes from the markup, the Selecting handler or the paging and sorting.
			foreach (Match source2 in Regex.Matches(markup, "<asp:ObjectDataSource ID=\"(\\w+)\""))
			{
				string dataSource = Element(markup, source2.Groups[1].Value);
				var supplied = new HashSet<string>(Regex.Matches(dataSource, "Parameter Name=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value)) { "sortExpression", "maximumRows", "startRowIndex" };
				supplied.UnionWith(Regex.Matches(source, "InputParameters\\.Add\\(\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value));
				Type type = WebAssembly.GetType(Attribute(dataSource, "TypeName"), true);
				foreach (string method in new[] { Attribute(dataSource, "SelectMethod"), Attribute(dataSource, "SelectCountMethod") }.Where(m => m != null))
				{
					Assert.Empty(type.GetMethod(method).GetParameters().Select(p => p.Name).Except(supplied));
				}
			}
		}

		[Theory]
		// Parsed with bool.Parse before any code sets them.
		[InlineData("Purchase/Default.aspx", "uxHiddenField_AllReceived", "Value", "false")]
		[InlineData("Purchase/Default.aspx", "uxHiddenField_ClosePurchase", "Value", "false")]
		[InlineData("Customer/Default.aspx", "txtApplyGroups", "value", "false")]
		[InlineData("Common/userControls/WorkItemAttachments.ascx", "uxHiddenField_ReadOnly", "Value", "false")]
		[InlineData("Incident/Default.aspx", "uxHiddenField_ServiceContractId", "Value", "0")]
		[InlineData("Incident/Default.aspx", "uxHiddenField_IsCourtesyTicket", "Value", "false")]
		[InlineData("Change/Default.aspx", "uxHiddenField_ApplyTimeWorkedToServiceContract", "Value", "false")]
		[InlineData("Change/Default.aspx", "uxHiddenField_WorkflowHierarchyId", "Value", "0")]
		[InlineData("Purchase/Default.aspx", "uxHiddenField_CostCenterId", "Value", "0")]
		[InlineData("Company/Default.aspx", "txtApplyGroups", "value", "false")]
		[InlineData("Common/userControls/AssetSelect.ascx", "uxHiddenField_CustomerSearch", "Value", "False")]
		[InlineData("Desktop/TabbedPages/Configuration/CustomerManagement/CustomerGroup.aspx", "txtRelatedCompCust", "value", "false")]
		// The customer group's members grid shows its customers until Companies is chosen.
		[InlineData("Desktop/TabbedPages/Configuration/CustomerManagement/CustomerGroup.aspx", "chgToCustomer", "Checked", "true")]
		// Parsed with int.Parse before any code sets them.
		[InlineData("Company/Default.aspx", "uxHiddenField_CostCenterId", "Value", "0")]
		[InlineData("Company/Default.aspx", "uxHiddenField_JobFunctionId", "Value", "0")]
		[InlineData("Company/Default.aspx", "uxHiddenField_ConfigurationItemIdentifier", "Value", "0")]
		[InlineData("Asset/Asset.aspx", "uxHiddenField_ConfigurationItemIdentifier", "Value", "0")]
		[InlineData("Common/userControls/AssetSelect.ascx", "uxHiddenField_CustomerId", "Value", "0")]
		// Shown by the code only while the item waits for approval.
		[InlineData("Change/Default.aspx", "uxTableRow_ApprovalActions", "visible", "false")]
		[InlineData("Purchase/Default.aspx", "uxTable_ApprovalActions", "visible", "false")]
		[InlineData("Incident/Default.aspx", "uxTableRow_ApprovalNotificationBar", "visible", "false")]
		// The code selects several of its items; the picker of several contracts selects several rows.
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", "lbGroupIn", "SelectionMode", "Multiple")]
		[InlineData("Desktop/TabbedPages/Preferences.aspx", "uxListBox_FavoriteViews", "SelectionMode", "Multiple")]
		[InlineData("Common/dialogs/MultipleServiceContractSelect.aspx", "uxServiceContractSelect", "MultipleSelect", "true")]
		[InlineData("Common/dialogs/MultipleCustomerSelect.aspx", "uxCustomerSelect_AddOTN", "MultipleSelect", "true")]
		// The customer dialog's choice of existing or new customers shows its panel by postback.
		[InlineData("Common/dialogs/MultipleCustomerSelect.aspx", "uxRadioButtonList_Customer", "AutoPostBack", "true")]
		// The new customer's company: chosen in the company picker into the hidden field whose ValueChanged shows its name.
		[InlineData("Common/dialogs/MultipleCustomerSelect.aspx", "uxHyperLink_SelectCompany", "NavigateUrl", "javascript:pickCompany('uxHiddenField_CompanyId')")]
		// Delete Product takes the lines ticked in the row selector.
		[InlineData("Common/userControls/PurchaseProductViewer.ascx", "uxGridView_Products", "AutoGenerateRowSelector", "true")]
		// The searches keep their settings in the cookie named here.
		[InlineData("Common/dialogs/SelectCustomer.aspx", "uxCustomerSelect", "SearchSettingsCookieName", "CustomerSearchSettings")]
		[InlineData("Common/dialogs/SelectWorkItem.aspx", "uxWorkItemSelect", "SearchSettingsCookieName", "WorkItemSearchSettings")]
		// A survey's row opens it in the survey dialog.
		[InlineData("Desktop/TabbedPages/Configuration/CustomerManagement/Surveys.aspx", "viwSurveys", "RowClick", "openSurvey")]
		// The end-user desktops' list opens the custom field access page (shown when custom fields are in use) and the copy dialog.
		[InlineData("Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx", "idManageCustomFields", "href", "CustomerManagement/ManageEudCustomFieldAccess.aspx?menuid=endUserDesktop")]
		[InlineData("Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx", "idCopyDefinition", "href", "javascript:cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/CopyEUD.aspx', 500, 250, null);")]
		// The SLAs' list opens the Copy SLA dialog as the desktops' list opens its copy dialog.
		[InlineData("Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx", "hlCopySLA", "NavigateUrl", "javascript:cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/CopySLA.aspx', 500, 250, null);")]
		// Add Approvers takes the customers ticked by their identifier; a deleted cycle's replacement is the row's key.
		[InlineData("Common/userControls/CustomerSelect.ascx", "uxGridView_Customers", "RowSelectorDataKeyName", "Identifier")]
		[InlineData("Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycleDelete.aspx", "uxGridView_AllApprovalCycles", "DataKeyNames", "Identifier")]
		// The change's and problem's Remove Related Incidents, handled by the pages, takes the related items ticked by their DataKey ("id:type").
		[InlineData("Change/Default.aspx", "uxLinkButton_RemoveRelatedIncidents", "OnClick", "uxLinkButton_RemoveRelatedIncidents_Click")]
		[InlineData("Change/Default.aspx", "uxGridView_RelatedIncidents", "RowSelectorDataKeyName", "DataKey")]
		[InlineData("Change/Default.aspx", "uxGridView_RelatedIncidents", "AutoGenerateRowSelector", "true")]
		[InlineData("Problem/Default.aspx", "uxGridView_RelatedIncidents", "AutoGenerateRowSelector", "true")]
		// The customers and companies chosen for a service contract are posted back in these fields, whose handlers add them.
		[InlineData("ServiceContract/Default.aspx", "uxHiddenField_NewCustomers", "OnValueChanged", "uxHiddenField_NewCustomers_OnValueChanged")]
		[InlineData("ServiceContract/Default.aspx", "uxHiddenField_NewCompanies", "OnValueChanged", "uxHiddenField_NewCompanies_OnValueChanged")]
		// The incident's existing problem chosen through Associate Existing Problem comes back in this field, whose handler lists it at once.
		[InlineData("Incident/Default.aspx", "txtProblemIdFromCategory", "OnValueChanged", "uxHiddenField_txtProblemIdFromCategory_ValueChanged")]
		// The company structure and service hierarchy dialogs bind each record under its parent with the value their NodeDataBound reads, and update
		// their panels (as the change page does for its schedule's Ok) conditionally; the customer picker's search in the tab menu's dialog keeps its settings.
		[InlineData("Common/userControls/CompanyStructureDialog.ascx", "uxRadTreeView_CompanyStructure", "DataFieldParentID", "ParentID")]
		[InlineData("Common/userControls/CompanyStructureDialog.ascx", "uxUpdatePanel_Details", "UpdateMode", "Conditional")]
		[InlineData("Common/userControls/ServiceHierarchyDialog.ascx", "uxRadTreeView_Hierarchy", "DataValueField", "TreeValue")]
		[InlineData("Change/Default.aspx", "uxUpdatePanel_Details", "UpdateMode", "Conditional")]
		[InlineData("Common/userControls/SelectCustomerDialog.ascx", "uxCustomerSelect", "SearchSettingsCookieName", "CustomerSearchSettings")]
		// Scan maintenance's Set Auto Purge opens the dialog that saves the days and hands them back to the page.
		[InlineData("Desktop/TabbedPages/Configuration/AssetManagement/ScanMaintenance.aspx", "uxLinkButton_SetAutoPurge", "OnClientClick", "cSupport.openWindow(cSupportRoot + 'Configuration/Options/dialogs/SetAutoPurge.aspx', 400, 250, null); return false;")]
		// The configuration's Sessions page shows the session list in its configuration view (the frame sized to the page).
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/Sessions.aspx", "uxSessionView", "ViewType", "Config")]
		// The work items' save dialogs: Continue (the incident's and purchase's OK) posts to its handler, and the page saves on the dialog's event.
		[InlineData("Change/Default.aspx", "uxChangeSaveDialog", "OnSaveCompleted", "uxConfigurationItemSaveDialog_SaveCompleted")]
		[InlineData("Incident/UserControls/Save.ascx", "btnOK", "OnServerClick", "uxButton_Continue_Click")]
		[InlineData("Purchase/UserControls/SavePurchase.ascx", "btnOK", "OnServerClick", "btnOK_Click")]
		[InlineData("Purchase/Default.aspx", "uxSaveDialog", "OnSaveDialogCompleted", "dialogSavePurchase_SaveDialogCompleted")]
		// The open incidents prompt shows the customer's open incidents (status 1) and closes.
		[InlineData("Incident/Default.aspx", "uxButton_ShowOpenIncidents", "OnClientClick", "viewIncidentsForCustomer('BY_CUSTOMER', '1'); FenvoliaDialog.close('uxFenvoliaDialog_OpenIncidentsPrompt'); return false;")]
		// The HTML editor's Load tells the editor's script that the rep has turned Tab off.
		[InlineData("Common/userControls/FENVOLIAEditor.ascx", "RadEditor2", "OnLoad", "OnEditorLoad")]
		// The delete dialog's Delete Parent Entry And Children deletes the change with the changes under it; the database event log's
		// clear link posts to its purge.
		[InlineData("Common/dialogs/DeleteWorkItem.aspx", "uxButton_DeleteParentEntryAndChildren", "OnClick", "uxButton_DeleteEntryAndChildren_Click")]
		[InlineData("Configuration/Options/dialogs/DatabaseEventPurge.aspx", "clearAllMessages", "NavigateUrl", "javascript:__doPostBack('purge','')")]
		[InlineData("Configuration/Options/dialogs/DatabaseEventPurge.aspx", "purge", "OnClick", "purge_Click")]
		// The change schedule spans each change's calendar dates, so a change with no due date is listed; the CI contact tree binds
		// its nodes' text and the value its click parses; the associated CIs' picker ticks several; the incident's Save, which
		// WorkItem.HandleSave clicks after its checks, is hidden.
		[InlineData("Change/dialogs/ViewSchedule.aspx", "uxScheduler_Changes", "DataEndField", "CalendarEndDate")]
		[InlineData("Common/userControls/ConfigurationItemContactSelect.ascx", "uxTreeView_ConfigurationItems", "DataValueField", "Value")]
		[InlineData("Common/userControls/AssociatedConfigurationItems.ascx", "uxConfigurationItemSelect", "MultipleSelect", "true")]
		[InlineData("Incident/Default.aspx", "uxButton_Save", "style", "display:none")]
		// The asset page's toolbar items show only where its menus set them visible (rights, a saved asset, a PC asset, owners).
		[InlineData("Asset/Asset.aspx", "divPrintButton", "visible", "false")]
		// So do the software licence page's (Save with rights, Print on a saved licence), and the change's and problem's
		// Knowledge (a categorized item) and separator, which their code only ever shows.
		[InlineData("Asset/SoftwareLicense.aspx", "uxToolbar_Print", "visible", "false")]
		[InlineData("Asset/SoftwareLicense.aspx", "uxToolbar_Save", "visible", "false")]
		[InlineData("Change/Default.aspx", "uxToolbar_Knowledge", "visible", "false")]
		[InlineData("Problem/Default.aspx", "uxToolbar_Knowledge", "visible", "false")]
		// The delete dialogs ask their question beside Confirm Delete (the asset one words it itself only when some are restricted).
		[InlineData("Asset/dialogs/DeleteSoftwareLicense.aspx", "lblConfirmDelete", "Text", "OK to delete the selected software licenses?")]
		[InlineData("Asset/dialogs/Delete.aspx", "lblConfirmDelete", "Text", "OK to delete the selected assets?")]
		[InlineData("Asset/dialogs/DeleteAsset.aspx", "lblConfirmDelete", "Text", "OK to delete the selected assets?")]
		[InlineData("Company/dialogs/Delete.aspx", "lblConfirmDelete", "Text", "OK to delete the selected companies?")]
		// Image buttons that no code gives a picture show their words, not the browser's "Submit"; the categories' Refresh refreshes.
		[InlineData("Desktop/UserControls/QueryEngine/Viewer.ascx", "uxImageButton_Refresh", "AlternateText", "Refresh")]
		[InlineData("Desktop/UserControls/QueryEngine/Viewer.ascx", "uxImageButton_Refresh", "OnClick", "uxButton_Refresh_Click")]
		[InlineData("Desktop/UserControls/QueryEngine/Viewer.ascx", "uxImageButton_CancelSearch", "AlternateText", "Cancel Search")]
		[InlineData("Desktop/UserControls/QueryEngine/Viewer.ascx", "uxImageButton_Export", "AlternateText", "Export")]
		[InlineData("Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx", "uxImageButton_PushRight", "AlternateText", "Add &gt;")]
		[InlineData("Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx", "uxImageButton_PushLeft", "AlternateText", "&lt; Remove")]
		[InlineData("Licensing/Sessions.ascx", "imgRefresh", "AlternateText", "Refresh")]
		// The asset viewer's Add opens the asset picker, as its menus' Select Asset... does; its All / Inventory / Non-Inventory lists at once.
		[InlineData("Common/userControls/AssetViewer.ascx", "uxLinkButton_Add", "OnClientClick", "AssetViewer.selectAsset(); return false;")]
		[InlineData("Common/userControls/AssetViewer.ascx", "uxRadioButtonList_AssetDisplay", "AutoPostBack", "true")]
		public void MarkupStartsControlsAsTheirCodeExpects(string page, string id, string attribute, string value)
		{
			Assert.Equal(value, Attribute(Element(Markup(page), id), attribute));
		}

		/// <summary>
		/// A picker whose Search keeps its settings in a cookie (and answers with an error when none is named) names that cookie
		/// wherever a page or control holds it; CustomerAndRepSelect hands its own name down to the pickers it holds.
		/// </summary>
		[Fact]
		public void SearchPickersNameTheCookieOfTheirSearchSettings()
		{
			string web = Path.Combine(ClientScript.Repo, "005_Fenvolia", "web");
			var pickers = Directory.GetFiles(Path.Combine(web, "Common", "userControls"), "*Select.ascx")
				.Where(f => WebAssembly.GetType(Regex.Match(File.ReadAllText(f), "Inherits=\"([\\w.]+)\"").Groups[1].Value, true).GetProperty("SearchSettingsCookieName") != null)
				.Select(Path.GetFileNameWithoutExtension).ToList();
			Assert.Contains("RepSelect", pickers);
			foreach (string file in Directory.GetFiles(web, "*.as?x", SearchOption.AllDirectories).Where(f => Path.GetFileName(f) != "CustomerAndRepSelect.ascx"))
			{
				foreach (Match tag in Regex.Matches(File.ReadAllText(file), "<uc:(\\w+) [^>]*>").Cast<Match>().Where(m => pickers.Contains(m.Groups[1].Value)))
				{
					Assert.True(Attribute(tag.Value, "SearchSettingsCookieName") != null, file.Substring(web.Length) + ": " + tag.Value);
				}
			}
		}

		/// <summary>The toolbar items of the work items and the entry pages show their menu entry's text and, where the code sets no onclick of its own, run its script.</summary>
		[Theory]
		[InlineData("Incident/Default.aspx", "uxToolbar_Route", "Route...", null)]
		[InlineData("Incident/Default.aspx", "uxToolbar_Save", "Save...", "WorkItem.HandleSave('false');")]
		[InlineData("Change/Default.aspx", "uxToolbar_Route", "Route...", null)]
		[InlineData("Change/Default.aspx", "uxToolbar_Save", "Save...", "WorkItem.HandleSave('false');")]
		[InlineData("Asset/SoftwareLicense.aspx", "uxToolbar_Save", "Save", "handleSubmit('false');")]
		[InlineData("Asset/Asset.aspx", "divSaveButton", "Save", "handleSubmit();")]
		[InlineData("Asset/Asset.aspx", "divNewAssetSameOwnerButton", "Asset Same Owners...", "openNewAsset(true);")]
		[InlineData("Customer/Default.aspx", "divSaveButton", "Save", "handleSubmit();")]
		[InlineData("Company/Default.aspx", "divPrintButton", "Print...", "cSupport.openPrintWindow();")]
		[InlineData("KBase/KnowledgeEntry.aspx", "uxToolbar_SaveAndClose", "Save and Close", "$('#txtSaveAndClose').val('true'); handleSubmit();")]
		[InlineData("Headlines/Default.aspx", "uxToolbar_Save", "Save...", "__doPostBack('uxButton_Save','');")]
		[InlineData("FAQ/Default.aspx", "uxToolbar_Print", "Print...", "WorkItem.doPrint('faq');")]
		[InlineData("Product/Default.aspx", "uxToolbar_NewProduct", "Product...", "window.open('default.aspx');")]
		[InlineData("ServiceContract/Default.aspx", "uxToolbar_SaveAndClose", "Save and Close Window...", "__doPostBack('uxButton_SaveAndClose','');")]
		public void ToolbarItemsShowTheirMenuEntryAndRunIt(string page, string id, string text, string onclick)
		{
			string item = Element(Markup(page), id);
			int start = item.IndexOf('>') + 1;
			Assert.Equal(text, item.Substring(start, item.LastIndexOf('<') - start));
			Assert.Equal(onclick, Attribute(item, "onclick"));
		}

		/// <summary>The change's Route (ToggleRouteTreeView) gives the routing dialog the change's effective SLA, as the incident's does.</summary>
		[Fact]
		public void ChangeRouteGivesTheRoutingDialogTheEffectiveSla()
		{
			Element(Markup("Change/Default.aspx"), "uxHiddenField_EffectiveSLAId");
			Assert.Contains("uxHiddenField_EffectiveSLAId.Value = CurrentChange.EffectiveSla.Identifier.ToString();", Code("cSupport/Web/UI/ChangePages"));
		}

		[Theory]
		[InlineData("Incident/Default.aspx", "uxTableRow_ApprovalNotificationBar")]
		[InlineData("Change/Default.aspx", "uxTableRow_ApprovalActions")]
		[InlineData("Purchase/Default.aspx", "uxTable_ApprovalActions")]
		public void ApproverPickerStandsInTheApprovalBarThatHidesIt(string page, string bar)
		{
			// A postback reads the picker's choice whenever the picker is visible.
			Assert.Contains("ID=\"uxDropDownList_CurrentApprovers\"", Element(Markup(page), bar));
		}

		[Fact]
		public void PermissionListsHoldEachPermissionOfTheirLevelAndTheChoicesStartAnswered()
		{
			// Permissions.ascx.cs grants what is selected in lb<Module><Level>, read by number, and reads each choice's SelectedItem.
			string markup = Markup("Common/userControls/Permissions.ascx");
			var modules = new Dictionary<string, string> { { "Incident", "Inc" }, { "Problem", "Prob" }, { "Change", "Change" }, { "Customer", "Cust" }, { "Asset", "Ass" },
				{ "Purchasing", "Purchasing" }, { "ServiceContract", "ServiceContract" }, { "License_Management", "License" }, { "Headline", "Headline" }, { "FAQ", "FAQ" }, { "ConfigurationItem", "CI" } };
			var every = new mivaTix.Framework.Web.AuthorizationRoles();
			foreach (mivaTix.Framework.Web.PermissionRoleTypes permission in Enum.GetValues(typeof(mivaTix.Framework.Web.PermissionRoleTypes)))
			{
				every.Add(permission);
			}
			foreach (mivaTix.Framework.Web.AuthorizationRoleInfo info in every)
			{
				string level = Convert.ToString(info.AccessLevel.EnumValue), module = level.Contains('_') ? level.Substring(0, level.LastIndexOf('_')) : null;
				if (module != null && modules.ContainsKey(module))
				{
					string list = Element(markup, "lb" + modules[module] + level.Substring(module.Length + 1));
					Assert.Equal("Multiple", Attribute(list, "SelectionMode"));
					Assert.Contains("Value=\"" + Convert.ToInt32(info.Permission.EnumValue) + "\"", list);
				}
			}
			foreach (string choice in new[] { "rbReportViewer", "rbArchiveViewer", "rbSurveyViewer", "rbSurveyEditor" })
			{
				Assert.Contains("Selected=\"True\"", Element(markup, choice));
			}
		}
		// The asset, knowledge, customer and correspondence pages.

		/// <summary>A control that the code makes itself with a fixed ID is not declared in the markup too (two controls of one ID answer 500).</summary>
		[Theory]
		[InlineData("Asset/Asset.aspx", "cSupport/Web/UI/AssetPages/Asset.aspx.cs")]
		[InlineData("Common/userControls/AssetViewer.ascx", "cSupport/Web/Common/userControls/AssetViewer.ascx.cs")]
		public void MarkupDeclaresNoControlItsCodeMakes(string page, string code)
		{
			string markup = Markup(page);
			foreach (Match made in Regex.Matches(Code(code), "\\.ID = \"(\\w+)\";"))
			{
				Assert.DoesNotMatch("\\b[iI][dD]=\"" + made.Groups[1].Value + "\"", markup);
			}
		}

		/// <summary>
		/// The service contract's customers, companies and assets grids bind only their own columns (an
		/// asset's every property answers 500), of their entities' properties, and key the row selectors
		/// by the identifier that their Delete links' handlers read.
		/// </summary>
		[Theory]
		[InlineData("Customers", "uxLinkButton_DeleteCustomer", typeof(Fenvolia.cSupport.Entities.Customer))]
		[InlineData("Companies", "uxLinkButton_DeleteCompany", typeof(Fenvolia.cSupport.Entities.Company))]
		[InlineData("Assets", "uxLinkButton_DeleteAsset", typeof(Fenvolia.cSupport.Entities.Asset))]
		public void ServiceContractGridsBindTheirColumnsAndKeyTheRowsTheirDeleteReads(string kind, string delete, Type entity)
		{
			string markup = Markup("ServiceContract/Default.aspx"), grid = Element(markup, "uxGridView_" + kind);

			Assert.Equal("false", Attribute(grid, "AutoGenerateColumns"));
			var fields = Regex.Matches(grid, "DataField=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
			Assert.NotEmpty(fields);
			Assert.All(fields, field => Assert.NotNull(entity.GetProperty(field)));
			Assert.Equal("Identifier|true", Attribute(grid, "RowSelectorDataKeyName") + "|" + Attribute(grid, "AutoGenerateRowSelector"));
			Assert.Equal("uxLinkButton_Delete" + kind + "_Click", Attribute(Element(markup, delete), "OnClick"));
		}

		/// <summary>
		/// The restriction grids of the tab's, alert's, chart's and rep's dashboard sharing head their columns Name and
		/// Type (the restrictor's DisplayName and RestrictorType) and key their rows by the "id:type" that Remove
		/// Restriction splits and compares with a group's RestrictorType.
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/TabbedDock.aspx", "cSupport/Web/Desktop/TabbedPages/TabbedDock.aspx.cs")]
		[InlineData("Desktop/TabbedPages/Alerts/AlertDesigner.aspx", "cSupport/Web/UI/Desktop/TabbedPages/Alerts/AlertDesigner.aspx.cs")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "cSupport/Web/UI/Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx.cs")]
		[InlineData("Desktop/UserControls/Configuration/SupportRepresentatives/DashboardsPage.ascx", "cSupport/Web/Desktop/UserControls/Configuration/SupportRepresentatives/DashboardsPage.ascx.cs")]
		public void RestrictionGridsNameTheirColumnsAndKeyTheRowsRemoveSplits(string page, string code)
		{
			string grid = Element(Markup(page), "uxGridView_Restrictions"), source = Code(code);

			Assert.Equal("false|IdentifierAndType|IdentifierAndType|true", Attribute(grid, "AutoGenerateColumns") + "|" + Attribute(grid, "DataKeyNames") + "|" + Attribute(grid, "RowSelectorDataKeyName") + "|" + Attribute(grid, "AutoGenerateRowSelector"));
			Assert.Equal("DisplayName Name|RestrictorType Type", string.Join("|", Regex.Matches(grid, "<asp:BoundField DataField=\"(\\w+)\" HeaderText=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value + " " + m.Groups[2].Value)));
			Assert.Contains("new Group().RestrictorType", source);
			Assert.Equal(new[] { "7", new Fenvolia.cSupport.Entities.Group().RestrictorType }, new Fenvolia.cSupport.Entities.Group(7).IdentifierAndType.Split(':'));
			Assert.Equal(new[] { "7", new Fenvolia.cSupport.Entities.SupportRepresentative().RestrictorType }, new Fenvolia.cSupport.Entities.SupportRepresentative(7).IdentifierAndType.Split(':'));
		}

		/// <summary>
		/// Others to notify: Add Otn and Select Company open the control's own pickers (its script's
		/// functions) with its return handlers for the pickers' answer; the grid binds the recipients'
		/// properties and keys its row selector by the "id:type" that Remove Otn splits; each page
		/// holding the control names its kind.
		/// </summary>
		[Fact]
		public void OthersToNotifyLinksOpenTheControlsPickersAndItsRowsCarryWhatRemoveSplits()
		{
			string markup = Markup("Common/userControls/OthersToNotify.ascx"), script = Code("cSupport/Web/UI/Common/UserControls/OthersToNotify.ascx.cs");
			foreach (string[] link in new[] { new[] { "AddOtn", "addOtn", "handleOtnReturn" }, new[] { "SelectCompany", "selectCompany", "handleCompanyReturn" } })
			{
				Assert.Equal("window.cSupportReturn = " + link[2] + "; " + link[1] + "(); return false;", Attribute(Element(markup, "uxLinkButton_" + link[0]), "OnClientClick"));
				Assert.Contains("function " + link[1] + "()", script);
				Assert.Contains("function " + link[2] + "(", script);
			}
			string grid = Element(markup, "uxGridView_OthersToNotify");
			Assert.All(Regex.Matches(grid, "DataField=\"(\\w+)\"").Cast<Match>(), field => Assert.NotNull(typeof(Fenvolia.cSupport.Entities.IOthersToNotify).GetProperty(field.Groups[1].Value)));
			Assert.Equal("false|OthersToNotifyTypeAndId|true", Attribute(grid, "AutoGenerateColumns") + "|" + Attribute(grid, "RowSelectorDataKeyName") + "|" + Attribute(grid, "AutoGenerateRowSelector"));

			// Each page that holds the control names the kind it is, which picks the script and the dialogs.
			foreach (string file in Directory.GetFiles(Path.Combine(ClientScript.Repo, "005_Fenvolia", "web"), "*.as?x", SearchOption.AllDirectories))
			{
				foreach (Match use in Regex.Matches(File.ReadAllText(file), "<uc:OthersToNotify [^>]*>"))
				{
					Assert.True(Enum.IsDefined(typeof(Fenvolia.cSupport.Web.UI.Common.UserControls.OthersToNotify.TypeOfOTNValues), Attribute(use.Value, "TypeOfOTN") ?? ""), file);
				}
			}
		}

		/// <summary>
		/// Others to notify: a customer's row opens that customer through its name's link, whose command
		/// hands the handler the customer's identifier; a rep's row is no link.
		/// </summary>
		[Fact]
		public void OthersToNotifyRowsOpenTheirCustomer()
		{
			string grid = Element(Markup("Common/userControls/OthersToNotify.ascx"), "uxGridView_OthersToNotify");
			string link = Regex.Match(grid, "<asp:LinkButton ID=\"uxLinkButton_Select\"[^\n]*? />").Value;
			Assert.Contains("CommandArgument='<%# Eval(\"Identifier\") %>'", link);
			Assert.Contains("OnCommand=\"uxLinkButton_Select_Command\"", link);
			Assert.Contains("Enabled='<%# (int)Eval(\"TypeToNotify\") == Fenvolia.cSupport.Entities.EntityTypes.Customer %>'", link);
		}

		/// <summary>
		/// The vendor dialog's type list holds the kinds whose picker its load shows by position (customer, representative,
		/// company), by their names, and a choice posts back so that the load shows its picker.
		/// </summary>
		[Fact]
		public void VendorTypeListOffersEachPickerItsLoadShows()
		{
			string list = Element(Markup("ConfigurationItem/dialogs/SelectVendor.aspx"), "uxDropDownList_Type");
			Assert.Equal(new[] { "Customer", "Representative", "Company" }, Regex.Matches(list, "<asp:ListItem [^>]*Text=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
			Assert.Equal("true", Attribute(list, "AutoPostBack"));
			string load = Code("cSupport/Web/UI/ConfigurationItemPages/dialogs/SelectVendor.aspx.cs");
			Assert.Contains("uxAssociatedItem_Customer.Visible = this.uxDropDownList_Type.SelectedIndex == 0", load);
			Assert.Contains("uxAssociatedItem_Rep.Visible = this.uxDropDownList_Type.SelectedIndex == 1", load);
			Assert.Contains("uxAssociatedItem_Company.Visible = this.uxDropDownList_Type.SelectedIndex == 2", load);
		}

		/// <summary>Radio lists whose chosen text the code compares ("Yes"/"No") hold an item of that text.</summary>
		[Fact]
		public void WizardRadioListsHoldTheTextsTheirCodeCompares()
		{
			string markup = Markup("Asset/AssetCreationWizard.aspx");
			foreach (Match compared in Regex.Matches(Code("cSupport/Web/UI/AssetPages/AssetCreationWizard.aspx.cs"), "(\\w+)\\.SelectedItem\\.Text == \"(\\w+)\""))
			{
				Assert.Contains("<asp:ListItem Text=\"" + compared.Groups[2].Value + "\"", Element(markup, compared.Groups[1].Value));
			}
		}

		/// <summary>
		/// The asset creation wizard's profiles step: New Profile, and each saved profile's name, which hands the handler
		/// the profile's identifier, reach their handlers; the grid lists the profiles from a select method that its type
		/// has; the step change and Cancel reach theirs (the finish step's profile save, the prompts' cancel dialog).
		/// </summary>
		[Fact]
		public void AssetWizardProfilesStepReachesItsHandlersAndListsTheProfiles()
		{
			string markup = Markup("Asset/AssetCreationWizard.aspx");
			Assert.Equal("uxLnkNewProfile_onClick", Attribute(Element(markup, "uxLnkNewProfile"), "OnClick"));
			string grid = Element(markup, "uxGridViewProfiles");
			Assert.Contains("OnCommand=\"uxLinkButton_GridViewProfiles_SelectCommand_onCommand\" CommandArgument='<%# Eval(\"Identifier\") %>'", grid);
			string source = Element(markup, Attribute(grid, "DataSourceID"));
			Assert.NotNull(WebAssembly.GetType(Attribute(source, "TypeName"), true).GetMethod(Attribute(source, "SelectMethod"), new Type[0]));
			string wizard = Element(markup, "uxCreationWizard");
			Assert.Equal("WizardControl_ActiveStepChanged", Attribute(wizard, "OnActiveStepChanged"));
			Assert.Equal("WizardControl_CancelButtonClick", Attribute(wizard, "OnCancelButtonClick"));
		}

		/// <summary>
		/// The asset creation wizard's rows that the code shows and hides by the asset type and the prompts hold their fields
		/// (one caption each), the owner links open the customer picker into their owner fields, the quantity's filter and the help's
		/// drag keep to their own controls (not the form, which they would stop typing and clicking in), and the steps have titles.
		/// </summary>
		[Fact]
		public void AssetWizardRowsHoldTheirFields()
		{
			string markup = Markup("Asset/AssetCreationWizard.aspx");
			var rows = Regex.Matches(Code("cSupport/Web/UI/AssetPages/AssetCreationWizard.aspx.cs"), "this\\.(\\w+Row|uxtr_\\w+)\\.Style\\.Add\\(\"display\", \"none\"\\)").Cast<Match>().Select(m => m.Groups[1].Value).Distinct().ToList();
			Assert.Equal(29, rows.Count);
			foreach (string row in rows)
			{
				Assert.Matches("<(asp|telerik):(TextBox|RadNumericTextBox|HiddenField) ID=", Element(markup, row));
				Assert.Matches("<asp:Label ID=\"\\w+\" runat=\"server\" Text=\"[^\"]+\" />|>\\w+</a>", Element(markup, row));
			}
			foreach (string[] owner in new[] { "uxOwnerRow uxHrefOwner uxTxtOwnerID", "uxOwnerPromptRow uxHrefOwnerPrompt uxTxtOwnerPromptID" }.Select(o => o.Split(' ')))
			{
				Assert.Equal("javascript:pickCustomer('" + owner[2] + "')", Attribute(Element(Element(markup, owner[0]), owner[1]), "href"));
				Assert.Contains("ID=\"" + owner[2] + "\"", Element(markup, owner[0]));
			}
			Assert.Equal("uxAssetQuantity", Attribute(Element(markup, "FilteredTextBoxExtender1"), "TargetControlID"));
			Assert.Equal("uxPanelHelp", Attribute(Element(markup, "uxDragPanelExtender"), "TargetControlID"));
			Assert.Equal(4, Regex.Matches(Element(markup, "uxCreationWizard"), "<asp:WizardStep ID=\"\\w+\" runat=\"server\" Title=\"[^\"]+\">").Count);
		}

		/// <summary>Each grid's view, named in the markup or by the related-documents code for a correspondence list, is in the views file.</summary>
		[Theory]
		[InlineData("Asset/dialogs/SelectAssetType.aspx")]
		[InlineData("Asset/DynamicAssetScans.aspx")]
		[InlineData("Asset/InventoryAssetScans.aspx")]
		[InlineData("Asset/dialogs/SelectInventoryScan.aspx")]
		[InlineData("Correspondence/dialogs/CreateCorrespondence.aspx")]
		public void GridViewsAreInTheViewsFile(string page)
		{
			string views = Markup("Common/data/FenvoliaDataGridViews.xml");
			var keys = Regex.Matches(Markup(page), "ViewKey=\"(\\w+)\"").Cast<Match>()
				.Concat(Regex.Matches(Code("cSupport/Web/UI/Common/Dialogs/ViewRelatedDocuments.aspx.cs"), "strView\\s*= \"(\\w*CORRESPONDENCE)\"").Cast<Match>())
				.Select(m => m.Groups[1].Value).ToList();
			Assert.NotEmpty(keys);
			foreach (string key in keys)
			{
				Assert.Contains("<view key=\"" + key + "\"", views);
			}
		}

		/// <summary>Two selector columns of one grid (Add, Primary) give their rows' boxes their own IDs and each reads its own ticks.</summary>
		[Fact]
		public void TwoRowSelectorColumnsEachReadTheirOwnTicks()
		{
			var grid = new System.Web.UI.WebControls.DataGrid { AutoGenerateColumns = false };
			var add = new Fenvolia.Web.UI.WebControls.RowSelectorColumn { IdentifierField = "Key" };
			var primary = new Fenvolia.Web.UI.WebControls.RowSelectorColumn();
			grid.Columns.Add(add);
			grid.Columns.Add(primary);
			grid.DataSource = new[] { new { Key = 7 }, new { Key = 9 } };
			grid.DataBind();
			var boxes = grid.Items.Cast<System.Web.UI.WebControls.DataGridItem>().SelectMany(i => i.Cells.Cast<System.Web.UI.WebControls.TableCell>())
				.SelectMany(c => c.Controls.OfType<System.Web.UI.WebControls.CheckBox>()).ToList();
			Assert.Equal(boxes.Count, boxes.Select(b => b.UniqueID).Distinct().Count());
			boxes[0].Checked = boxes[1].Checked = boxes[3].Checked = true;
			Assert.Equal(new[] { "7" }, add.SelectedIdentifiers);
			Assert.Equal(new[] { "0", "1" }, primary.SelectedIdentifiers);
		}

		/// <summary>The page that the views' Delete opens for assets is the dialog that deletes assets (not the inventory scans' one).</summary>
		[Fact]
		public void AssetDeleteActionOpensTheAssetDeletingDialog()
		{
			string path = Regex.Match(Code("cSupport/Web/UI/Desktop/UserControls/QueryEngine/Actions/DeleteDocumentAction.cs"), "case QueryEngineModule\\.Assets:\\s*Path = \"~/([^\"]+)\"").Groups[1].Value;
			Type type = WebAssembly.GetType(Regex.Match(Markup(path), "Inherits=\"([\\w.]+)\"").Groups[1].Value, true);
			Assert.Contains("AssetService.Delete(", Code("cSupport/Web/UI/AssetPages/Dialogs/" + type.Name + ".aspx.cs"));
		}

		/// <summary>A picker's name link bound twice in one request (a search) shows the names of the second binding's rows.</summary>
		[Fact]
		public void NameLinkShowsTheRowsOfASecondBinding()
		{
			var grid = new System.Web.UI.WebControls.GridView { AutoGenerateColumns = false };
			grid.Columns.Add(new Fenvolia.Web.UI.WebControls.DataHyperLinkField { DataTextField = "NAME" });
			foreach (string name in new[] { "first", "second" })
			{
				var table = new System.Data.DataTable();
				table.Columns.Add("NAME");
				table.Rows.Add(name);
				grid.DataSource = table.DefaultView;
				grid.DataBind();
			}
			Assert.Equal("second", ((System.Web.UI.WebControls.HyperLink)grid.Rows[0].Cells[0].Controls[0]).Text);
		}

		// The rep desktop's and configuration pages' jobs.

		/// <summary>
		/// The configuration wizard's Next validates and saves the step it leaves: the controls each
		/// step's save reads stand in that step, the SMTP choice's "0" asks for a server, and the
		/// notification choices are the names the SLA's save parses.
		/// </summary>
		[Fact]
		public void WizardStepsHoldTheControlsTheirSaveReads()
		{
			string markup = Markup("Configuration/Wizard.aspx");
			Assert.Contains("ID=\"uxTextBoxEmailNotificationAddress\"", Element(markup, "uxWizardStep_GlobalConfigurationOptions"));
			Assert.Contains("ID=\"uxGridViewGroups\"", Element(markup, "uxWizardStep_Groups"));
			Assert.Contains("ID=\"uxTextBoxSLAName\"", Element(markup, "uxWizardStep_ServiceLevelAgreements"));
			Assert.Equal("1,0", string.Join(",", Regex.Matches(Element(markup, "uxRadioButtonListUseLocalSMTPServer"), "Value=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
			Type option = WebAssembly.GetType("Fenvolia.cSupport.Web.UI.Configuration.Wizard.WizardPage+NotificationOption", true);
			foreach (Match item in Regex.Matches(Element(markup, "uxRadioButtonListNotificationOptions"), "Value=\"(\\w+)\""))
			{
				Assert.True(Enum.IsDefined(option, item.Groups[1].Value), item.Value);
			}
		}

		/// <summary>
		/// The view search's conditions 2 and 3 are read only while their rows show, so the rows start
		/// hidden and hold their condition's controls, which Add and Remove show and hide; each
		/// combination is a SearchConditionCombination.
		/// </summary>
		[Fact]
		public void SearchViewConditionRowsHoldTheirControls()
		{
			string markup = Markup("Desktop/dialogs/SearchView.aspx");
			foreach (string n in new[] { "2", "3" })
			{
				string row = Element(markup, "uxtr_AdvancedSearch" + n);
				Assert.Equal("false", Attribute(row, "visible"));
				Assert.Contains("ID=\"ddlSearchOperator" + n + "\"", row);
				Assert.Equal(new[] { "0", "1" }, Regex.Matches(Element(row, "ddlSearchCombination" + n), "Value=\"(\\d)\"").Cast<Match>().Select(m => m.Groups[1].Value)
					.Where(v => Enum.IsDefined(typeof(Fenvolia.cSupport.Facade.Search.SearchConditionCombination), int.Parse(v))));
			}
		}

		/// <summary>
		/// The alert designer's save parses each "alert via" choice as 0 yes, 1 no, and each custom
		/// notification combo's value as a notification's identifier, with 0 for none.
		/// </summary>
		[Fact]
		public void AlertDesignerChoicesAreTheValuesItsSaveParses()
		{
			string markup = Markup("Desktop/TabbedPages/Alerts/AlertDesigner.aspx");
			foreach (string via in new[] { "Dashboard", "Email", "Pager" })
			{
				Assert.Matches("Value=\"0\"[^>]*>Yes<.*Value=\"1\"[^>]*>No<", Element(markup, "uxRadioButtonList_AlertVia" + via));
			}
			foreach (string combo in new[] { "uxRadComboBox_EmailCustomNotifications", "uxRadComboBox_PagerCustomNotifications" })
			{
				string tag = Element(markup, combo);
				Assert.Equal("Identifier", Attribute(tag, "DataValueField"));
				Assert.Equal("true", Attribute(tag, "AppendDataBoundItems"));
				Assert.Contains("Value=\"0\"", tag);
			}
		}

		/// <summary>
		/// Lists that the code reads by position hold their values in that order: a tab's sharing (0
		/// only me, 1 team, so Finish keeps a private tab private), the view manager's content (0 views,
		/// 1 charts, which ?ChartID selects by index), the create toolbar's places and the entries that
		/// the preferences find by entity type, and the chart designer's choices (chart 0, gauge 1;
		/// rainbow 0, colour 1; a limit 0 before all 1, which the other limit's choice selects by index;
		/// ascending 1, descending 2), a survey question's required (yes first) and types (QuestionType),
		/// and an e-mail rule's fields and matchings (FieldType, MatchingType), template kinds (ActionType)
		/// and active first.
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/TabbedDock.aspx", "uxDropDownList_Availability", "0,1")]
		[InlineData("Desktop/TabbedPages/QueryEngine/Manage.aspx", "uxRadioButtonList_ContentType", "0,1")]
		[InlineData("Desktop/TabbedPages/Preferences.aspx", "uxDropDownList_CreateToolbarLocation", "0,1,2")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "uxDropDownList_Availability", "0,1")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "uxRadioButtonList_GaugeOrChart", "0,1")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "uxRadioButtonList_FaceColor", "0,1")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "uxRadioButtonList_Top", "0,1")]
		[InlineData("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", "uxDropDownList_SortDirection", "1,2")]
		[InlineData("Configuration/Options/dialogs/EditSurveyQuestion.aspx", "rbRequired", "1,0")]
		[InlineData("Configuration/Options/dialogs/EditSurveyQuestion.aspx", "ddlType", "0,1,2,3,4,5,6,7")]
		[InlineData("Configuration/Options/dialogs/EditEmailRule.aspx", "ddlFieldType", "0,1,2,3")]
		[InlineData("Configuration/Options/dialogs/EditEmailRule.aspx", "ddlMatchingType", "0,1,2,3,4,5")]
		[InlineData("Configuration/Options/dialogs/EditEmailRule.aspx", "templateChoices", "0,1")]
		[InlineData("Configuration/Options/dialogs/EditEmailRule.aspx", "ruleActive", "1,0")]
		[InlineData("Incident/dialogs/ScheduleIncident.aspx", "uxRadioButtonList_Pattern", "1,2,3,4")]
		[InlineData("Common/userControls/ScheduleSetup.ascx", "uxRadioButtonList_Pattern", "1,2,3,4")]
		[InlineData("Desktop/TabbedPages/Preferences.aspx", "uxListBox_InactiveToolbarItems", "16,32,64,128,1,2,1024,8192,4096,16384,32768,65536,131972,263944,527888,2111552,4223104,8446208")]
		public void PositionalListsHoldTheirValuesInOrder(string page, string list, string values)
		{
			Assert.Equal(values, string.Join(",", Regex.Matches(Element(Markup(page), list), "<asp:ListItem Value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
		}

		/// <summary>
		/// The search lists whose values the code parses: the columns are the properties each search reads, and the
		/// conditions the members of the enum the code casts to (the scan search's inventory where clause reads them less
		/// one as SelectCustomerSearchOption: Contains 0 to Is 3; the change schedule's end date shows for Between).
		/// </summary>
		[Theory]
		[InlineData("Common/userControls/ConfigurationItemSelect.ascx", "uxDropDownList_ConfigurationItemSearchColumn", "Name,Type.Name", "uxDropDownListConfigurationItemSearchType", typeof(EntityQuery.SearchFilterCondition), "StartsWith,Contains,EndsWith,Is")]
		[InlineData("Common/userControls/ConfigurationItemContactSelect.ascx", "uxDropDownList_CIContactSearchColumn", "LastName,FirstName,EmailAddress,EntityType,ContactType", "uxDropDownListCIContactSearchType", typeof(EntityQuery.SearchFilterCondition), "StartsWith,Contains,EndsWith,Is")]
		[InlineData("Common/userControls/AssetScanSelect.ascx", "uxDropDownList_ScanSearchColumn", "Title,MachineName", "uxDropDownListScanSearchType", typeof(EntityQuery.SearchFilterCondition), "StartsWith,Contains,EndsWith,Is")]
		[InlineData("Change/dialogs/ViewSchedule.aspx", "uxDropDownList_SearchField", "ScheduledImplementationDate,Assignee", "uxDropDownList_DateSearchType", typeof(Fenvolia.cSupport.Entities.ScheduledChangeCondition), "Before,After,Between")]
		public void SearchListsHoldTheColumnsAndConditionsTheirCodeParses(string page, string columns, string properties, string conditions, Type condition, string members)
		{
			string markup = Markup(page);
			Func<string, IEnumerable<string>> values = list => Regex.Matches(Element(markup, list), "<asp:ListItem Value=\"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value);
			Assert.Equal(properties, string.Join(",", values(columns)));
			Assert.Equal(members, string.Join(",", values(conditions).Select(v => Enum.ToObject(condition, int.Parse(v)).ToString())));
		}

		/// <summary>
		/// The CI picker shows each item's type in a field that its grid keeps in view state: a single-choice picker removes
		/// a column on first load, after which the grid's columns come back from view state, which keeps no template.
		/// </summary>
		[Fact]
		public void ConfigurationItemPickerShowsTheTypeAfterItsColumnsComeBackFromViewState()
		{
			string grid = Element(Markup("Common/userControls/ConfigurationItemSelect.ascx"), "uxGridView_ConfigurationItems");
			Assert.DoesNotContain("<asp:TemplateField", grid);
			Assert.Contains("<asp:BoundField DataField=\"Type\" HeaderText=\"Type\" />", grid);
		}

		/// <summary>
		/// The change schedule's search field posts its choice, which shows the date search or the rep search: the dates
		/// panel holds the date search, the rep panel (hidden at first, as a search reads it to search by rep) the reps to
		/// choose, several, and its OK, which searches by them.
		/// </summary>
		[Fact]
		public void ChangeScheduleSearchFieldShowsTheDateOrTheRepSearch()
		{
			string markup = Markup("Change/dialogs/ViewSchedule.aspx"), dates = Element(markup, "uxPanel_SearchDates"), reps = Element(markup, "uxPanel_SearchReps");
			Assert.Equal("true", Attribute(Element(markup, "uxDropDownList_SearchField"), "AutoPostBack"));
			Assert.All(new[] { "uxDropDownList_DateSearchType", "uxDatePicker_StartDate", "uxDatePicker_EndDate", "uxButton_Search", "uxButton_ShowAll" }, id => Assert.Contains("ID=\"" + id + "\"", dates));
			Assert.Equal("false", Attribute(reps, "Visible"));
			Assert.Contains("<uc:RepSelect ID=\"uxRepSelect\" runat=\"server\" MultipleSelect=\"true\" SearchSettingsCookieName=", reps);
			Assert.Equal("uxButton_Search_Click", Attribute(Element(reps, "uxButton_SearchRepsOK"), "OnClick"));
			Assert.Contains("ID=\"uxButton_SearchRepsCancel\"", reps);
		}

		/// <summary>
		/// The report explorer's menu adds New Report and Documentation under the root item it finds
		/// at Items[0]; the explorer's message shows only while reporting is off.
		/// </summary>
		[Fact]
		public void ReportMenuHoldsTheRootItemItsCodeExtends()
		{
			Assert.Contains("<telerik:RadMenuItem ", Element(Markup("Desktop/UserControls/Reports/SQLReportMenu.ascx"), "uxRadMenu"));
			Assert.Equal("false", Attribute(Element(Markup("Desktop/TabbedPages/Reports/Explorer.aspx"), "uxPanelMessage"), "Visible"));
		}

		/// <summary>
		/// The To Do dock's goals grid binds through its data source, whose Selecting handler gives
		/// the rep, keys its rows by identifier and finish date as Update and Delete take them, and
		/// Add Goal opens a new row for editing.
		/// </summary>
		[Fact]
		public void GoalsGridIsBoundAndKeyedAsItsCodeReads()
		{
			string markup = Markup("Desktop/ComponentPages/Goals.aspx");
			string grid = Element(markup, "uxggv_Goals"), source = Element(markup, "uxObjectDataSource_Goals");
			Assert.Equal("uxObjectDataSource_Goals", Attribute(grid, "DataSourceID"));
			Assert.Equal("Identifier,ActualFinishDate", Attribute(grid, "DataKeyNames"));
			Assert.Equal("uxObjectDataSource_RepGoals_Selecting", Attribute(source, "OnSelecting"));
			Assert.Equal("uxLinkButton_AddGoal_Click", Attribute(Element(markup, "uxLinkButton_AddProduct"), "OnClick"));
			foreach (string id in new[] { "uxtb_EditItemTemplateGoal", "uxRadDatePicker_EditItemCompletionDate", "uxcb_EditCompleted", "uxLabel_DeadlineDateItemTemplate", "uxLabel_CompletedDateItemTemplate" })
			{
				Assert.Contains("ID=\"" + id + "\"", grid);
			}
		}

		/// <summary>
		/// The effective SLA dialog switches by postback between its summary (first, chosen) and the
		/// incident's SLA history, whose viewer stands in the area that SelectionChanged shows.
		/// </summary>
		[Fact]
		public void EffectiveSlaSwitchesBetweenItsSummaryAndHistory()
		{
			string markup = Markup("Incident/dialogs/EffectiveSla.aspx"), list = Element(markup, "rblSelection"), history = Element(markup, "divHistoryViewer");
			Assert.Equal("SelectionChanged", Attribute(list, "OnSelectedIndexChanged"));
			Assert.Equal("true", Attribute(list, "AutoPostBack"));
			Assert.Equal("Summary,History", string.Join(",", Regex.Matches(list, "<asp:ListItem Value=\"(\\w+)\"").Cast<Match>().Select(m => m.Groups[1].Value)));
			Assert.Contains("<asp:ListItem Value=\"Summary\" Selected=\"True\"", list);
			Assert.Equal("false", Attribute(history, "visible"));
			Assert.Contains("ID=\"uxHistoryViewer\"", history);
		}

		/// <summary>
		/// The asset picker's Ok checks the assets chosen for open items (btnCheckForOpenAssetIncidents_onClick);
		/// the grid that lists those found is keyed by the asset's identifier and holds the name link and the
		/// purchase date that its RowDataBound finds, and the rows that show it start hidden.
		/// </summary>
		[Fact]
		public void AssetPickerOkChecksTheChoiceAndListsTheAssetsWithOpenItems()
		{
			string markup = Markup("Common/dialogs/SelectAsset.aspx"), grid = Element(markup, "uxGridView_Assets");
			Assert.Equal("btnCheckForOpenAssetIncidents_onClick", Attribute(Element(markup, "uxButton_Ok"), "OnClick"));
			Assert.Equal("Identifier", Attribute(grid, "DataKeyNames"));
			Assert.Contains("ID=\"uxLinkButton_NameItemTemplate\"", grid);
			Assert.Contains("ID=\"uxLabel_PurchaseDateItemTemplate\"", grid);
			Assert.Equal("false", Attribute(Element(markup, "uxtr_OpenAssetIncidentFound1"), "visible"));
		}

		/// <summary>
		/// The asset picker's view choice (the customer's, the company's assets or inventory, as Page_Load reads the
		/// values 0, 2 and 3) shows each by name and posts back on a change, which its SelectedIndexChanged searches on.
		/// Page_Load addresses the options by index: a problem's or purchase's picker selects the third (Inventory), an
		/// incident's with only a customer turns off the second (Company) and keeps the first (Customer).
		/// </summary>
		[Fact]
		public void AssetPickerViewChoiceIsNamedAndSearchesOnChange()
		{
			string list = Element(Markup("Common/dialogs/SelectAsset.aspx"), "uxRadioButtonList_CustomerSearch");
			Assert.Equal("true", Attribute(list, "AutoPostBack"));
			Assert.Contains("<asp:ListItem Value=\"0\" Text=\"Customer\" Selected=\"true\" /><asp:ListItem Value=\"2\" Text=\"Company\" /><asp:ListItem Value=\"3\" Text=\"Inventory\" />", list);
		}

		/// <summary>
		/// A work item's scan list shows the most recent scans (the value 1 that LoadScans compares with) or all of them
		/// (any other value, as on the first load) by name, and posts back on a change, which its SelectedIndexChanged reloads on.
		/// </summary>
		[Fact]
		public void ScanViewerDisplayChoiceIsNamedAndReloadsOnChange()
		{
			string list = Element(Markup("Common/userControls/AssetScanViewer.ascx"), "uxRadioButtonList_DisplayType");
			Assert.Equal("true", Attribute(list, "AutoPostBack"));
			Assert.Contains("<asp:ListItem Value=\"1\" Text=\"Most Recent\" /><asp:ListItem Value=\"0\" Text=\"All\" Selected=\"True\" />", list);
		}

		/// <summary>
		/// Choices whose handler the user needs before OK (the search column's inputs, the asset type's fields, the
		/// item's relationships, Purchase Submit's enabling, the topic's positions, the scan kind's list, the layout
		/// preview, the approval-cycle lists that fill the next, the history's ticks) post back at once; the two
		/// data-override dialogs' refresh button and its label stay hidden.
		/// </summary>
		[Fact]
		public void ChoicesWhoseHandlerTheUserNeedsPostBackAtOnce()
		{
			string sla = "Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx";
			foreach (string[] choice in new[] {
				new[] { "Common/userControls/WorkItemSelect.ascx", "uxDropDownList_WorkItemSearchColumn" },
				new[] { "Asset/AssetCreationWizard.aspx", "uxAssetTypeList" },
				new[] { "ConfigurationItem/dialogs/Delete.aspx", "uxDropDownList_ItemSelector" },
				new[] { "Customer/Default.aspx", "uxCheckBox_PurchaseSubmit" },
				new[] { "FAQ/Default.aspx", "ddlTopic" },
				new[] { "Common/userControls/AssetScanSelect.ascx", "uxDropDownList_ScanFilterType" },
				new[] { "Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx", "uxRadioButtonList_NavigationLayout" },
				new[] { sla, "uxDropDownList_FirstConfiguredChangeApprovalCycleToRun" },
				new[] { sla, "uxDropDownList_SecondConfiguredChangeApprovalCycleToRun" },
				new[] { sla, "uxDropDownList_FirstConfiguredApprovalCycleToRun" },
				new[] { sla, "uxDropDownList_SecondConfiguredApprovalCycleToRun" },
				new[] { "Common/dialogs/ExpandHistory.aspx", "uxHistoryOptionsChkList" },
				new[] { "Incident/dialogs/DataOverride.aspx", "uxHistoryOptionsChkList" },
				new[] { "Change/dialogs/DataOverrideChange.aspx", "uxHistoryOptionsChkList" },
				new[] { "Incident/dialogs/ScheduleIncident.aspx", "uxRadioButtonList_Pattern" },
				new[] { "Incident/dialogs/ScheduleIncident.aspx", "uxRadioButtonList_Occurrence" },
				new[] { "Common/userControls/ScheduleSetup.ascx", "uxRadioButtonList_Pattern" },
				new[] { "Common/dialogs/SelectCustomer.aspx", "rdoSearchExistingCustomers" },
				new[] { "Common/dialogs/SelectCustomer.aspx", "rdoAddNewCustomer" },
				new[] { "Common/userControls/SelectCustomerDialog.ascx", "rdoSearchExistingCustomers" },
				new[] { "Common/userControls/SelectCustomerDialog.ascx", "rdoAddNewCustomer" },
				new[] { "Incident/dialogs/AddCustomer.aspx", "rdoSearchExistingCustomers" },
				new[] { "Incident/dialogs/AddCustomer.aspx", "rdoAddNewCustomer" } })
			{
				Assert.True("true" == Attribute(Element(Markup(choice[0]), choice[1]), "AutoPostBack"), choice[0] + " " + choice[1]);
			}
			// The incident and change schedules' pattern shows the form of the kind chosen; the change's, in a dialog that a
			// full postback closes, in its update panel.
			foreach (string[] form in new[] { new[] { "Daily", "uxTextBox_Daily" }, new[] { "Weekly", "uxCheckBox_Saturday" }, new[] { "Monthly", "uxDropDownList_MonthlyDay" }, new[] { "Yearly", "uxDropDownList_YearlyMonthThe" } })
			{
				Assert.Contains("ID=\"" + form[1] + "\"", Element(Markup("Incident/dialogs/ScheduleIncident.aspx"), "uxPanel_" + form[0] + "Pattern"));
				Assert.Contains("ID=\"" + form[1] + "\"", Element(Markup("Common/userControls/ScheduleSetup.ascx"), "uxPanel_" + form[0] + "Pattern"));
			}
			Assert.Contains("ID=\"uxRadioButtonList_Pattern\"", Element(Markup("Common/userControls/ScheduleSetup.ascx"), "UpdatePanel1"));
			foreach (string page in new[] { "Incident/dialogs/DataOverride.aspx", "Change/dialogs/DataOverrideChange.aspx" })
			{
				Assert.Equal("display:none", Attribute(Element(Markup(page), "hiddenHistoryRefreshButton"), "style"));
				Assert.Equal("display:none", Attribute(Element(Markup(page), "Label1"), "style"));
			}
		}

		/// <summary>
		/// The SLA's first approval-cycle lists hold None, customer and company (the values the second list's switch
		/// reads; the code adds category), and the access restrictions' choice its groups (index 0) and reps, whose panels hold their lists.
		/// </summary>
		[Fact]
		public void ApprovalCycleAndAccessChoicesHoldTheItemsTheirCodeReads()
		{
			string sla = Markup("Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx");
			foreach (string list in new[] { "uxDropDownList_FirstConfiguredApprovalCycleToRun", "uxDropDownList_FirstConfiguredChangeApprovalCycleToRun" })
			{
				Assert.Contains("<asp:ListItem Value=\"0\">None</asp:ListItem><asp:ListItem Value=\"1\">Cycle associated with customer</asp:ListItem><asp:ListItem Value=\"2\">Cycle associated with company</asp:ListItem></asp:DropDownList>", Element(sla, list));
			}
			string dock = Markup("Desktop/TabbedPages/TabbedDock.aspx");
			string access = Element(dock, "uxRadioButtonList_RepOrGroup");
			Assert.Equal("true", Attribute(access, "AutoPostBack"));
			Assert.Contains("<asp:ListItem Value=\"0\" Selected=\"True\">Groups</asp:ListItem><asp:ListItem Value=\"1\">Support Representatives</asp:ListItem></asp:RadioButtonList>", access);
			// The panels that the choice, Add Restriction and Show Availability switch hold what they show; those that
			// the code shows start hidden.
			Assert.Contains("<uc:GroupSelect ID=\"uxGroupSelect\"", Element(dock, "uxPanel_Groups"));
			Assert.Contains("<uc:RepSelect ID=\"uxRepSelect\"", Element(dock, "uxPanel_Reps"));
			Assert.Contains(access, Element(dock, "uxPanel_AddRepsOrGroups"));
			Assert.Contains("uxLinkButton_RemoveRestriction", Element(dock, "uxPanel_Options"));
			Assert.Contains("<asp:Panel ID=\"uxPanel_Availability\"", Element(dock, "uxPanel_AvailabilityOptions"));
			foreach (string panel in new[] { "uxPanel_Reps", "uxPanel_AddRepsOrGroups", "uxPanel_AvailabilityOptions", "uxPanel_Availability", "uxPanel_Buttons" })
			{
				Assert.True("false" == Attribute(Element(dock, panel), "Visible"), panel);
			}
		}

		/// <summary>
		/// The first view chosen on a view tab lists the view: the search box's panel, which the code hides until a view is
		/// chosen, is refreshed only with the view options around it, so the pick's partial postback names no panel that
		/// the page does not hold yet (the browser stopped at it before the rows were shown).
		/// </summary>
		[Fact]
		public void FirstViewChosenOnAViewTabListsTheView()
		{
			string options = Element(Markup("Desktop/TabbedPages/TabbedDock.aspx"), "uxUpdatePanel_QueryOptions");
			Assert.Equal("Conditional", Attribute(Element(options, "uxUpdatePanel_Search"), "UpdateMode"));
		}

		/// <summary>
		/// Radio buttons that the code reads as one choice share a group of their own, so a click on one unticks the others.
		/// </summary>
		[Fact]
		public void RadioButtonsReadAsOneChoiceShareAGroup()
		{
			string incidents = "Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx";
			var choices = new List<string[]>();
			foreach (string schedule in new[] { "Common/userControls/ScheduleSetup.ascx", "Incident/dialogs/ScheduleIncident.aspx" })
			{
				foreach (string kind in new[] { "Range", "Daily", "Monthly", "Yearly" })
				{
					choices.Add(new[] { schedule, "uxRadioButton_" + kind + "_0", "uxRadioButton_" + kind + "_1" });
				}
			}
			choices.Add(new[] { incidents, "rdoOwnerAuthor", "rdoOwnerOther" });
			choices.Add(new[] { incidents, "rdoCallScriptsWHYes", "rdoCallScriptsWHNo" });
			choices.Add(new[] { incidents, "rdoFollowupYes", "rdoFollowupNo" });
			choices.Add(new[] { "Incident/dialogs/AssignCustomerToIncident.aspx", "rbNo", "rbReplace", "rbAddAdditional" });
			foreach (string page in new[] { "Incident/dialogs/AddCustomer.aspx", "Common/dialogs/SelectCustomer.aspx", "Common/userControls/SelectCustomerDialog.ascx" })
			{
				choices.Add(new[] { page, "rdoSearchExistingCustomers", "rdoAddNewCustomer" });
			}
			var groups = new HashSet<string>();
			foreach (string[] choice in choices)
			{
				string markup = Markup(choice[0]);
				string[] names = choice.Skip(1).Select(id => Attribute(Element(markup, id), "GroupName")).Distinct().ToArray();
				Assert.True(names.Length == 1 && !string.IsNullOrEmpty(names[0]) && groups.Add(choice[0] + "/" + names[0]), choice[0] + " " + choice[1]);
			}
		}

		/// <summary>
		/// The delete dialogs' prompt rows (the work items', the incidents' that its Yes and the desktop lead to, and the
		/// incident's own) each hold their text, buttons and check boxes, and start hidden but the incidents' first question,
		/// which their code hides on postbacks, so the row the code shows (one at a time) shows only its own prompt; the
		/// buttons read the answers their prompt names (Select Yes, No, Cancel; OK to delete), a notice that the entry is a
		/// source reads OK, which deletes the entry only, and Cancel closes the dialog.
		/// </summary>
		[Fact]
		public void DeleteDialogPromptRowsHoldTheirTextAndButtons()
		{
			foreach (var dialog in new[] {
				new { Page = "Common/dialogs/DeleteWorkItem.aspx", Code = "cSupport/Web/UI/Common/Dialogs/DeleteWorkItem.aspx.cs", EntryOnly = "uxButton_DeleteEntryOnly", Rows = new[] {
					new[] { "uxTableRow_DeleteConfirmation", "uxlbl_MultipleDelete", "uxButton_ConfirmDelete", "uxButton_DenyDelete" },
					new[] { "uxTableRow_DeleteChildChanges", "uxLiteral_ChildChanges", "uxButton_DeleteParentEntryAndChildren", "uxButton_DeleteParentEntryOnly" },
					new[] { "trDeleteScheduledChanges", "ltlScheduledChanges", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule" },
					new[] { "uxTableRow_DeleteRelatedIncidents", "uxLiteral_DeleteRelatedIncidents", "uxButton_DeleteEntryAndRelated", "uxButton_DeleteEntryOnly" },
					new[] { "trDeleteSourceIncidents", "ltlSourceIncidents", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } }, Answers = new[] {
					new[] { "DELETE_MESSAGE", "uxButton_DeleteEntryAndRelated", "uxButton_DeleteEntryOnly" },
					new[] { "DELETE_MESSAGE_MULTIPLE", "uxButton_DeleteEntryAndRelated", "uxButton_DeleteEntryOnly" },
					new[] { "DELETE_CHILDREN_MESSAGE", "uxButton_DeleteParentEntryAndChildren", "uxButton_DeleteParentEntryOnly" },
					new[] { "DELETE_CHILDREN_MESSAGE_MULTIPLE", "uxButton_DeleteParentEntryAndChildren", "uxButton_DeleteParentEntryOnly" },
					new[] { "DELETE_SCHEDULE_MESSAGE", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule" },
					new[] { "OK", "uxButton_ConfirmDelete", "uxButton_DenyDelete" },
					new[] { "OK", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } } },
				new { Page = "Incident/dialogs/Delete.aspx", Code = "cSupport/Web/UI/IncidentPages/Dialogs/Delete.aspx.cs", EntryOnly = "btnDeleteEntryOnly", Rows = new[] {
					new[] { "trConfirmDelete", "lblConfirmDelete", "btnConfirmDelete", "btnCancelDelete" },
					new[] { "trDeleteChildren", "ltlDeleteChildren", "btnDeleteEntryAndChildren", "btnDeleteEntryOnly", "chkApplyToAll" },
					new[] { "trDeleteScheduledTickets", "ltlScheduledTickets", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule", "chkApplyToAllScheduled" },
					new[] { "trDeleteSourceIncidents", "ltlSourceIncidents", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } }, Answers = new[] {
					new[] { "DELETE_MESSAGE", "btnDeleteEntryAndChildren", "btnDeleteEntryOnly" },
					new[] { "DELETE_SCHEDULE_MESSAGE", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule" },
					new[] { "OK", "btnConfirmDelete", "btnCancelDelete" },
					new[] { "OK", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } } },
				new { Page = "Incident/dialogs/DeleteIncident.aspx", Code = "cSupport/Web/UI/IncidentPages/Dialogs/DeleteIncident.aspx.cs", EntryOnly = "btnDeleteEntryOnly", Rows = new[] {
					new[] { "trDeleteChildren", "ltlDeleteChildren", "btnDeleteEntryAndChildren", "btnDeleteEntryOnly" },
					new[] { "trDeleteScheduledTickets", "ltlScheduledTickets", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule" },
					new[] { "trDeleteSourceIncidents", "ltlSourceIncidents", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } }, Answers = new[] {
					new[] { "DELETE_MESSAGE", "btnDeleteEntryAndChildren", "btnDeleteEntryOnly" },
					new[] { "DELETE_SCHEDULE_MESSAGE", "btnDeleteScheduledChildren", "btnDeleteScheduleOnly", "btnCancelDeleteSchedule" },
					new[] { "OK", "btnDeleteSourceIncidents", "btnCancelDeleteSource" } } } })
			{
				string markup = Markup(dialog.Page), code = Code(dialog.Code);
				foreach (string[] row in dialog.Rows)
				{
					string tr = Element(markup, row[0]);
					Assert.True((row[0] == "trConfirmDelete" ? null : "false") == Attribute(tr, "visible"), dialog.Page + " " + row[0]);
					foreach (string id in row.Skip(1))
					{
						Assert.Contains("ID=\"" + id + "\"", tr);
					}
				}
				foreach (string[] answers in dialog.Answers)
				{
					IEnumerable<string> words = answers[0] == "OK" ? new[] { "OK", "Cancel" } : Regex.Matches(Regex.Match(code, "const string " + answers[0] + " = \"(.*?)\";").Groups[1].Value, "Select (\\w+)").Cast<Match>().Select(m => m.Groups[1].Value);
					Assert.Equal(words, answers.Skip(1).Select(id => Attribute(Element(markup, id), "Text")));
					Assert.All(answers.Skip(1).Where(id => Attribute(Element(markup, id), "Text") == "Cancel"), id => Assert.Equal("window.close(); return false;", Attribute(Element(markup, id), "OnClientClick")));
				}
				Assert.Equal(Attribute(Element(markup, dialog.EntryOnly), "OnClick"), Attribute(Element(markup, "btnDeleteSourceIncidents"), "OnClick"));
			}
			Assert.Contains("uxlbl_MultipleDelete.Text = \"OK to delete selected", Code("cSupport/Web/UI/Common/Dialogs/DeleteWorkItem.aspx.cs"));
			Assert.StartsWith("OK to delete", Attribute(Element(Markup("Incident/dialogs/Delete.aspx"), "lblConfirmDelete"), "Text"));
		}

		/// <summary>
		/// A work item's scan list (AssetScanViewer's dgScans, bound by LoadScans, also after the picker hands assets
		/// back) names the views file and a view whose columns are those that LoadScans fills.
		/// </summary>
		[Fact]
		public void ScanViewerGridNamesAViewOfTheColumnsItsCodeFills()
		{
			string grid = Element(Markup("Common/userControls/AssetScanViewer.ascx"), "dgScans");
			Assert.Equal("~/Common/data/FenvoliaDataGridViews.xml", Attribute(grid, "SourceXML"));
			string view = Regex.Match(Markup("Common/data/FenvoliaDataGridViews.xml"), "<view key=\"" + Attribute(grid, "ViewKey") + "\"[\\s\\S]*?</view>").Value;
			string code = Code("cSupport/Web/Common/userControls/AssetScanViewer.ascx.cs");
			Assert.Contains("<value>DT_SCAN</value>", view);
			foreach (Match column in Regex.Matches(view, "<value>(\\w+)</value>"))
			{
				Assert.Contains("new DataColumn(\"" + column.Groups[1].Value + "\"", code);
			}
		}

		/// <summary>
		/// The goals dock's deadline, inside its update panel, is a field that the AJAX library's partial postback
		/// sends (text, password, hidden, checkbox, radio), and the value it shows is read back as the date.
		/// </summary>
		[Fact]
		public void GoalsDeadlineIsAFieldThePartialPostbackSends()
		{
			Assert.Contains("<telerik:RadDatePicker ID=\"uxRadDatePicker_EditItemCompletionDate\"", Markup("Desktop/ComponentPages/Goals.aspx"));
			var page = new System.Web.UI.Page();
			var deadline = new Telerik.Web.UI.RadDatePicker { ID = "deadline", SelectedDate = new DateTime(2027, 3, 15) };
			page.Controls.Add(deadline);
			var text = new StringWriter();
			deadline.RenderControl(new System.Web.UI.HtmlTextWriter(text));
			Match field = Regex.Match(text.ToString(), "type=\"(\\w+)\"[^>]*value=\"([^\"]*)\"");
			Assert.Contains(field.Groups[1].Value, new[] { "text", "password", "hidden" });
			deadline.SelectedDate = null;
			((System.Web.UI.IPostBackDataHandler)deadline).LoadPostData("deadline", new System.Collections.Specialized.NameValueCollection { { "deadline", field.Groups[2].Value } });
			Assert.Equal(new DateTime(2027, 3, 15), deadline.SelectedDate);
		}

		/// <summary>
		/// The work-item pages' menu items call $find(tabs) (Categorize..., Route...) and $find(radMenu) (the
		/// associate-problem items): each page names its tab strip and menu so.
		/// </summary>
		[Theory]
		[InlineData("Problem/Default.aspx", "cSupport/Web/UI/ProblemPages", "tabs", "uxRadTabStrip")]
		[InlineData("Change/Default.aspx", "cSupport/Web/UI/ChangePages", "tabs", "uxRadTabStrip")]
		[InlineData("Change/Default.aspx", "cSupport/Web/UI/ChangePages", "radMenu", "uxRadMenu")]
		[InlineData("Purchase/Default.aspx", "cSupport/Web/UI/PurchasePages", "radMenu", "uxRadMenu")]
		public void WorkItemMenusFindTheTabStripAndMenuTheyName(string page, string code, string name, string control)
		{
			Assert.Contains("$find(" + name + ")", Code(code));
			string markup = Markup(page);
			Element(markup, control);
			Assert.Matches("<script type=\"text/javascript\">var [^;]*\\b" + name + " = '<%= " + control + "\\.ClientID %>'", markup);
		}

		/// <summary>The e-mail rule's condition list closes each tag it opens, so the dialog renders around it.</summary>
		[Fact]
		public void RuleConditionSelectorClosesWhatItOpens()
		{
			var page = new System.Web.UI.Page();
			var selector = new Fenvolia.cSupport.Web.UI.WebControls.RuleConditionSelector { ID = "selector" };
			page.Controls.Add(selector);
			var text = new StringWriter();
			selector.RenderControl(new System.Web.UI.HtmlTextWriter(text));
			Assert.Equal(Regex.Matches(text.ToString(), "<(table|tr|td|div|a)\\b").Count, Regex.Matches(text.ToString(), "</(table|tr|td|div|a)>").Count);
		}

		/// <summary>A row checked below the one taken out for editing stays checked, so Delete removes that row.</summary>
		[Fact]
		public void RuleConditionSelectorDeletesTheCheckedRowAfterAnEdit()
		{
			var selector = new Fenvolia.cSupport.Web.UI.WebControls.RuleConditionSelector();
			foreach (string value in new[] { "a", "b", "c" })
			{
				selector.Conditions.Add(new Fenvolia.cSupport.Web.UI.WebControls.RuleCondition { Value = value, Ordering = selector.Conditions.Count + 1 });
			}
			selector.RaisePostBackEvent("CHECK_ONE:2");
			selector.RaisePostBackEvent("EDIT:0");
			selector.RaisePostBackEvent("DELETE");
			Assert.Equal("b", Assert.Single(selector.Conditions.Cast<Fenvolia.cSupport.Web.UI.WebControls.RuleCondition>()).Value);
		}

		/// <summary>
		/// Associated Configuration Item Select opens the picker dialog that the item-selected handler closes by its ID;
		/// the dialog holds the configuration item search, whose Search keeps its settings in the cookie named.
		/// </summary>
		[Theory]
		[InlineData("Customer/Default.aspx")]
		[InlineData("Company/Default.aspx")]
		[InlineData("Asset/Asset.aspx")]
		public void ConfigurationItemSelectOpensThePickerDialogHoldingTheSearch(string page)
		{
			string markup = Markup(page);
			Assert.StartsWith("FenvoliaDialog.open('uxFenvoliaDialog_SelectAssociatedConfigurationItem');", Attribute(Element(markup, "uxLinkButton_AssociatedConfigurationItemSelect"), "OnClientClick"));
			Assert.NotNull(Attribute(Element(Element(markup, "uxFenvoliaDialog_SelectAssociatedConfigurationItem"), "uxConfigurationItemSelect"), "SearchSettingsCookieName"));
		}

		/// <summary>The incident's work menu posts uxButton_RouteToSelf back (Default.Toolbar.cs), whose click the page handles.</summary>
		[Fact]
		public void IncidentRouteToSelfPostBackIsHandled()
		{
			string button = Element(Markup("Incident/Default.aspx"), "uxButton_RouteToSelf");
			Assert.NotNull(typeof(Fenvolia.cSupport.Web.UI.IncidentPages.IncidentPage).GetMethod(Attribute(button, "OnClick"), BindingFlags.Instance | BindingFlags.NonPublic));
		}

		/// <summary>
		/// The incident's associated items grid binds through its data source, whose Selecting handler gives the sorting
		/// Select the incident's work items, and shows the row selectors keyed by DataKey that Disassociate reads.
		/// </summary>
		[Fact]
		public void IncidentAssociatedItemsGridIsFedAndKeyedAsItsCodeReads()
		{
			string markup = Markup("Incident/Default.aspx");
			string grid = Element(markup, "uxGridView_AssociatedWorkItems"), source = Element(markup, Attribute(grid, "DataSourceID"));
			Assert.Equal("DataKey|true", Attribute(grid, "RowSelectorDataKeyName") + "|" + Attribute(grid, "AutoGenerateRowSelector"));
			Assert.NotNull(typeof(Fenvolia.cSupport.Web.UI.IncidentPages.IncidentPage).GetMethod(Attribute(source, "OnSelecting"), BindingFlags.Instance | BindingFlags.NonPublic));
			Assert.Equal(new[] { "associatedWorkItems", "sortExpression" }, WebAssembly.GetType(Attribute(source, "TypeName"), true).GetMethod(Attribute(source, "SelectMethod")).GetParameters().Select(p => p.Name));
		}

		/// <summary>
		/// The change's Related Incidents grid is fed by its data source's Selecting, keyed by DataKey ("id:type", which
		/// its DataBound splits) and holds the number link, source mark and created date that DataBound finds.
		/// </summary>
		[Fact]
		public void ChangeRelatedItemsGridIsFedAndKeyedAsItsCodeReads()
		{
			string markup = Markup("Change/Default.aspx");
			string grid = Element(markup, "uxGridView_RelatedIncidents"), source = Element(markup, Attribute(grid, "DataSourceID"));
			Assert.Equal("DataKey", Attribute(grid, "DataKeyNames"));
			Assert.All(new[] { "uxLinkButton_Number", "uxLabel_IsSource", "uxLabel_CreatedDateItemTemplate" }, id => Assert.Contains("ID=\"" + id + "\"", grid));
			Assert.NotNull(typeof(Fenvolia.cSupport.Web.UI.ChangePages.ChangePage).GetMethod(Attribute(source, "OnSelecting"), BindingFlags.Instance | BindingFlags.NonPublic));
			Assert.Equal(new[] { "sortExpression", "relatedWorkItems" }, WebAssembly.GetType(Attribute(source, "TypeName"), true).GetMethod(Attribute(source, "SelectMethod")).GetParameters().Select(p => p.Name));
		}

		/// <summary>
		/// Chart designer: the chart-not-found notice, which SetSelectedChart shows, starts hidden and holds the link
		/// that puts the designer back; the query area, shown with the viewer, holds Back, which leaves the viewer; the
		/// viewer's panels, which it updates on loading a view, update conditionally.
		/// </summary>
		[Fact]
		public void ChartDesignerNotFoundLinkAndBackSitInTheAreasTheCodeShows()
		{
			string markup = Markup("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx"), notFound = Element(markup, "uxDiv_ChartNotFound");
			Assert.Equal("false", Attribute(notFound, "visible"));
			Assert.Contains("OnClick=\"uxLinkButton_ChartNotFound_Click\"", notFound);
			Assert.Contains("OnClick=\"uxButton_Back_Click\"", Element(markup, "uxDiv_Query"));
			string viewer = Markup("Desktop/UserControls/QueryEngine/Viewer.ascx");
			Assert.All(new[] { "UpdatePanel1", "UpdatePanel2" }, id => Assert.Equal("Conditional", Attribute(Element(viewer, id), "UpdateMode")));
		}

		// Work items' own jobs that run in the page's code.

		/// <summary>
		/// The asset viewer's Refresh sets the assets that the picker wrote into the id field (posted back as "4,7"):
		/// the field then holds those ids once, not appended to what it held.
		/// </summary>
		[Fact]
		public void AssetViewerHoldsTheIdsOfItsAssetsOnce()
		{
			Type type = typeof(Fenvolia.cSupport.Web.Common.userControls.AssetViewer);
			object viewer = Activator.CreateInstance(type);
			var ids = new System.Web.UI.WebControls.HiddenField { Value = "4,7" };
			type.GetField("uxHiddenField_AssetIds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, ids);
			type.GetField("uxHiddenField_NewAssetIds", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, new System.Web.UI.WebControls.HiddenField());
			type.GetField("uxHiddenField_WorkItemItemCounts", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(viewer, new System.Web.UI.WebControls.HiddenField());
			var assets = new Fenvolia.cSupport.Entities.Collections.AssetCollection();
			assets.Add(new Fenvolia.cSupport.Entities.Asset(4));
			assets.Add(new Fenvolia.cSupport.Entities.Asset(7));
			type.GetProperty("CurrentAssets").SetValue(viewer, assets);
			Assert.Equal("4,7", ids.Value);
		}

		/// <summary>
		/// A new incident saved with the schedule that the schedule dialog handed back: once inserted (it then has
		/// an identifier), it still holds that schedule for the save to write, rather than reading one from the database.
		/// </summary>
		[Fact]
		public void NewIncidentKeepsTheScheduleFromTheDialogOnceInserted()
		{
			Type type = typeof(Fenvolia.cSupport.Web.UI.IncidentPages.IncidentPage);
			object page = Activator.CreateInstance(type);
			var incident = new Fenvolia.cSupport.Entities.Incident(0, new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false));
			type.GetField("_currentIncident", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, incident);
			string[] fields = { "ScheduleType:2", "StartDate:01/05/2027 09:00:00", "WarningInterval:60", "GenerationInterval:60", "EndAfter:3", "EndDate:01/01/0001 00:00:00",
				"RecurrenceType:1", "OccuranceCount:0", "ScheduleData1:2", "ScheduleData2:0", "ScheduleData3:0", "StatusIdentifier:1", "CloseStatusIdentifier:2" };
			foreach (string field in fields)
			{
				int colon = field.IndexOf(':');
				type.GetField("uxHiddenField_" + field.Substring(0, colon), BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, new System.Web.UI.WebControls.HiddenField { Value = field.Substring(colon + 1) });
			}
			type.GetMethod("PopulateSchedule", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);

			// As IncidentProvider.Insert gives the new incident its identifier.
			typeof(Fenvolia.cSupport.Entities.EntityBase).GetMethod("SetIdentifier", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(incident, new object[] { 5 });
			Assert.Equal(new DateTime(2027, 1, 5, 9, 0, 0), incident.Schedule.StartDate);
			Assert.True(incident.LoadSpan.Schedule.IsDirty);
		}

		/// <summary>
		/// The customer's comments script, registered when a customer is chosen on an incident, ends its statement, so the
		/// startup script rendered after it in the same block still runs.
		/// </summary>
		[Fact]
		public void CustomerCommentsScriptLetsTheNextStartupScriptRun()
		{
			Type type = typeof(Fenvolia.cSupport.Web.UI.IncidentPages.IncidentPage);
			object page = Activator.CreateInstance(type);
			var incident = new Fenvolia.cSupport.Entities.Incident(0, new Fenvolia.cSupport.Entities.LoadSpans.IncidentLoadSpan(false)) { Customer = new Fenvolia.cSupport.Entities.Customer() };
			type.GetField("_currentIncident", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, incident);
			string script = type.GetMethod("GetCustomerCommentsScript", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null).ToString();
			var client = new ClientScript("var calls = []; function showCustomerComments(c) { calls.push('comments' + c); }");
			Assert.Equal("comments,next", client.Run(script + "calls.push('next'); calls.join()").ToString());
		}

		/// <summary>
		/// Update on a purchase's product line: each value the data source's update method takes as a number, date or
		/// flag reaches it as one, since an edit box or date picker left empty posts none: a data key, a check box, or
		/// set by the updating handler.
		/// </summary>
		[Fact]
		public void PurchaseProductUpdateHandsTheDataSourceAValueForEachParameter()
		{
			string markup = Markup("Common/userControls/PurchaseProductViewer.ascx"), source = Code("cSupport/Web/UI/Common/UserControls/PurchaseProductViewer.ascx.cs");
			string keys = Attribute(Element(markup, "uxGridView_Products"), "DataKeyNames");
			MethodInfo update = typeof(Fenvolia.cSupport.Web.UI.Common.UserControls.PurchaseProductViewer).GetMethod(Attribute(Element(markup, "uxObjectDataSource_Products"), "UpdateMethod"));
			foreach (ParameterInfo parameter in update.GetParameters().Where(p => p.ParameterType.IsValueType))
			{
				string name = parameter.Name;
				Assert.True(keys.Split(',').Contains(name) || Regex.IsMatch(markup, "<asp:CheckBox [^>]*Checked='<%# Bind\\(\"" + name + "\"\\) %>'") || source.Contains("e.NewValues[\"" + name + "\"] = "), name);
			}
		}

		/// <summary>
		/// A product's vendors, a vendor's products and the cost centers are edited in their grids'
		/// rows: each grid holds the template controls its code finds, and the vendor type list, Delete
		/// Vendor and the pages' history refresh on a vendor's product added or removed reach their handlers.
		/// </summary>
		[Fact]
		public void VendorAndCostCenterGridsHoldTheirEditRowsAndReachTheirHandlers()
		{
			GridsHoldTheColumnsKeysAndControlsTheirCodeReads("Common/userControls/ProductVendorViewer.ascx", "cSupport/Web/UI/Common/UserControls/ProductVendorViewer.ascx.cs");
			GridsHoldTheColumnsKeysAndControlsTheirCodeReads("Common/userControls/VendorProductViewer.ascx", "cSupport/Web/UI/Common/UserControls/VendorProductViewer.ascx.cs");
			GridsHoldTheColumnsKeysAndControlsTheirCodeReads("Common/userControls/CostCenterViewer.ascx", "cSupport/Web/UI/Common/UserControls/CostCenterViewer.ascx.cs");
			string vendors = Markup("Common/userControls/ProductVendorViewer.ascx");
			Assert.Equal("uxDropDownList_TypeEditItemTemplate_SelectedIndexChanged", Attribute(Element(vendors, "uxDropDownList_TypeEditItemTemplate"), "OnSelectedIndexChanged"));
			Assert.Equal("uxLinkButton_DeleteVendor_Click", Attribute(Element(vendors, "uxLinkButton_DeleteProduct"), "OnClick"));
			foreach (string page in new[] { "Customer/Default.aspx", "Company/Default.aspx", "Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx" })
			{
				string viewer = Element(Markup(page), "uxVendorProductViewer");
				Assert.Equal("uxVendorProductViewer_Update_History|uxVendorProductViewer_Update_History", Attribute(viewer, "OnLineItemAdded") + "|" + Attribute(viewer, "OnLineItemRemoved"));
			}
		}

		/// <summary>
		/// The dashboard's component pages hold what their code finds: the URL viewer's frame takes
		/// the page's address, the report viewer's combo holds the report tree in its item and lists
		/// the heights it selects, and a feed that cannot be read counts no rows, so the RSS dock shows
		/// its error instead of failing.
		/// </summary>
		[Fact]
		public void ComponentPagesHoldWhatTheirCodeFinds()
		{
			Assert.StartsWith("<iframe ", Element(Markup("Desktop/ComponentPages/UrlViewer.aspx"), "uxif_UrlViewer"));
			string report = Markup("Desktop/ComponentPages/ReportViewer.aspx");
			Assert.Matches("<ItemTemplate><telerik:RadTreeView ID=\"uxRadTreeView_Reports\"", Element(report, "uxRadComboBox_Queries"));
			Assert.Contains("<asp:ListItem Value=\"2\"", Element(report, "uxddl_NewComponentHeight"));
			Assert.Equal(0, Fenvolia.Desktop.ComponentPages.RssViewer.uxgv_RssFeed_SelectCount("http://127.0.0.1:9/feed.xml"));
		}

		/// <summary>
		/// An event log entry's Send Email asks for the addressee first: the entry's button opens the
		/// prompt, whose OK fills the entry's To, From and Subject and posts its Send Email; the
		/// message shows on several lines.
		/// </summary>
		[Fact]
		public void EventLogEntrySendEmailAsksForTheAddressee()
		{
			string entry = Markup("Configuration/Options/dialogs/DatabaseEventLogMessage.aspx"), prompt = Markup("Configuration/Options/dialogs/SendEmailPrompt.aspx");
			Assert.Equal("MultiLine", Attribute(Element(entry, "txtMessageBox"), "TextMode"));
			Assert.Contains("openSendEmailPrompt()", Attribute(Element(entry, "btnSendEmail"), "onclick"));
			Assert.Contains("SendEmailPrompt.aspx", entry);
			Assert.Contains("id=\"txtTo\"", prompt);
			foreach (string field in new[] { "txtEmailTo", "txtEmailFrom", "txtEmailSubject" })
			{
				Assert.Contains("getElementById('" + field + "')", prompt);
			}
			Assert.Contains("__doPostBack('btnSendEmail'", prompt);
		}

		/// <summary>
		/// The Windows event log entry's Send Email asks for the addressee as the database entry's
		/// does (posted without the prompt, its To and From are empty and the send fails); the
		/// message shows on several lines.
		/// </summary>
		[Fact]
		public void WindowsEventLogEntrySendEmailAsksForTheAddressee()
		{
			string entry = Markup("Configuration/Options/dialogs/WindowsEventLogMessage.aspx");
			Assert.Equal("MultiLine", Attribute(Element(entry, "txtMessageBox"), "TextMode"));
			Assert.Contains("openSendEmailPrompt()", Attribute(Element(entry, "btnSendEmail"), "onclick"));
			Assert.Contains("SendEmailPrompt.aspx", entry);
		}

		/// <summary>
		/// The configuration dialogs' lists name a view of FenvoliaDataGridViews.xml (the support rep
		/// picker, an asset type's custom fields, the assets to add to a group), which FenvoliaDataGrid
		/// needs before it binds.
		/// </summary>
		[Fact]
		public void ConfigurationDialogListsNameTheirViews()
		{
			string views = Markup("Common/data/FenvoliaDataGridViews.xml");
			var keys = new[]
			{
				Attribute(Element(Markup("Configuration/Options/dialogs/SelectSupportRep.aspx"), "viwSupportReps"), "ViewKey"),
				Attribute(Element(Markup("Configuration/Options/Resources/CustomFieldsIframe.aspx"), "viwCustomFields"), "ViewKey"),
				Regex.Match(Code("cSupport/Web/UI/Configuration/Options/dialogs/SelectAsset.aspx.cs"), "ViewKey = \"(\\w+)\"").Groups[1].Value,
			};
			foreach (string key in keys)
			{
				Assert.Contains("<view key=\"" + key + "\"", views);
			}
		}

		/// <summary>
		/// The chart designer shares a chart with teams: Manage Availability shows the restrictions (the
		/// grid bound to the data source that its Selecting handler fills) with Add Restriction and Finish,
		/// and Add Restriction the group or rep picker in the panel its choice shows.
		/// </summary>
		[Fact]
		public void ChartDesignerAvailabilityHoldsTheRestrictionsAndPickers()
		{
			string markup = Markup("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx"), restrictions = Element(markup, "uxPanel_Availability");
			Assert.Equal("uxObjectDataSource_Restrictions", Attribute(Element(restrictions, "uxGridView_Restrictions"), "DataSourceID"));
			Assert.Contains("ID=\"uxLinkButton_AddRestriction\"", restrictions);
			Assert.Contains("ID=\"uxButton_Finish\"", restrictions);
			Assert.Contains("ID=\"uxGroupSelect\"", Element(markup, "uxPanel_Groups"));
			Assert.Contains("ID=\"uxRepSelect\"", Element(markup, "uxPanel_Reps"));
		}

		/// <summary>
		/// The chart designer's chart and gauge type lists, which its code fills, stand in one page: the page
		/// finds its controls, each list's items named apart from the other's.
		/// </summary>
		[Fact]
		public void ChartDesignerTypeListsNameTheirItemsApart()
		{
			Type type = WebAssembly.GetType("Fenvolia.cSupport.Web.UI.Desktop.TabbedPages.QueryEngine.ChartDesigner", true);
			object page = Activator.CreateInstance(type);
			var body = new System.Web.UI.UserControl();
			foreach (string list in new[] { "uxRadComboBox_GaugeTypes", "uxRadComboBox_ChartTypes" })
			{
				var combo = new Telerik.Web.UI.RadComboBox { ID = list };
				type.GetField(list, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(page, combo);
				body.Controls.Add(combo);
			}

			type.GetMethod("PopulateChartAndGaugeTypes", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(page, null);

			Assert.NotNull(body.FindControl("uxRadComboBox_ChartTypes"));
		}

		/// <summary>
		/// The page keeps the shape its code gives it: every tab page, multi-view view and wizard step holds controls of
		/// its own, and every panel, placeholder, row or div that the code (Visible, Style) or the page's script shows or
		/// hides holds what it shows or hides, so that a tab or step shows only its own and what the code hides is gone.
		/// A container that the code fills (Controls.Add, InnerHtml), one that loads a page (ContentUrl), a separator and
		/// a spacer stay empty.
		/// </summary>
		[Fact]
		public void TabPagesStepsAndTheContainersTheCodeShowsOrHidesHoldTheirControls()
		{
			string root = Path.Combine(ClientScript.Repo, "005_Fenvolia"), web = Path.Combine(root, "web");
			string code = string.Concat(new[] { "*.cs", "*.js" }.SelectMany(kind => Directory.GetFiles(root, kind, SearchOption.AllDirectories)).Where(file => !Regex.IsMatch(file, "[\\\\/](bin|obj)[\\\\/]")).Select(File.ReadAllText));
			var filled = new HashSet<string>(Regex.Matches(code, "\\b(\\w+)\\s*\\.\\s*(?:(?:Controls|Rows)\\s*\\.\\s*Add(?:At)?|InnerHtml|InnerText)\\b").Cast<Match>().Select(name => name.Groups[1].Value));
			var reached = new HashSet<string>(Regex.Matches(code, "\\b(\\w+)\\s*\\.\\s*(?:Visible\\b|Style\\s*\\[\\s*(?:HtmlTextWriterStyle\\.Display|\"display\"))").Cast<Match>().Select(name => name.Groups[1].Value));
			// Left empty: the help icons and help views, whose images and texts the pages do not hold, and containers whose
			// controls are on no page (the archived incident's closed date is the print control's, by name).
			var nothingToHold = new Regex("(Help\\d*|: uxView_\\w+|: (idDeleteButton|navigation_left|uxDivTopLinks|tdClosedDate|uxPanel_Close|uxPanel_EditSoftwareTitle|uxPanel_SelectionSummary|uxPlaceHolder_BreadcrumbBreaks|uxPlaceHolder_IncludeCustomerOptionDisabled|uxPlaceHolder_Purchasing|uxPlaceHolder_TimeZoneNote|uxTable_DeleteSingleProblem)"
				+ "|EudThemeBuilder.aspx: uxToolbar_\\w+|ServiceContract/default.aspx: uxToolbar_(NewCorrespondence|UseTemplate)) is empty$", RegexOptions.IgnoreCase);
			var pages = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var missing = new List<string>();
			foreach (string file in Directory.GetFiles(web, "*.as?x", SearchOption.AllDirectories).Where(file => pages.Add(file.Substring(web.Length))))
			{
				string markup = File.ReadAllText(file);
				string scripts = string.Concat(Regex.Matches(markup, "<script.*?</script>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>().Select(script => script.Value));
				foreach (Match tag in Regex.Matches(markup, "<(telerik:RadPageView|asp:View|asp:WizardStep|asp:Panel|asp:PlaceHolder|div|td|tr|table|span)\\b[^>]*?(/?)>", RegexOptions.IgnoreCase))
				{
					string id = Attribute(tag.Value, "ID");
					bool step = Regex.IsMatch(tag.Groups[1].Value, "View|Step$", RegexOptions.IgnoreCase);
					if (id == null || filled.Contains(id) || Attribute(tag.Value, "ContentUrl") != null || Regex.IsMatch(id, "(Separator|Spacer)$")
						|| (Regex.IsMatch(id, "(Open|Close)$") && markup.Contains(Regex.Replace(id, "(Open|Close)$", "Separator\"")))
						|| !(step || reached.Contains(id) || Regex.IsMatch(scripts, "(getElementById|\\$get)\\(\\s*['\"]" + id + "['\"]")))
					{
						continue;
					}
					Match close = tag.Groups[2].Value == "/" ? tag : Close(markup, tag);
					string inner = Regex.Replace(markup.Substring(tag.Index + tag.Length, Math.Max(0, close.Index - tag.Index - tag.Length)), "<%--.*?--%>|<!--.*?-->", "", RegexOptions.Singleline);
					string where = file.Substring(web.Length).Replace('\\', '/') + ": " + id + " is empty";
					if (!Regex.IsMatch(inner, "<\\w|<%|\\w") && !nothingToHold.IsMatch(where))
					{
						missing.Add(where);
					}
				}
			}
			Assert.True(missing.Count == 0, missing.Count + " empty:" + Environment.NewLine + string.Join(Environment.NewLine, missing));
		}

		/// <summary>
		/// The containers and tab pages that the code shows or hides by a setting or a rep's right (or swaps for
		/// another part) hold the controls it shows or hides with them, a tab page its tab's controls: left beside
		/// it, they stay on the page when the feature is off (the incident's asset viewer, shown with its tab off,
		/// opens Select Asset without a container; a rep without Customer_View gets the customer pickers' view
		/// choice). Per page, a container and the controls it must hold; one that the code only ever shows, or shows
		/// only on a click (the settings' mapping picker and its Mapping Cancel), starts hidden ("!").
		/// </summary>
		[Fact]
		public void ContainersThatASettingOrRightHidesHoldTheirControls()
		{
			var pages = new Dictionary<string, string[]>
			{
				{ "Archive/dialogs/ArchivedIncident.aspx", new[] { "uxPlaceHolder_ShortDescription txtShortDescription" } },
				{ "Asset/Asset.aspx", new[] { "uxPageView_History uxHistoryViewer" } },
				{ "Asset/DynamicAssetScans.aspx", new[] { "optionsPanel lnkNewScan lnkDeleteScan" } },
				{ "Asset/SoftwareLicense.aspx", new[] { "uxPageView_History uxHistoryViewer" } },
				{ "Asset/UserControls/PrintAssetControl.ascx", new[] { "!uxPlaceHolder_ServiceContracts uxTable_ServiceContracts" } },
				{ "Change/Default.aspx", new[] { "uxPlaceHolder_AssociatedCost uxLabel_AssociatedCost", "uxPlaceHolder_ViewApprovals uxLinkButton_ViewApprovals", "uxDiv_ViewHierarchies uxLinkButton_ViewHierarchy uxLinkButton_ViewServiceHierarchy", "uxPageView_History uxHistoryViewer", "uxPageView_Assets uxAssetViewer", "uxPageView_Scans uxAssetScanViewer", "uxPageView_OthersToNotify uxOthersToNotify_Change", "uxPageView_ApprovalGraph uxSilverlight_ApprovalGraph", "uxPageView_ConfigurationItems uxAssociatedConfigurationItems" } },
				{ "Change/dialogs/DataOverrideChange.aspx", new[] { "uxPageView_Assets uxAssetViewer", "uxPageView_History uxHistoryViewer" } },
				{ "Common/dialogs/AddWorkHistoryNote.aspx", new[] { "uxPanel_MainEntry txtHistoryNote", "uxPanel_AddLineItem uxDropDownList_LineItems", "uxPanel_AddLineItemLink uxLinkButton_AddLineItem" } },
				{ "Common/dialogs/associateApprovalCycle.aspx", new[] { "uxPanelPurchasingApprovalCycleDetails uxDropDownList_PurchasingApprovalCycle" } },
				{ "Common/dialogs/selectCompany.aspx", new[] { "uxtr_ViewSelection addNewCompany" } },
				{ "Common/dialogs/SelectCustomer.aspx", new[] { "uxtr_ViewSelection rdoSearchExistingCustomers rdoAddNewCustomer", "uxtr_CustomerList uxCustomerSelect", "uxtr_AddNewCustomer txtCustomerFirstName txtCustomerEmail", "trOKCancelButtons btnOK" } },
				{ "Common/dialogs/ViewRelatedDocuments.aspx", new[] { "!uxPanel_OkCancel uxButton_Ok" } },
				{ "Common/Pages/ApprovalsGraph.aspx", new[] { "uxDiv_Wrapper uxSilverlight_ApprovalGraph" } },
				{ "Common/UserControls/OthersToNotify.ascx", new[] { "optionsPanel uxLinkButton_AddOtn uxTd_Company" } },
				{ "Common/UserControls/PrintWorkItemControl.ascx", new[] { "uxPlaceHolder_CustomFields phCustomFields", "uxPlaceHolder_Companies tblCompanies", "uxPlaceHolder_Assets tblAsset", "uxPlaceHolder_ServiceContracts txtContractName", "uxPlaceHolder_ShortDescription txtShortDescription" } },
				{ "Common/UserControls/ScheduleSetup.ascx", new[] { "uxPanel_Buttons uxButton_Ok", "!uxPanel_Close uxButton_Close" } },
				{ "Common/UserControls/SelectCustomerDialog.ascx", new[] { "uxtr_ViewSelection rdoSearchExistingCustomers rdoAddNewCustomer", "uxtr_CustomerList uxCustomerSelect", "uxtr_AddNewCustomer txtCustomerFirstName txtCustomerEmail", "trOKCancelButtons btnOK" } },
				{ "Common/UserControls/ServiceHierarchyDialog.ascx", new[] { "uxPlaceHolder_Change uxLabel_Change", "uxPlaceHolder_Purchase uxLabel_Purchase" } },
				{ "Company/Default.aspx", new[] { "uxDiv_SLA lstSLAType", "!divApprovals uxDropDownList_ApprovalCycle", "!divPurchasing uxDropDownList_PurchasingApprovalCycle", "divIsVendor uxCheckBox_IsVendor", "divCostCenterSelect uxCostCenterSelect", "divAssociatedConfigurationItem uxLinkButton_AssociatedConfigurationItemSelect", "uxDiv_RelationshipLabel uxDropDownList_CompanyRelationshipLabels", "uxPageView_History uxHistoryViewer", "uxPageView_OTN uxOthersToNotify_Company", "uxPageView_Assets uxAssetViewer" } },
				{ "Company/UserControls/PrintCompanyControl.ascx", new[] { "!uxPlaceHolder_ServiceContracts uxTable_ServiceContracts", "!uxTableRow_Vendor txtVendor", "!uxPlaceHolder_Assets tblAsset" } },
				{ "Configuration/Options/dialogs/ChangeRepGroup.aspx", new[] { "trCopyPermissions chkCopyPermissions" } },
				{ "Customer/Default.aspx", new[] { "uxTableRow_ShowServiceCost uxCheckBox_ShowServiceCost", "!uxTR_Approvals uxDropDownList_ApprovalCycle", "!uxTR_Purchasing uxDropDownList_PurchasingApprovalCycle", "uxTableRow_CostCenterSelect uxCostCenterSelect", "uxTableRow_AssociatedConfigurationItem uxLinkButton_AssociatedConfigurationItemSelect", "divIsVendor uxCheckBox_IsVendor", "uxPageView_EUDAccess txtUserName", "uxPageView_History uxHistoryViewer", "uxPageView_OTN uxOthersToNotify_Customer", "uxPageView_Assets uxAssetViewer" } },
				{ "Customer/UserControls/PrintCustomerControl.ascx", new[] { "!uxPlaceHolder_ServiceContracts uxTable_ServiceContracts", "!uxPlaceHolder_Companies uxTable_Companies", "!uxTableRow_Vendor txtVendor", "!uxTableRow_EudCanViewServiceCost txtCanViewServiceCost", "!uxPlaceHolder_Assets tblAsset" } },
				{ "Desktop/ComponentPages/BlogReader.aspx", new[] { "uxPanelMessage uxLabel_Error" } },
				{ "Desktop/ComponentPages/RssViewer.aspx", new[] { "uxPanelMessage uxLabel_Error" } },
				{ "Desktop/ComponentPages/TwitterViewer.aspx", new[] { "uxPanelMessage uxLabel_Error" } },
				{ "Desktop/ComponentPages/UrlViewer.aspx", new[] { "uxPanelMessage uxLabel_Error" } },
				{ "Desktop/TabbedPages/Alerts/AlertDesigner.aspx", new[] { "uxPlaceHolder_AvailabilityOptions uxLinkButton_ManageAvailability" } },
				{ "Desktop/TabbedPages/Configuration/Administration/Agents.aspx", new[] { "PageViewAsset uxToggleButton_AssetRemidersAgent", "RadPageViewConfigurationItem uxPlaceHolder_SelectConfigurationItem", "PageViewDirectoryIntegration uxPanel_DirectoryIntegrationRDB", "uxPanel_NotificationAgent uxDropDownList_NotifyInterval", "uxPanel_SurveyAgent uxDropDownList_SurveyAgentInterval", "uxPanel_FollowupReminderAgent uxToggleButton_FollowupReminderEnabled", "uxPanel_ServiceContractAgent uxDropDownList_ServiceContractAgentInterval", "uxPanel_DirectoryIntegrationNAB uxDropDownList_NabSyncInterval", "uxPanel_DirectoryIntegrationCRM uxDropDownList_CRMSyncInterval", "uxPanel_DirectoryIntegrationRDB uxDropDownList_RDBSyncInterval" } },
				{ "Desktop/TabbedPages/Configuration/Administration/EmailServerAccount.aspx", new[] { "uxPlaceHolder_OTNOptions uxRadioButtonList_AppendAddressesToOTN", "uxTableRow_DefaultEmailMapping uxLinkButton_DefaultEmailMapping", "uxTableRow_DefaultEmailPriorty ddlEmailPriority", "uxPanel_Buttons btnSubmit" } },
				{ "Desktop/TabbedPages/Configuration/Administration/GlobalConfiguration.aspx", new[] { "uxPlaceHolder_MobileDesktop uxToggleButton_UseMobileDesktop", "uxPlaceHolder_EndUserDesktop uxToggleButton_UseEUD", "uxPlaceHolder_Purchasing uxToggleButton_UsePurchasing", "uxPlaceHolder_ServiceDeskFeatures uxToggleButton_ChangeManagement", "uxPlaceHolder_ServiceContracts uxToggleButton_UseServiceContracts" } },
				{ "Desktop/TabbedPages/Configuration/AssetManagement/Types.aspx", new[] { "uxtr_Inventory uxRadioButtonList_IsInventoryType" } },
				{ "Desktop/TabbedPages/Configuration/ChangeManagement/ChangeTemplates.aspx", new[] { "uxPageViewFormat uxEditor_Footer", "uxDiv_Category uxCategorySelect", "uxPanel_Buttons uxButton_Save" } },
				{ "Desktop/TabbedPages/Configuration/ChangeManagement/EditWorkflowItem.aspx", new[] { "uxPageViewFormat uxEditor_Footer", "uxDiv_Category uxCategorySelect", "uxPanel_Buttons uxButton_Save" } },
				{ "Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx", new[] { "uxTableRow_AdEudAccess rblADNewCustomerEudAccessEnabledYes", "uxTableRow_LdapEudAccess rblLdapNewCustomerEudAccessEnabledYes", "uxTableRow_RdbEudAccess uxRadioButton_OtherRDBEudAccessEnabledYes" } },
				{ "Desktop/TabbedPages/Configuration/IncidentManagement/EditWorkflowTemplate.aspx", new[] { "uxPageViewFormat uxEditor_Footer", "uxDiv_Category uxCategorySelect", "uxPlaceHolder_ShortDescription uxTextBox_ShortDescription", "uxTableRow_DefaultPriority ddlPriority", "uxTableRow_DefaultMapping uxLinkButton_DefaultMapping", "trDaysToFollowup txtDaysToFollowup", "trAvailableToEndUsers rbAvailableToEndUsers", "uxPanel_Buttons uxButton_Save", "!uxMappingSelect_Default", "!uxPanel_MappingButtons uxButton_MappingCancel" } },
				{ "Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx", new[] { "uxPanel_Buttons Submit1", "uxTr_AutoAssetPrompt rbAutoAssetPrompt", "uxTableRow_DefaultMapping uxLinkButton_DefaultMapping", "uxTableRow_DefaultPriority ddlDefaultPriority", "trSLAWinner rbSLAWinner", "trAddCallScriptsToHist rdoCallScriptsWHYes", "uxtr_DisplayAssetsTab uxRadioButtonList_DisplayAssetsTab", "uxtr_DisplayConfigurationItemsTab uxRadioButtonList_DisplayConfigurationItemsTab", "uxUpdatePanel_DefaultStatus ddlDefaultIncidentStatus", "!uxMappingSelect_DefaultMapping", "!uxPanel_MappingsButtons uxButton_MappingCancel" } },
				{ "Desktop/TabbedPages/Configuration/IncidentManagement/IncidentTemplates.aspx", new[] { "uxPageViewFormat uxEditor_Footer", "trCategorization uxCategorySelect", "trCategoryCallScript uxCheckBox_DisplayCallScript", "uxPlaceHolder_ShortDescription uxTextBox_ShortDescription", "uxTableRow_DefaultEmailMapping uxLinkButton_DefaultMapping", "uxTableRow_DefaultPriority ddlPriority", "trEnableFollowup uxRadioButtonList_EnableFollowup", "trDaysToFollowup txtDaysToFollowup", "trAvailableToEndUsers rbAvailableToEndUsers", "uxPanel_Buttons Submit1", "!uxMappingSelect_DefaultMapping", "!uxPanel_MappingsButtons uxButton_MappingCancel" } },
				{ "Desktop/TabbedPages/Configuration/ProblemManagement/ProblemManagement.aspx", new[] { "uxdiv_DisplayAssetsTab uxRadioButtonList_DisplayAssetsTab", "uxdiv_DisplayScansTab uxRadioButtonList_DisplayScansTab", "uxdiv_DisplayConfigurationItemsTab uxRadioButtonList_DisplayConfigurationItemsTab", "uxPanel_Buttons uxButton_Save", "!uxMappingSelect_DefaultMapping", "!uxPanel_MappingsButtons uxButton_MappingCancel" } },
				{ "Desktop/TabbedPages/Configuration/Purchasing/PurchaseTemplates.aspx", new[] { "uxPageViewFormat uxEditor_Header", "uxPageViewFormat uxEditor_Footer", "uxPanel_Buttons uxButton_Delete" } },
				{ "Desktop/TabbedPages/Configuration/Purchasing/Purchasing.aspx", new[] { "uxPlaceHolder_ApprovalCycle uxDropDownList_ApprovalCycle", "uxPanel_Buttons uxButton_Save" } },
				{ "Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx", new[] { "uxDiv_TemplateType uxRadioButtonList_EditTemplate", "uxDiv_Templates uxDropDownList_PurchaseTemplates", "uxDiv_ConfigurationItem uxLinkButton_AssociatedConfigurationItemSelect", "uxDiv_AssociatedCost uxRadNumericTextBox_EditAssociatedCost", "uxPanel_Buttons uxButton_Save" } },
				{ "Desktop/TabbedPages/Configuration/ServiceContractManagement/ServiceContractManagement.aspx", new[] { "uxPanel_Buttons uxButton_Save" } },
				{ "Desktop/TabbedPages/Configuration/SLAManagement/ServiceLevelAgreement.aspx", new[] { "uxPlaceHolder_CustomerWorkHistorySummary uxLabel_IncidentWorkHistorySaveSelectionSummary" } },
				{ "Desktop/TabbedPages/Configuration/SupportRepresentatives/Locations.aspx", new[] { "uxPlaceHolder_Main uxButton_Submit", "uxPlaceHolder_ApplyGroupPermissions uxButton_ApplyPermissions" } },
				{ "Desktop/TabbedPages/Configuration/SupportRepresentatives/repGroup.aspx", new[] { "uxPlaceHolder_Main btnSubmit", "uxPageViewPermissions pnlApplyPermissions", "pnlApplyPermissions cbApplyPermissions", "uxPlaceHolder_ApplyGroupPermissions uxButton_ApplyPermissions" } },
				{ "Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", new[] { "uxPageViewPermissions permissions", "uxPageViewSkills lbSkills", "uxPageViewVendorProducts uxVendorProductViewer" } },
				{ "Desktop/TabbedPages/Configuration/ViewConfigDocuments.aspx", new[] { "uxPlaceHolder_RepPermissions uxChangePermissionsLink" } },
				{ "Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx", new[] { "uxDiv_Wrapper uxRadTreeView_ChartConfig" } },
				{ "Desktop/TabbedPages/TabbedDock.aspx", new[] { "uxPanel_Buttons uxButton_Finish" } },
				{ "Desktop/UserControls/Configuration/GroupAccessDialog.ascx", new[] { "optionsPanel uxLinkButton_RemoveGroup", "uxPanel_AddGroups uxGroupSelect" } },
				{ "Desktop/UserControls/Configuration/Groups.ascx", new[] { "uxPageViewAsset uxggv_AssetGroups", "uxPageViewConfigurationItem uxggv_ConfigurationItemGroups" } },
				{ "Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx", new[] { "uxPanel_SkilledRepsGrid uxGridView_SkilledReps", "uxPanel_AddSkills uxRepSelect_Skills", "optionsPanel uxLinkButton_AddGroup", "uxPanel_AddGroups uxGroupSelect", "uxPanel_Buttons uxButton_OK", "uxPanel_Add uxButton_AddRep" } },
				{ "Desktop/UserControls/Configuration/Purchasing/CostCenter.ascx", new[] { "uxPlaceHolder_CustomFields ifrCustomFields" } },
				{ "FAQ/Default.aspx", new[] { "uxPageView_History uxHistoryViewer", "optionsPanel uxLinkButton_AddGroup", "uxPanel_AddGroups uxGroupSelect", "uxPanel_Buttons uxLinkButton_RemoveGroup", "uxPanel_Add uxButton_CancelAdd" } },
				{ "Headlines/Default.aspx", new[] { "uxPageView_History uxHistoryViewer", "optionsPanel uxLinkButton_AddGroup", "uxPanel_AddGroups uxGroupSelect", "uxPanel_Buttons uxLinkButton_RemoveGroup", "uxPanel_Add uxButton_CancelAdd" } },
				{ "Incident/Default.aspx", new[] { "uxPlaceHolder_FollowupDate uxRadDatePicker_FollowupDate", "uxPlaceHolder_ViewApprovals uxLinkButton_ViewApprovals", "uxDiv_ShortDescription uxTextBox_ShortDescription", "uxPageView_History uxHistoryViewer", "uxPageView_Assets uxAssetViewer", "uxPageView_Scans uxAssetScanViewer", "uxPageView_OthersToNotify uxOthersToNotify_Incident", "uxPageView_AssociatedWorkItems uxGridView_AssociatedWorkItems", "uxPageView_ApprovalGraph uxSilverlight_ApprovalGraph", "uxPageView_ConfigurationItems uxAssociatedConfigurationItems" } },
				{ "Incident/dialogs/AddCustomer.aspx", new[] { "uxtr_SearchExistingCustomer txtSearchText btnSearch", "uxtr_CustomerList viwAddExistingCustomer", "uxtr_AddNewCustomer txtCustomerFirstName txtCustomerEmail", "trOKCancelButtons btnOK btnSubmit", "!uxtr_OpenCustomerIncidentsFound", "uxtr_ViewSelection rdoAddNewCustomer" } },
				{ "Incident/dialogs/AdHocApprovals.aspx", new[] { "uxPlaceHolder_CreateNewCycle uxCheckBox_CreateNewCycle" } },
				{ "Incident/dialogs/DataOverride.aspx", new[] { "uxPageView_Assets uxAssetViewer", "uxPageView_History uxHistoryViewer", "uxtr_ShortDescription uxTextBox_ShortDescription" } },
				{ "Incident/dialogs/EffectiveSla.aspx", new[] { "uxtr_ViewSelection rblSelection" } },
				{ "Incident/dialogs/ScheduleIncident.aspx", new[] { "uxPanel_Buttons uxButton_Ok", "uxPanel_Close uxButton_Close", "uxPanel_Single uxRadDatePicker_OpenDate uxTextBox_SingleGenerateInterval uxTextBox_SingleWarningInterval", "uxPanel_Recurring uxRadDatePicker_StartDateRecurring uxRadioButton_Range_1 uxRadDatePicker_EndByDateRecurring uxRadioButtonList_Pattern" } },
				{ "KBase/KnowledgeEntry.aspx", new[] { "uxDiv_Usefulness uxLiteral_UsefulnessRawPercentage", "uxPageView_History uxHistoryViewer" } },
				{ "Problem/Default.aspx", new[] { "uxPageView_History uxHistoryViewer", "uxPageView_Assets uxAssetViewer", "uxPageView_Scans uxAssetScanViewer", "uxPageView_OthersToNotify uxOthersToNotify_Problem", "uxPageView_ConfigurationItems uxAssociatedConfigurationItems" } },
				{ "Problem/dialogs/DataOverrideProblem.aspx", new[] { "uxPageView_Assets uxAssetViewer", "uxPageView_History uxHistoryViewer", "uxDiv_ShortDescription uxTextBox_ShortDescription" } },
				{ "Purchase/Default.aspx", new[] { "uxPlaceHolder_AssociatedCost uxLabel_AssociatedCost", "uxPlaceHolder_ViewApprovals uxLinkButton_ViewApprovals", "uxPlaceHolder_ViewServiceHierarchy uxLinkButton_ViewServiceHierarchy", "uxPageView_History uxHistoryViewer", "uxPageView_AssociatedWorkItems uxGridView_AssociatedWorkItems", "uxPageView_Assets uxAssetViewer", "uxPageView_ApprovalGraph uxSilverlight_ApprovalGraph" } },
				{ "ServiceContract/Default.aspx", new[] { "uxPageView_History uxHistoryViewer" } },
			};
			var missing = new List<string>();
			foreach (var page in pages)
			{
				string markup = Markup(page.Key);
				foreach (string[] row in page.Value.Select(r => r.Split(' ')))
				{
					string container = Element(markup, row[0].TrimStart('!'));
					missing.AddRange(row.Skip(1).Where(id => !Regex.IsMatch(container, "\\b[iI][dD]=\"" + id + "\"")).Select(id => page.Key + ": " + row[0] + " lacks " + id));
					if (row[0].StartsWith("!") && !Regex.IsMatch(container.Substring(0, container.IndexOf('>')), "\\b[vV]isible=\"false\""))
					{
						missing.Add(page.Key + ": " + row[0] + " starts shown");
					}
				}
			}
			Assert.Empty(missing);
		}

		/// <summary>
		/// The hidden fields that a work item's save reads with Boolean.Parse, and that only its save dialog fills, start
		/// with the value the code reads when nothing was chosen, so a save that shows no dialog (no related items, the
		/// work-history prompt off) saves: a problem with a new workaround, a change closed with its related items left.
		/// </summary>
		[Theory]
		[InlineData("Problem/Default.aspx", "uxHiddenField_CloseRelatedIncidents")]
		[InlineData("Problem/Default.aspx", "uxHiddenField_SaveKbaseEntry")]
		[InlineData("Change/Default.aspx", "uxHiddenField_CloseRelatedIncidents")]
		[InlineData("Change/Default.aspx", "uxHiddenField_CloseRelatedProblems")]
		[InlineData("Change/Default.aspx", "uxHiddenField_CloseChildChanges")]
		public void HiddenFieldsTheSaveParsesStartFalse(string page, string id)
		{
			Assert.Equal("false", Attribute(Element(Markup(page), id), "Value"));
		}

		/// <summary>The server buttons that only the toolbar, its menus or a script click are not shown (display:none, so that the script still clicks them).</summary>
		[Fact]
		public void ServerButtonsThatOnlyTheToolbarClicksAreHidden()
		{
			var pages = new Dictionary<string, string[]>
			{
				{ "Incident/Default.aspx", new[] { "uxButton_Save", "uxButton_SaveAndClose", "uxButton_RouteToSelf", "uxButton_Route", "uxButton_InitiateApprovals", "uxButton_AdditionalCustomers" } },
				{ "Change/Default.aspx", new[] { "uxButton_Save", "uxButton_SaveAndClose", "uxButton_RouteToSelf", "uxButton_Route", "uxButton_RemoveAssignment", "uxButton_RemoveCustomer", "uxButton_InitiateApprovals", "uxButton_Delete", "uxButton_CloseAssociatedIncidents" } },
				{ "Problem/Default.aspx", new[] { "uxButton_Save", "uxButton_SaveAndClose", "uxButton_RouteToSelf", "uxButton_Route", "uxButton_RemoveAssignment", "uxButton_PromptCloseRelatedIncidents", "uxButton_Delete" } },
				{ "Purchase/Default.aspx", new[] { "uxButton_Save", "uxButton_SaveAndClose", "uxButton_InitiateApprovals", "uxButton_RemoveRecipient", "uxButton_RemoveRequestedBy", "uxButton_RemoveBillTo", "uxButton_Delete" } },
				{ "Common/userControls/CategorySelect.ascx", new[] { "uxHiddenButtonSimulatePostback" } },
				{ "Common/userControls/CustomFields.ascx", new[] { "btnTest" } },
				{ "Desktop/TabbedPages/Configuration/Administration/GlobalConfiguration.aspx", new[] { "uxButton_CancelApprovals" } },
				{ "Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx", new[] { "uxButton_TabAction" } },
				{ "Desktop/UserControls/TabMenu.ascx", new[] { "uxButton_SelectServices" } },
				{ "Desktop/UserControls/QueryEngine/Viewer.ascx", new[] { "uxButton_Export", "uxButton_Refresh", "uxButton_CancelSearch" } },
				{ "Desktop/ComponentPages/QueryChartViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_ResizeAspNetChart", "uxButton_Configuration" } },
				{ "Desktop/UserControls/TableDesktopContainer.ascx", new[] { "uxButton_FireConfigurationChanged" } },
				{ "ServiceContract/Default.aspx", new[] { "uxButton_DurationCount", "uxButton_Save", "uxButton_SaveAndClose" } },
				{ "Asset/SoftwareLicense.aspx", new[] { "uxButton_Save", "uxButton_Delete" } },
				{ "Customer/Default.aspx", new[] { "btnRefreshGroups", "btnSubmit", "btnDelete", "btnRemoveOtn" } },
				{ "KBase/KnowledgeEntry.aspx", new[] { "uxButton_RefreshRating", "btnSubmit", "uxButton_Delete" } },
				{ "FAQ/Default.aspx", new[] { "uxButtonUpdateTopics", "uxButton_Save", "uxButton_Delete", "uxButton_SaveAndClose" } },
				{ "Common/userControls/SelectCustomerDialog.ascx", new[] { "uxButton_ShowDialog", "uxButton_AdvanceToServiceCatalogSelection", "uxButton_Ok" } },
				{ "Desktop/TabbedPages/TabbedDock.aspx", new[] { "uxButton_ShowAvailability" } },
				{ "Common/userControls/AssetViewer.ascx", new[] { "uxButton_Refresh" } },
				{ "Desktop/ComponentPages/QueryViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/Goals.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/RssViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/BlogReader.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/KnowledgeSearch.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/TwitterViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/UrlViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/Weather.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/ConfigurationItemRelationshipViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "Desktop/ComponentPages/FavoriteViews.aspx", new[] { "uxbtn_Refresh" } },
				{ "Desktop/ComponentPages/ReportViewer.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
				{ "View/view.aspx", new[] { "uxbtn_Refresh", "uxButton_Configuration" } },
			};
			Assert.Empty(pages.SelectMany(page => page.Value.Where(id => Attribute(Element(Markup(page.Key), id), "style") != "display:none").Select(id => page.Key + ": " + id)));
		}

		/// <summary>
		/// Words that the scan below passes because they are not empty, or because some code writes them at times: the
		/// work-item picker's search columns show names, not their property paths; the category and others-to-notify
		/// links and the pickers' buttons show words, not their IDs; an opened date, whose caption the code writes only for a generated item,
		/// reads "Opened:"; a new chart, on which the code sets no caption, shows its steps and its title's caption; the knowledge entry's
		/// editors, whose captions the code writes only for a read-only entry, read those captions while the entry is edited.
		/// </summary>
		[Fact]
		public void PickerLinksAndCaptionsShowWordsNotTheirNames()
		{
			Assert.DoesNotMatch(">[\\w]+\\.[\\w.]+</asp:ListItem>", Element(Markup("Common/userControls/WorkItemSelect.ascx"), "uxDropDownList_WorkItemSearchColumn"));
			foreach (string[] link in new[] { new[] { "Common/userControls/CategorySelect.ascx", "uxLinkButton_ViewCategoryIncidentsIncidentInfoBubble" }, new[] { "Common/userControls/OthersToNotify.ascx", "uxLinkButton_AddOtn" }, new[] { "Common/userControls/OthersToNotify.ascx", "uxLinkButton_RemoveOtn" }, new[] { "Common/userControls/AssetSelect.ascx", "uxButton_AssetShowAll" } })
			{
				string words = Attribute(Element(Markup(link[0]), link[1]), "Text");
				Assert.False(string.IsNullOrEmpty(words) || Regex.Replace(words, "\\W", "") == Regex.Replace(link[1], "^\\w+?_", ""), link[1] + ": " + words);
			}
			string date = Markup("Common/userControls/DateInfo.ascx");
			Assert.All(new[] { "uxLabel_StaticOpenedLabel", "uxLabel_MoreDateInfo_OpenedLabel" }, id => Assert.Equal("Opened:", Attribute(Element(date, id), "Text")));
			string chart = Markup("Desktop/TabbedPages/QueryEngine/ChartDesigner.aspx");
			Assert.All(new[] { "uxLabel_StepOne", "uxLabel_StepTwo", "uxLabel_StepThree", "uxLabel_ChartTitle" }, id => Assert.StartsWith(id == "uxLabel_ChartTitle" ? "Chart Title" : "Step", Attribute(Element(chart, id), "Text") ?? ""));
			string entry = Markup("KBase/KnowledgeEntry.aspx"), readOnly = Code("cSupport/Web/UI/KBasePages/KnowledgeEntryPage.cs");
			Assert.All(new[] { "lblDescription", "lblResolution", "lblCause", "lblSteps", "lblErrorMessage" }, id => Assert.Contains("this." + id + ".Text = \"" + Attribute(Element(entry, id), "Text") + "\";", readOnly));
		}

		/// <summary>
		/// Choosing a default mapping in the incident, problem and change settings runs the page's handler, which
		/// shows the mapping's impact, urgency and priority and brings the settings back.
		/// </summary>
		[Theory]
		[InlineData("Desktop/TabbedPages/Configuration/IncidentManagement/IncidentManagement.aspx")]
		[InlineData("Desktop/TabbedPages/Configuration/ProblemManagement/ProblemManagement.aspx")]
		[InlineData("Desktop/TabbedPages/Configuration/ChangeManagement/ChangeManagement.aspx")]
		public void DefaultMappingChosenRunsTheSettingsHandler(string page)
		{
			Assert.Equal("uxMappingSelect_DefaultMapping_SelectedMappingChanged", Attribute(Element(Markup(page), "uxMappingSelect_DefaultMapping"), "OnSelectedMappingChanged"));
		}

		/// <summary>
		/// Each Spell Check button names in ControlToCheck the text box, text area or editor it stands beside, which is in
		/// the same page or control; without it the button has nothing to check. Each spell-check image shown (an image
		/// button or image whose ID names Spell, or the designer's ImageButtonN or ImgN, or the CI group's tbDesc one, that
		/// stands beside an editor or field) has its picture and starts, without posting, the check of the RadSpell
		/// that it stands for (which then shows no button of its own) or of the editor it stands beside.
		/// </summary>
		[Fact]
		public void SpellChecksNameTheTextTheyCheck()
		{
			string web = Path.Combine(ClientScript.Repo, "005_Fenvolia", "web");
			var missing = new List<string>();
			foreach (string file in Directory.GetFiles(web, "*.as?x", SearchOption.AllDirectories).Distinct(StringComparer.OrdinalIgnoreCase))
			{
				string markup = File.ReadAllText(file);
				foreach (Match spell in Regex.Matches(markup, "<telerik:RadSpell\\b[^>]*>", RegexOptions.IgnoreCase))
				{
					string target = Attribute(spell.Value, "ControlToCheck");
					if (string.IsNullOrEmpty(target) || !Regex.IsMatch(markup, "<(asp:TextBox|textarea|telerik:RadEditor|uc:FENVOLIAEditor)\\b[^>]*\\bid=\"" + target + "\"", RegexOptions.IgnoreCase))
					{
						missing.Add(file.Substring(web.Length) + " " + Attribute(spell.Value, "ID") + ": " + (target ?? "no ControlToCheck"));
					}
				}
				foreach (Match image in Regex.Matches(markup, "<(asp:ImageButton|img)\\b[^>]*\\bid=\"(\\w*Spell\\w*|ImageButton\\d|Img\\d|\\w+_tbDesc)\"[^>]*>", RegexOptions.IgnoreCase))
				{
					string picture = Attribute(image.Value, "ImageUrl") ?? Attribute(image.Value, "src"), check = Regex.Match(image.Value, "(OnClientClick=\"return |onclick=\")cSupport\\.spellCheck\\('(\\w+)'\\);\"").Groups[2].Value;
					if (Attribute(image.Value, "Visible") != "false" && (picture == null || !File.Exists(Path.Combine(web, picture.TrimStart('~', '/'))) || check.Length == 0 ||
						!Regex.IsMatch(markup, "<(?=telerik:RadSpell\\b[^>]*\\bButtonType=\"None\"|uc:FENVOLIAEditor\\b)[^>]*\\bid=\"" + check + "\"", RegexOptions.IgnoreCase)))
					{
						missing.Add(file.Substring(web.Length) + " " + Attribute(image.Value, "id") + ": " + (check.Length == 0 ? "no spellCheck" : check));
					}
				}
			}
			Assert.True(missing.Count == 0, string.Join(Environment.NewLine, missing));
		}

		/// <summary>
		/// What the user reads to choose is on the screen: a label that no code fills (by its name, FindControl, a
		/// method it is handed to or the page's script) holds its caption; a list item shows a name, not a bare number, except where the number
		/// is what it chooses; a radio button no placeholder ("Range 0"); a wizard step its title; a link that the
		/// code reaches by its ID, and whose words no code writes, its words.
		/// </summary>
		[Fact]
		public void WhatTheUserReadsToChooseIsOnTheScreen()
		{
			string root = Path.Combine(ClientScript.Repo, "005_Fenvolia"), web = Path.Combine(root, "web");
			string code = string.Concat(new[] { "*.cs", "*.js" }.SelectMany(kind => Directory.GetFiles(root, kind, SearchOption.AllDirectories)).Where(file => !Regex.IsMatch(file, "[\\\\/](bin|obj)[\\\\/]")).Select(File.ReadAllText));
			var written = new HashSet<string>(Regex.Matches(code, "\\b(\\w+)\\s*\\.\\s*(?:Text|InnerHtml|InnerText|ImageUrl)\\b|[(,]\\s*(?:this\\.)?(\\w+)(?=\\s*[,)])").Cast<Match>().Select(name => name.Groups[1].Value + name.Groups[2].Value));
			var named = new HashSet<string>(Regex.Matches(code, "[\"'](\\w+)").Cast<Match>().Select(name => name.Groups[1].Value));
			var reached = new HashSet<string>(Regex.Matches(code, "\\b(\\w+)\\.(?:Visible|HRef|NavigateUrl|Attributes|OnClientClick)\\b").Cast<Match>().Select(name => name.Groups[1].Value));
			// Labels that stand for a value, a unit, a spacer or a colour box, or a note whose words or moment the code never gives.
			var wordless = new Regex("(Value|Box|Blank|Suffix|Note|MaxAllowed|NoTemplates)$");
			var numbers = new[] { "uxDropDownList_CategoryDepth", "ddlPos", "uxddl_NewComponentHeight", "uxDropDownList_Height" };
			var pages = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			var missing = new List<string>();
			foreach (string file in Directory.GetFiles(web, "*.as?x", SearchOption.AllDirectories).Where(file => pages.Add(file.Substring(web.Length))))
			{
				string markup = File.ReadAllText(file);
				string scripts = string.Concat(Regex.Matches(markup, "<script.*?</script>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>().Select(script => script.Value));
				foreach (Match tag in Regex.Matches(markup, "<(asp:Label|asp:ListItem|asp:RadioButton|asp:WizardStep|asp:HyperLink|asp:LinkButton|a)\\b[^>]*?(/?)>", RegexOptions.IgnoreCase))
				{
					string kind = tag.Groups[1].Value.ToLowerInvariant(), id = Attribute(tag.Value, "ID") ?? "", where = file.Substring(web.Length) + " " + id;
					int close = tag.Groups[2].Value == "/" ? -1 : markup.IndexOf("</" + tag.Groups[1].Value + ">", tag.Index, StringComparison.OrdinalIgnoreCase);
					string words = Attribute(tag.Value, "Text") ?? (Regex.IsMatch(tag.Value, "\\bText='", RegexOptions.IgnoreCase) ? "'" : close < 0 ? "" : markup.Substring(tag.Index + tag.Length, close - tag.Index - tag.Length).Trim());
					if (kind == "asp:label" && words == "" && id != "" && !wordless.IsMatch(id) && !written.Contains(id) && !named.Contains(id) && !scripts.Contains(id))
					{
						missing.Add(where + ": no caption");
					}
					else if (kind == "asp:listitem" && Regex.IsMatch(words == "" ? Attribute(tag.Value, "Value") ?? "" : words, "^-?\\d+$")
						&& !numbers.Contains(Regex.Match(markup.Substring(0, tag.Index), "<asp:(?:DropDownList|RadioButtonList|CheckBoxList|ListBox)\\b[^>]*\\bID=\"(\\w+)\"", RegexOptions.RightToLeft).Groups[1].Value))
					{
						missing.Add(where + ": an item shows its value " + Attribute(tag.Value, "Value"));
					}
					else if ((kind == "asp:radiobutton" && Regex.IsMatch(words, "^\\w+ \\d+$")) || (kind == "asp:wizardstep" && string.IsNullOrEmpty(Attribute(tag.Value, "Title"))))
					{
						missing.Add(where + ": placeholder or no title");
					}
					else if ((kind == "a" || kind == "asp:hyperlink" || kind == "asp:linkbutton") && words == "" && Attribute(tag.Value, "ImageUrl") == null && !written.Contains(id)
						&& (reached.Contains(id) || Regex.IsMatch(scripts, "(getElementById|\\$get|\\$find)\\(\\s*['\"]" + id + "\\b")))
					{
						missing.Add(where + ": a link without words");
					}
				}
			}
			Assert.True(missing.Count == 0, string.Join(Environment.NewLine, missing));
		}
	}
}
