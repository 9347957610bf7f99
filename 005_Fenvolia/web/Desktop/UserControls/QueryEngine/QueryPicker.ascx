<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.QueryEngine.QueryPicker" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:Panel ID="uxPanel_QuerySelector" runat="server" />
<telerik:RadComboBox ID="uxRadComboBox_Queries" runat="server" />
<div id="uxDiv_DesignerEditQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_DesignerEditQuery" runat="server" OnClick="uxLinkButton_DesignerEditQuery_Click" Text="Designer Edit Query" />
<asp:Panel ID="uxPanel_QueryManager" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<div id="uxDiv_NewQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_NewQuery" runat="server" Text="New Query" />
<div id="uxDiv_EditQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_EditQuery" runat="server" OnClick="uxLinkButton_EditQuery_Click" Text="Edit Query" />
<div id="uxDiv_CopyQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_CopyQuery" runat="server" OnClick="uxLinkButton_CopyQuery_Click" Text="Copy Query" />
<div id="uxDiv_EnableQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_EnableQuery" runat="server" OnClick="uxLinkButton_EnableQuery_Click" Text="Enable Query" />
<div id="uxDiv_DisableQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_DisableQuery" runat="server" OnClick="uxLinkButton_DisableQuery_Click" Text="Disable Query" />
<div id="uxDiv_DeleteQuery" runat="server"></div>
<asp:LinkButton ID="uxLinkButton_DeleteQuery" runat="server" OnClick="uxLinkButton_DeleteQuery_Click" Text="Delete Query" />
<telerik:RadTreeView ID="uxRadTreeView_Queries" runat="server" />
<asp:Label ID="uxLabel_Asterisk" runat="server" />
<asp:HiddenField ID="uxHiddenField_SelectedQuery" runat="server" />
