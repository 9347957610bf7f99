// A work item's service contract (ServiceContractInfo.ascx.cs adds this file): one of the
// control's three panels shows, by the work item's contract: 0 none, 1 courtesy ticket, 2 a
// service contract with its details.
function setServiceContractDivVisibility(index) {
	var divs = ['uxDiv_None', 'uxDiv_Courtesy', 'uxDiv_ServiceContractWithDetails'];
	for (var i = 0; i < divs.length; i++) {
		var div = document.querySelector('[id$="' + divs[i] + '"]');
		if (div) { div.style.display = i == index ? '' : 'none'; }
	}
}
