<%@ Page Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.TabbedPages.Configuration.Administration.ImageManagement" MasterPageFile="~/Desktop/MasterPages/Configuration.Master" Title="Image Management" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolderPageBody" runat="server">
<asp:UpdatePanel ID="uxPanel_TreeView" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:LinkButton ID="uxLinkButton_AddFolder" runat="server" Text="Add Folder" />
<asp:Label ID="uxLabel_AddInsertSpacer" runat="server" />
<asp:LinkButton ID="uxLinkButton_InsertImage" runat="server" Text="Insert Image" />
<asp:Label ID="uxLabel_InsertEditSpacer" runat="server" />
<asp:LinkButton ID="uxLinkButton_Edit" runat="server" Text="Edit" />
<asp:Label ID="uxLabel_RenameSpacer" runat="server" />
<asp:LinkButton ID="uxLinkButton_Rename" runat="server" Text="Rename" />
<asp:Label ID="uxLabel_DeleteSpacer" runat="server" />
<asp:LinkButton ID="uxLinkButton_Delete" runat="server" OnClick="uxLinkButton_Delete_Click" Text="Delete" />
<telerik:RadTreeView ID="uxTreeView_ImageDirectories" runat="server" OnNodeClick="uxTreeView_ImageDirectories_NodeClick" OnNodeDrop="uxTreeView_ImageDirectories_NodeDrop" OnNodeEdit="uxTreeView_ImageDirectories_NodeEdit" />
<asp:Button ID="uxButton_UpdateTree" runat="server" OnClick="uxButton_UpdateTree_Click" Text="Update Tree" />
<asp:HiddenField ID="uxHiddenField_SelectedNode" runat="server" />
<telerik:RadWindow ID="uxRadWindow_InsertImage" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_ImageDirectoryDetails" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<asp:Panel ID="uxPanel_GroupAccess" runat="server" />
<asp:Label ID="uxLabel_GroupAccessFolder" runat="server" />
<asp:Label ID="uxLabel_GroupAccessFolderValue" runat="server" />
<asp:Label ID="uxLabel_AvailableToEud" runat="server" />
<asp:Repeater ID="uxRepeter_GroupAccess" runat="server" />
<asp:Panel ID="uxPanel_ImagePreview" runat="server" />
<asp:Label ID="uxLabel_ImagePreviewImageName" runat="server" />
<asp:Image ID="uxImage_Preview" runat="server" />
</asp:Content>
