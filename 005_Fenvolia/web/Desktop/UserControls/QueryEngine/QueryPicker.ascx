<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%-- Outside the manager the tree of views stands in the combo's one item (QueryTree); its roots are
	the favourites (value 0, which the manager removes), the shared views and the rep's own (AddNodeToTreeView
	fills Nodes[0], [1] and [2]); a view clicked there posts back to uxRadTreeView_NodeClick, the manager's
	tree only with AllowManagerPostback. The client handlers are QueryPicker.ascx.js's, or the PortalId ones
	that RenderJavascript writes in their place. --%>
<asp:Panel ID="uxPanel_QuerySelector" runat="server">
<telerik:RadComboBox ID="uxRadComboBox_Queries" runat="server" Width="250px" OnClientDropDownClosing="queryClientDropDownClosing">
	<Items><telerik:RadComboBoxItem Text="" Selected="true"><ItemTemplate>
		<telerik:RadTreeView ID="uxRadTreeView_Queries" runat="server" OnClientNodeClicking="queryNodeClicking" OnNodeClick="uxRadTreeView_NodeClick">
			<Nodes>
				<telerik:RadTreeNode Text="Favorite Views" Value="0" Category="folder" />
				<telerik:RadTreeNode Text="Shared Views" Value="-1" Category="folder" />
				<telerik:RadTreeNode Text="My Views" Value="-1" Category="folder" />
			</Nodes>
		</telerik:RadTreeView>
	</ItemTemplate></telerik:RadComboBoxItem></Items>
</telerik:RadComboBox>
<asp:Label ID="uxLabel_Asterisk" runat="server" Text="*" />
<div id="uxDiv_DesignerEditQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_DesignerEditQuery" runat="server" OnClick="uxLinkButton_DesignerEditQuery_Click" Text="Edit View" /></div>
</asp:Panel>
<asp:Panel ID="uxPanel_QueryManager" runat="server">
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate>
<div id="uxDiv_NewQuery" runat="server"><asp:LinkButton ID="uxLinkButton_NewQuery" runat="server" Text="New" /></div>
<div id="uxDiv_EditQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_EditQuery" runat="server" OnClick="uxLinkButton_EditQuery_Click" Text="Edit" /></div>
<div id="uxDiv_CopyQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_CopyQuery" runat="server" OnClick="uxLinkButton_CopyQuery_Click" Text="Copy" /></div>
<div id="uxDiv_EnableQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_EnableQuery" runat="server" OnClick="uxLinkButton_EnableQuery_Click" Text="Enable" /></div>
<div id="uxDiv_DisableQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_DisableQuery" runat="server" OnClick="uxLinkButton_DisableQuery_Click" Text="Disable" /></div>
<div id="uxDiv_DeleteQuery" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_DeleteQuery" runat="server" OnClick="uxLinkButton_DeleteQuery_Click" Text="Delete" /></div>
<telerik:RadTreeView ID="uxRadTreeView_Queries" runat="server">
	<Nodes>
		<telerik:RadTreeNode Text="Favorite Views" Value="0" Category="folder" />
		<telerik:RadTreeNode Text="Shared Views" Value="-1" Category="folder" />
		<telerik:RadTreeNode Text="My Views" Value="-1" Category="folder" />
	</Nodes>
</telerik:RadTreeView>
</ContentTemplate></asp:UpdatePanel>
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_SelectedQuery" runat="server" />
