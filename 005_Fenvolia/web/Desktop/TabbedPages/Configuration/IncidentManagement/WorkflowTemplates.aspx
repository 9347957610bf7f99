<%@ Page Language="C#" Inherits="Fenvolia.Desktop.TabbedPages.Configuration.IncidentManagement.WorkflowTemplates" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Workflow Templates" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel_Tree" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_New" runat="server" OnClick="uxLinkButton_New_Click" Text="New" />
<asp:LinkButton ID="uxLinkButton_Add" runat="server" OnClick="uxLinkButton_Add_Click" Text="Add" />
<asp:LinkButton ID="uxLinkButton_AddExisting" runat="server" Text="Add Existing" />
<asp:LinkButton ID="uxLinkButton_Insert" runat="server" OnClick="uxLinkButton_Insert_Click" Text="Insert" />
<asp:LinkButton ID="uxLinkButton_InsertExisting" runat="server" Text="Insert Existing" />
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" OnClick="uxLinkButton_Edit_Click" Text="Edit" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<asp:Button ID="uxButton_DeleteNodeAndChildren" runat="server" OnClick="uxButton_DeleteNodeAndChildren_Click" Text="Delete Node And Children" />
<asp:Button ID="uxButton_DeleteSingleNode" runat="server" OnClick="uxButton_DeleteSingleNode_Click" Text="Delete Single Node" />
<asp:Button ID="uxButton_CancelDelete" runat="server" Text="Cancel Delete" />
<asp:Label ID="uxLabel_AddOrInsert" runat="server" Text="Add Or Insert" />
<asp:LinkButton ID="uxLinkButton_CancelAddInsert" runat="server" Text="Cancel Add Insert" />
<asp:HiddenField ID="uxHiddenField_AddInsertMode" runat="server" />
<asp:HiddenField ID="uxHiddenField_PreviouslySelectedNode" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedNode" runat="server" />
<asp:Button ID="uxButton_AddInsert" runat="server" OnClick="uxButton_AddInsert_Click" Text="Add Insert" />
<telerik:RadTreeView ID="uxTreeView_Hierarchy" runat="server" />
</asp:Content>
