<%@ Control Language="C#" Inherits="Fenvolia.cSupport.Web.UI.Desktop.UserControls.DesktopCreateToolbar" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<telerik:RadToolBar ID="uxToolbar_QuickCreate" runat="server" OnClientButtonClicked="DesktopCreateToolbar.ButtonClicked" />
