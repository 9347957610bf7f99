<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.CustomerPages.frmCustAttachments" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>frm Cust Attachments</title>

</head>
<body id="tbodyAttachments" runat="server">
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<table><tr id="trAddAttachment" runat="server"><td>
<asp:Label ID="lblAttachment" runat="server" Text="Attachment:" />
<input type="file" id="txtFile" runat="server" />
<input type="button" id="btnAdd" runat="server" value="Add" />
</td></tr></table>
<table><tr><td id="thDelete" runat="server">
<input type="hidden" id="txtEntryToDelete" runat="server" />
<input type="button" id="btnDeleteAttachment" runat="server" value="Delete Attachment" />
</td></tr></table>
</form>
</body>
</html>
