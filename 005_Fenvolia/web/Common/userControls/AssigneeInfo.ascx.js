// The assignee's details on a work item (AssigneeInfo.ascx.cs adds this file): the rep's e-mail
// and pager addresses start new correspondence for the work item, sent to that address.
WorkItem.sendEmailToRep = function (address) { return WorkItem.sendEmail(null, null, address); };
