<%@ Control Language="C#" Inherits="Fenvolia.Desktop.UserControls.Configuration.ConfigurationMenu" %>
<%@ Register Assembly="Telerik.Web.UI" Namespace="Telerik.Web.UI" TagPrefix="telerik" %>
<telerik:RadMenu ID="uxRadMenu" runat="server" DataTextField="text" DataNavigateUrlField="url" DataValueField="id" />
