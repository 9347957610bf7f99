// Client functions that the server code names in links and menu items ("javascript:WorkItem.…",
// "javascript:reopenIncident()"). Plain script; pages load it through PageBase.
(function () {
	var root = '/';
	var s = document.getElementsByTagName('script');
	for (var i = 0; i < s.length; i++) {
		var m = /^(.*\/)Common\/script\/cSupport\.js/i.exec(s[i].getAttribute('src') || '');
		if (m) { root = m[1]; break; }
	}
	function query(name) {
		var m = new RegExp('[?&]' + name + '=([^&#]*)', 'i').exec(window.location.search);
		return m ? decodeURIComponent(m[1].replace(/\+/g, ' ')) : '';
	}
	function open(url, w, h) {
		return window.open(url, '_blank', 'width=' + (w || 700) + ',height=' + (h || 500) + ',resizable=yes,scrollbars=yes');
	}
	function refresh() { window.location.href = window.location.href; }
	window.cSupportRoot = root;
	// The Common folder's URL, with its slash: the server code opens dialogs as COMMON_FILES_PATH + 'dialogs/…'.
	window.COMMON_FILES_PATH = root + 'Common/';
	// The value of a field written by the server whose id ends in the control's ID.
	function field(id) { var el = document.querySelector('[id$="' + id + '"]'); return el ? el.value : ''; }
	var numberParam = { incident: 'IncidentNumber', problem: 'ProblemNumber', change: 'ChangeNumber' };
	// The history's kinds offered on the work-item pages, by their text, and their values (HistoryTypes).
	var historyKinds = { 'Audit': 1, 'Work': 2, 'Customer': 4, 'Customer Work': 4, 'SLA': 8, 'Approval': 16, 'Correspondence': 32 };
	var historyType = { incident: 'REP', problem: 'PROBLEM', change: 'CHANGE', purchase: 'PURCHASE', configurationitem: 'CONFIGURATION_ITEM' };
	window.WorkItem = {
		id: function () { return query('ID') || query('IncidentID') || query('ProblemID') || query('ChangeID') || query('PurchaseID'); },
		// The work-history note dialog, told the history's type as it reads it (an incident's rep
		// history is REP), the item's identifier, number, author, customer, previous and current
		// assignee (empty where the item has none), and an incident's or change's service contract.
		addEntryToWorkHistory: function (type) {
			type = (type || 'incident').toLowerCase();
			var name = kindName[type], url = root + 'Common/dialogs/AddWorkHistoryNote.aspx?HistoryType=' + (historyType[type] || type.toUpperCase());
			if (!name) { url += '&ConfigurationItemID=' + encodeURIComponent(itemId()); }
			else { url += '&' + name + 'ID=' + encodeURIComponent(itemId()) + '&' + name + 'Number=' + encodeURIComponent(number()); }
			url += '&AuthorID=' + encodeURIComponent(field('uxHiddenField_AuthorId')) + '&CustomerID=' + encodeURIComponent(field('uxHiddenField_CustomerId')) +
				'&PreviousRepID=' + encodeURIComponent(field('uxHiddenField_PreviousAssigneeId')) + '&AssigneeID=' + encodeURIComponent(field('uxHiddenField_AssigneeId'));
			if (type == 'incident' || type == 'change') { url += '&ServiceContractIdentifier=' + encodeURIComponent(field('uxHiddenField_ServiceContractId')); }
			return open(url, 700, 550);
		},
		// The history in a window of its own: the item's number, the kinds shown and offered, and its
		// kind as the dialog reads it (ForProblem, ForChange, ...; none for an incident).
		expandHistory: function (number, types, options, type) {
			var forKind = { problem: 'ForProblem', change: 'ForChange', purchase: 'ForPurchase', servicecontract: 'ForServiceContract', configurationitem: 'ForConfigurationItem' }[(type || '').toLowerCase()];
			return open(root + 'Common/dialogs/ExpandHistory.aspx?Number=' + encodeURIComponent(number) + '&HistoryType=' + encodeURIComponent(types) + '&HistoryOptions=' + encodeURIComponent(options) + (forKind ? '&' + forKind + '=true' : ''));
		},
		refreshHistory: function () { refresh(); },
		// A tick in the history's kinds (uxHistoryOptionsChkList): the page reads the kinds to show,
		// when it loads, from the cookie named for its folder (Incident, Change, Problem, Purchase,
		// ServiceContract), HistoryType = the sum of the ticked items' values (HistoryTypes), so the
		// sum goes there and the page reloads. An item's value is its input's, or that of its text.
		handleHistoryViewChange: function () {
			var name = (/\/(Incident|Change|Problem|Purchase|ServiceContract)\//i.exec(window.location.pathname) || [, 'Incident'])[1];
			name = { incident: 'Incident', change: 'Change', problem: 'Problem', purchase: 'Purchase', servicecontract: 'ServiceContract' }[name.toLowerCase()];
			var boxes = document.querySelectorAll('input[id*="uxHistoryOptionsChkList_"]'), sum = 0;
			for (var i = 0; i < boxes.length; i++) {
				if (!boxes[i].checked) { continue; }
				var label = boxes[i].labels && boxes[i].labels[0] ? boxes[i].labels[0].textContent : '';
				sum += parseInt(boxes[i].value, 10) || historyKinds[label.replace(/^\s+|\s+$/g, '')] || 0;
			}
			document.cookie = name + '=HistoryType=' + sum + '; path=' + root + '; max-age=2592000';
			refresh();
		},
		doPrint: function (type) { return open(root + 'Common/dialogs/Print.aspx?workItemType=' + encodeURIComponent(type || '') + '&ID=' + encodeURIComponent(itemId())); },
		// Delete: a problem, change or purchase in the work-item delete dialog, told its kind (the
		// page's folder unless given) as workItemType; a knowledge entry, headline or product is
		// posted to its folder's delete dialog (cSupport.doDelete); an FAQ is deleted by its page's
		// Delete. Once deleted, the window refreshes the window that opened it and closes.
		doDelete: function (type) {
			var folder = pageName().split('/')[0];
			if (deleteDialog[folder]) { return cSupport.doDelete(); }
			if (folder == 'faq') { if (confirm('OK to delete this FAQ?')) { click('uxButton_Delete'); } return; }
			window.handleRefresh = WorkItem.returnNewWorkItem;
			return open(root + 'Common/dialogs/DeleteWorkItem.aspx?workItemType=' + encodeURIComponent((type || kind()).toLowerCase()) + '&ID=' + encodeURIComponent(itemId()), 450, 250);
		},
		doClose: function () { if (window.opener) { window.close(); } else { window.location.href = root + 'Default.aspx'; } },
		openWorkItem: function (id, type) { window.location.href = root + (type || 'Incident') + '/Default.aspx?ID=' + encodeURIComponent(id); },
		returnNewWorkItem: function () { if (window.opener) { try { window.opener.location.reload(); } catch (e) { } } window.close(); },
		// The category's call script; its OK writes the script into the work history of the open
		// work item (the page at Incident/, Problem/ or Change/), named by its number.
		viewCallScript: function (base, categoryId) {
			var type = (/\/(Incident|Problem|Change)\//i.exec(window.location.pathname) || [, 'incident'])[1].toLowerCase();
			return open(base + 'dialogs/ViewCallScript.aspx?CategoryID=' + encodeURIComponent(categoryId) + '&' + numberParam[type] + '=' + encodeURIComponent(field('uxHiddenField_Number')), 600, 450);
		},
		// A details tooltip (its client id) shown where it stands, beneath the name clicked, until the mouse leaves it.
		showToolTip: function (id) { var t = document.getElementById(id); if (t) { t.style.display = 'block'; t.onmouseleave = function () { t.style.display = 'none'; }; } },
		resizeForm: function () { }
	};
	// Reopen a closed incident: the incident page reopens it when asked with Reopen=True.
	window.reopenIncident = function () {
		var url = window.location.href.replace(/([?&])Reopen=[^&]*&?/i, '$1');
		window.location.href = url + (url.indexOf('?') < 0 ? '?' : (/[?&]$/.test(url) ? '' : '&')) + 'Reopen=True';
	};
	// The call-script dialog, having saved the script into the history, refreshes its opener's.
	window.refreshIncidentWorkHistory = function () {
		if (window.opener && window.opener.WorkItem) { try { window.opener.WorkItem.refreshHistory(); } catch (e) { } }
	};
	// Dialogs opened with window.open hand their result back and close.
	window.closeDialog = function (refreshOpener) {
		if (refreshOpener && window.opener) { try { window.opener.location.reload(); } catch (e) { } }
		window.close();
	};
	// Dialogs and windows that the server code opens by name ("cSupport.openWindow(…)" and the like).
	// openWindow(url, width, height, name, …): the further flags of the original (modal, scroll bars,
	// tool bars) are taken as given by the browser's own window features.
	function openPicker(page, base, field, extra) {
		return open(base + '/dialogs/' + page + '?TargetField=' + encodeURIComponent(field.id) + '&SelectedDate=' + encodeURIComponent(field.value || '') + (extra || ''), 330, 330);
	}
	window.cSupport = {
		openWindow: function (url, w, h, name) { var win = window.open(url, name || '_blank', 'width=' + (w || 700) + ',height=' + (h || 500) + ',resizable=yes,scrollbars=yes'); if (win) { win.focus(); } return win; },
		doCloseWindow: function () { window.close(); },
		openPrintWindow: function () { return doPrint(); },
		openDatePicker: function (base, field, futureOnly) { return openPicker('DatePicker.aspx', base, field, futureOnly ? '&EnableFutureDatesOnly=true' : ''); },
		openDateTimePicker: function (base, field) { return openPicker('DateTimePicker.aspx', base, field); },
		// A link in a history entry: (page under the site's root, with its first parameter after '&'
		// rather than '?', then search, action, menus and window set) opens the page in the window
		// the last argument names, 'FireRadWindow/NAME:name|height:600px|width:960px'.
		navigateToContextMenuModal: function (page, search, action, menu, menus, target) {
			var url = root + (page.indexOf('?') < 0 ? page.replace('&', '?') : page), spec = {};
			var parts = (target || '').replace(/^[^\/]*\//, '').split('|');
			for (var i = 0; i < parts.length; i++) { var kv = parts[i].split(':'); spec[kv[0].toLowerCase()] = kv[1]; }
			return cSupport.openWindow(url, parseInt(spec.width, 10) || 700, parseInt(spec.height, 10) || 500, spec.name);
		},
		openChangePassword: function (base, type, numChars, id) { return open(base + '/dialogs/ChangePassword.aspx?type=' + encodeURIComponent(type) + '&numChars=' + (numChars || 0) + '&id=' + encodeURIComponent(id), 400, 250); },
		// A spell-check image beside a field or editor ("return cSupport.spellCheck('uxRadSpell_Comments');"): the
		// field's RadSpell, or the editor of that ID (an FENVOLIAEditor's RadEditor2), checks it; nothing is posted.
		spellCheck: function (id) {
			var e = element(id + '_RadEditor2') || element(id), c = e && $find(e.id);
			if (c && c.startSpellCheck) { c.startSpellCheck(); } else if (c) { c.fire('AjaxSpellCheck'); }
			return false;
		}
	};
	// The query viewer's action dialogs (doViewAction) end with ViewAction.complete, or after an
	// error or a deletion finishDeletion: the view that opened them shows the result, and they close.
	function completeAction() {
		if (window.opener) { try { if (window.opener.handleRefresh) { window.opener.handleRefresh(); } else { window.opener.location.reload(); } } catch (e) { } }
		window.close();
	}
	cSupport.ViewAction = { complete: completeAction, finishDeletion: completeAction };
	window.finishDeletion = completeAction;
	// The configuration dialogs end the same way once saved: reps' group or permissions changed
	// (finishSelection), a custom field saved or deleted, an e-mail rule or sync position saved
	// (UpdateParent), a survey saved, a service contract saved.
	window.finishSelection = window.finishOK = window.finishDelete = window.UpdateParent = window.reloadParentForm = window.refreshParentServiceContracts = completeAction;
	// An alert or chart saved from a chart's window: that window shows it, the designer stays open.
	window.refreshParent = function () { if (window.opener) { try { window.opener.location.reload(); } catch (e) { } } };
	// A group's name in the group lists and the group dialogs opens the group in its editor.
	function openGroup(page, id) { return cSupport.openWindow(root + 'Desktop/TabbedPages/Configuration/' + page + '?ID=' + encodeURIComponent(id), 1050, 558, null); }
	window.openCustomerGroups = function (id) { return openGroup('CustomerManagement/CustomerGroup.aspx', id); };
	window.openRepGroups = function (id) { return openGroup('SupportRepresentatives/repGroup.aspx', id); };
	window.openAssetGroups = function (id) { return openGroup('AssetManagement/AssetGroup.aspx', id); };
	window.openConfigurationItemGroups = function (id) { return openGroup('CMDB/CIGroup.aspx', id); };
	// The membership lists (support centers, locations, rep groups, a rep's groups): Add and Remove move the
	// chosen names between the non-members and the members shown; before the form posts, the page's hidden
	// list of everyone selects the members shown, which is what the server saves.
	window.moveMembers = function (from, to) {
		var source = element(from), target = element(to), moved = [];
		for (var i = 0; i < source.options.length; i++) { if (source.options[i].selected) { moved.push(source.options[i]); } }
		for (var j = 0; j < moved.length; j++) { moved[j].selected = false; target.appendChild(moved[j]); }
	};
	window.selectMembers = function (shown, all) {
		var names = {}, options = element(shown).options, everyone = element(all).options;
		for (var i = 0; i < options.length; i++) { names[options[i].value] = true; options[i].selected = false; }
		for (var j = 0; j < everyone.length; j++) { everyone[j].selected = names[everyone[j].value] === true; }
	};
	// A rep's primary group: the group chosen among those shown takes the primary's boxes (its name and
	// identifier), and the former primary, if there was one, goes back among the groups shown.
	window.setPrimaryMember = function (shown, name, id) {
		var list = element(shown), chosen = list.options[list.selectedIndex], nameBox = element(name), idBox = element(id);
		if (!chosen) { return; }
		if (idBox.value && idBox.value != '0') { list.appendChild(new Option(nameBox.value, idBox.value)); }
		nameBox.value = chosen.text;
		idBox.value = chosen.value;
		list.removeChild(chosen);
	};
	// Menu items written with a menu to close after their action ("…; HideMenu('Help', 'ctl00_menu')",
	// FenvoliaRadMenuItem): the item of that text in that menu closes its list until the pointer
	// leaves it.
	window.HideMenu = function (itemName, menu) {
		var m = document.getElementById(menu), links = m ? m.querySelectorAll('li > a, li > span') : [];
		for (var i = 0; i < links.length; i++) {
			var li = links[i].parentNode, list = li.getElementsByTagName('ul')[0];
			if (list && links[i].textContent.replace(/^\s+|\s+$/g, '') == itemName) {
				list.style.display = 'none';
				li.addEventListener('mouseleave', function show() { this.getElementsByTagName('ul')[0].style.display = ''; this.removeEventListener('mouseleave', show); });
			}
		}
	};
	// The date pickers hand the chosen date to the field named by TargetField in the opener.
	window.returnDate = function (date) {
		var target = document.getElementById('txtTargetField');
		var time = document.getElementById('txtStartTimeHr');
		if (time) { date += ' ' + time.value + ':' + document.getElementById('txtStartTimeMn').value + ' ' + document.getElementById('txtStartTimeDayPart').value; }
		if (window.opener && target) { var field = window.opener.document.getElementById(target.value); if (field) { field.value = date; } }
		window.close();
	};
	// The work-item pages (Incident/, Problem/, Change/, Purchase/ Default.aspx): their menus and
	// toolbars ("javascript:WorkItem.addWorkItems(…)", "javascript:useTemplate()", …) open the
	// dialogs below with the values the page keeps in its hidden fields, and the dialogs hand their
	// choice back through the page's hidden fields and a postback.
	// The work item of the page's folder ('' elsewhere); the pages and dialogs outside those folders act for an incident.
	function pageKind() { return ((/\/(Incident|Problem|Change|Purchase)\//i.exec(window.location.pathname) || [, ''])[1]).toLowerCase(); }
	function kind() { return pageKind() || 'incident'; }
	var kindName = { incident: 'Incident', problem: 'Problem', change: 'Change', purchase: 'Purchase' };
	function element(id) { return document.getElementById(id) || document.querySelector('[id$="' + id + '"]'); }
	function setField(id, value) { var el = element(id); if (el) { el.value = value; } return el; }
	function itemId() { return field('uxHiddenField_Identifier') || WorkItem.id(); }
	function number() { return field('uxHiddenField_Number'); }
	// Posts the page back so the server reads the hidden field just set (its ValueChanged handler).
	function postBack(el) {
		if (window.__doPostBack) { __doPostBack(el && el.name ? el.name : '', ''); } else { document.forms[0].submit(); }
	}
	function click(id) { var b = element(id); if (b) { b.click(); } return b; }
	// A dialog whose choice comes back through doReturn (its opener's handler, kept until then).
	function pick(url, w, h, handler) { window.cSupportReturn = handler; return open(url, w, h); }
	window.doReturn = function () { toOpener(arguments); window.close(); };
	// The related-documents list (Common/dialogs/ViewRelatedDocuments.aspx) of a view and its key.
	function related(view, params) {
		var url = root + 'Common/dialogs/ViewRelatedDocuments.aspx?View=' + encodeURIComponent(view);
		for (var k in params) { if (params[k] !== undefined && params[k] !== null) { url += '&' + k + '=' + encodeURIComponent(params[k]); } }
		return cSupport.openWindow(url, 700, 400, null);
	}
	var statusName = { '1': 'OPEN', '2': 'CLOSED', '4': 'SUSPENDED', '8': 'REOPENED', 'ALL': 'ALL' };
	// The entry the page shows: the customer's and company's pages carry it as ID.
	function customerId() { return field('uxHiddenField_CustomerId') || (/\/Customer\//i.test(window.location.pathname) ? query('ID') : ''); }
	function companyId() { return field('uxHiddenField_CompanyId') || field('txtCompanyID') || (/\/Company\//i.test(window.location.pathname) ? query('ID') : ''); }
	function categoryId() { return field('uxHiddenField_PreviousCategoryId'); }
	// Save and Save and Close Window: the page's own buttons, once the fields that the save needs
	// are filled: the incident's customer and description, the problem's and purchase's short
	// description, the change's reason, the short description where the incident settings require
	// it (uxHiddenField_ShortDescriptionRequired) and the custom number where its settings do
	// (uxHiddenField_RequireCustomNumberOnSave). A field switched off or not shown is not asked for.
	var requiredFields = {
		incident: [['uxFenvoliaEditor_Description_RadEditor2', 'a description']],
		problem: [['uxTextBox_ShortDescription', 'a short description']],
		change: [['uxTextBox_Reason', 'a reason']],
		purchase: [['uxTextBox_ShortDescription', 'a short description']]
	};
	// Other pages whose menus save through it (the product's) get the common checks only.
	WorkItem.HandleSave = function (close) {
		var k = pageKind(), need = (requiredFields[k] || []).slice(0);
		if (field('uxHiddenField_ShortDescriptionRequired') == 'true') { need.push(['uxTextBox_ShortDescription', 'a short description']); }
		if (field('uxHiddenField_RequireCustomNumberOnSave') == 'true') { need.push(['uxTextBoxCustomNumber', 'a number']); }
		if (k == 'incident' && !(parseInt(field('uxHiddenField_CustomerId'), 10) > 0)) { alert('Please select a customer before saving.'); return; }
		for (var i = 0; i < need.length; i++) {
			var el = element(need[i][0]);
			if (el && !el.disabled && !/\S/.test(el.value.replace(/<[^>]*>|&nbsp;/g, ''))) {
				alert('Please enter ' + need[i][1] + ' before saving.');
				try { el.focus(); } catch (e) { }
				return;
			}
		}
		click(String(close) == 'true' ? 'uxButton_SaveAndClose' : 'uxButton_Save');
	};
	// Associate existing work items: the work-item picker, given the types, the identifiers the
	// field already holds and the filters (status, customer, company, category, status key, key);
	// its OK puts the chosen identifiers into the page's "New" field beside the given one
	// (uxHiddenField_RelatedIncidentIds → uxHiddenField_NewRelatedIncidentIds), or the field itself.
	WorkItem.addWorkItems = function (fieldId, parentType, childType, multi, filterStatus, filterCustomer, filterCompany, filterCategory, filterStatusKey, filterKey) {
		var url = root + 'Common/dialogs/SelectWorkItem.aspx?ParentEntityType=' + parentType + '&ChildrenEntityType=' + childType +
			'&IsMultiSelect=' + (multi !== false) + '&PreSelectedIDs=' + encodeURIComponent((element(fieldId) || {}).value || '');
		var filters = { FilterStatus: filterStatus, FilterCustomer: filterCustomer, FilterCompany: filterCompany, FilterCategory: filterCategory, FilterStatusKey: filterStatusKey, FilterKey: filterKey };
		for (var f in filters) { if (filters[f] !== undefined) { url += '&' + f + '=' + encodeURIComponent(filters[f]); } }
		return pick(url, 800, 550, function (ids) {
			var target = element(fieldId.replace(/_(Related|Associated)/, '_New$1')) || element(fieldId);
			target.value = ids;
			postBack(target);
		});
	};
	// New correspondence for the work item (the template choice, then the editor), to a rep's
	// address when given.
	WorkItem.sendEmail = function (type, customer, repEmail) {
		var t = kindName[(type || kind()).toLowerCase()];
		var url = root + 'Correspondence/dialogs/CreateCorrespondence.aspx?' + t + 'ID=' + encodeURIComponent(itemId());
		if (t == 'Incident' || customer) { url += '&CustomerID=' + encodeURIComponent(customer || customerId()); }
		if (repEmail) { url += '&RepEmail=' + encodeURIComponent(repEmail); }
		return open(url, 500, 400);
	};
	// The View links of the customer, company and rep details (CustomerOrCompanyOrRepInfo): the
	// customer's or company's page, the rep's details (its e-mail links off while the work item is new).
	WorkItem.openViewCustomerDetails = function (id) { return cSupport.openWindow(root + 'Customer/Default.aspx?ID=' + encodeURIComponent(id), 795, 558, null); };
	WorkItem.openViewCompanyDetails = function (id) { return cSupport.openWindow(root + 'Company/Default.aspx?ID=' + encodeURIComponent(id), 795, 558, null); };
	WorkItem.openViewRepDetails = function (id) {
		return open(root + 'Incident/dialogs/ViewRepDetails.aspx?RepID=' + encodeURIComponent(id) + (parseInt(itemId(), 10) > 0 ? '' : '&IsNewIncident=true'), 450, 400);
	};
	WorkItem.initiateApproval = function () { click('uxButton_InitiateApprovals'); };
	WorkItem.initiateAdHocApproval = function () {
		var p = { incident: 'ID', change: 'ChangeID', purchase: 'PurchaseID' }[kind()];
		return open(root + 'Incident/dialogs/AdHocApprovals.aspx?' + p + '=' + encodeURIComponent(itemId()), 750, 550);
	};
	WorkItem.changeGroup = function () { return open(root + 'Incident/dialogs/SelectGroup.aspx?RepIdentifier=' + encodeURIComponent(field('uxHiddenField_AssigneeId')), 400, 350); };
	// The service contracts of the work item's customer and company.
	WorkItem.selectNewServiceContract = function (entityType) {
		return open(root + 'Common/dialogs/SelectServiceContract.aspx?EntityType=' + entityType + '&CustomerId=' + encodeURIComponent(field('uxHiddenField_CustomerId')) + '&CompanyId=' + encodeURIComponent(field('uxHiddenField_CompanyId')), 750, 450);
	};
	WorkItem.openPurchaseRequest = function (type, id) { return window.open(root + 'Purchase/Default.aspx?' + type + 'ID=' + encodeURIComponent(id) + '&' + type + 'Number=' + encodeURIComponent(number())); };
	WorkItem.selectCustomer = function (source, prompt) { return open(root + 'Common/dialogs/SelectCustomer.aspx?source=' + encodeURIComponent(source || kind()) + (prompt ? '&prompt=' + prompt : ''), 750, 550); };
	WorkItem.checkKnowledge = function () { return related('RELATED_KNOWLEDGE_ENTRIES', { Key: categoryId() }); };
	// Open, closed or all incidents, problems or changes of the work item's category ('OPEN', 'INCIDENTS_').
	WorkItem.findWorkItemsForCategory = function (status, prefix) { return related('CATEGORY_' + prefix + status, { Key: categoryId() }); };
	WorkItem.viewCorrespondence = function (type, id) { return related('CORRESPONDENCE_' + type.toUpperCase(), { Key: id }); };
	// The work items a change of the problem or change left alone, "id:type;…", and why.
	WorkItem.showUnaffectedWorkItems = function (items, name) { return related('UNAFFECTED_WORKITEMS', { UnaffectedWorkItems: items, DisplayValue: name }); };
	// The routing dialog for an incident, problem or change; with commentsOnly it asks for the route's comments.
	WorkItem.routeWorkItem = function (type, commentsOnly, slaId, id) {
		var url = root + 'Common/dialogs/Route.aspx?' + (type == 'incident' ? '' : (type == 'problem' ? 'ProblemRoute' : 'ChangeRoute') + '=true&') + 'WorkItemID=' + encodeURIComponent(id) +
			'&CurrentAssigneeID=' + encodeURIComponent(field('uxHiddenField_AssigneeId') || 0) + (slaId != null ? '&EffectiveSLAID=' + slaId : '') + (commentsOnly ? '&RouteCommentsOnly=true' : '');
		return open(url, 600, 500);
	};
	// The Route toolbar button and menu item: the routing dialog for the work item and its category.
	window.ToggleRouteTreeView = function () {
		var k = kind(), url = root + 'Common/dialogs/Route.aspx?WorkItemID=' + encodeURIComponent(itemId()) + '&CurrentAssigneeID=' + encodeURIComponent(field('uxHiddenField_AssigneeId') || 0);
		if (k != 'incident') { url += '&' + kindName[k] + 'Route=true'; }
		if (categoryId()) { url += '&CategoryID=' + encodeURIComponent(categoryId()); }
		if (field('uxHiddenField_EffectiveSLAId')) { url += '&EffectiveSLAID=' + encodeURIComponent(field('uxHiddenField_EffectiveSLAId')); }
		return open(url, 600, 500);
	};
	// Templates: incident, change (of a type, or all), purchase; hierarchy (workflow) templates.
	window.useTemplate = function (changeType) {
		var k = kind(), url = root + 'Incident/dialogs/UseTemplate.aspx?' + kindName[k] + 'Number=' + encodeURIComponent(number());
		if (changeType) { url += '&ChangeType=' + encodeURIComponent(changeType); }
		return open(url, 600, 450);
	};
	window.useWorkflowTemplate = function () { return open(root + 'Incident/dialogs/UseWorkflowTemplate.aspx?' + kindName[kind()] + 'Number=' + encodeURIComponent(number()), 600, 450); };
	window.overrideData = function () {
		var page = { incident: 'Incident/dialogs/DataOverride.aspx', change: 'Change/dialogs/DataOverrideChange.aspx', problem: 'Problem/dialogs/DataOverrideProblem.aspx' }[kind()];
		return open(root + page + '?ID=' + encodeURIComponent(itemId()), 650, 550);
	};
	// The incident's schedule: a scheduled incident's dialog starts from the schedule it has.
	var scheduleFields = ['ScheduleType', 'StartDate', 'WarningInterval', 'GenerationInterval', 'EndAfter', 'EndDate', 'RecurrenceType', 'ScheduleData1', 'ScheduleData2', 'ScheduleData3', 'StatusIdentifier', 'CloseStatusIdentifier'];
	window.scheduleTicket = function (id, scheduled) {
		var url = root + 'Incident/dialogs/ScheduleIncident.aspx?IncidentId=' + encodeURIComponent(id);
		if (scheduled) { for (var i = 0; i < scheduleFields.length; i++) { url += '&' + scheduleFields[i] + '=' + encodeURIComponent(field('uxHiddenField_' + scheduleFields[i])); } }
		return open(url, 600, 500);
	};
	// A customer chosen in the incident's add-customer or remove-customer list is added to or taken
	// off the incident by the dialog's own button.
	window.selectIncidentCustomer = function (id) { setField('txtCustomerID', id); click(element('btnAddAdditionalCustomer') ? 'btnAddAdditionalCustomer' : 'btnRemoveCustomer'); };
	window.addAdditionalCustomer = function () { return open(root + 'Incident/dialogs/AddCustomer.aspx?IncidentNumber=' + encodeURIComponent(number()) + '&CustomerIDToExclude=' + encodeURIComponent(field('uxHiddenField_CustomerId')), 750, 550); };
	window.removeAdditionalCustomer = function () { return open(root + 'Incident/dialogs/RemoveCustomer.aspx?IncidentNumber=' + encodeURIComponent(number()), 500, 400); };
	window.viewAdditionalCustomers = function () { return related('RELATED_CUSTOMER_ENTRIES', { Key: number() }); };
	window.hideAdditionalCustomersMenu = function () { var m = element('uxRadContextMenu_AdditionalCustomers'); if (m) { m.style.display = 'none'; } };
	// A change's place in its hierarchy: 'parent' (with its dependants), 'children', 'self'.
	window.removeFromHierarchy = function (what) { postBack(setField('uxHiddenField_RemoveFromHierarchy', { parent: '1', children: '2', self: '3' }[what])); };
	// Disassociate Problem on the change (associateProblem(false)): "-1" removes the change's
	// problem. From the related-documents list (a purchase's problems) the ticked problems.
	window.associateProblem = function (ids) {
		if (ids === false) { postBack(setField('uxHiddenField_RelatedProblemId', '-1')); } else { relateTo(['uxHiddenField_NewAssociatedProblemIds'], ids); }
	};
	// Close From Associated Problem: the problem's closing status, and the problem's workaround
	// goes into the resolution when the incident is saved.
	window.closeFromRelatedProblem = function () {
		var list = element('uxDropDownList_IncidentStatus');
		if (list) { list.selectedIndex = parseInt(field('uxHiddenField_IndexProblemCloseStatus'), 10); }
		setField('uxHiddenField_ClosedFromProblem', 'true');
		WorkItem.HandleSave('false');
	};
	window.closeRelatedIncidents = function () { click('uxButton_PromptCloseRelatedIncidents'); };
	window.openRelatedProblem = function (id) { return window.open(root + 'Problem/Default.aspx?IncidentID=' + encodeURIComponent(id) + '&IncidentNumber=' + encodeURIComponent(number())); };
	window.openChangeRequest = function (id) { return window.open(root + 'Change/Default.aspx?IncidentID=' + encodeURIComponent(id) + '&IncidentNumber=' + encodeURIComponent(number())); };
	window.openEffectiveSLA = function (id) { return open(root + 'Incident/dialogs/EffectiveSla.aspx?ID=' + encodeURIComponent(id), 600, 500); };
	window.showSLAStatsWindow = function () {
		return open(root + 'Incident/dialogs/ViewSLAStats.aspx?IncidentID=' + encodeURIComponent(itemId()) + '&RouteCount=' + encodeURIComponent(field('uxHiddenField_RouteCount')) + '&EscalationCount=' + encodeURIComponent(field('uxHiddenField_EscalationsCount')), 600, 450);
	};
	window.showSurveySelectionDialog = function () {
		var url = root + 'Common/dialogs/SendSurvey.aspx?CustomerID=' + encodeURIComponent(customerId());
		if (/\/Incident\//i.test(window.location.pathname)) { url += '&IncidentID=' + encodeURIComponent(itemId()) + '&categoryID=' + encodeURIComponent(categoryId()); }
		return open(url, 500, 400);
	};
	// A new customer like this one (the customer's page) or like the incident's customer.
	window.CreateNewSimilarProfile = function () { return window.open(root + 'Customer/Default.aspx?SimilarProfile=True&ID=' + encodeURIComponent(query('ID'))); };
	window.CreateSimilarCustomerProfile = function () { return window.open(root + 'Customer/Default.aspx?SimilarProfile=True&ID=' + encodeURIComponent(field('uxHiddenField_CustomerId'))); };
	// The Find and View menus of the incident, customer, company and asset pages.
	function byCustomer(noun, by, status, key, name) {
		var s = statusName[status] || status, view = {
			BY_CUSTOMER: s + '_CUSTOMER_' + noun, BY_COMPANY: s + '_CUST_' + noun + '_BY_COMPANY',
			BY_LOCATION: s + '_CUST_' + noun + '_BY_LOC', BY_DEPARTMENT: s + '_CUST_' + noun + '_BY_DEPT'
		}[by];
		// The customer's page gives no values: its customer, company (by identifier), location, department.
		var text = field({ BY_COMPANY: 'txtCompany', BY_LOCATION: 'txtLocation', BY_DEPARTMENT: 'txtDepartment' }[by]);
		if (key === undefined) { key = by == 'BY_CUSTOMER' ? customerId() : (by == 'BY_COMPANY' ? companyId() : text); }
		return related(view, { Key: key, DisplayValue: name !== undefined ? name : (by == 'BY_CUSTOMER' ? null : (by == 'BY_COMPANY' ? text : key)) });
	}
	window.viewIncidentsForCustomer = function (by, status, key, name) { return byCustomer('INCIDENTS', by, status, key, name); };
	window.viewChangesForCustomer = function (by, status, key, name) { return byCustomer('CHANGES', by, status, key, name); };
	window.viewIncidentsForCompany = function (status) { return related((statusName[status] || status) + '_CUST_INCIDENTS_BY_COMPANY', { Key: companyId(), DisplayValue: field('txtName') }); };
	window.viewIncidentsForAsset = function (status, assetId) { return related((statusName[status] || status) + '_ASSET_INCIDENTS', { Key: assetId }); };
	window.viewOpenIncidentsForAsset = function () { return related('OPEN_ASSET_INCIDENTS', { Key: query('ID') }); };
	window.viewCorrespondence = function (view, key) { return related(view, { Key: key }); };
	window.viewCorrespondenceForCustomer = function () { return related('CORRESPONDENCE_CUSTOMER', { Key: customerId() }); };
	window.viewCorrespondenceForCompany = function () { return related('COMPANY_CORRESPONDENCE', { Key: companyId() }); };
	window.viewCustomersForCompany = function () { return related('CUSTOMERS_FOR_COMPANY', { Key: companyId() }); };
	window.viewAssetsForCustomer = function () { return related('CUSTOMER_ASSETS', { Key: customerId() }); };
	window.viewAssetsForCompany = function () { return related('COMPANY_ASSETS', { Key: companyId() }); };
	window.viewAssetRecord = function () { return related('INCIDENT_ASSETS', { Key: itemId(), Incident: itemId() }); };
	window.viewCustomerRecord = function () { return cSupport.openWindow(root + 'Customer/Default.aspx?ID=' + encodeURIComponent(customerId()), 795, 558, null); };
	window.viewCompanyRecord = function () { return cSupport.openWindow(root + 'Company/Default.aspx?ID=' + encodeURIComponent(companyId()), 795, 558, null); };
	// Rows of the related-documents lists (ViewRelatedDocuments.aspx's RowClick) and links in the
	// delete and hierarchy dialogs: each opens its entry, by its identifier, in a window of its own.
	function entry(page) { return function (id) { return cSupport.openWindow(root + page + encodeURIComponent(id), 1050, 558, null); }; }
	window.openIncident = entry('Incident/Default.aspx?ID=');
	window.openProblem = entry('Problem/Default.aspx?ID=');
	window.openChange = entry('Change/Default.aspx?ID=');
	window.openCorrespondenceEntry = entry('Correspondence/Default.aspx?ID=');
	window.openCustomerEntry = entry('Customer/Default.aspx?ID=');
	window.openKBEntry = entry('KBase/KnowledgeEntry.aspx?ID=');
	window.openAssetEntry = window.openAsset_Customer = entry('Asset/Asset.aspx?ID=');
	// The work items a change left alone (NUMBER, TYPE, ID, REASON): TYPE is the entity's name.
	window.openWorkItem = function (number, type, id) { return entry(type + '/Default.aspx?ID=')(id); };
	// Lists that pick for their opener: the problem goes into the incident's problem field
	// (associate problem for the category) or the change's; a related incident joins the
	// opener's related incidents.
	function toOpenerField(id, value, append) {
		var o = window.opener, el = o ? o.document.querySelector('[id$="' + id + '"]') : null;
		if (!el) { return; }
		el.value = append && el.value ? el.value + ',' + value : value;
		if (o.__doPostBack) { o.__doPostBack(el.name, ''); } else { o.document.forms[0].submit(); }
	}
	window.ReturnProblemToCategory = function (id) { toOpenerField('txtProblemIdFromCategory', id); window.close(); };
	window.ReturnProblemToChange = function (id) { toOpenerField('uxHiddenField_NewRelatedProblemId', id); window.close(); };
	// The support rep picker (SelectSupportRep.aspx): a rep (with the group he is in) goes to the opener's
	// setDefaultOwner where it has one (the e-mail account's owner fields); in the change and problem
	// settings the row's rep becomes the default assignee that the save reads, and its name shows beside it.
	window.selectSupportRep = function (id, name, groupId, groupName) {
		if (window.opener && window.opener.setDefaultOwner) { window.opener.setDefaultOwner(id, name, groupId, groupName); window.close(); return; }
		var o = window.opener ? window.opener.document : null, field = o && o.querySelector('[id$="uxHiddenField_DefaultAssignee"]'), label = o && o.querySelector('[id$="uxLabel_DefaultAssignee"]');
		if (field) { field.value = id; }
		if (label) { label.innerText = name; }
		window.close();
	};
	// The related-documents list's OK with the ticked rows ("12,15,40"), or a row of the incidents
	// to relate one at a time: the opener's field of new related or associated items of that kind
	// (the incident page's related incidents take them in its list).
	function relateTo(names, ids) {
		var o = window.opener;
		for (var i = 0; o && i < names.length; i++) {
			if (o.document.querySelector('[id$="' + names[i] + '"]')) { toOpenerField(names[i], ids, names[i] == 'uxHiddenField_RelatedIncidentIds'); break; }
		}
		window.close();
	}
	window.relateIncident = function (ids) { relateTo(['uxHiddenField_NewRelatedIncidentIds', 'uxHiddenField_NewAssociatedIncidentIds', 'uxHiddenField_RelatedIncidentIds'], ids); };
	window.relateChange = function (ids) { relateTo(['uxHiddenField_NewRelatedChangeIds', 'uxHiddenField_NewAssociatedChangeIds'], ids); };
	window.associatePurchase = function (ids) { relateTo(['uxHiddenField_NewAssociatedPurchaseIds'], ids); };
	// A correspondence template tried on a work item: the preview page replaces the template's
	// tags in the opener's (the template's page) subject and body with the chosen item's values.
	function preview(flag) {
		return function (id, number, customerId) {
			var o = window.opener ? window.opener.document : document;
			var body = o.querySelector('[id$="txtBody"], [id$="txtMailBody"], textarea');
			var fields = { txtIncidentID: id, txtIncidentNumber: number || '', txtCustomerID: customerId || 0, txtSubject: (o.querySelector('[id$="txtSubject"]') || {}).value || '', txtMailBody: body ? body.value : '' };
			// The template's own fields as the preview shows them: from, copies, title, priority, its
			// attachments (by the template's guid) and who changed it when.
			var own = { txtFrom: 'txtFrom', txtCC: 'txtCC', txtBCC: 'txtBCC', txtTitle: 'txtTitle', txtPriority: 'drdPriority', templateGuid: 'txtTemplateGuid' };
			for (var f in own) { fields[f] = (o.querySelector('[id$="' + own[f] + '"]') || {}).value || ''; }
			fields.txtModifiedBy = (o.querySelector('[id$="lblModifiedByValue"]') || {}).innerText || '';
			fields.txtModifiedDate = (o.querySelector('[id$="lblModifyDateValue"]') || {}).innerText || '';
			var flags = ['Problem', 'Change', 'Purchase', 'ServiceContract', 'ConfigurationItem'];
			for (var i = 0; i < flags.length; i++) { fields['txtIs' + flags[i] + 'Preview'] = flags[i] == flag ? 'true' : 'false'; }
			postTo(root + 'Configuration/Options/CorrespondenceTemplatePreview.aspx', fields, 700, 550);
		};
	}
	// Posts the fields to a page in a window of its own.
	function postTo(url, fields, w, h) {
		var name = 'post' + new Date().getTime(), form = document.createElement('form');
		window.open('', name, 'width=' + w + ',height=' + h + ',resizable=yes,scrollbars=yes');
		form.method = 'post';
		form.action = url;
		form.target = name;
		for (var f in fields) { var input = document.createElement('input'); input.type = 'hidden'; input.name = f; input.value = fields[f]; form.appendChild(input); }
		document.body.appendChild(form);
		form.submit();
		document.body.removeChild(form);
	}
	window.openCorrespondenceTemplatePreview = preview(null);
	window.openCorrespondenceTemplatePreviewForProblem = preview('Problem');
	window.openCorrespondenceTemplatePreviewForChange = preview('Change');
	window.openCorrespondenceTemplatePreviewForPurchase = preview('Purchase');
	window.openCorrespondenceTemplatePreviewForServiceContract = preview('ServiceContract');
	window.openCorrespondenceTemplatePreviewForConfigurationItem = preview('ConfigurationItem');
	// The pickers' choices (customer, company or rep; asset; service contract or catalog; approval
	// cycle; configuration items; schedule) go to the handler their opener gave (pick); the work-item
	// pages' own pickers set the page's fields and post it back.
	function toOpener(args, fallback) {
		var o = window.opener, handler = (o && o.cSupportReturn) || window.cSupportReturn;
		if (handler) { handler.apply(null, args); } else if (o && fallback) { fallback(); }
	}
	// type: 1 customer, 2 company, 8 rep (EntityTypes); a customer's company is in companyField.
	window.returnCustomerOrRep = function (type, id, companyField) {
		toOpener(arguments, function () { if (type == 2) { companyTo(id); } else { toOpenerField(type == 1 ? 'uxHiddenField_CustomerId' : 'uxHiddenField_AssigneeId', id); } });
		window.close();
	};
	// Change Assignee's Group: the group chosen among the assignee's groups becomes the work item's,
	// which the page reads from its group field when it is posted back.
	window.returnGroup = function (id) {
		toOpener(arguments, function () { toOpenerField('uxHiddenField_GroupId', id); });
		window.close();
	};
	// A company for the opener: the customer's page keeps it in txtCompanyID and shows its name in
	// txtCompany; a work item in its company field.
	function companyTo(id, name) {
		var d = window.opener.document, text = d.querySelector('[id$="txtCompany"]');
		if (d.querySelector('[id$="txtCompanyID"]')) {
			d.querySelector('[id$="txtCompanyID"]').value = id;
			if (text && name !== undefined) { text.value = name; }
		} else { toOpenerField('uxHiddenField_CompanyId', id); }
	}
	// The company dialog's OK: the chosen or new company, or none ('', '').
	window.selectCompany = function (id, name) { toOpener(arguments, function () { companyTo(id, name); }); window.close(); };
	// The "select Company" links open the company picker: its choice goes to the customer page's
	// company fields (companyTo), or into the field named, posted back for its ValueChanged (the
	// company page's parent, the customer dialogs' company, the parent of the companies picked).
	window.pickCompany = function (fieldId) {
		return pick(root + 'Common/dialogs/selectCompany.aspx', 660, 350, fieldId ? function (id) { postBack(setField(fieldId, id)); } : null);
	};
	// The company page's "select Primary Contact" opens the customer picker: the customer chosen goes into
	// the field named, posted back for its ValueChanged.
	window.pickCustomer = function (fieldId) {
		return pick(root + 'Common/dialogs/SelectCustomer.aspx', 750, 550, function (type, id) { postBack(setField(fieldId, id)); });
	};
	// A purchase's and a purchase template's Recipient, Requested By and Bill To (role) open the customer-or-rep
	// picker for a purchase, which gives a customer (1) with the picker's element holding his company, or a rep
	// (8): it goes into the role's customer, company and rep fields (the others cleared), posted back (for the
	// template's ValueChanged; the purchase page reads them on every postback and shows the person).
	window.pickImportantPerson = function (role) {
		var picker = pick(root + 'Common/dialogs/SelectCustomerOrRep.aspx?source=purchase', 750, 550, function (type, id, companyField) {
			var company = type == 1 && picker ? picker.document.getElementById(companyField) : null;
			setField('uxHiddenField_Rep' + role + 'Id', type == 8 ? id : 0);
			setField('uxHiddenField_Customer' + role + 'CompanyId', company && company.value ? company.value : 0);
			postBack(setField('uxHiddenField_Customer' + role + 'Id', type == 1 ? id : 0));
		});
		return false;
	};
	// The service contract's Add Customer, Add Company, Add Asset and Add ... Contact open the picker for
	// several, given those the contract has (its Current field); the ones chosen (the answer at index,
	// the reps being the customer-or-rep picker's second) go into its New field, posted back for its
	// ValueChanged.
	window.addToServiceContract = function (dialog, currentId, newId, index) {
		return pick(root + 'Common/dialogs/' + dialog + encodeURIComponent(field(currentId)), 800, 550, function () { var ids = arguments[index || 0]; if (ids) { postBack(setField(newId, ids)); } });
	};
	// The customer page's additional e-mail addresses: Add puts the address, once its validators
	// pass, into the list as a chosen entry, which the list keeps when the page is posted; Cancel
	// clears it.
	window.addAdditionalEmailAddress = function () {
		if (window.Page_ClientValidate && !Page_ClientValidate('NewEmailAddress')) { return; }
		var box = element('uxTextBox_NewEmailAddress'), list = element('uxRadListBox_AdditionalEmailAddresses'), address = box.value.replace(/^\s+|\s+$/g, '');
		if (!address) { return; }
		var option = document.createElement('option');
		option.value = option.text = address; option.selected = true;
		list.appendChild(option); box.value = '';
	};
	window.cancelAdditionalEmailAddress = function () { setField('uxTextBox_NewEmailAddress', ''); };
	// A customer entered by hand in the customer picker, saved: its identifier is in txtCustomerID.
	window.finishNewCustomerEntry = function () { returnCustomerOrRep(1, field('txtCustomerID')); };
	window.returnAsset = function (type, id) { toOpener(arguments); };
	window.handleAssetSelection = function (ids, type, counts) { toOpener(arguments); };
	window.returnServiceContract = function (id) {
		toOpener(arguments, function () { toOpenerField('uxHiddenField_IsCourtesyTicket', 'false'); toOpenerField('uxHiddenField_ServiceContractId', id); });
	};
	// No contract to choose and no courtesy ticket allowed: the work item keeps none.
	window.returnNoServiceContractOrCourtesy = function () { returnServiceContract(0); window.close(); };
	// "catalog:entry" (entry 0 for the catalog itself).
	window.returnServiceCatalog = function (value) { toOpener(arguments); window.close(); };
	window.returnConfigurationItems = function (ids) { toOpener(arguments); window.close(); };
	window.handleAssociatedItemReturn = function (type, id) { toOpener(arguments); };
	window.returnNewAdHocApprovalCycle = function (id) { toOpener(arguments, function () { window.opener.location.reload(); }); window.close(); };
	// The incident's schedule (ScheduleIncident.aspx's OK) goes into the incident page's fields, and
	// the scheduled status becomes its status (the status list's setStatus adds it when missing).
	window.returnSchedule = function (type, start, warning, generation, endAfter, endDate, recurrence, count, data1, data2, data3, status, closeStatus, scheduledStatus, scheduledLabel) {
		var values = { ScheduleType: type, StartDate: start, WarningInterval: warning, GenerationInterval: generation, EndAfter: endAfter, EndDate: endDate, RecurrenceType: recurrence, OccuranceCount: count, ScheduleData1: data1, ScheduleData2: data2, ScheduleData3: data3, StatusIdentifier: status, CloseStatusIdentifier: closeStatus, LastStatus: scheduledStatus };
		var o = window.opener;
		if (o) {
			for (var k in values) { var el = o.document.querySelector('[id$="uxHiddenField_' + k + '"]'); if (el && values[k] !== undefined) { el.value = values[k]; } }
			if (o.setStatus) { o.setStatus(scheduledLabel, o.STATUS_TYPE_SCHEDULED, scheduledStatus); }
		}
		window.close();
	};
	// The customer, company and asset pages: Save submits the page, Save and Close Window marks the
	// save to close the window after it (the company page compares with "True", the others "true").
	// The software license profile page names its choice ('true' closes the window after the save) for
	// its uxHiddenField_SaveAndClose, and its save is uxButton_Save.
	window.handleSubmit = function (close) {
		if (close !== undefined) { setField('uxHiddenField_SaveAndClose', close); }
		if (!click('btnSubmit')) { click('uxButton_Save'); }
	};
	window.saveAndClose = function () { setField('txtSaveAndClose', /\/Company\//i.test(window.location.pathname) ? 'True' : 'true'); handleSubmit(); };
	// The asset page: a new asset (of a type chosen first; with the same owners), the asset's open
	// problems or changes, the owners' assets.
	window.openNewAsset = function (sameOwners) { return open(root + 'Asset/dialogs/SelectAssetType.aspx?Action=NewAsset' + (sameOwners ? '&CustomerID=' + encodeURIComponent(field('txtCustomerID')) : ''), 400, 450); };
	window.showOpenWorkItems = function (assetId, what) { return related('OPEN_ASSET_' + what, { Key: assetId }); };
	// The owners' assets: the asset folder's list, which takes the owners' identifiers as the page keeps them (comma-separated).
	window.viewAssetsForOwner = function () { return cSupport.openWindow(root + 'Asset/dialogs/RelatedDocuments.aspx?View=OPEN_ASSET_CUSTOMERS&Key=' + encodeURIComponent(field('txtCustomerID')), 700, 400, null); };
	// A template chosen in the template dialogs (txtID): the work item page applies it when its
	// template field changes. A change's template also gives the change its category (txtCategoryID),
	// whose picker's field the same postback reads.
	window.finishTemplateSelection = function () {
		var o = window.opener, category = field('txtChangeNumber') && o ? o.document.querySelector('[id$="CategorySelect_uxHiddenFieldCategoryID"]') : null;
		if (category) { category.value = field('txtCategoryID'); }
		toOpenerField('uxHiddenField_TemplateId', field('txtID'));
		window.close();
	};
	// Ad hoc approvals started: the work item that opened the dialog shows them.
	window.UpdateIncidentUI = window.UpdateChangeUI = window.UpdatePurchaseUI = function (id) {
		if (window.opener) { try { window.opener.location.reload(); } catch (e) { } }
		window.close();
	};
	// Reset Password on the customer's page (its end-user desktop password) and the rep's.
	window.ShowPasswordDialog = function (id) {
		return cSupport.openChangePassword(root + 'Common', /\/Customer\//i.test(window.location.pathname) ? 'CustEUDPassword' : 'RepLoginPassword', 0, id);
	};
	// New correspondence to the customer of the customer's page.
	window.sendEmail = function () { return open(root + 'Correspondence/dialogs/CreateCorrespondence.aspx?CustomerID=' + encodeURIComponent(customerId()), 500, 400); };
	// The event log page: an entry's message, and the days after which the database log purges
	// itself (its dialog hands the days back to the page's box).
	window.openDatabaseLogEvent = function (id) { return open(root + 'Configuration/Options/dialogs/DatabaseEventLogMessage.aspx?index=' + encodeURIComponent(id), 600, 450); };
	window.openWindowsLogEvent = function (id) { return open(root + 'Configuration/Options/dialogs/WindowsEventLogMessage.aspx?index=' + encodeURIComponent(id), 600, 450); };
	window.setDatabaseAutoPurge = function () { return open(root + 'Configuration/Options/dialogs/DatabaseEventPurge.aspx', 400, 250); };
	window.finishSave = function (days) {
		var o = window.opener, box = o ? o.document.querySelector('[id$="uxTextBox_AutoPurge"]') : null;
		if (box) { box.value = days; }
		window.close();
	};
	// A customer group's members: its customers or its companies.
	window.openGroupCustomers = entry('Customer/Default.aspx?ID=');
	window.openGroupCompanies = entry('Company/Default.aspx?ID=');
	// The attachment pages (asset, customer, knowledge entry, work item): an attachment's Delete
	// names it in txtEntryToDelete for the page's Delete Attachment.
	function deleteAttachment(id) { setField('txtEntryToDelete', id); click('btnDeleteAttachment'); }
	window.Attachments = { deleteAttachmentEntry: deleteAttachment };
	// The software license profile page: a new profile, and Delete, which posts the profile to the
	// delete dialog as the views' Delete action does (its identifier and the module, 17).
	window.openNewSoftwareLicense = function () { return cSupport.openWindow(root + 'Asset/SoftwareLicense.aspx', 1050, 558, null); };
	window.handleDelete = function () { postTo(root + 'Asset/dialogs/DeleteSoftwareLicense.aspx', { txtSelectedIdentifiers: query('ID'), txtModule: 17 }, 450, 250); };
	// The entry pages of customers, companies and assets, and of knowledge entries, headlines and
	// products (WorkItem.doDelete): Delete posts the entry (txtID, or the page's identifier) to the
	// folder's delete dialog as the views' Delete action does (its identifier and the module).
	// The dialog ends with ViewAction.complete, which calls its opener's handleRefresh: the
	// deleted entry's window then refreshes the window that opened it and closes.
	var deleteDialog = {
		customer: ['Customer/dialogs/Delete.aspx', 2], company: ['Company/dialogs/Delete.aspx', 3], asset: ['Asset/dialogs/Delete.aspx', 9],
		kbase: ['KBase/dialogs/Delete.aspx', 13], headlines: ['Headlines/dialogs/Delete.aspx', 12], product: ['Product/dialogs/Delete.aspx', 7]
	};
	function pageName() { return window.location.pathname.replace(/^.*\/([^\/]+\/[^\/]+)$/, '$1').toLowerCase(); }
	cSupport.doDelete = function () {
		var dialog = deleteDialog[pageName().split('/')[0]];
		window.handleRefresh = WorkItem.returnNewWorkItem;
		postTo(root + dialog[0], { txtSelectedIdentifiers: field('txtID') || itemId(), txtModule: dialog[1] }, 450, 250);
	};
	// Print on the entry pages: the print dialog of the page's folder for the entry (its id, which
	// PrintPage reads): the customer, company and knowledge entry (openPrintWindow), the asset, the
	// software license profile, the correspondence, a scan comparison (given) and a scan (dynamic or
	// inventory).
	var printDialog = {
		'customer/default.aspx': 'Customer/dialogs/Print.aspx', 'company/default.aspx': 'Company/dialogs/Print.aspx',
		'kbase/knowledgeentry.aspx': 'KBase/dialogs/Print.aspx', 'asset/asset.aspx': 'Asset/dialogs/Print.aspx',
		'asset/softwarelicense.aspx': 'Asset/dialogs/PrintSoftwareLicense.aspx', 'correspondence/default.aspx': 'Correspondence/dialogs/Print.aspx',
		'dialogs/assetscancomparison.aspx': 'Common/Asset/dialogs/PrintAssetScanComparison.aspx', 'dialogs/assetscanresults.aspx': 'Common/Asset/dialogs/PrintAssetScan.aspx'
	};
	window.doPrint = function (id) {
		var url = root + printDialog[pageName()] + '?id=' + encodeURIComponent(id !== undefined ? id : (field('txtID') || field('txtDynamicScanIdentifier') || field('txtInventoryScanIdentifier') || query('ID')));
		if (field('txtInventoryScanIdentifier')) { url += '&isInventoryScan=true'; }
		return open(url, 800, 600);
	};
	// The asset page's Scan...: the scan selector for this asset (its GUID and type).
	window.openNewScan = function () {
		return cSupport.openWindow(root + 'Common/Asset/dialogs/AssetScanSelector.aspx?assetGUID=' + encodeURIComponent(field('txtGUID') || field('txtAssetGUID')) + '&assetTypeID=' + encodeURIComponent(field('txtTypeID') || field('txtAssetTypeID')), 800, 600, null);
	};
	// The asset's scan lists (DynamicAssetScans.aspx, InventoryAssetScans.aspx): a scan opens in its results window.
	window.openDynamicScan = function (id) { return cSupport.openWindow(root + 'Common/Asset/dialogs/AssetScanResults.aspx?dynamicScanID=' + encodeURIComponent(id), 800, 600, null); };
	window.openInventoryScan = function (id) { return cSupport.openWindow(root + 'Common/Asset/dialogs/AssetScanResults.aspx?inventoryScanID=' + encodeURIComponent(id), 800, 600, null); };
	// The asset type dialog (Action=UpdateAsset): the asset page takes the chosen type and posts
	// back, so the page shows that type's fields.
	window.updateAssetType = function (id) { postBack(setField('txtTypeID', id)); };
	window.closewindow = function () { window.close(); };
	// The asset creation wizard: Next on the asset fields asks for the custom fields required on
	// save (CustomFields marks them requiredOnSave); each asset created from a purchase joins the
	// assets of the purchase page that opened the wizard.
	window.checkCustomFields = function () {
		var fields = document.querySelectorAll('.requiredOnSave, [requiredOnSave="True"]');
		for (var i = 0; i < fields.length; i++) {
			if (!fields[i].value.replace(/^\s+|\s+$/g, '')) {
				alert('Please complete the required custom fields.');
				fields[i].focus();
				return false;
			}
		}
		return true;
	};
	window.handleAssetCreation = function (id) {
		var viewer = window.opener && window.opener.AssetViewer;
		if (!viewer) { return; }
		var ids = viewer.field('uxHiddenField_AssetIds');
		ids.value = ids.value ? ids.value + ',' + id : id;
		viewer.field('uxButton_Refresh').click();
	};
	// A dependent change saved with a new workflow: the parent change that opened it keeps the
	// workflow's identifier for its own next save.
	window.updateParentWorkflow = function (id) {
		var o = window.opener, el = o ? o.document.querySelector('[id$="uxHiddenField_WorkflowHierarchyId"]') : null;
		if (el) { el.value = id; }
	};
	// The data override dialogs of incidents, changes and problems. Save: closing an item that has
	// open children asks for the resolution they close with (Cancel leaves them open,
	// "<<FENVOLIA:NULL>>"). Status lists hold "type:id" values (STATUS_TYPE_CLOSED, written by the list).
	window.doSave = function (close) {
		setField('txtSaveAndClose', close ? 'true' : 'false');
		var status = element('ddlStatus'), resolutions = null;
		var closing = status && status.selectedIndex >= 0 && status.value.split(':')[0] == window.STATUS_TYPE_CLOSED && status.options[status.selectedIndex].text != field('txtPreStatus');
		if (closing && field('txtHasChildTickets') == 'true') {
			resolutions = prompt('The open child items will be closed as well. Enter their resolution, or Cancel to leave them open:', '');
		}
		setField('txtChildTicketResolutions', resolutions === null ? '<<FENVOLIA:NULL>>' : resolutions);
		click('btnSubmit');
	};
	// The item is pending approval and its status changed: OK cancels the approval (closing it) or
	// keeps it, and saves; Cancel puts the status back.
	window.handleStatusChange = function (closing) {
		if (confirm(closing ? 'This item is pending approval. Closing it cancels its approval. Continue?' : 'This item is pending approval. Change its status?')) {
			click('uxButton_StatusChange');
			return;
		}
		var status = element('ddlStatus');
		for (var i = 0; status && i < status.options.length; i++) { if (status.options[i].text == field('txtPreStatus')) { status.selectedIndex = i; } }
	};
	// Go To Incident / Problem: the item's own page shows the overridden data; the dialog closes.
	function returnTo(folder, openIt) {
		var o = window.opener;
		if (o && !o.closed && new RegExp('\\/' + folder + '\\/', 'i').test(o.location.pathname)) { o.location.reload(); o.focus(); } else { openIt(field('uxHiddenField_Identifier')); }
		window.close();
	}
	window.ReturnToIncident = function () { returnTo('Incident', openIncident); };
	window.ReturnToProblem = function () { returnTo('Problem', openProblem); };
	// The change schedule's date search: the end date counts only for Between (3).
	window.HandleDateSearchTypeChange = function () {
		var type = element('uxDropDownList_DateSearchType'), end = element('uxDatePicker_EndDate');
		if (type && end) { end.style.display = type.value == '3' ? '' : 'none'; }
	};
	// The scan comparison: Save asks for its title; Delete (the button confirms it); a new
	// comparison in this window.
	window.saveComparison = function (close) {
		var title = prompt('Title of the scan comparison:', field('uxHiddenField_ComparisonName'));
		if (title === null) { return; }
		setField('uxHiddenField_ComparisonName', title);
		setField('uxHiddenField_SaveAndClose', close ? 'true' : 'false');
		click('uxButton_Save');
	};
	window.deleteComparison = function () { click('uxButton_Delete'); };
	window.openNewComparison = function () { window.location.href = root + 'Common/Asset/dialogs/AssetScanComparison.aspx'; };
	// The scan results: Save asks for the scan's title; Attach and Detach name the asset (flag,
	// GUID) and the work item (flag) for the page's buttons; Attach to Asset... picks an asset of
	// a PC type; Delete; a comparison with this scan.
	function scanTitle() { return prompt('Title of the scan:', field('txtTitle')); }
	window.saveDynamicScan = function (close) {
		var title = scanTitle();
		if (title === null) { return; }
		setField('txtTitle', title);
		setField('txtSaveAndClose', close ? 'true' : 'false');
		click('btnSaveDynamicScan');
	};
	window.attachScan = function (toAsset, toWorkItem, guid) {
		var title = scanTitle();
		if (title === null) { return; }
		setField('txtTitle', title);
		setField('txtAttachToAsset', String(toAsset));
		setField('txtAttachToIncident', String(toWorkItem));
		setField('txtAssetGuidToAttach', guid);
		click('btnAttach');
	};
	window.detachScan = function (fromAsset, fromWorkItem) {
		setField('txtDetachFromAsset', String(fromAsset));
		setField('txtDetachFromIncident', String(fromWorkItem));
		click('btnDetach');
	};
	window.deleteScan = function () { if (confirm('OK to delete this scan?')) { click('btnDelete'); } };
	window.findAssetToAttach = function () {
		return pick(root + 'Common/dialogs/SelectAsset.aspx?Type=-1&MultiSelect=false&PCTypesOnly=true', 800, 550, function (ids) { postBack(setField('uxHiddenField_AssetIdentifierToAttach', ids)); });
	};
	window.compareScan = function () {
		var url = root + 'Common/Asset/dialogs/AssetScanComparison.aspx?' + (field('txtInventoryScanIdentifier') ? 'inventoryScanID=' + field('txtInventoryScanIdentifier') : 'dynamicScanID=' + field('txtDynamicScanIdentifier'));
		return cSupport.openWindow(url + '&incidentNumber=' + encodeURIComponent(field('txtWorkItemNumber')) + '&assetGUIDs=' + encodeURIComponent(field('txtAssetGUID')), 800, 600, null);
	};
	// The scan selector: a section's Check All / Uncheck All; the asset type's default credentials
	// (the rep's own user and password are not asked for then).
	window.onSectionClick = function (table, checked) {
		var boxes = document.querySelectorAll('[id$="' + table + '"] input[type="checkbox"]');
		for (var i = 0; i < boxes.length; i++) { boxes[i].checked = checked; }
	};
	window.UseDefaultCredentials = function (use) {
		var yes = element('rbUseDefaultYes'), no = element('rbUseDefaultNo');
		if (yes) { yes.checked = use; }
		if (no) { no.checked = !use; }
		var boxes = [element('tbUser'), element('tbPass')];
		for (var i = 0; i < boxes.length; i++) { if (boxes[i]) { boxes[i].disabled = use; } }
	};
	// A work history note that added a product line to a purchase not saved yet: the purchase page
	// keeps the line among the products it inserts when saved (":12:40:") and shows it.
	window.updatePurchaseProductsFromWorkHistory = function (id) {
		var ids = element('uxHiddenField_PreInsertIds');
		if (!ids) { return; }
		ids.value = (ids.value || ':') + id + ':';
		postBack(ids);
	};
	// The work item deleted, the incidents related to it are deleted in the incident delete dialog,
	// in this window.
	window.deleteRelatedIncidents = function (ids) { window.location.href = root + 'Incident/dialogs/Delete.aspx?RelatedIds=' + encodeURIComponent(ids); };
	// The routing dialog's chosen rep and group (none: the load-balanced routing chooses one for each
	// item), from its list of reps. Routing several items (txtSelectedIdentifiers) routes them at
	// once; one work item is routed as the dialog's Finish routes it.
	window.setNewAssignee = function (id, groupId) {
		if (id) {
			setField('txtSelectedAssigneeID', id);
			setField('txtSelectedAssigneeGroupID', groupId);
		}
		if (field('txtSelectedIdentifiers')) { click('uxButton_MultiRoute'); } else if (id) { routeWorkItem(); }
	};
	// Finish or OK in the routing dialog: the route's comments are asked first where the work item's
	// agreement wants them (txtTakeRoutingComments; not when routing back to oneself, txtCurrentRepID),
	// then the chosen rep and group, the comments and the load-balancing reset go into the fields of
	// the work item that opened the dialog, whose Route button posts it back to show its new assignee.
	window.routeWorkItem = function () {
		var comment = element('txtRoutingComment');
		if (field('txtTakeRoutingComments') == 'true' && !element('btnCommentCancel') && field('txtCurrentRepID') != field('txtSelectedAssigneeID')) {
			click('btnShowRoutingComments');
			return;
		}
		var o = window.opener;
		if (o) {
			var values = { AssigneeId: field('txtSelectedAssigneeID'), GroupId: field('txtSelectedAssigneeGroupID'), RoutingComments: comment ? comment.value : '', ClearLoadBalRouteHistory: field('txtClearLoadBalRouteHistory') };
			for (var k in values) { var el = o.document.querySelector('[id$="uxHiddenField_' + k + '"]'); if (el) { el.value = values[k]; } }
			var route = o.document.querySelector('[id$="uxButton_Route"]');
			if (route) { route.click(); } else if (o.__doPostBack) { o.__doPostBack('', ''); }
		}
		window.close();
	};
	// Pages and dialogs whose content takes the height of the window below it: the work item's
	// tabs, the pickers' lists.
	function fitToWindow(id) {
		var el = element(id);
		if (el) { el.style.height = Math.max(window.innerHeight - el.getBoundingClientRect().top - 10, 0) + 'px'; el.style.overflow = 'auto'; }
	}
	window.resizeIncident = window.resizeServiceContract = window.ResizeFaq = window.ResizeHeadline = function () { fitToWindow('uxRadMultiPage'); };
	window.ResizeSelectCustomers = function () { fitToWindow('uxPanel_ExistingCustomer'); };
	window.ResizeAssetGridWrapper = function () { fitToWindow('uxDiv_GridViewWrapper'); };
	// The company dialog's new company exists already (its identifier is in txtCompanyID): OK takes
	// that company.
	window.handleDuplicateCompany = function () {
		if (confirm('A company of this name exists already. Select that company?')) { selectCompany(field('txtCompanyID'), field('txtCompanyName')); }
	};
	// The customer dialog opens with the cursor in its search box, or in the new customer's name.
	window.handleLoad = function () {
		var box = element('uxTextBox_CustomerSearch') || element('txtCustomerFirstName');
		if (box) { box.focus(); }
	};
	// The company's groups were applied to its customers: a customer's page that opened this
	// company shows its groups again.
	window.updateCustomerGroups = function () {
		var o = window.opener;
		if (o && !o.closed && /\/Customer\//i.test(o.location.pathname)) { o.location.reload(); }
	};
	// The customer's end-user desktop access was taken away while the customer approves in
	// approval cycles: OK saves anyway.
	window.ConfirmRevokeEudAccess = function () {
		if (confirm('This customer is an approver in approval cycles and will no longer be able to approve from the end user desktop. Save anyway?')) {
			setField('uxHiddenField_IsEudAccesRevokeOk', 'true');
			handleSubmit();
		}
	};
	// A customer created from an incident (source=incident) becomes the incident's customer.
	window.ImportCustomerProfile = function () { toOpenerField('uxHiddenField_CustomerId', field('txtID')); };
	// The ad hoc approvers of an incident and the approval cycles: customers as approvers while the
	// end user desktop is off, or customers not approved to use it (their names), are confirmed
	// and the cycle saved again.
	window.IsDisabledEudOk = function () {
		if (confirm('The end user desktop is disabled, so customers cannot approve from it. Save anyway?')) {
			setField('uxHiddenField_IsDisabledEudOk', 'true');
			click('uxButton_Save');
		}
	};
	window.ConfirmEudAccessGrant = function (names) {
		if (confirm('These customers are not allowed to use the end user desktop and will be given access to approve:\r\n' + names + 'Continue?')) {
			setField('uxHiddenField_IsEudAccesGrantOk', 'true');
			click('uxButton_Save');
		}
	};
	// A new ad hoc cycle from the chosen one: its approvers dialog saves a copy, and the approval
	// starts with that copy.
	window.createNewCycle = function (id) {
		return pick(root + 'Incident/dialogs/AdHocApprovalCustomApprovers.aspx?ID=' + encodeURIComponent(id), 750, 550, function (newId) {
			setField('uxHiddenField_NewCycleIdentifier', newId);
			click('uxButton_InitiateApproval');
		});
	};
	// The incident's additional customers: a customer added in the dialog is counted on the
	// incident page; the dialog keeps the search field last used (a cookie).
	window.handleCustomerSelection = function () {
		var o = window.opener, button = o ? o.document.querySelector('[id$="uxButton_AdditionalCustomers"]') : null;
		if (button) { button.click(); }
	};
	window.saveSearchField = function () {
		var list = element('ddlSearchFields');
		if (list) { document.cookie = 'AddCustomerSearchField=' + encodeURIComponent(list.value) + '; path=/; max-age=2592000'; }
	};
	window.selectPreferredSearchField = function () {
		var list = element('ddlSearchFields'), m = /(?:^|;\s*)AddCustomerSearchField=([^;]*)/.exec(document.cookie);
		if (list && m) { list.value = decodeURIComponent(m[1]); }
	};
	// The correspondence page: a tag ("<Current Date>") goes into the mail at the cursor; Preview
	// posts the mail to this page in a window of its own (txtIsPreview); Resend makes a new mail of
	// this one; a correspondence link of a history opens it.
	window.handleTagSelection = function (tag) {
		var body = document.querySelector('[id$="gwieMailBody_RadEditor2"]'), text = '&lt;' + tag + '&gt;';
		if (!body) { return; }
		var at = typeof body.selectionStart == 'number' ? body.selectionStart : body.value.length;
		body.value = body.value.slice(0, at) + text + body.value.slice(body.selectionEnd || at);
		body.focus();
	};
	function resubmit(fields, target) {
		var form = document.forms[0], saved = {};
		for (var f in fields) { saved[f] = field(f); setField(f, fields[f]); }
		form.target = target || '';
		form.submit();
		form.target = '';
		for (f in saved) { setField(f, saved[f]); }
	}
	window.OpenPreview = function () {
		var body = document.querySelector('[id$="gwieMailBody_RadEditor2"]');
		window.open('', 'CorrespondencePreview', 'width=795,height=558,resizable=yes,scrollbars=yes');
		resubmit({ txtIsPreview: 'True', txtIsInitialLoad: 'True', txtgwieMailBody: body ? body.value : '' }, 'CorrespondencePreview');
	};
	// Resend posts to the page with the item the mail was sent for, which Send sends it for again.
	window.resend = function () {
		var form = document.forms[0], items = ['Incident', 'Problem', 'Purchase', 'Change', 'ServiceContract', 'ConfigurationItem', 'Customer'];
		for (var i = 0; i < items.length; i++) {
			var id = field('txt' + items[i] + 'Id');
			if (id && id != '0') { form.action = root + 'Correspondence/Default.aspx?ID=' + encodeURIComponent(field('txtID')) + '&' + items[i] + 'ID=' + encodeURIComponent(id); break; }
		}
		resubmit({ txtIsResend: 'True', txtIsInitialLoad: 'True' });
	};
	// The template list of Send correspondence (CreateCorrespondence.aspx): the correspondence page
	// with the template chosen and the items the dialog was opened for; the dialog closes.
	window.createCorrespondenceFromTemplate = function (id) {
		var url = root + 'Correspondence/Default.aspx?TemplateID=' + encodeURIComponent(id);
		var items = ['CustomerID', 'IncidentID', 'ProblemID', 'PurchaseID', 'ChangeID', 'ServiceContractID', 'ConfigurationItemID', 'RepEmail'];
		for (var i = 0; i < items.length; i++) { var v = field('txt' + items[i]); if (v) { url += '&' + items[i] + '=' + encodeURIComponent(v); } }
		cSupport.openWindow(url, 795, 558, 'CorrespondenceWindow');
		window.setTimeout(function () { self.close(); }, 100);
	};
	cSupport.openCorrespondence = openCorrespondenceEntry;
	// The incident page. Delete: the incident's delete dialog; once deleted, the incident's window
	// refreshes the window that opened it and closes (handleRefresh, as on the entry pages).
	window.doDelete = function () {
		window.handleRefresh = WorkItem.returnNewWorkItem;
		return open(root + 'Incident/dialogs/DeleteIncident.aspx?ID=' + encodeURIComponent(itemId()), 500, 295);
	};
	// Closing an incident with open child incidents: their resolution is asked for (required for a
	// workflow's children; otherwise Cancel leaves them open, "<<FENVOLIA:NULL>>"), and the save runs
	// again.
	function closeChildren(required) {
		var resolution = prompt('The open child incidents will be closed as well. Enter their resolution' + (required ? ':' : ', or Cancel to leave them open:'), '');
		if (required && !resolution) { return; }
		setField('uxHiddenField_ChildTicketResolutions', resolution === null ? '<<FENVOLIA:NULL>>' : resolution);
		WorkItem.HandleSave('false');
	}
	window.promptToCloseAllChildren = function () { closeChildren(false); };
	window.promptToCloseAllWorkflowChildren = function () { closeChildren(true); };
	// Remove From Hierarchy: the incident leaves its parent with its dependents (1), its dependents
	// leave it (2), or both (3).
	window.removeIncidentRelationship = function (what) { postBack(setField('uxHiddenField_DeleteRelationshipAction', { parent: '1', children: '2', self: '3' }[what])); };
	// The customer's and company's comments, when the incident's customer is chosen.
	window.showCustomerComments = function (comments) { if (comments) { alert(comments); } };
	// The asset prompt after the customer is chosen: the asset picker of the incident's assets.
	window.autoAssetPrompt = function () { return AssetViewer.selectAsset(); };
	// The template's call script, for the incident's category.
	window.displayTemplateCallScript = function () { return WorkItem.viewCallScript(COMMON_FILES_PATH, categoryId()); };
	// Search RightAnswers: the RightAnswers pages under the site (RightAnswers/declarations.inc),
	// given the search options of the configuration (CATS, DESC) and the incident's category and
	// short description.
	window.searchRightAnswers = function () {
		return open(root + 'RightAnswers/?Options=' + encodeURIComponent(field('uxHiddenField_RightAnswerOptions')) + '&Category=' + encodeURIComponent(field('uxHiddenField_CategoryText')) +
			'&Description=' + encodeURIComponent(field('uxTextBox_ShortDescription')), 800, 600);
	};
	// The knowledge entry's solution steps become the resolution of the work item that opened it.
	window.captureSolution = function () {
		var o = window.opener, steps = document.querySelector('[id$="uxTextBoxSteps_RadEditor2"]');
		var resolution = o ? o.document.querySelector('[id*="Resolution"][id$="RadEditor2"]') : null;
		if (!resolution || !steps) { return; }
		resolution.value = steps.value;
		var fromKbase = o.document.querySelector('[id$="txtSolutionFromKBASE"]');
		if (fromKbase) { fromKbase.value = 'true'; }
		window.close();
	};
	// The image upload dialog of the editors: its window (the window that opened it, and close);
	// the uploaded image's address goes to the editor that opened it.
	window.getRadWindow = function () { return { BrowserWindow: window.opener || window.parent, close: function () { window.close(); } }; };
	window.finishInsert = function (url) { toOpener(arguments); window.close(); };
	// The rep desktop's pages that have no script of their own: the dock's component pages (the
	// knowledge search, the chart viewer), the chart designer, the view's search dialog.
	// A dock's Configure command (TableDesktopContainer's toggleConfig_<component>) calls configure
	// on its component's page: the page's Configuration button shows or hides its settings panel.
	document.configure = function () { element('uxButton_Configuration').click(); };
	// A knowledge entry found by the knowledge search component opens in its own window.
	window.openKnowledge = window.openKBEntry;
	// A column or point of the chart (its index in aspNetChartClickThruValues, the chart's labels)
	// opens the chart's view filtered to it: the counted column, the label (commas as ":|:", and
	// encoded twice, as QueryViewer decodes it once more) and the date part.
	window.onAspNetChartClick = function (index) {
		return window.open(cSupportRoot + 'Desktop/ComponentPages/QueryViewer.aspx?FullScreen=true&QueryId=' + encodeURIComponent(field('uxHiddenField_QueryId')) +
			'&ChartFilterColumn=' + encodeURIComponent(field('uxHiddenField_ChartFilterColumn')) +
			'&ChartFilterValue=' + encodeURIComponent(encodeURIComponent(String(aspNetChartClickThruValues[index]).replace(/,/g, ':|:'))) +
			'&DatePart=' + encodeURIComponent(field('uxHiddenField_DatePart')));
	};
	// A chart's or gauge's Silverlight plug-in has loaded: the chart viewer needs no postback to show
	// it (uxHiddenField_NeedsSilverlightPostBack). Without the plug-in the browser shows the
	// page's SilverlightNotInstalledTemplate, whose link calls disableSilverlightCharts: the
	// page's own button turns the rep's Silverlight charts off and shows the charts again.
	window.onVisifireLoad = window.onGaugeLoad = function () {
		var needed = element('uxHiddenField_NeedsSilverlightPostBack');
		if (needed) { needed.value = 'false'; }
	};
	window.disableSilverlightCharts = function () { element('uxButton_DisableSilverlightCharts').click(); };
	// The view's search dialog (SearchView.aspx) hands its search (txtSQLQuery) and whether it
	// searches within the results to the dashboard's fields, whose change runs the search.
	window.returnSearch = function () {
		var o = window.opener, within = element('chkSearchWithinResults');
		var d = o.document, filter = d.querySelector('[id$="uxHiddenField_AdvancedSearchFilter"]');
		d.querySelector('[id$="uxHiddenField_SearchWithinResults"]').value = within && within.checked ? 'true' : 'false';
		filter.value = field('txtSQLQuery');
		if (o.__doPostBack) { o.__doPostBack(filter.name, ''); } else { d.forms[0].submit(); }
		window.close();
	};
})();
// The controls without a script of their own: CustomFields (its hyperlink fields), Permissions
// (its report choices).
// A hyperlink custom field: Edit shows its text and URL boxes in place of the link, and again the
// link; the field's value (its hidden box) is "<a href=\"URL\">text</a>", or the one of them given
// when they are the same or the other is empty, as the server reads it back.
var CustomFields = {
	editHyperLink: function (editId, linkId, fieldsId, urlId, textId, valueId, shownId) {
		var fields = document.getElementById(fieldsId), shown = document.getElementById(shownId);
		var url = document.getElementById(urlId), text = document.getElementById(textId);
		url.onchange = text.onchange = function () {
			document.getElementById(valueId).value = url.value && text.value && url.value != text.value ?
				'<a href="' + url.value + '">' + text.value + '</a>' : url.value || text.value;
			updateHyperLink(linkId, textId, urlId);
		};
		var editing = fields.style.display == 'none';
		fields.style.display = editing ? '' : 'none';
		shown.style.display = editing ? 'none' : '';
	}
};
// The link shows the field's text (or its URL) and goes to its URL, unless that is a script.
function updateHyperLink(linkId, textId, urlId) {
	var link = document.getElementById(linkId), url = document.getElementById(urlId).value;
	link.textContent = document.getElementById(textId).value || url;
	link.href = /^\s*(javascript|vbscript|data)\s*:/i.test(url) ? '' : url;
}
// A rep's permissions: the ad hoc and report manager choices count only for a report viewer, so
// they are open only while Report Viewer is Yes (its "1").
var Permissions = {
	reportCheckChanged: function () {
		var viewer = document.querySelector('[id$="rbReportViewer"] input[value="1"]');
		var choices = document.querySelectorAll('[id$="uxRadioButtonList_AdHoc"] input, [id$="uxRadioButtonList_ManageReports"] input');
		for (var i = 0; i < choices.length; i++) { choices[i].disabled = !viewer.checked; }
	}
};
