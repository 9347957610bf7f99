// A work item's attachments (WorkItemAttachments.ascx.cs adds this file): an attachment's Delete
// names it in the control's txtEntryToDelete for the control's Delete Attachment.
function deleteAttachmentEntry(id) {
	document.querySelector('[id$="txtEntryToDelete"]').value = id;
	document.querySelector('[id$="btnDeleteAttachment"]').click();
}
