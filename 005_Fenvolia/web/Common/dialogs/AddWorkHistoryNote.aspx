<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.Dialogs.AddWorkHistoryNote" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%@ Register Src="~/Common/userControls/AssociatedPurchasesViewer.ascx" TagPrefix="uc" TagName="AssociatedPurchasesViewer" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Add Work History Note</title>

</head>
<body>
<form id="frmAddHistoryNote" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:TextBox ID="txtDateCreated" runat="server" />
<asp:Panel ID="uxPanel_MainEntry" runat="server">
<asp:Label ID="lblHistoryType" runat="server" />
<telerik:RadSpell ID="uxRadSpell_HistoryNote" runat="server" ControlToCheck="txtHistoryNote" />
<table><tr id="trEditCustHistory" runat="server"><td></td></tr></table>
<asp:TextBox ID="txtHistoryNote" runat="server" />
<asp:Panel ID="pnlTimeWorked" runat="server">
<asp:TextBox ID="txtTimeWorkedHr" runat="server" />
<asp:TextBox ID="txtTimeWorkedMin" runat="server" /></asp:Panel>
<table><tr id="uxTableRow_ApplyToServiceContract" runat="server"><td>
<asp:Label ID="uxLabel_ApplyToServiceContract" runat="server" Text="Apply To Service Contract:" />
<asp:CheckBox ID="uxCheckBox_ApplyToServiceContract" runat="server" Text="Apply To Service Contract" />
</td></tr></table>
</asp:Panel>
<asp:Panel ID="uxPanel_AssociatedPurchases" runat="server"><uc:AssociatedPurchasesViewer ID="uxAssociatedPurchasesViewer" runat="server" OnSelectionChanged="uxAssociatedPurchasesViewer_SelectionChanged" /></asp:Panel>
<asp:UpdatePanel ID="uxUpdatePanel_AddLineItem" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_AddLineItem" runat="server">
<asp:DropDownList ID="uxDropDownList_Products" runat="server" OnSelectedIndexChanged="uxDropDownList_Products_SelectedIndexChanged" />
<asp:Label ID="uxLabel_CurrencySymbol" runat="server" />
<asp:TextBox ID="uxTextBox_Rate" runat="server" />
<asp:DropDownList ID="uxDropDownList_LineItems" runat="server" OnSelectedIndexChanged="uxDropDownList_LineItems_SelectedIndexChanged" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddLineItemLink" runat="server">
<asp:LinkButton ID="uxLinkButton_AddLineItem" runat="server" OnClick="uxLinkButton_AddLineItem_Click" />
</asp:Panel>
<input type="button" id="btnOk" runat="server" value="Ok" OnServerClick="btnOK_Click" />
<input type="button" id="btnCancel" runat="server" value="Cancel" />
<input type="hidden" id="txtHistoryType" runat="server" />
<input type="hidden" id="txtEntryID" runat="server" />
<input type="hidden" id="txtWorkHistoryTimeRequired" runat="server" />
<asp:HiddenField ID="uxHiddenField_LoadedProducts" runat="server" />
</form>
</body>
</html>
