<%@ Page Language="C#" Inherits="Fenvolia.Desktop.ComponentPages.Goals" %>
<%@ Register Src="~/Desktop/UserControls/PortalComponentConfiguration.ascx" TagPrefix="uc" TagName="PortalComponentConfiguration" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<!DOCTYPE html>
<html>
<head runat="server">
<title>Goals</title>

</head>
<body>
<form id="form1" runat="server">
<asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="true" />
<asp:UpdatePanel ID="uxupn_Goals" runat="server"><ContentTemplate>
<asp:LinkButton ID="uxLinkButton_AddProduct" runat="server" Text="Add Goal" OnClick="uxLinkButton_AddGoal_Click" />
<fw:FenvoliaGridView ID="uxggv_Goals" runat="server" DataSourceID="uxObjectDataSource_Goals" DataKeyNames="Identifier,ActualFinishDate" AutoGenerateColumns="false" AllowSorting="true" OnDataBound="uxggv_Goals_DataBound" OnRowDataBound="uxGridView_RepGoals_RowDataBound" OnRowDeleted="uxggv_Goals_RowDeleted" OnRowDeleting="uxggv_Goals_RowDeleting" OnRowUpdated="uxggv_Goals_RowUpdated" OnRowUpdating="uxggv_Goals_RowUpdating">
<Columns>
<asp:TemplateField HeaderText="Goal" SortExpression="Goal">
<ItemTemplate><asp:Label ID="uxLabel_GoalItemTemplate" runat="server" Text='<%# Eval("Goal") %>' /></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="uxtb_EditItemTemplateGoal" runat="server" Text='<%# Eval("Goal") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="Created" SortExpression="CreatedDate"><ItemTemplate><asp:Label ID="uxLabel_CreatedDateItemTemplate" runat="server" Text='<%# Eval("CreatedDate") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Deadline" SortExpression="DeadlineDate">
<ItemTemplate><asp:Label ID="uxLabel_DeadlineDateItemTemplate" runat="server" Text='<%# Eval("DeadlineDate") %>' /></ItemTemplate>
<EditItemTemplate><telerik:RadDatePicker ID="uxRadDatePicker_EditItemCompletionDate" runat="server" SelectedDate='<%# Eval("DeadlineDate") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:TemplateField HeaderText="Completed" SortExpression="ActualFinishDate">
<ItemTemplate><asp:Label ID="uxLabel_CompletedDateItemTemplate" runat="server" /></ItemTemplate>
<EditItemTemplate><asp:CheckBox ID="uxcb_EditCompleted" runat="server" /></EditItemTemplate>
</asp:TemplateField>
<asp:CommandField ShowEditButton="true" ShowDeleteButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Goals" TypeName="Fenvolia.Desktop.ComponentPages.Goals" SelectMethod="Select" UpdateMethod="Update" DeleteMethod="Delete" SortParameterName="sortExpression" runat="server" OnSelected="uxObjectDataSource_Goals_Selected" OnSelecting="uxObjectDataSource_RepGoals_Selecting" />
<asp:Button ID="uxButton_Configuration" runat="server" OnClick="uxButton_Configuration_Click" Text="Configuration" style="display:none" />
<input type="hidden" id="uxHidden_PortalId" runat="server" />
<asp:Button ID="uxbtn_Refresh" runat="server" OnClick="uxbtn_Refresh_Click" Text="Refresh" style="display:none" />
<uc:PortalComponentConfiguration ID="uxConfiguration" runat="server" Visible="false" />
</ContentTemplate></asp:UpdatePanel>
</form>
</body>
</html>
