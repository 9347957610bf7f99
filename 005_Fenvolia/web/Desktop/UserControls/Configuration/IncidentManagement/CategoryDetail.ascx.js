// The category's details (CategoryDetail.ascx.cs adds this file): the reps' skills grid
// (uxPanel_SkilledRepsGrid) and the reps to add (uxPanel_AddSkills) fill the window down to their
// buttons and scroll, each when it is shown again or rebound.
function fitCategoryPanel(panelId, buttonsId) {
	var panel = document.querySelector('[id$="_' + panelId + '"]'), buttons = document.querySelector('[id$="_' + buttonsId + '"]');
	if (!panel) { return; }
	var height = window.innerHeight - panel.getBoundingClientRect().top - (buttons ? buttons.offsetHeight : 0) - 20;
	panel.style.height = Math.max(height, 100) + 'px';
	panel.style.overflow = 'auto';
}
function adjustSkillsSize() { fitCategoryPanel('uxPanel_SkilledRepsGrid', 'uxPanel_Buttons'); }
function adjustAddSkillsSize() { fitCategoryPanel('uxPanel_AddSkills', 'uxPanel_Add'); }
