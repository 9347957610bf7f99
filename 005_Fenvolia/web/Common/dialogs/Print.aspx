<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.Print" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Print</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Panel ID="uxPanel_PrintOptions" runat="server">
<asp:LinkButton ID="uxLinkButton_Continue" runat="server" OnClick="uxLinkButton_Continue_Click" Text="Continue" />
<asp:LinkButton ID="uxLinkButton_SelectAll" runat="server" OnClick="uxLinkButton_SelectAll_Click" Text="Select All" />
<asp:LinkButton ID="uxLinkButton_ClearAll" runat="server" OnClick="uxLinkButton_ClearAll_Click" Text="Clear All" />
<asp:CheckBoxList ID="uxCheckBoxList_DetailsPrintOptions" runat="server" />
<asp:CheckBoxList ID="uxCheckBoxList_OtherPrintOptions" runat="server" />
</asp:Panel>
<asp:Panel ID="uxPanel_Print" runat="server" Visible="false">
<img id="uximg_Header" runat="server" alt="" />
<asp:LinkButton ID="uxLinkButton_Print" runat="server" Text="Print" />
<asp:LinkButton ID="uxLinkButton_ChangeOptions" runat="server" OnClick="uxLinkButton_ChangeOptions_Click" Text="Change Options" />
<asp:LinkButton ID="uxLinkButton_Close" runat="server" Text="Close" />
<asp:Literal ID="ltlTimeZone" runat="server" />
</asp:Panel>
<input type="hidden" id="txtSelectedIdentifiers" runat="server" />
<a id="idPrintButton" runat="server"></a>
</form>
</body>
</html>
