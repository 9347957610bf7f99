<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Common.UserControls.JobFunctionViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_JobFunctions" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddJobFunction" runat="server" OnClick="uxLinkButton_AddJobFunction_Click" Text="Add Job Function" />
<asp:LinkButton ID="uxLinkButton_DeleteJobFunction" runat="server" OnClick="uxLinkButton_DeleteJobFunction_Click" Text="Delete Job Function" />
<fw:FenvoliaGridView ID="uxGridView_JobFunctions" runat="server" OnDataBound="uxGridView_JobFunctions_DataBound" OnRowUpdating="uxGridView_JobFunctions_RowUpdating" />
<asp:ObjectDataSource ID="uxObjectDataSource_JobFunctions" runat="server" OnSelected="uxObjectDataSource_JobFunctions_Selected" OnSelecting="uxObjectDataSource_JobFunctions_Selecting" />
