<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer" %>
<%@ Register Assembly="Fenvolia" Namespace="Fenvolia.Web.UI.WebControls" TagPrefix="fw" %>
<asp:UpdatePanel ID="uxUpdatePanel_Dashboards" runat="server"><ContentTemplate>
<asp:Panel ID="uxPanel_Add" runat="server"><asp:HyperLink ID="uxHyperLink_AddAlert" runat="server" Text="Add Alert" NavigateUrl="javascript:AlertViewer.openAlert();" /></asp:Panel>
<asp:Panel ID="uxPanel_Acknowledge" runat="server"><asp:LinkButton ID="uxLinkButton_AcknowledgeAlert" runat="server" OnClick="uxLinkButton_AcknowledgeAlert_Click" Text="Acknowledge Alert" /></asp:Panel>
<asp:Panel ID="uxPanel_Reinstate" runat="server"><asp:LinkButton ID="uxLinkButton_ReinstateAlert" runat="server" OnClick="uxLinkButton_ReinstateAlert_Click" Text="Reinstate Alert" /></asp:Panel>
<asp:LinkButton ID="uxLinkButton_DeleteAlert" runat="server" OnClick="uxLinkButton_DeleteAlert_Click" Text="Delete Alert" OnClientClick="return confirm('Delete the selected alerts?');" />
<asp:ImageButton ID="uxImageButtonHelp" runat="server" AlternateText="Help" />
<fw:FenvoliaGridView ID="uxGridView_Alerts" DataSourceID="uxObjectDataSource_Alerts" DataKeyNames="Identifier,AwaitingDashboardAcknowledgment,DashboardAcknowledged,Suspended,IsAuthor,IsNew,AuthorIdentifier,ColumnExists,IsTotalAlert,IsShared,QueryModule" RowSelectorDataKeyName="Identifier" AutoGenerateRowSelector="true" AutoGenerateColumns="false" AllowPaging="true" AllowSorting="true" runat="server" OnDataBound="uxGridView_Alerts_DataBound" OnRowDataBound="uxGridView_Alerts_RowDataBound" OnRowUpdating="uxGridView_Alerts_RowUpdating">
<Columns>
<asp:TemplateField HeaderText="Title" SortExpression="Title">
<ItemTemplate><asp:HyperLink ID="uxHyperLink_TitleItemTemplate" runat="server" Text='<%# Eval("Title") %>' NavigateUrl='<%# "javascript:AlertViewer.openAlert(" + Eval("Identifier") + ");" %>' /><asp:Label ID="uxLabel_TitleItemTemplate" runat="server" Text='<%# Eval("Title") %>' Visible="false" /></ItemTemplate>
<EditItemTemplate><asp:TextBox ID="uxTextBox_TitleEditItemTemplate" runat="server" Text='<%# Bind("Title") %>' /></EditItemTemplate>
</asp:TemplateField>
<asp:BoundField DataField="AssociatedQueryDisplayName" HeaderText="View" ReadOnly="true" />
<asp:BoundField DataField="CurrentValue" HeaderText="Current Value" ReadOnly="true" />
<asp:TemplateField HeaderText="Date Met" SortExpression="DateExceeded"><ItemTemplate><asp:Label ID="uxLabel_DateMetItemTemplate" runat="server" Text='<%# Eval("DateExceeded") %>' /></ItemTemplate></asp:TemplateField>
<asp:TemplateField HeaderText="Reinstatement Date" SortExpression="ReinstatementDate"><ItemTemplate><asp:Label ID="uxLabel_ReinstatementDateItemTemplate" runat="server" Text='<%# Eval("ReinstatementDate") %>' /></ItemTemplate></asp:TemplateField>
</Columns>
</fw:FenvoliaGridView>
<asp:ObjectDataSource ID="uxObjectDataSource_Alerts" TypeName="Fenvolia.cSupport.Web.Desktop.UserControls.Alerts.AlertViewer" SelectMethod="uxObjectDataSource_Alerts_Select" EnablePaging="true" SelectCountMethod="uxObjectDataSource_Alerts_SelectCount" SortParameterName="sortExpression" UpdateMethod="uxObjectDataSource_Alerts_Update" runat="server" OnSelected="uxObjectDataSource_Alerts_Selected" OnSelecting="uxObjectDataSource_Alerts_Selecting" />
<asp:Panel ID="uxPanel_ColorKey" runat="server"><span style="background-color:#ffc321">&nbsp;&nbsp;&nbsp;</span> Awaiting acknowledgment <span style="background-color:#aad970">&nbsp;&nbsp;&nbsp;</span> Suspended <span style="background-color:red">&nbsp;&nbsp;&nbsp;</span> Column of the view no longer exists</asp:Panel>
</ContentTemplate></asp:UpdatePanel>
