/*
 * Runs the configuration pages' client scripts under Jint against a scripted document and checks
 * what they change. Each test builds a ClientScript from the Host script plus a setup string that
 * adds the elements the job touches. It then either runs the script blocks taken from a page's
 * markup (Page) or loads a page's own .js file under the Web folder (Script). The test calls the
 * page's functions or clicks elements through Run, then reads back element properties and the log,
 * posted and opened arrays that Host's alert, confirm, prompt, __doPostBack and window.open fill.
 * The global answer sets what confirm and prompt return, so tests set it before the call it
 * affects.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Jint;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The configuration pages' client scripts (their own .js files and the scripts in their markup),
	/// run in Jint on a stand-in document of the elements each job touches.
	/// </summary>
	public class ConfigurationScriptTests
	{
		/// <summary>
		/// Folder under the repository root that holds the pages; every markup and script path
		/// given to Page and Script is relative to it.
		/// </summary>
		private const string Web = "005_Fenvolia/web/";

		/// <summary>
		/// A document of elements found by id or by the selectors the scripts use ([id$=".."],
		/// [id*=".."], :checked); alert, confirm, prompt, window.open and __doPostBack are recorded.
		/// </summary>
		private const string Host = @"
function fakeDocument() {
	var els = [];
	function matches(e, sel) {
		var m, re = /\[id([$*])=""([^""]*)""\]|:checked/g, ok = true;
		while ((m = re.exec(sel))) { ok = ok && (m[0] == ':checked' ? e.checked : m[1] == '$' ? e.id.slice(-m[2].length) == m[2] : e.id.indexOf(m[2]) >= 0); }
		return ok;
	}
	return {
		readyState: 'complete', addEventListener: function () { },
		add: function (id, tag, props) {
			var e = { id: id, tagName: tag || 'INPUT', type: 'text', value: '', checked: false, className: '', innerHTML: '', style: {}, attrs: {}, children: [], options: [], clicks: 0, offsetHeight: 30,
				click: function () { this.clicks++; return this.onclick ? this.onclick() : true; },
				getAttribute: function (n) { return n in this.attrs ? this.attrs[n] : null; },
				setAttribute: function (n, v) { this.attrs[n] = String(v); },
				appendChild: function (o) { if (o.list) { o.list.options.splice(o.list.options.indexOf(o), 1); } o.list = this; this.options.push(o); },
				getElementsByTagName: function (t) { return this.children.filter(function (c) { return c.tagName == t.toUpperCase(); }); },
				getBoundingClientRect: function () { return { top: 100, left: 10, bottom: 120 }; } };
			Object.defineProperty(e, 'selectedIndex', { get: function () { return this.options.findIndex(function (o) { return o.selected; }); } });
			for (var k in props) { e[k] = props[k]; }
			els.push(e);
			return e;
		},
		getElementById: function (id) { return els.filter(function (e) { return e.id == id; })[0] || null; },
		querySelectorAll: function (sel) { var parts = sel.split(/,\s*/); return els.filter(function (e) { return parts.some(function (p) { return matches(e, p); }); }); },
		querySelector: function (sel) { return this.querySelectorAll(sel)[0] || null; }
	};
}
var document = fakeDocument(), log = [], posted = [], opened = [], answer = true, innerHeight = 600, pageXOffset = 0, pageYOffset = 0;
var location = { href: '', search: '?menuid=cfg' };
function add(id, tag, props) { return document.add(id, tag, props); }
// A Yes/No list: its table and its radio inputs (P_id_0, P_id_1, ...), the given value checked.
function choice(id, values, checked, doc) {
	var table = (doc || document).add('P_' + id, 'TABLE');
	values.forEach(function (v, i) { table.children.push((doc || document).add('P_' + id + '_' + i, 'INPUT', { type: 'radio', value: v, checked: v == checked })); });
	return table;
}
function option(text, value, props) { var o = { text: text, value: value, selected: false, className: '' }; for (var k in props) { o[k] = props[k]; } return o; }
function list(id, options, doc) { var l = (doc || document).add(id, 'SELECT'); options.forEach(function (o) { l.appendChild(o); }); return l; }
function Option(text, value) { return option(text, value); }
function alert(m) { log.push(m); }
function confirm(m) { log.push(m); return answer; }
function prompt(m) { log.push(m); return answer ? 'Autumn' : null; }
function __doPostBack(target) { posted.push(target); }
window.open = function (url) { opened.push(url); return {}; };
window.close = function () { log.push('closed'); };
function setTimeout(f) { f(); }
";

		/// <summary>The client scripts written in a page's markup.</summary>
		private static string Inline(string markup)
		{
			// Reads the markup as plain text, so a page path that does not exist throws here,
			// before any script runs.
			string text = File.ReadAllText(Path.Combine(ClientScript.Repo, Web + markup));
			// Takes the body of every <script type="text/javascript"> block; the lazy match with
			// Singleline lets a block span lines without swallowing the next one. Blocks written
			// with other attributes or another attribute order are not picked up. Bodies are
			// joined with newlines so they run as one program in page order, and a page without
			// such blocks gives an empty string.
			return string.Join("\n", Regex.Matches(text, @"<script type=""text/javascript"">(.*?)</script>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Groups[1].Value));
		}

		/// <summary>The host with the elements that <paramref name="setup"/> adds, then the page's script.</summary>
		private static ClientScript Page(string setup, string markup)
		{
			// The setup text is appended after Host, so it can use add, choice, list and option
			// and can redefine any host global before the page script loads. Host's
			// querySelectorAll splits a selector on commas, and every [id$="x"], [id*="x"] and
			// :checked in a part must hold; a part with none of these matches every element.
			// setTimeout calls its function at once, so delayed code finishes inside Run.
			var page = new ClientScript(Host + setup);
			// The page script runs after the elements exist, so code that looks them up when it
			// loads finds them; the credentials test depends on this for its starting display.
			page.Run(Inline(markup));
			return page;
		}

		/// <summary>
		/// Like Page, but for a page's own .js file: its path under Web goes to ClientScript
		/// together with the host and setup text.
		/// </summary>
		private static ClientScript Script(string setup, string script)
		{
			return new ClientScript(Host + setup, Web + script);
		}

		[Fact]
		public void EmailAccountChoicesSwitchTheirFields()
		{
			// Incident updates start off ('0' checked) and the local IIS SMTP starts on ('1'
			// checked), the state whose locks the first assertion checks.
			var page = Page(@"choice('rbEmailIncidentUpdateEnabled', ['1', '0'], '0'); choice('rbEmailSendIncidentUpdateNotifToSender', ['1', '0'], '0'); choice('rbEmailSendIncidentUpdateNotifToAssignee', ['1', '0'], '0');
				choice('rbUseLocalIISSMTP', ['1', '0'], '1'); add('P_txtOutboundMailServer'); add('P_txtOutboundMailPortNumber'); choice('rbOutboundMailUseSMTPAuthentication', ['1', '0'], '1');
				choice('rbOutboundMailConnectionEncryptionType', ['0', '1', '2'], '0'); add('P_txtOutboundMailUserName'); add('P_txtOutboundMailPassword');", "Desktop/TabbedPages/Configuration/Administration/EmailServerAccount.aspx");
			page.Run("emailIncidentUpdateEnabled_onClick(); useLocalIISSMTP_onClick();");
			// With updates off the sender radio is disabled, and with the local server on the
			// server box, the authentication radio and the user name are all locked.
			Assert.True(page.Run("document.getElementById('P_rbEmailSendIncidentUpdateNotifToSender_0').disabled && document.getElementById('P_txtOutboundMailServer').readOnly && document.getElementById('P_rbOutboundMailUseSMTPAuthentication_1').disabled && document.getElementById('P_txtOutboundMailUserName').readOnly").AsBoolean());
			// Both radios are set by hand because Host keeps no radio groups: checking one would
			// leave the other checked too.
			page.Run("document.getElementById('P_rbUseLocalIISSMTP_0').checked = false; document.getElementById('P_rbUseLocalIISSMTP_1').checked = true; useLocalIISSMTP_onClick();");
			// Choosing the remote server ('0' checked) must unlock all three; they are ORed, so
			// any lock left in place fails the test.
			Assert.False(page.Run("document.getElementById('P_txtOutboundMailServer').readOnly || document.getElementById('P_rbOutboundMailUseSMTPAuthentication_1').disabled || document.getElementById('P_txtOutboundMailPassword').readOnly").AsBoolean());
		}

		[Fact]
		public void WindowsLogAutoPurgeSendsToTheEventViewer()
		{
			// The page needs no elements for this job; the first alert it raises lands in log[0].
			var page = Page("", "Desktop/TabbedPages/Configuration/Administration/EventLogPage.aspx");
			page.Run("setWindowsAutoPurge()");
			Assert.Contains("Event Viewer", page.Run("log[0]").AsString());
		}

		[Fact]
		public void ApprovalsTurnedOffCancelThePendingOnesOnceConfirmed()
		{
			var page = Page("add('P_uxButton_CancelApprovals');", "Desktop/TabbedPages/Configuration/Administration/GlobalConfiguration.aspx");
			// The flags are passed as the strings 'True' and 'False', the way the page writes
			// them. answer is still true, so the confirm is accepted and the cancel button gets
			// clicked.
			page.Run("handleApprovalChange('True', 'False', 'True')");
			Assert.StartsWith("There are incidents and purchases pending approval.", page.Run("log[0]").AsString());
			// Host's click counts calls, so exactly one click means the pending approvals were
			// cancelled once.
			Assert.Equal(1, page.Run("document.getElementById('P_uxButton_CancelApprovals').clicks").AsNumber());
		}

		[Fact]
		public void ApproversAndSkillsGridsFillTheWindowDownToTheirButtons()
		{
			// The only layout figures Host supplies are innerHeight 600, page offsets 0,
			// offsetHeight 30 on every element and getBoundingClientRect top 100, bottom 120. The
			// expected 450px rests on these values alone.
			var page = Page("add('P_Panel1', 'DIV'); add('P_uxPanel_StandardButtons', 'DIV');", "Desktop/TabbedPages/Configuration/ApprovalManagement/ApprovalCycle.aspx");
			page.Run("adjustApproversSize()");
			Assert.Equal("450px", page.Run("document.getElementById('P_Panel1').style.height").AsString());
			// The skills panel is sized by the category control's own script file, so it is
			// checked on a second, fresh host loaded through Script.
			var skills = Script("add('P_uxPanel_AddSkills', 'DIV'); add('P_uxPanel_Add', 'DIV');", "Desktop/UserControls/Configuration/IncidentManagement/CategoryDetail.ascx.js");
			skills.Run("adjustAddSkillsSize()");
			Assert.Equal("auto", skills.Run("document.getElementById('P_uxPanel_AddSkills').style.overflow").AsString());
		}

		[Theory]
		[InlineData("AssetManagement/AssetIntegrationDefinition.aspx")]
		[InlineData("CMDB/IntegrationDefinition.aspx")]
		public void WindowsAuthenticationHidesTheCredentials(string markup)
		{
			// Both integration pages are run with '0' checked, and the credentials div is expected
			// to be hidden as soon as the script loads, before any call.
			var page = Page("add('P_uxDivCredentials', 'DIV'); choice('uxRadioButtonListWindowsAuthentication', ['0', '1'], '0');", "Desktop/TabbedPages/Configuration/" + markup);
			Assert.Equal("none", page.Run("document.getElementById('P_uxDivCredentials').style.display").AsString());
			// hideCredentials(false) shows the div again by clearing display to the empty string,
			// not by setting it to block.
			page.Run("hideCredentials(false)");
			Assert.Equal("", page.Run("document.getElementById('P_uxDivCredentials').style.display").AsString());
		}

		[Fact]
		public void DirectorySynchronizationTurnedOffLocksItsFieldsAndTheMainSaveHidesWhileADefinitionIsEdited()
		{
			var page = Page("add('P_rblCRMenableNo'); add('P_txtCRMServer'); add('P_hlCRMSQLPassword', 'A'); add('P_btnSave');", "Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx");
			// doRadioClicked is given the prefix 'CRM' and false, and the elements it is checked
			// against all carry that prefix in their ids; Hide_Main_Save_Button is given a tab
			// name.
			page.Run("doRadioClicked('CRM', false); Hide_Main_Save_Button('tab1');");
			Assert.True(page.Run("document.getElementById('P_rblCRMenableNo').checked && document.getElementById('P_txtCRMServer').readOnly").AsBoolean());
			// Both the SQL password link and the page's main save button end up hidden.
			Assert.Equal("none|none", page.Run("document.getElementById('P_hlCRMSQLPassword').style.display + '|' + document.getElementById('P_btnSave').style.display").AsString());
			// Showing the save button again resets its display to the empty string.
			page.Run("Show_Main_Save_Button()");
			Assert.Equal("", page.Run("document.getElementById('P_btnSave').style.display").AsString());
		}

		[Fact]
		public void DirectoryDatabaseColumnsNeedTheQueryAndGoToTheFieldsTheSaveReads()
		{
			// The connection string is filled but the query box is empty. The custom-field mapping
			// has text 'C -> Cost' but value 'C -> 12', while the standard mapping's text and
			// value are the same.
			var page = Page(@"add('P_txtRdbConnectionString', 'INPUT', { value: 'Server=x' }); add('P_txtRdbSqlQuery'); list('P_lstSqlColumns', [option('A', 'A')]); list('P_lstcSupportColumns', []);
				list('P_lstMappedColumns', [option('B -> LNAME', 'B -> LNAME')]); list('P_lstRDBCustomFieldMappedColumns', [option('C -> Cost', 'C -> 12')]); add('P_txtSqlColumnList'); add('P_txtMappedColumnList');", "Desktop/TabbedPages/Configuration/CustomerManagement/DirectoryIntegration.aspx");
			Assert.False(page.Run("IsValidDatasource()").AsBoolean());
			// The message lists each missing field on its own line after a blank line; only the
			// SQL query is missing here.
			Assert.Equal("Complete the following fields:\n\nSQL Query.\n", page.Run("log[0]").AsString());
			Assert.True(page.Run("SaveColumnLists()").AsBoolean());
			// The saved lists read the SQL columns ('A') and then the mapped columns. The custom
			// mapping contributes its value, not its text, giving 'B -> LNAME,C -> 12'.
			Assert.Equal("A|B -> LNAME,C -> 12", page.Run("document.getElementById('P_txtSqlColumnList').value + '|' + document.getElementById('P_txtMappedColumnList').value").AsString());
		}

		[Fact]
		public void ThemeBuilderMenuPostsItsButtons()
		{
			// The theme builder's ids carry no P_ prefix, so they are added exactly as named.
			var page = Page("['uxButton_Save', 'uxButton_SaveAndClose', 'uxButton_SaveAs', 'uxButton_LoadTheme', 'uxButton_DeleteTheme', 'uxHiddenField_NewThemeName'].forEach(function (id) { add(id); });", "Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx");
			// answer turns false only before HandleDelete, so the prompt in HandleSaveAs still
			// returns 'Autumn' while the delete confirm is declined.
			page.Run("HandleSave('true'); HandleSaveAs('false'); HandleDiscardChanges(); answer = false; HandleDelete();");
			// Read in order: HandleSave('true') clicks Save and Close, not Save. HandleSaveAs
			// clicks Save As after storing the prompt's name. Discarding clicks Load Theme, and
			// the declined delete clicks nothing.
			Assert.Equal("0 1 1 1 0 Autumn", page.Run("['uxButton_Save', 'uxButton_SaveAndClose', 'uxButton_SaveAs', 'uxButton_LoadTheme', 'uxButton_DeleteTheme'].map(function (id) { return document.getElementById(id).clicks; }).join(' ') + ' ' + document.getElementById('uxHiddenField_NewThemeName').value").AsString());
		}

		[Fact]
		public void ThemeSavedAndClosedUpdatesTheDesignersThemesAndTheWindowCloses()
		{
			// The designer page is a second fakeDocument reached as parent.document;
			// window.frameElement.parentNode is the holder the builder hides when it closes.
			var page = Page(@"var designer = fakeDocument(); designer.add('P_uxButton_UpdateThemes'); designer.add('P_uxHiddenField_SelectedThemeName'); designer.add('P_uxHiddenField_CloseWindow');
				var holder = { style: {} }; window.frameElement = { parentNode: holder }; parent = { document: designer };", "Desktop/TabbedPages/Configuration/CustomerManagement/EudThemeBuilder.aspx");
			page.Run("updateParentThemes('Autumn', 'True')");
			// The theme name and the close flag land in the designer's hidden fields, and its
			// update button is clicked exactly once.
			Assert.Equal("Autumn True 1", page.Run("designer.getElementById('P_uxHiddenField_SelectedThemeName').value + ' ' + designer.getElementById('P_uxHiddenField_CloseWindow').value + ' ' + designer.getElementById('P_uxButton_UpdateThemes').clicks").AsString());
			page.Run("CloseThemeBuilder()");
			Assert.Equal("none", page.Run("holder.style.display").AsString());
		}

		[Fact]
		public void ServiceCatalogEntryEditorShowsItsTemplatesButtonsAndBoldValues()
		{
			var page = Page(@"choice('uxRadioButtonList_EditTemplate', ['0', '1'], '1'); add('P_uxDropDownList_ChangeTemplates'); add('P_uxDropDownList_PurchaseTemplates');
				add('P_uxButton_Save'); add('P_uxLinkButton_Edit'); add('P_uxLabel_EditNameView'); add('P_uxLabel_EditGroupAccess');", "Desktop/TabbedPages/Configuration/ServiceCatalogManagement/ServiceCatalog.aspx");
			// Template '1' is checked before the change handler runs; toggleEditDiv and
			// setTextBold are then called with the values whose effects the assertion reads.
			page.Run("uxRadioButtonList_EditTemplate_Changed(); toggleEditDiv(false, 'none'); setTextBold(true);");
			// An empty display is mapped to a single space so it still shows in the joined text.
			// The change-template list and Save end up hidden, the purchase-template list and Edit
			// keep their display, and both labels turn bold.
			Assert.Equal("none| |none| |bold|bold", page.Run("['uxDropDownList_ChangeTemplates', 'uxDropDownList_PurchaseTemplates', 'uxButton_Save', 'uxLinkButton_Edit'].map(function (id) { return document.getElementById('P_' + id).style.display || ' '; }).concat(['uxLabel_EditNameView', 'uxLabel_EditGroupAccess'].map(function (id) { return document.getElementById('P_' + id).style.fontWeight; })).join('|')").AsString());
		}

		[Fact]
		public void SurveyQuestionsRemovedImageIsDeletedBySaveAndAnotherCanBeChosen()
		{
			// Ids without the P_ prefix; the file input starts disabled and the browse div starts
			// with the remove text.
			var page = Page("add('imgQuestionPicture', 'IMG'); add('boolPictureRemoved'); add('enableImageBrowseDiv', 'DIV', { innerHTML: 'Remove Image' }); add('txtFile', 'INPUT', { disabled: true }); add('boolCloseWindow');", "Configuration/Options/dialogs/EditSurveyQuestion.aspx");
			page.Run("enableImageBrowse()");
			// The picture hides, the removed flag holds the string 'True' and the file input is
			// enabled again.
			Assert.Equal("none True false", page.Run("document.getElementById('imgQuestionPicture').style.display + ' ' + document.getElementById('boolPictureRemoved').value + ' ' + document.getElementById('txtFile').disabled").AsString());
		}

		[Fact]
		public void NotificationTagGoesIntoTheOpenersBodyAtTheCursor()
		{
			// The opener window carries its own document and, in radEditor, the id of its body
			// editor. The textarea's cursor is at 5, between 'Dear ' and the comma.
			var page = Page("var notification = fakeDocument(); notification.add('P_gwieMailBody_RadEditor2', 'TEXTAREA', { value: 'Dear ,', selectionStart: 5, selectionEnd: 5, focus: function () { } }); window.opener = { document: notification, radEditor: 'P_gwieMailBody_RadEditor2' };", "Configuration/Options/dialogs/SelectNotificationTag.aspx");
			page.Run("handleTagSelection('Customer First Name')");
			// The tag goes in at the cursor inside escaped angle brackets: 'Dear ' + '&lt;Customer
			// First Name&gt;' + ','.
			Assert.Equal("Dear &lt;Customer First Name&gt;,", page.Run("notification.getElementById('P_gwieMailBody_RadEditor2').value").AsString());
		}

		/// <summary>A tag chosen while the notification's Expand dialog is open goes into the dialog's editor, whose OK writes the body.</summary>
		[Fact]
		public void NotificationTagGoesIntoTheOpenExpandDialog()
		{
			// The same body and cursor, but the opener's FenvoliaDialog answers true to 'isOpen'
			// for the expand dialog, and expandField maps ids to elements inside it.
			var page = Page(@"var notification = fakeDocument(); notification.add('P_gwieMailBody_RadEditor2', 'TEXTAREA', { value: 'Dear ,' });
				notification.add('P_uxExpandField_fenvoliaTxtField_RadEditor2', 'TEXTAREA', { value: 'Dear ,', selectionStart: 5, selectionEnd: 5, focus: function () { } });
				window.opener = { document: notification, radEditor: 'P_gwieMailBody_RadEditor2', FenvoliaDialog: { P_uxExpandField_dialog: { dialog: function (m) { return m == 'isOpen'; } } },
					expandField: { dialogId: function () { return 'P_uxExpandField_dialog'; }, element: function (id) { return notification.getElementById('P_uxExpandField_' + id); } } };", "Configuration/Options/dialogs/SelectNotificationTag.aspx");
			page.Run("handleTagSelection('Customer First Name')");
			// The expand editor gets the tag while the main body keeps 'Dear ,', so only the
			// dialog's OK writes the body.
			Assert.Equal("Dear &lt;Customer First Name&gt;,|Dear ,", page.Run("notification.getElementById('P_uxExpandField_fenvoliaTxtField_RadEditor2').value + '|' + notification.getElementById('P_gwieMailBody_RadEditor2').value").AsString());
		}

		[Fact]
		public void CustomNotificationNamesItsBodyEditor()
		{
			var page = Script("add('P_gwieMailBody_RadEditor2', 'TEXTAREA');", "Desktop/UserControls/Configuration/Notifications/CustomNotification.ascx.js");
			// Loading the script alone is enough to set the global radEditor, the same name the
			// notification tag tests give window.opener.
			Assert.Equal("P_gwieMailBody_RadEditor2", page.Run("radEditor").AsString());
		}

		[Fact]
		public void SurveyCategoriesChosenGoToTheOpenersCategoryList()
		{
			var page = Page("var survey = fakeDocument(); list('P_lstCategories', [], survey); survey.add('P_txtCategoryIDs'); window.opener = { document: survey };", "Configuration/Options/dialogs/SelectSurveyCategory.aspx");
			// The argument is a list of 'text,id;' pairs: 'Hardware>Printer,4' and 'Software,9'.
			page.Run("doDialogOk('Hardware>Printer,4;Software,9;')");
			// Each pair becomes an option in the opener's list, the ids go into the hidden field
			// as '4,9,' with a trailing comma, and the dialog then closes itself, which Host logs
			// as 'closed'.
			Assert.Equal("Hardware>Printer=4 Software=9 4,9, closed", page.Run("survey.getElementById('P_lstCategories').options.map(function (o) { return o.text + '=' + o.value; }).join(' ') + ' ' + survey.getElementById('P_txtCategoryIDs').value + ' ' + log[0]").AsString());
		}

		[Fact]
		public void TemplateDependencyChosenGoesToTheTemplatesFields()
		{
			// Two hierarchy cells with template3 selected; the opener's template form holds the
			// three fields that receive the dependency.
			var page = Page(@"var table = add('tblHierarchy', 'TABLE'); table.children.push(add('template3', 'TD', { className: 'clsSelected' }), add('template7', 'TD', { className: 'clsUnselected' })); add('txtSelectedTemplateID');
				var template = fakeDocument(); template.add('P_txtDependencyID'); template.add('P_txtDependencyDisplay'); template.add('P_lblDependencyValue', 'SPAN'); window.opener = { document: template };", "Configuration/Options/dialogs/SelectWorkflowTemplateDependency.aspx");
			// Selecting 7 moves clsSelected from template3 to template7. Returning writes the id
			// and name to the opener, and the name also goes into the label's textContent.
			page.Run("selectTemplate(7, 'Laptop setup'); returnSelectedTemplate();");
			Assert.Equal("clsUnselected clsSelected 7 Laptop setup Laptop setup", page.Run("document.getElementById('template3').className + ' ' + document.getElementById('template7').className + ' ' + template.getElementById('P_txtDependencyID').value + ' ' + template.getElementById('P_txtDependencyDisplay').value + ' ' + template.getElementById('P_lblDependencyValue').textContent").AsString());
		}

		[Fact]
		public void DesktopDesignerShowsTheComponentsFieldsAndOpensTheThemeBuilderOnTheChosenTheme()
		{
			var page = Script(@"['uxDivNonSpacerFields', 'uxDivDetailPageTitle', 'uxDivFaqTopicLabel', 'uxDivKnowledgeSearchBar', 'uxDivUsefulnessEnable', 'uxDivWorkItemType', 'uxDivURLViewer', 'uxRadToolTipAddComponent'].forEach(function (id) { add('P_' + id, 'DIV'); });
				add('P_uxLinkButton_ThemeBuilder', 'A'); add('P_uxDropDownListThemeName', 'SELECT', { value: 'Autumn' });
				var frame = add('frame', 'IFRAME', { attrs: { src: 'EudThemeBuilder.aspx?ID=1&SelectedTheme=Classic' } }); add('P_uxRadWindow_ThemeBuilder', 'DIV').children.push(frame);", "Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx.js");
			// AdjustItemDetails gets an object whose value is '4' and the two flags; the theme
			// builder link is then clicked through Host's click, which runs its onclick.
			page.Run("AdjustItemDetails({ value: '4' }, true, false); CloseAddComponentToolTip(); document.getElementById('P_uxLinkButton_ThemeBuilder').click();");
			// Component '4' shows the knowledge search bar inline and hides the usefulness row,
			// and closing the tooltip hides it.
			Assert.Equal("inline none none", page.Run("['uxDivKnowledgeSearchBar', 'uxDivUsefulnessEnable', 'uxRadToolTipAddComponent'].map(function (id) { return document.getElementById('P_' + id).style.display; }).join(' ')").AsString());
			// Only the SelectedTheme parameter of the frame's src changes, to Autumn, and the
			// builder window is shown as block.
			Assert.Equal("EudThemeBuilder.aspx?ID=1&SelectedTheme=Autumn block", page.Run("frame.src + ' ' + document.getElementById('P_uxRadWindow_ThemeBuilder').style.display").AsString());
		}

		[Theory]
		[InlineData(true, true, "yes true 1")]
		[InlineData(false, false, "no true 1")]
		[InlineData(true, false, " false 0")]
		public void SequenceRestartAnsweredSavesAgainThroughTheHostsButton(bool mandatory, bool ok, string expected)
		{
			// The hidden field P_uxHiddenFieldHostPageSaveButtonID holds the id of the host page's
			// save button, P_Save, whose clicks the assertion counts.
			var page = Script("answer = " + ok.ToString().ToLower() + "; add('P_uxHiddenInputRestartSequence'); add('P_uxHiddenFieldShowedConfirm', 'INPUT', { value: 'false' }); add('P_uxHiddenFieldHostPageSaveButtonID', 'INPUT', { value: 'P_Save' }); add('P_Save');", "Desktop/UserControls/Configuration/CustomNumberConfig.ascx.js");
			page.Run("confirmSequenceRestart(" + mandatory.ToString().ToLower() + ", 'The next number is 12')");
			// Mandatory and accepted gives 'yes true 1'; optional and declined gives 'no true 1';
			// mandatory but declined leaves the restart field empty, the flag 'false' and no save
			// click.
			Assert.Equal(expected, page.Run("document.getElementById('P_uxHiddenInputRestartSequence').value + ' ' + document.getElementById('P_uxHiddenFieldShowedConfirm').value + ' ' + document.getElementById('P_Save').clicks").AsString());
		}

		[Fact]
		public void RepNameInThePermissionsSummaryOpensTheRepsProfile()
		{
			var page = Page("", "Desktop/TabbedPages/Configuration/SupportRepresentatives/RepPermissionsSummarized.aspx");
			// document.location is pointed at the host's location object so the script's
			// assignment can be read back. Its search '?menuid=cfg' carries over into the profile
			// URL, followed by source=3 and the rep id 42.
			page.Run("document.location = location; openRep(42)");
			Assert.Equal("SupportRepresentatives.aspx?menuid=cfg&source=3&id=42", page.Run("location.href").AsString());
		}

		/// <summary>
		/// A CI type's Add links open their dialogs; the page's own Cancel goes back to the types, while the tab menu's
		/// customer picker's Cancel (before it on the page, its ID ending the same) is left to the picker.
		/// </summary>
		[Fact]
		public void ConfigurationItemTypesAddLinksOpenTheirDialogs()
		{
			// FenvoliaDialog records each opened id and each closed id with a leading '-'. Both
			// Cancel ids end in _uxButton_Cancel, with the picker's added first.
			var page = Script(@"var dialogs = []; var FenvoliaDialog = { open: function (id) { dialogs.push(id); }, close: function (id) { dialogs.push('-' + id); } };
				add('P_uxLinkButton_AddStatus', 'A'); add('P_uxFenvoliaDialog_AddStatuses', 'DIV'); add('ctl00_ctl00_TabMenu_uxSelectCustomerDialog_uxButton_Cancel'); add('ctl00_ctl00_ContentPlaceHolderPageBody_ContentPlaceHolderPageBody_uxButton_Cancel');", "Desktop/TabbedPages/Configuration/CMDB/CIType.aspx.js");
			// The Add link's click returns false, which stops its own navigation, and its dialog
			// id is recorded as opened.
			Assert.False(page.Run("document.getElementById('P_uxLinkButton_AddStatus').click()").AsBoolean());
			// The picker's Cancel returns true and leaves location.href empty.
			Assert.True(page.Run("document.getElementById('ctl00_ctl00_TabMenu_uxSelectCustomerDialog_uxButton_Cancel').click() && location.href == ''").AsBoolean());
			page.Run("document.getElementById('ctl00_ctl00_ContentPlaceHolderPageBody_ContentPlaceHolderPageBody_uxButton_Cancel').click()");
			// One open and no close were recorded, and the page's Cancel went back to the CI type
			// list.
			Assert.Equal("P_uxFenvoliaDialog_AddStatuses ../ViewConfigDocuments.aspx?menuid=cmdbTypes", page.Run("dialogs.join() + ' ' + location.href").AsString());
		}

		[Fact]
		public void RelationshipMembersMoveByDoubleClickAndTheOnlyRelationshipOfATypeStays()
		{
			// Printer is selected in the non-members list, and Server carries the nonRemovableItem
			// class in the display list. The hidden Members list holds both, with only Server
			// selected.
			var page = Script(@"var printer = option('Printer', '3', { selected: true }), server = option('Server *', '5', { className: 'nonRemovableItem', selected: true });
				list('P_uxListBox_NonMembers', [printer]); list('P_uxListBox_MembersDisplay', [server]); var members = list('P_uxListBox_Members', [option('Printer', '3'), option('Server', '5', { selected: true })]);", "Desktop/TabbedPages/Configuration/CMDB/Relationship.aspx.js");
			// Host's appendChild takes an option out of its old list, so a moved Printer leaves
			// the non-members list. The second double-click leaves the non-removable Server in
			// place.
			page.Run("document.getElementById('P_uxListBox_NonMembers').ondblclick(); document.getElementById('P_uxListBox_MembersDisplay').ondblclick();");
			// The display list ends as Server then Printer, and every option of the hidden Members
			// list is selected.
			Assert.Equal("Server *,Printer true,true", page.Run("document.getElementById('P_uxListBox_MembersDisplay').options.map(function (o) { return o.text; }).join() + ' ' + members.options.map(function (o) { return o.selected; }).join()").AsString());
		}

		[Theory]
		[InlineData("IncidentTemplates.aspx.js", "Submit1")]
		[InlineData("EditWorkflowTemplate.aspx.js", "uxButton_Save")]
		public void TemplateAssigneeClearsAndARequiredShortDescriptionStopsTheSave(string script, string save)
		{
			// The assignee ids are 8 and 2 with a display text. The short description is a single
			// space, and its required flag is 'true'.
			var page = Script(@"add('P_lbClearAssignee', 'A'); add('P_txtAssigneeID', 'INPUT', { value: '8' }); add('P_txtAssigneeGroupID', 'INPUT', { value: '2' }); add('P_txtDefaultAssigneeDisplay', 'INPUT', { value: 'Ann - Support' });
				add('P_lblDefaultAssigneeValue', 'SPAN', { innerHTML: 'Ann - Support' }); add('P_" + save + "'); add('P_uxHiddenField_ShortDescriptionRequired', 'INPUT', { value: 'true' }); add('P_uxTextBox_ShortDescription', 'INPUT', { value: ' ' });",
				"Desktop/TabbedPages/Configuration/IncidentManagement/" + script);
			page.Run("document.getElementById('P_lbClearAssignee').click()");
			// Clearing sets both ids to '0' and empties the display text, which shows as two
			// spaces in the joined result, and hides the clear link.
			Assert.Equal("0 0  none", page.Run("['txtAssigneeID', 'txtAssigneeGroupID', 'txtDefaultAssigneeDisplay'].map(function (id) { return document.getElementById('P_' + id).value; }).join(' ') + ' ' + document.getElementById('P_lbClearAssignee').style.display").AsString());
			// A description of only blanks counts as missing: the save click returns false and
			// alerts the message.
			Assert.False(page.Run("document.getElementById('P_" + save + "').click()").AsBoolean());
			Assert.Equal("A short description is required.", page.Run("log[0]").AsString());
		}

		[Fact]
		public void NavigatorItemChosenToAddPostsTheAddLink()
		{
			// The Add link's href holds the __doPostBack call whose target the script is expected
			// to post.
			var page = Script(@"add('P_uxLinkButton_Add', 'A', { attrs: { href: ""javascript:__doPostBack('ctl00$Nav$uxLinkButton_Add','')"" } }); add('P_uxAddItemMenu', 'DIV'); add('P_uxAddedNodeType');",
				"Desktop/UserControls/Configuration/CustomerManagement/EUDNavigatorTreeView.ascx.js");
			// The Add click returns false, so the link itself does not post.
			Assert.False(page.Run("document.getElementById('P_uxLinkButton_Add').click()").AsBoolean());
			// The event argument is shaped like a Telerik item-clicked event:
			// get_item().get_value() returns 'SubMenu'.
			page.Run("addNavigatorItem(null, { get_item: function () { return { get_value: function () { return 'SubMenu'; } }; } })");
			// The node type is stored, the target taken from the href's __doPostBack call is
			// posted, and the add menu hides.
			Assert.Equal("SubMenu ctl00$Nav$uxLinkButton_Add none", page.Run("document.getElementById('P_uxAddedNodeType').value + ' ' + posted[0] + ' ' + document.getElementById('P_uxAddItemMenu').style.display").AsString());
		}

		/// <summary>
		/// The end-user desktop designer's save message (a startup line without its semicolon) shows, and the
		/// scripts of the page's context menus, which follow it at the end of the form, still run: a right click opens them.
		/// </summary>
		[Fact]
		public void DesignerSaveMessageLeavesTheContextMenusWorking()
		{
			// The message script is taken from the control's C# source, so the test runs the exact
			// line the control registers.
			string code = File.ReadAllText(Path.Combine(ClientScript.Repo, "005_Fenvolia/src/Desktop/UserControls/Configuration/CustomerManagement/EndUserDesktopDesign.ascx.cs"));
			var form = new System.Web.UI.Page();
			// The regex takes the string argument that follows the "confirmSubmitJS" key; passing
			// true asks ASP.NET to wrap it in script tags.
			form.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "confirmSubmitJS", Regex.Match(code, "\"confirmSubmitJS\", \"(.*?)\", true").Groups[1].Value, true);
			var menu = new Telerik.Web.UI.RadContextMenu { ID = "P_uxMenu" };
			menu.Targets.Add(new Telerik.Web.UI.ContextMenuElementTarget { ElementID = "P_uxNode" });
			form.Controls.Add(menu);
			// OnPreRender is protected, so it is invoked through reflection on the menu, where the
			// menu writes the script that wires its targets.
			typeof(System.Web.UI.Control).GetMethod("OnPreRender", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(menu, new object[] { System.EventArgs.Empty });
			var end = new StringWriter();
			// WriteStartupScriptBlocks is not public, so it is called through reflection to render
			// every startup block, in registration order, into the writer.
			typeof(System.Web.UI.ClientScriptManager).GetMethod("WriteStartupScriptBlocks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form.ClientScript, new object[] { new System.Web.UI.HtmlTextWriter(end) });
			// radShowMenu is defined here for the menu script to call: it shows the menu div and
			// returns false.
			var page = new ClientScript(Host + "add('P_uxNode', 'LI'); add('P_uxMenu', 'DIV').style.display = 'none'; function radShowMenu(e, id) { document.getElementById(id).style.display = 'block'; return false; }");
			// Each rendered block's body is run in the order written, so the menu's wiring runs
			// after the save message.
			foreach (Match block in Regex.Matches(end.ToString(), "<script[^>]*>(.*?)</script>", RegexOptions.Singleline))
			{
				page.Run(block.Groups[1].Value);
			}
			// The node's oncontextmenu handler, which the menu script set, is called with an empty
			// event object.
			page.Run("document.getElementById('P_uxNode').oncontextmenu({})");
			// The saved message was alerted exactly once, and the right click showed the menu.
			Assert.Equal("Your configuration changes have been saved and will take effect immediately. block", page.Run("log.join() + ' ' + document.getElementById('P_uxMenu').style.display").AsString());
		}

		[Fact]
		public void CategoryCopiedIsKeptForPaste()
		{
			// $find answers only for the categories tree, whose selected node's value is '17', and
			// returns null for any other id; Paste starts hidden.
			var page = Script(@"add('P_uxTreeView_Categories', 'DIV'); add('P_uxLinkButton_Copy', 'A'); add('P_uxLinkButton_Paste', 'A', { style: { display: 'none' } }); add('P_uxHidden_CopyNodeID');
				function $find(id) { return id == 'P_uxTreeView_Categories' ? { get_selectedNode: function () { return { get_value: function () { return '17'; } }; } } : null; }",
				"Desktop/UserControls/Configuration/IncidentManagement/CategoriesTreeView.ascx.js");
			page.Run("document.getElementById('P_uxLinkButton_Copy').click()");
			// Copy stores the node value in the hidden field and shows Paste inline.
			Assert.Equal("17 inline", page.Run("document.getElementById('P_uxHidden_CopyNodeID').value + ' ' + document.getElementById('P_uxLinkButton_Paste').style.display").AsString());
		}

		[Fact]
		public void GroupAccessDialogOpenedIsPutBackIntoTheForm()
		{
			// jQuery answers three shapes. For the document it binds handlers by event name; for
			// 'form:first' it gives the string 'form'. For an element it gives a parent with no
			// closest match (length 0) and an appendTo that records 'id>target'.
			var page = Script(@"var handlers = {}, moved = [];
				function jQuery(x) {
					if (x === document) { return { bind: function (name, f) { handlers[name] = f; } }; }
					if (x === 'form:first') { return 'form'; }
					return { parent: function () { return { closest: function () { return { length: 0 }; }, appendTo: function (to) { moved.push(x.id + '>' + to); } }; } };
				}", "Desktop/UserControls/Configuration/GroupAccessDialog.ascx.js");
			// The other dialog opens first and is left alone, so moved is expected to hold only
			// the group access dialog.
			page.Run("handlers.dialogopen({ target: { id: 'P_uxFenvoliaDialog_Other' } }); handlers.dialogopen({ target: { id: 'P_uxGroupAccessDialog_uxFenvoliaDialog_GroupAccess' } });");
			Assert.Equal("P_uxGroupAccessDialog_uxFenvoliaDialog_GroupAccess>form", page.Run("moved.join()").AsString());
		}

		[Theory]
		[InlineData("Desktop/UserControls/Configuration/Groups.ascx.js", "uxButton_DeleteAssetGroup")]
		[InlineData("Desktop/UserControls/Configuration/Purchasing/CostCenter.ascx.js", "uxButton_Delete")]
		public void DeleteIsConfirmedFirst(string script, string button)
		{
			// answer is false, so the delete confirm is declined; the click must return false and
			// the logged message begin with 'Delete '.
			var page = Script("answer = false; add('P_" + button + "');", script);
			Assert.False(page.Run("document.getElementById('P_" + button + "').click()").AsBoolean());
			Assert.StartsWith("Delete ", page.Run("log[0]").AsString());
		}

		[Fact]
		public void VendorProductImportShowsItsProcessingMessage()
		{
			var page = Script("add('P_uxButton_Import'); add('P_uxDiv_ProcessingMessage', 'DIV', { style: { display: 'none' } });", "Desktop/UserControls/Configuration/Purchasing/VendorProductImport.ascx.js");
			// The import click returns true, letting the submit go on, and clears the processing
			// message's display none so it shows.
			Assert.True(page.Run("document.getElementById('P_uxButton_Import').click()").AsBoolean());
			Assert.Equal("", page.Run("document.getElementById('P_uxDiv_ProcessingMessage').style.display").AsString());
		}
	}
}
