<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.UI.IncidentPages.dialogs.AdHocApprovalCustomApprovers" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Src="~/Common/userControls/CustomerAndRepSelect.ascx" TagPrefix="uc" TagName="CustomerAndRepSelect" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Ad Hoc Approval Custom Approvers</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="uxScriptManager" runat="server" EnablePartialRendering="true" />
<asp:ValidationSummary ID="uxValidationSummary" runat="server" />
<asp:Label ID="uxLabel_ApprovalType" runat="server" Text="Approval Type:" />
<asp:Label ID="uxLabel_ApprovalTypeValue" runat="server" />
<table><tr id="uxTableRow_ConcurrentCounts" runat="server"><td>
<asp:Literal ID="Literal1" runat="server" />
<asp:Label ID="uxLabel_FinalApprovalCount" runat="server" Text="Final Approval Count:" />
<asp:Label ID="uxLabel_FinalApprovalCountValue" runat="server" />
<asp:Label ID="uxLabel_FinalDeclineCount" runat="server" Text="Final Decline Count:" />
<asp:Label ID="uxLabel_FinalDeclineCountValue" runat="server" />
</td></tr></table>
<asp:UpdatePanel ID="uxUpdatePanel_Approvers" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:PlaceHolder ID="uxPlaceHolder_ApproversGrid" runat="server">
<asp:LinkButton ID="uxLinkButton_ShowAddApprovers" runat="server" OnClick="uxLinkButton_ShowAddApprovers_Click" Text="Show Add Approvers" />
<asp:LinkButton ID="uxLinkButton_RemoveApprovers" runat="server" OnClick="uxLinkButton_RemoveApprovers_Click" Text="Remove Approvers" />
<div id="approversDiv" runat="server">
<fw:FenvoliaGridView ID="uxGridView_Approvers" runat="server" DataSourceID="uxObjectDataSource_Approvers" RowSelectorDataKeyName="EntityGuid" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowSorting="true" OnRowUpdating="uxGridView_Approvers_RowUpdating" OnRowCreated="uxGridView_Approvers_RowCreated">
<Columns>
<asp:TemplateField HeaderText="Order" SortExpression="Sequence"><ItemTemplate><asp:DropDownList ID="uxDropDownList_Order" runat="server" DataSource='<%# System.Linq.Enumerable.Range(1, ((System.Collections.ICollection)uxObjectDataSource_Approvers.Select()).Count) %>' SelectedValue='<%# Bind("Sequence") %>' AutoPostBack="true" OnSelectedIndexChanged="uxDropDownList_Order_SelectedIndexChanged" /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Approver" SortExpression="EntityDisplayName"><ItemTemplate><asp:Label ID="uxLabel_NameItemTemplate" runat="server" Text='<%# Eval("EntityDisplayName") %>' /><asp:LinkButton ID="uxLinkButton_NameItemTemplate_SelectCommand" runat="server" CommandName="Select" Text='<%# Eval("EntityDisplayName") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
</div>
<asp:ObjectDataSource ID="uxObjectDataSource_Approvers" runat="server" TypeName="Fenvolia.cSupport.Web.UI.IncidentPages.dialogs.AdHocApprovalCustomApprovers" SelectMethod="Select" UpdateMethod="Update" SortParameterName="sortExpression" OnSelecting="uxObjectDataSource_Approvers_Selecting" />
</asp:PlaceHolder>
<asp:Panel ID="Panel1" runat="server" />
<asp:PlaceHolder ID="uxPlaceHolder_AddApprovers" runat="server">
<uc:CustomerAndRepSelect ID="uxSelectApprovers" runat="server" SearchSettingsCookieName="ApproverSearchSettings" />
</asp:PlaceHolder>
<asp:UpdatePanel ID="UpdatePanel2" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_StandardButtons" runat="server">
<asp:Button ID="uxButton_Save" runat="server" Text="Save" OnClick="uxButton_Save_OnClick" />
<asp:Button ID="uxButton_Cancel" runat="server" Text="Cancel" />
</asp:Panel>
<asp:Panel ID="uxPanel_AddApproverButtons" runat="server">
<asp:Button ID="uxButton_AddApporvers" runat="server" OnClick="uxButton_AddApporvers_Click" Text="Add Approvers" />
<asp:Button ID="uxButton_CancelAddApprovers" runat="server" Text="Cancel Add Approvers" />
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_IsDisabledEudOk" runat="server" />
<asp:HiddenField ID="uxHiddenField_IsEudAccesGrantOk" runat="server" />
</form>
</body>
</html>
