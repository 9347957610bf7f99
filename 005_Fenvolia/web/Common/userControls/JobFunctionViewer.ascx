<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.JobFunctionViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_JobFunctions" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddJobFunction" runat="server" OnClick="uxLinkButton_AddJobFunction_Click" Text="Add Job Function" />
<asp:LinkButton ID="uxLinkButton_DeleteJobFunction" runat="server" OnClick="uxLinkButton_DeleteJobFunction_Click" Text="Delete Job Function" />
<fw:FenvoliaGridView ID="uxGridView_JobFunctions" DataSourceID="uxObjectDataSource_JobFunctions" DataKeyNames="Identifier" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" runat="server" OnDataBound="uxGridView_JobFunctions_DataBound" OnRowUpdating="uxGridView_JobFunctions_RowUpdating">
<Columns>
<asp:BoundField DataField="Name" HeaderText="Name" SortExpression="Name" />
<asp:CommandField ShowEditButton="true" />
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_JobFunctions" TypeName="Fenvolia.cSupport.Web.UI.Common.UserControls.JobFunctionViewer" SelectMethod="uxObjectDataSource_JobFunctions_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_JobFunctions_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_JobFunctions_Update" runat="server" OnSelected="uxObjectDataSource_JobFunctions_Selected" OnSelecting="uxObjectDataSource_JobFunctions_Selecting" />
