using System.Linq;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The scripts of the common controls (web/Common/userControls/*.ascx.js) and the controls' functions in
	/// cSupport.js, run with the shared script over a page of fake elements.
	/// </summary>
	public class ControlScriptTests
	{
		/// <summary>
		/// The browser's objects that the scripts touch: elements made by el(tag, id, properties), found by the
		/// selectors the scripts use ([id$=..], [id*=..], [name=..], [value=..], a tag, "parent child"); the
		/// windows opened, the postbacks, alerts and the dialogs' calls are recorded.
		/// </summary>
		private const string Page = @"
var els = [], opened = [], posted = [], alerts = [], dialogCalls = [];
var location = { pathname: '/Rep/Incident/Default.aspx', search: '?ID=12', href: '' };
window.open = function (url) { opened.push(url); return { focus: function () { } }; };
window.alert = function (m) { alerts.push(m); };
window.confirm = function () { return true; };
window.close = function () { };
window.opener = window;
window.__doPostBack = function (target) { posted.push(target); };
function el(tag, id, props) {
	var e = { tag: tag, id: id, name: id, value: '', style: {}, checked: false, disabled: false, clicked: 0, focused: false,
		click: function () { this.clicked++; }, focus: function () { this.focused = true; }, scrollIntoView: function () { } };
	for (var k in props) { e[k] = props[k]; }
	els.push(e);
	return e;
}
function match(e, s) {
	var tag = /^[a-z]+/i.exec(s), re = /\[(\w+)([$*]?)=""?([^""\]]*)""?\]/g, m;
	if (tag && e.tag != tag[0]) { return false; }
	while ((m = re.exec(s))) {
		var v = String(e[m[1]] == null ? '' : e[m[1]]);
		if (m[2] == '$' ? !v.endsWith(m[3]) : m[2] == '*' ? v.indexOf(m[3]) < 0 : v != m[3]) { return false; }
	}
	return true;
}
var document = {
	forms: [{ submit: function () { posted.push('submit'); } }],
	querySelectorAll: function (sel) {
		return els.filter(function (e) {
			return sel.split(',').some(function (p) { var c = p.trim().split(/\s+/); return match(e, c[c.length - 1]) && (c.length < 2 || (e.parent && match(e.parent, c[0]))); });
		});
	},
	querySelector: function (sel) { return document.querySelectorAll(sel)[0] || null; },
	getElementById: function (id) { return els.filter(function (e) { return e.id == id; })[0] || null; },
	getElementsByName: function (n) { return els.filter(function (e) { return e.name == n; }); },
	getElementsByTagName: function () { return []; }
};
// A FenvoliaDialog's jQuery UI dialog: its calls are recorded.
function fakeDialog(id) { FenvoliaDialog[id] = { dialog: function () { dialogCalls.push(id + ':' + Array.prototype.slice.call(arguments).join(',')); if (arguments[1] == 'buttons') { window.buttons = arguments[2]; } return this; } }; }
";

		private static string Run(string setup, string code, params string[] controls)
		{
			string[] scripts = new[] { "005_Fenvolia/web/Common/script/cSupport.js", "007_Fenvolia/src/Web/UI/WebControls/Resources/FenvoliaDialog.js" }
				.Concat(controls.Select(c => "005_Fenvolia/web/Common/userControls/" + c + ".ascx.js")).ToArray();
			ClientScript client = new ClientScript(Page, scripts);
			client.Run(setup);
			return client.Run(code).ToString();
		}

		[Fact]
		public void CompanyPickerChecksTheMainCompanyItKeeps()
		{
			Assert.Equal("false,true", Run(
				"el('input', 'uxCompanySelect_uxHiddenField_PrimaryCompany', { value: '7' }); el('input', 'a', { name: 'uxRadio_PrimaryCompany', value: '5', checked: true }); el('input', 'b', { name: 'uxRadio_PrimaryCompany', value: '7' });",
				"checkPrimaryCompany(); document.getElementById('a').checked + ',' + document.getElementById('b').checked;", "CompanySelect"));
		}

		private const string Companies = "el('input', 'v_uxHiddenField_CurrentCompanies', { value: '4,9,' }); el('input', 'v_uxHiddenField_NewCompanies', { name: 'v$uxHiddenField_NewCompanies' }); el('input', 'v_uxHiddenField_EntityId', { value: '33' });" +
			"el('input', 'v_uxHiddenField_NewPrimaryCompany', { value: '9' }); el('input', 'a', { name: 'uxRadio_PrimaryCompany', value: '4', checked: true }); el('input', 'b', { name: 'uxRadio_PrimaryCompany', value: '9' });";

		/// <summary>Add Company opens the picker with the customer's companies; its OK (doReturn) posts the new ones back.</summary>
		[Fact]
		public void CustomersAddCompanyPicksCompaniesIntoTheViewer()
		{
			Assert.Equal("/Common/dialogs/multipleComapnySelect.aspx?PreSelectedIDs=4%2C9%2C|12,15|v$uxHiddenField_NewCompanies", Run(Companies,
				"addCompany(); doReturn('12,15'); opened[0] + '|' + document.getElementById('v_uxHiddenField_NewCompanies').value + '|' + posted[0];", "CustomerCompanyViewer"));
		}

		[Fact]
		public void CustomersAddNewCompanyOpensANewCompanyForTheCustomer()
		{
			Assert.Equal("/Company/Default.aspx?CustomerID=33", Run(Companies, "addNewCompany(0); opened[0];", "CustomerCompanyViewer"));
		}

		/// <summary>The main company's button is checked, and a synchronised customer's buttons are locked.</summary>
		[Fact]
		public void CustomersMainCompanyIsCheckedAndLocked()
		{
			Assert.Equal("false,true,true", Run(Companies,
				"checkPrimaryCompany(); disablePrimaryCompany(true); var b = document.getElementById('b'); document.getElementById('a').checked + ',' + b.checked + ',' + b.disabled;", "CustomerCompanyViewer"));
		}

		private const string Contracts = "el('input', 'v_uxHiddenField_CurrentServiceContracts', { value: '3,' }); el('input', 'v_uxHiddenField_NewServiceContracts', { name: 'v$uxHiddenField_NewServiceContracts' }); el('input', 'v_uxHiddenField_EntityId', { value: '8' });";

		[Fact]
		public void AddServiceContractPicksContractsIntoTheViewer()
		{
			Assert.Equal("/Common/dialogs/MultipleServiceContractSelect.aspx?PreSelectedIDs=3%2C|6|v$uxHiddenField_NewServiceContracts", Run(Contracts,
				"addServiceContract(); doReturn('6'); opened[0] + '|' + document.getElementById('v_uxHiddenField_NewServiceContracts').value + '|' + posted[0];", "ServiceContractViewer"));
		}

		/// <summary>A new contract for the viewer's entry, named by its kind (EntityTypes: 2, a company).</summary>
		[Fact]
		public void AddNewServiceContractOpensANewContractForTheEntry()
		{
			Assert.Equal("/ServiceContract/Default.aspx?CompanyID=8", Run(Contracts, "addNewServiceContract(2); opened[0];", "ServiceContractViewer"));
		}

		[Fact]
		public void WorkItemPickerMarksASearchClick()
		{
			Assert.Equal("true", Run("el('input', 'w_uxHiddenField_FromSearchClick', { value: 'false' });",
				"setFromSearchClick('true'); document.getElementById('w_uxHiddenField_FromSearchClick').value;", "WorkItemSelect"));
		}

		/// <summary>Between (8) shows the end date, After (17) hides it.</summary>
		[Fact]
		public void WorkItemPickerDateSearchShowsTheEndDateForBetween()
		{
			Assert.Equal("|none", Run("el('select', 'w_uxDropDownListWorkItemSearchType', { value: '8' }); el('input', 'w_uxDatePicker_EndDate');",
				"var t = document.getElementById('w_uxDropDownListWorkItemSearchType'), end = document.getElementById('w_uxDatePicker_EndDate');" +
				"HandleDateSearchTypeChange(); var shown = end.style.display; t.value = '17'; HandleDateSearchTypeChange(); shown + '|' + end.style.display;", "WorkItemSelect"));
		}

		/// <summary>Update Item Counts goes on only with an asset ticked; with none the rep is told.</summary>
		[Fact]
		public void AssetsUpdateItemCountsNeedsATickedAsset()
		{
			Assert.Equal("false,1,true", Run("el('input', 'a_uxGridView_Assets_ctl02_uxCheckBox_FenvoliaRowSelector');",
				"var first = AssetViewer.doContinue(); document.getElementById('a_uxGridView_Assets_ctl02_uxCheckBox_FenvoliaRowSelector').checked = true; first + ',' + alerts.length + ',' + AssetViewer.doContinue();", "AssetViewer"));
		}

		[Fact]
		public void AssigneesAddressStartsCorrespondenceToTheRep()
		{
			Assert.Equal("/Correspondence/dialogs/CreateCorrespondence.aspx?IncidentID=12&CustomerID=5&RepEmail=rep%40example.com", Run(
				"el('input', 'uxHiddenField_Identifier', { value: '12' }); el('input', 'uxHiddenField_CustomerId', { value: '5' });",
				"WorkItem.sendEmailToRep('rep@example.com'); opened[0];", "AssigneeInfo"));
		}

		/// <summary>The customer's, company's and rep's View links; the rep's details of a saved work item.</summary>
		[Fact]
		public void InfoViewLinksOpenTheCustomerCompanyAndRep()
		{
			Assert.Equal("/Customer/Default.aspx?ID=3,/Company/Default.aspx?ID=4,/Incident/dialogs/ViewRepDetails.aspx?RepID=5", Run("el('input', 'uxHiddenField_Identifier', { value: '12' });",
				"WorkItem.openViewCustomerDetails(3); WorkItem.openViewCompanyDetails(4); WorkItem.openViewRepDetails(5); opened.join();"));
		}

		/// <summary>
		/// The customer's, company's and rep's details: the name stands in the div that Unassigned hides and
		/// whose click (WorkItem.showToolTip) opens the More Info tooltip, which holds the details and View link.
		/// </summary>
		[Theory]
		[InlineData("CustomerInfo", "Customer", "ViewCustomerDetails")]
		[InlineData("CompanyInfo", "Company", "ViewCompanyDetails")]
		[InlineData("AssigneeInfo", "Assignee", "ViewRepDetails")]
		[InlineData("ServiceContractInfo", "ServiceContract", "ViewServiceContractDetails")]
		public void InfoNameStandsInItsDivAndMoreInfoOpensTheDetails(string control, string name, string view)
		{
			string markup = System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Common", "userControls", control + ".ascx"));
			Assert.Matches("<div id=\"uxDiv_" + name + "WithDetails\" runat=\"server\">\\s*<asp:Label ID=\"uxLabel_" + name + "\"", markup);
			Assert.Matches("<telerik:RadToolTip ID=\"uxRadToolTip_MoreInfo\" runat=\"server\">[\\s\\S]*ID=\"uxLinkButton_" + view + "\"[^\\n]*</telerik:RadToolTip>", markup);
			Assert.Equal("block", Run("el('div', 'tip', { style: { display: 'none' } });", "WorkItem.showToolTip('tip'); document.getElementById('tip').style.display;"));
		}

		/// <summary>
		/// The dates: the main date stands in its div, and each row of the More Info tooltip in the place holder
		/// that hides it while its date is unset.
		/// </summary>
		[Fact]
		public void DateInfoMainDateStandsInItsDivAndEachDetailInItsPlaceHolder()
		{
			string markup = System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Common", "userControls", "DateInfo.ascx"));
			Assert.Matches("<div id=\"uxDiv_DateInfo\" runat=\"server\">\\s*<asp:Label ID=\"uxLabel_DateTimeLabel\"", markup);
			foreach (string[] row in new[] { "OpenDate Opened", "ScheduledOpenDate ScheduledOpen", "ModifiedDate Modified", "ClosedDate Closed", "ExpiredDate Expired" }.Select(r => r.Split(' ')))
				Assert.Matches("<asp:PlaceHolder ID=\"uxPlaceHolder_" + row[0] + "\" runat=\"server\">\\s*<asp:Label ID=\"uxLabel_MoreDateInfo_" + row[1] + "Label\" runat=\"server\"[^>]*/>\\s*<asp:Label ID=\"uxLabel_MoreDateInfo_" + row[1] + "\" runat=\"server\" /></asp:PlaceHolder>", markup);
			Assert.Matches("<telerik:RadToolTip ID=\"uxRadToolTip_MoreInfo\" runat=\"server\">\\s*<asp:PlaceHolder ID=\"uxPlaceHolder_OpenDate\"[\\s\\S]*NextEscalation\" runat=\"server\" /></asp:PlaceHolder></telerik:RadToolTip>", markup);
		}

		/// <summary>Edit shows the text and URL boxes; a change writes the value as the server reads it and the link, never to a script.</summary>
		[Fact]
		public void HyperLinkFieldEditWritesTheLinkAndItsValue()
		{
			Assert.Equal("none|<a href=\"http://example.com\">Example</a>|Example|http://example.com|", Run(
				"el('a', 'cf_lnkEditFor_cf1'); el('a', 'cf_lnkActiveLinkFor_cf1'); el('div', 'cf_divHyperLinkFieldsFor_cf1', { style: { display: 'none' } }); el('div', 'cf_divHyperLinkFor_cf1');" +
				"el('input', 'cf_txtHyperLinkUrlFor_cf1'); el('input', 'cf_txtHyperLinkTextFor_cf1'); el('input', 'cf___cf1');",
				"var g = function (id) { return document.getElementById('cf_' + id); }, url = g('txtHyperLinkUrlFor_cf1');" +
				"CustomFields.editHyperLink('cf_lnkEditFor_cf1', 'cf_lnkActiveLinkFor_cf1', 'cf_divHyperLinkFieldsFor_cf1', 'cf_txtHyperLinkUrlFor_cf1', 'cf_txtHyperLinkTextFor_cf1', 'cf___cf1', 'cf_divHyperLinkFor_cf1');" +
				"url.value = 'http://example.com'; g('txtHyperLinkTextFor_cf1').value = 'Example'; url.onchange(); var link = g('lnkActiveLinkFor_cf1'), r = g('divHyperLinkFor_cf1').style.display + '|' + g('__cf1').value + '|' + link.textContent + '|' + link.href + '|';" +
				"url.value = 'javascript:alert(1)'; url.onchange(); r + link.href;"));
		}

		/// <summary>The ad hoc and report manager choices are open only while Report Viewer is Yes.</summary>
		[Fact]
		public void ReportPermissionsFollowTheReportViewer()
		{
			Assert.Equal("true,false", Run(
				"var v = el('table', 'p_rbReportViewer'), a = el('table', 'p_uxRadioButtonList_AdHoc'); el('input', 'p_rbReportViewer_1', { value: '1', parent: v }); el('input', 'p_uxRadioButtonList_AdHoc_1', { value: '1', parent: a });",
				"var box = document.getElementById('p_uxRadioButtonList_AdHoc_1'); Permissions.reportCheckChanged(); var off = box.disabled;" +
				"document.getElementById('p_rbReportViewer_1').checked = true; Permissions.reportCheckChanged(); off + ',' + box.disabled;"));
		}

		private const string Expand = "fakeDialog('uxExpandField_dialog'); el('textarea', 'uxExpandField_txtTextField'); el('input', 'uxExpandField_uxImageButton_TxtFieldSpellCheck'); el('textarea', 'uxExpandField_fenvoliaTxtField_RadEditor2');";

		/// <summary>A custom field's text (a jQuery object) in the dialog under its label; OK writes the text back.</summary>
		[Fact]
		public void ExpandFieldEditsATextBoxInItsDialog()
		{
			Assert.Equal("short|longer|uxExpandField_dialog:option,title,Notes", Run(Expand,
				"var text = 'short', field = { val: function (v) { if (v === undefined) { return text; } text = v; } }, box = document.getElementById('uxExpandField_txtTextField');" +
				"expandField.expandResults('Notes', field, false); var shown = box.value; box.value = 'longer'; buttons.OK(); shown + '|' + text + '|' + dialogCalls[0];", "ExpandField"));
		}

		/// <summary>A notification's body (a RadEditor) in the dialog's editor, with the page's tags on offer.</summary>
		[Fact]
		public void ExpandFieldEditsAnEditorWithItsTags()
		{
			Assert.Equal("<p>a</p>|<p>b</p>|none|tags", Run(Expand + "var html = {}; window.$find = function (id) { return { get_html: function () { return html[id]; }, set_html: function (h) { html[id] = h; } }; }; window.showIncludeDialog = function () { alerts.push('tags'); };",
				"var body = $find('body'); body.set_html('<p>a</p>'); expandField.expandResults('Body', body, true, true); var shown = html['uxExpandField_fenvoliaTxtField_RadEditor2'];" +
				"html['uxExpandField_fenvoliaTxtField_RadEditor2'] = '<p>b</p>'; buttons.OK(); buttons.Includes(); shown + '|' + html.body + '|' + document.getElementById('uxExpandField_txtTextField').style.display + '|' + alerts[0];", "ExpandField"));
		}

		/// <summary>A spell-check image starts the check of its field's RadSpell, or of its editor, and posts nothing.</summary>
		[Fact]
		public void SpellCheckImageChecksItsFieldAndPostsNothing()
		{
			Assert.Equal("false|p_uxRadSpell_Reason,p_uxEditor_Results_RadEditor2:AjaxSpellCheck|", Run(
				"el('input', 'p_uxRadSpell_Reason'); el('textarea', 'p_uxEditor_Results_RadEditor2'); var checks = [];" +
				"window.$find = function (id) { return { startSpellCheck: id.indexOf('Spell') < 0 ? undefined : function () { checks.push(id); }, fire: function (c) { checks.push(id + ':' + c); } }; };",
				"var r = cSupport.spellCheck('uxRadSpell_Reason'); cSupport.spellCheck('uxEditor_Results'); r + '|' + checks + '|' + posted;"));
		}

		[Fact]
		public void EditorWithoutImagesRefusesTheImageManager()
		{
			Assert.Equal("true,false", Run("",
				"function args(name) { return { c: false, get_commandName: function () { return name; }, set_cancel: function (c) { this.c = c; } }; }" +
				"var image = args('ImageManager'), bold = args('Bold'); OnClientCommandExecuting(null, image); OnClientCommandExecuting(null, bold); image.c + ',' + bold.c;", "FENVOLIAEditor"));
		}

		/// <summary>A whole-number quantity refuses the decimal point and takes digits.</summary>
		[Fact]
		public void WholeQuantityRefusesTheDecimalPoint()
		{
			Assert.Equal("true,false", Run("",
				"function key(c) { var e = { which: c.charCodeAt(0), refused: false, preventDefault: function () { this.refused = true; } }; telerikNumericFieldKeyPressHandler(null, e); return e.refused; } key('.') + ',' + key('5');", "PurchaseProductViewer"));
		}

		[Fact]
		public void CustomerDialogPutsTheCursorInTheSearch()
		{
			Assert.Equal("true", Run("el('input', 'd_uxCustomerSelect_uxTextBox_CustomerSearch');",
				"handleLoad(); '' + document.getElementById('d_uxCustomerSelect_uxTextBox_CustomerSearch').focused;", "SelectCustomerDialog"));
		}

		/// <summary>Select Services: the customer chosen in the dialog advances to the service catalog step, the entry chosen there is the dialog's Ok.</summary>
		[Fact]
		public void CustomerDialogForServicesAdvancesToTheCatalogAndItsOk()
		{
			Assert.Equal("42 1 3:8 1", Run("el('input', 'd_uxHiddenField_Finish', { value: 'returnCustomerForServiceCatalog' }); el('input', 'd_txtCustomerID'); el('input', 'd_uxButton_AdvanceToServiceCatalogSelection'); el('input', 'd_uxHiddenField_ServiceCatalogID'); el('input', 'd_uxButton_Ok');",
				"returnCustomerOrRep(1, 42, 'c'); var first = document.getElementById('d_txtCustomerID').value + ' ' + document.getElementById('d_uxButton_AdvanceToServiceCatalogSelection').clicked; returnServiceCatalog('3:8'); first + ' ' + document.getElementById('d_uxHiddenField_ServiceCatalogID').value + ' ' + document.getElementById('d_uxButton_Ok').clicked;", "SelectCustomerDialog"));
		}

		/// <summary>The Close of the expand display, company structure and service hierarchy dialogs closes them on the client.</summary>
		[Fact]
		public void DisplayDialogsCloseOnTheClient()
		{
			Assert.Equal("a_uxFenvoliaDialog_ExpandDisplay:close,b_uxFenvoliaDialog_CompanyStructure:close,c_uxFenvoliaDialog_ServiceHierarchy:close", Run(
				"fakeDialog('a_uxFenvoliaDialog_ExpandDisplay'); fakeDialog('b_uxFenvoliaDialog_CompanyStructure'); fakeDialog('c_uxFenvoliaDialog_ServiceHierarchy');",
				"ExpandDisplay.close(); CompanyStructureDialog.close(); ServiceHierarchyDialog.close(); dialogCalls.join();", "ExpandDisplay", "CompanyStructureDialog", "ServiceHierarchyDialog"));
		}

		/// <summary>The cost center and configuration item links show their trees.</summary>
		[Fact]
		public void PickerLinksShowTheirTrees()
		{
			Assert.Equal("block,block", Run("var CostCenterSelectClientId = 'cc_'; el('div', 'cc_uxRadTreeView_CostCenters', { style: { display: 'none' } }); el('div', 'ci_uxTreeView_ConfigurationItems', { style: { display: 'none' } });",
				"CostCenterSelect.ShowTreeView(); ConfigurationItemContactSelect.ShowTreeView(); document.getElementById('cc_uxRadTreeView_CostCenters').style.display + ',' + document.getElementById('ci_uxTreeView_ConfigurationItems').style.display;",
				"CostCenterSelect", "ConfigurationItemContactSelect"));
		}

		/// <summary>
		/// A new change schedule shows the fields of its occurrence choice only: One Time the one-time panel, Recurring (and no
		/// choice yet, which the OK saves as recurring) the recurring panel.
		/// </summary>
		[Fact]
		public void ScheduleOccurrenceShowsItsOwnPanel()
		{
			Assert.Equal("none,|,none|none,", Run("el('div', 's_uxPanel_Single'); el('div', 's_uxPanel_Recurring'); el('input', 's_uxRadioButtonList_Occurrence_0', { value: '1' }); el('input', 's_uxRadioButtonList_Occurrence_1', { value: '2' });",
				"var single = document.getElementById('s_uxPanel_Single').style, recurring = document.getElementById('s_uxPanel_Recurring').style, choice = document.querySelectorAll('input');" +
				"function shown() { return single.display + ',' + recurring.display; } ScheduleSetup.Init(); var none = shown(); choice[0].checked = true; choice[0].onclick(); var oneTime = shown();" +
				"choice[0].checked = false; choice[1].checked = true; choice[1].onclick(); none + '|' + oneTime + '|' + shown();", "ScheduleSetup"));
		}

		[Fact]
		public void CustomFieldListDeleteRunsTheKindsDelete()
		{
			Assert.Equal("1", Run("el('input', 'f_btnPerformChangeDelete');",
				"CustomFieldsConfiguration.deleteFields('Change'); document.getElementById('f_btnPerformChangeDelete').clicked;", "CustomFieldsConfiguration"));
		}

		/// <summary>An entry chosen in the service catalog picker's search box posts its "catalog:entry" value back.</summary>
		[Fact]
		public void ServiceCatalogSearchPostsTheChosenEntry()
		{
			Assert.Equal("3:8 s$uxHiddenField_SelectedValue", Run("el('input', 's_uxHiddenField_SelectedValue', { name: 's$uxHiddenField_SelectedValue' });",
				"ServiceCatalogSelect.SearchItemSelected(null, { get_item: function () { return { get_value: function () { return '3:8'; } }; } }); document.getElementById('s_uxHiddenField_SelectedValue').value + ' ' + posted[0];", "ServiceCatalogSelect"));
		}

		/// <summary>The custom fields' number and amount boxes take only the keys of their kind of value (Input.js, bound by CustomFields).</summary>
		[Fact]
		public void CustomFieldNumberBoxesTakeOnlyTheirKeys()
		{
			ClientScript client = new ClientScript(Page, "005_Fenvolia/web/Common/script/Input.js");
			Assert.Equal("true,false,false,true,false,true", client.Run(
				"function press(handler, value, c) { return Input[handler].call({ value: value, selectionStart: value.length }, { which: c.charCodeAt(0) }); }" +
				"[press('decimalNumberFieldKeyPressHandler', '12', '.'), press('decimalNumberFieldKeyPressHandler', '1.2', '.'), press('decimalNumberFieldKeyPressHandler', '12', '-')," +
				" press('currencyFieldKeyPressHandler', '1', ','), press('currencyFieldKeyPressHandler', '1', 'x'), press('dateFieldKeyPressHandler', '12', '/')].join(',');").ToString());
		}
	
		/// <summary>
		/// The editor keeps Tab (its InsertTab shortcut) for a rep with Enable Tab on; for a rep with it off, the
		/// server's disableTab = true takes the shortcut away when the editor loads, so Tab moves on.
		/// </summary>
		[Fact]
		public void EditorTabMovesOnOnlyForARepWithEnableTabOff()
		{
			Assert.Contains("OnClientLoad=\"FenvoliaEditorLoad\"", System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia/web/Common/userControls/FENVOLIAEditor.ascx")));
			Assert.Equal("|InsertTab", Run("var removed = [], editor = { removeShortCut: function (n) { removed.push(n); } };",
				"FenvoliaEditorLoad(editor, null); var on = removed.join(); disableTab = true; FenvoliaEditorLoad(editor, null); on + '|' + removed.join();", "FENVOLIAEditor"));
		}
}
}
