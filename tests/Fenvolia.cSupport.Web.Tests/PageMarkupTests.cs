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
			string close = "</" + open.Groups[1].Value + ">";
			int end = markup.IndexOf(close, open.Index, StringComparison.OrdinalIgnoreCase);
			return markup.Substring(open.Index, end + close.Length - open.Index);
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
		[InlineData("Common/dialogs/Route.aspx", "cSupport/Web/UI/Common/Dialogs/Route.aspx.cs")]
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
		[InlineData("Purchase/Default.aspx", "cSupport/Web/UI/PurchasePages/PurchasePage.2.aspx.cs")]
		[InlineData("Problem/Default.aspx", "cSupport/Web/UI/ProblemPages/ProblemPage.4.cs")]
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
		// Shown by the code only while the item waits for approval.
		[InlineData("Change/Default.aspx", "uxTableRow_ApprovalActions", "visible", "false")]
		[InlineData("Purchase/Default.aspx", "uxTable_ApprovalActions", "visible", "false")]
		// The code selects several of its items; the picker of several contracts selects several rows.
		[InlineData("Desktop/TabbedPages/Configuration/SupportRepresentatives/SupportRepresentatives.aspx", "lbGroupIn", "SelectionMode", "Multiple")]
		[InlineData("Common/dialogs/MultipleServiceContractSelect.aspx", "uxServiceContractSelect", "MultipleSelect", "true")]
		[InlineData("Common/dialogs/MultipleCustomerSelect.aspx", "uxCustomerSelect_AddOTN", "MultipleSelect", "true")]
		// Delete Product takes the lines ticked in the row selector.
		[InlineData("Common/userControls/PurchaseProductViewer.ascx", "uxGridView_Products", "AutoGenerateRowSelector", "true")]
		// The searches keep their settings in the cookie named here.
		[InlineData("Common/dialogs/SelectCustomer.aspx", "uxCustomerSelect", "SearchSettingsCookieName", "CustomerSearchSettings")]
		[InlineData("Common/dialogs/SelectWorkItem.aspx", "uxWorkItemSelect", "SearchSettingsCookieName", "WorkItemSearchSettings")]
		public void MarkupStartsControlsAsTheirCodeExpects(string page, string id, string attribute, string value)
		{
			Assert.Equal(value, Attribute(Element(Markup(page), id), attribute));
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

		// Work items' own jobs that run in the page's code.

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
	}
}
