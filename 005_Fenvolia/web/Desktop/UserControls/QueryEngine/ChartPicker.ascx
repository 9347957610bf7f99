<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.ChartPicker" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<%-- Outside the manager the tree of charts stands in the combo's one item (ChartTree); its roots are
	the charts of others (Nodes[0]) and the rep's own (Nodes[1]), which AddNodeToTreeView fills; a chart
	clicked there posts back to uxRadTreeView_NodeClick, the manager's tree only with AllowManagerPostback.
	The client handlers are ChartPicker.ascx.js's, or the PortalId ones that RenderJavascript writes in
	their place. --%>
<asp:Panel ID="uxPanel_ChartSelector" runat="server">
<telerik:RadComboBox ID="uxRadComboBox_Charts" runat="server" Width="250px" OnClientDropDownClosing="chartClientDropDownClosing">
	<Items><telerik:RadComboBoxItem Text="" Selected="true"><ItemTemplate>
		<telerik:RadTreeView ID="uxRadTreeView_Charts" runat="server" OnClientNodeClicking="chartNodeClicking" OnNodeClick="uxRadTreeView_NodeClick">
			<Nodes>
				<telerik:RadTreeNode Text="Shared Charts" Value="-1" Category="folder" />
				<telerik:RadTreeNode Text="My Charts" Value="-1" Category="folder" />
			</Nodes>
		</telerik:RadTreeView>
	</ItemTemplate></telerik:RadComboBoxItem></Items>
</telerik:RadComboBox>
<div id="uxDiv_DesignerEditChart" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_DesignerEditChart" runat="server" OnClick="uxLinkButton_DesignerEditChart_Click" Text="Edit Chart" /></div>
</asp:Panel>
<asp:Panel ID="uxPanel_ChartManager" runat="server">
<div id="uxDiv_NewChart" runat="server"><asp:LinkButton ID="uxLinkButton_NewChart" runat="server" Text="New" /></div>
<div id="uxDiv_EditChart" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_EditChart" runat="server" OnClick="uxLinkButton_EditChart_Click" Text="Edit" /></div>
<div id="uxDiv_CopyChart" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_CopyChart" runat="server" OnClick="uxLinkButton_CopyChart_Click" Text="Copy" /></div>
<div id="uxDiv_DeleteChart" runat="server" style="display:none"><asp:LinkButton ID="uxLinkButton_DeleteChart" runat="server" OnClick="uxLinkButton_DeleteChart_Click" Text="Delete" /></div>
<telerik:RadTreeView ID="uxRadTreeView_Charts" runat="server">
	<Nodes>
		<telerik:RadTreeNode Text="Shared Charts" Value="-1" Category="folder" />
		<telerik:RadTreeNode Text="My Charts" Value="-1" Category="folder" />
	</Nodes>
</telerik:RadTreeView>
</asp:Panel>
<asp:HiddenField ID="uxHiddenField_SelectedChart" runat="server" />
