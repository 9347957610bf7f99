// The printable view of a work item, headline, FAQ or service contract (PrintWorkItemControl.ascx.cs
// adds this file to the print dialog). The control's code names no client function: it writes the
// item's values into the view on the server, and the print dialog prints the page.
