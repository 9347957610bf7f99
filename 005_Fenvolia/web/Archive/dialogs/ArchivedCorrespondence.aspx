<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.ArchivePages.Dialogs.ArchivedCorrespondence" AutoEventWireup="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Archived Correspondence</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="lblFrom" runat="server" Text="From:" />
<asp:Literal ID="txtFrom" runat="server" />
<asp:Label ID="lblDate" runat="server" Text="Date:" />
<asp:Literal ID="txtDate" runat="server" />
<asp:Label ID="lblTo" runat="server" Text="To:" />
<asp:Literal ID="txtTo" runat="server" />
<asp:Label ID="lblTime" runat="server" Text="Time:" />
<asp:Literal ID="txtTime" runat="server" />
<asp:Label ID="lblCC" runat="server" Text="CC:" />
<asp:Literal ID="txtCC" runat="server" />
<asp:Label ID="lblPriority" runat="server" Text="Priority:" />
<asp:Label ID="lblBCC" runat="server" Text="BCC:" />
<asp:Literal ID="txtBCC" runat="server" />
<asp:Label ID="lblSubject" runat="server" Text="Subject:" />
<asp:Literal ID="txtPriority" runat="server" />
<asp:Literal ID="txtSubject" runat="server" />
<asp:Literal ID="txtMailBody" runat="server" />
<a id="idPrintButton" runat="server"></a>
<asp:PlaceHolder ID="phAttachments" runat="server">
<table><tbody id="tbodyAttachments" runat="server"></tbody></table>
</asp:PlaceHolder>
</form>
</body>
</html>
