// The work-item picker's search (WorkItemSelect.ascx.cs adds this file).
// Search and Show All mark their postback in uxHiddenField_FromSearchClick ('true'), so that the
// server offers "search within results" by the new results; the server has the mark reset
// ('false') after it, so that paging and sorting are not taken for a search.
function setFromSearchClick(value) {
	document.querySelector('[id$="uxHiddenField_FromSearchClick"]').value = value;
}
// A search on the created date: Between (SearchFilterCondition.Between, 8) takes a start and an
// end date, Before and After only a start date.
function HandleDateSearchTypeChange() {
	var type = document.querySelector('[id$="uxDropDownListWorkItemSearchType"]');
	document.querySelector('[id$="uxDatePicker_EndDate"]').style.display = type.value == '8' ? '' : 'none';
}
