// The products of a purchase template (TemplateProductViewer.ascx.cs adds this file). The
// control's code names no client function: adding, changing and deleting a product, and the
// product lists of its edit row, post back to its handlers.
