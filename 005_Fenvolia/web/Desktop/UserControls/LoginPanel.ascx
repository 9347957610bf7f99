<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.LoginPanel" %>
<%@ Register Src="~/Desktop/UserControls/DesktopCreateToolbar.ascx" TagPrefix="uc" TagName="DesktopCreateToolbar" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<asp:PlaceHolder ID="uxPlaceHolder_DesktopCreateToolbar" runat="server">
<uc:DesktopCreateToolbar ID="uxDesktopCreateToolbar" runat="server" /></asp:PlaceHolder>
<asp:Image ID="loginMenuRight" runat="server" />
<telerik:RadMenu ID="uxrm_HeaderMenu" runat="server" />
<asp:HyperLink ID="uxLinkButton_Preferences" runat="server" Text="Preferences" />
<asp:HyperLink ID="uxHyperLink_AlertManager" runat="server" Text="Alert Manager" />
<asp:HyperLink ID="uxHyperLink_Config" runat="server" Text="Config" />
<asp:Literal ID="uxLiteral_ConfigSeparator" runat="server" />
<asp:LinkButton ID="uxLinkButtonLogout" runat="server" Text="Logout" OnClick="Logout_Click" />
<asp:Literal ID="uxLiteral_LogoutSeparator" runat="server" />
<asp:UpdatePanel ID="uxUpdatePanel_Availability" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
<telerik:RadMenu ID="uxrm_AvailabilityMenu" runat="server" OnItemClick="uxrm_AvailabilityMenu_ItemClick"><Items><telerik:RadMenuItem Text="Availability"><Items><telerik:RadMenuItem Text="In" Value="1" /><telerik:RadMenuItem Text="Out" Value="0" /></Items></telerik:RadMenuItem></Items></telerik:RadMenu>
<telerik:RadComboBox ID="uxRadComboBox" runat="server" OnItemsRequested="uxRadComboBox_ItemsRequested" EnableLoadOnDemand="true" DataTextField="Text" DataValueField="Value" EmptyMessage="Search" OnClientSelectedIndexChanged="LoginPanel.SearchItemSelected" />
