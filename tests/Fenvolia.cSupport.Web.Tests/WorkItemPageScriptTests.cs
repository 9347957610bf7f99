using Jint;
using Xunit;

namespace Fenvolia.cSupport.Web.Tests
{
	/// <summary>
	/// The client functions of the work-item and entry pages and their dialogs (cSupport.js and the
	/// save dialogs' scripts), run in a page of the given path with the page's fields.
	/// </summary>
	public class WorkItemPageScriptTests
	{
		/// <summary>
		/// The browser's objects the functions touch: elements by id (add), the windows opened, the
		/// forms posted, the buttons clicked, the postbacks, and confirm and prompt answering as told.
		/// </summary>
		private const string Host = @"
			var opened = [], posted = [], clicked = [], postbacks = [], els = [], focused = null, answer = null;
			function El(id, props) { this.id = id; this.name = id; this.value = ''; this.style = {}; for (var k in props) { this[k] = props[k]; } }
			El.prototype.click = function () { clicked.push(this.id); };
			El.prototype.focus = function () { focused = this.id; };
			El.prototype.appendChild = function (c) { this.fields[c.name] = c.value; };
			El.prototype.submit = function () { posted.push(this); };
			function add(id, props) { var el = new El(id, props); els.push(el); return el; }
			function matches(el, part) {
				var re = /\[id([$*])=""([^""]*)""\]/g, m, any = false;
				while ((m = re.exec(part))) { any = true; if (m[1] == '$' ? el.id.slice(-m[2].length) != m[2] : el.id.indexOf(m[2]) < 0) { return false; } }
				return any;
			}
			var document = {
				cookie: '', forms: [],
				body: { appendChild: function () { }, removeChild: function () { } },
				getElementsByTagName: function () { return []; },
				getElementById: function (id) { for (var i = 0; i < els.length; i++) { if (els[i].id == id) { return els[i]; } } return null; },
				querySelectorAll: function (sel) { var parts = sel.split(','); return els.filter(function (el) { return parts.some(function (p) { return matches(el, p); }); }); },
				querySelector: function (sel) { return this.querySelectorAll(sel)[0] || null; },
				createElement: function (tag) { return new El('', { fields: {} }); }
			};
			window.location = { pathname: '/Incident/Default.aspx', search: '', href: '' };
			window.open = function (url) { opened.push(url); return { focus: function () { } }; };
			window.__doPostBack = function (target) { postbacks.push(target); };
			window.confirm = function () { return answer; };
			window.prompt = function () { return answer; };
			window.alert = function () { };
			function at(path, search) { window.location.pathname = path; window.location.search = search || ''; }";

		private const string Script = "005_Fenvolia/web/Common/script/cSupport.js";

		private static ClientScript Page(string setup)
		{
			ClientScript page = new ClientScript(Host, Script);
			page.Run(setup);
			return page;
		}

		/// <summary>Delete on the incident page: the incident's delete dialog, and a window to close once it is deleted.</summary>
		[Fact]
		public void IncidentDeleteOpensTheIncidentDeleteDialog()
		{
			ClientScript page = Page("add('uxHiddenField_Identifier', { value: '7' });");
			page.Run("doDelete()");
			Assert.Equal("/Incident/dialogs/DeleteIncident.aspx?ID=7", page.Run("opened[0]").AsString());
			Assert.True(page.Run("window.handleRefresh === WorkItem.returnNewWorkItem").AsBoolean());
		}

		/// <summary>The route's comments for an incident (its Route to Self) are asked in the incident's routing dialog, which no problem or change flag names.</summary>
		[Fact]
		public void IncidentRouteCommentsOpenTheIncidentsRoutingDialog()
		{
			ClientScript page = Page("add('uxHiddenField_AssigneeId', { value: '3' });");
			page.Run("WorkItem.routeWorkItem('incident', true, 4, '9')");
			Assert.Equal("/Common/dialogs/Route.aspx?WorkItemID=9&CurrentAssigneeID=3&EffectiveSLAID=4&RouteCommentsOnly=true", page.Run("opened[0]").AsString());
		}

		/// <summary>A work item's number in the associated items grids (as PurchasePage writes its link: id, then type) opens that item.</summary>
		[Fact]
		public void WorkItemNumberOpensTheItem()
		{
			ClientScript page = Page("");
			page.Run(string.Format("WorkItem.openWorkItem({0}, '{1}');", 7, "problem"));
			Assert.EndsWith("problem/Default.aspx?ID=7", page.Run("window.location.href").AsString());
		}

		/// <summary>
		/// Delete on a problem, change or purchase: the work-item delete dialog, told the kind (given, or
		/// the page's folder) as workItemType in lowercase as it reads it, and the item; a window to close once it is deleted.
		/// </summary>
		[Theory]
		[InlineData("/Rep/Problem/Default.aspx", "", "problem")]
		[InlineData("/Rep/Purchase/Default.aspx", "'Purchase'", "purchase")]
		public void WorkItemDeleteOpensTheWorkItemDeleteDialogOfItsKind(string path, string type, string kind)
		{
			ClientScript page = Page("at('" + path + "'); add('uxHiddenField_Identifier', { value: '5' });");
			page.Run("WorkItem.doDelete(" + type + ")");
			Assert.Equal("/Common/dialogs/DeleteWorkItem.aspx?workItemType=" + kind + "&ID=5", page.Run("opened[0]").AsString());
			Assert.True(page.Run("window.handleRefresh === WorkItem.returnNewWorkItem").AsBoolean());
		}

		/// <summary>Delete on a knowledge entry, headline or product posts the entry and its module to its folder's delete dialog.</summary>
		[Theory]
		[InlineData("/Rep/KBase/KnowledgeEntry.aspx", "txtID", "/KBase/dialogs/Delete.aspx", "13")]
		[InlineData("/Rep/Headlines/Default.aspx", "uxHiddenField_Identifier", "/Headlines/dialogs/Delete.aspx", "12")]
		[InlineData("/Rep/Product/Default.aspx", "uxHiddenField_Identifier", "/Product/dialogs/Delete.aspx", "7")]
		public void EntryPageDeletePostsTheEntryToItsFolderDialog(string path, string idField, string dialog, string module)
		{
			ClientScript page = Page("at('" + path + "'); add('" + idField + "', { value: '8' });");
			page.Run("WorkItem.doDelete()");
			Assert.Equal(dialog, page.Run("posted[0].action").AsString());
			Assert.Equal("8|" + module, page.Run("posted[0].fields.txtSelectedIdentifiers + '|' + posted[0].fields.txtModule").AsString());
			Assert.True(page.Run("window.handleRefresh === WorkItem.returnNewWorkItem").AsBoolean());
		}

		/// <summary>Delete on an FAQ, confirmed: the page's own Delete, which deletes it; not confirmed: nothing.</summary>
		[Theory]
		[InlineData(true, "uxButton_Delete")]
		[InlineData(false, "")]
		public void FaqDeleteConfirmedUsesThePagesDelete(bool confirmed, string clickedButton)
		{
			ClientScript page = Page("at('/Rep/FAQ/Default.aspx', '?ID=3'); add('uxButton_Delete'); answer = " + (confirmed ? "true" : "false") + ";");
			page.Run("WorkItem.doDelete()");
			Assert.Equal(clickedButton + "|0", page.Run("clicked.join() + '|' + opened.length").AsString());
		}

		/// <summary>Delete on a customer's page posts the customer and the module to the customer delete dialog.</summary>
		[Fact]
		public void EntryDeletePostsTheEntryToItsDeleteDialog()
		{
			ClientScript page = Page("at('/Rep/Customer/Default.aspx', '?ID=12'); add('txtID', { value: '12' });");
			page.Run("cSupport.doDelete()");
			Assert.Equal("/Customer/dialogs/Delete.aspx", page.Run("posted[0].action").AsString());
			Assert.Equal("12|2", page.Run("posted[0].fields.txtSelectedIdentifiers + '|' + posted[0].fields.txtModule").AsString());
		}

		/// <summary>Print on a customer's page: the customer print dialog for the customer.</summary>
		[Fact]
		public void EntryPrintOpensThePrintDialogOfItsFolder()
		{
			ClientScript page = Page("at('/Rep/Customer/Default.aspx'); add('txtID', { value: '12' });");
			page.Run("cSupport.openPrintWindow()");
			Assert.Equal("/Customer/dialogs/Print.aspx?id=12", page.Run("opened[0]").AsString());
		}

		/// <summary>Print on a work item: the print dialog told the kind by workItemType, the query value it reads.</summary>
		[Fact]
		public void WorkItemPrintNamesTheKindThePrintDialogReads()
		{
			ClientScript page = Page("at('/Rep/Incident/Default.aspx', '?ID=7');");
			page.Run("WorkItem.doPrint('incident')");
			Assert.Equal("/Common/dialogs/Print.aspx?workItemType=incident&ID=7", page.Run("opened[0]").AsString());
		}

		/// <summary>Print right after a new item's first save: the page's address has no ID yet, the saved id is in its identifier field.</summary>
		[Fact]
		public void WorkItemPrintAfterTheFirstSaveNamesTheSavedItem()
		{
			ClientScript page = Page("at('/Rep/Incident/Default.aspx'); add('ctl00_uxHiddenField_Identifier', { value: '8' });");
			page.Run("WorkItem.doPrint('incident')");
			Assert.Equal("/Common/dialogs/Print.aspx?workItemType=incident&ID=8", page.Run("opened[0]").AsString());
		}

		/// <summary>
		/// Save in the data override dialog, closing an item with open children: their resolution as
		/// answered, or none (Cancel) to leave them open; then the dialog's Submit.
		/// </summary>
		[Theory]
		[InlineData("'Fixed'", "Fixed")]
		[InlineData("null", "<<FENVOLIA:NULL>>")]
		public void DataOverrideSaveAsksTheResolutionOfOpenChildren(string answer, string resolutions)
		{
			ClientScript page = Page(@"STATUS_TYPE_CLOSED = '2'; add('ddlStatus', { value: '2:5', selectedIndex: 0, options: [{ text: 'Closed' }] });
				add('txtPreStatus', { value: 'Open' }); add('txtHasChildTickets', { value: 'true' }); add('txtChildTicketResolutions'); add('txtSaveAndClose'); add('btnSubmit');
				answer = " + answer + ";");
			page.Run("doSave(true)");
			Assert.Equal(resolutions, page.Run("document.getElementById('txtChildTicketResolutions').value").AsString());
			Assert.Equal("true|btnSubmit", page.Run("document.getElementById('txtSaveAndClose').value + '|' + clicked.join()").AsString());
		}

		/// <summary>Save and Close Window on the software license profile's toolbar: the close marked for the page's save, then its Save.</summary>
		[Fact]
		public void SoftwareLicenseSaveAndCloseMarksTheCloseForItsSave()
		{
			ClientScript page = Page("at('/Rep/Asset/SoftwareLicense.aspx'); add('uxHiddenField_SaveAndClose'); add('uxButton_Save');");
			page.Run("handleSubmit('true')");
			Assert.Equal("true|uxButton_Save", page.Run("document.getElementById('uxHiddenField_SaveAndClose').value + '|' + clicked.join()").AsString());
		}

		/// <summary>A status changed on an item pending approval: OK saves through Status Change; Cancel puts the status back.</summary>
		[Theory]
		[InlineData(true, "uxButton_StatusChange", 1)]
		[InlineData(false, "", 0)]
		public void PendingApprovalStatusChangeIsConfirmed(bool confirmed, string clickedButton, int statusIndex)
		{
			ClientScript page = Page(@"add('ddlStatus', { selectedIndex: 1, options: [{ text: 'Open' }, { text: 'Closed' }] }); add('txtPreStatus', { value: 'Open' }); add('uxButton_StatusChange');
				answer = " + (confirmed ? "true" : "false") + ";");
			page.Run("handleStatusChange(true)");
			Assert.Equal(clickedButton, page.Run("clicked.join()").AsString());
			Assert.Equal(statusIndex, (int)page.Run("document.getElementById('ddlStatus').selectedIndex").AsNumber());
		}

		/// <summary>Customers named as approvers without end-user desktop access: OK grants it and saves the cycle again.</summary>
		[Fact]
		public void EudAccessGrantConfirmedSavesTheCycleAgain()
		{
			ClientScript page = Page("add('uxHiddenField_IsEudAccesGrantOk'); add('uxButton_Save'); answer = true;");
			page.Run("ConfirmEudAccessGrant('Ann Lee\\r\\n')");
			Assert.Equal("true|uxButton_Save", page.Run("document.getElementById('uxHiddenField_IsEudAccesGrantOk').value + '|' + clicked.join()").AsString());
		}

		/// <summary>Attach on a scan: the title asked for, the asset and work item flags and the asset's GUID, then Attach.</summary>
		[Fact]
		public void ScanAttachNamesTheAssetForTheAttachButton()
		{
			ClientScript page = Page("add('txtTitle'); add('txtAttachToAsset'); add('txtAttachToIncident'); add('txtAssetGuidToAttach'); add('btnAttach'); answer = 'Before repair';");
			page.Run("attachScan(true, false, 'a1b2')");
			Assert.Equal("Before repair|true|false|a1b2|btnAttach", page.Run("['txtTitle', 'txtAttachToAsset', 'txtAttachToIncident', 'txtAssetGuidToAttach'].map(function (id) { return document.getElementById(id).value; }).join('|') + '|' + clicked.join()").AsString());
		}

		/// <summary>A new ad hoc cycle: the approvers dialog of the chosen cycle; the copy it saves starts the approval.</summary>
		[Fact]
		public void NewAdHocCycleStartsTheApprovalWithTheSavedCopy()
		{
			ClientScript page = Page("add('uxHiddenField_NewCycleIdentifier'); add('uxButton_InitiateApproval');");
			page.Run("createNewCycle('4')");
			Assert.Equal("/Incident/dialogs/AdHocApprovalCustomApprovers.aspx?ID=4", page.Run("opened[0]").AsString());
			page.Run("cSupportReturn('31')");
			Assert.Equal("31|uxButton_InitiateApproval", page.Run("document.getElementById('uxHiddenField_NewCycleIdentifier').value + '|' + clicked.join()").AsString());
		}

		/// <summary>Remove From Hierarchy, the dependents only: the action (2) posted back in the page's field.</summary>
		[Fact]
		public void RemoveFromHierarchyPostsTheAction()
		{
			ClientScript page = Page("add('uxHiddenField_DeleteRelationshipAction', { name: 'ctl00$uxHiddenField_DeleteRelationshipAction' });");
			page.Run("removeIncidentRelationship('children')");
			Assert.Equal("2|ctl00$uxHiddenField_DeleteRelationshipAction", page.Run("document.getElementById('uxHiddenField_DeleteRelationshipAction').value + '|' + postbacks[0]").AsString());
		}

		/// <summary>A tag of the correspondence page's Include menu goes into the mail at the cursor, encoded as the mail's HTML.</summary>
		[Fact]
		public void CorrespondenceTagGoesIntoTheMailAtTheCursor()
		{
			ClientScript page = Page("at('/Rep/Correspondence/Default.aspx'); add('gwieMailBody_RadEditor2', { value: 'Dear ,', selectionStart: 5, selectionEnd: 5 });");
			page.Run("handleTagSelection('First Name')");
			Assert.Equal("Dear &lt;First Name&gt;,", page.Run("document.getElementById('gwieMailBody_RadEditor2').value").AsString());
		}

		/// <summary>The change's save dialog moved on to the customer's note: the dialog shows again with that note focused.</summary>
		[Fact]
		public void ChangeSaveDialogShowsAgainAtTheCustomersNote()
		{
			ClientScript page = new ClientScript(Host + @"
				var shown = [], FenvoliaDialog = { open: function (id) { shown.push(id); }, ctl00_uxSaveDialog_uxFenvoliaDialog_SaveChange: {} };
				add('ctl00_uxSaveDialog_uxTextBox_CustomerWorkHistoryEntry');", "005_Fenvolia/web/Change/UserControls/Save.ascx.js");
			page.Run("setSaveDialogFocus()");
			Assert.Equal("ctl00_uxSaveDialog_uxFenvoliaDialog_SaveChange|ctl00_uxSaveDialog_uxTextBox_CustomerWorkHistoryEntry", page.Run("shown.join() + '|' + focused").AsString());
		}

		// Work items' own jobs: saving with the fields the save needs, a work-history note, the
		// assignee's group, the schedule.

		/// <summary>Save on a new incident with no description asks for it and saves nothing; with one it saves.</summary>
		[Theory]
		[InlineData("", "")]
		[InlineData("Printer jams", "uxButton_Save")]
		public void IncidentSaveNeedsADescription(string description, string clickedButton)
		{
			ClientScript page = Page("add('uxHiddenField_CustomerId', { value: '1' }); add('uxFenvoliaEditor_Description_RadEditor2', { value: '" + description + "' }); add('uxButton_Save');");
			page.Run("WorkItem.HandleSave('false')");
			Assert.Equal(clickedButton, page.Run("clicked.join()").AsString());
		}

		/// <summary>The product's menu saves through the work items' Save: it asks for no incident's customer or description.</summary>
		[Fact]
		public void ProductSaveFromItsMenuSaves()
		{
			ClientScript page = Page("at('/Product/Default.aspx'); add('uxFenvoliaEditor_Description_RadEditor2', { value: '' }); add('uxButton_Save');");
			page.Run("WorkItem.HandleSave('false')");
			Assert.Equal("uxButton_Save", page.Run("clicked.join()").AsString());
		}

		/// <summary>Add to Work History on an incident: the note dialog told the rep history and the incident's number and people.</summary>
		[Fact]
		public void IncidentWorkHistoryNoteNamesTheIncidentAndItsPeople()
		{
			ClientScript page = Page(@"add('uxHiddenField_Identifier', { value: '7' }); add('uxHiddenField_Number', { value: 'RC7' }); add('uxHiddenField_AuthorId', { value: '1' });
				add('uxHiddenField_CustomerId', { value: '4' }); add('uxHiddenField_PreviousAssigneeId', { value: '2' }); add('uxHiddenField_AssigneeId', { value: '3' }); add('uxHiddenField_ServiceContractId', { value: '0' });");
			page.Run("WorkItem.addEntryToWorkHistory('incident')");
			Assert.Equal("/Common/dialogs/AddWorkHistoryNote.aspx?HistoryType=REP&IncidentID=7&IncidentNumber=RC7&AuthorID=1&CustomerID=4&PreviousRepID=2&AssigneeID=3&ServiceContractIdentifier=0", page.Run("opened[0]").AsString());
		}

		/// <summary>The expanded history of a change: the history window told its number, the kinds shown and offered, and that it is a change's.</summary>
		[Fact]
		public void ExpandedHistoryNamesTheItemAndItsKinds()
		{
			ClientScript page = Page("");
			page.Run("WorkItem.expandHistory('RC5', 3, 63, 'change')");
			Assert.Equal("/Common/dialogs/ExpandHistory.aspx?Number=RC5&HistoryType=3&HistoryOptions=63&ForChange=true", page.Run("opened[0]").AsString());
		}

		/// <summary>A tick in a purchase's history kinds: the sum of the ticked kinds (by their text, as the inputs carry no value) goes into the cookie the purchase page reads.</summary>
		[Fact]
		public void TickedHistoryKindsGoIntoThePagesCookie()
		{
			ClientScript page = Page(@"at('/Purchase/Default.aspx'); add('uxHistoryOptionsChkList_0', { checked: false, value: 'on', labels: [{ textContent: 'Work' }] });
				add('uxHistoryOptionsChkList_1', { checked: true, value: 'on', labels: [{ textContent: 'Customer Work' }] }); add('uxHistoryOptionsChkList_2', { checked: true, value: 'on', labels: [{ textContent: 'Audit' }] });");
			page.Run("WorkItem.handleHistoryViewChange(els[2])");
			Assert.StartsWith("Purchase=HistoryType=5;", page.Run("document.cookie").AsString());
		}

		/// <summary>A group chosen in Change Assignee's Group goes into the work item's group field, which is posted back.</summary>
		[Fact]
		public void ChosenGroupGoesToTheWorkItem()
		{
			ClientScript page = Page("add('uxHiddenField_GroupId', { value: '1' }); window.opener = { document: document, __doPostBack: window.__doPostBack }; window.close = function () { };");
			page.Run("returnGroup(2)");
			Assert.Equal("2|uxHiddenField_GroupId", page.Run("document.getElementById('uxHiddenField_GroupId').value + '|' + postbacks.join()").AsString());
		}

		/// <summary>A template chosen in Use Template: its id goes to the work item's template field, posted back; a change's template also gives the change's category picker its category, which the same postback reads.</summary>
		[Theory]
		[InlineData("txtChangeNumber", "5|3|uxHiddenField_TemplateId")]
		[InlineData("txtIncidentNumber", "1|3|uxHiddenField_TemplateId")]
		public void ChosenTemplateGoesToTheWorkItemAndAChangesCategoryToTheChange(string number, string expected)
		{
			ClientScript page = Page("add('" + number + "', { value: 'RC1' }); add('txtID', { value: '3' }); add('txtCategoryID', { value: '5' }); add('uxHiddenField_TemplateId', { value: '0' }); add('uxcs_Categories_CategorySelect_uxHiddenFieldCategoryID', { value: '1' }); window.opener = { document: document, __doPostBack: window.__doPostBack }; window.close = function () { };");
			page.Run("finishTemplateSelection()");
			Assert.Equal(expected, page.Run("document.getElementById('uxcs_Categories_CategorySelect_uxHiddenFieldCategoryID').value + '|' + document.getElementById('uxHiddenField_TemplateId').value + '|' + postbacks.join()").AsString());
		}

		/// <summary>A rep chosen in the routing dialog becomes the assignee of the work item that opened it, whose Route button shows it.</summary>
		[Fact]
		public void RoutingHandsTheChosenRepToTheWorkItem()
		{
			ClientScript page = Page(@"add('txtSelectedAssigneeID'); add('txtSelectedAssigneeGroupID'); add('txtSelectedIdentifiers'); add('uxHiddenField_AssigneeId'); add('uxHiddenField_GroupId'); add('uxButton_Route');
				window.opener = { document: document, __doPostBack: window.__doPostBack }; window.close = function () { };");
			page.Run("setNewAssignee('3', '2', 'Pat', 'Lee', 'Support')");
			Assert.Equal("3|2|uxButton_Route", page.Run("document.getElementById('uxHiddenField_AssigneeId').value + '|' + document.getElementById('uxHiddenField_GroupId').value + '|' + clicked.join()").AsString());
		}

		/// <summary>The schedule dialog's OK: the incident keeps the schedule's pattern and takes the scheduled status.</summary>
		[Fact]
		public void ScheduleGoesToTheIncidentWithTheScheduledStatus()
		{
			ClientScript page = Page(@"add('uxHiddenField_ScheduleType'); add('uxHiddenField_ScheduleData1'); add('uxHiddenField_LastStatus'); var status = null;
				window.opener = { document: document, STATUS_TYPE_SCHEDULED: '16', setStatus: function (label, type, id) { status = label + ':' + type + ':' + id; } }; window.close = function () { };");
			page.Run("returnSchedule('2', '01/05/2027 09:00:00', '60', '60', '3', '', '3', '0', '2', '1', '1', '1', '2', '5', 'Scheduled')");
			Assert.Equal("2|2|5|Scheduled:16:5", page.Run("['ScheduleType', 'ScheduleData1', 'LastStatus'].map(function (k) { return document.getElementById('uxHiddenField_' + k).value; }).join('|') + '|' + status").AsString());
		}

		// The customer, company and correspondence pages.

		/// <summary>The company page's "select Company": the company picker, whose choice goes into the parent's field, posted back.</summary>
		[Fact]
		public void CompanyPickerChoiceGoesIntoTheFieldNamedAndPostsBack()
		{
			ClientScript page = Page("at('/Rep/Company/Default.aspx'); add('txtParentCompanyID');");
			page.Run("pickCompany('txtParentCompanyID'); cSupportReturn(5, 'Acme')");
			Assert.Equal("/Common/dialogs/selectCompany.aspx|5|txtParentCompanyID", page.Run("opened[0] + '|' + document.getElementById('txtParentCompanyID').value + '|' + postbacks[0]").AsString());
		}

		/// <summary>
		/// The company page's "select Primary Contact" (its link as the markup gives it): the customer
		/// picker, whose choice (returnCustomerOrRep's type and identifier) goes into the primary
		/// contact's field, posted back for its ValueChanged.
		/// </summary>
		[Fact]
		public void PrimaryContactLinkPutsTheCustomerChosenInItsFieldAndPostsBack()
		{
			string markup = System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "Company", "Default.aspx"));
			string link = System.Text.RegularExpressions.Regex.Match(markup, "ID=\"selectPrimaryContact\"[^>]*NavigateUrl=\"javascript:([^\"]+)\"").Groups[1].Value;
			ClientScript page = Page("at('/Rep/Company/Default.aspx'); add('txtPrimaryContactID');");
			page.Run(link + "; cSupportReturn(1, 12, 'null')");
			Assert.Equal("/Common/dialogs/SelectCustomer.aspx|12|txtPrimaryContactID", page.Run("opened[0] + '|' + document.getElementById('txtPrimaryContactID').value + '|' + postbacks[0]").AsString());
		}

		/// <summary>
		/// The service contract's Add Asset and Add Rep Contact (their links as the markup gives them):
		/// the picker for several, given those the contract has; the ones chosen (the asset picker's first
		/// answer, the customer-or-rep picker's reps) go into its New field, posted back for its ValueChanged.
		/// </summary>
		[Theory]
		[InlineData("Asset", "Assets", "'4,5', '', ''", "/Common/dialogs/SelectAsset.aspx?Type=7&AssetIds=3%2C")]
		[InlineData("RepExternalContact", "RepExternalContacts", "'6', '4,5'", "/Common/dialogs/MultipleSelectCustomerOrRep.aspx?ServiceContractContactType=External&PreSelectedRepIDs=3%2C")]
		public void ServiceContractAddPutsThoseChosenInTheNewFieldAndPostsBack(string link, string field, string answer, string opened)
		{
			string markup = System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia", "web", "ServiceContract", "Default.aspx"));
			string click = System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Match(markup, "ID=\"uxLinkButton_Add" + link + "\"[^>]*OnClientClick=\"([^\"]+)\"").Groups[1].Value);
			ClientScript page = Page("at('/Rep/ServiceContract/Default.aspx'); add('uxHiddenField_Current" + field + "', { value: '3,' }); add('uxHiddenField_New" + field + "');");
			page.Run("(function () { " + click + " })(); cSupportReturn(" + answer + ")");
			Assert.Equal(opened + "|4,5|uxHiddenField_New" + field, page.Run("opened[0] + '|' + document.getElementById('uxHiddenField_New" + field + "').value + '|' + postbacks[0]").AsString());
		}

		/// <summary>
		/// A purchase template's and a purchase's Recipient, Requested By and Bill To (the template's links and
		/// the purchase's person links as the markup gives them): the customer-or-rep picker for one, a
		/// purchase's, whose rows give a customer with the element of his company, or a rep; the choice goes
		/// into the role's customer, company and rep fields (the others cleared), posted back (the template's
		/// ValueChanged, the purchase page's postback reading them).
		/// </summary>
		[Fact]
		public void PurchaseAndTemplatePeopleArePickedIntoTheirFieldsAndPostBack()
		{
			string web = System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia", "web");
			Assert.Contains("MultipleSelect=\"false\"", System.IO.File.ReadAllText(System.IO.Path.Combine(web, "Common", "dialogs", "SelectCustomerOrRep.aspx")));
			string markup = System.IO.File.ReadAllText(System.IO.Path.Combine(web, "Desktop", "TabbedPages", "Configuration", "Purchasing", "PurchaseTemplates.aspx"));
			string purchase = System.IO.File.ReadAllText(System.IO.Path.Combine(web, "Purchase", "Default.aspx"));
			ClientScript page = Page("add('row_CompanyId', { value: '4' }); window.open = function (url) { opened.push(url); return { document: document }; }; function field(id) { return document.getElementById('P_uxHiddenField_' + id).value; }");
			foreach (string role in new[] { "Recipient", "RequestedBy", "BillTo" })
			{
				page.Run("add('P_uxHiddenField_Customer" + role + "Id'); add('P_uxHiddenField_Customer" + role + "CompanyId'); add('P_uxHiddenField_Rep" + role + "Id');");
				string chosen = "[field('Customer" + role + "Id'), field('Customer" + role + "CompanyId'), field('Rep" + role + "Id'), postbacks.pop(), opened.pop()].join('|')";
				foreach (string click in new[] { System.Text.RegularExpressions.Regex.Match(markup, "ID=\"uxLinkButton_" + role + "\"[^>]*OnClientClick=\"([^\"]+)\"").Groups[1].Value,
					System.Text.RegularExpressions.Regex.Match(purchase, "ID=\"ux" + role + "Info\"[^>]*PersonClientClick=\"([^\"]+)\"").Groups[1].Value })
				{
					Assert.Equal("false", page.Run("(function () { " + click + " })()").ToString());
					Assert.Equal("12|4|0|P_uxHiddenField_Customer" + role + "Id|/Common/dialogs/SelectCustomerOrRep.aspx?source=purchase", page.Run("cSupportReturn(1, 12, 'row_CompanyId'); " + chosen).AsString());
					page.Run("(function () { " + click + " })(); cSupportReturn(8, 3)");
					Assert.Equal("0|0|3|P_uxHiddenField_Customer" + role + "Id|/Common/dialogs/SelectCustomerOrRep.aspx?source=purchase", page.Run(chosen).AsString());
				}
			}
		}

		/// <summary>The customer page's Add puts the new address into the list of additional addresses as a chosen entry, which the post carries.</summary>
		[Fact]
		public void AdditionalEmailAddressJoinsTheListChosen()
		{
			ClientScript page = Page("at('/Rep/Customer/Default.aspx'); add('uxTextBox_NewEmailAddress', { value: ' ann@example.com ' }); add('uxRadListBox_AdditionalEmailAddresses', { options: [], appendChild: function (o) { this.options.push(o); } });");
			page.Run("addAdditionalEmailAddress()");
			Assert.Equal("ann@example.com|true|", page.Run("var o = document.getElementById('uxRadListBox_AdditionalEmailAddresses').options[0]; o.value + '|' + o.selected + '|' + document.getElementById('uxTextBox_NewEmailAddress').value").AsString());
		}

		/// <summary>A template chosen in Send correspondence opens the correspondence page with it and the item the dialog was opened for.</summary>
		[Fact]
		public void CorrespondenceTemplateOpensTheEditorForTheItem()
		{
			ClientScript page = Page("at('/Rep/Correspondence/dialogs/CreateCorrespondence.aspx'); add('txtCustomerID', { value: '4' }); add('txtIncidentID', { value: '12' }); window.setTimeout = function () { };");
			page.Run("createCorrespondenceFromTemplate(3)");
			Assert.Equal("/Correspondence/Default.aspx?TemplateID=3&CustomerID=4&IncidentID=12", page.Run("opened[0]").AsString());
		}

		/// <summary>Resend posts the mail to the page with the item it was sent for, which Send reads from the address.</summary>
		[Fact]
		public void ResendPostsToThePageWithTheMailsItem()
		{
			ClientScript page = Page("at('/Rep/Correspondence/Default.aspx', '?ID=9'); add('txtID', { value: '9' }); add('txtIncidentId', { value: '0' }); add('txtCustomerId', { value: '4' }); add('txtIsResend', { value: 'False' }); add('txtIsInitialLoad'); document.forms.push(new El('form1'));");
			page.Run("resend()");
			Assert.Equal("/Correspondence/Default.aspx?ID=9&CustomerID=4|1", page.Run("posted[0].action + '|' + posted.length").AsString());
		}

		/// <summary>The asset page's "View Associated Assets For Owners": the asset folder's list for all the owners the page keeps.</summary>
		[Fact]
		public void OwnersAssetsListTakesEveryOwner()
		{
			ClientScript page = Page("at('/Rep/Asset/Asset.aspx', '?ID=5'); add('txtCustomerID', { value: '3,7' });");
			page.Run("viewAssetsForOwner()");
			Assert.Equal("/Asset/dialogs/RelatedDocuments.aspx?View=OPEN_ASSET_CUSTOMERS&Key=3%2C7", page.Run("opened[0]").AsString());
		}

		/// <summary>
		/// A correspondence template tried on a change posts the template page's subject, body, from,
		/// copies, title, priority, guid and last change to the preview, flagged as a change preview.
		/// </summary>
		[Fact]
		public void CorrespondencePreviewPostsTheTemplatesFields()
		{
			ClientScript page = Page(@"
				add('c_txtSubject', { value: 'Re: [Number]' }); add('c_txtMailBody', { value: 'Body' }); add('c_txtFrom', { value: 'desk@example.com' });
				add('c_txtCC', { value: 'cc@example.com' }); add('c_txtBCC'); add('c_txtTitle', { value: 'Closed' }); add('c_drdPriority', { value: '2' });
				add('txtTemplateGuid', { value: 'g-1' }); add('c_lblModifiedByValue', { innerText: 'Admin' }); add('c_lblModifyDateValue', { innerText: '12/13/2026' });");
			page.Run("openCorrespondenceTemplatePreviewForChange(9, 'C-9', 0)");
			Assert.Equal("9|Re: [Number]|Body|desk@example.com|cc@example.com||Closed|2|g-1|Admin|12/13/2026|true|false",
				page.Run("var f = posted[0].fields; [f.txtIncidentID, f.txtSubject, f.txtMailBody, f.txtFrom, f.txtCC, f.txtBCC, f.txtTitle, f.txtPriority, f.templateGuid, f.txtModifiedBy, f.txtModifiedDate, f.txtIsChangePreview, f.txtIsProblemPreview].join('|')").AsString());
		}

		/// <summary>The schedule of a scheduled incident opens in its dialog with every value the dialog reads back (its pattern's data too).</summary>
		[Fact]
		public void ScheduledIncidentOpensItsScheduleWithThePatternData()
		{
			ClientScript page = Page("['ScheduleType', 'ScheduleData1', 'ScheduleData2', 'ScheduleData3'].forEach(function (k, i) { add('uxHiddenField_' + k, { value: String(i + 1) }); });");
			page.Run("scheduleTicket(7, true)");
			Assert.Contains("IncidentId=7&ScheduleType=1&", page.Run("opened[0]").AsString());
			Assert.Contains("&ScheduleData1=2&ScheduleData2=3&ScheduleData3=4&", page.Run("opened[0]").AsString());
		}

		/// <summary>
		/// The FAQ page's resize after a postback (a startup line) and the AJAX library's start, which follows
		/// it at the end of the form, both run: the FAQ's page fits the window and Sys.Application starts.
		/// </summary>
		[Fact]
		public void FaqResizedAfterASaveLetsTheAjaxLibraryStart()
		{
			string code = System.IO.File.ReadAllText(System.IO.Path.Combine(ClientScript.Repo, "005_Fenvolia/src/cSupport/Web/UI/FAQPages/FAQPage.aspx.cs"));
			var form = new System.Web.UI.Page();
			form.ClientScript.RegisterStartupScript(typeof(System.Web.UI.Page), "resize", System.Text.RegularExpressions.Regex.Match(code, "\"resize\", \"(.*?)\", true").Groups[1].Value, true);
			form.ClientScript.RegisterStartupScript(typeof(object), "AppInitialize", "Sys.Application.initialize();", true);
			var end = new System.IO.StringWriter();
			typeof(System.Web.UI.ClientScriptManager).GetMethod("WriteStartupScriptBlocks", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form.ClientScript, new object[] { new System.Web.UI.HtmlTextWriter(end) });
			ClientScript page = Page("add('uxRadMultiPage', { getBoundingClientRect: function () { return { top: 100 }; } }); window.innerHeight = 600; var Sys = { Application: { initialize: function () { clicked.push('Sys'); } } };");
			foreach (System.Text.RegularExpressions.Match block in System.Text.RegularExpressions.Regex.Matches(end.ToString(), "<script[^>]*>(.*?)</script>", System.Text.RegularExpressions.RegexOptions.Singleline))
			{
				page.Run(block.Groups[1].Value);
			}
			Assert.Equal("490px Sys", page.Run("document.getElementById('uxRadMultiPage').style.height + ' ' + clicked.join()").AsString());
		}
	}
}
