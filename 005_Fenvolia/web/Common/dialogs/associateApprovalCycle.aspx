<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Common.dialogs.AssociateApprovalCycle" %>
<%@ Register Src="~/Desktop/UserControls/Configuration/ToggleButton.ascx" TagPrefix="uc" TagName="ToggleButton" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Associate Approval Cycle</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true"></asp:ScriptManager>
<asp:Label ID="uxLabelAssociateApprovalCycle" runat="server" />
<uc:ToggleButton ID="uxToggleButtonAssociateApprovalCyle" runat="server" />
<asp:DropDownList ID="uxDropDownList_ApprovalCycle" runat="server" />
<asp:Panel ID="uxPanelPurchasingApprovalCycleDetails" runat="server">
<asp:Label ID="uxLabelAssociatePurchasingApprovalCycle" runat="server" Text="Associate Purchasing Approval Cycle:" />
<uc:ToggleButton ID="uxToggleButtonAssociatePurchasingApprovalCyle" runat="server" />
<asp:DropDownList ID="uxDropDownList_PurchasingApprovalCycle" runat="server" />
</asp:Panel>
<asp:Button ID="uxButton_Submit" runat="server" OnClick="uxButton_Submit_Click" Text="Submit" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
<asp:HiddenField ID="uxHiddenField_SelectedIdentifiers" runat="server" />
</form>
</body>
</html>
